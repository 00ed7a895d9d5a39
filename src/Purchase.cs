/*
 * Shows the pause object and stops scaled time and FixedUpdate by setting Time.timeScale to 0.
 */
using UnityEngine;

public class Purchase : MonoBehaviour
{
    public GameObject pause;
    public void Pause ()
    {
        pause.SetActive(true);
        Debug.Log("db");
        Time.timeScale = 0;
    }
}
