/*
 * Checks that a failed direct connection, and a world whose server fails at startup, both end on
 * the error screen, with Back to Title returning to the title screen.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void FailedConnectionShowsTheErrorScreenWithAWayBack()
    {
        Game.Start();
        Game.Run("click Multiplayer");
        Game.Run("click Direct Connect");
        Game.Run("type Address 127.0.0.1");
        // Ports 1 and 2 are expected to have no server, so the connect fails.
        Game.Run("type Port 1.2");
        Game.Run("click Connect");
        Assert.True(Game.WaitUntil(() => Game.Run("show").Contains("[Back to Title]")));
        string screen = Game.Run("show");
        Assert.StartsWith("Scene: Error", screen);
        Assert.Contains("Failed to Connect!", screen);
        Game.Run("click Back to Title");
        Assert.StartsWith("Scene: Title", Game.Run("show"));

        // A world whose server ends at its start, here on a seed file cut short, ends there too.
        Game.Run("click Singleplayer");
        Game.Run("click Create World");
        Game.Run("type Name Cut");
        Game.Run("click Create");
        System.IO.File.WriteAllBytes("Worlds/Cut/seed", new byte[2]);
        Game.Run("click Cut");
        Assert.True(Game.WaitUntil(() => Game.Run("show").Contains("[Back to Title]")));
    }
}
