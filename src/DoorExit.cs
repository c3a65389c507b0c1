/*
 * When the Player-tagged object enters the trigger, stops the countdown clock, hides the pause
 * button, sets the player's health to 9999 and opens the door through DoorOpenClose. After
 * winDelay seconds it marks the level won and stops the main camera's music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorExit : MonoBehaviour
{
    public float winDelay = 2;
    public GameObject keyitemgraphic;
    public bool isGameWon;

    // Start is called before the first frame update
    void Start()
    {
        keyitemgraphic.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A fresh tag search runs on each entry, so only the first Player-tagged object found
        // counts.
        if (collision.gameObject == GameObject.FindGameObjectWithTag("Player"))
        {
            //Disable the clock
            GameObject clockObject = GameObject.Find("CountdownClock");
            if (clockObject)
            {
                clockObject.GetComponent<CountdownTime>().beginCountdown = false;
            }

            //Disable the pause button
            GameObject pauseButtonObject = GameObject.Find("Pause Button");
            if (pauseButtonObject)
            {
                pauseButtonObject.SetActive(false);
            }

            //Max out the health
            collision.gameObject.GetComponent<Health>().health = 9999;

            //Open the door
            this.gameObject.GetComponent<DoorOpenClose>().OnDoorOpen();

            StartCoroutine(beatLevel(winDelay));
        }
    }

    public IEnumerator beatLevel(float delay)
    {
        yield return new WaitForSeconds(delay);
        
        // Setting isLevelWon lets other scripts react to the win; CountdownTime, for one, resets
        // its timer when it sees this flag.
        GameObject.FindGameObjectWithTag("GameManager").GetComponent<ManageGame>().isLevelWon = true;
        Camera.main.GetComponent<AudioSource>().Stop();
    }
}
