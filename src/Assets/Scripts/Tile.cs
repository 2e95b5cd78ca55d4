using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Controls the tiles the user presses on
public class Tile : MonoBehaviour
{
    //Static selection state shared by all tiles
    public static int numOfSelected;
    /// <summary>
    /// These are static and shared by all tiles. lastSelectedTile is the end of the current chain.
    /// </summary>
    public static int numThatLeft;
    public static bool newNumbersComing = false;
    public static bool wasSelected;
    public static Tile lastSelectedTile;
    /// <summary>
    /// adjacentTile points to the tile selected just before this one, which makes the selection a
    /// chain that can be walked back.
    /// </summary>
    public Tile adjacentTile;

    //Variaibles for 2d array support
    public int xIndex;
    public int yIndex;

    //The board the tile sits on
    public Board _board;
    public Animation anim;
    public AudioClip auc;

    private AudioSource aud;
    private SpriteRenderer spriteRenderer;
    private bool mouseWentOver;

    //Gets the sprite renderer and anims
    void Awake()
    {
        anim = GetComponent<Animation>();
        aud = gameObject.GetComponent<AudioSource>();

        spriteRenderer = GetComponent<SpriteRenderer>();
        mouseWentOver = false;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //Used for anim efficency
        if (wasSelected && Input.GetMouseButtonUp(0))
        {
            mouseWentOver = false;
            lastSelectedTile = null;
            changeAlpha(0f);
        }
    }

    //For 2d array support
    public void Init(int x, int y, Board b)
    {
        xIndex = x;
        yIndex = y;
        _board = b;
    }

    public void addToList()
    {
        _board.addNumber(this);
    }

    //Called on tap, where all of the selecting/ deselecting magic happens
    void TouchedTile()
    {
        //Just so the laggy anims have completed
        if (!_board.gameIsPaused && !_board.inputOff)
        {
            //If power up not pressed let's play the game
            if (!_board.powerUpPressed)
            {
                //Gotta make sure they are selcting the right numbers
                if (!newNumbersComing)
                {
                    //Let's select some numbers
                    if (!mouseWentOver && isAdjacent(this, lastSelectedTile))
                    {
                        _board.addNumber(this);
                        numOfSelected++;
                        SelectTile();
                        mouseWentOver = true;
                    }
                    //This else if  handle backtracking
                    else if (isAdjacent(this, lastSelectedTile) && this == lastSelectedTile.adjacentTile && lastSelectedTile != this)
                    {
                        _board.removeNumber(lastSelectedTile);
                        lastSelectedTile.DeSelectTile();
                        numOfSelected--;
                        lastSelectedTile = this;
                    }
                }
            }
            // If the power up is pressed let's shuffle the board
            else
            {
                // A shuffle adds 40 points in every mode except endless. powerUpPressed is cleared
                // so the next touch selects tiles again.
                if (_board.GameManager.currentGameMode != GameMode.endless)
                {
                    _board.score += 40;
                }
                _board.shuffleUsed = true;
                _board.shuffle();
                StartCoroutine(_board.HidePowerUpLabels(0));
                _board.powerUpPressed = false;
            }

        }

    }

    //Called when touched
    public void SelectTile()
    {
        // This must be read before lastSelectedTile is overwritten, or the link to the previous
        // tile is lost.
        adjacentTile = lastSelectedTile;
        lastSelectedTile = this;
        wasSelected = true;
        anim.Play("TileAnimationOut", PlayMode.StopAll);
        changeAlpha(.16f);
    }

    //Used to show the tiles in the beginning
    public void TestSelectTile()
    {
        changeAlpha(.16f);
    }

    //MUti touch deselect
    public void DeSelectTile()
    {
        anim.Play("TileAnimationIn");
        mouseWentOver = false;
        adjacentTile = null;
        // The delay lets TileAnimationIn play before the scale is reset and the tile hidden.
        StartCoroutine(AlphaToZero(.15f));
    }

    //Let's twist that anim to FULLY NON EXIST
    private IEnumerator AlphaToZero(float time)
    {
        yield return new WaitForSeconds(time);
        transform.localScale = new Vector3(1f, 1f, 1f);
        changeAlpha(0);
    }
    //Called by the board after all tiles are selected
    public void DeSelect()
    {
        changeAlpha(0);
    }

    // For readability's sake I made a method that takes an alpha value and sets the sprite renderers alpha to that
    public void changeAlpha(float f)
    {
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, f);
    }

    //Used to determine if two tiles are next to eachother
    private bool isAdjacent(Tile a, Tile b)
    {
        //Null check
        if (b == null)
            return true;

        //Check adjacency consistent with this implementation of 2d array
        if (Mathf.Abs(a.xIndex - b.xIndex) == 1 && a.yIndex == b.yIndex)
            return true;
        if (Mathf.Abs(a.yIndex - b.yIndex) == 1 && a.xIndex == b.xIndex)
            return true;
        return false;
    }
}
