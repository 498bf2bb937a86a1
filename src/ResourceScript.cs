/*
 * Copies inspector references into static fields in Start, so static code such as Battle,
 * TimeScript and InputChecker can reach them without a reference to this component. The static
 * fields stay unset until this Start has run, and cPostProcess must carry a Volume component.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class ResourceScript : MonoBehaviour
{
    public static GameObject healingCircle;
    public static GameObject healingRadius;
    public static GameObject portal;
    public static GameObject shopPortal;
    public static GameObject pauseScreen;
    public static GameObject faehigkeiten;
    public static GameObject popup;
    public static GameObject wallMitte;
    public GameObject cHealingCircle;
    public GameObject cHealingRadius;
    public GameObject cPortal;
    public GameObject cShopPortal;
    public GameObject cPauseScreen;
    public GameObject cFaehigkeiten;
    public GameObject cPopup;
    public GameObject cWallMitte;
    public GameObject cPostProcess;

    public static Transform projectileContainer;
    public static Transform enemyContainer;
    public static Transform particleContainer;
    public static Transform objectContainer;

    public Transform cProjectileContainer;
    public Transform cEnemyContainer;
    public Transform cParticleContainer;
    public Transform cObjectContainer;

    /// <summary>
    /// Stores the fixedDeltaTime found at Start; TimeScript.Normalize restores it after slow
    /// motion.
    /// </summary>
    public static float fixedTimeScale;

    public static Volume postProcessingVolume;

    void Start()
    {
        healingCircle = cHealingCircle;
        healingRadius = cHealingRadius;

        projectileContainer = cProjectileContainer;
        enemyContainer = cEnemyContainer;
        particleContainer = cParticleContainer;
        objectContainer = cObjectContainer;

        portal = cPortal;
        pauseScreen = cPauseScreen;
        popup = cPopup;
        shopPortal = cShopPortal;
        wallMitte = cWallMitte;
        faehigkeiten = cFaehigkeiten;
        postProcessingVolume = cPostProcess.GetComponent<Volume>();
        fixedTimeScale = Time.fixedDeltaTime;
    }
}
