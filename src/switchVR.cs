/*
 * Switches rendering between the daydream XR device and ordinary flat rendering. Start begins in
 * 2D. turnOnVR and turnOn2D each start a coroutine that loads a device by name, waits a frame, and
 * then either enables XR or resets the cameras.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.XR;

public class switchVR : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        turnOn2D();
    }

    public void turnOn2D()
    {
        StartCoroutine(SwitchTo2D());
    }

    public void turnOnVR()
    {
        StartCoroutine(SwitchToVR());
    }

    // sets Daydream mode

    IEnumerator SwitchToVR()
    {
        string desiredDevice = ("daydream");
        if (string.Compare(XRSettings.loadedDeviceName, desiredDevice, true) != 0)
        {
            XRSettings.LoadDeviceByName(desiredDevice);
            // The device loads at the end of the frame, so XRSettings.enabled is set only after
            // yielding.
            yield return null;
        }
        XRSettings.enabled = true;
    }


    // sets Unity 2D back on

    IEnumerator SwitchTo2D()
    {
        XRSettings.LoadDeviceByName("");
        yield return null;
        ResetCameras();

    }


    // reset camera
    void ResetCameras()
    {
        for (var i = 0; i < Camera.allCameras.Length; i++)
        {
            Camera cam = Camera.allCameras[i];

            // Only enabled cameras that target a stereo eye are reset. Their local pose is zeroed
            // so that no tracked offset remains in 2D.
            if (cam.enabled && cam.stereoTargetEye != StereoTargetEyeMask.None)
            {
                cam.transform.localPosition = Vector3.zero;
                cam.transform.localRotation = Quaternion.identity;
            }
        }
    }
}
