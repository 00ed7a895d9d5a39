/*
 * Each physics step, sets the Image fill to the bar's EnergyBar value divided by filled, so 50 /
 * 100 gives 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleUIChange : MonoBehaviour {

	public GameObject bar;
	public float filled = 100f;

	void FixedUpdate () 
	{
		bar.GetComponent<Image>().fillAmount = bar.GetComponent<EnergyBar>().valueCurrent/filled;
	}
}
