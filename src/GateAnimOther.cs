using UnityEngine;

public class GateAnimOther : MonoBehaviour
{
    bool some1, some2;
    public Animation animator;
    void FixedUpdate()
    {
        // Plays only after both Pink and White have arrived, in either order. Both are then
        // cleared, so each must arrive again.
        if (some1 && some2)
        {
            animator.Play("GateDownY");
            some1 = some2 = false;
        }
    }
    void Pink (bool arrived)
    {
        some1 = arrived;
    }
    void White (bool arrived)
    {
        some2 = arrived;
    }
}
