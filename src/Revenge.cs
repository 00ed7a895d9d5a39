using UnityEngine;

/// <summary>
/// Moves this object forward while the screen is held.
/// </summary>
public class Revenge : MonoBehaviour {
	public float mov;

	void FixedUpdate () {
		if (Input.GetMouseButton (0))
        {
            // Every held physics step adds another 6-second tween, so tweens stack.
            iTween.MoveBy(gameObject, iTween.Hash("z", mov, "time", 6, "easeType", "linear"));
        }
	}
}
