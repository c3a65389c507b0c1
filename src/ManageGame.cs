using UnityEngine;

public class ManageGame : MonoBehaviour
{
    public bool isLevelWon;

    private static ManageGame existingObject;


    private GameObject UISummaryMenu;
    public GameObject player;


    void Start()
    {

    }

    /// <summary>
    /// Runs before Start, so the level timer and score reset before any other script reads them.
    /// </summary>
    private void Awake()
    {

        // this finds the data object. if one is found, then we are in the middle of a level.
        TimeScoreSingleton dataManager = GameObject.Find("PlayerDataManager")?.GetComponent<TimeScoreSingleton>();

        // this stops the time from counting once we have reached the summary screen.
        // this resets at the start of every level.
        if (dataManager)
        {
            // The reset only happens when counting has stopped, so reloading mid-level keeps the
            // running time.
            if (!dataManager.isTimeCounting)
            {
                dataManager.elapsedTime = 0f;
                dataManager.currentScore = 0f;
                dataManager.isTimeCounting = true;
            }
        }

        player = GameObject.FindGameObjectWithTag("Player");


        // first prefab link
        UISummaryMenu = GameObject.FindGameObjectWithTag("Summary");
        // The summary menu starts hidden.
        setAllChildrenSummary(false);
    }

    private void Update()
    {
        // this is a failsafe
        if (!player)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        // summary object is missing. get it...
        if (!UISummaryMenu)
        {
            UISummaryMenu = GameObject.FindGameObjectWithTag("Summary");
            setAllChildrenSummary(false);
        }

        // summary object found!
        else
        {
            // level was beaten, so turn on the menu...
            if (isLevelWon)
            {
                // Freezes gameplay; this branch and the save below repeat every frame while the
                // level is won.
                Time.timeScale = 0f;
                UpdateTimeandScore();
                setAllChildrenSummary(true);
            }
        }
    }

    // this methods takes the time and score from this level and publishes it to the PlayerDataManager singleton.
    // it checks for high scores and highest time before publishing
    private void UpdateTimeandScore()
    {
        // Publishes this run's time and score for the current level if they beat the saved best.
        TimeScoreSingleton dataManager = GameObject.Find("PlayerDataManager")?.GetComponent<TimeScoreSingleton>();
        if (dataManager)
        {
            dataManager.isTimeCounting = false; // no need to keep counting since we won.

            int levelIndex = dataManager.currentLevel;
            float previousScore = dataManager.PlayerScores[levelIndex];
            float previousTime = dataManager.PlayerTimes[levelIndex];
            float recentTime = dataManager.elapsedTime;
            float recentScore = dataManager.currentScore;
            Debug.Log(previousTime + " vs " + recentTime);

            // Lower time wins; -1 means no saved time yet.
            if ((recentTime < previousTime) || (previousTime == -1))
            {
                if (previousTime == -1)
                {
                    // Only a first clear unlocks the next level, so replays do not unlock further.
                    dataManager.levelUnlocked++;
                }
                Debug.Log("new high time");
                dataManager.PlayerTimes[levelIndex] = recentTime;
            }

            // Higher score wins; -1 means no saved score yet.
            if ((recentScore > previousScore) || (previousScore == -1))
            {
                Debug.Log("new high score");
                dataManager.PlayerScores[levelIndex] = recentScore;
            }
        }
    }

    private void setAllChildrenSummary(bool flag)
    {
        if (UISummaryMenu)
        {

            // Only direct children are toggled; the menu root itself stays active.
            foreach (Transform child in UISummaryMenu.transform)
            {
                child.gameObject.SetActive(flag);
            }
        }
    }

}
