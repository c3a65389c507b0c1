using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SetMixerGain : MonoBehaviour {

    // Sets the volume in terms of values from 0 to 1 using a log scale: Bring down by 20 factor
    public void SetGain(AudioMixerGroup thisAudioMixer, float sliderValue)
    {
        // Needs an exposed mixer parameter named "volume" on the group's mixer; a slider at 0 gives
        // the mixer's floor of -80 dB.
        thisAudioMixer.audioMixer.SetFloat("volume", Mathf.Log10(Mathf.Max(sliderValue, 0.0001f)) * 20);
    }
}
