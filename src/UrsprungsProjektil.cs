using System.Collections;
using UnityEngine;
public class UrsprungsProjektil : MonoBehaviour
{
    /// <summary>
    /// The kind from Konstanten; beams count their kinds apart, from STRAHLNORMAL on.
    /// </summary>
    public int art;
    public bool strahl;
    public float schaden;

    public virtual void Start()
    {
        // Each projectile raises the shared counter here and lowers it in OnDestroy; the enemy
        // turn ends when it reaches zero.
        Projektil.momentanAktiv++;
        Vector2 v = GetComponent<Rigidbody2D>().velocity;
        // Converts radians to degrees; velocity (0,-1) gives -90, and the extra 180 turns the
        // sprite to point along its flight.
        float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        transform.Rotate(new Vector3(0, 0, 180));
        StartCoroutine(CheckOut());
    }

    void Update()
    {
    }

    // Trifft den Spieler mit der Wirkung seiner Art; ein Projektil ist danach weg, ein Strahl bleibt
    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (!collision.gameObject.tag.Equals("Player") || (!strahl && art == Konstanten.WARN_HAT))
            return;
        Verhalten player = collision.gameObject.GetComponent<Verhalten>();
        if (strahl ? art == Konstanten.STRAHLDUNKEL : art == Konstanten.DUNKEL)
            player.DoomDamage((int)schaden);
        else if (strahl && art >= Konstanten.WASSERSTRAHL)
            player.Slowing();
        else if (!strahl && art == Konstanten.DOT)
            player.SetDot(schaden);
        else
            player.Damage(schaden);
        if (!strahl)
            Destroy(gameObject);
    }

    private void OnDestroy() // prüft ob alle Projektile aufgebraucht sind und beendet dann den Zug des Feindes
    {
        Projektil.momentanAktiv--;
        // A missing Kampfsystem object, e.g. while the scene unloads, is caught so destruction
        // still completes.
        try
        {
            if (Projektil.momentanAktiv == 0)
            {
                GameObject.FindGameObjectWithTag("Kampfsystem").GetComponent<Battle>().EndEnemyTurn();
            }
        }
        catch (System.NullReferenceException)
        {
        }
    }

    public virtual void OnBecameInvisible() // lässt Projektil nach einer halben Sekunde verschwinden, wenn es nicht mehr zu sehen ist
    {
        Destroy(gameObject, 0.5f);
    }

    IEnumerator CheckOut()
    {
        while (true)
        {
            // Checked every 1.2 s, not every frame.
            if (transform.position.y < -6)
            {
                Destroy(gameObject, 0.5f);
            }
            yield return new WaitForSeconds(1.2f);
        }
    }
}
