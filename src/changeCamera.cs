/*
 * Moves the player smoothly to a point offset from Destination. MoveToDestination starts the
 * Transition coroutine. Update recomputes endPos every frame, so calling updateX, updateY or
 * updateZ during a move shifts the target that Lerp is heading for. When Transition finishes it
 * sets Arrived, and LateUpdate logs the arrival and clears the flag.
 */
using UnityEngine;
using System.Collections;

public class changeCamera : MonoBehaviour
{
    public Transform player;
    private bool Arrived;
    public float transitionDuration = 2.5f;
    public Transform Destination;
    private Vector3 endPos;

    public float offSetX;
    public float offSetY;
    public float offSetZ;

    public void Update()
    {
        endPos = new Vector3(Destination.position.x + offSetX, Destination.position.y + offSetY, Destination.position.z + offSetZ);
    }

    public void updateX(float value1)
    {
        offSetX = value1;
    }

    public void updateY(float value2)
    {
        offSetY = value2;
    }

    public void updateZ(float value3)
    {
        offSetZ = value3;
    }

    private IEnumerator Transition()
    {
        Debug.Log("travelling to" + Destination);
        float t = 0f;
        Vector3 startingPos = player.position;

        endPos = new Vector3(Destination.position.x + offSetX, Destination.position.y + offSetY, Destination.position.z + offSetZ);

        while (t < 1f)
        {
            // With timeScale 1 and transitionDuration 2.5, t grows by deltaTime/2.5 each frame and
            // reaches 1 after about 2.5 seconds. With timeScale 0, t stops growing.
            t += Time.deltaTime * (Time.timeScale / transitionDuration);
            // Lerp clamps t, so a final step past 1 lands exactly on endPos.
            player.position = Vector3.Lerp(startingPos, endPos, t);
            yield return 0;
        }

        Debug.Log("we have finished traveling");
        Arrived = true;
    }

    public void MoveToDestination()
    {
        Arrived = false;

        endPos = new Vector3(Destination.position.x + offSetX, Destination.position.y + offSetY, Destination.position.z + offSetZ);
        StartCoroutine(Transition());
    }

    void LateUpdate()
    {
        if (Arrived)
        {
            CancelInvoke();
            Debug.Log("we are here....");
            Arrived = false;
        }
    }
}
