using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Checkpoint: saves elapsed time and score when the player first stands in it, and later restores
/// them on respawn.
/// </summary>
public class CheckPoint : MonoBehaviour
{
    //Front end objects
    public GameObject MainCam;
    public GameObject playerPrefab;
    public GameObject audioPrefab;
    public GameObject particleText;

    //Backend objects
    private GameObject GameManager;
    private GameObject Player;

    private bool activated = false;
    [SerializeField] private float timeWhenReached = 0;
    [SerializeField] private float scoreWhenReached = 0;

    private bool doesPlayerHaveItem1 = false;
    private bool doesPlayerHaveItem2 = false;
    private bool doesPlayerHaveItem3 = false;
    private int playerItemCount = 0;

    // Start is called before the first frame update
    void Start()
    {
        MainCam = GameObject.Find("Main Camera");
        GameManager = GameObject.Find("GameManager");
    }

    // Update is called once per frame
    void Update()
    {
        if (!Player)
        {
            // The player is fetched lazily from ManageGame, so a replaced player object is picked
            // up again.
            Player = GameManager.GetComponent<ManageGame>().player;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Entering shows the popup text each time, even for a checkpoint that is already active.
        if (collision.gameObject == Player && particleText)
        {
            Instantiate(particleText, transform.position, Quaternion.identity);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject == Player)
        {
            // Find returns null when PlayerDataManager is absent, and the if then skips the
            // snapshot.
            TimeScoreSingleton scoreManager = GameObject.Find("PlayerDataManager")?.GetComponent<TimeScoreSingleton>();
            if (scoreManager)
            {
                //If the checkpoint does not match this one then we will update the values
                if (Player.GetComponent<PlayerCheckPointTracker>().checkpointRef != gameObject)
                {
                    // Time and score are snapshot only when the player's tracked checkpoint
                    // changes, so standing in it longer does not overwrite the saved values.
                    timeWhenReached = scoreManager.elapsedTime;
                    scoreWhenReached = scoreManager.currentScore;
                }
            }
            
            //regardless of whether its updated we still update the player's current checkpoint
            Player.GetComponent<PlayerCheckPointTracker>().checkpointRef = this.gameObject;
            // ActivateChildren runs once thanks to its activated flag, even though this trigger
            // fires every frame.
            ActivateChildren();
        }
    }

    //Use this to respawn the player at this checkpoint
    public GameObject respawnPlayer()
    {
        //Respawn Player
        Player.transform.position = transform.position;
        
        //Enable trail
        StartCoroutine(enableTrail());

        // Time and score go back to the values saved when this checkpoint was reached.
        ReloadScoreTimeItems();
        return Player;
    }

    /// <summary>
    /// Plays the audio and enables every child a single time per checkpoint.
    /// </summary>
    public void ActivateChildren()
    {
        if (!activated)
        {
            
            //Enable audio trigger
            Instantiate(audioPrefab, transform.position, Quaternion.identity);
            //Enable children
            foreach (Transform child in transform)
            {
                Debug.Log("Activated child");
                child.gameObject.SetActive(true);
            }
            activated = true;
        }
    }

    //Use this to respawn
    public void ReloadScoreTimeItems()
    {
        // Puts back the elapsed time and score that were saved when this checkpoint was first
        // reached.
        TimeScoreSingleton scoreManager = GameObject.Find("PlayerDataManager")?.GetComponent<TimeScoreSingleton>();
        if (scoreManager)
        {
            scoreManager.elapsedTime = timeWhenReached;
            scoreManager.currentScore = scoreWhenReached;

        }
    }



    public IEnumerator enableTrail()
    {
        // The trail is enabled after a short delay, which keeps the teleport jump from being drawn
        // as a streak.
        yield return new WaitForSeconds(0.4f);
        Player.transform.Find("Trail").gameObject.SetActive(true);
    }

}
