/*
 * Saves progress through ES2 under tags of "file.txt" and, while enabled, pushes the saved values
 * into scene objects on every physics step. The receiver methods write each incoming value at
 * once, and FixedUpdate reads them back, choosing targets by whether the loaded scene is "Levels".
 * SaveEnablers gates all loading, and WorldLevels must set world before the end-object step can
 * pick one.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour 
{
	int world;
	float perDecoy;
	bool SaveEnabler;
	/// <summary>
	/// Loaded arrays replace these, so afterwards their length is whatever was saved.
	/// </summary>
	bool[] levelEnabler = new bool[33];
	int[] peopleCount = new int[34];
	GameObject end1;
	GameObject end2;
	GameObject end3;

	/// <summary>
	/// All reads, GameObject.Find calls and messages repeat on every physics step while SaveEnabler
	/// is true, not once per scene.
	/// </summary>
	void FixedUpdate()
	{
		if (SaveEnabler) 
		{
			if (Application.loadedLevelName == "Levels") 
			{
				if(ES2.Exists("file.txt?tag=Levels"))
				{
					levelEnabler = ES2.LoadArray<bool>("file.txt?tag=Levels");
				}
				if(ES2.Exists("file.txt?tag=BluePeople"))
				{
					peopleCount = ES2.LoadArray<int>("file.txt?tag=BluePeople");
				}
				
				GameObject.Find("CamPathdecoy").SendMessage("LevelEnablers",levelEnabler);

				if(ES2.Exists("file.txt?tag=perDecoy"))
				{
					perDecoy = ES2.Load<float>("file.txt?tag=perDecoy");
				}

				
				GameObject.Find("PerDecoyBlue").SendMessage("PerDecoyB",perDecoy);

				if(ES2.Exists("file.txt?tag=Hero"))
				{
					GameObject.Find("Stories").GetComponent<Stories>().i = ES2.Load<int>("file.txt?tag=Hero");
				}
			}

			// Covers every scene except "Levels" and build index 20; the musicE flags come from
			// ShieldButton on this same GameObject.
			if (Application.loadedLevelName!= "Levels" && Application.loadedLevel != 20) 
			{
				if(this.gameObject.GetComponent<ShieldButton>().musicE[0])
				{
					GameObject.Find("Canvas").GetComponent<GUIManager>().MusicOn();
				}
				
				if(this.gameObject.GetComponent<ShieldButton>().musicE[1])
				{
					GameObject.Find("Canvas").GetComponent<GUIManager>().MusicOff();
				}
				
				if(this.gameObject.GetComponent<ShieldButton>().musicE[2])
				{
					GameObject.Find("Canvas").GetComponent<GUIManager>().soundOn();
				}
				
				if(this.gameObject.GetComponent<ShieldButton>().musicE[3])
				{
					GameObject.Find("Canvas").GetComponent<GUIManager>().soundOff();
				}

				if(ES2.Exists("file.txt?tag=Coins"))
				{
					GameObject.Find("Coins").GetComponent<EnergyBar>().valueCurrent = ES2.Load<int>("file.txt?tag=Coins");
				}
				
				
				if(ES2.Exists("file.txt?tag=Diamonds"))
				{
					GameObject.Find("Diamond").GetComponent<EnergyBar>().valueCurrent = ES2.Load<int>("file.txt?tag=Diamonds");
				}
				
				
				if(ES2.Exists("file.txt?tag=Score"))
				{
					GameObject.Find("ScoreManager").GetComponent<EnergyBar>().valueCurrent = ES2.Load<int>("file.txt?tag=Score");
				}
				
				
				if(ES2.Exists("file.txt?tag=Hero"))
				{
					GameObject.Find("HeroLevel").GetComponent<EnergyBar>().valueCurrent = ES2.Load<int>("file.txt?tag=Hero");
				}
				
				
				if(GameObject.Find("TheEND"))
				{
					if(ES2.Exists("file.txt?tag=Store"))
					{
						GameObject.Find("TheEND").SendMessage("Store",ES2.LoadArray<bool>("file.txt?tag=Store"));
					}
				}
				
				
				
				end1 = GameObject.FindWithTag("ENDW1");
				end2 = GameObject.FindWithTag("ENDW2");
				end3 = GameObject.FindWithTag("ENDW3");
				
				// world comes from WorldLevels. Only the matching end object stays active; the other
				// two are disabled before it is messaged.
				if(end1|| end2 || end3)
				{
					if(world==1)
					{
						if(end2)
							end2.SetActive(false);
						if(end3)
							end3.SetActive(false);
						
						// Assumes end1 exists whenever world is 1; the outer check only requires one
						// of the three to be found.
						end1.SendMessage("WorldLevelsActivate",world);
						
						
						if(ES2.Exists("file.txt?tag=Store"))
						{
							end1.SendMessage("Store",ES2.LoadArray<bool>("file.txt?tag=Store"));
						}
					}
					
					if(world==2)
					{
						if(end1)
							end1.SetActive(false);
						if(end3)
							end3.SetActive(false);
						
						end2.SendMessage("WorldLevelsActivate",world);
						
						
						if(ES2.Exists("file.txt?tag=BluePeople"))
						{
							end2.SendMessage("BluesPeopleCount",ES2.LoadArray<int>("file.txt?tag=BluePeople"));
						}
						
						if(ES2.Exists("file.txt?tag=Store"))
						{
							end2.SendMessage("Store",ES2.LoadArray<bool>("file.txt?tag=Store"));
						}
					}
					if(world==3)
					{
						if(end1)
							end1.SetActive(false);
						if(end2)
							end2.SetActive(false);
						
						end3.SendMessage("WorldLevelsActivate",world);
						
						
						if(ES2.Exists("file.txt?tag=BluePeople"))
						{
							end3.SendMessage("BluesPeopleCount",ES2.LoadArray<int>("file.txt?tag=BluePeople"));
						}
						
						if(ES2.Exists("file.txt?tag=Store"))
						{
							end3.SendMessage("Store",ES2.LoadArray<bool>("file.txt?tag=Store"));
						}
					}
					
				}
			}

			// Set after the loads, so index 0 is true in memory after each enabled step even if
			// the saved array held false; it reaches disk only at the next LevelsUnlockNumber.
			levelEnabler [0] = true;

		}
	}

	/// <summary>
	/// i must lie within levelEnabler, 0 to 32 for the initial array; the whole array is saved, not
	/// one entry.
	/// </summary>
	void LevelsUnlockNumber(int i)
	{
		levelEnabler[i] = true;
		ES2.Save(levelEnabler,"file.txt?tag=Levels");
	}

	void CoinsNumber(int c)
	{
		ES2.Save (c, "file.txt?tag=Coins");
	}

	void DiamonsNumber(int d)
	{
		ES2.Save (d, "file.txt?tag=Diamonds");
	}

	void ScoreNumber(int s)
	{
		ES2.Save (s, "file.txt?tag=Score");
	}

	void HeroNumber(int h)
	{
		ES2.Save (h, "file.txt?tag=Hero");
	}

	void LightBlues(int bl)
	{
		ES2.Save (bl, "file.txt?tag=LightBlues");
	}

	void StoreSlots(bool[] slots)
	{
		ES2.Save (slots, "file.txt?tag=Store");
	}

	/// <summary>
	/// Only stores the number; it is used on the next enabled FixedUpdate step.
	/// </summary>
	void WorldLevels(int worldNumber)
	{
		world = worldNumber;
	}

	/// <summary>
	/// people is an index-value pair: {3, 12} sets peopleCount[3] to 12 and rewrites the whole
	/// array under BluePeople.
	/// </summary>
	void PeopleCount(int[] people)
	{
		peopleCount [people [0]] = people [1];
		ES2.Save (peopleCount, "file.txt?tag=BluePeople");
	}

	void SaveEnablers(bool on)
	{
		SaveEnabler = on;
	}

	void PerDecoy(float per)
	{
		ES2.Save (per, "file.txt?tag=perDecoy");
	}
}
