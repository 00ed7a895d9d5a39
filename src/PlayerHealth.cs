using UnityEngine;

public class PlayerHealth : MonoBehaviour {
	public AudioClip[] HitSound;
	private GameObject saveManager;
	
	public int health = 100;
	
	void Start(){
		saveManager = GameObject.Find ("SaveManager");
	}

	public void ApplyDamages (int damage){
		// The damage argument is ignored; each hit always removes 5.
		health = health - 5;
		// At 0 or below the hero, Blue, is destroyed.
		if (health <= 0) {
			Destroy (GameObject.Find("Blue"));
		}	
		GetComponent<EnergyBar>().valueCurrent = health;
	}
	
	public void ApplyHealth(int addHealth){
		// Reads the bar first so changes made through the bar are not overwritten.
		health = GetComponent<EnergyBar>().valueCurrent;
		health = health + addHealth;
		GetComponent<EnergyBar>().valueCurrent = health;

		if (saveManager.GetComponent<ShieldButton>().laserfire)
			// Pick a random Hit sound from the array
			AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], Camera.main.transform.position);
	}
}
