/*
 * Once Trig is destroyed or unassigned, waits three seconds and then activates every object in es.
 */
using UnityEngine;
using System.Collections;

public class ESpawn : MonoBehaviour {

    public GameObject Trig;
    public GameObject[] es;
	bool pending = true;
    void FixedUpdate()
    {
        if (Trig == null && pending)
        {
            // pending stays true until the wait ends, so each physics step during those three
            // seconds starts another coroutine.
            StartCoroutine(WakeEnemies());
        }
    }

    IEnumerator WakeEnemies()
    {        
        yield return new WaitForSeconds(3);
        foreach (GameObject obj in es)
        {
            obj.SetActive(true);
        }
        pending = false;
    }
}
