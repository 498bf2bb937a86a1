/*
 * A boss-style enemy that, each turn, starts projectile coroutines from the shared faehigkeiten
 * helper, anchored at its firing point or at fixed scene coordinates. Outside rage it follows a
 * fixed seven-round script counted in runde. Once Enrage has set rage, each turn instead draws one
 * random number that picks an attack and, in the first band, also the position of an extra circle.
 * Start must run before GegnerZug, because it moves the enemy and derives schussposition from the
 * moved position.
 */
using UnityEngine;

public class CapoDelfin : GegnerVerhalten
{
    Vector2 schussposition;
    float runde;

    public override void Start()
    {
        base.Start();
        // The sprite is shifted first so that schussposition below is derived from the final
        // position. Swapping these two lines would leave the firing point 0.33 units too far right
        // and 0.66 units too high relative to the sprite.
        transform.position = transform.position - new Vector3(0.33f, 0.66f);
        schussposition = transform.position + new Vector3(-1.07f, 0.5f);
        runde = 0;
    }
    public override void GegnerZug()
    {
        float RandomGenerator = Random.Range(0f, 1f);
        // runde is incremented on every turn, but only the non-rage branch reads or resets it.
        runde += 1;
        // The single draw splits into four equal bands: below 0.25, 0.25 to 0.5, 0.5 to 0.75, and
        // the rest, which goes to SpawnKreisel.
        if (rage)
        {
            // Every rage turn calls Damage with a fifth of the current HP, so the amount shrinks
            // as HP falls: at 500 HP it is 100, and at 400 HP it is 80.
            Damage(GetHP() * 0.2f);
            if (RandomGenerator < 0.25f)
            {
                StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-8f, -0.5f), 3f, 9f, 5.8f, 9f, true, 7f, 1.2f));
                StartCoroutine(faehigkeiten.SpawnNormalHatCoroutine(schussposition, 2, 3, 0.8f, 0.75f));
                // This test is nested inside the below-0.25 band. A draw of 0.1 adds the extra
                // circle at (-6, -6), while a draw from 0.16 to 0.25 puts it at (-6, 5.5).
                if (RandomGenerator < 0.16)
                {
                    StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-6f, -6f), 3f, 9f, 5.8f, 9f, true, 7f, 1.2f));
                }
                else
                {
                    StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-6f, 5.5f), 3f, 9f, 5.8f, 9f, true, 7f, 1.2f));
                }
            }
            else if (RandomGenerator < 0.5f)
            {
                StartCoroutine(faehigkeiten.SpawnSpinningStrahl(Konstanten.WASSERSTRAHL, 1, 0, new Vector2(-3.5f, -1.5f), 10f));
                StartCoroutine(faehigkeiten.SpawnNormalHatCoroutine(schussposition, 0.5f, 15, 1.2f, 0.8f));
            }
            else if (RandomGenerator < 0.75f)
            {
                StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-6f, -0f), 1f, 4f, 4f, 9f, false, 5f, 5f));
                StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-6f, -0f), -1f, 5f, 5f, 9f, false, 4f, 4f));
                StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-6f, -0f), 1f, 2f, 2f, 9f, false, 5f, 5f));
                StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-6f, -0f), -1f, 1f, 1f, 9f, false, 4f, 4f));
            }
            else
            {
                SpawnKreisel();
            }
        }
        else
        {
            // runde runs from 1 to 7. Round 6 matches no branch, so that turn starts no attack.
            // After round 7 the reset below sets runde to 0, so the next turn is round 1 again.
            if (runde == 1)
            {
                // Invoke looks up HutSchuss by name and calls it one second later. Renaming that
                // method without changing this string silently drops the attack.
                Invoke("HutSchuss", 1);
            }
            else if (runde == 2)
            {
                StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-5f, -0f), 2f, 4f, 4f, 10.5f, true, 4.5f, 1f));
                StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-5f, -0f), -2f, 5f, 5f, 10.5f, false, 4f, 4f));
            }
            else if (runde == 3)
            {
                StartCoroutine(faehigkeiten.SpawnHatCoroutine(7, 1.8f, schussposition, 0.15f, 20, 18, 5f));
                StartCoroutine(faehigkeiten.SpawnHatCoroutine(7, 1.8f, schussposition, 0.15f, 20, 18, 5f));
            }
            else if (runde == 4)
            {
                StartCoroutine(faehigkeiten.SpawnHatVertikalEKGCoroutine(2, 4, new Vector2(-5f, -0f), -7f, 4f, 5.7f, 12, true, 6, -3));
            }
            else if (runde == 5)
            {
                StartCoroutine(faehigkeiten.SpawnHatBlumenCircleCoroutine(2, 3, new Vector2(-5f, -0f), 10f, 4f, 4f, 10.5f, true, 6f, 1f));
            }
            else if (runde == 7)
            {
                StartCoroutine(faehigkeiten.SpawnHatHorizontalEKGCoroutine(1, 0, new Vector2(-5f, -0f), 7, 4f, 4f, 12f, true, 6, -3));
            }
            if (runde >= 7)
                runde = 0;
        }
    }

    public override void Enrage()
    {
        if (!rage)
        {
            rage = true;
        }
    }
    /// <summary>
    /// The position argument is ignored; the bar is placed at a fixed offset from the enemy's
    /// current position.
    /// </summary>
    public override void SpawnLifeBar(Vector2 position)
    {
        base.SpawnLifeBar(transform.position + new Vector3(-0.12f, -0.53f, 0));
    }

    /// <summary>
    /// Starts five circle coroutines at once around the same centre. The third and fourth calls use
    /// identical arguments, so that pattern is spawned twice.
    /// </summary>
    public void SpawnKreisel()
    {
        StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-4f, -0.5f), 3f, 3.5f, 7f, 10f, false, 2.4f, 1.2f));
        StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-4f, -0.5f), 3f, 7f, 3.5f, 10f, false, 2.4f, 1.2f));
        StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-4f, -0.5f), 3f, 5.25f, 5.25f, 10f, false, 2.4f, 1.2f));
        StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-4f, -0.5f), 3f, 5.25f, 5.25f, 10f, false, 2.4f, 1.2f));
        StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-4f, -0.5f), 4f, 4f, 4f, 10f, true, 5.8f, 1.2f));
    }
    /// <summary>
    /// Reached only through the name-based Invoke in round 1, one second after that turn starts.
    /// </summary>
    void HutSchuss()
    {
        StartCoroutine(faehigkeiten.SpawnNormalHatCoroutine(schussposition, 1, 7));
    }
}
