/*
 * Swaps the attached Image between two sprites on each OnButtonClick; Awake caches that Image, so
 * it must run before any click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[RequireComponent(typeof(Button))]
public abstract class AbstractButton : MonoBehaviour {
    [SerializeField] public Sprite defaultSprite;
    [SerializeField] public Sprite changeSprite;
    private Image image;

    public virtual void Awake() {
        image = GetComponent<Image>();
    }
    
    public virtual void OnButtonClick() {
        // Any sprite other than defaultSprite, including changeSprite, flips back to
        // defaultSprite.
        image.sprite = image.sprite.Equals(defaultSprite) ? changeSprite : defaultSprite;
    }
}
