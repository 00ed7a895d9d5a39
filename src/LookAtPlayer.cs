/*
 * Turns this object toward its player target each physics step and enables the parent's Animation
 * while a target exists. Once the target is gone, it sets the rootP AI back to Idle and stops that
 * animation. Some tags and names are exempt from these steps.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour {
	public Transform player;
	public Transform rootP;

	void FixedUpdate () {
		if (player != null) 
		{
			transform.LookAt (player);
			if(rootP != null && rootP.gameObject.tag != "Player" && gameObject.tag != "Crate")transform.parent.GetComponent<Animation>().enabled = true;
		} else if ( rootP != null && rootP.name != "Blue" && gameObject.tag != "Crate")
		{
			rootP.GetComponent<AIBehavior.AIBehaviors>().ChangeActiveStateByName("Idle");
			if(rootP.gameObject.tag != "Player")transform.parent.GetComponent<Animation>().enabled = false;
		}
    }
}
