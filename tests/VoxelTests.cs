// The voxel engine through the game: chunks streamed from the server, edits between two clients, teleports.
using System;
using System.Net.Sockets;
using BlitzBit;
using Torlelix.Core;
using Torlelix.Data.Blocks;
using Torlelix.FloatingOrigin;
using UnityEngine;
using Xunit;

public class VoxelTests
{
    /// <summary>
    /// The player's Unity position is converted through the floating origin into world coordinates,
    /// which the integer helpers below round into block positions.
    /// </summary>
    static Vector3 Offset => Origin.UnityToOffset(PlayerRef.transform.position);
    static int X => Mathf.RoundToInt(Offset.x);
    /// <summary>
    /// Half a block is subtracted before rounding, so Offset.y of 71.4 gives 70.9, which rounds to
    /// 71.
    /// </summary>
    static int Feet => Mathf.RoundToInt(Offset.y - 0.5f);
    static int Z => Mathf.RoundToInt(Offset.z);
    static bool Loading => LoadingScreen.instance.loadingScreen.activeSelf;

    /// <summary>
    /// Reads the block id stored at these world coordinates and reports the Solid flag of what
    /// Argosy.Get returns for it.
    /// </summary>
    static bool Solid(int x, int y, int z) => Argosy.Get(World.data[x, y, z]).Solid;

    static bool AroundRendered()
    {
        // i%3, i/3%3 and i/9 each run from 0 to 2, so subtracting 1 and multiplying by 16 visits
        // the 3×3×3 grid of points 16 blocks apart around the player; i=14 gives (X+16, Feet, Z).
        for (int i = 0; i < 27; i++)
            if (!World.PositionIsRendered(X + (i % 3 - 1) * 16, Feet + (i / 3 % 3 - 1) * 16, Z + (i / 9 - 1) * 16))
                return false;
        return true;
    }

    static void Edit(BlitClient client, int x, int y, int z, ushort id)
    {
        // Coordinates are appended before the id, and the tag 7 handler below reads that same
        // order back.
        var p = new BlitPacket();
        p.Append(x);
        p.Append(y);
        p.Append(z);
        p.Append(id);
        client.Send(3, p.ToArray());
    }

    [Fact]
    public void PlayingAWorldLoadsTheChunksAroundThePlayerWhoLandsOnTheGround()
    {
        Game.PlayNewWorld("Voxel");

        Assert.True(Game.WaitUntil(AroundRendered));
        Assert.True(Game.WaitUntil(() => PlayerRef.transform.GetComponent<CharacterController>().isGrounded));
        // The block under the feet must be solid and the block at the feet empty.
        Assert.True(Solid(X, Feet - 1, Z));
        Assert.False(Solid(X, Feet, Z));
    }

    [Fact]
    public void ABlockEditedByOneClientChangesOnTheOther()
    {
        Game.PlayNewWorld("Voxel");
        Assert.True(Game.WaitUntil(AroundRendered));
        BlitClient second = Game.Join("Second", Config.Runtime.Values.ServerTcpPort);
        int x = X + 2, y = Feet + 8, z = Z;
        // A 3-unit ray cast down from 3 above the edit site reaches that site, so it hits once the
        // edited block has a collider there.
        Func<bool> hit = () => Physics.Raycast(new Ray(Origin.OffsetToUnity(new Vector3(x, y + 3, z)), Vector3.down), 3f);

        Edit(second, x, y, z, 4);
        Assert.True(Game.WaitUntil(() => World.data[x, y, z] == 4 && hit()));

        // Starting at 4 keeps the wait below from passing until a tag 7 packet for exactly these
        // coordinates carries id 0; the && stops reading at the first coordinate that differs.
        ushort relayed = 4;
        second.AddPacket(7, e => { var p = new BlitPacket(e); if (p.GetInt32() == x && p.GetInt32() == y && p.GetInt32() == z) relayed = p.GetUInt16(); });
        World.EditBlock(x, y, z, 0);
        // A local edit drops the collider at once, with no wait.
        Assert.False(hit());
        // RunCallBacks runs inside the wait so that queued packet handlers fire.
        Assert.True(Game.WaitUntil(() => { second.RunCallBacks(); return relayed == 0; }));

        // An entity block is shown by its registered prefab while it stands.
        Edit(second, x, y, z, 20);
        Assert.True(Game.WaitUntil(() => UnityEngine.Object.FindObjectsOfType<TorchEntity>().Length == 1));
        Edit(second, x, y, z, 0);
        Assert.True(Game.WaitUntil(() => UnityEngine.Object.FindObjectsOfType<TorchEntity>().Length == 0));

        // Opening a block on a chunk's face gives the chunk across that face a new face.
        int border = (X & ~15) + 16, deep = Feet - 20;
        Assert.True(Game.WaitUntil(() => World.PositionIsRendered(border - 1, deep, z) && World.PositionIsRendered(border, deep, z)));
        Assert.True(Solid(border - 1, deep, z) && Solid(border, deep, z));
        Chunk neighbour = World.GetChunk(border - 1, deep, z);
        int faces = neighbour.collVertices.Count;
        World.ToggleBlockRemote(border, deep, z, 0);
        // Clearing the block at border exposes one face of the block at border-1, which adds four
        // collision vertices to that neighbour chunk.
        Assert.Equal(faces + 4, neighbour.collVertices.Count);
        second.Close();
    }

    [Fact]
    public void TeleportAndSpawnMoveThePlayerAndLoadTheTerrainThere()
    {
        Game.PlayNewWorld("Voxel");
        BlitClient second = Game.Join("Second", Config.Runtime.Values.ServerTcpPort);
        // This edit lies far from spawn and is checked only after the teleport.
        Edit(second, 3001, 90, -1998, 4);

        // A non-numeric y must fail without showing the loading screen.
        Game.Chat("/tp 3000 x -2000");
        Assert.Contains("Failed to Teleport", Game.Run("show"));
        Assert.False(Loading);
        Game.Chat("/tp 3000 30 -2000");
        Assert.True(Game.WaitUntil(() => !Loading && Math.Abs(X - 3000) < 40 && Math.Abs(Z + 2000) < 40));
        Assert.True(Game.WaitUntil(AroundRendered));
        Assert.False(Solid(X, Feet, Z));
        // The floating origin keeps Unity coordinates within 512 even though the world position is
        // near 3000.
        Assert.True(Math.Abs(PlayerRef.transform.position.x) <= 512 && Math.Abs(PlayerRef.transform.position.z) <= 512);
        Assert.False(World.PositionIsLoaded(0, 70, 0));
        Assert.True(Game.WaitUntil(() => World.data[3001, 90, -1998] == 4));

        Game.Chat("/spawn");
        Assert.True(Game.WaitUntil(() => !Loading && Math.Abs(X) < 40 && Math.Abs(Z) < 40));
        Assert.True(Game.WaitUntil(AroundRendered));
        // After the return to spawn, the origin's worldX shift is back at zero.
        Assert.Equal(0, Origin.worldX);
        Assert.False(Solid(X, Feet, Z));
        second.Close();
    }
}
