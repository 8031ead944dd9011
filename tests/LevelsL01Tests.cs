/*
 * Covers levels 45 to 70 with the same pattern. OpenLevel builds or adjusts a scene, simulated
 * drags, clicks, pinches and pointer holds drive it, and the resulting sprites, positions, texts
 * and Marks counts are asserted before AssertWon. Piece returns a DraggableItemV2 at a given
 * position, and Box gives objects colliders, sizes, tags and trigger flags. Drops are therefore
 * resolved by overlapping boxes placed at shared coordinates. Some expected texts are built from
 * Game.currentLevel, which the tests read rather than set.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Levels 45 to 70.</summary>
public class LevelsL01Tests : GameTest
{
    /// <summary>A draggable piece with a small collider at the position, under parent.</summary>

    [Fact]
    public void Level45TheCapeDrawsTheBull()
    {
        Level45_red red = null;
        DraggableItemV2 cape = null;
        OpenLevel<Level45_red>(45, () =>
        {
            var root = SceneObjects.Child(null, "Level45").transform;
            red = SceneObjects.Make<Level45_red>(root, r => { r.gameObject.AddComponent<AudioSource>(); Box(r, new Vector2(300, 300), trigger: true); });
            // The cape is a plain piece. Dropping it on red's trigger at (300, 300) brings the
            // bull to that same point within 0.8 s.
            cape = Piece(root, Vector2.zero);
        });
        Drag(cape, new Vector2(300, 300));
        EngineHost.RunSeconds(0.8f);
        Assert.Equal(new Vector3(300, 300), red.bull.position);
        AssertWon(45);
    }

    [Fact]
    public void Level48AllThreeButtonsHeldWinFewerAreWrong()
    {
        // The level's AudioSource is already playing at the start, so the test can see it stop on
        // the win.
        var level = OpenLevel<Level48>(48, l => l.gameObject.AddComponent<AudioSource>().Play());
        // Two buttons held for 0.3 s give two wrong marks. Pressing the third wins and stops the
        // audio.
        PointerDown(level.btn1);
        PointerDown(level.btn2);
        EngineHost.RunSeconds(0.3f);
        Assert.Equal(2, Marks("wrongPrefab"));
        PointerDown(level.btn3);
        Assert.False(level.GetComponent<AudioSource>().isPlaying);
        AssertWon(48);
    }

    [Fact]
    public void Level49TheLevelNumberDraggedIntoTheSumWins()
    {
        Level49_50 number = null;
        TextMeshProUGUI sum = null;
        OpenLevel<Level49_50>(49, () =>
        {
            var root = SceneObjects.Child(null, "Level49").transform;
            // sum is the 200-unit drop target at (0, 300). number starts at (0, -300) and holds a
            // reference to sum through q.
            sum = SceneObjects.Make<TextMeshProUGUI>(root, t => { t.gameObject.AddComponent<Level49_Equation>(); Box(t, new Vector2(0, 300), 200, trigger: true); });
            number = SceneObjects.Make<Level49_50>(root, n =>
            {
                n.gameObject.AddComponent<TextMeshProUGUI>();
                n.gameObject.AddComponent<DraggableItemV2>();
                Box(n, new Vector2(0, -300), 40);
                n.q = sum;
            });
        });
        int level = Game.currentLevel;
        Assert.Equal(level.ToString(), number.GetComponent<TextMeshProUGUI>().text);
        // With a current level of 49, the sum reads 1000 + 50 = 5950 before the drop and 1000 +
        // 4950 = 5950 after. The dragged number's digits are inserted before the 50, which makes
        // the equation true.
        Assert.Equal($"1000  +  50  =  {level + 10}50", sum.text);
        Drag(number, new Vector2(0, 300));
        Assert.Equal($"1000  +  {level}50  =  {level + 10}50", sum.text);
        AssertWon(49);
    }

    [Fact]
    public void Level50PinchingShrinksTheItemsAndTheSocksWin()
    {
        var level = OpenLevel<Level50>(50);
        // A pinch from 200 to 100 units of spacing halves the items' scale: 100 / 200 = 0.5.
        Pinch(level, 200, 100);
        Assert.Equal(0.5f, level.items.localScale.x, 3);
        Click(level.socks);
        AssertWon(50);
    }

    [Fact]
    public void Level51TheCarCrashesOnTheCrackUnlessItIsHeld()
    {
        Level51 level = null;
        OpenLevel<Level51>(51, () => level = SceneObjects.Make<Level51>(null, l =>
        {
            // The car and the crack are built under the level's itemsPrefab, and the test later
            // finds them with GetComponentInChildren.
            var items = l.itemsPrefab.transform;
            SceneObjects.Make<Level51_car>(items, c =>
            {
                c.gameObject.AddComponent<Image>();
                c.gameObject.AddComponent<Button>();
                c.gameObject.AddComponent<AudioSource>();
                Box(c, new Vector2(-375, 0), 50);
                c.broken.SetActive(false);
            });
            SceneObjects.Make<Level51_Crack>(items, c =>
            {
                c.gameObject.AddComponent<ButtonExtended>();
                c.coll.size = new Vector2(50, 50);
                c.coll.isTrigger = true;
            });
        }));
        var car = level.GetComponentInChildren<Level51_car>();
        // Without the crack held, the car breaks within two seconds and the bridge is gone. After
        // 3.6 s more, the old car is destroyed (which Unity's overloaded == reports as null) and a
        // fresh car sits at x -375.
        Click(car.GetComponent<Button>());
        EngineHost.RunSeconds(2);
        Assert.True(car.broken.activeSelf);
        Assert.False(car.bridge.activeSelf);
        EngineHost.RunSeconds(3.6f);
        Assert.True(car == null);
        car = level.GetComponentInChildren<Level51_car>();
        Assert.Equal(-375, car.GetComponent<RectTransform>().anchoredPosition.x);

        // Holding the crack before clicking keeps the car unbroken after 3.1 s, and the level is
        // won.
        PointerDown(level.GetComponentInChildren<Level51_Crack>());
        Click(car.GetComponent<Button>());
        EngineHost.RunSeconds(3.1f);
        Assert.False(car.broken.activeSelf);
        AssertWon(51);
    }

    [Fact]
    public void Level52TheSoupCooledTwiceMakesTimmySmileHotItAngersHim()
    {
        Level52_soup soup = null;
        Level52_tuz salt = null;
        DraggableItemV2 fan = null;
        OpenLevel<Level52_soup>(52, () =>
        {
            var root = SceneObjects.Child(null, "Level52").transform;
            soup = SceneObjects.Make<Level52_soup>(root, s =>
            {
                s.gameObject.AddComponent<AudioSource>();
                s.gameObject.AddComponent<DraggableItemV2>();
                // The soup trigger is tagged Player. timmy is moved under root and tagged Enemy at
                // (0, 600).
                Box(s, Vector2.zero, 60, trigger: true, tag: "Player");
                s.timmy.transform.SetParent(root);
                Box(s.timmy, new Vector2(0, 600), tag: "Enemy");
            });
            salt = SceneObjects.Make<Level52_tuz>(root, t =>
            {
                t.gameObject.AddComponent<DraggableItemV2>();
                Box(t, new Vector2(-400, -400), 40);
                t.tuzAkan.SetActive(false);
            });
            fan = Piece(root, new Vector2(400, -400));
        });
        // Serving the soup before cooling makes timmy angry without ending the level. Then 0.6 s
        // pass before the salt is used.
        Drag(soup, new Vector2(0, 600));
        Assert.Same(soup.angry, soup.timmy.sprite);
        EngineHost.RunSeconds(0.6f);

        // Salt dropped on the soup at the origin shows tuzAkan and hides the salt. The fan then
        // clears heat in about a second, and only after that does serving make timmy smile.
        Drag(salt, Vector2.zero);
        Assert.True(salt.tuzAkan.activeSelf);
        Assert.False(salt.gameObject.activeSelf);
        Drag(fan, Vector2.zero);
        EngineHost.RunSeconds(1.1f);
        Assert.False(soup.heat.activeSelf);

        Drag(soup, new Vector2(0, 600));
        Assert.Same(soup.smiling, soup.timmy.sprite);
        AssertWon(52);
    }

    [Fact]
    public void Level53TheLampsMatchingTheRowAndColumnCluesWin()
    {
        var level = OpenLevel<Level53>(53, null, ("buttons", 25));
        // A click toggles a button's sprite. Clicking buttons[0] once and submitting is wrong, and
        // clicking it again returns it to white.
        Click(level.buttons[0]);
        Click(level.submit);
        Assert.Equal(1, Marks("wrongPrefab"));
        Click(level.buttons[0]);
        Assert.Same(level.white, level.buttons[0].image.sprite);
        // These fourteen of the 25 buttons are lit, and submitting this set wins.
        foreach (var i in new[] { 1, 4, 5, 6, 7, 8, 12, 14, 15, 16, 17, 20, 21, 22 }) Click(level.buttons[i]);
        Assert.Same(level.yellow, level.buttons[1].image.sprite);
        Click(level.submit);
        AssertWon(53);
    }

    [Fact]
    public void Level54TheLanguagesLetterWinsOthersAreWrong()
    {
        var level = OpenLevel<Level54>(54, null, ("buttons", 8));
        // buttons[6] is labelled G from the start, and the winning click later uses it.
        Assert.Equal("G", level.buttons[6].GetComponentInChildren<TextMeshProUGUI>().text);
        Click(level.buttons[4]);
        Click(level.submit);
        Assert.Equal(1, Marks("wrongPrefab"));
        // clear empties inputField, so the next submit sees only G.
        Click(level.clear);
        Assert.Equal("", level.inputField.text);
        Click(level.buttons[6]);
        Click(level.submit);
        AssertWon(54);
    }

    [Fact]
    public void Level55TouchingTheQuestionWins()
    {
        DraggableItemV2 piece = null;
        OpenLevel<Level55_Question>(55, () =>
        {
            var root = SceneObjects.Child(null, "Level55").transform;
            // The question is a trigger at (0, 500), and a plain piece dragged onto it wins.
            SceneObjects.Make<Level55_Question>(root, q => Box(q, new Vector2(0, 500), trigger: true));
            piece = Piece(root, Vector2.zero);
        });
        Drag(piece, new Vector2(0, 500));
        AssertWon(55);
    }

    [Fact]
    public void Level57TheLightFadesTheDarkAwayAndShowsTheCat()
    {
        Level57 level = null;
        DraggableItemV2 lamp = null;
        OpenLevel<Level57>(57, () =>
        {
            // The level object itself is the 300-unit trigger that the lamp is dropped on.
            level = SceneObjects.Make<Level57>(null, l => { l.gameObject.AddComponent<Image>(); Box(l, Vector2.zero, 300, trigger: true); }, ("texts", 2));
            lamp = Piece(level.transform, new Vector2(0, -800));
        });
        Drag(lamp, Vector2.zero);
        // At 1.5 s into the fade, black's alpha lies between 0.4 and 0.6. By 3.1 s black is
        // inactive and texts[1] has turned black.
        EngineHost.RunSeconds(1.5f);
        Assert.InRange(level.black.color.a, 0.4f, 0.6f);
        EngineHost.RunSeconds(1.6f);
        Assert.False(level.black.gameObject.activeSelf);
        Assert.Equal(Color.black, level.texts[1].color);
        AssertWon(57);
    }

    [Fact]
    public void Level69TheShovelDigsAndTheBoneMakesTheDogAndKidHappy()
    {
        Level69_shovel shovel = null;
        Level69_bone bone = null;
        OpenLevel<Level69_bone>(69, () =>
        {
            var root = SceneObjects.Child(null, "Level69").transform;
            var items = SceneObjects.Child(root, "items").transform;
            // The shovel trigger starts at (-400, -600) with hole hidden. The ground box, tagged
            // Player at (-400, 0), is where it is dropped.
            shovel = SceneObjects.Make<Level69_shovel>(items, s => { s.gameObject.AddComponent<DraggableItemV2>(); Box(s, new Vector2(-400, -600), 40, trigger: true); s.hole.SetActive(false); });
            Box(SceneObjects.Child(items, "ground").transform, new Vector2(-400, 0), tag: "Player");
            bone = SceneObjects.Make<Level69_bone>(items, b =>
            {
                b.gameObject.AddComponent<Image>();
                b.gameObject.AddComponent<DraggableItemV2>();
                Box(b, new Vector2(400, -600), 40, trigger: true);
                b.dog.transform.SetParent(items);
                // dog is moved under items and tagged Enemy at (400, 300), the bone's drop point.
                // dog2 and kidSmile start hidden.
                Box(b.dog.transform, new Vector2(400, 300), tag: "Enemy");
                b.dog2.SetActive(false);
                b.kidSmile.SetActive(false);
            });
        });
        Drag(shovel, new Vector2(-400, 0));
        Assert.True(shovel.hole.activeSelf);
        Assert.False(shovel.bump.activeSelf);
        Drag(bone, new Vector2(400, 300));
        Assert.True(bone.dog2.activeSelf);
        Assert.True(bone.kidSmile.activeSelf);
        AssertWon(69);
    }

    [Fact]
    public void Level70TurningTheNineLeftMakesASix()
    {
        var nine = OpenLevel<Level70_9>(70, n => n.gameObject.AddComponent<ButtonExtended>());
        // The mouse is pressed at (500, 500) before PointerDown. Moving up to (500, 700) turns the
        // nine to 90 degrees, and moving left to (200, 510) turns it to 180, which wins.
        EngineHost.SetMouse(new Vector2(500, 500), true);
        PointerDown(nine);
        EngineHost.SetMouse(new Vector2(500, 700), true);
        EngineHost.Frame();
        Assert.Equal(90, nine.transform.localEulerAngles.z, 2);
        EngineHost.SetMouse(new Vector2(200, 510), true);
        EngineHost.Frame();
        Assert.Equal(180, nine.transform.localEulerAngles.z, 2);
        AssertWon(70);
    }
}
