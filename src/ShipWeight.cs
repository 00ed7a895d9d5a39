/*
 * Returns from boat play to on-foot play once, when shipUI's Boat reports shiping while shipUI is
 * inactive. blue and every other Player-tagged object get mass 1, move speed 6100 and jump force
 * 5000. The view then switches from camBoat to camRPG, and this object destroys itself.
 */
using UnityEngine;

public class ShipWeight : MonoBehaviour
{

    public GameObject shipUI;
    public GameObject blue;
    public GameObject camRPG;
    public GameObject camBoat;
    GameObject[] people;

    void FixedUpdate()
    {
        if ((shipUI.GetComponent<Boat>().shiping) && !shipUI.activeInHierarchy)
        {
            blue.GetComponent<Rigidbody>().mass = 1;
            blue.GetComponent<sameForRPG>().moveSpeed = 6100;
            blue.GetComponent<sameForRPG>().jumpForce = 5000;
            people = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject x in people)
            {
                // Blue is skipped because its sameForRPG values were set above, and it has no
                // sameRPGForPeople to change.
                if (x.gameObject.name != "Blue")
                {
                    x.GetComponent<Rigidbody>().mass = 1;
                    x.GetComponent<sameRPGForPeople>().moveSpeed = 6100;
                    x.GetComponent<sameRPGForPeople>().jumpForce = 5000;
                }
            }


            camBoat.SetActive(false);
            camRPG.SetActive(true);
            Destroy(this.gameObject);
        }
    }
}
