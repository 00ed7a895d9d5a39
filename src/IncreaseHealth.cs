using UnityEngine;

/// <summary>
/// Pickup whose effect depends on its own tag: Holy refills player health, Trans, Ro and Scale
/// refill the matching ability meter and then destroy the pickup.
/// </summary>
public class IncreaseHealth : MonoBehaviour {
    int Health = 20;
    int health = 1000;
    int i = 1;

    void OnTriggerStay(Collider other){
		// The i flag lets a Holy pickup heal only once while the player stays inside; it is not
		// destroyed.
		if (i == 1 && other.CompareTag ("Player") && CompareTag ("Holy")) {
			GameObject.Find ("PlayerHealth").SendMessage ("ApplyHealth", Health, SendMessageOptions.DontRequireReceiver);
			i = 2;
		}
    }

    void OnTriggerEnter(Collider other){
		if (other.CompareTag ("Player") && CompareTag ("Trans")) {
			// Receivers are optional, so a missing handler makes the pickup vanish with no refill.
			GameObject.Find ("Trans").SendMessage ("TransHealth", health, SendMessageOptions.DontRequireReceiver);
				Destroy (gameObject);
		}

		if (other.CompareTag ("Player") && CompareTag ("Ro")) {
			GameObject.Find ("Ro").SendMessage ("RoHealth", health, SendMessageOptions.DontRequireReceiver);
			Destroy (gameObject);
		}

		if (other.CompareTag ("Player") && CompareTag ("Scale")) {
			GameObject.Find ("Scale").SendMessage ("ScaleHealth", health, SendMessageOptions.DontRequireReceiver);
			Destroy (gameObject);
		}
    }
}
