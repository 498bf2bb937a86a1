/*
 * Works like PortalScript with a green tint and no Lesen.Ausradieren call. It loads build scene 2
 * once either scale falls to zero. There is no started flag, so each Player collision starts
 * another coroutine on the same shared scale fields, which shrinks the player faster. Start
 * re-enables the player's Verhalten.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShopPortal : MonoBehaviour
{
    public float scaleX;
    public float scaleY;
    private GameObject player;
    void Start()
    {
        scaleX = 3.4f;
        scaleY = 4.5f;
        GetComponent<SpriteRenderer>().color = Color.green;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Verhalten>().enabled = true;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            player = collision.gameObject;
            player.GetComponent<Verhalten>().enabled = false;
            StartCoroutine(ShrinkingShopCoroutine());
        }
    }

    IEnumerator ShrinkingShopCoroutine()
    {
        Transform playerTrans = player.transform;

        while (true)
        {
            playerTrans.localScale = new Vector3(scaleX, scaleY, 0f);

            if (scaleY <= 0f || scaleX <= 0f)
            {
                SceneManager.LoadScene(2);
                yield break;
            }

            playerTrans.position = Vector3.MoveTowards(playerTrans.position, transform.position, 1f);
            scaleX -= 0.015f;
            scaleY -= 0.019f;
            yield return new WaitForSeconds(.005f);
        }
    }
}
