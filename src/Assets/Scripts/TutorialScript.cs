using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void GoToMenu()
    {
        SceneManager.LoadScene("MenuScene");
        // The setter saves 32 to PlayerPrefs, so later launches skip the tutorial. The load is
        // deferred, so this assignment still runs first.
        App.tutorialModeCompleted = 32;
    }
}
