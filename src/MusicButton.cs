/*
 * Switches music on and off, showing changeSprite while music is saved as off.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour
{
    [SerializeField] private Sprite defaultSprite;
    [SerializeField] private Sprite changeSprite;

    private Image image;

    public void Awake()
    {
        image = GetComponent<Image>();

        if (PlayerPrefsManager.i.IsMusicOn().Equals(0))
        {
            image.sprite = changeSprite;
        }
        else
        {
            image.sprite = defaultSprite;
        }
    }

    public void OnButtonClick()
    {
        // The icon flips by comparing against the current sprite, before the saved setting changes
        // and MusicManager is called.
        image.sprite = image.sprite.Equals(defaultSprite) ? changeSprite : defaultSprite;

        PlayerPrefsManager.i.ToggleMusic();
        SoundManager.i.PlayClickSound();

        MusicManager.i.ToggleMusic();
    }
}
