/*
 * Singleton of shared movement helpers: DisableOnScreenBounds hides an object and stops its
 * coroutine once it leaves the play area, MoveInDirection slides a UI rect sideways one unit per
 * step, and RanomDirection picks a side at random. Awake must run before other objects call
 * through i.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectsHelper : MonoBehaviour
{
    public static GameObjectsHelper i;

    [SerializeField]
    private Transform deactivationAreaTop;
    [SerializeField]
    private Transform deactivationAreaBottom;

    public enum Direction { Left, Right };
    private void Awake()
    {
        i = this;
    }
    public void DisableOnScreenBounds(GameObject obj, RectTransform rect, Direction direction, Coroutine coroutine)
    {
        // The vertical limit depends on the fishing state: while bait casting, objects vanish 1
        // unit above the top area; while fishing or pulling, 1 unit below the bottom one; in other
        // states only the sideways test applies.
        if (GameController.i.GetFishingState().Equals(GameController.FishingState.BaitCasting))
        {
            if (rect.position.y >= deactivationAreaTop.position.y + 1f)
            {
                DisableCoroutine(coroutine);
                obj.gameObject.SetActive(false);
            }
        }
        else if (GameController.i.GetFishingState().Equals(GameController.FishingState.Fishing) || GameController.i.GetFishingState().Equals(GameController.FishingState.Pulling))
        {
            if (rect.position.y <= deactivationAreaBottom.position.y - 1f)
            {
                DisableCoroutine(coroutine);
                obj.gameObject.SetActive(false);
            }
        }

        // The sideways test runs in every state: leftward objects go at anchored x <= -200,
        // rightward ones at x >= 1280.
        if (direction.Equals(Direction.Left))
        {
            if (rect.anchoredPosition.x <= -200f)
            {
                DisableCoroutine(coroutine);
                obj.gameObject.SetActive(false);
            }

        }
        else if (direction.Equals(Direction.Right))
        {
            if (rect.anchoredPosition.x >= 1280f)
            {
                DisableCoroutine(coroutine);
                obj.gameObject.SetActive(false);
            }
        }
    }

    void DisableCoroutine(Coroutine coroutine)
    {
        // Null handles are skipped, so callers without a coroutine can pass null.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
    }

    public IEnumerator MoveInDirection(RectTransform rect, Direction direction, float randomTime)
    {
        if (direction.Equals(Direction.Left))
        {
            // The counter steps 0.01 toward -1280, giving on the order of 128,000 one-unit moves
            // unless the object is stopped or hidden first.
            for (float f = 0; f >= -1280f; f -= 0.01f)
            {
                rect.anchoredPosition = new Vector3(rect.anchoredPosition.x - 1.0f, rect.anchoredPosition.y, 0);
                yield return new WaitForSeconds(randomTime);  
            }
        }
        else
        {
            for (float f = 0; f <= 1280f; f += 0.01f)
            {
                rect.anchoredPosition = new Vector3(rect.anchoredPosition.x + 1.0f, rect.anchoredPosition.y, 0);
                yield return new WaitForSeconds(randomTime);
            }
        }
    }

    public static Direction RanomDirection()
    {
        // Random.value spans 0 to 1 inclusive, so both sides come up about evenly.
        if (Random.value <= 0.5)
        {
            return Direction.Left;
        }
        else
        {
            return Direction.Right;
        }
    }
}
