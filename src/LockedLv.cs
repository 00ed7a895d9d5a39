using UnityEngine;
using UnityEngine.UI;

public class LockedLv : MonoBehaviour {
  public GameObject level;
  public GameObject enter;
  public GameObject locked;
// if level button is interactable then level enter button becomes visible and locked button is hidden
  void FixedUpdate () {
    if (level.GetComponent<Button> ().interactable == true) {
      enter.SetActive (true);
      locked.SetActive (false);
    }
  }
}
