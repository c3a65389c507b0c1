using UnityEngine;
using UnityEngine.SceneManagement;

// This script is main game data manager (key time-score and level progress)
public class TimeScoreSingleton : MonoBehaviour {

    //A reference to our script
    /**
     * Use TimeScoreSingleton.existingObj = this; instead of just path.existngObj = this;
     * FOR PREFABS
     * Prefabs use GameObject.getComponent to avoid redefining the existing prefab
     * and to set the shared static classes
    */
    private static TimeScoreSingleton existingObj;

    //Prepares score and time variables
    private const int levelCount = 4; //level count = #levels + 1 for indexing offset
    public int currentLevel;
    public bool isTimeCounting = false; //this boolean variable flag will enable the time counter
    public float elapsedTime = 0f;
    public float currentScore = 0f;

    [SerializeField]
    public float scoreOnReload;
    [SerializeField]
    public float timeOnReload;
    public int levelUnlocked = 1;

    public float[] PlayerScores;
    public float[] PlayerTimes;

    /// <summary>
    /// Subscribes to scene changes; the arrays are already created and loaded in Awake.
    /// </summary>
    void Start()
    {
        //delegate update temp score to be triggered on active scene change
        SceneManager.activeSceneChanged += UpdateTempScoreTime;
    }

    //called when it is about to instantiate
    void Awake()
    {
        //map existing instance between scripts if no existing one is found
        if (!existingObj)
            existingObj = this;

        //destroy new instance if matched other instances
        if (this != existingObj)
            Destroy(this.gameObject);

        //Creates a singleton object that cannot be destroyed between level scenes
        // Prevent the score Object from being destroyed going into the next scene
        DontDestroyOnLoad(this.gameObject);

        PlayerScores = new float[levelCount];
        PlayerTimes = new float[levelCount];
        nullifyScoreTime();

        //Retrieve playerprefs scores if existant else nullify
        //EXCLUDE INDEX 0
        for (int i = 1; i < PlayerScores.Length; i++)
        {
            if (PlayerPrefs.HasKey("score" + i.ToString()))
                PlayerScores[i] = PlayerPrefs.GetFloat("score" + i.ToString(), -1.0f);
        }

        //Retrieve playerpref times if existant
        //EXCLUDE INDEX 0
        for (int i = 1; i < PlayerTimes.Length; i++)
        {
            if (PlayerPrefs.HasKey("time" + i.ToString()))
                PlayerTimes[i] = PlayerPrefs.GetFloat("time" + i.ToString(), -1.0f);
        }

        //Retrieve levelUnlocked count
        if(PlayerPrefs.HasKey("levelUnlocked"))
        {
            levelUnlocked = PlayerPrefs.GetInt("levelUnlocked");
        }
    }

    void Update()
    {
        if (isTimeCounting)
        {
            // Multiplying by timeScale makes paused dialogue stop the clock, as deltaTime is
            // already scaled.
            elapsedTime += (Time.deltaTime * Time.timeScale);
        }
    }

    //removes singleton score & time across levels
    private void nullifyScoreTime()
    {
        for (int i = 0; i < levelCount; i++)
        {
            // -1 marks a level with no recorded score or time.
            PlayerScores[i] = -1.0f;
            PlayerTimes[i] = -1.0f;

        }
    }

    /// <summary>
    /// Runs on every active scene change, storing the values Reload and Game Over fall back to.
    /// </summary>
    private void UpdateTempScoreTime(Scene current, Scene next)
    {
        Debug.Log("current scoretime " + scoreOnReload + " " + timeOnReload);
        scoreOnReload = currentScore; // updates temporarily a score if not updated in stage - used for Reload
        timeOnReload = elapsedTime; // updates temporarily time if not updated - used for Game Over - clears unnecessary time
        // Resets timeScale in case a scene was left while dialogue had it at zero.
        Time.timeScale = 1.0f; // restart timescale to 1.0
    }
}
