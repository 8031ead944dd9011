using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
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

    /// <summary>Registers the scene "Level&lt;number&gt;" with the builder, opens that level (or weekly puzzle) and returns T from it.</summary>
    protected static T OpenLevel<T>(int number, System.Action build) where T : Object
    {
        EngineHost.RegisterScene("Level" + number, build);
        if (Game.currentLanguageLevelList.Contains(number)) Game.OpenLevel(Game.currentLanguageLevelList.IndexOf(number));
        else WeeklyManager.OpenWeekly(WeeklyManager.weeklyPuzzles.IndexOf(number));
        EngineHost.RunFrames(2);
        return Object.FindObjectOfType<T>();
    }

    /// <summary>Opens a level whose scene holds the level script T with its fields.</summary>
    protected static T OpenLevel<T>(int number, System.Action<T> setup = null, params (string, int)[] arrays) where T : Component =>
        OpenLevel<T>(number, () => SceneObjects.Make(null, setup, arrays));

    /// <summary>Runs frames until "NextLevel" loads (10 s at most), then checks the next level is unlocked (or the weekly puzzle completed).</summary>
    protected static void AssertWon(int number)
    {
        for (int i = 0; i < 600 && Scene != "NextLevel"; i++) EngineHost.Frame();
        Assert.Equal("NextLevel", Scene);
        if (Game.currentLanguageLevelList.Contains(number)) Assert.Equal(Game.currentLanguageLevelList.IndexOf(number) + 1, Game.lastUnlockedLevel);
        else Assert.True(WeeklyManager.GetLevelCompleted(WeeklyManager.weeklyPuzzles.IndexOf(number)));
    }

    /// <summary>How many copies of the named prefab are on screen.</summary>
    protected static int Marks(string prefab) => Object.FindObjectsOfType<Transform>().Count(t => t.name == prefab + "(Clone)");

    protected static PointerEventData Pointer(Vector2 at) => new PointerEventData(EventSystem.current) { position = at, pointerId = 0 };
    protected static void PointerDown(Component c) => ExecuteEvents.Execute(c.gameObject, Pointer(c.transform.position), ExecuteEvents.pointerDownHandler);
    protected static void PointerUp(Component c) => ExecuteEvents.Execute(c.gameObject, Pointer(c.transform.position), ExecuteEvents.pointerUpHandler);

    /// <summary>A box collider of the given size on the object, placed at a position, with a tag.</summary>
    protected static BoxCollider2D Box(Component c, Vector2 position, float size = 100, bool trigger = false, string tag = "Untagged")
    {
        c.transform.position = position;
        c.gameObject.tag = tag;
        var box = c.gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>A finger pressed on the object, moved by delta and lifted.</summary>
    protected static void Swipe(Component c, Vector2 delta)
    {
        Vector2 at = c.transform.position;
        ExecuteEvents.Execute(c.gameObject, Pointer(at), ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(c.gameObject, Pointer(at + delta), ExecuteEvents.pointerUpHandler);
    }

    /// <summary>A draggable piece with a small solid collider, named and tagged, at the position.</summary>
    protected static DraggableItemV2 Piece(Transform parent, Vector2 at, string name = "piece", string tag = "Untagged")
    {
        var piece = SceneObjects.Make<DraggableItemV2>(parent);
        piece.name = name;
        Box(piece, at, 40, tag: tag);
        return piece;
    }

    /// <summary>A draggable image whose trigger reports through a TriggerEmitter, as the levels' movable pieces are.</summary>
    protected static void Emitter(Component e, Vector2 at, float size = 40)
    {
        if (e.GetComponent<DraggableItemV2>() == null) e.gameObject.AddComponent<DraggableItemV2>();
        if (e.GetComponent<UnityEngine.UI.Image>() == null) e.gameObject.AddComponent<UnityEngine.UI.Image>();
        Box(e.GetComponent<TriggerEmitter>() ?? e.gameObject.AddComponent<TriggerEmitter>(), at, size, trigger: true);
    }

    /// <summary>A press on the object while two fingers spread (or close) around it, from the given half-distance to the other.</summary>
    protected static void Pinch(Component c, float from, float to)
    {
        Vector2 at = c.transform.position;
        PointerDown(c);
        EngineHost.SetTouches(new Touch { position = at - new Vector2(from, 0), phase = TouchPhase.Began }, new Touch { position = at + new Vector2(from, 0), phase = TouchPhase.Began });
        EngineHost.Frame();
        EngineHost.SetTouches(new Touch { position = at - new Vector2(to, 0), phase = TouchPhase.Moved }, new Touch { position = at + new Vector2(to, 0), phase = TouchPhase.Moved });
        EngineHost.Frame();
        EngineHost.SetTouches();
        PointerUp(c);
    }

    /// <summary>The scene's main camera.</summary>
    protected static Camera MainCamera() => SceneObjects.Make<Camera>(null, c => c.tag = "MainCamera");

    /// <summary>A finger on the item, moved to the point over a few frames, then lifted.</summary>
    protected static void Drag(Component item, Vector2 to, int steps = 4)
    {
        Vector2 from = item.transform.position;
        EngineHost.SetMouse(from, true);
        PointerDown(item);
        for (int i = 1; i <= steps; i++)
        {
            EngineHost.SetMouse(Vector2.Lerp(from, to, i / (float)steps), true);
            EngineHost.Frame();
        }
        EngineHost.Frame();
        ExecuteEvents.Execute(item.gameObject, Pointer(to), ExecuteEvents.pointerUpHandler);
        EngineHost.SetMouse(to, false);
        EngineHost.RunFrames(2);
    }

    /// <summary>From the start screen, Ready opens the last unlocked level.</summary>
    protected static T OpenFromStart<T>() where T : Object
    {
        Click(StartScreen.panel.readyButton);
        EngineHost.RunFrames(2);
        return Object.FindObjectOfType<T>();
    }
}
