/*
 * Holds a fixed table of fish types and applies one to a spawned fish: facing, collider shape,
 * sprite and sale price. The table is built in Awake, so SetFish works from any Start onward. The
 * sprite array is also handed out to other scripts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FishManager : MonoBehaviour
{
    public static FishManager i;

    [SerializeField] private Sprite[] sprites;

    private readonly List<FishParameters> fishParametersList = new List<FishParameters>();

    private void Awake()
    {
        i = this;
        CreateFishTypeList();
    }

    /// <summary>
    /// Appearance keys are the odd numbers 1 to 39, paired in order with sprite IDs 1 to 20; prices
    /// rise from 15 to 300.
    /// </summary>
    void CreateFishTypeList()
    {
        fishParametersList.Add(new FishParameters(1, -0.11f, 0.1f, 2.05f, 0.86f, 1, 15));
        fishParametersList.Add(new FishParameters(3, -0.11f, 0.13f, 2.27f, 1.27f, 2, 20));
        fishParametersList.Add(new FishParameters(5, -0.05f, 0.13f, 2.27f, 1.11f, 3, 25));
        fishParametersList.Add(new FishParameters(7, -0.21f, -0.02f, 1.97f, 1.78f, 4, 30));

        fishParametersList.Add(new FishParameters(9, -0.13f, -0.02f, 2.29f, 1.19f, 5, 40));
        fishParametersList.Add(new FishParameters(11, -0.13f, 0.1f, 2.20f, 1.45f, 6, 50));
        fishParametersList.Add(new FishParameters(13, -0.13f, -0.09f, 2.34f, 1.17f, 7, 60));

        fishParametersList.Add(new FishParameters(15, 0.02f, -0.09f, 2.25f, 1.34f, 8, 70));
        fishParametersList.Add(new FishParameters(17, 0.02f, 0.06f, 2.5f, 1.34f, 9, 85));
        fishParametersList.Add(new FishParameters(19, 0.02f, 0.06f, 2.5f, 1.34f, 10, 100));
        fishParametersList.Add(new FishParameters(21, 0.02f, 0.06f, 2.5f, 1.11f, 11, 115));

        fishParametersList.Add(new FishParameters(23, 0.01f, 0.06f, 2.13f, 1.23f, 12, 130));
        fishParametersList.Add(new FishParameters(25, 0.04f, 0.01f, 2.35f, 1.66f, 13, 150));
        fishParametersList.Add(new FishParameters(27, 0.00f, 0.42f, 0.88f, 2.11f, 14, 175));
        fishParametersList.Add(new FishParameters(29, 0.00f, 0.29f, 0.88f, 2.11f, 15, 190));

        fishParametersList.Add(new FishParameters(31, 0.00f, 0.29f, 1.08f, 1.98f, 16, 200));
        fishParametersList.Add(new FishParameters(33, 0.00f, 0.29f, 1.84f, 2.13f, 17, 220));

        fishParametersList.Add(new FishParameters(35, -0.1f, 0.06f, 4.06f, 0.51f, 18, 250));
        fishParametersList.Add(new FishParameters(37, -0.04f, 0.06f, 4.06f, 0.64f, 19, 275));
        fishParametersList.Add(new FishParameters(39, -0.12f, -0.05f, 3.61f, 0.81f, 20, 300));
    }

    public void SetFish(GameObject obj, SpriteRenderer spriteRenderer, CapsuleCollider2D collider, GameObjectsHelper.Direction direction, int iteration)
    {
        FlipFishOnDirection(direction, spriteRenderer);

        // An iteration with no entry (even, or outside 1 to 39) gives null, and the next line then
        // throws a NullReferenceException. Example: iteration 9 gives offset (-0.13, -0.02), size
        // (2.29, 1.19), sprites[4] and price 40.
        FishParameters fishParameters = fishParametersList.FirstOrDefault(i => i.FishAppearance.Equals(iteration));

        collider.offset = new Vector2(fishParameters.ColliderOffesX, fishParameters.ColliderOffsetY);
        collider.size = new Vector2(fishParameters.ColliderSizeX, fishParameters.ColliderSizeY);
        // SpriteID starts at 1, so sprites needs at least 20 elements.
        spriteRenderer.sprite = sprites[fishParameters.SpriteID - 1];
        // obj must carry a Fish component to receive the price.
        obj.GetComponent<Fish>().Price = fishParameters.Price;
    }

    void FlipFishOnDirection(GameObjectsHelper.Direction direction, SpriteRenderer spriteRenderer)
    {
        // Only Right sets flipX; every other direction shows the sprite unflipped.
        if (direction.Equals(GameObjectsHelper.Direction.Right))
        {
            spriteRenderer.flipX = true;
        }
        else
        {
            spriteRenderer.flipX = false;
        }
    }

    /// <summary>
    /// Returns the serialized array itself, so a caller's changes also affect SetFish.
    /// </summary>
    public Sprite[] SpriteList()
    {
        return sprites;
    }
}
