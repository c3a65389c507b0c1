/*
 * Refreshes one level-select entry every frame from the TimeScoreSingleton on PlayerDataManager.
 * Entries above levelUnlocked are greyed out and their button is disabled. The stored best score
 * and time for levelIndex are written out, with a letter rating when a rating text is assigned. A
 * stored value of -1 means no record yet. Awake and Start look up the same objects, so the
 * references are filled before the first Update either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectDisplay : MonoBehaviour
{
    // 1 start, 2, 3 ...
    public int levelIndex;
    public GameObject dataManager;
    public GameObject score;
    public GameObject time;
    public GameObject levelTitle;
    public GameObject rating;

    private void Awake()
    {
        // Restores normal time, since ManageGame leaves timeScale at zero once a level is won.
        Time.timeScale = 1f;
        dataManager = GameObject.Find("PlayerDataManager");
        score = transform.Find("Best Score:").gameObject;
        time = transform.Find("Best Time:").gameObject;
        levelTitle = transform.GetChild(0).gameObject;
    }

    private void Start()
    {
        dataManager = GameObject.Find("PlayerDataManager");
        score = transform.Find("Best Score:").gameObject;
        time = transform.Find("Best Time:").gameObject;
        levelTitle = transform.GetChild(0).gameObject;
    }

    void Update()
    {
        // levelUnlocked is the highest playable index; ManageGame raises it by one the first time
        // a level records a time.
        if (levelIndex > dataManager.GetComponent<TimeScoreSingleton>().levelUnlocked)
        {
            levelTitle.GetComponent<Text>().color = Color.gray;
            score.GetComponent<Text>().color = Color.gray;
            time.GetComponent<Text>().color = Color.gray;
            gameObject.GetComponent<Image>().color = Color.gray;
            gameObject.GetComponent<Button>().enabled = false;
        }
        else
        {
            levelTitle.GetComponent<Text>().color = Color.white;
            score.GetComponent<Text>().color = Color.white;
            time.GetComponent<Text>().color = Color.white;
            gameObject.GetComponent<Image>().color = Color.green;
            gameObject.GetComponent<Button>().enabled = true;
        }



        // Stops the level timer while this menu is shown, so the next level's ManageGame.Awake
        // resets time and score.
        dataManager.GetComponent<TimeScoreSingleton>().isTimeCounting = false;
        float recentScore = dataManager.GetComponent<TimeScoreSingleton>().PlayerScores[levelIndex];
        float recentTime = dataManager.GetComponent<TimeScoreSingleton>().PlayerTimes[levelIndex];

        if (recentScore == -1f)
        {
            score.GetComponent<Text>().text = "Best Score: -- --";
        }
        else
        {
            score.GetComponent<Text>().text = "Best Score: " + recentScore.ToString();
        }

        if (recentTime == -1f)
        {
            time.GetComponent<Text>().text = "Best Time: -- --";
            if (rating)
            {
                rating.GetComponent<Text>().text = "";
            }
        }
        else
        {
            float elapsedTime = dataManager.GetComponent<TimeScoreSingleton>().PlayerTimes[levelIndex];
            // Example: 125.7 seconds gives 2 minutes and 5 seconds, shown as 02:05.
            int seconds = (int)(elapsedTime % 60);
            int minutes = ((int)elapsedTime) / 60;

            string minutesText;
            string secondsText;
            if (seconds < 10)
            {
                secondsText = "0" + seconds.ToString("F0");
            }
            else
            {
                secondsText = seconds.ToString();
            }
            if (minutes < 10)
            {
                minutesText = "0" + minutes.ToString("F0");
            }
            else
            {
                minutesText = minutes.ToString("F0");
            }

            time.GetComponent<Text>().text = "Best Time: " + minutesText + ":" + secondsText;

            if (rating)
            {
                rating.GetComponent<Text>().text = "RATING: " + CalculateRating();
            }
        }
    }

    public string CalculateRating()
    {
        string winRating = "C";
        float resultScore = dataManager.GetComponent<TimeScoreSingleton>().PlayerScores[levelIndex];
        // Time is turned into penalty points at 1000 per minute, so 90 seconds costs 1500.
        float resultTime = dataManager.GetComponent<TimeScoreSingleton>().PlayerTimes[levelIndex] / 60f * 1000f;

        if (resultTime < 0f) { resultTime = 0f; }

        // Example: a score of 3000 with a time of 90 seconds gives a bonus of 1500, which is a C
        // on level 1.
        float clearTimeBonus = resultScore - resultTime;


        // set benchmarks for each level to assign the rating
        switch (levelIndex)
        {
            case 1:
                // On level 1 the bonus maps to C up to 1500, B up to 2000, A up to 3000 and S
                // above that.
                if (clearTimeBonus <= 1500) { winRating = "C"; } else if (clearTimeBonus <= 2000) { winRating = "B"; } else if (clearTimeBonus <= 3000 && clearTimeBonus < 4000) { winRating = "A"; } else { winRating = "S"; }
                break;
            case 2:
                // Levels 2 and 3 share steeper bands: C up to 4000, B up to 6000, A up to 8000 and
                // S above; any other level index keeps the default C.
                if (clearTimeBonus <= 4000) { winRating = "C"; } else if (clearTimeBonus <= 6000) { winRating = "B"; } else if (clearTimeBonus <= 8000 && clearTimeBonus < 10000) { winRating = "A"; } else { winRating = "S"; }
                break;
            case 3:
                if (clearTimeBonus <= 4000) { winRating = "C"; } else if (clearTimeBonus <= 6000) { winRating = "B"; } else if (clearTimeBonus <= 8000 && clearTimeBonus < 10000) { winRating = "A"; } else { winRating = "S"; }
                break;
        }

        return winRating;
    }
}
