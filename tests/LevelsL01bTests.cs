/*
 * Drives levels 73 to 91 through OpenLevel, either building each scene from SceneObjects, Box
 * colliders and Piece, or adjusting the returned level component and sizing its arrays with
 * (field, count) tuples. Interaction runs through Click, Drag, Swipe, PointerDown and PointerUp,
 * pointer-enter events sent with ExecuteEvents, and EngineHost control of mouse, orientation and
 * time. Tests typically try a wrong or ignored input first, checking the wrongPrefab count or that
 * nothing changed. They then perform the winning sequence, checking intermediate sprites,
 * positions or texts before AssertWon.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Levels 73 to 91.</summary>
public class LevelsL01bTests : GameTest
{
    [Fact]
    public void Level73ASwipeSendsTheMouseHome()
    {
        // swipes[1] ignores a 10-unit swipe and, once disabled, a 200-unit one too. final stays
        // hidden in both cases.
        var level = OpenLevel<Level73>(73, l => l.final.SetActive(false), ("swipes", 2));
        Swipe(level.swipes[1], new Vector2(10, 0));
        Assert.False(level.final.activeSelf);
        level.swipes[1].enabled = false;
        Swipe(level.swipes[1], new Vector2(200, 0));
        Assert.False(level.final.activeSelf);
        // A 200-unit upward swipe on swipes[0] swaps initial for final, and after 1.3 s the mouse
        // is at (-143, 223).
        Swipe(level.swipes[0], new Vector2(0, 200));
        Assert.True(level.final.activeSelf);
        Assert.False(level.initial.activeSelf);
        EngineHost.RunSeconds(1.3f);
        Assert.Equal(new Vector2(-143, 223), level.mouse.anchoredPosition);
        AssertWon(73);
    }

    [Fact]
    public void Level74TheButtonWinsAndExplains()
    {
        // explainer starts hidden, so the click can be seen to show it.
        var level = OpenLevel<Level74>(74, l => l.explainer.SetActive(false));
        Click(level.btn);
        Assert.True(level.explainer.activeSelf);
        AssertWon(74);
    }

    [Fact]
    public void Level75AnythingOnTheBabyMakesItHappy()
    {
        Level75 level = null;
        DraggableItemV2 toy = null;
        OpenLevel<Level75>(75, () =>
        {
            level = SceneObjects.Make<Level75>(null, l =>
            {
                l.babyHappy.SetActive(false);
                // Two baby triggers are placed at (300, 400) and (0, 400). The toy is a piece
                // starting at (0, -400).
                Box(l.iAll[0], new Vector2(300, 400), trigger: true);
                Box(l.iAll[1], new Vector2(0, 400), trigger: true);
            }, ("iAll", 2));
            toy = Piece(level.transform, new Vector2(0, -400));
        });
        // With iAll[1] disabled, a drop on it changes nothing. The toy is therefore moved away and
        // the collider re-enabled before the drop that makes the baby happy and hides iAll[1].
        level.iAll[1].enabled = false;
        Drag(toy, new Vector2(0, 400));
        Assert.False(level.babyHappy.activeSelf);
        Drag(toy, new Vector2(0, -400));
        level.iAll[1].enabled = true;
        Drag(toy, new Vector2(0, 400));
        Assert.True(level.babyHappy.activeSelf);
        Assert.False(level.iAll[1].gameObject.activeSelf);
        Drag(toy, new Vector2(300, 400)); // the other trigger, once the baby is happy
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(1, Marks("correctPrefab"));
        AssertWon(75);
    }

    [Fact]
    public void Level76TheDraggedMinusMakesMinus999()
    {
        var level = OpenLevel<Level76>(76, l =>
        {
            l.minus.gameObject.AddComponent<DraggableItemV2>();
            // The minus is made draggable at (0, -500), and a slot trigger is added at (-300,
            // 300).
            Box(l.minus, new Vector2(0, -500), 40);
            Box(SceneObjects.Child(l.transform, "slot").transform, new Vector2(-300, 300), trigger: true);
        }, ("numpadButtons", 10));
        // Four taps of 9 give 999, so the field keeps three digits. Submitting that positive value
        // is wrong.
        for (int i = 0; i < 4; i++) Click(level.numpadButtons[9]);
        Assert.Equal("999", level.inputField.text);
        Click(level.okButton);
        Assert.Equal(1, Marks("wrongPrefab"));
        // Dropping the minus in the slot prefixes the text and hides the minus object. Clear then
        // restores the minus at (0, -500).
        Drag(level.minus, new Vector2(-300, 300));
        Assert.Equal("-999", level.inputField.text);
        Assert.False(level.minus.gameObject.activeSelf);
        Click(level.clearButton);
        Assert.True(level.minus.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, -500), level.minus.transform.position);
        // Minus first, then four taps of 9, gives -999 and wins.
        Drag(level.minus, new Vector2(-300, 300));
        for (int i = 0; i < 4; i++) Click(level.numpadButtons[9]);
        Click(level.okButton);
        AssertWon(76);
    }

    [Fact]
    public void Level77PairingTheCardsThenSplittingTheOddOneWins()
    {
        Level77 level = null;
        OpenLevel<Level77>(77, () =>
        {
            MainCamera();
            level = SceneObjects.Make<Level77>(null, l =>
            {
                l.audioSource = l.gameObject.AddComponent<AudioSource>();
                l.splitted.SetActive(false);
                l.splitStartBtn.gameObject.SetActive(false);
                l.splitEndBtn.gameObject.SetActive(false);
                // Nine cards. Indices 0-1, 2-3, 5-6 and 7-8 share face sprites, while index 4 gets
                // its own sprite with no partner.
                var faces = Enumerable.Range(0, 4).Select(i => new Sprite { name = "face" + i }).ToArray();
                l.sprites = new[] { faces[0], faces[0], faces[1], faces[1], new Sprite(), faces[2], faces[2], faces[3], faces[3] };
            }, ("items", 9));
        });
        // A mismatched pair (0 and 2) turns back to itemBack after 1.1 s and stays interactable.
        Click(level.items[0]);
        Click(level.items[2]);
        EngineHost.RunSeconds(1.1f);
        Assert.Same(level.itemBack, level.items[0].image.sprite);
        Assert.True(level.items[0].interactable);
        // Matching the four pairs, with a 1.1 s wait after each, hides the matched cards and shows
        // splitEndBtn.
        foreach (var (a, b) in new[] { (0, 1), (2, 3), (5, 6), (7, 8) })
        {
            Click(level.items[a]);
            Click(level.items[b]);
            EngineHost.RunSeconds(1.1f);
        }
        Assert.False(level.items[8].gameObject.activeSelf);
        Assert.True(level.splitEndBtn.gameObject.activeSelf);

        // Entering splitEndBtn before splitStartBtn is pressed leaves itemsRoot active. After the
        // press, the same pointer enter activates splitted and wins.
        UnityEngine.EventSystems.ExecuteEvents.Execute(level.splitEndBtn.gameObject, Pointer(Vector2.zero), UnityEngine.EventSystems.ExecuteEvents.pointerEnterHandler);
        Assert.True(level.itemsRoot.activeSelf);
        PointerDown(level.splitStartBtn);
        UnityEngine.EventSystems.ExecuteEvents.Execute(level.splitEndBtn.gameObject, Pointer(Vector2.zero), UnityEngine.EventSystems.ExecuteEvents.pointerEnterHandler);
        Assert.True(level.splitted.activeSelf);
        AssertWon(77);
    }

    [Fact]
    public void Level79ThreeRightAnswersInARowWinAWrongOneStartsOver()
    {
        // Nine answer buttons across three stages, with the questionField text changing at each
        // correct step.
        var level = OpenLevel<Level79>(79, null, ("buttons", 9), ("stages", 3));
        Click(level.buttons[0]);
        Assert.Equal("问题79（三）", level.questionField.text);
        // The wrong answer buttons[4] adds a wrong mark, restores the earlier question text and
        // hides stages[1]. The test then answers 0, 5 and 6 in turn to reach stages[2] and win.
        Click(level.buttons[4]);
        Assert.Equal(1, Marks("wrongPrefab"));
        Assert.Equal("问题79（二）", level.questionField.text);
        Assert.False(level.stages[1].activeSelf);
        Click(level.buttons[0]);
        Click(level.buttons[5]);
        Assert.True(level.stages[2].activeSelf);
        Click(level.buttons[6]);
        AssertWon(79);
    }

    [Fact]
    public void Level80TheCanHeatedTwoSecondsOnTheLitStoveFeedsTheCat()
    {
        Level80 level = null;
        OpenLevel<Level80>(80, () => level = SceneObjects.Make<Level80>(null, l =>
        {
            l.ocakBtn.gameObject.AddComponent<AudioSource>();
            l.cat.gameObject.AddComponent<AudioSource>();
            l.cat.gameObject.AddComponent<DraggableItemV2>();
            l.can.gameObject.AddComponent<DraggableItemV2>();
            l.can.sprite = l.can1;
            l.can.transform.position = new Vector2(0, -500);
            // canTrigger is moved under the can so it follows the drag. ocakTrigger starts
            // disabled at (0, 300).
            l.canTrigger.transform.SetParent(l.can.transform);
            Box(l.canTrigger, new Vector2(0, -500), 40, trigger: true);
            l.ocakTrigger.transform.position = new Vector2(0, 300);
            l.ocakTrigger.size = new Vector2(200, 200);
            l.ocakTrigger.enabled = false;
            l.mouse.gameObject.SetActive(false);
            l.catMouth.position = new Vector2(400, 0);
        }));
        // With the stove unlit, the can stays can1 after 2.5 s on it.
        Drag(level.can, new Vector2(0, 300));
        EngineHost.RunSeconds(2.5f);
        Assert.Same(level.can1, level.can.sprite);

        // Lighting the stove shows ocakBurn and turns the can to can2 within 1.2 s. Moving the can
        // back to (0, -500) resets it to can1, and a further 3.1 s on the stove sends the mouse to
        // catMouth and makes the cat smile.
        Click(level.ocakBtn);
        Assert.Same(level.ocakBurn, level.ocak.sprite);
        EngineHost.RunSeconds(1.2f);
        Assert.Same(level.can2, level.can.sprite);
        Drag(level.can, new Vector2(0, -500));
        Assert.Same(level.can1, level.can.sprite);
        Drag(level.can, new Vector2(0, 300));
        EngineHost.RunSeconds(3.1f);
        Assert.Equal(level.catMouth.position, level.mouse.position);
        Assert.Same(level.catSmile, level.cat.sprite);
        AssertWon(80);
    }

    [Fact]
    public void Level80NewRemovingTheRightSixSticksWinsOtherwiseTheyComeBack()
    {
        var level = OpenLevel<Level80_new>(80, null, ("sticks", 15));
        // Removing a stick is simulated by a pointer-enter event on its object.
        void Remove(int i) => UnityEngine.EventSystems.ExecuteEvents.Execute(level.sticks[i].gameObject, Pointer(Vector2.zero), UnityEngine.EventSystems.ExecuteEvents.pointerEnterHandler);
        // Removing a set of six that includes stick 0 is wrong and brings stick 0 back. The set 1,
        // 2, 4, 9, 10, 11 wins and leaves stick 3 non-interactable.
        foreach (var i in new[] { 0, 1, 2, 4, 9, 10 }) Remove(i);
        Assert.Equal(1, Marks("wrongPrefab"));
        Assert.True(level.sticks[0].gameObject.activeSelf);
        foreach (var i in new[] { 1, 2, 4, 9, 10, 11 }) Remove(i);
        Assert.False(level.sticks[3].interactable);
        AssertWon(80);
    }

    [Fact]
    public void Level81ThreeTiltsPourTheSugar()
    {
        var level = OpenLevel<Level81>(81, l => l.gameObject.AddComponent<AudioSource>());
        // Tilting before the lid is opened spawns no Rigidbody2D.
        EngineHost.SetDeviceOrientation(DeviceOrientation.LandscapeLeft);
        EngineHost.RunFrames(2);
        Assert.Empty(Object.FindObjectsOfType<Rigidbody2D>());
        EngineHost.SetDeviceOrientation(DeviceOrientation.Portrait);
        // After opening, each LandscapeLeft tilt held 0.5 s steps the lid sprite from kap3 to kap2
        // to kap1 and then keeps kap1. Three tilts leave nine Rigidbody2D objects, all left of
        // throwPoint.
        Click(level.openBtn);
        Assert.Same(level.kap3, level.kap.sprite);
        foreach (var sprite in new[] { level.kap2, level.kap1, level.kap1 })
        {
            EngineHost.SetDeviceOrientation(DeviceOrientation.LandscapeLeft);
            EngineHost.RunSeconds(0.5f);
            Assert.Same(sprite, level.kap.sprite);
            EngineHost.SetDeviceOrientation(DeviceOrientation.Portrait);
            EngineHost.RunFrames(1);
        }
        var sugars = Object.FindObjectsOfType<Rigidbody2D>();
        Assert.Equal(9, sugars.Length);
        Assert.All(sugars, s => Assert.True(s.transform.position.x < level.throwPoint.position.x));
        AssertWon(81);
    }

    [Fact]
    public void Level81OtherTheBoxOpensTheLitMatchSetsOffTheBall()
    {
        Level81_other level = null;
        OpenLevel<Level81_other>(81, () =>
        {
            MainCamera();
            level = SceneObjects.Make<Level81_other>(null, l =>
            {
                l.gameObject.AddComponent<Animator>();
                l.kibrit.gameObject.AddComponent<Image>();
                l.kibrit.gameObject.AddComponent<DraggableItemV2>();
                Box(l.kibrit, new Vector2(0, -500), 40, trigger: true);
                l.kibrit.gameObject.SetActive(false);
                Box(SceneObjects.Child(l.transform, "striker").transform, new Vector2(-300, 0), tag: "Player");
                Box(SceneObjects.Child(l.transform, "ball").transform, new Vector2(300, 300), tag: "Enemy");
            });
        });
        // Holding the box with the mouse at x 540 and dragging to x 300 opens it and reveals the
        // match.
        EngineHost.SetMouse(new Vector2(540, 900), true);
        PointerDown(level.kibirtKutusu);
        EngineHost.SetMouse(new Vector2(300, 900), true);
        EngineHost.Frame();
        PointerUp(level.kibirtKutusu);
        EngineHost.SetMouse(new Vector2(300, 900), false);
        Assert.Same(level.kibritKutusuOpen, level.bg.sprite);
        Assert.True(level.kibrit.gameObject.activeSelf);

        // An unlit match on the ball leaves the Animator state null. Striking it on the striker
        // box (tag Player) sets the burning sprite, after which the ball box (tag Enemy) plays
        // anim.
        Drag(level.kibrit, new Vector2(300, 300));
        Assert.Null(level.GetComponent<Animator>().currentState);
        Drag(level.kibrit, new Vector2(-300, 0));
        Assert.Same(level.kibritBurning, level.kibrit.GetComponent<Image>().sprite);
        Drag(level.kibrit, new Vector2(300, 300));
        Assert.Equal("anim", level.GetComponent<Animator>().currentState);
        AssertWon(81);
    }

    [Fact]
    public void Level81Other2TheEightAndTheTwoMakeTheSum()
    {
        Level81_other2 level = null;
        DraggableItemV2 eight = null, two = null;
        OpenLevel<Level81_other2>(81, () =>
        {
            level = SceneObjects.Make<Level81_other2>(null, l =>
            {
                Box(l._8, new Vector2(-300, 300), trigger: true);
                Box(l._2, new Vector2(300, 300), trigger: true);
            });
            // The pieces differ by tag: eight is tagged Player and two is tagged Enemy.
            eight = Piece(level.transform, new Vector2(-300, -300), tag: "Player");
            two = Piece(level.transform, new Vector2(300, -300), tag: "Enemy");
        });
        // Dropping two on _8 leaves _8 active. Dropping eight there gives 8 / Y = 4, and dropping
        // two on _2 completes 8 / 2 = 4.
        Drag(two, new Vector2(-300, 300));
        Assert.True(level._8.gameObject.activeSelf);
        Drag(eight, new Vector2(-300, 300));
        Assert.Equal("8 / Y = 4", level.q.text);
        Drag(two, new Vector2(300, 300));
        Assert.Equal("8 / 2 = 4", level.q.text);
        AssertWon(81);
    }

    [Fact]
    public void Level82TappingTheButtonsInReverseWins()
    {
        var level = OpenLevel<Level82>(82, null, ("numbers", 6), ("buttons", 6));
        // Tapping 0 to 5 in order is wrong and hides numbers[0]. Tapping 5 down to 0 wins.
        foreach (var i in Enumerable.Range(0, 6)) Click(level.buttons[i]);
        Assert.Equal(1, Marks("wrongPrefab"));
        Assert.False(level.numbers[0].gameObject.activeSelf);
        foreach (var i in Enumerable.Range(0, 6).Reverse()) Click(level.buttons[i]);
        AssertWon(82);
    }

    [Fact]
    public void Level84TheGiftReachingTheKidWins()
    {
        Level84 level = null;
        DraggableItemV2 present = null;
        OpenLevel<Level84>(84, () =>
        {
            level = SceneObjects.Make<Level84>(null, l =>
            {
                l.gameObject.AddComponent<AudioSource>();
                l.giftButton.SetActive(false);
                // giftButton is hidden in setup, yet must be active once the level opens, with
                // weeklyButton inactive.
                Box(l.gift, new Vector2(0, 400), trigger: true);
            });
            present = Piece(level.transform, new Vector2(0, -400));
        });
        Assert.False(level.weeklyButton.activeSelf);
        Assert.True(level.giftButton.activeSelf);
        Drag(present, new Vector2(0, 400));
        Assert.Same(level.kidHappy, level.kid.sprite);
        AssertWon(84);
    }

    [Fact]
    public void Level86TheGuyReachesTheDoorPastTheZombiesOrStartsOver()
    {
        var level = OpenLevel<Level86>(86, l =>
        {
            l.gameObject.AddComponent<AudioSource>();
            l.guy.gameObject.AddComponent<DraggableItemV2>();
            // The guy is a 40-unit trigger at the origin. The zombie box (tag Enemy) is at (-400,
            // 0) and the door (tag Player) is at (0, 600).
            Box(l.guy, Vector2.zero, 40, trigger: true);
            Box(l.zombies[0], new Vector2(-400, 0), tag: "Enemy");
            Box(SceneObjects.Child(l.transform, "door").transform, new Vector2(0, 600), tag: "Player");
        }, ("zombies", 1));
        // Touching the zombie is wrong and leaves both the guy and the zombie at their starting
        // points.
        Drag(level.guy, new Vector2(-400, 0));
        Assert.Equal(1, Marks("wrongPrefab"));
        Assert.Equal(Vector3.zero, level.guy.transform.position);
        Assert.Equal(new Vector3(-400, 0), level.zombies[0].position);
        Drag(level.guy, new Vector2(0, 600));
        Assert.InRange(level.zombies[0].position.x, -399f, -350f); // the zombie walks toward the guy
        AssertWon(86);
    }

    [Fact]
    public void Level88DraggingTheZeroLeavesOneTap()
    {
        // zero gets a 40-unit box at (0, 300) so it can be dragged away.
        var level = OpenLevel<Level88>(88, l => Box(l.zero, new Vector2(0, 300), 40));
        // Five taps followed by dragging the zero off give no correct mark. The sixth tap wins.
        for (int i = 0; i < 5; i++) Click(level.btn);
        Drag(level.zero, new Vector2(0, -300));
        Assert.Equal(0, Marks("correctPrefab"));
        Click(level.btn);
        AssertWon(88);
    }

    [Fact]
    public void Level89TheWormCatchesTheFish()
    {
        var level = OpenLevel<Level89>(89, l =>
        {
            l.oltaOn.SetActive(false);
            // oltaOn starts hidden at (0, 500), the point where the fish is later expected.
            l.oltaOn.transform.position = new Vector2(0, 500);
            l.apple1On.SetActive(false);
            Box(l.kurt, new Vector2(300, 0), trigger: true);
            l.apple1On.AddComponent<DraggableItemV2>();
            Box(l.apple1On.transform, new Vector2(-300, 0), 40);
        });
        // Clicking apple1Off shows apple1On, which is then dropped on kurt at (300, 0).
        Click(level.apple1Off);
        Assert.True(level.apple1On.activeSelf);
        Drag(level.apple1On.transform, new Vector2(300, 0));
        Assert.True(level.oltaOn.activeSelf);
        EngineHost.RunSeconds(2.1f);
        Assert.Equal(new Vector3(0, 500), level.fish.position);
        Assert.Same(level.guyHappy, level.guy.sprite);
        AssertWon(89);
    }

    [Fact]
    public void Level90TurningTheHandleUprightCoolsThePan()
    {
        Level90_Akrep handle = null;
        OpenLevel<Level90_Akrep>(90, () =>
        {
            MainCamera();
            handle = SceneObjects.Make<Level90_Akrep>(null, h =>
            {
                h.gameObject.AddComponent<AudioSource>();
                h.gameObject.AddComponent<ButtonExtended>();
                // The handle sits at (500, 500), turned -135 degrees, which reads back as 225.
                h.transform.position = new Vector2(500, 500);
                h.transform.localRotation = Quaternion.Euler(0, 0, -135);
            });
        });
        // Pressing at (600, 400) is 45 degrees below the handle's right, and moving to (600, 500)
        // brings the pointer level with it, a 45 degree turn. 225 + 45 gives the expected 270, at
        // which yanik is still shown.
        EngineHost.SetMouse(new Vector2(600, 400), true);
        PointerDown(handle);
        EngineHost.Frame();
        EngineHost.SetMouse(new Vector2(600, 500), true);
        EngineHost.Frame();
        Assert.Equal(270, handle.transform.localEulerAngles.z, 2);
        Assert.True(handle.yanik.activeSelf);
        // Moving on to (550, 600) turns the handle further, hides yanik and sets tavaNice.
        // girlSmile follows about a second later.
        EngineHost.SetMouse(new Vector2(550, 600), true);
        EngineHost.Frame();
        Assert.False(handle.yanik.activeSelf);
        Assert.Same(handle.tavaNice, handle.tava.sprite);
        EngineHost.RunSeconds(1.1f);
        Assert.Same(handle.girlSmile, handle.girl.sprite);
        AssertWon(90);
    }

    [Fact]
    public void Level91HoldingTheFrogTwoSecondsWins()
    {
        var level = OpenLevel<Level91>(91, l => l.frog2.SetActive(false));
        // A 1.5 s hold released early does not show frog2. A fresh hold shows frog2 only after 1.5
        // + 0.6 s, past the two-second mark.
        PointerDown(level.btn);
        EngineHost.RunSeconds(1.5f);
        PointerUp(level.btn);
        PointerDown(level.btn);
        EngineHost.RunSeconds(1.5f);
        Assert.False(level.frog2.activeSelf);
        EngineHost.RunSeconds(0.6f);
        Assert.True(level.frog2.activeSelf);
        AssertWon(91);
    }
}
