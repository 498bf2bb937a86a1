using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// One entry of the AudioManager; the AudioManager gives it its source in Awake.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public float volume = 1;
    public float pitch = 1;
    public bool loop;
    public AudioMixerGroup output;
    [System.NonSerialized]
    public AudioSource source;
}
