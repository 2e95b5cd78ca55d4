using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;


//The Main Data for this game lives here
public class App : MonoBehaviour
{
    //Global seed for daily challenge
    public int todaysDate;

    public int timeLeft;
    public int seedForGame;
    public static int digitMultiplier = 1;

    //Daily Challenge Stuff
    public bool disablePowerUps; //If switched score will not be added to the leader board
    public bool unlimtedShuffle; //If the game is over but there are no moves left the player can shuffle the board as many times as they would like

    public GameMode currentGameMode;

    //Sounds
    public UnityEngine.UI.Text scoreText;
    public AudioClip scoreClip;
    public AudioClip gameOverClip;
    public AudioClip tapClip;
    public AudioClip fiveSecondClip;

    public int lastGameScore;

    public static bool goBackToScore;
    public static bool goBackToDailyChallenge;

    //Used to store values on device
    private int _digitVault;



    /// <summary>
    /// Every setter below writes its value to PlayerPrefs immediately. Start fills the backing
    /// fields directly, so loading values does not write each key back.
    /// </summary>
    public int digitVault
    {
        get
        {
            return _digitVault;
        }
        set
        {
            _digitVault = value;
            PlayerPrefs.SetInt("DV", value);
        }
    }

    private int _endlessHighScore;
    private int _dCHighScore;
    private int _timedHighScore;
    public int endlessHighScore
    {
        get
        {
            return _endlessHighScore;
        }
        set
        {
            _endlessHighScore = value;
            PlayerPrefs.SetInt("EHS", value);
        }
    }
    public int dCHighScore
    {
        get
        {
            return _dCHighScore;
        }
        set
        {
            _dCHighScore = value;
            PlayerPrefs.SetInt("DCHS", value);
        }
    }
    public int timedHighScore
    {
        get
        {
            return _timedHighScore;
        }
        set
        {
            _timedHighScore = value;
            PlayerPrefs.SetInt("THS", value);
        }
    }

    private int _timePU;
    private int _shufflePU;
    private int _doubleDigitPU;
    public int timePU
    {
        get
        {
            return _timePU;
        }
        set
        {
            _timePU = value;
            PlayerPrefs.SetInt("TimePU", value);
        }
    }
    public int shufflePU
    {
        get
        {
            return _shufflePU;
        }
        set
        {
            _shufflePU = value;
            PlayerPrefs.SetInt("ShufflePU", value);
        }
    }

    public int doubleDigitPU
    {
        get
        {
            return _doubleDigitPU;
        }
        set
        {
            _doubleDigitPU = value;
            PlayerPrefs.SetInt("DoubleDigitPU", value);
        }
    }

    //Daily Challenge
    private int _dCPlaysLeft;
    private int _lastDate;

    public int dCPlaysLeft
    {
        get
        {
            return _dCPlaysLeft;
        }
        set
        {
            _dCPlaysLeft = value;
            PlayerPrefs.SetInt("DCPlays", value);
        }
    }

    public int timeIncrement;
    /// <summary>
    /// LastDate stores the day the daily-plays gift last ran. It is compared with todaysDate in
    /// checkIfDateChanged.
    /// </summary>
    private int lastDate
    {
        get
        {
            return _lastDate;
        }
        set
        {
            _lastDate = value;
            PlayerPrefs.SetInt("LastDate", value);
        }
    }

    public int endlessMode
    {
        get
        {
            return _endlessMode;
        }
        set
        {
            _endlessMode = value;
            PlayerPrefs.SetInt("endlessMode", value);
        }
    }
    private int _endlessMode;

    private static int _tutorialModeCompleted;
    /// <summary>
    /// This is static so LoadScene can read it without an App instance. Only the value 32 counts as
    /// completed.
    /// </summary>
    public static int tutorialModeCompleted
    {
        get
        {
            return _tutorialModeCompleted;
        }
        set
        {
            _tutorialModeCompleted = value;
            PlayerPrefs.SetInt("TMComplted", value);
        }
    }
    private int _firstTime;

    private int firstTime
    {
        get
        {
            return _firstTime;
        }
        set
        { 
            _firstTime = value;
            PlayerPrefs.SetInt("FirstTime", value);
        }
    }


    public bool playingSound;

    //Purchases and leader boards
    public Purchase IAPManager;
    public LeaderBoardManager leaderBoardManager;

    public static bool audioOff;

    public AdManager adManager;

    public static bool previousScreenTouch;

    private float lowPitch = 1f;
    private float highPitch = 1f;

    /// <summary>
    /// Loaded in Awake rather than Start because another script's Start (LoadScene) reads it, and
    /// every Awake runs before any Start.
    /// </summary>
    void Awake()
    {
        //Get tutorial mode bool from device
        _tutorialModeCompleted = PlayerPrefs.GetInt("TMComplted");
    }
    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;

        audioOff = false;
        goBackToScore = false;
        goBackToDailyChallenge = false;

        currentGameMode = GameMode.tutorial;
        digitMultiplier = 1;
        lastGameScore = 207;

        //Set values from device
        _firstTime = PlayerPrefs.GetInt("FirstTime");
        _digitVault = PlayerPrefs.GetInt("DV");
        _timedHighScore = PlayerPrefs.GetInt("THS");
        _dCHighScore = PlayerPrefs.GetInt("DCHS");
        _endlessHighScore = PlayerPrefs.GetInt("EHS");
        _timePU = PlayerPrefs.GetInt("TimePU");
        _shufflePU = PlayerPrefs.GetInt("ShufflePU");
        _doubleDigitPU = PlayerPrefs.GetInt("DoubleDigitPU");
        _lastDate = PlayerPrefs.GetInt("LastDate");
        _dCPlaysLeft = PlayerPrefs.GetInt("DCPlays");
        _endlessMode = PlayerPrefs.GetInt("endlessMode");



        // This must run before the first-run block, which copies todaysDate into lastDate.
        SetTodaysDate();

        //If first time let's give the player some starting power ups
        if(firstTime == 0)
        {
            Debug.Log("firstTime");
            firstTime = 1;
            timePU = 1;
            shufflePU = 1;
            doubleDigitPU = 1;
            dCPlaysLeft = 2;
            lastDate = todaysDate;
        }

        checkIfDateChanged();
    }

    //Used to gift the player 2 plays a day
    private void checkIfDateChanged()
    {
        // The gift adds 2 plays unless exactly 2 are left. For example, 0 becomes 2, 1 becomes 3,
        // 3 becomes 5, and 2 stays 2.
        if(todaysDate != lastDate)
        {
            lastDate = todaysDate;
            if(dCPlaysLeft != 2)
            {
                dCPlaysLeft += 2;
            }
        }
    }

    //Set current score to high score if it was beaten
    public void SetHighScore(int score)
    {
        // A score is stored only when it is strictly greater than the old one. Tutorial mode, or
        // any other mode not listed, is ignored.
        switch (currentGameMode)
        {
            case GameMode.timed:
                if (score > timedHighScore)
                {
                    timedHighScore = score;
                    if (Social.localUser.authenticated)
                    {
                        leaderBoardManager.AddScore(score, "YOUR_TIMED_LEADERBOARD_ID");
                    }
                }
                break;
            case GameMode.dailyChallenge:
                if (score > dCHighScore)
                {
                    dCHighScore = score;
                    if (Social.localUser.authenticated)
                    {
                        leaderBoardManager.AddScore(score, "YOUR_DAILY_CHALLENGE_LEADERBOARD_ID");
                    }
                }
                break;
            case GameMode.endless:
                if (score > endlessHighScore)
                {
                    endlessHighScore = score;
                    if (Social.localUser.authenticated)
                    {
                        leaderBoardManager.AddScore(score, "YOUR_ENDLESS_LEADERBOARD_ID");
                    }
                }
                break;
        }
    }

    //Get the high score depending on the mode
    public int GetHighScore()
    {
        // Returns 0 in tutorial mode.
        switch (currentGameMode)
        {
            case GameMode.timed:
                return timedHighScore;
            case GameMode.dailyChallenge:
                return dCHighScore;
            case GameMode.endless:
                return endlessHighScore;
            default:
                return 0;
        }
    }

    //MMDDYYYY
    private void SetTodaysDate ()
    {
        //Set seed for daily challenge
        System.DateTime date = System.DateTime.Now.Date;
        // The date is packed as month, day and year in decimal. For example, month 3 and day 7
        // with a four-digit year Y give 3,000,000 + 70,000 + Y. The largest value is below
        // 12,320,000, which fits in an int.
        todaysDate += (date.Month * 1000000);
        todaysDate += (date.Day * 10000);
        todaysDate += (date.Year);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            PlayerPrefs.DeleteAll();
        }
    }

    public void RandomSeedForGame()
    {
                // In the default unchecked context, the cast keeps only the low 32 bits of Ticks,
                // so the seed can be negative.
                seedForGame = (int)(System.DateTime.Now.Ticks);

    }

    #region Functions that get called the App
    //Sets game mode therefore game parameters
    public void SetGameMode(GameMode g)
    {
        // The tutorial mode matches no branch, so it keeps the timer, multiplier and seed from the
        // previous mode. digitMultiplier is static and shared by every script.
        currentGameMode = g;

        if (currentGameMode == GameMode.timed)
        {
            timeLeft = 46;
            digitMultiplier = 1;
            unlimtedShuffle = false;
            disablePowerUps = false;
            timeIncrement = 5;
            RandomSeedForGame();

        }
        if (currentGameMode == GameMode.dailyChallenge)
        {
            timeLeft = 31;
            digitMultiplier = 5;
            disablePowerUps = true;
            unlimtedShuffle = false;
            timeIncrement = 5;
            // Using the date as the seed gives every daily-challenge game on the same day the same
            // seed.
            seedForGame = todaysDate;
        }
        if (currentGameMode == GameMode.endless)
        {
            timeLeft = 1001;
            digitMultiplier = 1;
            unlimtedShuffle = true;
            disablePowerUps = false;
            timeIncrement = 0;
            // Endless mode has no time added per step, and shuffling is unlimited.
            seedForGame = (int)(System.DateTime.Now.Ticks);
        }
    }

    //Plays a sound, obvisously
    public AudioSource PlayClip(AudioClip clip, float volume = 1.0f)
    {
        //Create a temporary game object to host the audio clip
        if (clip != null)
        {
            GameObject go = new GameObject("SoundFX" + clip.name);
            //Set the position of the audio clip to zero
            //So we will always hear the sound no matter where the user is in the scene
            go.transform.position = new Vector3(0f, 0f, 0f);

            //Attach a new audio source to the game object
            AudioSource source = go.AddComponent<AudioSource>();
            //Assign the sound to the source
            source.clip = clip;
            //Doesnt destroy on the five second or the scene will not terminate
            if (clip != fiveSecondClip)
                DontDestroyOnLoad(go);


            //Generate a random pitch value within the range from lowPitch to highPitch
            float randomPitch = Random.Range(lowPitch, highPitch);
            //Assign the generated random pitch to the pitch property of the source
            source.pitch = randomPitch;
            //Set the volume level
            source.volume = volume;
            //The five second clip is pretty loud so let's dim it
            if (clip == fiveSecondClip)
            {
                source.volume = .2f;
            }
            //Play the sound attached to the source
            source.Play();
            //Destroy the game object after the sound play duration has elasped
            Destroy(go, clip.length);

            // Returns null when the clip is null, so callers must check before using the source.
            return source;
        }

        return null;

    }
    public void PlayScoreSound()
    {
        if (!audioOff)
        {
            PlayClip(scoreClip, 1f);
        }
    }

    public void PlayGameOverSound()
    {
        if (!audioOff)
        {
            PlayClip(gameOverClip, 1f);
        }
    }
    public void PlayFiveSecondSound()
    {
        // playingSound is set even if the clip is null, and it is never cleared in this class.
        if (!audioOff)
        {
            playingSound = true;
            PlayClip(fiveSecondClip, 1f);
        }
    }
    public void PlayTapSound()
    {
        if (!audioOff)
        {
            PlayClip(tapClip, 1f);
        }
    }

    //Stops all of the sounds
    public void StopAllAudio()
    {
        //Stop all sounds
        var audioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (var audioS in audioSources)
        {
            audioS.Stop();
        }
    }

    //Loads the game over scene
    public void LoadGameOverScene()
    {
        SceneManager.LoadScene("GameOverScene");
    }
    #endregion
}
