using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Escape timer: while beginCountdown is set it shows the remaining time and kills the player when
/// it reaches zero.
/// </summary>
public class CountdownTime : MonoBehaviour
{
    //The Game Manager
    private GameObject gameManager;

    //The public variables for the countdown
    public float countdownDurationSeconds = 15f;
    public bool beginCountdown = false;

    //Protected countdown variables
    [SerializeField] private bool countdownExpired = false;
    [SerializeField] private float countdownDurationCurrent;
    
    //The player
    private GameObject player;
    

    private void Awake()
    {
        // countdownDurationCurrent resets to the full duration, for example 15 seconds.
        countdownDurationCurrent = countdownDurationSeconds;
    }

    void Update()
    {
        //Search for the game manager
        if (!gameManager)
        {
            // Game manager and player are fetched lazily because they may not exist when this
            // object wakes.
            gameManager = GameObject.FindGameObjectWithTag("GameManager");
        }
        
        //Getting the the player
        if (!player)
        {
            player = gameManager.GetComponent<ManageGame>().player;
        }
        else if (player.GetComponent<Health>().health == 0)
        {
            // After a player death the reference is refreshed and the timer reset, so each new
            // life starts with a full countdown.
            player = gameManager.GetComponent<ManageGame>().player;
            resetCountDown();
        }

        // Once the level is won the timer is cleared every frame, which stops it from running
        // again.
        if (gameManager.GetComponent<ManageGame>().isLevelWon)
        {
            resetCountDown();
        }

        if (beginCountdown)
        {
            //Update the timer text
            GetComponent<Text>().text = countdownDurationCurrent.ToString("n2");

            //Countdown the Timer
            countdownDurationCurrent -= Time.deltaTime;
            
            // The clamp keeps the value between 0 and the full duration, so the expiry check can
            // match exactly zero.
            countdownDurationCurrent = Mathf.Clamp(countdownDurationCurrent, 0, countdownDurationSeconds);
            
            //Setting the UI tind to active when the timer is on
            GameObject tint = GameObject.Find("Tint");
            if (tint)
            {
                tint.GetComponent<Image>().enabled = true;
            }
            
            //Killing the player if the timer has expired
            if (countdownDurationCurrent <= 0)
            {
                Debug.Log("Countdown timer expired!");
                countdownExpired = true;
                // beginCountdown is cleared before the kill, so expiry fires only once until
                // something restarts the countdown.
                beginCountdown = false;
                OnCountdownExpiration();
            }
        }
        
    }

    /// <summary>
    /// Setting Health to zero kills the player, which the player-death branch also picks up.
    /// </summary>
    private void OnCountdownExpiration()
    {
        player.GetComponent<Health>().health = 0;
        resetCountDown();
    }

    private void resetCountDown()
    {
        //Deactivating the UI tint when the timer is off
        GameObject tint = GameObject.Find("Tint");
        if (tint)
        {
            tint.GetComponent<Image>().enabled = false;
        }
        
        //Resetting the values
        beginCountdown = false;
        countdownDurationCurrent = countdownDurationSeconds;
        // An empty text hides the timer display while it is idle.
        GetComponent<Text>().text = "";
    }
}
