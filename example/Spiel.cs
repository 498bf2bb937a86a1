/*
 * Runs the game from a terminal. Starten seeds the data folder when needed and loads a scene.
 * Befehl turns each typed line into an action on Motor's objects: clicking UI selectables, sending
 * mouse messages to enemies or pointed-at objects, holding keys, waiting or switching scenes. Most
 * actions end with one Motor.Frame so their effect shows. Bildschirm then rebuilds a text snapshot
 * from Motor.Objekte and clears Motor.fehler. Starten must come first, and Beenden sends
 * OnApplicationQuit at the end; the only state kept between commands is the pointed-at object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part for a player at a terminal: takes the typed commands, runs the frames and
/// prints the screen as text.
/// </summary>
public static class Spiel
{
    /// <summary>
    /// The object currently under the simulated pointer. Only Zeige sets it, and the next Zeige
    /// sends it OnMouseExit before pointing elsewhere.
    /// </summary>
    static GameObject gezeigt;

    /// <summary>Points the save at the data folder (a new game's save where it holds none) and loads the scene.</summary>
    public static void Starten(string datenOrdner, string szene = "KampfSzene")
    {
        // The folder must exist before it becomes the save path and copy target.
        Directory.CreateDirectory(datenOrdner);
        Application.persistentDataPath = datenOrdner;
        // Seed files are copied only when the folder holds neither Speicher2.txt nor Kaempfe.txt,
        // so a folder that already has a save keeps it.
        if (!File.Exists(Path.Combine(datenOrdner, "Speicher2.txt")) && !File.Exists(Path.Combine(datenOrdner, "Kaempfe.txt")))
            foreach (string datei in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Daten")))
                File.Copy(datei, Path.Combine(datenOrdner, Path.GetFileName(datei)));
        // resourceManager is filled by Szenen.Assets, so a non-null value means the assets and
        // scenes were registered by an earlier Starten in this process.
        if (Szenen.resourceManager == null)
            Szenen.Registrieren();
        Motor.Lade(szene);
        // The new scene runs for 0.05 before the first Bildschirm, so its startup has already
        // happened.
        Motor.Laufen(0.05f);
    }

    public static void Beenden()
    {
        // ToList takes a snapshot, since quit handlers may create or destroy objects while the
        // loop runs.
        foreach (GameObject go in Motor.Objekte.ToList())
            Motor.SendeAn(go, "OnApplicationQuit");
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse in every locale. "0,5" throws FormatException, which
    /// Ausfuehren reports as an incomplete command.
    /// </summary>
    static float Zahl(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Carries out one command and returns what it says where it does nothing.</summary>
    public static string Befehl(string zeile)
    {
        // The load counter is read before the command, because both "szene" and a click whose
        // handler loads a scene can change it.
        int ladungen = Motor.ladungen;
        string antwort = Ausfuehren(zeile);
        // Eine neu geladene Szene läuft an, bevor der Bildschirm sie zeigt
        if (Motor.ladungen != ladungen)
            Motor.Laufen(0.05f);
        return antwort;
    }

    static string Ausfuehren(string zeile)
    {
        // Empty entries are dropped, so "klick   Angriff" still yields exactly two parts.
        string[] teile = zeile.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (teile.Length == 0)
            return "";
        // A missing argument throws IndexOutOfRangeException at teile[1] or teile[2], and a bad
        // number throws FormatException. Only these two are caught; any other exception
        // propagates.
        try
        {
            switch (teile[0])
            {
                case "klick": return Klick(teile[1], teile.Length > 2 ? teile[2] : null);
                case "gegner": return GegnerKlick(teile[1]);
                case "zeige": return Zeige(teile[1]);
                case "halte":
                    // Keys are joined with '+'. For example, "halte links+leertaste 0.5" holds
                    // both keys for 0.5.
                    string[] tasten = teile[1].Split('+');
                    // Every key is checked before any is held, so one unknown key means nothing is
                    // held.
                    string falsch = tasten.FirstOrDefault(t => !new[] { "links", "rechts", "hoch", "runter", "leertaste" }.Contains(t));
                    if (falsch != null)
                        return "Unbekannte Taste: " + falsch;
                    Motor.Halte(tasten);
                    Motor.Laufen(Zahl(teile[2]));
                    // Releasing all keys and running one more frame lets the release take effect
                    // before the screen is printed.
                    Motor.Halte(new string[0]);
                    Motor.Frame();
                    return "";
                case "taste":
                    // Escape is the only key that can be pressed once.
                    if (teile[1] != "esc")
                        return "Unbekannte Taste: " + teile[1];
                    Motor.DrueckeEscape();
                    Motor.Frame();
                    return "";
                case "warte": Motor.Laufen(Zahl(teile[1])); return "";
                case "szene":
                    // Lade returns false for a name that was never registered.
                    return Motor.Lade(teile[1]) ? "" : "Unbekannte Szene: " + teile[1];
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            return "Unvollständiger Befehl: " + zeile;
        }
        // Reached only when no case matched, because every case returns.
        return "Unbekannter Befehl: " + teile[0] + " (klick, gegner, zeige, halte, taste, warte, szene)";
    }

    static string Klick(string name, string wert)
    {
        // This is an exact name match, and the first object with a Selectable wins.
        GameObject go = Motor.Objekte.FirstOrDefault(o => o.name == name && o.GetComponent<Selectable>() != null);
        if (go == null)
            return "Kein Knopf namens " + name + " zu sehen";
        if (!go.GetComponent<Selectable>().interactable)
            return name + " kann nicht gedrückt werden";
        if (go.GetComponent<Slider>() is Slider slider)
        {
            slider.value = Zahl(wert);
            // The slider's handler is invoked with the value just stored.
            slider.onValueChanged?.Invoke(slider.value);
        }
        else if (go.GetComponent<Toggle>() is Toggle toggle)
        {
            // With no value the toggle flips. "an", "true" or "1" turn it on, and any other word
            // turns it off, so "klick Vollbild aus" switches it off.
            toggle.isOn = wert == null ? !toggle.isOn : wert == "an" || wert == "true" || wert == "1";
            toggle.onValueChanged?.Invoke(toggle.isOn);
        }
        else
            go.GetComponent<Button>().onClick?.Invoke();
        Motor.Frame();
        return "";
    }

    /// <summary>
    /// Enemies keep Motor.Objekte order and must still be tagged "Enemy". GegnerKlick numbers them
    /// from this list.
    /// </summary>
    public static List<GegnerVerhalten> Gegner() => Motor.Objekte.Select(go => go.GetComponent<GegnerVerhalten>())
        .Where(g => g != null && g.tag == "Enemy").ToList();

    static string GegnerKlick(string wer)
    {
        List<GegnerVerhalten> gegner = Gegner();
        // A number picks a 1-based position, so "gegner 0" or a number past the count finds
        // nothing. Other text matches a name prefix: "gegner Eis" finds "Eisbaer(Clone)".
        GegnerVerhalten ziel = int.TryParse(wer, out int n) ? (n >= 1 && n <= gegner.Count ? gegner[n - 1] : null)
            : gegner.FirstOrDefault(g => g.name.StartsWith(wer));
        if (ziel == null)
            return "Kein Gegner " + wer + " auf dem Feld";
        // Szenen builds every enemy collider disabled, so an enemy becomes clickable only once
        // something enables its collider.
        if (!ziel.GetComponent<Collider2D>().enabled)
            return ziel.name + " ist nicht anklickbar";
        // Enter, Down and Exit in that order act like a pointer that moves onto the enemy, clicks
        // it and leaves.
        Motor.SendeAn(ziel.gameObject, "OnMouseEnter");
        Motor.SendeAn(ziel.gameObject, "OnMouseDown");
        Motor.SendeAn(ziel.gameObject, "OnMouseExit");
        Motor.Frame();
        return "";
    }

    static string Zeige(string name)
    {
        // Unity's bool conversion is false for null and for a destroyed object, so no message goes
        // to a removed object.
        if (gezeigt)
            Motor.SendeAn(gezeigt, "OnMouseExit");
        gezeigt = null;
        // In the Shop, an orb name listed in Szenen.zeigen runs that action instead of sending
        // mouse messages, but only if an object with that exact name exists.
        if (Motor.szene == "Shop" && Szenen.zeigen.TryGetValue(name, out Action zeigen))
        {
            if (!Motor.Objekte.Any(o => o.name == name))
                return name + " ist nicht zu sehen";
            zeigen();
        }
        else
        {
            // Elsewhere, the first object whose name starts with the text and whose Collider2D is
            // enabled is pointed at.
            gezeigt = Motor.Objekte.FirstOrDefault(o => o.name.StartsWith(name) && o.GetComponent<Collider2D>() is Collider2D c && c.enabled);
            if (gezeigt == null)
                return "Nichts namens " + name + " zu zeigen";
            Motor.SendeAn(gezeigt, "OnMouseEnter");
        }
        Motor.Frame();
        return "";
    }

    /// <summary>
    /// "Pending" is the dot fill minus the lost fill, never below 0. Lost 0.30 with dot 0.45 prints
    /// "verloren 0.30, ausstehend 0.15"; dot 0.20 prints 0.00.
    /// </summary>
    static string Balken(Image verloren, Image dot) => " (verloren " + verloren.fillAmount.ToString("0.00") + ", ausstehend " + Math.Max(0, dot.fillAmount - verloren.fillAmount).ToString("0.00") + ")";

    /// <summary>The screen as text.</summary>
    public static string Bildschirm()
    {
        var b = new StringBuilder();
        // The time scale is shown only when it differs from 1.
        b.AppendLine("=== " + Motor.szene + (Time.timeScale != 1 ? "   Zeit x" + Time.timeScale.ToString("0.00") : ""));
        List<GameObject> alle = Motor.Objekte.ToList();
        GameObject spieler = alle.FirstOrDefault(o => o.tag == "Player");
        if (spieler != null)
        {
            Verhalten v = spieler.GetComponent<Verhalten>();
            // The player's first Text child is the HP label. The animator's last trigger being
            // "IsDead" marks the player as fallen.
            b.AppendLine("Spieler " + spieler.GetComponentInChildren<Text>().text + Balken(v.lostBar, v.dotBar)
                + (v.doomBar.fillAmount > 0 ? ", Untergang " + v.doomBar.fillAmount.ToString("0.00") : "")
                + " bei " + spieler.transform.position + ", Tempo " + v.speed.ToString("0.0") + (v.damageMult != 1 ? ", Schaden x" + v.damageMult.ToString("0.00") : "")
                + (v.schild.activeSelf ? ", Schild" : "") + (v.GetComponent<Animator>().letzterTrigger == "IsDead" ? ", gefallen" : "")
                + (v.timerSlider.gameObject.activeSelf ? ", Zeitlupe " + v.timerSlider.value.ToString("0.00") : ""));
        }
        int nr = 1;
        // Numbering counts every enemy component, whatever its tag.
        foreach (GegnerVerhalten g in alle.Select(go => go.GetComponent<GegnerVerhalten>()).Where(g => g != null))
        {
            string hp = g.Healthbar ? g.Healthbar.GetComponentInChildren<Text>().text
                + Balken(g.Healthbar.transform.Find("LostBar").GetComponent<Image>(), g.Healthbar.transform.Find("DotBar").GetComponent<Image>()) : "ohne Balken";
            // A _Fade below 1 marks the enemy as fading.
            float fade = g.GetComponent<SpriteRenderer>().material.GetFloat("_Fade");
            b.AppendLine("Gegner " + nr++ + " " + g.name.Replace("(Clone)", "") + " " + hp + (g.rage ? ", Wut" : "")
                + (g.GetComponent<Collider2D>().enabled ? ", anklickbar" : "") + (g.GetComponent<SpriteRenderer>().enabled ? "" : ", unsichtbar")
                + (fade < 1 ? ", verblasst " + fade.ToString("0.00") : "") + (g.tag == "TOD" ? ", stirbt" : ""));
        }
        var texte = new List<string>();
        foreach (GameObject go in alle)
        {
            // An enabled TextMeshPro text is preferred; otherwise a UI Text is used, and a missing
            // one gives null.
            string text = go.GetComponent<TMP_Text>() is TMP_Text t && t.enabled ? t.text : go.GetComponent<Text>()?.text;
            Transform eltern = go.transform.parent;
            // Empty texts are skipped, as are texts already shown elsewhere: the player's own,
            // health bar texts (shown in enemy lines) and button labels (shown under Knöpfe).
            if (string.IsNullOrEmpty(text) || go.tag == "Player" || eltern != null && (eltern.tag == "Player" || eltern.name.StartsWith("Lebensbalken")
                || eltern.GetComponent<Selectable>() != null))
                continue;
            // The parent's name is prefixed, except under SchadenCanvas.
            texte.Add((eltern != null && eltern.name != "SchadenCanvas" ? eltern.name + "/" : "") + go.name.Replace("(Clone)", "") + ": " + text);
        }
        if (texte.Count > 0)
            b.AppendLine("Texte: " + string.Join(" | ", texte));
        var knoepfe = alle.Where(go => go.GetComponent<Selectable>() != null).Select(go =>
        {
            Selectable s = go.GetComponent<Selectable>();
            string beschriftung = go.GetComponentInChildren<TMP_Text>()?.text;
            return go.name + (s is Slider sl ? " = " + sl.value : s is Toggle tg ? (tg.isOn ? " an" : " aus") : "")
                + (string.IsNullOrEmpty(beschriftung) ? "" : " \"" + beschriftung + "\"") + (s.interactable ? "" : " (gesperrt)");
        }).ToList();
        if (knoepfe.Count > 0)
            b.AppendLine("Knöpfe: " + string.Join(", ", knoepfe));
        // Only objects whose names start with one of these prefixes are listed under "Zu sehen".
        string[] sichtbar = { "Portal", "ShopPortal", "Heilkreis", "Heilaura", "PauseScreen", "Popup", "WallMitte", "Barriere", "Bonus", "Blob(Clone)",
            "UltraBlob(Clone)", "Panzer", "tear", "Fackel", "RoteLinie" };
        var zuSehen = alle.Where(go => sichtbar.Any(s => go.name.StartsWith(s))).Select(go =>
        {
            float fade = go.GetComponent<SpriteRenderer>()?.material.GetFloat("_Fade") ?? 1;
            // A position is printed only for objects that have a collider and are not tagged
            // WallMitte. A missing SpriteRenderer counts as fade 1.
            return go.name.Replace("(Clone)", "") + (go.GetComponent<Collider2D>() != null && go.tag != "WallMitte" ? " bei " + go.transform.position : "")
                + (fade < 1 ? " (verblasst " + Math.Max(0, fade).ToString("0.00") + ")" : "");
        }).ToList();
        if (zuSehen.Count > 0)
            b.AppendLine("Zu sehen: " + string.Join(", ", zuSehen));
        int projektile = alle.Count(go => go.tag == "Projektil");
        if (projektile > 0)
            b.AppendLine("Projektile: " + projektile);
        // The clip names of every AudioSource currently playing.
        var klaenge = alle.SelectMany(go => go.GetComponents<AudioSource>()).Where(a => a.isPlaying).Select(a => a.clip.name).ToList();
        if (klaenge.Count > 0)
            b.AppendLine("Es spielt: " + string.Join(", ", klaenge));
        if (Motor.szene == "MenuInfo")
            b.AppendLine("Lautstärke " + (Szenen.mixer.GetFloat("volume", out float db) ? db + " dB" : "unverändert") + ", Vollbild " + (Screen.fullScreen ? "an" : "aus"));
        foreach (string f in Motor.fehler)
            b.AppendLine("Fehler: " + f);
        // Each error is printed once and then discarded.
        Motor.fehler.Clear();
        return b.ToString();
    }
}
