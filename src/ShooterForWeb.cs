/*
 * Aims and fires a weapon from the right joystick in player mode. In two reflector modes it turns
 * the chosen object by how far the stick rotates, paying with the Ro energy bar. The private
 * setters at the end store the mode flags and the chosen object that FixedUpdate reads on each
 * physics step. In player mode it also tilts the root object by ±45 degrees about z when the stick
 * angle passes ±135, mirroring the tilt when the root has been turned about y.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShooterForWeb : MonoBehaviour
{
    public JoystickCircleForWeb joystickRight;

    private float angleRight;

    public float lookSpeed = 5f;

    bool player = true;
    bool reflector = false;
    bool reflectorSelf = false;
    bool antiG = false;
    GameObject reflect;

    int healthRo;
    GameObject roObj;
    GameObject scoreManage;
    float previousAngle;
    float angles;
    float angl;
    void Start()
    {
        roObj = GameObject.Find("Ro");
        scoreManage = GameObject.Find("ScoreManager");
    }
    void FixedUpdate()
    {
        // The root's yaw picks the tilt set below: exactly 0 gives one set and anything above 1
        // gives the mirrored set. A yaw above 0 but no more than 1 matches neither.
        angl = gameObject.transform.root.eulerAngles.y;
        if (reflector == true || reflectorSelf == true)
        {
            // The drain does not check player, and angleRight is refreshed only later in this
            // method, so it follows the previous step's angle.
            if (angleRight > 0.01 || angleRight < -0.01)
            {

                healthRo = roObj.GetComponent<EnergyBar>().valueCurrent;
                healthRo--;
                roObj.GetComponent<EnergyBar>().valueCurrent = healthRo;
                scoreManage.GetComponent<EnergyBar>().valueCurrent++;
                if (healthRo <= 1)
                {
                    // Clearing both flags means an empty bar also ends the self-rotation mode.
                    reflector = reflectorSelf = false;
                }

            }
        }


        if (player == true)
        {
            angleRight = joystickRight.outputAngleRad * Mathf.Rad2Deg;


            if (angleRight > 0.01 || angleRight < -0.01)
            {
                // lookSpeed scales only the axis vector, not the angle. A stick at 90 degrees
                // turns the object -90 about z, and Shoot is called on every step the stick is off
                // centre.
                transform.rotation = Quaternion.AngleAxis(-angleRight, Vector3.forward * lookSpeed);
                GetComponentInChildren<WeaponLauncher>().Shoot();
            }

            // Tilting needs a stick pushed past 0.1 force and is suspended while anti-gravity is
            // on.
            if (joystickRight.outputForce > 0.1f && antiG == false)
            {
                if (angl == 0)
                {
                    if (angleRight > 135)
                    {
                        gameObject.transform.root.rotation = Quaternion.Euler(0, 0, -45);
                    }
                    else if (angleRight < -135)
                    {
                        gameObject.transform.root.rotation = Quaternion.Euler(0, 0, 45);
                    }
                    else if (angleRight < 135 && angleRight > -135 || angleRight == 0)
                    {
                        gameObject.transform.root.rotation = Quaternion.Euler(0, 0, 0);
                    }
                }
                else if (angl > 1)
                {
                    // The turned-around case reverses the tilt signs and keeps the 180-degree yaw.
                    if (angleRight > 135)
                    {
                        gameObject.transform.root.rotation = Quaternion.Euler(0, 180, 45);
                    }
                    else if (angleRight < -135)
                    {
                        gameObject.transform.root.rotation = Quaternion.Euler(0, 180, -45);
                    }
                    else if (angleRight < 135 && angleRight > -135 || angleRight == 0)
                    {
                        gameObject.transform.root.rotation = Quaternion.Euler(0, 180, 0);
                    }
                }
            }

        }

        else if (reflector == true)
        {
            // Holds last step's angle so the change can be measured.
            previousAngle = angleRight;

            angleRight = joystickRight.outputAngleRad * Mathf.Rad2Deg;

            if (angleRight > 0.01 || angleRight < -0.01)
            {
                // Skips the step near ±180, where the angle difference would wrap by about 360,
                // and the first step of a new press, whose previous angle is the released 0.
                if (angleRight > 170 || angleRight < -170 || previousAngle == 0)
                {
                    angles = 0;
                }
                else
                {
                    angles = angleRight - previousAngle;
                }
                if (angles > 0.2 || angles < -0.2)
                {
                    // This mode rotates the root of the chosen object, while reflectorSelf below
                    // rotates the object itself.
                    reflect.transform.root.transform.rotation *= Quaternion.Euler(0, 0, -angles/2);
                }
            }

        }
        else if (reflectorSelf == true)
        {
            previousAngle = angleRight;

            angleRight = joystickRight.outputAngleRad * Mathf.Rad2Deg;

            if (angleRight > 0.01 || angleRight < -0.01)
            {
                // This is the same wrap and new-press guard as in the reflector branch.
                if (angleRight > 170 || angleRight < -170 || previousAngle == 0)
                {
                    angles = 0;
                }
                else
                {
                    angles = angleRight - previousAngle;
                }
                if (angles > 0.2 || angles < -0.2)
                {
                    // Example: 20 to 24 degrees gives angles 4, a -2 degree turn.
                    reflect.transform.rotation *= Quaternion.Euler(0, 0, -angles/2);
                }
            }

        }
    }

    void Trans1(bool on)
    {
        player = on;
    }

    void Trans2(bool on)
    {
        reflector = on;
    }
    void Trans3(bool on)
    {
        reflectorSelf = on;
    }
    void AntiG(bool on)
    {
        antiG = on;
    }

    void TransObj(GameObject chosen)
    {
        reflect = chosen;
    }
}
