using UnityEngine;

/// <summary>
/// Bounces off the walls as often as setKollisionen says, then is gone; lifetime ends it in any
/// case, also where Projektil.Bomb only deactivated it.
/// </summary>
public class Kollisions_Projektilscript : UrsprungsProjektil
{
    public static float lifetime = 6;
    private int kollisionen;

    public override void Start()
    {
        base.Start();
        Destroy(gameObject, lifetime);
    }

    public void setKollisionen(int anzahl)
    {
        kollisionen = anzahl;
    }

    public override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);
        bool horizontal = collision.gameObject.tag.Equals("WallHorizontal");
        if (!horizontal && !collision.gameObject.tag.Equals("WallVertikal"))
            return;
        if (kollisionen <= 0)
        {
            Destroy(gameObject);
            return;
        }
        kollisionen--;
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        rb.velocity = horizontal ? new Vector2(-rb.velocity.x, rb.velocity.y) : new Vector2(rb.velocity.x, -rb.velocity.y);
    }
}
