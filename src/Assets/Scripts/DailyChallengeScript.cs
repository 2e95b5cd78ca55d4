using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class DailyChallengeScript : MonoBehaviour
{

    private App GameManger;

    public Text playsLeftText;
    public Text highScoreText;
    public IAPScreen buyPlayScreen;
    public Text digitVaultText;


    void Awake()
    {
        GameManger = FindObjectOfType<App>();
    }

    void Start()
    {
        playsLeftText.text = GameManger.dCPlaysLeft.ToString();
        highScoreText.text = GameManger.dCHighScore.ToString();

        digitVaultText.text = GameManger.digitVault.ToString();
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
        if (GameManger.dCPlaysLeft >= 1)
        {
            GameManger.dCPlaysLeft -= 1;
            SceneManager.LoadScene("DigitsScene");
        } else
        {
            buyPlayScreen.showUp();
        }
    }



    private void changeDigitVault(int amount)
    {
        GameManger.digitVault += amount;
        digitVaultText.text = GameManger.digitVault.ToString();
    }

    public void buyPlays()
    {
        int plays = 300;

        if (GameManger.digitVault >= plays)
        {

            changeDigitVault(-1 * plays);

            GameManger.dCPlaysLeft += 2;

            playsLeftText.text = GameManger.dCPlaysLeft.ToString();
        }
    }

    public void playClick()
    {
        GameManger.PlayTapSound();
    }

    public void GoToShop()
    {
        App.goBackToDailyChallenge = true;
        SceneManager.LoadScene("ShopScene");
    }

}
