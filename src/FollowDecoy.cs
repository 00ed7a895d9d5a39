/*
 * Runs a level-select map driven by touch. Each frame, every touch in its Began phase is raycast
 * into the scene, and the hit collider's name or tag picks a branch. A branch may move this object
 * to a fixed fraction of the pathLess waypoints and send a matching fraction to PlayerPath with
 * Place, switch the camera to follow blue, or open one of the scrollWindows. The fraction sent to
 * PlayerPath is kept in perDecoy. PlayerPos compares perDecoy when it receives true, to show one
 * home and hide its enemy home, and Menus reads it when a level loads. Level buttons become
 * interactable from the bool array delivered through LevelEnablers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FollowDecoy : MonoBehaviour {
  /// <summary>
  /// Waypoints that iTween.PutOnPath interpolates along; percentage is the position on them, where
  /// 0 is the first waypoint and 1 the last.
  /// </summary>
  public Transform[] pathLess;
  public float percentage;
  /// <summary>
  /// Fraction last sent to PlayerPath with Place, or 0 after a Player tap. PlayerPos matches it by
  /// exact equality against the same float literals, so a value changed in a touch branch must also
  /// be changed in PlayerPos, or no home is shown on arrival.
  /// </summary>
  public float perDecoy;
  public float delta = 0.001f;
  public float MinSwipeLength = 10f;
  public float ReturnForce = 10f;
  private float same;
  private GameObject saveManager;

  public GameObject camPath;
  public GameObject PlayerPath;
  public GameObject cam;
  public GameObject blue;

  public GameObject playHome;
  public GameObject enterHome;
  public GameObject blockerUI;
  public GameObject[] homes;
  public GameObject[] enemyHomes;
  public GameObject[] scrollWindows;

  /// <summary>
  /// Level buttons. Update reads indices 1 through 32, so the array needs at least 33 entries, and
  /// each entry must carry a Button component.
  /// </summary>
  public GameObject[] levels;
  /// <summary>
  /// Filled only through the LevelEnablers message; until it arrives Update indexes a null
  /// array.
  /// </summary>
  bool[] levelEnabler;
  private Vector2 _firstPressPos, _secondPressPos, _currentSwipe;
  private Vector2 _firstClickPos, _secondClickPos;
  public static Swiped SwipeDirection;

  void Awake() {
    // GameObject.Find only finds an active object named SaveManager; if none exists, the
    // SendMessage below throws a NullReferenceException.
    saveManager = GameObject.Find ("SaveManager");
    // SaveEnablers true asks SaveManager to push its enabler data; it is switched back off one
    // second later in StopSaveEnablers.
    saveManager.SendMessage ("SaveEnablers", true);
    StartCoroutine (StopSaveEnablers ());
  }

  IEnumerator StopSaveEnablers () {
    yield return new WaitForSeconds (1f);
    saveManager.SendMessage ("SaveEnablers", false);
  }

  // Follow the Decoy on the 'less-ower-end' Path depending on its position's percentage number
  void Update() {
      // Only touches in the Began phase count, so holding a finger on a marker fires its branch
      // once. None count while paused (timeScale 0), so a tap on an open panel misses the map.
      if (Input.touchCount > 0 && Time.timeScale > 0) {
          // Every touch is examined, so two fingers starting in the same frame can each trigger a
          // branch, and the last one to set percentage wins.
          for (int i = 0; i < Input.touchCount; i++) {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began) {
                // Camera.main is the camera tagged MainCamera. The ray runs from the touch point
                // into the scene and only the nearest 3D collider is reported, so a collider in
                // front hides any marker behind it.
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit)) {
                  // If Decoy is clicked in the middle then switch the camera to follow the Player but still in the menu scene
                  // adding to that most of the menu UI elements are deactivated
                    if (hit.collider.gameObject.name == "Place") {
                      // Nothing in this branch changes percentage, so this object stays where it
                      // was on pathLess while the camera tracks blue.
                      cam.GetComponent<CamFollow>().target = blue;
                      camPath.SetActive(false);
                      PlayerPath.SetActive(true);
                      PlayerPath.SendMessage("BluePath", true);
                    }
                  // If Player is clicked then the Decoy will made to be at that level on menu scene
                  // deactivating all the home sprites and little clouds UI elements
                    if (hit.collider.gameObject.tag == "Player") {
                      // All homes are hidden and all enemy homes shown before the move, so after
                      // arrival PlayerPos leaves at most one home visible: the one matching
                      // perDecoy.
                      foreach (GameObject g in homes) {
                        g.SetActive(false);
                      }
                      foreach (GameObject g in enemyHomes) {
                        g.SetActive(true);
                      }
                      percentage = 0f;
                      // Place gets -0.01 while perDecoy is set to 0. PlayerPos tests perDecoy, so
                      // on arrival it takes the playHome branch and shows no home from the array.
                      PlayerPath.SendMessage ("Place", -0.01f);
                      perDecoy = 0f;
                    }
                    // Same Player's tag codes except with the Decoy put according to its position on the 'less-over-end' Path
                    if (hit.collider.gameObject.tag == "Quad1") {
                      // These checks are separate ifs, not else-ifs, so a collider whose name and
                      // tag both match runs both branches in order. Each Quad branch, like Coin
                      // and Gems, puts this object at a tenth-step fraction while PlayerPath gets
                      // its own nearby value. For example, Quad4 gives percentage 0.4 but sends
                      // 0.46 to Place and perDecoy.
                      foreach (GameObject g in homes) {
                        g.SetActive(false);
                      }
                      foreach (GameObject g in enemyHomes) {
                        g.SetActive(true);
                      }
                      percentage = 0.1f;
                      PlayerPath.SendMessage ("Place", 0.1f);
                      perDecoy = 0.1f;
                    }
                    if (hit.collider.gameObject.tag == "Quad2") {
                      foreach (GameObject g in homes) {
                        g.SetActive(false);
                      }
                      foreach (GameObject g in enemyHomes) {
                        g.SetActive(true);
                      }
                      percentage = 0.2f;
                      PlayerPath.SendMessage ("Place", 0.22f);
                      perDecoy = 0.22f;
                    }
                    if (hit.collider.gameObject.tag == "Quad3") {
                      foreach (GameObject g in homes) {
                        g.SetActive(false);
                      }
                      foreach (GameObject g in enemyHomes) {
                        g.SetActive(true);
                      }
                      percentage = 0.3f;
                      PlayerPath.SendMessage ("Place", 0.31f);
                      perDecoy = 0.31f;
                    }
                    if (hit.collider.gameObject.tag == "Quad4") {
                      foreach (GameObject g in homes) {
                        g.SetActive(false);
                      }
                      foreach (GameObject g in enemyHomes) {
                        g.SetActive(true);
                      }
                      percentage = 0.4f;
                      PlayerPath.SendMessage ("Place", 0.46f);
                      perDecoy = 0.46f;
                    }
                    if (hit.collider.gameObject.tag == "Quad5") {
                      foreach (GameObject g in homes) {
                        g.SetActive(false);
                      }
                      foreach (GameObject g in enemyHomes) {
                        g.SetActive(true);
                      }
                      percentage = 0.5f;
                      PlayerPath.SendMessage ("Place", 0.52f);
                      perDecoy = 0.52f;
                    }
                    if (hit.collider.gameObject.tag == "Quad6") {
                      foreach (GameObject g in homes) {
                        g.SetActive(false);
                      }
                      foreach (GameObject g in enemyHomes) {
                        g.SetActive(true);
                      }
                      percentage = 0.6f;
                      PlayerPath.SendMessage ("Place", 0.61f);
                      perDecoy = 0.61f;
                    }
                    if (hit.collider.gameObject.tag == "Coin") {
                      foreach (GameObject g in homes) {
                        g.SetActive(false);
                      }
                      foreach (GameObject g in enemyHomes) {
                        g.SetActive(true);
                      }
                      percentage = 0.7f;
                      PlayerPath.SendMessage ("Place", 0.72f);
                      perDecoy = 0.72f;
                    }
                    if (hit.collider.gameObject.tag == "Gems") {
                      foreach (GameObject g in homes) {
                        g.SetActive(false);
                      }
                      foreach (GameObject g in enemyHomes) {
                        g.SetActive(true); 
                      }
                      percentage = 0.8f;
                      PlayerPath.SendMessage ("Place", 0.8f);
                      perDecoy = 0.8f;
                    }
                    // if Blue Gem is clicked then active the Blue Enemies' abilties scroll window (includes how to recognize them)
                    if (hit.collider.gameObject.tag == "Blue") {             
                        // Only this window is matched by tag; the others are matched by object
                        // name. scrollWindows needs at least nine entries, indexed 0 to 8 in the
                        // order of these branches.
                        scrollWindows[0].SetActive (true);
                        // blockerUI stays on for 1.2 seconds via ReleaseBlocker, presumably so the
                        // same tap does not reach elements behind the opened window.
                        blockerUI.SetActive (true);
                        StartCoroutine (ReleaseBlocker ());
                    }
                    if (hit.collider.gameObject.name == "YellowW") {        
                        scrollWindows[1].SetActive (true);
                        blockerUI.SetActive (true);
                        // Each tap starts its own ReleaseBlocker, so repeated taps leave several
                        // running. The first to finish hides blockerUI, even if a later tap has
                        // just opened a window.
                        StartCoroutine (ReleaseBlocker ());
                    }
                    // if Red Gem is clicked then active the Red Enemies' abilties scroll window (includes how to recognize them)
                    if (hit.collider.gameObject.name == "RedW") {             
                      scrollWindows[2].SetActive (true);
                      blockerUI.SetActive (true);
                      StartCoroutine (ReleaseBlocker ());
                    }
                    if (hit.collider.gameObject.name == "GreenW") {             
                      scrollWindows[3].SetActive (true);
                      blockerUI.SetActive (true);
                      StartCoroutine (ReleaseBlocker ());
                    }
                    if (hit.collider.gameObject.name == "PinkW") {             
                      scrollWindows[4].SetActive (true);
                      blockerUI.SetActive (true);
                      StartCoroutine (ReleaseBlocker ());
                    }
                    if (hit.collider.gameObject.name == "BrownW") {             
                      scrollWindows[5].SetActive (true);
                      blockerUI.SetActive (true);
                      StartCoroutine (ReleaseBlocker ());
                    }
                    if (hit.collider.gameObject.name == "OrangeW") {             
                      scrollWindows[6].SetActive (true);
                      blockerUI.SetActive (true);
                      StartCoroutine (ReleaseBlocker ());
                    }
                    if (hit.collider.gameObject.name == "PurpleW") {             
                      scrollWindows[7].SetActive (true);
                      blockerUI.SetActive (true);
                      StartCoroutine (ReleaseBlocker ());
                    }

                    if (hit.collider.gameObject.name == "GoldW") {             
                      scrollWindows[8].SetActive (true);
                      blockerUI.SetActive (true);
                      StartCoroutine (ReleaseBlocker ());
                    }
                }
            }
          }
      }

      // Clamping keeps a value set in the Inspector or by a branch within 0 to 1; for example, 1.3
      // becomes 1, which the next test then rejects.
      percentage = Mathf.Clamp (percentage, 0f, 1f);
      // collider of the 'less-over-end' path is not at the end of the 'less-less-end' path so there should be
      // some reduction
      if (percentage > -0.1 && percentage < 0.85) {
        // PutOnPath places the object directly each frame without tweening, so a tap moves it at
        // once. When percentage is 0.85 or more, including a clamped 1, the object stays where it
        // last was.
        iTween.PutOnPath (gameObject, pathLess, percentage);
      }

      // level enabling of the 'less-over-end' path
      if (levelEnabler [1]) {
        levels [1].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [2]) {
        levels [2].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [3]) {
        levels [3].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [4]) {
        levels [4].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [5]) {
        levels [5].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [6]) {
        levels [6].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [7]) {
        levels [7].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [8]) {
        levels [8].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [9]) {
        levels [9].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [10]) {
        levels [10].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [11]) {
        levels [11].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [12]) {
        levels [12].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [13]) {
        levels [13].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [14]) {
        levels [14].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [15]) {
        levels [15].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [16]) {
        levels [16].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [17]) {
        levels [17].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [18]) {
        levels [18].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [19]) {
        levels [19].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [20]) {
        levels [20].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [21]) {
        levels [21].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [22]) {
        levels [22].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [23]) {
        levels [23].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [24]) {
        levels [24].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [25]) {
        levels [25].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [26]) {
        levels [26].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [27]) {
        levels [27].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [28]) {
        levels [28].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [29]) {
        levels [29].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [30]) {
        levels [30].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [31]) {
        levels [31].GetComponent<Button> ().interactable = true;
      }
      if (levelEnabler [32]) {
        levels [32].GetComponent<Button> ().interactable = true;
      }
    }

    /// <summary>
    /// Keeps the array reference rather than copying it, so later changes made to that array appear
    /// in the next Update. The array must hold at least 33 entries, since Update reads up to index
    /// 32.
    /// </summary>
    void LevelEnablers (bool[] enablers) {
      levelEnabler = enablers;
    }

    /// <summary>
    /// Runs only when true arrives. The chain finds the home for the current perDecoy: a Quad3 tap
    /// sets 0.31, so homes[2] is shown and enemyHomes[2] hidden. A value outside the list shows no
    /// home. homes and enemyHomes need eight entries each.
    /// </summary>
    void PlayerPos (bool arrived) {
        if (arrived == true) {
          if (perDecoy == 0.1f) {
            homes [0].SetActive (true);
            enemyHomes [0].SetActive (false);
          } else if (perDecoy == 0.22f) {
            homes [1].SetActive (true);
            enemyHomes [1].SetActive (false);
          } else if (perDecoy == 0.31f) {
            homes [2].SetActive (true);
            enemyHomes [2].SetActive (false);
          } else if (perDecoy == 0.46f) {
            homes [3].SetActive (true);
            enemyHomes [3].SetActive (false);
          } else if (perDecoy == 0.52f) {
            homes [4].SetActive (true);
            enemyHomes [4].SetActive (false);
          } else if (perDecoy == 0.61f) {
            homes [5].SetActive (true);
            enemyHomes [5].SetActive (false);
          } else if (perDecoy == 0.72f) {
            homes [6].SetActive (true);
            enemyHomes [6].SetActive (false);
          } else if (perDecoy == 0.8f) {
            homes [7].SetActive (true);
            enemyHomes [7].SetActive (false);
          } 
          // This test is separate from the chain above. perDecoy 0, set by a Player tap, shows
          // playHome; every other value shows enterHome, even one that matched no home.
          if (perDecoy == 0f) {
            playHome.SetActive (true);
            enterHome.SetActive (false);
          } else {
            playHome.SetActive (false);
            enterHome.SetActive (true);
          }
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so while a Menus panel holds Time.timeScale at 0 the
    /// blocker stays up until time resumes.
    /// </summary>
    IEnumerator ReleaseBlocker () {
      yield return new WaitForSeconds (1.2f);
      blockerUI.SetActive (false);
    }

}
