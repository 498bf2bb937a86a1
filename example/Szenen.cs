/*
 * Builds the game's scenes and shared templates in code. Registrieren passes Assets to
 * Motor.Vorlagen and registers four scene builders under indices 0 to 3. Assets creates the mixer,
 * the resource manager with its health bar and damage text, one projectile template per kind, one
 * beam template per kind, every enemy prefab, and the particle and blob templates. Each scene
 * builder then creates its objects and wires them to scripts and to these templates. The builders
 * read static fields that Assets fills, so they rely on Assets having run first.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the game's scenes in code, as Unity's scene and prefab files held them
/// (see ../shared/scenes.md), with the values that only those files held set plainly. The assets
/// are made once; the scenes are built anew at each load.
/// </summary>
public static class Szenen
{
    /// <summary>
    /// The index of each name is the enemy id. Every name except VoidBoss is also used as a
    /// component type name when its enemy is built.
    /// </summary>
    public static readonly string[] GEGNER = { "TutorialDummy", "Tutorial_Enemy", "Seerobbe", "Eisbaer", "CapoDelfin", "Soldat", "Leutnant",
        "Oberst", "HeavyBandit", "Ghost", "MoraenenPeasant", "MoraenenGeneral", "Moraene", "Prosciutto", "VoidBoss" };
    /// <summary>
    /// There are 14 values for 15 names. This is enough because the VoidBoss (id 14) returns before
    /// LEBEN is read.
    /// </summary>
    static readonly float[] LEBEN = { 1000, 1200, 700, 900, 1400, 450, 800, 1500, 650, 1300, 500, 900, 2400, 3000 };
    // Schaden je Projektilart (Konstanten) und je Strahlart
    static readonly float[] SCHADEN = { 20, 40, 25, 30, 20, 30, 40, 25, 0 };
    /// <summary>
    /// There are five beam kinds, and the last three deal no damage.
    /// </summary>
    static readonly float[] STRAHLSCHADEN = { 40, 30, 0, 0, 0 };

    /// <summary>
    /// Spiel.Starten treats a non-null value as the sign that registration already happened.
    /// </summary>
    public static ResourceManager resourceManager;
    public static AudioMixer mixer;
    /// <summary>What pointing at an object does, by its name (the shop's orbs).</summary>
    public static Dictionary<string, Action> zeigen = new Dictionary<string, Action>();
    /// <summary>
    /// These templates are built once in Assets and shared by every load of the fight scene.
    /// </summary>
    static GameObject partikel, blob, ultraBlob;
    /// <summary>
    /// Every Sound made by Ton uses this group as its output.
    /// </summary>
    static AudioMixerGroup gruppe;

    public static void Registrieren()
    {
        Motor.Vorlagen(Assets);
        Motor.Registriere(0, "MenuInfo", MenuInfo);
        Motor.Registriere(1, "KampfSzene", KampfSzene);
        Motor.Registriere(2, "Shop", Shop);
        Motor.Registriere(3, "Secret_Level", SecretLevel);
    }

    static GameObject Objekt(string name, Transform eltern = null, float x = 0, float y = 0, float breite = 1, float hoehe = 1, string tag = "Untagged", bool aktiv = true)
    {
        // SetParent with false keeps x and y local to the parent, and the scale carries the width
        // and height. The active state is set last.
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(eltern, false);
        go.transform.localPosition = new Vector3(x, y);
        go.transform.localScale = new Vector3(breite, hoehe, 1);
        go.SetActive(aktiv);
        return go;
    }

    /// <summary>
    /// Returns the existing component of that type or adds one, so repeated calls on the same
    /// object share a single component.
    /// </summary>
    static T Mit<T>(this GameObject go) where T : Component, new() => go.GetComponent<T>() ?? go.AddComponent<T>();

    static TMP_Text Beschriftung(GameObject go, string text = "")
    {
        // The label is a child named "Text". Bildschirm reads it as a button's caption.
        var t = Objekt("Text", go.transform).Mit<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    static GameObject Knopf(string name, Transform eltern, Action klick, string text = "", bool aktiv = true)
    {
        GameObject go = Objekt(name, eltern, aktiv: aktiv);
        // The click action is assigned rather than added, so it replaces any earlier one.
        go.Mit<Button>().onClick = klick;
        Beschriftung(go, text);
        return go;
    }

    static Image Bild(string name, Transform eltern, float fuellung = 0) { var i = Objekt(name, eltern).Mit<Image>(); i.fillAmount = fuellung; return i; }

    /// <summary>
    /// The clip takes the sound's name, which is what Bildschirm prints under "Es spielt".
    /// </summary>
    static Sound Ton(string name, bool loop) => new Sound { name = name, clip = new AudioClip { name = name }, volume = 1, pitch = 1, loop = loop, output = gruppe };

    static void Assets()
    {
        mixer = new AudioMixer { name = "Mixer" };
        gruppe = new AudioMixerGroup { name = "Master" };

        resourceManager = ScriptableObject.CreateInstance<ResourceManager>();
        // Bildschirm relies on these child names: it finds LostBar and DotBar with Find, and it
        // skips texts whose parent name starts with Lebensbalken.
        GameObject balken = Objekt("Lebensbalken", breite: 1.5f, hoehe: 0.2f);
        balken.Mit<Image>();
        Bild("LostBar", balken.transform);
        Bild("DotBar", balken.transform);
        Objekt("Text", balken.transform).Mit<Text>();
        resourceManager.healthBar = balken;
        GameObject schaden = Objekt("SchadenText");
        schaden.Mit<TextMeshProUGUI>();
        schaden.Mit<SchadenTextScript>();
        resourceManager.schadenText = schaden;

        Projektil projektil = ScriptableObject.CreateInstance<Projektil>();
        // The array is sized from SCHADEN, so each kind's index matches its slot.
        projektil.projektilRigidbody = new Rigidbody2D[SCHADEN.Length];
        for (int art = 0; art < SCHADEN.Length; art++)
        {
            GameObject p = Objekt("Projektil" + art, breite: 0.35f, hoehe: 0.35f, tag: "Projektil");
            // The script type depends on the kind, and a kind not listed gets the base projectile
            // script.
            UrsprungsProjektil skript = art == Konstanten.KOLLISION ? p.Mit<Kollisions_Projektilscript>()
                : art == Konstanten.VERFOLGUNG || art == Konstanten.VERFOLGUNG_MISSLE ? p.Mit<Verfolgungs_StoppScript>()
                : art == Konstanten.HAT || art == Konstanten.WARN_HAT ? p.Mit<Hat_Projektilscript>()
                : p.Mit<UrsprungsProjektil>();
            skript.art = art;
            skript.schaden = SCHADEN[art];
            if (skript is Verfolgungs_StoppScript verfolgung)
                verfolgung.zeit = art == Konstanten.VERFOLGUNG ? 0.6f : 0.4f;
            p.Mit<BoxCollider2D>();
            p.Mit<SpriteRenderer>();
            // Each template is stored as its Rigidbody2D.
            projektil.projektilRigidbody[art] = p.Mit<Rigidbody2D>();
        }
        projektil.strahl = new Rigidbody2D[STRAHLSCHADEN.Length];
        for (int art = 0; art < STRAHLSCHADEN.Length; art++)
        {
            // Beams are 30 wide and 0.3 high, and each is inactive for 0.5.
            GameObject s = Objekt("Strahl" + art, breite: 30f, hoehe: 0.3f, tag: "Projektil");
            StrahlScript skript = s.Mit<StrahlScript>();
            skript.art = art;
            skript.strahl = true;
            skript.schaden = STRAHLSCHADEN[art];
            skript.inaktivDauer = 0.5f;
            s.Mit<BoxCollider2D>();
            s.Mit<SpriteRenderer>();
            projektil.strahl[art] = s.Mit<Rigidbody2D>();
        }
        resourceManager.faehigkeiten = projektil;

        GegnerSpawn spawn = ScriptableObject.CreateInstance<GegnerSpawn>();
        spawn.gegner = new GameObject[GEGNER.Length];
        for (int id = 0; id < GEGNER.Length; id++)
            spawn.gegner[id] = Gegner(id);
        resourceManager.gegnerLibrary = spawn;

        partikel = Objekt("Partikel");
        partikel.Mit<ParticleSystem>();
        // Blob adds the Partikel child before running the script action, so GetComponentInChildren
        // finds it.
        blob = Blob("Blob", go => go.Mit<BlobScript>().particle = go.GetComponentInChildren<ParticleSystem>());
        ultraBlob = Blob("UltraBlob", go => go.Mit<UltraBlobScript>().particle = go.GetComponentInChildren<ParticleSystem>());
    }

    static GameObject Blob(string name, Action<GameObject> skript)
    {
        GameObject b = Objekt(name, breite: 0.6f, hoehe: 0.6f, tag: "Blob");
        b.Mit<BoxCollider2D>();
        b.Mit<SpriteRenderer>();
        Objekt("Partikel", b.transform).Mit<ParticleSystem>();
        skript(b);
        return b;
    }

    static GameObject Gegner(int id)
    {
        string name = GEGNER[id];
        GameObject g = Objekt(name, breite: 1.4f, hoehe: 1.4f, tag: "Enemy");
        // Every enemy, the VoidBoss included, gets a hidden Pfeil child above it.
        GameObject pfeil = Objekt("Pfeil", g.transform, 0, 0.9f, 0.3f, 0.3f);
        pfeil.Mit<SpriteRenderer>().enabled = false;
        pfeil.Mit<Pfeil>();
        // The VoidBoss gets only its own script. It has no maxHP from LEBEN, no sprite, no
        // animator and no collider.
        if (id == GegnerSpawn.VOIDBOSS)
        {
            g.Mit<VoidBossScript>();
            return g;
        }
        // This calls AddComponent<T> with T taken from the name in the "Spiel" assembly, then
        // casts the result. Each such name must therefore be a class derived from GegnerVerhalten.
        var skript = (GegnerVerhalten)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(Type.GetType(name + ", Spiel")).Invoke(g, null);
        skript.maxHP = LEBEN[id];
        // Ghost's sprite starts disabled, so Bildschirm lists it as invisible.
        g.Mit<SpriteRenderer>().enabled = name != "Ghost";
        g.Mit<Animator>();
        Collider2D collider = name == "Moraene" ? g.Mit<PolygonCollider2D>() : name == "Tutorial_Enemy" ? g.Mit<CapsuleCollider2D>() : g.Mit<BoxCollider2D>();
        // Every collider starts disabled, and the gegner command refuses the enemy until something
        // enables it.
        collider.enabled = false;
        if (name == "Eisbaer" || name == "Tutorial_Enemy")
        {
            GameObject panzer = Objekt("Panzer", g.transform);
            panzer.Mit<SpriteRenderer>();
            panzer.Mit<AufloesenScript>();
        }
        if (skript is Leutnant)
            Objekt("tear", g.transform, 0.2f, 0.3f, 0.2f, 0.2f, aktiv: false).Mit<SpriteRenderer>();
        if (skript is Prosciutto prosciutto)
            prosciutto.detonationText = Objekt("Countdown", g.transform, 0, 1.2f).Mit<TextMeshProUGUI>();
        if (skript is TutorialDummy dummy)
        {
            // The dummy's info object is created at the top level, not under the enemy.
            dummy.info_3 = Objekt("Info", breite: 0.3f, hoehe: 0.3f);
            dummy.info_3.Mit<SpriteRenderer>();
        }
        return g;
    }

    static void KampfSzene()
    {
        ResourceScript ressourcen = Objekt("Ressourcen").Mit<ResourceScript>();
        Transform canvas = Objekt("Canvas").transform;
        GameObject faehigkeiten = Objekt("Faehigkeiten", canvas);

        // The healing circle starts inactive. Its aura is a larger child with its own tag.
        GameObject kreis = Objekt("Heilkreis", null, -4, -1, 1.6f, 1.6f, "Heilung", false);
        kreis.Mit<BoxCollider2D>();
        kreis.Mit<SpriteRenderer>();
        GameObject aura = Objekt("Heilaura", kreis.transform, 0, 0, 2, 2, "Heilung_Umgebung", false);
        aura.Mit<BoxCollider2D>();
        GameObject portal = Objekt("Portal", null, 5, -0.5f, 1.2f, 2f, aktiv: false);
        portal.Mit<SpriteRenderer>();
        // The portal starts inactive with its collider also disabled.
        portal.Mit<CapsuleCollider2D>().enabled = false;
        portal.Mit<PortalScript>();
        GameObject shopPortal = Objekt("ShopPortal", null, 5, 3.3f, 1.2f, 2f, aktiv: false);
        shopPortal.Mit<SpriteRenderer>();
        shopPortal.Mit<BoxCollider2D>();
        shopPortal.Mit<ShopPortal>();
        GameObject pause = Objekt("PauseScreen", canvas, aktiv: false);
        PauseScreenScript pauseSkript = pause.Mit<PauseScreenScript>();
        // The pause and popup buttons call methods on the scripts of their own screens.
        Knopf("Continue", pause.transform, pauseSkript.Continue, "Weiter");
        Knopf("Quit", pause.transform, pauseSkript.Quit, "Beenden");
        GameObject popup = Objekt("Popup", canvas, aktiv: false);
        PopupScript popupSkript = popup.Mit<PopupScript>();
        popupSkript.animator = popup.Mit<Animator>();
        popupSkript.popupBox = popup;
        Knopf("Retry", popup.transform, popupSkript.Retry, "Nochmal");
        Knopf("SaveAndExit", popup.transform, popupSkript.SaveAndExit, "Speichern und Beenden");
        // Its WallMitte tag makes Bildschirm leave out its position.
        GameObject wallMitte = Objekt("WallMitte", null, 0.3f, 0, 0.4f, 12f, "WallMitte");
        wallMitte.Mit<BoxCollider2D>();
        GameObject post = Objekt("PostProcess");
        post.Mit<Volume>();

        ressourcen.cHealingCircle = kreis;
        ressourcen.cHealingRadius = aura;
        ressourcen.cPortal = portal;
        ressourcen.cShopPortal = shopPortal;
        ressourcen.cPauseScreen = pause;
        ressourcen.cFaehigkeiten = faehigkeiten;
        ressourcen.cPopup = popup;
        ressourcen.cWallMitte = wallMitte;
        ressourcen.cPostProcess = post;
        // The four containers are empty top-level objects that hold the fight's spawned
        // projectiles, enemies, particles and other objects.
        ressourcen.cProjectileContainer = Objekt("Projektile").transform;
        ressourcen.cEnemyContainer = Objekt("Gegner").transform;
        ressourcen.cParticleContainer = Objekt("Partikel").transform;
        ressourcen.cObjectContainer = Objekt("Objekte").transform;

        GameObject system = Objekt("Kampfsystem", tag: "Kampfsystem");
        Battle battle = system.Mit<Battle>();
        Buttons buttons = system.Mit<Buttons>();
        BlobSpawnScript blobs = system.Mit<BlobSpawnScript>();
        blobs.Blob = blob;
        blobs.UltraBlob = ultraBlob;

        // The player starts at (-5, -0.5). The HP object is its only Text child, which Bildschirm
        // reads as the player's label.
        GameObject spieler = Objekt("Spieler", null, -5, -0.5f, 0.8f, 1.2f, "Player");
        Verhalten verhalten = spieler.Mit<Verhalten>();
        spieler.Mit<Rigidbody2D>();
        spieler.Mit<BoxCollider2D>();
        spieler.Mit<Animator>();
        spieler.Mit<SpriteRenderer>();
        spieler.Mit<ParticleSystem>();
        Objekt("HP", spieler.transform, 0, -0.8f).Mit<Text>();
        GameObject schild = Objekt("Schild", spieler.transform, aktiv: false);
        schild.Mit<SpriteRenderer>();
        // The player's bars sit under the canvas, not under the player.
        Transform leiste = Objekt("Spielerleiste", canvas).transform;
        verhalten.lostBar = Bild("LostBar", leiste);
        verhalten.dotBar = Bild("DotBar", leiste);
        verhalten.doomBar = Bild("DoomBar", leiste);
        verhalten.schild = schild;
        verhalten.timerSlider = Objekt("Zeitregler", canvas, aktiv: false).Mit<Slider>();
        verhalten.heilung_particle = new Sprite { name = "Heilung" };
        verhalten.slowing_particle = new Sprite { name = "Verlangsamung" };
        verhalten.popup = popup;

        battle.player = verhalten;
        battle.resourceManager = resourceManager;
        // Both particle fields point to the same shared template system.
        battle.partikelSystem = partikel.GetComponent<ParticleSystem>();
        battle.dotPartikelSystem = partikel.GetComponent<ParticleSystem>();
        battle.iconText = Beschriftung(Objekt("Bonus", canvas, aktiv: false));
        buttons.bashButton = Knopf("Angriff", faehigkeiten.transform, buttons.BashButton);
        buttons.infectButton = Knopf("Infekt", faehigkeiten.transform, buttons.InfectButton);
        buttons.healingButton = Knopf("Heilung", faehigkeiten.transform, buttons.HealingButton);
        buttons.shieldButton = Knopf("Schild", faehigkeiten.transform, buttons.ShieldButton);
        // The Ultimate button starts inactive.
        buttons.ultimate1_Button = Knopf("Ultimate", faehigkeiten.transform, buttons.Ultimate1_OnClick, aktiv: false);
        buttons.attackbar = Objekt("Angriffsleiste", faehigkeiten.transform);
        buttons.heilung_umgebung = aura;

        Objekt("Eingabe").Mit<InputChecker>();
        // The walls stand at x = ±9.2 and y = ±4.6.
        Objekt("WandLinks", null, -9.2f, 0, 0.4f, 12f, "WallHorizontal").Mit<BoxCollider2D>();
        Objekt("WandRechts", null, 9.2f, 0, 0.4f, 12f, "WallHorizontal").Mit<BoxCollider2D>();
        Objekt("WandOben", null, 0, 4.6f, 20f, 0.4f, "WallVertikal").Mit<BoxCollider2D>();
        Objekt("WandUnten", null, 0, -4.6f, 20f, 0.4f, "WallVertikal").Mit<BoxCollider2D>();
        // The Barriere shares WallMitte's place and size but has no collider.
        GameObject barriere = Objekt("Barriere", null, 0.3f, 0, 0.4f, 12f);
        barriere.Mit<SpriteRenderer>();
        barriere.Mit<AufloesenScript>();
        // Bildschirm leaves this parent name out of its text labels.
        Objekt("SchadenCanvas");
        Objekt("AudioManager").Mit<AudioManager>().sounds = new[] { Ton("Kampf-Musik", true), Ton("Boss-Musik", true) };
    }

    static void Shop()
    {
        Talente talente = Objekt("Talente").Mit<Talente>();
        string[] orbs = { "A1", "A2", "I1", "I2", "US", "H1", "H2", "S1", "S2", "UA" };
        for (int i = 0; i < orbs.Length; i++)
        {
            string orb = orbs[i];
            // The index is copied because a for loop shares one i across iterations. Without the
            // copy, every lambda would see the final value, 10.
            int index = i;
            talente.sphere[i] = Knopf(orb, talente.transform, () => talente.Faehigkeiten(orb));
            // These keys are the orb names that Spiel.Zeige looks up in the Shop.
            zeigen[orb] = () => talente.TextAnzeigen(index);
        }
        talente.punkteText = Objekt("Punkte").Mit<TextMeshProUGUI>();
        talente.infoText = Objekt("Info").Mit<TextMeshProUGUI>();
        Knopf("Zurueck", null, talente.Zurueck, "Zurück");
        Knopf("Verlassen", null, talente.ShopVerlassen, "Verlassen");
    }

    static void MenuInfo()
    {
        Optionen optionen = Objekt("Optionen").Mit<Optionen>();
        optionen.audio = mixer;
        Slider lautstaerke = Objekt("Lautstaerke").Mit<Slider>();
        lautstaerke.onValueChanged = optionen.SetVolume;
        Toggle vollbild = Objekt("Vollbild").Mit<Toggle>();
        // The toggle starts in the current fullscreen state.
        vollbild.isOn = Screen.fullScreen;
        vollbild.onValueChanged = optionen.Fullscreen;
        Knopf("Cancel", null, optionen.Cancel, "Abbrechen");
        // An empty marker object tagged MenuInfo.
        Objekt("Menu", tag: "MenuInfo");
    }

    static void SecretLevel()
    {
        Secret_Level level = Objekt("Secret_Level").Mit<Secret_Level>();
        level.torches = new GameObject[4];
        level.red_lines = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // x = -6 + 4i places the four pairs at -6, -2, 2 and 6, with torches at y = 2 and red
            // lines at y = -2, all starting inactive.
            level.torches[i] = Objekt("Fackel" + (i + 1), null, -6 + 4 * i, 2, aktiv: false);
            level.red_lines[i] = Objekt("RoteLinie" + (i + 1), null, -6 + 4 * i, -2, aktiv: false);
        }
        // The background music loops; the lighter effect plays once.
        Objekt("AudioManager").Mit<AudioManager>().sounds = new[] { Ton("Lighter-Effect", false), Ton("Background-Musik", true) };
    }
}
