// Stand-in for the Unity engine (UnityEngine), not Unity itself: the built-in components that the
// scripts use. They keep what the scripts set, so that the host can show it; art and sound are
// blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Only a velocity is held: the host moves the object by it once a frame, with no gravity,
        /// mass or pushing apart on contact, whereas a Unity Rigidbody2D falls under gravity by
        /// default.
        /// </summary>
        public Vector2 velocity;
    }

    /// <summary>A box the size of its object's scale, turned with its rotation.</summary>
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class CapsuleCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.go;
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        internal Dictionary<string, float> werte = new Dictionary<string, float>();
        public void SetFloat(string name, float wert) => werte[name] = wert;
        public float GetFloat(string name) => werte.TryGetValue(name, out float w) ? w : 1f;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public bool flipX;
        public Sprite sprite;
        [NonSerialized] Material eigenes;
        [NonSerialized] internal bool sichtbar;
        public Material material => eigenes ??= new Material();
    }

    public class Animator : Behaviour
    {
        [NonSerialized] public string letzterTrigger;
        [NonSerialized] internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// A trigger is only recorded in letzterTrigger; no state machine runs on it, unlike
        /// Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) => letzterTrigger = name;
        public void SetBool(string name, bool wert) => bools[name] = wert;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool w) && w;
    }

    public class ParticleSystem : Component
    {
        public class TextureSheetAnimationModule
        {
            public Sprite sprite;
            public void SetSprite(int index, Sprite s) => sprite = s;
        }
        [NonSerialized] public bool isPlaying;
        [NonSerialized] public int emittiert;
        [NonSerialized] TextureSheetAnimationModule modul;
        public TextureSheetAnimationModule textureSheetAnimation => modul ??= new TextureSheetAnimationModule();
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Emit only adds to a count; no particles come into being.
        /// </summary>
        public void Emit(int anzahl) => emittiert += anzahl;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        [NonSerialized] public bool isPlaying;
        /// <summary>
        /// Play only sets isPlaying, which stays true after a non-looping clip would have ended,
        /// unlike Unity, where it turns false then.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }

    public class AudioMixer : Object
    {
        internal Dictionary<string, float> werte = new Dictionary<string, float>();
        public bool SetFloat(string name, float wert) { werte[name] = wert; return true; }
        public bool GetFloat(string name, out float wert) => werte.TryGetValue(name, out wert);
    }
}

namespace UnityEngine.Rendering
{
    public class Volume : Behaviour
    {
        public float weight;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    /// <summary>A control does what it is wired to only while it is active and interactable.</summary>
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public Action onClick;
    }

    public class Slider : Selectable
    {
        public float value;
        public Action<float> onValueChanged;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
        public Action<bool> onValueChanged;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
        public void SetText(string wert) => text = wert;
    }

    public class TextMeshProUGUI : TMP_Text { }
}

namespace UnityEngine.InputSystem
{
    public class KeyControl
    {
        internal string taste;
        public bool isPressed => Motor.Gehalten(taste);
        public bool wasPressedThisFrame => Motor.Gehalten(taste) && !Motor.vorher.Contains(taste) || taste == "esc" && Motor.escape;
        public bool wasReleasedThisFrame => !Motor.Gehalten(taste) && Motor.vorher.Contains(taste);
    }

    public class Keyboard
    {
        public static Keyboard current { get; } = new Keyboard();
        public KeyControl spaceKey { get; } = new KeyControl { taste = "leertaste" };
        public KeyControl escapeKey { get; } = new KeyControl { taste = "esc" };
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int index) => Motor.ladeZiel = "" + index;
        public static void LoadScene(string name) => Motor.ladeZiel = name;
    }
}
