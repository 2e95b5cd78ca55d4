/*
 * Shows and hides the pause modal with animations and sets Board.gameIsPaused, which stops the
 * round's countdown. In the daily challenge, the middle button reads Resume and only unpauses, and
 * the bottom button is hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PauseMenu : MonoBehaviour
{

     public Board _board;
     public Image panel;

    private Animation anim;

    private App GameManager;

    public Text middleButtonText;

    public GameObject bottomButton;

    void Awake()
    {
        GameManager = FindObjectOfType<App>();
    }
    void Start()
    {
        panel.enabled = false;
        anim = GetComponent<Animation>();


        if (GameManager.currentGameMode == GameMode.dailyChallenge)
        {
            removeBottomButton();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the panel, and then this menu, as the last siblings so they draw over any UI added
        // after them.
        if (transform.GetSiblingIndex() != transform.parent.childCount - 1)
        {
            panel.transform.SetAsLastSibling();
            transform.SetAsLastSibling();
        }
    }

    public void PauseGame()
    {
        _board.gameIsPaused = true;
        panel.enabled = true;

        anim.Play("IAPModalAnimation");

    }

    public void UnPauseGame()
    {
        panel.enabled = false;

        _board.gameIsPaused = false;

        anim.Play("IAPModalGoBackAnim");
    }

    public void RestartGame()
    {
        if (GameManager.currentGameMode == GameMode.dailyChallenge)
        {
            UnPauseGame();
        } else
        {
            // A fresh seed makes the restarted round differ from the last one.
            GameManager.RandomSeedForGame();
            SceneManager.LoadScene("DigitsScene");
        }
    }
    public void GoHome()
    {
        SceneManager.LoadScene("MenuScene");
    }

    private void removeBottomButton()
    {
        middleButtonText.text = "Resume";
        bottomButton.SetActive(false);
    }
}
