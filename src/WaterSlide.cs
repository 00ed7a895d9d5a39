/*
 * Switches ship between free physics and held-flat physics while a Player is inside this
 * Item-tagged trigger.
 */
using UnityEngine;

public class WaterSlide : MonoBehaviour
{
    public GameObject ship;




    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && gameObject.CompareTag("Item"))
        {
            ship.GetComponent<Rigidbody>().mass = 100;
            ship.GetComponent<Rigidbody>().drag = 0;
            ship.GetComponent<Rigidbody>().useGravity = true;
            ship.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            // The None assignment is replaced at once. The result frees Z rotation and all
            // positions, so the ship can fall and tip about Z.
            ship.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && gameObject.CompareTag("Item"))
        {
            // Leaving restores the held state: drag 8, no gravity, and Y position and all rotation
            // frozen.
            ship.GetComponent<Rigidbody>().mass = 1;
            ship.GetComponent<Rigidbody>().drag = 8;
            ship.GetComponent<Rigidbody>().useGravity = false;
            ship.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
        }
    }



}
