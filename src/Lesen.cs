using System.IO;
using UnityEngine;

/// <summary>
/// Der Spielstand unter Application.persistentDataPath. "Speicher2.txt" hält die Talente: [0] die
/// Markierung ("1", sobald der Shop einmal verlassen wurde), [1] bis [10] die zehn Slots von Talente.
/// "Kaempfe.txt" hält einen Kampf pro Zeile mit den Ids der Gegner (Index in GegnerSpawn); die erste
/// Zeile ist der momentane Kampf, eine leere Zeile ein gewonnener.
/// </summary>
public static class Lesen
{
    const string SHOP = "Speicher2.txt";
    const string KAEMPFE = "Kaempfe.txt";

    public static string[] LesenShop()
    {
        return File.ReadAllText(Pfad(SHOP)).Trim().Split(',');
    }

    public static void SetShop(string s)
    {
        File.WriteAllText(Pfad(SHOP), s);
    }

    //Ids der Gegner des momentanen Kampfes, leer wenn er gewonnen ist oder keiner mehr folgt
    public static string[] LesenKampf()
    {
        string[] kaempfe = Kaempfe();
        if (kaempfe.Length == 0 || kaempfe[0].Trim() == "")
            return new string[0];
        return kaempfe[0].Trim().Split(',');
    }

    //Der momentane Kampf fällt weg, die nächste Kampfszene bekommt den nächsten
    public static void Ausradieren()
    {
        string[] kaempfe = Kaempfe();
        if (kaempfe.Length > 0)
            Schreiben(kaempfe[1..]);
    }

    //Der momentane Kampf ist gewonnen: die Kampfszene findet keine Gegner und öffnet das Portal
    public static void VoidSetzung()
    {
        ErsterKampf("");
    }

    //Der momentane Kampf wird der Void Boss, der sofort das Shop Portal öffnet
    public static void BossVoidSetzung()
    {
        ErsterKampf("" + GegnerSpawn.VOIDBOSS);
    }

    private static void ErsterKampf(string gegner)
    {
        string[] kaempfe = Kaempfe();
        if (kaempfe.Length == 0)
            kaempfe = new string[1];
        kaempfe[0] = gegner;
        Schreiben(kaempfe);
    }

    private static string[] Kaempfe()
    {
        return File.ReadAllLines(Pfad(KAEMPFE));
    }

    private static void Schreiben(string[] kaempfe)
    {
        File.WriteAllText(Pfad(KAEMPFE), string.Join("\n", kaempfe));
    }

    private static string Pfad(string datei)
    {
        return Path.Combine(Application.persistentDataPath, datei);
    }
}
