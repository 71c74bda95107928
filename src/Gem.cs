/*
 * Falling gem with four price tiers set in Start to 150, 300, 650 and 900; it falls and is hidden
 * exactly like the base falling object.
 */
using UnityEngine;

public class Gem : AbstractFallingObject
{
    int price1;
    int price2;
    int price3;
    int price4;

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

    public int Price4
    {
        get
        {
            return price4;
        }
        set
        {
            price4 = value;
        }
    }

    private void Start()
    {
        // Overwrites any prices set through the properties before Start runs.
        price1 = 150;
        price2 = 300;
        price3 = 650;
        price4 = 900;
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
