/*
 * Counts trigger entries to open a gate. A Quad5-tagged instance counts objects named "Pink", and
 * a Quad6-tagged one counts "White". FixedUpdate acts once a count exceeds 5, so on the 6th entry.
 * It then sends the matching message to gate, lowers res1 or res2 by 15 units and resets the
 * count. Every further 6 entries repeat this and lower the object another 15.
 */
using UnityEngine;

public class GateAnim : MonoBehaviour
{
    int pinkHits, whiteHits;
    public GameObject res1, res2, gate;
    void FixedUpdate()
    {
        if (pinkHits > 5)
        {
            // RequireReceiver makes Unity log an error if nothing on gate has a Pink method.
            gate.SendMessage("Pink", true, SendMessageOptions.RequireReceiver);
            var pos1 = res1.transform.position;
            pos1.y -= 15f;
            res1.transform.position = pos1;
            pinkHits = 0;
        }
        if (whiteHits>5)
        {
            gate.SendMessage("White", true, SendMessageOptions.RequireReceiver);
            var pos2 = res2.transform.position;
            pos2.y -= 15f;
            res2.transform.position = pos2;
            whiteHits = 0;
        }
    }
    void OnTriggerEnter (Collider other)
    {
        if (CompareTag("Quad5") && other.gameObject.name == "Pink")
        {
            pinkHits++;
            Debug.Log(pinkHits);
        }
        if (CompareTag("Quad6") && other.gameObject.name == "White")
        {
            whiteHits++;
            Debug.Log(whiteHits);
        }
    }
}
