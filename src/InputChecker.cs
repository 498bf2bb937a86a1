/*
 * Escape first calls the player's Ultimate2StoppPauseMenu, then toggles the pause screen; closing
 * it clears the player's ult2_disabled flag.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class InputChecker : MonoBehaviour
{
    void Update()
    {
        if (Keyboard.current.escapeKey.wasPressedThisFrame)
        {
            Verhalten player = GameObject.FindGameObjectWithTag("Player").GetComponent<Verhalten>();
            player.Ultimate2StoppPauseMenu();

            ResourceScript.pauseScreen.SetActive(!ResourceScript.pauseScreen.activeSelf);
            if (!ResourceScript.pauseScreen.activeSelf)
                player.ult2_disabled = false;
        }   
    }
}
