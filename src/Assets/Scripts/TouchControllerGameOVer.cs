using UnityEngine;
using UnityEngine.SceneManagement;

//Sets previous screen touch to false when the touch phase ends in the Game Over screen
public class TouchControllerGameOVer : MonoBehaviour
{
    //Standard start
    void Start()
    {
    }

    //Happens every tick
    void Update()
    {
        //For everytouch in the scene
        foreach (Touch touch in Input.touches)
        {
            //If the touch on phone
            if (touch.phase == TouchPhase.Began)
            {
                App.previousScreenTouch = false;
            }
        }

    }
}
