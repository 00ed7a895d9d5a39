/*
 * Once FracturedSpike(true) has set the flag, the next FixedUpdate gives every fracSpike object a
 * free Rigidbody and every whites object a Rigidbody. The whites bodies can only move vertically.
 * num then stays 2, so this runs once per instance.
 */
using UnityEngine;

public class BlastStone : MonoBehaviour
{
    bool fracture;
    public GameObject[] fracSpike;
    public GameObject[] whites;
    int num = 1;
    void FixedUpdate()
    {
        if (fracture && num == 1)
        {
            foreach (GameObject fS in fracSpike)
            {
                fS.AddComponent<Rigidbody>();
            }

            foreach (GameObject white in whites)
            {
                white.AddComponent<Rigidbody>();
                white.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                // This replaces the FreezeAll set on the line above. The result is every
                // constraint bit except FreezePositionY, so the body can only slide vertically and
                // cannot turn.
                white.GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionY;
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
