/*
 * Drives a reflector object and a boat from the right joystick, and lets touches on two screen
 * textures pick which energy bar pays for reflector use. The private setters at the end store the
 * mode flags, the chosen object and the access array, and FixedUpdate reads them on each physics
 * step. In reflector mode, with accesses[0] and [2] set, the stick pushes the chosen rigidbody;
 * with [3] and [6] set, turning the stick rotates it. Each step the stick is off centre in
 * reflector mode, the selected bar loses one point and the score bar gains one. Boat mode moves
 * the object tagged Boat with iTween tweens.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShooterForRPG : MonoBehaviour
{
    public JoystickCircle joystickRight;
    public GUITexture[] GameTex;

    private float angleRight;

    public float lookSpeed = 5f;
    public float moveSpeed = 5f;
    public float dragSpeed = 5f;

    bool player = true;
    bool reflector = false;
    bool boat = false;
    bool boatBlock = true;
    /// <summary>
    /// Read at indexes 0, 2, 3 and 6, so the array given to Access needs at least seven entries
    /// before reflector mode is on. Index 0 selects the Trans bar and index 3 the Ro bar; each is
    /// cleared when its bar runs down.
    /// </summary>
    bool[] accesses;
    GameObject reflect;
    GameObject Boats;

    int healthTrans;
    int healthRo;
    GameObject transObj;
    GameObject roObj;
    GameObject scoreManage;
    float previousAngle;
    float angles;
    void Start()
    {
        transObj = GameObject.Find("Trans");
        roObj = GameObject.Find("Ro");
        scoreManage = GameObject.Find("ScoreManager");
        // Only a starting value, because the boat branch searches for the tag again on every step.
        Boats = GameObject.FindWithTag("Boat");
    }
    void FixedUpdate()
    {
        if (reflector == true)
        {
            // angleRight is refreshed further down in this method, so the drain reacts to the
            // previous step's stick angle.
            if (angleRight > 0.01 || angleRight < -0.01)
            {
                if (accesses[0])
                {
                    healthTrans = transObj.GetComponent<EnergyBar>().valueCurrent;
                    healthTrans--;
                    transObj.GetComponent<EnergyBar>().valueCurrent = healthTrans;
                    scoreManage.GetComponent<EnergyBar>().valueCurrent++;
                    // Example: a bar at 3 drops to 2, then to 1. At 1 the access is cleared, so
                    // the bar stops draining at 1.
                    if (healthTrans <= 1)
                    {
                        accesses[0] = false;
                    }
                }
            }
        }
        // The same drain as above, for the Ro bar under accesses[3].
        if (reflector == true)
        {
            if (angleRight > 0.01 || angleRight < -0.01)
            {
                if (accesses[3])
                {
                    healthRo = roObj.GetComponent<EnergyBar>().valueCurrent;
                    healthRo--;
                    roObj.GetComponent<EnergyBar>().valueCurrent = healthRo;
                    scoreManage.GetComponent<EnergyBar>().valueCurrent++;
                    if (healthRo <= 1)
                    {
                        accesses[3] = false;
                    }
                }
            }
        }

        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began)
                {
                    // The two texture tests make the bar choice exclusive. A touch that hits both
                    // textures ends with accesses[3] set, because the second test runs later.
                    if (GameTex[0].HitTest(touch.position, Camera.main)&&reflector==true)
                    {
                        accesses[0] = true;
                        accesses[3] = false;
                    }
                    if (GameTex[1].HitTest(touch.position, Camera.main) && reflector == true)
                    {
                        accesses[0] = false;
                        accesses[3] = true;
                    }
                }
            }
        }
        // While player is on, this empty branch keeps both reflector controls idle.
        if (player == true)
        { }
        else if (reflector == true && accesses[2] && accesses[0])
        {
            angleRight = joystickRight.outputAngleRad * Mathf.Rad2Deg;
            // The else-if order decides overlapping ranges. For example, 60 degrees falls here as
            // +x rather than in the -70..70 branch. Force per step is
            // moveSpeed*dragSpeed*deltaTime, so 5*5*0.02 = 0.5 with the default fixed step.
            if (angleRight > 45 && angleRight < 135)
            {
                reflect.transform.GetComponent<Rigidbody>().AddForce(new Vector3(moveSpeed * dragSpeed * Time.deltaTime, 0, 0));
            }

            else if (angleRight < -45 && angleRight > -135)
            {
                reflect.transform.GetComponent<Rigidbody>().AddForce(new Vector3(-moveSpeed * dragSpeed  * Time.deltaTime, 0, 0));
            }
            else if (angleRight > -70 && angleRight < 70 && angleRight != 0)
            {
                reflect.transform.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, moveSpeed * dragSpeed  * Time.deltaTime));
            }
            else if (angleRight < -135 || angleRight > 135)
            {
                reflect.transform.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, -moveSpeed * dragSpeed  * Time.deltaTime));
            }
        }
        else if (reflector == true && accesses[3] && accesses[6])
        {
            // Kept so that this step's change in stick angle can be measured.
            previousAngle = angleRight;
            angleRight = joystickRight.outputAngleRad * Mathf.Rad2Deg;

            if (angleRight > 0.01 || angleRight < -0.01)
            {
                // Near ±180 the angle wraps; the difference would jump by about 360, so the step
                // is skipped, as is the first step of a new press, whose previous angle is the
                // released 0.
                if (angleRight > 170 || angleRight < -170 || previousAngle == 0)
                {
                    angles = 0;
                }
                else
                {
                    angles = angleRight - previousAngle;
                }
                // Example: the stick moves from 30 to 40 degrees, so angles is 10 and the object
                // turns -5 degrees about z. Changes within ±0.2 are ignored.
                if (angles > 0.2 || angles < -0.2)
                {
                    reflect.transform.rotation *= Quaternion.Euler(0, 0, -angles/2);
                }
            }

        }
        // Boat mode runs independently of the player and reflector flags above.
        if (boat == true)
        {
            
            angleRight = joystickRight.outputAngleRad * Mathf.Rad2Deg;
            Boats = GameObject.FindWithTag("Boat");
            // An object named Ship spins child 1 about z and fixes children 2 and 3 at 270 on x.
            // Any other boat spins children 1 and 2 about y.
            if (Boats.gameObject.name == "Ship")
            {
                if (angleRight > -70 && angleRight < 70 && angleRight != 0)
                {
                    // A new linear tween starts on every physics step that the stick holds this
                    // direction.
                    iTween.MoveBy(Boats, iTween.Hash("x", -1000, "easeType", "linear"));
                    iTween.RotateAdd(Boats.gameObject.transform.GetChild(1).gameObject, iTween.Hash("z", 500, "easeType", "linear"));
                    Boats.transform.GetChild(2).localRotation = Quaternion.Euler(270, 0, 0);
                    Boats.transform.GetChild(3).localRotation = Quaternion.Euler(270, 0, 0);
                }
                else if (angleRight < -135 || angleRight > 135)
                {
                    iTween.MoveBy(Boats, iTween.Hash("x", 1000, "easeType", "linear"));
                    iTween.RotateAdd(Boats.gameObject.transform.GetChild(1).gameObject, iTween.Hash("z", -500, "easeType", "linear"));
                    Boats.transform.GetChild(2).localRotation = Quaternion.Euler(270, 0, 0);
                    Boats.transform.GetChild(3).localRotation = Quaternion.Euler(270, 0, 0);
                }
            }
            else
            {
                if (angleRight > -70 && angleRight < 70 && angleRight != 0)
                {
                    iTween.MoveBy(Boats, iTween.Hash("x", -1000, "easeType", "linear"));
                    iTween.RotateAdd(Boats.gameObject.transform.GetChild(1).gameObject, iTween.Hash("y", -200, "easeType", "linear"));
                    iTween.RotateAdd(Boats.gameObject.transform.GetChild(2).gameObject, iTween.Hash("y", -200, "easeType", "linear"));
                }
                else if (angleRight < -135 || angleRight > 135)
                {
                    // boatBlock gates only this +x move; the opposite direction never checks it.
                    if (boatBlock == true)
                    {
                        iTween.MoveBy(Boats, iTween.Hash("x", 1000, "easeType", "linear"));
                        iTween.RotateAdd(Boats.gameObject.transform.GetChild(1).gameObject, iTween.Hash("y", 200, "easeType", "linear"));
                        iTween.RotateAdd(Boats.gameObject.transform.GetChild(2).gameObject, iTween.Hash("y", 200, "easeType", "linear"));
                    }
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
    void TransObj(GameObject chosen)
    {
        reflect = chosen;
    }
    void Access(bool[] access)
    {
        accesses = access;
    }
    void Boat(bool on)
    {
        boat = on;
    }
    void BoatBlock(bool on)
    {
        boatBlock = on;
    }
}
