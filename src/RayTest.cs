/*
 * Moves a decoy along a path for one value of per. The marker pose[9] snaps to one of nine
 * anchors, pose[0] to pose[8], and pose[10]'s FollowDecoy and pose[11]'s PutOnPathExample get
 * matching percentages. Objects in pose[12] to pose[29] are switched on or off to match. PerDecoyB
 * is private and not called inside the class; Unity can reach it by name through SendMessage.
 */
using UnityEngine;
public class RayTest : MonoBehaviour
{

    /// <summary>
    /// The non-zero cases read up to index 29, so the array must hold at least 30 objects.
    /// </summary>
    public GameObject[] pose;

    /// <summary>
    /// per is compared by exact float equality, so only the literals below match. A computed
    /// 0.7200001f, or any other value, falls through with only the pose[11] move done.
    /// </summary>
    void PerDecoyB(float per)
    {
        // This runs for every per, matched or not, so pose[11] starts from where pose[9] stood
        // before the jump.
        pose[11].transform.position = pose[9].transform.position;
        if (per == 0.8f)
        {
            // Each matched case follows one pattern with anchor k from 8 down to 1: pose[k] goes
            // to pose[9], pose[11 + k] is shown, pose[19 + k] is hidden, pose[28] is turned off
            // and pose[29] on. For per 0.8, k is 8, so pose[19] is shown and pose[27] hidden.
            pose[9].transform.position = pose[8].transform.position;
            pose[10].GetComponent<FollowDecoy>().percentage = 0.8f;
            pose[10].GetComponent<FollowDecoy>().perDecoy = 0.8f;
            // The PutOnPathExample value sits about 0.01 past per, for example 0.8099995 for 0.8
            // and 0.32 for 0.31.
            pose[11].GetComponent<PutOnPathExample>().percentage = 0.8099995f;
            pose[19].SetActive(true);
            pose[27].SetActive(false);
            pose[28].SetActive(false);
            pose[29].SetActive(true);
        }
        else if (per == 0.72f)
        {
            pose[9].transform.position = pose[7].transform.position;
            // percentage is per cut to one decimal (0.72 gives 0.7, 0.46 gives 0.4), while
            // perDecoy keeps per exactly.
            pose[10].GetComponent<FollowDecoy>().percentage = 0.7f;
            pose[10].GetComponent<FollowDecoy>().perDecoy = 0.72f;
            pose[11].GetComponent<PutOnPathExample>().percentage = 0.7299996f;
            pose[18].SetActive(true);
            pose[26].SetActive(false);
            pose[28].SetActive(false);
            pose[29].SetActive(true);
        }
        else if (per == 0.61f)
        {
            pose[9].transform.position = pose[6].transform.position;
            pose[10].GetComponent<FollowDecoy>().percentage = 0.6f;
            pose[10].GetComponent<FollowDecoy>().perDecoy = 0.61f;
            pose[11].GetComponent<PutOnPathExample>().percentage = 0.6199997f;
            pose[17].SetActive(true);
            pose[25].SetActive(false);
            pose[28].SetActive(false);
            pose[29].SetActive(true);
        }
        else if (per == 0.52f)
        {
            pose[9].transform.position = pose[5].transform.position;
            pose[10].GetComponent<FollowDecoy>().percentage = 0.5f;
            pose[10].GetComponent<FollowDecoy>().perDecoy = 0.52f;
            pose[11].GetComponent<PutOnPathExample>().percentage = 0.5299998f;
            pose[16].SetActive(true);
            pose[24].SetActive(false);
            pose[28].SetActive(false);
            pose[29].SetActive(true);
        }
        else if (per == 0.46f)
        {
            pose[9].transform.position = pose[4].transform.position;
            pose[10].GetComponent<FollowDecoy>().percentage = 0.4f;
            pose[10].GetComponent<FollowDecoy>().perDecoy = 0.46f;
            pose[11].GetComponent<PutOnPathExample>().percentage = 0.4699998f;
            pose[15].SetActive(true);
            pose[23].SetActive(false);
            pose[28].SetActive(false);
            pose[29].SetActive(true);
        }
        else if (per == 0.31f)
        {
            pose[9].transform.position = pose[3].transform.position;
            pose[10].GetComponent<FollowDecoy>().percentage = 0.3f;
            pose[10].GetComponent<FollowDecoy>().perDecoy = 0.31f;
            pose[11].GetComponent<PutOnPathExample>().percentage = 0.32f;
            pose[14].SetActive(true);
            pose[22].SetActive(false);
            pose[28].SetActive(false);
            pose[29].SetActive(true);
        }
        else if (per == 0.22f)
        {
            pose[9].transform.position = pose[2].transform.position;
            pose[10].GetComponent<FollowDecoy>().percentage = 0.2f;
            pose[10].GetComponent<FollowDecoy>().perDecoy = 0.22f;
            pose[11].GetComponent<PutOnPathExample>().percentage = 0.23f;
            pose[13].SetActive(true);
            pose[21].SetActive(false);
            pose[28].SetActive(false);
            pose[29].SetActive(true);
        }
        else if (per == 0.1f)
        {
            pose[9].transform.position = pose[1].transform.position;
            pose[10].GetComponent<FollowDecoy>().percentage = 0.1f;
            pose[10].GetComponent<FollowDecoy>().perDecoy = 0.1f;
            pose[11].GetComponent<PutOnPathExample>().percentage = 0.11f;
            pose[12].SetActive(true);
            pose[20].SetActive(false);
            pose[28].SetActive(false);
            pose[29].SetActive(true);
        }
        else if (per == 0)
        {
            // per of 0 returns to anchor pose[0], zeroes all three percentages and leaves every
            // toggled object as it is.
            pose[9].transform.position = pose[0].transform.position;
            pose[10].GetComponent<FollowDecoy>().percentage = 0f;
            pose[10].GetComponent<FollowDecoy>().perDecoy = 0f;
            pose[11].GetComponent<PutOnPathExample>().percentage = 0f;
        }
    }
}
