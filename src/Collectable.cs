/*
 * Plain data pair of a price and a sprite; the public fields and the properties read and write the
 * same storage.
 */
using UnityEngine;

public class Collectable
{
    public int price;
    public Sprite sprite;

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

    public Sprite Sprite
    {
        get
        {
            return sprite;
        }
        set
        {
            sprite = value;
        }
    }

    public Collectable(int price, Sprite sprite)
    {
        this.price = price;
        this.sprite = sprite;
    }    
}
