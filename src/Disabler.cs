/*
 * Deactivates a set of scene objects when a Player-tagged collider enters this trigger. The
 * object's own name, Disabler1 to Disabler8, picks which of the eight arrays is switched off. The
 * trigger object then destroys itself so it fires only once. Any other name does nothing.
 */
using UnityEngine;

public class Disabler : MonoBehaviour
{

    public GameObject[] group1;
    public GameObject[] group2;
    public GameObject[] group3;
    public GameObject[] group4;
    public GameObject[] group5;
    public GameObject[] group6;
    public GameObject[] group7;
    public GameObject[] group8;

    /// <summary>
    /// Each branch compares the exact name, so a duplicate named, for example, "Disabler1 (1)"
    /// disables nothing. Destroy takes effect at the end of the frame, so the later checks still
    /// run but cannot match.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag=="Player" && gameObject.name == "Disabler1")
        {
            // An empty array goes straight to Destroy. A null slot in the array throws before
            // Destroy runs, which leaves the trigger in place.
            foreach (GameObject j in group1)
            {
                j.SetActive(false);
            }
            Destroy(gameObject);
        }
        if (other.gameObject.tag == "Player" && gameObject.name == "Disabler2")
        {
            foreach (GameObject j in group2)
            {
                j.SetActive(false);
            }
            Destroy(gameObject);
        }
        if (other.gameObject.tag == "Player" && gameObject.name == "Disabler3")
        {
            foreach (GameObject j in group3)
            {
                j.SetActive(false);
            }
            Destroy(gameObject);
        }
        if (other.gameObject.tag == "Player" && gameObject.name == "Disabler4")
        {
            foreach (GameObject j in group4)
            {
                j.SetActive(false);
            }
            Destroy(gameObject);
        }
        if (other.gameObject.tag == "Player" && gameObject.name == "Disabler5")
        {
            foreach (GameObject j in group5)
            {
                j.SetActive(false);
            }
            Destroy(gameObject);
        }
        if (other.gameObject.tag == "Player" && gameObject.name == "Disabler6")
        {
            foreach (GameObject j in group6)
            {
                j.SetActive(false);
            }
            Destroy(gameObject);
        }
        if (other.gameObject.tag == "Player" && gameObject.name == "Disabler7")
        {
            foreach (GameObject j in group7)
            {
                j.SetActive(false);
            }
            Destroy(gameObject);
        }
        if (other.gameObject.tag == "Player" && gameObject.name == "Disabler8")
        {
            foreach (GameObject j in group8)
            {
                j.SetActive(false);
            }
            Destroy(gameObject);
        }
    }

}
