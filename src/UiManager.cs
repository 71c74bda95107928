/*
 * Singleton holding the UI panels; each public method toggles one panel by setting it to the
 * opposite of its current state, so calling the same method twice restores the original state.
 */
using UnityEngine;

public class UiManager : MonoBehaviour
{
    public static UiManager i;

    [SerializeField]
    private GameObject MainMenu;

    [SerializeField]
    private GameObject PauseButton;

    [SerializeField]
    private GameObject TrophyRoom;

    [SerializeField]
    private GameObject WarningSign;

    [SerializeField]
    private GameObject PauseWindow;

    [SerializeField]
    private GameObject SettingsWindow;

    [SerializeField]
    private GameObject InstructionsWindow;

    [SerializeField]
    private GameObject ExitWindow;

    [SerializeField]
    private GameObject SpeedLoadTimeButton;

    void Awake()
    {
        i = this;
    }

    public void ActivateSpeedLoadTimeButton()
    {
        // activeInHierarchy is false while any parent is hidden, so under an inactive parent this
        // turns the panel on even if it is already active itself.
        SpeedLoadTimeButton.SetActive(!SpeedLoadTimeButton.activeInHierarchy);
    }
    public void MainMenuActive()
    {
        // The main menu and pause button flip together, so they stay opposite if they start
        // opposite.
        MainMenu.SetActive(!MainMenu.activeInHierarchy);
        PauseButton.SetActive(!PauseButton.activeInHierarchy);
    }

    public void TrophyRoomActivate()
    {
        TrophyRoom.SetActive(!TrophyRoom.activeInHierarchy);
    }

    public void WarningSignActivate()
    {
        WarningSign.SetActive(!WarningSign.activeInHierarchy);
    }

    public void PauseWindowActivate()
    {
        PauseWindow.SetActive(!PauseWindow.activeInHierarchy);
    }

    public void SettingsWindowActivate()
    {
        SettingsWindow.SetActive(!SettingsWindow.activeInHierarchy);
    }

    public void InstructionsWindowActivate()
    {
        InstructionsWindow.SetActive(!InstructionsWindow.activeInHierarchy);
    }

    public void ExitWindowActivate()
    {
        ExitWindow.SetActive(!ExitWindow.activeInHierarchy);
    }
}
