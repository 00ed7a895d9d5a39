using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger zone: the Item tag shows placeNon, and the Smelly tag hides place1 entries one by one.
/// </summary>
public class Sector3W9 : MonoBehaviour
{

    public GameObject placeNon;
    public GameObject place2;
    public GameObject[] place1;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && CompareTag("Item"))
        {
            placeNon.SetActive(true);
        }
        if (other.CompareTag("Player") && CompareTag("Smelly"))
        {
            // Each player entry starts another sequence; overlapping runs just repeat SetActive
            // calls.
            StartCoroutine(HidePlaces());
        }
    }

    IEnumerator HidePlaces()
    {
        // Waits of two seconds between steps, so the last hide comes twelve seconds after entry.
        yield return new WaitForSeconds(2.0f);
        place1[0].SetActive(false);
        yield return new WaitForSeconds(2.0f);
        place1[1].SetActive(false);
        yield return new WaitForSeconds(2.0f);
        place1[2].SetActive(false);
        // place2 appears together with the third hide, four seconds before the end.
        place2.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        place1[3].SetActive(false);
        yield return new WaitForSeconds(2.0f);
        place1[4].SetActive(false);
        yield return new WaitForSeconds(2.0f);
        place1[5].SetActive(false);
    }
}
