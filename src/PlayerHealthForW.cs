using UnityEngine;

public class PlayerHealthForW : MonoBehaviour {
	public AudioClip[] HitSound;
	private GameObject saveManager;
	private GameObject blue;

	public void Start() {
		saveManager = GameObject.Find("SaveManager");
		blue = GameObject.Find("Blue");
	}

	public void ApplyDamages(int damage) {
		// Blue is destroyed only if the bar was already at 0 or below before this hit; the damage
		// is subtracted afterwards.
		if(GetComponent<EnergyBar>().valueCurrent <= 0) {
			Destroy(blue);
		}
		GetComponent<EnergyBar>().valueCurrent -= damage;
	}

	public void ApplyHealth(int addHealth) {
		// Each point of addHealth adds 20 to the bar, so an argument of 2 gives 40.
		GetComponent<EnergyBar>().valueCurrent += addHealth * 20;
		if(saveManager.GetComponent<ShieldButton>().laserfire) {
			AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], blue.transform.position);
		}
	}
}
