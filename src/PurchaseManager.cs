/*
 * Runs an in-game shop over one inspector-filled GameObject array, where obj[0] and obj[42] hold
 * two EnergyBar balances and obj[11] and obj[43] are copied from them after each spend. A one-shot
 * purchase (health, TRANS, RO, SCALE) charges a balance, shows a panel and locks its buy buttons.
 * The matching HeartHealth or *PowerHealth method later sends the effect by SendMessage, hides
 * that panel and unlocks the buttons, so the two are meant to be called in that order. The *Slots
 * methods climb five-tier upgrade ladders whose bonuses raise the amount those delivery methods
 * send.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseManager : MonoBehaviour 
{
	/// <summary>
	/// Every method reads fixed indices of this array, and the highest used is 53, so it needs at
	/// least 54 entries with the right components on each.
	/// </summary>
	public GameObject[] obj;
	/// <summary>
	/// Bonus added to the base 20 that HeartHealth sends; Slots and SlotsDiamond set it to 0, 10,
	/// 30, 50 or 80 as tiers are bought.
	/// </summary>
	public int healthAdd;
	/// <summary>
	/// Next health tier, from 0 to 5, shared by Slots and SlotsDiamond, so a tier bought with
	/// either balance advances the same ladder; at 5 no branch matches and further calls change
	/// nothing.
	/// </summary>
	public int slot;
	/// <summary>
	/// Bonus added to the base 200 that TransPowerHealth sends; only TransSlots sets it.
	/// </summary>
	public int TransHealthAdd;
	/// <summary>
	/// Next TRANS tier, from 0 to 5, advanced only by TransSlots.
	/// </summary>
	public int TransSlot;
	/// <summary>
	/// Bonus added to the base 200 that RoPowerHealth sends; only RoSlots sets it.
	/// </summary>
	public int RoHealthAdd;
	public int RoSlot;
	/// <summary>
	/// Bonus added to the base 200 that ScalePowerHealth sends; only ScaleSlots sets it.
	/// </summary>
	public int ScaleHealthAdd;
	public int ScaleSlot;

	/// <summary>
	/// Costs 50 from obj[0], and the check keeps the balance from going below zero; with less than
	/// 50 nothing changes. Disabling obj[2] and obj[44] blocks a second purchase until HeartHealth
	/// re-enables them.
	/// </summary>
	public void PlayerHealth(){
		if (obj[0].GetComponent<EnergyBar> ().valueCurrent >= 50) 
		{
			obj [1].SetActive (true);
			obj[2].GetComponent<Button>().interactable = false;
			obj[44].GetComponent<Button>().interactable = false;
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 50;
			// Copies the new balance to obj[11]; every obj[0] spend in this class ends with this
			// copy.
			obj [11].GetComponent<EnergyBar> ().valueCurrent = obj [0].GetComponent<EnergyBar>().valueCurrent;
			
		}
	}

	/// <summary>
	/// Same purchase paid with 10 from obj[42]; it opens the same panel and locks the same buttons,
	/// so HeartHealth closes it whichever balance paid.
	/// </summary>
	public void PlayerHealthDiamond(){
		if (obj[42].GetComponent<EnergyBar>().valueCurrent >= 10) 
		{
			obj [1].SetActive (true);
			obj[2].GetComponent<Button>().interactable = false;
			obj[44].GetComponent<Button>().interactable = false;
			obj [42].GetComponent<EnergyBar> ().valueCurrent -= 10;
			// Copies the new balance to obj[43]; every obj[42] spend in this class ends with this
			// copy.
			obj [43].GetComponent<EnergyBar> ().valueCurrent = obj [42].GetComponent<EnergyBar>().valueCurrent;
			
		}
	}

	/// <summary>
	/// Costs 30 from obj[0]; TransPowerHealth later hides obj[12] and re-enables obj[13] and
	/// obj[46].
	/// </summary>
	public void TransHealth(){
		if (obj[0].GetComponent<EnergyBar> ().valueCurrent >= 30) 
		{
			obj [12].SetActive (true);
			obj[13].GetComponent<Button>().interactable = false;
			obj [46].GetComponent<Button>().interactable = false;
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 30;
			obj [11].GetComponent<EnergyBar> ().valueCurrent = obj [0].GetComponent<EnergyBar>().valueCurrent;

		}
	}

	/// <summary>
	/// Same TRANS purchase paid with 15 from obj[42].
	/// </summary>
	public void TransHealthDiamond(){
		if (obj[42].GetComponent<EnergyBar>().valueCurrent >= 15) 
		{
			obj [12].SetActive (true);
			obj[13].GetComponent<Button>().interactable = false;
			obj [46].GetComponent<Button>().interactable = false;
			obj [42].GetComponent<EnergyBar> ().valueCurrent -= 15;
			obj [43].GetComponent<EnergyBar> ().valueCurrent = obj [42].GetComponent<EnergyBar>().valueCurrent;
			
		}
	}


	/// <summary>
	/// Costs 30 from obj[0]; RoPowerHealth later hides obj[22] and re-enables obj[23] and obj[47].
	/// </summary>
	public void RoHealth(){
		if (obj[0].GetComponent<EnergyBar> ().valueCurrent >= 30) 
		{
			obj [22].SetActive (true);
			obj[23].GetComponent<Button>().interactable = false;
			obj [47].GetComponent<Button>().interactable = false;
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 30;
			obj [11].GetComponent<EnergyBar> ().valueCurrent = obj [0].GetComponent<EnergyBar>().valueCurrent;
			
		}
	}


	/// <summary>
	/// Same RO purchase paid with 15 from obj[42].
	/// </summary>
	public void RoHealthDiamond(){
		if (obj[42].GetComponent<EnergyBar>().valueCurrent >= 15) 
		{
			obj [22].SetActive (true);
			obj[23].GetComponent<Button>().interactable = false;
			obj [47].GetComponent<Button>().interactable = false;
			obj [42].GetComponent<EnergyBar> ().valueCurrent -= 15;
			obj [43].GetComponent<EnergyBar> ().valueCurrent = obj [42].GetComponent<EnergyBar>().valueCurrent;
			
		}
	}



	/// <summary>
	/// Costs 30 from obj[0]; ScalePowerHealth later hides obj[32] and re-enables obj[33] and
	/// obj[48].
	/// </summary>
	public void ScaleHealth(){
		if (obj[0].GetComponent<EnergyBar> ().valueCurrent >= 30) 
		{
			obj [32].SetActive (true);
			obj[33].GetComponent<Button>().interactable = false;
			obj [48].GetComponent<Button>().interactable = false;
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 30;
			obj [11].GetComponent<EnergyBar> ().valueCurrent = obj [0].GetComponent<EnergyBar>().valueCurrent;
		}
	}

	/// <summary>
	/// Same SCALE purchase paid with 15 from obj[42].
	/// </summary>
	public void ScaleHealthDiamond(){
		if (obj[42].GetComponent<EnergyBar>().valueCurrent >= 15) 
		{
			obj [32].SetActive (true);
			obj[33].GetComponent<Button>().interactable = false;
			obj [48].GetComponent<Button>().interactable = false;
			obj [42].GetComponent<EnergyBar> ().valueCurrent -= 15;
			obj [43].GetComponent<EnergyBar> ().valueCurrent = obj [42].GetComponent<EnergyBar>().valueCurrent;
		}
	}




	/// <summary>
	/// Costs 50 from obj[0] and activates obj[49], obj[52] and obj[53]. The buttons obj[50] and
	/// obj[51] it disables are not re-enabled by any method in this class.
	/// </summary>
	public void ShieldHealth()
	{
		if (obj[0].GetComponent<EnergyBar> ().valueCurrent >= 50) 
		{
			obj[49].SetActive(true);
			obj [52].SetActive (true);
			obj [53].SetActive (true);
			// Assigns rather than adds, so the bar is set to exactly 1000 whatever it held before.
			obj [49].GetComponent<EnergyBar> ().valueCurrent = 1000;
			obj[50].GetComponent<Button>().interactable = false;
			obj [51].GetComponent<Button>().interactable = false;
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 50;
			obj [11].GetComponent<EnergyBar> ().valueCurrent = obj [0].GetComponent<EnergyBar>().valueCurrent;
		}
	}

	/// <summary>
	/// Same shield purchase paid with 20 from obj[42].
	/// </summary>
	public void ShieldHealthDiamond()
	{
		if (obj[42].GetComponent<EnergyBar>().valueCurrent >= 20) 
		{
			obj[49].SetActive(true);
			obj [52].SetActive (true);
			obj [53].SetActive (true);
			obj [49].GetComponent<EnergyBar> ().valueCurrent = 1000;
			obj[50].GetComponent<Button>().interactable = false;
			obj [51].GetComponent<Button>().interactable = false;
			obj [42].GetComponent<EnergyBar> ().valueCurrent -= 20;
			obj [43].GetComponent<EnergyBar> ().valueCurrent = obj [42].GetComponent<EnergyBar>().valueCurrent;
		}
	}


	/// <summary>
	/// The coins snapshot is compared at the end to see whether anything was spent, and only that
	/// advances slot. Because slot changes only after all five checks, at most one block runs per
	/// call. Trace: balance 120 with slot 1 runs the second block, leaving 20, healthAdd 10 and
	/// slot 2; balance 80 with slot 1 runs nothing and slot stays 1.
	/// </summary>
	public void Slots()
	{
		int coins = obj [0].GetComponent<EnergyBar> ().valueCurrent;
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 50 && slot == 0) 
		{
			healthAdd = 0;
			obj [4].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 50;
			// obj[5] describes the next upgrade, obj[10] shows the next tier's obj[0] price and
			// obj[45] its obj[42] price; after tier 0 they read 100 and 50, the slot-1 costs in
			// Slots and SlotsDiamond.
			obj [5].GetComponent<Text> ().text = "Increase health by 30%";
			obj [10].GetComponent<Text> ().text = "100";
			obj [45].GetComponent<Text> ().text = "50";
		}

		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 100 && slot == 1) 
		{
			healthAdd = 10;
			obj [6].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 100;
			obj [5].GetComponent<Text> ().text = "Increase health by 50%";
			obj [10].GetComponent<Text> ().text = "150";
			obj [45].GetComponent<Text> ().text = "100";
		}

		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 150 && slot == 2) 
		{
			healthAdd = 30;
			obj [7].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 150;
			obj [5].GetComponent<Text> ().text = "Increase health by 70%";
			obj [10].GetComponent<Text> ().text = "250";
			obj [45].GetComponent<Text> ().text = "150";
		}

		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 250 && slot == 3) 
		{
			healthAdd = 50;
			obj [8].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 250;
			obj [5].GetComponent<Text> ().text = "Increase health by 100%";
			obj [10].GetComponent<Text> ().text = "500";
			obj [45].GetComponent<Text> ().text = "300";
		}

		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 500 && slot == 4) 
		{
			// Final tier: HeartHealth then sends 20 + 80 = 100, and slot becomes 5, which no block
			// matches.
			healthAdd = 80;
			obj [9].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 500;
			obj [5].GetComponent<Text> ().text = "Health is full";
			obj [10].GetComponent<Text> ().text = "Full";
			obj [45].GetComponent<Text> ().text = "Full";
		}

		// Runs even when no block matched, copying an unchanged balance.
		obj [11].GetComponent<EnergyBar> ().valueCurrent = obj [0].GetComponent<EnergyBar> ().valueCurrent;
		// Spending is the only sign that a block ran, since the blocks themselves never touch
		// slot.
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent < coins) slot++;
	}

	/// <summary>
	/// Same ladder paid from obj[42] at 10, 50, 100, 150 and 300, sharing slot and healthAdd with
	/// Slots; tier 0 can be bought with obj[0] and tier 1 with obj[42]. The snapshot-and-compare
	/// step works as in Slots.
	/// </summary>
	public void SlotsDiamond()
	{
		int diamonds = obj [42].GetComponent<EnergyBar> ().valueCurrent;
		if (obj [42].GetComponent<EnergyBar>().valueCurrent >= 10 && slot == 0) 
		{
			healthAdd = 0;
			obj [4].SetActive (true);
			obj [42].GetComponent<EnergyBar> ().valueCurrent -= 10;
			obj [5].GetComponent<Text> ().text = "Increase health by 30%";
			obj [45].GetComponent<Text> ().text = "50";
			obj [10].GetComponent<Text> ().text = "100";
		}
		
		if (obj [42].GetComponent<EnergyBar>().valueCurrent >= 50 && slot == 1) 
		{
			healthAdd = 10;
			obj [6].SetActive (true);
			obj [42].GetComponent<EnergyBar> ().valueCurrent -= 50;
			obj [5].GetComponent<Text> ().text = "Increase health by 50%";
			obj [45].GetComponent<Text> ().text = "100";
			obj [10].GetComponent<Text> ().text = "150";
		}
		
		if (obj [42].GetComponent<EnergyBar>().valueCurrent >= 100 && slot == 2) 
		{
			healthAdd = 30;
			obj [7].SetActive (true);
			obj [42].GetComponent<EnergyBar> ().valueCurrent -= 100;
			obj [5].GetComponent<Text> ().text = "Increase health by 70%";
			obj [45].GetComponent<Text> ().text = "150";
			obj [10].GetComponent<Text> ().text = "250";
		}
		
		if (obj [42].GetComponent<EnergyBar>().valueCurrent >= 150 && slot == 3) 
		{
			healthAdd = 50;
			obj [8].SetActive (true);
			obj [42].GetComponent<EnergyBar> ().valueCurrent -= 150;
			obj [5].GetComponent<Text> ().text = "Increase health by 100%";
			obj [45].GetComponent<Text> ().text = "300";
			obj [10].GetComponent<Text> ().text = "500";
		}
		
		if (obj [42].GetComponent<EnergyBar>().valueCurrent >= 300 && slot == 4) 
		{
			healthAdd = 80;
			obj [9].SetActive (true);
			obj [42].GetComponent<EnergyBar> ().valueCurrent -= 300;
			obj [5].GetComponent<Text> ().text = "Health is full";
			obj [45].GetComponent<Text> ().text = "Full";
			obj [10].GetComponent<Text> ().text = "Full";
		}
		
		obj [43].GetComponent<EnergyBar> ().valueCurrent = obj [42].GetComponent<EnergyBar> ().valueCurrent;
		if (obj [42].GetComponent<EnergyBar> ().valueCurrent < diamonds) slot++;
	}



	/// <summary>
	/// Tier ladder for TRANS power, with the same coin costs as Slots. TransHealthAdd becomes 0,
	/// 100, 300, 500, 800.
	/// </summary>
	public void TransSlots()
	{
		int coins = obj [0].GetComponent<EnergyBar> ().valueCurrent;
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 50 && TransSlot == 0) 
		{
			TransHealthAdd = 0;
			obj [15].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 50;
			obj [20].GetComponent<Text> ().text = "Increase TRANS power by 30%";
			obj [21].GetComponent<Text> ().text = "100";
		}
		
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 100 && TransSlot == 1) 
		{
			TransHealthAdd = 100;
			obj [16].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 100;
			obj [20].GetComponent<Text> ().text = "Increase TRANS power by 50%";
			obj [21].GetComponent<Text> ().text = "150";
		}
		
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 150 && TransSlot == 2) 
		{
			TransHealthAdd = 300;
			obj [17].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 150;
			obj [20].GetComponent<Text> ().text = "Increase TRANS power by 70%";
			obj [21].GetComponent<Text> ().text = "250";
		}
		
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 250 && TransSlot == 3) 
		{
			TransHealthAdd = 500;
			obj [18].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 250;
			obj [20].GetComponent<Text> ().text = "Increase TRANS power by 100%";
			obj [21].GetComponent<Text> ().text = "500";
		}
		
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 500 && TransSlot == 4) 
		{
			TransHealthAdd = 800;
			obj [19].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 500;
			obj [20].GetComponent<Text> ().text = "TRANS power is FULL";
			obj [21].GetComponent<Text> ().text = "Full";
		}
		
		obj [11].GetComponent<EnergyBar> ().valueCurrent = obj [0].GetComponent<EnergyBar> ().valueCurrent;
		// Example: balance 260 with TransSlot 3 pays 250, sets TransHealthAdd 500 and moves
		// TransSlot to 4, so TransPowerHealth then sends 700.
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent < coins) TransSlot++;
	}

	/// <summary>
	/// Same five-tier ladder and costs as TransSlots, on RoSlot and RoHealthAdd with obj[25] to
	/// obj[31]; the bonus ends at 800, so RoPowerHealth sends at most 1000.
	/// </summary>
	public void RoSlots()
	{
		int coins = obj [0].GetComponent<EnergyBar> ().valueCurrent;
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 50 && RoSlot == 0) 
		{
			RoHealthAdd = 0;
			obj [25].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 50;
			obj [30].GetComponent<Text> ().text = "Increase RO power by 30%";
			obj [31].GetComponent<Text> ().text = "100";
		}
		
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 100 && RoSlot == 1) 
		{
			RoHealthAdd = 100;
			obj [26].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 100;
			obj [30].GetComponent<Text> ().text = "Increase RO power by 50%";
			obj [31].GetComponent<Text> ().text = "150";
		}
		
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 150 && RoSlot == 2) 
		{
			RoHealthAdd = 300;
			obj [27].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 150;
			obj [30].GetComponent<Text> ().text = "Increase RO power by 70%";
			obj [31].GetComponent<Text> ().text = "250";
		}
		
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 250 && RoSlot == 3) 
		{
			RoHealthAdd = 500;
			obj [28].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 250;
			obj [30].GetComponent<Text> ().text = "Increase RO power by 100%";
			obj [31].GetComponent<Text> ().text = "500";
		}
		
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 500 && RoSlot == 4) 
		{
			RoHealthAdd = 800;
			obj [29].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 500;
			obj [30].GetComponent<Text> ().text = "RO power is FULL";
			obj [31].GetComponent<Text> ().text = "Full";
		}
		
		obj [11].GetComponent<EnergyBar> ().valueCurrent = obj [0].GetComponent<EnergyBar> ().valueCurrent;
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent < coins) RoSlot++;
	}

	/// <summary>
	/// Same five-tier ladder and costs as TransSlots, on ScaleSlot and ScaleHealthAdd with obj[35]
	/// to obj[41].
	/// </summary>
	public void ScaleSlots()
	{
		int coins = obj [0].GetComponent<EnergyBar> ().valueCurrent;
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 50 && ScaleSlot == 0) 
		{
			ScaleHealthAdd = 0;
			obj [35].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 50;
			obj [40].GetComponent<Text> ().text = "Increase SCALE power by 30%";
			obj [41].GetComponent<Text> ().text = "100";
		}
		
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 100 && ScaleSlot == 1) 
		{
			ScaleHealthAdd = 100;
			obj [36].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 100;
			obj [40].GetComponent<Text> ().text = "Increase SCALE power by 50%";
			obj [41].GetComponent<Text> ().text = "150";
		}
		
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 150 && ScaleSlot == 2) 
		{
			ScaleHealthAdd = 300;
			obj [37].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 150;
			obj [40].GetComponent<Text> ().text = "Increase SCALE power by 70%";
			obj [41].GetComponent<Text> ().text = "250";
		}
		
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 250 && ScaleSlot == 3) 
		{
			ScaleHealthAdd = 500;
			obj [38].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 250;
			obj [40].GetComponent<Text> ().text = "Increase SCALE power by 100%";
			obj [41].GetComponent<Text> ().text = "500";
		}
		
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent >= 500 && ScaleSlot == 4) 
		{
			ScaleHealthAdd = 800;
			obj [39].SetActive (true);
			obj [0].GetComponent<EnergyBar> ().valueCurrent -= 500;
			obj [40].GetComponent<Text> ().text = "SCALE power is FULL";
			obj [41].GetComponent<Text> ().text = "Full";
		}
		
		obj [11].GetComponent<EnergyBar> ().valueCurrent = obj [0].GetComponent<EnergyBar> ().valueCurrent;
		if (obj [0].GetComponent<EnergyBar> ().valueCurrent < coins) ScaleSlot++;
	}


	/// <summary>
	/// Sends ApplyHealth with 20 + healthAdd, from 20 to 100, to obj[3]; DontRequireReceiver means
	/// no error if nothing handles it. It then reverses the lock set by PlayerHealth or
	/// PlayerHealthDiamond. It checks no prior purchase, so calling it alone still sends the heal.
	/// </summary>
	public void HeartHealth()
	{
		obj [3].SendMessage ("ApplyHealth", 20 + healthAdd, SendMessageOptions.DontRequireReceiver);
		obj [1].SetActive (false);
		obj[2].GetComponent<Button>().interactable = true;
		obj [44].GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Sends TransHealth with 200 + TransHealthAdd, from 200 to 1000, to obj[14], then reverses the
	/// lock set by TransHealth or TransHealthDiamond.
	/// </summary>
	public void TransPowerHealth()
	{
		obj [14].SendMessage ("TransHealth", 200 + TransHealthAdd, SendMessageOptions.DontRequireReceiver);
		obj [12].SetActive (false);
		obj[13].GetComponent<Button>().interactable = true;
		obj [46].GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Sends RoHealth with 200 + RoHealthAdd to obj[24], then reverses the RO purchase lock.
	/// </summary>
	public void RoPowerHealth()
	{
		obj [24].SendMessage ("RoHealth", 200 + RoHealthAdd, SendMessageOptions.DontRequireReceiver);
		obj [22].SetActive (false);
		obj[23].GetComponent<Button>().interactable = true;
		obj [47].GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Sends ScaleHealth with 200 + ScaleHealthAdd to obj[34], then reverses the SCALE purchase
	/// lock.
	/// </summary>
	public void ScalePowerHealth()
	{
		obj [34].SendMessage ("ScaleHealth", 200 + ScaleHealthAdd, SendMessageOptions.DontRequireReceiver);
		obj [32].SetActive (false);
		obj[33].GetComponent<Button>().interactable = true;
		obj [48].GetComponent<Button>().interactable = true;
	}
}
