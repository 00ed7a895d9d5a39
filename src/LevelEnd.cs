/*
 * Contact with the Player on a Quad5-tagged object ends the level once no enemies other than
 * crates remain. Crates are cleared, the barrier colliders vanish, the trigger box is reshaped, a
 * lift block rises, and the view switches to the upper camera. TheENDW gets enableEND four seconds
 * later, and if enemies remain, a warning UI is shown instead.
 */
using UnityEngine;
using System.Collections;

public class LevelEnd : MonoBehaviour {
	public GameObject blue;
	public GameObject camUpper;
	public GameObject camRPG;
	public GameObject camFPS;
	public GameObject UpBlock;
	public GameObject col1;
	public GameObject col2;
	public GameObject col3;
	public GameObject col4;
	public GameObject enemyLeftUI;
	public float up;
	
	private GameObject[] enemies;

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.CompareTag ("Player") && gameObject.tag == "Quad5") {
			enemies = GameObject.FindGameObjectsWithTag("Enemy");
			foreach (GameObject go in enemies) {
				if(go.gameObject.name == "Crate") {
					Destroy(go);
				}
			}
			// Destroy only takes effect at the end of the frame, so the crates just destroyed are
			// still found here; filtering them out by name keeps them from counting as remaining
			// enemies.
			enemies = System.Array.FindAll(GameObject.FindGameObjectsWithTag("Enemy"), e => e.name != "Crate");
			if(enemies.Length == 0) {
				col1.SetActive(false);
				col2.SetActive(false);
				col3.SetActive(false);
				col4.SetActive(false);
				GetComponent<BoxCollider>().center = new Vector3(0, 6.27f, 0);
				GetComponent<BoxCollider>().size = new Vector3(23.7f, 2, 56.4f);
				UpBlock.SetActive(true);
				iTween.MoveTo(UpBlock, iTween.Hash("y", up, "easeType", "linear"));
				blue.GetComponent<sameForRPG>().enabled = false;
				// Whichever of the RPG or FPS cameras still exists is swapped for the upper
				// camera; if camRPG is null or destroyed, the FPS camera is switched off instead.
				if(camRPG) {
					camRPG.SetActive(false);
					camUpper.SetActive(true);
				}
				else {
					camFPS.SetActive(false);
					camUpper.SetActive(true);
				}
				StartCoroutine(EndAfterLift());
			}
			else if(enemies.Length != 0) {
				enemyLeftUI.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Waits 4 seconds after the lift tween starts, then finds the object named TheENDW and sends
	/// it enableEND(true).
	/// </summary>
	IEnumerator EndAfterLift() {
		yield return new WaitForSeconds(4);
		GameObject.Find("TheENDW").SendMessage("enableEND", true);
	}
}
