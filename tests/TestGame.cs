using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as example/ starts it, on a fresh save and a fixed random seed, played with the
/// start's typed commands.
/// </summary>
public class TestGame
{
    public GameScene Scene;
    public string Screen;

    /// <param name="save">Saved values such as "TotalScore=5000 DepthLevel=3".</param>
    public TestGame(string save = "", string culture = "en-US")
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        foreach (string[] pair in save.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')))
        {
            PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
        }
        UnityEngine.Random.InitState(7);
        Restart();
    }

    public static float HookY => Hook.i.GetComponent<RectTransform>().anchoredPosition.y;
    public static float HookX => Hook.i.GetComponent<RectTransform>().anchoredPosition.x;

    /// <summary>
    /// Starts the game again on the same save.
    /// </summary>
    public void Restart()
    {
        Scene = new GameScene();
        Screen = Scene.Screen();
    }

    public string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Screen = Scene.Run(command);
        }
        return Screen;
    }

    public void WaitFor(GameController.FishingState state)
    {
        for (int f = 0; f < 60 * 120 && !GameController.i.GetFishingState().Equals(state); f++)
        {
            Engine.Frame();
        }
        Assert.Equal(state, GameController.i.GetFishingState());
    }

    /// <summary>
    /// Moves the objects to where the hook is and runs a few physics steps.
    /// </summary>
    public void Hang(params GameObject[] objs)
    {
        foreach (GameObject obj in objs)
        {
            obj.transform.position = Hook.i.transform.position;
        }
        Run("wait 0.05");
    }

    public static GameObject Fish(int appearance)
    {
        GameObject fish = Pooler.i.GetInactiveObjFromList(Pooler.i.FishList);
        fish.GetComponent<Fish>().StartMovement(GameObjectsHelper.Direction.Left, appearance);
        return fish;
    }

    public static GameObject Take(List<GameObject> pool)
    {
        GameObject obj = Pooler.i.GetInactiveObjFromList(pool);
        obj.SetActive(true);
        // Gems and trash sink, as the spawner starts them.
        obj.GetComponent<AbstractFallingObject>()?.StartFalling();
        return obj;
    }

    public static int Saved(string key)
    {
        return PlayerPrefs.GetInt(key, -1);
    }

    public static IEnumerable<T> Shown<T>()
    {
        return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null);
    }
}
