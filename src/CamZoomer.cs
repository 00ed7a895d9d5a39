/*
 * Each physics step maps one scrollbar value onto whichever cameras are assigned: the FPS camera's
 * pitch, the follow distance on Blue's sameForRPG, and the boat camera's RpgCamera distance.
 */
using UnityEngine;
using UnityEngine.UI;

public class CamZoomer : MonoBehaviour {

	public Scrollbar scroll;
	public GameObject camFPS;
	public GameObject camRPG;
	public GameObject camBoat;
	public GameObject blue;

	private Quaternion cameraMin;
	private Quaternion cameraMax;

	void FixedUpdate ()
	{
		if (camFPS) 
		{
			// The rotation axis flips sign at 30; a value of exactly 30 matches neither branch and
			// leaves the rotation as it was.
			if (scroll.value > 30f) 
			{	
				camFPS.transform.localRotation = Quaternion.AngleAxis (scroll.value*50f, -Vector3.right);
			}
			else if(scroll.value<30f)
			{
				camFPS.transform.localRotation = Quaternion.AngleAxis (scroll.value*50f, Vector3.right);
			}
		}

		if (camRPG) 
		{
			// Scales by 2500, then clamps to 750..2500: 0.2 gives 500, raised to 750, and 0.5
			// gives 1250.
			blue.GetComponent<sameForRPG> ().desiredDistance = Mathf.Clamp(scroll.value*2500f, 750f,2500f);
		}

		if (camBoat) 
		{
			camBoat.GetComponent<RpgCamera> ().desiredDistance = Mathf.Clamp(scroll.value*4000f, 1000f,4000f);
		}
	}
}
