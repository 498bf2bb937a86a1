using UnityEngine;

/// <summary>
/// Library of the enemy prefabs; an enemy's id in the save is its index here. Places the enemies
/// on their half of the field.
/// </summary>
[CreateAssetMenu(fileName = "GegnerSpawn", menuName = "GegnerSpawn", order = 52)]
public class GegnerSpawn : ScriptableObject
{
    public const int VOIDBOSS = 14;

    public GameObject[] gegner;
    public Vector2[] plaetze = { new Vector2(4f, 1.6f), new Vector2(4f, -2.2f), new Vector2(6.8f, -0.3f), new Vector2(1.8f, -0.3f) };
    private GameObject[] besetzt;

    public void SpawnStartEnemy()
    {
        // A new fight counts its own projectiles; what the last scene left running is gone.
        Projektil.momentanAktiv = 0;
        besetzt = new GameObject[plaetze.Length];
        foreach (string id in Lesen.LesenKampf())
        {
            SpawnEnemyAutomatic(int.Parse(id));
        }
    }

    //Spawnt einen Gegner an dem ersten freien Platz
    public void SpawnEnemyAutomatic(int id)
    {
        for (int i = 0; i < plaetze.Length; i++)
        {
            if (besetzt[i] == null || besetzt[i].tag != "Enemy")
            {
                besetzt[i] = Instantiate(gegner[id], plaetze[i], Quaternion.identity, ResourceScript.enemyContainer);
                return;
            }
        }
    }
}
