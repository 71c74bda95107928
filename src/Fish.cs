/*
 * Swimming fish: StartMovement shows it, sets its direction, hands setup to FishManager.SetFish
 * along with the iteration number, and picks a speed; Update then moves it sideways each frame and
 * lets the shared bounds check hide it at the edge.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Fish : MonoBehaviour
{
    private RectTransform rect;
    private SpriteRenderer spriteRenderer;
    private CapsuleCollider2D collider;
    private int price;
    private float randomSpeed;
    private readonly float maxSpeed = 0.8f;
    private readonly float minSpeed = 0.3f;
    [SerializeField]
    private GameObjectsHelper.Direction direction;
    private Coroutine moveInDirection;

    public int Price
    {
        get
        {
            return price;
        }
        set
        {
            price = value;
        }
    }

    void Awake()
    {
        rect = GetComponent<RectTransform>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        collider = GetComponent<CapsuleCollider2D>();
    }

    private void Update()
    {
        // Checked before moving, so a fish hidden here still finishes this frame's move.
        GameObjectsHelper.i.DisableOnScreenBounds(this.gameObject, rect, direction, moveInDirection);
        if (direction.Equals(GameObjectsHelper.Direction.Left))
        {
            // Frame-rate independent and in local space: at speed 0.5 and 60 fps it moves about
            // 0.0083 units per frame.
            transform.Translate(Vector3.left * Time.deltaTime * randomSpeed);
        }
        else
        {
            transform.Translate(Vector3.right * Time.deltaTime * randomSpeed);
        }
    }

    public void StartMovement(GameObjectsHelper.Direction direction, int iteration)
    {
        this.gameObject.SetActive(true);
        this.direction = direction;
        FishManager.i.SetFish(this.gameObject, spriteRenderer, collider, this.direction, iteration);
        // Units per second, between 0.3 and 0.8, drawn anew on each start.
        randomSpeed = Random.Range(minSpeed, maxSpeed);
        moveInDirection = null;
    }

}
