/*
 * Makes its UI element ignore every pointer raycast, because the filter always returns false.
 */
using UnityEngine;

public class BlockTouch : MonoBehaviour, ICanvasRaycastFilter{
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return false;
    }
}
