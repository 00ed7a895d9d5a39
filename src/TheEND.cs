/*
 * Ends a level when a Player enters this trigger while no Enemy-tagged objects remain. It copies
 * the live coin, diamond and score bars into the end screen and raises the hero level. It then
 * sends these values and the level number to SaveManager by message and records which store slots
 * are active. At start it asks SaveManager to restore saved state, and 0.1 s later it reads the
 * active store slots to set upgrade texts and PurchaseManager tiers. Store receives the saved slot
 * array and switches the slots to match, in the same order the end routine writes them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TheEND : MonoBehaviour 
{
	public GameObject endUI;
	public GameObject enemyLeftUI;
	public GameObject dead;
	public GameObject blue;
	public GameObject coins;
	public GameObject diamonds;
	public GameObject score;
	public GameObject heroXP;
	public GameObject store;
	/// <summary>
	/// Amount added to the HeroLevel value on each completion, before the cap of 100 is applied.
	/// </summary>
	public int levelAdd = 3;
	/// <summary>
	/// Sent to SaveManager as LevelsUnlockNumber when the level ends.
	/// </summary>
	public int level;
	/// <summary>
	/// Twenty slots in four groups of five: 0-4 health, 5-9 TRANS, 10-14 RO and 15-19 SCALE. Within
	/// a group, a higher index is a higher tier.
	/// </summary>
	public GameObject[] storeSlots;
	/// <summary>
	/// crack[0] carries the PurchaseManager. crack[1] to crack[3] are the health texts, 4-5 TRANS,
	/// 6-7 RO and 8-9 SCALE.
	/// </summary>
	public GameObject[] crack;
	private GameObject[] enemies;
	/// <summary>
	/// Write index for slotBools during the end routine; reset to 0 before each pass.
	/// </summary>
	private int i;
	/// <summary>
	/// Read index for Store. It is a field that is not reset, so it counts on across calls.
	/// </summary>
	private int j;
	/// <summary>
	/// Per-slot ownership flags sent to SaveManager. Store replaces this array with the saved one.
	/// </summary>
	private bool[] slotBools = new bool[20];
	private GameObject saveManager;
		
	void Start()
	{
		saveManager = GameObject.Find ("SaveManager");
		// Start sends SaveEnablers true, and ShowOwnedTiers sends false 0.1 s later. SaveManager is
		// expected to apply saved state, including Store(), in between, so that ShowOwnedTiers reads
		// slots that are already restored.
		saveManager.SendMessage ("SaveEnablers", true);

		StartCoroutine (ShowOwnedTiers());

	}

	/// <summary>
	/// Each group is checked from its highest slot down, so only the highest active slot sets the
	/// texts and the tier. A group with no active slot leaves its texts and PurchaseManager values
	/// unchanged. Example: with storeSlots 5, 6 and 7 active, slot 7 wins, giving the 70% text,
	/// price 250, TransHealthAdd 300 and TransSlot 3.
	/// </summary>
	IEnumerator ShowOwnedTiers()
	{
		yield return new WaitForSeconds(0.1f);
		saveManager.SendMessage ("SaveEnablers", false);

		//HEALTH
		if (storeSlots [4].activeSelf) 
		{
			crack [1].GetComponent<Text> ().text = "Health is full";
			crack [2].GetComponent<Text> ().text = "Full";
			crack [3].GetComponent<Text> ().text = "Full";
			crack [0].GetComponent<PurchaseManager> ().healthAdd = 80;
			crack [0].GetComponent<PurchaseManager> ().slot = 5;
		}
		else if (storeSlots [3].activeSelf) 
		{
			crack [1].GetComponent<Text> ().text = "Increase health by 100%";
			crack [2].GetComponent<Text> ().text = "500";
			crack [3].GetComponent<Text> ().text = "300";
			crack [0].GetComponent<PurchaseManager> ().healthAdd = 50;
			crack [0].GetComponent<PurchaseManager> ().slot = 4;
		} 
		else if (storeSlots [2].activeSelf) 
		{
			crack [1].GetComponent<Text> ().text = "Increase health by 70%";
			crack [2].GetComponent<Text> ().text = "250";
			crack [3].GetComponent<Text> ().text = "150";
			crack [0].GetComponent<PurchaseManager> ().healthAdd = 30;
			crack [0].GetComponent<PurchaseManager> ().slot = 3;
		} 
		else if (storeSlots [1].activeSelf) 
		{
			crack [1].GetComponent<Text> ().text = "Increase health by 50%";
			crack [2].GetComponent<Text> ().text = "150";
			crack [3].GetComponent<Text> ().text = "100";
			crack [0].GetComponent<PurchaseManager> ().healthAdd = 10;
			crack [0].GetComponent<PurchaseManager> ().slot = 2;
		} 
		else if (storeSlots [0].activeSelf) 
		{
			crack [1].GetComponent<Text> ().text = "Increase health by 30%";
			crack [2].GetComponent<Text> ().text = "100";
			crack [3].GetComponent<Text> ().text = "50";
			crack [0].GetComponent<PurchaseManager> ().healthAdd = 0;
			crack [0].GetComponent<PurchaseManager> ().slot = 1;
		} 

		//TRANS
		if (storeSlots [9].activeSelf) 
		{
			crack [4].GetComponent<Text> ().text = "TRANS power is FULL";
			crack [5].GetComponent<Text> ().text = "Full";
			crack [0].GetComponent<PurchaseManager> ().TransHealthAdd = 800;
			crack [0].GetComponent<PurchaseManager> ().TransSlot = 5;
		}
		else if (storeSlots [8].activeSelf) 
		{
			crack [4].GetComponent<Text> ().text = "Increase TRANS power by 100%";
			crack [5].GetComponent<Text> ().text = "500";
			crack [0].GetComponent<PurchaseManager> ().TransHealthAdd = 500;
			crack [0].GetComponent<PurchaseManager> ().TransSlot = 4;
		} 
		else if (storeSlots [7].activeSelf) 
		{
			crack [4].GetComponent<Text> ().text = "Increase TRANS power by 70%";
			crack [5].GetComponent<Text> ().text = "250";
			crack [0].GetComponent<PurchaseManager> ().TransHealthAdd = 300;
			crack [0].GetComponent<PurchaseManager> ().TransSlot = 3;
		} 
		else if (storeSlots [6].activeSelf) 
		{
			crack [4].GetComponent<Text> ().text = "Increase TRANS power by 50%";
			crack [5].GetComponent<Text> ().text = "150";
			crack [0].GetComponent<PurchaseManager> ().TransHealthAdd = 100;
			crack [0].GetComponent<PurchaseManager> ().TransSlot = 2;
		}
		else if (storeSlots [5].activeSelf) 
		{
			crack [4].GetComponent<Text> ().text = "Increase TRANS power by 30%";
			crack [5].GetComponent<Text> ().text = "100";
			crack [0].GetComponent<PurchaseManager> ().TransHealthAdd = 0;
			crack [0].GetComponent<PurchaseManager> ().TransSlot = 1;
		} 

		//RO
		if (storeSlots [14].activeSelf) 
		{
			crack [6].GetComponent<Text> ().text = "RO power is FULL";
			crack [7].GetComponent<Text> ().text = "Full";
			crack [0].GetComponent<PurchaseManager> ().RoHealthAdd = 800;
			crack [0].GetComponent<PurchaseManager> ().RoSlot = 5;
		}
		else if (storeSlots [13].activeSelf) 
		{
			crack [6].GetComponent<Text> ().text = "Increase RO power by 100%";
			crack [7].GetComponent<Text> ().text = "500";
			crack [0].GetComponent<PurchaseManager> ().RoHealthAdd = 500;
			crack [0].GetComponent<PurchaseManager> ().RoSlot = 4;
		}
		else if (storeSlots [12].activeSelf) 
		{
			crack [6].GetComponent<Text> ().text = "Increase RO power by 70%";
			crack [7].GetComponent<Text> ().text = "250";
			crack [0].GetComponent<PurchaseManager> ().RoHealthAdd = 300;
			crack [0].GetComponent<PurchaseManager> ().RoSlot = 3;
		}
		else if (storeSlots [11].activeSelf) 
		{
			crack [6].GetComponent<Text> ().text = "Increase RO power by 50%";
			crack [7].GetComponent<Text> ().text = "150";
			crack [0].GetComponent<PurchaseManager> ().RoHealthAdd = 100;
			crack [0].GetComponent<PurchaseManager> ().RoSlot = 2;
		}
		else if (storeSlots [10].activeSelf) 
		{
			crack [6].GetComponent<Text> ().text = "Increase RO power by 30%";
			crack [7].GetComponent<Text> ().text = "100";
			crack [0].GetComponent<PurchaseManager> ().RoHealthAdd = 0;
			crack [0].GetComponent<PurchaseManager> ().RoSlot = 1;
		}

		//SCALE
		if (storeSlots [19].activeSelf) 
		{
			crack [8].GetComponent<Text> ().text = "SCALE power is FULL";
			crack [9].GetComponent<Text> ().text = "Full";
			crack [0].GetComponent<PurchaseManager> ().ScaleHealthAdd = 800;
			crack [0].GetComponent<PurchaseManager> ().ScaleSlot = 5;
		}
		else if (storeSlots [18].activeSelf) 
		{
			crack [8].GetComponent<Text> ().text = "Increase SCALE power by 100%";
			crack [9].GetComponent<Text> ().text = "500";
			crack [0].GetComponent<PurchaseManager> ().ScaleHealthAdd = 500;
			crack [0].GetComponent<PurchaseManager> ().ScaleSlot = 4;
		}
		else if (storeSlots [17].activeSelf) 
		{
			crack [8].GetComponent<Text> ().text = "Increase SCALE power by 70%";
			crack [9].GetComponent<Text> ().text = "250";
			crack [0].GetComponent<PurchaseManager> ().ScaleHealthAdd = 300;
			crack [0].GetComponent<PurchaseManager> ().ScaleSlot = 3;
		}
		else if (storeSlots [16].activeSelf) 
		{
			crack [8].GetComponent<Text> ().text = "Increase SCALE power by 50%";
			crack [9].GetComponent<Text> ().text = "150";
			crack [0].GetComponent<PurchaseManager> ().ScaleHealthAdd = 100;
			crack [0].GetComponent<PurchaseManager> ().ScaleSlot = 2;
		}
		else if (storeSlots [15].activeSelf) 
		{
			crack [8].GetComponent<Text> ().text = "Increase SCALE power by 30%";
			crack [9].GetComponent<Text> ().text = "100";
			crack [0].GetComponent<PurchaseManager> ().ScaleHealthAdd = 0;
			crack [0].GetComponent<PurchaseManager> ().ScaleSlot = 1;
		}



	}
	void FixedUpdate()
	{
		// Unity's equality treats a destroyed object as null, so this runs on every physics step
		// after blue is destroyed.
		if (blue == null) 
		{
			dead.SetActive (true);
		}

	}
		
	void OnTriggerEnter (Collider other) 
	{
		if (other.gameObject.tag == "Player") 
		{
			// Enemies are counted only at the moment of entry. Killing the last enemy while
			// already inside does not end the level until the player enters again.
			enemies = GameObject.FindGameObjectsWithTag ("Enemy");
			if (enemies.Length == 0) 
			{
				endUI.SetActive (true);
				// The end-screen bars take the current values of the scene's Coins, Diamond and
				// ScoreManager bars, found by name.
				coins.GetComponent<EnergyBar> ().valueCurrent = GameObject.Find ("Coins").GetComponent
					<EnergyBar> ().valueCurrent;
				diamonds.GetComponent<EnergyBar> ().valueCurrent = GameObject.Find ("Diamond").GetComponent
					<EnergyBar> ().valueCurrent;
				score.GetComponent<EnergyBar> ().valueCurrent = GameObject.Find ("ScoreManager").GetComponent
					<EnergyBar> ().valueCurrent;

				// Adds levelAdd to the hero level, capped at 100. At exactly 100 the value is pinned
				// at 100. Example: 98 + 3 gives 100.
				if (GameObject.Find ("HeroLevel").GetComponent<EnergyBar> ().valueCurrent < 100) 
				{
					heroXP.GetComponent<EnergyBar> ().valueCurrent = Mathf.Min (GameObject.Find ("HeroLevel").GetComponent<EnergyBar> ().valueCurrent + levelAdd, 100);
				}
				if (GameObject.Find ("HeroLevel").GetComponent<EnergyBar> ().valueCurrent == 100) 
				{
					heroXP.GetComponent<EnergyBar> ().valueCurrent = 100;
				}
					
				// Looks up SaveManager again. Each message below is delivered by method name to
				// SaveManager's components.
				saveManager = GameObject.Find ("SaveManager");
				saveManager.SendMessage ("LevelsUnlockNumber", level);
				saveManager.SendMessage ("CoinsNumber", coins.GetComponent<EnergyBar> ().valueCurrent);
				saveManager.SendMessage ("DiamonsNumber", diamonds.GetComponent<EnergyBar> ().valueCurrent);
				saveManager.SendMessage ("ScoreNumber", score.GetComponent<EnergyBar> ().valueCurrent);
				saveManager.SendMessage ("HeroNumber", heroXP.GetComponent<EnergyBar> ().valueCurrent);

				// Activated before the loop because activeInHierarchy also reads false when any
				// ancestor is inactive. Slots placed under store read their own state only once
				// store is active.
				store.SetActive (true);
				i = 0;
				// Writes each slot's activeInHierarchy in array order, so flag k describes
				// storeSlots[k]. Store reads the flags back in the same order.
				foreach (GameObject slot in storeSlots) 
				{
					if (slot.gameObject.activeInHierarchy) 
					{
						// i starts at 0 on each pass; the slot array holds 20 entries.
						slotBools [i] = true;
						i = i + 1;
					}
					else 
					{
						slotBools [i] = false;
						i = i + 1;
					} 
				}
				saveManager.SendMessage ("StoreSlots", slotBools);


			}
			else if (enemies.Length != 0) 
			{
				// Shown when at least one Enemy-tagged object remains at entry.
				enemyLeftUI.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Replaces slotBools with the saved array, then sets storeSlots[j] active or inactive to match
	/// each entry. Because j is not reset, it starts at 0 only on the first call. The j &lt;= 19
	/// guard skips any entry beyond the twentieth slot.
	/// </summary>
	void Store (bool[] saved)
	{
		slotBools = saved;

		foreach (bool owned in slotBools) 
		{
			if(owned)
			{
				if(j <= 19)
				{
					storeSlots [j].SetActive (true);
				}
				j = j + 1;
			}
			else
			{
				if(j <= 19)
				{
					storeSlots [j].SetActive (false);
				}
				j = j + 1;
			}
		}
	}
	

}
