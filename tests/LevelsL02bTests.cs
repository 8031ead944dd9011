/*
 * Plays levels end to end, each test building or adjusting one level through OpenLevel and then
 * driving it with drags, swipes, presses, clicks, tilts and waits. Layouts are set in the setup or
 * builder callbacks, so drop points in the test bodies line up with the boxes and emitters placed
 * there. Most tests make a wrong or incomplete move first and check Marks or a state, then the
 * right move, and end with AssertWon. Level250 also checks a level rebuilt after a reload, with
 * its builder reading a captured flag each time it runs.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Levels 210 to 263.</summary>
public class LevelsL02bTests : GameTest
{

    /// <summary>
    /// Press is PointerDown taking a ButtonExtended. The tests use it for pointer-down input and
    /// Click elsewhere.
    /// </summary>
    static void Press(ButtonExtended b) => PointerDown(b);

    [Fact]
    public void Level210TheManeOnTheDadSendsTheKidsToMom()
    {
        // kidsTargetPos are placed at x = -300 - i * 100, so target 1 is at (-400, 0). That is
        // where kids[1] is after 1.6 seconds, to one decimal.
        var level = OpenLevel<Level210>(210, l =>
        {
            l.gameObject.AddComponent<AudioSource>();
            Emitter(l.yele, new Vector2(0, -500));
            Box(SceneObjects.Child(l.transform, "dad").transform, new Vector2(300, 300));
            for (int i = 0; i < 2; i++) l.kidsTargetPos[i].position = new Vector2(-300 - i * 100, 0);
        }, ("kids", 2), ("kidsTargetPos", 2));
        // Dropping yele on the dad box at (300, 300) gives momHappy and hides sleep at once. The
        // kids' walk and the level's sound follow during the wait.
        Drag(level.yele, new Vector2(300, 300));
        Assert.Same(level.momHappy, level.momface.sprite);
        Assert.False(level.sleep.activeSelf);
        EngineHost.RunSeconds(1.6f);
        Assert.Equal(-400, level.kids[1].position.x, 1);
        Assert.True(level.GetComponent<AudioSource>().isPlaying);
        AssertWon(210);
    }

    [Fact]
    public void Level211TheFireNearAllFourGuysForTwoSecondsWins()
    {
        // The fire itself is the draggable, with radius 150 and a start at (0, -600). The four
        // guys are unparented and placed at x = -90, -30, 30 and 90 on y = 300, each with an
        // Animator.
        var level = OpenLevel<Level211_fire>(211, l =>
        {
            l.radius = 150;
            l.gameObject.AddComponent<DraggableItemV2>();
            l.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -600);
            for (int i = 0; i < 4; i++)
            {
                l.guys[i].gameObject.AddComponent<Animator>();
                l.guys[i].SetParent(null);
                l.guys[i].anchoredPosition = new Vector2(i * 60 - 90, 300);
            }
        }, ("guys", 4));
        // With the fire far below, two frames are enough for guy 0 to be shaking.
        EngineHost.RunFrames(2);
        Assert.Equal("shake", level.guys[0].GetComponent<Animator>().currentState);
        // At (-150, 250), guy 0 at (-90, 300) is about 78 away, inside the 150 radius, so it turns
        // idle. Guy 3 at (90, 300) is about 245 away and keeps shaking, and 2.1 seconds there
        // bring no win.
        Drag(level, new Vector2(-150, 250));
        Assert.Equal("idle", level.guys[0].GetComponent<Animator>().currentState);
        Assert.Equal("shake", level.guys[3].GetComponent<Animator>().currentState);
        EngineHost.RunSeconds(2.1f);
        Assert.Equal(0, Marks("correctPrefab"));
        // At (0, 300) the farthest guys are 90 away, so all four turn idle and the level wins.
        Drag(level, new Vector2(0, 300));
        Assert.All(level.guys, g => Assert.Equal("idle", g.GetComponent<Animator>().currentState));
        AssertWon(211);
    }

    [Fact]
    public void Level212TheGiftWordWinsTheBoxesExplode()
    {
        var level = OpenLevel<Level212>(212, l =>
        {
            // giftBoxExp gets an fx child with its own Animator and starts hidden, and the level
            // gets an Animator whose state is read below.
            l.gameObject.AddComponent<Animator>();
            SceneObjects.Child(l.giftBoxExp, "fx").AddComponent<Animator>();
            l.giftBoxExp.gameObject.SetActive(false);
        });
        Assert.True(level.giftButton.activeSelf);
        // Pressing btn2 plays explosion on btn2Exp and hides box2. Pressing btn1 leaves the
        // level's Animator without a state, and the wrong mark appears by 1.6 seconds.
        Press(level.btn2);
        Assert.Equal("explosion", level.btn2Exp.currentState);
        Assert.False(level.box2.activeSelf);
        Press(level.btn1);
        Assert.Null(level.GetComponent<Animator>().currentState);
        EngineHost.RunSeconds(1.6f);
        Assert.Equal(1, Marks("wrongPrefab"));
        // After 3.1 more seconds the level Animator is in idle, and btnGiftText is the press that
        // wins.
        EngineHost.RunSeconds(3.1f);
        Assert.Equal("idle", level.GetComponent<Animator>().currentState);
        Press(level.btnGiftText);
        AssertWon(212);
    }

    [Fact]
    public void Level246TheOpenWindowAndTheLiftedClocheLetTheFlyIn()
    {
        var level = OpenLevel<Level246>(246, l =>
        {
            l.gameObject.AddComponent<Animator>();
            l.window.gameObject.AddComponent<Image>();
            l.clocheEndPos.position = new Vector2(300, 300);
        });
        // Swiping the cloche up moves it to clocheEndPos at (300, 300) within 1.1 seconds. With
        // the window not yet pressed, the Animator still has no state.
        Swipe(level.cloche, new Vector2(0, 200));
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(new Vector3(300, 300), level.cloche.transform.position);
        Assert.Null(level.GetComponent<Animator>().currentState);
        // Pressing the window switches it to windowOpen, and anim plays within 0.6 seconds. The
        // test calls Win itself.
        Press(level.window);
        Assert.Same(level.windowOpen, level.window.GetComponent<Image>().sprite);
        EngineHost.RunSeconds(0.6f);
        Assert.Equal("anim", level.GetComponent<Animator>().currentState);
        level.Win();
        AssertWon(246);
    }

    [Fact]
    public void Level247EachBowlHoldingThreeOfAKindWins()
    {
        Level247 level = null;
        var fruits = new DraggableItemV2[6];
        OpenLevel<Level247>(247, () =>
        {
            level = SceneObjects.Make<Level247>(null, l =>
            {
                // The two bowls are triggers at (-300, 300) and (300, 300) with 300 as their size.
                // The six fruits line up at x = -250 to 250 with even indices tagged apple and odd
                // ones pear.
                Box(l.bowls[0], new Vector2(-300, 300), 300, trigger: true);
                Box(l.bowls[1], new Vector2(300, 300), 300, trigger: true);
            }, ("bowls", 2));
            for (int i = 0; i < 6; i++) fruits[i] = Piece(level.transform, new Vector2(i * 100 - 250, -500), i % 2 == 0 ? "apple" : "pear");
        });
        // The first round puts fruits 0, 2 and 1 in the left bowl, two apples and a pear. It puts
        // 3, 5 and 4 in the right bowl, two pears and an apple, so 1.1 seconds bring no win.
        Drag(fruits[0], new Vector2(-300, 300));
        Drag(fruits[2], new Vector2(-350, 300));
        Drag(fruits[1], new Vector2(-250, 300));
        Drag(fruits[3], new Vector2(300, 300));
        Drag(fruits[5], new Vector2(350, 300));
        Drag(fruits[4], new Vector2(250, 300));
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(0, Marks("correctPrefab"));

        // Swapping pear 1 and apple 4 leaves three apples on the left and three pears on the
        // right, which wins.
        Drag(fruits[1], new Vector2(250, 300));
        Drag(fruits[4], new Vector2(-250, 300));
        AssertWon(247);
    }

    [Fact]
    public void Level248EveryButtonPressedWinsTheNutBringsTheSquirrel()
    {
        Level248 level = null;
        DraggableItemV2 hand = null;
        OpenLevel<Level248>(248, () =>
        {
            level = SceneObjects.Make<Level248>(null, l =>
            {
                // Each of the three btns gets an Image. The squirrel starts hidden, and nut is a
                // trigger at (0, 400) for the hand piece at (0, -400).
                foreach (var b in l.btns) b.gameObject.AddComponent<Image>();
                l.squirrel.SetActive(false);
                Box(l.nut, new Vector2(0, 400), trigger: true);
            }, ("btns", 3));
            hand = Piece(level.transform, new Vector2(0, -400));
        });
        // The hand on the nut shows the squirrel. Pressing btns[0] twice and btns[1] once gives
        // two correct marks after 3.5 seconds but no win, and btns[2] completes the set.
        Drag(hand, new Vector2(0, 400));
        Assert.True(level.squirrel.activeSelf);
        Press(level.btns[0]);
        Press(level.btns[0]);
        Press(level.btns[1]);
        EngineHost.RunSeconds(3.5f);
        Assert.Equal(2, Marks("correctPrefab"));
        Press(level.btns[2]);
        AssertWon(248);
    }

    [Fact]
    public void Level249TheCatJumpsOnlyFromFarEnoughRight()
    {
        var level = OpenLevel<Level249>(249, l =>
        {
            // The cat becomes draggable. The two fail poses end at (100, -600) and the two win
            // poses at (500, 200).
            l.cat.gameObject.AddComponent<DraggableItemV2>();
            l.failPosesT[0].position = new Vector2(0, 200);
            l.failPosesT[1].position = new Vector2(100, -600);
            l.winPosesT[0].position = new Vector2(300, 300);
            l.winPosesT[1].position = new Vector2(500, 200);
        }, ("failPosesT", 2), ("winPosesT", 2));
        // Jumping from the start lands the cat on the last fail pose within 2.1 seconds with one
        // wrong mark. Three seconds later it is back at anchored (0, 0) and the button is usable
        // again.
        Click(level.btnJump);
        EngineHost.RunSeconds(2.1f);
        Assert.Equal(new Vector3(100, -600), level.cat.position);
        Assert.Equal(1, Marks("wrongPrefab"));
        EngineHost.RunSeconds(3);
        Assert.Equal(Vector2.zero, level.cat.anchoredPosition);
        Assert.True(level.btnJump.interactable);

        // After the cat is dragged to x = 150, the jump ends on the last win pose at (500, 200)
        // within 1.1 seconds.
        Drag(level.cat, new Vector2(150, 0));
        Click(level.btnJump);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(new Vector3(500, 200), level.cat.position);
        AssertWon(249);
    }

    [Fact]
    public void Level250ShotsAtTheChandelierWinThreeHitsOnTheBoyReload()
    {
        // The builder captures firstTry, so changing it changes the layout the next time the level
        // is built.
        bool firstTry = true;
        OpenLevel<Level250>(250, () => SceneObjects.Make<Level250>(null, l =>
        {
            // The Animator is added disabled, fire moves at 1000, and both shoot ratios are 1. The
            // fire prefab is a 20-unit trigger, black fires from (-500, -300) and blue from (-500,
            // 300).
            l.gameObject.AddComponent<Animator>().enabled = false;
            l.fireSpeed = 1000;
            l.blackShootRatio = l.blueShootRatio = 1;
            Box(l.firePrefab, Vector2.zero, 20, trigger: true);
            l.blackPos.position = new Vector2(-500, -300);
            l.bluePos.position = new Vector2(-500, 300);
            // On the first build, the blue box is at (0, -300) and the chandelier up at (0, 800).
            // On the rebuilt level, blue is down at (0, -800) and the chandelier at (0, 300); it
            // is named chandlier in both.
            Box(SceneObjects.Child(l.transform, "blue").transform, new Vector2(0, firstTry ? -300 : -800));
            Box(l.chandelier, new Vector2(0, firstTry ? 800 : 300));
            l.chandelier.name = "chandlier";
        }, ("healthBars", 3)));
        var level = Object.FindObjectOfType<Level250>();
        // In the first 3.6 seconds all three health bars go inactive, and one wrong mark follows.
        EngineHost.RunSeconds(3.6f);
        Assert.All(level.healthBars, h => Assert.False(h.activeSelf));
        Assert.Equal(1, Marks("wrongPrefab"));
        // firstTry is cleared before the next 3.2 seconds, so the rebuild uses the second layout.
        // The level found afterwards is a new instance, and Scene is still Level250.
        firstTry = false;
        EngineHost.RunSeconds(3.2f);
        Assert.NotSame(level, Object.FindObjectOfType<Level250>());
        Assert.Equal("Level250", Scene);
        // The new instance records one hit within 1.6 seconds, and the level is won.
        level = Object.FindObjectOfType<Level250>();
        EngineHost.RunSeconds(1.6f);
        Assert.Equal(1, level.hitCount);
        AssertWon(250);
    }

    [Fact]
    public void Level251TheFiveDroppedOnTheMinusFiveMakesZero()
    {
        Level251 level = null;
        OpenLevel<Level251>(251, () => level = SceneObjects.Make<Level251>(null, l =>
        {
            // five and minusFive get TextMeshProUGUI texts. five is a 40-unit trigger emitter at
            // (-300, 0) and minusFive a box at (300, 0).
            l.five.gameObject.AddComponent<TextMeshProUGUI>();
            l.minusFive.gameObject.AddComponent<TextMeshProUGUI>();
            Box(l.five.gameObject.AddComponent<TriggerEmitter>(), new Vector2(-300, 0), 40, trigger: true);
            Box(l.minusFive, new Vector2(300, 0), 40);
        }, ("btns", 4)));
        // A drop at (-295, 0), five units from the start, gives a wrong mark. The drop on
        // minusFive hides five and sets its text to "0".
        Drag(level.five, new Vector2(-295, 0));
        Assert.Equal(1, Marks("wrongPrefab"));
        Drag(level.five, new Vector2(300, 0));
        Assert.False(level.five.gameObject.activeSelf);
        Assert.Equal("0", level.minusFive.GetComponent<TextMeshProUGUI>().text);
        // btns[0] gives a second wrong mark, and btns[3] wins.
        Click(level.btns[0]);
        Assert.Equal(2, Marks("wrongPrefab"));
        Click(level.btns[3]);
        AssertWon(251);
    }

    [Fact]
    public void Level252BothPipesInPlaceRunTheWater()
    {
        Level252 level = null;
        OpenLevel<Level252>(252, () => level = SceneObjects.Make<Level252>(null, l =>
        {
            // ses is set to the added AudioSource. boru1_2, boru2_2 and items[0] start hidden,
            // with trig1 at (-300, 300) and trig2 at (300, 300).
            l.ses = l.gameObject.AddComponent<AudioSource>();
            Emitter(l.boru1, new Vector2(-300, -500));
            Emitter(l.boru2, new Vector2(300, -500));
            l.boru1_2.SetActive(false);
            l.boru2_2.SetActive(false);
            Box(SceneObjects.Child(l.transform, "trig1").transform, new Vector2(-300, 300), trigger: true);
            Box(SceneObjects.Child(l.transform, "trig2").transform, new Vector2(300, 300), trigger: true);
            l.items[0].SetActive(false);
        }, ("items", 1)));
        // boru1 dropped on trig2 stays shown. On trig1 it shows boru1_2, but items[0] appears only
        // once boru2 is also on trig2.
        Drag(level.boru1, new Vector2(300, 300));
        Assert.True(level.boru1.gameObject.activeSelf);
        Drag(level.boru1, new Vector2(-300, 300));
        Assert.True(level.boru1_2.activeSelf);
        Assert.False(level.items[0].activeSelf);
        Drag(level.boru2, new Vector2(300, 300));
        Assert.True(level.items[0].activeSelf);
        AssertWon(252);
    }

    [Fact]
    public void Level253BlueAndRedMakePurpleHairOtherColoursAnger()
    {
        Level253 level = null;
        DraggableItemV2 red = null, green = null;
        OpenLevel<Level253>(253, () =>
        {
            level = SceneObjects.Make<Level253>(null, l =>
            {
                // blue and purple start hidden, and purple is a draggable 40-unit box. hair is a
                // 100-unit trigger emitter at (0, 500), closet2 starts hidden, and red and green
                // are pieces tagged with their colours.
                Emitter(l.blue, new Vector2(-300, -500));
                l.blue.gameObject.SetActive(false);
                l.purple.gameObject.AddComponent<DraggableItemV2>();
                Box(l.purple, Vector2.zero, 40);
                l.purple.gameObject.SetActive(false);
                Box(l.hair.gameObject.AddComponent<TriggerEmitter>(), new Vector2(0, 500), 100, trigger: true);
                l.closet2.SetActive(false);
            }, ("faces", 3));
            red = Piece(level.transform, new Vector2(300, -500), "red");
            green = Piece(level.transform, new Vector2(0, -500), "green");
        });
        // Green on the hair sets faces[1], and 1.1 seconds later green is back at (0, -500).
        Drag(green, new Vector2(0, 500));
        Assert.Same(level.faces[1], level.face.sprite);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(new Vector3(0, -500), green.transform.position);

        // Pressing closet1 shows closet2. Blue dropped on red at (300, -500) hides red and shows
        // purple. After 0.6 seconds, purple on the hair sets faces[2] and wins.
        Press(level.closet1);
        Assert.True(level.closet2.activeSelf);
        Drag(level.blue, new Vector2(300, -500));
        Assert.False(red.gameObject.activeSelf);
        Assert.True(level.purple.gameObject.activeSelf);
        EngineHost.RunSeconds(0.6f);
        Drag(level.purple, new Vector2(0, 500));
        Assert.Same(level.faces[2], level.face.sprite);
        AssertWon(253);
    }

    [Fact]
    public void Level254TheFiveOnTheThreeSwapsThem()
    {
        var level = OpenLevel<Level254>(254, l =>
        {
            // five is a 40-unit trigger emitter at (-300, 0) and three a 40-unit box at (300, 0).
            Box(l.five.gameObject.AddComponent<TriggerEmitter>(), new Vector2(-300, 0), 40, trigger: true);
            Box(l.three, new Vector2(300, 0), 40);
        });
        // Dropped on empty space at (0, 400), five is back at (-300, 0) after 1.1 seconds. Dropped
        // on three, the two trade places and the kid gets kidHappySprite.
        Drag(level.five, new Vector2(0, 400));
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(new Vector3(-300, 0), level.five.transform.position);
        Drag(level.five, new Vector2(300, 0));
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(new Vector3(300, 0), level.five.transform.position);
        Assert.Equal(new Vector3(-300, 0), level.three.transform.position);
        Assert.Same(level.kidHappySprite, level.kid.sprite);
        AssertWon(254);
    }

    [Fact]
    public void Level255TheManReachesTheCornerWithoutMeetingTheZombie()
    {
        var level = OpenLevel<Level255>(255, l =>
        {
            l.man.gameObject.AddComponent<Image>();
            // item gets five swipe options, each a SwipeOption with only its direction set.
            l.item.swipeOptions = new[] { Vector2.up, Vector2.right, Vector2.down, Vector2.down, Vector2.left }
                .Select(d => new SwipeableItem.SwipeOption { direction = d }).ToArray();
        });
        // dirs maps U, D, L and R to unit vectors, and each letter of a route string becomes a
        // 100-unit swipe.
        var dirs = new System.Collections.Generic.Dictionary<char, Vector2> { { 'U', Vector2.up }, { 'D', Vector2.down }, { 'L', Vector2.left }, { 'R', Vector2.right } };
        // Two up swipes give a wrong mark, and a third puts the man at (0, 350). After 3.1 seconds
        // he is back at (0, 0), so the next route starts from the origin.
        foreach (var d in "UU") Swipe(level.item, dirs[d] * 100);
        Assert.Equal(1, Marks("wrongPrefab"));
        Swipe(level.item, Vector2.up * 100);
        Assert.Equal(new Vector2(0, 350), level.man.anchoredPosition);
        EngineHost.RunSeconds(3.1f);
        Assert.Equal(Vector2.zero, level.man.anchoredPosition);

        // The route LLURUUURR ends at (191, 700) with manHappySprite, which wins.
        foreach (var d in "LLURUUURR") Swipe(level.item, dirs[d] * 100);
        Assert.Equal(new Vector2(191, 700), level.man.anchoredPosition);
        Assert.Same(level.manHappySprite, level.man.GetComponent<Image>().sprite);
        AssertWon(255);
    }

    [Fact]
    public void Level256UpsideDownTheBulliesFlee()
    {
        // Each bully gets an Image. After one second upside down, the hero shows heroHappy,
        // bullies[1] shows bullySad and bullies[0] is above y = 300.
        var level = OpenLevel<Level256>(256, l => { foreach (var b in l.bullies) b.gameObject.AddComponent<Image>(); }, ("bullies", 2));
        EngineHost.SetDeviceOrientation(DeviceOrientation.PortraitUpsideDown);
        EngineHost.RunSeconds(1);
        Assert.Same(level.heroHappy, level.hero.sprite);
        Assert.Same(level.bullySad, level.bullies[1].GetComponent<Image>().sprite);
        Assert.True(level.bullies[0].anchoredPosition.y > 300);
        AssertWon(256);
    }

    [Fact]
    public void Level257TheTissueOnTheWomanCheersHer()
    {
        Level257 level = null;
        OpenLevel<Level257>(257, () =>
        {
            // The woman box at (0, 300) is added after the level is made. The tissue dropped on
            // her loses its drag and gives womanHappy.
            level = SceneObjects.Make<Level257>(null, l => Emitter(l.tissue, new Vector2(0, -400)));
            Box(level.woman, new Vector2(0, 300), 200);
        });
        Drag(level.tissue, new Vector2(0, 300));
        Assert.False(level.tissue.enabled);
        Assert.Same(level.womanHappy, level.woman.sprite);
        AssertWon(257);
    }

    [Fact]
    public void Level258CleanPlatesAwayFirstThenTheDirtyOnes()
    {
        var level = OpenLevel<Level258>(258, l =>
        {
            for (int i = 0; i < 3; i++)
            {
                // Clean plates start at x = -400, -300 and -200, and dirty ones at 200, 300 and
                // 400, all on y = -500. The placed plates and closetOpen start hidden.
                Emitter(l.cleanPlates[i], new Vector2(i * 100 - 400, -500));
                Emitter(l.dirtyPlates[i], new Vector2(i * 100 + 200, -500));
                l.placedCleanPlates[i].SetActive(false);
                l.placedDirtyPlates[i].SetActive(false);
            }
            l.woman.gameObject.SetActive(true);
            l.closetOpen.SetActive(false);
            // The open closet is a Player-tagged box at (-300, 400) and the open counter an
            // Enemy-tagged box at (300, 400).
            Box(l.closetOpen.transform, new Vector2(-300, 400), 300, tag: "Player");
            Box(l.counterOpen.transform, new Vector2(300, 400), 300, tag: "Enemy");
        }, ("cleanPlates", 3), ("placedCleanPlates", 3), ("dirtyPlates", 3), ("placedDirtyPlates", 3));
        // A dirty plate dropped at the counter before anything is opened stays shown, so the test
        // drags it back to its start at (200, -500).
        Drag(level.dirtyPlates[0], new Vector2(300, 400));
        Assert.True(level.dirtyPlates[0].gameObject.activeSelf);
        Drag(level.dirtyPlates[0], new Vector2(200, -500));
        // Pressing closet shows closetOpen, and counter is pressed as well. Each clean plate then
        // goes to the closet before its dirty partner goes to the counter.
        Press(level.closet);
        Assert.True(level.closetOpen.activeSelf);
        Press(level.counter);
        for (int i = 0; i < 3; i++)
        {
            Drag(level.cleanPlates[i], new Vector2(-300, 400));
            Drag(level.dirtyPlates[i], new Vector2(300, 400));
        }
        // After the third dirty plate, placedDirtyPlates[2] is shown and the woman has
        // womanHappySprite.
        Assert.True(level.placedDirtyPlates[2].activeSelf);
        Assert.Same(level.womanHappySprite, level.woman.sprite);
        AssertWon(258);
    }

    [Fact]
    public void Level259TheArrowHitsOnlyWhenTheTargetIsOnTheAim()
    {
        var level = OpenLevel<Level259>(259, l =>
        {
            // The arrow is 50 by 10 and starts at (-400, -400). aim is a 60-unit box at (300,
            // 300), and the draggable target starts off it at (-300, 300).
            l.arrowPrefab.sizeDelta = new Vector2(50, 10);
            l.arrowPos.position = new Vector2(-400, -400);
            l.aim.position = new Vector2(300, 300);
            Box(l.aim, new Vector2(300, 300), 60);
            l.targetCollider.gameObject.AddComponent<DraggableItemV2>();
            l.targetCollider.transform.position = new Vector2(-300, 300);
        });
        // A shot with the target off the aim disables shootButton until the 1.1-second check and
        // earns nothing.
        Press(level.shootButton);
        Assert.False(level.shootButton.interactable);
        EngineHost.RunSeconds(1.1f);
        Assert.True(level.shootButton.interactable);
        Assert.Equal(0, Marks("correctPrefab"));

        // Once the target is dragged onto (300, 300), the next shot locks its drag and wins.
        Drag(level.targetCollider, new Vector2(300, 300));
        Press(level.shootButton);
        Assert.False(level.targetCollider.GetComponent<DraggableItemV2>().enabled);
        AssertWon(259);
    }

    [Fact]
    public void Level260GoWhileHeLooksRightWins()
    {
        // Go plays anim1, and Lose gives a wrong mark. After Res, pressing guyRight gives
        // guyRightLookingRightSprite, so Go plays anim2 and Win wins.
        var level = OpenLevel<Level260>(260, l => { l.gameObject.AddComponent<Animator>(); l.guyRight.gameObject.AddComponent<Image>(); });
        Click(level.btnGo);
        Assert.Equal("anim1", level.GetComponent<Animator>().currentState);
        level.SendMessage("Lose");
        Assert.Equal(1, Marks("wrongPrefab"));
        level.Res();
        Press(level.guyRight);
        Assert.Same(level.guyRightLookingRightSprite, level.guyRight.GetComponent<Image>().sprite);
        Click(level.btnGo);
        Assert.Equal("anim2", level.GetComponent<Animator>().currentState);
        level.SendMessage("Win");
        AssertWon(260);
    }

    [Fact]
    public void Level261PaintCalmsTheMonster()
    {
        Level261 level = null;
        DraggableItemV2 brush = null;
        OpenLevel<Level261>(261, () =>
        {
            // monsterGood starts hidden and paint is a trigger at (0, 300). The brush dropped on
            // it fades barRed to alpha 0 within 1.1 seconds and shows monsterGood.
            level = SceneObjects.Make<Level261>(null, l => { l.monsterGood.SetActive(false); Box(l.paint, new Vector2(0, 300), trigger: true); });
            brush = Piece(level.transform, new Vector2(0, -300));
        });
        Drag(brush, new Vector2(0, 300));
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(0, level.barRed.color.a, 3);
        Assert.True(level.monsterGood.activeSelf);
        AssertWon(261);
    }

    [Fact]
    public void Level262TheHammerFreesTheStarWhichMustGoUp()
    {
        Level262 level = null;
        OpenLevel<Level262>(262, () =>
        {
            level = SceneObjects.Make<Level262>(null, l =>
            {
                // The hammer emitter starts at (-300, -500), and wiz is a 100-unit box at the
                // origin. The star starts hidden at (0, 100), startMinPos is at (0, 500),
                // starSwiped and dizzyFx are hidden, and dal is at (300, -500).
                Emitter(l.hammer, new Vector2(-300, -500));
                Box(l.wiz, new Vector2(0, 0), 100);
                l.star.gameObject.AddComponent<Image>();
                l.star.transform.position = new Vector2(0, 100);
                l.star.gameObject.SetActive(false);
                l.startMinPos.position = new Vector2(0, 500);
                l.starSwiped.SetActive(false);
                l.dizzyFx.gameObject.SetActive(false);
                l.dal.transform.position = new Vector2(300, -500);
            });
        });
        // dal dragged to (300, 0) before the hammer is used is back at (300, -500) after 1.1
        // seconds.
        Drag(level.dal, new Vector2(300, 0));
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(new Vector3(300, -500), level.dal.transform.position);
        // The hammer on wiz gives wizDizzySprite and shows the star.
        Drag(level.hammer, Vector2.zero);
        Assert.Same(level.wizDizzySprite, level.wiz.sprite);
        Assert.True(level.star.gameObject.activeSelf);
        // The star dragged to y = 300, below startMinPos at y = 500, leaves starSwiped hidden.
        // Dragged to y = 600, it shows starSwiped and wins.
        Drag(level.star, new Vector2(0, 300));
        Assert.False(level.starSwiped.activeSelf);
        Drag(level.star, new Vector2(0, 600));
        Assert.True(level.starSwiped.activeSelf);
        AssertWon(262);
    }

    [Fact]
    public void Level263EighteenApplesStageByStageWinAnyOtherFruitStartsOver()
    {
        var level = OpenLevel<Level263>(263, l =>
        {
            l.gameObject.AddComponent<AudioSource>();
            // Stages 1 and 2 start hidden. There are 18 apples and one other fruit, and ses gets a
            // new AudioClip once the level is open.
            l.stages[1].SetActive(false);
            l.stages[2].SetActive(false);
        }, ("stages", 3), ("apples", 18), ("otherFruits", 1));
        level.ses = new AudioClip();
        // Five apples reveal stage 1. The other fruit then gives a wrong mark and brings back
        // stage 0 and apple 0, so the apple count starts again.
        for (int i = 0; i < 5; i++) Press(level.apples[i]);
        Assert.True(level.stages[1].activeSelf);
        Press(level.otherFruits[0]);
        Assert.Equal(1, Marks("wrongPrefab"));
        Assert.True(level.stages[0].activeSelf);
        Assert.True(level.apples[0].gameObject.activeSelf);
        // Seventeen apples reach stage 2 without a win, and the eighteenth apple wins.
        foreach (var apple in level.apples.Take(17)) Press(apple);
        Assert.True(level.stages[2].activeSelf);
        Assert.Equal(0, Marks("correctPrefab"));
        Press(level.apples[17]);
        AssertWon(263);
    }
}
