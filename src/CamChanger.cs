/*
 * Each CamChange call swaps which of two camera objects is active and sets this object's Text to
 * name the camera the next call will show.
 */
using UnityEngine;
using UnityEngine.UI;

public class CamChanger : MonoBehaviour
{
    public GameObject cam1;
    public GameObject cam2;
    /// <summary>
    /// Starts at 1, so the first call shows cam1.
    /// </summary>
    int i = 1;

    public void CamChange()
    {
        if(i == 1)
        {
            cam2.SetActive(false);
            cam1.SetActive(true);
            gameObject.GetComponent<Text>().text = "Cam2";
            i = 2;
        }

        else if(i == 2)
        {
            cam2.SetActive(true);
            cam1.SetActive(false);
            gameObject.GetComponent<Text>().text = "Cam1";
            i = 1;
        }
    }
}
