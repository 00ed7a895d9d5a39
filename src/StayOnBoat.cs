/*
 * A Stay message gathers every Player-tagged collider within radius of blueStay and parents those
 * objects to blueStay, raising their drag to 100. NoStay unparents them, restores drag 1, forgets
 * them and disables this component. Each request is handled once, in the next physics step.
 */
using UnityEngine;
using System.Collections.Generic;

public class StayOnBoat : MonoBehaviour {
	public GameObject blueStay;
	private bool staying;
	private bool nostaying;
	private List<GameObject> players = new List<GameObject>();
	public float radius = 200;
	
	void FixedUpdate () {
		if(staying) {
			Collider[] nearby = Physics.OverlapSphere(blueStay.transform.position, radius);
			for(int i = 0; i < nearby.Length; i++) {
				if(nearby[i].gameObject.tag == "Player") {
					// The list check skips objects that have several colliders in the sphere or
					// were already gathered by an earlier Stay.
					if(!players.Contains(nearby[i].gameObject)) {
						players.Add(nearby[i].gameObject);
					}
				}
			}
			foreach(GameObject gs in players) {
				if(gs) {
					Vector3 stayHere = gs.transform.position;
					gs.transform.parent = blueStay.transform;
					gs.transform.position = stayHere;
					// Resets each rider's rotation to match blueStay's orientation.
					gs.transform.localRotation = Quaternion.identity;
					gs.GetComponent<Rigidbody>().drag = 100;
				}
			}
			staying = false;
		}
		if(nostaying) {
			foreach(GameObject gs in players) {
				if(gs) {
					gs.transform.parent = null;
					gs.GetComponent<Rigidbody>().drag = 1;
				}
			}
			players.Clear();
			nostaying = false;			
			
			// After release, the component switches itself off, so a later Stay only sets the flag
			// and nothing runs until the component is re-enabled.
			GetComponent<StayOnBoat>().enabled = false;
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
