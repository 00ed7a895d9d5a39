using UnityEngine;

/// <summary>
/// Walks the player along the level map's path. FollowDecoy turns walking on with BluePath and
/// sends the stop to walk to with Place; RayTest restores percentage, the fraction of the path the
/// walker stands at. On reaching the stop it sends PlayerPos(true) to the map marker so that
/// FollowDecoy shows the home of that stop.
/// </summary>
public class PutOnPathExample : MonoBehaviour
{
    public Transform[] path;
    public float percentage;
    /// <summary>
    /// Fraction of the path walked per second.
    /// </summary>
    public float speed = 0.5f;
    /// <summary>
    /// The FollowDecoy object; when left empty it is found by the name SaveManager uses for it.
    /// </summary>
    public GameObject decoy;

    private bool walk;
    private bool walking;
    private float place;

    void Start()
    {
        if (!decoy)
        {
            decoy = GameObject.Find("CamPathdecoy");
        }
    }

    void Update()
    {
        if (walk)
        {
            if (walking)
            {
                percentage = Mathf.MoveTowards(percentage, place, speed * Time.deltaTime);
                // PlayerPos is sent once per Place, on the frame the stop is reached.
                if (percentage == place)
                {
                    walking = false;
                    if (decoy)
                    {
                        decoy.SendMessage("PlayerPos", true);
                    }
                }
            }
            iTween.PutOnPath(gameObject, path, percentage);
        }
    }

    /// <summary>
    /// Sent true by FollowDecoy when the player is tapped in; until then the walker stays put.
    /// </summary>
    void BluePath(bool on)
    {
        walk = on;
    }

    /// <summary>
    /// FollowDecoy sends -0.01 for the start stop, so the stop is held within 0 to 1.
    /// </summary>
    void Place(float per)
    {
        place = Mathf.Clamp(per, 0f, 1f);
        walking = true;
    }
}
