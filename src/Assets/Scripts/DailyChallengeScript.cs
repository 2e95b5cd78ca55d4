/*
 * Shows the daily challenge screen's remaining plays, high score and digit vault from App. It
 * spends a play to start the game scene, or opens the purchase screen when none are left. Plays
 * can also be bought with vault digits, and the shop is entered with a flag set for returning
 * here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class DailyChallengeScript : MonoBehaviour
{

    private App GameManager;

    public Text playsLeftText;
    public Text highScoreText;
    public IAPScreen buyPlayScreen;
    public Text digitVaultText;


    void Awake()
    {
        GameManager = FindObjectOfType<App>();
    }

    void Start()
    {
        playsLeftText.text = GameManager.dCPlaysLeft.ToString();
        highScoreText.text = GameManager.dCHighScore.ToString();

        digitVaultText.text = GameManager.digitVault.ToString();
    }


    void Update()
    {
        
    }


    public void LoadMenu()
    {
        SceneManager.LoadScene("MenuScene");
    }
    public void LoadDailyChallenge()
    {
        if (GameManager.dCPlaysLeft >= 1)
        {
            // The play is spent before the scene loads, so leaving the game still uses it.
            GameManager.dCPlaysLeft -= 1;
            SceneManager.LoadScene("DigitsScene");
        } else
        {
            buyPlayScreen.showUp();
        }
    }



    private void changeDigitVault(int amount)
    {
        GameManager.digitVault += amount;
        digitVaultText.text = GameManager.digitVault.ToString();
    }

    /// <summary>
    /// Trades 300 vault digits for 2 plays; with fewer than 300 digits nothing changes.
    /// </summary>
    public void buyPlays()
    {
        int price = 300;

        if (GameManager.digitVault >= price)
        {

            changeDigitVault(-1 * price);

            GameManager.dCPlaysLeft += 2;

            playsLeftText.text = GameManager.dCPlaysLeft.ToString();
        }
    }

    public void playClick()
    {
        GameManager.PlayTapSound();
    }

    public void GoToShop()
    {
        App.goBackToDailyChallenge = true;
        SceneManager.LoadScene("ShopScene");
    }

}
