/*
 * Spins 4 degrees per frame. On touching the Player it gives Battle one more ultimate hit, leaves
 * its particle under particleContainer to play out, and destroys itself. Otherwise SelfDestruct
 * removes it about four seconds after its first Update.
 */
using UnityEngine;

public class UltraBlobScript : MonoBehaviour
{
    public ParticleSystem particle;

    void Detach()
    {
        transform.rotation = Quaternion.identity;
        particle.Play();
        particle.transform.parent = ResourceScript.particleContainer;
    }

    void Update()
    {
        transform.Rotate(new Vector3(0f, 0f, 4f));
        Invoke("SelfDestruct", 4f);
    }

    void SelfDestruct()
    {
        Destroy(gameObject);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            GameObject.FindGameObjectWithTag("Kampfsystem").GetComponent<Battle>().schlagzahl += 1;
            Detach();
            Destroy(gameObject);
        }
    }
}
