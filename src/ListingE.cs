/*
 * Reads a swipe from the first touch, or from the left mouse button on frames with no touch. It
 * classifies the start-to-end vector into one of eight directions stored in the static
 * SwipeDirection. Each direction nudges this object one unit with an iTween move, except mouse
 * left and right swipes, which send dirX to the main camera. Drags shorter than MinSwipeLength
 * give None.
 */
using UnityEngine;

public class ListingE : MonoBehaviour
{
	/// <summary>
	/// Minimum start-to-end distance in screen pixels; shorter drags count as taps and give None.
	/// </summary>
	public float MinSwipeLength = 5f;
	public float ReturnForce = 10f;

	private Vector2 _firstPressPos;
	private Vector2 _secondPressPos;
	private Vector2 _currentSwipe;
	
	private Vector2 _firstClickPos;
	private Vector2 _secondClickPos;
	/// <summary>
	/// Static, so every instance of this component writes the same value and any script can read
	/// the latest result.
	/// </summary>
	public static Swiped SwipeDirection;
	
	void Update () 
	{
		DetectSwipe();
	}
	
	public void DetectSwipe()
	{
		// Touch input takes priority: the mouse is read only on frames with no active touch.
		if(Input.touches.Length > 0)
		{
			Touch t = Input.GetTouch(0);
			
			// Began and Ended happen on different frames, so the start position stored here is
			// read later, when the touch ends.
			if(t.phase == TouchPhase.Began)
			{
				_firstPressPos = new Vector2(t.position.x, t.position.y);
			}
			if(t.phase == TouchPhase.Ended)
			{
				_secondPressPos = new Vector2(t.position.x, t.position.y);
				_currentSwipe = new Vector2(_secondPressPos.x - _firstPressPos.x, _secondPressPos.y - _firstPressPos.y);
				
				// Example: a press at (100,100) and a release at (103,102) give a length of about
				// 3.6, which is under 5, so the result is None and nothing moves.
				if(_currentSwipe.magnitude < MinSwipeLength)
				{
					SwipeDirection = Swiped.None;
					return;
				}
				
				// After normalizing, a component inside (-0.5, 0.5) means the swipe lies within 30
				// degrees of the other axis; for example, (30,100) becomes about (0.29, 0.96) and
				// counts as Up.
				_currentSwipe.Normalize();
				
				if(_currentSwipe.y > 0f && _currentSwipe.x > -0.5f && _currentSwipe.x < 0.5f)
				{
					SwipeDirection = Swiped.Up;
					iTween.MoveBy(gameObject, iTween.Hash("y", 1, "time", 0.5, "transition", "easeInExpo"));
				}
				
				else if(_currentSwipe.y < 0f && _currentSwipe.x > -0.5f && _currentSwipe.x < 0.5f)
				{
					SwipeDirection = Swiped.Down;
					iTween.MoveBy(gameObject, iTween.Hash("y", -1, "time", 0.5, "transition", "easeInExpo"));
				}
				
				else if(_currentSwipe.x < 0f && _currentSwipe.y > -0.5f && _currentSwipe.y < 0.5f)
				{
					SwipeDirection = Swiped.Left;
					iTween.MoveBy(gameObject, iTween.Hash("x", -1, "time", 0.5, "transition", "easeInExpo"));
				}
				
				else if(_currentSwipe.x > 0f && _currentSwipe.y > -0.5f && _currentSwipe.y < 0.5f)
				{
					SwipeDirection = Swiped.Right;
					iTween.MoveBy(gameObject, iTween.Hash("x", 1, "time", 0.5, "transition", "easeInExpo"));
				}
				
				else if(_currentSwipe.y > 0f && _currentSwipe.x < 0f)
				{
					// This branch is reached only when both components are 0.5 or more in
					// magnitude, meaning a diagonal swipe; the sign pair picks the quadrant.
					SwipeDirection = Swiped.UpLeft;
					iTween.MoveBy(gameObject, iTween.Hash("x", -1, "y", 1, "time", 0.5, "transition", "easeInExpo"));
				}
				
				else if(_currentSwipe.y > 0f && _currentSwipe.x > 0f)
				{
					SwipeDirection = Swiped.UpRight;
					iTween.MoveBy(gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5, "transition", "easeInExpo"));
				}
				
				else if(_currentSwipe.y < 0f && _currentSwipe.x < 0f)
				{
					SwipeDirection = Swiped.DownLeft;
					iTween.MoveBy(gameObject, iTween.Hash("x", -1, "y", -1, "time", 0.5, "transition", "easeInExpo"));
				}
				
				else if(_currentSwipe.y < 0f && _currentSwipe.x > 0f)
				{
					SwipeDirection = Swiped.DownRight;
					iTween.MoveBy(gameObject, iTween.Hash("x", 1, "y", -1, "time", 0.5, "transition", "easeInExpo"));
				}
			}
		}
		else
		{
			if(Input.GetMouseButtonDown(0))
			{
				_firstClickPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			}
			else 
			{
				// Runs on every frame without a fresh press, including the release frame before
				// the check below, so a mouse result stays in SwipeDirection for just the frame it
				// is released on.
				SwipeDirection = Swiped.None;
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				_secondClickPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				// A click released where it started gives a zero vector, which the length check
				// rejects before Normalize.
				_currentSwipe = new Vector2(_secondClickPos.x - _firstClickPos.x, _secondClickPos.y - _firstClickPos.y);
				
				if(_currentSwipe.magnitude < MinSwipeLength)
				{
					SwipeDirection = Swiped.None;
					return;
				}
				
				_currentSwipe.Normalize();
				
				if(_currentSwipe.y > 0f && _currentSwipe.x > -0.5f && _currentSwipe.x < 0.5f)
				{
					SwipeDirection = Swiped.Up;
					iTween.MoveBy(gameObject, iTween.Hash("y", 1, "time", 0.5, "transition", "easeInExpo"));
				}
				
				else if(_currentSwipe.y < 0f && _currentSwipe.x > -0.5f && _currentSwipe.x < 0.5f)
				{
					SwipeDirection = Swiped.Down;
					iTween.MoveBy(gameObject, iTween.Hash("y", -1, "time", 0.5, "transition", "easeInExpo"));
				}
				
				else if(_currentSwipe.x < 0f && _currentSwipe.y > -0.5f && _currentSwipe.y < 0.5f)
				{
					SwipeDirection = Swiped.Left;
					// Unlike the touch path, horizontal mouse swipes don't move this object; they
					// pass -1 or 1 to a dirX receiver on the main camera, and no error is raised
					// if none exists.
					Camera.main.SendMessage("dirX", -1, SendMessageOptions.DontRequireReceiver);
				}
				
				else if(_currentSwipe.x > 0f && _currentSwipe.y > -0.5f && _currentSwipe.y < 0.5f)
				{
					SwipeDirection = Swiped.Right;
					Camera.main.SendMessage("dirX", 1, SendMessageOptions.DontRequireReceiver);
				}
				
				else if(_currentSwipe.y > 0f && _currentSwipe.x < 0f)
				{
					SwipeDirection = Swiped.UpLeft;
					iTween.MoveBy(gameObject, iTween.Hash("x", -1, "y", 1, "time", 0.5, "transition", "easeInExpo"));
				}
				
				else if(_currentSwipe.y > 0f && _currentSwipe.x > 0f)
				{
					SwipeDirection = Swiped.UpRight;
					iTween.MoveBy(gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5, "transition", "easeInExpo"));
				}
				
				else if(_currentSwipe.y < 0f && _currentSwipe.x < 0f)
				{
					SwipeDirection = Swiped.DownLeft;
					iTween.MoveBy(gameObject, iTween.Hash("x", -1, "y", -1, "time", 0.5, "transition", "easeInExpo"));
				}
				
				else if(_currentSwipe.y < 0f && _currentSwipe.x > 0f)
				{
					SwipeDirection = Swiped.DownRight;
					iTween.MoveBy(gameObject, iTween.Hash("x", 1, "y", -1, "time", 0.5, "transition", "easeInExpo"));
				}
			}
		}
	}
}
