/*
 * Sets SwipeScript.mouseIsDown when the pointer enters this object's collider and logs a line.
 */
using UnityEngine;

public class MouseIsDownScript : MonoBehaviour
{
    void Start()
    {

    }

    
    void Update()
    {
        
    }

    private void OnMouseEnter()
    {

        SwipeScript.mouseIsDown = true;

        Debug.Log("hello");
    }
}
