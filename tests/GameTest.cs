using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new install: an empty world, no saved data, and the start scene loaded as
/// the example loads it.
/// </summary>
public abstract class GameTest
{
    protected static readonly string PromoFolder = Path.Combine(Path.GetTempPath(), "promo-tests");

    protected GameTest()
    {
        EngineHost.Reset();
        WeeklyManager.currentLevel = -1;
        NextLevelPanel.comingFromWeekly = NextLevelPanel.giveWeeklyRewarded = false;
        typeof(Strings).GetField("_curLang", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Strings.Init();
        StartScreen.Register(PromoFolder);
        SceneManager.LoadScene("StartScreen");
        EngineHost.RunFrames(2);
    }

    protected static GameManager Game => GameManager.instance;
    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Click(Button button) => StartScreen.Click(button);

    /// <summary>Registers a level scene that holds one level script with its fields.</summary>
    protected static void RegisterLevel<T>(string scene, System.Action<T> setup = null, params (string, int)[] arrays) where T : Component
    {
        EngineHost.RegisterScene(scene, () => SceneObjects.Make(null, setup, arrays));
    }

    /// <summary>From the start screen, Ready opens the last unlocked level.</summary>
    protected static T OpenFromStart<T>() where T : Object
    {
        Click(StartScreen.panel.readyButton);
        EngineHost.RunFrames(2);
        return Object.FindObjectOfType<T>();
    }
}
