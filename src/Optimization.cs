/*
 * Follows blue each physics step so its trigger travels with that object. When it enters a marker
 * tagged QuadN and named EgroupN, it activates the matching Egroup array; nothing here ever
 * deactivates them again.
 */
using UnityEngine;

public class Optimization : MonoBehaviour {
	public GameObject blue;
	public GameObject[] Egroup1;
	public GameObject[] Egroup2;
	public GameObject[] Egroup3;
	public GameObject[] Egroup4;
	public GameObject[] Egroup5;
	public GameObject[] Egroup6;
	
	void FixedUpdate () {
		if(blue) {
			// Moves only while blue exists; after blue is destroyed, this object stays where it
			// last was.
			transform.position = blue.transform.position;
		}
	}
	
	void OnTriggerEnter(Collider other) {
		// The tag and the name must both match, so a Quad1 object with any other name activates
		// nothing; re-entering a marker simply activates the same group again.
		if(other.gameObject.tag == "Quad1") {
			if(other.gameObject.name == "Egroup1") {
				foreach(GameObject go in Egroup1) {
					go.SetActive(true);
				}
			}
		}
		if(other.gameObject.tag == "Quad2") {
			if(other.gameObject.name == "Egroup2") {
				foreach(GameObject go in Egroup2) {
					go.SetActive(true);
				}
			}
		}
		if(other.gameObject.tag == "Quad3") {
			if(other.gameObject.name == "Egroup3") {
				foreach(GameObject go in Egroup3) {
					go.SetActive(true);
				}
			}
		}
		if(other.gameObject.tag == "Quad4") {
			if(other.gameObject.name == "Egroup4") {
				foreach(GameObject go in Egroup4) {
					go.SetActive(true);
				}
			}
		}
		if(other.gameObject.tag == "Quad5") {
			if(other.gameObject.name == "Egroup5") {
				foreach(GameObject go in Egroup5) {
					go.SetActive(true);
				}
			}
		}
		if(other.gameObject.tag == "Quad6") {
			if(other.gameObject.name == "Egroup6") {
				foreach(GameObject go in Egroup6) {
					go.SetActive(true);
				}
			}
		}
	}
}
