/*
 * ChangeTimeScale multiplies timeScale and fixedDeltaTime by a factor and adds that factor to the
 * post-processing weight. Normalize reverses this in ten equal steps, so timeScale 0.5 and weight
 * 0.5 move by 0.05 per step, then snaps timeScale and fixedDeltaTime to their baselines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeScript : MonoBehaviour
{
    public static void ChangeTimeScale(float multiplicator)
    {
        ResourceScript.postProcessingVolume.weight += multiplicator;
        Time.timeScale *= multiplicator;
        Time.fixedDeltaTime *= multiplicator;
     }
    

    public static IEnumerator Normalize(float speed)
    {
        float timeScaleAbweichung = (1 - Time.timeScale) / 10;
        float fixedScaleAbweichung = (ResourceScript.fixedTimeScale - Time.fixedDeltaTime) / 10;
        float weightAbweichung = (ResourceScript.postProcessingVolume.weight) / 10;

        

        for(int i=0; i<10; i++)
        {
            Time.timeScale += timeScaleAbweichung;
            Time.fixedDeltaTime += fixedScaleAbweichung;
            ResourceScript.postProcessingVolume.weight -= weightAbweichung;
            // WaitForSeconds counts scaled time, so each wait lasts longer while time runs slowly.
            yield return new WaitForSeconds(speed);
        }

        Time.timeScale = 1;
        Time.fixedDeltaTime = ResourceScript.fixedTimeScale;

    }

}
