/*
 * When the child transform no longer exists, turns each jailer's parent into a free Player by
 * retagging it, enabling its animation and weapon, giving it physics and detaching it, and then
 * destroys this object.
 */
using UnityEngine;

public class Jailers : MonoBehaviour {
	public GameObject[] jailer;
	public Transform child;
	
	void FixedUpdate () {
		if(child == null) {
			foreach(GameObject go in jailer) {
				go.transform.parent.tag = "Player";
				go.GetComponent<Animation>().enabled = true;
				go.GetComponentInChildren<WeaponLauncher>().enabled = true;
				go.transform.parent.GetComponent<SphereCollider>().enabled = true;
				go.transform.parent.GetComponent<Rigidbody>().isKinematic = false;
				go.transform.parent.transform.parent = null;
				Destroy(gameObject);
			}
		}
	}
}
