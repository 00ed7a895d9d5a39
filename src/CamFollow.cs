using UnityEngine;

/// <summary>
/// Camera that follows target at target + offset. CamTrigger, CamL3Trigger and L5Trigger change
/// offset.x and offset.y as the Player moves through their zones, and FollowDecoy swaps target to
/// the player on the level map.
/// </summary>
public class CamFollow : MonoBehaviour
{
    public GameObject target;
    public Vector3 offset;

    private float interpVelocity;
    private Vector3 targetPos;

    void FixedUpdate()
    {
        if (target)
        {
            // The offset is part of the goal, so the camera settles exactly on target + offset.
            Vector3 targetDirection = (target.transform.position + offset - transform.position);

            // Same easing as CamUpper: speed scales with distance, so the camera slows as it
            // closes in.
            interpVelocity = targetDirection.magnitude * 5f;

            targetPos = transform.position + (targetDirection.normalized * interpVelocity * Time.deltaTime);

            // Blends a quarter of the way each physics step, smoothing on top of the
            // distance-scaled move.
            transform.position = Vector3.Lerp(transform.position, targetPos, 0.25f);
        }
    }
}
