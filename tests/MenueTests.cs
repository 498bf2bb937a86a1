/*
 * Drives the menu, the secret level and the AudioManager through text commands, then checks the
 * rendered screen and the engine state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

/// <summary>The menu's options, the secret level and the sounds.</summary>
public class MenueTests
{
    [Fact]
    public void OptionenSetzenLautstaerkeUndVollbild()
    {
        Hilfe.Starte("2\n", szene: "MenuInfo");
        Assert.Contains("Lautstärke -10 dB", Hilfe.B("klick Lautstaerke -10"));
        // The lowest slider value shows as -80 dB rather than -20 dB.
        Assert.Contains("Lautstärke -80 dB", Hilfe.B("klick Lautstaerke -20"));
        Assert.Contains("Vollbild aus", Hilfe.B("klick Vollbild aus"));
        Assert.False(Screen.fullScreen);
        Assert.Contains("Vollbild an", Hilfe.B("klick Vollbild an"));
        // Cancel must reload MenuInfo, which shows as Motor.ladungen rising by exactly one.
        int ladungen = Motor.ladungen;
        Assert.Contains("=== MenuInfo", Hilfe.B("klick Cancel"));
        Assert.Equal(ladungen + 1, Motor.ladungen);
    }

    [Fact]
    public void GeheimesLevelEntzuendetDieFackelnNacheinander()
    {
        Hilfe.Starte("2\n", szene: "Secret_Level");
        // The torches light on a timer: none by 1.9 s, the first by 2.1 s with the lighter sound,
        // and the second by 2.7 s but not yet the third.
        Assert.DoesNotContain("Fackel", Hilfe.B("warte 1.9"));
        string b = Hilfe.B("warte 0.2");
        Assert.Contains("Zu sehen: Fackel1\n", b);
        Assert.Contains("Es spielt: Lighter-Effect", b);
        b = Hilfe.B("warte 0.6");
        Assert.Contains("Fackel2", b);
        Assert.DoesNotContain("Fackel3", b);
        // Frames run one at a time so the check lands on the first frame that shows RoteLinie1,
        // when Fackel4 already burns and RoteLinie2 does not yet.
        while (!Hilfe.Zu("RoteLinie1"))
            Motor.Frame();
        Assert.True(Hilfe.Zu("Fackel4"));
        Assert.False(Hilfe.Zu("RoteLinie2"));
        b = Hilfe.B("warte 0.3");
        Assert.Contains("RoteLinie4", b);
        Assert.Contains("Background-Musik", b);
    }

    [Fact]
    public void JederKlangHatSeineQuelleUndSpieltBisStop()
    {
        Hilfe.Starte("2\n");
        AudioManager audio = Object.FindObjectOfType<AudioManager>();
        // Single throws unless exactly one AudioSource on the manager holds the sound's clip.
        Assert.All(audio.sounds, s => Assert.Same(s.source, audio.gameObject.GetComponents<AudioSource>().Single(q => q.clip == s.clip)));
        Assert.All(audio.sounds, s => Assert.True(s.source.loop && s.source.volume == 1 && s.source.pitch == 1 && s.source.outputAudioMixerGroup == s.output));
        audio.Stop("Kampf-Musik");
        audio.Play("Boss-Musik");
        Assert.Contains("Es spielt: Boss-Musik\n", Spiel.Bildschirm());
    }
}
