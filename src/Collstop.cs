using UnityEngine;

/// <summary>
/// Sits on the objects tagged Collstop. RayLaser sends Collider(true) every physics step while a
/// scale button is held and Collider(false) otherwise, and this turns the object's collider on or
/// off to match.
/// </summary>
public class Collstop : MonoBehaviour
{
    void Collider(bool on)
    {
        GetComponent<Collider>().enabled = on;
    }
}
