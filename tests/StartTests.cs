using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void NewInstallBootsOnStartScreenAndReadyOpensFirstLevel()
    {
        // A fresh install starts on the start screen with 50 coins and only level 1 unlocked.
        Assert.Equal("StartScreen", Scene);
        Assert.Equal(50, Game.coins);
        Assert.Equal(1, Game.lastUnlockedLevel);

        Click(StartScreen.panel.readyButton);
        // Frames are advanced so the scene change can finish before the scene is checked.
        EngineHost.RunFrames(2);

        Assert.Equal("Level" + Game.currentLanguageLevelList[1], Scene);
        Assert.Equal(1, Game.currentLevel);
    }

    [Fact]
    public void ReloadingStartScreenKeepsTheFirstManager()
    {
        var first = Game;
        Game.coins = 70;
        Game.OpenLevel(0);
        EngineHost.RunFrames(2);

        // After opening level 0, the first manager object, its changed coin count and a single
        // GameManager instance must all remain.
        Assert.Same(first, Game);
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Equal(70, Game.coins);
    }
}
