using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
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
        Game.Run("wait 2");
        Game.Run("key T");
        Game.Run("type Message /summon pig");
        Game.Run("key Return");
        Game.Run("wait 3");
        PigEntity pig = Object.FindObjectOfType<PigEntity>();
        o.WriteLine("pig " + (pig == null ? "none" : pig.transform.position + " hp " + pig.HP));
        Vector3 d = pig.transform.position + new Vector3(0, 0.3f, 0) - PlayerRef.head.position;
        float yaw = (float)System.Math.Atan2(d.x, d.z) * 57.29578f, pitch = -(float)System.Math.Atan2(d.y, (float)System.Math.Sqrt(d.x * d.x + d.z * d.z)) * 57.29578f;
        o.WriteLine("d " + d + " yaw " + yaw + " pitch " + pitch + " body " + PlayerRef.transform.eulerAngles);
        pig.enabled = false;
        Game.Run("look " + (yaw - PlayerRef.transform.eulerAngles.y) / 2 + " " + (-pitch / 2));
        o.WriteLine("head fwd " + PlayerRef.head.forward + " dn " + d.normalized);
        Game.Run("mouse 0");
        Game.Run("wait 1");
        o.WriteLine("pig " + (pig == null ? "gone" : pig.transform.position + " hp " + pig.HP));
    }
}
