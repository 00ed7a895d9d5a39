/*
 * When the Player enters this trigger or hits this collider, turns or moves node1 with a
 * three-second iTween spring. Depending on this object's tag, it may also activate activ. It then
 * destroys itself, so each effect fires once.
 */
using UnityEngine;

public class Nodes : MonoBehaviour {
    public GameObject node1;
    public GameObject activ;
    
    void OnTriggerEnter (Collider other) {
        // Quad1 and Quad2 are the only cases that leave activ alone.
        if (other.gameObject.tag == "Player" && gameObject.tag == "Quad1")
        {
			iTween.RotateAdd(node1, iTween.Hash("y", 90, "time", 3, "easeType", "Spring"));
            Destroy(this.gameObject);
        }
        else if (other.gameObject.tag == "Player" && gameObject.tag == "Quad2")
        {
            iTween.RotateAdd(node1, iTween.Hash("y", -90, "time", 3, "easeType", "Spring"));
            // Quad2 also destroys node1 straight after starting its rotation.
            Destroy(node1);
            Destroy(this.gameObject);
        }
        else if (other.gameObject.tag == "Player" && gameObject.tag == "Quad3")
        {
            // Quad3 and Quad4 turn node1 by half a turn, in opposite directions.
            iTween.RotateAdd(node1, iTween.Hash("y", 180, "time", 3, "easeType", "Spring"));
            activ.SetActive(true);
            Destroy(this.gameObject);
        }
        else if (other.gameObject.tag == "Player" && gameObject.tag == "Quad4")
        {
            iTween.RotateAdd(node1, iTween.Hash("y", -180, "time", 3, "easeType", "Spring"));
            activ.SetActive(true);
            Destroy(this.gameObject);
        }
        else if (other.gameObject.tag == "Player" && gameObject.tag == "Quad5")
        {
            // Quad5 moves node1 down 100 units on y instead of rotating it.
            iTween.MoveAdd(node1, iTween.Hash("y",-100, "time", 3,"easeType", "Spring"));
            activ.SetActive(true);
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// The collision cases mirror the trigger cases. Item and Dangerous turn node1 a quarter turn
    /// each way, Smelly and Fire turn it half a turn each way, and all four activate activ.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player" && gameObject.tag == "Item")
        {
            iTween.RotateAdd(node1, iTween.Hash("y", 90, "time", 3, "easeType", "Spring"));
            activ.SetActive(true);
            Destroy(this.gameObject);
        }
        else if (collision.gameObject.tag == "Player" && gameObject.tag == "Dangerous")
        {
            iTween.RotateAdd(node1, iTween.Hash("y", -90, "time", 3, "easeType", "Spring"));
            activ.SetActive(true);
            Destroy(this.gameObject);
        }
        else if (collision.gameObject.tag == "Player" && gameObject.tag == "Smelly")
        {
            iTween.RotateAdd(node1, iTween.Hash("y", 180, "time", 3, "easeType", "Spring"));
            activ.SetActive(true);
            Destroy(this.gameObject);
        }
        else if (collision.gameObject.tag == "Player" && gameObject.tag == "Fire")
        {
            iTween.RotateAdd(node1, iTween.Hash("y", -180, "time", 3, "easeType", "Spring"));
            activ.SetActive(true);
            Destroy(this.gameObject);
        }
    }
}
