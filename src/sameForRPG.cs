/*
 * Drives a player rigidbody, a selected reflect object, a boat and an orbiting camera from two
 * on-screen joysticks. FixedUpdate turns stick angles into forces, rotations or scale steps. It
 * picks one branch from the player and reflector flags and the accesses array, and it drains the
 * Trans, Ro or Scale energy bar into the ScoreManager bar. FixedUpdate also stores xDir and yDir
 * from the mouse axes, and LateUpdate uses them to turn the camera and then clears them. The
 * flags, reflect and accesses come in only through the one-argument setters at the end.
 */
using UnityEngine;

public class sameForRPG : MonoBehaviour {

	public JoystickCircle joystickLeft;
	public JoystickCircle joystickRight; 

	private float angleLeft; 
	private float angleRight; 
	/// <summary>
	/// Only entries 1 to 3 are read: the move, rotate and scale buttons. The selected one gets
	/// alpha 1 and the other two 0.3.
	/// </summary>
	public GUITexture[] GameTex;
	public float moveSpeed = 5;
	public float dragSpeed = 5;
	public float jumpForce = 50;
	public bool grounded = true;

	public bool reflector; 
	public bool player = true; 
	public bool boat;
	public bool blueJump;
	public bool TextureAlpha;

	/// <summary>
	/// Starts true, so a boat not named Ship turns until BoatBlock is called with false.
	/// </summary>
	private bool boatBlock = true;
	/// <summary>
	/// Indexed up to 8, so the array given to Access needs at least nine entries before reflector
	/// or TextureAlpha is set. Entry 0 enables moving, 3 rotating and 7 scaling, and selecting a
	/// mode clears the others and 8. Entry 1 gates the move branch and entries 4 and 5 gate tilt
	/// and yaw; mode selection leaves these as given.
	/// </summary>
	private bool[] accesses;
	private GameObject reflect;
	private GameObject Boats;
	private int healthTrans;
	private int healthRo;
	private int healthScale;
	private GameObject transObj;
	private GameObject roObj;
	private GameObject scaleObj;
	private GameObject scoreManage;
	private GameObject AntiGS;
	private float angles;
	private GameObject[] affectedBodies;
	private GameObject[] xyBlocks;

	// Use this for initialization
	void Start () {
		// Sets gravity for the whole scene, not just this body: about four times the engine
		// default of -9.81.
		Physics.gravity = new Vector3(0, -40f, 0);
		// Exact-name lookups done once, so these objects must exist at start, and each needs an
		// EnergyBar for FixedUpdate.
		transObj = GameObject.Find ("Trans");
		roObj = GameObject.Find ("Ro");
		scaleObj = GameObject.Find ("Scale");
		scoreManage = GameObject.Find ("ScoreManager");

		// Seeds the orbit angles from the camera's current pose so the first LateUpdate does not
		// snap it; the pitch is taken in -180..180, as its limits are.
		Vector3 angles = cam.transform.localEulerAngles;
		xDeg = angles.y;
		yDeg = angles.x > 180 ? angles.x - 360 : angles.x;

		currentDistance = distance;
		desiredDistance = distance;
		correctedDistance = distance;

		Boats = GameObject.FindWithTag ("Boat");
	}

	void FixedUpdate () {

		// angleLeft still holds the value stored by an earlier step, since the stick is read
		// further down. These ranges cover every nonzero angle except exactly ±135. With the bar
		// at 3, one step writes 2 and the next writes 1, and 1 <= 1 clears accesses[0], which ends
		// move mode with the bar left at 1.
		if (reflector && accesses [0]) { 
			if (angleLeft > 45 && angleLeft < 135 || angleLeft < -45 && angleLeft > -135 || angleLeft > -70 && angleLeft < 70 && angleLeft != 0
				|| angleLeft < -135 || angleLeft > 135) {
				healthTrans = transObj.GetComponent<EnergyBar> ().valueCurrent;
				healthTrans--;
				transObj.GetComponent<EnergyBar> ().valueCurrent = healthTrans;
				scoreManage.GetComponent<EnergyBar> ().valueCurrent++;
				if (healthTrans <= 1) {
					accesses [0] = false;
				}
			}
		}

		// Rotate and scale drain the same way, but any deflection of either stick beyond 0.01
		// degrees counts. Each clears its own entry, 3 or 7.
		if (reflector) { 
			if (angleLeft > 0.01 || angleLeft < -0.01 || angleRight > 0.01 || angleRight < -0.01) {
				if (accesses [3]) { 
					healthRo = roObj.GetComponent<EnergyBar> ().valueCurrent; 
					healthRo--;
					roObj.GetComponent<EnergyBar> ().valueCurrent = healthRo; 
					scoreManage.GetComponent<EnergyBar> ().valueCurrent++;
					if (healthRo <= 1) {
						accesses [3] = false; 
					}
				}
			}
		}

		if (reflector) { 
			if (angleLeft > 0.01 || angleLeft < -0.01 || angleRight > 0.01 || angleRight < -0.01) {
				if (accesses [7]) { 
					healthScale = scaleObj.GetComponent<EnergyBar> ().valueCurrent; 
					healthScale--;
					scaleObj.GetComponent<EnergyBar> ().valueCurrent = healthScale; 
					scoreManage.GetComponent<EnergyBar> ().valueCurrent++;
					if (healthScale <= 1) { 
						accesses [7] = false; 
					}
				}
			}
		}


		#region Textures
		// Runs once after Trans2(true) sets TextureAlpha. The first of textures 1, 2 and 3 that is
		// active and enabled picks the mode, and clearing TextureAlpha keeps the later blocks from
		// also running.
		if (GameTex [1].isActiveAndEnabled && TextureAlpha) { 

			accesses [0] = true; 
			accesses [3] = accesses [7] = accesses [8] = false; 

			Color color = GameTex [1].color;
			color.a = 1f;
			GameTex [1].color = color;

			color.a = .3f;
			GameTex [2].color = color;
			GameTex [3].color = color;

			// Puts blueStay under reflect, restoring its world position and resetting its local
			// rotation, so it moves with the reflector.
			if (reflect.GetComponent<StayOnReflector> ()) {

				GameObject stayOn = reflect.GetComponent<StayOnReflector> ().blueStay; 
				Vector3 stayPosition = stayOn.transform.position; 
				stayOn.transform.SetParent (reflect.transform); 
				stayOn.transform.position = stayPosition; 
				stayOn.transform.localRotation = Quaternion.identity; 

				reflect.gameObject.SendMessage ("Stay", true); 
				reflect.gameObject.SendMessage ("NoStay", false); 

			}

			TextureAlpha = false;
		}

		if (!GameTex [1].isActiveAndEnabled && GameTex [2].isActiveAndEnabled && TextureAlpha) { 
			accesses [3] = true; 
			accesses [0] = accesses [8] = accesses [7] = false; 

			Color color = GameTex [2].color;
			color.a = 1f;
			GameTex [2].color = color;

			color.a = .3f;
			GameTex [1].color = color;
			GameTex [3].color = color;

			if (reflect.GetComponent<StayOnReflector> ()) {

				GameObject stayOn = reflect.GetComponent<StayOnReflector> ().blueStay; 
				Vector3 stayPosition = stayOn.transform.position; 
				stayOn.transform.SetParent (reflect.transform); 
				stayOn.transform.position = stayPosition; 
				stayOn.transform.localRotation = Quaternion.identity; 

				reflect.gameObject.SendMessage ("Stay", true); 
				reflect.gameObject.SendMessage ("NoStay", false); 

			}

			TextureAlpha = false;
		}

		// Scale mode detaches blueStay instead of attaching it.
		if (!GameTex [1].isActiveAndEnabled && !GameTex [2].isActiveAndEnabled && GameTex [3].isActiveAndEnabled && TextureAlpha) { 
			accesses [0] = accesses [3] = accesses [8] = false; 
			accesses [7] = true; 

			Color color = GameTex [3].color;
			color.a = 1f;
			GameTex [3].color = color;

			color.a = .3f;
			GameTex [1].color = color;
			GameTex [2].color = color;

			if (reflect.GetComponent<StayOnReflector> ()) {
				reflect.GetComponent<StayOnReflector> ().blueStay.transform.parent = null; 
			}

			TextureAlpha = false;
		}

		// Touch selection works only while reflector is set. If one touch lands on two textures,
		// the later test wins because each block overwrites accesses and colors. Unlike the
		// TextureAlpha path, no Stay or NoStay message is sent.
		if (Input.touchCount > 0) {

			for (int i = 0; i < Input.touchCount; i++) {

				Touch touch = Input.GetTouch (i); 

				if (touch.phase == TouchPhase.Began) {

					if (GameTex [1].HitTest (touch.position, Camera.main) && reflector) { 

						accesses [0] = true; 
						accesses [3] = accesses [7] = accesses [8] = false; 

						Color color = GameTex [1].color;
						color.a = 1f;
						GameTex [1].color = color;

						color.a = .3f;
						GameTex [2].color = color;
						GameTex [3].color = color;

						if (reflect.GetComponent<StayOnReflector> ()) {

							GameObject stayOn = reflect.GetComponent<StayOnReflector> ().blueStay; 
							Vector3 stayPosition = stayOn.transform.position; 
							stayOn.transform.SetParent (reflect.transform); 
							stayOn.transform.position = stayPosition; 
							stayOn.transform.localRotation = Quaternion.identity; 

						}

					}

					if (GameTex [2].HitTest (touch.position, Camera.main) && reflector) { 
						accesses [3] = true; 
						accesses [0] = accesses [8] = accesses [7] = false; 

						Color color = GameTex [2].color;
						color.a = 1f;
						GameTex [2].color = color;

						color.a = .3f;
						GameTex [1].color = color;
						GameTex [3].color = color;

						if (reflect.GetComponent<StayOnReflector> ()) {

							GameObject stayOn = reflect.GetComponent<StayOnReflector> ().blueStay; 
							Vector3 stayPosition = stayOn.transform.position; 
							stayOn.transform.SetParent (reflect.transform); 
							stayOn.transform.position = stayPosition; 
							stayOn.transform.localRotation = Quaternion.identity; 

						}

					}

					if (GameTex [3].HitTest (touch.position, Camera.main) && reflector) { 
						accesses [0] = accesses [3] = accesses [8] = false; 
						accesses [7] = true; 

						Color color = GameTex [3].color;
						color.a = 1f;
						GameTex [3].color = color;

						color.a = .3f;
						GameTex [1].color = color;
						GameTex [2].color = color;

						if (reflect.GetComponent<StayOnReflector> ()) {
							reflect.GetComponent<StayOnReflector> ().blueStay.transform.parent = null; 
						}

					}
				}
			}
		}
		#endregion

		#region player
		// Player mode takes priority: the move, rotate and scale branches below are else-ifs.
		if (player) { 
			// Converts radians to degrees: 1.5708 rad gives 90. 0 is the idle value,
			// which is why several ranges exclude it.
			angleLeft = joystickLeft.outputAngleRad * Mathf.Rad2Deg; 
			angleRight = joystickRight.outputAngleRad * Mathf.Rad2Deg; 

			// Sideways pushes use 80 percent of the speed. With moveSpeed 5 and a 0.02 step, the
			// force is 5 × 0.8 × 0.02 = 0.08. They also copy Mouse X into xDir for camera yaw,
			// while forward and back pushes set xDir to 0.
			if (angleLeft > 50 && angleLeft < 130 && angleLeft != 0) { 
				GetComponent<Rigidbody> ().AddForce (transform.right * moveSpeed *0.8f* Time.deltaTime); 
				xDir = Input.GetAxis ("Mouse X"); 
			}

			if (angleLeft < -50 && angleLeft > -130 && angleLeft != 0) { 
				GetComponent<Rigidbody> ().AddForce (-transform.right * moveSpeed *0.8f* Time.deltaTime); 
				xDir = Input.GetAxis ("Mouse X"); 
			}

			// Within ±50 pushes forward and beyond ±130 pushes back, so the code treats 0 degrees
			// as stick up.
			if (angleLeft > -50 && angleLeft < 50 && angleLeft != 0) { 
				GetComponent<Rigidbody> ().AddForce (transform.forward * moveSpeed * Time.deltaTime); 
				xDir = 0; 
			}

			if (angleLeft < -130 || angleLeft > 130 && angleLeft != 0) { 
				GetComponent<Rigidbody> ().AddForce (-transform.forward * moveSpeed * Time.deltaTime); 
				xDir = 0;
			}

			// The right stick only gates camera pitch: sideways zeroes yDir, and up or down passes
			// Mouse Y.
			if (angleRight > 50 && angleRight < 130 && angleRight != 0) { 
				yDir = 0; 
			}

			if (angleRight < -50 && angleRight > -130 && angleRight != 0) { 
				yDir = 0; 
			}
			 
			if (angleRight > -50 && angleRight < 50 && angleRight != 0) { 
				yDir = Input.GetAxis ("Mouse Y"); 
			}

			if (angleRight < -130 || angleRight > 130 && angleRight != 0) {
				yDir = Input.GetAxis ("Mouse Y");
			}

			// One jump per landing, because grounded is set again only by OnCollisionEnter.
			if (blueJump && grounded) { 
				GetComponent<Rigidbody> ().AddForce (new Vector3 (0, jumpForce, 0)); 
				grounded = false; 
				blueJump = false; 
			}

		}
		#endregion

		#region Reflector 
		else if (reflector && accesses [1] && accesses [0]) { 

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
		#endregion

		#region ReflectorRotate
		else if (reflector && accesses [3]) { 

			if (accesses [4]) { 
				angleLeft = joystickLeft.outputAngleRad * Mathf.Rad2Deg; 
				if (angleLeft > -70 && angleLeft < 70 && angleLeft != 0) { 
					// Quaternion.x is a component of the quaternion, not an angle in degrees. The
					// +1 keeps the tilt turning even when the x component is 0.
					angles = reflect.transform.rotation.x; 
					reflect.transform.rotation *= Quaternion.Euler (angles / 2 + 1, 0, 0);
				} else if (angleLeft < -135 || angleLeft > 135) { 
					angles = reflect.transform.rotation.x; 
					reflect.transform.rotation *= Quaternion.Euler (-angles / 2 - 1, 0, 0); 
				}
			} 

			// Tilt and yaw read the same angle, so at 60 degrees both apply when entries 4 and 5
			// are set.
			if (accesses [5]) { 
				angleLeft = joystickLeft.outputAngleRad * Mathf.Rad2Deg; 
				if (angleLeft > 45 && angleLeft < 135) { 
					angles = reflect.transform.rotation.y; 
					reflect.transform.rotation *= Quaternion.Euler (0, angles / 2 + 1, 0); 
				} else if (angleLeft < -45 && angleLeft > -135) { 
					angles = reflect.transform.rotation.y;
					reflect.transform.rotation *= Quaternion.Euler (0, -angles / 2 - 1, 0); 
				}
			} 

		} 
		#endregion

		#region ReflectorScale
		else if (reflector && accesses [7]) { 

			angleLeft = joystickLeft.outputAngleRad * Mathf.Rad2Deg; 
			angleRight = joystickRight.outputAngleRad * Mathf.Rad2Deg; 

			if ((angleLeft > 0.01 || angleLeft < -0.01)
				&& reflect.transform.localScale.x > 0.1f && reflect.transform.localScale.y > 0.1f && reflect.transform.localScale.z > 0.1f) { 
				// The left stick shrinks and the right stick grows, by 0.1 per axis per step.
				// Shrinking stops once an axis is down to 0.1, so the scale never reaches zero.
				reflect.transform.localScale -= new Vector3 (0.1f, 0.1f, 0.1f);
			} 

			if (angleRight > 0.01 || angleRight < -0.01) { 
				reflect.transform.localScale += new Vector3 (0.1f, 0.1f, 0.1f); 
			} 

		} 
		#endregion

		if (reflector && accesses [8]) { 

		}

		// Runs beside the branches above whenever boat is set. The tag is looked up again every
		// step, so whichever object FindWithTag returns is steered.
		if (boat) { 
			angleLeft = joystickLeft.outputAngleRad * Mathf.Rad2Deg;

			Boats = GameObject.FindWithTag ("Boat"); 

			// A Ship queues a 10-degree iTween yaw each step, rolls child 1 by its z component / 2
			// + 10 degrees, and sets children 2 and 3 to a fixed ±45 z angle. It needs at least
			// four children.
			if (Boats.gameObject.name == "Ship") {

				if (angleLeft > 45 && angleLeft < 135) { 
					iTween.RotateAdd (Boats, iTween.Hash ("y", 10, "easeType", "linear")); 

					angles = Boats.transform.GetChild (1).localRotation.z;
					Boats.transform.GetChild (1).localRotation *= Quaternion.Euler (0, 0, angles / 2 + 10); 

					Boats.transform.GetChild (2).localRotation = Quaternion.Euler (270, 0, -45);
					Boats.transform.GetChild (3).localRotation = Quaternion.Euler (270, 0, -45);

				} else if (angleLeft < -45 && angleLeft > -135) { 
					iTween.RotateAdd (Boats, iTween.Hash ("y", -10, "easeType", "linear")); 

					angles = Boats.transform.GetChild (1).localRotation.z;
					Boats.transform.GetChild (1).localRotation *= Quaternion.Euler (0, 0, angles / 2 + 10);

					Boats.transform.GetChild (2).localRotation = Quaternion.Euler (270, 0, 45);
					Boats.transform.GetChild (3).localRotation = Quaternion.Euler (270, 0, 45);

				}


			} else if (boatBlock) {

				if (angleLeft > 45 && angleLeft < 135) { 
					iTween.RotateAdd (Boats, iTween.Hash ("y", 10, "easeType", "linear")); 
					iTween.RotateAdd (Boats.gameObject.transform.GetChild (1).gameObject, iTween.Hash ("y", 200, "easeType", "linear")); 
					iTween.RotateAdd (Boats.gameObject.transform.GetChild (2).gameObject, iTween.Hash ("y", -200, "easeType", "linear")); 
				} else if (angleLeft < -45 && angleLeft > -135) { 
					iTween.RotateAdd (Boats, iTween.Hash ("y", -10, "easeType", "linear")); 
					iTween.RotateAdd (Boats.gameObject.transform.GetChild (1).gameObject, iTween.Hash ("y", -200, "easeType", "linear")); 
					iTween.RotateAdd (Boats.gameObject.transform.GetChild (2).gameObject, iTween.Hash ("y", 200, "easeType", "linear")); 
				}
			}
		}
	}


	#region CameraStuff
	public GameObject cam; 
	public Transform target; 
	public float targetHeight = 1.7f; 
	public float distance = 12.0f; 
	public float offsetFromWall = 0.1f; 
	public float maxDistance = 20; 
	public float minDistance = .6f; 
	public float xSpeed = 200.0f; 
	public float ySpeed = 200.0f; 
	public float yMinLimit = -80; 
	public float yMaxLimit = 80; 
	public float zoomRate = 40;
	public float rotationDampening = 3.0f; 
	public float zoomDampening = 5.0f; 
	private LayerMask collisionLayers = -1; 
	public bool lockToRearOfTarget = false; 
	public bool allowMouseInputX; 
	public bool allowMouseInputY = true; 
	public GameObject userModel; 
	public bool inFirstPerson = false; 

	private float xDeg = 0.0f; 
	private float yDeg = 0.0f; 
	private float currentDistance; 
	private float xDir; 
	private float yDir; 
	public float desiredDistance; 
	private float correctedDistance;

	void LateUpdate () { 
		if (target) { 
			// Input counts only while no IMGUI control holds the mouse, left Ctrl is up and a
			// mouse button is down, and each axis value is used once. With xSpeed 200, an xDir of
			// 0.5 turns 0.5 × 200 × 0.02 = 2 degrees.
			if (GUIUtility.hotControl==0) {
				if (Input.GetKey (KeyCode.LeftControl)) { 
				} else if (Input.GetMouseButton (0) || Input.GetMouseButton (1)) { 
					if (allowMouseInputX) { 
						xDeg += xDir * xSpeed * 0.02f; 
						xDir = 0f;
					} 
					if (allowMouseInputY) { 
						// Pitch stays within yMinLimit..yMaxLimit, so the camera cannot flip over.
						yDeg = Mathf.Clamp (yDeg + yDir * ySpeed * 0.02f, yMinLimit, yMaxLimit); 
						yDir = 0f;
					} 
				}
			} 

			target.transform.localEulerAngles = new Vector3 (0, cam.transform.eulerAngles.y, 0); 

			Quaternion rotation = Quaternion.Euler (yDeg, xDeg, 0); 

			// Zoom scales with distance: scroll 0.1, a 0.02 frame, zoomRate 40 and distance 12
			// give 12 - 0.96 = 11.04.
			desiredDistance -= Input.GetAxis ("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs (desiredDistance); 
			desiredDistance = Mathf.Clamp (desiredDistance, minDistance, maxDistance); 
			correctedDistance = desiredDistance; 

			Vector3 vTargetOffset = new Vector3 (0, -targetHeight, 0); 
			// Subtracting the negative offset raises the point by targetHeight.
			Vector3 position = target.position - (rotation * Vector3.forward * desiredDistance + vTargetOffset);

			RaycastHit collisionHit; 
			Vector3 trueTargetPosition = new Vector3 (target.position.x, target.position.y + targetHeight, target.position.z);
			bool isCorrected = false;

			// A layer mask of -1 sets every bit, so any collider between the raised target point
			// and the wanted spot pulls the camera in to offsetFromWall short of the hit.
			if (Physics.Linecast (trueTargetPosition, position, out collisionHit, collisionLayers)) { 
				correctedDistance = Vector3.Distance (trueTargetPosition, collisionHit.point) - offsetFromWall; 
				isCorrected = true;
			}

			// Moving in snaps at once so the camera does not pass the obstacle, while moving out
			// eases. From 4 toward 12 with a 0.02 frame and zoomDampening 5, the first step is
			// Lerp(4, 12, 0.1) = 4.8.
			currentDistance = !isCorrected || correctedDistance > currentDistance ? Mathf.Lerp (currentDistance, correctedDistance, Time.deltaTime * zoomDampening) : correctedDistance;
			currentDistance = Mathf.Clamp (currentDistance, minDistance, maxDistance); 

			position = target.position - (rotation * Vector3.forward * currentDistance + vTargetOffset); // same but current Distance

			cam.transform.rotation = rotation; 
			cam.transform.position = position;
		}

	}

	#endregion

	#region UpdateStartFunctions

	void Trans1(bool on) { 
		player = on; 
	}

	void Trans2(bool on) { 
		// Also setting TextureAlpha makes the next FixedUpdate reapply the mode of the active
		// texture.
		TextureAlpha = reflector = on; 
	}

	void TransObj(GameObject chosen) { 
		reflect = chosen; 
	}

	void Access(bool[] access) { 
		accesses = access; 
	}

	void Boat(bool on) { 
		boat = on; 
	}

	void BoatBlock(bool on) { 
		boatBlock = on;
	}

	void BlueJump(bool on) { 
		blueJump = on; 
	}

	void OnCollisionEnter(Collision collision) {
		grounded = true; 
	}

	#endregion
}
