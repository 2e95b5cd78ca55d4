/*
 * Picks the first scene: TutorialScene unless App.tutorialModeCompleted equals 32, which
 * TutorialScript.GoToMenu sets, otherwise MenuScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (App.tutorialModeCompleted != 32)
        {
            SceneManager.LoadScene("TutorialScene");
        }
        else {
           SceneManager.LoadScene("MenuScene");
        }
	}
	
}
