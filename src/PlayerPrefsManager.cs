/*
 * Wraps Unity PlayerPrefs in typed getters and setters for saved progress: depth, bucket, fish
 * price, score, sound and music flags, trophies and language. Each getter and its Add or Remove
 * counterpart pass the same default, so a key that was never saved reads and increments from that
 * default. The three price getters turn a stored purchase count into a price by looking it up in
 * PriceManager's lists. ResetAllPreferences writes starting values for every key, including twenty
 * numbered trophy slots.
 */
using System.Linq;
using UnityEngine;

public class PlayerPrefsManager
{
    private static PlayerPrefsManager instance;

    /// <summary>
    /// Creates the instance on first access. It is a plain class, so no scene object is needed.
    /// </summary>
    public static PlayerPrefsManager i
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerPrefsManager();
            }

            return instance;
        }
    }

    /// <summary>
    /// Stored key strings. Changing one leaves existing saves under the old name, so those values
    /// fall back to their defaults.
    /// </summary>
    private static class Key
    {
        public const string DepthLevel = "DepthLevel";
        public const string DepthValue = "DepthValue";
        public const string DepthPrice = "DepthPrice";
        public const string SoundOn = "SoundOn";
        public const string MusicOn = "MusicOn";
        public const string TotalScore = "TotalScore";
        public const string BucketValue = "BucketValue";
        public const string BucketPrice = "BucketPrice";
        public const string BucketActualValue = "BucketActualValue";
        public const string FishPriceValue = "FishPriceValue";
        public const string FishPricePrice = "FishPricePrice";
        public const string FishTrophyUnlocked = "FishTrophyUnlocked";
        public const string FishTrophyClaimed = "FishTrophyClaimed";
        /// <summary>
        /// The stored string differs from the constant's name. The constant can be renamed freely,
        /// but the string must stay the same to keep saved counts.
        /// </summary>
        public const string FishTrophyUnlockedCount = "FishTrophyUnlockedWarning";
        public const string LanguageIdx = "languageIdx";
    }

    public void ResetAllPreferences()
    {
        SetDepthLevel(1);
        // Depth value starts at GameController's increment, but the getters fall back to 25 when
        // the key is missing. The two starting points agree only if that increment is 25.
        SetDepthValue(GameController.i.depthIncreaseValue);
        SetDepthPrice(1);
        SetSoundOn();
        SetMusicOn();
        SetTotalScore(200);
        SetBucketValue(3);
        SetBucketPrice(1);
        SetBucketActualValue(3);
        SetFishPriceValue(0);
        SetFishPricePrice(1);
        SetLanguage(0);

        // Trophy keys are the prefix plus the number: i = 7 gives FishTrophyUnlocked7 and
        // FishTrophyClaimed7. Only slots 1 to 20 are cleared.
        for (int i = 1; i <= 20; i++)
        {
            PlayerPrefsManager.i.SetFishTrophyLocked(i.ToString());
            PlayerPrefsManager.i.SetFishTrophyUnClaimed(i.ToString());
        }
        SetFishTrophyUnlockedCount(0);
    }

    public void SetDepthLevel(int level)
    {
        PlayerPrefs.SetInt(Key.DepthLevel, level);
    }

    public void AddDepthLevel()
    {
        PlayerPrefs.SetInt(Key.DepthLevel, PlayerPrefs.GetInt(Key.DepthLevel, 1) + 1);
    }

    public int GetDepthLevel()
    {
        return PlayerPrefs.GetInt(Key.DepthLevel, 1);
    }

    public void SetDepthValue(int value)
    {
        PlayerPrefs.SetInt(Key.DepthValue, value);
    }

    public void AddDepthValue()
    {
        // Each call adds GameController's increment. With 25 stored and an increment of 25, the
        // result is 50.
        PlayerPrefs.SetInt(Key.DepthValue, PlayerPrefs.GetInt(Key.DepthValue, 25) + GameController.i.depthIncreaseValue);
    }

    public int GetDepthValue()
    {
        return PlayerPrefs.GetInt(Key.DepthValue, 25);
    }

    public void SetDepthPrice(int price)
    {
        PlayerPrefs.SetInt(Key.DepthPrice, price);
    }

    public void AddDepthPrice()
    {
        PlayerPrefs.SetInt(Key.DepthPrice, PlayerPrefs.GetInt(Key.DepthPrice, 1) + 1);
    }

    /// <summary>
    /// The stored value is a purchase iteration, not a price: with 3 stored, the entry whose
    /// Iteration is 3 supplies the price. If no entry matches, FirstOrDefault yields 0.
    /// </summary>
    public int GetDepthPrice()
    {
        return PriceManager.i.depthPurchases.Where(i => i.Iteration.Equals(PlayerPrefs.GetInt(Key.DepthPrice, 1))).Select(p => p.Price).FirstOrDefault();
    }

    public void SetBucketValue(int value)
    {
        PlayerPrefs.SetInt(Key.BucketValue, value);
    }

    public void AddBucketValue()
    {
        PlayerPrefs.SetInt(Key.BucketValue, PlayerPrefs.GetInt(Key.BucketValue, 3) + 1);
    }

    public int GetBucketValue()
    {
        return PlayerPrefs.GetInt(Key.BucketValue, 3);
    }

    public void SetBucketPrice(int value)
    {
        PlayerPrefs.SetInt(Key.BucketPrice, value);
    }

    public void AddBucketPrice()
    {
        PlayerPrefs.SetInt(Key.BucketPrice, PlayerPrefs.GetInt(Key.BucketPrice, 1) + 1);
    }

    public int GetBucketPrice()
    {
        // Same lookup as GetDepthPrice, against the bucket size purchase list.
        return PriceManager.i.bucketSizePurchases.Where(i => i.Iteration.Equals(PlayerPrefs.GetInt(Key.BucketPrice, 1))).Select(p => p.Price).FirstOrDefault();
    }


    public void SetBucketActualValue(int value)
    {
        PlayerPrefs.SetInt(Key.BucketActualValue, value);
    }
    
    public void AddBucketActualValue()
    {
        PlayerPrefs.SetInt(Key.BucketActualValue, PlayerPrefs.GetInt(Key.BucketActualValue, 3) + 1);
    }

    public void RemoveBucketActualValue()
    {
        // No lower bound is applied here; at 0 this stores -1.
        PlayerPrefs.SetInt(Key.BucketActualValue, PlayerPrefs.GetInt(Key.BucketActualValue, 3) - 1);
    }

    public int GetBucketActualValue()
    {
        return PlayerPrefs.GetInt(Key.BucketActualValue, 3);
    }

    public void SetFishPriceValue(int value)
    {
        PlayerPrefs.SetInt(Key.FishPriceValue, value);
    }

    public void AddFishPriceValue()
    {
        // Steps by 5 per purchase: 0, then 5, then 10.
        PlayerPrefs.SetInt(Key.FishPriceValue, PlayerPrefs.GetInt(Key.FishPriceValue, 0) + 5);
    }

    public int GetFishPriceValue()
    {
        return PlayerPrefs.GetInt(Key.FishPriceValue, 0);
    }

    public void SetFishPricePrice(int value)
    {
        PlayerPrefs.SetInt(Key.FishPricePrice, value);
    }

    public void AddFishPricePrice()
    {
        PlayerPrefs.SetInt(Key.FishPricePrice, PlayerPrefs.GetInt(Key.FishPricePrice, 1) + 1);
    }

    public int GetFishPricePrice()
    {
        // Same iteration-to-price lookup, against the earnings purchase list.
        return PriceManager.i.earningsPurchases.Where(i => i.Iteration.Equals(PlayerPrefs.GetInt(Key.FishPricePrice, 1))).Select(p => p.Price).FirstOrDefault();
    }

    public void SetSoundOn()
    {
        PlayerPrefs.SetInt(Key.SoundOn, 1);
    }

    public void SetSoundOff()
    {
        PlayerPrefs.SetInt(Key.SoundOn, 0);
    }

    public void ToggleSound()
    {
        // A missing key counts as on, so the first toggle turns sound off. Any stored value other
        // than 1 becomes 1.
        PlayerPrefs.SetInt(Key.SoundOn, PlayerPrefs.GetInt(Key.SoundOn, 1).Equals(1) ? 0 : 1);
    }

    public int IsSoundOn()
    {
        return PlayerPrefs.GetInt(Key.SoundOn, 1);
    }

    public void SetMusicOn()
    {
        PlayerPrefs.SetInt(Key.MusicOn, 1);
    }

    public void SetMusicOff()
    {
        PlayerPrefs.SetInt(Key.MusicOn, 0);
    }

    public void ToggleMusic()
    {
        PlayerPrefs.SetInt(Key.MusicOn, PlayerPrefs.GetInt(Key.MusicOn, 1).Equals(1) ? 0 : 1);
    }

    /// <summary>
    /// Returned as an int, 1 for on and 0 for off, which callers compare with 1.
    /// </summary>
    public int IsMusicOn()
    {
        return PlayerPrefs.GetInt(Key.MusicOn, 1);
    }

    public void SetTotalScore(int score)
    {
        PlayerPrefs.SetInt(Key.TotalScore, score);
    }

    public void AddTotalScore(int score)
    {
        // A score of 200 is assumed when none has been saved. Neither Add nor Remove checks the
        // result's range, so Remove can leave a negative total.
        PlayerPrefs.SetInt(Key.TotalScore, PlayerPrefs.GetInt(Key.TotalScore, 200) + score);
    }

    public void RemoveTotalScore(int amount)
    {
        PlayerPrefs.SetInt(Key.TotalScore, PlayerPrefs.GetInt(Key.TotalScore, 200) - amount);
    }

    public int GetTotalScore()
    {
        return PlayerPrefs.GetInt(Key.TotalScore, 200);
    }

    public void SetFishTrophyUnlocked(string fishName)
    {
        // fishName is appended to the prefix, so each trophy has its own key. The reset loop uses
        // the numbers 1 to 20 as names.
        PlayerPrefs.SetInt(Key.FishTrophyUnlocked + fishName, 1);
    }

    public void SetFishTrophyLocked(string fishName)
    {
        PlayerPrefs.SetInt(Key.FishTrophyUnlocked + fishName, 0);
    }

    public int GetFishTrophyUnlocked(string fishName)
    {
        return PlayerPrefs.GetInt(Key.FishTrophyUnlocked + fishName, 0);
    }

    public void SetFishTrophyClaimed(string fishName)
    {
        PlayerPrefs.SetInt(Key.FishTrophyClaimed + fishName, 1);
    }

    public void SetFishTrophyUnClaimed(string fishName)
    {
        PlayerPrefs.SetInt(Key.FishTrophyClaimed + fishName, 0);
    }

    public int GetFishTrophyClaimed(string fishName)
    {
        return PlayerPrefs.GetInt(Key.FishTrophyClaimed + fishName, 0);
    }

    public void SetFishTrophyUnlockedCount(int value)
    {
        PlayerPrefs.SetInt(Key.FishTrophyUnlockedCount, value);
    }

    public void AddFishTrophyUnlockedCount()
    {
        PlayerPrefs.SetInt(Key.FishTrophyUnlockedCount, PlayerPrefs.GetInt(Key.FishTrophyUnlockedCount, 0) + 1);
    }

    public void RemoveFishTrophyUnlockedCount()
    {
        // Like the bucket count, this has no lower bound and can go below zero.
        PlayerPrefs.SetInt(Key.FishTrophyUnlockedCount, PlayerPrefs.GetInt(Key.FishTrophyUnlockedCount, 0) - 1);
    }

    public int GetFishTrophyUnlockedCount()
    {
        return PlayerPrefs.GetInt(Key.FishTrophyUnlockedCount, 0);
    }

    public void SetLanguage(int value)
    {
        PlayerPrefs.SetInt(Key.LanguageIdx, value);
    }

    public int GetLanguage()
    {
        // 0 is the default, matching the English branch in LanguageManager.Text.
        return PlayerPrefs.GetInt(Key.LanguageIdx, 0);
    }
}
