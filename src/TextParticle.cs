/*
 * Shows a "+score" popup that rises and fades. Once scoreNum leaves its -1 default, LateUpdate
 * starts floatandDie, which fills the first child's Text, animates it and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// This script is used to trigger a Text Particle (mainly used for score increments)
public class TextParticle : MonoBehaviour {

    public float scoreNum = -1f;

    /// <summary>
    /// Stops LateUpdate from starting the coroutine again.
    /// </summary>
    bool isEnding = false;

    private void Awake()
    {
    }

    void LateUpdate()
    {
        //triggered only when non-default scoreNum
        if (!isEnding && scoreNum != -1f)
            StartCoroutine(floatandDie());
    }

    IEnumerator floatandDie()
    {
        isEnding = true;
        Vector3 startPos = transform.position;
        transform.GetChild(0).gameObject.GetComponent<Text>().text = "+" + scoreNum.ToString("F0");
        // Runs roughly 200 steps, each moving 0.01 units up and at least 0.01 s apart; fading
        // begins after about 58 steps.
        for (float i = 0.01f; i <= 1; i += 0.005f)
        {
            transform.position = transform.position + new Vector3(0.0f, 0.01f, 0.0f);
            if (i > 0.3f)
                transform.GetChild(0).gameObject.GetComponent<Text>().color -= new Color(0.0f, 0.0f, 0.0f, 0.01f);
            yield return new WaitForSeconds(.01f);
        }
        Destroy(gameObject);
    }
}
