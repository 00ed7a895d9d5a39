/*
 * Adds points to this GameObject's EnergyBar: 100 for the "Enemy" sender tag, 50 for "Crate", none
 * for other tags.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour 
{
	int Score;

	void AddScore(string senderTag)
	{
		
		if(senderTag == "Enemy")
		{
			Score = this.GetComponent<EnergyBar>().valueCurrent;
			
			Score += 100;
			this.GetComponent<EnergyBar>().valueCurrent = Score;
		}
		
		if(senderTag == "Crate")
		{
			Score = this.GetComponent<EnergyBar>().valueCurrent;
			
			Score += 50;
			this.GetComponent<EnergyBar>().valueCurrent = Score;
		}
	}

}
