using UnityEngine;
using System.Collections;

public class BoxControl : MonoBehaviour {

	public GameObject start;
	public GameObject loadingImage;
	public GameObject splash;
	public GameObject saveManager;

    void Start()
    {
        StartCoroutine(HideSplash());
    }

    IEnumerator HideSplash()
    {
        // Splash hides after 3 seconds regardless of input.
        yield return new WaitForSeconds(3);
        splash.SetActive(false);
    }

    void Update()
    {
        // do the next few lines when we press left mouse button
        if (Input.GetMouseButtonDown(0))
        {
            // shoot a "ray", from camera, into the direction of mouse, and see what it hits
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// save result of our ray cast in "hit" variable
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
            // The start button is recognised by sharing the tag of start, not by identity.
            if (hit && hit.collider.gameObject.tag == start.gameObject.tag)
            {
				// Sets resourc on ShieldButton before loading, only when a save manager is
				// assigned.
				if(saveManager)saveManager.GetComponent<ShieldButton>().resourc =true;
				loadingImage.SetActive(true);
				Application.LoadLevel ("Levels");
            }
        }
    }
}
