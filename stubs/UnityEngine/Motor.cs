// Stand-in for the Unity engine (UnityEngine), not Unity itself: the host's side. It builds the
// registered scenes, runs frames of 1/60 s (Start, physics, Update, coroutines, Invoke, visibility,
// end of frame, destroys, scene loads), holds keys and logs the exceptions of the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Motor
    {
        public const float FRAME = 1f / 60f;
        /// <summary>Game time: the scaled seconds since the program started. Summed in double, and a wait
        /// counts as over on the frame that reaches it to within a microsecond, so that how long the program
        /// has run shifts no wait by a frame.</summary>
        public static double spielzeit;
        const double GENAU = 1e-6;
        public static int frames, ladungen;
        public static string szene;
        /// <summary>Half width and half height of the camera's field round (0, 0).</summary>
        public static float sichtX = 9.6f, sichtY = 5.4f;
        public static List<string> fehler = new List<string>();

        internal static bool laden, vorlagen, escape;
        internal static string ladeZiel;
        internal static List<GameObject> objekte = new List<GameObject>();
        internal static List<MonoBehaviour> skripte = new List<MonoBehaviour>();
        internal static List<Coroutine> routinen = new List<Coroutine>();
        internal static List<Aufruf> aufrufe = new List<Aufruf>();
        internal static List<Object> zerstoeren = new List<Object>();
        internal static HashSet<string> gehalten = new HashSet<string>(), vorher = new HashSet<string>();
        static Dictionary<string, Action> szenen = new Dictionary<string, Action>();
        static Dictionary<string, string> namen = new Dictionary<string, string>();
        static Dictionary<(Collider2D, Collider2D), bool> paare = new Dictionary<(Collider2D, Collider2D), bool>();
        const BindingFlags ALLE = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal class Aufruf
        {
            public double zeit;
            public MonoBehaviour skript;
            public string methode;
            public Object ziel;
        }

        public static IEnumerable<GameObject> Objekte => objekte.FindAll(go => !go.destroyed && go.activeInHierarchy);
        public static bool Gehalten(string taste) => gehalten.Contains(taste);
        public static void Halte(IEnumerable<string> tasten) => gehalten = new HashSet<string>(tasten);
        public static void DrueckeEscape() => escape = true;

        public static void Registriere(int index, string name, Action bau)
        {
            szenen["" + index] = szenen[name] = bau;
            namen["" + index] = namen[name] = name;
        }

        /// <summary>Builds prefabs and other assets: objects that stay outside every scene.</summary>
        public static void Vorlagen(Action bau)
        {
            vorlagen = true;
            try { bau(); } finally { vorlagen = false; }
        }

        public static bool Lade(string ziel)
        {
            ladeZiel = null;
            if (!szenen.TryGetValue(ziel, out Action bau))
            {
                fehler.Add("Scene '" + ziel + "' couldn't be loaded because it has not been added to the build settings");
                return false;
            }
            foreach (GameObject go in objekte.ToArray()) Vernichte(go, false);
            objekte.Clear(); skripte.Clear(); routinen.Clear(); aufrufe.Clear(); zerstoeren.Clear(); paare.Clear();
            szene = namen[ziel];
            ladungen++;
            laden = true;
            try { bau(); }
            finally { laden = false; }
            foreach (GameObject go in objekte.ToArray()) if (go.transform.eltern == null) Erwecken(go);
            return true;
        }

        public static void Laufen(float sekunden)
        {
            for (int i = 0; i < Math.Round(sekunden * 60); i++) Frame();
        }

        public static void Frame()
        {
            frames++;
            spielzeit += Time.deltaTime;
            foreach (MonoBehaviour mb in skripte.ToArray())
                if (!mb.gestartet && mb.erweckt && mb.an && !mb.destroyed && mb.go.activeInHierarchy) { mb.gestartet = true; Sende(mb, "Start"); }
            Physik();
            foreach (MonoBehaviour mb in skripte.ToArray())
                if (mb.gestartet && mb.an && !mb.destroyed && mb.go.activeInHierarchy) Sende(mb, "Update");
            Routinen(false);
            foreach (Aufruf a in aufrufe.ToArray())
            {
                if (a.zeit > spielzeit + GENAU) continue;
                aufrufe.Remove(a);
                if (a.ziel is object) zerstoeren.Add(a.ziel);
                else if (!a.skript.destroyed)
                    try { Rufe(a.skript, a.methode, null, false); }
                    catch (Exception e) { Fehler(e); }
            }
            Sicht();
            Routinen(true);
            for (int i = 0; i < zerstoeren.Count; i++)
            {
                if (zerstoeren[i] is GameObject go) Vernichte(go, true);
                else if (zerstoeren[i] is Component c && !c.destroyed) VernichteKomponente(c);
            }
            zerstoeren.Clear();
            objekte.RemoveAll(go => go.destroyed);
            skripte.RemoveAll(mb => mb.destroyed);
            routinen.RemoveAll(c => c.fertig);
            escape = false;
            vorher = new HashSet<string>(gehalten);
            if (ladeZiel != null) Lade(ladeZiel);
        }

        static void Vernichte(GameObject go, bool mitKindern)
        {
            if (go.destroyed) return;
            bool aktiv = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.erweckt)
                {
                    if (aktiv && mb.an) Sende(mb, "OnDisable");
                    Sende(mb, "OnDestroy");
                }
            if (mitKindern) foreach (Transform kind in go.transform.children.ToArray()) Vernichte(kind.go, true);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.eltern?.children.Remove(go.transform);
        }

        static void VernichteKomponente(Component c)
        {
            if (c is MonoBehaviour mb && mb.erweckt)
            {
                if (mb.an && c.go.activeInHierarchy) Sende(mb, "OnDisable");
                Sende(mb, "OnDestroy");
            }
            c.destroyed = true;
            c.go.components.Remove(c);
        }

        internal static void Erwecken(GameObject go)
        {
            if (laden || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (!mb.erweckt) { mb.erweckt = true; Sende(mb, "Awake"); }
                    if (mb.an) Sende(mb, "OnEnable");
                }
            foreach (Transform kind in go.transform.children.ToArray()) Erwecken(kind.go);
        }

        internal static void Deaktivieren(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (mb.erweckt && mb.an) Sende(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
            foreach (Transform kind in go.transform.children.ToArray()) Deaktivieren(kind.go);
        }

        internal static GameObject Kopieren(GameObject quelle, Dictionary<Object, Object> karte)
        {
            bool oben = karte.Count == 0;
            var kopie = new GameObject(quelle.name) { tag = quelle.tag, aktiv = quelle.aktiv };
            karte[quelle] = kopie;
            karte[quelle.transform] = kopie.transform;
            kopie.transform.localPosition = quelle.transform.localPosition;
            kopie.transform.localScale = quelle.transform.localScale;
            kopie.transform.lokalWinkel = quelle.transform.lokalWinkel;
            foreach (Component c in quelle.components)
            {
                if (c is Transform) continue;
                var neu = (Component)Activator.CreateInstance(c.GetType(), true);
                kopie.Anhaengen(neu);
                if (neu is MonoBehaviour mb) skripte.Add(mb);
                karte[c] = neu;
            }
            foreach (Transform kind in quelle.transform.children)
                Kopieren(kind.go, karte).transform.SetParent(kopie.transform, false);
            if (oben)
                foreach (var paar in karte)
                    if (paar.Key is Component c && !(c is Transform)) Felder(c, (Component)paar.Value, karte);
            return kopie;
        }

        /// <summary>
        /// Copies what Unity serializes: the public fields of scripts and the engine's own state;
        /// a reference into the copied tree points into the copy.
        /// </summary>
        static void Felder(Component quelle, Component ziel, Dictionary<Object, Object> karte)
        {
            for (Type t = quelle.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(ALLE))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsLiteral || f.IsInitOnly || (!f.IsPublic && t.Assembly != typeof(Motor).Assembly)) continue;
                    object wert = f.GetValue(quelle);
                    if (wert is Object o && karte.TryGetValue(o, out Object neu)) wert = neu;
                    else if (wert is Array feld)
                    {
                        // Only arrays are cloned; a List or an instance of a serializable class
                        // such as Sound stays shared between original and copy, whereas Unity's
                        // Instantiate copies them by value.
                        var kopie = (Array)feld.Clone();
                        for (int i = 0; i < kopie.Length; i++)
                            if (kopie.GetValue(i) is Object e && karte.TryGetValue(e, out Object n)) kopie.SetValue(n, i);
                        wert = kopie;
                    }
                    f.SetValue(ziel, wert);
                }
        }

        static MethodInfo Methode(Type typ, string name, int parameter)
        {
            for (Type t = typ; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(ALLE))
                    if (m.Name == name && (parameter < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == parameter)) return m;
            return null;
        }

        /// <summary>A message: the most derived method of that name, if the script has one.</summary>
        internal static void Sende(MonoBehaviour mb, string name, object wert = null)
        {
            MethodInfo m = Methode(mb.GetType(), name, -1);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { wert } : null); }
            catch (TargetInvocationException e) { Fehler(e.InnerException); }
        }

        public static void SendeAn(GameObject go, string name, object wert = null)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Sende(mb, name, wert);
        }

        internal static object Rufe(MonoBehaviour mb, string name, object wert, bool mitWert)
        {
            MethodInfo m = Methode(mb.GetType(), name, mitWert ? 1 : 0)
                ?? throw new MissingMethodException(mb.GetType().Name, name);
            try { return m.Invoke(mb, mitWert ? new[] { wert } : null); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        internal static void Fehler(Exception e)
        {
            MethodBase ort = e.TargetSite;
            fehler.Add(e.GetType().Name + ": " + e.Message + (ort == null ? "" : " (" + ort.DeclaringType?.Name + "." + ort.Name + ")"));
        }

        internal static Coroutine Starte(MonoBehaviour mb, IEnumerator routine, string methode)
        {
            var c = new Coroutine { routine = routine, besitzer = mb, methode = methode };
            if (routine == null || !mb.go.activeInHierarchy)
            {
                fehler.Add("Coroutine couldn't be started because the game object '" + mb.go.name + "' is inactive!");
                return c;
            }
            routinen.Add(c);
            Schritt(c);
            return c;
        }

        static void Schritt(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.fertig = true; return; }
            }
            catch (Exception e) { Fehler(e); c.fertig = true; return; }
            object warten = c.routine.Current;
            c.endeDesFrames = warten is WaitForEndOfFrame;
            // A yielded Coroutine, like anything other than WaitForSeconds or WaitForEndOfFrame,
            // resumes on the next frame, whereas Unity waits until a yielded coroutine has
            // finished.
            c.bis = spielzeit + (warten is WaitForSeconds w ? w.sekunden : 0f);
            c.abFrame = frames + 1;
        }

        static void Routinen(bool endeDesFrames)
        {
            foreach (Coroutine c in routinen.ToArray())
            {
                if (c.fertig || c.endeDesFrames != endeDesFrames) continue;
                if (c.besitzer.destroyed || !c.besitzer.go.activeInHierarchy) { c.fertig = true; continue; }
                if (endeDesFrames || (frames >= c.abFrame && spielzeit + GENAU >= c.bis)) Schritt(c);
            }
        }

        static void Physik()
        {
            var kisten = new List<(Collider2D c, Vector2 mitte, Vector2 halb, float winkel, bool koerper)>();
            foreach (GameObject go in objekte.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                if (rb != null) go.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
                foreach (Component k in go.components)
                    if (k is Collider2D c && c.an)
                    {
                        Vector3 s = go.transform.lossyScale;
                        kisten.Add((c, go.transform.position, new Vector2(Math.Abs(s.x), Math.Abs(s.y)) / 2, go.transform.Welt(), rb != null));
                    }
            }
            var jetzt = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < kisten.Count; i++)
                for (int j = i + 1; j < kisten.Count; j++)
                {
                    var a = kisten[i]; var b = kisten[j];
                    // Two objects with the same tag never touch here, whereas Unity ignores tags
                    // and filters by layers; a contact only sends messages, with no pushing apart
                    // or bouncing.
                    if ((a.koerper || b.koerper) && a.c.go != b.c.go && a.c.go.tag != b.c.go.tag
                        && Ueberlappen(a.mitte, a.halb, a.winkel, b.mitte, b.halb, b.winkel))
                        jetzt[(a.c, b.c)] = true;
                }
            foreach (var paar in jetzt.Keys)
                if (!paare.ContainsKey(paar)) Beruehrung(paar.Item1, paar.Item2, "OnCollisionEnter2D");
            foreach (var paar in paare.Keys)
                if (!jetzt.ContainsKey(paar)) Beruehrung(paar.Item1, paar.Item2, "OnCollisionExit2D");
            paare = jetzt;
        }

        static void Beruehrung(Collider2D a, Collider2D b, string nachricht)
        {
            if (!a.destroyed && !a.go.destroyed) SendeAn(a.go, nachricht, new Collision2D { collider = b });
            if (!b.destroyed && !b.go.destroyed) SendeAn(b.go, nachricht, new Collision2D { collider = a });
        }

        static bool Ueberlappen(Vector2 ma, Vector2 ha, float wa, Vector2 mb, Vector2 hb, float wb)
        {
            Vector2 d = mb - ma;
            if (d.magnitude > ha.magnitude + hb.magnitude) return false;
            foreach (float w in new[] { wa, wa + 90, wb, wb + 90 })
            {
                float r = w * Mathf.PI / 180f;
                var achse = new Vector2(Mathf.Cos(r), Mathf.Sin(r));
                if (Math.Abs(d.x * achse.x + d.y * achse.y) > Projektion(ha, wa, achse) + Projektion(hb, wb, achse)) return false;
            }
            return true;
        }

        static float Projektion(Vector2 halb, float winkel, Vector2 achse)
        {
            float r = winkel * Mathf.PI / 180f;
            return halb.x * Math.Abs(Mathf.Cos(r) * achse.x + Mathf.Sin(r) * achse.y)
                 + halb.y * Math.Abs(-Mathf.Sin(r) * achse.x + Mathf.Cos(r) * achse.y);
        }

        static void Sicht()
        {
            foreach (GameObject go in objekte.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                SpriteRenderer r = go.GetComponent<SpriteRenderer>();
                if (r == null || !r.an) continue;
                Vector3 p = go.transform.position, s = go.transform.lossyScale;
                // Only the object's scaled box against the fixed field round (0, 0) counts, not
                // the sprite's bounds or any camera, and OnBecameVisible is never sent, unlike
                // Unity.
                bool drin = Math.Abs(p.x) - Math.Abs(s.x) / 2 <= sichtX && Math.Abs(p.y) - Math.Abs(s.y) / 2 <= sichtY;
                if (drin) r.sichtbar = true;
                else if (r.sichtbar) { r.sichtbar = false; SendeAn(go, "OnBecameInvisible"); }
            }
        }
    }
}
