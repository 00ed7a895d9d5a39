/*
 * Moves this body with the left joystick while blue's sameForRPG.player is true. Movement is along
 * blue's facing: forward for angles within ±50 degrees, right between 50 and 130 at 0.8 of
 * moveSpeed, left between -130 and -50, and backward beyond ±130. A BlueJump(true) message adds an
 * upward jumpForce once the body has touched something since its last jump.
 */
using UnityEngine;

public class sameRPGForPeople : MonoBehaviour {
    public JoystickCircle joystickLeft;
    public GameObject blue;
    float angleLeft;
    bool blueJump;
    bool grounded = false;
    public float moveSpeed = 5f;
    public float dragSpeed = 5f;
    public float jumpForce = 50f;

    void FixedUpdate ()
    {
        if (blue.GetComponent<sameForRPG>().player)
        {
            // For example, an output of π/2 rad gives 90 degrees, which falls in the right-strafe
            // band.
            angleLeft = joystickLeft.outputAngleRad * Mathf.Rad2Deg;
            // Exact boundary angles such as 50 or -130 match no branch, and neither does exactly
            // 0, so they push nothing.
            if (angleLeft > 50 && angleLeft < 130 && angleLeft != 0)
            {
                // Facing is copied from blue before the force is added, so transform.right and
                // transform.forward here are blue's axes.
                transform.forward = blue.transform.forward;
                GetComponent<Rigidbody>().AddForce(transform.right * moveSpeed * 0.8f * Time.deltaTime);
            }
            if (angleLeft < -50 && angleLeft > -130 && angleLeft != 0)
            {
                transform.forward = blue.transform.forward;
                GetComponent<Rigidbody>().AddForce(-transform.right * moveSpeed * 0.8f * Time.deltaTime);
            }
            if (angleLeft > -50 && angleLeft < 50 && angleLeft != 0)
            {
                transform.forward = blue.transform.forward;
                GetComponent<Rigidbody>().AddForce(transform.forward * moveSpeed * Time.deltaTime);
            }
            // && binds tighter than ||, so this reads as angleLeft < -130 || (angleLeft > 130 &&
            // angleLeft != 0).
            if (angleLeft < -130 || angleLeft > 130 && angleLeft != 0)
            {
                transform.forward = blue.transform.forward;
                GetComponent<Rigidbody>().AddForce(-transform.forward * moveSpeed * Time.deltaTime);
            }

            // grounded starts false, so no jump is possible until the first collision. Any
            // collision, including walls, re-arms it.
            if (blueJump == true && grounded == true)
            {
                GetComponent<Rigidbody>().AddForce(new Vector3(0f, jumpForce, 0f));
                grounded = blueJump = false;
            }
        }
    }

    void BlueJump(bool on)
    {
        blueJump = on;
    }
    void OnCollisionEnter(Collision collision)
    {
        grounded = true;
    }
}
