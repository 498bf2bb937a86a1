/*
 * Soldier enemy that varies between four collision-projectile patterns. It switches to revenge
 * volleys once the battle's enemy count differs from the count it saw at start. The last pattern
 * is kept in a static field shared by every Soldat, so patterns 1 to 3 never run twice in a row
 * across all soldiers' normal turns.
 */
using UnityEngine;

public class Soldat : GegnerVerhalten
{
    Vector2 schussposition;
    public int allies;
    float vorzeichen;

    static float attack;
    static float anzahlSoldiers;

    public override void Start ()
    {
        base.Start();
        schussposition = transform.position;
        // allies snapshots the enemy count at spawn, plus any value set beforehand; any later
        // mismatch, up or down, counts as a change.
        allies = allies + battleComponents.GetEnemies();
        anzahlSoldiers++;
    }

    public override void GegnerZug ()
    {
        // Static lifetime for collision projectiles, reset to 6 each turn and raised to 9 for the
        // two wall patterns.
        Kollisions_Projektilscript.lifetime = 6;

        if (allies != battleComponents.GetEnemies())
        {
            transform.GetComponent<SpriteRenderer>().color = new Color(.8f, .5f, .5f);
            // Once the count has changed, every later turn replaces the normal pattern with two
            // revenge volleys, one now and one three seconds later, and tints the sprite red.
            Invoke("Revenge", 0f);
            Invoke("Revenge", 3f);
            
        }
        else
        {
            // rng picks the pattern; a separate roll chooses vorzeichen, the sign of the direction.
            float rng = Random.Range(0f, 10f);
            if (Random.Range(0f, 10f) > 5)
            {
                vorzeichen = -1f;
            }
            else
            {
                vorzeichen = 1f;
            }
            // A blocked pattern falls through to the next check: rng 1 with attack already 1 fails
            // here, then passes rng < 5 and fires pattern 2.
            if (rng < 2.5f && attack != 1)
            {
                attack = 1;
                Kollisions_Projektilscript.lifetime = 9;
                faehigkeiten.SpawnKollisionen(new Vector2(-3, 0), new Vector2(0, 5 * vorzeichen), 3);
                faehigkeiten.SpawnKollisionen(new Vector2(-7, 0), new Vector2(0, 5 * vorzeichen), 3);
            }
            else if (rng < 5f && attack != 2)
            {
                attack = 2;
                Kollisions_Projektilscript.lifetime = 9;
                faehigkeiten.SpawnKollisionen(new Vector2(0, .7f), new Vector2(9 * vorzeichen, 0), 4);
                faehigkeiten.SpawnKollisionen(new Vector2(0, -3.3f), new Vector2(9 * vorzeichen, 0), 4);
            }
            else if (rng < 7.5f && attack != 3)
            {
                attack = 3;
                StartCoroutine(faehigkeiten.SpawnScatterCoroutine(Konstanten.KOLLISION, 2, 1.5f, schussposition, 4f, 3));
            }
            else
            {
                attack = 4;
                StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.KOLLISION, 3, 1.7f, schussposition, 3));
            }
        }
    }

    public void Added()
    {
        faehigkeiten.SpawnKollisionen(schussposition, new Vector2(-7, Random.Range(-3, 3)), 2);
    }

    public void Revenge()
    {
        StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.KOLLISION, 5, 0.2f, schussposition, 3));
    }

    public void RoundEnd()
    {      
        // The turn ends only when no Canvas/Faehigkeiten object exists in the scene; before ending
        // it, projectiles are cleared and this soldier's coroutines are stopped.
        if (!GameObject.Find("Canvas/Faehigkeiten"))
        {
            Debug.Log("gg");
            Battle.DestroyAllProjectiles();
            this.StopAllCoroutines();
            battleComponents.EndEnemyTurn();
        } else
        {
            Debug.Log("nice");
        }
    }
}
