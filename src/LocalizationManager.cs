/*
 * Picks the language index once and keeps it in PlayerPrefs under "languageIdx". The index comes
 * from the saved value if present, otherwise from the device language mapped to 0 through 6. The
 * instance is created lazily by the i getter.
 */
using UnityEngine;

public class LocalizationManager
{
    public static LocalizationManager instance = null;
    public static LocalizationManager i
    {
        get
        {
            if (instance == null)
                instance = new LocalizationManager();
            return instance;
        }
    }

    int languageIdx;

    public void InitLanguage()
    {
        if (PlayerPrefs.HasKey("languageIdx"))
        {
            languageIdx = PlayerPrefs.GetInt("languageIdx");
        }
        else
        {
            // On the first run, the detected language is turned into an index and saved, so later
            // calls read the stored value.
            languageIdx = GetLanguageIndex(GetApplicationSystemLanguage().ToString());
            SaveLanguageIdx(languageIdx);
        }
    }

    /// <summary>
    /// Any name not listed, including English and Unknown, gives 0.
    /// </summary>
    static int GetLanguageIndex(string language)
    {
        int idx = 0;
        if (language == "German")         //de
        {
            idx = 1;
        }
        else if (language == "Spanish")   //es
            idx = 2;
        else if (language == "French")    //fr
            idx = 3;
        else if (language == "Italian")   //it
            idx = 4;
        else if (language == "Portuguese")    //pt
            idx = 5;
        else if (language == "Russian")   //ru
            idx = 6;
        return idx;
    }

    public void SaveLanguageIdx(int lIdx)
    {
        PlayerPrefs.SetInt("languageIdx", lIdx);
    }

    public static SystemLanguage GetApplicationSystemLanguage()
    {
        string applicationLanguageString = "English";
        SystemLanguage languageEnum;

        try
        {
            AndroidJavaClass cls_Locale = new AndroidJavaClass("java/util/Locale");
            AndroidJavaObject obj_Locale = cls_Locale.CallStatic<AndroidJavaObject>("getDefault");
            AndroidJavaObject obj_Locale_US = cls_Locale.GetStatic<AndroidJavaObject>("US");
            // The default locale's language name is requested in US English, for example "German",
            // so that it can match a SystemLanguage member name.
            applicationLanguageString = obj_Locale.Call<string>("getDisplayLanguage", obj_Locale_US);
        }
        catch
        {
            // If the Java calls throw, Unity's own systemLanguage is used instead.
            return Application.systemLanguage;
        }

        try
        {
            // Enum.Parse is case-sensitive, so a name that is not exactly a member name falls to
            // Unknown, which maps to index 0.
            languageEnum = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), applicationLanguageString);
        }
        catch
        {
            languageEnum = SystemLanguage.Unknown;
        }

        return languageEnum;
    }
}
