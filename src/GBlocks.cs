/*
 * Moves the object up by dis when i is set to 1, or down by dis when i is set to 2, using an
 * iTween linear move.
 */
using UnityEngine;

public class GBlocks : MonoBehaviour {
    public int i;
    public float dis = 50;
	
	void FixedUpdate ()
    {
        if(i ==1)
        {
            iTween.MoveBy( this.gameObject, iTween.Hash("y", dis,"easeType", "linear") );
            // Setting i to 51 or 52 stops the move from restarting on the next physics step.
            i = 51;
        }
        else if(i ==2)
        {
            iTween.MoveBy( this.gameObject, iTween.Hash("y", -dis, "easeType", "linear") );
            i = 52;
        }
    }
}
