/*
 * Drives a two-part story dialogue on UI objects held in one array. Stories narrates the opening
 * lines into story[1] on a timer, then shows story[4] and story[5]. After that, each Next call
 * plays one numbered step in its own coroutine, which rewrites the Text of story[4] or story[5]
 * and advances i when it ends. Continue sends LevelsUnlockNumber to the SaveManager object and
 * loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class StoryStart : MonoBehaviour {

	public GameObject[] story;
	/// <summary>
	/// The current step for Next, from 1 to 9. Only the StepN coroutines change it. The value 9
	/// matches no branch, so Next then does nothing.
	/// </summary>
	private int i=1;

	public void Next()
	{
		// The branches are separate ifs, not else-if, yet a call runs at most one. That holds
		// because i changes only inside a coroutine, after its first 3-second wait, and never
		// within this call.
		if (i == 1) {
			// Each branch hides story[6] and story[7] at its start, and its step re-shows them at
			// the end. So they stay off while a step's lines are still playing.
			story [0].SetActive (false);
			story [1].SetActive (false);
			story [2].SetActive (true);
			story [3].SetActive (true);
			story [6].SetActive (false);
			story [7].SetActive (false);
			story [4].GetComponent<Text> ().text = "Where were you?";
			StartCoroutine (Step1 ());		
		}

		if (i == 2) {
			story [6].SetActive (false);
			story [7].SetActive (false);
			story [5].GetComponent<Text> ().text = "What happened to you?";
			StartCoroutine (Step2 ());		
		}

		if (i == 3) {
			story [6].SetActive (false);
			story [7].SetActive (false);
			// story[5] is cleared here so the reply left by Step2 does not stay on screen beside
			// the new line.
			story [5].GetComponent<Text> ().text = string.Empty;
			story [4].GetComponent<Text> ().text = "We tried to fight back,using our powers.";
			StartCoroutine (Step3 ());		
		}
		if (i == 4) {
			story [6].SetActive (false);
			story [7].SetActive (false);
			story [4].GetComponent<Text> ().text = "Most of them left.";
			StartCoroutine (Step4 ());		
		}
		if (i == 5) {
			story [6].SetActive (false);
			story [7].SetActive (false);
			story [4].GetComponent<Text> ().text = "Few of them went below our grounds.";
			StartCoroutine (Step5 ());		
		}
		if (i == 6) {
			story [6].SetActive (false);
			story [7].SetActive (false);
			story [4].GetComponent<Text> ().text = "You are our only hope now.";
			StartCoroutine (Step6 ());		
		}
		if (i == 7) {
			story [6].SetActive (false);
			story [7].SetActive (false);
			story [4].GetComponent<Text> ().text = "First go below our grounds,";
			StartCoroutine (Step7 ());		
		}
		if (i == 8) {
			story [6].SetActive (false);
			story [7].SetActive (false);
			story [5].GetComponent<Text> ().text = string.Empty;
			story [4].GetComponent<Text> ().text = "Here, take my TransRoScale powers.";
			StartCoroutine (Step8 ());		
		}
	}

	public void Continue()
	{
		// Sends the value 1 as LevelsUnlockNumber to the object named SaveManager. story[10] is
		// then activated just before scene 1 loads.
		GameObject.Find ("SaveManager").SendMessage ("LevelsUnlockNumber",1);
		story [10].SetActive (true);
		Application.LoadLevel (1);
	}

	public void Stories()
	{
		story [2].SetActive (false);
		story [3].SetActive (false);
		story [0].GetComponent<Text> ().text = string.Empty;
		story [1].GetComponent<Text> ().text = "we've spent years decoding those books,";
		StartCoroutine (NarrateStory ());
	}

	/// <summary>
	/// Six lines, three seconds apart. The first is set by Stories at 0 s and the sixth shows at 15
	/// s. At 18 s story[0] reads "i will." and story[4] and story[5] appear.
	/// </summary>
	private IEnumerator NarrateStory()
	{
		yield return new WaitForSeconds (3f);
		story [1].GetComponent<Text> ().text = "to learn how to use TransRoScale powers.";
		yield return new WaitForSeconds (3f);
		story [1].GetComponent<Text> ().text = "now you must go to their own places.";
		yield return new WaitForSeconds (3f);
		story [1].GetComponent<Text> ().text = "before they learn,how to use those powers.";
		yield return new WaitForSeconds (3f);
		story [1].GetComponent<Text> ().text = "eliminate all of them,";
		yield return new WaitForSeconds (3f);
		story [1].GetComponent<Text> ().text = "Save our people,bring back our things.";
		yield return new WaitForSeconds (3f);
		story [0].GetComponent<Text> ().text = "i will.";
		story [4].SetActive (true);
		story [5].SetActive (true);

	}

	/// <summary>
	/// Each StepN sets i to N+1 only after its last line. The step cannot advance early.
	/// </summary>
	private IEnumerator Step1()
	{
		yield return new WaitForSeconds (3f);
		story [5].GetComponent<Text> ().text = "I went to the forest.";
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = string.Empty;
		story [6].SetActive (true);
		story [7].SetActive (true);
		i = 2;

	}
	private IEnumerator Step2()
	{
		yield return new WaitForSeconds (3f);
		story [5].GetComponent<Text> ().text = "what happened to our people?";
		yield return new WaitForSeconds (3f);
		story [5].GetComponent<Text> ().text = "they are not moving.";
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "Others took help of the witchers.";		
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "They defeated us,";
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "Took away everthing from us.";
		story [6].SetActive (true);
		story [7].SetActive (true);
		i = 3;
	}
	private IEnumerator Step3()
	{
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "But the witchers cast a spell on us.";
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "They made us unable to move.";
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "I'm wounded,luckily i escaped.";
		story [6].SetActive (true);
		story [7].SetActive (true);
		i = 4;

	}
	private IEnumerator Step4()
	{
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "They took our people,";
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "our TransRoScale powers,";
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "our books,";
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "our things.";
		story [6].SetActive (true);
		story [7].SetActive (true);
		i = 5;

	}
	/// <summary>
	/// The shortest step: one line after 3 s, so i becomes 6 three seconds after Next.
	/// </summary>
	private IEnumerator Step5()
	{
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "to retrieve remaining things.";
		story [6].SetActive (true);
		story [7].SetActive (true);
		i = 6;

	}
	private IEnumerator Step6()
	{
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "only you can save our people.";
		yield return new WaitForSeconds (3f);
		story [5].GetComponent<Text> ().text = "i will.";
		yield return new WaitForSeconds (3f);
		story [5].GetComponent<Text> ().text = "tell me what i need to do now?";
		story [6].SetActive (true);
		story [7].SetActive (true);
		i = 7;

	}
	private IEnumerator Step7()
	{
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "eliminate all of them";
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "and take control of our land.";
		story [6].SetActive (true);
		story [7].SetActive (true);
		i = 8;

	}
	/// <summary>
	/// The final step shows story[8] and story[9] instead of story[6] and story[7]. It leaves i at
	/// 9, which no branch of Next handles.
	/// </summary>
	private IEnumerator Step8()
	{
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "use them wisely & maintain your health.";
		yield return new WaitForSeconds (3f);
		story [4].GetComponent<Text> ().text = "Good luck.";
		story [8].SetActive (true);
		story [9].SetActive (true);
		i = 9;

	}

}
