/*
 * Plays levels 354 through 377 end to end through the GameTest helpers, with the same pattern as
 * the other level suites. OpenLevel is given either a setup action or a callback that builds the
 * level with SceneObjects.Make. EngineHost then supplies time, acceleration, mouse and multi-touch
 * input while drags, swipes, pinches and pointer events act on the level's fields. Tests that fail
 * first wait for a new instance and fetch it again. In two levels the finishing method is called
 * directly after the animator is seen to switch on.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Levels 354 to 377.</summary>
public class LevelsL04Tests : GameTest
{
    [Fact]
    public void Level354TheRightItemWinsAWrongOneReshuffles()
    {
        var level = OpenLevel<Level354>(354, l =>
        {
            // The three wrong buttons sit at x -300, -100 and 100, and the correct one at 300.
            for (int i = 0; i < 3; i++) l.wrongs[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * 200 - 300, 0);
            l.corr.GetComponent<RectTransform>().anchoredPosition = new Vector2(300, 0);
        }, ("wrongs", 3));
        PointerDown(level.wrongs[0]);
        // A wrong press makes corr non-interactable for a while, and it is interactable again
        // after 3.1 s.
        Assert.False(level.corr.interactable);
        EngineHost.RunSeconds(3.1f);
        Assert.True(level.corr.interactable);
        // Sorted, the four x positions are still -300, -100, 100 and 300, so the reshuffle only
        // swaps slots.
        var slots = level.wrongs.Append(level.corr).Select(b => b.GetComponent<RectTransform>().anchoredPosition.x).OrderBy(x => x);
        Assert.Equal(new float[] { -300, -100, 100, 300 }, slots);
        PointerDown(level.corr);
        AssertWon(354);
    }

    [Fact]
    public void Level356TheIceMeltsAfterTwoSecondsInTheSun()
    {
        Level356 level = null;
        OpenLevel<Level356>(356, () =>
        {
            level = SceneObjects.Make<Level356>(null, l => { Emitter(l.ice, new Vector2(0, -500)); l.im2.SetActive(false); });
            // The sun is a child box at (0, 400), and the ice starts at (0, -500).
            Box(SceneObjects.Child(level.transform, "sun").transform, new Vector2(0, 400), 100);
        });
        Drag(level.ice, new Vector2(0, 400));
        EngineHost.RunSeconds(1);
        // A second in the sun followed by leaving it resets timer to 0. A later 2.1 s stay shows
        // im2.
        Drag(level.ice, new Vector2(0, -500));
        Assert.Equal(0, level.timer);
        Drag(level.ice, new Vector2(0, 400));
        EngineHost.RunSeconds(2.1f);
        Assert.True(level.im2.activeSelf);
        AssertWon(356);
    }

    [Fact]
    public void Level357OnlyTheSpecialEggDroppedOnTheFloorWins()
    {
        Level357 level = null;
        OpenLevel<Level357>(357, () =>
        {
            level = SceneObjects.Make<Level357>(null, l =>
            {
                foreach (var (egg, x) in new[] { (l.normalEggs[0], -300), (l.specialEgg, 300) })
                {
                    // Both eggs start at y -150 with solid 40 boxes and a gravity scale of 300.
                    // The normal egg is at x -300 and the special one at 300.
                    Emitter(egg, new Vector2(x, -150), 40);
                    egg.GetComponent<BoxCollider2D>().isTrigger = false;
                    egg.gameObject.AddComponent<Rigidbody2D>().gravityScale = 300;
                    SceneObjects.Child(egg.transform, "crack").SetActive(false);
                }
                l.im2.SetActive(false);
            }, ("normalEggs", 1));
            // The floor is made 1000 wide so it lies under both eggs. With its centre at -220 and
            // height 100 its top is at -170, which is where an egg at -150 with a 40 box rests.
            Box(SceneObjects.Child(level.transform, "floor").transform, new Vector2(0, -220), 100).size = new Vector2(1000, 100);
        });
        var egg0 = level.normalEggs[0];
        EngineHost.RunSeconds(1);
        // After a second the normal egg is still at -150, and its crack child is hidden.
        Assert.Equal(-150, egg0.transform.position.y, 0);
        Assert.False(egg0.transform.GetChild(0).gameObject.activeSelf);
        // Lifting it to 300 and letting it fall shows the crack but not im2. Only the special
        // egg's fall shows im2.
        Drag(egg0, new Vector2(-300, 300));
        EngineHost.RunSeconds(1);
        Assert.True(egg0.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(level.im2.activeSelf);
        Drag(level.specialEgg, new Vector2(300, 300));
        EngineHost.RunSeconds(1);
        Assert.True(level.im2.activeSelf);
        AssertWon(357);
    }

    [Fact]
    public void Level358ShakingWhileHoldingWinsShakingAloneSpillsAndReloads()
    {
        OpenLevel<Level358>(358, () => SceneObjects.Make<Level358>(null, l =>
        {
            l.gameObject.AddComponent<ShakeDetector>();
            l.bottlePurple.SetActive(false);
            foreach (var s in l.splash) s.SetActive(false);
        }, ("splash", 1)));
        var level = Object.FindObjectOfType<Level358>();
        // An acceleration of (5, 0, 0) for two frames without the button pressed shows splash and
        // records a wrongPrefab mark.
        EngineHost.SetAcceleration(new Vector3(5, 0, 0));
        EngineHost.RunFrames(2);
        EngineHost.SetAcceleration(Vector3.zero);
        Assert.True(level.splash[0].activeSelf);
        Assert.Equal(1, Marks("wrongPrefab"));
        EngineHost.RunSeconds(3.1f);
        // After 3.1 s a fresh instance is fetched, and its splash is hidden again.
        level = Object.FindObjectOfType<Level358>();
        Assert.False(level.splash[0].activeSelf);
        // With the button pressed, the same acceleration shows bottlePurple.
        PointerDown(level.btn);
        EngineHost.SetAcceleration(new Vector3(5, 0, 0));
        EngineHost.RunFrames(2);
        Assert.True(level.bottlePurple.activeSelf);
        AssertWon(358);
    }

    [Fact]
    public void Level359TheWhisperedNumberWinsAndBubblesPopWhenBlown()
    {
        Level359 level = null;
        Level359Item bubble = null;
        OpenLevel<Level359>(359, () =>
        {
            // maxLength is 1, so each numpad press is a complete entry. The bubble is a child with
            // a PinchableItem limited to scale 2.
            level = SceneObjects.Make<Level359>(null, l => l.maxLength = 1, ("numpadButtons", 10));
            bubble = SceneObjects.Make<Level359Item>(level.transform, b => { b.gameObject.AddComponent<PinchableItem>().scaleMax = 2; b.pw.SetActive(false); });
        });
        // A pinch from 50 to 80 shows pw on the next frame.
        Pinch(bubble, 50, 80);
        EngineHost.Frame();
        Assert.True(bubble.pw.activeSelf);
        // Button 5 records a wrongIconPrefab mark and clears the input. Button 6 wins.
        Click(level.numpadButtons[5]);
        Assert.Equal(1, Marks("wrongIconPrefab"));
        Assert.Equal("", level.inputField.text);
        Click(level.numpadButtons[6]);
        AssertWon(359);
    }

    [Fact]
    public void Level360HoldingThreeSecondsWins()
    {
        var level = OpenLevel<Level360>(360, l => { l.AS = l.gameObject.AddComponent<AudioSource>(); l.item2.SetActive(false); });
        PointerDown(level.btn);
        // fx is still hidden right after the press.
        Assert.False(level.fx.activeSelf);
        EngineHost.RunSeconds(2);
        // Releasing after 2 s resets timer to 0. A new press held for 3.1 s shows item2.
        PointerUp(level.btn);
        Assert.Equal(0, level.timer);
        PointerDown(level.btn);
        EngineHost.RunSeconds(3.1f);
        Assert.True(level.item2.activeSelf);
        AssertWon(360);
    }

    [Fact]
    public void Level361AllEightSocksSwipedOffWin()
    {
        var level = OpenLevel<Level361>(361, l => l.buy2.SetActive(false), ("socks", 8), ("sockTargets", 8));
        // Socks 0 to 6 are swiped and then sock 0 again. count stays at 7, and buy2 stays hidden
        // until the eighth sock is swiped.
        for (int i = 0; i < 7; i++) Swipe(level.socks[i], new Vector2(200, 0));
        Swipe(level.socks[0], new Vector2(200, 0));
        Assert.Equal(7, level.count);
        EngineHost.RunSeconds(1.1f);
        Assert.False(level.buy2.activeSelf);
        Swipe(level.socks[7], new Vector2(200, 0));
        EngineHost.RunSeconds(1.1f);
        Assert.True(level.buy2.activeSelf);
        AssertWon(361);
    }

    [Fact]
    public void Level362EitherSwipeWakesTheMusic()
    {
        var level = OpenLevel<Level362>(362, l => { l.music = l.gameObject.AddComponent<AudioSource>(); l.sleepAudio = l.gameObject.AddComponent<AudioSource>(); }, ("items2", 1));
        // Swiping swipe2 alone is enough: swipe1 is hidden, music plays and items2 shows.
        Swipe(level.swipe2, new Vector2(0, 200));
        Assert.False(level.swipe1.gameObject.activeSelf);
        Assert.True(level.music.isPlaying);
        Assert.True(level.items2[0].activeSelf);
        AssertWon(362);
    }

    [Fact]
    public void Level363SixQuickShakesOfTheColaExplodeIt()
    {
        var level = OpenLevel<Level363>(363, l =>
        {
            // The cola drags only vertically and starts at y -60.
            l.cola.gameObject.AddComponent<DraggableItemV2>().dragType = DraggableItemV2.DragType.Vertical;
            l.cola.anchoredPosition = new Vector2(0, -60);
            l.exp.gameObject.SetActive(false);
        }, ("items2", 1));
        EngineHost.Frame();
        // After one frame its x equals the Map of its y, -60, over the ranges given, compared to
        // two decimals.
        Assert.Equal((-60f).Map(-71f, -37.8f, 45.9f, 16.6f), level.cola.anchoredPosition.x, 2);
        // Five drags alternating between -80 and -30 do not explode it, and after 3 s count is
        // back at 0.
        for (int i = 0; i < 5; i++) Drag(level.cola, new Vector2(0, i % 2 == 0 ? -80 : -30), 2);
        EngineHost.RunSeconds(3);
        Assert.Equal(0, level.count);
        // Six drags, starting at -30, show exp. _InternalExploded is then called directly, which
        // shows items2.
        for (int i = 0; i < 6; i++) Drag(level.cola, new Vector2(0, i % 2 == 0 ? -30 : -80), 2);
        Assert.True(level.exp.gameObject.activeSelf);
        level.exp._InternalExploded();
        Assert.True(level.items2[0].activeSelf);
        AssertWon(363);
    }

    [Fact]
    public void Level364StoppingBothArmsAtTheirAnglesRollsTheBallHome()
    {
        // turnSpeed is 100, and the ball's target is at (0, 300).
        var level = OpenLevel<Level364>(364, l => { l.rollAudio = l.gameObject.AddComponent<AudioSource>(); l.turnSpeed = 100; l.item2BallPos.position = new Vector2(0, 300); });
        // Two presses one second apart leave count at 0. Two presses 0.8 s apart set it to -1, and
        // 1.1 s later it is 1 with the ball parented to item2.
        PointerDown(level.btn);
        EngineHost.RunSeconds(1);
        PointerDown(level.btn);
        Assert.Equal(0, level.count);
        PointerDown(level.btn);
        EngineHost.RunSeconds(0.8f);
        PointerDown(level.btn);
        Assert.Equal(-1, level.count);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(1, level.count);
        Assert.Same(level.item2, level.ball.parent);
        // Two more presses 1.15 s apart bring the ball to the origin after 1.1 s.
        PointerDown(level.btn);
        EngineHost.RunSeconds(1.15f);
        PointerDown(level.btn);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(Vector3.zero, level.ball.position);
        AssertWon(364);
    }

    [Fact]
    public void Level366SeatingTheNineSoEveryFaceSmilesWins()
    {
        var level = OpenLevel<Level366>(366, l =>
        {
            // The items form a 3 by 3 grid at x = i % 3 * 300 - 300 and y = 300 - i / 3 * 300.
            // Item 5, for example, is at (300, 0).
            for (int i = 0; i < 9; i++) { SceneObjects.Child(l.items[i].transform, "face").AddComponent<Image>(); Emitter(l.items[i], new Vector2(i % 3 * 300 - 300, 300 - i / 3 * 300)); }
        }, ("items", 9));
        Assert.Same(level.faceSad, level.items[5].transform.GetChild(0).GetComponent<Image>().sprite);
        // target[s] is the item that must end up in slot s, and at[s] is the item in slot s right
        // now.
        int[] target = { 1, 5, 6, 2, 3, 0, 4, 7, 8 };
        var at = Enumerable.Range(0, 9).ToArray();
        // Each slot holding the wrong item gets the wanted item dragged into it, with 0.6 s to
        // settle. at then swaps the two entries because the displaced item is expected to move to
        // the dragged item's old slot. For slot 0, item 1 comes from slot 1 and item 0 goes to
        // slot 1.
        for (int s = 0; s < 9; s++)
        {
            if (at[s] == target[s]) continue;
            int from = System.Array.IndexOf(at, target[s]);
            Drag(level.items[target[s]], new Vector2(s % 3 * 300 - 300, 300 - s / 3 * 300), 1);
            EngineHost.RunSeconds(0.6f);
            (at[s], at[from]) = (at[from], at[s]);
        }
        Assert.All(level.items, i => Assert.Same(level.faceHappy, i.transform.GetChild(0).GetComponent<Image>().sprite));
        AssertWon(366);
    }

    [Fact]
    public void Level367ASwipeJoinsThem()
    {
        var level = OpenLevel<Level367>(367, l => l.item2.SetActive(false));
        // A single swipe to the left shows item2.
        Swipe(level.SwipeableItem, new Vector2(-200, 0));
        Assert.True(level.item2.activeSelf);
        AssertWon(367);
    }

    [Fact]
    public void Level368CuttingTheWomansBeardWins()
    {
        Level368 level = null;
        OpenLevel<Level368>(368, () =>
        {
            level = SceneObjects.Make<Level368>(null, l => Emitter(l.sword, new Vector2(0, -500)));
            // The children beard man and beard woman are Image boxes at x -300 and 300, y 300.
            foreach (var (name, x) in new[] { ("beard man", -300), ("beard woman", 300) })
                Box(SceneObjects.Child(level.transform, name).AddComponent<Image>(), new Vector2(x, 300), 100);
        });
        // The sword on the man fades his Image to alpha 0 but gives no correctPrefab mark within
        // 1.6 s. The sword on the woman wins.
        Drag(level.sword, new Vector2(-300, 300));
        EngineHost.RunSeconds(1.6f);
        Assert.Equal(0, Marks("correctPrefab"));
        Assert.Equal(0, GameObject.Find("beard man").GetComponent<Image>().color.a, 3);
        Drag(level.sword, new Vector2(300, 300));
        AssertWon(368);
    }

    [Fact]
    public void Level369TheCodeOneThreeTwoZeroOpensIt()
    {
        var level = OpenLevel<Level369>(369, l =>
        {
            // Each button gets an Image and a label child.
            foreach (var b in l.btns) { b.gameObject.AddComponent<Image>(); SceneObjects.Child(b.transform, "label"); }
            l.item2.SetActive(false);
        }, ("btns", 4));
        // Pressing 0, 1, 2, 3 records a wrongPrefab mark and returns button 0 to buttonUp. The
        // order 1, 3, 2, 0 shows item2.
        foreach (var i in new[] { 0, 1, 2, 3 }) PointerDown(level.btns[i]);
        Assert.Equal(1, Marks("wrongPrefab"));
        Assert.Same(level.buttonUp, level.btns[0].GetComponent<Image>().sprite);
        foreach (var i in new[] { 1, 3, 2, 0 }) PointerDown(level.btns[i]);
        Assert.True(level.item2.activeSelf);
        AssertWon(369);
    }

    [Fact]
    public void Level370TheDotInItsPlaceStartsTheShot()
    {
        Level370 level = null;
        OpenLevel<Level370>(370, () =>
        {
            level = SceneObjects.Make<Level370>(null, l => { l.gameObject.AddComponent<Animator>().enabled = false; Emitter(l.dot, new Vector2(0, -500)); });
            // dotSnapped is a 60 box at (0, 300) with its Image disabled.
            var snapped = SceneObjects.Child(level.transform, "dotSnapped");
            snapped.AddComponent<Image>().enabled = false;
            Box(snapped.transform, new Vector2(0, 300), 60);
        });
        // Dropping the dot there hides it and turns the Animator on. That Animator has no
        // controller, so Win2 is called directly.
        Drag(level.dot, new Vector2(0, 300));
        Assert.False(level.dot.gameObject.activeSelf);
        Assert.True(level.GetComponent<Animator>().enabled);
        level.Win2();
        AssertWon(370);
    }

    [Fact]
    public void Level371TheRightPieceWinsAWrongOneReloads()
    {
        OpenLevel<Level371>(371, () =>
        {
            // The trigger is at (0, 300). corr starts at (-300, -300) and wrong1 at (300, -300).
            var level = SceneObjects.Make<Level371>(null, l => Box(l.trig, new Vector2(0, 300), trigger: true));
            Piece(level.transform, new Vector2(-300, -300), "corr");
            Piece(level.transform, new Vector2(300, -300), "wrong1");
        });
        // wrong1 stays on the trigger right after the drop and is back at (300, -300) 3.2 s later.
        // It is found by name each time.
        Drag(GameObject.Find("wrong1").transform, new Vector2(0, 300));
        Assert.Equal(new Vector3(0, 300), GameObject.Find("wrong1").transform.position);
        EngineHost.RunSeconds(3.2f);
        Assert.Equal(new Vector3(300, -300), GameObject.Find("wrong1").transform.position);
        Drag(GameObject.Find("corr").transform, new Vector2(0, 300));
        AssertWon(371);
    }

    [Fact]
    public void Level372TurningTheHourglassInTimeWinsALostRoundStaysLost()
    {
        var level = OpenLevel<Level372>(372, l => { l.writeAudio = l.gameObject.AddComponent<AudioSource>(); l.eyebrows.SetActive(false); }, ("sprites", 6));
        // After 4.5 s untouched, sand shows sprite 1 and the eyebrows appear.
        EngineHost.RunSeconds(4.5f);
        Assert.Same(level.sprites[1], level.sand.sprite);
        Assert.True(level.eyebrows.activeSelf);
        // The test sets the button's rotation to 180 itself after the press. One frame later
        // timeLeft is near 4.5, matching the 4.5 s that ran before the turn.
        PointerDown(level.sandButton);
        level.sandButton.transform.localRotation = Quaternion.Euler(0, 0, 180);
        EngineHost.Frame();
        Assert.InRange(level.timeLeft, 4.4f, 4.6f);
        // The next turn, after 4 s, is followed by 5.6 s untouched, which records a wrongPrefab
        // mark.
        EngineHost.RunSeconds(4);
        PointerDown(level.sandButton);
        level.sandButton.transform.localRotation = Quaternion.Euler(0, 0, 180);
        EngineHost.RunSeconds(5.6f);
        Assert.Equal(1, Marks("wrongPrefab"));
        // 2.3 s more bring no correctPrefab mark and timePassed stays under 15. After another 0.8
        // s the new instance is fetched.
        EngineHost.RunSeconds(2.3f);
        Assert.True(level.timePassed < 15);
        Assert.Equal(0, Marks("correctPrefab"));
        EngineHost.RunSeconds(0.8f);
        level = Object.FindObjectOfType<Level372>();
        // Three turns made 4 s apart win.
        for (int i = 0; i < 3; i++)
        {
            EngineHost.RunSeconds(4);
            PointerDown(level.sandButton);
            level.sandButton.transform.localRotation = Quaternion.Euler(0, 0, 180);
            EngineHost.Frame();
        }
        AssertWon(372);
    }

    [Fact]
    public void Level373TheMaskTurnedAndTheItemsInOrderWin()
    {
        Level373 level = null;
        OpenLevel<Level373>(373, () =>
        {
            SceneObjects.Child(null, "Canvas");
            level = SceneObjects.Make<Level373>(null, l =>
            {
                // The five items sit at x -400 to 400 in steps of 200, y 300.
                for (int i = 0; i < 5; i++) Emitter(l.items[i], new Vector2(i * 200 - 400, 300));
                l.mask.gameObject.AddComponent<ButtonExtended>();
                l.mask.gameObject.AddComponent<DraggableItemV2>();
            }, ("items", 5));
        });
        // Item 0 is dropped on item 2's spot and item 1 on item 4's. Neither drop gives a
        // correctPrefab mark.
        Drag(level.items[0], new Vector2(0, 300), 1);
        EngineHost.RunSeconds(0.6f);
        Drag(level.items[1], new Vector2(400, 300), 1);
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(0, Marks("correctPrefab"));

        // One touch stays at (300, 300). The other starts at (100, 0) and steps about 45 degrees
        // at a time on a radius of 100 around the origin, ending near (-100, 0), half a turn in
        // all.
        EngineHost.SetTouches(new Touch { position = new Vector2(100, 0) }, new Touch { position = new Vector2(300, 300) });
        EngineHost.Frame();
        PointerDown(level.mask.GetComponent<ButtonExtended>());
        foreach (var p in new[] { new Vector2(71, 71), new Vector2(0, 100), new Vector2(-71, 71), new Vector2(-100, 1) })
        {
            EngineHost.SetTouches(new Touch { position = p }, new Touch { position = new Vector2(300, 300) });
            EngineHost.Frame();
        }
        // Clearing the touches ends the gesture, and the mask is left at 180 degrees.
        EngineHost.SetTouches();
        EngineHost.Frame();
        Assert.Equal(180, level.mask.transform.localEulerAngles.z, 1);
        AssertWon(373);
    }

    [Fact]
    public void Level375TheButtonWorksOnlyAfterTheSwipeTearsTheCover()
    {
        var level = OpenLevel<Level375>(375, l => l.item.SetActive(false));
        // Before the swipe, a click gives no correctPrefab mark within 1.6 s. After the downward
        // swipe shows item, the click wins.
        Click(level.btn);
        EngineHost.RunSeconds(1.6f);
        Assert.Equal(0, Marks("correctPrefab"));
        Swipe(level.swipe, new Vector2(0, -200));
        Assert.True(level.item.activeSelf);
        Click(level.btn);
        AssertWon(375);
    }

    [Fact]
    public void Level377TheBrushPaintsEveryTileWithTheBucketAsAStop()
    {
        var level = OpenLevel<Level377>(377, l =>
        {
            // The 16 tiles form a 4 by 4 grid at x = i % 4 * 150 - 225 and y = 225 - i / 4 * 150,
            // so tile 3 is at (225, 225) and tile 15 at (225, -225). Only tile 3 starts active,
            // and the brush starts on it.
            for (int i = 0; i < 16; i++)
            {
                l.items[i].gameObject.AddComponent<Image>();
                l.items[i].position = new Vector2(i % 4 * 150 - 225, 225 - i / 4 * 150);
                l.items[i].gameObject.SetActive(i == 3);
            }
            l.brush.transform.position = l.items[3].position;
            l.brush.swipeOptions = new[] { Vector2.right, Vector2.down, Vector2.left, Vector2.up }.Select(d => new SwipeableItem.SwipeOption { direction = d }).ToArray();
            l.bucket.gameObject.AddComponent<TriggerEmitter>();
            // The bucket waits off the grid at (0, -600). The trig child is a 600 box at the
            // origin that covers the grid.
            Box(l.bucket, new Vector2(0, -600), 40, trigger: true);
            Box(SceneObjects.Child(l.transform, "trig").transform, Vector2.zero, 600);
        }, ("items", 16));
        var dirs = new Dictionary<char, Vector2> { { 'R', Vector2.right }, { 'D', Vector2.down }, { 'L', Vector2.left }, { 'U', Vector2.up } };
        // Move waits one second per tile plus 0.1 s. Bucket drops onto a tile, offset by 10 each
        // way, or parks off the grid when given -1.
        void Move(char d, int tiles) { Swipe(level.brush, dirs[d] * 100); EngineHost.RunSeconds(tiles + 0.1f); }
        void Bucket(int tile) => Drag(level.bucket, tile < 0 ? new Vector2(0, -600) : (Vector2)level.items[tile].position + new Vector2(10, 10));
        // Down 3 paints tiles 7, 11 and 15. Left 3 then paints 14, 13 and 12, and up 3 paints 8, 4
        // and 0.
        Move('D', 3);
        Assert.Equal(15, level.brushIndex);
        Move('L', 3);
        Move('U', 3);
        // With the bucket on tile 2, a swipe to the right from tile 0 stops at 1.
        Bucket(2);
        Assert.Equal(2, level.bucketIndex);
        Move('R', 1);
        Assert.Equal(1, level.brushIndex);
        Bucket(-1);
        // Down from tile 1 passes 5, 9 and 13. With the bucket on 15, a swipe to the right from 13
        // stops at 14.
        Move('D', 3);
        Bucket(15);
        Move('R', 1);
        Bucket(-1);
        // Up from tile 14 paints 10, 6 and 2, the last three unpainted tiles.
        Swipe(level.brush, Vector2.up * 100);
        AssertWon(377);
    }
}
