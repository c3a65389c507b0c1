/*
 * Destroys its object once the AudioSource's clip length has elapsed, counting down from the
 * length read in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class DestroyAudioAfterDuration : MonoBehaviour
{

    #region Internal Variables

    private float audioClipLength;
    [SerializeField]
    private float durationTimer;

    #endregion
    void Awake()
    {
        audioClipLength = GetComponent<AudioSource>().clip.length;
        durationTimer = audioClipLength;
    }

    // Update is called once per frame
    void Update()
    {
        if (durationTimer <= 0)
        {
            Destroy(gameObject);
        }
        else
        {
            // Uses scaled time, so the countdown stops while Time.timeScale is 0.
            durationTimer -= Time.deltaTime;
        }
    }
}
