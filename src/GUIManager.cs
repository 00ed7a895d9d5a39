/*
 * Drives the pause menu and its confirmation panels, the death and enemy-left panels, a shield
 * toggle and the music and sound switches. Pausing sets the global time scale to 0 and stops
 * PeopleMoveS movement when that object exists. Resuming, reloading and going home set the time
 * scale back to 1. Each confirm method shows one panel and hides the one it came from, and each no
 * method reverses that. The audio switches build a four-flag array from the chosen pair plus the
 * other pair read from SaveManager, then send it there.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour 
{

	public GameObject pause;
	/// <summary>
	/// Stays null when no PeopleMoveS object exists at Start, and pause and resume then skip it.
	/// </summary>
	private GameObject peopleMove;
	public GameObject decoyImage;

	public GameObject HomeCon;
	public GameObject ReloadCon;
	public GameObject store;
	public GameObject coins;
	public GameObject storecoins;
	public GameObject gems;
	public GameObject storegems;
	public GameObject Dead;
	public GameObject HDead;
	public GameObject RDead;
	public GameObject HEnemyL;
	public GameObject REnemyL;
	public GameObject EnemyL;

	public GameObject SButton;
	public GameObject Sphere;
	/// <summary>
	/// off and on are kept opposite. ShieldButton picks its branch from them, and a coroutine swaps
	/// them one second later.
	/// </summary>
	public bool off = true;
	public bool on = false;

	public GameObject[] onOff;
	/// <summary>
	/// Indices 0 and 1 are the music pair and 2 and 3 the sound pair. Each switch sets its own pair
	/// to opposite values and copies the other pair from SaveManager.
	/// </summary>
	public bool[] musound = new bool[4];

	private GameObject saveManager;

	void Start () 
	{
		saveManager = GameObject.Find ("SaveManager");
		if(GameObject.Find("PeopleMoveS"))
		{
			peopleMove = GameObject.Find("PeopleMoveS");
		}
	}
	//PAUSE//
	public void PauseButton()
	{
		if (peopleMove != null) 
		{
			peopleMove.GetComponent<PeopleMoveS> ().movement = false;
		}
		pause.SetActive (true);
		// Time.timeScale is static and survives a scene load, so the reload and home paths set it
		// back to 1 before loading.
		Time.timeScale = 0;
	}

	public void RetryConfirm(){
		ReloadCon.SetActive (true);
		pause.SetActive (false);
	}

	public void yesReloadConfirm(){
		Time.timeScale = 1;
		decoyImage.SetActive (true);
		Application.LoadLevel (Application.loadedLevel);
	}
	public void noConfirm(){
		HomeCon.SetActive (false);
		ReloadCon.SetActive(false);
		pause.SetActive (true);
	}

	public void ResumeConfirm()
	{
		pause.SetActive (false);
		if (peopleMove != null) 
		{
			peopleMove.GetComponent<PeopleMoveS> ().movement = true;
		}
		Time.timeScale = 1;
	}

	public void HomeConfirm(){
		HomeCon.SetActive (true);
		pause.SetActive (false);
	}

	public void yesHomeConfirm(){
		Time.timeScale = 1;
		decoyImage.SetActive (true);
		// Loads the scene at build index 1.
		Application.LoadLevel (1);
	}

	public void storeConfirm(){
		// Copies the current coin and gem counts into the store bars before the store panel is
		// shown, so they match at the moment it opens.
		storecoins.GetComponent<EnergyBar>().valueCurrent = coins.GetComponent<EnergyBar>().valueCurrent;
		storegems.GetComponent<EnergyBar>().valueCurrent = gems.GetComponent<EnergyBar>().valueCurrent;
		store.SetActive (true);
		pause.SetActive (false);
	}

	public void backToPauseConfirm()
	{
		store.SetActive (false);
		pause.SetActive (true);
	}

	public void HomeDeadConfirm(){
		HDead.SetActive (true);
		Dead.SetActive (false);
	}

	public void ReloadDeadConfirm(){
		RDead.SetActive (true);
		Dead.SetActive (false);
	}

	public void noHomeDeadConfirm()
	{
		HDead.SetActive (false);
		RDead.SetActive (false);
		Dead.SetActive (true);
	}

	// LEAVING// 
	public void HomeEnemyLConfirm(){
		HEnemyL.SetActive (true);
		EnemyL.SetActive (false);
	}

	public void ReloadEnemyLConfirm(){
		REnemyL.SetActive (true);
		EnemyL.SetActive (false);
	}

	public void noHomeEnemyLConfirm()
	{
		HEnemyL.SetActive (false);
		REnemyL.SetActive (false);
		EnemyL.SetActive (true);
	}

	public void ResumeEnemyLConfirm(){
		// Only hides the panel; the time scale and PeopleMoveS are left as they are.
		EnemyL.SetActive (false);
	}

	public void ShieldButton()
	{
		if (off) 
		{
			SButton.SetActive(false);
			Sphere.SetActive (false);
			// The flags change only after one second of scaled time, so a press within that second
			// repeats this branch. While the time scale is 0, the wait does not finish.
			StartCoroutine (NextPressShows ());
		}
		if (on) 
		{
			SButton.SetActive(true);
			Sphere.SetActive (true);
			StartCoroutine (NextPressHides ());
		}
	}

	IEnumerator NextPressShows()
	{
		yield return new WaitForSeconds(1f);

		on = true;
		off = false;
	}
	IEnumerator NextPressHides()
	{
		yield return new WaitForSeconds(1f);

		on = false;
		off = true;
	}

	public void MusicOff()
	{
			// Music off sets flag 0 false and flag 1 true. The sound pair comes from SaveManager's
			// ShieldButton, so it stays as saved.
			musound [0] = false;
			musound [1] = true;
			musound [2] = saveManager.GetComponent<ShieldButton> ().musicE [2];
			musound [3] = saveManager.GetComponent<ShieldButton> ().musicE [3];
			Color tmpColor1 = onOff [0].GetComponent<Text> ().color;
			Color tmpColor2 = onOff [1].GetComponent<Text> ().color;
			// Hides the first label and shows the second by changing alpha only.
			tmpColor1.a=0f;
			tmpColor2.a=255f;
		onOff[0].GetComponent<Text> ().color = tmpColor1;
		onOff[1].GetComponent<Text> ().color = tmpColor2;

			// MusicEnabler receives the whole four-flag array, and both music switches send
			// OnlyMusic with true.
			saveManager.SendMessage ("MusicEnabler", musound);
			saveManager.SendMessage ("OnlyMusic", true);
		
	}

	public void MusicOn()
	{
			musound [0] = true;
			musound [1] = false;
			musound [2] = saveManager.GetComponent<ShieldButton> ().musicE [2];
			musound [3] = saveManager.GetComponent<ShieldButton> ().musicE [3];
		Color tmpColor1 = onOff [0].GetComponent<Text> ().color;
		Color tmpColor2 = onOff [1].GetComponent<Text> ().color;
		tmpColor1.a=255f;
		tmpColor2.a=0f;
		onOff[0].GetComponent<Text> ().color = tmpColor1;
		onOff[1].GetComponent<Text> ().color = tmpColor2;
			saveManager.SendMessage ("MusicEnabler", musound);
			saveManager.SendMessage ("OnlyMusic", true);
	
	}

	public void soundOff()
	{
		musound [0] = saveManager.GetComponent<ShieldButton> ().musicE [0];
		musound [1] = saveManager.GetComponent<ShieldButton> ().musicE [1];
		musound [2] = false;
		musound [3] = true;
		Color tmpColor1 = onOff [2].GetComponent<Text> ().color;
		Color tmpColor2 = onOff [3].GetComponent<Text> ().color;
		tmpColor1.a=0f;
		tmpColor2.a=255f;
		onOff[2].GetComponent<Text> ().color = tmpColor1;
		onOff[3].GetComponent<Text> ().color = tmpColor2;
		saveManager.SendMessage ("MusicEnabler", musound);
		// Both sound switches send OnlySound with false.
		saveManager.SendMessage ("OnlySound", false);

	}

	public void soundOn()
	{
		musound [0] = saveManager.GetComponent<ShieldButton> ().musicE [0];
		musound [1] = saveManager.GetComponent<ShieldButton> ().musicE [1];
		musound [2] = true;
		musound [3] = false;
		Color tmpColor1 = onOff [2].GetComponent<Text> ().color;
		Color tmpColor2 = onOff [3].GetComponent<Text> ().color;
		tmpColor1.a=255f;
		tmpColor2.a=0f;
		onOff[2].GetComponent<Text> ().color = tmpColor1;
		onOff[3].GetComponent<Text> ().color = tmpColor2;
		saveManager.SendMessage ("MusicEnabler", musound);
		saveManager.SendMessage ("OnlySound", false);

	}
}
