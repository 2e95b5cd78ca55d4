using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

//Controls main menu
public class ButtonScripts : MonoBehaviour
{
    App GameManager; //Main data
    public Camera mainCamera; //Camera
    public GameObject fadeBackGround; //Background without gradient
    public Animation fadeAnim; //Anim for menu
    public Image soundImage; //Image of audio status
    public Sprite audioOffSprite; //Image if disabled
    public Sprite audioOnSprite; //Image if working

    void Awake()
    {
        GameManager = FindObjectOfType(typeof(App)) as App;
    }
    // Use this for initialization
    void Start()
    {
        //Change image according to audio state
        if (App.audioOff)
        {
            soundImage.sprite = audioOffSprite;
        }
        else
        {
            soundImage.sprite = audioOnSprite;
        }

    }

    //GAME MODE BUTTONS
    public void TimedClicked()
    {
        // Each mode sets its parameters before the scene changes, because the next scene reads
        // them from App.
        GameManager.SetGameMode(GameMode.timed); //Set game mode before switching scenes
        fadeAnim.Play(); //Play the fade anim
        StartCoroutine(changeScene("DigitsScene", fadeAnim.clip.length)); //Wait until it is complete before fading
    }

    public void DailyChallengeClicked()
    {
        GameManager.SetGameMode(GameMode.dailyChallenge); //Set game mode before switching scenes
        fadeAnim.Play(); //Play the fade anim
        StartCoroutine(changeScene("DailyChallengeScene", fadeAnim.clip.length));
    }

    public void EndlessClicked()
    {
        GameManager.SetGameMode(GameMode.endless); //Set game mode before switching scenes
        fadeAnim.Play(); //Play the fade anim
        // Only the exact value 31 skips the endless mode screen. Any other value, including 0,
        // goes to EndlessScene first.
        if (GameManager.endlessMode != 31)
        {
            StartCoroutine(changeScene("EndlessScene", fadeAnim.clip.length));
        }
        else
        {
            StartCoroutine(changeScene("DigitsScene", fadeAnim.clip.length));
        }
    }

    public void ShopClicked()
    {
        fadeAnim.Play(); //Play the fade anim
        StartCoroutine(changeScene("ShopScene", fadeAnim.clip.length));
    }
    //Waits until an anim is over before fading to next scene
    IEnumerator changeScene(string sceneName, float time)
    {
        // The delay equals the fade clip length, so the new scene loads after the fade finishes.
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene(sceneName);
    }

    public void playClick()
    {
        GameManager.PlayTapSound();
    }

    public void ShowLeaderBoard()
    {
        //Authenticate first if needed, then show the leader boards
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            // The leaderboard UI is requested whether or not sign-in succeeded.
            Social.localUser.Authenticate(success =>
            {
                Social.ShowLeaderboardUI();
            });
        }
    }

    //Turn audio off button
    public void TurnAudioOff()
    {
        if (!App.audioOff)
        {
            App.audioOff = true;
            soundImage.sprite = audioOffSprite;
        }
        else
        {
            // audioOff is cleared before the tap sound plays, because PlayTapSound is silent while
            // audioOff is true.
            App.audioOff = false;
            //Don't play a clip while the audio is off
            GameManager.PlayTapSound();
            soundImage.sprite = audioOnSprite;
        }
    }
    //Opens the store page of the app
    public void RateApp()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.digitdrop");
    }

}
