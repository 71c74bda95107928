/*
 * Looks up the interface labels for the language index stored in player preferences and pushes
 * each one into TextManager. Awake registers the static instance, runs LocalizationManager's
 * InitLanguage, then loads the labels. LoadLanguageSettings can be called again later to refresh
 * every label after the stored index changes. Text picks a per-language method by index, and each
 * of those maps an Element to a fixed string. Both levels fall back to an empty string when
 * nothing matches.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake. It stays null until this component has woken, and a second
    /// instance in a scene would overwrite it.
    /// </summary>
    public static LanguageManager i;

    /// <summary>
    /// Keys for the ten labels. Each language method needs a branch for every member, or that label
    /// comes out empty in that language.
    /// </summary>
    enum Element
    {
        DepthText, BucketText, FishPriceText, TapToPlayText,
        TrophyRoomText, SettingsText, InstructionsText,
        InstructionsLongText, PausedText, ExitText
    }

    /// <summary>
    /// InitLanguage runs before the labels are read, so whatever it prepares is in place when
    /// LoadLanguageSettings runs.
    /// </summary>
    void Awake()
    {
        i = this;
        LocalizationManager.i.InitLanguage();
        LoadLanguageSettings();
    }

    /// <summary>
    /// Reads the stored index once and sets all ten labels from it. When nothing has been stored
    /// the index defaults to 0, so a first launch shows English.
    /// </summary>
    public void LoadLanguageSettings()
    {
        int index = PlayerPrefsManager.i.GetLanguage();
        TextManager.i.SetDepthText(Text(index, Element.DepthText));
        TextManager.i.SetBucketText(Text(index, Element.BucketText));
        TextManager.i.SetFishPriceText(Text(index, Element.FishPriceText));
        TextManager.i.SetTapToPlayText(Text(index, Element.TapToPlayText));
        TextManager.i.SetTrophyRoomText(Text(index, Element.TrophyRoomText));
        TextManager.i.SetSettingsText(Text(index, Element.SettingsText));
        TextManager.i.SetInstructionsText(Text(index, Element.InstructionsText));
        TextManager.i.SetInstructionsLongText(Text(index, Element.InstructionsLongText));
        TextManager.i.SetPausedText(Text(index, Element.PausedText));
        TextManager.i.SetExitText(Text(index, Element.ExitText));
    }

    /// <summary>
    /// Maps the stored index to a language: 0 English, 1 German, 2 Spanish, 3 French, 4 Italian, 5
    /// Portuguese, 6 Russian. Adding a language takes a new branch here, a new method with every
    /// Element, and a matching value passed to SetLanguage.
    /// </summary>
    private string Text(int index, Element element)
    {
        if (index == 0) return English(element);
        if (index == 1) return German(element);
        if (index == 2) return Spanish(element);
        if (index == 3) return French(element);
        if (index == 4) return Italian(element);
        if (index == 5) return Portuguese(element);
        if (index == 6) return Russian(element);

        // Any index outside 0 to 6, such as 7 or -1, blanks every label instead of throwing.
        return "";
    }

    /// <summary>
    /// English strings for each element. All the language methods share this branch order and the
    /// empty-string fallback.
    /// </summary>
    private string English(Element element)
    {
        if (element == Element.DepthText) return "DEPTH";
        if (element == Element.BucketText) return "BUCKET SIZE";
        if (element == Element.FishPriceText) return "FISH PRICE";
        if (element == Element.TapToPlayText) return "TAP TO PLAY";
        if (element == Element.TrophyRoomText) return "TROPHY ROOM";
        if (element == Element.SettingsText) return "SETTINGS";
        if (element == Element.InstructionsText) return "INSTRUCTIONS";
        // The only mixed-case English entry; every other English label is upper case.
        if (element == Element.InstructionsLongText) return "Catch as many fish and treasures as you can. Upgrade your net to catch even more fish, increase their price and reach deeper depths! Find more characters trapped in the ocean and fill in your trophy room.";
        if (element == Element.PausedText) return "PAUSED";
        if (element == Element.ExitText) return "EXIT?";

        return "";
    }

    /// <summary>
    /// German strings, selected by index 1.
    /// </summary>
    private string German(Element element)
    {
        if (element == Element.DepthText) return "TIEFE";
        if (element == Element.BucketText) return "KÜBELRÖSSE";
        if (element == Element.FishPriceText) return "FISCH PREIS";
        if (element == Element.TapToPlayText) return "BERÜHRE UM ZU SPIELEN";
        if (element == Element.TrophyRoomText) return "TROPHÄEN-RAUM";
        if (element == Element.SettingsText) return "EINSTELLUNGEN";
        if (element == Element.InstructionsText) return "ANWEISUNGEN";
        if (element == Element.InstructionsLongText) return "Fange möglichst viele Fische und Schätze. Verbessere dein Netz, um noch mehr Fische zu fangen, steigere ihren Preis und erreiche größere Tiefen! Finde weitere Figuren, die im Ozean gefangen sind und fülle deinen Trophäenraum.";
        if (element == Element.PausedText) return "ANGEHALTEN";
        if (element == Element.ExitText) return "BEENDEN?";

        return "";
    }

    /// <summary>
    /// Spanish strings, selected by index 2.
    /// </summary>
    private string Spanish(Element element)
    {
        if (element == Element.DepthText) return "PROFUNDIDAD";
        if (element == Element.BucketText) return "TAMAÑO\u00A0DEL\u00A0CUBO";
        if (element == Element.FishPriceText) return "PRECIO DE\u00A0PESCADO";
        if (element == Element.TapToPlayText) return "TOQUE PARA JUGAR";
        if (element == Element.TrophyRoomText) return "CUARTO DE TROFEOS";
        if (element == Element.SettingsText) return "AJUSTES";
        if (element == Element.InstructionsText) return "INSTRUCCIONES";
        if (element == Element.InstructionsLongText) return "Pesca y recoge todos los tesoros que puedas. Mejora la red para pescar todavía más peces, aumentar su precio y llegar todavía más lejos. Encuentra a los personajes atrapados en el mar e intenta llenar tu sala de trofeos.";
        if (element == Element.PausedText) return "PAUSA";
        if (element == Element.ExitText) return "¿SALIR?";

        return "";
    }

    /// <summary>
    /// French strings, selected by index 3.
    /// </summary>
    private string French(Element element)
    {
        if (element == Element.DepthText) return "PROFONDEUR";
        if (element == Element.BucketText) return "TAILLE\u00A0DU\u00A0GODET";
        if (element == Element.FishPriceText) return "PRIX DU\u00A0POISSON";
        if (element == Element.TapToPlayText) return "APPUYEZ POUR JOUER";
        if (element == Element.TrophyRoomText) return "SALLE DES TROPHÉES";
        if (element == Element.SettingsText) return "PARAMÈTRES";
        if (element == Element.InstructionsText) return "INSTRUCTIONS";
        // The non-breaking space before the exclamation mark keeps it from wrapping onto a line of
        // its own.
        if (element == Element.InstructionsLongText) return "Attrapez autant de poissons et de trésors que possible. Améliorez votre filet pour pêcher encore plus de poissons, augmenter leur prix et aller encore plus profondément\u00A0! Trouvez plus de personnages piégés dans l'océan et remplissez votre salle de trophées.";
        if (element == Element.PausedText) return "PAUSE";
        if (element == Element.ExitText) return "QUITTER?";

        return "";
    }

    /// <summary>
    /// Italian strings, selected by index 4.
    /// </summary>
    private string Italian(Element element)
    {
        if (element == Element.DepthText) return "PROFONDITÀ";
        if (element == Element.BucketText) return "DIMENSIONE DEL\u00A0SECCHIO";
        if (element == Element.FishPriceText) return "PREZZO DI\u00A0PESCE";
        if (element == Element.TapToPlayText) return "TOCCA PER GIOCARE";
        if (element == Element.TrophyRoomText) return "STANZA DEI TROFEI";
        if (element == Element.SettingsText) return "IMPOSTAZIONI";
        if (element == Element.InstructionsText) return "ISTRUZIONI";
        if (element == Element.InstructionsLongText) return "Cattura quanti più pesci e tesori puoi. Potenzia la tua rete per catturare ancora più pesci, aumentare il loro prezzo e arrivare ancora più in profondità! Trova altri personaggi intrappolati nell'oceano e riempi la tua sala dei trofei.";
        if (element == Element.PausedText) return "PAUSA";
        if (element == Element.ExitText) return "USCIRE?";

        return "";
    }

    /// <summary>
    /// Portuguese strings, selected by index 5.
    /// </summary>
    private string Portuguese(Element element)
    {
        if (element == Element.DepthText) return "PROFUNDIDADE";
        if (element == Element.BucketText) return "TAMANHO DO\u00A0BALDE";
        if (element == Element.FishPriceText) return "PREÇO DOS\u00A0PEIXES";
        if (element == Element.TapToPlayText) return "TOQUE PARA JOGAR";
        if (element == Element.TrophyRoomText) return "SALA DE TROFÉUS";
        if (element == Element.SettingsText) return "DEFINIÇÕES";
        if (element == Element.InstructionsText) return "INSTRUÇÕES";
        if (element == Element.InstructionsLongText) return "Pegue o maior número possível de peixes e tesouros. Atualize sua rede para capturar ainda mais peixes, aumentar o preço e ir mais fundo no mar! Encontre mais personagens presos no oceano e encha sua sala de troféus.";
        if (element == Element.PausedText) return "PAUSADO";
        if (element == Element.ExitText) return "SAIR?";

        return "";
    }

    /// <summary>
    /// Russian strings, selected by index 6.
    /// </summary>
    private string Russian(Element element)
    {
        if (element == Element.DepthText) return "ГЛУБИНА";
        if (element == Element.BucketText) return "РАЗМЕР\u00A0КОВША";
        if (element == Element.FishPriceText) return "РЫБНАЯ\u00A0ЦЕНА";
        if (element == Element.TapToPlayText) return "НАЖМИТЕ, ЧТОБЫ ИГРАТЬ";
        if (element == Element.TrophyRoomText) return "ТРОФЕЙНАЯ КОМНАТА";
        if (element == Element.SettingsText) return "НАСТРОЙКИ";
        if (element == Element.InstructionsText) return "ИНСТРУКЦИИ";
        if (element == Element.InstructionsLongText) return "Поймай как можно больше рыбы и сокровищ. Модернизируйте свою сеть, чтобы ловить еще больше рыбы, повысить ее цену и достигать более глубоких глубин! Найдите больше персонажей, запертых в океане, и заполните свою комнату трофеев.";
        if (element == Element.PausedText) return "ПАУЗА";
        if (element == Element.ExitText) return "ВЫЙТИ?";

        return "";
    }
}
