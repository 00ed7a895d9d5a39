/*
 * Runs a lock-style lift for a boat. When the Boat enters a trigger tagged GameController, Respawn
 * or Finish, Gate1, Gate2 or Gate3 moves down and a flag is armed. A held left click on the
 * matching XYBlock named Upper1, Upper2 or Upper3 then raises the boat by Upp1 to Upp3 and slides
 * a water block, both over six seconds. During the lift the controls on blue and shooter are off
 * and the boat's Y position is free; EndLift restores both afterwards. The flags are instance
 * fields, so only the component whose trigger fired answers the click. FixedUpdate also eases
 * camUpper toward the boat in Y and Z.
 */
using System.Collections;
using UnityEngine;

public class CamUpper : MonoBehaviour
{

    public float interpVelocity;
    public float minDistance;
    public float followDistance;
    public Vector3 offset;
    private Vector3 targetPos;

    public GameObject blue;
    public GameObject shooter;

    public GameObject camBoat;
    public GameObject camUpper;

    public GameObject Gate1;
    public GameObject Gate2;
    public GameObject Gate3;

    public GameObject boat;
    public GameObject boatUI;

    public GameObject waterBlock1;
    public GameObject waterBlock2;
    public GameObject waterBlock3;
    public GameObject waterfall;

    private bool U1;
    private bool U2;
    private bool U3;
    private bool T1;
    public float Upp1;
    public float Upp2;
    public float Upp3;

    /// <summary>
    /// The camera switches to camUpper for any collider, before the tag checks; only a Boat
    /// entering a tagged trigger moves a gate.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        camUpper.SetActive(true);
        camBoat.SetActive(false);
        if (other.gameObject.tag == "Boat" && gameObject.tag == "GameController")
        {
            iTween.MoveTo(Gate1, iTween.Hash("y", -964, "easeType", "linear"));
            T1 = true;
        }
        if (other.gameObject.tag == "Boat" && gameObject.tag == "Respawn")
        {
            iTween.MoveTo(Gate2, iTween.Hash("y", -10, "easeType", "linear"));
            U2 = true;
        }
        if (other.gameObject.tag == "Boat" && gameObject.tag == "Finish")
        {
            iTween.MoveTo(Gate3, iTween.Hash("y", -214, "easeType", "linear"));
            U3 = true;
        }
    }

    /// <summary>
    /// Only the GameController trigger hands the view back to camBoat; leaving the other two
    /// triggers keeps camUpper on.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Boat" && gameObject.tag == "GameController")
        {
            camUpper.SetActive(false);
            camBoat.SetActive(true);
        }

    }

    void FixedUpdate()
    {
        // This uses Unity's object test, so the follow is skipped while camUpper is unassigned or
        // destroyed.
        if (camUpper)
        {
            Vector3 posNoZ = camUpper.transform.position;
            // Copying the boat's x makes the x of targetDirection zero, so the camera follows only
            // in Y and Z.
            posNoZ.x = boat.transform.position.x;

            Vector3 targetDirection = (boat.transform.position - posNoZ);

            interpVelocity = targetDirection.magnitude * 5f;

            // Speed grows with distance. With the boat 10 units away and a 0.02 s fixed step,
            // targetPos moves 10 × 5 × 0.02 = 1 unit, and the Lerp then covers a quarter of the
            // way to that point plus offset.
            targetPos = camUpper.transform.position + (targetDirection.normalized * interpVelocity * Time.deltaTime);

            camUpper.transform.position = Vector3.Lerp(camUpper.transform.position, targetPos + offset, 0.25f);
        }

        // Raycasts the mouse position while the button is held, so a click on a block starts a
        // lift and hovering does not.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Input.GetMouseButton(0) && Physics.Raycast(ray, out hit))
        {
            // U1 is set and never cleared, so Upper1 lifts once per component, and only after the
            // GameController trigger has set T1.
            if (hit.collider.gameObject.CompareTag("XYBlock") && hit.collider.gameObject.name == "Upper1" && !U1 && T1)
            {
                camUpper.SetActive(true);
                camBoat.SetActive(false);
                waterfall.SetActive(true);
                blue.GetComponent<sameForRPG>().enabled = false;
                shooter.GetComponent<ShooterForRPG>().enabled = false;
                // Clearing only FreezePositionY lets the iTween move raise the boat; EndLift
                // freezes it again after six seconds.
                boat.GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionY;
                iTween.MoveBy(waterBlock1, iTween.Hash("z", 1050, "time", 6, "easeType", "linear"));
                iTween.MoveBy(boat, iTween.Hash("y", Upp1, "time", 6, "easeType", "linear"));
                // The tweens and the EndLift wait are all six seconds, so controls return just as
                // the boat stops.
                StartCoroutine(EndLift());
                U1 = true;
            }
            // U2 and U3 are cleared when used, so Upper2 and Upper3 each lift once per Boat entry
            // into the Respawn or Finish trigger.
            if (hit.collider.gameObject.CompareTag("XYBlock") && hit.collider.gameObject.name == "Upper2" && U2)
            {
                camUpper.SetActive(true);
                camBoat.SetActive(false);
                waterfall.SetActive(true);
                waterBlock2.SetActive(true);
                blue.GetComponent<sameForRPG>().enabled = false;
                shooter.GetComponent<ShooterForRPG>().enabled = false;
                boat.GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionY;
                iTween.MoveBy(waterBlock2, iTween.Hash("z", 1500, "time", 6, "easeType", "linear"));
                iTween.MoveBy(boat, iTween.Hash("y", Upp2, "time", 6, "easeType", "linear"));
                StartCoroutine(EndLift());
                U2 = false;
            }
            if (hit.collider.gameObject.CompareTag("XYBlock") && hit.collider.gameObject.name == "Upper3" && U3)
            {
                camUpper.SetActive(true);
                camBoat.SetActive(false);
                waterfall.SetActive(true);
                waterBlock3.SetActive(true);
                blue.GetComponent<sameForRPG>().enabled = false;
                shooter.GetComponent<ShooterForRPG>().enabled = false;
                boat.GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionY;
                // This retags the boat's first grandchild to Untagged, and EndLift does not set
                // the tag back.
                boat.transform.GetChild(0).GetChild(0).tag = "Untagged";
                iTween.MoveBy(waterBlock3, iTween.Hash("z", 1500, "time", 6, "easeType", "linear"));
                iTween.MoveBy(boat, iTween.Hash("y", Upp3, "time", 6, "easeType", "linear"));
                StartCoroutine(EndLift());
                U3 = false;
            }
        }
    }

    /// <summary>
    /// After the tween length, control is restored. The new constraints free X and Z movement but
    /// keep Y and rotation frozen. The view stays on camUpper until the boat leaves the
    /// GameController trigger.
    /// </summary>
    IEnumerator EndLift()
    {
        yield return new WaitForSeconds(6);
        waterfall.SetActive(false);
        blue.GetComponent<sameForRPG>().enabled = true;
        shooter.GetComponent<ShooterForRPG>().enabled = true;
        boat.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
    }

}
