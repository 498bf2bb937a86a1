/*
 * Plays the route between scenes: a won fight opens the portal and removes its line from
 * Kaempfe.txt, and a beaten boss leads through the shop portal. The shop sells by its rules and
 * writes Speicher2.txt, defeat offers a retry, and escape pauses the game. The tests move the
 * player by holding keys through Laufe and advance time with "warte" or Motor.Laufen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The way through the game: won fight and portal, boss and shop, defeat, pause.</summary>
public class WegTests
{
    /// <summary>
    /// Seconds are formatted with the invariant culture so the command reads "2.2" and never "2,2".
    /// </summary>
    static string Laufe(string taste, float sekunden) => Hilfe.B("halte " + taste + " " + sekunden.ToString(System.Globalization.CultureInfo.InvariantCulture));

    [Fact]
    public void GewonnenerKampfOeffnetDasPortalZumNaechsten()
    {
        Hilfe.Starte("5\n2,2\n");
        string b = Spielzug.Schlage(1, 100);
        // Winning blanks the first line of the fight list instead of removing it.
        Assert.Equal("\n2,2", Hilfe.Datei("Kaempfe.txt"));
        Assert.DoesNotContain("Knöpfe", b);
        // The barrier fades first; the portal only appears between 1.5 s and 1.7 s.
        Motor.Laufen(1.5f);
        Assert.Contains("WallMitte, Barriere (verblasst", Spiel.Bildschirm());
        Assert.False(Hilfe.Zu("Portal"));
        Motor.Laufen(0.2f);
        b = Spiel.Bildschirm();
        Assert.Contains("Portal bei (5.00, -0.50)", b);
        Assert.DoesNotContain("WallMitte", b);
        Laufe("rechts", 2.2f);
        Assert.True(Hilfe.Spieler.transform.localScale.x < 3.4f);
        b = Hilfe.B("warte 4");
        Assert.Contains("Gegner 1 Seerobbe 700/700", b);
        Assert.Contains("Gegner 2 Seerobbe 700/700", b);
        // Entering the portal loads the next fight and drops the blank line.
        Assert.Equal("2,2", Hilfe.Datei("Kaempfe.txt"));

        // A blank first line at start counts as a won fight, so the portal opens again.
        Hilfe.Starte("\n2\n");
        Motor.Laufen(1.7f);
        Assert.True(Hilfe.Zu("Portal"));
    }

    [Fact]
    public void BesiegterBossFuehrtInDenShop()
    {
        Hilfe.Starte("1\n2\n");
        Spielzug.Schlage(1, 100);
        Motor.Laufen(15f);
        string b = Spiel.Bildschirm();
        Assert.Contains("ShopPortal bei (5.00, 3.30)", b);
        Assert.DoesNotContain("WallMitte", b);
        Assert.Contains("Barriere (verblasst", b);
        // The boss line is replaced by "14", which keeps the shop portal up even after the battle
        // scene is reloaded.
        Assert.Equal("14\n2", Hilfe.Datei("Kaempfe.txt"));
        Laufe("hoch", 0.7f);
        Laufe("rechts", 2f);
        Assert.Contains("=== Shop", Hilfe.B("warte 4"));

        Spiel.Befehl("szene KampfSzene");
        Assert.Contains("ShopPortal", Spiel.Bildschirm());
    }

    [Fact]
    public void ShopVerkauftTalenteNachDenRegeln()
    {
        Hilfe.Starte("14\n2\n", szene: "Shop");
        Assert.Contains("Punkte: 2", Spiel.Bildschirm());
        Assert.Contains("Info: Lebensraub", Hilfe.B("zeige A1"));
        // A2 and US cost nothing without their prerequisites, so the points stay at 2.
        Hilfe.B("klick A2");
        Hilfe.B("klick US");
        Assert.Contains("Punkte: 2", Spiel.Bildschirm());
        Hilfe.B("klick A1");
        string b = Hilfe.B("klick A2");
        Assert.Contains("Punkte: 0", b);
        Assert.DoesNotContain(" A1,", b);
        // With no points left, I1 stays unbought and still listed.
        Hilfe.B("klick I1");
        Assert.Contains(" I1,", Spiel.Bildschirm());
        // Going back refunds the points and offers all talents again.
        b = Hilfe.B("klick Zurueck");
        Assert.Contains("Punkte: 2", b);
        Assert.Contains("Knöpfe: A1, A2, I1, I2, US", b);
        Hilfe.B("klick H1");
        Hilfe.B("klick H2");
        b = Hilfe.B("klick Verlassen");
        Assert.Contains("=== KampfSzene", b);
        Assert.Contains("Gegner 1 Seerobbe", b);
        // The saved string marks H1 and H2, and leaving the shop also drops the "14" line.
        Assert.Equal("1,0,0,0,0,0,1,1,0,0,0", Hilfe.Datei("Speicher2.txt"));
        Assert.Equal("2", Hilfe.Datei("Kaempfe.txt"));

        b = Hilfe.B("szene Shop");
        Assert.Contains("Punkte: 3", b);
        Assert.Contains("Knöpfe: A1, A2, I1, I2, US, S1, S2, UA,", b);
        Hilfe.B("klick S1");
        Hilfe.B("klick S2");
        Hilfe.B("klick I1");
        // S1, S2 and I1 spend all three points; UA is then gone from the list while A1 stays.
        Assert.Contains("Punkte: 0", Spiel.Bildschirm());
        Hilfe.B("klick UA");
        Hilfe.B("klick A1");
        Assert.DoesNotContain("UA", Spiel.Bildschirm());
        Assert.Contains(" A1,", Spiel.Bildschirm());
        // Going back yields 5 points, more than the 3 this visit began with.
        Assert.Contains("Punkte: 5", Hilfe.B("klick Zurueck"));
    }

    [Fact]
    public void NiederlageBietetNochmalUndBeenden()
    {
        Hilfe.Starte("2,2\n");
        Hilfe.Spieler.SetHP(0);
        string b = Hilfe.B("halte links 1");
        Assert.Contains("Spieler 0/1000", b);
        Assert.Contains("gefallen", b);
        // The fallen player no longer moves: x stays at -5 while "links" is held.
        Assert.Equal(-5f, Hilfe.Spieler.transform.position.x);
        Assert.DoesNotContain("Popup", b);
        // The defeat popup appears only after about a second.
        b = Hilfe.B("warte 1.1");
        Assert.Contains("Knöpfe: Retry \"Nochmal\", SaveAndExit \"Speichern und Beenden\"", b);
        b = Hilfe.B("klick Retry");
        Assert.Contains("Spieler 1000/1000", b);
        Assert.Contains("Gegner 2 Seerobbe 700/700", b);
        Hilfe.Spieler.SetHP(0);
        Motor.Laufen(2.1f);
        Assert.Contains("=== MenuInfo", Hilfe.B("klick SaveAndExit"));
    }

    [Fact]
    public void PauseHaeltDasSpielAn()
    {
        Hilfe.Starte("7,5\n");
        Hilfe.B("klick Schild");
        Motor.Halte(new[] { "leertaste" });
        Motor.Laufen(0.5f);
        Motor.DrueckeEscape();
        // The escape press takes effect on the next frame.
        Motor.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Hilfe.Zu("PauseScreen"));
        Vector3 ort = Hilfe.Spieler.transform.position;
        Motor.Laufen(1f);
        Assert.Equal(ort, Hilfe.Spieler.transform.position);
        Motor.Halte(new string[0]);
        Hilfe.B("taste esc");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Hilfe.Zu("PauseScreen"));
        Motor.Laufen(0.6f);
        Motor.Halte(new[] { "leertaste" });
        Motor.Laufen(0.2f);
        // Holding space while shielded slows time to half speed.
        Assert.Equal(0.5f, Time.timeScale);
        Motor.Halte(new string[0]);
        Motor.Laufen(1f);

        Hilfe.B("taste esc");
        Assert.Contains("Knöpfe: Continue \"Weiter\", Quit \"Beenden\"", Spiel.Bildschirm());
        Hilfe.B("klick Continue");
        Assert.Equal(1f, Time.timeScale);
        Motor.Laufen(0.6f);
        Assert.Contains("Zeit x0.5", Laufe("leertaste", 0.5f));
        Hilfe.B("taste esc");
        Assert.Contains("=== MenuInfo", Hilfe.B("klick Quit"));
    }
}
