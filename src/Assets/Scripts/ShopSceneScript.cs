/*
 * Runs the shop screen. It copies App's digitVault and power-up counts into text fields and spends
 * digitVault on power-ups in packs of five. When the vault is too small it opens the IAP modal,
 * and the paid buttons hand off to App.IAPManager. App's setters write to PlayerPrefs, so every
 * change made here is saved as it happens. LoadMenu uses static flags set by other screens to
 * return the player to where they came from.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopSceneScript : MonoBehaviour {
    public Text digitVaultText;
    public Text timePUText;
    public Text shufflePUText;
    public Text doubleDigitPUText;

    public IAPScreen iapView;
    public Text iapDigitVaultText;

    App GameManager;

    void Awake()
    {
        GameManager = FindObjectOfType(typeof(App)) as App;
    }


    // Use this for initialization
    void Start () {
        iapDigitVaultText.text = GameManager.digitVault.ToString();
        digitVaultText.text = GameManager.digitVault.ToString();
        timePUText.text = GameManager.timePU.ToString();
        shufflePUText.text = GameManager.shufflePU.ToString();
        doubleDigitPUText.text = GameManager.doubleDigitPU.ToString();
    }

    // Update is called once per frame
    void Update () {
        // Only the vault texts are refreshed each frame, so they follow changes made outside this
        // script; the power-up texts change only when their buttons are pressed.
        digitVaultText.text = GameManager.digitVault.ToString();
        iapDigitVaultText.text = GameManager.digitVault.ToString();
    }

    public void changeDigitVault(int amount)
    {
        GameManager.digitVault += amount;
        digitVaultText.text = GameManager.digitVault.ToString();
        iapDigitVaultText.text = GameManager.digitVault.ToString();
    }

    //POWER UP BUTTONS
    public void TimePUButton()
    {
        // Example: with a vault of 300, the vault drops to 50 and timePU rises by 5; with 249,
        // nothing is spent and the modal opens instead.
        if(GameManager.digitVault >= 250)
        {
            changeDigitVault(-250);
            GameManager.timePU += 5;
            timePUText.text = GameManager.timePU.ToString();
        }
        else
        {
            iapView.showUp();
        }

    }

    public void ShufflePUButton()
    {
        if (GameManager.digitVault >= 3000)
        {
            changeDigitVault(-3000);
            GameManager.shufflePU += 5;
            shufflePUText.text = GameManager.shufflePU.ToString();
        }
        else
        {
            iapView.showUp();
        }

    }

    public void DoubleDigitPUButton()
    {
        if (GameManager.digitVault >= 1000)
        {
            changeDigitVault(-1000);
            GameManager.doubleDigitPU += 5;
            doubleDigitPUText.text = GameManager.doubleDigitPU.ToString();
        }
        else
        {
            iapView.showUp();
        }

    }

    //IAP BUTTONS
    public void Level3Button()
    {
        GameManager.IAPManager.Buy60kDigits();

    }

    public void Level2Button()
    {
        GameManager.IAPManager.Buy16kDigits();

    }

    public void Level1Button()
    {
        GameManager.IAPManager.Buy6kDigits();
    }

    public void LoadMenu ()
    {
        // goBackToScore is checked before goBackToDailyChallenge. Each flag is cleared before its
        // scene loads, so the next visit goes to MenuScene by default.
        if(App.goBackToScore)
        {
            App.goBackToScore = false;
            SceneManager.LoadScene("GameOverScene");
        }
        else if(App.goBackToDailyChallenge)
        {
            App.goBackToDailyChallenge = false;
            SceneManager.LoadScene("DailyChallengeScene");
        }
        else
        {
            SceneManager.LoadScene("MenuScene");
        }
        
    }


    public void playClick()
    {
        GameManager.PlayTapSound();
    }

}
