/*
 * An enemy that splits a random draw into thirds to choose its attack: two staggered aimed DOT
 * volleys, one aimed homing volley, or a DOT Ausschluss pattern. It logs the draw and the chosen
 * branch. During rage, an everywhere-spawn of DOT shots is added each turn. Enrage takes effect
 * only once: it refills HP, raises schadenMult to 1.33 and tints the sprite.
 */
using UnityEngine;

public class MoraenenGeneral : GegnerVerhalten
{
    Vector2 schussposition;

    public override void Start()
    {
        base.Start();
        schussposition = transform.position + new Vector3(-0.4f, 1f, 0);
    }
    public override void GegnerZug()
    {
        float rng = Random.Range(0f, 1f);
        Debug.Log(rng);
        // The bands are below 0.33, from 0.33 to 0.66, and the rest, so the last band is slightly
        // larger at 34%.
        if (rng < 0.33f) {
            StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.DOT, 4, 1.3f, schussposition, 0, new Vector2(1.5f, 1.5f), 0.1f, 1));
            // The second aimed volley uses a later sixth-from-last argument, 1.2 instead of 0.1,
            // with half as many shots at twice the spacing.
            StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.DOT, 2, 2.6f, schussposition, 0, new Vector2(1.5f, 1.5f), 1.2f, 1));
            Debug.Log("if");

        } else if (rng < 0.66f)
        {
            StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.VERFOLGUNG, 5, 1.33f, schussposition, 0, new Vector2(1, 1), 1f, 1));
            Debug.Log("else if");
        } else
        {
            StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.DOT, 5, 1.2f, schussposition));
            Debug.Log("else");
        }
        if (rage)
        {
            StartCoroutine(faehigkeiten.SpawnEverywhereCoroutine(Konstanten.DOT, 7, 0.6f));
        }
    }

    public override void Enrage()
    {
        if (!rage)
        {
            SetHP(maxHP);
            schadenMult = 1.33f;
            GetComponent<SpriteRenderer>().color = new Color(1f, 0.7f, 0.7f);
            rage = true;
        }
    }

}
