/*
 * Sends BoatBlock(false) to blue and shooter when a Boat-tagged collider enters this trigger, and
 * BoatBlock(true) when it leaves, but only while this object is tagged Key.
 */
using UnityEngine;

public class BoatBlocker : MonoBehaviour {
	public GameObject blue;
	public GameObject shooter;

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Boat") {
			if(gameObject.tag == "Key") {
				blue.SendMessage("BoatBlock", false);
				shooter.SendMessage("BoatBlock", false);
			}
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.gameObject.tag == "Boat") {
			if(gameObject.tag == "Key") {
				blue.SendMessage("BoatBlock", true);
				shooter.SendMessage("BoatBlock", true);
			}
		}
	}
}
