/*
 * Handles drag selection over board tiles. Dragging onto a tile adds it once through
 * _board.addNumber, plays its animation and shows its circle. Releasing clears the board's
 * selection. mouseIsDown and mostRecentSelected are static, so one drag carries across all tiles.
 * Each tile's own mouseWentOver stops it from being added twice, and Update resets that flag
 * whenever no drag is active.
 */
using System;
using UnityEngine;

public class SwipeScript : MonoBehaviour
{
    private SpriteRenderer circleRenderer;
    public static bool mouseIsDown;
    private static Tile mostRecentSelected;
    private bool mouseWentOver;
    private Tile tile;
    private static Boolean noTilesSelected = true;
    // Use this for initialization
    void Start()
    {
        circleRenderer = GetComponent<SpriteRenderer>();
        mouseIsDown = false;
        mouseWentOver = false;
        tile = GetComponent<Tile>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!mouseIsDown)
        {
            circleRenderer.color = new Color(0.5f, 0.5f, 0.5f, 0f);
            mouseWentOver = false;
        }

    }

    void OnMouseDrag()
    {
        if (!mouseWentOver)
        {
            tile._board.addNumber(tile);
            mostRecentSelected = tile;
            mouseWentOver = true;
            tile.anim.Play();
        }
        mouseIsDown = true;
        circleRenderer.color = new Color(.5f, .5f, .5f, 1f);
    }
    void OnMouseEnter2()
    {
        // && binds tighter than ||, so this passes when a drag is active and the tile borders the
        // last selected one, or whenever no tile has been selected yet.
        if (mouseIsDown && isAdjacent(tile, mostRecentSelected) || mostRecentSelected == null)
        {

            if (!mouseWentOver)
            {
                mouseWentOver = true;
                tile._board.addNumber(tile);
                mostRecentSelected = tile;
                tile.anim.Play();
                Debug.Log("SWIPER");
            }
            circleRenderer.color = new Color(.5f, .5f, .5f, 1f);
        }

    }
    void OnMouseOver2()
    {

        // noTilesSelected is static and only ever set to false, so this branch runs just once
        // across all tiles.
        if (noTilesSelected)
        {
            noTilesSelected = false;
            if (!mouseWentOver)
            {
                tile._board.addNumber(tile);
                mostRecentSelected = tile;
                mouseWentOver = true;
                tile.anim.Play();
            }
            mouseIsDown = true;
            circleRenderer.color = new Color(.5f, .5f, .5f, 1f);
        }
        else if (mouseIsDown && isAdjacent(tile, mostRecentSelected) || mostRecentSelected == null)
        {
            if (!mouseWentOver)
            {
                mouseWentOver = true;
                tile._board.addNumber(tile);
                mostRecentSelected = tile;
                tile.anim.Play();
                Debug.Log("SWIPER");
            }
            circleRenderer.color = new Color(.5f, .5f, .5f, 1f);
        }

    }

    void OnMouseUp()
    {
        mouseIsDown = false;
        tile._board.clearSelected();
    }
    /// <summary>
    /// Adjacency is orthogonal only: (2,3) and (3,3) match, but the diagonal pair (2,3) and (3,4)
    /// does not, and a null tile gives false.
    /// </summary>
    private bool isAdjacent(Tile a, Tile b)
    {
        if (a == null || b == null)
        {
            return false;
        }

        if (Mathf.Abs(a.xIndex - b.xIndex) == 1 && a.yIndex == b.yIndex)
            return true;
        if (Mathf.Abs(a.yIndex - b.yIndex) == 1 && a.xIndex == b.xIndex)
            return true;
        return false;
    }
}
