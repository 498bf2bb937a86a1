using System.Collections;
using UnityEngine;

/// <summary>
/// The hat (kind 5) and its warning copy (kind 8). Without a Start call it flies as launched; each
/// Start call puts it on a path, and where a lifetime is given that ends it.
/// </summary>
public class Hat_Projektilscript : UrsprungsProjektil
{
    private bool mitLebenszeit;

    IEnumerator Bahn(System.Func<float, Vector2> bahn, float lifetime)
    {
        if (lifetime > 0)
        {
            mitLebenszeit = true;
            Destroy(gameObject, lifetime);
        }
        for (float t = 0; ; t += Time.deltaTime)
        {
            transform.position = bahn(t);
            yield return null;
        }
    }

    public void StartSinusH(float moveSpeed, float frequency, float magnitude)
    {
        Vector2 start = transform.position;
        StartCoroutine(Bahn(t => start + new Vector2(-moveSpeed * t, Mathf.Sin(t * frequency) * magnitude), 0));
    }

    public void StartSinusV(float moveSpeed, float frequency, float magnitude)
    {
        Vector2 start = transform.position;
        StartCoroutine(Bahn(t => start + new Vector2(Mathf.Sin(t * frequency) * magnitude, -moveSpeed * t), 0));
    }

    // Nach links mit moveSpeed * xWeite, dabei hoch und runter zwischen Boden und Decke mit moveSpeed * yWeite
    public void StartZigzag(float moveSpeed, float xWeite, float yWeite)
    {
        Vector2 start = transform.position;
        StartCoroutine(Bahn(t => new Vector2(start.x - moveSpeed * xWeite * t, Pendel(start.y, moveSpeed * yWeite * t, -4.5f, 4.5f)), 0));
    }

    // Ein Kreis der Breite width und Höhe height um ursprung, moveSpeed im Bogenmaß pro Sekunde
    public void StartCircle(float moveSpeed, float height, float width, Vector2 ursprung, float lifetime, bool isShrinking, float maxSize, float minSize)
    {
        StartCoroutine(Bahn(t => ursprung + new Vector2(Mathf.Cos(moveSpeed * t) * width, Mathf.Sin(moveSpeed * t) * height)
            * (Groesse(t, lifetime, isShrinking, maxSize, minSize) / 2), lifetime));
    }

    // Wie der Kreis, mit fünf Blättern
    public void StartBlumenCircle(float moveSpeed, float height, float width, Vector2 ursprung, float lifetime, bool isShrinking, float maxSize, float minSize)
    {
        StartCoroutine(Bahn(t =>
        {
            float winkel = moveSpeed * t / 4f;
            float blatt = (0.6f + 0.4f * Mathf.Cos(5 * winkel)) * Groesse(t, lifetime, isShrinking, maxSize, minSize) / 2;
            return ursprung + new Vector2(Mathf.Cos(winkel) * width, Mathf.Sin(winkel) * height) * blatt;
        }, lifetime));
    }

    // Eine Herzlinie quer über die Hälfte des Spielers, hin und her; width ist der Abstand der Zacken
    public void StartHEKG(float moveSpeed, float height, float width, Vector2 ursprung, float lifetime, bool isShrinking, float maxSize, float minSize)
    {
        StartCoroutine(Bahn(t => new Vector2(Pendel(ursprung.x, moveSpeed * t, -8.5f, -0.5f),
            ursprung.y + Ekg(Mathf.Abs(moveSpeed) * t / width) * height * Groesse(t, lifetime, isShrinking, maxSize, minSize)), lifetime));
    }

    public void StartVEKG(float moveSpeed, float height, float width, Vector2 ursprung, float lifetime, bool isShrinking, float maxSize, float minSize)
    {
        StartCoroutine(Bahn(t => new Vector2(ursprung.x + Ekg(Mathf.Abs(moveSpeed) * t / width) * height * Groesse(t, lifetime, isShrinking, maxSize, minSize),
            Pendel(ursprung.y, moveSpeed * t, -4.5f, 4.5f)), lifetime));
    }

    // Zur Linie bei height und zurück, je waitTime / 10 Sekunden; "up" und "down" fliegen senkrecht, "left" und "right" waagerecht
    public void StartUpAndDown(float waitTime, float height, Vector2 ursprung, float lifetime, string whatDirection)
    {
        bool senkrecht = whatDirection == "up" || whatDirection == "down";
        float start = senkrecht ? ursprung.y : ursprung.x;
        StartCoroutine(Bahn(t =>
        {
            float weg = start + (height - start) * (1 - Mathf.Abs(1 - (t / (waitTime / 10f)) % 2));
            return senkrecht ? new Vector2(ursprung.x, weg) : new Vector2(weg, ursprung.y);
        }, lifetime));
    }

    public override void OnBecameInvisible()
    {
        if (!mitLebenszeit)
            base.OnBecameInvisible();
    }

    static float Groesse(float t, float lifetime, bool isShrinking, float maxSize, float minSize)
    {
        return isShrinking ? Mathf.Lerp(maxSize, minSize, t / lifetime) / maxSize : 1;
    }

    // Läuft von start aus den Weg zwischen min und max hin und her
    static float Pendel(float start, float weg, float min, float max)
    {
        float laenge = max - min;
        float p = ((start - min + weg) % (2 * laenge) + 2 * laenge) % (2 * laenge);
        return min + (p > laenge ? 2 * laenge - p : p);
    }

    // Flach, dann eine Zacke hoch auf 1, runter auf -0.5 und zurück auf 0
    static float Ekg(float p)
    {
        p %= 1;
        if (p < 0.6f || p >= 0.9f)
            return 0;
        if (p < 0.7f)
            return (p - 0.6f) * 10;
        if (p < 0.8f)
            return 1 - (p - 0.7f) * 15;
        return -0.5f + (p - 0.8f) * 5;
    }
}
