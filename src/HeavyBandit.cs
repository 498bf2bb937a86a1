/*
 * An enemy that each turn fires either an aimed volley or an Ausschluss pattern from its own
 * position, with even odds, and adds homing shots once enraged. Enrage takes effect only on its
 * first call, refilling HP to maxHP and tinting the sprite.
 */
using UnityEngine;

public class HeavyBandit : GegnerVerhalten
{
    

    public override void GegnerZug()
    {
        if (Random.Range(0f, 1f) < 0.5f)
        {
            StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.NORMAL, 5, 0.7f, transform.position, 0));
        }
        else
        {
            StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.NORMAL, 7, 0.75f, transform.position));
        }
            
        if (rage)
        {
            StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.VERFOLGUNG, 4, 1.25f, transform.position, 1));
        }
    }

    public override void Enrage()
    {
        if (!rage)
        {
            SetHP(maxHP);
            GetComponent<SpriteRenderer>().color = new Color(1f, 0.8f, 0.8f);
            rage = true;
        }
    }
}
