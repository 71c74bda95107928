using System;
using UnityEngine;

/// <summary>
/// A swipe's start and end, in screen pixels.
/// </summary>
public struct SwipeData
{
    public Vector2 StartPosition;
    public Vector2 EndPosition;
}

/// <summary>
/// Turns a drag of mouse button 0 into swipes; phones deliver touches as the mouse, so this covers
/// touch too.
/// </summary>
public class SwipeDetector : MonoBehaviour
{
    public static event Action<SwipeData> OnSwipe;

    [SerializeField] private float minDistanceForSwipe = 20f;

    private Vector2 startPosition;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startPosition = Input.mousePosition;
        }

        // Each step of at least the minimum distance is a swipe of its own, and its end is the
        // next one's start, so a long drag steers all the way.
        if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
        {
            Vector2 currentPosition = Input.mousePosition;
            if (Vector2.Distance(startPosition, currentPosition) >= minDistanceForSwipe)
            {
                OnSwipe?.Invoke(new SwipeData { StartPosition = startPosition, EndPosition = currentPosition });
                startPosition = currentPosition;
            }
        }
    }
}
