/*
 * On first contact with the Player the portal disables its movement, calls Lesen.Ausradieren and
 * shrinks it while pulling it up to one unit per step toward the portal. The started flag blocks
 * further collisions from starting another shrink. Each step waits at least a frame and removes
 * 0.015 from X and 0.019 from Y. Starting at 3.4 by 4.5, X reaches zero first after about 227
 * steps, and then scene 1 loads. Start re-enables the player's Verhalten.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class PortalScript : MonoBehaviour
{
    public float scaleX;
    public float scaleY;
    private GameObject player;
    private bool started;
    void Start()
    {
        scaleX = 3.4f;
        scaleY = 4.5f;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Verhalten>().enabled = true;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Player") && !started)
        {
            started = true;
            player = collision.gameObject;
            player.GetComponent<Verhalten>().enabled = false;
            StartCoroutine(ShrinkingCoroutine());
        }
    }

    IEnumerator ShrinkingCoroutine()
    {
        Transform playerTrans = player.transform;
        Lesen.Ausradieren();

        while (true)
        {
            playerTrans.localScale = new Vector3(scaleX, scaleY, 0f);

            if (scaleY <= 0f || scaleX <= 0f)
            {
                SceneManager.LoadScene(1);
                yield break;
            }
                           

            playerTrans.position = Vector3.MoveTowards(playerTrans.position, transform.position, 1f);
            scaleX -= 0.015f;
            scaleY -= 0.019f;
            yield return new WaitForSeconds(.005f);
        }
    }
}
