/*
 * Plays a selection of levels between 2 and 26, one test each. Most tests build a small scene
 * through SceneObjects and the GameTest helpers, with colliders, draggable pieces or numbered
 * buttons. They then drive it with drags, clicks, pointer presses or acceleration. Many try a
 * wrong move first and check that it gives a wrong mark or no progress, then make the winning
 * move. Every test ends with AssertWon.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelsL00Tests : GameTest
{
    [Fact]
    public void Level2TheTorchLightsOnlyTheBurnerThatBurnsEverything()
    {
        Level2_Mesale torch = null;
        Level2_Burner plain = null;
        OpenLevel<Level2>(2, () =>
        {
            var root = SceneObjects.Make<Level2>();
            // The torch is a draggable solid box tagged Player at the origin. The burners are
            // trigger boxes tagged Enemy, 500 units to either side, and only the left one is
            // flagged as burning everything.
            torch = SceneObjects.Make<Level2_Mesale>(root.transform, t => { t.gameObject.AddComponent<DraggableItemV2>(); Box(t, Vector2.zero, tag: "Player"); });
            plain = SceneObjects.Make<Level2_Burner>(root.transform, b => Box(b, new Vector2(500, 0), trigger: true, tag: "Enemy"), ("burnPoints", 1));
            SceneObjects.Make<Level2_Burner>(root.transform, b => { b.isEverything = true; Box(b, new Vector2(-500, 0), trigger: true, tag: "Enemy"); });
        });
        // The holder is read before the first drag, because afterwards the test expects it to
        // compare equal to null.
        var holder = torch.mesaleTutan;

        Drag(torch, new Vector2(500, 0));
        Assert.True(holder == null);
        Assert.True(plain.burnPoints[0].activeSelf);
        // Waiting over three seconds shows that lighting the plain burner does not finish the
        // level.
        EngineHost.RunSeconds(3.1f);
        Assert.Equal("Level2", Scene);

        Drag(torch, new Vector2(-500, 0));
        AssertWon(2);
    }

    [Fact]
    public void Level3CountsToEightWrongCountsShowTheWrongMark()
    {
        var level = OpenLevel<Level3>(3);
        // Seven plus presses, one minus and one more plus leave the count at 7 (7, then 6, then
        // 7), one short of the answer.
        for (int i = 0; i < 7; i++) Click(level.plusButton);
        Click(level.minusButton);
        Click(level.plusButton);
        Assert.Equal("7", level.inputField.text);
        Click(level.submitButton);
        Assert.Equal(1, Marks("wrongPrefab"));

        // One more press makes 8, which shows the explanation and then wins.
        Click(level.plusButton);
        Click(level.submitButton);
        Assert.True(level.explainStuff.activeSelf);
        AssertWon(3);
    }

    [Fact]
    public void Level4DraggingTheFourCoversOffTheSunOpensTheFlower()
    {
        Level4_Sun sun = null;
        var covers = new DraggableItemV2[4];
        OpenLevel<Level4>(4, () =>
        {
            var root = SceneObjects.Make<Level4>();
            sun = SceneObjects.Make<Level4_Sun>(root.transform, s => { Box(s, Vector2.zero, 200, trigger: true); s.flowerOpen.SetActive(false); });
            // Each cover starts inside the sun's 200-unit trigger box. The flower stays closed
            // after three covers are removed and opens only once the fourth is dragged off.
            for (int i = 0; i < 4; i++) covers[i] = SceneObjects.Make<DraggableItemV2>(root.transform, c => Box(c, new Vector2(i * 20, 0)));
        });
        // The covers go to x = -600 at heights 0, 300 and 600, clear of the sun and of one
        // another.
        for (int i = 0; i < 3; i++) Drag(covers[i], new Vector2(-600, 300 * i));
        Assert.False(sun.flowerOpen.activeSelf);
        Drag(covers[3], new Vector2(600, 0));
        Assert.True(sun.flowerOpen.activeSelf);
        Assert.False(sun.flowerClose.activeSelf);
        AssertWon(4);
    }

    [Fact]
    public void Level5TheMoonWinsSunAndCloudAreWrong()
    {
        var level = OpenLevel<Level5>(5);
        Click(level.sun);
        Click(level.cloud);
        // Each wrong tap leaves a mark still on screen, so the two taps count two copies.
        Assert.Equal(2, Marks("wrongPrefab"));
        Click(level.ay);
        EngineHost.RunSeconds(0.6f);
        Assert.True(level.explainer.activeSelf);
        AssertWon(5);
    }

    [Fact]
    public void Level7CatchingFiveFallingApplesWinsARisingOneCountsBack()
    {
        var level = OpenLevel<Level7>(7, l =>
        {
            l.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
            l.applePrefab.gameObject.AddComponent<ButtonExtended>();
        });
        Assert.Equal("问题7：5", level.questionTextField.text);
        bool rose = false;
        // Runs at most 3600 frames, a minute at the 600-frames-per-10-seconds rate AssertWon
        // assumes, and stops once the scene changes.
        for (int i = 0; i < 3600 && Scene == "Level7"; i++)
        {
            EngineHost.Frame();
            foreach (var apple in Object.FindObjectsOfType<Level7_Apple>())
            {
                // A negative speed marks a falling apple. The first rising apple seen is pressed
                // once, and from then on only falling apples are pressed.
                bool falling = apple.Field<float>("speed") < 0;
                string before = level.questionTextField.text;
                if (falling && rose) PointerDown(apple);
                else if (!falling && !rose)
                {
                    rose = true;
                    PointerDown(apple);
                    // The count is whatever follows the first four characters of the question
                    // text, so "问题7：5" gives 5. Pressing a rising apple must raise it by one.
                    Assert.Equal(int.Parse(before.Substring(4)) + 1, int.Parse(level.questionTextField.text.Substring(4)));
                }
            }
        }
        Assert.True(rose);
        AssertWon(7);
    }

    [Fact]
    public void Level8EarNoseAndEyeSnappedOnTheirSlotsWin()
    {
        Level8 level = null;
        OpenLevel<Level8>(8, () =>
        {
            level = SceneObjects.Make<Level8>(null, l =>
            {
                Part<Level8_Kulak>(l.kulak, new Vector2(-300, -500));
                Part<Level8_Burun>(l.burun, new Vector2(0, -500));
                Part<Level8_Goz>(l.goz, new Vector2(300, -500));
            });
            Box(SceneObjects.Child(level.transform, "earSlot").transform, new Vector2(-300, 300), trigger: true, tag: "Level8_KulakPos");
            Box(SceneObjects.Child(level.transform, "noseSlot").transform, new Vector2(0, 300), trigger: true, tag: "Level8_BurunPos");
            Box(SceneObjects.Child(level.transform, "eyeSlot").transform, new Vector2(300, 300), trigger: true, tag: "Level8_GozPos");
        });
        Drag(level.kulak, new Vector2(-300, 300));
        Drag(level.burun, new Vector2(0, 300));
        // The ear and nose already sit on their slots, but the eye is dropped far from its own, so
        // no correct mark appears even after 0.6 s.
        Drag(level.goz, new Vector2(600, 0));
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(0, Marks("correctPrefab"));
        // Dropped 10 units off the slot centre, inside its 100-unit box spanning 250 to 350, the
        // eye must end exactly at the slot's (300, 300).
        Drag(level.goz, new Vector2(310, 290));
        Assert.Equal(new Vector3(300, 300), level.goz.transform.position);
        AssertWon(8);
    }

    /// <summary>
    /// Builds one face part: a child named visual, a 100-unit solid box at the given position, and
    /// the level component T added last.
    /// </summary>
    static void Part<T>(DraggableItemV2 part, Vector2 at) where T : Component
    {
        SceneObjects.Child(part.transform, "visual");
        Box(part, at);
        part.gameObject.AddComponent<T>();
    }

    [Fact]
    public void Level9FifteenWinsOtherNumbersAreWrong()
    {
        var level = OpenLevel<Level9>(9, null, ("numpadButtons", 10));
        Click(level.numpadButtons[5]);
        Click(level.okButton);
        Assert.Equal(1, Marks("wrongIconPrefab"));
        // Clear empties the entry so the next two digits form 15 rather than 515.
        Click(level.clearButton);
        Click(level.numpadButtons[1]);
        Click(level.numpadButtons[5]);
        Click(level.okButton);
        AssertWon(9);
    }

    [Fact]
    public void Level10TheOkButtonDraggedFarLeftWinsPastTheRightItComesBack()
    {
        var level = OpenLevel<Level10>(10, l => l.ok.gameObject.AddComponent<DraggableItemV2>());
        // The first button is kept so the test can check that a drag to the right destroys it and
        // that a new one appears at anchored position zero.
        var first = level.ok;
        Drag(first, new Vector2(400, 0));
        Assert.True(first == null);
        Assert.Equal(Vector2.zero, level.ok.anchoredPosition);
        Drag(level.ok, new Vector2(-500, 0));
        AssertWon(10);
    }

    [Fact]
    public void Level11TheCookieGoesBackFromTheWrongMouthAndWinsAtTheRightOne()
    {
        Level11_Cookie cookie = null;
        OpenLevel<Level11_Cookie>(11, () =>
        {
            var root = SceneObjects.Child(null, "Level11").transform;
            cookie = SceneObjects.Make<Level11_Cookie>(root, c => { c.gameObject.AddComponent<DraggableItemV2>(); Box(c, new Vector2(0, 0), 50); });
            Box(SceneObjects.Child(root, "enemy").transform, new Vector2(-300, 200), trigger: true, tag: "Enemy");
            Box(SceneObjects.Child(root, "player").transform, new Vector2(300, 200), trigger: true, tag: "Player");
        });
        Drag(cookie, new Vector2(-300, 200));
        Assert.Equal(Vector3.zero, cookie.transform.position);
        Drag(cookie, new Vector2(900, -300));
        // A drop at (900, -300) is expected to leave the cookie at (400, -40), not at the drop
        // point.
        Assert.Equal(new Vector3(400, -40), cookie.transform.position);
        Drag(cookie, new Vector2(300, 200));
        Assert.False(cookie.GetComponent<DraggableItemV2>().enabled);
        AssertWon(11);
    }

    [Fact]
    public void Level13FebruaryWinsOtherMonthsAreWrong()
    {
        var level = OpenLevel<Level13>(13);
        Click(level.march);
        Click(level.may);
        Assert.Equal(2, Marks("wrong"));
        Click(level.feb);
        AssertWon(13);
    }

    [Fact]
    public void Level20TappingTheSixBlueButtonsWinsRedCountsNothing()
    {
        var level = OpenLevel<Level20>(20, null, ("blueButtons", 6));
        Click(level.redButton);
        Assert.Equal("问题20：6", level.question.text);
        foreach (var b in level.blueButtons.Take(5)) Click(b);
        Assert.Equal("问题20：1", level.question.text);
        EngineHost.RunFrames(1);
        Assert.Equal(0, Marks("corr"));
        Click(level.blueButtons[5]);
        AssertWon(20);
    }

    [Fact]
    public void Level21TheLanguagesAnswerWinsAnythingElseIsWrong()
    {
        // The answer depends on the current language. English's 3 must count as wrong and 7 must
        // win, so the test relies on the CNS answer being in use.
        var level = OpenLevel<Level21>(21, l => l.correctAnswer = new Language_String_Dict { { Strings.Language.CNS, "7" }, { Strings.Language.EN, "3" } }, ("numpadButtons", 10));
        Click(level.numpadButtons[3]);
        Click(level.okButton);
        Assert.Equal(1, Marks("wrongIconPrefab"));
        Click(level.clearButton);
        Click(level.numpadButtons[7]);
        Click(level.okButton);
        AssertWon(21);
    }

    [Fact]
    public void Level25ShakingOpensTheBottle()
    {
        var level = OpenLevel<Level25>(25, l => l.gameObject.AddComponent<AudioSource>());
        // One unit straight down, held for 30 frames, does not count as a shake and leaves the
        // bottle closed.
        EngineHost.SetAcceleration(new Vector3(0, -1, 0));
        EngineHost.RunFrames(30);
        Assert.NotSame(level.bottleOpen, level.bottle.sprite);
        // A jolt of length about 3.16 (the square root of 3² + 1²) must open the bottle within two
        // frames and play the sound. Within a second it lifts the cap above y = 300.
        EngineHost.SetAcceleration(new Vector3(3, 1, 0));
        EngineHost.RunFrames(2);
        Assert.Same(level.bottleOpen, level.bottle.sprite);
        Assert.True(level.GetComponent<AudioSource>().isPlaying);
        EngineHost.RunSeconds(1);
        Assert.True(level.kapak.position.y > 300);
        AssertWon(25);
    }

    [Fact]
    public void Level26TheElephantGoesIntoTheOpenedFridge()
    {
        Level26 level = null;
        Lv26_fil fil = null;
        OpenLevel<Level26>(26, () =>
        {
            level = SceneObjects.Make<Level26>(null, l =>
            {
                l.gameObject.AddComponent<AudioSource>();
                l.fridgeColl.transform.position = new Vector2(300, 0);
                l.fridgeColl.size = new Vector2(300, 300);
                l.fridgeColl.tag = "Player";
                // The fridge's 300-unit Player collider starts disabled. The first drag onto it
                // earns no correct mark even after 1.5 s.
                l.fridgeColl.enabled = false;
            });
            fil = SceneObjects.Make<Lv26_fil>(level.transform, f =>
            {
                f.gameObject.AddComponent<Image>();
                f.gameObject.AddComponent<AudioSource>();
                f.gameObject.AddComponent<DraggableItemV2>();
                Box(f, new Vector2(-300, 0), trigger: true);
            });
        });
        Drag(fil, new Vector2(300, 0));
        EngineHost.RunSeconds(1.5f);
        Assert.Equal(0, Marks("corr"));

        Drag(fil, new Vector2(-300, 0));
        // Only after btn is clicked does the fridge show its open sprite. The same drag then hides
        // the elephant's image and wins the level.
        Click(level.btn);
        Assert.Same(level.fridgeOpen, level.fridge.sprite);
        Drag(fil, new Vector2(300, 0));
        Assert.False(fil.GetComponent<Image>().enabled);
        AssertWon(26);
    }
}
