/*
 * Runs the intro screen. After 2.5 seconds the first prompt appears and taps are accepted. The
 * first tap plays the sound, hides the dialogue manager and swaps in the second sprite, and 4
 * seconds later the continue button is shown. A tap while that button is visible loads the Level
 * Select scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroManager : MonoBehaviour
{

    public Sprite secondSprite;

    private bool moveOn;
    private bool isStarting = false;
    public GameObject continueButton;
    public GameObject continueButtonInitial;
    private void Awake()
    {
        continueButtonInitial.SetActive(false);
        StartCoroutine(hasStarted());
        PlayerPrefs.SetInt("hasGameLaunched", 1);
    }

    private void Update()
    {
        // A touch counts only in the frame it began, like the mouse-down check, so a held touch
        // is one press.
        if (((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0)))
        {
            if (isStarting)
            {
                // moveOn is set only after the first accepted tap, so that tap cannot load the
                // scene. On the loading tap, the steps below still run in the same frame.
                if (moveOn && continueButton.activeSelf)
                {
                    continueButton.GetComponent<Text>().text = "Loading...";
                    SceneManager.LoadScene("Level Select");
                }

                if (GetComponent<AudioSource>())
                {
                    GetComponent<AudioSource>().Play();
                }
                moveOn = true;
                if (GameObject.Find("StrawBilly Manager"))
                {
                    GameObject.Find("StrawBilly Manager").SetActive(false);
                }
                GetComponent<SpriteRenderer>().sprite = secondSprite;

                StartCoroutine(delayPress());
            }
        }
    }

    IEnumerator hasStarted()
    {
        yield return new WaitForSeconds(2.5f);

        continueButtonInitial.SetActive(true);
        isStarting = true;
    }

    IEnumerator delayPress()
    {
        yield return new WaitForSeconds(4f);
        continueButton.SetActive(true);
    }
}
