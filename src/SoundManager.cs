/*
 * Plays game audio through three sources: one for one-shot effects, one for the water ambience,
 * and one for the casting, fishing and pulling sounds. Each play is gated by the sound setting
 * read from PlayerPrefsManager, where 1 means on and 0 means off. StopSounds silences all three
 * sources only when the setting is 0. PlaySounds restarts the ambience that fits the current
 * GameController fishing state only when the setting is 1.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager i;

    [SerializeField] private AudioSource audioPlayer;
    [SerializeField] private AudioSource waterPlayer;
    [SerializeField] private AudioSource fishingPlayer;
    
    public AudioClip moneyCountSound;
    public AudioClip notEnoughMoneySound;
    public AudioClip fishOnHookSound;
    public AudioClip fishingSound;
    public AudioClip pullingSound;
    public AudioClip clickSound;
    public AudioClip baitCastingSound;
    public AudioClip itemPurchaseSound;

    private void Awake()
    {
        i = this;
    }

    public void StopSounds()
    {
        // Checks for 0 itself, so a call made while sound is on does nothing.
        if (PlayerPrefsManager.i.IsSoundOn().Equals(0))
        {
            audioPlayer.Stop();
            waterPlayer.Stop();
            fishingPlayer.Stop();
        }
    }

    public void PlaySounds()
    {
        // Fishing states other than the three checked here start nothing. Each branch calls
        // PlayWaterSound, which restarts the water from its beginning even if it was already
        // playing.
        if (PlayerPrefsManager.i.IsSoundOn().Equals(1))
        {
            if (GameController.i.GetFishingState().Equals(GameController.FishingState.BaitCasting))
            {
                PlayWaterSound(); 
            }
            else if (GameController.i.GetFishingState().Equals(GameController.FishingState.Fishing))
            {
                PlayWaterSound(); 
                PlayFishingSound(); 
                
            }
            else if (GameController.i.GetFishingState().Equals(GameController.FishingState.Pulling))
            {
                PlayWaterSound(); 
                PlayPullingSound(); 
            }
        }
    }

    public void PlayClickSound()
    {
        if (PlayerPrefsManager.i.IsSoundOn().Equals(1))
        {
            audioPlayer.PlayOneShot(clickSound);
        }
    }
    
    public void PlayMoneyCountSound()
    {
        if (PlayerPrefsManager.i.IsSoundOn().Equals(1))
        {
            audioPlayer.PlayOneShot(moneyCountSound);
        }
    }

    public void PlayNotEnoughMoneySound()
    {
        if (PlayerPrefsManager.i.IsSoundOn().Equals(1))
        {
            audioPlayer.PlayOneShot(notEnoughMoneySound);
        }
    }
    
    public void PlayFishOnHookSound()
    {
        if (PlayerPrefsManager.i.IsSoundOn().Equals(1))
        {
            audioPlayer.PlayOneShot(fishOnHookSound);
        }
    }

    public void PlayBaitCastingSound()
    {
        if (PlayerPrefsManager.i.IsSoundOn().Equals(1))
        {
            // Stop ends any looping fishing or pulling clip first. PlayOneShot does not use loop
            // or the assigned clip, so the cast plays once on a source that is otherwise silent.
            fishingPlayer.Stop();
            fishingPlayer.loop = false;
            fishingPlayer.PlayOneShot(baitCastingSound);
        }
    }
    public void PlayFishingSound()
    {
        if (PlayerPrefsManager.i.IsSoundOn().Equals(1))
        {
            // All three fishing sounds share one source, so starting this loop replaces a pulling
            // loop or a cast sound; it plays until another call on the fishing source stops it.
            fishingPlayer.Stop();
            fishingPlayer.loop = true;
            fishingPlayer.clip = fishingSound;
            fishingPlayer.Play();
        }
    }
    public void PlayPullingSound()
    {
        if (PlayerPrefsManager.i.IsSoundOn().Equals(1))
        {
            fishingPlayer.Stop();
            fishingPlayer.loop = true;
            fishingPlayer.clip = pullingSound;
            fishingPlayer.Play();
        }
    }

    public void StopFishingPlayer()
    {
        // Unlike the Play methods it ignores the sound setting, so it always stops the source.
        fishingPlayer.Stop();
    }

    public void PlayItemPurchasedSound()
    {
        if (PlayerPrefsManager.i.IsSoundOn().Equals(1))
        {
            // The 0.4 scales this effect to 40% of the source's volume.
            audioPlayer.PlayOneShot(itemPurchaseSound, 0.4f);
        }
    }
    
    public void PlayWaterSound()
    {
        if (PlayerPrefsManager.i.IsSoundOn().Equals(1))
        {
            // Plays whatever clip is assigned to this source in the Inspector; the source's own
            // settings decide whether it loops.
            waterPlayer.Play();
        }
    }
    
    public void StopWaterSound()
    {
        waterPlayer.Stop();
    }
}
