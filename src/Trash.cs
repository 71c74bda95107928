/*
 * Falling trash item worth 0, set in Start; it falls and is hidden like any other falling object.
 */
using UnityEngine;

public class Trash : AbstractFallingObject
{
    private int price;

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

    private void Start()
    {
        price = 0;
    }
    public override void Update()
    {
        base.Update();
    }

    public override void StartFalling()
    {
        base.StartFalling();
    }
}
