/*
 * Turns a focus virtual camera object on or off through BeginFocus and StopFocus.
 */
using UnityEngine;

public class CameraFocuser : MonoBehaviour
{
    public GameObject focusVirtualCam;

    // Use this for initialization
    void Start()
    {

    }

    public void BeginFocus()
    {
        focusVirtualCam.SetActive(true);
    }

    public void StopFocus()
    {
        focusVirtualCam.SetActive(false);
    }

}
