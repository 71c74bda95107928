/*
 * Checks the single rules behind the jobs: language choice, pricing, bucket limits, hook slots,
 * the spawner and sea edges, upgrade caps, trophies and the back key. Most dive tests start from
 * Fishing, which clears the sea right after the cast, so only the objects a test hangs on the hook
 * are caught and priced.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using State = GameController.FishingState;

/// <summary>
/// The rules and branches the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Plays until the Fishing state on the given save, steps one frame more, then turns off every
    /// fish, falling object and chest.
    /// </summary>
    private static TestGame Fishing(string save = "")
    {
        var game = new TestGame(save);
        game.Run("click play");
        game.WaitFor(State.Fishing);
        // One frame more lets the spawner fill the units; nothing has touched the hook yet. Only
        // what a test hangs on the hook is caught.
        Engine.Frame();
        TestGame.Shown<Fish>().Concat<Component>(TestGame.Shown<AbstractFallingObject>()).ToList().ForEach(c => c.gameObject.SetActive(false));
        // The Chest component sits on a child, so its parent, the pooled object, is what gets
        // turned off.
        TestGame.Shown<Chest>().ToList().ForEach(c => c.transform.parent.gameObject.SetActive(false));
        return game;
    }

    [Fact]
    public void Language_FirstLaunchTakesTheSystemsSavedChoiceWinsAndAnUnknownIndexLeavesLabelsEmpty()
    {
        // With no saved languageIdx, the system culture de-DE chooses index 1, German, and that
        // choice is saved.
        var game = new TestGame("", "de-DE");
        Assert.Equal(1, TestGame.Saved("languageIdx"));
        Assert.Contains("DepthLabel TIEFE |", game.Screen);

        // A saved index 2 beats the culture; index 9 finds no text, so the label is empty up to
        // the bar.
        Assert.Contains("DepthLabel PROFUNDIDAD |", new TestGame("languageIdx=2", "de-DE").Screen);
        Assert.Contains("DepthLabel  |", new TestGame("languageIdx=9").Screen);
    }

    [Fact]
    public void Catch_PricesEachKindAndUnlocksAFishTrophyOnce()
    {
        // FishPriceValue=25 raises every price; BucketValue=10 leaves room for all four catches.
        var game = Fishing("FishPriceValue=25 BucketValue=10");

        // Both Fish(9) are priced "+50$"; the gem and the chest child give the other two prices.
        // Fish(9) unlocks trophy 5 once, with one warning, though two are hung.
        game.Hang(TestGame.Fish(9), TestGame.Fish(9), TestGame.Take(Pooler.i.Gem2List));
        game.Hang(TestGame.Take(Pooler.i.ChestList).transform.GetChild(1).gameObject);
        Assert.Equal(1, TestGame.Saved("FishTrophyUnlocked5"));
        Assert.Equal(1, TestGame.Saved("FishTrophyUnlockedWarning"));

        game.Run("wait 60");
        TextMeshProUGUI[] texts = TestGame.Shown<TextMeshProUGUI>().Where(t => t.name == "PriceText").ToArray();
        // Every price label is fully opaque once counting is done.
        Assert.All(texts, t => Assert.Equal(1f, t.color.a));
        string[] prices = texts.Select(t => t.text).ToArray();
        Assert.Equal(2, prices.Count(p => p == "+50$"));
        Assert.Contains("+300$", prices);
        Assert.Contains("+850$", prices);
    }

    [Fact]
    public void Catch_TrashEndsTheDiveWithARedZero()
    {
        var game = Fishing();

        game.Hang(TestGame.Take(Pooler.i.Trash1List));
        // Trash sends the hook straight to Pulling, and it is counted as "+0$" in red.
        Assert.Contains("Pulling", game.Screen);

        game.Run("wait 5");
        TextMeshProUGUI zero = TestGame.Shown<TextMeshProUGUI>().Single(t => t.text == "+0$");
        Assert.Equal(Color.red, zero.color);
    }

    [Fact]
    public void Catch_AFullBucketEndsTheDiveAndHooksNoMore()
    {
        // A bucket of 3 takes three of the four fish; the fourth stays active in the sea and the
        // hook pulls up.
        var game = Fishing("BucketValue=3");
        GameObject[] fish = Enumerable.Range(0, 4).Select(f => TestGame.Fish(1)).ToArray();

        game.Hang(fish);
        game.Run("wait 0.5");

        Assert.Contains("BucketLeft 0", game.Screen);
        Assert.Contains("Pulling", game.Screen);
        Assert.Single(fish, f => f.activeInHierarchy);
    }

    [Fact]
    public void HookSlots_ASixthCatchShiftsTheSlotsAndCountingClearsThem()
    {
        var game = Fishing("BucketValue=10");

        // Appearances 1 to 11 show as 01 to 06; there are five slots, so the sixth catch pushes 01
        // out.
        foreach (int appearance in new[] { 1, 3, 5, 7, 9, 11 })
        {
            game.Hang(TestGame.Fish(appearance));
        }
        Assert.Contains("on hook: 02 03 04 05 06 |", game.Screen);

        // After counting, all five slots read "-".
        Assert.Contains("on hook: - - - - - |", game.Run("wait 60"));
    }

    [Fact]
    public void Hook_TiltsWithItsTravelWhileFishing()
    {
        var game = Fishing();

        game.Run("swipe 540 900 900 900");

        // A swipe to the right tilts the hook so its z angle lands between 180 and 359.
        Assert.InRange(HookObjsRoration.i.transform.eulerAngles.z, 180, 359);
    }

    [Fact]
    public void Spawner_SkipsAnEmptyPool()
    {
        var game = new TestGame();
        // Every fish is taken before the dive, so the spawner has none to place; they stay at
        // height 0 while scenery still comes and the dive still ends.
        Pooler.i.FishList.ForEach(f => f.SetActive(true));

        game.Run("click play");
        game.WaitFor(State.Fishing);
        game.Run("wait 1");

        Assert.All(Pooler.i.FishList, f => Assert.Equal(0, f.GetComponent<RectTransform>().anchoredPosition.y));
        Assert.Matches("scenery [1-9]", game.Screen);
        Assert.Contains("MainMenu / Waiting", game.Run("wait 40"));
    }

    [Fact]
    public void Sea_ObjectsSwimSinkAndTurnOffPastTheEdges()
    {
        var game = Fishing();
        GameObject fish = TestGame.Fish(1);
        // The fish at x -190 swimming left and the rock 2000 below the hook turn off within a
        // second; the gem at x 900 stays on and sinks more than 20.
        fish.GetComponent<RectTransform>().anchoredPosition = new Vector2(-190, TestGame.HookY);
        GameObject gem = TestGame.Take(Pooler.i.Gem1List);
        gem.GetComponent<RectTransform>().anchoredPosition = new Vector2(900, TestGame.HookY);
        GameObject rock = TestGame.Take(Pooler.i.LRock1List);
        rock.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, TestGame.HookY - 2000);

        game.Run("wait 1");

        Assert.False(fish.activeInHierarchy);
        Assert.False(rock.activeInHierarchy);
        Assert.True(gem.GetComponent<RectTransform>().anchoredPosition.y < TestGame.HookY - 20);
    }

    [Fact]
    public void Upgrades_NotEnoughMoneyChargesNothingAndTheCapsShowMax()
    {
        var game = new TestGame();
        // A fresh 200 cannot pay for depth, so its button is disabled and a click only plays a
        // sound, leaving 200.
        Assert.Contains("Depth (disabled)", game.Screen);
        Assert.Contains("notEnoughMoneySound", game.Run("click depth"));
        Assert.Equal(200, PlayerPrefsManager.i.GetTotalScore());

        // Each value sits one step below its cap, so one click each reaches it and the price reads
        // MAX.
        game = new TestGame("TotalScore=100000 DepthLevel=39 BucketValue=29 FishPriceValue=45");
        game.Run("click depth", "click bucket", "click fishprice");
        foreach (string label in new[] { "DepthPrice MAX.", "BucketPrice MAX.", "FishPricePrice MAX.", "Depth (disabled)", "Bucket (disabled)", "FishPrice (disabled)" })
        {
            Assert.Contains(label, game.Screen);
        }
    }

    [Fact]
    public void Upgrades_TheBucketPricesGo240Then290()
    {
        var game = new TestGame("TotalScore=1000");

        // 1000 - 240 - 290 = 470, and the next price shows 340.
        game.Run("click bucket", "click bucket");

        Assert.Contains("RemoveScoreText -240$ | RemoveScoreText -290$", game.Screen);
        Assert.Contains("BucketPrice 340$", game.Screen);
        Assert.Equal(470, TestGame.Saved("TotalScore"));
    }

    [Fact]
    public void Trophies_PayOnceNothingWhileLockedAndTheWarningGoesWithTheLast()
    {
        var game = new TestGame("FishTrophyUnlocked1=1 FishTrophyUnlocked2=1 FishTrophyUnlockedWarning=2");
        game.Run("click fish");

        // Locked trophy3 pays nothing, and trophy1 pays 100 only once.
        Assert.Contains("TotalScore 200$", game.Run("click trophy3"));
        Assert.Contains("TotalScore 300$", game.Run("click trophy1", "click trophy1"));
        // The warning stays while trophy2 is unclaimed and goes once it is paid.
        Assert.Contains("Warning !", game.Screen);
        Assert.Contains("TotalScore 400$", game.Run("click trophy2"));
        Assert.DoesNotContain("Warning", game.Screen);
        Assert.Equal(1, TestGame.Saved("FishTrophyClaimed2"));
    }

    [Fact]
    public void BackKey_ClosesTheTopmostWindow()
    {
        var game = new TestGame();

        // Back closes only the topmost window: instructions before settings, and in a dive the
        // pause window, which resumes it.
        Assert.DoesNotContain("TrophyRoomLabel", game.Run("click fish", "back"));
        game.Run("click settings", "click instructions", "back");
        Assert.DoesNotContain("InstructionsLabel", game.Screen);
        Assert.Contains("SettingsLabel", game.Screen);
        Assert.DoesNotContain("SettingsLabel", game.Run("back"));

        game.Run("click play", "click pause", "back");
        Assert.Contains("Running", game.Screen);
        Assert.DoesNotContain("PausedLabel", game.Screen);
    }
}
