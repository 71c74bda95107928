/*
 * Starts play from the main menu: sets the Running state, calls UiManager.MainMenuActive and stops
 * the button's animator.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour
{
    [SerializeField] private Animator animator;

    public static PlayButton i;

    private void Awake()
    {
        i = this;
    }

    public void OnButtonClick()
    {
        GameController.i.SetGameState(GameController.GameState.Running);
        UiManager.i.MainMenuActive();

        animator.enabled = false;
    }
}
