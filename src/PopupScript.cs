/*
 * Triggers the popup's opening animation; Retry loads build scene 1 and SaveAndExit loads build
 * scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupScript : MonoBehaviour
{
    public GameObject popupBox;
    public Animator animator;

    public void StartPopup()
    {
        animator.SetTrigger("Popup_Open");
    }

    public void Retry()
    {
        SceneManager.LoadScene(1);
    }

    public void SaveAndExit()
    {
        SceneManager.LoadScene(0);
    }
}
