using UnityEngine;
using UnityEngine.SceneManagement;

//Used to convert mouse input into touch input
public class TouchController : MonoBehaviour
{
    private Camera mainCamera;
    public LayerMask touchInputLayerMask;
    public GameObject particle;
    //Standard start
    void Start()
    {
        mainCamera = GetComponent<Camera>();
    }

    //Happens every tick
    void Update()
    {
        //For everytouch in the scene
        foreach (Touch touch in Input.touches)
        {
            // Camera.main is used here, not mainCamera.
            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
            // A zero direction makes the raycast test only the point under the touch, so it hits
            // the collider there through the canvas.
            RaycastHit2D hit = Physics2D.Raycast(touchPosition, Vector2.zero);
            //The raycast allows the touch to pierce the canvas and hit the board tiles
                if (hit.collider != null) {
                    // This runs for every touch phase on every frame, so TouchedTile must allow
                    // repeated calls on the same tile.
                    hit.collider.gameObject.SendMessage("TouchedTile");
                }
        }

    }
}
