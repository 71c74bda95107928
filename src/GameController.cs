/*
 * Central singleton holding the game and fishing states that other scripts read and set, the depth
 * scale taken from the background, and the fisherman's animation and head. Start enters the main
 * menu, derives maxDepth and depthUnit, picks a random head, sets the actual bucket value from the
 * saved one, then starts music and language setup.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController i;

    [SerializeField] private int targetFps = 60;

    public enum GameState
    {
        MainMenu,
        Running,
        Paused
    }

    public enum FishingState
    {
        Waiting,
        BaitCasting,
        Fishing,
        Pulling,
        BoardingCatch
    }

    public Transform background;
    [SerializeField] private float maxDepth;
    [SerializeField] private int depthUnitCount;
    [SerializeField] private float depthUnit;

    [SerializeField] private GameState gameState;
    [SerializeField] private FishingState fishingState;

    [SerializeField] private DragonBones.UnityArmatureComponent fisherman;
    [SerializeField] private GameObject[] fishermanHeads;
    private int fishermanHeadIndex;

    [Header("DepthProperties", order = 1)]
    public int depthIncreaseValue;

    private void Awake()
    {
        // Set in Awake, so the frame cap is in place before any Start runs.
        Application.targetFrameRate = targetFps;
        i = this;
    }

    void Start()
    {
        gameState = GameState.MainMenu;
        // maxDepth is the background's local y minus ten times its y scale; depthUnit splits that
        // span into depthUnitCount negative steps. Example: y 0, scale 5, count 10 give maxDepth
        // -50 and depthUnit -5. A count of 0 gives an infinite unit, because this is float
        // division.
        maxDepth = background.localPosition.y - (background.localScale.y * 10);
        depthUnit = ((background.localScale.y * 10) / depthUnitCount) * -1;

        RandomHeadOnStart();

        // Each session starts with the actual bucket value equal to the saved bucket value.
        PlayerPrefsManager.i.SetBucketActualValue(PlayerPrefsManager.i.GetBucketValue());
        PlayFishermanWaiting();

        MusicManager.i.ToggleMusic();
        LanguageManager.i.LoadLanguageSettings();
    }

    public void PlayFishermanWaiting()
    {
        fisherman.animation.Play("waiting");
    }

    public void PlayFishermanFishing()
    {
        fisherman.animation.Play("fishing");
    }

    void RandomHeadOnStart()
    {
        foreach (GameObject heads in fishermanHeads)
        {
            heads.SetActive(false);
        }
        // Random.Range with ints excludes 5, so the index is 0 to 4 and fishermanHeads needs at
        // least five entries.
        int randomHead = Random.Range(0, 5);
        fishermanHeads[randomHead].SetActive(true);
        fishermanHeadIndex = randomHead;
    }
    public void ChagneFishermanHead()
    {
        // Steps to the next head, wrapping from the last one to index 0, then shows only that
        // head.
        fishermanHeadIndex++;
        if (fishermanHeadIndex > fishermanHeads.Length-1)
        {
            fishermanHeadIndex = 0;
        }

        foreach (GameObject heads in fishermanHeads)
        {
            heads.SetActive(false);
        }
        fishermanHeads[fishermanHeadIndex].SetActive(true);
    }

    public void SetGameState(GameState gameState)
    {
        this.gameState = gameState;
    }

    public GameState GetGameState()
    {
        return gameState;
    }

    public void SetFishingState(FishingState fishingState)
    {
        this.fishingState = fishingState;
    }

    public FishingState GetFishingState()
    {
        return fishingState;
    }

    public float GetMaxDepth()
    {
        return maxDepth;
    }

    public int GetDepthUnitCount()
    {
        return depthUnitCount;
    }

    public float GetDepthUnit()
    {
        return depthUnit;
    }

    public int GetCurrentDepth()
    {
        return PlayerPrefsManager.i.GetDepthLevel();
    }
}
