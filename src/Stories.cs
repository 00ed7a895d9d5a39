using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Unlocks story buttons in som once the first one is interactable; som needs three entries.
/// </summary>
public class Stories : MonoBehaviour {

public GameObject[] som;
public int i = 1;
private bool checking = true;
// if level number1 per world has been passed then Story 2 is interactable
	void FixedUpdate () {
      // checking keeps this from starting more coroutines once UnlockThirdStory has run, though a
      // few may start during its 0.1 second wait.
      if ((checking == true) && (som [0].GetComponent <Button> ().interactable == true)) {
        som [1].GetComponent <Button> ().interactable = true;
        StartCoroutine (UnlockThirdStory ());
      }
	}

  IEnumerator UnlockThirdStory () {
    yield return new WaitForSeconds (0.1f);
    // if 100+ levels of previous world has been played then all the stories for the next world become intractable
    if (i >= 100) {
      som [2].GetComponent <Button> ().interactable = true;
    }
    checking = false;
  }
}
