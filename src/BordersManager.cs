/*
 * Handles whatever hits the border. The object named Blue brings up the death screen, while other
 * Player-tagged objects and enemies are destroyed, and coins and gems go back to the Lasers pool.
 */
using UnityEngine;

public class BordersManager : MonoBehaviour {

	public GameObject deadUi;

	void OnCollisionEnter(Collision collision) 
	{
		if (collision.gameObject.name == "Blue") 
		{
			deadUi.SetActive (true);
		}
		// The name check keeps Blue out of this branch, so Blue only turns deadUi on.
		if (collision.gameObject.tag == "Player" && collision.gameObject.name!="Blue") 
		{
			Destroy (collision.gameObject);
		}
		if (collision.gameObject.tag == "Coin") 
		{
			PoolManager.Pools ["Lasers"].Despawn (collision.transform);
		}
		if (collision.gameObject.tag == "Gems") 
		{
			PoolManager.Pools ["Lasers"].Despawn (collision.transform);
		}
		if (collision.gameObject.tag == "Enemy") 
		{
			Destroy (collision.gameObject);
		}
	}
}
