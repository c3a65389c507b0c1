/*
 * Toggles pausing. Pausing hides the dialogue manager, shows the pause menu, swaps the button
 * sprite and stops time; resuming undoes these and brings the dialogue back only if it was showing
 * when paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseUI : MonoBehaviour
{
    private GameObject PauseMenu;
    private GameObject dialogue;
    private float oldTimeScale = 1f;
    private bool isPaused = false;

    public Sprite pauseSprite;
    public Sprite unpauseSprite;

    private bool wasDialogueOnscreen = false;

    private void Awake()
    {
        dialogue = GameObject.Find("StrawBilly Manager");
        PauseMenu = GameObject.Find("Pause Menu");
        PauseMenu.SetActive(false);
    }

    void Update()
    {

    }

    public void TogglePause()
    {
        if (!isPaused)
        {
            wasDialogueOnscreen = dialogue.activeSelf;
            gameObject.GetComponent<Image>().sprite = unpauseSprite;
            PauseMenu.SetActive(true);
            dialogue.SetActive(false);
            Time.timeScale = 0f;
        }

        // This is a separate if rather than an else; it works because isPaused flips only after
        // both checks, so just one branch runs.
        if (isPaused)
        {
            gameObject.GetComponent<Image>().sprite = pauseSprite;
            PauseMenu.SetActive(false);
            if (wasDialogueOnscreen)
            {
                dialogue.SetActive(true);
            }
            Time.timeScale = 1f;
        }


        isPaused = !isPaused;
    }
}
