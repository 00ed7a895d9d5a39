/*
 * After FracturedSpike(true), the next FixedUpdate turns every fracSpike object into a physics
 * body. Each gets Z frozen, mass 8 and angular drag 4, and is retagged "Dangerous". num then stays
 * 2, so this runs only once.
 */
using UnityEngine;

public class FracMine : MonoBehaviour
{
    bool fracture;
    public GameObject[] fracSpike;
    int num = 1;
    void FixedUpdate()
    {
        if (fracture && num == 1)
        {
            foreach(GameObject fS in fracSpike)
            {
                fS.AddComponent<Rigidbody>();
                fS.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
                fS.GetComponent<Rigidbody>().mass = 8f;
                fS.GetComponent<Rigidbody>().angularDrag = 4f;
                fS.tag = "Dangerous";
            }
                fracture = false;
                num = 2;
        }
    }

    void FracturedSpike (bool frac)
    {
        fracture = frac;
    }
}
