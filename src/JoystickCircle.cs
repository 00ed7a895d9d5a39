/*
 * Turns touches inside a screen region into a virtual joystick: the first finger to land there is
 * tracked by its fingerId, and while it stays inside, its offset from the thumb-area centre
 * becomes a direction (outputAngleRad, outputXY) and a 0-1 strength (outputForce). Update calls
 * TouchControlForJoystick, which uses showThumbArea to recentre the pad and showThumbFinger to
 * move the knob and set outputs. Reset zeroes outputs and starts coroutines that glide the knob
 * home and fade textures out, and these coroutines watch lastFingerId to stop early.
 */
using UnityEngine;
using System.Collections;

public class JoystickCircle : MonoBehaviour
{
	
	public GUITexture guiThumbArea;
	public GUITexture guiThumbFinger;
	public bool isActive = true;
	public bool isDynamicLocation = true;
	public bool isThumbAreaAlwaysVisible = false;
	public bool isThumbFingerAlwaysVisible = false;
	public Vector2 touchOffsetRatio = new Vector2(0f,0f);		//value 0-> 1
	public Rect areaAvailableRatio = new Rect(0f,0f,0.5f,1.0f);	//value 0-> 1
	/// <summary>
	/// Fraction of screen width. Zero or negative makes Start fall back to half the thumb-area
	/// texture's width.
	/// </summary>
	public float radiusThumbAreaRatio;
	public enum OutputForceType { Linear, Cubic, Exponential };
	public float timeFadeInThumbArea = 0.4f;
	public float timeFadeOutThumbArea = 0.4f;
	public float timeFadeInThumbFinger = 0.4f;
	public float timeFadeOutThumbFinger = 0.4f;
	public float timeReturnBackOrigin = 0.2f;
	/// <summary>
	/// Joystick whose isActive this one sets true while its knob is moved and false in Reset.
	/// </summary>
	public JoystickCircle otherJoystickToControl = null;
	public OutputForceType forceOutputType = OutputForceType.Linear;
	/// <summary>
	/// Outputs for other code to read. They are reset to zero whenever the joystick is released.
	/// </summary>
	public float outputAngleRad = 0f;
	public float outputForce = 0f;
	public Vector2 outputXY = Vector2.zero;
	
	private Transform transformThumbArea;
	private Transform transformThumbFinger;
	private Vector2 touchOffset;
	private Rect areaAvailable;
	private float radiusThumbArea;
	private Vector2 positionInitialThumbArea;
	private float alphaInitialThumbArea;
	private float alphaInitialThumbFinger;
	private Touch touch;
	/// <summary>
	/// fingerId of the tracked touch, or -1 when none is tracked. The coroutines also read it to
	/// stop early.
	/// </summary>
	private int lastFingerId = -1;
	private Vector2 touchPositionFinger;
	private bool isHitOnRect = false;
	private bool hasTouchOnButton = false;
	/// <summary>
	/// True once Reset has run for the current release, so the idle and inactive branches reset
	/// only once rather than every frame.
	/// </summary>
	private bool isResetPreviously = true;
	
	/// <summary>
	/// Keeps the editor-set alphas as fade-in targets and converts every ratio setting into pixels
	/// for the current screen, since touches are compared in pixels.
	/// </summary>
	void Start(){
		alphaInitialThumbArea = guiThumbArea.color.a;
		alphaInitialThumbFinger = guiThumbFinger.color.a;
		transformThumbArea = guiThumbArea.transform;
		transformThumbFinger = guiThumbFinger.transform;
		
		//Caculate position, offset, area available with porpotion real pixel on screen
		areaAvailable.x = areaAvailableRatio.x * Screen.width;
		areaAvailable.y = areaAvailableRatio.y * Screen.height;
		areaAvailable.width = areaAvailableRatio.width * Screen.width;
		areaAvailable.height = areaAvailableRatio.height * Screen.height;
		touchOffset = new Vector2(touchOffsetRatio.x * Screen.width, touchOffsetRatio.y * Screen.height);
		// On an 800-pixel-wide screen a ratio of 0.1 gives 80 px; with ratio 0 and a texture scale
		// of 0.2, the fallback gives 0.2 × 800 / 2 = 80 too.
		radiusThumbArea = radiusThumbAreaRatio * Screen.width;
		if(radiusThumbArea <= 0){
			radiusThumbArea = transformThumbArea.localScale.x * Screen.width / 2f;	
		}
		// The transform position is a 0-1 screen fraction, so this gives the centre in pixels that
		// every knob offset is measured from.
		positionInitialThumbArea = new Vector2(transformThumbArea.position.x * Screen.width, transformThumbArea.position.y * Screen.height);
		
		//Hide GUITexture if not Thumb Area Always Visible
		if(!isThumbAreaAlwaysVisible){
			Color thumbAreaAlpha = guiThumbArea.color;
			thumbAreaAlpha.a = 0f;
			guiThumbArea.color = thumbAreaAlpha;
		}
		
		//Hide GUITexture if not Thumb Finger Always Visible
		if(!isThumbFingerAlwaysVisible){
			Color thumbFingerAlpha = guiThumbFinger.color;
			thumbFingerAlpha.a = 0f;
			guiThumbFinger.color = thumbFingerAlpha;
		}
	}
	
	void Disable(){
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Called on release, on leaving the area, or when deactivated. Setting lastFingerId to -1 lets
	/// the next touch in the area claim the joystick.
	/// </summary>
	void Reset(){
		if(otherJoystickToControl)
			otherJoystickToControl.isActive = false;
		StartCoroutine(ReturnBackThumbFingerToOrigin(timeReturnBackOrigin));
		outputForce = 0f;
		outputAngleRad = 0f;
		outputXY = Vector2.zero;
		lastFingerId = -1;
		if(!isThumbAreaAlwaysVisible)
			StartCoroutine(FadeOutCoroutine(guiThumbArea, timeFadeOutThumbArea, 0f));
		if(!isThumbFingerAlwaysVisible)
			StartCoroutine(FadeOutCoroutine(guiThumbFinger, timeFadeOutThumbFinger, 0f));
	}
	
	/// <summary>
	/// Slides the knob inset linearly from its current offset back to (0,0), the area centre. The
	/// clamp makes the pass that crosses the limit land exactly on zero. Example: from (80, 0) over
	/// 0.2 s, the inset is (40, 0) after 0.1 s.
	/// </summary>
	IEnumerator ReturnBackThumbFingerToOrigin(float timeToReturnBack){
		float initialPositionX = guiThumbFinger.pixelInset.x;
		float initialPositionY = guiThumbFinger.pixelInset.y;
		float time = 0f;
		while(time <= timeToReturnBack){
			time += Time.deltaTime;
			float timePercent = Mathf.Clamp(time/timeToReturnBack, 0f,1f);
			guiThumbFinger.pixelInset = new Rect(initialPositionX + (-initialPositionX) * timePercent, initialPositionY + (-initialPositionY) * timePercent,0f,0f);
			yield return 0;
			// A new press ends the return, so the knob stays under the finger.
			if(lastFingerId != -1) yield break;
		}
	}
		
	/// <summary>
	/// Converts the pixel point to 0-1 fractions for both transforms and stores it as the new
	/// centre.
	/// </summary>
	void showThumbArea(Vector2 centerPositionThumbArea){
		float centerXPercent = centerPositionThumbArea.x/Screen.width;
		float centerYPercent = centerPositionThumbArea.y/Screen.height;
		transformThumbArea.position = new Vector3(centerXPercent, centerYPercent, 0f);
		transformThumbFinger.position = new Vector3(centerXPercent, centerYPercent, 0f);
		positionInitialThumbArea = centerPositionThumbArea;
	}
	
	void showThumbFinger(Vector2 touchPositionFinger){
		float touchComparePosition = Vector2.Distance(touchPositionFinger,positionInitialThumbArea);
		// Atan2 gets (dx, dy), so the angle runs from straight up towards the right. (sin, cos)
		// turns it back into a unit direction: a finger directly right gives π/2 and (1, 0), and
		// one directly above gives 0 and (0, 1).
		outputAngleRad = Mathf.Atan2(touchPositionFinger.x-positionInitialThumbArea.x,touchPositionFinger.y-positionInitialThumbArea.y);
		outputXY = new Vector2(Mathf.Sin(outputAngleRad),Mathf.Cos(outputAngleRad));
		
		// Every curve gives 0 at the centre and 1 at the rim, which matches the value used
		// outside. At half radius: Linear 0.5, Cubic 0.125, Exponential (e^0.5-1)/(e-1), about
		// 0.38.
		if(touchComparePosition <= radiusThumbArea){
			if(forceOutputType == OutputForceType.Linear){
				outputForce = (touchComparePosition)/(radiusThumbArea);
			} else if (forceOutputType == OutputForceType.Cubic){
				outputForce = (touchComparePosition)*(touchComparePosition)*(touchComparePosition)/(radiusThumbArea*radiusThumbArea*radiusThumbArea);
			} else if (forceOutputType == OutputForceType.Exponential){
				outputForce = ( Mathf.Exp(touchComparePosition/radiusThumbArea) - 1)/(Mathf.Exp(1) - 1);
			} else {
				Debug.Log("Error - Unknown output force Type " + forceOutputType);
			}
			// pixelInset is an offset from the area centre, so inside the circle the knob sits
			// under the finger.
			guiThumbFinger.pixelInset = new Rect(touchPositionFinger.x - positionInitialThumbArea.x, touchPositionFinger.y - positionInitialThumbArea.y, 0f, 0f);
		} else {
			// Past the rim the knob is pinned on the circle in the finger's direction. With radius
			// 80 and the finger 200 px to the right, the inset is (80, 0).
			outputForce = 1f;
			guiThumbFinger.pixelInset = new Rect(radiusThumbArea * Mathf.Sin(outputAngleRad), radiusThumbArea * Mathf.Cos(outputAngleRad),0f,0f);
		}
		// Reset switches the linked joystick off again.
		if((otherJoystickToControl)&&(!otherJoystickToControl.isActive))
			otherJoystickToControl.isActive = true;
	}
	
	/// <summary>
	/// Moves alpha from its current value towards alphaAfterFadeIn, stepping after each 0.01 s
	/// wait. timePercent is unclamped, so the step after the loop sets the exact target.
	/// </summary>
	IEnumerator FadeInCoroutine(GUITexture guiTextureForFadeIn, float timeFadeIn, float alphaAfterFadeIn){
		float alphaInitial = guiTextureForFadeIn.color.a;
		float time = 0f;
		while(time <= timeFadeIn){
			time += Time.deltaTime;
			float timePercent = time/timeFadeIn;
			Color TexturealphaIn = guiTextureForFadeIn.color;
			TexturealphaIn.a = alphaInitial + (alphaAfterFadeIn - alphaInitial)*timePercent;
			guiTextureForFadeIn.color = TexturealphaIn;
			yield return new WaitForSeconds(0.01f);			
			// A release ends the fade-in, so the fade-out alone decides the alpha.
			if(lastFingerId == -1) yield break;
		}
		Color thumbOutTexturealphaIn = guiTextureForFadeIn.color;
		thumbOutTexturealphaIn.a = alphaAfterFadeIn;
		guiTextureForFadeIn.color = thumbOutTexturealphaIn;
	}
	
	/// <summary>
	/// Same interpolation, once per frame. Starting from the current alpha lets a fade-out begun
	/// mid-fade-in continue without a jump.
	/// </summary>
	IEnumerator FadeOutCoroutine(GUITexture guiTextureForFadeOut, float timeFadeOut, float alphaAfterFadeOut){
		float alphaInitial = guiTextureForFadeOut.color.a;
		float time = 0f;
		while(time <= timeFadeOut){
			time += Time.deltaTime;
			float timePercent = time/timeFadeOut;
			
			Color TexturealphaInFo = guiTextureForFadeOut.color;
			TexturealphaInFo.a = alphaInitial + (alphaAfterFadeOut - alphaInitial)*timePercent;
			guiTextureForFadeOut.color = TexturealphaInFo;
			
			yield return 0;
			// A new press ends the fade-out, so the fade-in alone decides the alpha.
			if(lastFingerId != -1) yield break;
		}
		Color thumbOutTexturealphaFo = guiTextureForFadeOut.color;
		thumbOutTexturealphaFo.a = alphaAfterFadeOut;
		guiTextureForFadeOut.color = thumbOutTexturealphaFo;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isActive){
			TouchControlForJoystick();
		} else {
			// Inactive: reset once after the last use, then stay idle.
			if(!isResetPreviously){
				Reset();
				isResetPreviously = true;
			}
		}
	}
	//Method support touch multi finger to control.   
	void TouchControlForJoystick(){
		int count = Input.touchCount;
		if(count > 0){ 
			isResetPreviously = false;
			hasTouchOnButton = false;
			for(int i=0;i<count;i++){
				touch = Input.GetTouch(i);
				// The offset moves where the pad and knob are placed, while the area test below
				// uses the raw touch position.
				touchPositionFinger = touch.position - touchOffset;
				isHitOnRect = areaAvailable.Contains(touch.position);
				// A touch claims the joystick only when none is tracked. Other fingers landing in
				// the area meanwhile match no branch and are ignored.
				if((isHitOnRect && lastFingerId == -1)){
					hasTouchOnButton = true;
					lastFingerId = touch.fingerId;
					if(!isThumbAreaAlwaysVisible)
						StartCoroutine(FadeInCoroutine(guiThumbArea, timeFadeInThumbArea, alphaInitialThumbArea));
					if(!isThumbFingerAlwaysVisible)
						StartCoroutine(FadeInCoroutine(guiThumbFinger, timeFadeInThumbFinger, alphaInitialThumbFinger));
					// With dynamic location the pad jumps under the finger, so the first frame has
					// zero offset. Otherwise the press is measured from the fixed centre at once.
					if(isDynamicLocation){
						showThumbArea(touchPositionFinger);
					}else{
						showThumbFinger(touchPositionFinger);
					}
				} else if ((isHitOnRect && (lastFingerId == touch.fingerId))){
					hasTouchOnButton = true;
					showThumbFinger(touchPositionFinger);
				} else if (lastFingerId == touch.fingerId){
					Reset();
					isResetPreviously = true;
				}
			}
			// Touches exist but none is the tracked finger inside the area, for example when the
			// tracked finger lifted while another stays down.
			if(!hasTouchOnButton){
				Reset();
				isResetPreviously = true;
			}
		} else {
			// No touches at all: reset once rather than every idle frame.
			if(!isResetPreviously){
				Reset();
				isResetPreviously = true;
			}
		}
	}
}
