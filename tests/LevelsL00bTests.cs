/*
 * Exercises levels 30 to 44. Each test calls OpenLevel with a level number and one of two things:
 * a lambda that builds a small scene from SceneObjects.Make, SceneObjects.Child and Box colliders,
 * or a lambda that adjusts the level component it returns. Optional (field, count) tuples name
 * arrays that the test later indexes. Input then goes through EngineHost (mouse, touches, device
 * orientation, acceleration, frames and seconds) or through the Click, Drag and Pointer helpers.
 * The resulting sprites, animator states, positions and Marks counts are checked, and every test
 * ends with AssertWon.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Levels 30 to 44.</summary>
public class LevelsL00bTests : GameTest
{
    [Fact]
    public void Level30TheTruckPinchedWhileDraggedWinsAtTheGoal()
    {
        // Assigned inside the setup lambda, so it is only used after OpenLevel has returned.
        Level30_truck truck = null;
        OpenLevel<Level30_truck>(30, () =>
        {
            var root = SceneObjects.Child(null, "Level30").transform;
            truck = SceneObjects.Make<Level30_truck>(root, t => { t.gameObject.AddComponent<DraggableItemV2>(); Box(t, Vector2.zero); });
            Box(SceneObjects.Child(root, "goal").transform, new Vector2(0, 600), trigger: true);
        });
        // The mouse is pressed over the truck at the origin before PointerDown, so the drag has a
        // start point while the two touches that follow perform the pinch.
        EngineHost.SetMouse(Vector2.zero, true);
        PointerDown(truck);
        // The touches start 100 apart (-50 and 50) and move to 120 apart (-60 and 60). The
        // expected x scale of 1.2 is 120 / 100, so the pinch scales by the ratio of finger spacing
        // even while the truck is held.
        EngineHost.SetTouches(new Touch { position = new Vector2(-50, 0), phase = TouchPhase.Began }, new Touch { position = new Vector2(50, 0), phase = TouchPhase.Began });
        EngineHost.Frame();
        EngineHost.SetTouches(new Touch { position = new Vector2(-60, 0), phase = TouchPhase.Moved }, new Touch { position = new Vector2(60, 0), phase = TouchPhase.Moved });
        EngineHost.Frame();
        Assert.Equal(1.2f, truck.transform.localScale.x, 3);
        // Clearing the touches ends the pinch. The still-pressed mouse is then moved onto the goal
        // box at (0, 600), and three frames later the level is won.
        EngineHost.SetTouches();
        EngineHost.SetMouse(new Vector2(0, 600), true);
        EngineHost.RunFrames(3);
        AssertWon(30);
    }

    [Fact]
    public void Level32TurningThePhoneFaceDownWinsTappingIsWrong()
    {
        var level = OpenLevel<Level32>(32, l => l.gameObject.AddComponent<AudioSource>());
        // Tapping a counts as one wrong answer without ending the level.
        Click(level.a);
        Assert.Equal(1, Marks("wrongPrefab"));
        // One frame after turning face down, both the sprite check and the win must already hold.
        EngineHost.SetDeviceOrientation(DeviceOrientation.FaceDown);
        EngineHost.RunFrames(1);
        Assert.Same(level.b, level.a.image.sprite);
        AssertWon(32);
    }

    [Fact]
    public void Level32TheNewCloudDraggedOntoThePlayerLaughsAndWins()
    {
        Level32_new_cloud cloud = null;
        OpenLevel<Level32_new_cloud>(32, () =>
        {
            var root = SceneObjects.Child(null, "Level32").transform;
            cloud = SceneObjects.Make<Level32_new_cloud>(root, c =>
            {
                c.gameObject.AddComponent<AudioSource>();
                c.gameObject.AddComponent<DraggableItemV2>();
                // Kinematic, so the body follows the drag rather than falling under gravity.
                c.gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                c.anim = c.gameObject.AddComponent<Animator>();
                Box(c, Vector2.zero);
            });
            // The boy is tagged Player and placed at (500, 0), the point the cloud is dragged to
            // below.
            Box(SceneObjects.Child(root, "boy").transform, new Vector2(500, 0), tag: "Player");
        });
        // The drop starts the anim state and disables dragging at once. The laugh clip only plays
        // after a delay, hence the 1.4 s wait before ciglikSource is checked.
        Drag(cloud, new Vector2(500, 0));
        Assert.Equal("anim", cloud.anim.currentState);
        Assert.False(cloud.GetComponent<DraggableItemV2>().enabled);
        EngineHost.RunSeconds(1.4f);
        Assert.Same(cloud.gulmeClip, cloud.ciglikSource.clip);
        Assert.True(cloud.ciglikSource.isPlaying);
        AssertWon(32);
    }

    [Fact]
    public void Level33TiltingLeftOpensTheDoorAndTheCatGoesThrough()
    {
        Level33 level = null;
        OpenLevel<Level33>(33, () =>
        {
            level = SceneObjects.Make<Level33>(null, l =>
            {
                l.gameObject.AddComponent<AudioSource>();
                // The door box is tagged Player and created disabled. The Lv26_fil trigger below
                // sits at the same point, (200, 0).
                Box(l.door, new Vector2(200, 0), 200, tag: "Player").enabled = false;
            });
            SceneObjects.Make<Lv26_fil>(level.transform, f =>
            {
                f.gameObject.AddComponent<Image>();
                f.gameObject.AddComponent<AudioSource>();
                Box(f, new Vector2(200, 0), 50, trigger: true);
                // Lv26_fil is pointed at this level's door and doorOpen through its fridge fields,
                // so that component acts on this level's door.
                f.fridge = level.door;
                f.fridgeOpen = level.doorOpen;
            });
        });
        // After 3.1 s, the second AudioSource on the level object must have played exactly twice.
        // Turning to LandscapeLeft then stops it and shows kediSmile within one frame.
        EngineHost.RunSeconds(3.1f);
        var meow = level.GetComponents<AudioSource>()[1];
        Assert.Equal(2, meow.playCount);
        EngineHost.SetDeviceOrientation(DeviceOrientation.LandscapeLeft);
        EngineHost.RunFrames(1);
        Assert.Same(level.kediSmile, level.kedi.sprite);
        Assert.False(meow.isPlaying);
        AssertWon(33);
    }

    [Fact]
    public void Level35HoldingBothButtonsTogetherWins()
    {
        var level = OpenLevel<Level35>(35);
        // Pressing and releasing btn1 and then holding btn2 alone gives no correct mark. Only
        // pressing btn1 while btn2 is still held wins, so the order of down and up events matters.
        PointerDown(level.btn1);
        PointerUp(level.btn1);
        PointerDown(level.btn2);
        EngineHost.RunFrames(1);
        Assert.Equal(0, Marks("correctPrefab"));
        PointerDown(level.btn1);
        AssertWon(35);
    }

    [Fact]
    public void Level36TenWinsOtherCountsAreWrongUpsideDownShowsTheHint()
    {
        var level = OpenLevel<Level36>(36, l => l.gameObject.AddComponent<Animator>());
        // One minus followed by submit is a wrong answer. The win later needs ten plus clicks made
        // after that minus.
        Click(level.minusButton);
        Click(level.submitButton);
        Assert.Equal(1, Marks("wrongPrefab"));
        // Upside down puts the level's Animator into the level37 state without ending the level.
        EngineHost.SetDeviceOrientation(DeviceOrientation.PortraitUpsideDown);
        EngineHost.RunFrames(1);
        Assert.Equal("level37", level.GetComponent<Animator>().currentState);
        for (int i = 0; i < 10; i++) Click(level.plusButton);
        Click(level.submitButton);
        AssertWon(36);
    }

    [Fact]
    public void Level37HoldingTwoSecondsFadesTheImageAwayLettingGoEarlyRestoresIt()
    {
        Level37_1 hold = null;
        OpenLevel<Level37_1>(37, () =>
        {
            var root = SceneObjects.Child(null, "Level37").transform;
            hold = SceneObjects.Make<Level37_1>(root, h =>
            {
                h.gameObject.AddComponent<AudioSource>();
                SceneObjects.Child(h.transform, "image").AddComponent<Image>();
            });
        });
        // The image is the first child created in setup, so GetChild(0) finds it.
        var image = hold.transform.GetChild(0).GetComponent<Image>();
        PointerDown(hold);
        EngineHost.RunSeconds(1);
        // After one second of holding, alpha has dropped below 0.6. Releasing snaps the colour
        // back to opaque white, and the 1.5 s wait confirms that no win is pending.
        Assert.True(image.color.a < 0.6f);
        PointerUp(hold);
        Assert.Equal(Color.white, image.color);
        EngineHost.RunSeconds(1.5f);
        Assert.Equal(0, Marks("correctPrefab"));

        PointerDown(hold);
        // A second, unbroken hold of 2.1 s passes the two-second mark, deactivating the object and
        // winning.
        EngineHost.RunSeconds(2.1f);
        Assert.False(hold.gameObject.activeSelf);
        AssertWon(37);
    }

    [Fact]
    public void Level38ALonePressIsWrongBothTogetherWin()
    {
        var level = OpenLevel<Level38>(38);
        // A single held button is judged after a delay: the wrong mark only appears once 0.3 s
        // have passed.
        PointerDown(level.btn1);
        EngineHost.RunSeconds(0.3f);
        Assert.Equal(1, Marks("wrongPrefab"));
        PointerUp(level.btn1);
        // Pressing btn3 adds the second wrong mark immediately, with no wait.
        PointerDown(level.btn3);
        Assert.Equal(2, Marks("wrongPrefab"));
        // With btn2 and then btn1 pressed together, no further wrong mark appears within 0.3 s,
        // and correctPrefab reaches two before the win.
        PointerDown(level.btn2);
        PointerDown(level.btn1);
        EngineHost.RunSeconds(0.3f);
        Assert.Equal(2, Marks("wrongPrefab"));
        Assert.Equal(2, Marks("correctPrefab"));
        AssertWon(38);
    }

    [Fact]
    public void Level40ThePinPopsTheBalloonItemsGlideHome()
    {
        Level40 level = null;
        OpenLevel<Level40>(40, () =>
        {
            level = SceneObjects.Make<Level40>(null, l =>
            {
                l.gameObject.AddComponent<AudioSource>();
                l.boy.gameObject.AddComponent<AudioSource>();
                SceneObjects.Child(l.boy.transform, "tear");
                l.heart.SetActive(false);
                // The two items get 20-unit boxes at (-300, -500) and (300, -500). Only items[0]
                // is later dropped on the balloon trigger at (0, 400).
                Box(l.items[0], new Vector2(-300, -500), 20);
                Box(l.items[1], new Vector2(300, -500), 20);
            }, ("items", 2));
            SceneObjects.Make<level40_balon>(level.transform, b => { b.Level40 = level; Box(b, new Vector2(0, 400), 200, trigger: true); });
        });
        // items[1], dropped away from the balloon, is back at its start within six seconds.
        Drag(level.items[1], new Vector2(600, 0));
        EngineHost.RunSeconds(6);
        Assert.Equal(new Vector3(300, -500), level.items[1].transform.position);

        // Hitting the balloon swaps it to bomImage at once. The boy's smile and the heart take
        // about two seconds.
        Drag(level.items[0], new Vector2(0, 400));
        Assert.Same(level.bomImage, level.balon.sprite);
        EngineHost.RunSeconds(2.1f);
        Assert.Same(level.smile, level.boy.sprite);
        Assert.True(level.heart.activeSelf);
        AssertWon(40);
    }

    [Fact]
    public void Level41TheLevelNumberDraggedIntoTheLWins()
    {
        Level41 level = null;
        Level41_L l = null;
        OpenLevel<Level41>(41, () =>
        {
            level = SceneObjects.Make<Level41>(null, lv =>
            {
                // Only levelNumber[0] is made draggable. levelNumber[1] is checked to show
                // Game.currentLevel as text.
                lv.levelNumber[0].gameObject.AddComponent<DraggableItemV2>();
                Box(lv.levelNumber[0], new Vector2(0, -400), 50);
            }, ("levelNumber", 2));
            l = SceneObjects.Make<Level41_L>(level.transform, x => { x.gameObject.AddComponent<TextMeshProUGUI>(); Box(x, new Vector2(0, 400), trigger: true); });
        });
        Assert.Equal(Game.currentLevel.ToString(), level.levelNumber[1].text);
        // Dropping it on the L trigger at (0, 400) changes the question text and disables the L's
        // own text.
        Drag(level.levelNumber[0], new Vector2(0, 400));
        Assert.Equal("问题41（二）", l.q.text);
        Assert.False(l.GetComponent<TextMeshProUGUI>().enabled);
        AssertWon(41);
    }

    [Fact]
    public void Level42NumberingTheButtonsInTheRightOrderWinsAWrongOrderStartsOver()
    {
        Level42 level = null;
        TextMeshProUGUI label = null;
        OpenLevel<Level42>(42, () =>
        {
            // Seven numbers and seven buttons. Clicking the buttons in index order switches the
            // question to its second text, but submitting is wrong and restores the first text.
            level = SceneObjects.Make<Level42>(null, null, ("numbers", 7), ("buttons", 7));
            label = SceneObjects.Make<TextMeshProUGUI>(level.transform, t => t.gameObject.AddComponent<Level42_LevelNum>());
        });
        Assert.Equal(Game.currentLevel.ToString(), label.text);
        foreach (var i in new[] { 0, 1, 2, 3, 4, 5, 6 }) Click(level.buttons[i]);
        Assert.Equal("问题42（二）", level.question.text);
        Click(level.submit);
        Assert.Equal(1, Marks("wrongPrefab"));
        Assert.Equal("问题42", level.question.text);

        // The winning order is 4, 0, 1, 5, 3, 2, 6. After the seventh click numbers[6] is shown.
        foreach (var i in new[] { 4, 0, 1, 5, 3, 2, 6 }) Click(level.buttons[i]);
        Assert.True(level.numbers[6].gameObject.activeSelf);
        Click(level.submit);
        AssertWon(42);
    }

    [Fact]
    public void Level43ShakingBreaksItAndTheButtonWins()
    {
        // btn starts inactive. An acceleration of y = 2 over two frames leaves it inactive, while
        // y = 6 for one frame sets the broke sprite, after which clicking btn wins.
        var level = OpenLevel<Level43>(43, l => { l.gameObject.AddComponent<AudioSource>(); l.btn.gameObject.SetActive(false); });
        EngineHost.SetAcceleration(new Vector3(0, 2, 0));
        EngineHost.RunFrames(2);
        Assert.False(level.btn.gameObject.activeSelf);
        EngineHost.SetAcceleration(new Vector3(0, 6, 0));
        EngineHost.RunFrames(1);
        Assert.Same(level.broke, level.b.sprite);
        Click(level.btn);
        AssertWon(43);
    }

    [Fact]
    public void Level43NewTheCatWinsDogsAreWrong()
    {
        // Two dogs are created. Clicking dog[1] is wrong and clicking the cat wins.
        var level = OpenLevel<Level43_new>(43, null, ("dog", 2));
        Click(level.dog[1]);
        Assert.Equal(1, Marks("wrongPrefab"));
        Click(level.cat);
        AssertWon(43);
    }

    [Fact]
    public void Level44SwipingLeftRevealsTheFourthCat()
    {
        var level = OpenLevel<Level44>(44, () =>
        {
            MainCamera();
            // The level's RectTransform is made 1080 wide, the same distance the cats row is
            // expected to move.
            SceneObjects.Make<Level44>(null, l => l.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920));
        });
        Click(level.cat2);
        Assert.Equal(1, Marks("wrongPrefab"));
        // A 100-pixel drag (800 to 700) leaves the cats at x 0. Continuing to 500 and holding for
        // 1.1 s moves them one full width, to -1080, after which cat4 wins.
        EngineHost.SetMouse(new Vector2(800, 900), true);
        EngineHost.Frame();
        EngineHost.SetMouse(new Vector2(700, 900), true);
        EngineHost.Frame();
        Assert.Equal(0, level.cats.anchoredPosition.x);
        EngineHost.SetMouse(new Vector2(500, 900), true);
        EngineHost.RunSeconds(1.1f);
        EngineHost.SetMouse(new Vector2(500, 900), false);
        Assert.Equal(-1080, level.cats.anchoredPosition.x, 1);
        Click(level.cat4);
        AssertWon(44);
    }
}
