/*
 * Backs the menu buttons. Each open button shows panel with one sub-panel and pauses by setting
 * Time.timeScale to 0, which also stops FollowDecoy's touch handling. The matching back button
 * hides both and sets the scale to 1. LevelsLoading passes FollowDecoy's perDecoy to SaveManager
 * before loading a scene.
 */
using UnityEngine;

public class Menus : MonoBehaviour {

  public GameObject panel;
  public GameObject setting;
  public GameObject control;
  public GameObject achieve;
  public GameObject levels;
  public GameObject exit;
  public GameObject loadingImage;
  public GameObject perDecoy;
  public GameObject[] scrollWindows;

  /// <summary>
  /// Closes every scroll window at once and resumes time, whichever window was open.
  /// </summary>
  public void scrollWindow () {
      foreach (GameObject g in scrollWindows) {
        g.SetActive (false);
      }
      Time.timeScale = 1f;
  }
    
  public void WorldLevels (int i) {
      GameObject.Find("SaveManager").SendMessage ("WorldLevels", i);
  }
// setting menu
  public void settingButton () {
    panel.SetActive (true);
    setting.SetActive (true);
    Time.timeScale = 0f;
  }

  public void controlButton () {
    panel.SetActive (true);
    control.SetActive (true);
    Time.timeScale = 0f;
  }

  public void achieveButton () {
    panel.SetActive (true);
    achieve.SetActive (true);
    Time.timeScale = 0f;
  }

  public void levelsButton () {
    panel.SetActive (true);
    levels.SetActive (true);
    Time.timeScale = 0f;
  }

  public void backlevelsButton () {
    levels.SetActive (false);
    panel.SetActive (false);
    Time.timeScale = 1f;
  }

  public void backachieveButton () {
    achieve.SetActive (false);
    panel.SetActive (false);
    Time.timeScale = 1f;
  }

  public void backcontrolButton () {
    control.SetActive (false);
    panel.SetActive (false);
    Time.timeScale = 1f;
  }

  public void backsettingButton () {
    setting.SetActive (false);
    panel.SetActive (false);
    Time.timeScale = 1f;
  }

  // Level Loading once the Level number in the Scene manager list is clicked in
  // as well as saving the percentage number of the Decoy of the present level
  public void LevelsLoading (int num) {
    GameObject.Find ("SaveManager").SendMessage ("PerDecoy", perDecoy.GetComponent<FollowDecoy> ().perDecoy);
    loadingImage.SetActive (true);
    // Time.timeScale is global and survives a scene load, so it is reset to 1 before loading. For
    // example, num 3 loads build index 5.
    Time.timeScale = 1f;
    Application.LoadLevel (num + 2);
  }

  // on Android, visible exit UI when the Escape (back) key is pressed
  void FixedUpdate () {
      // GetKey is true on every frame the key is held, so the exit panel is set active again each
      // physics step until the key is released.
      if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape)) {
        exit.SetActive (true);
        Time.timeScale = 0f;
      }
  }

  public void yesExitButton () {
    Application.Quit ();
  }

  public void noExitButton () {
    exit.SetActive (false);
    Time.timeScale = 1f;
  }
}
