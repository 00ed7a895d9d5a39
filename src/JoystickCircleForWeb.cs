/*
 * Mouse-driven counterpart of JoystickCircle. Holding the left button inside the screen region
 * drives the same thumb area, knob, fades and return-to-centre, and yields outputAngleRad and
 * outputForce, but no outputXY and no linked joystick. With no finger ids, lastFingerId acts as a
 * flag: 0 while the mouse holds the joystick, -1 when free. Update handles press, drag, leaving
 * the area and release directly, and the coroutines end early on that flag.
 */
using UnityEngine;
using System.Collections;

public class JoystickCircleForWeb : MonoBehaviour
{
	
	public GUITexture guiThumbArea;
	public GUITexture guiThumbFinger;
	public bool isDynamicLocation = true;
	public bool isThumbAreaAlwaysVisible = false;
	public bool isThumbFingerAlwaysVisible = false;
	public Vector2 touchOffsetRatio = new Vector2(0f,0f);		//value 0-> 1
	public Rect areaAvailableRatio = new Rect(0f,0f,0.5f,1.0f);	//value 0-> 1
	public float radiusThumbAreaRatio;
	public enum OutputForceType { Linear, Cubic, Exponential };
	public float timeFadeInThumbArea = 0.4f;
	public float timeFadeOutThumbArea = 0.4f;
	public float timeFadeInThumbFinger = 0.4f;
	public float timeFadeOutThumbFinger = 0.4f;
	public float timeReturnBackOrigin = 0.2f;
	public OutputForceType forceOutputType = OutputForceType.Linear;
	public float outputAngleRad = 0f;
	public float outputForce = 0f;
	
	private Transform transformThumbArea;
	private Transform transformThumbFinger;
	/// <summary>
	/// Vector3 so it can be subtracted from Input.mousePosition. The result's z is dropped when
	/// stored in a Vector2.
	/// </summary>
	private Vector3 touchOffset;
	private Rect areaAvailable;
	private float radiusThumbArea;
	private Vector2 positionInitialThumbArea;
	private float alphaInitialThumbArea;
	private float alphaInitialThumbFinger;
	private Touch touch;
	/// <summary>
	/// 0 while the mouse holds the joystick, -1 when free. The coroutines read it to stop early.
	/// </summary>
	private int lastFingerId = -1;
	private Vector2 touchPositionFinger;
	private bool isHitOnRect = false;
	private bool hasTouchOnButton = false;
	/// <summary>
	/// Set once Reset has run for a release, so idle frames do not keep restarting the fades.
	/// </summary>
	private bool isResetPreviously = true;
	
	/// <summary>
	/// Keeps the editor alphas as fade-in targets and converts ratios to pixels for this screen
	/// size.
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
		touchOffset = new Vector3(touchOffsetRatio.x * Screen.width, touchOffsetRatio.y * Screen.height);
		// On a 1000-pixel-wide screen a ratio of 0.05 gives a 50 px radius. The fallback uses half
		// the texture's scaled width.
		radiusThumbArea = radiusThumbAreaRatio * Screen.width;
		if(radiusThumbArea <= 0){
			radiusThumbArea = transformThumbArea.localScale.x * Screen.width / 2f;	
		}
		// Transform position is a 0-1 fraction, so this is the pixel centre that knob offsets are
		// measured from.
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
	/// Clears the outputs and frees the flag so the next press in the area can claim the joystick.
	/// </summary>
	void Reset(){
		StartCoroutine(ReturnBackThumbFingerToOrigin(timeReturnBackOrigin));
		outputForce = 0f;
		outputAngleRad = 0f;
		lastFingerId = -1;
		if(!isThumbAreaAlwaysVisible)
			StartCoroutine(FadeOutCoroutine(guiThumbArea, timeFadeOutThumbArea, 0f));
		if(!isThumbFingerAlwaysVisible)
			StartCoroutine(FadeOutCoroutine(guiThumbFinger, timeFadeOutThumbFinger, 0f));
	}
	
	/// <summary>
	/// Moves the inset linearly back to (0,0) over the given time. The clamped last pass ends
	/// exactly at the centre.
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
	/// Stores the press point as the new pixel centre and places both textures there as screen
	/// fractions.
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
		// Atan2 gets (dx, dy), so 0 is straight up and π/2 straight right. The rim branch relies
		// on this with Sin for x and Cos for y.
		outputAngleRad = Mathf.Atan2(touchPositionFinger.x-positionInitialThumbArea.x,touchPositionFinger.y-positionInitialThumbArea.y);
		
		// All curves give 0 at the centre and 1 at the rim. At half radius: Linear 0.5, Cubic
		// 0.125, Exponential about 0.38.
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
			guiThumbFinger.pixelInset = new Rect(touchPositionFinger.x - positionInitialThumbArea.x, touchPositionFinger.y - positionInitialThumbArea.y, 0f, 0f);
		} else {
			// Outside the circle the force caps at 1. With radius 50 and the cursor 120 px above,
			// the knob inset is (0, 50).
			outputForce = 1f;
			guiThumbFinger.pixelInset = new Rect(radiusThumbArea * Mathf.Sin(outputAngleRad), radiusThumbArea * Mathf.Cos(outputAngleRad),0f,0f);
		}
	}
	
	/// <summary>
	/// Steps alpha towards the target after each 0.01 s wait. The line after the loop sets the
	/// exact value, since timePercent is unclamped.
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
	/// Per-frame fade from the current alpha, so interrupting a fade-in does not make the alpha
	/// jump.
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
		if(Input.GetMouseButton(0)){
			isResetPreviously = false;
			hasTouchOnButton = false;
			touchPositionFinger = Input.mousePosition - touchOffset;
			// Here the area test uses the offset-adjusted mouse position.
			isHitOnRect = areaAvailable.Contains(touchPositionFinger);
			// A press inside the area claims the joystick only when it is free.
			if((isHitOnRect && lastFingerId == -1)){
				hasTouchOnButton = true;
				lastFingerId = 0;
				if(!isThumbAreaAlwaysVisible)
					StartCoroutine(FadeInCoroutine(guiThumbArea, timeFadeInThumbArea, alphaInitialThumbArea));
				if(!isThumbFingerAlwaysVisible)
					StartCoroutine(FadeInCoroutine(guiThumbFinger, timeFadeInThumbFinger, alphaInitialThumbFinger));
				// Dynamic location recentres the pad under the cursor. Otherwise the press is
				// measured from the fixed centre.
				if(isDynamicLocation){
					showThumbArea(touchPositionFinger);
				}else{
					showThumbFinger(touchPositionFinger);
				}
			} else if ((isHitOnRect && (lastFingerId == 0))){
				hasTouchOnButton = true;
				showThumbFinger(touchPositionFinger);
			} else if (lastFingerId == 0){
				Reset();
				isResetPreviously = true;
			}
		} else {
			// Button released: reset once, not on every idle frame.
			if(!isResetPreviously){
				Reset();
				isResetPreviously = true;
			}
		}
	}
}
