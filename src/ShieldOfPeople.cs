/*
 * Follows blue and copies its own DamageManagerForW HP into the shield bar each step. When the bar
 * drops below 1, it resets HP to 1000, re-enables the coin and gem buttons, hides the shield UI,
 * flips the GUIManager flags to off and deactivates itself.
 */
using UnityEngine;

public class ShieldOfPeople : MonoBehaviour {
	public GameObject blue;
	public GameObject canvasUI;
	public GameObject shieldUI;
	public GameObject shieldButton;
	public GameObject shieldCoins;
	public GameObject shieldGems;

	void FixedUpdate () {
		if(blue) {
			transform.position = blue.transform.position;
		}
		if(shieldUI) {
			shieldUI.GetComponent<EnergyBar>().valueCurrent = GetComponent<DamageManagerForW>().HP;
			if(shieldUI.GetComponent<EnergyBar>().valueCurrent < 1) {
				GetComponent<DamageManagerForW>().HP = 1000;
				shieldCoins.GetComponent<UnityEngine.UI.Button>().interactable = true;
				shieldGems.GetComponent<UnityEngine.UI.Button>().interactable = true;
				shieldUI.SetActive(false);
				shieldButton.SetActive(false);
				canvasUI.GetComponent<GUIManager>().on = false;
				canvasUI.GetComponent<GUIManager>().off = true;
				gameObject.SetActive(false);
			}
		}
	}
}
