/*
 * Checks how Lesen reads and changes the fight list and the talent file under
 * Application.persistentDataPath, and what Spiel.Starten writes for a new game. Each test points
 * the data path at a fresh folder from Hilfe.Ordner before any Lesen call, so no test sees another
 * test's saves.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LesenTests
{
    [Fact]
    public void FortschrittFaelltWegWirdGewonnenOderVoidBoss()
    {
        Application.persistentDataPath = Hilfe.Ordner("2,2\n3,2\n7\n");
        Assert.Equal(new[] { "2", "2" }, Lesen.LesenKampf());
        // VoidSetzung blanks the current fight, so the read comes back empty even though later
        // lines remain.
        Lesen.VoidSetzung();
        Assert.Empty(Lesen.LesenKampf());
        Lesen.Ausradieren();
        Assert.Equal(new[] { "3", "2" }, Lesen.LesenKampf());
        // BossVoidSetzung puts "14" in place of the current fight; two removals then drop it and
        // the "7" line.
        Lesen.BossVoidSetzung();
        Assert.Equal(new[] { "14" }, Lesen.LesenKampf());
        Lesen.Ausradieren();
        Lesen.Ausradieren();
        Assert.Empty(Lesen.LesenKampf());
        // On an exhausted list, removing and blanking don't throw, and the read stays empty.
        Lesen.Ausradieren();
        Lesen.VoidSetzung();
        Assert.Empty(Lesen.LesenKampf());
    }

    [Fact]
    public void TalenteWerdenGelesenWieGeschrieben()
    {
        Application.persistentDataPath = Hilfe.Ordner("1\n");
        Assert.Equal(11, Lesen.LesenShop().Length);
        Assert.All(Lesen.LesenShop(), s => Assert.Equal("0", s));
        Lesen.SetShop("1,1,0,0,0,0,0,0,0,0,1");
        Assert.Equal(new[] { "1", "1", "0", "0", "0", "0", "0", "0", "0", "0", "1" }, Lesen.LesenShop());
    }

    [Fact]
    public void NeuesSpielHatJedeGegnerklasseUndKeineTalente()
    {
        string ordner = Path.Combine(Path.GetTempPath(), "spieltests", "neu" + System.Environment.ProcessId);
        if (Directory.Exists(ordner))
            Directory.Delete(ordner, true);
        Spiel.Starten(ordner);
        string[] kaempfe = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Daten", "Kaempfe.txt"));
        Assert.Equal(kaempfe[1..], File.ReadAllLines(Path.Combine(ordner, "Kaempfe.txt"))[1..]);
        for (int id = 0; id < GegnerSpawn.VOIDBOSS; id++)
            Assert.Contains(kaempfe, k => System.Array.IndexOf(k.Split(','), "" + id) >= 0);
        Assert.Equal(Hilfe.KEINE_TALENTE, File.ReadAllText(Path.Combine(ordner, "Speicher2.txt")));
    }
}
