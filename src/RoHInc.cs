/*
 * Handles RoHealth messages by adding the amount to this object's EnergyBar value, then plays a
 * random hit clip at Blue when SaveManager's ShieldButton reports laserfire; Start must run first
 * to cache both.
 */
using UnityEngine;

public class RoHInc : MonoBehaviour {
	private int health;
	public AudioClip[] HitSound;
	private GameObject saveManager;
	private GameObject blue;
	
	void Start(){
		saveManager = GameObject.Find ("SaveManager");
		blue = GameObject.Find ("Blue");
	}
	
	public void RoHealth(int addHealth){
		health = GetComponent<EnergyBar>().valueCurrent;
		health = health + addHealth;
		GetComponent<EnergyBar>().valueCurrent = health;

		if (saveManager.GetComponent<ShieldButton>().laserfire)
			// Pick a random Hit sound from the array
			AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], blue.transform.position);
	}
}
