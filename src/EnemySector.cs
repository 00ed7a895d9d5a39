/*
 * Once the object named Blue enters this trigger, shows the boss energy bar and copies the boss's
 * HP into it every physics step, then hides the bar once the boss object is destroyed.
 */
using UnityEngine;

public class EnemySector : MonoBehaviour {
	public GameObject boss;
	public GameObject bossUI;
	private bool bossShown;

	void FixedUpdate () {
		if(bossShown) {
			if(boss) {
				bossUI.GetComponent<EnergyBar>().valueCurrent = boss.GetComponent<DamageManagerForW>().HP;
			}
			else if(!boss) {
				bossUI.SetActive(false);
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Player") {
			if(other.gameObject.name == "Blue") {
				bossUI.SetActive(true);
				bossShown = true;
			}
		}
	}
}
