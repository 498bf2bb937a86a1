using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Every enemy: its turns, its rage, its death, the bosses.</summary>
public class GegnerTests
{
    [Fact]
    public void JederGegnerFeuertSeineZuegeUndJederZugEndet()
    {
        // Ids run from 0 up to, but not including, GegnerSpawn.VOIDBOSS, which starts a fight with
        // no enemy to take turns.
        for (int id = 0; id < GegnerSpawn.VOIDBOSS; id++)
        {
            Hilfe.Starte(id == 3 ? "3,2\n" : id + "\n");
            GegnerVerhalten gegner = Hilfe.Gegner[0];
            for (int runde = 0; runde < 5; runde++)
            {
                // Refilled every round so the player survives five enemy turns and a missed turn
                // shows up as a timeout rather than a death.
                Hilfe.Spieler.SetHP(1000);
                // HP steps down by 17% of max each round, giving 100%, 83%, 66%, 49% and 32%, so
                // thresholds below half are reached.
                gegner.SetHP(gegner.maxHP * (1 - 0.17f * runde));
                Spiel.Befehl("klick Angriff");
                Spiel.Befehl("gegner 1");
                // The message names the enemy and round that never handed the turn back.
                Assert.True(Hilfe.BisSpielerZug(90), Szenen.GEGNER[id] + " Runde " + runde);
            }
            // Errors are collected across all five rounds of one enemy before this check.
            Assert.True(Motor.fehler.Count == 0, Szenen.GEGNER[id] + ": " + string.Join("; ", Motor.fehler));
        }
    }
}

public class WutTests
{
    [Fact]
    public void DerLetzteFuelltAufOderWirdStaerker()
    {
        Hilfe.Starte("8,8\n");
        Hilfe.Gegner[1].SetHP(300);
        // Enemy 2 was set to 300 and is back at 650/650: the last bandit refills completely.
        string b = Spielzug.Schlage(1, 100);
        Assert.Contains("Gegner 2 HeavyBandit 650/650 (verloren 0.00, ausstehend 0.00), Wut", b);

        Hilfe.Starte("11,10\n");
        Hilfe.Gegner[0].SetHP(300);
        Assert.Contains("MoraenenGeneral 900/900 (verloren 0.00, ausstehend 0.00), Wut", Spielzug.Schlage(2, 100));
        // The general refills as well, and its damage multiplier becomes 1.33.
        Assert.Equal(1.33f, Hilfe.Gegner[0].schadenMult);

        Hilfe.Starte("10,10\n");
        Hilfe.Gegner[1].SetHP(200);
        // The peasant goes from 200 to 350: it gains 150 rather than refilling, and 150/500 is the
        // 0.30 lost bar.
        Assert.Contains("MoraenenPeasant 350/500 (verloren 0.30, ausstehend 0.00), Wut", Spielzug.Schlage(1, 100));

        Hilfe.Starte("3,2\n");
        Spielzug.Schlage(2, 100);
        Assert.True(Hilfe.Gegner[0].rage);
        Motor.Laufen(2.5f);
        // Raged, the Eisbaer shows no Panzer.
        Assert.False(Hilfe.Zu("Panzer"));
        Assert.True(Hilfe.BisSpielerZug());
        Hilfe.Gegner[0].SetHP(900);
        Spiel.Befehl("klick Angriff");
        // Unraged, the same attack leaves it at 888/900; raged, it loses 150.
        Assert.Contains("Eisbaer 750/900", Hilfe.B("gegner 1"));
    }

    [Fact]
    public void ImZugWirktDieWut()
    {
        Hilfe.Starte("4,2\n");
        Spielzug.Schlage(2, 100);
        Motor.Laufen(1.1f);
        Assert.Equal(1120, Hilfe.Gegner[0].GetHP());

        Hilfe.Starte("10\n");
        Hilfe.Gegner[0].SetHP(400);
        Spiel.Befehl("klick Schild");
        // One enemy turn costs the lone peasant 79 HP.
        Assert.Equal(400 - 79, Hilfe.Gegner[0].GetHP());

        Hilfe.Starte("6,5\n");
        Assert.False(Hilfe.Gegner[0].transform.Find("tear").gameObject.activeSelf);
        Spielzug.Schlage(2, 100);
        Motor.Laufen(1.1f);
        // The tear child appears only once rage has taken effect in the enemy's turn.
        Assert.True(Hilfe.Gegner[0].transform.Find("tear").gameObject.activeSelf);
        Assert.Equal(1.2f, Hilfe.Gegner[0].schadenMult);

        Hilfe.Starte("5,5\n");
        Spielzug.Schlage(1, 100);
        Motor.Laufen(1.1f);
        Assert.Equal(new Color(.8f, .5f, .5f), Hilfe.Gegner[0].GetComponent<SpriteRenderer>().color);
        Assert.True(Hilfe.BisSpielerZug());
        Hilfe.KeineFehler();
    }
}

public class TodTests
{
    [Fact]
    public void GegnerBei0ZittertVerblasstUndVerlaesstDenKampf()
    {
        Hilfe.Starte("2,2\n");
        GegnerVerhalten gegner = Hilfe.Gegner[0];
        GameObject balken = gegner.Healthbar;
        float x = gegner.transform.position.x;
        // The hit kills enemy 1 while enemy 2 is untouched.
        string b = Spielzug.Schlage(1, 100);
        Assert.Contains("Gegner 1 Seerobbe ohne Balken", b);
        Assert.Contains("verblasst 0.89, stirbt", b);
        Assert.Contains("Gegner 2 Seerobbe 700/700 (verloren 0.00, ausstehend 0.00)", b);
        Assert.Equal("TOD", gegner.tag);
        // A destroyed Unity object compares as false, so this checks that the health bar was
        // destroyed.
        Assert.False(balken);
        // The dead enemy leaves the fight list at once, even while it is still fading.
        Assert.Single(Hilfe.Kampf.gegner);
        Motor.Laufen(0.05f);
        // After 0.05 s the x position has moved, which is the shake.
        Assert.NotEqual(x, gegner.transform.position.x);
        Motor.Laufen(2f);
        Assert.False(gegner.gameObject.activeSelf);
    }
}

public class BossTests
{
    /// <summary>
    /// Frames are counted at 60 per second. The portal must be visible and the save must read fight
    /// "14".
    /// </summary>
    static bool BisShopPortal(float sekunden)
    {
        for (int i = 0; i < sekunden * 60 && !Hilfe.Zu("ShopPortal"); i++)
            Motor.Frame();
        return Hilfe.Zu("ShopPortal") && Lesen.LesenKampf()[0] == "14";
    }

    /// <summary>
    /// Distinct kinds of the non-beam projectiles, sorted, so they can be compared with int arrays.
    /// </summary>
    static int[] Arten() => Motor.Objekte.Select(go => go.GetComponent<UrsprungsProjektil>()).Where(p => p != null && !p.strahl)
        .Select(p => p.art).Distinct().OrderBy(a => a).ToArray();

    [Fact]
    public void MoraeneSpieltBossmusikHatEineZweiteFormUndGreiftSterbendAn()
    {
        Hilfe.Starte("12\n2\n");
        string b = Spiel.Bildschirm();
        Assert.Contains("Es spielt: Boss-Musik", b);
        Assert.DoesNotContain("Kampf-Musik", b);
        Spielzug.Schlage(1, 200);
        Assert.True(Hilfe.BisSpielerZug(60));
        Spielzug.Schlage(1, 100);
        // Second form: 1200 HP and the UltraMoraene trigger.
        Assert.Equal(1200, Hilfe.Gegner[0].GetHP());
        Assert.Equal("UltraMoraene", Hilfe.Gegner[0].GetComponent<Animator>().letzterTrigger);
        Assert.True(Hilfe.BisSpielerZug(60));
        Spielzug.Schlage(1, 100);
        // The collider is off while dying, yet the dying attack still spawns kind 4.
        Assert.False(Hilfe.Gegner[0].GetComponent<PolygonCollider2D>().enabled);
        Motor.Laufen(1f);
        Assert.Contains(4, Arten());
        Assert.True(BisShopPortal(20));
        Hilfe.KeineFehler();
    }

    [Fact]
    public void TutorialGegnerBehaeltDieKampfmusikWechseltDiePhasenUndGreiftSterbendAn()
    {
        Hilfe.Starte("1\n2\n");
        Assert.Contains("Es spielt: Kampf-Musik", Spiel.Bildschirm());
        float[] leben = { 1200, 900, 600, 300 };
        int[][] arten = { new[] { 0 }, new[] { 1 }, new[] { 3 }, new[] { 0, 3 } };
        for (int phase = 0; phase < 4; phase++)
        {
            // The extra 120 matches one attack's damage (the Seerobbe's -120), so each phase lands
            // on 1200, 900, 600 and 300.
            Spielzug.Schlage(1, leben[phase] + 120);
            Motor.Laufen(2.5f);
            Assert.Equal(arten[phase], Arten());
            Assert.True(Hilfe.BisSpielerZug(60));
        }
        Spielzug.Schlage(1, 100);
        Motor.Laufen(0.5f);
        Assert.Equal(new[] { 0, 1 }, Arten());
        Assert.True(BisShopPortal(20));
    }

    [Fact]
    public void ProsciuttoRuftHelferZaehltRunterUndSprengtSich()
    {
        Hilfe.Starte("13\n2\n");
        Spielzug.Schlage(1, 3000);
        Motor.Laufen(1.1f);
        Assert.Equal("AngriffStart_1", Hilfe.Gegner[0].GetComponent<Animator>().letzterTrigger);
        Assert.True(Hilfe.BisSpielerZug(60));
        Spielzug.Schlage(1, 1000);
        Motor.Laufen(1.1f);
        Assert.Equal(new[] { "Prosciutto", "HeavyBandit", "HeavyBandit" }, Hilfe.Gegner.Select(g => g.name.Replace("(Clone)", "")));
        Assert.True(Hilfe.BisSpielerZug(60));
        Spielzug.Schlage(1, 100);
        // Prosciutto stops at 1 HP instead of dying.
        Assert.Equal(1, Hilfe.Gegner[0].GetHP());
        // Immunity is cleared so the countdown phase runs with the player able to be hit.
        Hilfe.Spieler.immune = 0;
        Motor.Laufen(4.2f);
        Assert.True(Spiel.Bildschirm().Contains("Prosciutto/Countdown: 41"), Spiel.Bildschirm());
        // It goes off when the countdown ends, not before
        Assert.False(BisShopPortal(38));
        // 41 minus the 38 seconds waited is 3, so the countdown drops by one per second.
        Assert.Matches("Prosciutto/Countdown: 3\\b", Spiel.Bildschirm());
        Assert.True(BisShopPortal(5));
        // The explosion leaves no projectile behind.
        Assert.DoesNotContain(Motor.Objekte, go => go.tag == "Projektil");
    }

    [Fact]
    public void GeistErscheintNachFuenfSekundenUndOeffnetBesiegtDenShop()
    {
        Hilfe.Starte("9\n2\n");
        Assert.Contains("Ghost 1300/1300 (verloren 0.00, ausstehend 0.00), unsichtbar", Spiel.Bildschirm());
        Motor.Laufen(5f);
        Assert.DoesNotContain("unsichtbar", Spiel.Bildschirm());
        Spielzug.Schlage(1, 100);
        Assert.True(Hilfe.Zu("ShopPortal"));
        // Both portals open; walking into the portal leads to the next fight, not to the shop
        Motor.Laufen(1.7f);
        Hilfe.B("halte rechts 2.2");
        Assert.Contains("Gegner 1 Seerobbe", Hilfe.B("warte 4"));
        // The won fight is removed from the save, leaving only the next line, "2".
        Assert.Equal("2", Hilfe.Datei("Kaempfe.txt"));
    }

    [Fact]
    public void DummyStirbtNieUndVoidBossOeffnetSofortDenShop()
    {
        Hilfe.Starte("0\n2\n");
        // The dummy's fight reads back as no fight at all.
        Assert.Empty(Lesen.LesenKampf());
        Spielzug.Schlage(1, 50);
        Assert.Equal(1, Hilfe.Gegner[0].GetHP());
        Motor.Laufen(1.1f);
        // Exactly one projectile, and it carries an Info child.
        GameObject schuss = Motor.Objekte.Single(go => go.tag == "Projektil");
        Assert.NotNull(schuss.transform.Find("Info(Clone)"));
        Assert.True(Hilfe.BisSpielerZug());

        Hilfe.Starte("14\n2\n");
        // 0.1 s is 6 frames: the void boss opens the portal almost immediately and spawns no
        // enemy.
        Assert.True(BisShopPortal(0.1f));
        Assert.Empty(Hilfe.Gegner);
    }
}
