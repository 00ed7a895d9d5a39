using UnityEngine;

public class Shooter : MonoBehaviour
{
	public float lookSpeed = 5f;

	private bool player=true;

	private float angleRight;
	
	
	public JoystickCircle joystickRight;

	private bool reflector=false; //if currently controlling enemy reflecter

	private bool reflectorSelf=false; //if currently controlling player reflecter
	
	private bool antiG=false; // if currecntly using antiG ability

	private GameObject reflect; //reflecter current object

	private float angl; //angle amount of planet area shooter is currently at

	private int healthRo;

	private GameObject roObj=null; //the game object of reflecter ability
	private GameObject scoreManage; //manage score

	private float previousAngle;
	private float angles;

	void Start(){
		roObj = GameObject.Find ("Ro");
		scoreManage=GameObject.Find("ScoreManager");
	}

	void FixedUpdate()
	{

		angl = this.gameObject.transform.root.eulerAngles.y; //the y angle of planet area where shooter is currently

		// This runs before angleRight is read for this tick, so it drains on last tick's stick
		// angle. Each tick costs one energy point and adds one score point. At 1 or below, both
		// reflector modes end together.
		if (reflector || reflectorSelf) { //if reflector or reflectorSelf is currently toggled
			//if controlling reflectorSelf or reflector it treats rotating reflector like now the game is rotating. So the enemy can't rotate shooter by rotating reflector
			if (angleRight > 0.01 || angleRight < -0.01) { 
				healthRo=roObj.GetComponent<EnergyBar>().valueCurrent; //modify ability of planet/player health/energy bar for ability and also player score
				healthRo--;
				roObj.GetComponent<EnergyBar>().valueCurrent=healthRo;
				scoreManage.GetComponent<EnergyBar>().valueCurrent++
;

				if (healthRo<=1){
					reflector=reflectorSelf=false;
				}
			}
		}

		
		// The player branch comes first, so while player is true the reflector modes do not steer.
		if (this.player) { //if player is currently controlling shooter
			// Mathf.Rad2Deg is 180/π, so π/2 rad gives 90°.
			angleRight = joystickRight.outputAngleRad * Mathf.Rad2Deg; // converting radian angle to degrees
			if (angleRight > 0.01 || angleRight < -0.01) { //being greater than or less than some value prevents using touch input and joystick which may produce some miniscule value when not being touched
				
				transform.rotation = Quaternion.AngleAxis(-angleRight, Vector3.forward * lookSpeed); //make the shooter rotate
				this.GetComponentInChildren<WeaponLauncher>().Shoot(); 
			}
			if (joystickRight.outputForce > 0.1 && antiG==false) { //conditional for anti-gravity toggling
				if (angl == 0) {
					if (angleRight > 135f) {
						this.gameObject.transform.root.rotation = Quaternion.Euler (0, 0, -45);
					} else if (angleRight < -135f) {
						this.gameObject.transform.root.rotation = Quaternion.Euler (0, 0, 45);
					} else if ((angleRight < 135f && angleRight > -135f) || angleRight == 0f) {
						this.gameObject.transform.root.rotation = Quaternion.Euler (0, 0, 0);
					}
				} else if (angl > 1) {
					if (angleRight > 135f) {
						this.gameObject.transform.root.rotation = Quaternion.Euler (0, 180, 45);
					} else if (angleRight < -135f) {
						this.gameObject.transform.root.rotation = Quaternion.Euler (0, 180, -45);
					} else if ((angleRight < 135f && angleRight > -135f) || angleRight == 0f) {
						this.gameObject.transform.root.rotation = Quaternion.Euler (0, 180, 0);
					}
				}

			}
		}
		else if (reflector){ //if controlling relector
			//angleRight is current angle and previousAngle is previous
			previousAngle = angleRight;

			angleRight = joystickRight.outputAngleRad * Mathf.Rad2Deg; // converting radian angle to degrees
			if (angleRight > 0.01 || angleRight < -0.01) {
				// Near ±180° the angle wraps from about 179 to -179. A delta there would be around
				// -358°, so it counts as no movement, as does the first tick of a new press, whose
				// previous angle is the released 0.
				if(angleRight>170f ||angleRight<-170f || previousAngle==0f){ 
					angles=0f;
				}
				else{
					// This is the change since last tick. The reflector turns by half of it,
					// reversed: 30° then 40° gives 10, so a -5° turn.
					angles= angleRight-previousAngle; //angles are subtraction of previous angle from current angle, so makes a nuwget of speed and direction input
				}
				// Changes within ±0.2° are ignored so a steady stick does not creep.
				if(angles>0.2 || angles<-0.2){
					// The enemy reflector turns its root transform. The self reflector below turns
					// only its own transform.
					reflect.transform.root.transform.rotation *= Quaternion.Euler (0, 0, -angles/2f); //make the reflector rotate

				}

			}
		}
		else if (reflectorSelf){ //if controlling self reflector
			//same as reflector control except reflectorSelf is the op
			previousAngle = angleRight;

			angleRight = joystickRight.outputAngleRad * Mathf.Rad2Deg; // converting radian angle to degrees
			if (angleRight > 0.01 || angleRight < -0.01) {
				if(angleRight>170f ||angleRight<-170f || previousAngle==0f){ //if angle goes beneath or above some value made an abnormal jump so this created to prevent abnormal rotate
					angles=0f;
				}
				else{
					angles= angleRight-previousAngle;
				}
				if(angles>0.2 || angles<-0.2){
					reflect.transform.rotation *= Quaternion.Euler (0, 0, -angles/2f);
					
				}
				
			}
		}

	}



	private void Trans1(bool on){ //to convert different control states
		player = on;	
	}

	private void Trans2(bool on){ //to convert different control states
		reflector = on;
	}

	private void Trans3(bool on){ //to convert different control states
		reflectorSelf = on;
	}

	private void AntiG(bool on){ //to convert different control states
		antiG = on;
	}

	private void TransObj(GameObject chosen){ //to set current reflector object
		reflect = chosen;
	}
}
