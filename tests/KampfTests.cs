using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>A battle round: the player's actions, the enemies' turn, dodging and the time slow.</summary>
public class KampfTests
{
    [Fact]
    public void AngriffTrifftDenGewaehltenGegnerUndDerGegnerzugFolgtEineSekundeSpaeter()
    {
        Hilfe.Starte("2,3\n");
        string b = Hilfe.B("klick Angriff");
        // Both enemies become clickable and the target arrow shows.
        Assert.Equal(2, Regex.Matches(b, "anklickbar").Count);
        Assert.True(Hilfe.Gegner[0].transform.Find("Pfeil").GetComponent<SpriteRenderer>().enabled);
        // The buttons hide while a target is chosen.
        Assert.DoesNotContain("Knöpfe", b);
        b = Hilfe.B("gegner 1");
        // 700 - 120 = 580.
        Assert.Contains("Gegner 1 Seerobbe 580/700", b);
        Assert.Contains("SchadenText: -120", b);
        Assert.DoesNotContain("anklickbar", b);
        Assert.False(Hilfe.Gegner[0].transform.Find("Pfeil").GetComponent<SpriteRenderer>().enabled);
        Motor.Laufen(0.9f);
        // No projectile before 0.9 s, some by 1.1 s: the enemy turn starts about a second after
        // the hit.
        Assert.Equal(0, Projektil.momentanAktiv);
        Motor.Laufen(0.2f);
        Assert.True(Projektil.momentanAktiv > 0);
        Assert.True(Hilfe.BisSpielerZug());
        Hilfe.B("klick Angriff");
        // The Eisbaer takes only 12 from the same attack.
        Assert.Contains("Eisbaer 888/900", Hilfe.B("gegner Eisbaer"));
        Hilfe.KeineFehler();
    }

    [Fact]
    public void InfektGibtSchadenUeberZeitInPortionenUndSperrtDenKnopf()
    {
        Hilfe.Starte("7,5\n");
        Hilfe.Spieler.immune = 0;
        Hilfe.B("klick Infekt");
        Hilfe.B("gegner 1");
        // Pending 0.16 of 1500 is 240 damage still to come.
        Assert.Contains("Oberst 1496/1500 (verloren 0.00, ausstehend 0.16)", Spiel.Bildschirm());
        Motor.Laufen(0.5f);
        // Half a second later 1440 remains; pending has dropped to 0.12, which is 180.
        Assert.Contains("Oberst 1440/1500 (verloren 0.04, ausstehend 0.12)", Spiel.Bildschirm());
        Assert.True(Hilfe.BisSpielerZug());
        // Infekt is locked for 2 turns.
        Assert.Contains("Infekt \"2\" (gesperrt)", Hilfe.B("warte 0.1"));
        Assert.Equal("Infekt kann nicht gedrückt werden", Spiel.Befehl("klick Infekt"));
        Hilfe.B("klick Schild");
        Motor.Laufen(0.5f);
        // Another half second brings the next 60-point portion: 1440 - 60 = 1380.
        Assert.Contains("Oberst 1380/1500", Spiel.Bildschirm());
        Hilfe.KeineFehler();
    }

    [Fact]
    public void HeilungHeiltImKreisBisUeber200UndDann125()
    {
        Hilfe.Starte("7,5\n");
        Hilfe.Spieler.immune = 0;
        Hilfe.Spieler.SetHP(500);
        Hilfe.B("klick Heilung");
        Vector3 kreis = ResourceScript.healingCircle.transform.position;
        // The circle spawns inside this box, away from the player, so it is moved onto the player
        // below.
        Assert.InRange(kreis.x, -6.3f, -1.5f);
        Assert.InRange(kreis.y, -3.5f, 1f);
        ResourceScript.healingCircle.transform.position = Hilfe.Spieler.transform.position;
        Motor.Laufen(2f);
        Assert.InRange(Hilfe.Spieler.GetHP(), 600, 700);
        Motor.Laufen(2.5f);
        // 204 from standing in the circle, the first total past 200, then 125 when it ends.
        Assert.Equal(500 + 204 + 125, Hilfe.Spieler.GetHP());
        Assert.False(Hilfe.Zu("Heilkreis"));
        Assert.True(Hilfe.BisSpielerZug());
        Assert.Contains("Heilung \"3\" (gesperrt)", Hilfe.B("warte 0.1"));
    }

    [Fact]
    public void SchildFaengtTrefferAbUndUebrigerSchildStaerktDenSchaden()
    {
        Hilfe.Starte("7,5\n");
        Assert.Contains("Schild", Hilfe.B("klick Schild").Split('\n')[1]);
        Hilfe.Spieler.Damage(150);
        // The 150 hit is fully absorbed.
        Assert.Equal(1000, Hilfe.Spieler.GetHP());
        Motor.Laufen(0.2f);
        Hilfe.Spieler.Damage(100);
        // The next 100 hit costs only 50 HP, and the shield is then gone.
        Assert.Equal(950, Hilfe.Spieler.GetHP());
        Assert.False(Hilfe.Spieler.schild.activeSelf);

        Hilfe.Starte("7,5\n");
        Hilfe.Spieler.immune = 0;
        Hilfe.B("klick Schild");
        Assert.True(Hilfe.BisSpielerZug());
        string b = Hilfe.B("warte 0.1");
        // A shield left unused at the end of the turn turns into +15% damage.
        Assert.Contains("Schaden x1.15", b);
        Assert.Contains("Bonus/Text: +15%", b);
        Assert.Contains("Schild \"3\" (gesperrt)", b);
        Assert.False(Hilfe.Spieler.schild.activeSelf);
    }

    [Fact]
    public void ProjektileWirkenJeNachArt()
    {
        Hilfe.Starte("0\n");
        Projektil projektil = Hilfe.Kampf.resourceManager.faehigkeiten;
        Vector2 vorDemSpieler = Hilfe.Spieler.transform.position + new Vector3(1.5f, 0);
        int Treffer(int art)
        {
            int hp = Hilfe.Spieler.GetHP();
            projektil.Spawn(art, vorDemSpieler, new Vector2(-6, 0));
            Motor.Laufen(0.4f);
            return hp - Hilfe.Spieler.GetHP();
        }
        Assert.Equal(20, Treffer(Konstanten.NORMAL));
        // The warning hat does no damage. The hat itself does 30.
        Assert.Equal(0, Treffer(Konstanten.WARN_HAT));
        Assert.Equal(30, Treffer(Konstanten.HAT));
        Treffer(Konstanten.DOT);
        Assert.True(Hilfe.Spieler.dotBar.fillAmount > Hilfe.Spieler.lostBar.fillAmount);
        Treffer(Konstanten.DUNKEL);
        // Dark damage fills the doom bar to 0.02.
        Assert.Equal(0.02f, Hilfe.Spieler.doomBar.fillAmount, 3);
        projektil.SpawnStrahl(Konstanten.WASSERSTRAHL, 0, Hilfe.Spieler.transform.position, 1f, 0.2f);
        Motor.Laufen(0.4f);
        // The water beam slows the player from 5 to 4.
        Assert.Equal(4f, Hilfe.Spieler.speed);
        Assert.Equal(1, Projektil.momentanAktiv);
        Motor.Laufen(1f);
        Assert.Equal(0, Projektil.momentanAktiv);
        Hilfe.KeineFehler();

        // A DoT that brings the player to 2 HP stops at 1 HP; a heal then holds
        Hilfe.Starte("0\n");
        Hilfe.Spieler.SetHP(20);
        Hilfe.Spieler.SetDot(100);
        Motor.Laufen(3f);
        // The DoT stops at 1 HP.
        Assert.Equal(1, Hilfe.Spieler.GetHP());
        Hilfe.Spieler.Heal(100);
        Motor.Laufen(1f);
        // 1 + 100 = 101: the heal holds and the DoT no longer removes it.
        Assert.Equal(101, Hilfe.Spieler.GetHP());
    }

    [Fact]
    public void ProjektileFliegenIhreBahn()
    {
        Hilfe.Starte("0\n");
        Projektil projektil = Hilfe.Kampf.resourceManager.faehigkeiten;
        Rigidbody2D abpraller = projektil.SpawnKollisionen(new Vector2(-7, 3), new Vector2(-6, 0), 1);
        Motor.Laufen(0.5f);
        // Bouncing off the wall flips the x velocity from -6 to positive.
        Assert.True(abpraller.velocity.x > 0);
        projektil.SpawnKollisionen(new Vector2(-7, 3), new Vector2(-6, 0), 0);
        Motor.Laufen(0.5f);
        // Of the two, only one projectile remains after the wall.
        Assert.Single(Motor.Objekte, go => go.tag == "Projektil");

        Rigidbody2D verfolger = projektil.Spawn(Konstanten.VERFOLGUNG, new Vector2(-1, 3), new Vector2(0, 3));
        Motor.Laufen(0.55f);
        Assert.True(verfolger.velocity.y > 0);
        Motor.Laufen(2.5f);
        Assert.False(verfolger);
        // The homing shot hits for 30 (1000 to 970) and is destroyed.
        Assert.Equal(970, Hilfe.Spieler.GetHP());

        Rigidbody2D strahl = projektil.SpawnStrahl(Konstanten.STRAHLNORMAL, 30f, Hilfe.Spieler.transform.position, 1f, 0.5f);
        Motor.Laufen(0.4f);
        // The beam does no harm before its 0.5 s warning ends, then costs 40.
        Assert.Equal(970, Hilfe.Spieler.GetHP());
        Assert.Equal(30f, strahl.transform.eulerAngles.z, 3);
        Motor.Laufen(0.2f);
        Assert.Equal(930, Hilfe.Spieler.GetHP());
        Motor.Laufen(1f);
        Assert.False(strahl);

        Rigidbody2D hut = projektil.SpawnHatCircle(false, 2f, 4f, 4f, new Vector2(-4, 3), 3f, true, 4f, 2f);
        Motor.Laufen(1.5f);
        // After 1.5 s the hat is 1.5 units from its centre.
        Assert.Equal(1.5f, ((Vector2)hut.transform.position - new Vector2(-4, 3)).magnitude, 1);
        Motor.Laufen(1.6f);
        Assert.False(hut);
    }

    [Fact]
    public void SpielerWeichtAusWirdVonWaendenGehaltenUndKehrtNachDemZugZurueck()
    {
        Hilfe.Starte("7,5\n");
        Hilfe.B("klick Schild");
        Hilfe.B("halte links 3");
        // The walls hold x between about -8.8 and -0.1 and y below about 4.
        Assert.InRange(Hilfe.Spieler.transform.position.x, -8.8f, -8.4f);
        Hilfe.B("halte rechts+hoch 3");
        Assert.InRange(Hilfe.Spieler.transform.position.x, -0.5f, -0.1f);
        Assert.InRange(Hilfe.Spieler.transform.position.y, 3.6f, 4f);
        Hilfe.Spieler.Damage(10);
        Hilfe.Spieler.Damage(10);
        Assert.Equal(0f, Hilfe.Spieler.immune);
        Motor.Laufen(0.2f);
        // Immune reads 0 right after the two hits and 1 after 0.2 s.
        Assert.Equal(1f, Hilfe.Spieler.immune);
        Assert.True(Hilfe.BisSpielerZug());
        // At the turn end the player is back at (-5, -0.5) and no projectile remains.
        Assert.Equal(new Vector3(-5, -0.5f), Hilfe.Spieler.transform.position);
        Assert.Equal(0, Projektil.momentanAktiv);
        Hilfe.KeineFehler();
    }

    [Fact]
    public void ZeitlupeHalbiertDieZeitUndVerdoppeltDasTempo()
    {
        Hilfe.Starte("7,5\n");
        Hilfe.B("klick Schild");
        Motor.Halte(new[] { "leertaste" });
        Motor.Laufen(1f);
        Assert.Equal(0.5f, Time.timeScale);
        // The time slow halves timeScale and doubles speed from 5 to 10.
        Assert.Equal(10f, Hilfe.Spieler.speed);
        Assert.True(Hilfe.Spieler.timerSlider.gameObject.activeSelf);
        Assert.InRange(Hilfe.Spieler.timerSlider.value, 5.9f, 6.1f);
        Motor.Halte(new string[0]);
        Motor.Frame();
        Assert.False(Hilfe.Spieler.timerSlider.gameObject.activeSelf);
        // On release the time scale eases back instead of jumping, and reaches 1 within a second.
        Assert.True(Time.timeScale > 0.5f && Time.timeScale < 1f);
        Motor.Laufen(1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(5f, Hilfe.Spieler.speed);

        // Slowed as the time slow ends: the slow outlasts it, then the speed is 5 again
        Hilfe.Starte("7,5\n");
        Hilfe.B("klick Schild");
        Hilfe.Spieler.Slowing();
        Hilfe.B("halte leertaste 0.5");
        Motor.Laufen(1f);
        Assert.Equal(4f, Hilfe.Spieler.speed);
        Motor.Laufen(2f);
        Assert.Equal(5f, Hilfe.Spieler.speed);
    }
}
