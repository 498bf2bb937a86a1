/*
 * An enemy that picks one of five missile or bomb attacks per turn from a draw between 0 and 10,
 * and grows stronger once battleComponents reports it as the only enemy left. Its own coroutines
 * Missile_Everywhere, Missile_Hell and Bomb wrap the faehigkeiten spawners with delays. The bomb
 * speeds passed to Bomb include speedboost, which the lone-enemy check sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Leutnant : GegnerVerhalten
{
    Vector2 schussposition;
    float speedboost;

    public override void Start()
    {
        base.Start();
        // schussposition is taken before the sprite is moved, so it stays relative to the spawn
        // position rather than to the shifted one.
        schussposition = transform.position + new Vector3(-2.4f, 0f);
        transform.position = new Vector2(transform.position.x - 1.7f, transform.position.y + 0.4f);
    }

    public override void GegnerZug()
    {
        // Once speedboost is set to 1 here, no code in this class resets it, so every later bomb
        // is one unit faster. Before that it keeps its default of 0.
        if(battleComponents.GetEnemies() == 1)
        {
            schadenMult = 1.2f;
            transform.Find("tear").gameObject.SetActive(true);
            speedboost = 1f;

        }
        float RandomGenerator = Random.Range(0f, 10f);
        
        // The band widths are: below 2 (20%), 2 to 4.5 (25%), 4.5 to 6 (15%), 6 to 8 (20%) and 8
        // to 10 (20%).
        if (RandomGenerator < 2f)
        {
            StartCoroutine(Missile_Everywhere(2, 3, 3.3f));
        }
        else if (RandomGenerator < 4.5f)
        {
            // A lone Leutnant fires two immediate bombs. Otherwise three bombs are staggered at 0,
            // 3 and 6 seconds.
            if (battleComponents.GetEnemies() == 1)
            {
                StartCoroutine(Bomb(Konstanten.KOLLISION, 0, 3.5f + speedboost, 3));
                StartCoroutine(Bomb(Konstanten.KOLLISION, 0, 3.5f + speedboost, 3));
            }
            else
            {
                StartCoroutine(Bomb(Konstanten.KOLLISION, 0, 3.5f + speedboost, 3));
                StartCoroutine(Bomb(Konstanten.KOLLISION, 3f, 3.5f + speedboost, 3));
                StartCoroutine(Bomb(Konstanten.KOLLISION, 6, 3.5f + speedboost, 3));
            }
        }
        else if (RandomGenerator < 6f)
        {
            StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.VERFOLGUNG_MISSLE, 6, 0.7f, schussposition, 5f));
        }
        else if (RandomGenerator < 8)
        {
            StartCoroutine(Missile_Hell(2, 4, 3f, 0.25f));
        }
        else
        {
            StartCoroutine(Bomb(Konstanten.KOLLISION, 0, 5.5f + speedboost, 1));
            StartCoroutine(Bomb(Konstanten.KOLLISION, 1.5f, 5.5f + speedboost, 1));
            StartCoroutine(Bomb(Konstanten.KOLLISION, 3f, 5.5f + speedboost, 1));
            StartCoroutine(Bomb(Konstanten.KOLLISION, 4.5f, 5.5f + speedboost, 1));
        }
    }

    /// <summary>
    /// Starts one everywhere-spawn per round and then waits. With (2, 3, 3.3), the second wave
    /// begins 3.3 seconds after the first, and the coroutine ends 3.3 seconds after that.
    /// </summary>
    public IEnumerator Missile_Everywhere(int anzahl_rounds, int anzahl, float abstand)
    {
        for(int i=0; i<anzahl_rounds; i++)
        {
            StartCoroutine(faehigkeiten.SpawnEverywhereCoroutine(Konstanten.VERFOLGUNG_MISSLE, anzahl, 0f));
            yield return new WaitForSeconds(abstand);
        }
    }

    /// <summary>
    /// Same round-and-wait scheme as Missile_Everywhere, but each round fires an aimed missile
    /// burst from schussposition, spaced abstand apart.
    /// </summary>
    public IEnumerator Missile_Hell(int anzahl_rounds, int anzahl, float abstand_rounds, float abstand)
    {
        for (int i = 0; i < anzahl_rounds; i++)
        {
            StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.VERFOLGUNG_MISSLE, anzahl, abstand, schussposition, 5f));
            yield return new WaitForSeconds(abstand_rounds);
        }
    }

    public IEnumerator Bomb(int projektilArt, float timer, float speed, float anzahl)
    {
        yield return new WaitForSeconds(timer);
        float RandomX = Random.Range(-8f, -2f);
        float RandomY = Random.Range(-2.7f, 2.7f);

        // The bomb projectile starts at x 0 on the random row and moves left at the given speed.
        // faehigkeiten.Bomb then receives it together with the random target point on the same
        // row.
        Rigidbody2D projektil = faehigkeiten.SpawnFett(projektilArt, new Vector2(0f, RandomY), new Vector2(-speed, 0f));
        StartCoroutine(faehigkeiten.Bomb(Konstanten.NORMAL, new Vector2(RandomX, RandomY), speed, anzahl, 0.2f, projektil, 0));
    }

    public override void SpawnLifeBar(Vector2 position)
    {
        base.SpawnLifeBar(transform.position + new Vector3(-1f, -1.2f, 0));
    }
}
