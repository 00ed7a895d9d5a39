/*
 * An Enemy-tagged collider entering this trigger gets DamageManagerForW.Dead() called on it two
 * seconds later. Entering again starts another coroutine.
 */
using System.Collections;
using UnityEngine;

public class DamageOfSphere : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            StartCoroutine(KillAfterDelay(other.gameObject));
        }
    }
    private IEnumerator KillAfterDelay(GameObject enemy)
    {
        yield return new WaitForSeconds(2f);
        // Unity's null check skips enemies destroyed during the wait.
        if (enemy)
        {
            enemy.gameObject.GetComponent<DamageManagerForW>().Dead();
        }
    }
}
