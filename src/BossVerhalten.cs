using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

//Ist der Controller für den Boss-Gegner, falls der Gegner zu besiegen sein soll. Der Void Boss hat ein eigenes Verhalten.
public abstract class BossVerhalten : GegnerVerhalten
{
    public bool letzterZug;

    /// <summary>
    /// Subclasses decide what happens at zero HP when unsterblich is not set.
    /// </summary>
    public abstract void NoHP();

    public override void Start()
    {
        base.Start();
        FindObjectOfType<AudioManager>().Stop("Kampf-Musik");
        FindObjectOfType<AudioManager>().Play("Boss-Musik");
    }

    public override void CheckDead()
    {
        // An unsterblich boss at zero HP is held at 1 HP and never reaches NoHP.
        if(GetHP() <= 0)
        {
            if (unsterblich)
            {
                SetHP(1);
                return;
            }
            NoHP();
        }
    }

    //Bossgegner stirbt!
    public virtual void Die()
    {
        Healthbar.gameObject.SetActive(false);
        Destroy(DamageText.GetComponent<TMP_Text>());
        Projektil.momentanAktiv += 999;
        
        LetzterAngriff();
        StartCoroutine(DeathAnimation(1f));
        
    }

    /// <summary>
    /// Works like Die() but with a chosen fade speed, where 2 halves the fade time.
    /// </summary>
    public virtual void Die(float speedMultiplicator)
    {
        Healthbar.gameObject.SetActive(false);
        Destroy(DamageText.GetComponent<TMP_Text>());
        Projektil.momentanAktiv += 999;
        
        LetzterAngriff();
        //Dem Spieler wird es ermöglicht sich automatisch weiter zu bewegen, da der Warteraum für den Shop am Ende spawnt.
        StartCoroutine(DeathAnimation(speedMultiplicator));
        
    }

    public virtual void LetzterAngriff(){

    }

    //Der Bossgegner stirbt mit einer langsamen Animationsrate
    public IEnumerator DeathAnimation(float speedMultiplicator)
    {
        SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        // The player regains control as soon as the fade begins.
        battleComponents.player.enabled = true;
        // Children are destroyed first, so only the boss sprite fades.
        foreach (Transform trans in this.transform)
        {
            Destroy(trans.gameObject);
        }
        float fade = 0.9f;
        while (true)
        {
            // Fade falls by 0.0075 × speed each frame from 0.9, which takes 120 frames at speed 1.
            fade -= 0.0075f * speedMultiplicator;
            if (fade > 0)
            {
                renderer.material.SetFloat("_Fade", fade);
            }
            else {
                //Spawn Portal
                Talente.SpawnShopPortal();
                // Disabling the boss also runs OnDisable, which stops every coroutine on it.
                gameObject.SetActive(false);
                StopAllCoroutines();
            }

            yield return new WaitForEndOfFrame();
        }
    }

    public void OnDisable()
    {
        StopAllCoroutines();
    }





}
