using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TitleShowsItsMenu()
    {
        Game.Start();
        string screen = Game.Run("show");
        Assert.StartsWith("Scene: Title", screen);
        foreach (string button in new[] { "[Singleplayer]", "[Multiplayer]", "[Skins]", "[Quit]" })
            Assert.Contains(button, screen);
    }

    [Fact]
    public void EveryMenuScreenIsReachedAndLeft()
    {
        Game.Start();
        foreach (var (button, scene, shows) in new[] { ("Singleplayer", "Singleplayer", "[Create World]"), ("Multiplayer", "Multiplayer", "Secret: \"\""), ("Skins", "Skin", "Username: \"\"") })
        {
            Assert.Equal("", Game.Run("click " + button));
            string screen = Game.Run("show");
            Assert.StartsWith("Scene: " + scene, screen);
            Assert.Contains(shows, screen);
            Game.Run("click Back");
            Assert.StartsWith("Scene: Title", Game.Run("show"));
        }
        Game.Run("click Singleplayer");
        Game.Run("click Create World");
        Assert.Contains("Name: \"\"", Game.Run("show"));
        Game.Run("click Quit");
    }

    [Fact]
    public void FailedConnectionShowsTheErrorScreenWithAWayBack()
    {
        Game.Start();
        Game.Run("click Multiplayer");
        Game.Run("click Direct Connect");
        Game.Run("type Address 127.0.0.1");
        Game.Run("type Port 1.2");
        Game.Run("click Connect");
        Assert.True(Game.WaitUntil(() => Game.Run("show").Contains("[Back to Title]")));
        string screen = Game.Run("show");
        Assert.StartsWith("Scene: Error", screen);
        Assert.Contains("Failed to Connect!", screen);
        Game.Run("click Back to Title");
        Assert.StartsWith("Scene: Title", Game.Run("show"));
    }

    [Fact]
    public void ANewWorldIsPlayed()
    {
        Game.PlayNewWorld("Start");
        string screen = Game.Run("show");
        Assert.StartsWith("Scene: Game", screen);
        Assert.Contains("[HotbarInventoryManager Slot 0]", screen);
    }
}
