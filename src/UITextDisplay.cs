/*
 * Runs the in-level dialogue box as a small state machine. Other scripts pick a state through the
 * SetStateTo methods, and Update calls that state's display method every frame, drawing lines from
 * ManageGameText into the child named Dialogue. Tutorial states pause the game and advance only
 * through incrementContinueCount, while death and escape quotes end themselves after a delay.
 * State -1 hides all children and resets the line index, so each dialogue starts from its first
 * line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


// This script is used handle Strawbilly dialogue at various game states (located within the Children of Gameobject)
public class UITextDisplay : MonoBehaviour
{
    private ManageGameText textScript;

    private int dialogueState = -1; // {-1 Not Playing Text, 0 Start Text, 1 Enemy Text, 2 Bomb Text, 3 Death Quote, 4 Escape Quote}
    public bool isLevelA = true;

    /// <summary>
    /// Index of the line shown in the current dialogue; incrementContinueCount raises it and state
    /// -1 resets it to 0.
    /// </summary>
    public int currentTextIndex = 0;
    /// <summary>
    /// Which death quote shows next; it advances once per death quote and wraps to 0 past the end.
    /// </summary>
    int currentDeathQuote = 0;

    bool deathQuoteOver = false;

    public void incrementContinueCount()
    {
        currentTextIndex += 1;
    }

    void Awake()
    {
        textScript = GameObject.Find("GameManager").GetComponent<ManageGameText>();

        if (!isLevelA)
            dialogueState = -1;

    }

    void Update()
    {
        switch (dialogueState)
        {
            case -1:
                {
                    deathQuoteOver = false;
                    setChildrenState(false);
                    currentTextIndex = 0;
                    break;
                }
            case 0:
                {
                    displayStartText();
                    break;
                }

            case 1:
                {
                    displayEnemyText();
                    break;
                }
            case 2:
                {
                    displayBombText();
                    break;
                }

            case 3:
                {
                    displayDeathQuote();
                    break;
                }

            case 4:
                {
                    displayEscapeQuote();
                    break;
                }


        }

    }

    void displayStartText()
    {
        setChildrenState(true);

        int lengthOfStartText = textScript.strawBillyTutorialStart.Length;

        // Time.timeScale 0 freezes scaled time while a line is shown. Once the index passes the
        // last line, the state returns to -1 and normal speed resumes; with 4 lines, the continue
        // that makes the index 4 ends it.
        if (currentTextIndex < lengthOfStartText)
        {
            Time.timeScale = 0.0f;
            transform.Find("Dialogue").GetComponent<Text>().text = textScript.strawBillyTutorialStart[currentTextIndex];
        }
        else
        {
            dialogueState = -1;
            Time.timeScale = 1.0f;
        }
    }

    void displayEnemyText()
    {
        setChildrenState(true);

        int lengthOfEnemyText = textScript.strawBillyTutorialEnemy.Length;
        if (currentTextIndex < lengthOfEnemyText)
        {
            Time.timeScale = 0.0f;
            transform.Find("Dialogue").GetComponent<Text>().text = textScript.strawBillyTutorialEnemy[currentTextIndex];

        }
        else
        {

            dialogueState = -1;
            Time.timeScale = 1.0f;

        }

    }

    void displayBombText()
    {
        setChildrenState(true);

        int lengthOfBombText = textScript.strawBillyTutorialBombAssembly.Length;

        if (currentTextIndex < lengthOfBombText)
        {
            Time.timeScale = 0.0f;

            transform.Find("Dialogue").GetComponent<Text>().text = textScript.strawBillyTutorialBombAssembly[currentTextIndex];

        }
        else
        {
            dialogueState = -1;
            Time.timeScale = 1.0f;

        }
    }

    void displayDeathQuote()
    {
        setChildrenState(true);

        int lengthOfDeathQuotes = textScript.strawBillyDeathQuotes.Length;

        // Example: with 3 quotes, the index is 3 after the third has been shown and wraps back to
        // 0 here.
        if (currentDeathQuote >= lengthOfDeathQuotes)
        {
            currentDeathQuote = 0;
        }


        // While no continue has been counted, the quote stays up and a new delay coroutine starts
        // each frame. The first one to finish ends the dialogue, advances the quote and stops the
        // rest, so the quote advances only once.
        if (currentTextIndex < 1)
        {
            transform.Find("Dialogue").GetComponent<Text>().text = textScript.strawBillyDeathQuotes[currentDeathQuote];
            StartCoroutine(delayBeforeEndingDisplay(3f));
        }
        else
        {
            // A tap ending the quote early also moves to the next quote, and stops the pending
            // delays so they do not end a later dialogue or skip a quote.
            currentDeathQuote++;
            StopAllCoroutines();

            dialogueState = -1;
        }
    }

    public int GetState()
    {
        return dialogueState;
    }

    void displayEscapeQuote()
    {
        setChildrenState(true);

        int lengthOfEscapeQuotes = textScript.strawBillyEscapeQuotes.Length;

        if (currentTextIndex < 1)
        {
            transform.Find("Dialogue").GetComponent<Text>().text = textScript.strawBillyEscapeQuotes[0];
            // As with death quotes, a coroutine starts each frame until the first one finishes and
            // stops the others.
            StartCoroutine(delayBeforeEndingDisplayEscape(1.7f));
        }
    }


    void setChildrenState(bool state)
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(state);
        }
    }

    IEnumerator delayBeforeEndingDisplay(float delay)
    {
        // WaitForSeconds counts scaled time, so the delay only runs out while Time.timeScale is
        // above 0.
        yield return new WaitForSeconds(delay);

        dialogueState = -1;
        currentDeathQuote++;
        StopAllCoroutines();

    }

    IEnumerator delayBeforeEndingDisplayEscape(float delay)
    {
        yield return new WaitForSeconds(delay);

        dialogueState = -1;

        // The countdown starts only after the escape quote has been shown for its full delay;
        // without a CountdownClock object, the quote just ends.
        GameObject countDownClock = GameObject.Find("CountdownClock");

        if (countDownClock)
        {
            countDownClock.GetComponent<CountdownTime>().beginCountdown = true;
        }

        StopAllCoroutines();
    }

    public void SetStateToStartMode()
    {
        dialogueState = 0;
    }

    public void SetStateToEnemyMode()
    {
        dialogueState = 1;
    }

    public void SetStateToBombMode()
    {
        dialogueState = 2;
    }

    public void SetStateToDeadMode()
    {
        dialogueState = 3;
    }
    public void SetStateToEscapeMode()
    {
        dialogueState = 4;
    }




}
