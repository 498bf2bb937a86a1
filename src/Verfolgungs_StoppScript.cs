using System.Collections;
using UnityEngine;

/// <summary>
/// Flies as launched for zeit seconds, then steers toward the player for verfolgungsDauer seconds
/// (slowly enough to be dodged), then flies on straight and is gone.
/// </summary>
public class Verfolgungs_StoppScript : UrsprungsProjektil
{
    public float zeit;
    public float geschwindigkeit = 4.5f;
    public float verfolgungsDauer = 2.5f;
    private bool vorbei;

    public override void Start()
    {
        base.Start();
        StartCoroutine(Verfolgen());
    }

    IEnumerator Verfolgen()
    {
        yield return new WaitForSeconds(zeit);
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        for (float t = 0; t < verfolgungsDauer; t += Time.deltaTime)
        {
            Vector2 ziel = ((Vector2)(player.position - transform.position)).normalized * geschwindigkeit;
            rb.velocity = Vector2.Lerp(rb.velocity, ziel, 3f * Time.deltaTime);
            yield return null;
        }
        vorbei = true;
        Destroy(gameObject, 3f);
    }

    // Vor und während der Verfolgung darf es das Feld verlassen und zurückkehren
    public override void OnBecameInvisible()
    {
        if (vorbei)
            base.OnBecameInvisible();
    }
}
