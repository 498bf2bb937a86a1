/*
 * Enemy whose unenraged turns run a fixed six-round cycle of attacks: round 5 is empty, and round
 * 6 drops two delayed bombs before the cycle restarts. Once enraged, it instead picks randomly
 * between two attack sets or does nothing. Start records the shot position before moving the
 * sprite up, so shots leave from the original spot.
 */
using System.Collections;
using UnityEngine;

public class Oberst : GegnerVerhalten
{
    Vector2 schussposition;
    float runde;

    public override void Start ()
    {
        base.Start();
        schussposition = transform.position + new Vector3(-2.4f, 1.4f);
        transform.position = new Vector2(transform.position.x, transform.position.y + 0.8f);
        runde = 0;
    }

    public override void GegnerZug ()
    {
        float rng = Random.Range (0f, 1f);
        runde++;

        if (rage)
        {
            if (rng < .33f)
            {
                StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-8f, -0.5f), 3f, 9f, 5.8f, 9f, true, 7f, 1.2f));
                StartCoroutine(faehigkeiten.SpawnNormalHatCoroutine(schussposition, 2f, 3f, 0.8f, 0.75f));
                // Within the first third of rolls, a roll under 0.16 sends the third hat circle
                // from the lower spot and the rest send it from the upper one. Rolls of 0.66 or
                // more spawn nothing this turn.
                if (rng < .16)
                    StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-6f, -6f), 3f, 9f, 5.8f, 9f, true, 7f, 1.2f));
                else
                    StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-6f, 5.5f), 3f, 9f, 5.8f, 9f, true, 7f, 1.2f));
            }
            else if (rng < .66f)
            {
                StartCoroutine(faehigkeiten.SpawnSpinningStrahl(Konstanten.WASSERSTRAHL, 1, 0, new Vector2(-3.5f, -1.5f), 10f));
                StartCoroutine(faehigkeiten.SpawnNormalHatCoroutine(schussposition, 0.5f, 15f, 1.2f, 0.8f));
            }
        }  
        else
        {
            if (runde == 1)
                StartCoroutine(faehigkeiten.SpawnProjekilExceptToPlayer(Konstanten.NORMAL_BULLET, 11, .7f, schussposition, new Vector2(1, 1), 1f, 0.8f, 0.75f));
            else if (runde == 2)
                StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.KOLLISION, 2, 4f, schussposition, 3, new Vector2(1, 1), 0.3f, 0.8f));
            else if (runde == 3)
                StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.NORMAL_BULLET, 7, 1.2f, schussposition, 0));
            else if (runde == 4)
                StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.VERFOLGUNG_MISSLE, 7, 0.5f, schussposition, 0));
            else if (runde == 6)
            {
                StartCoroutine(Bomb(Konstanten.KOLLISION, 4f, 3, 2));
                StartCoroutine(Bomb(Konstanten.KOLLISION, 8f, 3.5f, 4));
            }
            // Resetting to 0 makes the next turn's increment land on round 1 again.
            if (runde >= 6)
                runde = 0;            
        }
    }

    public override void Enrage()
    {
        if(!rage)
        {
            rage = true;
        }
    }

    /// <summary>
    /// After waiting timer seconds, picks a random point with x from -8 to -2 and y from -2.7 to
    /// 2.7. It then launches a carrier from x 0 at that height, moving left at speed, and hands its
    /// Rigidbody2D and the point to faehigkeiten.Bomb.
    /// </summary>
    public IEnumerator Bomb(int projektilArt, float timer, float speed, float anzahl)
    {
        yield return new WaitForSeconds(timer);
        float spawnX = Random.Range(-8f, -2f);
        float spawnY = Random.Range(-2.7f, 2.7f);

        Rigidbody2D RB = faehigkeiten.SpawnFett(projektilArt, new Vector2(0f, spawnY), new Vector2(-speed, 0f));
        StartCoroutine(faehigkeiten.Bomb(Konstanten.NORMAL, new Vector2(spawnX, spawnY), speed, anzahl, .2f, RB, 0f));
    }

    public override void SpawnLifeBar(Vector2 position)
    {
        base.SpawnLifeBar(transform.position + new Vector3(0f, -1.2f, 0f));
    }

}
