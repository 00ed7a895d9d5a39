/*
 * Follows blue and records non-Blue Player objects that enter its trigger in people, which holds
 * those currently inside, and pComplete, which holds everyone who ever entered. An on-screen bar
 * of four buttons drives them. Move enables sameRPGForPeople on current people each physics step,
 * and Stay disables it on all of pComplete. Jump sends BlueJump to following people and to blue,
 * and Shoot fires the shooter's WeaponLauncher while held. Move and Stay can also be set by
 * messages.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class PeopleMoveS : MonoBehaviour {
	private List<GameObject> people = new List<GameObject>();
	/// <summary>
	/// Entries are never removed from pComplete, so Stay also halts people who have since left the
	/// trigger.
	/// </summary>
	private List<GameObject> pComplete = new List<GameObject>();
	private bool move;
	private bool stay;
	private bool stayG;
	private bool jumpG;
	private bool shootG;
	public bool movement = true;
	public GameObject blue;
	public GameObject shooter;
	public Texture jumpTex;
	public Texture shootTex;
	public Texture moveTex;
	public Texture stayTex;
	private GUIStyle guiStyle = new GUIStyle(); //create a new variable

	void FixedUpdate () {
		if(blue) {
			transform.position = blue.transform.position;
			// While move is set, the component is re-enabled every step, which covers people who
			// enter the trigger later.
			if(move) {
				foreach(GameObject go in people) {
					if(go) {
						go.GetComponent<sameRPGForPeople>().enabled = true;
					}
				}		
			}
			if(stay) {
				foreach(GameObject go in pComplete) {
					if(go) {
						go.GetComponent<sameRPGForPeople>().enabled = false;
					}
				}
				// Stay overrides Move: when both are set, people are enabled and then disabled in
				// the same step, and both flags are cleared.
				stay = move = false;
			}
		}
	}
	
	void Move(bool on) {
		move = on;
	}
	
	void Stay(bool on) {
		stay = on;
	}	
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Player") {
			if(other.gameObject.name != "Blue") {
				if(!people.Contains(other.gameObject)) {
					people.Add(other.gameObject);
				}
				if(!pComplete.Contains(other.gameObject)) {
					pComplete.Add(other.gameObject);
				}
			}
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.gameObject.tag == "Player") {
			if(other.gameObject.name != "Blue") {
				if(people.Contains(other.gameObject)) {
					people.Remove(other.gameObject);
				}
			}
		}
	}
	
	void OnGUI() {
		if(movement) {
			// The coroutine clears jumpG after one second. OnGUI runs several times per frame, so
			// each pass starts another coroutine while jumpG is set, and the first one to finish
			// turns it off.
			if(jumpG) {
				GUI.color = new Color(1,1,1, 1);
				StartCoroutine(Wait());
			}
			else {
				GUI.color = new Color(1,1,1, 0.1f);
			}
			if(GUI.Button(new Rect (Screen.width*0.48f, Screen.height*0.85f, 200, 160), jumpTex, guiStyle)) {
				foreach(GameObject go in pComplete) {					
					// Only people whose follow component is currently enabled jump along with
					// blue.
					if(go && go.GetComponent<sameRPGForPeople>().enabled) {
						go.SendMessage("BlueJump", true);
					}	
				}
				if(blue) {					
					blue.SendMessage("BlueJump", true);
				}
				jumpG = true;
			}
			
			if(shootG) {
				GUI.color = new Color(1,1,1, 1);
			}
			else {
				GUI.color = new Color(1,1,1, 0.1f);
			}
			// RepeatButton returns true on each pass while it is held; shootG is cleared only on a
			// Repaint pass, because other event types return false even while the button is held.
			if(GUI.RepeatButton(new Rect (Screen.width*0.73f, Screen.height*0.85f, 200, 160), shootTex, guiStyle)) {
				if(shooter) {
					shooter.GetComponentInChildren<WeaponLauncher>().Shoot();
				}
				shootG = true;
			}
			else if(Event.current.type == EventType.Repaint) {
				shootG = false;
			}
			
			if(move) {
				GUI.color = new Color(1,1,1, 1);
			}
			else {
				GUI.color = new Color(1,1,1, 0.1f);
			}
			if(GUI.Button(new Rect (Screen.width*0.02f, Screen.height*0.85f, 200, 160), moveTex, guiStyle)) {
				move = true;
				stayG = false;
			}
			if(stayG) {
				GUI.color = new Color(1,1,1, 1);
			}
			else {
				GUI.color = new Color(1,1,1, 0.1f);
			}
			if(GUI.Button(new Rect (Screen.width*0.26f, Screen.height*0.85f, 200, 160), stayTex, guiStyle)) {
				stay = stayG = true;
			}
		}
	}
	
	IEnumerator Wait() {
		yield return new WaitForSeconds(1);
		jumpG = false;
	}
}
