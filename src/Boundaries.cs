/*
 * Keeps both boundary objects level with the hook each frame, copying the hook's y while keeping
 * their own x; z becomes 0.
 */
using UnityEngine;

public class Boundaries : MonoBehaviour
{
    public Transform leftBoundary;
    public Transform rightBoundary;
    public Transform hook;

    void Update()
    {
        leftBoundary.position = new Vector2(leftBoundary.position.x, hook.position.y);
        rightBoundary.position = new Vector2(rightBoundary.position.x, hook.position.y);
    }
}
