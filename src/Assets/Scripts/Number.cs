/*
 * A single grid value shown as UI text: it holds its cell coordinates and value, colours itself by
 * value, and animates to grid positions with a smoothed lerp. Board sets coordinates and value
 * before the first frame, and Start then reads the value to fill in the text and colour. Move
 * converts grid coordinates to world positions with the same offsets Board uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class Number : MonoBehaviour, IEquatable<Number>
{

    public int xIndex;
    public int yIndex;

    public static int maxValue = 9;

    public int value;
    public Text t;
    private bool running;

    /// <summary>
    /// Shared by all numbers and rebuilt in each one's Start; the entry at value - 1 is the colour,
    /// so values must be 1 to 9.
    /// </summary>
    public static Color[] colorArray;

    public Animation anim;

    private RectTransform r;

    /// <summary>
    /// Equality is by grid cell only, so List lookups such as Remove match any Number at the same
    /// coordinates.
    /// </summary>
    public bool Equals(Number obj)
    {
        Debug.Log("Checking");
        if (xIndex == obj.xIndex && yIndex == obj.yIndex)
        {
            return true;
        }

        return false;
    }

    
    void Start()
    {
        colorArray = new Color[9];
        SetUpColorArray();

        running = false;
        t = GetComponent<Text>();
        r = GetComponent<RectTransform>();
        anim = GetComponent<Animation>();
        t.text = string.Empty + value;
        r.position = transform.position;

        t.color = colorArray[value - 1];

    }


    void Update()
    {

    }


    public void Move(float x, float y, float timeToMove, bool startAhead = false)
    {
        StartCoroutine(MoveRoutine(new Vector3(x-1.5f, y-2, 0), timeToMove, startAhead));
    }


    /// <summary>
    /// Converts the current world position back to grid coordinates and moves d rows lower over 0.5
    /// s.
    /// </summary>
    public void MoveDownBy(float d)
    {
       
        this.Move(r.position.x + 1.5f, r.position.y + 2 - d, timeToMove: 0.5f);
    }

    public int getValue()
    {
        return value;
    }


    /// <summary>
    /// Eases over timeToMove seconds with the curve 6t^5 - 15t^4 + 10t^3. With startAhead the curve
    /// is raised by 0.2, so motion starts 20% along, and Lerp's clamping holds the destination once
    /// the value passes 1. The loop ends the frame after coming within 0.01 units, then clears
    /// Tile.newNumbersComing.
    /// </summary>
    IEnumerator MoveRoutine(Vector3 destination, float timeToMove, bool startAhead = false)
    {
        Vector3 startPosition = transform.position;

        bool arrived = false;
        float elapsedTime = 0f;

        while (!arrived)
        {
            if (Vector3.Distance(transform.position, destination) < 0.01f)
            {
                Debug.Log("ayy");

                arrived = true;
                transform.position = destination;
            }


            elapsedTime += Time.deltaTime;

            float t = Mathf.Clamp(elapsedTime / timeToMove, 0f, 1f);

            if (startAhead)
            {
                t = 0.2f + (t * t * t * (t * (t * 6f - 15f) + 10f));
            }
            else
            {
                t = 0 + (t * t * t * (t * (t * 6f - 15f) + 10f));
            }

            transform.position = Vector3.Lerp(startPosition, destination, t);

            yield return null;
          
            
        }

        Tile.newNumbersComing = false;

       
        running = false;
    }

    void SetUpColorArray()
    {

        Color col;

        ColorUtility.TryParseHtmlString("#3FA3DFFF", out col);

        colorArray[0] = col;

        ColorUtility.TryParseHtmlString("#32BFB7FF", out col);

        colorArray[1] = col;

        ColorUtility.TryParseHtmlString("#B6BF20FF", out col);

        colorArray[2] = col;

        ColorUtility.TryParseHtmlString("#FCCD2DFF", out col);

        colorArray[3] = col;

        ColorUtility.TryParseHtmlString("#F7A225FF", out col);

        colorArray[4] = col;

        ColorUtility.TryParseHtmlString("#F36222FF", out col);

        colorArray[5] = col;

        ColorUtility.TryParseHtmlString("#DA3836FF", out col);

        colorArray[6] = col;

        ColorUtility.TryParseHtmlString("#ED6476FF", out col);

        colorArray[7] = col;

        ColorUtility.TryParseHtmlString("#9E60D7FF", out col);

        colorArray[8] = col;
    }

    public void SetCoords(int x, int y)
    {
        if (x < 0 || y < 0)
        {
            Debug.Log("WTF" + x + " F " + y);
        }

        xIndex = x;
        yIndex = y;
    }
}
