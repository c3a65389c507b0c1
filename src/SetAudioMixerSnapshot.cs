/*
 * Keeps separate mute flags for music and effects, and maps each of the four on/off combinations
 * to one of four mixer snapshots. Toggling a channel switches to the matching snapshot at once,
 * and GetMuteStatus reports the flags so callers can show them.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;


public enum AUDIO_MIXER_ID
{
    MUSIC,
    FX,
}

public class SetAudioMixerSnapshot : MonoBehaviour {

    public AudioMixerSnapshot musicOnFXOn;
    public AudioMixerSnapshot musicOnFXOff;
    public AudioMixerSnapshot musicOffFXOn;
    public AudioMixerSnapshot musicOffFXOff;

    [HideInInspector]
    public AudioMixerSnapshot currentSnapshot;
    bool musicMuted = false;
    bool fxMuted = false;

    public void Awake()
    {
        // Only records the all-on snapshot as current and makes no transition, which matches both
        // flags starting unmuted.
        currentSnapshot = musicOnFXOn;
    }

    public void ToggleMuteChannel(AUDIO_MIXER_ID  mixerID)
    {
        // Any id other than MUSIC toggles the effects flag.
        if(mixerID == AUDIO_MIXER_ID.MUSIC)
            musicMuted = !musicMuted;
        else
            fxMuted = !fxMuted;

        if(musicMuted && fxMuted)
        {
            GetComponent<SetAudioMixerSnapshot>().SetCurrentSnapshot(musicOffFXOff);
        }
        else if (musicMuted && !fxMuted)
        {
            GetComponent<SetAudioMixerSnapshot>().SetCurrentSnapshot(musicOffFXOn);
        }
        else if (!musicMuted && fxMuted)
        {
            GetComponent<SetAudioMixerSnapshot>().SetCurrentSnapshot(musicOnFXOff);
        }
        else if (!musicMuted && !fxMuted)
        {
            GetComponent<SetAudioMixerSnapshot>().SetCurrentSnapshot(musicOnFXOn);
        }


    }

    public bool GetMuteStatus(AUDIO_MIXER_ID mixerID)
    {
        if (mixerID == AUDIO_MIXER_ID.MUSIC)
            return musicMuted;
        else
            return fxMuted;
    }

    public void SetCurrentSnapshot(AudioMixerSnapshot thisSnapshot)
    {
        currentSnapshot = thisSnapshot;
        // A zero transition time switches the mixer to the snapshot immediately.
        currentSnapshot.TransitionTo(0.0f);
    }


   
}
