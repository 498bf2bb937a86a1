/*
 * Handlers for the options menu: mixer volume, the fullscreen toggle, and leaving to another
 * scene.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Optionen : MonoBehaviour
{
    public AudioMixer audio;

    public void SetVolume(float volume)
    {
        audio.SetFloat("volume", volume);
        // Any value of -20 or lower is replaced by -80.
        if (volume <= -20f)
        {
            audio.SetFloat("volume", -80f); // die niedrigstmögliche Einstellung
        }
    }

    public void Fullscreen(bool full)
    {
        Screen.fullScreen = full;
    }

    public void Cancel() 
    {
        // The scene name is the tag of the object that was found by that same tag, so it is
        // MenuInfo.
        UnityEngine.SceneManagement.SceneManager.LoadScene(GameObject.FindGameObjectWithTag("MenuInfo").tag);
    }
}
