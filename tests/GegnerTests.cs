using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Every enemy: its turns, its rage, its death, the bosses.</summary>
public class GegnerTests
{
    [Fact]
    public void JederGegnerFeuertSeineZuegeUndJederZugEndet()
    {
        for (int id = 0; id < GegnerSpawn.VOIDBOSS; id++)
        {
            Hilfe.Starte(id == 3 ? "3,2\n" : id + "\n");
            GegnerVerhalten gegner = Hilfe.Gegner[0];
            for (int runde = 0; runde < 5; runde++)
            {
                Hilfe.Spieler.SetHP(1000);
                gegner.SetHP(gegner.maxHP * (1 - 0.17f * runde));
                Spiel.Befehl("klick Angriff");
                Spiel.Befehl("gegner 1");
                Assert.True(Hilfe.BisSpielerZug(90), Szenen.GEGNER[id] + " Runde " + runde);
            }
            Assert.True(Motor.fehler.Count == 0, Szenen.GEGNER[id] + ": " + string.Join("; ", Motor.fehler));
        }
    }
}
