using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//Used to display score and current digits gained
public class GameOverScript : MonoBehaviour {

    public Text currentScoreText;
    public Text highScoreText;
    public Text digitVaultText;

    public Text timePUText;
    public Text shufflePUText;
    public Text doubleDigitPUText;

    public Text scoreLabelText;

    App GameManager; //Game Data

    void Awake()
    {
        //Get main game object
        GameManager = FindObjectOfType(typeof(App)) as App;
    }
	// Use this for initialization
	void Start () {
        //Set scores and power ups
        currentScoreText.text = GameManager.lastGameScore.ToString();
        //Get the high score or the previous one
        highScoreText.text = GameManager.GetHighScore().ToString();
        //Set digit text
        digitVaultText.text = GameManager.digitVault.ToString();

        timePUText.text = GameManager.timePU.ToString();
        shufflePUText.text = GameManager.shufflePU.ToString();
        doubleDigitPUText.text = GameManager.doubleDigitPU.ToString();

        SetScoreTitle();
    }
    // Update is called once per frame
    void Update () {
		
	}

    public void goToShopScene()
    {
        //Prevent input during transition between scenes
        if (!App.previousScreenTouch)
        {
            // ShopSceneScript.LoadMenu reads this flag to return here instead of to the menu.
            App.goBackToScore = true;
            SceneManager.LoadScene("ShopScene");
        }
    }

    public void goHome()
    {
        // LoadScene finishes later in the frame, so PlayAd still runs in this scene's frame.
        SceneManager.LoadScene("MenuScene");
        //Play the ad
        GameManager.adManager.PlayAd();
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene("MenuScene");
    }
    private void SetScoreTitle()
    {
        // Tutorial mode matches no case, so the label keeps its scene text.
        switch(GameManager.currentGameMode)
        {
            case GameMode.timed:
                scoreLabelText.text = "Timed Mode Score";
                break;
            case GameMode.dailyChallenge:
                scoreLabelText.text = "Daily Challenge Score";
                break;
            case GameMode.endless:
                scoreLabelText.text = "Endless Mode Score";
                break;
        }
    }
    public void playClick()
    {
        // Uses the same guard as goToShopScene, so a carried-over touch makes no tap sound.
        if (!App.previousScreenTouch)
        {
            GameManager.PlayTapSound();
        }
    }

}
