/*
 * Component with empty Start and Update, so it has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableButton : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
