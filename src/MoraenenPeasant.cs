/*
 * Enemy that picks one of three projectile attacks each turn, with roughly equal chance, and once
 * enraged also damages itself and fires an extra volley. The middle attack is split in two: an
 * opening volley now, then a pair of SpawnCoroutineOben volleys 1.7 seconds later. The shared
 * Projektil.momentanAktiv counter stays raised in between.
 */
using UnityEngine;

public class MoraenenPeasant : GegnerVerhalten
{
    Vector2 schussposition;

    public override void Start()
    {
        base.Start();
        schussposition = transform.position + new Vector3(-0.4f, 1f, 0f);
    }

    public override void GegnerZug()
    {
        float rng = Random.Range(0f, 1f);
        if (rng < .33f)
        {
            StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.DOT, 7, .8f, schussposition, 0, new Vector2(1, 1), .33f, 0.75f));
        }
        else if (rng < .66f)
        {
            MoraenenProjektileObenAnfang("MoraenenProjektileOben");
        }
        else
        {
            StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.DOT, 13, 0.5f, schussposition, 0, new Vector2(1, 1), 1.2f, 0.75f));
        }

        if (rage)
        {
            // Costs 15 percent of the current HP on each enraged turn: 200 HP drops by 30, then
            // 170 drops by 25.5.
            Damage(GetHP() * 0.15f);
            StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.DOT, 13, 0.5f, schussposition, 0, new Vector2(1, 1), 1.2f, 0.75f));
        }
    }

    public void MoraenenProjektileOben()
    {
        Projektil.momentanAktiv--;
        StartCoroutine(faehigkeiten.SpawnCoroutineOben(Konstanten.DOT, 15, .4f, 5f));
        StartCoroutine(faehigkeiten.SpawnCoroutineOben(Konstanten.DOT, 5, 1.2f, 5f));
    }

    public void MoraenenProjektileObenAnfang(string methodenname)
    {
        StartCoroutine(faehigkeiten.SpawnCoroutineVector2(Konstanten.DOT, 12, 0.66f, schussposition, new Vector2(-8, 8)));
        Projektil.momentanAktiv++;
        // The delayed method lowers the counter that was raised here, so the two must stay paired.
        Invoke(methodenname, 1.7f);
    }

    public override void Enrage()
    {
        if(!rage)
        {
            SetHP(GetHP() + 150);
            schadenMult = 1.33f;
            rage = true;
        }
    }
}
