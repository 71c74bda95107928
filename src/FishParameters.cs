/// <summary>
/// Immutable data for one fish type, fixed at construction and read by FishManager.SetFish: the key
/// matched against a spawn iteration, collider offset and size, a sprite index starting at 1, and
/// sale price.
/// </summary>
public class FishParameters
{
    public int FishAppearance { get; }
    public float ColliderOffesX { get; }
    public float ColliderOffsetY { get; }
    public float ColliderSizeX { get; }
    public float ColliderSizeY { get; }
    public int SpriteID { get; }
    public int Price { get; }

    public FishParameters(int fishAppearance, float colliderOffsetX, float colliderOffsetY, float colliderSizeX, float colliderSizeY, int spriteID, int price)
    {
        FishAppearance = fishAppearance;
        ColliderOffesX = colliderOffsetX;
        ColliderOffsetY = colliderOffsetY;
        ColliderSizeX = colliderSizeX;
        ColliderSizeY = colliderSizeY;
        SpriteID = spriteID;
        Price = price;
    }
}
