/*
 * An enemy whose turn draws one random number and uses it twice. Below 0.4 it fires a tracking
 * water beam; otherwise it fires a hat volley from below its firing point. During rage, the same
 * number also picks one of two circle patterns. Enrage raises schadenMult from the 0.1 set in
 * Start to 1.25, together with an animation trigger and a call on a child AufloesenScript.
 */
using UnityEngine;

public class Eisbaer : GegnerVerhalten
{
    Vector2 schussposition;
    public override void Start()
    {
        base.Start();
        schussposition = transform.position + new Vector3(-1.07f, 1.32f); 
        schadenMult = 0.1f;
    }

    public override void GegnerZug()
    {
        float RandomGenerator = Random.Range(0f, 1f);
        if (RandomGenerator < 0.4f)
        {
            if (rage)
                StartCoroutine(faehigkeiten.SpawnStrahlVerfolgungCoroutine(Konstanten.WASSERSTRAHLWITHOUTGUN, 10, 1, 0.2f, 2.3f, schussposition));
            else
                StartCoroutine(faehigkeiten.SpawnStrahlVerfolgungCoroutine(Konstanten.WASSERSTRAHLWITHOUTGUN, 5, 2, 0.2f, 1f, schussposition));
        }
        else
        {
            StartCoroutine(faehigkeiten.SpawnHatCoroutine(4, 1.7f, new Vector2(schussposition.x, -3.2f), 0.1f, 35, 30, 5f));
            if (rage)
                StartCoroutine(faehigkeiten.SpawnHatCoroutine(4, 2.3f, new Vector2(schussposition.x, -3.2f), 0.1f, 35, 30, 5f));
        }
        // Because the same draw is reused, a value from 0.4 to 0.5, such as 0.45, gives the hat
        // volley plus the circle centred at (-4, -0.5). Every beam turn, being below 0.4, also
        // gets that same circle.
        if (rage)
        {
            if (RandomGenerator < 0.5f)
            {
                StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-4f, -0.5f), 4f, 4.8f, 4.8f, 10f, false, 6.4f, 1.2f));
            }
            else
            {
                StartCoroutine(faehigkeiten.SpawnHatCircleCoroutine(1, 0, new Vector2(-8f, -0.5f), 3f, 9f, 5.8f, 9f, true, 7f, 1.2f));
            }
        }
    }
    public override void Enrage()
    {
        if (!rage)
        {
            animator.SetTrigger("Enrage");
            GetComponentInChildren<AufloesenScript>().Aufloesen();
            schadenMult = 1.25f;
            rage = true;

        }
    }

    public override void SpawnLifeBar(Vector2 position)
    {
        base.SpawnLifeBar(transform.position + new Vector3(-0.12f, -0.53f, 0));
    }
}
