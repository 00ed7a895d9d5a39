/*
 * When the Player enters this trigger, sets the x of the camera's follow offset to -3 for a
 * Quad1-tagged trigger or to 4 for a Quad2-tagged one.
 */
using UnityEngine;

public class L5Trigger : MonoBehaviour {
    public GameObject cam;
    
	void OnTriggerEnter(Collider other) {

        if (other.CompareTag("Player") && this.CompareTag("Quad1"))
        {
            cam.GetComponent<CamFollow>().offset.x = -3;
        }
        if (other.CompareTag("Player") && this.CompareTag("Quad2"))
        {
            cam.GetComponent<CamFollow>().offset.x = 4;
        }
    }
}
