using UnityEngine;

public class LoadOnClick : MonoBehaviour {
	public GameObject loadingImage; 
    public GameObject saver;

    void Update()
    {
        // do the next few lines when we press left mouse button
        if (Input.GetMouseButtonDown(0))
        {
            // shoot a "ray", from camera, into the direction of mouse, and see what it hits
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // save result of our ray cast in "hit" variable
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
            if (hit)
            {
                string name = hit.collider.gameObject.name;
                // Level buttons need a name with a digit at index 5; shorter names throw,
                // non-digits fail to parse.
                LoadScene(int.Parse(name.Substring(5, 1)));
            }
        }
    }
    void LoadScene(int levelVar)
    {
        // Digit 0 loads nothing; digit n loads scene index n+1, so 3 loads scene 4.
        if(levelVar != 0)
        {
            loadingImage.SetActive(true);
            saver.SetActive(true);
            Application.LoadLevel(levelVar+1);
        }
    }
}
