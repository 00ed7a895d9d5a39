/*
 * While tranrs is assigned and not destroyed, deactivates every object in scaleTexBlock each
 * frame, so none of them can stay active.
 */
using UnityEngine;

public class TextureBlock : MonoBehaviour {
    public GameObject tranrs;
    public GameObject[] scaleTexBlock;

    void Update()
    {
        if (tranrs)
        {
            foreach (GameObject block in scaleTexBlock)
            {
                block.SetActive(false);
            }
        }
    }
}
