/*
 * Releases the spikes in fracSpike one at a time, in array order, each time FracturedSpike(true)
 * arrives. Each release adds a Rigidbody with Z frozen, mass 5, angular drag 6 and drag 3, and
 * retags the spike "Dangerous". The next Update then clears the flag and advances num. For
 * example, the first message releases fracSpike[0] and num becomes 2, and the second releases
 * fracSpike[1]. The array needs at least four entries for four messages.
 */
using UnityEngine;

public class Fractured : MonoBehaviour
{
    bool fracture;
    public GameObject[] fracSpike;
    int num = 1;
    void Update()
    {
        if (fracture)
        {
            // Each branch clears fracture itself. That is why num++ below runs once per message
            // rather than once per frame.
            if (num == 1)
            {
                fracSpike[0].AddComponent<Rigidbody>();
                fracSpike[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
                fracSpike[0].GetComponent<Rigidbody>().mass = 5f;
                fracSpike[0].GetComponent<Rigidbody>().angularDrag = 6f;
                fracSpike[0].tag = "Dangerous";
                fracSpike[0].GetComponent<Rigidbody>().drag = 3;
                fracture = false;
            }
            else if (num == 2)
            {
                fracSpike[1].AddComponent<Rigidbody>();
                fracSpike[1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
                fracSpike[1].GetComponent<Rigidbody>().mass = 5f;
                fracSpike[1].GetComponent<Rigidbody>().angularDrag = 6f;
                fracSpike[1].tag = "Dangerous";
                fracSpike[1].GetComponent<Rigidbody>().drag = 3;
                fracture = false;
            }
            else if (num == 3)
            {
                fracSpike[2].AddComponent<Rigidbody>();
                fracSpike[2].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
                fracSpike[2].GetComponent<Rigidbody>().mass = 5f;
                fracSpike[2].GetComponent<Rigidbody>().angularDrag = 6f;
                fracSpike[2].tag = "Dangerous";
                fracSpike[2].GetComponent<Rigidbody>().drag = 3;
                fracture = false;
            }
            else if (num == 4)
            {
                fracSpike[3].AddComponent<Rigidbody>();
                fracSpike[3].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
                fracSpike[3].GetComponent<Rigidbody>().mass = 5f;
                fracSpike[3].GetComponent<Rigidbody>().angularDrag = 6f;
                fracSpike[3].tag = "Dangerous";
                fracSpike[3].GetComponent<Rigidbody>().drag = 3;
                fracture = false;
            }
            // After the fourth release num is 5, and no branch matches. A further true message
            // then leaves fracture set, so num keeps rising every frame while no spike changes.
            num++;
        }
    }

    void FracturedSpike (bool frac)
    {
        fracture = frac;
    }
}
