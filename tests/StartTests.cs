/*
 * Starts a game from a fight list and checks the battle scene it shows, and that bad commands only
 * report an error and change nothing.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void KampfSzeneBeginntDenKampfDesSpeichers()
    {
        // The first line "2,3" names the fight: a Seerobbe at 700 HP and an Eisbaer at 900 HP.
        Hilfe.Starte("2,3\n5\n");
        string bildschirm = Spiel.Bildschirm();
        Assert.Contains("=== KampfSzene", bildschirm);
        Assert.Contains("Gegner 1 Seerobbe 700/700", bildschirm);
        Assert.Contains("Gegner 2 Eisbaer 900/900", bildschirm);
        Assert.Contains("Spieler 1000/1000", bildschirm);
        Assert.Contains("Knöpfe: Angriff, Infekt, Heilung, Schild", bildschirm);
        Assert.Contains("Es spielt: Kampf-Musik", bildschirm);
        Assert.DoesNotContain("Fehler", bildschirm);
    }

    [Fact]
    public void UnbekanntesSagtEsUndAendertNichts()
    {
        Hilfe.Starte("2\n");
        string vorher = Spiel.Bildschirm();
        Assert.StartsWith("Unbekannter Befehl", Spiel.Befehl("springe"));
        Assert.StartsWith("Kein Knopf", Spiel.Befehl("klick Fliegen"));
        Assert.StartsWith("Kein Gegner", Spiel.Befehl("gegner 3"));
        Assert.StartsWith("Seerobbe ist nicht anklickbar", Spiel.Befehl("gegner 1"));
        Assert.StartsWith("Unbekannte Szene", Spiel.Befehl("szene Mond"));
        // The error messages are cleared so the screen can be compared with the one from before
        // the bad commands.
        Motor.fehler.Clear();
        Assert.Equal(vorher, Spiel.Bildschirm());
    }
}
