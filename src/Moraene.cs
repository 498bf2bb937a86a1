/*
 * A two-stage boss driven by a per-turn counter, rng, that cycles through a fixed attack order
 * instead of drawing random numbers. In the first stage, HP selects the attack set: projectile
 * patterns above 55% of maxHP, beam patterns above 100 HP, and below that a long combined attack
 * that also clears unsterblich. The first NoHP call switches to the ultra stage at half HP with a
 * five-step cycle. The second NoHP call ends the fight. Several attacks come in two parts: an
 * opening method raises Projektil.momentanAktiv and invokes a follow-up by name, which lowers it
 * again.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class Moraene : BossVerhalten
{

    Vector2 schussposition;
    bool ultraMoraene;
    float rng;

    public override void Start()
    {
        base.Start();
        // Position is fixed in scene coordinates rather than offset from the spawn point, and
        // schussposition is taken after it. Every attack without its own offset therefore starts
        // from (4.9, -0.23).
        transform.position = new Vector2(4.9f, -0.23f);
        transform.Rotate(new Vector3(0, 0, 15f));
        schussposition = transform.position;
        ultraMoraene = false;
        unsterblich = true;
        rng = 0f;
    }



    public override void GegnerZug()
    {
        
        // The attack animation is triggered even when letzterZug is set, although no attack
        // follows then. TurnBeendet triggers the matching end animation.
        animator.SetTrigger("AngriffStart");
        if (!letzterZug)
        {
            if (!ultraMoraene)
            {
                // rng goes 1, 2, 3, 4, 1 and so on. Starting from 0, the first turn gets 1 and
                // therefore runs MoraenenProjektile.
                rng += 1;
                if (rng > 4)
                    rng = 1;
                // The second threshold is an absolute 100 HP, not a fraction. With maxHP 1000, the
                // beam set runs at 550 HP or below down to just above 100, and at 100 or less the
                // combined attack runs.
                if (GetHP() > maxHP * 0.55)
                {
                    if (rng >= 4f)
                        MoraenenProjektileAusschluss();
                    else if (rng >= 3f)
                        MoraenenProjektileFett();
                    else if (rng >= 2f)
                        MoraenenProjektileObenAnfang("MoraenenProjektileOben");
                    else
                        MoraenenProjektile();
                } else if (GetHP() > 100)
                {
                    if (rng >= 4)
                    {
                        MoraenenStrahlObenAnfang("MoraenenStrahlObenRandom");
                        StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.DOT, 6, 1.33f, schussposition, 0, new Vector2(2f, 2f), 0.5f, 1.45f));
                    } else if(rng >= 3)
                    {
                        MoraenenStrahlNormal();
                        
                        
                    } else if(rng >= 2)
                    {
                        MoraenenStrahlObenAnfang("MoraenenStrahlOben");
                    }
                    else
                    {
                        MoraenenStrahlVerzoegern();
                    }
                    
                } else
                {
                    // This branch runs again on every later turn in this HP range, each time
                    // starting another full combined attack.
                    MoraenenSuperlative();
                    unsterblich = false;
                }
            }
            else
            {
                // rng continues from its first-stage value rather than restarting. After a switch
                // following a turn with rng 2, the next ultra turn uses 3 and runs the combo beam
                // opener.
                rng += 1;
                if (rng > 5)
                    rng = 1;
                if (rng >= 5f)
                    MoraenenProjektileV2();
                else if (rng >= 4f)
                    MoraenenProjektileAusschlussV2();
                else if (rng >= 3f)
                    MoraenenStrahlObenAnfangV2("MoraenenStrahlObenComboV2");
                else if (rng >= 2f)
                    MoraenenProjektileObenAnfangV2("MoraenenProjektileObenV2");
                else
                    MoraenenStrahlObenAnfangV2("MoraenenStrahlObenV2");
            }
        }
        
    }

    /// <summary>
    /// Called from the first NoHP call. HP is refilled to half of maxHP, and ultraMoraene makes
    /// GegnerZug use the five-step cycle from then on.
    /// </summary>
    public void SetUltraMoraene()
    {
        ultraMoraene = true;
        animator.SetTrigger("UltraMoraene");
        SetHP(maxHP/2);
    }

    public override void TurnBeendet()
    {
        animator.SetTrigger("AngriffEnde");
    }
    
    /// <summary>
    /// The first call starts the second stage. The second call disables the PolygonCollider2D, sets
    /// letzterZug so that GegnerZug no longer attacks, and calls Die with 0.15.
    /// </summary>
    public override void NoHP()
    {
        if (!ultraMoraene)
        {
            SetUltraMoraene();
        }
        else
        {
            GetComponent<PolygonCollider2D>().enabled = false;
            letzterZug = true;
            Die(0.15f);
        }
    }
    /// <summary>
    /// Fires tracking dark beams plus three dark Ausschluss volleys: one from schussposition and
    /// two from points 5 units to the right and 2 units above or below it.
    /// </summary>
    public override void LetzterAngriff()
    {
        StartCoroutine(faehigkeiten.SpawnStrahlVerfolgungCoroutine(Konstanten.STRAHLDUNKEL, 2, 3f, 0.4f, 1.2f, schussposition));
        StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.DUNKEL, 16, 0.6f, schussposition));
        StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.DUNKEL, 9, 0.7f, schussposition + new Vector2 (5f, 2f)));
        StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.DUNKEL, 6, 1f, schussposition + new Vector2(5f, -2f)));
    }

    public void MoraenenProjektile()
    {
        StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.DOT, 30, 0.2f, schussposition, 6.5f));
        StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.DOT, 28, 0.25f, schussposition, 6.5f));
        StartCoroutine(faehigkeiten.SpawnScatterCoroutine(Konstanten.DOT, 2, 4f, schussposition));
        StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.DOT, 4, 1.5f, schussposition));
    }

    public void MoraenenProjektileAusschluss()
    {
        StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.DOT, 13, 0.5f, schussposition));
        StartCoroutine(faehigkeiten.SpawnProjekilToPlayer(Konstanten.DOT, 4, 1.5f, schussposition, 0, new Vector2(1f, 1f), 0.5f, 1.1f));
    }

    public void MoraenenProjektileFett()
    {
        StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.DOT, 30, 0.2f, schussposition, 6.5f));
        StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.DOT, 30, 0.2f, schussposition, 6.5f));
        StartCoroutine(faehigkeiten.SpawnFetterScatterCoroutine(Konstanten.DOT, 3, 3f, schussposition));
    }
    /// <summary>
    /// Follow-up of MoraenenProjektileObenAnfang and MoraenenSuperlative. It lowers momentanAktiv
    /// by one, so calling it without one of those first leaves the counter one lower than before.
    /// </summary>
    public void MoraenenProjektileOben()
    {
        Projektil.momentanAktiv -= 1;
        StartCoroutine(faehigkeiten.SpawnCoroutineOben(Konstanten.DOT, 30, 0.2f, 5f));
        StartCoroutine(faehigkeiten.SpawnCoroutineOben(Konstanten.DOT, 30, 0.25f, 5f));
        StartCoroutine(faehigkeiten.SpawnCoroutineOben(Konstanten.DOT, 12, 0.3f , 5f));
    }

    public void MoraenenProjektileObenAnfang(string methodenname)
    {
        StartCoroutine(faehigkeiten.SpawnCoroutineVector2(Konstanten.DOT, 30, 0.1f, schussposition, new Vector2 (-8f, 8f)));
        StartCoroutine(faehigkeiten.SpawnCoroutineVector2(Konstanten.DOT, 30, 0.1f, schussposition, new Vector2(-8f, 8f)));
        StartCoroutine(faehigkeiten.SpawnCoroutineVector2(Konstanten.DOT, 30, 0.1f, schussposition, new Vector2(-8f, 8f)));
        Projektil.momentanAktiv += 1;
        // Invoke resolves methodenname by name four seconds later. The strings passed in GegnerZug
        // must name an existing method that lowers momentanAktiv, or the counter stays raised.
        Invoke(methodenname, 4f);
    }

    public void MoraenenStrahlNormal()
    {

        StartCoroutine(faehigkeiten.SpawnStrahlCoroutine(Konstanten.STRAHLNORMAL, 6, 0f, 0f, -50f, 15f , 1.5f, schussposition));
        StartCoroutine(faehigkeiten.SpawnStrahlCoroutine(Konstanten.STRAHLNORMAL, 6, 0f, 2f, -40f, 15f , 1.5f, schussposition));
        // Even odds choose the third beam. The two options differ only in the fifth argument, -40
        // or -50.
        if (Random.Range(0f,10f) < 5f)
        {
            StartCoroutine(faehigkeiten.SpawnStrahlCoroutine(Konstanten.STRAHLNORMAL, 6, 0f, 4f, -40f, 15f, 1.5f, schussposition));
        }
        else
        {
            StartCoroutine(faehigkeiten.SpawnStrahlCoroutine(Konstanten.STRAHLNORMAL, 6, 0f, 4f, -50f, 15f, 1.5f, schussposition));
        }

    }

    /// <summary>
    /// Shared by both V2 beam follow-ups, which pass 4 and 5.
    /// </summary>
    public void MoraenenStrahlVerfolgung(float menge)
    {
        StartCoroutine(faehigkeiten.SpawnStrahlVerfolgungCoroutine(Konstanten.STRAHLDUNKEL, menge, 2f, 0.2f, 0.66f, schussposition));
    }

    public void MoraenenStrahlVerzoegern()
    {
        StartCoroutine(faehigkeiten.SpawnStrahlCoroutine(Konstanten.STRAHLNORMAL, 3, 0f, 2f, -50f, 8f, 0.7f, 4f, schussposition));
        StartCoroutine(faehigkeiten.SpawnStrahlCoroutine(Konstanten.STRAHLNORMAL, 4, 0f, 0f, -26f, 8f, 0.7f, 4f, schussposition));
        StartCoroutine(faehigkeiten.SpawnStrahlCoroutine(Konstanten.STRAHLNORMAL, 3, 0f, 3f, 3f, 8f, 0.7f, 4f, schussposition));
        StartCoroutine(faehigkeiten.SpawnStrahlCoroutine(Konstanten.STRAHLNORMAL, 3, 0f, 1f, 27f, 8f, 0.7f, 4f, schussposition));
    }

    /// <summary>
    /// Follow-up invoked four seconds after MoraenenStrahlObenAnfang, undoing its increment of
    /// momentanAktiv.
    /// </summary>
    public void MoraenenStrahlOben()
    {
        Projektil.momentanAktiv -= 1;
        StartCoroutine(faehigkeiten.SpawnStrahlAusschlussCoroutine(Konstanten.STRAHLNORMAL, 3f, 3f, 0.7f, 1.3f));
    }

    /// <summary>
    /// Follow-up invoked by MoraenenStrahlObenAnfang from the fourth rng step and by
    /// MoraenenSuperlative. In both cases it undoes one increment.
    /// </summary>
    public void MoraenenStrahlObenRandom()
    {
        Projektil.momentanAktiv -= 1;
        StartCoroutine(faehigkeiten.SpawnStrahlObenCoroutine(Konstanten.STRAHLNORMAL, 5f, 2f, 0.25f, 1f));
    }

    public void MoraenenStrahlObenAnfang(string methodenname)
    {
        StartCoroutine(faehigkeiten.SpawnStrahlCoroutine(Konstanten.STRAHLNORMAL, 6, 0f, 0f, -30f, 1.5f , 2.5f, schussposition));
        Projektil.momentanAktiv += 1;
        Invoke(methodenname, 4f);
    }

    /// <summary>
    /// Raises momentanAktiv by two because two follow-ups are invoked after five seconds, and each
    /// lowers it by one. MoraenenProjektile at 16 seconds leaves the counter unchanged, so the
    /// counter is back at its starting value from five seconds on.
    /// </summary>
    public void MoraenenSuperlative()
    {
        Projektil.momentanAktiv += 2;
        StartCoroutine(faehigkeiten.SpawnCoroutineVector2(Konstanten.DOT, 30, 0.1f, schussposition, new Vector2(-8f, 8f)));
        StartCoroutine(faehigkeiten.SpawnStrahlCoroutine(Konstanten.STRAHLNORMAL, 2, 0f, 0f, -30f, 1.5f, 2.5f, schussposition));
        Invoke("MoraenenProjektileOben", 5f);
        Invoke("MoraenenStrahlObenRandom", 5f);
        Invoke("MoraenenProjektile", 16f);
        StartCoroutine(faehigkeiten.SpawnStrahlCoroutine(Konstanten.STRAHLNORMAL, 1, 0f, 13f, 0f, 16f, 13f,schussposition));
    }

    public void MoraenenProjektileV2()
    {
        StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.DUNKEL, 30, 0.2f, schussposition, 6.5f));
        StartCoroutine(faehigkeiten.SpawnCoroutine(Konstanten.DUNKEL, 28, 0.25f, schussposition, 6.5f));
        StartCoroutine(faehigkeiten.SpawnScatterCoroutine(Konstanten.DOT, 2, 4f, schussposition));
        StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.DUNKEL, 2, 4f, schussposition));
    }

    public void MoraenenProjektileAusschlussV2()
    {
        StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.DUNKEL, 13, 0.4f, schussposition));
        StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.DUNKEL, 9, 0.7f, schussposition + new Vector2(5f, 2f)));
        StartCoroutine(faehigkeiten.SpawnAusschlussCoroutine(Konstanten.DUNKEL, 6, 1f, schussposition + new Vector2(5f, -2f)));

    }

    public void MoraenenProjektileObenV2()
    {
        Projektil.momentanAktiv -= 1;
        StartCoroutine(faehigkeiten.SpawnCoroutineOben(Konstanten.DUNKEL, 23, 0.2f, 5f));
        StartCoroutine(faehigkeiten.SpawnCoroutineOben(Konstanten.DUNKEL, 23, 0.25f, 5f));
        StartCoroutine(faehigkeiten.SpawnCoroutineOben(Konstanten.DUNKEL, 7, 0.5f, 5f));
        StartCoroutine(faehigkeiten.SpawnCoroutineOben(Konstanten.DOT, 20, 0.3f, 5));
        StartCoroutine(faehigkeiten.SpawnCoroutineOben(Konstanten.DOT, 5, 1f, 5));
    }

    /// <summary>
    /// Same scheme as MoraenenStrahlObenAnfang but with dark beams. GegnerZug passes either
    /// MoraenenStrahlObenComboV2 or MoraenenStrahlObenV2.
    /// </summary>
    public void MoraenenStrahlObenAnfangV2(string methodenname)
    {
        StartCoroutine(faehigkeiten.SpawnStrahlCoroutine(Konstanten.STRAHLDUNKEL, 6, 0f, 0f, -30f, 1.5f, 2.5f, schussposition));
        Projektil.momentanAktiv += 1;
        Invoke(methodenname, 4f);
    }

    public void MoraenenProjektileObenAnfangV2(string methodenname)
    {
        StartCoroutine(faehigkeiten.SpawnCoroutineVector2(Konstanten.DUNKEL, 30, 0.1f, schussposition, new Vector2(-8f, 8f)));
        StartCoroutine(faehigkeiten.SpawnCoroutineVector2(Konstanten.DUNKEL, 30, 0.1f, schussposition, new Vector2(-8f, 8f)));
        StartCoroutine(faehigkeiten.SpawnCoroutineVector2(Konstanten.DUNKEL, 30, 0.1f, schussposition, new Vector2(-8f, 8f)));
        StartCoroutine(faehigkeiten.SpawnCoroutineVector2(Konstanten.DOT, 15, 0.2f, schussposition, new Vector2(-8f, 8f)));
        Projektil.momentanAktiv += 1;
        // The follow-up here waits five seconds instead of four.
        Invoke(methodenname, 5f);
    }

    /// <summary>
    /// Each V2 follow-up lowers momentanAktiv by one and adds tracking dark beams through
    /// MoraenenStrahlVerfolgung.
    /// </summary>
    public void MoraenenStrahlObenComboV2()
    {
        Projektil.momentanAktiv -= 1;
        MoraenenStrahlVerfolgung(4f);
        StartCoroutine(faehigkeiten.SpawnStrahlObenCoroutine(Konstanten.STRAHLDUNKEL, 8f, 1.1f, 0.33f, 1f));
    }

    public void MoraenenStrahlObenV2()
    {
        Projektil.momentanAktiv -= 1;
        MoraenenStrahlVerfolgung(5f);
        StartCoroutine(faehigkeiten.SpawnStrahlAusschlussCoroutine(Konstanten.STRAHLDUNKEL, 3f, 3f, 0.7f, 1.3f));
    }
    /// <summary>
    /// The position argument is ignored. The bar sits at a fixed offset from the boss and is
    /// enlarged by 20%.
    /// </summary>
    public override void SpawnLifeBar(Vector2 position)
    {
        base.SpawnLifeBar(transform.position + new Vector3(0.5f, -1.5f, 0));
        Healthbar.transform.localScale *= 1.2f;
    }
}
