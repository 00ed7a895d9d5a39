/*
 * Keeps StayReflector on this object's position every physics step.
 */
using UnityEngine;

public class StayHolder : MonoBehaviour
{

    public GameObject StayReflector;

    void FixedUpdate()
    {
        StayReflector.transform.position = transform.position;
    }
}
