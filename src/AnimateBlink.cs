/*
 * Keeps a sprite blinking in a loop: whenever no blink is running, Update starts the Blink
 * coroutine, which shows the open eye, waits, shows the closed eye for a tenth of a second and
 * reopens it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimateBlink : MonoBehaviour
{
    public Sprite eyeOpen;
    public Sprite eyeClosed;
    public bool isBlinking;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!isBlinking)
        {
            StartCoroutine(Blink());
        }
    }

    public IEnumerator Blink()
    {
        // Set before the first yield so the next frame's Update does not start a second,
        // overlapping blink.
        isBlinking = true;
        gameObject.GetComponent<SpriteRenderer>().sprite = eyeOpen;
        // Both bounds are ints, so Unity's integer Range is used and its upper bound is exclusive;
        // the wait is always 3 seconds.
        yield return new WaitForSeconds(Random.Range(3, 4));
        gameObject.GetComponent<SpriteRenderer>().sprite = eyeClosed;
        yield return new WaitForSeconds(.1f);
        gameObject.GetComponent<SpriteRenderer>().sprite = eyeOpen;
        isBlinking = false;
    }
}
