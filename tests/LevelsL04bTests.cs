/*
 * Drives each of these levels through scripted input and checks that it ends in a win. Each test
 * opens its level with OpenLevel. It either adjusts the built component in a setup callback, with
 * named arrays sized by the trailing tuples, or builds the scene itself with SceneObjects.Make
 * plus Box and Emitter colliders. It then feeds swipes, drags, clicks and pointer events and
 * advances EngineHost by frames or seconds so timed steps can finish. Intermediate state is
 * asserted before AssertWon. Where a level reloads after a failure, the setup closure reads a
 * captured firstTry flag so the rebuilt scene differs, and the test looks the level up again
 * afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Levels 380 to 398.</summary>
public class LevelsL04bTests : GameTest
{
    /// <summary>
    /// Swiping the closed sign right is expected to bring up the open sign within 1.1 s, and five
    /// seconds later the guy must stand exactly on guyTarget at (0, 300).
    /// </summary>
    [Fact]
    public void Level380TheOpenSignStopsTrafficAndTheGuyCrosses()
    {
        var level = OpenLevel<Level380>(380, l =>
        {
            // trafficAudio is given a fresh AudioSource on the level object, so the level has a
            // source to play traffic through.
            l.trafficAudio = l.gameObject.AddComponent<AudioSource>();
            l.signOpen.SetActive(false);
            // A zero x scale starts the open sign collapsed as well as inactive.
            l.signOpen.transform.localScale = new Vector3(0, 1, 1);
            l.guyTarget.anchoredPosition = new Vector2(0, 300);
        }, ("carSprites", 2));
        EngineHost.RunSeconds(2);
        // Two seconds in, the first car is expected to be somewhere inside x -750..750.
        Assert.InRange(level.car1.rectTransform.anchoredPosition.x, -750, 750);
        Swipe(level.signClosed, new Vector2(200, 0));
        EngineHost.RunSeconds(1.1f);
        Assert.True(level.signOpen.activeSelf);
        EngineHost.RunSeconds(5);
        Assert.Equal(new Vector2(0, 300), level.guy.anchoredPosition);
        AssertWon(380);
    }

    [Fact]
    public void Level381FourTargetsNeedASplitArrowForTheBagOtherwiseItRunsOut()
    {
        // Captured by the setup lambda, which runs again when the level reloads, so clearing it
        // after the first failure changes the rebuilt scene.
        bool firstTry = true;
        OpenLevel<Level381>(381, () =>
        {
            var level = SceneObjects.Make<Level381>(null, l =>
            {
                l.rotateSpeed = 120;
                l.ranges = new float[] { 60, 30, 0, -30, -60 };
                foreach (var s in l.snappeds) s.SetActive(false);
                // Only two of the four bag arrows start active, so three plain shots are expected
                // to run out and fail the first try.
                for (int i = 0; i < 4; i++) l.arrowsInBag[i].SetActive(i < 2);
                // Each split arrow gets a 20-unit trigger box at (0, -500) and starts hidden.
                foreach (var s in l.splitteds) { Box(s, new Vector2(0, -500), 20, trigger: true); s.gameObject.SetActive(false); }
            }, ("aims", 4), ("snappeds", 4), ("arrowsInBag", 4), ("splitteds", 8));
            // On the retry, a 100-unit box named trig is also placed at (0, -500), the same point
            // as the split arrows' boxes.
            if (!firstTry) Box(SceneObjects.Child(level.transform, "trig").transform, new Vector2(0, -500), 100);
        });
        void Shoot(int aim)
        {
            var l = Object.FindObjectOfType<Level381>();
            // Steps one frame at a time, for at most 600 frames, until the aim is shown, the
            // button accepts clicks and an arrow is in hand. If the limit runs out, the click
            // happens anyway.
            for (int i = 0; i < 600 && !(l.aims[aim].activeSelf && l.button.interactable && l.arrowInHand.gameObject.activeSelf); i++) EngineHost.Frame();
            Click(l.button);
        }
        Shoot(0); Shoot(1); Shoot(2);
        EngineHost.RunFrames(2);
        Assert.Equal(1, Marks("wrongPrefab"));
        firstTry = false;
        // 3.1 s lets the reload finish, which is why the level is found again below.
        EngineHost.RunSeconds(3.1f);
        var level = Object.FindObjectOfType<Level381>();
        // No snapped arrow is showing, which confirms the reloaded instance starts fresh.
        Assert.False(level.snappeds[0].activeSelf);
        Shoot(0);
        // The second shot at the same aim is expected to show the first split arrow.
        Shoot(0);
        Assert.True(level.splitteds[0].gameObject.activeSelf);
        EngineHost.RunFrames(2);
        Assert.Equal(4, level.count1);
        // One shot at each remaining aim must fill every snapped slot.
        Shoot(1); Shoot(2); Shoot(3);
        Assert.All(level.snappeds, s => Assert.True(s.activeSelf));
        AssertWon(381);
    }

    [Fact]
    public void Level382TheSofaMovedUpFreesTheSecondCarpet()
    {
        var level = OpenLevel<Level382>(382, l =>
        {
            l.carpet2.gameObject.SetActive(false);
            l.carpet2.enabled = false;
            l.carpet3.SetActive(false);
            // The sofa's drag component starts disabled, so the first drag to (0, 0) must leave it
            // at y -200. The later drag counts only if the level has enabled dragging by then.
            l.sofa.gameObject.AddComponent<DraggableItemV2>().enabled = false;
            l.sofa.anchoredPosition = new Vector2(0, -200);
        });
        Drag(level.sofa, new Vector2(0, 0));
        Assert.Equal(-200, level.sofa.anchoredPosition.y);
        Swipe(level.carpet1, new Vector2(200, 0));
        Assert.True(level.carpet2.gameObject.activeSelf);
        Swipe(level.carpet2, new Vector2(200, 0));
        // With the sofa still down, swiping the second carpet must not reveal the third.
        Assert.False(level.carpet3.activeSelf);
        // After the first carpet is gone, the sofa is dragged up again, and this time swiping
        // carpet2 reveals carpet3.
        Drag(level.sofa, new Vector2(0, 0));
        Swipe(level.carpet2, new Vector2(200, 0));
        Assert.True(level.carpet3.activeSelf);
        AssertWon(382);
    }

    [Fact]
    public void Level383EveryItemSwipedAwayOnceItsBlockersLeftWins()
    {
        var level = OpenLevel<Level383>(383, null, ("items", 9));
        // dirs[i] is the direction that clears items[i]; each swipe below is 100 units that way.
        var dirs = new[] { Vector2.left, Vector2.right, Vector2.right, Vector2.down, Vector2.right, Vector2.up, Vector2.right, Vector2.up, Vector2.down };
        // items[1] is still blocked, so its swipe is expected not to count.
        Swipe(level.items[1], dirs[1] * 100);
        Assert.Equal(0, level.count);
        // Nine swipes on the same item must count only once.
        for (int i = 0; i < 9; i++) Swipe(level.items[0], dirs[0] * 100);
        Assert.Equal(1, level.count);
        EngineHost.RunSeconds(2.1f);
        // With one item of nine cleared, no correct mark may appear even after 2.1 s.
        Assert.Equal(0, Marks("correctPrefab"));
        // An order in which each item's blockers are already gone brings the count to 9.
        foreach (var i in new[] { 2, 1, 5, 4, 8, 7, 6, 3 }) Swipe(level.items[i], dirs[i] * 100);
        Assert.Equal(9, level.count);
        AssertWon(383);
    }

    [Fact]
    public void Level384EachStarInItsSlotFillsItThreeWin()
    {
        Level384 level = null;
        var stars = new DraggableItemV2[3];
        OpenLevel<Level384>(384, () =>
        {
            level = SceneObjects.Make<Level384>(null, l =>
            {
                // Each slot gets a disabled Image, which is enabled once filled, and a 60-unit
                // trigger. For i = 0, 1, 2 the trigger sits at x = i*200-200, giving -200, 0, 200
                // on y 300.
                for (int i = 0; i < 3; i++) { l.snappeds[i].gameObject.AddComponent<Image>().enabled = false; Box(l.snappeds[i], new Vector2(i * 200 - 200, 300), 60, trigger: true); }
            }, ("sprites", 3), ("items1", 3), ("items2", 3), ("snappeds", 3));
            // Star i starts 700 units below its slot, at the same x.
            for (int i = 0; i < 3; i++) stars[i] = Piece(level.transform, new Vector2(i * 200 - 200, -400), "star" + i);
        });
        PointerDown(level.arm);
        // The arm is locked while the reels spin and unlocked again after 1.1 s.
        Assert.False(level.arm.interactable);
        EngineHost.RunSeconds(1.1f);
        Assert.True(level.arm.interactable);
        var reels = level.items1.Select(i => i.sprite).ToArray();
        // The spin is expected not to show three matching sprites.
        Assert.False(reels[0] == reels[1] && reels[1] == reels[2]);
        for (int i = 0; i < 3; i++) Drag(stars[i], new Vector2(i * 200 - 200, 300));
        Assert.True(level.snappeds[2].GetComponent<Image>().enabled);
        // After all three stars are placed, the arm stays locked.
        Assert.False(level.arm.interactable);
        AssertWon(384);
    }

    [Fact]
    public void Level385OnlyTwoLeftOnTheSideOfTheFifthWins()
    {
        Level385 level = null;
        OpenLevel<Level385>(385, () =>
        {
            level = SceneObjects.Make<Level385>(null, l =>
            {
                l.mons.SetActive(false);
                // Top and bottom zones are 1000 by 400 triggers centred at y 300 and y -300.
                Box(l.top, new Vector2(0, 300), 1000, trigger: true).size = new Vector2(1000, 400);
                Box(l.bot, new Vector2(0, -300), 1000, trigger: true).size = new Vector2(1000, 400);
                // i % 3 gives x -200, 0, 200. Items 0 to 2 start on the top row at y 300 and items
                // 3 to 5 on the bottom row at y -300.
                for (int i = 0; i < 6; i++) Emitter(l.items[i], new Vector2(i % 3 * 200 - 200, i < 3 ? 300 : -300));
            }, ("items", 6));
        });
        Drag(level.items[0], new Vector2(-200, -300));
        Assert.True(level.isBot[0]);
        // Entering the bottom zone reparents the item under bot as well as setting its isBot flag.
        Assert.Same(level.bot, level.items[0].transform.parent);
        Drag(level.items[0], new Vector2(-200, 300));
        // With item 0 back on top, the sides hold three and three, and mons must stay hidden.
        Assert.False(level.mons.activeSelf);
        Drag(level.items[3], new Vector2(0, 300));
        // Moving item 3 up leaves two items below, which shows mons.
        Assert.True(level.mons.activeSelf);
        AssertWon(385);
    }

    [Fact]
    public void Level386TheCardsInTheRightOrderWinTheBattleOtherwiseItReloads()
    {
        OpenLevel<Level386>(386, () => SceneObjects.Make<Level386>(null, l =>
        {
            for (int i = 0; i < 3; i++)
            {
                l.cardPlaces[i].position = new Vector2(i * 300 - 300, -300);
                Emitter(l.cards[i], new Vector2(i * 300 - 300, -300), 60);
                l.enemies[i].anchoredPosition = new Vector2(i * 300 - 300, 300);
            }
        }, ("cards", 3), ("cardPlaces", 3), ("enemies", 3)));
        // Make ran inside the callback, so the level is found in the scene.
        var level = Object.FindObjectOfType<Level386>();
        Click(level.battleButton);
        // Battling with the starting order fails. 1.6 s lets the failure mark appear, and a
        // further 3.1 s lets the reload run.
        EngineHost.RunSeconds(1.6f);
        Assert.Equal(1, Marks("wrongPrefab"));
        EngineHost.RunSeconds(3.1f);
        level = Object.FindObjectOfType<Level386>();
        // The trailing 1 is passed to Drag on both card moves. Dropping card 1 on slot x -300
        // swaps it with card 0, which slides to x 0 within 0.6 s. Dropping card 2 on x 0 then
        // pushes card 0 on to x 300.
        Drag(level.cards[1], new Vector2(-300, -300), 1);
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(new Vector3(0, -300), level.cards[0].position);
        Drag(level.cards[2], new Vector2(0, -300), 1);
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(new Vector3(300, -300), level.cards[0].position);
        Click(level.battleButton);
        EngineHost.RunSeconds(1.1f);
        Assert.All(level.enemies, e => Assert.False(e.gameObject.activeSelf));
        AssertWon(386);
    }

    [Fact]
    public void Level388TheButtonsInOrderWinAWrongOneStartsOver()
    {
        var level = OpenLevel<Level388>(388, null, ("buttons", 6));
        Click(level.buttons[0]);
        Click(level.buttons[1]);
        Assert.Equal(1, Marks("wrongPrefab"));
        // A wrong press restarts the sequence: the first button is clickable again and shows the
        // off sprite.
        Assert.True(level.buttons[0].interactable);
        Assert.Same(level.off, level.buttons[0].image.sprite);
        // The level's own order array gives the right sequence of button indices.
        foreach (var i in level.order) Click(level.buttons[i]);
        // Passes if any AudioSource on the AudioManager holds the button-click clip.
        Assert.Contains(AudioManager.instance.GetComponents<AudioSource>(), s => s.clip == AudioManager.instance.buttonClickSound);
        AssertWon(388);
    }

    [Fact]
    public void Level389TheHiddenKnobPushedUpTurnsTheMusicOff()
    {
        var level = OpenLevel<Level389>(389, l =>
        {
            l.music = l.gameObject.AddComponent<AudioSource>();
            // The hidden knob is draggable only vertically and starts at y -470.
            l.hiddenButton.gameObject.AddComponent<DraggableItemV2>().dragType = DraggableItemV2.DragType.Vertical;
            l.hiddenButton.anchoredPosition = new Vector2(-145, -470);
            l.items2[0].SetActive(false);
        }, ("items1", 1), ("items2", 1));
        EngineHost.Frame();
        // One frame after loading, the visible button is at (-117, -330) and the music is silent.
        Assert.Equal(new Vector2(-117, -330), level.button.anchoredPosition);
        Assert.Equal(0, level.music.volume, 3);
        // A drag aimed at y -370 is expected to leave the knob at y -270, and one frame later the
        // volume reaches 1. A further push to y -80 mutes the music and shows items2[0].
        Drag(level.hiddenButton, new Vector2(-145, -370));
        Assert.Equal(new Vector2(-145, -270), level.hiddenButton.anchoredPosition);
        EngineHost.Frame();
        Assert.Equal(1, level.music.volume, 3);
        Drag(level.hiddenButton, new Vector2(-145, -80));
        Assert.True(level.music.mute);
        Assert.True(level.items2[0].activeSelf);
        AssertWon(389);
    }

    [Fact]
    public void Level390TheStretchedBlockReachesTheTrollAGuyTouchingItReloads()
    {
        bool firstTry = true;
        OpenLevel<Level390>(390, () =>
        {
            MainCamera();
            var level = SceneObjects.Make<Level390>(null, l =>
            {
                l.speed = 5;
                l.jumpHeight = 400;
                l.blockUp.gameObject.AddComponent<SpriteRenderer>();
                Box(l.blockUp, new Vector2(5, 0), 1, trigger: true);
                l.button.transform.position = new Vector2(5, 0);
                l.guys[0].gameObject.AddComponent<ButtonTrigger>().interactable = false;
                l.guys[0].gameObject.AddComponent<Rigidbody2D>();
                // On the first try the guy sits at x -3, on the troll's box, and the level fails
                // within 0.1 s. The retry places him at x -1.
                Box(l.guys[0], new Vector2(firstTry ? -3 : -1, 0.6f), 1);
            }, ("guys", 1));
            Box(SceneObjects.Child(level.transform, "troll").transform, new Vector2(-3, 0), 1);
            // A 20 by 10 floor centred at y -5, so its top edge is at y 0.
            Box(SceneObjects.Child(level.transform, "linebottom").transform, new Vector2(0, -5), 1).size = new Vector2(20, 10);
        });
        EngineHost.RunSeconds(0.1f);
        Assert.Equal(1, Marks("wrongPrefab"));
        firstTry = false;
        EngineHost.RunSeconds(3.1f);
        var level = Object.FindObjectOfType<Level390>();
        var guy = level.guys[0];
        EngineHost.Frame();
        // After the reload the guy becomes clickable within one frame.
        Assert.True(guy.GetComponent<ButtonTrigger>().interactable);
        // OnMouseDown on the guy is expected to lift him above his starting height of 0.6 within
        // three frames.
        guy.SendMessage("OnMouseDown");
        EngineHost.RunFrames(3);
        Assert.True(guy.transform.position.y > 0.6f);
        // The stretch is simulated by pressing the mouse at the origin, sending OnMouseDown to the
        // button, and moving the held mouse to (0, 2). After two frames, blockUp's collider height
        // must round to 7.2 at one decimal.
        EngineHost.SetMouse(Vector2.zero, true);
        level.button.SendMessage("OnMouseDown");
        EngineHost.SetMouse(new Vector2(0, 2), true);
        EngineHost.RunFrames(2);
        Assert.Equal(7.22f, level.blockUp.GetComponent<BoxCollider2D>().size.y, 1);
        level.button.SendMessage("OnMouseUp");
        AssertWon(390);
    }

    [Fact]
    public void Level391TheSwordOpensTheHoleThenTheCandleWins()
    {
        Level391 level = null;
        DraggableItemV2 other = null;
        OpenLevel<Level391>(391, () =>
        {
            level = SceneObjects.Make<Level391>(null, l =>
            {
                // The Animator starts disabled so the test can see the sword enable it. The test
                // then ends the animation by calling AnimDone itself.
                l.gameObject.AddComponent<Animator>().enabled = false;
                Emitter(l.sword, new Vector2(-300, -400));
                Emitter(l.candle, new Vector2(300, -400));
                l.hole2.SetActive(false);
                l.face2.SetActive(false);
            }, ("kids", 3), ("kidTargets", 3));
            Box(SceneObjects.Child(level.transform, "hole1").transform, new Vector2(0, 300), 100);
        });
        Drag(level.candle, new Vector2(0, 300));
        // Using the candle before the sword has no effect.
        Assert.False(level.hole2.activeSelf);
        Drag(level.candle, new Vector2(300, -400));
        Drag(level.sword, new Vector2(0, 300));
        Assert.True(level.GetComponent<Animator>().enabled);
        level.AnimDone();
        // Once the animation is done, the sword is back at its start.
        Assert.Equal(new Vector3(-300, -400), level.sword.transform.position);
        Drag(level.candle, new Vector2(0, 300));
        Assert.True(level.hole2.activeSelf);
        // 2.1 s after hole2 opens, the second face is shown.
        EngineHost.RunSeconds(2.1f);
        Assert.True(level.face2.activeSelf);
        AssertWon(391);
    }

    [Fact]
    public void Level392TheButtonWinsOnlyOnceAllThreeAreSwiped()
    {
        var level = OpenLevel<Level392>(392, l => { foreach (var i in l.items) i.gameObject.AddComponent<Image>(); }, ("items", 3), ("targets", 3));
        Swipe(level.items[0], new Vector2(200, 0));
        // Swiping item 0 twice must not stand in for item 2: the button press that follows still
        // does not win.
        Swipe(level.items[0], new Vector2(200, 0));
        Swipe(level.items[1], new Vector2(200, 0));
        PointerDown(level.btn);
        EngineHost.RunSeconds(3.1f);
        Assert.Equal(0, Marks("correctPrefab"));
        Swipe(level.items[2], new Vector2(200, 0));
        // A swiped item stops catching pointer raycasts.
        Assert.False(level.items[2].GetComponent<Image>().raycastTarget);
        PointerDown(level.btn);
        AssertWon(392);
    }

    [Fact]
    public void Level393FiveCandiesInTheMouthWin()
    {
        Level393 level = null;
        OpenLevel<Level393>(393, () =>
        {
            level = SceneObjects.Make<Level393>(null, l =>
            {
                l.scales = new float[] { 1.1f, 1.2f, 1.3f, 1.4f, 1.5f };
                // Candy i starts at x = i*150-300, giving -300 to 300 in 150 steps, on y -400.
                for (int i = 0; i < 5; i++) { Emitter(l.candies[i], new Vector2(i * 150 - 300, -400)); l.candies[i].name = "candy" + i; }
            }, ("candies", 5), ("sugars", 2));
            Box(SceneObjects.Child(level.transform, "trig").transform, new Vector2(0, 300), 100);
        });
        for (int i = 0; i < 4; i++) Drag(level.candies[i], new Vector2(0, 300));
        // After four candies, sugars[0] is still hidden, candies[1] is still active and candies[3]
        // is gone.
        Assert.False(level.sugars[0].activeSelf);
        Assert.True(level.candies[1].gameObject.activeSelf);
        Assert.False(level.candies[3].gameObject.activeSelf);
        EngineHost.RunSeconds(0.8f);
        // 0.8 s later, sugarAll's x scale matches scales[3] = 1.4 to two decimals, the entry for
        // the fourth candy.
        Assert.Equal(1.4f, level.sugarAll.localScale.x, 2);
        Drag(level.candies[4], new Vector2(0, 300));
        AssertWon(393);
    }

    [Fact]
    public void Level394TheCutPiecesSwappedOntoTheRightBodiesWin()
    {
        Level394 level = null;
        OpenLevel<Level394>(394, () =>
        {
            level = SceneObjects.Make<Level394>(null, l =>
            {
                Emitter(l.knife, new Vector2(0, -600));
                // The six pieces are spread from x -450 to 300 on y 100, with their dragging
                // disabled. Only arm2 and leg2 get fixed names; the others keep theirs.
                foreach (var (piece, x) in new[] { (l.arm1, -450), (l.arm2, -300), (l.leg1, -150), (l.leg2, 0), (l.body1, 150), (l.body2, 300) })
                {
                    Emitter(piece, new Vector2(x, 100));
                    piece.GetComponent<DraggableItemV2>().enabled = false;
                    piece.name = piece == l.arm2 ? "arm2" : piece == l.leg2 ? "leg2" : piece.name;
                }
                l.body1.gameObject.SetActive(false);
                l.body2.gameObject.SetActive(false);
                foreach (var g in new[] { l.face12, l.face22, l.face32, l.legCut, l.armCut, l.bodyCut }) g.SetActive(false);
            });
            Box(SceneObjects.Child(level.transform, "bodyTrig").transform, new Vector2(600, 100), 60);
            // tabak1 to tabak3 are trays at x = i*300-600, giving -300, 0, 300 on y 500.
            for (int i = 1; i <= 3; i++) Box(SceneObjects.Child(level.transform, "tabak" + i).transform, new Vector2(i * 300 - 600, 500), 60);
        });
        // Each knife pass goes up onto a target and back to its start. x -300 hits arm2, x 0 hits
        // leg2, and x 600 hits the body trigger.
        foreach (var x in new[] { -300, 0, 600 }) { Drag(level.knife, new Vector2(x, 100)); Drag(level.knife, new Vector2(x, -600)); }
        EngineHost.RunSeconds(1.1f);
        Assert.True(level.bodyCut.activeSelf);
        // After the cuts, arm1 becomes draggable and body1 sits at anchored y -255, checked to one
        // decimal.
        Assert.True(level.arm1.GetComponent<DraggableItemV2>().enabled);
        Assert.Equal(-255, level.body1.GetComponent<RectTransform>().anchoredPosition.y, 1);
        Drag(level.arm1, new Vector2(-300, 500));
        // arm1 alone on the first tray leaves tabaks[0] at 0 and face12 hidden. Adding leg1 sets
        // it to 2 and shows face12.
        Assert.Equal(0, level.tabaks[0]);
        Assert.False(level.face12.activeSelf);
        Drag(level.leg1, new Vector2(-300, 500));
        Assert.Equal(2, level.tabaks[0]);
        Assert.True(level.face12.activeSelf);
        EngineHost.RunSeconds(1.1f);
        // 1.1 s later, arm1 is back at y -255 and is then placed on the second tray, with body2 on
        // the third.
        Assert.Equal(-255, level.arm1.GetComponent<RectTransform>().anchoredPosition.y, 1);
        Drag(level.arm1, new Vector2(0, 500));
        Drag(level.body2, new Vector2(300, 500));
        AssertWon(394);
    }

    [Fact]
    public void Level396BothBonesSwipedOnTheMaskWin()
    {
        Level396 level = null;
        OpenLevel<Level396>(396, () =>
        {
            level = SceneObjects.Make<Level396>(null, l =>
            {
                // Each bone starts with its component disabled, and a swipe made before it is on
                // the mask does not mark it done.
                foreach (var (bone, x) in new[] { (l.bone1, -300f), (l.bone2, 300f) }) { Emitter(bone, new Vector2(x, -400)); bone.enabled = false; }
                l.face2.SetActive(false);
            });
            Box(SceneObjects.Child(level.transform, "mask").transform, new Vector2(0, 300), 200);
        });
        Swipe(level.bone1, new Vector2(0, 200));
        Assert.False(level.bone1Done);
        // The bones are placed at x -50 and 50, both inside the 200-unit mask box, and then
        // swiped.
        Drag(level.bone1, new Vector2(-50, 300));
        Swipe(level.bone1, new Vector2(0, 200));
        Drag(level.bone2, new Vector2(50, 300));
        Swipe(level.bone2, new Vector2(0, 200));
        EngineHost.RunSeconds(1.1f);
        Assert.True(level.face2.activeSelf);
        AssertWon(396);
    }

    [Fact]
    public void Level397TheHatHeldOnItsPlaceASecondWins()
    {
        Level397 level = null;
        OpenLevel<Level397>(397, () =>
        {
            level = SceneObjects.Make<Level397>(null, l => { Emitter(l.hat, new Vector2(0, -400)); l.face2.SetActive(false); });
            Box(SceneObjects.Child(level.transform, "trig").transform, new Vector2(0, 300), 100);
        });
        // The hat is carried with a held mouse instead of Drag, so it stays over the trigger. Half
        // a second there, then leaving, resets timer to 0; 1.1 s unbroken there shows the second
        // face.
        EngineHost.SetMouse(level.hat.transform.position, true);
        PointerDown(level.hat);
        EngineHost.SetMouse(new Vector2(0, 300), true);
        EngineHost.RunSeconds(0.5f);
        EngineHost.SetMouse(new Vector2(0, -400), true);
        EngineHost.RunFrames(2);
        Assert.Equal(0, level.timer);
        EngineHost.SetMouse(new Vector2(0, 300), true);
        EngineHost.RunSeconds(1.1f);
        Assert.True(level.face2.activeSelf);
        AssertWon(397);
    }

    [Fact]
    public void Level398TheXrayHeldOnTheBodyASecondWins()
    {
        Level398 level = null;
        OpenLevel<Level398>(398, () =>
        {
            level = SceneObjects.Make<Level398>(null, l => Emitter(l.xray, new Vector2(0, -400)));
            Box(SceneObjects.Child(level.transform, "trig").transform, new Vector2(0, 300), 100);
        });
        // Dropping the x-ray on the body for only 0.5 s and then moving it off resets the timer. A
        // full 1.1 s on the body wins and turns off its dragging.
        Drag(level.xray, new Vector2(0, 300));
        EngineHost.RunSeconds(0.5f);
        Drag(level.xray, new Vector2(0, -400));
        Assert.Equal(0, level.timer);
        Drag(level.xray, new Vector2(0, 300));
        EngineHost.RunSeconds(1.1f);
        Assert.False(level.xray.GetComponent<DraggableItemV2>().enabled);
        AssertWon(398);
    }
}
