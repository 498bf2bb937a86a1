/*
 * Spawns a blob every 7.5 seconds at a random spot inside a fixed rectangle, and when the shop
 * entry at index 5 is "1" it sometimes spawns an ultra blob instead. EndBlob stops spawning,
 * destroys only the most recent blob and clears the count.
 */
using System.Collections;
using UnityEngine;

public class BlobSpawnScript : MonoBehaviour
{
    public GameObject Blob;
    public GameObject UltraBlob;

    public GameObject currentBlob;

    public float rng;
    public float rngAusgleich;
    public float blobAnzahl;

    public void StartBlob()
    {
        if(Lesen.LesenShop()[5] == "1")
        {
            StartCoroutine(SpawnUltimateBlob());
        }
        else
        {
            StartCoroutine(SpawnBlob());
        }
    }

    public void EndBlob()
    {
        StopAllCoroutines();
        Destroy(currentBlob);
        blobAnzahl = 0;
    }   

    IEnumerator SpawnBlob()
    {
        while (true)
        {
            currentBlob = Instantiate(Blob, new Vector3(Random.Range(-6.3f, -1.5f), Random.Range(-3.5f, 1f), 0), Quaternion.identity, ResourceScript.objectContainer);
            yield return new WaitForSeconds(7.5f);
        }
    }

    IEnumerator SpawnUltimateBlob()
    {
        while (true)
        {
            // Simplifies to 20 * rngAusgleich / (blobAnzahl + 1), the percent chance of an ultra
            // blob. The first roll has rngAusgleich 0 and so gives a normal blob. After that,
            // rngAusgleich 1 and blobAnzahl 1 give 10 percent, and a second normal blob raises it
            // to 40 / 3, about 13 percent.
            rng = 10 * rngAusgleich * (1f / ((blobAnzahl + 1) * 0.5f));
            if (Random.Range(0f, 100f) > rng)
            {
                currentBlob = Instantiate(Blob, new Vector3(Random.Range(-6.3f, -1.5f), Random.Range(-3.5f, 1f), 0), Quaternion.identity, ResourceScript.objectContainer);
                rngAusgleich++;
                blobAnzahl++;
            }
            else
            {
                // An ultra blob resets rngAusgleich to 0, so the next roll starts again at a zero
                // chance.
                currentBlob = Instantiate(UltraBlob, new Vector3(Random.Range(-6.3f, -1.5f), Random.Range(-3.5f, 1f), 0), Quaternion.identity);
                blobAnzahl++;
                rngAusgleich = 0;
            }
            yield return new WaitForSeconds(7.5f);
        }
    }
}
