/*
 * A dialogue trigger. When an object tagged Player enters, it tells the UITextDisplay on the
 * object named StrawBilly Manager to switch to the mode of the first set flag, checked in the
 * order enemy, bomb, escape, start.
 */
using UnityEngine;


// This script is used to trigger events in the Level - used for Dialogue
public class TriggerDialogue : MonoBehaviour
{

    public bool EnemyOrBombQuote;
    public bool enemyQuote;
    public bool bombQuote;
    public bool escapeQuote;
    public bool startQuote;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if(enemyQuote)
            {
                activateEnemyQuote();
            }else if (bombQuote)
            {
                activateBombQuote();
            } else if (escapeQuote)
            {
                activateEscapeQuote();
            } else if (startQuote)
            {
                activateStartQuote();
            }


            // Every trigger except an escape one removes itself so it fires once; an escape
            // trigger stays and fires again on each entry.
            if (!escapeQuote)
            {
                Destroy(gameObject);
            }

        }
    }

    void activateBombQuote()
    {
        // Only sets the display state, which UITextDisplay acts on in its next Update.
        GameObject.Find("StrawBilly Manager").GetComponent<UITextDisplay>().SetStateToBombMode();
    }

    void activateEnemyQuote()
    {
        GameObject.Find("StrawBilly Manager").GetComponent<UITextDisplay>().SetStateToEnemyMode();
    }

    void activateEscapeQuote()
    {
        GameObject.Find("StrawBilly Manager").GetComponent<UITextDisplay>().SetStateToEscapeMode();
    }

    void activateStartQuote()
    {
        GameObject.Find("StrawBilly Manager").GetComponent<UITextDisplay>().SetStateToStartMode();
    }
}
