/*
 * Runs tutorial steps for scene index 11, held in some. Each physics step it removes itself once
 * some[9] or some[10] is active. While sin is set and some[8] is active, it pauses time and
 * PeopleMoveS movement. When some[7] appears, it pauses and opens some[2]. some1 and some2 walk
 * some[0] and some[1] and then resume; some3 to some7 walk some[2] to some[6], then resume and
 * destroy the tutorial.
 */
using UnityEngine;

public class HintsW : MonoBehaviour {


	public GameObject[] some;
	public bool sin = true;
	private GameObject peopleMove;
	// Use this for initialization
	void Start ()
	{
		if (GameObject.Find ("PeopleMoveS")) 
		{
			peopleMove = GameObject.Find ("PeopleMoveS");
		}
	}
	
	void FixedUpdate ()
	{
		if (Application.loadedLevel == 11) 
		{
			if ((some [9].activeInHierarchy || some [10].activeInHierarchy) == true) 
			{
				some [11].SetActive (false);
				// Deactivating stops further FixedUpdate calls at once, whereas Destroy only takes
				// effect at the end of the frame.
				gameObject.SetActive (false);
				Destroy (gameObject);
			}
		}

		if (sin && Application.loadedLevel == 11 && some [8].activeInHierarchy == true) 
		{
			if (peopleMove != null) 
			{
				peopleMove.GetComponent<PeopleMoveS> ().movement = false;
			}
			Time.timeScale = 0;

		}
		if (Application.loadedLevel== 11 && some [7].activeInHierarchy == true) 
		{
			some [2].SetActive (true);
			if (peopleMove != null) 
			{
				peopleMove.GetComponent<PeopleMoveS> ().movement = false;
			}
			Time.timeScale=0;
		}
	}
	public void some1()
	{
		some [0].SetActive (false);
		some [1].SetActive (true);
	}
	public void some2()
	{
		some [1].SetActive (false);
		Time.timeScale = 1;
		if (peopleMove != null) 
		{
			peopleMove.GetComponent<PeopleMoveS> ().movement = true;
		}
		// Clearing sin stops the some[8] check from pausing again.
		sin = false;
	}
	public void some3()
	{
		some [2].SetActive (false);
		some [3].SetActive (true);
	}
	public void some4()
	{
		some [3].SetActive (false);
		some [4].SetActive (true);
	}
	public void some5()
	{
		some [4].SetActive (false);
		some [5].SetActive (true);
	}
	public void some6()
	{
		some [5].SetActive (false);
		some [6].SetActive (true);
	}
	public void some7()
	{
		some [6].SetActive (false);
		Time.timeScale = 1;
		if (peopleMove != null) 
		{
			peopleMove.GetComponent<PeopleMoveS> ().movement = true;
		}
		Destroy (gameObject);
	}

	public void boatb1()
	{
		// A destroyed Unity object compares as false, so this skips some[0] once boatb2 has
		// removed it.
		if (some [0]) 
		{
			some [0].SetActive (true);
		}
	}
	public void boatb2()
	{

		Destroy (some [0]);
		Destroy (some [1]);
		Destroy (some [2]);
	}
}
