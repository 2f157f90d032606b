// Creatures, dropped items, the Drifture entity system and dynamic lights through the game.
using System;
using System.Collections.Generic;
using System.Linq;
using BlitzBit;
using Drifture;
using Torlelix.Core;
using Torlelix.Data.Blocks;
using Torlelix.FloatingOrigin;
using UnityEngine;
using Xunit;

public class EntityTests
{
    /// <summary>
    /// Takes a snapshot array of the registered entities of one type, so a count or index taken
    /// from it stays fixed while later frames add or remove entities.
    /// </summary>
    static T[] All<T>() where T : EntityBehaviour => EntityManager.entities.Values.OfType<T>().ToArray();

    // A creature below the lowest surface (y 70) or in a solid block has fallen into the ground.
    static bool InTheGround(EntityBehaviour creature)
    {
        // World.data is indexed in offset coordinates, so the engine position is converted back
        // first.
        Vector3 at = Origin.UnityToOffset(creature.transform.position);
        // Each axis is rounded to the nearest block, so an offset position of (10.4, 71.6, -3.2)
        // checks cell (10, 72, -3); the y < 70 test comes first and short-circuits, so no cell is
        // looked up for a creature below the lowest surface.
        return at.y < 70 || Argosy.Get(World.data[Mathf.RoundToInt(at.x), Mathf.RoundToInt(at.y), Mathf.RoundToInt(at.z)]).Solid;
    }

    /// <summary>
    /// Waits, within Game.WaitUntil's default 30 game seconds, until exactly one pig is registered
    /// and returns it; if a second pig is present at that moment, the count never equals one and
    /// the assert fails.
    /// </summary>
    static PigEntity SummonPig()
    {
        Game.Chat("/summon pig");
        Assert.True(Game.WaitUntil(() => All<PigEntity>().Length == 1));
        return All<PigEntity>()[0];
    }

    [Fact]
    public void ASummonedPigMovesAbout()
    {
        Game.PlayNewWorld("Entities");
        PigEntity pig = SummonPig();
        // This client summoned the pig, so it is the one that simulates it.
        Assert.True(pig.simulated);
        Vector3 start = pig.transform.position;
        Quaternion heading = pig.transform.rotation;
        // It walks or turns, as its random actions choose.
        Assert.True(Game.WaitUntil(() => Vector3.Distance(new Vector3(start.x, 0, start.z), new Vector3(pig.transform.position.x, 0, pig.transform.position.z)) > 1f
            || Quaternion.Angle(heading, pig.transform.rotation) > 30f, 60));
    }

    [Fact]
    public void HittingAPigLowersItsHpAndAtZeroItDropsItems()
    {
        Game.PlayNewWorld("Entities");
        PigEntity pig = SummonPig();
        // A vertical velocity of zero means the pig has landed, so the hits start on a creature at
        // rest.
        Assert.True(Game.WaitUntil(() => pig.GetComponent<Rigidbody>().velocity.y == 0));
        // The pig starts at 10 HP and each hit takes one, so the loop expects 9 down to 0; each
        // pass moves the pig three units ahead of the player's head along the view so the left
        // click lands on it, and allows two game seconds per hit.
        for (int hp = 9; hp >= 0; hp--)
        {
            pig.transform.position = PlayerRef.head.position + PlayerRef.head.forward * 3;
            Game.Run("mouse 0");
            Assert.True(Game.WaitUntil(() => pig.HP == hp, 2));
        }
        // Unity's == on a destroyed object gives true, so pig == null means the pig at 0 HP has
        // been removed, leaving one dropped item.
        Assert.True(Game.WaitUntil(() => pig == null && All<FloatingItemEntity>().Length == 1));
    }

    [Fact]
    public void ACreatureRunningInAPenIsStoppedByItsWallsAndStaysOnTheGround()
    {
        Game.PlayNewWorld("Entities");
        Assert.True(Game.WaitUntil(() => PlayerRef.transform.GetComponent<CharacterController>().isGrounded));
        Vector3 at = Origin.UnityToOffset(PlayerRef.transform.position);
        // The player's position stands 1.5 above its ground cell, so y is the block under its
        // feet; with a position y of 72.5, y is 71.
        int x = Mathf.RoundToInt(at.x), y = Mathf.RoundToInt(at.y - 1.5f), z = Mathf.RoundToInt(at.z);
        // Builds the eight cells around the player's column, dy 1 to 4 above the ground and
        // skipping dx = dz = 0, so the pen is a 3 by 3 ring of walls four blocks high with one
        // open cell in the middle.
        for (int dy = 1; dy <= 4; dy++)
            for (int dx = -1; dx <= 1; dx++)
                for (int dz = -1; dz <= 1; dz++)
                    if (dx != 0 || dz != 0)
                        World.EditBlock(x + dx, y + dy, z + dz, 1);
        PigEntity pig = SummonPig();
        // A hit from above, between its jumps at the walls four blocks high, makes it run into them.
        Game.Run("look 0 -1000");
        // Waits until the pig is near the floor (under y + 1.3), between jumps, so the downward
        // click can reach it.
        Assert.True(Game.WaitUntil(() => Origin.UnityToOffset(pig.transform.position).y < y + 1.3f));
        Game.Run("mouse 0");
        Assert.True(Game.WaitUntil(() => pig.HP == 9, 2));
        // Fails if, within 10 seconds, the pig leaves the middle cell by more than half a block on
        // x or z, or sinks below the top of the ground block (y + 0.99).
        Assert.False(Game.WaitUntil(() =>
        {
            Vector3 p = Origin.UnityToOffset(pig.transform.position);
            return Math.Abs(p.x - x) > 0.5f || Math.Abs(p.z - z) > 0.5f || p.y < y + 0.99f;
        }, 10));
    }

    [Fact]
    public void WalkingOntoADroppedItemPicksItUp()
    {
        Game.PlayNewWorld("Entities");
        // Six levelled cells give the walk toward the dropped item flat ground.
        Game.Level(6);
        Game.Chat("/give Torch 3");
        Game.Run("key Alpha1");
        Assert.NotNull(HotbarInventoryManager.instance.GetSelected());
        Game.Run("key Q");
        Assert.True(Game.WaitUntil(() => All<FloatingItemEntity>().Length == 1));
        // The whole stack is dropped, so the selected hotbar slot is empty afterwards.
        Assert.Null(HotbarInventoryManager.instance.GetSelected());
        Game.Run("wait 2.5");
        // After 2.5 seconds beside the player the item is still lying there, so it is the walk
        // forward that picks it up.
        Assert.Single(All<FloatingItemEntity>());
        Game.Run("key W 240");
        Assert.True(Game.WaitUntil(() => All<FloatingItemEntity>().Length == 0));
        // All three torches come back to the selected slot.
        Assert.Equal(3, HotbarInventoryManager.instance.GetSelected().amount);
    }

    /// <summary>
    /// Gives three torches, selects hotbar slot 1, waits for landing, looks 45 degrees down and
    /// right-clicks to place one, then returns the placed torch's engine position; two torches stay
    /// in the slot.
    /// </summary>
    static Vector3 PlaceTorch()
    {
        Game.Chat("/give Torch 3");
        Game.Run("key Alpha1");
        Assert.True(Game.WaitUntil(() => PlayerRef.transform.GetComponent<CharacterController>().isGrounded));
        Game.Run("look 0 -45");
        Game.Run("mouse 1");
        Assert.True(Game.WaitUntil(() => UnityEngine.Object.FindObjectOfType<TorchEntity>() != null, 5));
        return UnityEngine.Object.FindObjectOfType<TorchEntity>().transform.position;
    }

    [Fact]
    public void AtNightZombiesSpawnInTheDarkNearThePlayerButNotNearATorch()
    {
        Game.PlayNewWorld("Entities");
        Vector3 torch = PlaceTorch();
        // TryAdd keeps the position where each zombie was first seen, that is, where it spawned,
        // not where it walked later.
        var spawned = new Dictionary<ZombieEntity, Vector3>();
        // The test holds the client's clock at night (minute 1000 of 1440) every frame, over the server's replies.
        Assert.True(Game.WaitUntil(() =>
        {
            Epoch.Day = 1000;
            foreach (ZombieEntity zombie in All<ZombieEntity>())
                spawned.TryAdd(zombie, zombie.transform.position);
            return spawned.Count > 0;
        }, 120));
        Assert.False(Config.Runtime.Values.IsDay);
        foreach (Vector3 at in spawned.Values)
        {
            // The point one unit below the spawn position must lie at least 10 units from the
            // torch.
            Assert.True(Vector3.Distance(at + Vector3.down, torch) >= 10);
            Assert.True(Vector3.Distance(at, PlayerRef.transform.position) < 80);
        }
        // Assert.False: no zombie may be inside the ground at any frame of the next 3 seconds.
        Assert.False(Game.WaitUntil(() => All<ZombieEntity>().Any(InTheGround), 3));
    }

    [Fact]
    public void ByDayAnimalsSpawnAroundThePlayer()
    {
        Game.PlayNewWorld("Entities");
        // Animals may take a while to appear, so this allows 300 game seconds.
        Assert.True(Game.WaitUntil(() => All<PigEntity>().Length + All<ChickenEntity>().Length + All<CowEntity>().Length > 0, 300));
        Assert.True(Config.Runtime.Values.IsDay);
        Assert.False(Game.WaitUntil(() => All<EntityBehaviour>().Any(InTheGround), 3));
    }

    // Pig spawner blocks set on the ground by another client turn into pigs that stand on it, and leave air.
    [Fact]
    public void ASpawnerBlockTurnsIntoCreatures()
    {
        Game.PlayNewWorld("Entities");
        Game.Level(6);
        BlitClient second = Game.Join("Second", Config.Runtime.Values.ServerTcpPort);
        Vector3 at = Origin.UnityToOffset(PlayerRef.transform.position);
        // y is the air cell right above the ground; with a position y of 72.5, the ground is 71
        // (as Level computes it) and y is 72, the first of the two air cells Level(6) cleared.
        int x = Mathf.RoundToInt(at.x), y = Mathf.RoundToInt(at.y - 0.5f), z = Mathf.RoundToInt(at.z);
        for (int ahead = 2; ahead <= 5; ahead++)
            second.Send(3, Game.Packet(x, y, z + ahead, (ushort)30));
        Assert.True(Game.WaitUntil(() => All<PigEntity>().Length > 0));
        // Enumerable.Range(2, 4) yields 2, 3, 4 and 5, the same cells as the loop, and each must
        // become air (0).
        Assert.True(Game.WaitUntil(() => Enumerable.Range(2, 4).All(ahead => World.data[x, y, z + ahead] == 0)));
        Assert.False(Game.WaitUntil(() => All<PigEntity>().Any(InTheGround), 10));
        second.Close();
    }

    [Fact]
    public void ASecondClientSeesTheSameCreatures()
    {
        Game.PlayNewWorld("Entities");
        Game.Chat("/give Torch 3");
        Game.Run("key Alpha1");
        Game.Run("key Q");
        PigEntity pig = SummonPig();

        // Joining later, it is sent the pig and the dropped torches with the data the game keeps for them.
        var received = new List<(int id, byte[] data)>();
        // The second client keeps only messages 11, 14 and 17, which the checks below read.
        BlitClient second = Game.Join("Second", Config.Runtime.Values.ServerTcpPort, received, 11, 14, 17);
        // The fields are read in their order on the wire and && stops at the first mismatch: the
        // entity id, a second field of 0, then this client's id.
        Assert.True(Game.Received(second, received, 11, p => p.GetUInt64() == pig.entityId && p.GetInt32() == 0 && p.GetInt32() == Network.clientId));
        // For a message whose second field is 1: skip seven ints, open the nested metadata buffer,
        // skip four floats, and deserialize the item kept there; it must be the three items
        // dropped at 441 (Id 8, amount 3).
        Assert.True(Game.Received(second, received, 11, p =>
        {
            p.GetUInt64();
            if (p.GetInt32() != 1) return false;
            for (int i = 0; i < 7; i++) p.GetInt32();
            var meta = new BufferSharp.BufferBuilder(p.GetByteArray());
            for (int i = 0; i < 4; i++) meta.GetSingle();
            var item = new ItemBase();
            item.Deserialize(meta.GetByteArray());
            return item.Id == 8 && item.amount == 3;
        }));
        Assert.True(Game.Received(second, received, 14, p => p.GetUInt64() == pig.entityId));

        // Its hit reaches the client that simulates the pig.
        second.Send(16, Game.Packet(pig.entityId, 3, "Second"));
        Assert.True(Game.WaitUntil(() => pig.HP == 7));
        // The hit comes back to the second client as message 17 with the same id and amount.
        Assert.True(Game.Received(second, received, 17, p => p.GetUInt64() == pig.entityId && p.GetInt32() == 3));

        // A cow it creates shows here where it moves it, and is simulated here once it leaves.
        Vector3 at = Origin.UnityToOffset(PlayerRef.transform.position) + new Vector3(4, 2, 0);
        // Message 10 with 3, a position and empty data makes the second client create a cow four
        // units along x and two up from the player.
        second.Send(10, Game.Packet(3, at.x, at.y, at.z, new byte[0]));
        Assert.True(Game.WaitUntil(() => All<CowEntity>().Length == 1));
        CowEntity cow = All<CowEntity>()[0];
        // The creating client simulates the cow, so this one only shows it.
        Assert.False(cow.simulated);
        // Message 14 lays out the id, a position five higher, then three rotation angles.
        second.Send(14, Game.Packet(cow.entityId, at.x, at.y + 5, at.z, 0f, 90f, 0f));
        Assert.True(Game.WaitUntil(() => Origin.UnityToOffset(cow.transform.position).y > at.y + 4));
        // Message 12 with the pig's id removes it on this client.
        second.Send(12, Game.Packet(pig.entityId));
        Assert.True(Game.WaitUntil(() => pig == null));
        second.Close();
        // Once the second client closes, this one takes over simulating the cow.
        Assert.True(Game.WaitUntil(() => cow.simulated));
    }

    [Fact]
    public void AZombiesDeathSoundPlaysOnEveryClient()
    {
        Game.PlayNewWorld("Entities");
        var received = new List<(int id, byte[] data)>();
        BlitClient second = Game.Join("Second", Config.Runtime.Values.ServerTcpPort, received, 39);
        Game.Chat("/summon zombie");
        Assert.True(Game.WaitUntil(() => All<ZombieEntity>().Length == 1));
        ZombieEntity zombie = All<ZombieEntity>()[0];
        // Each frame while the zombie exists, it is moved in front of the player and clicked; the
        // condition turns true only once it has been destroyed, within 5 seconds.
        Assert.True(Game.WaitUntil(() =>
        {
            if (zombie == null) return true;
            zombie.transform.position = PlayerRef.head.position + PlayerRef.head.forward * 3;
            Game.Run("mouse 0");
            return false;
        }, 5));
        // The server sends the sound to every client, this one too, which plays it as any other would.
        Assert.True(Game.Received(second, received, 39, p => p.GetString() == "zombiedeath"));
        Assert.True(Game.WaitUntil(() => UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(s => s.isPlaying && s.clip.name == "zombiedeath"), 5));
        second.Close();
    }

    [Fact]
    public void ThePlayersDamageParticleShowsOnEveryClient()
    {
        Game.PlayNewWorld("Entities");
        var received = new List<(int id, byte[] data)>();
        BlitClient second = Game.Join("Second", Config.Runtime.Values.ServerTcpPort, received, 37);
        Assert.True(Game.WaitUntil(() => PlayerRef.transform.GetComponent<CharacterController>().isGrounded));
        Vector3 head = Origin.UnityToOffset(PlayerRef.head.position);
        // Setting block 1 in the cell of the player's head smothers the player.
        World.EditBlock(Mathf.RoundToInt(head.x), Mathf.RoundToInt(head.y), Mathf.RoundToInt(head.z), 1);
        // Smothered, the player is hurt, and the particle goes through the server to the other client and back to this one.
        Vector3 sent = Vector3.zero;
        // The assignment inside the condition keeps the position of the first damage message, and
        // a zero vector counts as no match.
        Assert.True(Game.Received(second, received, 37, p => p.GetString() == "damage" && (sent = new Vector3(p.GetSingle(), p.GetSingle(), p.GetSingle())) != Vector3.zero));
        Assert.True(Vector3.Distance(sent, PlayerRef.transform.position) < 1);
        Assert.True(Game.WaitUntil(() => UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.name == "damage(Clone)" && t.position == sent)));
        second.Close();
    }

    [Fact]
    public void ACreatureInsideTheGroundIsHurtOnceASecond()
    {
        Game.PlayNewWorld("Entities");
        PigEntity pig = SummonPig();
        Assert.True(Game.WaitUntil(() => pig.GetComponent<Rigidbody>().velocity.y == 0));
        // Standing on the ground for 1.5 seconds must cost no HP.
        Game.Run("wait 1.5");
        Assert.Equal(10, pig.HP);
        // Three units down puts the pig inside the ground.
        pig.transform.position += Vector3.down * 3;
        Assert.True(Game.WaitUntil(() => pig.HP == 9));
        float hurt = Time.time;
        Assert.True(Game.WaitUntil(() => pig.HP == 8));
        // The time between the first and second loss of HP is about one second; at 60 frames a
        // game second, the range allows three frames either way.
        Assert.InRange(Time.time - hurt, 0.95f, 1.05f);
    }

    [Fact]
    public void PlacedAndHeldTorchesAreTheLightsUpToTheSimulationsMax()
    {
        Game.PlayNewWorld("Entities");
        Vector3 torch = PlaceTorch();
        DynamicLightSimulation lights = DynamicLightSimulation.instance;
        // Lit counts only enabled lights named "Dynamic Light".
        Light[] Lit() => UnityEngine.Object.FindObjectsOfType<Light>().Where(l => l.enabled && l.name == "Dynamic Light").ToArray();

        // The two torches still held in hotbar slot 1 make the player's head a light.
        Assert.Equal(0f, lights.DistanceFromLight(PlayerRef.head.position));
        // Selecting slot 2 stops holding them, which leaves the placed torch as the only light.
        Game.Run("key Alpha2");
        // A point (3, 0, 4) from the torch is 5 away, the 3-4-5 triangle, so the nearest light is
        // the torch itself.
        Assert.True(Game.WaitUntil(() => Math.Abs(lights.DistanceFromLight(torch + new Vector3(3, 0, 4)) - 5) < 0.001f, 5));
        Assert.Equal(torch, Lit().Single().transform.position);
        // With lightMax at 0, no dynamic light stays enabled.
        lights.lightMax = 0;
        Game.Run("wait 0.1");
        Assert.Empty(Lit());

        // Holding the left button breaks the torch, after which no light is left and the distance
        // becomes infinite.
        Game.Run("mouse 0 120");
        Assert.Null(UnityEngine.Object.FindObjectOfType<TorchEntity>());
        Assert.True(Game.WaitUntil(() => lights.DistanceFromLight(torch) == Mathf.Infinity, 5));
    }
}
