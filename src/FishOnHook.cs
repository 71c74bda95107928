/*
 * Wiggles a caught item hanging on the hook: Start sets a random tilt and speed, Activate sets the
 * sprite and scale, and Update swings the z angle back and forth near 250 to 290 degrees while the
 * game is not paused.
 */
using UnityEngine;

public class FishOnHook : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    private Transform rect;
    [SerializeField]
    private float randomAngle;
    [SerializeField]
    private float randomWiggleSpeed;
    [SerializeField]
    private bool start;
    [SerializeField]
    private bool swingLeft;
    [SerializeField]
    private bool swingRight;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        rect = GetComponent<Transform>();

        // Integer Range excludes the upper bound, so the start angle is -140 to -40.
        randomAngle = Random.Range(-140, -39);
        // Negative angles read back wrapped, so -140 appears as 220 and -40 as 320 in
        // eulerAngles.z.
        rect.eulerAngles = new Vector3(0, 0, randomAngle);

        // Degrees per frame, not scaled by deltaTime.
        randomWiggleSpeed = Random.Range(0.5f, 1.1f);

        start = true;
        swingLeft = false;
        swingRight = false;
    }

    public void Activate(Sprite sprite)
    {
        spriteRenderer.sprite = sprite;

        // Sprites passed by HookObjsRoration carry a leading 0 in their names, so a chest arrives
        // as 0chest and gets the larger 1.92 scale.
        if (sprite.name.Equals("0chest"))
        {
            rect.localScale = new Vector3(1.92f, 1.92f, 1f);
        }
        else
        {
            rect.localScale = new Vector3(0.9500064f, 0.9500064f, 1f);
        }
    }

    private void Update()
    {
        if (!GameController.i.GetGameState().Equals(GameController.GameState.Paused))
        {
            if (start)
            {
                // Start tilts of -90 or above (z 270 to 320) head toward 250; lower ones (z 220 to
                // 269) head toward 290.
                if (randomAngle >= -90f)
                {
                    rect.eulerAngles = Vector3.MoveTowards(rect.eulerAngles, new Vector3(0, 0, 250), randomWiggleSpeed);
                }
                else if (randomAngle < -90f)
                {
                    rect.eulerAngles = Vector3.MoveTowards(rect.eulerAngles, new Vector3(0, 0, 290), randomWiggleSpeed);
                }
            }

            // The limits 255 and 285 sit 5 degrees inside the 250 and 290 targets, so the
            // direction flips before a target is reached and the swing stays within about 255 to
            // 285.
            if (rect.eulerAngles.z <= 255f)
            {
                start = false;
                swingRight = true;
                swingLeft = false;
            }
            if (rect.eulerAngles.z >= 285)
            {
                start = false;
                swingLeft = true;
                swingRight = false;
            }
            // At a speed of 1 degree per frame, one 30-degree swing takes about 30 frames.
            if (swingRight)
            {
                rect.eulerAngles = Vector3.MoveTowards(rect.eulerAngles, new Vector3(0, 0, 290), randomWiggleSpeed);
            }
            if (swingLeft)
            {
                rect.eulerAngles = Vector3.MoveTowards(rect.eulerAngles, new Vector3(0, 0, 250), randomWiggleSpeed);
            }
        }
    }
}
