/*
 * Gives each instance one random pitch, picked in Awake between pitchRangeMin and pitchRangeMax.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class RandomizePitch : MonoBehaviour
{
    public float pitchRangeMin;
    public float pitchRangeMax;

    void Awake()
    {
        GetComponent<AudioSource>().pitch = Random.Range(pitchRangeMin, pitchRangeMax);
    }
}
