/*
 * Controls the player character in battle. Update moves it with axis input inside the walls and
 * runs the hold-space slow-motion ultimate. Calls for damage, damage over time, doom, shield and
 * healing all change the shared life, maxHP, dot and absorbierung values and then refresh the bars
 * and the text. SetTalents reads talent flags from the shop save. MoveBack runs at the end of a
 * round: it applies the talent and shield bonuses, walks the player back to the start position and
 * hands the turn back to Battle. Start needs an object tagged Kampfsystem that carries a Battle.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Verhalten : MonoBehaviour
{
    /// <summary>
    /// Current hit points; the bars always scale against a fixed 1000, not against maxHP.
    /// </summary>
    private int life = 1000;
    private int talent2;
    /// <summary>
    /// Upper bound for healing; DoomDamage and DoomOverTime lower it.
    /// </summary>
    private int maxHP = 1000;
    /// <summary>
    /// Number of DamageOverTime coroutines that are running right now.
    /// </summary>
    private float dots;

    /// <summary>
    /// Base seconds between damage-over-time ticks; the doom state shrinks it, and nothing here
    /// sets it back.
    /// </summary>
    private float tickrate = 0.35f;
    /// <summary>
    /// Held space drains 0.017 per frame, so at the 60 fps set in Start 7 charges last about 7
    /// seconds.
    /// </summary>
    private float ult2_charges = 7;

    [System.NonSerialized]
    public float damageMult = 1;
    /// <summary>
    /// Damage over time still queued; the dot bar draws it, and each tick lowers it by 2.
    /// </summary>
    private float dot;
    /// <summary>
    /// Healing counted this round; MoveBack sets it back to 0, and Healing gives a burst once it
    /// passes 200.
    /// </summary>
    private float healThisRound;
    [System.NonSerialized]
    public float lifesteal;

    private bool noHit = true;
    public float speed = 5;
    /// <summary>
    /// Multiplier on incoming hits and on dot; IFrames sets it to 0 for a moment, and the first
    /// talent raises it by 0.2.
    /// </summary>
    public float immune = 1;
    public Animator animator;
    public SpriteRenderer spriteRenderer;
    public Image lostBar;
    public Image dotBar;
    public Image doomBar;
    private Vector2 startPosition;
    /// <summary>
    /// True while the player touches a wall of that orientation; Update then blocks steps that lead
    /// further from the start position on that axis.
    /// </summary>
    private bool hitWallH = false;
    private bool hitWallV = false;
    private bool ult2Talent_active = false;
    private bool ult2_active = false;
    private bool kampfVorbei = false; //Beendet den Bewegungstick bei Kampfende
    public bool ult2_disabled = false;
    private float startposx;
    private float startposy;
    /// <summary>
    /// Shield points left; hits use these up first, and a hit that overflows can leave the value
    /// below zero.
    /// </summary>
    private float absorbierung = 0;

    private SchadenTextScript DamageText;
    public GameObject schild;
    public ResourceManager resourceManager;

    public Sprite heilung_particle;
    public Sprite slowing_particle;

    public GameObject popup;
    private Text text;
    public Slider timerSlider;
    /// <summary>
    /// Part of damageMult that the shield granted at the last MoveBack, kept so the next MoveBack
    /// can remove it again.
    /// </summary>
    private float absorbierungSchaden;
    private int slows;

    private void Start()
    {
        animator = GetComponentInChildren<Animator>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        Vector2 transformPos = transform.position;
        startposx = transformPos.x;
        startposy = transformPos.y;

        // Ultimate charges drain per frame, so fixing the rate at 60 fps with no vsync keeps the
        // ultimate's length steady.
        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 0;

        text = GetComponentInChildren<Text>();
        text.text = life + "/" + maxHP;
        // ZurueckGehen walks back to this position; startposx and startposy are the points the
        // wall blocking compares against.
        startPosition = transform.position;

        // Overwrites any ResourceManager set in the inspector with the one Battle holds.
        resourceManager = GameObject.FindGameObjectWithTag("Kampfsystem").GetComponent<Battle>().GetResourceManager();

        // A single popup is pinned to the player, and every damage and heal number goes through
        // it.
        DamageText = resourceManager.CreateDamagePopup(transform.position);
        DamageText.Anfixieren(transform);
        DamageText.SetScale(1f);

        SetTalents();
    }

    private void Update()
    {
        var keyboard = UnityEngine.InputSystem.Keyboard.current;

        float horizontalMovement = Input.GetAxis("Horizontal");
        float verticalMovement = Input.GetAxis("Vertical");

        // Diagonal input scales both axes by 0.85, so a full diagonal moves about 1.2 times a
        // straight step instead of 1.41.
        if (horizontalMovement != 0 && verticalMovement != 0)
        {
            horizontalMovement *= 0.85f;
            verticalMovement *= 0.85f;
        }

        // While space is held with charges left and no lockout, each frame ticks the ultimate.
        if (keyboard.spaceKey.isPressed && ult2_charges > 0.0f && !ult2_disabled)
        {
            Ultimate2Tick();
        }
        if (keyboard.spaceKey.wasReleasedThisFrame && ult2_active)
        {
            Ultimate2Stopp();
        }

        Vector2 newPosition = transform.position;

        // Against a wall, a step is dropped only when it points away from the start and the player
        // is already on that side, so moving back toward the middle stays possible.
        if (!(hitWallH && horizontalMovement > 0 && newPosition.x > startposx))
        {
            if (!(hitWallH && horizontalMovement < 0 && newPosition.x < startposx))
            {
                newPosition.x += speed * horizontalMovement * Time.deltaTime;

            }
        }
        if (!(hitWallV && verticalMovement > 0 && newPosition.y > startposy))
        {
            if (!(hitWallV && verticalMovement < 0 && newPosition.y < startposy))
            {
                newPosition.y += speed * verticalMovement * Time.deltaTime;
            }
        }

        // Comparing the old and new positions tells whether a step was taken this frame.
        if (!transform.position.Equals(newPosition))
        {
            animator.SetBool("IsWalking", true);
        }
        else
        {
            animator.SetBool("IsWalking", false);
        }

        // The sprite faces left only when x went down; standing still faces right.
        if (transform.position.x > newPosition.x)
        {
            spriteRenderer.flipX = true;
        }
        else
        {
            spriteRenderer.flipX = false;
        }

        transform.position = newPosition;
    }
    public int GetHP()
    {
        return life;
    }

    /// <summary>
    /// DamageOverTime uses this to hold life at 1.
    /// </summary>
    public void SetHP(int hp)
    {
        life = hp;
        UpdateBar();
        UpdateDotBar();
        CheckDead();
    }

    public void Damage(float amount)
    {
        // Any hit, even one the shield takes fully, cancels the Talent2 bonus at the next
        // MoveBack.
        noHit = false;
        // Example: 100 damage becomes 120 with the first talent, and 0 during IFrames.
        amount *= immune;
        if (absorbierung > 0) // wenn noch Schild aktiv ist
        {
            DamageShield(amount);
        }
        else
        {
            life -= (int)amount;
        }
        UpdateBar();
        UpdateDotBar();
        animator.SetTrigger("GetHit");
        // The popup gets the scaled amount, so a hit during IFrames shows 0.
        DamageText.OefterSchadenVermerken((int)amount);
        StartCoroutine(IFrames());
        CheckDead();
    }

    /// <summary>
    /// Takes dot ticks straight from life, with no immune, no shield, no IFrames and no change to
    /// noHit.
    /// </summary>
    public void DotDamage(int amount)
    {
        life -= amount;
        UpdateBar();
        DamageText.OefterSchadenVermerken(amount);
        CheckDead();
    }

    public void DoomDamage(int amount)
    {
        // Example: maxHP 1000, life 900 and amount 150 give maxHP 850 and a doom bar of 0.15, and
        // the 50 points above the new cap go through Damage.
        maxHP -= amount;
        DamageText.DoomDamage();
        noHit = false;
        doomBar.fillAmount = (1000 - maxHP) / (1000.0f);
        if (life > maxHP)
        {
            Damage(life - maxHP);
        }
        text.text = life + "/" + maxHP;
        CheckDead();
    }

    public void DamageShield(float amount)
    {
        // Example: shield 30 and a hit of 50 leave absorbierung at -20 and take 20 from life.
        absorbierung -= amount;
        DamageText.OefterSchadenVermerken((int)amount * -1);
        if (absorbierung <= 0)
        {
            life += (int)absorbierung;
            DamageText.OefterSchadenVermerken((int)absorbierung * -1);
            schild.SetActive(false);
        }
    }

    public void Heal(float heal)
    {
        // Healing is kept as a negative number, so life -= heal adds to life. Example: at maxHP
        // 1000, Heal(6) takes life 500 to 506; life 997 is set to 1000 with no popup and nothing
        // added to healThisRound.
        heal *= -1;
        if (life - heal > maxHP)
        {
            life = maxHP;
        }
        else
        {
            life -= (int)heal;
            DamageText.OefterSchadenVermerken((int)heal);
            healThisRound -= heal;
        }
        UpdateBar();
        UpdateDotBar();
    }

    public void SetDot(float dot)
    {
        noHit = false;
        dot *= immune;
        // The shield takes dot first. Example: shield 40 and dot 100 queue 60 and remove the
        // shield, while shield 150 and dot 100 leave 50. With no shield, all of the dot is queued.
        if ((dot - absorbierung) >= 0)
        {
            if (absorbierung > 0)
            {
                dot -= absorbierung;
            }
            DealDot((int)dot);
            schild.SetActive(false);
            absorbierung = 0;
        }
        else
        {
            absorbierung -= dot;
        }
    }

    private void DealDot(int amount)
    {
        dot += amount;
        // Example: with life 300 and queued dot 500, the dot is past 420, so doom starts instead
        // of a normal countdown.
        if (dot < life + (4 * 30)) // Client sagt: wenn Bar so voll ist, wären 4 weitere Stacks von dem Dot im Blut zu sehen
        {
            StartCoroutine(DamageOverTime(amount));
        }
        else
        {
            // Example: a tickrate of 0.35 becomes 0.0525 seconds.
            tickrate *= 0.15f; // besserer Effekt der Fähigkeit
            StartCoroutine(DoomOverTime());
            doomBar.fillAmount = 1;
            doomBar.color = new Color(0, 0, 0, 0.5f);
        }
        // The dot bar grows by the new amount on a 1000 scale, whichever branch ran.
        dotBar.fillAmount += (amount / (1000.0f));
    }

    private void UpdateBar()
    {
        // Example: life 750 fills the bar to 0.25.
        lostBar.fillAmount = (1000 - life) / (1000.0f);
        text.text = life + "/" + maxHP;
    }

    private void UpdateDotBar()
    {
        // Stacks the queued dot on top of the lost-life fill.
        dotBar.fillAmount = (dot / (1000.0f)) + lostBar.fillAmount;
        text.text = life + "/" + maxHP;
    }

    public void CheckDead()
    {
        // At 0 or below this ends the battle and disables the component, so Update stops.
        // Coroutines that were already started, such as the popup timer, keep running.
        if (GetHP() <= 0)
        {
            Battle.quit = true; // beendet den Bewegungstick bei Kampfende
            kampfVorbei = true; //Beendet den Bewegungstick bei Kampfende
            animator.SetTrigger("IsDead");
            Destroy(GetComponent<Rigidbody2D>());
            text.text = 0 + "/" + maxHP;
            UpdateBar();
            StartCoroutine(AktivatePopup());
            enabled = false;
        }
    }

    private IEnumerator AktivatePopup()
    {
        yield return new WaitForSeconds(2);
        DamageText.gameObject.SetActive(false);
        popup.SetActive(true);
        popup.GetComponentInChildren<PopupScript>().StartPopup();
        // Also stops any dot or doom ticks that are still running.
        StopAllCoroutines();
    }

    //Coroutines:

    IEnumerator DamageOverTime(int amount)
    {
        // dotMaenge is fixed when the instance starts. The first instance alone ticks every 0.231
        // s; one started while another is running ticks every 0.462 s.
        dots++;
        float dotMaenge = dots * 0.66f;
        // Each tick deals 2, so an odd amount rounds up: 5 gives three ticks and 6 damage.
        for (int i = 0; i < amount;)
        {
            if (life > 2)
            {
                DotDamage(2);
                dot -= 2;
                i += 2;
            }
            else // absoluter Gesundheitsentzug führt bei < 2 HP nicht zum Tod des Spielers
            {
                // The rest of this instance's amount is dropped, while dot keeps the part that was
                // not dealt.
                SetHP(1);
                lostBar.color = new Color(255, 255, 255);
                break;
            }
            yield return new WaitForSeconds(tickrate * dotMaenge);
        }
        dots--;
    }

    IEnumerator DoomOverTime()
    {
        // Never ends by itself: each tick takes 10 life, sets maxHP to what is left and cuts the
        // next wait by 2%.
        while (true)
        {
            tickrate *= 0.98f;
            DotDamage(4);
            DotDamage(6);
            maxHP = life;
            yield return new WaitForSeconds(tickrate);
        }
    }

    IEnumerator HinGehen(Vector2 position)
    {
        while (true)
        {
            if (!transform.position.Equals(position))
            {
                // Walks at 5.2 units per second, then starts ZurueckGehen and stops itself, both
                // by name.
                transform.position = Vector2.MoveTowards(transform.position, position, 5.2f * Time.deltaTime);
                GetComponent<Animator>().SetBool("IsWalking", true);
            }
            else
            {
                GetComponent<Animator>().SetBool("IsWalking", false);
                StartCoroutine("ZurueckGehen");
                StopCoroutine("HinGehen");
            }
            yield return new WaitForSeconds(0.01666f);
        }
    }

    IEnumerator ZurueckGehen()
    {
        while (true)
        {
            // MoveTowards lands exactly on the target, so the equality check ends the walk; after
            // that Battle starts the player turn.
            if (!transform.position.Equals(startPosition))
            {
                transform.position = Vector2.MoveTowards(transform.position, startPosition, 5.2f * Time.deltaTime);
                animator.SetBool("IsWalking", true);
            }
            else
            {
                animator.SetBool("IsWalking", false);
                GameObject.FindGameObjectWithTag("Kampfsystem").GetComponent<Battle>().StartPlayerTurn();
                spriteRenderer.flipX = false;
                yield break;
            }
            yield return new WaitForSeconds(0.01666f);
        }
    }

    IEnumerator Healing()
    {
        while (true)
        {
            // 6 HP every 0.115 s. After more than 200 this round it gives a final 125, hides the
            // circle and leaves the loop.
            Heal(6);
            if (healThisRound > 200)
            {
                Heal(125);
                GetComponent<ParticleSystem>().Emit(30);
                ResourceScript.healingCircle.SetActive(false);
                StopCoroutine(Healing_F1());
                StopCoroutine("Healing_F2");
                break;
            }

            yield return new WaitForSeconds(0.115f);
        }
    }

    public IEnumerator Healing_F1()
    {
        GameObject healing = ResourceScript.healingCircle;

        Transform healTransform = healing.transform;
        Vector3 scale = healTransform.localScale;
        float size = scale.x;
        // Shrinks the circle to 70% and then grows it 1% every 0.1 s up to 125% of the start size,
        // about 59 steps.
        healTransform.localScale = new Vector3(scale.x * 0.7f, scale.y * 0.7f);
        while (true)
        {
            if (scale.x < (size * 1.25))
            {
                scale = healTransform.localScale;
                healTransform.localScale = new Vector3(scale.x * 1.01f, scale.y * 1.01f);
            }
            else
            {
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator Healing_F2()
    {
        while (true)
        {
            // 1 HP every 0.08 s until OnCollisionExit2D stops it by name.
            Heal(1f);
            yield return new WaitForSeconds(0.08f);
        }
    }

    public void SetAbsorb(float amount)
    {
        // Replaces the shield instead of adding to it.
        absorbierung = amount;
        if (amount > 0f)
        {
            schild.SetActive(true);
        } else
        {
            schild.SetActive(false);
        }
    }

    public void SetTalents()
    {
        // Save index n is tree slot n-1 in Talente, so index 1 is A1, 2 is A2 and 10 is UA.
        // Example: with A1 bought, lifesteal is 0.1 and immune is 1.2.
        lifesteal = int.Parse(Lesen.LesenShop()[1]) * 0.1f;
        immune += int.Parse(Lesen.LesenShop()[1]) * 0.2f;
        talent2 = int.Parse(Lesen.LesenShop()[2]);
        if (Lesen.LesenShop()[10] == "1") // Ultimate UA
        {
            ult2Talent_active = true;
            ult2_charges += 3; // 10 Charges möglich
        }
    }

    /**
    * @brief Stärkt den Schaden des Spielers bis zu Maximalwert (1.3 = 30% Extraschaden), falls der Charakter keinen Schaden erleidet und setzt den Bonus bei Treffern zurück
    */
    public void Talent2()
    {
        // Runs once per round from MoveBack. A round with no hit adds 0.15 while the multiplier is
        // below 1.30; a round with a hit sets it back to 1 and clears the hit flag.
        if (talent2 == 1 && noHit)
        {
            if (damageMult < 1.30f)
            {
                damageMult += 0.15f;
            }
        }
        else if (talent2 == 1)
        {
            damageMult = 1;
            noHit = true;
        }
    }

    public void MoveBack()
    {
        if (!kampfVorbei)
        {
            // The old shield bonus comes off before Talent2, so its cap check and its reset see
            // only the talent part.
            damageMult -= absorbierungSchaden;
            absorbierungSchaden = 0;

            animator.SetBool("Hobus", true);
            animator.SetBool("Habus", false);
            Talent2(); // Skill2 Bonus setzen

            healThisRound = 0;
            // Example: 5.5 charges become 7.5.
            if (ult2Talent_active && ult2_charges < 6f)
            {
                ult2_charges += 2; // Charges sollen langsamer aufgeladen werden
            }

            if (absorbierung > 0)
            {
                // Example: 400 leftover shield adds about 0.3 until the next MoveBack.
                absorbierungSchaden = (absorbierung / 1333.0f);
                damageMult += absorbierungSchaden;
            }
            // Save index 8 is tree slot 7 (S1). Without it the shield is cleared every round, and
            // a shield below zero is cleared in any case.
            if (absorbierung < 0 || Lesen.LesenShop()[8] == "0")
            {
                SetAbsorb(0);
                schild.SetActive(false);
            }

            if (ult2_active)
            {
                Ultimate2Stopp();
            }

            StartCoroutine(ZurueckGehen());
            // Update stops while the player walks back, but ZurueckGehen keeps running.
            enabled = false;

            DamageText.AufsteigenAusloesen();
        }
    }

    public void PlayerKampfEnde()
    {
        // Ends the dot, doom, healing and walking coroutines, and kampfVorbei makes MoveBack do
        // nothing from now on.
        StopAllCoroutines();
        kampfVorbei = true;
        lostBar.color = new Color(255, 255, 255);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("WallHorizontal"))
        {
            hitWallH = true;
        }
        if (collision.gameObject.tag.Equals("WallVertikal"))
        {
            hitWallV = true;
        }
        // WallMitte counts as a horizontal wall for movement blocking.
        if (collision.gameObject.tag.Equals("WallMitte"))
        {
            hitWallH = true;
        }
        if (collision.gameObject.tag.Equals("Heilung"))
        {
            StartCoroutine("Healing"); // muss als String ausgelöst werden, da es sonst nicht abbrechbar ist
            // The healing zones and slows share one particle system; only its sprite changes.
            GetComponent<ParticleSystem>().textureSheetAnimation.SetSprite(0, heilung_particle);
            GetComponent<ParticleSystem>().Play();
        }
        if (collision.gameObject.tag.Equals("Heilung_Umgebung"))
        {
            StartCoroutine("Healing_F2"); // muss als String ausgelöst werden, da es sonst nicht abbrechbar ist
            GetComponent<ParticleSystem>().textureSheetAnimation.SetSprite(0, heilung_particle);
            GetComponent<ParticleSystem>().Play();
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("WallHorizontal"))
        {
            hitWallH = false;
        }
        if (collision.gameObject.tag.Equals("WallVertikal"))
        {
            hitWallV = false;
        }
        if (collision.gameObject.tag.Equals("WallMitte"))
        {
            hitWallH = false;
        }
        if (collision.gameObject.tag.Equals("Heilung"))
        {
            StopCoroutine("Healing");
            GetComponent<ParticleSystem>().Stop();
        }
        if (collision.gameObject.tag.Equals("Heilung_Umgebung"))
        {
            StopCoroutine("Healing_F2");
            GetComponent<ParticleSystem>().Stop();
        }
    }

    public void Slowing()
    {
        // Slows from several calls overlap and stack.
        GetComponent<ParticleSystem>().textureSheetAnimation.SetSprite(0, slowing_particle);
        GetComponent<ParticleSystem>().Play();
        StartCoroutine(SlowingProcess());
    }

    /// <summary>
    /// Each call slows by 1 for 2.5 s; NormalizePlayerSpeed sets 5 less the slows still running.
    /// </summary>
    public IEnumerator SlowingProcess()
    {
        speed -= 1f;
        slows++;
        yield return new WaitForSeconds(2.5f);
        speed += 1f;
        slows--;
        GetComponent<ParticleSystem>().Stop();
    }

    private IEnumerator IFrames()
    {
        // After a hit, immune stays 0 for 0.175 s, then returns to its value before (a talent may
        // have raised it); hits in that window do not restart it.
        if (immune != 0)
        {
            float vorher = immune;
            immune = 0;
            yield return new WaitForSeconds(0.175f);
            immune = vorher;
        }
    }

    private void Ultimate2Tick() 
    {
        timerSlider.gameObject.SetActive(true); //VISUELLER-Timer
        // The first call only turns the ultimate on, at half time scale and double speed, and
        // spends no charge that frame.
        if (!ult2_active)
        {
            ult2_active = true;
            TimeScript.ChangeTimeScale(0.5f);
            speed *= 2;
            return;
        }
        ult2_charges -= 0.017f;
        timerSlider.value = ult2_charges; // VISUELLER
        if (ult2_charges < 0)
        {
            Ultimate2Stopp();
        }
    }

    public void Ultimate2Stopp()
    {
        // Every stop costs 0.4 more, so the charges can go below 0, and Update will not start the
        // ultimate again until they are refilled.
        ult2_charges -= 0.4f;
        ult2_active = false;
        StartCoroutine(DisableUlt2());
        timerSlider.gameObject.SetActive(false);
        StartCoroutine(TimeScript.Normalize(0.05f));
        StartCoroutine(NormalizePlayerSpeed());
    }

    public void Ultimate2StoppPauseMenu() 
    {
        // Costs 0.33 instead of 0.4.
        ult2_charges -= 0.33f;
        ult2_active = false;
        // Unlike Ultimate2Stopp, there is no timed reset: the ultimate stays disabled until the pause
        // screen closes (Escape or Continue).
        ult2_disabled = true;
        timerSlider.gameObject.SetActive(false);
        StartCoroutine(TimeScript.Normalize(0.05f));
        StartCoroutine(NormalizePlayerSpeed());
    }

    public IEnumerator NormalizePlayerSpeed() 
    {
        // Example: speed 10 falls by 5 over 0.5 s; with one slow running, it ends at exactly 4.
        for (int i = 0; i < 10; i++)
        {
            speed -= 0.5f;
            yield return new WaitForSeconds(0.05f);
        }
        speed = 5.0f - slows;
    }

    public IEnumerator DisableUlt2() 
    {
        // Space still held after a stop cannot restart the ultimate during this window.
        ult2_disabled = true;
        yield return new WaitForSeconds(0.33f);
        ult2_disabled = false;
    }
}
