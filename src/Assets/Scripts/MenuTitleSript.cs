using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuTitleSript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(Move(0f, 4.1f, .2f, 0));
    }

    // Update is called once per frame
    void Update () {
		
	}

    //Takes in an x and anbd y dimensions and the time to move and the time to wait
    public IEnumerator Move(float x, float y, float timeToMove, float time, bool startAhead = false)
    {
        yield return new WaitForSeconds(time);
        // MoveRoutine runs as its own coroutine, so Move finishes once it has started the
        // movement.
        StartCoroutine(MoveRoutine(new Vector3(x, y, 0), timeToMove, startAhead));
    }

    //Lerps to the desctination OVER the course of an x amount of seconds 
    private IEnumerator MoveRoutine(Vector3 destination, float timeToMove, bool startAhead = false)
    {
        var startPosition = transform.position;
        var arrived = false;
        float elapsedTime = 0;

        while (!arrived)
        {
            // After the snap to the destination, the loop runs one more Lerp before it exits.
            if (Vector3.Distance(transform.position, destination) < 0.01f)
            {
                arrived = true;
                transform.position = destination;
            }

            elapsedTime += Time.deltaTime;
            float t = Mathf.Clamp((elapsedTime / timeToMove), 0.0f, 1.0f);
    
            if(startAhead)
            {
                // This is the smootherstep curve 6t^5 - 15t^4 + 10t^3, which starts and ends with
                // zero speed and gives 0.5 at t = 0.5. With startAhead, t runs from 0.2 to 1.2.
                // Vector3.Lerp clamps t to 1, so the object starts 20% of the way along and
                // arrives early.
                t = .2f + (t * t * t * (t * (6f * t - 15f) + 10f));
            }
            else
            {
                t = 0 + (t * t * t * (t * (6f * t - 15f) + 10f));
            }

            transform.position = Vector3.Lerp(startPosition, destination, t);

            yield return null;
        }
    }
}
