/*
 * Pause screen whose active state freezes game time and physics steps; Continue hides it, which
 * restores both and allows the player's ultimate again, and Quit marks the battle as ended and
 * loads scene 0.
 */
using UnityEngine;

public class PauseScreenScript : MonoBehaviour
{
    public void Continue()
    {
        gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("Player").GetComponent<Verhalten>().ult2_disabled = false;
    }

    public void Quit()
    {
        Battle.quit = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    public void OnEnable()
    {
        Time.timeScale = 0;
        Time.fixedDeltaTime = 0;
    }

    public void OnDisable()
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
    }

}
