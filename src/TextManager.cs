/*
 * Singleton that writes all on-screen text. Start fills the score and upgrade numbers from
 * PlayerPrefsManager, and the parameterless setters can be called again after a value changes. The
 * string setters replace label text supplied by the caller. Each upgrade price shows MAX. instead
 * of a cost once its cap is reached.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour
{
    public static TextManager i;

    // TMPro TotalScore
    [Header("TotalScore", order = 1)]
    [SerializeField]
    private TextMeshProUGUI totalScore;

    // TMPro Depth
    [Header("Depth", order = 2)]
    [SerializeField]
    private TextMeshProUGUI depth;
    [SerializeField]
    private TextMeshProUGUI depthValue;
    [SerializeField]
    private TextMeshProUGUI depthPrice;

    // TMPro Bucket
    [Header("Bucket", order = 3)]
    [SerializeField]
    private TextMeshProUGUI bucket;
    [SerializeField]
    private TextMeshProUGUI bucketValue;
    [SerializeField]
    private TextMeshProUGUI bucketPrice;
    [SerializeField]
    private TextMeshProUGUI bucketActualValue;

    //TMPro FishPrice
    [Header("FishPrice", order = 4)]
    [SerializeField]
    private TextMeshProUGUI fishPrice;
    [SerializeField]
    private TextMeshProUGUI fishPricePrice;

    // TMPro components which are based on language
    [Header("LanguageElements", order = 5)]
    [SerializeField]
    private TextMeshProUGUI tapToPlay;
    [SerializeField]
    private TextMeshProUGUI trophyRoom;
    [SerializeField]
    private TextMeshProUGUI settings;
    [SerializeField]
    private TextMeshProUGUI instructions;
    [SerializeField]
    private TextMeshProUGUI instructionsLong;
    [SerializeField]
    private TextMeshProUGUI paused;
    [SerializeField]
    private TextMeshProUGUI exit;

    void Awake()
    {
        // Other objects' Start methods run after every Awake, so they can already use i.
        i = this;
    }

    // Sets actual texts
    void Start()
    {
        // PlayerPrefsManager.i must already be set when this runs, because each setter reads from
        // it.
        SetTotalScoreText();
        SetDepthValue();
        SetDepthPrice();
        SetBucketValue();
        SetBucketPrice();
        SetBucketActualValue();
        SetFishPricePrice();
    }

    /// <summary>
    /// Replaces only the label; the numeric depth texts are separate fields.
    /// </summary>
    public void SetDepthText(string text)
    {
        depth.text = text;
    }

    public void SetBucketText(string text)
    {
        bucket.text = text;
    }

    public void SetFishPriceText(string text)
    {
        fishPrice.text = text;
    }

    public void SetTapToPlayText(string text)
    {
        tapToPlay.text = text;
    }

    public void SetTrophyRoomText(string text)
    {
        trophyRoom.text = text;
    }

    public void SetSettingsText(string text)
    {
        settings.text = text;
    }

    public void SetInstructionsText(string text)
    {
        instructions.text = text;
    }
    public void SetInstructionsLongText(string text)
    {
        instructionsLong.text = text;
    }

    public void SetPausedText(string text)
    {
        paused.text = text;
    }

    public void SetExitText(string text)
    {
        exit.text = text;
    }
    public void SetTotalScoreText()
    {
        // Appends a dollar sign, so 1200 shows as 1200$.
        totalScore.text = PlayerPrefsManager.i.GetTotalScore().ToString() + "$";
    }

    public void SetDepthValue()
    {
        // Appends M, so 50 shows as 50M.
        depthValue.text = PlayerPrefsManager.i.GetDepthValue().ToString() + "M";
    }

    public void SetDepthPrice()
    {
        // At depth level 40 the price reads MAX. instead of a cost.
        if (PlayerPrefsManager.i.GetDepthLevel().Equals(40))
        {
            depthPrice.text = "MAX.";
            return;
        }

        depthPrice.text = PlayerPrefsManager.i.GetDepthPrice().ToString() + "$";
    }

    public void SetBucketValue()
    {
        // Shown as a bare number with no suffix.
        bucketValue.text = PlayerPrefsManager.i.GetBucketValue().ToString();
    }

    public void SetBucketPrice()
    {
        // This cap is checked on the bucket value itself, 30, not on a separate level.
        if (PlayerPrefsManager.i.GetBucketValue().Equals(30))
        {
            bucketPrice.text = "MAX.";
            return;
        }
        bucketPrice.text = PlayerPrefsManager.i.GetBucketPrice().ToString() + "$";
    }
    public void SetBucketActualValue()
    {
        // Also shown as a bare number.
        bucketActualValue.text = PlayerPrefsManager.i.GetBucketActualValue().ToString();
    }

    public void SetFishPricePrice()
    {
        // The cap is a fish price value of 50.
        if (PlayerPrefsManager.i.GetFishPriceValue().Equals(50))
        {
            fishPricePrice.text = "MAX.";
            return;
        }
        // Below the cap, the upgrade cost shows with a dollar sign.
        fishPricePrice.text = PlayerPrefsManager.i.GetFishPricePrice().ToString() + "$";
    }
}
