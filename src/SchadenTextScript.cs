/*
 * Shows a damage or heal number above a target. SchadenVermerken sets the number and text and
 * starts Aufsteigen. Aufsteigen clones the object, lets the clone float up for 60 steps and clears
 * the original for new values. Anfixieren keeps the text following a parent. Only one clone exists
 * at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class SchadenTextScript : MonoBehaviour
{
    Vector3 startPosition;
    GameObject duplikate;
    TMP_Text textInhalt;
    int damage;
    bool doom;

   // Start is called before the first frame update
   void Start()
   {
        startPosition = gameObject.transform.position;
        textInhalt = GetComponent<TMP_Text>();
        doom = false;
   }

   /// <summary>
   /// Green for healing, white otherwise, unless doom; calling Start again also resets doom and
   /// makes the current position the start position.
   /// </summary>
   private void obHeilung(bool wahr)
   {
      if(textInhalt != null && !doom) 
      {
        if (wahr)
            textInhalt.color = new Color(0, 255, 0);
        else
            textInhalt.color = new Color(1, 1, 1);
      }
      Start();
   }


   public void SetStartPosition(Vector3 position)
   {
        startPosition = position;
        transform.position = position;
   }

   public void SetScale(float scale)
   {
        transform.localScale = new Vector3(scale, scale, 0);
   }

   public string GetText()
   {
        if(damage != 0)
        {
            return "" + damage;
        }
        return "";
   }

   public void SchadenVermerken(string text) {
      // Truncates the parsed value, so "12.7" stores 12; if the text component was still missing,
      // this call fetches it but does not set the text.
      damage = (int) double.Parse(text);
      if(textInhalt != null)
      {
            textInhalt.SetText(text);
      }
      else
      {
            Start();
      }

      AufsteigenAusloesen();
   }

    public void DotSchadenVermerken()
    {
        damage -= 4;
        textInhalt.SetText("" + damage);
    }

   public void OefterSchadenVermerken(int damage)
   {
        // Example: a running 0 minus -10 gives 10, shown green; a result of zero or less shows
        // white, and the text changes only for a nonzero amount.
        this.damage -= damage;
        if (this.damage > 0)
        {
            obHeilung(true);
        } else
        {
            obHeilung(false);
        }
        if (damage != 0)
        textInhalt.SetText("" + this.damage);
   }

   public void AufsteigenAusloesen()
   {
      // Stopping the old rise and destroying its clone first keeps only one floating copy alive.
      StopCoroutine("Aufsteigen");
      Destroy(duplikate);
      StartCoroutine("Aufsteigen");
   }

   public void Anfixieren(Transform parent)
   {
        StartCoroutine(Anheften(parent));
   }

   public void DoomDamage()
   {
        doom = true;
        textInhalt.color = new Color(0, 0, 0);
   }

   public IEnumerator Aufsteigen()
    {
        // The clone copies this whole object, including this component.
        GameObject duplikat = Instantiate(gameObject, gameObject.transform.parent);
        duplikate = duplikat;

        duplikat.GetComponent<TMP_Text>().text = GetText();
        textInhalt.SetText("");
        damage = 0;

        // 60 steps of 0.035 lift the clone 2.1 units in about one second.
        for(int i=0; i<60; i++)
        {
            duplikat.transform.position += new Vector3(0f, 0.035f, 0f);
            yield return new WaitForSeconds(0.016667f);
        }

        Destroy(duplikat);
        doom = false;
        obHeilung(false);
        transform.position = startPosition;
    }

   public IEnumerator Anheften(Transform parent)
   {
        while (true)
        {
            SetStartPosition(parent.position + new Vector3(-0.1f, 0.66f, 0));
            yield return new WaitForSeconds(0.016f);
        }
   }

    /// <summary>
    /// Removes a clone still floating when the source is destroyed.
    /// </summary>
    void OnDestroy()
    {
       if (duplikate != null)
       {
        Destroy(duplikate);
       }
    }
}
