/*
 * A spinning blob that removes itself a few seconds after it starts updating. Touching the player
 * triggers the battle's blob explosion and leaves the blob's particle effect playing behind.
 */
using UnityEngine;

public class BlobScript : MonoBehaviour
{

    public ParticleSystem particle;

    private void Detach()
    {
        transform.rotation = Quaternion.identity;
        particle.Play();
        // Reparented into the shared particle container so the effect survives the blob being
        // destroyed right after.
        particle.transform.parent = ResourceScript.particleContainer;
    }

    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 4));
        Invoke("SelfDestruct", 2.5f);
    }

    void SelfDestruct()
    {
        Destroy(gameObject);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag.Equals("Player"))
        {
            GameObject.FindGameObjectWithTag("Kampfsystem").GetComponent<Battle>().BlobExplosion();
            Detach();      
            Destroy(gameObject);  
        }
    }
}
