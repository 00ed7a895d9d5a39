/*
 * The Pink and White messages each set a flag. When both are set, the gate animation plays and
 * both flags clear, so reopening needs both messages again.
 */
using UnityEngine;

public class GateAnimOther : MonoBehaviour
{
    bool pink, white;
    public Animation animator;
    void FixedUpdate()
    {
        if (pink && white)
        {
            animator.Play("GateDownY");
            pink = white = false;
        }
    }
    void Pink (bool arrived)
    {
        pink = arrived;
    }
    void White (bool arrived)
    {
        white = arrived;
    }
}
