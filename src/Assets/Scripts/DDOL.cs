using UnityEngine;

//Do not destroy on load script
//Keeps the app object alive between scenes
public class DDOL : MonoBehaviour
{
    private void Awake()
    {
        // DontDestroyOnLoad keeps the whole GameObject, with all its components and children,
        // alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
        Debug.Log("DDOL"+gameObject.name);
    }
}
