/*
 * Trigger pickup that, on Player contact, messages a named object depending on its own tag: Holy
 * grants 20 health once, while Trans, Ro and Scale grant 1000 and remove the pickup.
 */
using UnityEngine;

public class IncreaseHealth : MonoBehaviour {
    int holyHealth = 20;
    int powerHealth = 1000;
    /// <summary>
    /// Becomes 2 after the first Holy grant, so staying inside the trigger heals only once.
    /// </summary>
    int i = 1;

    void OnTriggerStay(Collider other){
		if (i == 1 && other.CompareTag ("Player") && CompareTag ("Holy")) {
			GameObject.Find ("PlayerHealth").SendMessage ("ApplyHealth", holyHealth, SendMessageOptions.DontRequireReceiver);
			i = 2;
		}
    }

    void OnTriggerEnter(Collider other){
		if (other.CompareTag ("Player") && CompareTag ("Trans")) {
			GameObject.Find ("Trans").SendMessage ("TransHealth", powerHealth, SendMessageOptions.DontRequireReceiver);
				Destroy (gameObject);
		}

		if (other.CompareTag ("Player") && CompareTag ("Ro")) {
			GameObject.Find ("Ro").SendMessage ("RoHealth", powerHealth, SendMessageOptions.DontRequireReceiver);
			Destroy (gameObject);
		}

		if (other.CompareTag ("Player") && CompareTag ("Scale")) {
			GameObject.Find ("Scale").SendMessage ("ScaleHealth", powerHealth, SendMessageOptions.DontRequireReceiver);
			Destroy (gameObject);
		}
    }
}
