/*
 * Camera zone triggers for another scene. A Player-tagged collider entering or leaving a volume
 * tagged Quad1 to Quad6 sets the CamFollow offset on cam. Quad2 also re-applies its y on every
 * physics step while the player stays inside. Each exit writes fixed values and does not restore
 * the offsets held before entry.
 */
using UnityEngine;

public class CamTrigger : MonoBehaviour
{
    public GameObject cam, bossSpawner;

    void OnTriggerEnter (Collider other)
    {
        if (other.CompareTag("Player") && CompareTag("Quad1"))
        {
            cam.GetComponent<CamFollow>().offset.y = 9f;
        }
        if (other.CompareTag("Player") && CompareTag("Quad2"))
        {
            cam.GetComponent<CamFollow>().offset.x = 10f;
            // The y of -2 only lasts until the first OnTriggerStay for Quad2, which overwrites it
            // with 5. So -2 shows for about one physics step.
            cam.GetComponent<CamFollow>().offset.y = -2f;
        }
        if (other.CompareTag("Player") && CompareTag("Quad3"))
        {
            cam.GetComponent<CamFollow>().offset.y = 0f;
        }
        if (other.CompareTag("Player") && CompareTag("Quad4"))
        {
            cam.GetComponent<CamFollow>().offset.x = 8f;
            cam.GetComponent<CamFollow>().offset.y = -8f;
        }
        if (other.CompareTag("Player") && CompareTag("Quad5"))
        {
            cam.GetComponent<CamFollow>().offset.x = 10f;
        }
        if (other.CompareTag("Player") && CompareTag("Quad6"))
        {
            cam.GetComponent<CamFollow>().offset.x = 10f;
            cam.GetComponent<CamFollow>().offset.y = -3f;
        }
    }
    /// <summary>
    /// Runs on every physics step while the player is inside. It keeps y at 5 even if another
    /// zone's callback changes it during the overlap.
    /// </summary>
    void OnTriggerStay (Collider other)
    {
        if (other.CompareTag("Player") && CompareTag("Quad2"))
        {
            cam.GetComponent<CamFollow>().offset.y = 5f;
        }
    }
    void OnTriggerExit (Collider other)
    {
        if (other.CompareTag("Player") && CompareTag("Quad1"))
        {
            // Quad1 exit sets y to 0 but Quad3 exit sets 9, so the offset after leaving depends on
            // which zone was last.
            cam.GetComponent<CamFollow>().offset.y = 0f;
        }
        if (other.CompareTag("Player") && CompareTag("Quad2"))
        {
            cam.GetComponent<CamFollow>().offset.x = 6f;
            cam.GetComponent<CamFollow>().offset.y = 0f;
        }
        if (other.CompareTag("Player") && CompareTag("Quad3"))
        {
            cam.GetComponent<CamFollow>().offset.y = 9f;
        }
        // The three zones share the same exit values (6, 0), which are also what leaving Quad2
        // produces.
        if (other.CompareTag("Player") && (CompareTag("Quad4") || CompareTag("Quad5") || CompareTag("Quad6")))
        {
            cam.GetComponent<CamFollow>().offset.x = 6f;
            cam.GetComponent<CamFollow>().offset.y = 0f;
        }
    }
}
