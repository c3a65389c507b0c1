/*
 * Adds frame time to a per-level counter until the game manager reports the level won or
 * tempLevelEndFlag is set; GetElapsedTime returns the total.
 */
using UnityEngine;

public class TrackElapsedTimeForLevel : MonoBehaviour
{
    public bool tempLevelEndFlag = false;
    public bool isPaused = false;

    private GameObject GameManager;

    [SerializeField] private float elapsedTimeForLevel = 0f;

    private void Awake()
    {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
    }

    private void Update()
    {
        if (GameManager.GetComponent<ManageGame>().isLevelWon)
        {
            // Nothing in this class clears isPaused, so the count stays frozen after a win.
            isPaused = true;
        }

        if (!tempLevelEndFlag && !isPaused)
        {
            elapsedTimeForLevel += Time.deltaTime;
        }
    }

    public float GetElapsedTime()
    {
        return elapsedTimeForLevel;
    }
}
