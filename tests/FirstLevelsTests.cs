/*
 * Plays the first two levels from the start screen using their buttons. In Level0 one button wins
 * and the other shows a wrong mark for about a second. Level1 takes numpad digits, keeps at most
 * five, empties on clear and is won by entering forty. Each test checks that the scene moves to
 * NextLevel and that the unlocked level advances.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class FirstLevelsTests : GameTest
{
    [Fact]
    public void Level0AslanWinsAndFilShowsAWrongMarkForASecond()
    {
        RegisterLevel<Level0>("Level0");
        var level = OpenFromStart<Level0>();

        Click(level.Field<UnityEngine.UI.Button>("fil"));
        EngineHost.RunFrames(1);
        Assert.NotNull(level.transform.Find("wrongIconPrefab(Clone)"));
        EngineHost.RunSeconds(1.1f);
        Assert.Null(level.transform.Find("wrongIconPrefab(Clone)"));
        Assert.Equal("Level0", Scene);

        Click(level.Field<UnityEngine.UI.Button>("aslan"));
        EngineHost.RunFrames(1);
        Assert.NotNull(level.GetComponentInChildren<AutoDestroySelf>());
        EngineHost.RunSeconds(3.1f);

        Assert.Equal("NextLevel", Scene);
        Assert.Equal(2, Game.lastUnlockedLevel);
    }

    [Fact]
    public void Level1FortyWinsOtherNumbersAreWrongClearEmptiesAndFiveDigitsAtMost()
    {
        // Ready opens the last unlocked level, so saving level 2 as unlocked and rebuilding the
        // list makes Ready open Level1.
        PlayerPrefs.SetInt("lastUnlockedLevel", 2);
        Game.InitLevelList();
        RegisterLevel<Level1>("Level1", null, ("numpadButtons", 10));
        var level = OpenFromStart<Level1>();
        Assert.Equal("Level1", Scene);

        // Six digits are pressed but the entry keeps only the first five.
        foreach (var digit in new[] { 1, 2, 3, 4, 5, 6 }) Click(level.numpadButtons[digit]);
        Assert.Equal("12345", level.inputField.text);

        Click(level.okButton);
        EngineHost.RunFrames(1);
        Assert.NotNull(level.transform.Find("wrongIconPrefab(Clone)"));
        EngineHost.RunSeconds(1.1f);
        Assert.Null(level.transform.Find("wrongIconPrefab(Clone)"));

        Click(level.clearButton);
        Assert.Equal("", level.inputField.text);

        Click(level.numpadButtons[4]);
        Click(level.numpadButtons[0]);
        Click(level.okButton);
        EngineHost.RunSeconds(3.1f);

        Assert.Equal("NextLevel", Scene);
        Assert.Equal(3, Game.lastUnlockedLevel);
    }
}
