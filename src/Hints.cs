/*
 * Runs a tutorial on scene index 3 that pauses time until sin1 closes some[0]. When some[1]
 * becomes active, it pauses again and shows some[2]. sin2 to sin4 step through some[2] to some[4],
 * then resume time and destroy the tutorial.
 */
using UnityEngine;

public class Hints : MonoBehaviour {


	public GameObject[] some;
	public bool sin = true;

	void FixedUpdate ()
	{
		// FixedUpdate is not called while the time scale is 0, so these checks resume only after a
		// button sets it back to 1.
		if (sin && Application.loadedLevel == 3) {
			Time.timeScale = 0;
		}
		
		if (some [1].activeInHierarchy) 
		{
			some [2].SetActive (true);
			Time.timeScale = 0;
		}
		
	}
	public void sin1()
	{
		some [0].SetActive (false);
		Time.timeScale = 1;
		sin = false;
	}
	public void sin2()
	{
		some [2].SetActive (false);
		some [3].SetActive (true);
	}
	public void sin3()
	{
		some [3].SetActive (false);
		some [4].SetActive (true);
	}
	public void sin4()
	{
		some [4].SetActive (false);
		Time.timeScale = 1;
		Destroy (gameObject);
	}
}
