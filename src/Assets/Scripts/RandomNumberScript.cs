/*
 * Holds a Text reference and a coroutine that sets it to a random 1 to 9 five times at a fixed
 * interval; pressing Space only writes a log line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RandomNumberScript : MonoBehaviour
{

    Text t;
    
    void Start()
    {
        t = GetComponent<Text>();
        
    }

    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Debug.Log("Digit Drop");
        }

    }

    private System.Collections.IEnumerator ShuffleBoard(float time)
    {
        int count = 0;

        while (count < 5)
        {
            yield return new WaitForSeconds(time);
            t.text = string.Empty + Random.Range(1, 10);
            count++;
        }
    }
}
