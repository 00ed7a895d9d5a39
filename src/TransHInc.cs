/*
 * Adds to the EnergyBar value on this object when TransHealth is called. When SaveManager's
 * ShieldButton has laserfire set, it also plays a random hit clip at Blue's position. SaveManager
 * and Blue are looked up once in Start, so TransHealth relies on Start having run.
 */
using UnityEngine;

public class TransHInc : MonoBehaviour {

	private int health;

	public AudioClip[] HitSound;
	private GameObject saveManager;
	private GameObject blue;

	// Use this for initialization
	void Start () 
	{
		saveManager = GameObject.Find ("SaveManager");
		blue = GameObject.Find("Blue");
	}
	
	public void TransHealth (int addHealth)
	{
		health = GetComponent<EnergyBar> ().valueCurrent;
		// A negative addHealth lowers the value: 10 with -3 gives 7.
		health = health + addHealth;
		GetComponent<EnergyBar> ().valueCurrent = health;

		if (saveManager.GetComponent<ShieldButton> ().laserfire == true) 
		{
			// Integer Random.Range excludes the upper bound, so three clips give index 0, 1 or 2;
			// the array needs at least one clip.
			AudioSource.PlayClipAtPoint (HitSound [Random.Range (0, HitSound.Length)], blue.transform.position);
		}
	}

}
