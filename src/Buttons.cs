/*
 * Wires the player's battle buttons to the Battle component on the same GameObject, which Start
 * caches and every handler uses. Attack buttons hide the action UI, flag the chosen attack on
 * Battle, start target selection and queue its damage. Healing and shield start their cooldowns
 * and usually end the player's turn. Cooldowns only count down inside ButtonVisibility(true),
 * which also disables a button and shows its remaining turns while its counter is nonzero.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour
{
    private Battle battle;
    public GameObject bashButton;
    public GameObject infectButton;
    public GameObject healingButton;
    public GameObject shieldButton;
    public GameObject ultimate1_Button;
    public GameObject heilung_umgebung;
    public GameObject attackbar;
    /// <summary>
    /// Cooldown counters in turns: a handler sets one, Runde lowers it by one each time the buttons
    /// are shown again, and nonzero keeps the button disabled.
    /// </summary>
    public int AbklingzeitHealing;
    public int AbklingzeitShield;
    public int AbklingzeitInfekt;
    #region Unity Methoden
    private void Start()
    {
        battle = this.GetComponent<Battle>();
    }
    #endregion

    #region Angriff
    public void BashButton()
    {
        ButtonVisibility(false);
        attackbar.SetActive(false);
        battle.besh = true;
        battle.Select(true);
        Besh();
    }
    public void InfectButton()
    {
        // Runde runs before the first display, so 3 appears as "2", then "1", and the button is
        // usable again on the third showing.
        AbklingzeitInfekt = 3;
        ButtonVisibility(false);
        attackbar.SetActive(false);
        battle.Select(true);
        battle.infect = true;
        Infect();
    }

    #endregion
    #region Verteidigung
    public void HealingButton()
    {
        battle.Reset();
        // Healing shows "3", "2", "1" and becomes usable on the fourth showing.
        AbklingzeitHealing = 4;
        ButtonVisibility(false);
        attackbar.SetActive(false);
        battle.EndPlayerTurn();
        SpawnHealthCircle(true);
        // Only when shop entry 6 reads "1".
        if(Lesen.LesenShop()[6]=="1")
            battle.Healing_F1();
        // The healing circle lands at a random spot with x between -6.3 and -1.5 and y between
        // -3.5 and 1.
        ResourceScript.healingCircle.transform.position = new Vector3(Random.Range(-6.3f, -1.5f), Random.Range(-3.5f, 1), 0);
    }
    public void ShieldButton()
    {
        battle.Reset();
        AbklingzeitShield = 4;
        // The absorb stays active across turns until ButtonVisibility finds the shield cooldown at
        // 0 and sets it back to 0.
        battle.SetAbsorb(200);
        // When shop entry 9 is "0", shielding ends the turn and ticks the infection; otherwise the
        // player keeps the turn with the buttons still shown.
        if (Lesen.LesenShop()[9] == "0")
        {
            ButtonVisibility(false);
            attackbar.SetActive(false);
            battle.EndPlayerTurn();
            battle.InfektTick();
        }
    }
    #endregion
    #region Abklingzeit
    public void ButtonVisibility(bool truth)
    {
        shieldButton.SetActive(truth);
        attackbar.SetActive(truth);
        bashButton.SetActive(truth);
        infectButton.SetActive(truth);
        healingButton.SetActive(truth);
        if (truth)
        {
            // Cooldowns tick here, so a counter set during this turn is already one lower when
            // first displayed.
            Runde();
            if (AbklingzeitShield != 0)
            {
                shieldButton.GetComponent<Button>().interactable = false;
                shieldButton.GetComponentInChildren<TMP_Text>().text = "" + AbklingzeitShield;
            }
            else
            {
                // Clearing the absorb here ties the shield's effect to its cooldown.
                battle.SetAbsorb(0);
                shieldButton.GetComponent<Button>().interactable = true;
                shieldButton.GetComponentInChildren<TMP_Text>().text = "";
            }
            if (AbklingzeitInfekt != 0)
            {
                infectButton.GetComponent<Button>().interactable = false;
                infectButton.GetComponentInChildren<TMP_Text>().text = "" + AbklingzeitInfekt;
            }
            else
            {
                infectButton.GetComponentInChildren<TMP_Text>().text = "";
                infectButton.GetComponent<Button>().interactable = true;
            }
            if (AbklingzeitHealing != 0)
            {
                healingButton.GetComponent<Button>().interactable = false;
                healingButton.GetComponentInChildren<TMP_Text>().text = "" + AbklingzeitHealing;
            }
            else
            {
                healingButton.GetComponent<Button>().interactable = true;
                healingButton.GetComponentInChildren<TMP_Text>().text = "";
            }
        }

    }
    #endregion
    #region Kampflogiken
    public void Besh()
    {
            battle.AddDamage(120, 0);
    }
    public void Infect()
    {
            battle.AddDamage(0, 240);
    }
    public void ActivateUltimateButton(int schlagzahl, float damageMult)
    {
        ultimate1_Button.SetActive(true);
        // Label example: schlagzahl 3 and damageMult 1.5 give "3 x 60"; the cast truncates.
        ultimate1_Button.GetComponentInChildren<TMP_Text>().text = schlagzahl + " x " + (int)(damageMult * 40);
    }
    public void Ultimate1_OnClick()
    {
        GetComponent<Battle>().ultraSchlag = true;
        ButtonVisibility(false);
        attackbar.SetActive(false);
        battle.Select(true);
    }
    public void Ultimate1_End()
    {
        ultimate1_Button.SetActive(false);
    }
    #endregion
    #region Healing Sphere
    public void SpawnHealthCircle(bool b)
    {
        if (b)
        {
            // The infection ticks only when the circle is shown, not when it is hidden.
            battle.InfektTick();
        }
        if (Lesen.LesenShop()[7] == "1")
        {
            heilung_umgebung.SetActive(b);
        }
        ResourceScript.healingCircle.SetActive(b);
    }
    #endregion
    public void Runde()
    {
        // Each counter stops at zero and never goes negative.
        if(AbklingzeitHealing > 0)
        {
            AbklingzeitHealing--;
        }
        if (AbklingzeitShield > 0)
        {
            AbklingzeitShield--;
        }
        if (AbklingzeitInfekt > 0)
        {
            AbklingzeitInfekt--;
        }
    }
}
