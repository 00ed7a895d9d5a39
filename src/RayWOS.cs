/*
 * Extends click selection to three kinds of target: Reflector-tagged objects, Dangerous-tagged
 * objects and any object named XYStone. A click selects one, clears the other two flags, disables
 * the old line and points line at the new target's LineRenderer. Update then draws that line from
 * the player to the target every frame. The player and shooter get Trans1, Trans2 or Trans3 and
 * TransObj on each choice, and clicking trstex cancels everything.
 */
using UnityEngine;

/// <summary>
/// RequireComponent ensures this object has a LineRenderer. Update draws with whatever renderer
/// line refers to, and each choice replaces that with the target's own renderer.
/// </summary>
[RequireComponent(typeof(LineRenderer))]

public class RayWOS : MonoBehaviour {
    public GameObject play;
    public GameObject shooter;
    public GameObject TransRoScaleB;
    public LineRenderer line;
    bool reflector;
    bool reflectorSelf;
    bool reflectorXYBlock;
    GameObject[] reflectors;
    /// <summary>
    /// Unlike reflectors, this list is searched again on every Dangerous click and on every cancel,
    /// so it covers the objects active at that moment.
    /// </summary>
    GameObject[] reflectorsSelf;
    GameObject laser;
    GameObject laserSelf;
    GameObject laserXYBlock;
    bool state;
    public GUITexture trstex;

    void Start()
    {
        // Reflectors are gathered once here, so ones activated later are not in the list.
        reflectors = GameObject.FindGameObjectsWithTag("Reflector");
        
    }

    void Update()
    {
        // No click counts while paused (timeScale 0), so a click on a pause panel misses the objects.
        if (Input.GetMouseButtonDown(0) && Time.timeScale > 0)
        {
            // state is set before the raycast, so a click that also hits a target selects it and
            // then loses the selection in the state block below.
            if (trstex.HitTest(Input.mousePosition, Camera.main))
            {
               state = true;
            }
            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // All three checks run on the same hit, so an object that matched more than one would
            // end with the last matching check's flag set.
            if (Physics.Raycast(r, out hit))
            {
                

                if (hit.collider.gameObject.CompareTag("Reflector"))
                {
                    TransRoScaleB.SetActive(true);
                    // The clicked reflector is found by reference in the list, and every other
                    // reflector's line is switched off in the same pass.
                    foreach (GameObject reflectorObject in reflectors)
                    {
                        if (hit.collider.gameObject == reflectorObject.gameObject)
                        {
                            reflector = true;
                            // Choosing another object drops the one chosen before and its line.
                            reflectorSelf = reflectorXYBlock = false;
                            // The check covers the case where line is unassigned or its object has
                            // been destroyed.
                            if (line) line.enabled = false;
                            laser = hit.collider.gameObject;
                            line = laser.GetComponent<LineRenderer>();
                            play.SendMessage("Trans1", false);
                            play.SendMessage("Trans2", reflector);
                            play.SendMessage("TransObj", laser);
                            shooter.SendMessage("Trans1", false);
                            shooter.SendMessage("Trans2", reflector);
                            shooter.SendMessage("TransObj", laser);
                        }
                        else if (hit.collider.gameObject != reflectorObject.gameObject)
                        {
                            reflectorObject.GetComponent<LineRenderer>().enabled = false;
                            
                        }
                    }
                }
                if (hit.collider.gameObject.CompareTag("Dangerous"))
                {
                    TransRoScaleB.SetActive(true);
                    reflectorsSelf = GameObject.FindGameObjectsWithTag("Dangerous");
                    foreach (GameObject dangerousObject in reflectorsSelf)
                    {
                        if (hit.collider.gameObject == dangerousObject.gameObject)
                        {
                            reflectorSelf = true;
                            reflector = reflectorXYBlock = false;
                            if (line) line.enabled = false;
                            laserSelf = hit.collider.gameObject;
                            line = laserSelf.GetComponent<LineRenderer>();
                            play.SendMessage("Trans1", false);
                            // Dangerous blocks report through Trans3, while reflectors and XYStone
                            // share Trans2, sent false here so one chosen before is let go.
                            play.SendMessage("Trans2", reflector);
                            play.SendMessage("Trans3", reflectorSelf);
                            play.SendMessage("TransObj", laserSelf);
                            shooter.SendMessage("Trans1", false);
                            shooter.SendMessage("Trans2", reflector);
                            shooter.SendMessage("Trans3", reflectorSelf);
                            shooter.SendMessage("TransObj", laserSelf);
                        }
                        else if (hit.collider.gameObject != dangerousObject.gameObject)
                        {
                            // This is the same pass that hides the rest, run over the freshly
                            // found Dangerous list.
                            dangerousObject.GetComponent<LineRenderer>().enabled = false;
                            
                        }
                    }
                }

                // XYStone is matched by name rather than tag and has no list, so only the previous
                // line is hidden here.
                if(hit.collider.gameObject.name=="XYStone")
                {
                    TransRoScaleB.SetActive(true);
                    reflectorXYBlock = true;
                    reflector = reflectorSelf = false;
                    if (line) line.enabled = false;
                    laserXYBlock = hit.collider.gameObject;
                    line = laserXYBlock.GetComponent<LineRenderer>();

                    play.SendMessage("Trans1", false);
                    play.SendMessage("Trans2", reflectorXYBlock);
                    play.SendMessage("TransObj", laserXYBlock);
                    shooter.SendMessage("Trans1", false);
                    shooter.SendMessage("Trans2", reflectorXYBlock);
                    shooter.SendMessage("TransObj", laserXYBlock);
                }
            }
        }
        // Each choice clears the other flags, so one of them at most draws the shared line.
        if (reflector)
        {
            line.enabled = true;
            line.SetPosition(0, play.transform.position);
            line.SetPosition(1, laser.transform.position);
            
            }
        if (reflectorSelf)
        {
            line.enabled = true;
            line.SetPosition(0, play.transform.position);
            line.SetPosition(1, laserSelf.transform.position);
        }
        if (reflectorXYBlock)
        {
            line.enabled = true;
            line.SetPosition(0, play.transform.position);
            line.SetPosition(1, laserXYBlock.transform.position);
        }
        if (state)
        {
            // Cancel hides the lines of all reflectors, all Dangerous objects found now and the
            // last XYStone chosen, since any of them may still be lit.
            foreach (GameObject reflectorObject in reflectors)
            {
                reflectorObject.GetComponent<LineRenderer>().enabled = false;
            }
            reflectorsSelf = GameObject.FindGameObjectsWithTag("Dangerous");
            foreach (GameObject dangerousObject in reflectorsSelf)
            {
                dangerousObject.GetComponent<LineRenderer>().enabled = false;
            }
            // The null check covers a cancel that happens before any XYStone was chosen.
            if (laserXYBlock) laserXYBlock.GetComponent<LineRenderer>().enabled = false;
            TransRoScaleB.SetActive(false);
            // All flags are cleared before the messages, so every Trans2 and Trans3 sent below
            // carries false.
            reflector = reflectorSelf = reflectorXYBlock = state = false;
            play.SendMessage("Trans1", true);
            play.SendMessage("Trans2", reflector);
            play.SendMessage("Trans3", reflectorSelf);
            play.SendMessage("Trans2", reflectorXYBlock);
            shooter.SendMessage("Trans1", true);
            shooter.SendMessage("Trans2", reflector);
            shooter.SendMessage("Trans3", reflectorSelf);
            shooter.SendMessage("Trans2", reflectorXYBlock);
            
        }
    }
}
