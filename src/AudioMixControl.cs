using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Binds the four volume sliders to their mixer groups and pushes each slider value into the mixer
/// every frame.
/// </summary>
public class AudioMixControl : MonoBehaviour
{
    
    public AudioMixerGroup audioMasterMixer;
    public AudioMixerGroup audioMusicMixer;
    public AudioMixerGroup audioSFXMixer;
    public AudioMixerGroup audioVOMixer;

    public Slider masterVolumeSlider;
    public Slider musicVolumeSlider;
    public Slider sfxVolumeSlider;
    public Slider voVolumeSlider;

    public float masterVolume;
    public float musicVolume;
    public float sfxVolume;
    public float voVolume;

    void Awake()
    {
        // Every slider starts at 0.5 (about -6 dB) on load, so any earlier slider position is lost
        // whenever this object is recreated.
        masterVolumeSlider.value = 0.5f;
        masterVolumeSlider.GetComponent<SetMixerGain>().SetGain(audioMasterMixer, masterVolumeSlider.value);
        masterVolume = masterVolumeSlider.value;

        musicVolumeSlider.value = 0.5f;
        musicVolumeSlider.GetComponent<SetMixerGain>().SetGain(audioMusicMixer, musicVolumeSlider.value);
        musicVolume = musicVolumeSlider.value;

        sfxVolumeSlider.value = 0.5f;
        sfxVolumeSlider.GetComponent<SetMixerGain>().SetGain(audioSFXMixer, sfxVolumeSlider.value);
        sfxVolume = sfxVolumeSlider.value;

        voVolumeSlider.value = 0.5f;
        voVolumeSlider.GetComponent<SetMixerGain>().SetGain(audioVOMixer, voVolumeSlider.value);
        voVolume = voVolumeSlider.value;

    }

    // Update is called once per frame
    void Update()
    {
        // Reapplies all four gains every frame, so slider changes take effect with no change
        // callbacks.
        masterVolumeSlider.GetComponent<SetMixerGain>().SetGain(audioMasterMixer, masterVolumeSlider.value);
        masterVolume = masterVolumeSlider.value;

        musicVolumeSlider.GetComponent<SetMixerGain>().SetGain(audioMusicMixer, musicVolumeSlider.value);
        musicVolume = musicVolumeSlider.value;

        sfxVolumeSlider.GetComponent<SetMixerGain>().SetGain(audioSFXMixer, sfxVolumeSlider.value);
        sfxVolume = sfxVolumeSlider.value;

        voVolumeSlider.GetComponent<SetMixerGain>().SetGain(audioVOMixer, voVolumeSlider.value);
        voVolume = voVolumeSlider.value;

    }

    public void SetGain(AudioMixerGroup thisAudioMixer, float sliderValue)
    {
        // Converts a linear value to decibels, e.g. 0.5 gives about -6 dB, 1 gives 0 dB and 0 gives
        // the mixer's floor of -80 dB.
        thisAudioMixer.audioMixer.SetFloat("volume", Mathf.Log10(Mathf.Max(sliderValue, 0.0001f)) * 20);
    }
}
