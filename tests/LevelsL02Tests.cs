/*
 * Plays levels end to end through the GameTest helpers. Each test opens one level with OpenLevel,
 * either adjusting the built level in a setup callback or building it and its loose pieces in a
 * builder callback. It then drives the level with clicks, pointer-downs, drags, swipes, pinches,
 * device tilts and orientation changes. Waits go through EngineHost.RunFrames or RunSeconds and
 * sit between an input and the assertion that depends on a timed reaction. Most tests first make a
 * wrong or incomplete move and check Marks or a state, then make the right move and finish with
 * AssertWon for the level's number.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Levels 92 to 209.</summary>
public class LevelsL02Tests : GameTest
{

    /// <summary>A draggable trigger emitter, as the levels' movable pieces are.</summary>

    [Fact]
    public void Level92TheEightCountsOnlySideways()
    {
        // The ("buttons", 2) pair matches the buttons array indexed below. OpenLevel is given null
        // instead of a setup callback, so the level is used as built.
        var level = OpenLevel<Level92>(92, null, ("buttons", 2));
        Click(level.buttons[0]);
        Click(level._8);
        // In the starting orientation the tap on buttons[0] and the tap on _8 both count, which is
        // why two wrong marks are expected.
        Assert.Equal(2, Marks("wrongPrefab"));
        // One frame passes between turning to LandscapeRight and tapping _8 again, and only that
        // second tap on _8 wins.
        EngineHost.SetDeviceOrientation(DeviceOrientation.LandscapeRight);
        EngineHost.RunFrames(1);
        Click(level._8);
        AssertWon(92);
    }

    [Fact]
    public void Level94TheArrowButtonsWalkTheCatToTheMouse()
    {
        // The cat is made kinematic so gravity and collisions don't move it. It gets a 40-unit
        // trigger box at the origin, and the mouse is an Enemy-tagged box 300 units to the right.
        // The AudioSource on the level is what the isPlaying check reads.
        var level = OpenLevel<Level94>(94, l =>
        {
            l.gameObject.AddComponent<AudioSource>();
            l.canvas.sizeDelta = new Vector2(100, 100);
            l.cat.bodyType = RigidbodyType2D.Kinematic;
            Box(l.cat.gameObject.AddComponent<TriggerEmitter>(), Vector2.zero, 40, trigger: true);
            Box(SceneObjects.Child(l.transform, "mouse").transform, new Vector2(300, 0), tag: "Enemy");
        });
        // Hold drives the arrow buttons with hover events: pointer-enter starts a hold and
        // pointer-exit ends it, both from a pointer at the origin. No click is sent.
        void Hold(ButtonExtended b, bool on)
        {
            if (on) UnityEngine.EventSystems.ExecuteEvents.Execute(b.gameObject, Pointer(Vector2.zero), UnityEngine.EventSystems.ExecuteEvents.pointerEnterHandler);
            else UnityEngine.EventSystems.ExecuteEvents.Execute(b.gameObject, Pointer(Vector2.zero), UnityEngine.EventSystems.ExecuteEvents.pointerExitHandler);
        }
        Hold(level.btnL, true);
        EngineHost.RunSeconds(0.5f);
        // Half a second of holding the left arrow must carry the cat past x = -200 and start the
        // level's sound.
        Assert.True(level.cat.position.x < -200);
        Assert.True(level.GetComponent<AudioSource>().isPlaying);
        // The left hold is released before the right one starts. After half a second on the right
        // arrow, no wrong mark is expected before the win check.
        Hold(level.btnL, false);
        Hold(level.btnR, true);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(0, Marks("wrongPrefab"));
        AssertWon(94);
    }

    [Fact]
    public void Level95GreenThreeBlueTwelveRedFiveWins()
    {
        var level = OpenLevel<Level95>(95);
        // One red click followed by reset must bring redText back to "0", so the counts below
        // start from zero.
        Click(level.red);
        Click(level.reset);
        Assert.Equal("0", level.redText.text);
        for (int i = 0; i < 3; i++) Click(level.green);
        for (int i = 0; i < 5; i++) Click(level.red);
        for (int i = 0; i < 9; i++) Click(level.blue);
        // After three green, five red and nine blue clicks, blueText reads "11" and there is no
        // correct mark yet. One more blue click wins.
        Assert.Equal("11", level.blueText.text);
        Assert.Equal(0, Marks("correctPrefab"));
        Click(level.blue);
        AssertWon(95);
    }

    [Fact]
    public void Level96TheCowsMeetTheKidsFlyOutAndAllFourTapsWin()
    {
        Level96 level = null;
        DraggableItemV2 cow2 = null;
        // The callback builds the level itself with SceneObjects.Make and adds cow2 as a loose
        // piece at (300, 0). The captured locals give the test body both objects.
        OpenLevel<Level96>(96, () =>
        {
            level = SceneObjects.Make<Level96>(null, l =>
            {
                l.gameObject.AddComponent<AudioSource>();
                Emitter(l.cow1, new Vector2(-300, 0));
                l.heart.localScale = Vector3.zero;
                // Every kid gets its own AudioSource, starts inactive and is parked at (0, 400).
                // This lets the test check later both that a kid was activated and that the last
                // one has not yet moved.
                foreach (var kid in l.kids) { kid.gameObject.AddComponent<AudioSource>(); kid.gameObject.SetActive(false); kid.transform.position = new Vector2(0, 400); }
            }, ("kids", 4));
            cow2 = Piece(level.transform, new Vector2(300, 0));
        });
        // Dropping cow2 on cow1's emitter at (-300, 0) must disable cow2's drag component straight
        // away.
        Drag(cow2, new Vector2(-300, 0));
        Assert.False(cow2.enabled);
        // At 1.1 seconds the first kid is active. After one more second the fourth kid is still
        // exactly at (0, 400).
        EngineHost.RunSeconds(1.1f);
        Assert.True(level.kids[0].gameObject.activeSelf);
        EngineHost.RunSeconds(1);
        Assert.Equal(new Vector3(0, 400), level.kids[3].transform.position);
        // Tapping three of the four kids and letting a frame pass must not win. The tap on the
        // fourth is the one that does.
        foreach (var kid in level.kids.Take(3)) Click(kid);
        EngineHost.RunFrames(1);
        Assert.Equal(0, Marks("correctPrefab"));
        Click(level.kids[3]);
        AssertWon(96);
    }

    [Fact]
    public void Level99TheMatchLightsOneCandleWhichLightsAnother()
    {
        Level99 level = null;
        DraggableItemV2 match = null;
        OpenLevel<Level99>(99, () =>
        {
            level = SceneObjects.Make<Level99>(null, l =>
            {
                // The mums get Enemy-tagged emitters at x = -300, 0 and 300, and their drag is
                // switched off. At first only the match, a Player-tagged piece at (0, -500), can
                // be moved.
                foreach (var (mum, x) in new[] { (l.mum1, -300), (l.mum2, 0), (l.mum3, 300) })
                {
                    Emitter(mum, new Vector2(x, 0));
                    mum.tag = "Enemy";
                    mum.GetComponent<DraggableItemV2>().enabled = false;
                }
            });
            match = Piece(level.transform, new Vector2(0, -500), tag: "Player");
        });
        // With its drag off, mum1 stays at (-300, 0) when dragged.
        Drag(level.mum1, new Vector2(0, 0));
        Assert.Equal(new Vector3(-300, 0), level.mum1.transform.position);
        // The match on mum1 lights it and turns the match sprite to kibirOff. The next drop on
        // mum3 must not light it, so the match lights one candle only.
        Drag(match, new Vector2(-300, 0));
        Assert.Same(level.kibirOff, level.kibrit.sprite);
        Assert.Same(level.mumYanan, level.mum1.GetComponent<Image>().sprite);
        Drag(match, new Vector2(300, 0));
        Assert.NotSame(level.mumYanan, level.mum3.GetComponent<Image>().sprite);
        // Once lit, mum1 can be dragged onto mum2 at the origin and lights it. It is back at
        // (-300, 0) 0.6 seconds later.
        Drag(level.mum1, new Vector2(0, 0));
        Assert.Same(level.mumYanan, level.mum2.GetComponent<Image>().sprite);
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(new Vector3(-300, 0), level.mum1.transform.position);
        AssertWon(99);
    }

    [Fact]
    public void Level101SixWinsOthersAreWrong()
    {
        // Ten numpad buttons are created. Entering 9 and pressing OK gives one wrong mark, and
        // Clear is pressed before 6 is entered and confirmed.
        var level = OpenLevel<Level101>(101, null, ("numpadButtons", 10));
        Click(level.numpadButtons[9]);
        Click(level.okButton);
        Assert.Equal(1, Marks("wrongIconPrefab"));
        Click(level.clearButton);
        Click(level.numpadButtons[6]);
        Click(level.okButton);
        AssertWon(101);
    }

    [Fact]
    public void Level195TilesSlideIntoTheGapAndTheLionReachesHome()
    {
        var level = OpenLevel<Level195>(195, l =>
        {
            for (int i = 0; i < 9; i++)
            {
                var tile = l.items[i];
                // Tiles form a 3 by 3 grid 165 units apart, indexed row by row from the top left:
                // x = i % 3 * 165 - 165 and y = 165 - i / 3 * 165. So tile 0 sits at (-165, 165),
                // tile 5 at (165, 0) and slot 8 at (165, -165).
                tile.GetComponent<RectTransform>().anchoredPosition = new Vector2(i % 3 * 165 - 165, 165 - i / 3 * 165);
                // Every tile gets the same five swipe options, each a SwipeOption with only its
                // direction set.
                tile.swipeOptions = new[] { Vector2.up, Vector2.right, Vector2.down, Vector2.down, Vector2.left }
                    .Select(d => new SwipeableItem.SwipeOption { direction = d }).ToArray();
            }
            // Destroying tile 8 and nulling its slot leaves the bottom-right cell as the single
            // gap.
            Object.DestroyImmediate(l.items[8].gameObject);
            l.items[8] = null;
            Emitter(l.lion, new Vector2(0, -600));
            Box(SceneObjects.Child(l.transform, "home").transform, new Vector2(400, -600));
        }, ("items", 9));
        var tile5 = level.items[5];
        // Tile 5 is in the right column, so a swipe right has no cell to enter and items[5] still
        // holds it.
        Swipe(tile5, new Vector2(100, 0));
        Assert.Same(tile5, level.items[5]);
        // Swiping down moves tile 5 into the gap. After 0.3 seconds, items[8] holds it at (165,
        // -165).
        Swipe(tile5, new Vector2(0, -100));
        EngineHost.RunSeconds(0.3f);
        Assert.Same(tile5, level.items[8]);
        Assert.Equal(new Vector2(165, -165), tile5.GetComponent<RectTransform>().anchoredPosition);
        // Tile 4 at (0, 0) then slides right into the cell tile 5 left. items[4] becomes null, and
        // the tile in items[5] is at (165, 0).
        Swipe(level.items[4], new Vector2(100, 0));
        EngineHost.RunSeconds(0.3f);
        Assert.Null(level.items[4]);
        Assert.Equal(new Vector2(165, 0), level.items[5].GetComponent<RectTransform>().anchoredPosition);

        // The lion emitter starts at (0, -600). Dropping it on the home box at (400, -600)
        // disables its drag before the win.
        Drag(level.lion, new Vector2(400, -600));
        Assert.False(level.lion.GetComponent<DraggableItemV2>().enabled);
        AssertWon(195);
    }

    [Fact]
    public void Level196EightSwipesPluckTheDaisyThenTheHairLeafWins()
    {
        var level = OpenLevel<Level196>(196, l =>
        {
            // The leaves and the hair leaf get Images, and the boy and girl start on their first
            // sprites, so the sprite checks below compare against index 0 and 1.
            foreach (var leaf in l.leaves) leaf.gameObject.AddComponent<Image>();
            l.hairLeaf.gameObject.AddComponent<Image>();
            l.boy.sprite = l.botSprite[0];
            l.girl.sprite = l.girlSprite[0];
        }, ("leaves", 8), ("botSprite", 2), ("girlSprite", 2));
        // Swiping the hair leaf before the daisy is plucked must not win, even after 1.6 seconds.
        Swipe(level.hairLeaf, new Vector2(200, 0));
        EngineHost.RunSeconds(1.6f);
        Assert.Equal(0, Marks("correctPrefab"));
        // Eight upward swipes on the daisy leave the boy on botSprite[0] at once. After 1.1
        // seconds, leaf 0 has reached y = 200 and leaf 2 x = 200, both to two decimals.
        for (int i = 0; i < 8; i++) Swipe(level.daisy, new Vector2(0, 200));
        Assert.Same(level.botSprite[0], level.boy.sprite);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(200, level.leaves[0].anchoredPosition.y, 2);
        Assert.Equal(200, level.leaves[2].anchoredPosition.x, 2);
        // The same hair-leaf swipe now switches the boy to botSprite[1] and wins.
        Swipe(level.hairLeaf, new Vector2(200, 0));
        Assert.Same(level.botSprite[1], level.boy.sprite);
        AssertWon(196);
    }

    [Fact]
    public void Level197TheBucketThenAShakeMakeTheDogHappy()
    {
        Level197 level = null;
        OpenLevel<Level197>(197, () =>
        {
            level = SceneObjects.Make<Level197>(null, l =>
            {
                // The Animator's current state and the ShakeDetector are what the steps below read
                // and feed. dog4 starts hidden.
                l.gameObject.AddComponent<Animator>();
                l.gameObject.AddComponent<ShakeDetector>();
                Emitter(l.kova, new Vector2(0, -500));
                l.dog4.SetActive(false);
            });
            Box(SceneObjects.Child(level.transform, "dog").transform, new Vector2(0, 300));
        });
        // A sideways acceleration of 5 held for two frames, then zeroed, makes the shake. Before
        // the bucket is delivered it leaves the Animator with no state.
        EngineHost.SetAcceleration(new Vector3(5, 0, 0));
        EngineHost.RunFrames(2);
        EngineHost.SetAcceleration(Vector3.zero);
        Assert.Null(level.GetComponent<Animator>().currentState);
        // Dropping kova on the dog box at (0, 300) moves the Animator to state2 and hides kova.
        Drag(level.kova, new Vector2(0, 300));
        Assert.Equal("state2", level.GetComponent<Animator>().currentState);
        Assert.False(level.kova.gameObject.activeSelf);
        // The test calls State2End itself, after which kova shows kovaEmpty. The same two-frame
        // shake now leads to state4.
        level.State2End();
        Assert.Same(level.kovaEmpty, level.kova.GetComponent<Image>().sprite);
        EngineHost.SetAcceleration(new Vector3(5, 0, 0));
        EngineHost.RunFrames(2);
        Assert.Equal("state4", level.GetComponent<Animator>().currentState);
        // PlayState4 is also called directly, and it shows dog4 before the win check.
        level.PlayState4();
        Assert.True(level.dog4.activeSelf);
        AssertWon(197);
    }

    [Fact]
    public void Level198TheSirenOnTheCarMakesWay()
    {
        Level198 level = null;
        OpenLevel<Level198>(198, () => level = SceneObjects.Make<Level198>(null, l =>
        {
            l.gameObject.AddComponent<AudioSource>();
            // cakar is an emitter starting at (0, -500), and the car is a box at (0, 300) given
            // 200 as its size argument.
            Emitter(l.cakar, new Vector2(0, -500));
            Box(l.car, new Vector2(0, 300), 200);
        }));
        // Dropped at (50, 300), cakar snaps to (0, 300) and shows cakarImg2. After 1.2 seconds the
        // car sits at y = 50 to one decimal, and car2 has moved left of x = 0.
        Drag(level.cakar, new Vector2(50, 300));
        Assert.Equal(new Vector3(0, 300), level.cakar.transform.position);
        Assert.Same(level.cakarImg2, level.cakar.GetComponent<Image>().sprite);
        EngineHost.RunSeconds(1.2f);
        Assert.Equal(50, level.car.anchoredPosition.y, 1);
        Assert.True(level.car2.anchoredPosition.x < 0);
        AssertWon(198);
    }

    [Fact]
    public void Level199JarsOnTheGhostsCatchThemWhenTheViewTurns()
    {
        var level = OpenLevel<Level199>(199, l =>
        {
            l.gameObject.AddComponent<AudioSource>();
            // Kaps and ghosts share four columns at x = i * 200 - 300, that is -300, -100, 100 and
            // 300. Kaps start at y = -600 as 60-unit triggers with a mouth child, and the
            // Enemy-tagged ghosts are at y = 400.
            for (int i = 0; i < 4; i++)
            {
                var kap = l.kaps[i];
                kap.gameObject.AddComponent<DraggableItemV2>();
                Box(kap.gameObject.AddComponent<TriggerEmitter>(), new Vector2(i * 200 - 300, -600), 60, trigger: true);
                SceneObjects.Child(kap.transform, "mouth");
                Box(l.ghosts[i], new Vector2(i * 200 - 300, 400), 60, tag: "Enemy");
            }
        }, ("kaps", 4), ("ghosts", 4));
        // Only the first three kaps are dropped 10 units above their ghosts before dayi is tapped.
        for (int i = 0; i < 3; i++) Drag(level.kaps[i], new Vector2(i * 200 - 300, 410));
        Click(level.dayi);
        // The tap locks the kaps' drag. After 1.2 seconds the three covering kaps show kapClosed,
        // but with ghost 3 uncovered there is no win.
        Assert.False(level.kaps[0].GetComponent<DraggableItemV2>().enabled);
        EngineHost.RunSeconds(1.2f);
        Assert.All(level.kaps.Take(3), k => Assert.Same(level.kapClosed, k.sprite));
        Assert.Equal(0, Marks("correctPrefab"));

        // A second tap of dayi and 1.1 seconds of waiting come before kap 3 is dropped at (300,
        // 410). The third tap shrinks ghost 3 to scale zero within 1.1 seconds and wins.
        Click(level.dayi);
        EngineHost.RunSeconds(1.1f);
        Drag(level.kaps[3], new Vector2(300, 410));
        Click(level.dayi);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(Vector3.zero, level.ghosts[3].transform.localScale);
        AssertWon(199);
    }

    [Fact]
    public void Level201TheRightFourByFourPatternWins()
    {
        // Each of the 16 btns gets a ButtonExtended, whose interactable flag is checked at the
        // end.
        var level = OpenLevel<Level201>(201, l => { foreach (var b in l.btns) b.gameObject.AddComponent<ButtonExtended>(); }, ("btns", 16));
        // A press toggles a cell. The first turns btns[0] white and the second makes it fully
        // transparent, so cell 0 is off again for the pattern below.
        PointerDown(level.btns[0]);
        Assert.Equal(Color.white, level.btns[0].color);
        PointerDown(level.btns[0]);
        Assert.Equal(0, level.btns[0].color.a);
        // Cells 6, 9, 10, 12, 13 and 14 alone, even after 1.1 seconds, are not the pattern. Adding
        // 15 completes it and makes the buttons non-interactable.
        foreach (var i in new[] { 6, 9, 10, 12, 13, 14 }) PointerDown(level.btns[i]);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(0, Marks("correctPrefab"));
        PointerDown(level.btns[15]);
        Assert.False(level.btns[0].GetComponent<ButtonExtended>().interactable);
        AssertWon(201);
    }

    [Fact]
    public void Level202TheFiveButtonsInOrderLaunchTheRocketSideways()
    {
        var level = OpenLevel<Level202>(202, l =>
        {
            // Each button gets a label child, which for btns[0] is the first child whose rotation
            // is checked after the turn. The rocket gets a flame child that starts hidden.
            foreach (var b in l.btns) SceneObjects.Child(b.transform, "label");
            SceneObjects.Child(l.rocket, "flame").SetActive(false);
        }, ("btns", 5));
        // Pressing btns[1] first is out of order and gives one wrong mark.
        PointerDown(level.btns[1]);
        Assert.Equal(1, Marks("wrongPrefab"));
        // The right order in portrait launches the rocket past x = 300 within a second. It is back
        // at (0, 0) after 4.2 more seconds with btns[0] still shown, so this launch is not the
        // win.
        for (int i = 0; i < 5; i++) PointerDown(level.btns[i]);
        EngineHost.RunSeconds(1);
        Assert.True(level.rocket.anchoredPosition.x > 300);
        EngineHost.RunSeconds(4.2f);
        Assert.Equal(Vector2.zero, level.rocket.anchoredPosition);
        Assert.True(level.btns[0].gameObject.activeSelf);

        // After LandscapeLeft and one frame, the first label's z angle reads 270 to two decimals.
        // The same five presses in order now win.
        EngineHost.SetDeviceOrientation(DeviceOrientation.LandscapeLeft);
        EngineHost.RunFrames(1);
        Assert.Equal(270, level.btns[0].transform.GetChild(0).localEulerAngles.z, 2);
        for (int i = 0; i < 5; i++) PointerDown(level.btns[i]);
        AssertWon(202);
    }

    [Fact]
    public void Level203ThePinchedItemFitsTheTargetOnlyWhenBig()
    {
        Level203 level = null;
        // The target sits at (0, 300) with size 100 by 100. item is an emitter at (0, -400) that
        // also gets a PinchableItem.
        OpenLevel<Level203>(203, () => level = SceneObjects.Make<Level203>(null, l =>
        {
            l.gameObject.AddComponent<AudioSource>();
            l.kid.gameObject.AddComponent<AudioSource>();
            Emitter(l.item, new Vector2(0, -400));
            l.item.gameObject.AddComponent<PinchableItem>();
            l.target.transform.position = new Vector2(0, 300);
            l.target.size = new Vector2(100, 100);
        }));
        // At its starting size, item dropped on the target leaves the target disabled. It is
        // dragged back to (0, -400) before the pinch.
        Drag(level.item, new Vector2(0, 300));
        Assert.False(level.target.enabled);
        Drag(level.item, new Vector2(0, -400));

        // Pinch(50, 80) leaves item at scale 1.5 on x and y, with z kept at 1. The target is
        // enabled only after one more EngineHost.Frame.
        Pinch(level.item, 50, 80);
        Assert.Equal(new Vector3(1.5f, 1.5f, 1), level.item.transform.localScale);
        EngineHost.Frame();
        Assert.True(level.target.enabled);
        // The enlarged item dropped on the target loses its drag, and 1.1 seconds later the kid
        // shows kidHappy.
        Drag(level.item, new Vector2(0, 300));
        Assert.False(level.item.GetComponent<DraggableItemV2>().enabled);
        EngineHost.RunSeconds(1.1f);
        Assert.Same(level.kidHappy, level.kid.sprite);
        AssertWon(203);
    }

    [Fact]
    public void Level204TheHandGrabsThenTheSecondRunWins()
    {
        Level204 level = null;
        DraggableItemV2 glove = null;
        OpenLevel<Level204>(204, () =>
        {
            level = SceneObjects.Make<Level204>(null, l =>
            {
                l.gameObject.AddComponent<Animator>();
                l.handBigWait.SetActive(false);
                // hand is a trigger box at (0, 300) and handBigWait starts hidden. The glove piece
                // is added after the level, at (0, -300).
                Box(l.hand, new Vector2(0, 300), trigger: true);
            });
            glove = Piece(level.transform, new Vector2(0, -300));
        });
        // Go plays anim1, and sending Lose by SendMessage gives the wrong mark. A second Go before
        // Res still plays anim1.
        Click(level.btnGo);
        Assert.Equal("anim1", level.GetComponent<Animator>().currentState);
        level.SendMessage("Lose");
        Assert.Equal(1, Marks("wrongPrefab"));
        Click(level.btnGo);
        Assert.Equal("anim1", level.GetComponent<Animator>().currentState);
        // After Res, the glove dropped on the hand is hidden and handBigWait is shown. Go then
        // plays anim2, and the Win message wins.
        level.Res();
        Drag(glove, new Vector2(0, 300));
        Assert.False(glove.gameObject.activeSelf);
        Assert.True(level.handBigWait.activeSelf);
        Click(level.btnGo);
        Assert.Equal("anim2", level.GetComponent<Animator>().currentState);
        level.SendMessage("Win");
        AssertWon(204);
    }

    [Fact]
    public void Level205TheCatThatAteJumpsTheOtherFalls()
    {
        Level205_cat cat = null;
        DraggableItemV2 fish = null;
        OpenLevel<Level205>(205, () =>
        {
            var level = SceneObjects.Make<Level205>();
            cat = SceneObjects.Make<Level205_cat>(level.transform, c =>
            {
                c.gameObject.AddComponent<Animator>();
                // The cat is made inside the level with its own Animator and a trigger emitter at
                // (0, 300). The fish piece starts at (0, -300).
                Box(c.gameObject.AddComponent<TriggerEmitter>(), new Vector2(0, 300), trigger: true);
            });
            fish = Piece(level.transform, new Vector2(0, -300));
        });
        // Pressing the cat's btn before feeding plays anim1 and disables its BoxCollider2D. Fail
        // then gives the wrong mark, and Res is called before the fish is used.
        Click(cat.btn);
        Assert.Equal("anim1", cat.GetComponent<Animator>().currentState);
        Assert.False(cat.GetComponent<BoxCollider2D>().enabled);
        cat.Fail();
        Assert.Equal(1, Marks("wrongPrefab"));
        cat.Res();
        // The fish dropped on the cat is hidden, and 0.6 seconds later the cat's x scale is 1.5 to
        // three decimals. btn then plays anim2, and Win wins.
        Drag(fish, new Vector2(0, 300));
        Assert.False(fish.gameObject.activeSelf);
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(1.5f, cat.transform.localScale.x, 3);
        Click(cat.btn);
        Assert.Equal("anim2", cat.GetComponent<Animator>().currentState);
        cat.Win();
        AssertWon(205);
    }

    [Fact]
    public void Level207BothTopsAimedAtTheMiddleShotsMeet()
    {
        var level = OpenLevel<Level207>(207, l =>
        {
            // Tops sit at x = -400 and 400, each with a muzzle child 60 units along its local x.
            // paras, mids and bots are pairs at x = -50 and 50 on rows y = 400, 0 and -400, and fx
            // starts hidden.
            for (int i = 0; i < 2; i++)
            {
                l.tops[i].transform.position = new Vector2(i == 0 ? -400 : 400, 0);
                SceneObjects.Child(l.tops[i].transform, "muzzle").transform.localPosition = new Vector2(60, 0);
                l.paras[i].position = new Vector2(i * 100 - 50, 400);
                l.mids[i].position = new Vector2(i * 100 - 50, 0);
                l.bots[i].position = new Vector2(i * 100 - 50, -400);
            }
            l.fx.SetActive(false);
        }, ("tops", 2), ("paras", 2), ("mids", 2), ("bots", 2));
        // One press on tops[0] leaves its z angle at 0. Firing then gives a wrong mark by 1.1
        // seconds, and after 3.1 more seconds the button is usable again with no topPrefab mark.
        PointerDown(level.tops[0]);
        Assert.Equal(0, level.tops[0].transform.localEulerAngles.z, 1);
        Click(level.btn);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(1, Marks("wrongPrefab"));
        EngineHost.RunSeconds(3.1f);
        Assert.True(level.btn.interactable);
        Assert.Equal(0, Marks("topPrefab"));

        // Two presses on tops[1] turn it to 180 degrees. That moves its muzzle from 400 + 60 to
        // 400 - 60 = 340, facing the middle as tops[0] does. Firing then shows fx within 0.6
        // seconds.
        PointerDown(level.tops[1]);
        PointerDown(level.tops[1]);
        Assert.Equal(180, level.tops[1].transform.localEulerAngles.z, 1);
        Assert.Equal(340, level.tops[1].transform.GetChild(0).position.x, 1);
        Click(level.btn);
        EngineHost.RunSeconds(0.6f);
        Assert.True(level.fx.activeSelf);
        AssertWon(207);
    }

    [Fact]
    public void Level208TurningRightThenUpsideDownWins()
    {
        // Three boxes are created, and each orientation change is followed by one frame. Upside
        // down shows boxes[0], LandscapeRight hides it, and upside down again shows boxes[2] and
        // wins.
        var level = OpenLevel<Level208>(208, null, ("boxes", 3));
        EngineHost.SetDeviceOrientation(DeviceOrientation.PortraitUpsideDown);
        EngineHost.RunFrames(1);
        Assert.True(level.boxes[0].activeSelf);
        EngineHost.SetDeviceOrientation(DeviceOrientation.LandscapeRight);
        EngineHost.RunFrames(1);
        Assert.False(level.boxes[0].activeSelf);
        EngineHost.SetDeviceOrientation(DeviceOrientation.PortraitUpsideDown);
        EngineHost.RunFrames(1);
        Assert.True(level.boxes[2].activeSelf);
        AssertWon(208);
    }

    [Fact]
    public void Level209FeedingTheDonutMakesHimHappy()
    {
        Level209 level = null;
        DraggableItemV2 mouth = null;
        OpenLevel<Level209>(209, () =>
        {
            // happy starts hidden and donut is a trigger box at (0, 300). The mouth piece starts
            // at (0, -300).
            level = SceneObjects.Make<Level209>(null, l => { l.happy.SetActive(false); Box(l.donut, new Vector2(0, 300), trigger: true); });
            mouth = Piece(level.transform, new Vector2(0, -300));
        });
        // kapak is tapped and hidden before the mouth is dropped on the donut. The drop shows
        // happy and hides sad.
        Click(level.kapak);
        Assert.False(level.kapak.gameObject.activeSelf);
        Drag(mouth, new Vector2(0, 300));
        Assert.True(level.happy.activeSelf);
        Assert.False(level.sad.activeSelf);
        AssertWon(209);
    }
}
