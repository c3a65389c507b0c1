/*
 * Fills the end-of-level summary every frame from the persistent TimeScoreSingleton on the object
 * named PlayerDataManager. It shows elapsed time as mm:ss and the current score without decimals.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SummaryMenu : MonoBehaviour {
    // Use this for initialization

    GameObject player;
    private TimeScoreSingleton data;
    public GameObject timeText;
    public GameObject scoreText;
    void Start () {
    }
    //called when it is about to instantiate
    void Awake () {
        // get the time-score data from the game persistent data
        data = GameObject.Find("PlayerDataManager").GetComponent<TimeScoreSingleton>();

        // Replaces any inspector value with the child named Score, while timeText keeps whatever
        // was assigned.
        scoreText = transform.Find("Score").gameObject;

    }
	
	// Update is called once per frame
	void Update () {
        int currentLevel = data.GetComponent<TimeScoreSingleton>().currentLevel;
        float time = data.GetComponent<TimeScoreSingleton>().elapsedTime;
        // Example: 125.7 s gives 5 seconds and 2 minutes, shown as 02:05. Minutes are not capped,
        // so 100 minutes prints as 100.
        int seconds = (int)(time % 60);
        int minutes = (int)time / 60;
     
        string minutesString;
        string secondsString;
        if (seconds < 10)
        {
            secondsString = "0" + seconds.ToString("F0");
        }
        else
        {
            secondsString = seconds.ToString();
        }
        if (minutes < 10)
        {
            minutesString = "0" + minutes.ToString("F0");
        }
        else
        {
            minutesString = minutes.ToString("F0");
        }
        // Each Text is written only when its object is set.
        if (timeText)
        {
            timeText.GetComponent<Text>().text = "\n Time: \n" + minutesString + ":" + secondsString;
        }
        if (scoreText)
        {
            scoreText.GetComponent<Text>().text = "\n Score: \n" + data.GetComponent<TimeScoreSingleton>().currentScore.ToString("F0");
        }
    }
}
