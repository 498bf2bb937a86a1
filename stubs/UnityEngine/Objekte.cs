// Stand-in for the Unity engine (UnityEngine), not Unity itself: objects, components, scripts,
// coroutines and Invoke, with only the members that src/ calls. See ../shared/engine.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string m) : base(m) { }
    }

    public class Object
    {
        [NonSerialized] public string name = "";
        [NonSerialized] internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aLeer = a is null || a.destroyed, bLeer = b is null || b.destroyed;
            return aLeer || bLeer ? aLeer && bLeer : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        internal void Lebt()
        {
            if (destroyed) throw new MissingReferenceException("The object of type " + GetType().Name + " has been destroyed but you are still trying to access it.");
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is null || obj.destroyed) return;
            if (t <= 0f) Motor.zerstoeren.Add(obj);
            else Motor.aufrufe.Add(new Motor.Aufruf { zeit = Motor.spielzeit + t, ziel = obj });
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false, Vector3.zero, Quaternion.identity);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false, Vector3.zero, Quaternion.identity);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Instantiate(original, parent, true, position, rotation);

        static T Instantiate<T>(T original, Transform parent, bool setzen, Vector3 position, Quaternion rotation) where T : Object
        {
            original.Lebt();
            // MemberwiseClone shares every array and list with the original, unlike Unity, which
            // gives the clone its own copies of serialized lists and arrays.
            if (original is ScriptableObject so) return (T)(Object)so.Kopie();
            GameObject quelle = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var karte = new Dictionary<Object, Object>();
            GameObject kopie = Motor.Kopieren(quelle, karte);
            kopie.name = quelle.name + "(Clone)";
            Vector3 alt = quelle.transform.position;
            float winkel = quelle.transform.rotation.winkel;
            kopie.transform.SetParent(parent, false);
            kopie.transform.position = setzen ? position : (parent == null ? alt : kopie.transform.position);
            kopie.transform.rotation = setzen ? rotation : new Quaternion(winkel);
            Motor.Erwecken(kopie);
            return (T)karte[original];
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Motor.objekte.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t) return t;
            return null;
        }

        public override string ToString() => name;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
        internal Object Kopie() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        [NonSerialized] internal bool aktiv = true;
        [NonSerialized] internal bool vorlage;
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Anhaengen(transform);
            vorlage = Motor.vorlagen;
            if (!vorlage) Motor.objekte.Add(this);
        }

        internal void Anhaengen(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        public bool activeSelf => aktiv;
        public bool activeInHierarchy => aktiv && !vorlage && (transform.eltern == null || transform.eltern.go.activeInHierarchy);
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            Lebt();
            T c = new T();
            Anhaengen(c);
            if (c is MonoBehaviour mb) Motor.skripte.Add(mb);
            if (!Motor.laden && activeInHierarchy) Motor.Erwecken(this);
            return c;
        }

        public T GetComponent<T>() { Lebt(); foreach (Component c in components) if (c is T t && !c.destroyed) return t; return default; }

        public T[] GetComponents<T>() => components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray();

        public T GetComponentInChildren<T>()
        {
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (Transform kind in transform.children)
                if (kind.gameObject.aktiv && (t = kind.gameObject.GetComponentInChildren<T>()) != null) return t;
            return default;
        }

        public void SetActive(bool wert)
        {
            Lebt();
            if (wert == aktiv) return;
            bool vorher = activeInHierarchy;
            if (!wert) Motor.Deaktivieren(this);
            aktiv = wert;
            if (wert && !vorher && activeInHierarchy) Motor.Erwecken(this);
        }

        public static GameObject Find(string name)
        {
            string[] teile = name.Split('/');
            foreach (GameObject go in Motor.objekte)
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != teile[teile.Length - 1]) continue;
                Transform t = go.transform;
                int i = teile.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == teile[i]; i--) t = t.parent;
                if (i < 0) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] alle = FindGameObjectsWithTag(tag);
            return alle.Length > 0 ? alle[0] : null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty result in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Motor.objekte.FindAll(go => !go.destroyed && go.activeInHierarchy && go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get { Lebt(); return go; } internal set => go = value; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool an = true;
        public bool enabled
        {
            get => an;
            set
            {
                Lebt();
                if (an == value) return;
                an = value;
                if (this is MonoBehaviour mb && mb.erweckt && go.activeInHierarchy)
                    Motor.Sende(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour besitzer;
        internal string methode;
        internal double bis;
        internal int abFrame;
        internal bool endeDesFrames, fertig;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool erweckt, gestartet;

        public Coroutine StartCoroutine(IEnumerator routine) => Motor.Starte(this, routine, null);
        public Coroutine StartCoroutine(string methode) => Motor.Starte(this, (IEnumerator)Motor.Rufe(this, methode, null, false), methode);
        public Coroutine StartCoroutine(string methode, object wert) => Motor.Starte(this, (IEnumerator)Motor.Rufe(this, methode, wert, true), methode);

        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Motor.routinen) if (c.besitzer == (object)this && c.routine == routine) c.fertig = true; }
        public void StopCoroutine(string methode) { foreach (Coroutine c in Motor.routinen) if (c.besitzer == (object)this && c.methode == methode) c.fertig = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in Motor.routinen) if (c.besitzer == (object)this) c.fertig = true; }

        public void CancelInvoke(string methode) => Motor.aufrufe.RemoveAll(a => a.skript == (object)this && a.methode == methode);

        public void Invoke(string methode, float zeit) =>
            Motor.aufrufe.Add(new Motor.Aufruf { zeit = Motor.spielzeit + zeit, skript = this, methode = methode });
    }

    public class WaitForSeconds
    {
        internal float sekunden;
        public WaitForSeconds(float sekunden) { this.sekunden = sekunden; }
    }

    public class WaitForEndOfFrame { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }
}
