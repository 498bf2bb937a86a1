/*
 * Bobs an arrow up and down while shown: Up raises it in steps of 0.05 * (localScale.y + 0.3)
 * until the counter y passes 0.5, then Down lowers it until y passes -0.5, and each starts the
 * other. Anzeigen(false) stops the loop and hides the sprite, but y keeps its value, so showing
 * again resumes from the current offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pfeil : MonoBehaviour
{
    private float y;
    float scale;
    void Start()
    {
        y = 0;
        scale = transform.localScale.y + 0.3f;
    }

    public IEnumerator Up()
        {
            while (y <= 0.5f)
            {
                transform.position += new Vector3(0f, 0.05f * scale, 0f);
                y += 0.05f;
                yield return new WaitForSeconds(0.01666f);
            }

            StartCoroutine(Down());    
        }

    public IEnumerator Down()
    {
        while (y >= -0.5f)
        {
            transform.position -= new Vector3(0f, 0.05f * scale, 0f);
            y -= 0.05f;
            yield return new WaitForSeconds(0.01666f);
        }

        StartCoroutine(Up());
    }

    public void Anzeigen(bool truth) {
        if (!truth){StopAllCoroutines(); }
        else{StartCoroutine(Up());}
        GetComponent<SpriteRenderer>().enabled = truth;
    }
}
