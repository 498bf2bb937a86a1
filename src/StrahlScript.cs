using System.Collections;
using UnityEngine;

/// <summary>
/// A beam: harmless and shown as a warning for inaktivDauer, then harmful for dauer, then gone.
/// It keeps the rotation that Projektil gives it; move holds the motion that Projektil drives.
/// </summary>
public class StrahlScript : UrsprungsProjektil
{
    public float dauer;
    public float inaktivDauer;
    public int move;

    public override void Start()
    {
        Projektil.momentanAktiv++;
        StartCoroutine(Leuchten());
    }

    IEnumerator Leuchten()
    {
        Collider2D collider = GetComponent<Collider2D>();
        SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        collider.enabled = false;
        renderer.color = new Color(1f, 1f, 1f, 0.3f);
        yield return new WaitForSeconds(inaktivDauer);
        collider.enabled = true;
        renderer.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(dauer);
        Destroy(gameObject);
    }

    public override void OnBecameInvisible()
    {
    }
}
