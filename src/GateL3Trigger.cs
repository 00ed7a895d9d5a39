/*
 * Once gateKeeper is destroyed, shows the key each frame until the key is also destroyed; after
 * that, the Player entering and leaving the trigger lowers and raises the gate, with a sound each
 * time.
 */
using UnityEngine;

public class GateL3Trigger : MonoBehaviour
{
    public GameObject gateKeeper;
    public GameObject key;
    public Animation animator;
    private bool enter;
    public AudioClip gate;
    /// <summary>
    /// Set to 2 on unlocking, so Update stops checking after that.
    /// </summary>
    private int count = 1;
    Vector3 some;
    void Update()
    {
        if ((gateKeeper == null) && (count == 1))
        {
            if (key != null)
            {
                key.SetActive(true);
            }
            else if (key == null)
            {
                enter = true;
                count = 2;
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Contact is ignored until Update has unlocked the gate.
        if (enter == true)
        {
            if (other.CompareTag("Player"))
            {
                animator.Play("GateDownY");
                AudioSource.PlayClipAtPoint(gate, transform.position);
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (enter == true)
        {
            if (other.CompareTag("Player"))
            {
                animator.Play("GateUpY");
                AudioSource.PlayClipAtPoint(gate, transform.position);
            }
        }
    }
}
