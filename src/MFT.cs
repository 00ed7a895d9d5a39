/*
 * On any trigger entry, whatever entered, collects every Player- and Enemy-tagged object in the
 * scene. It passes the arrays by SendMessage to the Playerin and Enemyin methods on this same
 * GameObject.
 */
using UnityEngine;

public class MFT : MonoBehaviour
{
    GameObject[] players;
    GameObject[] enemies;
    private void OnTriggerEnter(Collider other)
    {
            players = GameObject.FindGameObjectsWithTag("Player");
            enemies = GameObject.FindGameObjectsWithTag("Enemy");
            SendMessage("Playerin", players, SendMessageOptions.DontRequireReceiver);
            SendMessage("Enemyin", enemies, SendMessageOptions.DontRequireReceiver);
    }
}
