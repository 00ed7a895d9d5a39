/*
 * Plays an end sequence when the scene starts. It finds the object named SaveManager and sends it
 * SaveEnablers true, then false 0.1 seconds later. A second coroutine, running at the same time,
 * reveals images one at a time.
 */
using UnityEngine;
using System.Collections;

public class StoryEnd : MonoBehaviour {
	public GameObject[] image;
	private GameObject saveManager;
	/// <summary>
	/// Seconds between reveals. With 3.5, image[1] appears at 3.5 s and image[17] at 17 × 3.5 =
	/// 59.5 s.
	/// </summary>
	public float tt=3.5f;

	// Use this for initialization
	void Start () {
		saveManager = GameObject.Find ("SaveManager");
		saveManager.SendMessage("SaveEnablers",true);
    StartCoroutine(StopSaveEnablers());
    StartCoroutine(ShowImages());
  }

  private IEnumerator StopSaveEnablers()
  {
    yield return new WaitForSeconds(0.1f);
    saveManager.SendMessage("SaveEnablers", false);
  }

  private IEnumerator ShowImages()
  {
    yield return new WaitForSeconds(tt);
    image[1].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[2].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[3].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[4].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[5].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[6].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[7].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[8].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[9].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[10].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[11].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[12].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[13].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[14].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[15].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[16].SetActive(true);
    yield return new WaitForSeconds(tt);
    image[17].SetActive(true);
    // These four changes happen in the same frame as image[17], with no wait. The array needs at
    // least 21 entries.
    image[0].SetActive(true);
    image[18].SetActive(true);
    image[19].SetActive(false);
    image[20].SetActive(false);
    }

	/// <summary>
	/// Loads the scene with build index i, whatever the caller passes.
	/// </summary>
	public void SaveEnable(int i)
	{
		Application.LoadLevel (i);
	}
}
