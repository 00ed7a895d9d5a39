/*
 * Touch controls that pick a reflector and resize the objects around it. Update turns began
 * touches on the eight scale buttons into held flags, and a touch on TransRoScale into a reset. A
 * raycast hit on a reflector selects it, draws a line from play to it, and tells play and shooter.
 * FixedUpdate, while trs is set, grows or shrinks parts of the selected reflector's hierarchy,
 * drains Scale energy and adds score.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class RayLaser : MonoBehaviour {
	public GameObject play;
	public GameObject shooter;
	public Material lineMaterial;
	public LineRenderer line;
	private bool reflector;
	private bool state;
	private bool trs;
	public GameObject[] scaleTex;
	private GameObject[] reflectors;
	private GUITexture[] scaleTexture;

	public GUITexture guiUpScaleDown;
	public GUITexture guiDownScaleDown;
	public GUITexture guiLeftScaleDown;
	public GUITexture guiRightScaleDown;

	public GUITexture guiUpScaleUp;
	public GUITexture guiDownScaleUp;
	public GUITexture guiLeftScaleUp;
	public GUITexture guiRightScaleUp;

	public GUITexture TransRoScale;

	private bool UpU;
	private bool DownU;
	private bool LeftU;
	private bool RightU;

	private bool UpD;
	private bool DownD;
	private bool LeftD;
	private bool RightD;

	private Vector3 upU;
	private Vector3 downU;
	private Vector3 leftU;
	private Vector3 rightU;

	private Vector3 upD;
	private Vector3 downD;
	private Vector3 leftD;
	private Vector3 rightD;

	/// <summary>
	/// Added to or taken from one local-scale axis each physics step a button is held, and also the
	/// lowest size a shrinking axis is left at.
	/// </summary>
	public float scale = 0.001f;// scale step

	private GameObject laser;
	private GameObject[] colliders;
	private int healthScale;
	private GameObject scaleObj;
	private GameObject scoreManage;

	void Start () {
		// Cached once, so reflectors or Collstop objects spawned later are missed by the loops
		// below.
		reflectors = GameObject.FindGameObjectsWithTag("Reflector");
		colliders = GameObject.FindGameObjectsWithTag("Collstop");
		scaleObj = GameObject.Find("Scale");
		scoreManage = GameObject.Find("ScoreManager");
	}

	void Update(){
		if (Input.touchCount > 0) {
			for (var i = 0; i < Input.touchCount; ++i) {
				var touch = Input.GetTouch(i);
				
				// begin
				if (touch.phase == TouchPhase.Began) {
					if (guiUpScaleUp.HitTest(touch.position, Camera.main)) {
						UpU = true;
					}
					if (guiDownScaleUp.HitTest(touch.position, Camera.main)) {
						DownU = true;
					}
					if (guiLeftScaleUp.HitTest(touch.position, Camera.main)) {
						LeftU = true;
					}
					if (guiRightScaleUp.HitTest(touch.position, Camera.main)) {
						RightU = true;
					}
					
					if (guiUpScaleDown.HitTest(touch.position, Camera.main)) {
						UpD = true;
					}
					if (guiDownScaleDown.HitTest(touch.position, Camera.main)) {
						DownD = true;
					}
					if (guiLeftScaleDown.HitTest(touch.position, Camera.main)) {
						LeftD = true;
					}
					if (guiRightScaleDown.HitTest(touch.position, Camera.main)) {
						RightD = true;
					}
					if (TransRoScale.HitTest(touch.position, Camera.main)) {
						state = true;
					}

					// Every began touch is also raycast into the scene, whether or not it hit a
					// button.
					Ray ray = Camera.main.ScreenPointToRay(touch.position);
					RaycastHit hit;
					if (Physics.Raycast(ray, out hit)) {
						if (hit.collider.gameObject.CompareTag("Reflector")) {
							foreach (GameObject scaleObject in scaleTex) {
								scaleObject.SetActive(true);
							}
							trs = true;
						}

						// The hit reflector becomes laser and is reported to play and shooter;
						// every other cached reflector has its line renderer switched off, so only
						// one beam shows.
						foreach (GameObject reflectorObject in reflectors) {
							if (hit.collider.gameObject == reflectorObject.gameObject) {
								reflector = true;
								laser = hit.collider.gameObject;
								line = laser.GetComponent<LineRenderer>();
			
								play.SendMessage("Trans1",false);	
								play.SendMessage("Trans2",reflector);
								play.SendMessage("TransObj",laser);

								shooter.SendMessage("Trans1",false);	
								shooter.SendMessage("Trans2",reflector);
								shooter.SendMessage("TransObj",laser);
							}else if (hit.collider.gameObject != reflectorObject.gameObject) {
								reflectorObject.GetComponent<LineRenderer>().enabled = false;
							}
						}
					}
				}

				// end
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					// Any ending touch clears all eight held flags, not only the ones it set, so
					// lifting one finger stops all scaling.
					UpU = false;
					DownU = false;
					LeftU = false;
					RightU = false;

					UpD = false;
					DownD = false;
					LeftD = false;
					RightD = false;
				}
			}
		}

		if (reflector){
			line.enabled = true;
			line.SetPosition(0, play.transform.position);
			line.SetPosition(1, laser.transform.position);
		}

		if (state){
			foreach (GameObject reflectorObject in reflectors) {
				reflectorObject.GetComponent<LineRenderer>().enabled = false;
			}
			foreach (GameObject scaleObject in scaleTex) {
				scaleObject.SetActive(false);
			}
			// Because reflector is cleared before the messages, Trans2 receives false.
			reflector = state = trs = false;
			play.SendMessage("Trans1",true);	
			play.SendMessage("Trans2",reflector);

			shooter.SendMessage("Trans1",true);	
			shooter.SendMessage("Trans2",reflector);
		}
	}

	void FixedUpdate() {
		if (trs) {
			if (UpU||DownU||LeftU||RightU||UpD||DownD||LeftD||RightD) {
				// With Scale energy at 3, one step leaves 2 and adds 1 score; the next leaves 1,
				// adds nothing and releases every button.
				healthScale = scaleObj.GetComponent<EnergyBar>().valueCurrent;
				// Each physics step with any button held costs 1 Scale energy, down to 1, and,
				// while energy stays above 1, adds 1 score.
				if (healthScale > 1) healthScale -= 1;
				scaleObj.GetComponent<EnergyBar>().valueCurrent = healthScale;

				if (healthScale > 1) {
					scoreManage.GetComponent<EnergyBar>().valueCurrent += 1;
				}
				if (healthScale <= 1) {
					UpU = DownU = LeftU = RightU = UpD = DownD = LeftD = RightD = false;
				}

				// Collstop objects get true while any button is held and false otherwise.
				foreach (GameObject collider in colliders){
					collider.SendMessage("Collider",true);
				}
			}else{
				foreach (GameObject collider in colliders){
					collider.SendMessage("Collider",false);
				}
			}

			// Each direction edits a different transform: Up the grandparent's Y, Down the
			// parent's Y, Left the root's first child's X, Right that child's first child's X, so
			// the hierarchy must have that shape.
			if (UpU){
				 upU = laser.transform.parent.parent.localScale;
				upU.y += scale;
				laser.transform.parent.parent.localScale = upU;
			}

			if (DownU){
				downU = laser.transform.parent.localScale;
				downU.y += scale;
				laser.transform.parent.localScale = downU;
			}

			if (LeftU){
				leftU = laser.transform.root.GetChild(0).localScale;
				leftU.x += scale;
				laser.transform.root.GetChild(0).localScale = leftU;
			}

			if (RightU){
				rightU = laser.transform.root.GetChild(0).GetChild(0).localScale;
				rightU.x += scale;
				laser.transform.root.GetChild(0).GetChild(0).localScale = rightU;
			}

			// scale down

			if (UpD){
				upD = laser.transform.parent.parent.localScale;
				// A part stops shrinking once it is down to one step, so its scale stays above zero.
				if (upD.y > scale) upD.y -= scale;
				laser.transform.parent.parent.localScale = upD;
			}

			if (DownD){
				downD = laser.transform.parent.localScale;
				if (downD.y > scale) downD.y -= scale;
				laser.transform.parent.localScale = downD;
			}

			if (LeftD){
				leftD = laser.transform.root.GetChild(0).localScale;
				// With scale 0.001 and x at 0.0015, one step leaves 0.0005, and later steps leave
				// it there.
				if (leftD.x > scale) leftD.x -= scale;
				laser.transform.root.GetChild(0).localScale = leftD;
			}

			if (RightD){
				rightD = laser.transform.root.GetChild(0).GetChild(0).localScale;
				if (rightD.x > scale) rightD.x -= scale;
				laser.transform.root.GetChild(0).GetChild(0).localScale = rightD;
			}
		}
	}
}
