/*
 * Keeps a mute button's icon in step with one audio mixer channel held by SetAudioMixerSnapshot on
 * PlayerDataManager. Awake shows the channel's current state, and ToggleMuteSprite swaps the icon
 * and toggles the channel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteButton : MonoBehaviour
{
    public AUDIO_MIXER_ID thisMixer;
    public Sprite muteSprite;
    public Sprite unmuteSprite;

    SetAudioMixerSnapshot audioSnapshotController;

    private void Awake()
    {
        audioSnapshotController = GameObject.Find("PlayerDataManager").GetComponent<SetAudioMixerSnapshot>();
        if (!audioSnapshotController.GetMuteStatus(thisMixer))
        {
            gameObject.GetComponent<Image>().sprite = unmuteSprite;
        }
        else if (audioSnapshotController.GetMuteStatus(thisMixer))
        {
            gameObject.GetComponent<Image>().sprite = muteSprite;
        }
    }

    public void ToggleMuteSprite()
    {
        // The status is read before toggling, so the icon set here shows the state the channel is
        // moving into.
        if (!audioSnapshotController.GetMuteStatus(thisMixer))
        {
            gameObject.GetComponent<Image>().sprite = muteSprite;
            audioSnapshotController.ToggleMuteChannel(thisMixer);
        }
        else if (audioSnapshotController.GetMuteStatus(thisMixer))
        {
            gameObject.GetComponent<Image>().sprite = unmuteSprite;
            audioSnapshotController.ToggleMuteChannel(thisMixer);
        }
    }
}
