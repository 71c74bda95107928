/*
 * Plays, stops and crossfades two music loops, one for the main menu and one for fishing, gated on
 * the music flag in player preferences. Each Play...Loop method first triggers the animator fades,
 * then restarts its AudioSource only if music is on. ToggleMusic reapplies the current flag to the
 * sources.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public static MusicManager i;

    [SerializeField] private AudioSource mainLoopMainMenuMusic;
    [SerializeField] private AudioSource mainLoopFishingMusic;

    [SerializeField] private Animator animatorMainMemuMusic;
    [SerializeField] private Animator animatorFishingMusic;

    void Awake()
    {
        i = this;
    }

    public void ToggleMusic()
    {
        // Reads the flag as already stored. It mirrors whatever value was saved before the call
        // and does not flip it.
        if (PlayerPrefsManager.i.IsMusicOn().Equals(1))
        {
            // Menu music also covers the Pulling and BoardingCatch fishing states. Every other
            // state gets the fishing loop.
            if (GameController.i.GetGameState().Equals(GameController.GameState.MainMenu)
                || (GameController.i.GetFishingState().Equals(GameController.FishingState.Pulling)
                || GameController.i.GetFishingState().Equals(GameController.FishingState.BoardingCatch)))
            {
                mainLoopMainMenuMusic.Play();
            }
            else
            {
                mainLoopFishingMusic.Play();
                // The fishing loop's volume is set to 0.2 only on this path.
                mainLoopFishingMusic.volume = 0.2f;
            }
        }
        else
        {
            mainLoopMainMenuMusic.Stop();
            mainLoopFishingMusic.Stop();
        }
    }

    public void PlayMainMenuMusicLoop()
    {
        PlayMainMenuMusicAnimation();
        if (PlayerPrefsManager.i.IsMusicOn().Equals(1))
        {
            // Calling Stop before Play restarts the clip from its start, even if it was already
            // playing.
            mainLoopMainMenuMusic.Stop();
            mainLoopMainMenuMusic.Play();
        }
    }

    public void PlayMainMenuMusicAnimation()
    {
        animatorFishingMusic.Play("FadeOutMusic2");
        animatorMainMemuMusic.Play("FadeInMusic1");
    }

    public void PlayFishingMusicLoop()
    {
        PlayFishingMusicAnimation();
        if (PlayerPrefsManager.i.IsMusicOn().Equals(1))
        {
            mainLoopFishingMusic.Stop();
            mainLoopFishingMusic.Play();
        }
    }

    public void PlayFishingMusicAnimation()
    {
        animatorMainMemuMusic.Play("FadeOutMusic1");
        animatorFishingMusic.Play("FadeInMusic2");
    }
}
