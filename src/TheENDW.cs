/*
 * Ends a level when Blue touches this object and no Enemy-tagged objects other than crates remain,
 * checking once per touch in FixedUpdate. On success it stops PeopleMoveS and fills the end screen
 * from the live bars plus fixed diamond and score bonuses. It also raises the hero level and adds
 * the counted Player objects to the saved light blues. It then sends all of this to SaveManager
 * and records the store slots. WorldLevelsActivate and BluesPeopleCount, reached by message, set
 * which enemy wave FixedUpdate switches on and how many enemyS1 entries come back. After a 0.1 s
 * restore window, ShowOwnedTiers sets the store tier texts, and Store applies the saved slot
 * array.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TheENDW : MonoBehaviour 
{
	public GameObject endUI;
	public GameObject enemyLeftUI;
	public GameObject dead;
	public GameObject blue;
	public GameObject coins;
	public GameObject diamonds;
	public GameObject score;
	public GameObject heroXP;
	public GameObject heroTransform;
	public GameObject store;

	public GameObject lightBlues;
	/// <summary>
	/// Enemy waves that FixedUpdate switches on for world 1, 2 and 3.
	/// </summary>
	public GameObject[] enemyS1;
	public GameObject[] enemyS2;
	public GameObject[] enemyS3;
	/// <summary>
	/// Added, together with the player count, to the light blues total at the end.
	/// </summary>
	public int bluesAdd;

	/// <summary>
	/// Sent as LevelsUnlockNumber and in PeopleCount. BluesPeopleCount also uses it as a one-based
	/// index into its array.
	/// </summary>
	public int level = 10;
	public int levelAdd = 3;
	/// <summary>
	/// Bonus added to the Diamond value on the end screen; xpAdd below does the same for the score.
	/// </summary>
	public int diamondAdd = 100;
	public int xpAdd = 10000;

	//Store
	public GameObject[] storeSlots;
	public GameObject[] crack;
	private GameObject[] enemies;
	private GameObject[] players;
	private int i;
	private int j;
	/// <summary>
	/// 0 means no wave is pending, 1 to 3 request a wave, and 10 marks the wave as already spawned.
	/// </summary>
	private int world;
	private int peopleCount;
	/// <summary>
	/// Sent as PeopleCount: [0] holds level and [1] the number of Player-tagged objects found at
	/// the end check.
	/// </summary>
	private int[] bluesP = new int[2];
	private bool[] slotBools = new bool[20];
	/// <summary>
	/// Set while Blue touches this object or by enableEND. Cleared after each end check.
	/// </summary>
	private bool enableEnd;
	private GameObject saveManager;


	void Start()
	{
		saveManager = GameObject.Find ("SaveManager");
		// Enablers go on here and off again in ShowOwnedTiers 0.1 s later. This leaves SaveManager
		// a window to restore state, including the slot array Store applies.
		saveManager.SendMessage ("SaveEnablers", true);

		StartCoroutine (ShowOwnedTiers());

	}

	/// <summary>
	/// Uses the same tier selection as TheEND: in each group of five slots, the highest active one
	/// sets the texts and the PurchaseManager tier. Example: with storeSlots 10 to 13 active, slot
	/// 13 gives the RO 100% text, price 500, RoHealthAdd 500 and RoSlot 4.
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
		// world is set by WorldLevelsActivate. After a wave is spawned it is set to 10, so each wave
		// activates only once.
		if (world == 1) 
		{
			// Activates every enemyS1 entry, so each entry must be assigned.
			foreach (GameObject enemy in enemyS1) 
			{
				enemy.SetActive (true);
			}
			world = 10;
		}
		if (world == 2) 
		{
			foreach (GameObject enemy in enemyS2) 
			{
				enemy.SetActive (true);
			}
			// Re-enables the first peopleCount-1 entries of enemyS1. peopleCount comes from
			// BluesPeopleCount, so it must not exceed enemyS1.Length + 1.
			for (int i = 0; i < peopleCount -1; i++) 
			{
				enemyS1[i].SetActive(true);
			}

			// Moves blue onto heroTransform only when that object is assigned and not destroyed.
			if (heroTransform) 
			{
				blue.transform.position = heroTransform.transform.position;
			}
			world = 10;
		}	
		if (world == 3) 
		{
			foreach (GameObject enemy in enemyS3) 
			{
				enemy.SetActive (true);
			}
			// Restores enemyS1 entries the same way as world 2, using peopleCount from
			// BluesPeopleCount.
			for (int i = 0; i < peopleCount -1; i++) 
			{
				enemyS1[i].SetActive(true);
			}

			if (heroTransform) 
			{
				blue.transform.position = heroTransform.transform.position;
			}
			world = 10;
		}
		if (blue == null) 
		{
			dead.SetActive (true);
		}
		// This block runs once and then clears enableEnd. Another check needs Blue to separate and
		// touch again, or enableEND(true) to arrive.
		if (enableEnd) 
		{
			enemies = GameObject.FindGameObjectsWithTag ("Enemy");
			foreach (GameObject enemy in enemies) 
			{
				// Crates carry the "Enemy" tag but must not block the end. They are destroyed
				// first and left out of the count.
				if (enemy.gameObject.name == "Crate") 
				{
					Destroy (enemy);
				}
			}
			// Destroy takes effect only at the end of the frame, so this second search still
			// returns the crates and has to filter them out by name.
			enemies = System.Array.FindAll (GameObject.FindGameObjectsWithTag ("Enemy"), e => e.name != "Crate");
			players = GameObject.FindGameObjectsWithTag ("Player");

			bluesP [0] = level;
			// Counts every Player-tagged object. Blue is counted too while it exists, since the
			// collision checks show it carries that tag.
			bluesP [1] = players.Length;

			if (enemies.Length == 0) 
			{
				// Requires an object named PeopleMoveS with that component; clearing movement
				// happens before the end UI is shown.
				GameObject.Find ("PeopleMoveS").GetComponent<PeopleMoveS> ().movement = false;
				endUI.SetActive (true);
				coins.GetComponent<EnergyBar> ().valueCurrent = GameObject.Find ("Coins").GetComponent
					<EnergyBar> ().valueCurrent;
				// Example: with the Diamond bar at 40 and diamondAdd at 100, the end screen shows
				// 140. The score gains xpAdd the same way.
				diamonds.GetComponent<EnergyBar> ().valueCurrent = GameObject.Find ("Diamond").GetComponent
					<EnergyBar> ().valueCurrent + diamondAdd;
				score.GetComponent<EnergyBar> ().valueCurrent = GameObject.Find ("ScoreManager").GetComponent
					<EnergyBar> ().valueCurrent + xpAdd;
				
				// Same capped increase as in TheEND: below 100, levelAdd is added up to 100; at
				// exactly 100 the value stays at 100.
				if (GameObject.Find ("HeroLevel").GetComponent<EnergyBar> ().valueCurrent < 100) 
				{
					heroXP.GetComponent<EnergyBar> ().valueCurrent = Mathf.Min (GameObject.Find ("HeroLevel").GetComponent<EnergyBar> ().valueCurrent + levelAdd, 100);
				}
				if (GameObject.Find ("HeroLevel").GetComponent<EnergyBar> ().valueCurrent == 100) 
				{
					heroXP.GetComponent<EnergyBar> ().valueCurrent = 100;
				}
					
				// When a saved LightBlues value exists, it replaces the Blues bar before the sum
				// below.
				if (ES2.Exists ("file.txt?tag=LightBlues")) 
				{
					GameObject.Find ("Blues").GetComponent<EnergyBar> ().valueCurrent = ES2.Load<int> ("file.txt?tag=LightBlues");
				}

				// Example: Blues 5, bluesAdd 2 and three Player objects give 5 + 2 + 3 - 1 = 9.
				// The -1 leaves one Player object out of the count.
				lightBlues.GetComponent<EnergyBar> ().valueCurrent = GameObject.Find ("Blues").GetComponent<EnergyBar> ().valueCurrent + bluesAdd + bluesP[1]-1;

				saveManager = GameObject.Find ("SaveManager");
				saveManager.SendMessage ("LevelsUnlockNumber", level);
				saveManager.SendMessage ("CoinsNumber", coins.GetComponent<EnergyBar> ().valueCurrent);
				saveManager.SendMessage ("DiamonsNumber", diamonds.GetComponent<EnergyBar> ().valueCurrent);
				saveManager.SendMessage ("ScoreNumber", score.GetComponent<EnergyBar> ().valueCurrent);
				saveManager.SendMessage ("HeroNumber", heroXP.GetComponent<EnergyBar> ().valueCurrent);
				// bluesP is sent as a single int array argument.
				saveManager.SendMessage ("PeopleCount", bluesP);
				saveManager.SendMessage ("LightBlues", lightBlues.GetComponent<EnergyBar>().valueCurrent);

				// Activated before the loop because activeInHierarchy reads false under an
				// inactive ancestor.
				store.SetActive (true);
				i = 0;
				// Flag k records storeSlots[k].activeInHierarchy, in the same order Store reads it
				// back.
				foreach (GameObject slot in storeSlots) 
				{
					if (slot.gameObject.activeInHierarchy) 
					{
						// The index guard stops writes past index 19.
						if (i <= 19) 
						{
							slotBools [i] = true;
						}
						i = i + 1;
					}
					else if (!slot.gameObject.activeInHierarchy)
					{
						if (i <= 19) 
						{
							slotBools [i] = false;
						}
						i = i + 1;
					} 
				}
				saveManager.SendMessage ("StoreSlots", slotBools);


			}
			else if (enemies.Length != 0) 
			{
				// Shown when at least one Enemy-tagged object other than a crate remains.
				enemyLeftUI.SetActive (true);
			}
			enableEnd = false;
		}
	}

	/// <summary>
	/// Works the same way as Store in TheEND. j is not reset, so only the first call starts mapping
	/// at storeSlots[0].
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

	/// <summary>
	/// Only an object named Blue and tagged Player arms the end check. The check itself runs in a
	/// later FixedUpdate.
	/// </summary>
	void OnCollisionEnter(Collision collision) 
	{
		if (collision.gameObject.CompareTag ("Player") && collision.gameObject.name == "Blue") 
		{
			enableEnd = true;
		}	
	}

	/// <summary>
	/// Leaving contact cancels a check that has not run yet.
	/// </summary>
	void OnCollisionExit(Collision collision) 
	{
		if (collision.gameObject.CompareTag ("Player") && collision.gameObject.name == "Blue") 
		{
			enableEnd = false;
		}	
	}

	/// <summary>
	/// Private and never called in this class, so it is reached by method name, as SendMessage
	/// does. Passing true arms the next end check.
	/// </summary>
	void enableEND(bool on)
	{
		enableEnd = on;
	}

	/// <summary>
	/// Stores the wave number. The next FixedUpdate spawns that wave and then sets world to 10.
	/// </summary>
	void WorldLevelsActivate(int worldNumber)
	{
		world = worldNumber;
	}

	/// <summary>
	/// Picks this level's entry. With level 10 it reads counts[9], so counts needs at least level
	/// entries.
	/// </summary>
	void BluesPeopleCount(int[] counts)
{
		peopleCount = counts [level -1];
	}
}
