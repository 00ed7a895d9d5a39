/*
 * Side-view variant driven by one joystick: the player walks along world x and jumps. An
 * anti-gravity mode flips the player and pushes it and every XYBlock upward, draining the
 * AntiGravity bar. When player is false, the stick instead pushes the rigidbody on reflect's root
 * (reflector) or on reflect itself (reflectorSelf), draining the Trans bar into the score.
 */
using UnityEngine;

public class sameForWeb : MonoBehaviour {

	public JoystickCircleForWeb joystickLeft; 

	private float angleLeft; 
	private bool reflector; 
	private bool reflectorSelf; 
	private bool player = true; 
	private bool antiG; 
	private bool playerRotator;
	private GameObject reflect;
	private int healthTrans;
	private GameObject transObj;
	private GameObject scoreManage;
	private GameObject AntiGS;
	private GameObject[] affectedBodies;
	private GameObject[] xyBlocks;
	public float moveSpeed = 5;
	public float dragSpeed = 5;
	public float jumpForce = 50;
	public bool grounded = true;

	// Use this for initialization
	void Start () {
		Physics.gravity = new Vector3(0,-40f,0);
		transObj = GameObject.Find ("Trans");
		scoreManage = GameObject.Find ("ScoreManager");
	}
	
	void FixedUpdate () {

		// The stored angle from an earlier step is used here; every nonzero angle except exactly
		// ±135 costs 1 energy, and at 1 both reflector modes end.
		if (reflector || reflectorSelf) { 
			if (angleLeft > 45 && angleLeft < 135 || angleLeft < -45 && angleLeft > -135 || angleLeft > -70 && angleLeft < 70 && angleLeft != 0
				|| angleLeft < -135 || angleLeft > 135 ) {
				healthTrans = transObj.GetComponent<EnergyBar> ().valueCurrent;
				healthTrans--;
				transObj.GetComponent<EnergyBar> ().valueCurrent = healthTrans;
				scoreManage.GetComponent<EnergyBar> ().valueCurrent++;
				if (healthTrans <= 1) {
					reflector = reflectorSelf = false; 
				}
			}
		}


		if (player == true) { 
			angleLeft = joystickLeft.outputAngleRad * Mathf.Rad2Deg; 

			// playerRotator marks that the flipped setup is still in place, so gravity, GBlocks.i
			// = 2 and upright rotation are restored once, on the first step back.
			if (antiG == false) { 
				if (playerRotator) { 
					GetComponent<Rigidbody> ().useGravity = true;
					GameObject.FindWithTag ("Finish").GetComponent<GBlocks> ().i = 2;
					xyBlocks = GameObject.FindGameObjectsWithTag ("XYBlock");
					if (xyBlocks != null) {
						foreach (GameObject xyBlock in xyBlocks) {
							xyBlock.GetComponent<Rigidbody> ().useGravity = true;
						}
					}
					transform.rotation = Quaternion.Euler (0, 0, 0);
					playerRotator = false; 
				}

				// Left and right push along world x and yaw the body 180 or 0 to face that way; up
				// within ±50 jumps while grounded.
				if (angleLeft > 45 && angleLeft < 135) { 
					GetComponent<Rigidbody> ().AddForce (new Vector3 (moveSpeed * Time.deltaTime, 0, 0)); 
					transform.rotation = Quaternion.Euler (0, 180, 0);

				}
				if (angleLeft < -45 && angleLeft > -135) { 
					GetComponent<Rigidbody> ().AddForce (new Vector3 (-moveSpeed * Time.deltaTime, 0, 0));
					transform.rotation = Quaternion.Euler (0, 0, 0);

				}
				if (angleLeft > -50 && angleLeft < 50 && angleLeft != 0 && grounded) { 
					GetComponent<Rigidbody> ().AddForce (new Vector3 (0, jumpForce, 0)); 
					grounded = false;
				} 

			} else if (antiG == true) { 
				if (playerRotator == false) {
					GetComponent<Rigidbody> ().useGravity = false;
					GameObject.FindWithTag ("Finish").GetComponent<GBlocks> ().i = 1;
					xyBlocks = GameObject.FindGameObjectsWithTag ("XYBlock");
					if (xyBlocks != null) {
						foreach (GameObject xyBlock in xyBlocks) {
							xyBlock.GetComponent<Rigidbody> ().useGravity = false;
						}
					}
					transform.rotation = Quaternion.Euler (0, 0, 180);
					AntiGS = GameObject.Find ("AntiGravity");
					playerRotator = true; 
				}

				// An empty bar asks AGActivator to end the mode, and the block above undoes the
				// setup next step.
				if (AntiGS.GetComponent<EnergyBar> ().valueCurrent < 1) {
					GameObject.Find ("AGActivator").SendMessage ("OffAG", true); 
					antiG = false; 
				}
				// Rolled 180 degrees, -transform.up is world up, so these constant pushes draw
				// everything toward the ceiling in place of gravity.
				GetComponent<Rigidbody> ().AddForce (-transform.up*35);
				foreach (GameObject xyBlock in xyBlocks) {
					xyBlock.GetComponent<Rigidbody> ().AddForce (-transform.up*200);
				}
				if (angleLeft > 45 && angleLeft < 135) { 
					GetComponent<Rigidbody> ().AddForce (new Vector3 (moveSpeed * Time.deltaTime, 0, 0));
					transform.rotation = Quaternion.Euler (0, 0, 180);
					AntiGS.GetComponent<EnergyBar> ().valueCurrent -= 1;
					scoreManage.GetComponent<EnergyBar> ().valueCurrent += 1;

				}
				if (angleLeft < -45 && angleLeft > -135) { 
					GetComponent<Rigidbody> ().AddForce (new Vector3 (-moveSpeed * Time.deltaTime, 0, 0));
					transform.rotation = Quaternion.Euler (0, 180, 180);
					AntiGS.GetComponent<EnergyBar> ().valueCurrent -= 1;
					scoreManage.GetComponent<EnergyBar> ().valueCurrent += 1;

				}
				// Stick down jumps away from the ceiling; like each move, it costs 1 AntiGravity
				// energy.
				if (angleLeft > 135 || angleLeft < -135) { 
					if (angleLeft != 0 && grounded) {
						GetComponent<Rigidbody> ().AddForce (new Vector3 (0, -jumpForce, 0));
						AntiGS.GetComponent<EnergyBar> ().valueCurrent -= 1;
						scoreManage.GetComponent<EnergyBar> ().valueCurrent += 1;
						grounded = false;
					}
				} 
			}
		} 
		
		else if (reflector) { 

			angleLeft = joystickLeft.outputAngleRad * Mathf.Rad2Deg; 

			if (angleLeft > 45 && angleLeft < 135) { 
				reflect.transform.root.GetComponent<Rigidbody> ().AddForce (new Vector3 (moveSpeed * dragSpeed * Time.deltaTime, 0, 0)); 
			} else if (angleLeft < -45 && angleLeft > -135) { 
				reflect.transform.root.GetComponent<Rigidbody> ().AddForce (new Vector3 (-moveSpeed * dragSpeed * Time.deltaTime, 0, 0)); 
			} else if (angleLeft > -70 && angleLeft < 70 && angleLeft != 0) { 
				reflect.transform.root.GetComponent<Rigidbody> ().AddForce (new Vector3 (0, moveSpeed * dragSpeed * Time.deltaTime, 0)); 
			} else if (angleLeft < -135 || angleLeft > 135) {
				reflect.transform.root.GetComponent<Rigidbody> ().AddForce (new Vector3 (0, -moveSpeed * dragSpeed * Time.deltaTime, 0));
			}
		} 

		else if (reflectorSelf == true) { 

			angleLeft = joystickLeft.outputAngleRad * Mathf.Rad2Deg; 

			if (angleLeft > 45 && angleLeft < 135) { 
				reflect.transform.GetComponent<Rigidbody> ().AddForce (new Vector3 (moveSpeed * dragSpeed * Time.deltaTime, 0, 0)); 
			} else if (angleLeft < -45 && angleLeft > -135) { 
				reflect.transform.GetComponent<Rigidbody> ().AddForce (new Vector3 (-moveSpeed * dragSpeed * Time.deltaTime, 0, 0)); 
			} else if (angleLeft > -70 && angleLeft < 70 && angleLeft != 0) { 
				reflect.transform.GetComponent<Rigidbody> ().AddForce (new Vector3 (0, moveSpeed * dragSpeed * Time.deltaTime, 0)); 
			} else if (angleLeft < -135 || angleLeft > 135) {
				reflect.transform.GetComponent<Rigidbody> ().AddForce (new Vector3 (0, -moveSpeed * dragSpeed * Time.deltaTime, 0));
			}
		}
	}
		

	void Trans1(bool on) { 
		player = on; 
	}

	void Trans2(bool on) { 
		reflector = on; 
	}

	void Trans3(bool on) { 
		reflectorSelf = on; 
	}

	void TransObj(GameObject chosen) { 
		reflect = chosen; 
	}

	void AntiG(bool on) { 
		antiG = on; 
	}

	void OnCollisionEnter(Collision collision) {
		grounded = true; 
	}

}
