/*
 * Runs the endless-mode screen. Each frame it checks App.endlessMode, and once the value equals 31
 * it changes the button label to "Play", hides the restore button and sets a flag. The same test
 * decides whether the main button loads DigitsScene or calls App.IAPManager.BuyEndlessMode.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

//Starts endless mode
public class EndlessModeScript : MonoBehaviour {
    public Text playButtonText;
    public GameObject restorePurchaseButton;

    private App GameManager;
    private bool boughtEndlessMode;


    void Awake()
    {
        // Every handler below uses GameManager, so an App object must already be loaded when this
        // runs.
        GameManager = FindObjectOfType(typeof(App)) as App;
    }
	// Use this for initialization
	void Start () {
		if (GameManager.endlessMode == 31)
        {
            playButtonText.text = "Play";
        }
	}
	
	// Update is called once per frame
	void Update () {
		// The flag makes this block run only once, while polling every frame picks up a later
		// change to endlessMode without reloading the scene.
		if(GameManager.endlessMode == 31 && !boughtEndlessMode)
        {
            playButtonText.text = "Play";
            boughtEndlessMode = true;
            restorePurchaseButton.SetActive(false);
        }
	}

    public void LoadMenu ()
    {
        SceneManager.LoadScene("MenuScene");
    }

    public void EndlessModeButton()
    {
        if(GameManager.endlessMode == 31)
        {
            SceneManager.LoadScene("DigitsScene");
        }
        else 
        {
            GameManager.IAPManager.BuyEndlessMode();
        }
    }

    public void RestorePurchase()
    {
        GameManager.IAPManager.RestorePurchases();
    }
    public void LoadGame()
    {
        SceneManager.LoadScene("DigitsScene");
    }
    public void playClick()
    {
        GameManager.PlayTapSound();
    }
}
