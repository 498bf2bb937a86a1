/*
 * Fades a sprite out through the "_Fade" float on its material, one step per frame, and
 * deactivates the object once the value reaches zero. The two-argument overload can also fade in
 * from a chosen start value. Each public Aufloesen starts the matching DeathAnimation coroutine on
 * this component.
 */
using System.Collections;
using UnityEngine;

public class AufloesenScript : MonoBehaviour
{
    public void Aufloesen()
    {
        StartCoroutine(DeathAnimation());
    }

    /// <summary>
    /// Starting at 0.9 and dropping 0.0075 per frame, _Fade reaches zero after about 120 frames,
    /// and then the object is switched off and its coroutines stopped.
    /// </summary>
    public IEnumerator DeathAnimation()
    {
        var renderer = GetComponent<SpriteRenderer>();
        float fade = .9f;

        while (true)
        {
            fade -= 0.0075f;
            if (fade > 0)
            {
                renderer.material.SetFloat("_Fade", fade);
            }
            else
            {
                gameObject.SetActive(false);
                StopAllCoroutines();
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void Aufloesen(float start, float fadeMultiplikator)
    {
        StartCoroutine(DeathAnimation(start, fadeMultiplikator));
    }

    /// <summary>
    /// A positive multiplier fades out and deactivates; a negative one fades in until _Fade is
    /// capped at 1 and the object stays active; zero leaves the fade where it is.
    /// </summary>
    public IEnumerator DeathAnimation(float start, float fadeMultiplikator)
    {
        var renderer = GetComponent<SpriteRenderer>();
        float fade = start;

        while (true)
        {
            // The step scales with the multiplier: start 0 and multiplier -2 raise fade by 0.015
            // per frame, so it reaches the cap of 1 after about 67 frames.
            fade -= 0.0075f * fadeMultiplikator;

            if(fadeMultiplikator > 0)
            {
                if (fade > 0)
                {
                    renderer.material.SetFloat("_Fade", fade);
                }
                else
                {
                    gameObject.SetActive(false);
                    StopAllCoroutines();
                }
            }
            else
            {
                if(fade < 1)
                {
                    renderer.material.SetFloat("_Fade", fade);
                }
                else
                {
                    renderer.material.SetFloat("_Fade", 1);
                    yield break;
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
