/*
 * Plays a collection animation, picking the chest clip when the sprite is named chest and the
 * general clip otherwise.
 */
using UnityEngine;

public class BoardingObj : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    public new Animation animation;

    public void Start()
    {
       spriteRenderer = GetComponent<SpriteRenderer>();
       animation = GetComponent<Animation>();
    }

    public void SetScale()
    {
        // Components are fetched again so SetScale works even if it is called before Start.
        spriteRenderer = GetComponent<SpriteRenderer>();
        animation = GetComponent<Animation>();
        if (spriteRenderer.sprite.name.Equals("chest"))
        {
            animation.Play("CollectingChest");
        }
        else
        {
            animation.Play("CollectingObj");
        }
    }
}
