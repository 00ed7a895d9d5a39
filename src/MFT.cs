using UnityEngine;

public class MFT : MonoBehaviour
{
    GameObject[] playerss;
    GameObject[] enemiess;
    /// <summary>
    /// On any collider entering, sends every active Player-tagged and Enemy-tagged object to this
    /// object's own scripts. Either array may be empty.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
            playerss = GameObject.FindGameObjectsWithTag("Player");
            enemiess = GameObject.FindGameObjectsWithTag("Enemy");
            SendMessage("Playerin", playerss, SendMessageOptions.DontRequireReceiver);
            SendMessage("Enemyin", enemiess, SendMessageOptions.DontRequireReceiver);
    }
}
