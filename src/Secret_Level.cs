using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Secret_Level : MonoBehaviour
{
    public GameObject[] torches;
    public GameObject[] red_lines;

    private void Start()
    {
        StartCoroutine("StartingScene");
    }

    private void Update()
    {
    }

    private IEnumerator StartingScene()
    {
        yield return new WaitForSeconds(2);
        for (int i = 0; i < torches.Length; i++)
        {
            torches[i].SetActive(true);
            FindObjectOfType<AudioManager>().Play("Lighter-Effect");
            yield return new WaitForSeconds(0.55f);
        }

        // Counts torches to index red_lines, so red_lines needs at least as many entries.
        for (int i = 0; i < torches.Length; i++)
        {
            red_lines[i].SetActive(true);
            yield return new WaitForSeconds(0.05f);
        }

        FindObjectOfType<AudioManager>().Play("Background-Musik");
    }
}
