using UnityEngine;

/// <summary>
/// The boat camera. It keeps its own rotation and sits desiredDistance behind target along its
/// view, so the target stays straight ahead of it; CamZoomer sets desiredDistance from the zoom
/// scrollbar.
/// </summary>
public class RpgCamera : MonoBehaviour
{
    public Transform target;
    public float desiredDistance = 2500f;

    /// <summary>
    /// Runs after the boat has moved for the frame, as the camera code in sameForRPG does.
    /// </summary>
    void LateUpdate()
    {
        if (target)
        {
            transform.position = target.position - (transform.rotation * Vector3.forward * desiredDistance);
        }
    }
}
