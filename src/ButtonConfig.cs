/*
 * Holds the handlers that UI buttons call for scene changes, retrying, checkpoint reloads,
 * settings, resetting saved data and quitting. Most handlers set Time.timeScale back to 1 before
 * loading, so a game paused at scale 0 runs again in the next scene. The handlers share the
 * PlayerDataManager object's TimeScoreSingleton and PlayerPrefs keys. Through them they restore
 * the score snapshot, record the chosen level, and write scores, times and the unlocked level on
 * quit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonConfig : MonoBehaviour
{
    public void onRetry()
    {
        Time.timeScale = 1;

        TimeScoreSingleton playerScoreManager = GameObject.Find("PlayerDataManager")?.GetComponent<TimeScoreSingleton>();
        if (playerScoreManager)
        {
            // Only while the timer runs are time and score rolled back to the values saved when
            // the level was entered, so a retry does not keep progress from the failed attempt.
            if (playerScoreManager.isTimeCounting == true)
            {
                playerScoreManager.elapsedTime = playerScoreManager.timeOnReload;
                playerScoreManager.currentScore = playerScoreManager.scoreOnReload;
                playerScoreManager.isTimeCounting = true;
            }

        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void onReloadCheckpoint()
    {
        Time.timeScale = 1;

        TimeScoreSingleton playerScoreManager = GameObject.Find("PlayerDataManager")?.GetComponent<TimeScoreSingleton>();
        GameObject player = null;

        // The player is found through GameManager's ManageGame; with no GameManager nothing is
        // respawned but the pause toggle still runs.
        GameObject temp = GameObject.Find("GameManager");

        if (temp)
        {
            player = temp.GetComponent<ManageGame>().player;
        }

        if (player)
        {
            // The trail is hidden first, likely so it doesn't streak across the jump back to the
            // checkpoint.
            player.transform.Find("Trail").gameObject.SetActive(false);
            player.GetComponent<PlayerCheckPointTracker>().checkpointRef.GetComponent<CheckPoint>().respawnPlayer();
        }

        GameObject pauseButton = GameObject.Find("Pause Button");

        if (pauseButton)
        {
            // Toggling closes the pause menu this button sits in.
            pauseButton.GetComponent<PauseUI>().TogglePause();
        }
    }

    public void onLevelSelect()
    {
        Time.timeScale = 1;
        if (GetComponent<AudioSource>())
        {
            GetComponent<AudioSource>().Play();
        }
        SceneManager.LoadScene("Level Select");
    }

    public void onCredits()
    {
        if (GetComponent<AudioSource>())
        {
            GetComponent<AudioSource>().Play();
        }
        SceneManager.LoadScene("Credits");
    }

    public void onStartFromMainMenu()
    {
        var hasGameLaunched = false;
        Debug.Log(PlayerPrefs.HasKey("hasGameLaunched"));
        // The hasGameLaunched key only decides the scene: Intro when it is absent, Level Select
        // when it is present.
        if (PlayerPrefs.HasKey("hasGameLaunched"))
        {
            hasGameLaunched = true;
        }

        if (hasGameLaunched == false)
        {
            Time.timeScale = 1;
            if (GetComponent<AudioSource>())
            {
                GetComponent<AudioSource>().Play();
            }
            SceneManager.LoadScene("Intro");
        }
        else
        {
            Time.timeScale = 1;
            if (GetComponent<AudioSource>())
            {
                GetComponent<AudioSource>().Play();
            }
            SceneManager.LoadScene("Level Select");
        }
    }

    public void onResetData()
    {
        // All saved prefs and the in-memory data object are removed, so the splash screen starts
        // from a blank profile.
        PlayerPrefs.DeleteAll();
        GameObject dataManager = GameObject.Find("PlayerDataManager");
        if (dataManager)
        {
            Destroy(dataManager);
        }
        onMenu();
    }

    public void onSettings()
    {
        // Additive load keeps the current scene underneath; onSettingsQuit unloads just the
        // Options scene.
        SceneManager.LoadScene("Options", LoadSceneMode.Additive);
    }

    public void onSettingsQuit()
    {
        SceneManager.UnloadSceneAsync("Options");
    }

    public void onMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Splash Screen");
    }

    public void onWinGame()
    {
        SceneManager.LoadScene("Win Credits");
    }

    public void onCustomLevel(string levelName)
    {
        TimeScoreSingleton playerScoreManager = GameObject.Find("PlayerDataManager").GetComponent<TimeScoreSingleton>();
        if (playerScoreManager)
        {
            playerScoreManager.currentLevel = GetComponent<LevelSelectDisplay>().levelIndex;
        }

        // The loading screen shows for 0.4 s of scaled time before the level scene replaces
        // everything.
        StartCoroutine(loadingDelayQuick(levelName));
    }

    IEnumerator loadingDelayQuick(string levelName)
    {


        GameObject temp = GameObject.Find("Loading Screen Parent");
        if (temp)
        {
            temp.transform.GetChild(0).gameObject.SetActive(true);
        }

        yield return new WaitForSeconds(.4f);
        SceneManager.LoadScene(levelName);
    }

    public void onQuitGame()
    {
        TimeScoreSingleton tempManager = GameObject.Find("PlayerDataManager").GetComponent<TimeScoreSingleton>();
        if(tempManager)
        {
            // Indexes start at 1, so slot 0 of each array is never saved. Keys take the form
            // score1, score2… and time1, time2….
            for (int i = 1; i < tempManager.PlayerScores.Length; i++)
            {
                PlayerPrefs.SetFloat("score" + i, tempManager.PlayerScores[i]);
            }

            PlayerPrefs.SetInt("levelUnlocked", tempManager.levelUnlocked);

            for (int i = 1; i < tempManager.PlayerTimes.Length; i++)
            {
                PlayerPrefs.SetFloat("time" + i, tempManager.PlayerTimes[i]);
            }
        }


        Application.Quit();
    }
}
