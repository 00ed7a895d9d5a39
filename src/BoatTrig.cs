/*
 * Shows boatUI while a Player-tagged object is inside this trigger, and hides it when that object
 * leaves.
 */
using UnityEngine;

public class BoatTrig : MonoBehaviour 
{
	public GameObject boatUI;

	void OnTriggerEnter (Collider other) 
	{
		if (other.gameObject.tag == "Player") 
		{
			boatUI.SetActive (true);
		}
	}

	void OnTriggerExit (Collider other) 
	{
		if (other.gameObject.tag == "Player") 
		{
			boatUI.SetActive (false);
		}
	}
}
