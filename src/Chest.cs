/*
 * Chest prize with three price tiers, fixed in Start at 500, 850 and 1200, and a per-frame bounds
 * check that hides its parent object rather than itself.
 */
using UnityEngine;

public class Chest : MonoBehaviour
{
    private RectTransform rect;
    private GameObject parent;
    private int price1;
    private int price2;
    private int price3;

    public int Price1
    {
        get
        {
            return price1;
        }
        set
        {
            price1 = value;
        }
    }

    public int Price2
    {
        get
        {
            return price2;
        }
        set
        {
            price2 = value;
        }
    }
    public int Price3
    {
        get
        {
            return price3;
        }
        set
        {
            price3 = value;
        }
    }
    private void Start()
    {
        rect = transform.GetComponent<RectTransform>();
        parent = transform.parent.gameObject;
        // Start overwrites anything assigned earlier through the properties.
        price1 = 500;
        price2 = 850;
        price3 = 1200;
    }

    private void Update()
    {
        // Uses Left for the sideways test, so the parent is hidden at anchored x <= -200; null
        // means there is no coroutine to stop.
        GameObjectsHelper.i.DisableOnScreenBounds(parent, rect, GameObjectsHelper.Direction.Left, null);
    }
}
