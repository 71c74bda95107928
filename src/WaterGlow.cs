/*
 * Moves this UI element in a set direction at a random speed through a helper coroutine, and hands
 * it to the helper each frame for a screen-bounds check.
 */
using UnityEngine;

public class WaterGlow : MonoBehaviour
{
    private RectTransform rect;
    [SerializeField] private readonly float maxSpeed = 0.00002f;
    [SerializeField] private readonly float minSpeed = 0.0001f;
    [SerializeField] private GameObjectsHelper.Direction direction;
    private Coroutine moveInDirection;

    private void Awake()
    {
        // Cached in Awake so Start and StartMovement already have it.
        rect = GetComponent<RectTransform>();
    }

    private void Start()
    {
        if (gameObject.activeInHierarchy)
            StartMovement(direction);
    }

    private void Update()
    {
        // Runs every frame and passes the handle of the running movement coroutine.
        GameObjectsHelper.i.DisableOnScreenBounds(gameObject, rect, direction, moveInDirection);
    }

    // ReSharper disable once MemberCanBePrivate.Global
    public void StartMovement(GameObjectsHelper.Direction direction)
    {
        this.direction = direction;
        // Each call picks a new speed between the two serialized values.
        var speed = Random.Range(minSpeed, maxSpeed);
        moveInDirection = null;
        moveInDirection = StartCoroutine(GameObjectsHelper.i.MoveInDirection(rect, this.direction, speed));
    }
}
