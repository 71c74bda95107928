/*
 * Cycles the game language on each click, showing the matching sprite, saving the index and
 * reloading language settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageButton : MonoBehaviour
{
    private Image image;

    public Sprite[] language;

    /// <summary>
    /// Index of the language the next click selects; Awake sets it to the saved language plus one.
    /// </summary>
    private int lIndex;

    private void Awake()
    {
        lIndex = PlayerPrefsManager.i.GetLanguage() + 1;

        image = GetComponent<Image>();
        for (int i = 0; i < language.Length; i++)
        {
            if (i.Equals(PlayerPrefsManager.i.GetLanguage()))
            {
                image.sprite = language[i];
                return;
            }
        }
    }

    public void OnButtonClick()
    {
        SoundManager.i.PlayClickSound();

        // Wraps past the last sprite. Example: with 3 sprites and saved language 2, lIndex is 3,
        // so the click selects 0 and lIndex becomes 1.
        if (lIndex + 1 <= language.Length)
        {
            image.sprite = language[lIndex];
            PlayerPrefsManager.i.SetLanguage(lIndex);
            LanguageManager.i.LoadLanguageSettings();
            lIndex++;
            return;
        }

        lIndex = 0;

        image.sprite = language[lIndex];
        PlayerPrefsManager.i.SetLanguage(lIndex);
        LanguageManager.i.LoadLanguageSettings();
        lIndex++;
        return;
    }
}
