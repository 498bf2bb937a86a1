/*
 * Skill-tree shop: loads the saved choices, lets the player buy tree slots with points, shows slot
 * descriptions, and writes the choices back before it loads KampfSzene. auswahl holds one "0" or
 * "1" for each tree slot. The list read through Lesen has a flag at index 0 and the slot values
 * from index 1 on, so save index n is tree slot n-1. Slots come in pairs, and the second of a pair
 * needs the first. Each of the two ultimates needs the second slots of two pairs. SpawnShopPortal
 * is static: it hides the middle wall, dissolves the barrier and shows the shop portal.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Talente : MonoBehaviour
{
    /// <summary>
    /// Ten tree slots in the order of the Faehigkeiten codes; sphere uses the same indices for its
    /// orbs.
    /// </summary>
    public string[] auswahl = new string[10];

    public GameObject[] sphere = new GameObject[10];
    public TextMeshProUGUI punkteText;
    public TextMeshProUGUI infoText;
    public int punkte;
    public string[] inhalt;

    private void Start() //Liest die gespeicherte Datei aus und zeigt die schon ausgewählten Fähigkeiten an
    {

        // Starts with every slot unbought and then copies the saved values over them; a shorter
        // save leaves the remaining slots at "0".
        for (int i = 0; i < auswahl.Length; i++)
        {
            auswahl[i] = "0";
        }
        inhalt = Lesen.LesenShop();
        // A save flag of "0" gives 2 points, any other flag gives 3.
        if (inhalt[0] == "0")
        {
            punkte = 2;
        }
        else
        {
            punkte = 3;
        }
        // Reads inhalt directly, so it can run before auswahl is filled; inhalt needs at least
        // sphere.Length + 1 entries.
        Aktualisieren(); //Orbs werden deaktiviert, da schon gekauft
        for (int i = 1; i < inhalt.Length; i++) //Auswahl is gleich "gespeicherter" Inhalt
        {
            auswahl[(i - 1)] = inhalt[i];
       }
    }

    public void ShopVerlassen() {
        string save = "1,"; //wegen neuem Speicher, da Umbenennung in Speicher2
        // The flag written first is always "1", so the next Start grants 3 points.
        foreach (string i in auswahl)
        {
            save += i + ",";
        }
        // Drops the trailing comma, so ten slots give eleven values, e.g. 1,1,0,0,0,0,0,0,0,0,0
        // when only A1 is bought.
        save = save.Remove(save.Length - 1);
        Lesen.SetShop(save);
        Lesen.Ausradieren();
        SceneManager.LoadScene("KampfSzene");
    }

    public void Faehigkeiten(string verbesserung) //Skill-Auswahl
    {
        switch (verbesserung) //Erstmal einfache lösung, reloaden und Prüfen ob Fähigkeit schon ausgewählt
        {
            // Codes map to tree slots 0-9: the A, I, H and S pairs sit at 0-1, 2-3, 5-6 and 7-8,
            // and the ultimates US and UA at 4 and 9. Any unknown code does nothing.
            case "A1":
                Erstes(0);
                break;
            case "A2":
                Zweites(1);
                break;

            case "I1":
                Erstes(2);
                break;
            case "I2":
                Zweites(3);
                break;

            case "US":
                Ult(4);
                break;

            case "H1":
                Erstes(5);
                break;
            case "H2":
                Zweites(6);
                break;

            case "S1":
                Erstes(7);
                break;
            case "S2":
                Zweites(8);
                break;

            case "UA":
                Ult(9);
                break;
        }
    }

    private void Erstes(int i)
    {
        // A first slot needs only a free point; choosing a slot that is already bought does
        // nothing.
        if (auswahl[i] == "0" && punkte > 0)
        {
            auswahl[i] = "1";
            sphere[i].SetActive(false); //Orbs vom Baum machen
            punkte--;
            punkteText.SetText(punkte + "       Punkte");
        }
    }

    private void Zweites(int i)
    {
        // The second slot of a pair needs the first slot, at i-1.
        if (auswahl[(i - 1)] == "0")
        {
            Debug.Log("Du hast noch nicht das erste, du Spast");
        }
        else if (auswahl[i] == "0" && punkte > 0)
        {
            auswahl[i] = "1";
            sphere[i].SetActive(false);
            punkte--;
            punkteText.SetText(punkte + "       Punkte");
        }
    }

    private void Ult(int i)
    {
        // The ultimate at 4 needs slots 1 and 3, and the one at 9 needs slots 6 and 8. Buying an
        // ultimate costs no point.
        if (auswahl[(i - 3)] == "1" && auswahl[(i - 1)] == "1" && (auswahl[i] != "1"))
        {
            auswahl[i] = "1";
            sphere[i].SetActive(false);
        }
        else
        {
            Debug.Log("Du hast noch nicht alle Teile des Trees, du Spast");
        }
    }

    public void Zurueck()
    {
        // Resets every orb and slot, including the ones loaded from the save, so all of them can
        // be chosen again.
        for (int i = 0; i < sphere.Length; i++)
        {
            sphere[i].SetActive(true);
            auswahl[i] = "0";
        }
        // Points after a reset: 2 for flag "0", otherwise 5.
        if (inhalt[0] == "0")
        {
            punkte = 2;
        }
        else
        {
            punkte = 5;
        }
        punkteText.SetText(punkte + "       Punkte");
    }

    public void TextAnzeigen(int index)
    {
        // The index follows the tree slot order; any other index leaves the text as it is.
        switch (index) {
            case 0:
                infoText.SetText("Lebensraub: Der Spielercharakter heilt sich um 20% des ausgeteilten Schadens.");
                break;

            case 1:
                infoText.SetText("Solange der Spielcharater von keinem Projektil im Gegnerzug getroffen wird, wird sein Schaden um 15% erhöht (bis zu max. 30%). Bei einem Treffer wird der Bonus zurückgesetzt.");
                break;

            case 2:
                infoText.SetText("Severität: Die \"Infekt\"-Fähigkeit tickt um 50% schneller ab.");
                break;
            case 3:
                infoText.SetText("Blobs: In der Runde des Gegners erscheinen passiv Blobs, die bei Berührung den Gegnern 75 Schaden zufügt, jeder weitere Blob in der selben Runde macht verringerten Schaden ");
                break;
            case 4:
                infoText.SetText("Ultra Blobs: Blobs haben eine Chance ein Ultra Blob zu werden, diese bewirken, dass der Spielercharakter beim Einsetzen einer offensiven Fähigkeit, weitere Schläge abhängig von der gesammelten Menge durchführen. ");
                break;

            case 5:
                infoText.SetText("Ausbreitung: Der Heilkreis der \"Heilung\"-Fähigkeit fängt bei 70% der ursprünglichen Größe an und wird in den nächsten 6 Sekunden auf 130% vergrößert.");
                break;
            case 6:
                infoText.SetText("Grüne Umwelt: Der Heilkreis der \"Heilung\"-Fähigkeit hat eine Aura die 10% des Kreises heilt und 200% größer ist.");
                break;

            case 7:
                infoText.SetText("Dauerhaftes Schild: Die \"Schild\"-Fähigkeit haltet solange, bis die Abklingzeit wieder bei 0 ist.");
                break;
            case 8:
                infoText.SetText("Dauerhaftes Backup: Die \"Schild\"-Fähigkeit verbraucht keinen Zug wenn sie eingesetzt wird.");
                break;

            case 9:
                infoText.SetText("Vakkuum: AKTIVE, Mit der SPACE-Taste kann man die Fähigkeit auslösen(3-mal einsetzbar pro Kampf). Sie entfernt alle Projektile die auf den Bildschirm zu sehen sind.");
                break;

            default:
                break;
        }
    }

    public static void SpawnShopPortal() {
        // Needs a scene object named Barriere that carries an AufloesenScript.
        ResourceScript.wallMitte.SetActive(false);
        GameObject.Find("Barriere").GetComponent<AufloesenScript>().Aufloesen();
        ResourceScript.shopPortal.SetActive(true);
        Lesen.BossVoidSetzung();
    }

    public void Aktualisieren() // wird aufgerufen, falls Änderungen an den ausgewählten Skills vorgenommen wordne sind
    {
        punkteText.SetText(punkte + "       Punkte");
        // Orb i is hidden when save index i+1 is "1"; other orbs are left as they are.
        for (int i = 0; i < sphere.Length; i++)
        {
            Debug.Log("inhalt: " + inhalt[i]);
            if (inhalt[(i+1)] == "1")
            {
                sphere[i].SetActive(false);
            }
        }
    }
}
