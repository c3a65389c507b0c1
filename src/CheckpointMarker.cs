/*
 * Shows a floating "Checkpoint Reached" label that rises, fades out and then destroys its own
 * object. LateUpdate starts the animation only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckpointMarker : MonoBehaviour
{
    bool isEnding;
    void Awake()
    {
        
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if(!isEnding)
        StartCoroutine(floatandDie());
    }

    IEnumerator floatandDie()
    {
        isEnding = true;
        transform.GetChild(0).gameObject.GetComponent<Text>().text = "Checkpoint Reached";
        
        // About 200 steps of at least 0.01 s each. Each step lifts the label 0.01 units; from
        // roughly the 60th step alpha drops 0.01 per step, so it hits zero before the loop ends.
        for (float i = .01f; i <= 1; i+=.005f)
        {
            transform.position = transform.position + (new Vector3(0, .01f, 0));
            if (i > .3f)
            {
                Text temp = transform.GetChild(0).gameObject.GetComponent<Text>();
                temp.color -= new Color(0, 0, 0, .01f);
            }
            yield return new WaitForSeconds(.01f);
        }

        Destroy(gameObject);
    }
}
