using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class PlayerScratch
{
    readonly ITestOutputHelper o;
    public PlayerScratch(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Probe()
    {
        Game.PlayNewWorld("probe");
        o.WriteLine("day " + Epoch.Day + " t " + Time.time);
        Game.Run("key T");
        Game.Run("type Message /give Dirt_Block 5");
        Game.Run("key Return");
        o.WriteLine(Game.Run("show"));
        for (int i = 0; i < 8; i++) { Game.Run("wait 5"); o.WriteLine("day " + Epoch.Day + " t " + Time.time); }
    }
}
