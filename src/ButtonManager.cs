/*
 * Handles the shop, menu and window buttons and the hardware back key, through a singleton reached
 * as i. Purchases and trophy claims read and change saved values in PlayerPrefsManager, then
 * refresh labels through TextManager and show a pooled text with the amount spent. The window in
 * front is tracked in windowState, which lets the back key and app pause pick an action.
 * GameController's game state and Time.timeScale are switched together whenever play is paused or
 * resumed. Update rechecks the three upgrade buttons every frame against the current score.
 */
using DragonBones;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other objects can use it from their Start onward; a second instance
    /// would overwrite it.
    /// </summary>
    public static ButtonManager i;

    /// <summary>
    /// The window currently in front, where Default means no dialog is open;
    /// OnHardwareBackButtonClick and OnApplicationPause branch on it.
    /// </summary>
    enum Window
    {
        Default,
        Settings,
        Instructions,
        TrophyRoom,
        Pause,
        Exit
    }

    Window windowState;
    // The window that settings opened over, which closing them returns to.
    Window windowBelowSettings;

    /// <summary>
    /// Each upgrade has a live button and a deactivated twin object, which the toggle methods show
    /// while the upgrade can't be bought.
    /// </summary>
    [SerializeField] Button bucketButton;
    [SerializeField] Button depthButton;
    [SerializeField] Button priceButton;
    [SerializeField] Button bucketDeactivatedButton;
    [SerializeField] Button depthDeactivatedButton;
    [SerializeField] Button priceDeactivatedButton;

    private void Awake()
    {
        i = this;

        windowState = Window.Default;
    }

    void Start()
    {
        // Upgrades at their cap (depth level 40, bucket value 30, fish price value 50) start
        // disabled; the toggles and the purchase handlers check the same caps.
        if (PlayerPrefsManager.i.GetDepthLevel().Equals(40))
        {
            depthButton.interactable = false;
        }
        if (PlayerPrefsManager.i.GetBucketValue().Equals(30))
        {
            bucketButton.interactable = false;
        }
        if (PlayerPrefsManager.i.GetFishPriceValue().Equals(50))
        {
            priceButton.interactable = false;
        }
        ToggleBucketButton();
        ToggleDepthButton();
        TogglePriceButton();
    }

    /// <summary>
    /// Update keeps running while timeScale is 0, so the back key still works when paused and the
    /// upgrade buttons follow every score change within a frame.
    /// </summary>
    private void Update()
    {
        OnHardwareBackButtonClick();
        ToggleBucketButton();
        ToggleDepthButton();
        TogglePriceButton();
    }

    public void OnSpeedLoadButtonClick()
    {
        Hook.i.SpeedUpFishLoadTime();
    }

    /// <summary>
    /// Disabled when the bucket price exceeds the total score or the bucket value is 30, otherwise
    /// enabled. Example: score 100 and price 120 disable it; once the score reaches 120, the next
    /// Update enables it, since the test is &lt;=.
    /// </summary>
    void ToggleBucketButton()
    {
        if (PlayerPrefsManager.i.GetBucketPrice() > PlayerPrefsManager.i.GetTotalScore() || PlayerPrefsManager.i.GetBucketValue().Equals(30))
        {
            bucketButton.interactable = false;
            bucketDeactivatedButton.gameObject.SetActive(true);
        }
        else if (PlayerPrefsManager.i.GetBucketPrice() <= PlayerPrefsManager.i.GetTotalScore())
        {
            bucketButton.interactable = true;
            bucketDeactivatedButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same rule as ToggleBucketButton, with the depth price and the level-40 cap.
    /// </summary>
    void ToggleDepthButton()
    {
        if (PlayerPrefsManager.i.GetDepthPrice() > PlayerPrefsManager.i.GetTotalScore() || PlayerPrefsManager.i.GetDepthLevel().Equals(40))
        {
            depthButton.interactable = false;
            depthDeactivatedButton.gameObject.SetActive(true);
        }
        else if (PlayerPrefsManager.i.GetDepthPrice() <= PlayerPrefsManager.i.GetTotalScore())
        {
            depthButton.interactable = true;
            depthDeactivatedButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same rule, with the fish price upgrade's price and the cap of 50.
    /// </summary>
    void TogglePriceButton()
    {
        if (PlayerPrefsManager.i.GetFishPricePrice() > PlayerPrefsManager.i.GetTotalScore() || PlayerPrefsManager.i.GetFishPriceValue().Equals(50))
        {
            priceButton.interactable = false;
            priceDeactivatedButton.gameObject.SetActive(true);
        }
        else if (PlayerPrefsManager.i.GetFishPricePrice() <= PlayerPrefsManager.i.GetTotalScore())
        {
            priceButton.interactable = true;
            priceDeactivatedButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Buys one depth level if the score covers the current price and the level is below 40. Too
    /// little money plays a sound; being at the cap does nothing.
    /// </summary>
    public void OnDepthButtonClick()
    {
        if (PlayerPrefsManager.i.GetTotalScore() >= PlayerPrefsManager.i.GetDepthPrice())
        {
            if (!PlayerPrefsManager.i.GetDepthLevel().Equals(40))
            {
                SoundManager.i.PlayItemPurchasedSound();
                PlayerPrefsManager.i.AddDepthLevel();
                PlayerPrefsManager.i.AddDepthValue();
                // The price is spent before it is raised, and the popup below shows that same
                // unraised price, so AddDepthPrice must stay after both.
                PlayerPrefsManager.i.RemoveTotalScore(PlayerPrefsManager.i.GetDepthPrice());

                // Takes an inactive text from the pool, places it at this button's fixed local
                // position, activates it and sets the amount spent.
                GameObject obj = Pooler.i.GetInactiveObjFromList(Pooler.i.RemoveScoreList);
                obj.GetComponent<RectTransform>().localPosition = new Vector3(0, 114, 0);
                obj.SetActive(true);
                obj.GetComponent<RemoveScoreText>().SetText(PlayerPrefsManager.i.GetDepthPrice());

                PlayerPrefsManager.i.AddDepthPrice();

                // Labels refresh only after every saved value has changed, so they show the new
                // score, level and next price.
                TextManager.i.SetTotalScoreText();
                TextManager.i.SetDepthValue();
                TextManager.i.SetDepthPrice();

                // Reaching 40 with this purchase disables the button at once instead of waiting
                // for the next Update.
                if (PlayerPrefsManager.i.GetDepthLevel().Equals(40))
                {
                    depthButton.interactable = false;
                    return;
                }
            }
        }
        else
        {
            SoundManager.i.PlayNotEnoughMoneySound();
        }
    }

    /// <summary>
    /// Same flow as OnDepthButtonClick for the bucket, capped at 30; a score below the price leaves
    /// everything unchanged.
    /// </summary>
    public void OnBucketButtonClick()
    {
        if (PlayerPrefsManager.i.GetTotalScore() >= PlayerPrefsManager.i.GetBucketPrice())
        {
            if (!PlayerPrefsManager.i.GetBucketValue().Equals(30))
            {
                SoundManager.i.PlayItemPurchasedSound();
                PlayerPrefsManager.i.AddBucketValue();
                // The actual bucket value is set equal to the bucket value just raised.
                PlayerPrefsManager.i.SetBucketActualValue(PlayerPrefsManager.i.GetBucketValue());
                PlayerPrefsManager.i.RemoveTotalScore(PlayerPrefsManager.i.GetBucketPrice());

                GameObject obj = Pooler.i.GetInactiveObjFromList(Pooler.i.RemoveScoreList);
                obj.GetComponent<RectTransform>().localPosition = new Vector3(-340, 80, 0);
                obj.SetActive(true);
                obj.GetComponent<RemoveScoreText>().SetText(PlayerPrefsManager.i.GetBucketPrice());

                // Raised only after spending and showing the old price, as in the depth purchase.
                PlayerPrefsManager.i.AddBucketPrice();

                TextManager.i.SetTotalScoreText();
                TextManager.i.SetBucketValue();
                TextManager.i.SetBucketPrice();
                TextManager.i.SetBucketActualValue();

                if (PlayerPrefsManager.i.GetBucketValue().Equals(30))
                {
                    bucketButton.interactable = false;
                }
            }
        }
    }

    /// <summary>
    /// Same flow for the fish price upgrade, capped at 50; only the total score and next price
    /// labels are refreshed.
    /// </summary>
    public void OnFishPriceClick()
    {
        if (PlayerPrefsManager.i.GetTotalScore() >= PlayerPrefsManager.i.GetFishPricePrice())
        {
            if (!PlayerPrefsManager.i.GetFishPriceValue().Equals(50))
            {
                SoundManager.i.PlayItemPurchasedSound();
                PlayerPrefsManager.i.AddFishPriceValue();
                PlayerPrefsManager.i.RemoveTotalScore(PlayerPrefsManager.i.GetFishPricePrice());

                GameObject obj = Pooler.i.GetInactiveObjFromList(Pooler.i.RemoveScoreList);
                obj.GetComponent<RectTransform>().localPosition = new Vector3(340, 80, 0);
                obj.SetActive(true);
                obj.GetComponent<RemoveScoreText>().SetText(PlayerPrefsManager.i.GetFishPricePrice());

                PlayerPrefsManager.i.AddFishPricePrice();

                TextManager.i.SetTotalScoreText();
                TextManager.i.SetFishPricePrice();

                if (PlayerPrefsManager.i.GetFishPriceValue().Equals(50))
                {
                    priceButton.interactable = false;
                    return;
                }
            }
        }
        else
        {
            SoundManager.i.PlayNotEnoughMoneySound();
        }
    }

    public void OnDeactivatedButtonClick()
    {
        SoundManager.i.PlayNotEnoughMoneySound();
    }

    public void OnFishButtonClick()
    {
        SoundManager.i.PlayClickSound();

        // Opening and closing the trophy room both call TrophyRoomActivate; only the windowState
        // set differs between the two handlers.
        UiManager.i.TrophyRoomActivate();
        windowState = Window.TrophyRoom;
    }


    public void OnTrophyRoomBackButtonClick()
    {
        SoundManager.i.PlayClickSound();

        UiManager.i.TrophyRoomActivate();
        windowState = Window.Default;
    }

    /// <summary>
    /// Expects the trophy's children in a fixed order: 0 the locked overlay, 1 the image whose
    /// sprite name keys the saved trophy data, 3 the reward text.
    /// </summary>
    public void OnFishTrophyButtonClick(GameObject gObj)
    {
        Sprite sprite = gObj.transform.GetChild(1).gameObject.GetComponent<Image>().sprite;
        GameObject textObj = gObj.transform.GetChild(3).gameObject;
        GameObject lockedObj = gObj.transform.GetChild(0).gameObject;

        // Acts only on a trophy that is unlocked (1) and not yet claimed (0); any other click is
        // ignored, so a claimed trophy can't pay twice.
        if (PlayerPrefsManager.i.GetFishTrophyClaimed(sprite.name).Equals(0))
        {
            if (PlayerPrefsManager.i.GetFishTrophyUnlocked(sprite.name).Equals(1))
            {
                SoundManager.i.PlayMoneyCountSound();
                PlayerPrefsManager.i.SetFishTrophyClaimed(sprite.name);
                // Lowers the saved count of unlocked, unclaimed trophies that FishButton reads for
                // its warning; once it reaches zero, WarningSignActivate runs below.
                PlayerPrefsManager.i.RemoveFishTrophyUnlockedCount();
                // The reward is looked up by sprite name in PriceManager and shown as "+amount$".
                PlayerPrefsManager.i.AddTotalScore(PriceManager.i.GetPriceFromTrophy(sprite.name));
                TextManager.i.SetTotalScoreText();
                textObj.GetComponent<TextMeshProUGUI>().text = "+" + PriceManager.i.GetPriceFromTrophy(sprite.name).ToString() + "$";
                textObj.SetActive(true);
                lockedObj.SetActive(false);

                if (PlayerPrefsManager.i.GetFishTrophyUnlockedCount().Equals(0))
                {
                    UiManager.i.WarningSignActivate();
                }
                
            }
        }
    }

    public void OnPauseButtonClick()
    {
        SoundManager.i.PlayClickSound();

        // Game state, window and timeScale change together; timeScale 0 stops scaled time while
        // Update keeps handling input.
        GameController.i.SetGameState(GameController.GameState.Paused);
        windowState = Window.Pause;

        Time.timeScale = 0;

        UiManager.i.PauseWindowActivate();

    }

    /// <summary>
    /// Undoes OnPauseButtonClick; the back key also reaches it when the pause window is in front.
    /// </summary>
    public void OnPauseBackButtonClick()
    {
        GameController.i.SetGameState(GameController.GameState.Running);
        windowState = Window.Default;
        Time.timeScale = 1;

        SoundManager.i.PlayClickSound();

        UiManager.i.PauseWindowActivate();
    }

    public void OnSettingsButtonClick()
    {
        SoundManager.i.PlayClickSound();

        // Only a running game is paused, so opening settings from the main menu or the pause
        // window leaves the state as it is.
        if (GameController.i.GetGameState().Equals(GameController.GameState.Running))
        {
            GameController.i.SetGameState(GameController.GameState.Paused);
            Time.timeScale = 0;
        }
        // Remembered so closing settings returns to the same window.
        windowBelowSettings = windowState;
        windowState = Window.Settings;
        UiManager.i.SettingsWindowActivate();
    }

    public void OnSettingsXButtonClick()
    {
        SoundManager.i.PlayClickSound();

        // Closing settings resumes play when they paused it; over the pause window, the pause
        // stays.
        if (GameController.i.GetGameState().Equals(GameController.GameState.Paused) && !windowBelowSettings.Equals(Window.Pause))
        {
            GameController.i.SetGameState(GameController.GameState.Running);
            Time.timeScale = 1;
        }
        // Example: settings opened over Pause go back to Pause, so the next back press closes the
        // pause window.
        windowState = windowBelowSettings;
        UiManager.i.SettingsWindowActivate();
    }

    public void OnChangeHeadButtonClick()
    {
        SoundManager.i.PlayClickSound();
        GameController.i.ChagneFishermanHead();
    }

    public void OnInstructionsButtonClick()
    {
        SoundManager.i.PlayClickSound();

        // Instructions are treated as opened from settings: closing them sets windowState back to
        // Settings, not Default.
        windowState = Window.Instructions;
        UiManager.i.InstructionsWindowActivate();
    }

    public void OnInstructionsXButtonClick()
    {
        SoundManager.i.PlayClickSound();

        windowState = Window.Settings;
        UiManager.i.InstructionsWindowActivate();
    }

    public void OnQuitYesClick()
    {
        SoundManager.i.PlayClickSound();
        Application.Quit();
    }

    public void OnQuitNoClick()
    {
        SoundManager.i.PlayClickSound();

        // From the main menu the dialog just closes; from a paused game play also resumes. In the
        // running state only windowState is reset.
        if (GameController.i.GetGameState().Equals(GameController.GameState.MainMenu))
        {
            UiManager.i.ExitWindowActivate();
        }
        else if (GameController.i.GetGameState().Equals(GameController.GameState.Paused))
        {
            Time.timeScale = 1;
            UiManager.i.ExitWindowActivate();
            GameController.i.SetGameState(GameController.GameState.Running);
        }

        windowState = Window.Default;
    }

    /// <summary>
    /// Unity calls this with true when the app is paused and false when it resumes; the flag isn't
    /// read. After the first call sets Paused and Pause, the second no longer matches.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (GameController.i.GetGameState().Equals(GameController.GameState.Running) && windowState.Equals(Window.Default))
        {
            OnPauseButtonClick();
        }
    }

    void OnHardwareBackButtonClick()
    {
        // Unity reports Android's back key as KeyCode.Escape; GetKeyDown is true only in the frame
        // of the press, so each press runs one action chosen by game state and windowState.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameController.i.GetGameState().Equals(GameController.GameState.MainMenu))
            {
                // In the main menu, back with nothing open asks to quit; otherwise it closes
                // whichever window is in front.
                if (windowState.Equals(Window.Default))
                {
                    windowState = Window.Exit;
                    UiManager.i.ExitWindowActivate();
                }
                else
                if (windowState.Equals(Window.Exit))
                {
                    OnQuitNoClick();
                }
                else
                if (windowState.Equals(Window.Instructions))
                {
                    OnInstructionsXButtonClick();
                }
                else
                if (windowState.Equals(Window.Pause))
                {
                    OnPauseBackButtonClick();
                }
                else
                if (windowState.Equals(Window.Settings))
                {
                    OnSettingsXButtonClick();
                }
                else
                if (windowState.Equals(Window.TrophyRoom))
                {
                    OnTrophyRoomBackButtonClick();
                }
            }
            else
            if (GameController.i.GetGameState().Equals(GameController.GameState.Running))
            {
                // While playing, back acts only with no dialog open. It pauses and opens the exit
                // dialog directly, so OnQuitNoClick later finds Paused and resumes.
                if (windowState.Equals(Window.Default))
                {
                    GameController.i.SetGameState(GameController.GameState.Paused);
                    windowState = Window.Exit;
                    UiManager.i.ExitWindowActivate();
                    Time.timeScale = 0;
                }
            }
            else
            if (GameController.i.GetGameState().Equals(GameController.GameState.Paused))
            {
                // A paused game whose windowState is Default ignores the key.
                if (windowState.Equals(Window.Exit))
                {
                    OnQuitNoClick();
                }
                else
                if (windowState.Equals(Window.Instructions))
                {
                    OnInstructionsXButtonClick();
                }
                else
                if (windowState.Equals(Window.Pause))
                {
                    OnPauseBackButtonClick();
                }
                else
                if (windowState.Equals(Window.Settings))
                {
                    OnSettingsXButtonClick();
                }
                else
                if (windowState.Equals(Window.TrophyRoom))
                {
                    OnTrophyRoomBackButtonClick();
                }
            }
        }
    }
}
