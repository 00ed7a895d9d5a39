/*
 * Lets a touch pick one Reflector-tagged object and steer it. A tap on a reflector makes it the
 * laser, turns its Rigidbody non-kinematic and shows controls joy[2] to joy[5] according to that
 * reflector's own Enablers. The choice is then sent to joy[0] and joy[1] by SendMessage. While a
 * reflector is chosen, its LineRenderer draws from joy[0] to it each frame. A tap on trstex sets
 * state, and the end of Update then releases the choice: lines off, controls hidden, body
 * kinematic and the Stay/NoStay messages flipped.
 */
using UnityEngine;

public class RayWorld : MonoBehaviour
{
    public GameObject[] joy;
    public LineRenderer line;
    public GUITexture trstex;
    /// <summary>
    /// The selecting RayWorld reads the first nine of these from the tapped reflector's own
    /// component, so every reflector needs a RayWorld with at least nine entries.
    /// </summary>
    public bool[] Enablers;

    /// <summary>
    /// This holds a copy of the chosen reflector's Enablers. Only indices 0, 3 and 7 pick controls
    /// here, but all nine are sent to joy[0] and joy[1].
    /// </summary>
    private bool[] accesses;
    private bool reflector;
    private bool state;
    private GameObject laser;
    private GameObject[] reflectors;

    void Start()
    {
        // The list is built once, so an object tagged Reflector after Start matches no entry and
        // tapping it selects nothing.
        reflectors = GameObject.FindGameObjectsWithTag("Reflector");
    }

    void Update()
    {
        // No tap counts while paused (timeScale 0), so a tap on a pause panel misses the reflectors.
        if (Input.touchCount > 0 && Time.timeScale > 0)
        {
            for (int touchIndex = 0; touchIndex < Input.touchCount; touchIndex++)
            {
                Touch touch = Input.GetTouch(touchIndex);
                // Only the first frame of a touch counts, so holding a finger does not reselect
                // every frame.
                if (touch.phase != TouchPhase.Began) continue;
                // A tap can hit trstex and a reflector in the same frame. The reflector is chosen
                // and then released at the end of Update, because the release check comes last.
                if (trstex.HitTest(touch.position, Camera.main))
                {
                    // Unparents joy[0] so it stays where it is while state handles the release at
                    // the end of this frame.
                    joy[0].transform.parent = null;
                    state = true;
                }
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit;
                // A miss, or a hit on anything not tagged Reflector, leaves the current choice and
                // controls as they are.
                if (!Physics.Raycast(ray, out hit) || !hit.collider.gameObject.CompareTag("Reflector")) continue;
                joy[2].SetActive(true);
                joy[2].GetComponent<GUITexture>().enabled = true;
                // Every other listed reflector has its line turned off, so only the new laser's
                // line can show.
                foreach (GameObject reflectorObject in reflectors)
                {
                    if (hit.collider.gameObject == reflectorObject.gameObject)
                    {
                        reflector = true;
                        // The reflector chosen before is let go, as the release does.
                        if (laser && laser != reflectorObject)
                        {
                            if (laser.GetComponent<Rigidbody>()) { laser.GetComponent<Rigidbody>().isKinematic = true; }
                            laser.SendMessage("NoStay", true, SendMessageOptions.DontRequireReceiver);
                            laser.SendMessage("Stay", false, SendMessageOptions.DontRequireReceiver);
                        }
                        laser = hit.collider.gameObject;

                        // Making the body non-kinematic lets physics move the chosen reflector
                        // while it is selected.
                        if (laser.GetComponent<Rigidbody>()) { laser.GetComponent<Rigidbody>().isKinematic = false; }

                        // line is repointed at the chosen reflector's own renderer, replacing the
                        // Inspector value, and it stays that way after a release.
                        line = laser.GetComponent<LineRenderer>();

                        accesses = new bool[9];

                        // This copies Enablers[0] to Enablers[8]; a shorter Enablers array throws
                        // here.
                        for (int i = 1; i < 10; i++)
                        {
                            accesses[i - 1] = reflectorObject.gameObject.GetComponent<RayWorld>().Enablers[i - 1];
                        }
                        // Three of the nine flags map to controls: flag 0 to joy[3], flag 3 to
                        // joy[4] and flag 7 to joy[5].
                        if (accesses[0]) { joy[3].SetActive(true); joy[3].GetComponent<GUITexture>().enabled = true; }
                        else { joy[3].SetActive(false); joy[3].GetComponent<GUITexture>().enabled = false; }
                        if (accesses[3]) { joy[4].SetActive(true); joy[4].GetComponent<GUITexture>().enabled = true; }
                        else { joy[4].SetActive(false); joy[4].GetComponent<GUITexture>().enabled = false; }
                        if (accesses[7]) { joy[5].SetActive(true); joy[5].GetComponent<GUITexture>().enabled = true; }
                        else { joy[5].SetActive(false); joy[5].GetComponent<GUITexture>().enabled = false; }

                        // These SendMessage calls require a receiver, so joy[0] and joy[1] must
                        // handle Trans1, Trans2, TransObj and Access, or Unity logs an error.
                        joy[0].SendMessage("Trans1", false);
                        joy[0].SendMessage("Trans2", reflector);
                        joy[0].SendMessage("TransObj", laser);
                        joy[0].SendMessage("Access", accesses);
                        joy[1].SendMessage("Trans1", false);
                        joy[1].SendMessage("Trans2", reflector);
                        joy[1].SendMessage("TransObj", laser);
                        joy[1].SendMessage("Access", accesses);

                        laser.gameObject.SendMessage("Stay", true, SendMessageOptions.DontRequireReceiver);
                        laser.gameObject.SendMessage("NoStay", false, SendMessageOptions.DontRequireReceiver);
                    }
                    else if (hit.collider.gameObject != reflectorObject.gameObject)
                    {
                        reflectorObject.GetComponent<LineRenderer>().enabled = false;
                    }
                }
            }
        }
        // reflector stays true between taps, so the line follows both ends every frame until a
        // release.
        if (reflector)
        {
            line.enabled = true;
            line.SetPosition(0,joy[0].transform.position);
            line.SetPosition(1,laser.transform.position);
        }

        // Release runs after the line update, so in the frame of a release touch the line is drawn
        // and then hidden.
        if (!state) return;
        foreach (GameObject reflectorObject in reflectors)
        {
            reflectorObject.GetComponent<LineRenderer>().enabled = false;
        }
        // laser is still set from the last selection, or null before any reflector was touched.
        if (laser && laser.GetComponent<Rigidbody>()) { laser.GetComponent<Rigidbody>().isKinematic = true; }
        joy[2].SetActive(false);
        joy[2].GetComponent<GUITexture>().enabled = false;
        joy[3].SetActive(false);
        joy[3].GetComponent<GUITexture>().enabled = false;
        joy[4].SetActive(false);
        joy[4].GetComponent<GUITexture>().enabled = false;
        joy[5].SetActive(false);
        joy[5].GetComponent<GUITexture>().enabled = false;

        // reflector is cleared before Trans2 is sent, so joy[0] and joy[1] receive false.
        reflector = state = false;
        joy[0].SendMessage("Trans1", true);
        joy[0].SendMessage("Trans2", reflector);
        joy[1].SendMessage("Trans1", true);
        joy[1].SendMessage("Trans2", reflector);

        if (!laser) return;
        laser.gameObject.SendMessage("NoStay", true, SendMessageOptions.DontRequireReceiver);
        laser.gameObject.SendMessage("Stay", false, SendMessageOptions.DontRequireReceiver);
    }
}
