// Creatures, dropped items, the Drifture entity system and dynamic lights through the game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using BlitzBit;
using Drifture;
using Torlelix.Core;
using Torlelix.FloatingOrigin;
using UnityEngine;
using Xunit;

public class EntityTests
{
    static T[] All<T>() where T : EntityBehaviour => EntityManager.entities.Values.OfType<T>().ToArray();

    static void Chat(string text)
    {
        Game.Run("key T");
        Game.Run("type Message " + text);
        Game.Run("key Return");
        Game.Run("wait 0.2");
    }

    static PigEntity SummonPig()
    {
        Chat("/summon pig");
        Assert.True(Game.WaitUntil(() => All<PigEntity>().Length == 1));
        return All<PigEntity>()[0];
    }

    [Fact]
    public void ASummonedPigMovesAbout()
    {
        Game.PlayNewWorld("Entities");
        PigEntity pig = SummonPig();
        Assert.True(pig.simulated);
        Vector3 start = pig.transform.position;
        Assert.True(Game.WaitUntil(() => Vector3.Distance(new Vector3(start.x, 0, start.z), new Vector3(pig.transform.position.x, 0, pig.transform.position.z)) > 1f, 20));
    }

    [Fact]
    public void HittingAPigLowersItsHpAndAtZeroItDropsItems()
    {
        Game.PlayNewWorld("Entities");
        PigEntity pig = SummonPig();
        Assert.True(Game.WaitUntil(() => pig.GetComponent<Rigidbody>().velocity.y == 0));
        for (int hp = 9; hp >= 0; hp--)
        {
            pig.transform.position = PlayerRef.head.position + PlayerRef.head.forward * 2;
            Game.Run("mouse 0");
            Assert.True(Game.WaitUntil(() => pig.HP == hp, 2));
        }
        Assert.True(Game.WaitUntil(() => pig == null && All<FloatingItemEntity>().Length == 1));
    }

    [Fact]
    public void WalkingOntoADroppedItemPicksItUp()
    {
        Game.PlayNewWorld("Entities");
        Chat("/give Torch 3");
        Game.Run("key Alpha1");
        Assert.NotNull(HotbarInventoryManager.instance.GetSelected());
        Game.Run("key Q");
        Assert.True(Game.WaitUntil(() => All<FloatingItemEntity>().Length == 1));
        Assert.Null(HotbarInventoryManager.instance.GetSelected());
        Game.Run("wait 2.5");
        Assert.Single(All<FloatingItemEntity>());
        Game.Run("key W 240");
        Assert.True(Game.WaitUntil(() => All<FloatingItemEntity>().Length == 0, 2));
        Assert.True(Game.WaitUntil(() => All<FloatingItemEntity>().Length == 0, 5));
        Assert.Equal(3, HotbarInventoryManager.instance.GetSelected().amount);
    }

    static Vector3 PlaceTorch()
    {
        Chat("/give Torch 3");
        Game.Run("key Alpha1");
        Assert.True(Game.WaitUntil(() => PlayerRef.transform.GetComponent<CharacterController>().isGrounded));
        Game.Run("look 0 -45");
        Game.Run("mouse 1");
        Assert.True(Game.WaitUntil(() => UnityEngine.Object.FindObjectOfType<TorchEntity>() != null, 5), PlayerRef.head.forward + " " + PlayerRef.head.position + " " + HotbarInventoryManager.instance.GetSelected()?.amount + " " + Cursor.visible);
        return UnityEngine.Object.FindObjectOfType<TorchEntity>().transform.position;
    }

    [Fact]
    public void AtNightZombiesSpawnInTheDarkNearThePlayerButNotNearATorch()
    {
        Game.PlayNewWorld("Entities");
        Vector3 torch = PlaceTorch();
        var spawned = new Dictionary<ZombieEntity, Vector3>();
        // The server's clock says night (minute 1000 of 1440) the whole time.
        Assert.True(Game.WaitUntil(() =>
        {
            Epoch.Day = 1000;
            foreach (ZombieEntity zombie in All<ZombieEntity>())
                spawned.TryAdd(zombie, zombie.transform.position);
            return spawned.Count >= 3;
        }, 90), "zombies: " + spawned.Count);
        Assert.False(Config.Runtime.Values.IsDay);
        foreach (Vector3 at in spawned.Values)
        {
            Assert.True(Vector3.Distance(at + Vector3.down, torch) >= 10);
            Assert.True(Vector3.Distance(at, PlayerRef.transform.position) < 80);
        }
    }
}
