/*
 * Runs one turn-based fight between the player and the objects tagged Enemy. During the player's
 * turn AddDamage sums direct and damage-over-time amounts, and ChooseAttack applies them, scaled
 * by player.damageMult, to the clicked enemy. It then resets the sums, ticks every enemy's dot and
 * calls EndPlayerTurn one second later. EndPlayerTurn lets each enemy act and arms a five-second
 * fallback, which EndEnemyTurn cancels before restoring the board. When GetEnemies finds no
 * enemies left, KampfEnde opens the portal 1.67 s later unless the application is quitting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

//Verwaltet die Kampfmechaniken
public class Battle : MonoBehaviour
{
    public Verhalten player;
    public GameObject[] gegner;
    public ResourceManager resourceManager;
    public ParticleSystem partikelSystem;
    /// <summary>
    /// Start replaces both particle fields with instantiated copies, so the values assigned here
    /// act only as templates.
    /// </summary>
    public ParticleSystem dotPartikelSystem;

    public bool besh;
    public bool infect;
    public bool covid;
    /// <summary>
    /// When set, ChooseAttack runs the ultimate path instead; schlagzahl counts its remaining hits
    /// and rises by one for each UltraBlobScript the player touches.
    /// </summary>
    public bool ultraSchlag;
    public int schlagzahl;

    /// <summary>
    /// Running sums filled by AddDamage during the player's turn; ChooseAttack applies them and
    /// Reset sets both back to zero.
    /// </summary>
    private int accDamage;
    private int damage;

    public GameObject ultimate1;

    public TMP_Text iconText;

    /// <summary>
    /// Static, so it survives scene loads; Start clears it and OnApplicationQuit sets it, which
    /// stops the delayed SpawnPortal during shutdown.
    /// </summary>
    public static bool quit;

    
    // Start is called before the first frame update
    void Start()
    {
        
        FindObjectOfType<AudioManager>().Play("Kampf-Musik");
        resourceManager.GetGegnerLibrary().SpawnStartEnemy();
        GetEnemies();

        // Shop entry 4 equal to "1" turns on covid, which makes every EndPlayerTurn spawn a blob.
        if (Lesen.LesenShop()[4] == "1")
            covid = true;

        partikelSystem = Instantiate(partikelSystem);
        dotPartikelSystem = Instantiate(dotPartikelSystem);

        quit = false;
    }

    public ResourceManager GetResourceManager()
    {
        return resourceManager;
    }

    /// <summary>
    /// Reloads the enemy array by tag; zero enemies ends the fight, and a single remaining enemy
    /// not named VoidBoss is enraged on every call that finds it alone.
    /// </summary>
    public int GetEnemies()
    {
        gegner = GameObject.FindGameObjectsWithTag("Enemy");

        if(gegner.Length == 0)
        {
            player.enabled = true;
            KampfEnde();
        }

        if (gegner.Length == 1 && !gegner[0].name.Contains("VoidBoss"))
        {
            gegner[0].GetComponent<GegnerVerhalten>().Enrage();
        }

        return gegner.Length;
    }

    public Vector3 GetPlayerPositon()
    {
        return player.transform.position;
    }

    public void Select(bool truth)
    {
        for(int a = 0; a < gegner.Length; a++)
        {
            // Only the first collider type found, in the order capsule, box, polygon, is toggled;
            // this makes enemies clickable, and every enemy needs a Pfeil child.
            if (gegner[a].GetComponent<CapsuleCollider2D>())
                gegner[a].GetComponent<CapsuleCollider2D>().enabled = truth;
            else if (gegner[a].GetComponent<BoxCollider2D>())
                gegner[a].GetComponent<BoxCollider2D>().enabled = truth;
            else if (gegner[a].GetComponent<PolygonCollider2D>())
                gegner[a].GetComponent<PolygonCollider2D>().enabled = truth;

            gegner[a].GetComponentInChildren<Pfeil>().Anzeigen(truth);    
        }
    }

    public void ChooseAttack(GegnerVerhalten gegner)
    {
        partikelSystem.transform.position = gegner.transform.position + new Vector3(0f, 0.66f, 0);
        dotPartikelSystem.transform.position = gegner.transform.position + new Vector3(0f, 0.66f, 0);
        if(!ultraSchlag)
        {
            // Example: damage 20, accDamage 8, damageMult 1.5 gives Damage(30, 12); the hit effect
            // plays when there is direct damage, the dot effect only when there is dot alone.
            Damage(damage * player.damageMult, accDamage * player.damageMult, gegner);
            player.animator.SetTrigger("isAttacking");
            if (damage > 0)
            {
                partikelSystem.Play();
            }
            else if (accDamage > 0)
            {
                dotPartikelSystem.Play();
            }
            Select(false);
            Reset();
            InfektTick();
            Invoke("EndPlayerTurn", 1f);
        } else 
        {
            // Each ultimate click uses one hit of 40 * (1 + (damageMult - 1) * 1.33); with
            // damageMult 1.5 that is 66.6, cut to 66. The turn only ends once schlagzahl reaches
            // zero.
            schlagzahl--;
            partikelSystem.Play();
            partikelSystem.Emit(30);
            Damage(40f * (1 + (player.damageMult - 1) * 1.33f), 0, gegner);
            player.animator.SetTrigger("isAttacking");
            if (schlagzahl == 0)
            {
                ultraSchlag = false;
                GetComponent<Buttons>().Ultimate1_End();
                Select(false);
                Reset();
                InfektTick();
                Invoke("EndPlayerTurn", 1f);

            }
        }
    }

    public void Reset()
    {
        player.enabled = true;
        besh = false;
        infect = false;
        damage = 0;
        accDamage = 0;
    }

    /// <summary>
    /// EndPlayerTurn sets this to 40 * damageMult, and each BlobExplosion keeps 75% of the previous
    /// value before using it.
    /// </summary>
    private int currentBlobDamage = 30;

    /// <summary>
    /// Both amounts are truncated to int, and SetDot is skipped when accDamage is zero.
    /// </summary>
    public static void Damage(float damage, float accDamage, GegnerVerhalten gegner){
        gegner.Damage((int)damage);
        if(accDamage != 0)
        gegner.SetDot((int)accDamage);
    }

    public void EndPlayerTurn()
    {
        player.animator.SetBool("Hobus", false);
        player.animator.SetBool("Habus", true);
        for (int a = 0; a<gegner.Length; a++)
        {
            gegner[a].GetComponent<GegnerVerhalten>().GegnerZug();
        }

        if (covid)
        {
            SpawnBlob();
        }

        currentBlobDamage = (int)(40 * player.damageMult);
        // A turn in which no enemy fires (a roll or a round that matches no pattern) ends after 5 s.
        Invoke("LeererZug", 5f);
    }

    void LeererZug()
    {
        if (Projektil.momentanAktiv == 0)
            EndEnemyTurn();
    }

    public void EndEnemyTurn()
    {
        // Cancels the fallback so a turn already ended here is not ended a second time by
        // LeererZug.
        CancelInvoke("LeererZug");
        GetComponent<Buttons>().SpawnHealthCircle(false);
        ResourceScript.healingCircle.transform.localScale = new Vector3(1.6f, 1.6f, 1f);
        player.MoveBack();
        EndBlob();
        for (int a = 0; a < gegner.Length; a++)
        {
            gegner[a].GetComponent<GegnerVerhalten>().TurnBeendet();
            gegner[a].GetComponent<GegnerVerhalten>().DamageText.AufsteigenAusloesen();
        }
    }

    public void StartPlayerTurn()
    {
        this.GetComponent<Buttons>().ButtonVisibility(true);
        // The multiplier shown uses the same formula as the ultimate hit in ChooseAttack.
        if(schlagzahl >= 1){this.GetComponent<Buttons>().ActivateUltimateButton(schlagzahl, 1 + (player.damageMult - 1) * 1.33f);}
        if (iconText != null)
        {
            if (player.damageMult > 1)
            {
                // Example: damageMult 1.25 shows "+25%"; at 1 or below the icon's parent is
                // hidden.
                iconText.text = "+" + Mathf.Round((player.damageMult - 1) * 100) + "%";
                iconText.transform.parent.gameObject.SetActive(true);
            }
            else
                iconText.transform.parent.gameObject.SetActive(false);
        }
    }

    public void InfektTick()
    {
        for(int a = 0; a<gegner.Length; a++)
        {
            gegner[a].GetComponent<GegnerVerhalten>().Dot();
        }
    }

    public void AddDamage(int dmg, int dot)
    {
        damage += dmg;
        accDamage += dot;
    }

    public void SetAbsorb(float amount)
    {
        player.SetAbsorb(amount);
    }

    public void LifeSteal(int damage)
    {
        // Rounds up, so 25 damage at lifesteal 0.1 heals 3.
        player.Heal(Mathf.Ceil(damage * player.lifesteal));
    }

    public void SpawnBlob()
    {
        GetComponent<BlobSpawnScript>().StartBlob();
    }

    public void EndBlob()
    {
        GetComponent<BlobSpawnScript>().EndBlob();
    }

    public void BlobExplosion()
    {
        // Example: 40 becomes (int)30 on the first explosion and 22 on the second.
        currentBlobDamage = (int) (currentBlobDamage * .75);
        StartCoroutine(BlobFlaechenDamage(currentBlobDamage));
    }

    IEnumerator BlobFlaechenDamage(int damage)
    {
        // Splits the damage into three pulses 0.3 s apart; 30 gives 10 per pulse and a dot of 5.
        // An enemy whose HP would drop to 10 or less is set to 1 HP instead, so the blob never
        // kills.
        damage = damage / 3;
        for (int i=0; i<3; i++){
            GegnerVerhalten gegner;
            int n;
            for (n=0; n<this.gegner.Length; n++)
            {
                gegner = this.gegner[n].GetComponent<GegnerVerhalten>();
                if (gegner.GetHP() > damage)
                {
                    gegner.Damage(damage);
                }
                else
                {
                    gegner.SetHP(1f);
                }
                this.gegner[n].GetComponent<GegnerVerhalten>().SetDot(damage/2);
            }
            yield return new WaitForSeconds(.3f);
        }   
    }

    public void Healing_F1()
    {
        StartCoroutine(player.Healing_F1());
    }


    public void KampfEnde()
    {
        player.PlayerKampfEnde();
        Lesen.VoidSetzung();
        if (ResourceScript.faehigkeiten != null)
            ResourceScript.faehigkeiten.SetActive(false);
        GameObject.Find("Barriere").GetComponent<AufloesenScript>().Aufloesen();

        // The portal appears with a delay; SpawnPortal checks quit before touching the portal.
        Invoke("SpawnPortal", 1.67f);
    }

    public void SpawnPortal()
    {
        if (!quit)
        {
            ResourceScript.portal.SetActive(true);
            ResourceScript.portal.GetComponent<CapsuleCollider2D>().enabled = true;
            Destroy(GameObject.Find("WallMitte"));
        }
    }

    public static void DestroyAllEnemies()
    {
        foreach (Transform en in ResourceScript.enemyContainer)
        {
            // Every child of enemyContainer must carry a GegnerVerhalten.
            en.gameObject.GetComponent<GegnerVerhalten>().Die();
        }
    }

    public static void DestroyAllProjectiles()
    {
        foreach (Transform trans in ResourceScript.projectileContainer)
        {
            Destroy(trans.gameObject);
        }

        // With the counter back at zero, the next LeererZug call ends the enemy turn.
        Projektil.momentanAktiv = 0;
    }

    void OnApplicationQuit()
    {
        quit = true;
    }
}
