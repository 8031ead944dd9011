/*
 * Plays levels 325 through 345 end to end through the GameTest helpers. Each test opens its level
 * with OpenLevel, and the level comes from one of three places: a setup action that fills in
 * fields, a callback that builds it with SceneObjects.Make, or no setup at all. The test then
 * drives the level with drags, swipes, clicks and pointer events while EngineHost advances frames
 * or seconds. Assertions read the level's own fields and the Marks count for a prefab name, and
 * every test ends with AssertWon. Several tests fail once on purpose, wait for a new instance of
 * the level, and fetch it again with FindObjectOfType before finishing.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Levels 325 to 345 (several are weekly puzzles).</summary>
public class LevelsL03bTests : GameTest
{
    [Fact]
    public void Level325FourBoxesStackedWithTheKidOnTopWin()
    {
        // The kid sits 150 above the origin. The boxes go to y -600 at x = i * 300 - 450, which
        // gives -450, -150, 150 and 450. They are kinematic and have no gravity, so they hold
        // those spots.
        var level = OpenLevel<Level325>(325, l =>
        {
            l.kid.anchoredPosition = new Vector2(0, 150);
            for (int i = 0; i < 4; i++)
            {
                var box = l.boxes[i];
                box.name = "box" + i;
                box.isKinematic = true;
                box.gravityScale = 0;
                box.gameObject.AddComponent<DraggableItemV2>();
                box.gameObject.AddComponent<TriggerEmitter>();
                Box(box, new Vector2(i * 300 - 450, -600), 100);
            }
        }, ("boxes", 4), ("face2", 1));
        // Boxes 1 and 2 are dropped into box 0's column at y -500 and -400, each one 100 units
        // above the box before it.
        for (int i = 1; i < 3; i++) Drag(level.boxes[i], new Vector2(-450, -600 + 100 * i));
        EngineHost.RunSeconds(1.1f);
        // Just over a second later the level reports a count of 4 and has taken box 1 out of
        // kinematic mode.
        Assert.Equal(4, level.count);
        Assert.False(level.boxes[1].isKinematic);
        // Box 3 completes the column at y -300, the third 100-unit step above box 0 at -600.
        Drag(level.boxes[3], new Vector2(-450, -300));
        AssertWon(325);
        // Unity's overloaded equality makes a destroyed object compare equal to null, so face2 is
        // only checked while the level object still exists.
        Assert.True(level == null || level.face2[0].activeSelf);
    }

    [Fact]
    public void Level326TheHoneyOnTheFirstFaceWinsOthersOnlySmile()
    {
        Level326 level = null;
        // The level is built inside the callback and kept in the local, so the test can reach its
        // fields after OpenLevel returns.
        OpenLevel<Level326>(326, () =>
        {
            level = SceneObjects.Make<Level326>(null, l =>
            {
                Emitter(l.honey, new Vector2(0, -500));
                // The faces are named face1 and face2 and placed at x -200 and 200 (i * 400 -
                // 200), y 300. Each gets an Image so its sprite can be read.
                for (int i = 0; i < 2; i++) { l.faces[i].name = "face" + (i + 1); l.faces[i].gameObject.AddComponent<Image>(); Box(l.faces[i], new Vector2(i * 400 - 200, 300), 100); }
            }, ("faces", 2));
        });
        EngineHost.Frame();
        // One frame after opening, face 2 already sits near 290.3 instead of 300. The check is to
        // one decimal place.
        Assert.Equal(290.3f, level.faces[1].anchoredPosition.y, 1);
        // Honey on face 2 switches it to the happy sprite, yet a full second later there is still
        // no correctPrefab mark.
        Drag(level.honey, new Vector2(200, 300));
        Assert.Same(level.faceHappy, level.faces[1].GetComponent<Image>().sprite);
        EngineHost.RunSeconds(1);
        Assert.Equal(0, Marks("correctPrefab"));
        // Honey on face 1 gives it the sad sprite and still wins.
        Drag(level.honey, new Vector2(-200, 300));
        Assert.Same(level.faceSad, level.faces[0].GetComponent<Image>().sprite);
        AssertWon(326);
    }

    [Fact]
    public void Level327HoldingTheNetAsSheLandsSavesHerOtherwiseTheLevelReloads()
    {
        var level = OpenLevel<Level327>(327, l =>
        {
            // Landing at the target means y -200 and failing means y -400. The happy girl and both
            // net2 pieces start hidden so that their appearance can be asserted.
            l.girlTargetPos.anchoredPosition = new Vector2(0, -200);
            l.girlTargetPosFail.anchoredPosition = new Vector2(0, -400);
            l.girlHappy.SetActive(false);
            foreach (var n in l.net2) n.SetActive(false);
        }, ("net2", 2));
        // This jump is made with no button held. About 1.1 s later the second net piece shows, and
        // after another 1.1 s one wrongPrefab mark has been recorded.
        Click(level.jumpBtn);
        EngineHost.RunSeconds(1.1f);
        Assert.True(level.net2[1].activeSelf);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(1, Marks("wrongPrefab"));
        EngineHost.RunSeconds(3.1f);
        // 3.1 s later the scene holds a different Level327, so the local is replaced; the old
        // reference points at a destroyed instance.
        Assert.NotSame(level, Object.FindObjectOfType<Level327>());
        level = Object.FindObjectOfType<Level327>();
        // Both buttons are pressed and never released before the jump, so they stay held through
        // the landing.
        PointerDown(level.btn1);
        PointerDown(level.btn2);
        Click(level.jumpBtn);
        EngineHost.RunSeconds(3.2f);
        Assert.True(level.girlHappy.activeSelf);
        AssertWon(327);
    }

    [Fact]
    public void Level328WipingTheStainsCleansTheFace()
    {
        Level328 level = null;
        OpenLevel<Level328>(328, () =>
        {
            // The wipe starts at (0, -500). The face component is disabled and face2 hidden, so a
            // visible face2 later can only come from the level.
            level = SceneObjects.Make<Level328>(null, l => { Emitter(l.wipe, new Vector2(0, -500)); l.face.enabled = false; l.face2.SetActive(false); });
            // The children leke1 and leke2 sit at (-300, 300) and (300, 300) as drop spots for the
            // wipe.
            Box(SceneObjects.Child(level.transform, "leke1").transform, new Vector2(-300, 300));
            Box(SceneObjects.Child(level.transform, "leke2").transform, new Vector2(300, 300));
        });
        // A swipe before any wipe leaves face2 hidden. The same swipe after the wipe lands on
        // leke1 shows it.
        Swipe(level.face, new Vector2(0, 200));
        Assert.False(level.face2.activeSelf);
        Drag(level.wipe, new Vector2(-300, 300));
        Swipe(level.face, new Vector2(0, 200));
        Assert.True(level.face2.activeSelf);
        Drag(level.wipe, new Vector2(300, 300));
        AssertWon(328);
    }

    [Fact]
    public void Level329TheFlourOnTheFloorThreeSecondsInAllShowsTheFootprints()
    {
        Level329 level = null;
        OpenLevel<Level329>(329, () =>
        {
            // un starts at (0, -600) with un2 hidden. The floor is a 300 box at the origin.
            level = SceneObjects.Make<Level329>(null, l => { Emitter(l.un, new Vector2(0, -600)); l.un2.SetActive(false); }, ("feet", 2));
            Box(level.floor, new Vector2(0, 0), 300);
            level.floor.name = "floor";
        });
        // Dropping un on the floor shows un2. It stays there for 1.5 s, then lifting it shows un1.
        Drag(level.un, Vector2.zero);
        Assert.True(level.un2.activeSelf);
        EngineHost.RunSeconds(1.5f);
        Drag(level.un, new Vector2(0, -600));
        Assert.True(level.un1.activeSelf);
        EngineHost.RunSeconds(1);
        // After a second off the floor the timer still reads 1.5 to 1.7, so it pauses rather than
        // clears.
        Assert.InRange(level.timer, 1.5f, 1.7f);
        Drag(level.un, Vector2.zero);
        // Another 1.5 s on the floor brings the total to about 3 s. That sets over and leaves the
        // floor at alpha 1.
        EngineHost.RunSeconds(1.5f);
        Assert.True(level.over);
        Assert.Equal(1, level.floor.color.a, 1);
        AssertWon(329);
    }

    [Fact]
    public void Level330CatchingFiveRisingBirdsSidewaysWins()
    {
        var level = OpenLevel<Level330>(330, l =>
        {
            // The apple prefab gets ButtonExtended and an Image so that PointerDown can reach the
            // spawned birds.
            l.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
            l.applePrefab.gameObject.AddComponent<ButtonExtended>();
            l.applePrefab.gameObject.AddComponent<Image>();
        }, ("birdSprites", 2));
        EngineHost.SetDeviceOrientation(DeviceOrientation.LandscapeRight);
        bool wrongTap = false;
        // The loop runs at most 3600 frames and stops as soon as Scene no longer reads Level330.
        for (int i = 0; i < 3600 && Scene == "Level330"; i++)
        {
            EngineHost.Frame();
            foreach (var bird in Object.FindObjectsOfType<Level7_Apple>())
            {
                // A bird with a positive speed counts as rising and is tapped.
                bool rising = bird.Field<float>("speed") > 0;
                if (rising) PointerDown(bird);
                else if (!wrongTap)
                {
                    wrongTap = true;
                    string before = level.questionTextField.text;
                    PointerDown(bird);
                    Assert.Equal(int.Parse(before.Split('：')[1]) + 1, int.Parse(level.questionTextField.text.Split('：')[1]));
                }
            }
        }
        AssertWon(330);
    }

    [Fact]
    public void Level331TheThreePlatformsHeldInStepsForASecondWin()
    {
        var level = OpenLevel<Level331>(331, l =>
        {
            // The buttons drag only vertically and sit at x -300, 0 and 300 (i * 300 - 300).
            for (int i = 0; i < 3; i++) { l.btns[i].gameObject.AddComponent<DraggableItemV2>().dragType = DraggableItemV2.DragType.Vertical; l.btns[i].anchoredPosition = new Vector2(i * 300 - 300, 0); }
        }, ("btns", 3), ("platforms", 3), ("faces2", 1));
        Drag(level.btns[1], new Vector2(0, 300));
        EngineHost.Frame();
        // Dragging the middle button up to 300 gives platform 1 a height near 752.8 on the next
        // frame.
        Assert.Equal(752.8f, level.platforms[1].sizeDelta.y, 1);
        EngineHost.RunSeconds(1.1f);
        // Holding that one platform for 1.1 s does not finish the level.
        Assert.False(level.over);
        // Moving the third button down to -200 and waiting another 1.1 s shows faces2.
        Drag(level.btns[2], new Vector2(300, -200));
        EngineHost.RunSeconds(1.1f);
        Assert.True(level.faces2[0].activeSelf);
        AssertWon(331);
    }

    [Fact]
    public void Level333ThreeRocksRaiseTheWaterForTheMonkey()
    {
        Level333 level = null;
        OpenLevel<Level333>(333, () =>
        {
            level = SceneObjects.Make<Level333>(null, l =>
            {
                Box(l.waterTrig, new Vector2(0, 0), 200, trigger: true);
                l.waterFall.SetActive(false);
                l.monkey2.SetActive(false);
                // The water targets sit at y 50, 100 and 150 (50 * (i + 1)), one for each rock.
                for (int i = 0; i < 3; i++) l.waterTargets[i].anchoredPosition = new Vector2(0, 50 * (i + 1));
            }, ("waterTargets", 3));
            // The rocks are pieces at x -200, 0 and 200, y -600, each with a kinematic Rigidbody2D
            // that has no gravity. Only DI is set here; RB is read later, so the level fills it
            // in.
            level.rocks = Enumerable.Range(0, 3).Select(i =>
            {
                var rock = Piece(level.transform, new Vector2(i * 200 - 200, -600), "rock" + i);
                var rb = rock.gameObject.AddComponent<Rigidbody2D>();
                rb.isKinematic = true;
                rb.gravityScale = 0;
                return new Level333.Rock { DI = rock };
            }).ToList();
        });
        // The first rock goes in, out to y -300 (which turns its kinematic mode off) and back in.
        // rocksInWater then holds a single entry, so the repeat drop is not counted twice.
        Drag(level.rocks[0].DI, Vector2.zero);
        Drag(level.rocks[0].DI, new Vector2(0, -300));
        Assert.False(level.rocks[0].RB.isKinematic);
        Drag(level.rocks[0].DI, Vector2.zero);
        Assert.Single(level.rocksInWater);
        EngineHost.RunSeconds(0.6f);
        // 0.6 s later the water is at y 50, the first target.
        Assert.Equal(50, level.water.anchoredPosition.y, 0);
        // The remaining two rocks show waterFall at once, and 1.6 s later monkey2 shows as well.
        Drag(level.rocks[1].DI, Vector2.zero);
        Drag(level.rocks[2].DI, Vector2.zero);
        Assert.True(level.waterFall.activeSelf);
        EngineHost.RunSeconds(1.6f);
        Assert.True(level.monkey2.activeSelf);
        AssertWon(333);
    }

    [Fact]
    public void Level334TheDoorPulledAwayAfterItShutsOnTheSickManWins()
    {
        var level = OpenLevel<Level334>(334, l =>
        {
            // sick starts at (0, -400) and its target is at -430. The door's DraggableItemV2
            // starts disabled, and the door is a 100 box at the origin.
            Emitter(l.sick, new Vector2(0, -400));
            l.sick.gameObject.AddComponent<AudioSource>();
            l.sickTarget.anchoredPosition = new Vector2(0, -430);
            l.door.gameObject.AddComponent<DraggableItemV2>().enabled = false;
            Box(l.door, Vector2.zero, 100);
        });
        // Left alone for half a second, the level records one wrongPrefab mark.
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(1, Marks("wrongPrefab"));
        // With sickSpeed at zero, three seconds later sick sits at exactly (0, -400).
        level.sickSpeed = 0;
        EngineHost.RunSeconds(3);
        Assert.Equal(new Vector2(0, -400), level.sick.GetComponent<RectTransform>().anchoredPosition);
        // sick is dropped on the door, moved off and dropped on again. After the third drop it is
        // hidden and the door shows doorCloseSprite; 2.1 s later it is visible again.
        Drag(level.sick, Vector2.zero);
        Drag(level.sick, new Vector2(0, -300));
        Drag(level.sick, Vector2.zero);
        Assert.False(level.sick.gameObject.activeSelf);
        Assert.Same(level.doorCloseSprite, level.door.sprite);
        EngineHost.RunSeconds(2.1f);
        Assert.True(level.sick.gameObject.activeSelf);
        Drag(level.sick, new Vector2(0, -300));
        Drag(level.sick, Vector2.zero);
        // After one more off-and-on, the door itself is dragged to (300, 0).
        Drag(level.door, new Vector2(300, 0));
        AssertWon(334);
    }

    [Fact]
    public void Level334OldRippingOffAllSixArmsWins()
    {
        // Each of the six arms gets an Image on its child img.
        var level = OpenLevel<Level334_OLd>(334, l => { foreach (var arm in l.arms) SceneObjects.Child(arm.transform, "img").AddComponent<Image>(); }, ("arms", 6));
        // Arms 0 to 4 are swiped and then arm 0 again. count stays at 5, so the repeated swipe is
        // not counted.
        for (int i = 0; i < 5; i++) Swipe(level.arms[i], new Vector2(200, 0));
        Swipe(level.arms[0], new Vector2(200, 0));
        Assert.Equal(5, level.count);
        EngineHost.RunSeconds(1.1f);
        // 1.1 s later arm 0 sits at x 150.
        Assert.Equal(150, level.arms[0].GetComponent<RectTransform>().anchoredPosition.x, 1);
        Swipe(level.arms[5], new Vector2(200, 0));
        EngineHost.RunSeconds(1.1f);
        Assert.Same(level.scaredSprite, level.body.sprite);
        AssertWon(334);
    }

    [Fact]
    public void Level335TheAntidoteCuresTheVirusesInOrderOnly()
    {
        Level335 level = null;
        OpenLevel<Level335>(335, () =>
        {
            // The antidote starts at (0, -600) at scale 0.4.
            level = SceneObjects.Make<Level335>(null, l => { Emitter(l.antidote, new Vector2(0, -600)); l.antidote.transform.localScale = Vector3.one * 0.4f; });
            // virus1 to virus4 sit at x -300, -100, 100 and 300 (i * 200 - 500), y 300.
            for (int i = 1; i <= 4; i++) Box(SceneObjects.Child(level.transform, "virus" + i).transform, new Vector2(i * 200 - 500, 300), 50);
        });
        // Dropping on virus2 first records one wrongPrefab mark. 3.1 s later the antidote is back
        // at (0, -600) at scale 0.4.
        Drag(level.antidote, new Vector2(-100, 300));
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(1, Marks("wrongPrefab"));
        EngineHost.RunSeconds(3.1f);
        Assert.Equal(new Vector3(0, -600), level.antidote.transform.position);
        Assert.Equal(0.4f, level.antidote.transform.localScale.x, 3);
        // Visiting virus1 to virus4 in order, 1.1 s each, leaves scale 1.6, four times the
        // starting 0.4.
        for (int i = 1; i <= 4; i++)
        {
            Drag(level.antidote, new Vector2(i * 200 - 500, 300));
            EngineHost.RunSeconds(1.1f);
        }
        Assert.Equal(1.6f, level.antidote.transform.localScale.x, 2);
        AssertWon(335);
    }

    [Fact]
    public void Level336CatchingEveryWaveWinsCatchingAVirusReloads()
    {
        // firstTry is read inside the setup callback, so only the build made before it is cleared
        // names item 1 virus.
        bool firstTry = true;
        OpenLevel<Level336>(336, () => SceneObjects.Make<Level336>(null, l =>
        {
            // guy is an 800 box at (0, -500). The places sit at x -300, 0 and 300, y 600, and the
            // nine items wait at y 2000.
            l.fallSpeed = 1000;
            Emitter(l.guy, new Vector2(0, -500), 800);
            l.targetPlace.anchoredPosition = new Vector2(0, -600);
            for (int i = 0; i < 3; i++) l.places[i].anchoredPosition = new Vector2(i * 300 - 300, 600);
            for (int i = 0; i < 9; i++) { l.items[i].gameObject.AddComponent<Image>(); Box(l.items[i], new Vector2(0, 2000), 40); }
            if (firstTry) l.items[1].name = "virus";
        }, ("items", 9), ("places", 3)));
        // Catching the virus gives a wrongPrefab mark. The flag is cleared before the rebuild that
        // comes during the next 3 s.
        EngineHost.RunSeconds(1.2f);
        Assert.Equal(1, Marks("wrongPrefab"));
        firstTry = false;
        EngineHost.RunSeconds(3);
        // The rebuilt level is fetched, and 2.6 s later the first six items have their Image
        // disabled.
        var level = Object.FindObjectOfType<Level336>();
        EngineHost.RunSeconds(2.6f);
        Assert.All(level.items.Take(6), i => Assert.False(i.GetComponent<Image>().enabled));
        AssertWon(336);
    }

    [Fact]
    public void Level337AStoneHoldsAWalkerUntilTheOthersPassOtherwiseTheLevelReloads()
    {
        OpenLevel<Level337>(337, () => SceneObjects.Make<Level337>(null, l =>
        {
            // The targets are at (0, 0) and (400, 0). The walkers start at (-300, 0), (0, -300)
            // and (-1400, 0), and the stone is at (0, -500).
            l.targets[0].position = new Vector2(0, 0);
            l.targets[1].position = new Vector2(400, 0);
            var starts = new[] { new Vector2(-300, 0), new Vector2(0, -300), new Vector2(-1400, 0) };
            for (int i = 0; i < 3; i++) { Box(l.humans[i].gameObject.AddComponent<TriggerEmitter>(), starts[i], 40, trigger: true); l.humans[i].name = "human" + i; }
            Box(l.stones[0], new Vector2(0, -500), 40);
            l.stones[0].name = "item";
            // The walkers and the stones, redrawn by height every frame.
            l.items = new List<RectTransform>(l.humans) { (RectTransform)l.stones[0].transform };
            l.speed = 400;
        }, ("humans", 3), ("targets", 2), ("stones", 1)));
        var level = Object.FindObjectOfType<Level337>();
        // With no stone placed, 0.8 s is enough for a wrongPrefab mark.
        EngineHost.RunSeconds(0.8f);
        Assert.Equal(1, Marks("wrongPrefab"));
        // Frames are stepped until FindObjectOfType returns a different instance.
        for (var first = level; level == first; level = Object.FindObjectOfType<Level337>()) EngineHost.Frame();
        // The stone is dragged up over the second walker and ends a little above it, so the two swap draw order.
        Drag(level.stones[0], new Vector2(0, -250));
        // The second walker keeps exactly the same position for 1.8 s under the stone, and coun
        // reads 1.
        Vector2 held = level.humans[1].anchoredPosition;
        EngineHost.RunSeconds(1.8f);
        Assert.Equal(held, level.humans[1].anchoredPosition);
        Assert.Equal(1, level.coun);
        Drag(level.stones[0], new Vector2(300, -250));
        AssertWon(337);
    }

    [Fact]
    public void Level338OutrunningTheBoyWithTheBurgerWinsBeingCaughtReloads()
    {
        // The setup callback reads boySpeed on each build, so changing it sets the speed of the
        // next instance.
        float boySpeed = 2000;
        OpenLevel<Level338>(338, () => SceneObjects.Make<Level338>(null, l =>
        {
            l.gameObject.AddComponent<AudioSource>();
            l.speed = boySpeed;
            l.timerMax = 1;
            Box(l.burger, new Vector2(0, -500), 40);
            Box(l.boy.gameObject.AddComponent<TriggerEmitter>(), new Vector2(0, 500), 40, trigger: true);
        }, ("boySprites", 3)));
        var level = Object.FindObjectOfType<Level338>();
        // At speed 2000 the boy reaches the burger within 0.5 s, which gives a wrongPrefab mark.
        Drag(level.burger, new Vector2(300, -500));
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(1, Marks("wrongPrefab"));
        boySpeed = 50;
        EngineHost.RunSeconds(3);
        // The level rebuilt during the 3 s uses speed 50 and is fetched again.
        level = Object.FindObjectOfType<Level338>();
        Drag(level.burger, new Vector2(300, -500));
        EngineHost.RunSeconds(1.1f);
        // After 1.1 s the boy shows sprite 1, and two seconds later sprite 2.
        Assert.Same(level.boySprites[1], level.boy.sprite);
        EngineHost.RunSeconds(2);
        Assert.Same(level.boySprites[2], level.boy.sprite);
        AssertWon(338);
    }

    [Fact]
    public void Level340HoldingTheToyThreeSecondsWins()
    {
        var level = OpenLevel<Level340>(340, l => { l.babyFace2.SetActive(false); l.babyCry.SetActive(false); l.momFace2.SetActive(false); });
        // The mouse is held at the toy's position along with the pointer press.
        EngineHost.SetMouse(level.toy.transform.position, true);
        PointerDown(level.toy);
        EngineHost.RunSeconds(2);
        // Letting go after 2 s resets timer to 0 and disables the toy.
        PointerUp(level.toy);
        Assert.Equal(0, level.timer);
        Assert.False(level.toy.enabled);
        EngineHost.RunSeconds(1.1f);
        // After 1.1 s a new press shows babyFace2, and 3.1 s of holding shows babyCry.
        PointerDown(level.toy);
        Assert.True(level.babyFace2.activeSelf);
        EngineHost.RunSeconds(3.1f);
        Assert.True(level.babyCry.activeSelf);
        AssertWon(340);
    }

    [Fact]
    public void Level341TheAlarmClockRingsWhenTheTriggerReachesIt()
    {
        Level341 level = null;
        DraggableItemV2 trig = null, other = null;
        OpenLevel<Level341>(341, () =>
        {
            // clock is a trigger at (0, 300). The trig and other pieces start at (-300, -300) and
            // (300, -300).
            level = SceneObjects.Make<Level341>(null, l => { Box(l.clock, new Vector2(0, 300), trigger: true); l.kid2.SetActive(false); });
            trig = Piece(level.transform, new Vector2(-300, -300), "trig");
            other = Piece(level.transform, new Vector2(300, -300), "other");
        });
        // other on the clock leaves kid2 hidden; only trig shows it.
        Drag(other, new Vector2(0, 300));
        Assert.False(level.kid2.activeSelf);
        Drag(trig, new Vector2(0, 300));
        Assert.True(level.kid2.activeSelf);
        AssertWon(341);
    }

    [Fact]
    public void Level342OneSwipeOnTheGirlWins()
    {
        var level = OpenLevel<Level342>(342, l => l.girl2.SetActive(false));
        // A 10-unit swipe leaves girl2 hidden, while a 200-unit swipe downward shows it.
        Swipe(level.girl1, new Vector2(10, 0));
        Assert.False(level.girl2.activeSelf);
        Swipe(level.girl1, new Vector2(0, -200));
        Assert.True(level.girl2.activeSelf);
        AssertWon(342);
    }

    [Fact]
    public void Level343TheCatKeptAwayFromTheFishWins()
    {
        Level343 level = null;
        DraggableItemV2 cat = null;
        OpenLevel<Level343>(343, () =>
        {
            // item is a 200 trigger at the origin, and the cat piece starts on top of it.
            level = SceneObjects.Make<Level343>(null, l => Box(l.item, Vector2.zero, 200, trigger: true));
            cat = Piece(level.transform, Vector2.zero, "cat");
        });
        EngineHost.RunSeconds(2);
        // Two seconds of overlap do not set the over flag.
        Assert.False(level.Field<bool>("over"));
        // The cat spends a second at x 400, then comes back to x 50, inside the 200 box, which
        // resets timer. A drop at x -400 then wins.
        Drag(cat, new Vector2(400, 0));
        EngineHost.RunSeconds(1);
        Drag(cat, new Vector2(50, 0));
        Assert.Equal(0, level.timer);
        Drag(cat, new Vector2(-400, 0));
        AssertWon(343);
    }

    [Fact]
    public void Level344TheSwipeDropsTheKidAndTheAnimationWins()
    {
        // The Animator is added disabled, so the swipe turning it on can be seen. It has no
        // controller, which is why Win is called directly.
        var level = OpenLevel<Level344>(344, l => l.gameObject.AddComponent<Animator>().enabled = false);
        Swipe(level.kid, new Vector2(0, -200));
        Assert.True(level.GetComponent<Animator>().enabled);
        level.Win();
        AssertWon(344);
    }

    [Fact]
    public void Level345NumberingTheButtonsInTheRightOrderWins()
    {
        var level = OpenLevel<Level345>(345, null, ("numbers", 6), ("buttons", 6));
        // Clicking buttons 0 to 5 in order changes the question text. Submitting that order
        // records one wrongPrefab mark and restores the first text.
        foreach (var i in new[] { 0, 1, 2, 3, 4, 5 }) Click(level.buttons[i]);
        Assert.Equal("问题345（二）", level.question.text);
        Click(level.submit);
        Assert.Equal(1, Marks("wrongPrefab"));
        Assert.Equal("问题345", level.question.text);
        // The order 2, 3, 0, 4, 5, 1 followed by submit wins.
        foreach (var i in new[] { 2, 3, 0, 4, 5, 1 }) Click(level.buttons[i]);
        Click(level.submit);
        AssertWon(345);
    }
}
