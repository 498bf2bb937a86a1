/*
 * Enemy that each turn fires one of three hat attacks with roughly equal chance: a
 * SpawnHatCoroutine pattern from the shot position, another from lower on the screen, or a plain
 * hat volley. The life bar ignores the passed position and sits just under the sprite.
 */
using UnityEngine;

public class Seerobbe : GegnerVerhalten
{
    Vector2 schussposition;
    public override void Start ()
    {
        base.Start();
        schussposition = transform.position + new Vector3(-0.12f, 0f);
    }

    public override void GegnerZug ()
    {
        float rng = Random.Range (0f, 1f);

        if (rng < 0.33f)
        {
            StartCoroutine(faehigkeiten.SpawnHatCoroutine(6, 1.8f, schussposition, .15f, 20f, 18f, 5));
        }
        else if (rng < 0.66f)
        {
            StartCoroutine(faehigkeiten.SpawnHatCoroutine(4, 2f, new Vector2(schussposition.x, -3.2f), .1f, 35f, 30f, 5));
        }
        else
        {
            StartCoroutine(faehigkeiten.SpawnNormalHatCoroutine(schussposition, 1f, 5));
        }
    }

    public override void SpawnLifeBar(Vector2 position)
    {
        base.SpawnLifeBar(transform.position + new Vector3(0f, -0.53f, 0f));
    }
}
