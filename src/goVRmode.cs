using System.Collections;
using UnityEngine;
using UnityEngine.XR;

public class goVRmode : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SwitchToVR());
    }

    // Update is called once per frame
    void Update()
    {
    }

    // sets VR mode

    IEnumerator SwitchToVR()
    {
        string desiredDevice = ("cardboard");
        // Case-insensitive check, so the device is loaded only when a different one is active.
        if (string.Compare(XRSettings.loadedDeviceName, desiredDevice, true) != 0)
        {
            XRSettings.LoadDeviceByName(desiredDevice);
            // Device loading completes on the next frame, so XR is enabled only after waiting one
            // frame.
            yield return null;
        }
        XRSettings.enabled = true;
    }
}
