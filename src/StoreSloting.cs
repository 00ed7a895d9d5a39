/*
 * Prints a console message each physics step while slot is active.
 */
using UnityEngine;

public class StoreSloting : MonoBehaviour 
{
	public GameObject slot;

	void FixedUpdate()
	{
		if(slot.activeSelf)
		{
			print ("Hugh");
		}
	}
}
