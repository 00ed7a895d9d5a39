/*
 * Zone triggers for a camera. The tag on this object (Quad1 to Quad6) decides what the camera does
 * when a Player-tagged collider enters or leaves. Most zones shift the CamFollow offset, and Quad3
 * changes the orthographic size instead. Exit writes fixed values rather than restoring what was
 * there before entry. So with overlapping zones, whichever callback runs last decides the camera.
 */
using UnityEngine;

public class CamL3Trigger : MonoBehaviour
{
    public GameObject cam;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && CompareTag("Quad1"))
        {
            // Only x changes here, so y keeps whatever the last zone left. After leaving Quad1 or
            // Quad2 that is 5.
            cam.GetComponent<CamFollow>().offset.x = 10f;
        }
        if (other.CompareTag("Player") && CompareTag("Quad2"))
        {
            cam.GetComponent<CamFollow>().offset.x = 9f;
            cam.GetComponent<CamFollow>().offset.y = 4f;
        }
        if (other.CompareTag("Player") && CompareTag("Quad3"))
        {
            cam.GetComponent<Camera>().orthographicSize = 130f;     // Felt the camera is too close, lack of sight
        }
        if (other.CompareTag("Player") && CompareTag("Quad4"))
        {
            // Negative offsets put the camera on the opposite side of the player on both axes.
            cam.GetComponent<CamFollow>().offset.x = -8f;
            cam.GetComponent<CamFollow>().offset.y = -5f;
        }
        if (other.CompareTag("Player") && CompareTag("Quad5"))
        {
            cam.GetComponent<CamFollow>().offset.x = 7f;
            cam.GetComponent<CamFollow>().offset.y = 15f;
        }
        if (other.CompareTag("Player") && CompareTag("Quad6"))
        {
            cam.GetComponent<CamFollow>().offset.x = -7f;
        }
    }
    void OnTriggerExit (Collider other)
    {
        // Quad1 and Quad2 share the same exit values of (5, 5). Leaving Quad1 therefore resets y
        // too, although entering Quad1 never changed it.
        if (other.CompareTag("Player") && (CompareTag("Quad1") || CompareTag("Quad2")))
        {
            cam.GetComponent<CamFollow>().offset.x = 5f;
            cam.GetComponent<CamFollow>().offset.y = 5f;
        }
        if (other.CompareTag("Player") && CompareTag("Quad3"))
        {
            cam.GetComponent<Camera>().orthographicSize = 90f;
        }
        // Quad4 and Quad5 exits both set (12, 10). This differs from the (5, 5) that Quad1 and
        // Quad2 leave behind.
        if (other.CompareTag("Player") && (CompareTag("Quad4")|| CompareTag("Quad5")))
        {
            cam.GetComponent<CamFollow>().offset.x = 12f;
            cam.GetComponent<CamFollow>().offset.y = 10f;
        }
        if (other.CompareTag("Player") && CompareTag("Quad6"))
        {
            cam.GetComponent<CamFollow>().offset.x = 5f;
        }
    }
}
