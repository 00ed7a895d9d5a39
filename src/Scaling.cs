/*
 * Resizes parts of this object's hierarchy while on-screen GUITexture buttons are held. Update
 * turns touches and left mouse presses into eight held flags, one per button, and clears them all
 * on release. FixedUpdate then moves one scale axis per set flag by scale each physics step;
 * ScaleUp buttons grow the axis and ScaleDown buttons shrink it. The Up pair acts on the y of the
 * root's first grandchild, Down on the parent's y, Left on the root's x and Right on the x of the
 * root's first child. Input is read per frame but applied per physics step, so the rate of change
 * does not follow the frame rate.
 */
using UnityEngine;

public class Scaling : MonoBehaviour {

    public GUITexture guiUpScaleDown;
    public GUITexture guiDownScaleDown;
    public GUITexture guiLeftScaleDown;
    public GUITexture guiRightScaleDown;
    public GUITexture guiUpScaleUp;
    public GUITexture guiDownScaleUp;
    public GUITexture guiLeftScaleUp;
    public GUITexture guiRightScaleUp;
    /// <summary>
    /// The U set grows and the D set shrinks. The flags are written in Update and read in
    /// FixedUpdate, so they carry the held state between the two.
    /// </summary>
    private bool UpU;
    private bool DownU;
    private bool LeftU;
    private bool RightU;
    private bool UpD;
    private bool DownD;
    private bool LeftD;
    private bool RightD;

    /// <summary>
    /// localScale is a struct, so each change is made on one of these copies and then written back.
    /// </summary>
    private Vector3 upU;
    private Vector3 downU;
    private Vector3 leftU;
    private Vector3 rightU;
    private Vector3 upD;
    private Vector3 downD;
    private Vector3 leftD;
    private Vector3 rightD;

    /// <summary>
    /// Amount added to or removed from one scale axis per physics step while a button is held;
    /// an axis stops shrinking once it is down to one step, so it stays above zero.
    /// </summary>
    public float scale = 0.001f;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Every touch is tested, so several fingers can hold different buttons at once.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch ActiveTouch = Input.GetTouch(i);
                // Only the Began phase sets flags, so a finger that slides onto a button later
                // does not press it.
                if (ActiveTouch.phase == TouchPhase.Began)
                {
                    if (guiUpScaleUp.HitTest(ActiveTouch.position, Camera.main))
                    {
                        UpU = true;
                    }
                    if (guiDownScaleUp.HitTest(ActiveTouch.position, Camera.main))
                    {
                        DownU = true;
                    }
                    if (guiLeftScaleUp.HitTest(ActiveTouch.position, Camera.main))
                    {
                        LeftU = true;
                    }
                    if (guiRightScaleUp.HitTest(ActiveTouch.position, Camera.main))
                    {
                        RightU = true;
                    }
                    if (guiUpScaleDown.HitTest(ActiveTouch.position, Camera.main))
                    {
                        UpD = true;
                    }
                    if (guiDownScaleDown.HitTest(ActiveTouch.position, Camera.main))
                    {
                        DownD = true;
                    }
                    if (guiLeftScaleDown.HitTest(ActiveTouch.position, Camera.main))
                    {
                        LeftD = true;
                    }
                    if (guiRightScaleDown.HitTest(ActiveTouch.position, Camera.main))
                    {
                        RightD = true;
                    }
                }
                // Any touch that ends or is cancelled clears all eight flags, including ones
                // another finger is still holding.
                if (ActiveTouch.phase == TouchPhase.Ended || ActiveTouch.phase == TouchPhase.Canceled)
                {
                    UpU = DownU = LeftU = RightU = UpD = DownD = LeftD = RightD = false;
                }
            }
        }

        // Mouse button 0 goes through the same tests, so desktop and touch input set the same
        // flags.
        if (Input.GetMouseButtonDown(0))
        {
            if (guiUpScaleUp.HitTest(Input.mousePosition, Camera.main))
            {
                UpU = true;
			
            }
            if (guiDownScaleUp.HitTest(Input.mousePosition, Camera.main))
            {
                DownU = true;
            }
            if (guiLeftScaleUp.HitTest(Input.mousePosition, Camera.main))
            {
                LeftU = true;
            }
            if (guiRightScaleUp.HitTest(Input.mousePosition, Camera.main))
            {
                RightU = true;
            }
            if (guiUpScaleDown.HitTest(Input.mousePosition, Camera.main))
            {
                UpD = true;
            }
            if (guiDownScaleDown.HitTest(Input.mousePosition, Camera.main))
            {
                DownD = true;
            }
            if (guiLeftScaleDown.HitTest(Input.mousePosition, Camera.main))
            {
                LeftD = true;
            }
            if (guiRightScaleDown.HitTest(Input.mousePosition, Camera.main))
            {
                RightD = true;
            }
		}
			
		// Releasing the mouse button clears every flag.
		if (Input.GetMouseButtonUp(0))
		{
			UpU = DownU = LeftU = RightU = UpD = DownD = LeftD = RightD = false;
		}

	}
		
	void FixedUpdate(){

		// At 50 physics steps per second and a scale of 0.001, a held button changes its axis by
		// 0.05 per second.
		if (UpU == true)
		{
			upU = transform.root.GetChild (0).GetChild (0).localScale;
			upU.y += scale;
			transform.root.GetChild (0).GetChild (0).localScale = upU;
		}
		if (DownU == true) {
			downU = transform.parent.localScale;
			downU.y += scale;
			transform.parent.localScale = downU;
		}
		if (LeftU == true) {
			leftU = transform.root.localScale;
			leftU.x += scale;
			transform.root.localScale = leftU;
		}
		if (RightU == true) {
			rightU = transform.root.GetChild (0).localScale;
			rightU.x += scale;
			transform.root.GetChild (0).localScale = rightU;
		}

		// With a grow and a shrink button for the same axis both held, their steps cancel out,
		// except at the floor, where only the growth applies.
		if (UpD == true) {
			upD = transform.root.GetChild (0).GetChild (0).localScale;
			// With y at 0.0015, one step takes it to 0.0005. Since 0.0005 is not above 0.001, it
			// stays there while held.
			if (upD.y > scale) upD.y -= scale;
			transform.root.GetChild (0).GetChild (0).localScale = upD;
		}
		if (DownD == true) {
			downD = transform.parent.localScale;
			if (downD.y > scale) downD.y -= scale;
			transform.parent.localScale = downD;
		}
		if (LeftD == true) {
			leftD = transform.root.localScale;
			if (leftD.x > scale) leftD.x -= scale;
			transform.root.localScale = leftD;
		}
		if (RightD == true) {
			rightD = transform.root.GetChild (0).localScale;
			if (rightD.x > scale) rightD.x -= scale;
			transform.root.GetChild (0).localScale = rightD;
		}
	}
}
