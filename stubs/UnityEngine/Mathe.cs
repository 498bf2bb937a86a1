// Stand-in for the Unity engine (UnityEngine), not Unity itself: vectors, rotation about z,
// colours, maths, random numbers, time, the transform hierarchy and the static settings.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
        public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
        public static Vector2 operator /(Vector2 a, float f) => new Vector2(a.x / f, a.y / f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static Vector2 MoveTowards(Vector2 von, Vector2 ziel, float schritt) => Vector3.MoveTowards(von, ziel, schritt);
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public override string ToString() => "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static Vector3 operator *(float f, Vector3 a) => a * f;
        public bool Equals(Vector3 o) => x == o.x && y == o.y && z == o.z;
        public override bool Equals(object o) => o is Vector3 v && Equals(v);
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public static Vector3 MoveTowards(Vector3 von, Vector3 ziel, float schritt)
        {
            Vector3 d = ziel - von;
            float laenge = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            return laenge <= schritt || laenge == 0 ? ziel : von + d * (schritt / laenge);
        }
        public override string ToString() => ((Vector2)this).ToString();
    }

    /// <summary>Only turns about the z axis occur in a 2D game, so the angle about z is all it holds.</summary>
    public struct Quaternion
    {
        internal float winkel;
        internal Quaternion(float winkel) { this.winkel = winkel; }
        public static Quaternion identity => new Quaternion(0);
        /// <summary>
        /// Only the sign of axis.z is read, so any axis gives a turn about z, unlike Unity.
        /// </summary>
        public static Quaternion AngleAxis(float winkel, Vector3 achse) => new Quaternion(achse.z < 0 ? -winkel : winkel);
        public Vector3 eulerAngles => new Vector3(0, 0, ((winkel % 360) + 360) % 360);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green => new Color(0, 1, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Rad2Deg = 57.29578f;
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Ceil(float f) => (float)Math.Ceiling(f);
        public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
        public static float Clamp01(float f) => f < 0 ? 0 : f > 1 ? 1 : f;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), 1.1920929E-07f * 8f);
    }

    public static class Random
    {
        static System.Random zufall = new System.Random();
        public static void InitState(int seed) { zufall = new System.Random(seed); }
        public static float Range(float min, float max) => min + (float)(zufall.Next(0, 1 << 24) / (double)((1 << 24) - 1)) * (max - min);
        public static int Range(int min, int max) => max <= min ? min : zufall.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// Always 1/60 s times timeScale, whatever the real frame took; fixedDeltaTime is only
        /// stored, as the host's physics steps once per frame by deltaTime, not in fixed steps as
        /// in Unity.
        /// </summary>
        public static float deltaTime => Motor.FRAME * timeScale;
    }

    public static class Debug
    {
        /// <summary>The host shows only the exceptions, so a message goes nowhere.</summary>
        public static void Log(object nachricht) { }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// Settable, and by default the working directory, so Lesen's save files go there, unlike
        /// Unity, where it is read-only and points to a per-user folder.
        /// </summary>
        public static string persistentDataPath { get; set; } = ".";
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class Screen
    {
        public static bool fullScreen = true;
    }

    public static class Input
    {
        /// <summary>
        /// No smoothing: -1, 0 or 1 at once, and any name but Horizontal reads the up and down
        /// keys, whereas Unity smooths its default axes and throws on an axis it does not have.
        /// </summary>
        public static float GetAxis(string achse) => achse == "Horizontal"
            ? (Motor.Gehalten("rechts") ? 1 : 0) - (Motor.Gehalten("links") ? 1 : 0)
            : (Motor.Gehalten("hoch") ? 1 : 0) - (Motor.Gehalten("runter") ? 1 : 0);
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform eltern;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal float lokalWinkel;

        public Transform parent { get => eltern; set => SetParent(value); }
        public int childCount => children.Count;

        /// <summary>
        /// World position and angle are kept, but not world scale, which Unity also keeps by
        /// changing localScale.
        /// </summary>
        public void SetParent(Transform neu, bool weltBleibt = true)
        {
            Vector3 pos = position;
            float winkel = Welt();
            eltern?.children.Remove(this);
            eltern = neu;
            neu?.children.Add(this);
            if (weltBleibt) { position = pos; lokalWinkel = winkel - (eltern?.Welt() ?? 0); }
        }

        internal float Welt() => lokalWinkel + (eltern?.Welt() ?? 0);
        internal Vector3 Skala() { Vector3 s = eltern?.Skala() ?? Vector3.one; return new Vector3(s.x * localScale.x, s.y * localScale.y, localScale.z); }

        static Vector2 Drehen(Vector2 v, float grad)
        {
            float r = grad * Mathf.PI / 180f, c = Mathf.Cos(r), s = Mathf.Sin(r);
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }

        public Vector3 position
        {
            get
            {
                if (eltern == null) return localPosition;
                Vector3 s = eltern.Skala();
                return eltern.position + (Vector3)Drehen(new Vector2(localPosition.x * s.x, localPosition.y * s.y), eltern.Welt());
            }
            set
            {
                if (eltern == null) { localPosition = value; return; }
                Vector3 s = eltern.Skala();
                Vector2 d = Drehen(value - eltern.position, -eltern.Welt());
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, value.z);
            }
        }

        public Quaternion rotation { get => new Quaternion(Welt()); set => lokalWinkel = value.winkel - (eltern?.Welt() ?? 0); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = new Quaternion(value.z); }
        public Vector3 lossyScale => Skala();

        public void Rotate(Vector3 euler) => lokalWinkel += euler.z;
        public void Rotate(float x, float y, float z) => lokalWinkel += z;

        /// <summary>
        /// Looks only at direct children by exact name, with no path of names split by a slash as
        /// Unity allows.
        /// </summary>
        public Transform Find(string name) => children.Find(t => t.gameObject.name == name);
        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
    }
}
