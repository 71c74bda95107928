/*
 * Plays the game through TestGame, one test per job, driving it with typed commands such as "click
 * play", "wait 40" or "swipe" and checking the text dump in game.Screen, the values saved in
 * PlayerPrefs and the live objects found through Shown. Each test builds its own TestGame, so each
 * starts on a fresh save file holding only the values in its save string, with the same random
 * seed. WaitFor and Hang step frames directly when a test needs a given fishing state or a catch
 * on the hook.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using State = GameController.FishingState;

/// <summary>
/// One test for each job in JOBS.md, played as a player plays it.
/// </summary>
public class JobTests
{
    [Fact]
    public void Start_ShowsTheSavedProgressInTheSavedLanguage()
    {
        // The save string sets every upgrade counter and languageIdx=3, so the labels below check
        // the saved progress and the French text, not the defaults.
        var game = new TestGame("TotalScore=1234 DepthLevel=2 DepthValue=50 DepthPrice=2 BucketValue=4 BucketPrice=2 FishPricePrice=3 languageIdx=3");

        foreach (string label in new[] { "TotalScore 1234$", "DepthValue 50M", "DepthPrice 310$", "BucketValue 4", "BucketPrice 290$", "BucketLeft 4", "FishPricePrice 950$", "TapToPlay APPUYEZ POUR JOUER" })
        {
            Assert.Contains(label, game.Screen);
        }
        // Only the head's range, 1 to 5, is checked, not a particular head.
        Assert.Matches("fisherman: waiting, head [1-5]", game.Screen);
        Assert.Contains("music: mainMenuMusic", game.Screen);
    }

    [Fact]
    public void Dive_CastsFishesAndCountsTheCatchBackInTheMenu()
    {
        // BucketValue=10 leaves room for the hung fish and whatever else the dive catches before
        // it ends.
        var game = new TestGame("BucketValue=10");

        game.Run("click play");
        Assert.Contains("Running / BaitCasting", game.Screen);
        Assert.Contains("music: fishingMusic", game.Screen);
        game.WaitFor(State.Fishing);
        game.Run("wait 0.5");
        Vector3 hook = Hook.i.transform.position;
        // The camera sits 3 units below the hook, while the boundary and the line's far end sit at
        // the hook's height; each is compared to two decimal places.
        Assert.Equal(hook.y - 3, Camera.main.transform.position.y, 2);
        Assert.Equal(hook.y, GameObject.FindGameObjectWithTag("Boundary").transform.position.y, 2);
        Assert.Equal(hook.y, TestGame.Shown<LineRenderer>().Single().GetPosition(1).y, 2);
        // Fish(1) shows on the hook as "01".
        game.Hang(TestGame.Fish(1));
        Assert.Matches("on hook: [^|]*01", game.Screen);

        // Forty seconds of game time are enough for the hook to come back and the catch to be
        // counted, so the game is back in the menu.
        game.Run("wait 40");
        Assert.Contains("MainMenu / Waiting", game.Screen);
        // Each caught object has its own "+N$" price label; their sum plus the 200 a fresh save
        // starts with is the new total, so prices 50 and 300 give 550, both on screen and in the
        // save.
        int[] prices = Regex.Matches(game.Screen, @"PriceText \+(\d+)\$").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        Assert.NotEmpty(prices);
        Assert.Contains($"TotalScore {200 + prices.Sum()}$", game.Screen);
        Assert.Equal(200 + prices.Sum(), TestGame.Saved("TotalScore"));
        // The bucket shows all 10 places free again after the dive.
        Assert.Contains("BucketLeft 10", game.Screen);
        Assert.Contains("moneyCountSound", game.Screen);
        Assert.Contains("music: mainMenuMusic", game.Screen);
    }

    [Fact]
    public void Sea_FillsWithSceneryGoingDownAndWithFishByDepthComingUp()
    {
        // DepthLevel=3 lets the hook reach unit 3, and BucketValue=30 keeps the bucket from
        // filling before it gets there.
        var game = new TestGame("DepthLevel=3 BucketValue=30");

        game.Run("click play");
        Assert.Contains("scenery 6", game.Screen);
        game.WaitFor(State.Fishing);
        game.Run("wait 5");
        Assert.Contains("Fishing | hook: unit 1", game.Screen);
        // Turns each fish's height into its unit, 500 high with unit 1 starting at 300: y = 100
        // gives (100 - 300) / -500 = 0.4, truncated to 0, so unit 1; y = -800 gives 2.2, so unit
        // 3.
        var fish = TestGame.Shown<Fish>().Select(f => (unit: (int)((f.GetComponent<RectTransform>().anchoredPosition.y - 300) / -500) + 1, sprite: f.GetComponent<SpriteRenderer>().sprite.name)).ToList();
        Assert.Contains(fish, f => f.unit == 1);
        Assert.Contains(fish, f => f.unit == 3);
        // Fish in unit 3 wear sprite "2" and all others sprite "1".
        Assert.All(fish, f => Assert.Equal(f.unit == 3 ? "2" : "1", f.sprite));
        Assert.Matches("gems [1-9]|chests [1-9]|trash [1-9]", game.Screen);
    }

    [Fact]
    public void Steer_SwipesMoveTheHookSidewaysUpToTheEdge()
    {
        var game = new TestGame();

        // A swipe in the menu leaves the hook at x 0; it only steers after play.
        game.Run("swipe 540 900 900 900");
        Assert.Equal(0, TestGame.HookX);
        game.Run("click play", "swipe 540 900 900 900");
        Assert.True(TestGame.HookX > 100);
        // Three long swipes to the left would carry it far past the edge, so the range shows it
        // stops between -510 and -300.
        game.Run("swipe 1000 900 100 900", "swipe 1000 900 100 900", "swipe 1000 900 100 900");
        Assert.InRange(TestGame.HookX, -510, -300);
    }

    [Fact]
    public void Catch_HangsOnTheHookFillsTheBucketAndUnlocksTheTrophy()
    {
        var game = new TestGame();
        game.Run("click play");
        game.WaitFor(State.Fishing);

        // Fish(5) shows as "03" on the hook and unlocks trophy 3.
        GameObject fish = TestGame.Fish(5);
        game.Hang(fish);
        // It fades out over a few frames and is caught once.
        Assert.InRange(fish.GetComponent<SpriteRenderer>().material.color.a, 0.1f, 0.99f);
        game.Run("wait 0.5");
        Assert.False(fish.activeInHierarchy);

        // Whatever else swam into the hook at the same time hangs beside it.
        string[] onHook = Regex.Match(game.Screen, "on hook: ([^|]*)").Groups[1].Value.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        // Exactly one "03" slot means the fish was caught once; "-" marks an empty slot.
        Assert.Single(onHook, s => s == "03");
        // A fresh save's bucket holds 3 and each filled slot takes one place, so one catch leaves
        // BucketLeft 2.
        Assert.Contains("BucketLeft " + (3 - onHook.Count(s => s != "-")), game.Screen);
        Assert.Equal(1, TestGame.Saved("FishTrophyUnlocked3"));
    }

    [Fact]
    public void SpeedUp_CountsTheRestOfTheCatchFaster()
    {
        var game = new TestGame("BucketValue=10");
        game.Run("click play");
        game.WaitFor(State.Fishing);
        // Eight fish at once give a long count for the speedup to shorten.
        game.Hang(Enumerable.Range(0, 8).Select(f => TestGame.Fish(1)).ToArray());
        game.WaitFor(State.BoardingCatch);

        // The menu must be back within 0.6 s of the count starting.
        game.Run("wait 0.1", "click speedup", "wait 0.5");

        Assert.Contains("MainMenu / Waiting", game.Screen);
    }

    [Fact]
    public void Upgrades_ChargeTheirPriceAndShowTheNext()
    {
        var game = new TestGame("TotalScore=5000");

        game.Run("click depth");
        // 5000 - 280 = 4720 after depth; the bucket's 240 leaves 4480 and the fish price's 380
        // leaves 4100, the saved total checked below.
        foreach (string label in new[] { "RemoveScoreText -280$", "TotalScore 4720$", "DepthValue 50M", "DepthPrice 310$" })
        {
            Assert.Contains(label, game.Screen);
        }
        game.Run("click bucket");
        foreach (string label in new[] { "RemoveScoreText -240$", "BucketValue 4", "BucketPrice 290$", "BucketLeft 4" })
        {
            Assert.Contains(label, game.Screen);
        }
        game.Run("click fishprice");
        Assert.Contains("RemoveScoreText -380$", game.Screen);
        Assert.Contains("FishPricePrice 600$", game.Screen);
        // One fish-price purchase saves FishPriceValue 5.
        Assert.Equal(5, TestGame.Saved("FishPriceValue"));
        Assert.Equal(4100, TestGame.Saved("TotalScore"));
        // The "-N$" labels are gone within 1.5 s.
        Assert.DoesNotContain("RemoveScoreText", game.Run("wait 1.5"));
    }

    [Fact]
    public void TrophyRoom_OpensPaysAnUnlockedTrophyAndCloses()
    {
        // One unlocked, unclaimed trophy with a warning count of 1 shows the "Warning !" marker.
        var game = new TestGame("FishTrophyUnlocked1=1 FishTrophyUnlockedWarning=1");
        Assert.Contains("Warning !", game.Screen);

        game.Run("click fish", "click trophy1");

        // The claim pays 100 on top of the starting 200, giving 300, and the warning goes once no
        // unlocked trophy is left unclaimed.
        Assert.Contains("Reward1 +100$", game.Screen);
        Assert.Contains("TotalScore 300$", game.Screen);
        Assert.DoesNotContain("Warning", game.Screen);
        Assert.DoesNotContain("TrophyRoomLabel", game.Run("click trophyback"));
    }

    [Fact]
    public void Pause_FreezesTheDiveAndLosingFocusPausesIt()
    {
        var game = new TestGame();
        game.Run("click play", "wait 1", "click pause");
        Assert.Contains("Paused / BaitCasting", game.Screen);
        Assert.Contains("PausedLabel PAUSED", game.Screen);
        // The hook's height is kept to prove it does not move while paused.
        float y = TestGame.HookY;

        game.Run("wait 1");
        Assert.Equal(y, TestGame.HookY);
        // Settings opened from the pause window close back to it.
        game.Run("click settings", "click closesettings", "wait 1");
        Assert.Contains("Paused / BaitCasting", game.Screen);
        Assert.Contains("PausedLabel PAUSED", game.Screen);
        Assert.Equal(y, TestGame.HookY);
        game.Run("click resume", "wait 1");
        Assert.Contains("Running", game.Screen);
        Assert.NotEqual(y, TestGame.HookY);

        // The away command, losing focus, pauses a running dive.
        Assert.Contains("Paused", game.Run("away"));
    }

    [Fact]
    public void SettingsAndInstructions_OpenAndClose()
    {
        var game = new TestGame();

        Assert.Contains("SettingsLabel SETTINGS", game.Run("click settings"));
        game.Run("click instructions");
        Assert.Contains("InstructionsLabel INSTRUCTIONS", game.Screen);
        Assert.Contains("InstructionsText Catch as many fish", game.Screen);
        Assert.DoesNotContain("InstructionsLabel", game.Run("click closeinstructions"));
        Assert.DoesNotContain("SettingsLabel", game.Run("click closesettings"));
    }

    [Fact]
    public void SoundAndMusic_TurnOffAndStayOffAfterARestart()
    {
        var game = new TestGame();

        // An empty music line means no music plays; "\r" is dropped so the check also holds with
        // Windows line endings.
        Assert.Contains("music: \n", game.Run("click music").Replace("\r", ""));
        game.Run("click sound");
        // With sound off, clicking makes no click sound.
        Assert.DoesNotContain("clickSound", game.Run("click changehead"));

        // Restart builds a new scene on the same save file, so both switches must come back from
        // the save.
        game.Restart();
        Assert.Contains("music: \n", game.Screen.Replace("\r", ""));
        Assert.DoesNotContain("clickSound", game.Run("click changehead"));
    }

    [Fact]
    public void Language_CyclesThroughAllSevenAndRelabels()
    {
        var game = new TestGame();

        // Each click moves to the next language in this order, and the seventh brings back
        // English.
        foreach (string label in new[] { "TIEFE", "PROFUNDIDAD", "PROFONDEUR", "PROFONDITÀ", "PROFUNDIDADE", "ГЛУБИНА", "DEPTH" })
        {
            Assert.Contains("DepthLabel " + label + " |", game.Run("click language"));
        }
    }

    [Fact]
    public void ChangeHead_WrapsAfterTheLast()
    {
        var game = new TestGame();
        string head = Regex.Match(game.Screen, @"head \d").Value;

        // One click shows another head, and five in all bring back the first.
        Assert.DoesNotContain(head, game.Run("click changehead"));
        Assert.Contains(head, game.Run("click changehead", "click changehead", "click changehead", "click changehead"));
    }

    [Fact]
    public void BackKey_AsksToQuitInTheMenuAndPausesWithTheQuitDialogInADive()
    {
        var game = new TestGame();

        Assert.Contains("ExitLabel EXIT?", game.Run("back"));
        Assert.DoesNotContain("ExitLabel", game.Run("click no"));
        game.Run("click play", "back");
        Assert.Contains("Paused", game.Screen);
        Assert.Contains("ExitLabel EXIT?", game.Screen);
        Assert.Contains("Running", game.Run("click no"));
        // Yes in the quit dialog sets Engine.quitRequested.
        game.Run("back", "click yes");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void Fps_IsShown()
    {
        // After 2 s the counter reads 60 or 61.
        Assert.Matches(@"FPS 6[01]\b", new TestGame().Run("wait 2"));
    }

    [Fact]
    public void Reset_PutsEverySavedValueBackToItsStart()
    {
        var game = new TestGame("TotalScore=999 DepthLevel=5 DepthValue=125 DepthPrice=5 BucketValue=7 BucketPrice=5 BucketActualValue=2 FishPriceValue=10 FishPricePrice=3 SoundOn=0 MusicOn=0 languageIdx=4 FishTrophyUnlocked7=1 FishTrophyClaimed7=1 FishTrophyUnlockedWarning=3");

        game.Run("reset");

        // The values a reset writes back, among them a total of 200, depth level 1 and a bucket of
        // 3.
        foreach ((string key, int value) in new[] { ("TotalScore", 200), ("DepthLevel", 1), ("DepthValue", 25), ("DepthPrice", 1), ("BucketValue", 3), ("BucketPrice", 1), ("BucketActualValue", 3),
            ("FishPriceValue", 0), ("FishPricePrice", 1), ("SoundOn", 1), ("MusicOn", 1), ("languageIdx", 0), ("FishTrophyUnlocked7", 0), ("FishTrophyClaimed7", 0), ("FishTrophyUnlockedWarning", 0) })
        {
            Assert.Equal(value, TestGame.Saved(key));
        }
        // After a restart the screen shows the reset total and English labels.
        game.Restart();
        Assert.Contains("TotalScore 200$", game.Screen);
        Assert.Contains("DepthLabel DEPTH", game.Screen);
    }
}
