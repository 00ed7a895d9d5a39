/*
 * Handles a pickup's collision. The pickup's tag, or its name for Book and Art, decides which
 * scene counter goes up, which HitSound clip plays at Blue's position, and whether the object goes
 * back to the Lasers pool or is destroyed. Start caches SaveManager and Blue by name, so both must
 * exist before any collision. Every branch that plays a sound first reads ShieldButton.laserfire
 * on SaveManager.
 */
using UnityEngine;

public class CoinAnim : MonoBehaviour
{
	/// <summary>
	/// Needs at least three clips: index 0 for coins, 1 for gems, and 2 for keys, items, Book and
	/// Art.
	/// </summary>
	public AudioClip[] HitSound;
	
	private GameObject saveManager;
	private GameObject blue;

	public void Start()
	{
		saveManager = GameObject.Find ("SaveManager");
		blue = GameObject.Find ("Blue");
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// Gems touching Player add one to the Diamond bar, while Gems touching Enemy only play the
		// sound. In both cases the object is despawned to the Lasers pool rather than destroyed.
		if(collision.gameObject.CompareTag("Player") && CompareTag("Gems"))
		{
			GameObject.Find("Diamond").GetComponent<EnergyBar>().valueCurrent++;
			if (saveManager.GetComponent<ShieldButton>().laserfire)
			{
				AudioSource.PlayClipAtPoint (HitSound [1], blue.transform.position);
			}
			PoolManager.Pools ["Lasers"].Despawn (gameObject.transform);
		}
		else if(collision.gameObject.CompareTag("Enemy") && CompareTag("Gems"))
		{
			if (saveManager.GetComponent<ShieldButton>().laserfire)
			{
				AudioSource.PlayClipAtPoint (HitSound [1], blue.transform.position);
			}
			PoolManager.Pools ["Lasers"].Despawn (gameObject.transform);
		}
		
		// A Coin touching Player adds one to the Coins bar and is destroyed. A Coin touching Enemy
		// is despawned to the Lasers pool instead.
		if(collision.gameObject.CompareTag("Player") && CompareTag("Coin"))
		{
			GameObject.Find("Coins").GetComponent<EnergyBar>().valueCurrent++;
			if (saveManager.GetComponent<ShieldButton>().laserfire)
			{
				AudioSource.PlayClipAtPoint (HitSound [0], blue.transform.position);
			}
			Destroy (gameObject);
		}
		else if(collision.gameObject.CompareTag("Enemy") && CompareTag("Coin"))
		{
			if (saveManager.GetComponent<ShieldButton>().laserfire)
			{
				AudioSource.PlayClipAtPoint (HitSound [0], blue.transform.position);
			}
			PoolManager.Pools ["Lasers"].Despawn (gameObject.transform);
		}
		
		// A Key changes no counter; it only plays clip 2 and is destroyed.
		if(collision.gameObject.CompareTag("Player") && CompareTag("Key"))
		{
			if (saveManager.GetComponent<ShieldButton>().laserfire)
			{
				AudioSource.PlayClipAtPoint (HitSound [2], blue.transform.position);
			}
			Destroy (gameObject);
		}
				
		if(collision.gameObject.CompareTag("Player") && CompareTag("Item"))
		{
			GameObject.Find ("AGActivator").SendMessage ("AGA", true);
			if (saveManager.GetComponent<ShieldButton>().laserfire)
			{
				AudioSource.PlayClipAtPoint (HitSound [2], blue.transform.position);
			}
			// Destroys the whole hierarchy from the root, not only this object.
			Destroy (transform.root.gameObject);
		}

		// Book and Art are matched by name, not tag, so these checks run whatever the tag checks
		// above did. Each adds 1000 to the ScoreManager bar.
		if(collision.gameObject.CompareTag("Player") && gameObject.name == "Book")
		{
			GameObject.Find ("ScoreManager").GetComponent<EnergyBar> ().valueCurrent += 1000;
			if (saveManager.GetComponent<ShieldButton>().laserfire)
			{
				AudioSource.PlayClipAtPoint (HitSound [2], blue.transform.position);
			}
			Destroy (gameObject);
		}
		
		if(collision.gameObject.CompareTag("Player") && gameObject.name == "Art")
		{
			GameObject.Find ("ScoreManager").GetComponent<EnergyBar> ().valueCurrent += 1000;
			if (saveManager.GetComponent<ShieldButton>().laserfire)
			{
				AudioSource.PlayClipAtPoint (HitSound [2], blue.transform.position);
			}
			Destroy (gameObject);
		}
	}
}
