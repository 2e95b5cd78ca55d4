/*
 * Runs one round on a 4x4 grid: each cell holds a Number, and the target sum comes from walking a
 * random path of adjacent cells and adding their values. Tiles report selections through addNumber
 * and removeNumber, and a mouse release calls clearSelected. On a match, clearSelected scores,
 * deletes the chosen numbers, collapses columns and refills empty cells, and the refill picks a
 * new target. _numbers is the grid state shared by placement, collapse, target picking and
 * deletion. Update drives the countdown and the first fill, and endGame passes score and earned
 * digits to App.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Board : MonoBehaviour
{
    public GameObject tilePrefab;
    public GameObject numberPrefab;
    public Canvas c;
    public Text gameText;
    public Text timeText;
    public Text scoreText;
    /// <summary>
    /// Running sum of the currently selected numbers; it is compared with gameNumber on release and
    /// reset to 0 afterwards.
    /// </summary>
    public int addedNums;
    /// <summary>
    /// Target sum, set by setGameValue from a random path, or fixed at 10 in the tutorial.
    /// </summary>
    private int gameNumber;

    /// <summary>
    /// Factor applied to digitsEarned when it is banked in endGame; it starts from
    /// App.digitMultiplier and becomes 2 once the doubler is used.
    /// </summary>
    private int digitMultiplier = 1;

    private Tile[,] _tiles;
    private Number[,] _numbers;
    private int[,] _values;

    public List<Number> selectedNumList;
    /// <summary>
    /// Numbers placed since the last move pass; MoveNumbersAfterTime animates them into their cells
    /// and then clears the list.
    /// </summary>
    private List<Number> offsetNumbers;

    public List<Tile> selectedTileList;
    /// <summary>
    /// Tiles of the path that produced gameNumber, in walk order; used to keep the walk from
    /// revisiting cells and to deselect a shown path.
    /// </summary>
    private List<Tile> generatedTilesList;

    /// <summary>
    /// Copy of each placed value by cell, written only in PlaceNumber.
    /// </summary>
    private int[,] numValueArray;

    public AudioClip clip1;
    private float timeLeft;

    private bool showSolution;

    public bool inputOff = true;

    private bool pauseGameNumber;

    public bool powerUpPressed;
    public bool powerUpLabelUp;

    public bool shuffleUsed;
    /// <summary>
    /// Time power-ups used this game; capped at 3 by TimePowerUp.
    /// </summary>
    private int numOfTimes;
    private bool doubleDigitUsed;

    /// <summary>
    /// Makes Update perform the initial fill on its first frame only.
    /// </summary>
    private bool runOnce = true;

    private int timeIncrement;

    private int difficulty;

    //power up labels
    public Text powerL1;
    public Text powerL2;


    public App GameManager;


    public int score;

    /// <summary>
    /// Count of numbers cleared this game, which feeds the digit vault in endGame.
    /// </summary>
    private int digitsEarned;


    // Text objects for labels


    public Text timeLabelText;


    public Text timePUText;
    public Text shufflePUText;
    public Text doubleDigitPUText;


    public GameObject timePUButton;
    public GameObject shufflePUButton;
    public GameObject doubleDigitPUButton;

    public Button pauseButton;

    public bool gameIsPaused;

    public Animation tutorialFadeOutAnimation;

    /// <summary>
    /// Correct sums so far; every third one raises maxDifficulty.
    /// </summary>
    public int numbersCompleted;

    /// <summary>
    /// Exclusive upper bound for normal path lengths; starts at 4 and grows to at most 10.
    /// </summary>
    private int maxDifficulty;

    void Awake()
    {
        GameManager = FindObjectOfType<App>();
    }

    void Start()
    {
        App.previousScreenTouch = true;

        numbersCompleted = 0;

        maxDifficulty = 4;

        difficulty = 4;


        gameIsPaused = false;

        timeIncrement = GameManager.timeIncrement;

        inputOff = true;

        timeLeft = GameManager.timeLeft;
        
        // Seeding Unity's generator from App makes this round's draws (start cells, paths, values)
        // repeat for the same seed.
        UnityEngine.Random.seed = GameManager.seedForGame;

        _tiles = new Tile[4, 4];
        _numbers = new Number[4, 4];
        numValueArray = new int[4, 4];

        generatedTilesList = new List<Tile>();
        selectedNumList = new List<Number>();
        offsetNumbers = new List<Number>();

        // Tiles must exist before the first fill, which Update performs on its first frame rather
        // than here.
        SetUpTiles();

        shuffleUsed = false;
        doubleDigitUsed = false;

        numOfTimes = 0;

        digitMultiplier = App.digitMultiplier;


        timePUText.text = GameManager.timePU.ToString();
        shufflePUText.text = GameManager.shufflePU.ToString();
        doubleDigitPUText.text = GameManager.doubleDigitPU.ToString();

        // Daily challenge hides the power-up and pause controls, and endless shows fixed labels in
        // place of stock counts.
        if (GameManager.currentGameMode == GameMode.dailyChallenge)
        {
            removePowerUps();
        }

        if (GameManager.currentGameMode == GameMode.endless)
        {
            changePUNumLabel();
        }

    }

    /// <summary>
    /// Awards 5 points for any non-empty clear, plus 5 more at each of 4, 6, 8, 10, 12, 14 and 16
    /// digits; for example, 5 digits earn 10 points and 16 digits earn 40. Every cleared digit also
    /// counts toward digitsEarned.
    /// </summary>
    private void addScore(int digits)
    {
        digitsEarned += digits;
        if (digits > 0)
            score += 5;
        if (digits >= 4)
            score += 5;
        if (digits >= 6)
            score += 5;
        if (digits >= 8)
            score += 5;
        if (digits >= 10)
            score += 5;
        if (digits >= 12)
            score += 5;
        if (digits >= 14)
            score += 5;
        if (digits >= 16)
            score += 5;
    }

    /// <summary>
    /// Clears the selection and sound flags and records the score. It then banks digitMultiplier
    /// times digitsEarned into the vault (12 digits with the doubler add 24) and loads the
    /// game-over scene.
    /// </summary>
    public void endGame()
    {
        Tile.wasSelected = false;
        GameManager.playingSound = false;

        GameManager.lastGameScore = score;

        GameManager.SetHighScore(score);

        GameManager.digitVault += (digitMultiplier * digitsEarned);

        GameManager.PlayGameOverSound();


        GameManager.LoadGameOverScene();
    }

    void Update()
    {
        if (gameIsPaused == false)
        {
            // The countdown runs only outside endless and tutorial modes and stops while paused.
            // Reaching zero ends the game, and below 5 seconds the warning sound starts unless
            // playingSound is already set.
            if (GameManager.currentGameMode != GameMode.endless && GameManager.currentGameMode != GameMode.tutorial)
            {

                if (timeLeft > 0)
                {
                    timeLeft -= Time.deltaTime;
                    if (timeLeft < 5)
                    {
                        if (!GameManager.playingSound)
                        {
                            GameManager.PlayFiveSecondSound();
                        }

                    }

                }
                else
                {
                    endGame();

                }
            }
        }


        if (runOnce)
        {
            // The first fill uses the slow drop, and input is enabled only after it has been
            // queued.
            runOnce = false;
            FillRandom(0, false);
            inputOff = false;
        }




        // Releasing the mouse after a selection settles it through clearSelected.
        if (Tile.wasSelected && Input.GetMouseButtonUp(0))
        {
            clearSelected();
          

        }

        if (addedNums > 0)
        {
            gameText.text = addedNums + " = " + gameNumber;
        }
        else
        {
            gameText.text = string.Empty + gameNumber;
        }

        scoreText.text = "             " + score;
        if (GameManager.currentGameMode != GameMode.endless)
        {
            timeText.text = "            " + ((int)timeLeft);
        } else
        {
            timeText.text = string.Empty;

            timeLabelText.text = "Endless";
        }
        
    }

    /// <summary>
    /// Draws a random cell and, while it lands in the middle 2x2 block, redraws only the row. When
    /// the column is 1 or 2, the row keeps redrawing until it is 0 or 3, so the start is always an
    /// edge cell.
    /// </summary>
    Tile getStartingTile()
    {

        int randomX = UnityEngine.Random.Range(0, 4);
        int randomY = UnityEngine.Random.Range(0, 4);

        //we don't want to start from the center   
        while ((randomX == 1 || randomX == 2) && (randomY == 1 || randomY == 2))
        {
            randomY = UnityEngine.Random.Range(0, 4);
        }

        return _tiles[randomX, randomY];
    }
    /// <summary>
    /// Collects the up-to-four orthogonal neighbours inside the grid, drops any already on the
    /// current path, and returns one at random, or null when all are used.
    /// </summary>
    Tile getRandomAdjacentTile(Tile n)
    {
        int x = n.xIndex;
        int y = n.yIndex;

        List<Tile> tempList = new List<Tile>();

        //top
        if (y != 0)
            tempList.Add(_tiles[x, y - 1]);

        //bottom
        if (y != 3)
            tempList.Add(_tiles[x, y + 1]);

        //left
        if (x != 0)
            tempList.Add(_tiles[x - 1, y]);

        //right
        if (x != 3)
            tempList.Add(_tiles[x + 1, y]);

        tempList = tempList.Except(generatedTilesList).ToList();

        int randomIndex = UnityEngine.Random.Range(0, tempList.Count);

        if (tempList.Count == 0)
            return null;

        return tempList[randomIndex];
    }

    public void setGameValue()
    {



        // Every third completed number raises the cap by one, up to 10; the numbersCompleted != 0
        // check keeps the very first round from counting.
        if (numbersCompleted % 3 == 0 && maxDifficulty < 10 && numbersCompleted != 0)
        {
            maxDifficulty += 1;
        }




        // Integer Random.Range excludes the upper bound, so this draws 1 to 99. Once the cap
        // reaches 5, 35 of 99 draws give length 4, the single draw 66 gives 16, and the rest draw
        // 4 to maxDifficulty - 1, which is 4 while the cap is still 4.
        int randomChance = UnityEngine.Random.Range(1, 100);

        if (randomChance <= 35 && maxDifficulty >= 5)
        {
            difficulty = UnityEngine.Random.Range(4, 5);
        }
        else if (randomChance == 66)
        {
            difficulty = 16;
        }
        else
        {
            difficulty = UnityEngine.Random.Range(4, maxDifficulty);
        }


        // Clears the highlight of the previous path before the list is emptied.
        if (showSolution)
        {
            foreach (Tile ta in generatedTilesList)
            {
                ta.DeSelect();
            }
        }

        generatedTilesList.Clear();

        gameNumber = 0;
        Tile start = getStartingTile();
        int num = 0;

        bool exists = true;

        // Walks from the start cell, adding each cell's value and recording it. The walk stops
        // once the path has at least difficulty cells and ends on an edge cell, or when no unused
        // neighbour remains. For example, with difficulty 4, a walk through 3, 7, 2, 5 that ends
        // on an edge sets gameNumber to 17; if that fourth cell is inside, the walk continues.
        while (exists)
        {
            num += 1;
            gameNumber += _numbers[start.xIndex, start.yIndex].value;


            generatedTilesList.Add(start);
            if (showSolution)
                start.TestSelectTile();



            if (num >= difficulty)
            {
                if (TileIsOnEdge(start))
                {
                    exists = false;
                }
                else
                {
                    start = getRandomAdjacentTile(start);

                    if (start == null)
                    {
                        exists = false;
                    }
                }
            }
            else
            {
                start = getRandomAdjacentTile(start);
                if (start == null)
                {
                    exists = false;
                }
            }
        }

        pauseGameNumber = false;

    }

    /// <summary>
    /// Edge means outside the central 2x2 block, where both indexes are 1 or 2.
    /// </summary>
    bool TileIsOnEdge(Tile tile)
    {
        int x = tile.xIndex;
        int y = tile.yIndex;

        if (x == 1 || x == 2)
        {
            if (y == 1 || y == 2)
            {
                return false;
            }
        }

        return true;
    }

    private void OnMouseDrag()
    {
        SwipeScript.mouseIsDown = true;
    }
    private void OnMouseUp()
    {
        SwipeScript.mouseIsDown = false;
    }

    public void addNumber(Tile tile)
    {
        Number n = getTileNumber(tile);

        addedNums += n.value;
        selectedNumList.Add(n);

    }

    public void removeNumber(Tile tile)
    {
        Number n = getTileNumber(tile);

        addedNums -= n.value;
        // List.Remove uses Number.Equals, which matches on grid coordinates, so the entry at this
        // tile's cell is the one removed.
        selectedNumList.Remove(n);

    }

    /// <summary>
    /// Maps the most recently added number back to its tile, or returns null when nothing is
    /// selected.
    /// </summary>
    public Tile getLastSelectedTile()
    {
        if (selectedNumList.Count > 0)
        {
            Number n = selectedNumList[selectedNumList.Count - 1];
            return _tiles[n.xIndex, n.yIndex];
        } else
        {
            return null;
        }
    }

    public Number getTileNumber(Tile tile)
    {
        return _numbers[tile.xIndex, tile.yIndex];
    }

    /// <summary>
    /// A matching sum stops other audio, plays the score sound, scores by digit count and deletes
    /// each chosen number. After 0.1 s it collapses columns and refills, which sets a new target,
    /// and it adds timeIncrement seconds. A wrong sum just drops the selection, except in the daily
    /// challenge, where it ends the game.
    /// </summary>
    public void clearSelected()
    {
        if (addedNums == gameNumber)
        {
            GameManager.StopAllAudio();
            GameManager.playingSound = false;
            GameManager.PlayScoreSound();

            addedNums = 0;

            numbersCompleted += 1;
            Tile.newNumbersComing = true;
            addScore(selectedNumList.Count);
            foreach (Number n in selectedNumList)
            {
                deleteNumber(n);
            }

            selectedNumList.Clear();


            StartCoroutine(FixColumnsAfterTime(0.1f));

            if (GameManager.currentGameMode == GameMode.tutorial)
            {
                // In the tutorial the board fades out after 0.8 s, and input stays off through the
                // scene change.
                StartCoroutine(FadeOutBoardAfterTime(0.8f));
                inputOff = true;
            }

            pauseGameNumber = true;

            timeLeft += timeIncrement;

        }
        else
        {
            if (GameManager.currentGameMode == GameMode.dailyChallenge)
            {
                endGame();
            }

            selectedNumList.Clear();
        }


        // Reset in both branches so the next selection starts from zero.
        addedNums = 0;
    }


    /// <summary>
    /// Empties the grid cell at once so collapse and refill see the gap, while the GameObject is
    /// destroyed 0.1 s later, after its animation has started.
    /// </summary>
    private void deleteNumber(Number n)
    {

        n.anim.Play();

        _numbers[n.xIndex, n.yIndex] = null;

        StartCoroutine(DestroyNumberAfterTime(0.1f, n));
    }

    private void SetUpTiles()
    {
        for (int x = 0; x < 4; ++x)
        {
            for (int y = 0; y < 4; ++y)
            {
                // Cell (x, y) sits at world (x - 1.5, y - 2), which centres the four columns on 0;
                // PlaceNumber and Number.Move use the same offset.
                var go = Instantiate(tilePrefab, new Vector3(x - 1.5f, y - 2f, 0), Quaternion.identity);
                go.name = "(" + x + "," + y + ")";
                _tiles[x, y] = go.GetComponent<Tile>();
                go.transform.parent = transform;
                _tiles[x, y].Init(x, y, this);
            }
        }

    }
    

    void checkAboveNumber(Number n)
    {

    }

    private void PlaceNumber (Number number, int x, int y)
    {
        number.transform.position = new Vector3(x-1.5f, y-2f, 0);
        number.SetCoords(x, y);
        _numbers[x, y] = number;

        // Values run 1 to maxValue, since the integer upper bound is exclusive.
        int tempValue = UnityEngine.Random.Range(1, Number.maxValue + 1);

        if(GameManager.currentGameMode == GameMode.tutorial)
        {
            // The tutorial uses a fixed layout: x + |y - 3| + 1, reduced by 4 when it is 5 or
            // more, so values stay 1 to 4; for example, x = 3, y = 0 gives 7, which is stored as
            // 3.
            tempValue = x + Mathf.Abs(y - 3) + 1;

            if (tempValue >= 5)
                tempValue -= 4;
        }

        number.value = tempValue;

        numValueArray[x, y] = tempValue;

        offsetNumbers.Add(number);

    }

    private void FillAt(int x, int y, int offset = 0, float moveTime = .1f)
    {
        var random = Instantiate(numberPrefab, Vector3.zero, Quaternion.identity);
        random.transform.SetParent(c.transform);
        random.transform.localScale = new Vector3(1, 1, 0);
        PlaceNumber(random.GetComponent<Number>(), x, y);


        // A non-zero offset starts the number that many rows above its cell, so the next move pass
        // drops it into place; refills use offset 10.
        if (offset != 0) {

            random.transform.position = new Vector3(x-1.5f, y + offset-2, 0);
        }
    }



    /// <summary>
    /// Needs at least one doubler in stock even in endless mode, where it is not consumed. A
    /// successful use sets digitMultiplier to 2 for the rest of the game, and later presses only
    /// show an already-on message. powerUpLabelUp blocks every branch while a label is showing.
    /// </summary>
    public void DoubleDigitPowerup()
    {
        if (GameManager.doubleDigitPU >= 1)
        {
            if (((doubleDigitUsed == false && !powerUpLabelUp) || (doubleDigitUsed == false && GameManager.currentGameMode == GameMode.endless && !powerUpLabelUp)))
            {
                if (GameManager.currentGameMode != GameMode.endless)
                {
                    GameManager.doubleDigitPU -= 1;
                    doubleDigitPUText.text = GameManager.doubleDigitPU.ToString();
                }

                powerUpLabelUp = true;
                doubleDigitUsed = true;
                ShowPowerUpLabels("Digit Doubler Activated.", "Lasts Until End of Game.");
                StartCoroutine(HidePowerUpLabels(3f));

                digitMultiplier = 2;
            } else if (!powerUpLabelUp)
            {
                powerUpLabelUp = true;
                ShowPowerUpLabels("Digit Doubler Already On.", string.Empty);
                StartCoroutine(HidePowerUpLabels(3f));
            }
        } else if (!powerUpLabelUp)
        {
            powerUpLabelUp = true;
            ShowPowerUpLabels("You have 0 ", "Double Digit Power Ups");
            StartCoroutine(HidePowerUpLabels(2f));
        }
    }
    /// <summary>
    /// In endless mode this only shows a message. Otherwise each use consumes one stocked time
    /// power-up, stops running audio and adds 11 seconds to timeLeft, at most three times per game
    /// as counted by numOfTimes.
    /// </summary>
    public void TimePowerUp()
    {
        if (GameManager.currentGameMode == GameMode.endless && !powerUpLabelUp)
        {
            powerUpLabelUp = true;
            ShowPowerUpLabels("Infinity + 10 = Infinity", string.Empty);
            StartCoroutine(HidePowerUpLabels(2f));
        }
        else if (GameManager.timePU >= 1)
        {
            if (numOfTimes < 3 && !powerUpLabelUp)
            {
                GameManager.StopAllAudio();
                GameManager.playingSound = false;


                GameManager.timePU -= 1;
                timePUText.text = GameManager.timePU.ToString();

                powerUpLabelUp = true;
                numOfTimes += 1;
                ShowPowerUpLabels("+10 Seconds.", string.Empty);

                StartCoroutine(HidePowerUpLabels(0.7f));

                this.timeLeft += 11f;
            }
            else
            {
                if (!powerUpLabelUp)
                {
                    powerUpLabelUp = true;
                    ShowPowerUpLabels("Can only be used 3 times", "in a game.");
                    StartCoroutine(HidePowerUpLabels(2f));
                }
            }
        } else
        {
            if (!powerUpLabelUp)
            {
                powerUpLabelUp = true;
                ShowPowerUpLabels("You have 0 ", "+10 sec Power Ups");
                StartCoroutine(HidePowerUpLabels(2f));
            }
        }
    }
    private void ShowPowerUpLabels(string p1, string p2)
    {
        powerL1.text = p1;
        powerL2.text = p2;
        powerL1.GetComponent<Animation>().Play("PowerLabel1Anim");
        powerL2.GetComponent<Animation>().Play("PowerLabel2Anim");
    }


    /// <summary>
    /// Plays the hide animations after the delay, then clears powerUpLabelUp 0.1 s later through
    /// PULabelUPFalse; this is what lets the power-up buttons respond again.
    /// </summary>
    public System.Collections.IEnumerator HidePowerUpLabels(float time)
    {
        yield return new WaitForSeconds(time);
        powerL1.GetComponent<Animation>().Play("PowerUpLabel1Anim2");
        powerL2.GetComponent<Animation>().Play("PowerUpLabelAnim2");

        StartCoroutine(PULabelUPFalse(0.1f));
    }
    /// <summary>
    /// Arms a shuffle rather than performing it: it sets powerUpPressed and shows the tap prompt.
    /// Outside endless mode it costs one stocked shuffle and is gated by shuffleUsed. No hide is
    /// scheduled here, so powerUpLabelUp stays set after this call.
    /// </summary>
    public void ShufflePowerUp()
    {
        if (GameManager.shufflePU >= 1 || GameManager.currentGameMode == GameMode.endless)
        {
            if ((shuffleUsed == false && !powerUpLabelUp) || (GameManager.currentGameMode == GameMode.endless && !powerUpLabelUp))
            {
                if (GameManager.currentGameMode != GameMode.endless)
                {
                    GameManager.shufflePU -= 1;
                    shufflePUText.text = GameManager.shufflePU.ToString();
                }

                powerUpLabelUp = true;
                

                if (GameManager.currentGameMode != GameMode.endless)
                {
                    ShowPowerUpLabels("Tap the Board to Shuffle.", "+40 Points");
                } else
                {
                    ShowPowerUpLabels("Tap the Board to Shuffle.", string.Empty);
                }
                powerUpPressed = true;
            }
            else
            {
                if (!powerUpLabelUp)
                {
                    powerUpLabelUp = true;
                    ShowPowerUpLabels("Can only be used once.", "a game.");
                    StartCoroutine(HidePowerUpLabels(2f));
                }
            }

        } else
        {
            if (!powerUpLabelUp)
            {
                powerUpLabelUp = true;
                ShowPowerUpLabels("You have no shuffle ", "Power Ups left.");
                StartCoroutine(HidePowerUpLabels(2f));
            }
        }
    }

    /// <summary>
    /// Starts one ShuffleBoard coroutine per cell, so all 16 numbers re-roll in parallel. Each
    /// coroutine ends by calling setGameValue, so the target is recomputed as each cell finishes.
    /// </summary>
    public void shuffle()
    {
        int arrayLength = _numbers.GetLength(0);
        int arrayHeight = _numbers.GetLength(1);
        for (int i = 0; i < arrayLength; i++)
        {
            for (int j = 0; j < arrayHeight; j++)
            {
                StartCoroutine(ShuffleBoard(0.05f, _numbers[i, j]));
            }
        }
    }

    private System.Collections.IEnumerator ShuffleBoard(float time, Number n)
    {

        int count = 0;

        while (count < 10)
        {
            // Rolls 1 to 9 ten times at the given interval, updating text and colour directly;
            // colorArray is indexed by value - 1.
            n.value = UnityEngine.Random.Range(1, 10);
            n.t.text = string.Empty + n.value;
            n.t.color = Number.colorArray[n.value - 1];

            yield return new WaitForSeconds(time);
            count++;
        }

        setGameValue();
    }

    /// <summary>
    /// Adds 20 seconds, deletes every number, and after 0.1 s refills the whole grid from 10 rows
    /// above with the slow drop.
    /// </summary>
    private void DigitDrop()
    {
        timeLeft += 20f;

        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                deleteNumber(_numbers[i, j]);
            }
        }

        StartCoroutine(FillRandomAfterTime(0.1f));
    }
    /// <summary>
    /// Creates a Number in every empty cell and only then picks the target (fixed at 10 in the
    /// tutorial), since the path walk reads values across _numbers. Numbers then animate over 0.35
    /// s for refills or 0.8 s for the initial fill and DigitDrop.
    /// </summary>
    private void FillRandom(int offset = 0, bool fastDrop = true)
    {
        for (int x = 0; x < 4; ++x)
        {
            for (int y = 0; y < 4; ++y)
            {
                if (_numbers[x, y] == null)
                {
                    FillAt(x, y, offset);
                }
            }
        }
        if (GameManager.currentGameMode != GameMode.tutorial)
        {
            setGameValue();
        } else
        {
            gameNumber = 10;
        }
       
        if (fastDrop)
        {
            StartCoroutine(MoveNumbersAfterTime(0, 0.35f));
        } else
        {
            StartCoroutine(MoveNumbersAfterTime(0, 0.8f));

        }
    }

    private System.Collections.IEnumerator PULabelUPFalse(float time)
    {
        yield return new WaitForSeconds(time);
        powerUpLabelUp = false;
    }


    private System.Collections.IEnumerator MoveNumbersAfterTime(float time, float timeToMove)
    {
        yield return new WaitForSeconds(time);
        // Code to execute after the delay

        foreach (Number a in offsetNumbers)
        {
            // The exact 0.35 value marks a fast refill; any other duration moves with startAhead,
            // which begins the motion 20% along.
            if (timeToMove == 0.35f)
            {
                a.Move(a.xIndex, a.yIndex, timeToMove, false);
            }
            else
            {
                a.Move(a.xIndex, a.yIndex, timeToMove, true);
            }
        }
        offsetNumbers.Clear();
    }
    private System.Collections.IEnumerator FixColumnsAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        // Code to execute after the delay

        Tile.wasSelected = false;

        fixAllColumns();
    }

    private System.Collections.IEnumerator FillRandomAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        // Code to execute after the delay

        FillRandom(offset: 10, fastDrop: false);
    }

    private System.Collections.IEnumerator FadeOutBoardAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        // Code to execute after the delay

        if (GameManager.currentGameMode == GameMode.tutorial)
        {

            fadeOutBoard();
        }
    }

    private System.Collections.IEnumerator SetGameValueAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        // Code to execute after the delay

        setGameValue();
    }

    private System.Collections.IEnumerator DestroyNumberAfterTime(float time, Number n)
    {
        yield return new WaitForSeconds(time);
        // Code to execute after the delay

        Destroy(n.gameObject);
    }

    /// <summary>
    /// Shifts numbers toward row 0: for each empty row it pulls down the nearest non-empty row
    /// above, moving it over 0.3 s and updating both the grid and its coordinates. For example,
    /// rows [5, null, null, 8] become [5, 8, null, null], which leaves the top rows for FillRandom.
    /// </summary>
    private void collapseColumn(int col)
    {
        for (int i = 0; i < 4; ++i)
        {
            if (_numbers[col, i] == null)
            {
                for (int j = i + 1; j < 4; ++j)
                {
                    if (_numbers[col, j] != null)
                    {
                        _numbers[col, j].Move(col, i, 0.3f, false);
                        _numbers[col, i] = _numbers[col, j];
                        _numbers[col, i].SetCoords(col, i);

                        _numbers[col, j] = null;
                        break;

                    }
                }
            }
        }
    }


    private void fixAllColumns()
    {
        for (int col = 0; col < 4; col++)
        {
            collapseColumn(col);
        }
        // Refill runs only after every column has collapsed, so all empty cells are at the top.
        FillRandom(offset: 10);
    }

    public void removePowerUps()
    {
        timePUButton.SetActive(false);
        shufflePUButton.SetActive(false);
        doubleDigitPUButton.SetActive(false);
        // Setting enabled on the Button only turns off that component, so its graphic stays
        // visible.
        pauseButton.enabled = false;
    }

    private void changePUNumLabel()
    {
        timePUText.text = "+10 s";
        shufflePUText.text = "Shuffle";
        doubleDigitPUText.text = "x2";
    }


    public void playClick()
    {
        GameManager.PlayTapSound();
    }


    public void fadeOutBoard()
    {
        tutorialFadeOutAnimation.Play();

        // The 1.1 s wait lets the fade animation play before TutorialScene2 loads.
        StartCoroutine(loadAfterSeconds(1.1f));
    }

    private System.Collections.IEnumerator loadAfterSeconds(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene("TutorialScene2");
    }
}
