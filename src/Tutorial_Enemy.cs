/*
 * Tutorial boss that swaps the boss music for battle music and picks its attack by HP band, moving
 * to heavier patterns as HP falls. Its last attack dissolves a child sprite while firing two final
 * volleys. At zero HP its collider is turned off before Die runs.
 */
using UnityEngine;

public class Tutorial_Enemy : BossVerhalten
{
    Vector2 schussposition;

    public override void Start()
    {
        base.Start();
        AudioManager audio = FindObjectOfType<AudioManager>();
        audio.Stop("Boss-Musik");
        audio.Play("Kampf-Musik");
        schussposition = transform.position + new Vector3(-.4f, 1f, 0f);
    }

    /// <summary>
    /// Bands are checked top down against maxHP. With maxHP 100, HP 70 fails the 80 check and
    /// passes the 60 check, giving the DOT stream; HP of 30 or less falls to the last branch.
    /// </summary>
    public override void GegnerZug ()
    {
        if(GetHP() > maxHP * 0.8)
        {
            StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.NORMAL, 7, .7f, schussposition, 0));    
        } else if(GetHP() > maxHP * 0.6)
        {
            StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.DOT, 20, .3f, schussposition, 6f));
        }
        else if (GetHP() > maxHP * 0.3)
        {
            StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.VERFOLGUNG, 6, 1f, schussposition, new Vector2(20f, 40f)));
        } 
        else
        {
            StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.NORMAL, 4, 1.3f, schussposition));
            StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.VERFOLGUNG, 4, 1.4f, schussposition, new Vector2(20f, 40f)));
        }
    }

    public override void SpawnLifeBar(Vector2 position)
    {
        base.SpawnLifeBar(transform.position + new Vector3(0f, -1.4f, 0f));
        Healthbar.transform.localScale *= 1.1f;
    }

    public override void LetzterAngriff()
    {
        GetComponentInChildren<AufloesenScript>().Aufloesen();
        StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.DOT, 25, .45f, schussposition, 6f));
        StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.NORMAL, 5, 3f, schussposition, 0));
    }

    public override void NoHP()
    {
        GetComponent<CapsuleCollider2D>().enabled = false;
        Die(0.15f);
    }
}
