/*
 * Plays a series of levels end to end through shared GameTest helpers. Each test opens its level
 * with OpenLevel, either configuring the level in a callback (with named array sizes such as
 * ("btns", 3)) or building it with SceneObjects.Make plus extra named children with colliders. It
 * then drives input with Drag, Swipe, Pinch, PointerDown or Click, and advances simulated time
 * with EngineHost. Intermediate asserts check that wrong moves are refused or undone, and every
 * test ends with AssertWon for its level number.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Levels 298 to 324 (several are weekly puzzles).</summary>
public class LevelsL03Tests : GameTest
{

    /// <summary>
    /// The left eye alone cannot stay open: it springs back on release and only stays up under a
    /// second, multi-touch finger while the right eye is dragged open.
    /// </summary>
    [Fact]
    public void Level298BothEyesOpenedWakeTheSleeper()
    {
        // Both eye buttons move only vertically and start at y -150, mirrored at x -200 and 200.
        var level = OpenLevel<Level298>(298, l =>
        {
            l.gameObject.AddComponent<AudioSource>();
            l.eyeBtnLeft.gameObject.AddComponent<DraggableItemV2>().dragType = DraggableItemV2.DragType.Vertical;
            l.eyeBtnR.gameObject.AddComponent<DraggableItemV2>().dragType = DraggableItemV2.DragType.Vertical;
            l.eyeBtnLeft.anchoredPosition = new Vector2(-200, -150);
            l.eyeBtnR.anchoredPosition = new Vector2(200, -150);
        });
        // With a single finger, dropping the left eye at y 0 still ends with it back at its start
        // (-200, -150), so the eye is not held open.
        Drag(level.eyeBtnLeft, new Vector2(-200, 0));
        Assert.Equal(new Vector2(-200, -150), level.eyeBtnLeft.anchoredPosition);
        EngineHost.Frame();
        // One frame after that release the left lid's height reads 150.
        Assert.Equal(150, level.eyeLidLeft.sizeDelta.y);
        // A second finger opens the left eye and keeps it open after the first finger lifts.
        level.eyeBtnLeft.GetComponent<DraggableItemV2>().supportMultiTouch = true;
        // Finger 0 rests away from the eyes while finger 1 presses the left eye; pointerId 1 in
        // the event matches fingerId 1, so the drag belongs to the second finger.
        EngineHost.SetTouches(new Touch { fingerId = 0, position = new Vector2(0, -600) }, new Touch { fingerId = 1, position = level.eyeBtnLeft.position });
        ExecuteEvents.Execute(level.eyeBtnLeft.gameObject, new PointerEventData(EventSystem.current) { position = level.eyeBtnLeft.position, pointerId = 1 }, ExecuteEvents.pointerDownHandler);
        // Only finger 1 remains, now at (-200, -5). The two frames let the eye follow it, and it
        // stays there instead of springing back.
        EngineHost.SetTouches(new Touch { fingerId = 1, position = new Vector2(-200, -5) });
        EngineHost.RunFrames(2);
        Assert.Equal(new Vector2(-200, -5), level.eyeBtnLeft.anchoredPosition);
        // With the left eye still held, opening the right eye to the same height turns sllePFX off
        // and wins.
        Drag(level.eyeBtnR, new Vector2(200, -5));
        Assert.False(level.sllePFX.activeSelf);
        AssertWon(298);
    }

    /// <summary>
    /// The rabbit only starts running once the carrot is dragged, and it collects coins on the way
    /// to it.
    /// </summary>
    [Fact]
    public void Level299TheRabbitFollowsTheCarrotAndEatsEightCoins()
    {
        Level299 level = null;
        OpenLevel<Level299>(299, () =>
        {
            level = SceneObjects.Make<Level299>(null, l =>
            {
                l.rabbitSpeed = 600;
                l.rabbit.bodyType = RigidbodyType2D.Kinematic;
                SceneObjects.Child(l.rabbit.transform, "body");
                SceneObjects.Child(l.rabbit.transform, "ears");
                Box(l.rabbit.gameObject.AddComponent<TriggerEmitter>(), new Vector2(-500, 0), 40, trigger: true);
                Box(l.carrot, new Vector2(-400, 0), 40);
            });
            // The coins sit at x = i*80 - 200, that is -200, -120, ... 360, all between the
            // rabbit's start at -500 and the carrot's target at 500.
            for (int i = 0; i < 8; i++) Box(SceneObjects.Child(level.transform, "coin" + i).transform, new Vector2(i * 80 - 200, 0), 20);
        });
        // The carrot already lies ahead of the rabbit at -400, yet after a full second the rabbit
        // is still at -500.
        EngineHost.RunSeconds(1);
        Assert.Equal(-500, level.rabbit.position.x);
        Drag(level.carrot, new Vector2(500, 0));
        // At speed 600, half a second covers at most 300 units from -500, so the rabbit has passed
        // -300 but has not reached every coin: 1 to 7 eaten.
        EngineHost.RunSeconds(0.5f);
        Assert.InRange(level.count, 1, 7);
        Assert.True(level.rabbit.position.x > -300);
        // After 2 s in total (up to 1200 units) it has passed the last coin at 360, so all 8 are
        // counted.
        EngineHost.RunSeconds(1.5f);
        Assert.Equal(8, level.count);
        AssertWon(299);
    }

    [Fact]
    public void Level300TheSevenFoodsInPlaceThenTheTrayFeedsHim()
    {
        Level300 level = null;
        OpenLevel<Level300>(300, () =>
        {
            level = SceneObjects.Make<Level300>(null, l =>
            {
                for (int i = 0; i < 7; i++)
                {
                    // The item names line up with the slot children created below, which are named
                    // "food" + i + " (1)".
                    l.items[i].name = "food" + i;
                    Emitter(l.items[i], new Vector2(i * 100 - 300, -600));
                }
                Emitter(l.tray, new Vector2(0, -300), 60);
                Box(l.face, new Vector2(0, 500), 100);
                l.face.name = "face";
                l.mouthPlace.position = new Vector2(0, 450);
            }, ("items", 7));
            for (int i = 0; i < 7; i++)
            {
                // Each slot's Image starts disabled and sits at the same x as its food, at y 0.
                var slot = SceneObjects.Child(level.transform, "food" + i + " (1)");
                slot.AddComponent<Image>().enabled = false;
                Box(slot.transform, new Vector2(i * 100 - 300, 0), 40);
            }
        });
        // Offering the tray before the foods are placed is refused: after 1.1 s it is back at (0,
        // -300).
        Drag(level.tray, new Vector2(0, 500));
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(new Vector3(0, -300), level.tray.position);
        // Food dropped on the face instead of its slot returns to its start (-300, -600).
        Drag(level.items[0], new Vector2(0, 500));
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(new Vector3(-300, -600), level.items[0].position);
        // Each food dropped on its own slot raises count to 7 and enables that slot's Image,
        // checked here for food6.
        for (int i = 0; i < 7; i++) Drag(level.items[i], new Vector2(i * 100 - 300, 0));
        Assert.Equal(7, level.count);
        Assert.True(GameObject.Find("food6 (1)").GetComponent<Image>().enabled);
        // Only now the tray is accepted, and the face switches to faceHappy.
        Drag(level.tray, new Vector2(0, 500));
        Assert.Same(level.faceHappy, level.face.sprite);
        AssertWon(300);
    }

    [Fact]
    public void Level303SwipingTheMeterColdDropsTheFlies()
    {
        var level = OpenLevel<Level303>(303, l =>
        {
            l.meter.gameObject.AddComponent<Image>();
            // The table is 100 units tall and the floor is at y -800. The first fly check expects
            // a height within 0 to 100; the last expects below -600.
            l.tableRect.sizeDelta = new Vector2(200, 100);
            l.floorRect.anchoredPosition = new Vector2(0, -800);
        }, ("flies", 2));
        EngineHost.RunSeconds(0.5f);
        Assert.InRange(level.flies[0].anchoredPosition.y, 0, 100);
        // A downward swipe of 200 on the meter sets its Image to meterLow.
        Swipe(level.meter, new Vector2(0, -200));
        Assert.Same(level.meterLow, level.meter.GetComponent<Image>().sprite);
        EngineHost.RunSeconds(3);
        Assert.True(level.flies[1].anchoredPosition.y < -600);
        AssertWon(303);
    }

    [Fact]
    public void Level304TheButtonsReadingOneOneTwoWin()
    {
        // Every button starts on sprites[0], and each press steps its own button's sprite.
        var level = OpenLevel<Level304>(304, l => { foreach (var b in l.btns) { b.gameObject.AddComponent<ButtonExtended>(); b.sprite = l.sprites[0]; } }, ("btns", 3), ("sprites", 3));
        var press = new System.Action<int>(i => PointerDown(level.btns[i].GetComponent<ButtonExtended>()));
        // Button 1 is pressed three times and is back on sprites[0], so three presses wrap around
        // the three sprites.
        press(0); press(1); press(1); press(1);
        Assert.Same(level.sprites[0], level.btns[1].sprite);
        // After these presses the buttons read sprites 1, 1, 1. That is not the answer: no correct
        // mark appears after 1.1 s. One more press moves button 2 to sprite 2 and wins.
        press(1); press(2);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(0, Marks("correctPrefab"));
        press(2);
        AssertWon(304);
    }

    [Fact]
    public void Level306PinchingTheSixBigWins()
    {
        var level = OpenLevel<Level306>(306, l => l._6.gameObject.AddComponent<PinchableItem>());
        // A pinch from 100 to 140 does not end the level: over is still false two frames later.
        Pinch(level._6, 100, 140);
        EngineHost.RunFrames(2);
        Assert.False(level.over);
        Pinch(level._6, 100, 120);
        AssertWon(306);
    }

    [Fact]
    public void Level307TheCatInTheOpenCannonAndALightningStrikeLaunchIt()
    {
        Level307 level = null;
        DraggableItemV2 hay = null;
        OpenLevel<Level307>(307, () =>
        {
            level = SceneObjects.Make<Level307>(null, l =>
            {
                // The level's Animator is added disabled.
                l.gameObject.AddComponent<Animator>().enabled = false;
                Emitter(l.cat, new Vector2(-400, -500));
                Emitter(l.cannon, new Vector2(0, 0), 200);
                Emitter(l.cloud, new Vector2(-400, 500));
                // The cloud gets a solid collider on a kinematic body instead of a trigger.
                l.cloud.GetComponent<BoxCollider2D>().isTrigger = false;
                l.cloud.gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                l.zap1.SetActive(false);
                l.zap2.SetActive(false);
                l.exp.SetActive(false);
            });
            hay = Piece(level.transform, Vector2.zero, "hay");
            Box(SceneObjects.Child(level.transform, "catTrig").transform, new Vector2(0, 0), 20, trigger: true);
            Box(SceneObjects.Child(level.transform, "cloud1").transform, new Vector2(400, 500));
        });
        // The cat dropped on the cannon while it is still closed stays active, so it is not
        // loaded.
        Drag(level.cat, Vector2.zero);
        Assert.True(level.cat.gameObject.activeSelf);
        Drag(level.cat, new Vector2(-400, -500));
        // Dragging the hay away to (400, -500) opens the cannon.
        Drag(hay, new Vector2(400, -500));
        Assert.True(level.isCannonOpen);
        // A lightning strike on the empty cannon only makes smoke: one smoke mark after half a
        // second.
        Drag(level.cloud, new Vector2(400, 500));
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(1, Marks("smokePrefab"));
        // 1.1 s after the first strike the cat goes in; it is hidden and the cannon shows
        // cannonWithCat.
        EngineHost.RunSeconds(0.6f);
        Drag(level.cat, Vector2.zero);
        Assert.False(level.cat.gameObject.activeSelf);
        Assert.Same(level.cannonWithCat, level.cannon.GetComponent<Image>().sprite);
        // A second strike with the cat inside makes exp active and wins.
        Drag(level.cloud, new Vector2(400, 500));
        EngineHost.RunSeconds(0.5f);
        Assert.True(level.exp.activeSelf);
        AssertWon(307);
    }

    [Fact]
    public void Level308PushingTheTableOffWinsTheCupsAreWrong()
    {
        var level = OpenLevel<Level308>(308, l =>
        {
            l.gameObject.AddComponent<Animator>();
            l.masa.gameObject.AddComponent<DraggableItemV2>().dragType = DraggableItemV2.DragType.Horizontal;
        }, ("bardaks", 2));
        // The level starts in the Animator state "anim".
        Assert.Equal("anim", level.GetComponent<Animator>().currentState);
        // Before AnimDone, pushing masa to x 600 leaves it at x 0.
        Drag(level.masa, new Vector2(600, 0));
        Assert.Equal(0, level.masa.anchoredPosition.x);
        // The test calls AnimDone itself to unlock input.
        level.AnimDone();
        // Pressing a cup is wrong: the other cup stops being interactable at once, and a wrong
        // mark appears after 1.1 s.
        PointerDown(level.bardaks[0]);
        Assert.False(level.bardaks[1].interactable);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(1, Marks("wrongPrefab"));
        // After 4.2 s in total, count has been reset to 0.
        EngineHost.RunSeconds(3.1f);
        Assert.Equal(0, level.count);
        level.AnimDone();
        // After a second AnimDone, pushing masa to x -600 wins, and the cups are left
        // non-interactable.
        Drag(level.masa, new Vector2(-600, 0));
        Assert.False(level.bardaks[0].interactable);
        AssertWon(308);
    }

    [Fact]
    public void Level310PressingTheButtonWinsWhileTheRocketFlies()
    {
        // The rocket's target is at x 500.
        var level = OpenLevel<Level310>(310, l => l.rocketTargetPos.anchoredPosition = new Vector2(500, 0));
        EngineHost.RunSeconds(2.5f);
        // After 2.5 s the rocket is near x 250, about half way to its target, so the press below
        // lands while it is still flying.
        Assert.InRange(level.rocket.anchoredPosition.x, 240, 260);
        PointerDown(level.btn);
        AssertWon(310);
    }

    [Fact]
    public void Level312JarsOnTheMovingGhostsCatchThemWhenTheViewTurns()
    {
        var level = OpenLevel<Level312>(312, l =>
        {
            l.gameObject.AddComponent<AudioSource>();
            // With ghostSpeed 20, half a second moves each ghost 10 units, from y 400 down to 390
            // toward its end pose at y 300.
            l.ghostSpeed = 20;
            for (int i = 0; i < 4; i++)
            {
                var ghost = l.ghosts[i];
                ghost.gameObject.AddComponent<Image>();
                // The four ghosts sit at x -300, -100, 100 and 300, with the tag "Enemy".
                Box(ghost, new Vector2(i * 200 - 300, 400), 60, tag: "Enemy");
                l.ghostEndPoses[i].anchoredPosition = new Vector2(i * 200 - 300, 300);
                l.ghostInners[i].transform.SetParent(ghost, false);
                var kap = l.kaps[i];
                kap.gameObject.AddComponent<DraggableItemV2>();
                // Each kap is a draggable trigger below its ghost, at the same x and y -600, with
                // a "mouth" child.
                Box(kap.gameObject.AddComponent<TriggerEmitter>(), new Vector2(i * 200 - 300, -600), 60, trigger: true);
                SceneObjects.Child(kap.transform, "mouth");
            }
        }, ("ghosts", 4), ("ghostInners", 4), ("ghostEndPoses", 4), ("kaps", 4));
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(390, level.ghosts[0].anchoredPosition.y, 0);
        // Each kap is dropped on its ghost's current, moving position.
        for (int i = 0; i < 4; i++) Drag(level.kaps[i], level.ghosts[i].anchoredPosition);
        // Clicking dayi and waiting 1.2 s leaves every kap showing kapClosed.
        Click(level.dayi);
        EngineHost.RunSeconds(1.2f);
        Assert.All(level.kaps, k => Assert.Same(level.kapClosed, k.sprite));
        AssertWon(312);
    }

    [Fact]
    public void Level313HookingTheSpecialFishWinsOthersSwimBack()
    {
        Level313 level = null;
        DraggableItemV2 hook = null;
        OpenLevel<Level313>(313, () =>
        {
            level = SceneObjects.Make<Level313>(null, l =>
            {
                l.fishes[0].gameObject.AddComponent<DraggableItemV2>();
                l.fishes[0].anchoredPosition = new Vector2(-300, 0);
                Emitter(l.specialFish, new Vector2(300, 0));
            }, ("fishes", 1));
            hook = Piece(level.transform, new Vector2(0, 500));
        });
        // An ordinary fish pulled up to y 400 and released swims back: after 1 s it is at x -300,
        // within 25 of its start height.
        Drag(level.fishes[0], new Vector2(-300, 400));
        EngineHost.RunSeconds(1);
        Assert.Equal(-300, level.fishes[0].anchoredPosition.x);
        Assert.InRange(level.fishes[0].anchoredPosition.y, 0, 25);
        // The hook dropped on the special fish switches it to specialSprite and wins.
        Drag(hook, new Vector2(300, 0));
        Assert.Same(level.specialSprite, level.specialFish.GetComponent<Image>().sprite);
        AssertWon(313);
    }

    [Fact]
    public void Level314TheTorchHeldTwoSecondsOnTheBoyWakesHim()
    {
        Level314 level = null;
        OpenLevel<Level314>(314, () =>
        {
            level = SceneObjects.Make<Level314>(null, l => { Emitter(l.torch, new Vector2(0, -500)); l.boy2.SetActive(false); });
            Box(SceneObjects.Child(level.transform, "trig").transform, new Vector2(0, 300), 100);
        });
        // The torch on the boy's trigger sets the particle emission rate to 20.
        Drag(level.torch, new Vector2(0, 300));
        Assert.Equal(20, level.ps.emission.rateOverTime.constant);
        EngineHost.RunSeconds(1);
        // Removing the torch after only 1 s sets timer to 0 and turns the particle shape off.
        Drag(level.torch, new Vector2(0, -500));
        Assert.Equal(0, level.timer);
        Assert.False(level.ps.shape.enabled);
        // Held on the trigger for the full 2 s, the torch activates boy2.
        Drag(level.torch, new Vector2(0, 300));
        EngineHost.RunSeconds(2);
        Assert.True(level.boy2.activeSelf);
        AssertWon(314);
    }

    [Fact]
    public void Level316TheBulbInTheLampLightsIt()
    {
        Level316 level = null;
        OpenLevel<Level316>(316, () =>
        {
            // far starts inactive and already placed at the lamp's position (0, 400).
            level = SceneObjects.Make<Level316>(null, l => { Emitter(l.ampul, new Vector2(0, -500)); l.far.SetActive(false); l.far.transform.position = new Vector2(0, 400); });
            Box(SceneObjects.Child(level.transform, "lamp").transform, new Vector2(0, 400), 100);
        });
        Drag(level.ampul, new Vector2(0, 400));
        EngineHost.RunSeconds(0.2f);
        Assert.True(level.far.activeSelf);
        AssertWon(316);
    }

    [Fact]
    public void Level317SwappingTheItemsIntoTwoZeroOneWins()
    {
        var level = OpenLevel<Level317>(317, l =>
        {
            // The items sit at x -300, 0 and 300.
            for (int i = 0; i < 3; i++) Emitter(l.items[i], new Vector2(i * 300 - 300, 0), 100);
        }, ("items", 3));
        // Dropping item 1 on item 0's place swaps them: after 0.6 s item 0 is at x 0 and item 1 at
        // -300.
        Drag(level.items[1], new Vector2(-300, 0));
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(new Vector2(0, 0), level.items[0].GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(-300, 0), level.items[1].GetComponent<RectTransform>().anchoredPosition);
        // A second swap sends item 0 to 300. The final order from left to right is items 1, 2, 0.
        Drag(level.items[0], new Vector2(300, 0));
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(new Vector2(300, 0), level.items[0].GetComponent<RectTransform>().anchoredPosition);
        AssertWon(317);
    }

    [Fact]
    public void Level318OnlyTheRightButtonWins()
    {
        var level = OpenLevel<Level318>(318, null, ("btns", 2));
        // btns[1] gives one wrong mark.
        PointerDown(level.btns[1]);
        Assert.Equal(1, Marks("wrongPrefab"));
        // corr is pressed twice but leaves only one correct mark.
        PointerDown(level.corr);
        PointerDown(level.corr);
        EngineHost.RunFrames(1);
        Assert.Equal(1, Marks("correctPrefab"));
        AssertWon(318);
    }

    [Fact]
    public void Level319TheGlassPinchedBigTakesTheGhostThenTheSun()
    {
        Level319 level = null;
        DraggableItemV2 ghost = null, sun = null;
        OpenLevel<Level319>(319, () =>
        {
            level = SceneObjects.Make<Level319>(null, l =>
            {
                // The pinch can enlarge the glass up to a scale of 3.
                l.glassRight.gameObject.AddComponent<PinchableItem>().scaleMax = 3;
                Emitter(l.glassRight, new Vector2(0, 0), 40);
                // The glass's DraggableItemV2 starts disabled.
                l.glassRight.GetComponent<DraggableItemV2>().enabled = false;
            });
            ghost = Piece(level.transform, new Vector2(-400, 400), "ghostBody");
            sun = Piece(level.transform, new Vector2(400, 400), "sun");
        });
        // The sun brought to the glass before it is enlarged is not taken: count stays 0.
        Drag(sun, new Vector2(0, 0));
        EngineHost.RunFrames(2);
        Assert.Equal(0, level.count);
        Drag(sun, new Vector2(400, 400));
        // After a pinch from 50 to 110, the glass's scale reads 2.5.
        Pinch(level.glassRight, 50, 110);
        EngineHost.Frame();
        Assert.Equal(2.5f, level.glassRight.localScale.x);
        // The enlarged glass dropped on the ghost counts 1 and becomes the ghost's parent; the sun
        // is then taken the same way.
        Drag(level.glassRight, new Vector2(-400, 400));
        Assert.Equal(1, level.count);
        Assert.Same(level.glassRight, ghost.transform.parent);
        Drag(level.glassRight, new Vector2(400, 400));
        Assert.Same(level.glassRight, sun.transform.parent);
        AssertWon(319);
    }

    [Fact]
    public void Level320TheThreeItemsHeldOnTheirMarksTwoSecondsWin()
    {
        var level = OpenLevel<Level320>(320, l =>
        {
            // poses gives the target x for each item: -300, 0 and 300.
            l.poses = new float[] { -300, 0, 300 };
            foreach (var item in l.items) item.gameObject.AddComponent<DraggableItemV2>();
        }, ("items", 3));
        Drag(level.items[0], new Vector2(-300, 0));
        // Item 2 dropped 10 units short of 300 still counts as on its mark.
        Drag(level.items[2], new Vector2(290, 0));
        EngineHost.RunSeconds(1);
        // Item 1 dropped 200 units away resets timer to 0, even after the second already held.
        Drag(level.items[1], new Vector2(200, 0));
        Assert.Equal(0, level.timer);
        // 15 units from its mark at 0 is accepted, and the level wins.
        Drag(level.items[1], new Vector2(15, 0));
        AssertWon(320);
    }

    [Fact]
    public void Level321TheFourthAndFifthLightsHeldTwoSecondsWin()
    {
        // Nine buttons, each with a ButtonExtended.
        var level = OpenLevel<Level321>(321, l => { foreach (var b in l.btns) b.gameObject.AddComponent<ButtonExtended>(); }, ("btns", 9));
        PointerDown(level.btns[3].GetComponent<ButtonExtended>());
        PointerDown(level.btns[4].GetComponent<ButtonExtended>());
        // Lighting button 0 as well as 3 and 4 spoils the answer: no correct mark after 2.1 s.
        PointerDown(level.btns[0].GetComponent<ButtonExtended>());
        EngineHost.RunSeconds(2.1f);
        Assert.Equal(0, Marks("correctPrefab"));
        // A second press on button 0 sets its alpha to 0, leaving only 3 and 4 lit, and the level
        // wins.
        PointerDown(level.btns[0].GetComponent<ButtonExtended>());
        Assert.Equal(0, level.btns[0].color.a);
        AssertWon(321);
    }

    [Fact]
    public void Level322ThreeRightAnswersThroughTheStagesWinAWrongOneStartsOver()
    {
        // Each role has one button, so corrects[0] stands for the right answer on every stage.
        var level = OpenLevel<Level322>(322, l => { l.stages[1].SetActive(false); l.stages[2].SetActive(false); }, ("wrongs", 1), ("corrects", 1), ("stages", 3));
        // A right answer shows stages[1].
        PointerDown(level.corrects[0]);
        Assert.True(level.stages[1].activeSelf);
        // A wrong answer makes the right button non-interactable. After 3.1 s the level is back on
        // stages[0] with the button usable again.
        PointerDown(level.wrongs[0]);
        Assert.False(level.corrects[0].interactable);
        EngineHost.RunSeconds(3.1f);
        Assert.True(level.stages[0].activeSelf);
        Assert.True(level.corrects[0].interactable);
        // Three right answers in a row from the start win.
        for (int i = 0; i < 3; i++) PointerDown(level.corrects[0]);
        AssertWon(322);
    }

    [Fact]
    public void Level323TheChickenDroppedOnTheStoolBreaksIt()
    {
        Level323 level = null;
        OpenLevel<Level323>(323, () =>
        {
            // The chickens array is sized 1, while the drags below move the chicken field.
            level = SceneObjects.Make<Level323>(null, l => { Emitter(l.chicken, new Vector2(0, -500)); l.tabure2.SetActive(false); }, ("chickens", 1));
            Box(level.tabure1.transform, new Vector2(0, 300), 100);
        });
        // Dropped short of the stool at y 200, the chicken leaves tabure1 active.
        Drag(level.chicken, new Vector2(0, 200));
        Assert.True(level.tabure1.activeSelf);
        // On the stool at y 300, tabure2 is shown and the chicken switches to heavySprite.
        Drag(level.chicken, new Vector2(0, 300));
        Assert.True(level.tabure2.activeSelf);
        Assert.Same(level.heavySprite, level.chicken.GetComponent<Image>().sprite);
        AssertWon(323);
    }

    [Fact]
    public void Level324KeysGlassesAndWatchInTheTrashWin()
    {
        Level324 level = null;
        OpenLevel<Level324>(324, () =>
        {
            level = SceneObjects.Make<Level324>(null, l =>
            {
                Emitter(l.keys, new Vector2(-300, -500));
                Emitter(l.glasses, new Vector2(0, -500));
                Emitter(l.watch, new Vector2(300, -500));
            });
            // trash sits at (0, 400) and bin at the origin.
            Box(SceneObjects.Child(level.transform, "trash").transform, new Vector2(0, 400), 100);
            Box(SceneObjects.Child(level.transform, "bin").transform, new Vector2(0, 0), 100);
        });
        // The keys dropped on bin stay enabled.
        Drag(level.keys, Vector2.zero);
        Assert.True(level.keys.enabled);
        // The three things dropped on trash bring count to 3 after 1.1 s and switch girl3 to
        // girl3_2.
        foreach (var item in new Component[] { level.keys, level.glasses, level.watch }) Drag(item, new Vector2(0, 400));
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(3, level.count);
        Assert.Same(level.girl3_2, level.girl3.sprite);
        AssertWon(324);
    }
}
