/*
 * Pickup zones that send values to named scene objects when a Player-tagged collider touches them.
 * A Holy-tagged zone sends holyHealth to "PlayerHealth" once, on the first physics step the player
 * is inside, and then stays in place. Zones tagged Trans, Ro or Scale send powerHealth to the
 * object of the same name and destroy themselves.
 */
using UnityEngine;

public class IHealthL3 : MonoBehaviour
{
    /// <summary>
    /// holyHealth (20) is what the Holy zone sends. powerHealth (1000) goes to the Trans, Ro and
    /// Scale receivers.
    /// </summary>
    int holyHealth = 20;
    int powerHealth = 1000;
    /// <summary>
    /// Set to 2 after the first Holy payout, so each Holy zone heals only once per instance.
    /// </summary>
    int i = 1;
    void OnTriggerStay (Collider other)
    {
        if (i == 1 && other.CompareTag("Player") && CompareTag("Holy"))
        {
            // The receiver is located by name on each call. DontRequireReceiver suppresses the
            // error when that object has no ApplyHealth method.
            GameObject.Find("PlayerHealth").SendMessage("ApplyHealth", holyHealth, SendMessageOptions.DontRequireReceiver);
            i = 2;
        }
    }
    void OnTriggerEnter (Collider other)
    {
        if (other.CompareTag("Player") && CompareTag("Trans"))
        {
            GameObject.Find("Trans").SendMessage("TransHealth",powerHealth, SendMessageOptions.DontRequireReceiver);
            // The zone is destroyed right after sending, so each of these pickups pays out once.
            Destroy(gameObject);
        }
        if (other.CompareTag("Player") && CompareTag("Ro"))
        {
            GameObject.Find("Ro").SendMessage("RoHealth", powerHealth, SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }
        if (other.CompareTag("Player") && CompareTag("Scale"))
        {
            GameObject.Find("Scale").SendMessage("ScaleHealth", powerHealth, SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }
    }
}
