/*
 * Sits on pickups and branches on this object's own tag when something enters its trigger. A
 * player picking up a gem or coin adds one to the Diamond or Coins bar, then hands the object to
 * Diamonds to disable. An enemy touching one disables it without counting. Keys and items play the
 * key clip and destroy themselves, and an item also messages AGActivator.
 */
using UnityEngine;

public class GemsCollector : MonoBehaviour 
{
	private int Gems;
	public AudioClip key;

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Player") && CompareTag ("Gems")) 
		{
			// Read, add one, write back: a count of 4 becomes 5.
			Gems = GameObject.Find("Diamond").GetComponent<EnergyBar>().valueCurrent;
			GameObject.Find("Diamond").GetComponent<EnergyBar>().valueCurrent = Gems + 1;
			GameObject.Find ("Diamonds").SendMessage ("Disable", gameObject);
		} 
		else if (other.CompareTag ("Enemy") && CompareTag ("Gems"))
		{
			GameObject.Find ("Diamonds").SendMessage ("Disable", gameObject);
		}

		if (other.CompareTag ("Player") && CompareTag ("Coin")) 
		{
			GameObject.Find("Coins").GetComponent<EnergyBar>().valueCurrent ++;
			GameObject.Find ("Diamonds").SendMessage ("DisableCoin", gameObject);
		} 
		else if (other.CompareTag ("Enemy") && CompareTag ("Coin"))
		{
			GameObject.Find ("Diamonds").SendMessage ("DisableCoin", gameObject);
		}

		if (other.CompareTag ("Player") && CompareTag ("Key")) 
		{
			// PlayClipAtPoint plays on its own temporary object, so the sound continues after this
			// object is destroyed.
			AudioSource.PlayClipAtPoint (key, transform.position);
			Destroy (gameObject);
		} 

		if (other.CompareTag ("Player") && CompareTag ("Item")) 
		{
			GameObject.Find ("AGActivator").SendMessage ("AGA", true);
			AudioSource.PlayClipAtPoint (key, Camera.main.transform.position);
			// Destroys the whole root hierarchy, not only this object.
			Destroy (transform.root.gameObject);
		} 
	}
}
