using UnityEngine;

/// <summary>
/// Moves this object forward while the screen is held.
/// </summary>
public class Revenge : MonoBehaviour {
	public float mov;

	void FixedUpdate () {
		if (Input.GetMouseButton (0))
        {
            // Moves mov every 6 seconds along its own z, only while held.
            transform.position += transform.forward * mov / 6 * Time.deltaTime;
        }
	}
}
