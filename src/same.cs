/*
 * Moves the player from the left joystick, switching between normal and anti-gravity play, and in
 * two reflector modes pushes the chosen object around the x/y plane. Start sets world gravity to
 * -40 on y. The private setters store the mode flags and the chosen object read by FixedUpdate on
 * each physics step, and OnCollisionEnter re-arms the jump. Reflector use drains the Trans bar and
 * anti-gravity movement drains the AntiGravity bar; each point lost adds one to the score bar.
 * CoinGem releases a timed burst of pooled coins and gems.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class same : MonoBehaviour
{
    public JoystickCircle joystickLeft;
    public GameObject coinGem;

    private float angleLeft;

    public float moveSpeed = 5f;
    public float dragSpeed = 5f;
    public float jumpForce = 50;
    /// <summary>
    /// Set false by a jump and true again by any collision.
    /// </summary>
    public bool grounded = true;

    bool player = true;
    bool reflector = false;
    bool reflectorSelf = false;
    bool antiG = false;
    /// <summary>
    /// True while the player is in the flipped anti-gravity pose. Comparing it with antiG makes
    /// each switch's setup run once rather than every step.
    /// </summary>
    bool playerRotator = false;
    GameObject reflect;

    int healthTrans;
    GameObject transObj;
    GameObject scoreManage;
    GameObject AntiGS;
    /// <summary>
    /// Filled only in the scene with build index 7; elsewhere it stays null, so the block loops are
    /// skipped.
    /// </summary>
    GameObject[] affectedBodies;
    GameObject[] xyBlocks;
    void Start()
    {
        // Physics.gravity is global, so this changes gravity for every rigidbody in the scene.
        Physics.gravity = new Vector3(0, -40, 0);
        transObj = GameObject.Find("Trans");
        scoreManage = GameObject.Find("ScoreManager");
    }
    void FixedUpdate()
    {
        if (reflector == true || reflectorSelf == true)
        {
            // Taken together, these ranges match every non-zero angle except exactly ±135. The
            // test uses the previous step's angleLeft, since it is refreshed below.
            if (angleLeft > 45 && angleLeft < 135 || (angleLeft < -45 && angleLeft > -135 || angleLeft > -70 && angleLeft < 70 && angleLeft != 0 || angleLeft < -135 || angleLeft > 135))
            {

                healthTrans = transObj.GetComponent<EnergyBar>().valueCurrent;
                healthTrans--;
                transObj.GetComponent<EnergyBar>().valueCurrent = healthTrans;
                scoreManage.GetComponent<EnergyBar>().valueCurrent++;
                if (healthTrans <= 1)
                {
                    reflector = reflectorSelf = false;
                }

            }
        }
        if (player == true)
        {
            angleLeft = joystickLeft.outputAngleRad * Mathf.Rad2Deg;
            if (antiG == false)
            {
                if (playerRotator == true)
                {
                    GetComponent<Rigidbody>().useGravity = true;
                    // Application.loadedLevel is the scene's build index. Only that scene also
                    // restores gravity on the XY blocks and sets GBlocks.i.
                    if (Application.loadedLevel == 7)
                    {
                        GameObject.FindWithTag("Finish").GetComponent<GBlocks>().i = 2;
                        xyBlocks = GameObject.FindGameObjectsWithTag("XYBlock");
                        if (xyBlocks != null)
                        {
                            foreach (GameObject blocks in xyBlocks)
                            {
                                blocks.GetComponent<Rigidbody>().useGravity = true;
                            }
                        }
                    }
                    // Undoes the 180-degree flip applied when anti-gravity began.
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                    playerRotator = false;
                }
                // Push per step is moveSpeed*deltaTime, so 5*0.02 = 0.1 with the default fixed
                // step. The yaw turns the player to face the move.
                if (angleLeft > 45 && angleLeft < 135)
                {
                    GetComponent<Rigidbody>().AddForce(new Vector3(moveSpeed * Time.deltaTime, 0, 0));
                    transform.rotation = Quaternion.Euler(0, 180, 0);
                }

                if (angleLeft < -45 && angleLeft > -135)
                {
                    GetComponent<Rigidbody>().AddForce(new Vector3(-moveSpeed * Time.deltaTime, 0, 0));
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                }

                // The grounded check limits this to one jump until the next collision.
                if (angleLeft > -50 && angleLeft < 50 && angleLeft != 0 && grounded == true)
                {
                    GetComponent<Rigidbody>().AddForce(new Vector3(0, jumpForce, 0));
                    grounded = false;
                }
            }
            else if (antiG == true)
            {
                // Runs on the first anti-gravity step only, because playerRotator becomes true at
                // the end.
                if (playerRotator == false)
                {
                    GetComponent<Rigidbody>().useGravity = false;
                    if (Application.loadedLevel == 7)
                    {
                        GameObject.FindWithTag("Finish").GetComponent<GBlocks>().i = 1;
                        xyBlocks = GameObject.FindGameObjectsWithTag("XYBlock");
                        if (xyBlocks != null)
                        {
                            foreach (GameObject blocks in xyBlocks)
                            {
                                blocks.GetComponent<Rigidbody>().useGravity = false;
                            }
                        }
                    }
                    // A 180-degree turn about z points transform.up at world down, so
                    // -transform.up pushes below act upward.
                    transform.rotation = Quaternion.Euler(0, 0, 180);
                    AntiGS = GameObject.Find("AntiGravity");
                    playerRotator = true;
                }
                
                // Once the bar is empty, anti-gravity is switched off for the next step, but the
                // rest of this step still runs.
                if (AntiGS.GetComponent<EnergyBar>().valueCurrent < 1)
                {
                    GameObject.Find("AGActivator").SendMessage("OffAG", true);
                    antiG = false;
                }
                
                // This acts as reversed gravity: 35 on the player and 200 on each block found
                // earlier.
                GetComponent<Rigidbody>().AddForce(-transform.up*35);
                if(xyBlocks!=null)
                {
                    foreach (GameObject blocks in xyBlocks)
                    {
                        blocks.GetComponent<Rigidbody>().AddForce(-transform.up * 200);
                    }
                }

                if (angleLeft > 45 && angleLeft < 135)
                {
                    GetComponent<Rigidbody>().AddForce(new Vector3(moveSpeed * Time.deltaTime, 0, 0));
                    transform.rotation = Quaternion.Euler(0, 0, 180);
                    // Each step spent moving costs one AntiGravity point and adds one to the
                    // score.
                    AntiGS.GetComponent<EnergyBar>().valueCurrent -= 1;
                    scoreManage.GetComponent<EnergyBar>().valueCurrent += 1;
                }

                if (angleLeft < -45 && angleLeft > -135)
                {
                    GetComponent<Rigidbody>().AddForce(new Vector3(-moveSpeed * Time.deltaTime, 0, 0));
                    transform.rotation = Quaternion.Euler(0, 180, 180);
                    AntiGS.GetComponent<EnergyBar>().valueCurrent -= 1;
                    scoreManage.GetComponent<EnergyBar>().valueCurrent += 1;
                }

                // With the player flipped, the jump uses -jumpForce, and it costs a point like
                // movement does.
                if (angleLeft > 135 || angleLeft < -135)
                {
                    if (angleLeft != 0 && grounded == true)
                    {
                        GetComponent<Rigidbody>().AddForce(new Vector3(0, -jumpForce, 0));
                        AntiGS.GetComponent<EnergyBar>().valueCurrent--;
                        scoreManage.GetComponent<EnergyBar>().valueCurrent++;
                        grounded = false;
                    }
                }
            }
        }
        else if (reflector == true)
        {
            angleLeft = joystickLeft.outputAngleRad * Mathf.Rad2Deg;
            if (angleLeft > 45 && angleLeft < 135)
            {
                // Moves the chosen object's root in x and y with force
                // moveSpeed*dragSpeed*deltaTime, which is 0.5 per step with the defaults.
                reflect.transform.root.GetComponent<Rigidbody>().AddForce(new Vector3(moveSpeed * dragSpeed * Time.deltaTime, 0, 0));
            }

            else if (angleLeft < -45 && angleLeft > -135)
            {
                reflect.transform.root.GetComponent<Rigidbody>().AddForce(new Vector3(-moveSpeed * dragSpeed  * Time.deltaTime, 0, 0));
            }
            else if (angleLeft > -70 && angleLeft < 70 && angleLeft != 0)
            {
                // Given the branch order, this is reached only from -45 to 45 degrees.
                reflect.transform.root.GetComponent<Rigidbody>().AddForce(new Vector3(0, moveSpeed * dragSpeed  * Time.deltaTime, 0));
            }
            else if (angleLeft < -135 || angleLeft > 135)
            {
                reflect.transform.root.GetComponent<Rigidbody>().AddForce(new Vector3(0, -moveSpeed * dragSpeed  * Time.deltaTime, 0));
            }
        }
        else if (reflectorSelf == true)
        {
            angleLeft = joystickLeft.outputAngleRad * Mathf.Rad2Deg;
            if (angleLeft > 45 && angleLeft < 135)
            {
                // Unlike the reflector branch, this pushes the chosen object itself rather than
                // its root.
                reflect.transform.GetComponent<Rigidbody>().AddForce(new Vector3(moveSpeed * dragSpeed * Time.deltaTime, 0, 0));
            }

            else if (angleLeft < -45 && angleLeft > -135)
            {
                reflect.transform.GetComponent<Rigidbody>().AddForce(new Vector3(-moveSpeed * dragSpeed  * Time.deltaTime, 0, 0));
            }
            else if (angleLeft > -70 && angleLeft < 70 && angleLeft != 0)
            {
                reflect.transform.GetComponent<Rigidbody>().AddForce(new Vector3(0, moveSpeed * dragSpeed * Time.deltaTime, 0));
            }
            else if (angleLeft < -135 || angleLeft > 135)
            {
                reflect.transform.GetComponent<Rigidbody>().AddForce(new Vector3(0, -moveSpeed * dragSpeed* Time.deltaTime, 0));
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
	
    void TransObj(GameObject chosen)
    {
        reflect = chosen;
    }
    void AntiG(bool on)
    {
        antiG = on;
    }
    /// <summary>
    /// Any contact re-arms the jump, whatever was hit.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        grounded = true;
    }
    void CoinGem(bool on)
    {
        // Each call starts its own coroutine, so repeated calls overlap their bursts.
        StartCoroutine(CoinGemBurst());

    }
    /// <summary>
    /// Spawns five coins and then three blue gems from the Lasers pool, one every 0.1 s (0.8 s in
    /// all). Each spawn uses coinGem's position and rotation at that moment.
    /// </summary>
    IEnumerator CoinGemBurst()
    {
        Transform coinPrefab = PoolManager.Pools["Lasers"].prefabs["Coin"];

        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, coinGem.transform.position, coinGem.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, coinGem.transform.position, coinGem.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, coinGem.transform.position, coinGem.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, coinGem.transform.position, coinGem.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(coinPrefab, coinGem.transform.position, coinGem.transform.rotation);
        Transform gemPrefab = PoolManager.Pools["Lasers"].prefabs["BlueGem"];

        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, coinGem.transform.position, coinGem.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, coinGem.transform.position, coinGem.transform.rotation);
        yield return new WaitForSeconds(0.1f);
        PoolManager.Pools["Lasers"].Spawn(gemPrefab, coinGem.transform.position, coinGem.transform.rotation);

    }
}
