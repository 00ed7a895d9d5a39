/*
 * Gathers and releases Player objects near blueStay, but only while the RayWorld on this object
 * has Enablers[8] set; until then, Stay and NoStay requests stay pending. Gathered objects are
 * parented to blueStay and lose their Rigidbody, so they move only with the parent. Releasing
 * unparents them and gives each a new Rigidbody with drag 1 and frozen rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class StayOnReflector : MonoBehaviour {
	public GameObject blueStay;
	private bool staying;
	private bool nostaying;
	private List<GameObject> players = new List<GameObject>();
	public float radius = 200;

	void FixedUpdate () {
		if(staying && gameObject.GetComponent<RayWorld>().Enablers[8] == true) {
			Collider[] nearby = Physics.OverlapSphere(blueStay.transform.position, radius);
			for(int i = 0; i < nearby.Length; i++) {
				if(nearby[i].gameObject.tag == "Player") {
					if(!players.Contains(nearby[i].gameObject)) {
						players.Add(nearby[i].gameObject);
					}
				}
			}
			foreach(GameObject gs in players) {
				if(gs) {
					Vector3 stayHere = gs.transform.position;
					// SetParent with worldPositionStays set to false keeps the old local values
					// and moves the object, so its world position is restored on the next line.
					gs.transform.SetParent(blueStay.transform, false);
					gs.transform.position = stayHere;
					gs.transform.localRotation = Quaternion.identity;
					Destroy(gs.GetComponent<Rigidbody>());
				}
			}
			// The flag is cleared only inside the Enablers check, so a request made early is
			// carried out as soon as the check passes.
			staying = false;
		}
		if(nostaying && gameObject.GetComponent<RayWorld>().Enablers[8] == true) {
			foreach(GameObject gs in players) {
				if(gs) {
					gs.transform.parent = null;
					// The new Rigidbody does not keep the removed one's settings, so drag and
					// constraints are set again here.
					gs.AddComponent<Rigidbody>();
					gs.GetComponent<Rigidbody>().drag = 1;
					gs.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
				}
			}
			players.Clear();
			nostaying = false;
		}
	}
	
	void OnDrawGizmosSelected() {
		Gizmos.color = Color.yellow;
	    Gizmos.DrawSphere(blueStay.transform.position, radius); //get the characters position.
	}
	
	void Stay(bool on) {
		staying = on;
	}
	
	void NoStay(bool on) {
		nostaying = on;
	}
}
