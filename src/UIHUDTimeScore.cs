/*
 * Writes either the elapsed time or the current score from the persistent TimeScoreSingleton into
 * this object's Text every frame. TimeOrScore picks which: false shows time, true shows score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIHUDTimeScore : MonoBehaviour {
    public bool TimeOrScore = false;
    private TimeScoreSingleton data;
    // Use this for initialization
    //called when it is about to instantiate
    void Awake()
    {
        // get the time-score data from the game persistent data
        data = GameObject.Find("PlayerDataManager").GetComponent<TimeScoreSingleton>();
    }

    // Update is called once per frame
    void Update()
    {

        if (!TimeOrScore)
        {
            float time = data.elapsedTime;
            // Example: 125.7 s gives 5 seconds and 2 minutes, shown as 02:05.
            int seconds = (int)(time % 60);
            int minutes = (int)time / 60;
            string minutesString;
            string secondsString;
            if (seconds < 10)
            {
                secondsString = "0"+seconds.ToString("F0");
            }
            else
            {
                secondsString = seconds.ToString();
            }
            if(minutes < 10)
            {
                minutesString = "0"+minutes.ToString("F0");
            }
            else
            {
                minutesString = minutes.ToString("F0");
            }

            // Minutes keep growing past 59, so one hour shows as 60:00.
            this.gameObject.GetComponent<Text>().text = minutesString + ":" + secondsString;
        }
        else
        {
            float score = data.currentScore;
            // From 10000 up, the score is shown in thousands; for example, 12345 becomes 12K.
            if (score < 10000) { 
                this.gameObject.GetComponent<Text>().text = score.ToString("F0");
            }else{
                 // F0 rounds the quotient to a whole number before the K is added.
                 this.gameObject.GetComponent<Text>().text = (score / 1000).ToString("F0") +"K";
            }
        }




    }
}
