/*
 * Three-phase boss that chooses its attack set from its current HP. Above 60 percent it runs a
 * four-round cycle; above 20 percent, a three-round cycle after a one-time summon of two enemies;
 * above 1 HP, a two-round cycle; otherwise a final sequence. Each turn sets an animator trigger
 * and schedules the attack by name with Invoke, mostly two seconds later. The boss starts
 * unsterblich, and only the Detonation countdown clears that flag and wears the last HP away; NoHP
 * then clears the battlefield, opens the shop portal and plays the death animation.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class Prosciutto : BossVerhalten
{
    Vector2 schussposition;
    float round;

    public TextMeshProUGUI detonationText;

    private bool summonPossible = true;

    public override void Start()
    {
        base.Start();
        // The shot origin is read after this move, so every attack starts from this fixed point
        // wherever the scene placed the boss.
        transform.position = new Vector2(5.5f, -0.23f);
        transform.Rotate(new Vector3(0, 0, 15));
        schussposition = transform.position;
        unsterblich = true;
        // The countdown text stays hidden until Detonation shows it.
        detonationText.enabled = false;
    }

    public override void GegnerZug()
    {
        // round is shared by all phases and is not reset when the phase changes. If phase 2 begins
        // on a turn where round becomes 4, no attack matches and round simply resets to 0.
        round++;

        if(GetHP() > maxHP * 0.6)
        {
            animator.SetTrigger("AngriffStart_1");

            if(round == 1)
                Invoke("Attack_Circle_Following_Grenade", 2f);
            else if(round == 2)
                Invoke("Attack_Grenade_Diagonal", 2f);
            else if (round == 3)
                Invoke("Attack_Hat_Sinus_H", 2f);
            else if(round == 4)
            {
                // Raised by three up front; each of the three delayed grenade volleys lowers it by
                // one when it fires.
                Projektil.momentanAktiv += 3;
                Invoke("Attack_Following_Grenade_Hell", 2f);
                Invoke("Attack_Following_Grenade_Hell", 4f);
                Invoke("Attack_Following_Grenade_Hell", 6f);
            }

            if (round >= 4)
                round = 0;
        } else if(GetHP() > maxHP * 0.2)
        {
            animator.SetTrigger("AngriffStart_2");

            // Happens only on the first phase 2 turn, since the flag is never set back.
            if (summonPossible)
            {
                animator.SetBool("Phase_2", true);
                resourceManager.GetGegnerLibrary().SpawnEnemyAutomatic(8);
                resourceManager.GetGegnerLibrary().SpawnEnemyAutomatic(8);
                summonPossible = false;
            }
            
            if (round == 1)
                Invoke("Attack_Hat_Shotgun", 2f);
            else if (round == 2)
                Invoke("Attack_Spinning_Strahl", 2f);
            else if (round == 3)
                Invoke("Attack_Hat_Zigzags", 2f);

            if (round >= 3)
                round = 0;
        }
        else if (GetHP() > 1)
        {
            animator.SetTrigger("AngriffStart_2");

            if (round == 1)
            {
                Invoke("Attack_Gun", 4f);
                Invoke("Attack_Hat_Wave", 2f);  
            } 
            else if (round == 2)
                Invoke("Attack_Spinning_Kreuz", 2f);

            if (round >= 2)
                round = 0;
        } 
        else
        {
            animator.SetTrigger("AngriffStart_2");
            Invoke("Destruction", 2f);
        }
    }

    public void Attack_Hat_Circle()
    {
        
    }

    public void Attack_Circle_Following_Grenade()
    {
        StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.KOLLISION, 4, 1.5f, schussposition, 3));
        StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-4f, -0.5f), 4f, 5.8f, 5.8f, 10f, true, 6.4f, 1.2f));
    }

    public void Attack_Following_Grenade_Hell()
    {
        StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.KOLLISION, 8, .1f, schussposition, 5));
        Projektil.momentanAktiv--;

    }

    public void Attack_Grenade_Diagonal()
    {
        StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.KOLLISION, 4, 2f, schussposition, 6f));
        StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.KOLLISION, 6, 1.5f, schussposition, 6f));
        StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.KOLLISION, 3, 2.6f, schussposition, 4));
    }

    public void Attack_Hat_Zigzags()
    {
        StartCoroutine(faehigkeiten.SpawnHatCoroutine(3, 1.6f, new Vector2(schussposition.x, -4.5f), 0.05f, 46f, 92f, 3f));
        StartCoroutine(faehigkeiten.SpawnHatCoroutine(4, 2.3f, new Vector2(schussposition.x, -4.5f), 0.062f, 80f, 60f, 3f));
        StartCoroutine(faehigkeiten.SpawnHatCoroutine(2, 4.5f, new Vector2(schussposition.x, -4.5f), 0.07f, 20f, 92f, 3f));
    }

    public void Attack_Spinning_Kreuz()
    {
        StartCoroutine(faehigkeiten.SpawnSpinningStrahl(Konstanten.WASSERSTRAHLCROSS, 2, 0f, new Vector2(-4.5f, -1.5f), 20f));
    }

    public void Attack_Spinning_Strahl()
    {
        StartCoroutine(faehigkeiten.SpawnSpinningStrahl(Konstanten.WASSERSTRAHL, 1, 0f, new Vector2(-3.5f, -1.5f), 10f));
        StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.NORMAL_BULLET, 9, 1, schussposition));
    }

    public void Attack_Gun()
    {
        StartCoroutine(faehigkeiten.SpawnBullet(Konstanten.NORMAL_BULLET, 10, 1.2f, schussposition, new Vector2(-15, 0)));
    }
    public void Attack_Hat_Wave()
    {
        StartCoroutine(faehigkeiten.SpawnHatCoroutine(30, .4f, new Vector2(7, 2.8f), 5f, 10f, 1f, 1f));
        StartCoroutine(faehigkeiten.SpawnHatCoroutine(30, .4f, new Vector2(7, -3.5f), 5f, 10f, 1f, 1f));
    }

    public void Attack_Hat_Shotgun()
    {
        faehigkeiten.SpawnHatUpAndDown(17.3f, -0.5f, new Vector2(-4f, -4.5f), 14.1f, "up");
        faehigkeiten.SpawnHatUpAndDown(17.3f, -0.5f, new Vector2(-4f, 3.5f), 14.1f, "down");
        faehigkeiten.SpawnHatUpAndDown(17.3f, -4f, new Vector2(0f, -0.5f), 14.1f, "left");
        faehigkeiten.SpawnHatUpAndDown(17.3f, -4f, new Vector2(-8f, -0.5f), 14.1f, "right");
        StartCoroutine(SpawnCoroutineWall(Konstanten.NORMAL_BULLET, 5, 2.3f, schussposition, new Vector2(-3.75f, 0f)));
    }

    /// <summary>
    /// Fires wieOft waves spaced abstand seconds apart. Each wave is a column of single bullets at
    /// y -5, -4.35 and so on up to 4.75 (sixteen spots), minus the spots inside one of three safe
    /// gaps picked at random. With the middle gap from -0.5 to 0.5, the spots near -0.45 and 0.2
    /// stay empty and 14 bullets fly.
    /// </summary>
    public IEnumerator SpawnCoroutineWall(int projektilArt, int wieOft, float abstand, Vector2 ursprung, Vector2 richtung)
    {
        for (int i = 0; i < wieOft; i++)
        {
            float y = -5f;
            float sicherheitsVon = 0f;
            float sicherheitsBis = 0f;
            float rng = Random.Range(0f, 10f);
            if(rng < 3.33f)
            {
                sicherheitsVon = -0.5f;
                sicherheitsBis = 0.5f;
            }
            else if(rng < 6.66f)
            {
                sicherheitsVon = -3f;
                sicherheitsBis = -1.5f;
            }
            else if(rng <= 10f)
            {
                sicherheitsVon = 1.5f;
                sicherheitsBis = 2.5f;
            }

            for (; y < 5; y+=.65f)
            {
               if(y < sicherheitsVon || y > sicherheitsBis)
                 StartCoroutine(faehigkeiten.SpawnCoroutine(projektilArt, 1, 0f, ursprung + new Vector2(0, y), richtung));
            }

            yield return new WaitForSeconds(abstand);
        }           
    }

    public void Attack_Hat_Sinus_H()
    {
        StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.NORMAL_BULLET, 9, 0.8f, schussposition));
        StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.NORMAL_BULLET, 40, .15f, schussposition, 6.5f));
        StartCoroutine(faehigkeiten.SpawnRandomHatHorizontalCoroutine(4, 1.7f, 5.5f, 10f, 1.4f, 3f, -3f));
    }

    public void Attack_Hat_Sinus_V()
    {
        StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.NORMAL_BULLET, 9, 0.8f, schussposition));
        StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.NORMAL_BULLET, 40, .15f, schussposition, 6.5f));
        StartCoroutine(faehigkeiten.SpawnRandomHatVertikalCoroutine(5, 2f, 6.5f, 10, 1f, 6f, -.5f));
    }
    public void Attack_Hat_Mischung()
    {
        StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.NORMAL_BULLET, 25, .25f, schussposition, 6.5f));
        StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.NORMAL_BULLET, 20, .3f, schussposition, 6.5f));
        StartCoroutine(faehigkeiten.SpawnEverywhereCoroutine(Konstanten.NORMAL_BULLET, 17, .4f));
    }

    /// <summary>
    /// Picks the end animation using the same 60 percent line that separates phase 1 from the later
    /// phases.
    /// </summary>
    public override void TurnBeendet()
    {
        if (GetHP() > maxHP * 0.6)
            animator.SetTrigger("AngriffEnde_1");
        else
            animator.SetTrigger("AngriffEnde_2");
    }

    /// <summary>
    /// The final attacks start 2, 12 and 27 seconds in, while the countdown on detonationText runs
    /// for 42 seconds.
    /// </summary>
    public void Destruction()
    {
        Invoke("Attack_Final_1", 2f);
        Invoke("Attack_Final_2", 12f);
        Invoke("Attack_Final_3", 27f);
        StartCoroutine(Detonation());
    }

    public void Attack_Final_1()
    {
        Attack_Circle_Following_Grenade();
    }

    public void Attack_Final_2()
    {
        StartCoroutine(faehigkeiten.SpawnSpinningStrahl(Konstanten.WASSERSTRAHL, 1, 0f, new Vector2(-4.5f, -1.5f), 14f));
        StartCoroutine(faehigkeiten.SpawnHatCoroutine(10, 1.5f, new Vector2(schussposition.x, -4.5f), 0.15f, 46f, 92f, 3f));
    }

    public void Attack_Final_3()
    {
        StartCoroutine(Attack_Final_3_Coroutine());
    }

    public IEnumerator Attack_Final_3_Coroutine()
    {
        while(true)
        {
            StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.KOLLISION, 5, 0.9f, schussposition, 2));
            StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.VERFOLGUNG_MISSLE, 7, 3.5f, schussposition, 3f));
            // Waits 180 times the frame time measured at that moment, about three seconds at 60
            // frames per second; the loop has no exit of its own.
            yield return new WaitForSeconds(Time.deltaTime * 180);
        }
    }

    public IEnumerator Detonation()
    {
        float timer = 0f;
        detonationText.enabled = true;
        while (true)
        {
            timer += 0.1f;
            // The shown number rounds the remaining time: after the first tick, 42 - 0.1 = 41.9
            // shows as 42.
            float countdown = Mathf.Round(42 - timer);
            detonationText.SetText(countdown + "");
            // Once the countdown reaches 0, every 0.1 s tick removes 1 HP and checks for death, so
            // the boss dies as soon as its HP runs out.
            if(timer >= 42f)
            {
                unsterblich = false;
                Damage(1);
                CheckDead();
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Tears down the fight in order. It removes the health bar and damage text, zeroes the shared
    /// projectile counter (discarding any pending increments such as the grenade volleys'), and
    /// destroys every projectile and child object. It then disables this component, opens the shop
    /// portal and starts the death animation.
    /// </summary>
    public override void NoHP()
    {
        Destroy(Healthbar.gameObject);
        Destroy(DamageText.gameObject);
        Projektil.momentanAktiv = 0;
        Battle.DestroyAllProjectiles();

        foreach (Transform t in transform)
        {
            Destroy(t.gameObject);
        }

        enabled = false;

        Talente.SpawnShopPortal();
        StartCoroutine(DeathAnimation());
    }

    public override void SpawnLifeBar(Vector2 position)
    {
        // The passed position is ignored; the bar sits below the boss at a fixed offset and is
        // drawn 20 percent larger.
        base.SpawnLifeBar(transform.position + new Vector3(1.6f, -1.5f, 0f));
        Healthbar.transform.localScale *= 1.2f;
    }
}
