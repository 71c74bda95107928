/*
 * Switches sound effects on and off, showing changeSprite while the saved setting is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{
    [SerializeField] private Sprite defaultSprite;
    [SerializeField] private Sprite changeSprite;

    private Image image;

    public void Awake()
    {
        image = GetComponent<Image>();

        if (PlayerPrefsManager.i.IsSoundOn().Equals(0))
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
        // The icon flips by comparing against the current sprite.
        image.sprite = image.sprite.Equals(defaultSprite) ? changeSprite : defaultSprite;

        PlayerPrefsManager.i.ToggleSound();
        SoundManager.i.PlayClickSound();

        // After the saved flag flips, sounds are stopped and then played again through
        // SoundManager.
        SoundManager.i.StopSounds();
        SoundManager.i.PlaySounds();
    }
}
