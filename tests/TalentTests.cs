/*
 * Gives the player one talent at a time and checks its effect in battle, driving time with Motor
 * and reading HP, scale and screen text. Talent builds the shop string from KEINE_TALENTE with a
 * single slot set, and the summary's names map to slots 1 through 10. Many tests clear
 * Spieler.immune first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The shop's slots in battle: A1, A2, I1, I2, US, H1, H2, S1, S2, UA.</summary>
public class TalentTests
{
    /// <summary>
    /// Slot 0 is not a named talent, so Talent(1) is A1 and Talent(10) is UA.
    /// </summary>
    static string Talent(int slot)
    {
        string[] shop = Hilfe.KEINE_TALENTE.Split(',');
        shop[slot] = "1";
        return string.Join(",", shop);
    }

    [Fact]
    public void A1HeiltEinZehntelDesSchadens()
    {
        Hilfe.Starte("7,5\n", Talent(1));
        Hilfe.Spieler.SetHP(500);
        Spiel.Befehl("klick Angriff");
        Spiel.Befehl("gegner 1");
        // Starting from 500 HP, the attack leaves the player at 512.
        Assert.Equal(512, Hilfe.Spieler.GetHP());
        // and takes a fifth more from every hit, not only the first
        Hilfe.Spieler.Damage(100);
        Motor.Laufen(0.2f);
        Hilfe.Spieler.Damage(100);
        Assert.Equal(512 - 240, Hilfe.Spieler.GetHP());
    }

    [Fact]
    public void A2StaerktJedenZugOhneTrefferBis130()
    {
        Hilfe.Starte("0\n", Talent(2));
        // Two turns without being hit raise the bonus to 30 percent, where it stays.
        string[] bonus = { "+15%", "+30%", "+30%" };
        foreach (string erwartet in bonus)
        {
            Spiel.Befehl("klick Angriff");
            Spiel.Befehl("gegner 1");
            Assert.True(Hilfe.BisSpielerZug());
            Assert.Contains("Bonus/Text: " + erwartet, Spiel.Bildschirm());
        }
        Spiel.Befehl("klick Angriff");
        Spiel.Befehl("gegner 1");
        Motor.Laufen(1.1f);
        // A hit before the next turn ends the streak: the bonus is gone, and the following turn
        // starts again at +15%.
        Hilfe.Spieler.Damage(10);
        Assert.True(Hilfe.BisSpielerZug());
        Assert.False(Hilfe.Zu("Bonus"));
        Spiel.Befehl("klick Angriff");
        Spiel.Befehl("gegner 1");
        Assert.True(Hilfe.BisSpielerZug());
        Assert.Contains("Bonus/Text: +15%", Spiel.Bildschirm());
    }

    [Fact]
    public void I1GibtDenSchadenUeberZeitIn70erPortionen()
    {
        Hilfe.Starte("7,5\n", Talent(3));
        Spiel.Befehl("klick Infekt");
        Spiel.Befehl("gegner 1");
        Motor.Laufen(1f);
        // After one second the first enemy has lost 68 of its 1500 HP.
        Assert.Equal(1500 - 68, Hilfe.Gegner[0].GetHP());
    }

    [Fact]
    public void I2BlobsPlatzenMitSchwaecherWerdendemFlaechenschaden()
    {
        Hilfe.Starte("7,5\n", Talent(4));
        Hilfe.Spieler.immune = 0;
        Spiel.Befehl("klick Schild");
        GameObject blob = GameObject.Find("Blob(Clone)");
        // The blob spawns somewhere between x -6.3 and -1.5; moving it onto the player bursts it.
        Assert.InRange(blob.transform.position.x, -6.3f, -1.5f);
        blob.transform.position = Hilfe.Spieler.transform.position;
        Motor.Laufen(1f);
        // The burst hits both enemies for 30 and leaves damage over time on the first.
        Assert.Equal(new[] { 1500 - 30, 450 - 30 }, Hilfe.Gegner.Select(g => g.GetHP()));
        Assert.True(Hilfe.Gegner[0].dot > 0);
        Hilfe.Gegner[1].SetHP(10);
        Motor.Laufen(6.6f);
        GameObject.Find("Blob(Clone)").transform.position = Hilfe.Spieler.transform.position;
        Motor.Laufen(1f);
        // The second burst deals 21, and the enemy at 10 HP is left at 1 instead of dying.
        Assert.Equal(new[] { 1470 - 21, 1 }, Hilfe.Gegner.Select(g => g.GetHP()));

        Assert.True(Hilfe.BisSpielerZug());
        Spiel.Befehl("klick Heilung");
        Assert.True(Hilfe.Zu("Objekte/Blob(Clone)"));
        Motor.Laufen(2.6f);
        // A blob spawned by a heal is gone within 2.6 seconds.
        Assert.False(Hilfe.Zu("Objekte/Blob(Clone)"));
    }

    [Fact]
    public void USUltraBlobGibtEinenSchlagFuerDieUltimate()
    {
        // With one-character entries, string index 10 is entry 5, which is US, added on top of I2.
        string shop = Talent(4).Remove(10, 1).Insert(10, "1");
        Hilfe.Starte("7,5\n", shop);
        Hilfe.Spieler.immune = 0;
        // The test relies on this setting to get an UltraBlob from the next heal.
        Hilfe.Kampf.GetComponent<BlobSpawnScript>().rngAusgleich = 1000;
        Spiel.Befehl("klick Heilung");
        GameObject.Find("UltraBlob(Clone)").transform.position = Hilfe.Spieler.transform.position;
        Motor.Laufen(0.1f);
        Assert.True(Hilfe.BisSpielerZug());
        Assert.Contains("Ultimate \"1 x 40\"", Spiel.Bildschirm());
        Spiel.Befehl("klick Ultimate");
        string b = Hilfe.B("gegner 1");
        // The single Ultimate hit takes 40 HP, from 1500 to 1460, and spends both the turn and the
        // button.
        Assert.Contains("Oberst 1460/1500", b);
        Assert.DoesNotContain("Knöpfe", b);
        Assert.False(Hilfe.Zu("Ultimate"));
    }

    [Fact]
    public void H1WaechstDerKreisUndH2HeiltDieAura()
    {
        Hilfe.Starte("7,5\n", Talent(6));
        Spiel.Befehl("klick Heilung");
        // The heal circle starts near 1.13 and grows to about 2 within 7.2 s.
        Assert.InRange(ResourceScript.healingCircle.transform.localScale.x, 1.12f, 1.14f);
        Motor.Laufen(7.2f);
        Assert.InRange(ResourceScript.healingCircle.transform.localScale.x, 1.99f, 2.05f);
        Assert.False(Hilfe.Zu("Heilaura"));

        Hilfe.Starte("7,5\n", Talent(7));
        Hilfe.Spieler.immune = 0;
        Hilfe.Spieler.SetHP(500);
        Spiel.Befehl("klick Heilung");
        Assert.True(Hilfe.Zu("Heilaura"));
        // Placed 1.6 units from the player, the aura heals 8 to 11 HP in 0.8 s.
        ResourceScript.healingCircle.transform.position = Hilfe.Spieler.transform.position + new Vector3(1.6f, 0);
        Motor.Laufen(0.8f);
        Assert.InRange(Hilfe.Spieler.GetHP(), 508, 511);
    }

    [Fact]
    public void S1HaeltDenSchildUndS2KostetKeinenZug()
    {
        Hilfe.Starte("7,5\n", Talent(8));
        Hilfe.Spieler.immune = 0;
        Spiel.Befehl("klick Schild");
        // The shield holds through three player turns and is gone at the fourth.
        for (int runde = 0; runde < 3; runde++)
        {
            Assert.True(Hilfe.BisSpielerZug());
            Assert.True(Hilfe.Spieler.schild.activeSelf);
            Spiel.Befehl("klick Angriff");
            Spiel.Befehl("gegner 2");
        }
        Assert.True(Hilfe.BisSpielerZug());
        Assert.False(Hilfe.Spieler.schild.activeSelf);

        Hilfe.Starte("7,5\n", Talent(9));
        string b = Hilfe.B("klick Schild");
        Assert.Contains("Knöpfe: Angriff, Infekt, Heilung, Schild", b);
        // With S2 the shield comes up while the buttons stay, and no projectile is launched.
        Assert.Contains("Schild", b.Split('\n')[1]);
        Assert.Equal(0, Projektil.momentanAktiv);
    }

    [Fact]
    public void UAGibtZehnLadungenUndZweiJeRunde()
    {
        Hilfe.Starte("7,5\n", Talent(10));
        Spiel.Befehl("klick Schild");
        Motor.Halte(new[] { "leertaste" });
        Motor.Laufen(5f);
        // Five seconds of holding space bring the slider to about 5; after one more round and one
        // more second of holding, it reads about 5.6.
        Assert.InRange(Hilfe.Spieler.timerSlider.value, 4.9f, 5.1f);
        Motor.Halte(new string[0]);
        Assert.True(Hilfe.BisSpielerZug());
        Spiel.Befehl("klick Angriff");
        Spiel.Befehl("gegner 2");
        Motor.Laufen(1.1f);
        Motor.Halte(new[] { "leertaste" });
        Motor.Laufen(1f);
        Assert.InRange(Hilfe.Spieler.timerSlider.value, 5.5f, 5.7f);
    }
}
