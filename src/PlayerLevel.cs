/*
 * Reports progress to SaveManager. Two seconds after Start, it checks the level buttons from index
 * 32 down and sends one HeroNumber for the highest index whose Button is interactable. Because the
 * check waits, buttons made interactable during those two seconds are counted, such as those set
 * by FollowDecoy after LevelEnablers arrives. If no button is interactable, nothing is sent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerLevel : MonoBehaviour {
  public GameObject[] levels;
  /// <summary>
  /// Found in Start and found again after the wait; the second lookup is the one used for sending.
  /// </summary>
  GameObject saveManager;

  // if a level is "enabled" then its number is send to the SaveManager
  void Start () {
    saveManager = GameObject.Find ("SaveManager");
    StartCoroutine (SendHeroNumber ());
  }

  IEnumerator SendHeroNumber () {
    // WaitForSeconds uses scaled time, so a menu that sets Time.timeScale to 0 delays the check
    // until time resumes.
    yield return new WaitForSeconds (2);
    saveManager = GameObject.Find ("SaveManager");
      // levels needs at least 33 entries with Button components. Scanning downward, the first
      // interactable index i picks the value: indices 0 to 30 send 3 × (i + 1), so index 4 sends
      // 15 and index 30 sends 93, while 31 sends 98 and 32 sends 103. Only one message is sent,
      // even if many buttons are interactable.
      if (levels [32].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 103);
      } else if (levels [31].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 98);
      } else if (levels [30].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 93);
      } else if (levels [29].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 90);
      } else if (levels [28].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 87);
      } else if (levels [27].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 84);
      } else if (levels [26].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 81);
      } else if (levels [25].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 78);
      } else if (levels [24].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 75);
      } else if (levels [23].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 72);
      } else if (levels [22].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 69);
      } else if (levels [21].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 66);
      } else if (levels [20].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 63);
      } else if (levels [19].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 60);
      } else if (levels [18].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 57);
      } else if (levels [17].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 54);
      } else if (levels [16].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 51);
      } else if (levels [15].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 48);
      } else if (levels [14].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 45);
      } else if (levels [13].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 42);
      } else if (levels [12].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 39);
      } else if (levels [11].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 36);
      } else if (levels [10].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 33);
      } else if (levels [9].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 30);
      } else if (levels [8].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 27);
      } else if (levels [7].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 24);
      } else if (levels [6].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 21);
      } else if (levels [5].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 18);
      } else if (levels [4].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 15);
      } else if (levels [3].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 12);
      } else if (levels [2].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 9);
      } else if (levels [1].GetComponent<Button> ().interactable == true) {
        saveManager.SendMessage ("HeroNumber", 6);
      } else if (levels [0].GetComponent<Button> ().interactable == true) {
        // Reached only when levels 1 to 32 are all not interactable. If index 0 is not
        // interactable either, SaveManager receives no HeroNumber.
        saveManager.SendMessage ("HeroNumber", 3);
      }
  }
}
