/*
 * Abstract base for enemies: subclasses supply GegnerZug and may override the hooks. Start finds
 * the Battle by the "Kampfsystem" tag, spawns a health bar and damage popup, then sets full HP.
 * Direct hits lower life at once. SetDot queues damage-over-time that Dot later drains in 4-point
 * ticks, with dotBar running ahead of lostBar to show what is still pending. At zero HP, CheckDead
 * either holds the enemy at 1 or calls Die, which disables the component and fades it out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class GegnerVerhalten : MonoBehaviour
{
    #region Initialisierung
    /// <summary>
    /// SetHP raises this when given a larger value.
    /// </summary>
    public float maxHP;                               //max HP
    private int life;                                 //Lebenspunkte
    [System.NonSerialized]
    public int currentDot = 60;                       //wird verwendet, damit verschiedene Attacken verschiedenen dot Schaden machen
    [System.NonSerialized]
    public int dot;                                   //bestimmt ausstehenden Schaden
    [System.NonSerialized]
    public bool unsterblich, rage;
    [System.NonSerialized]
    public GameObject Healthbar;
    [System.NonSerialized]
    public SchadenTextScript DamageText;
    private Image lostBar, dotBar;
    [System.NonSerialized]
    public Projektil faehigkeiten;
    [System.NonSerialized]
    public Animator animator;
    /// <summary>
    /// Scales hits in Damage and the budget in Dot; Dotdamage ticks are not scaled again.
    /// </summary>
    [System.NonSerialized]
    public float schadenMult = 1;
    [System.NonSerialized]
    public Battle battleComponents;
    [System.NonSerialized]
    public ResourceManager resourceManager;
    private Text text;
    #endregion
    #region AbstrakteMethoden 
    public abstract void GegnerZug();
    #endregion
    #region Unity Methoden
    public virtual void Start()
    {
        battleComponents = GameObject.FindGameObjectWithTag("Kampfsystem").GetComponent<Battle>();
        battleComponents.GetEnemies();
        resourceManager = battleComponents.GetResourceManager();
        faehigkeiten = resourceManager.GetFaehigkeiten();
        // Healthbar first holds the prefab; SpawnLifeBar replaces it with the instance.
        Healthbar = resourceManager.GetHealthbar();

        SpawnLifeBar(transform.position);

        // Must come before SetHP, which skips the bar update while text or lostBar is null.
        text =  Healthbar.GetComponentInChildren<Text>();
        SetHP(maxHP);

        animator = GetComponent<Animator>();
        transform.SetParent(ResourceScript.enemyContainer);
        if (Lesen.LesenShop()[3] == "1")
        {
            currentDot = 70;
        }
        SpawnDamageText();
    }
    public virtual void SpawnLifeBar(Vector2 position)   
    {
        Healthbar = Instantiate(Healthbar, position, Quaternion.identity, ResourceScript.objectContainer);
        lostBar = Healthbar.transform.Find("LostBar").GetComponentInChildren<Image>();
        dotBar = Healthbar.transform.Find("DotBar").GetComponentInChildren<Image>();
    }
    public virtual void SpawnDamageText()                
    {
        DamageText = resourceManager.CreateDamagePopup(transform.position + new Vector3(0, 1, 0));
    }
    #endregion
    #region HPSET
    /// <summary>
    /// setzt HP bzw dot of 0
    /// </summary>
    public void SetHP(float hp)                           
    {
        //set LP
        life = (int)hp;
        // Example: maxHP 500 and SetHP(600) give maxHP 600 and an empty lostBar.
        if (maxHP < hp)
            maxHP = hp;
        // dotBar is reset to match lostBar below, dropping any pending-dot extension.
        dot = 0;

        //add Healthbar
        if (lostBar != null && text != null)
        {
            // Example: maxHP 400 and life 300 give a fill of 0.25.
            lostBar.fillAmount = (maxHP - life) / maxHP;
            dotBar.fillAmount = lostBar.fillAmount;
            text.text = life + "/" + maxHP;
        }

    }
    public int GetHP()
    {
        return life;
    }
    public void SetDot(int dot)
    {
        this.dot += dot;
        // Example: dot 80 and maxHP 400 extend dotBar by 0.2.
        dotBar.fillAmount += dot / maxHP;
    }
    #endregion
    #region Damage
    public void Damage(float amount)
    {
        amount *= schadenMult;

        //Damage Funktion des Enemy
        dotBar.fillAmount += ((life) - (life - amount)) / maxHP;
        // Truncates: 37.5 removes 37 HP.
        life -= (int)amount;
                   
        lostBar.fillAmount = (maxHP - life) / maxHP;
        text.text = life + "/" + maxHP;
        //Lifesteal
        battleComponents.LifeSteal((int)amount);
        // The popup shows the negated value, e.g. "-120".
        if (amount != 0)
            DamageText.SchadenVermerken(-1 * amount + "");

        CheckDead();
    }
    public void Dotdamage(int amount)
    {
        // dotBar is not touched because SetDot already covered this damage.
        life -= amount;

        lostBar.fillAmount = (maxHP - life) / maxHP;
        text.text = life + "/" + maxHP;

        battleComponents.LifeSteal(amount);
        DamageText.DotSchadenVermerken();

        CheckDead();
    }
    public void Dot()
    {
        if (dot > 0)
        {
            // Started by name so StopCoroutine("DamageOverTime") can stop it. Example: 60 × 1.5
            // gives 90.
            StartCoroutine("DamageOverTime", (int)(currentDot * schadenMult));
        }
    }
    IEnumerator DamageOverTime(int damage)
    {
        // 90 / 4 gives 22 ticks of 4 HP. With dot at 10, ticks run at 6 and 2, then -2 stops the
        // loop after 8 damage.
        damage = damage / 4;
        for (int i = 0; i < damage; i++)
        {
            // A tick never kills: at 4 HP or less the enemy is set to 1 HP.
            if (life > 4)
            {
                dot -= 4;
                if (dot < 0)
                {
                    dot = 0;
                    break;
                }

                Dotdamage(4);
            }
            else
            {
                dot = 0;
                DamageText.AufsteigenAusloesen();
                SetHP(1);
                StopCoroutine("DamageOverTime");
            }
            yield return new WaitForSeconds(0.023f);
        }
        DamageText.AufsteigenAusloesen();
    }
    #endregion
    #region aktionen nach dem Schaden
    public virtual void CheckDead()
    {
        if (GetHP() <= 0)
        {
            if (unsterblich)
            {
                SetHP(1);
            }
            else
            {
                Die();
            }
        }
    }
    public void Die()
    {
        Destroy(Healthbar.gameObject);
        // Clearing enabled triggers OnDisable. Coroutines keep running on a disabled component, so
        // the fade still plays.
        foreach(Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        enabled = false;
        StartCoroutine(DeathAnimation());
        
    }
    #endregion
    #region OnTrigger Methoden
    //OnClick um auf einem Enemy zu attackieren
    public void OnMouseDown()
    {
        battleComponents.ChooseAttack(this);
    }
    //destroy call
    public void OnDisable()
    {
        if (!Battle.quit)
        {
            // Retagging before GetEnemies, so this enemy can be left out when the list is rebuilt.
            this.transform.gameObject.tag = "TOD";
            battleComponents.GetEnemies();
        }
    }
    #endregion
    #region weitere nutzbare Methoden
    public virtual void TurnBeendet()
    {
    }
    public virtual void Enrage()
    {

    }
    #endregion
    #region onHover
    private void OnMouseEnter()
    {
        // Hovering lowers alpha by 0.3, and OnMouseExit adds it back.
        GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.3f);
    }
    private void OnMouseExit()
    {
        GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, 0.3f);
    }
    #endregion
    #region DeathAnimationen
    public IEnumerator DeathAnimation() 
    {
        SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        // Going down 0.0075 per frame, the fade lasts 120 frames before the object is deactivated.
        float fade = 0.9f;

        //zitter Animation
        // Runs the shake in parallel; StopAllCoroutines at the end of the fade also ends it.
        StartCoroutine(DeathAnimationExtension());

        while (true) 
        {
            fade -= 0.0075f;

            if (fade > 0)
                renderer.material.SetFloat("_Fade", fade);
            else 
            {
                gameObject.SetActive(false);
                StopAllCoroutines();
            }
            yield return new WaitForEndOfFrame();
        }
    }
    //ändern der Speed varianten
    public IEnumerator DeathAnimation(float speedMultiplicator) 
    {
        SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        float fade = 0.9f;
        while (true)
        {
            //speed addierung
            fade -= 0.0075f * speedMultiplicator;
            if (fade > 0)
                renderer.material.SetFloat("_Fade", fade);
            else
            {
                gameObject.SetActive(false);
                StopAllCoroutines();
            }
            yield return new WaitForEndOfFrame();
        }
    }
    public IEnumerator DeathAnimationExtension()
    {
        float richtung = 1;
        while (true)
        {
            // Two steps of 0.06 each, then the direction flips, so the sprite swings 0.12 each
            // way.
            transform.position += new Vector3(0.06f * richtung, 0);
            yield return new WaitForSeconds(0.015f);
            transform.position += new Vector3(0.06f * richtung, 0);
            yield return new WaitForSeconds(0.1f);
            richtung = richtung * -1;
        }
    }
    #endregion
}
