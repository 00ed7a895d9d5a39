/*
 * Lets a click select a Reflector-tagged object. The chosen reflector's LineRenderer is drawn from
 * the player to it, the other reflectors' lines are hidden, and the player and shooter are
 * notified through Trans1, Trans2 and TransObj messages. Clicking the trstex GUI texture cancels
 * the selection.
 */
using UnityEngine;

public class RayRotater : MonoBehaviour {
    public GameObject play;
    public GameObject shooter;
    public GameObject TransRoScaleB;
    public LineRenderer line;

    bool reflectorSelf;
    GameObject[] reflectorsSelf;
    GameObject laserSelf;
    bool state;
    public GUITexture trstex;

    void Start()
    {
       // The list is gathered once, so Reflector objects activated or created after Start are
       // never matched.
       reflectorsSelf = GameObject.FindGameObjectsWithTag("Reflector");
    }
    
    void Update()
    {
        // No click counts while paused (timeScale 0), so a click on a pause panel misses the reflectors.
        if (Input.GetMouseButtonDown(0) && Time.timeScale > 0)
        {
            // Clicking the GUI texture sets state, which in the same frame clears every line and
            // restores the player and shooter.
            if (trstex.HitTest(Input.mousePosition, Camera.main))
            {
                // The raycast below still runs for this click, and any reflector it selects is
                // cleared again by the state block later in this Update.
                state = true;
            }
            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if(Physics.Raycast(r,out hit))
            {
                
                    if (hit.collider.gameObject.CompareTag("Reflector"))
                    {
                        TransRoScaleB.SetActive(true);
                        // One pass marks the clicked reflector and hides every other reflector's
                        // line, so the previously chosen line is switched off here before line is
                        // reassigned.
                        foreach (GameObject reflectorObject in reflectorsSelf)
                        {
                            if (hit.collider.gameObject == reflectorObject.gameObject)
                            {
                                reflectorSelf = true;
                                laserSelf = hit.collider.gameObject;
                                line = laserSelf.GetComponent<LineRenderer>();
                                // Each receiver gets Trans1 false, then Trans2 true, then the
                                // chosen object through TransObj.
                                play.SendMessage("Trans1", false);
                                play.SendMessage("Trans2", reflectorSelf);
                                play.SendMessage("TransObj", laserSelf);
                                shooter.SendMessage("Trans1", false);
                                shooter.SendMessage("Trans2", reflectorSelf);
                                shooter.SendMessage("TransObj", laserSelf);
                            }
                            else if (hit.collider.gameObject != reflectorObject.gameObject)
                            {
                                reflectorObject.GetComponent<LineRenderer>().enabled = false;
 
                            }
                        }
                    }
              
                

            }
        }
        // Redrawn every frame so the line follows both ends while they move; line must already be
        // assigned here.
        if (reflectorSelf)
        {
            line.enabled = true;
            line.SetPosition(0, play.transform.position);
            line.SetPosition(1, laserSelf.transform.position);            
        }
        if(state)
        {
            foreach (GameObject reflectorObject in reflectorsSelf)
            {
                reflectorObject.GetComponent<LineRenderer>().enabled = false;
            }           
            TransRoScaleB.SetActive(false);
            // reflectorSelf is reset before the messages, so Trans2 goes out as false.
            reflectorSelf = state = false;           
            play.SendMessage("Trans1", true);
            play.SendMessage("Trans2", reflectorSelf);
            shooter.SendMessage("Trans1", true);
            shooter.SendMessage("Trans2", reflectorSelf);
        }

    }
}
