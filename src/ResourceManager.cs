/*
 * Asset that holds the prefabs and data battle objects share: health bar, damage text, abilities
 * and enemy library. It also has factories that instantiate the damage-text prefab and return its
 * SchadenTextScript.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ResourceManager", menuName = "ResourceManager", order = 53)]
public class ResourceManager : ScriptableObject
{
    public GameObject healthBar;
    public GameObject schadenText;
    public Projektil faehigkeiten;
    public GegnerSpawn gegnerLibrary;

    public SchadenTextScript CreateDamagePopup(Vector2 spawnOrt)
    {
        // Needs a scene object named SchadenCanvas, and the popup becomes its child at the given
        // position.
        return Instantiate(schadenText, spawnOrt, Quaternion.identity, GameObject.Find("SchadenCanvas").transform).GetComponent<SchadenTextScript>();
    }

    public SchadenTextScript CreateDamagePopup(Transform parent)
    {
        // Parents the popup to the given transform at that transform's position, so the popup
        // follows the object.
        return Instantiate(schadenText, parent.position, Quaternion.identity, parent).GetComponent<SchadenTextScript>();
    }

    public Projektil GetFaehigkeiten()
    {
        return faehigkeiten;
    }

    public GameObject GetHealthbar()
    {
        return healthBar;
    }

    public GegnerSpawn GetGegnerLibrary()
    {
        return gegnerLibrary;
    }
}
