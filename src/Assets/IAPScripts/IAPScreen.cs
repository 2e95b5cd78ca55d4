using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows and hides the purchase panel. showUp and goBack both need Start to have run first, since
/// anim is only assigned there.
/// </summary>
public class IAPScreen : MonoBehaviour {

    public Image panel;
    Animation anim;
    // Use this for initialization
	void Start () {
        anim = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void showUp ()
    {
        //Enable the panel so that we can see it.
        panel.enabled = true;
        anim.Play("IAPModalAnimation");
    }

    public void goBack ()
    {
        //Disable the panel so that it is not on top of our game.
        panel.enabled = false;
        anim.Play("IAPModalGoBackAnim");
    }
}
