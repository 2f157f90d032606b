// The game server stand-in through the game: hosting a world, a second client by address, a taken name, a world kept between plays; then the rules they rest on (status ping, terrain, requests, entities).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using BlitzBit;
using Torlelix.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServerTests : IDisposable
{
    Process server;

    public void Dispose()
    {
        server?.Kill();
    }

    // The server started by hand in the game's working folder, as README says, for the world Worlds/Remote.
    int StartServer()
    {
        Game.Start();
        var free = new TcpListener(System.Net.IPAddress.Any, 0);
        free.Start();
        int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        File.WriteAllLines("server.conf", new[] { "HOST_ADDRESS=0.0.0.0", "HOST_TCP_PORT=" + port, "HOST_UDP_PORT=" + port, "WORLD_NAME=Worlds/Remote" });
        server = Process.Start("dotnet", Path.Combine(AppContext.BaseDirectory, "InternalServer", "InternalServer.dll"));
        Assert.True(Game.WaitUntil(() => File.Exists("init")));
        return port;
    }

    // A second client that joins by address and speaks the protocol as the game does; what it receives is kept as (id, payload).
    static BlitClient Join(string name, int port, List<(int, BlitPacket)> received, byte[] skin = null)
    {
        BlitClient client = Game.Join(name, port, skin == null ? "" : "skin of " + name, skin);
        for (int id = 0; id <= 40; id++)
        {
            int packetId = id;
            client?.AddPacket(id, data => received.Add((packetId, new BlitPacket(data))));
        }
        return client;
    }

    static byte[] Packet(params object[] values)
    {
        var packet = new BlitPacket();
        foreach (var value in values)
        {
            if (value is string text) packet.Append(text);
            else if (value is int number) packet.Append(number);
            else if (value is float real) packet.Append(real);
            else if (value is ushort block) packet.Append(block);
            else if (value is ulong entity) packet.Append(entity);
            else packet.Append((byte[])value);
        }
        return packet.ToArray();
    }

    static bool Received(BlitClient client, List<(int, BlitPacket)> received, int id, Func<BlitPacket, bool> match)
    {
        return Game.WaitUntil(() =>
        {
            client.RunCallBacks();
            foreach (var (packetId, packet) in received.ToArray())
                if (packetId == id && match(new BlitPacket(packet.ToArray())))
                    return true;
            return false;
        }, 10);
    }

    [Fact]
    public void PlayingAWorldStartsTheServerAndJoinsIt()
    {
        Game.PlayNewWorld("Hosted");

        Assert.True(File.Exists("init"));
        Assert.Contains("WORLD_NAME=Worlds/Hosted", File.ReadAllText("server.conf"));
        Assert.True(Network.Running);
        Game.Chat("hello");
        Assert.True(Game.WaitUntil(() => Game.Run("show").Contains("Billard: hello"), 5));
    }

    [Fact]
    public void ASecondClientJoinsByAddressAndSeesTheFirstPlayerMoveChatAndEdit()
    {
        Game.PlayNewWorld("Shared");
        var received = new List<(int, BlitPacket)>();
        BlitClient second = Join("Second", Config.Runtime.Values.ServerTcpPort, received);

        Assert.True(Received(second, received, 1, p => p.GetString() == "Billard"));
        Assert.True(Received(second, received, 0, p => p.GetString() == "Billard"));
        received.Clear();
        Game.Run("key W 30");
        Vector3 moved = Torlelix.FloatingOrigin.Origin.UnityToOffset(PlayerRef.transform.position);
        Assert.True(Received(second, received, 0, p => p.GetString() == "Billard" && Mathf.Abs(p.GetSingle() - moved.x) < 0.01f && p.GetSingle() != 0 && Mathf.Abs(p.GetSingle() - moved.z) < 0.01f));

        Game.Chat("hi there");
        Assert.True(Received(second, received, 28, p => p.GetString() == "Billard: hi there"));

        Game.Run("look 0 -100");
        Game.Run("mouse 0 120");
        Assert.True(Received(second, received, 7, p => World.data[p.GetInt32(), p.GetInt32(), p.GetInt32()] == 0 && p.GetUInt16() == 0));
        second.Close();
    }

    [Fact]
    public void ASecondClientWithANameAlreadyOnlineIsRefused()
    {
        int port = StartServer();
        Assert.NotNull(Join("Billard", port, new List<(int, BlitPacket)>()));

        Game.Run("click Multiplayer");
        Game.Run("click Direct Connect");
        Game.Run("type Address localhost");
        Game.Run($"type Port {port}.{port}");
        Game.Run("click Connect");
        Assert.True(Game.WaitUntil(() => Game.Run("show").Contains("Username taken!")));
        string screen = Game.Run("show");
        Assert.StartsWith("Scene: Error", screen);
        Assert.Contains("A player named Billard is already on this server.", screen);
        Game.Run("click Back to Title");
        Assert.StartsWith("Scene: Title", Game.Run("show"));
    }

    static string Slot(string text)
    {
        string screen = Game.Run("show");
        int end = screen.IndexOf("] " + text);
        return end < 0 ? null : screen.Substring(screen.LastIndexOf('[', end) + 1, end - screen.LastIndexOf('[', end) - 1);
    }

    [Fact]
    public void AWorldLeftAndPlayedAgainKeepsItsEditsChestsAndThePlayer()
    {
        Game.PlayNewWorld("Kept");
        Game.Run("key W 20");
        Game.Chat("/give Oak_Plank_Block 2");
        Game.Chat("/give Sandstone_Block 5");
        Game.Chat("/give Chest_Block 1");
        Game.Run("key Alpha3");
        Game.Run("look 0 -30");
        Game.Run("mouse 1");
        Game.Run("wait 0.5");
        Game.Run("mouse 1");
        Assert.True(Game.WaitUntil(() => Slot("Sandstone Block 5")?.StartsWith("ChestInventoryManager") == true, 5));
        Game.Run("click " + Slot("Sandstone Block 5") + " shift");
        Game.Run("key E");
        Vector3 position = PlayerRef.transform.position;
        Game.Run("key Escape");
        Game.Run("click Leave");
        Assert.True(Game.WaitUntil(() => SceneManager.GetActiveScene().name == "Title"));

        Game.Run("click Singleplayer");
        Game.Run("click Kept");
        Assert.True(Game.WaitUntil(() => SceneManager.GetActiveScene().name == "Game" && !LoadingScreen.instance.loadingScreen.activeSelf, 60));
        Assert.True(Vector3.Distance(position, PlayerRef.transform.position) < 0.1f);
        Assert.NotNull(Slot("Oak Plank Block 2"));
        Assert.Null(Slot("Sandstone Block 5"));
        Game.Run("look 0 -30");
        Game.Run("mouse 1");
        Assert.True(Game.WaitUntil(() => Slot("Sandstone Block 5")?.StartsWith("ChestInventoryManager") == true, 5));
    }

    [Fact]
    public void TheServerCardShowsThePlayersOnline()
    {
        int port = StartServer();
        Join("Other", port, new List<(int, BlitPacket)>());

        Game.Run("click Multiplayer");
        Game.Run("click Add Server");
        Game.Run("type Name Remote");
        Game.Run("type Address localhost");
        Game.Run($"type Port {port}.{port}");
        Game.Run("click Add");
        Assert.True(Game.WaitUntil(() => Game.Run("show").Contains("| 1 Online"), 10));
    }

    [Fact]
    public void ChunksHoldTheSeedTerrainWithTheEditsApplied()
    {
        int port = StartServer();
        var received = new List<(int, BlitPacket)>();
        BlitClient client = Join("Other", port, received);
        client.Send(3, Packet(5, 70, 6, (ushort)4));
        foreach (int y in new[] { -1, 2, 4, 5 })
            client.Send(5, Packet(0, y, 0));
        Assert.True(Game.WaitUntil(() => { client.RunCallBacks(); return received.FindAll(r => r.Item1 == 6).Count == 4; }, 10));

        var blocks = new Dictionary<int, byte[]>();
        foreach (var (id, packet) in received.FindAll(r => r.Item1 == 6))
        {
            var p = new BlitPacket(packet.ToArray());
            Assert.Equal(0, p.GetInt32());
            int y = p.GetInt32();
            Assert.Equal(0, p.GetInt32());
            blocks[y] = Bratevan.Compression.GZipCompression.Decompress(p.GetByteArray());
        }
        Func<int, int, int, ushort> at = (x, y, z) => BitConverter.ToUInt16(blocks[y >> 4], ((x & 15) + (z & 15) * 16 + (y & 15) * 256) * 2);
        Assert.Equal(4, at(5, 70, 6));
        for (int x = 0; x < 16; x++)
            for (int z = 0; z < 16; z++)
            {
                int surface = 95;
                while (at(x, surface, z) == 0 || at(x, surface, z) == 3 || at(x, surface, z) == 4)
                    surface--;
                Assert.InRange(surface, 70, 86);
                Assert.Equal(2, at(x, surface, z));
                for (int y = surface + 1; y <= 72; y++)
                    Assert.Equal(3, at(x, y, z));
                Assert.Equal(1, at(x, surface - 1, z));
                Assert.Equal(6, at(x, 32, z));
                Assert.Equal(26, at(x, -1, z));
            }
    }

    [Fact]
    public void RequestsAreAnsweredAndKeptAndHitsReachOnlyTheVictim()
    {
        int port = StartServer();
        var first = new List<(int, BlitPacket)>();
        var second = new List<(int, BlitPacket)>();
        BlitClient a = Join("First", port, first, new byte[] { 1, 2, 3 });
        BlitClient b = Join("Second", port, second);

        a.Send(22, new byte[] { 1 });
        Assert.True(Received(a, first, 23, p => p.GetSingle() < 1440 && p.GetInt32() == 0));
        a.Send(31, Packet(1, 2, 3, new byte[] { 7, 7 }));
        a.Send(30, Packet(1, 2, 3));
        Assert.True(Received(a, first, 29, p => p.GetInt32() == 1 && p.GetInt32() == 2 && p.GetInt32() == 3 && p.GetByteArray().Length == 2));
        b.Send(32, Packet("/nothing here"));
        Assert.True(Received(b, second, 28, p => p.GetString() == "Unknown command: /nothing here"));
        b.Send(8, Packet("skin of First"));
        Assert.True(Received(b, second, 40, p => p.GetString() == "skin of First" && p.GetByteArray().Length == 3));
        a.Send(34, Packet("Second", 3));
        Assert.True(Received(b, second, 35, p => p.GetString() == "First" && p.GetString() == "Second" && p.GetInt32() == 3));
        a.Send(22, new byte[] { 1 });
        Assert.True(Received(a, first, 23, p => first.FindAll(r => r.Item1 == 23).Count == 2));
        Assert.DoesNotContain(first, r => r.Item1 == 35);
    }

    [Fact]
    public void EntitiesGetIdsFromTheServerReachLaterClientsAndPassOnWhenTheirOwnerLeaves()
    {
        int port = StartServer();
        var first = new List<(int, BlitPacket)>();
        var second = new List<(int, BlitPacket)>();
        BlitClient a = Join("First", port, first);
        a.Send(10, Packet(3, 1f, 60f, 2f, new byte[] { 9 }));
        int owner = 0;
        Assert.True(Received(a, first, 11, p => p.GetUInt64() == 1 && p.GetInt32() == 3 && (owner = p.GetInt32()) > 0));

        BlitClient b = Join("Second", port, second);
        Assert.True(Received(b, second, 11, p => p.GetUInt64() == 1 && p.GetInt32() == 3 && p.GetInt32() == owner && p.GetSingle() == 1f));
        a.Close();
        Assert.True(Received(b, second, 20, p => p.GetUInt64() == 1 && p.GetInt32() > owner));
        b.Send(12, Packet((ulong)1));
        Assert.True(Received(b, second, 13, p => p.GetUInt64() == 1));
    }
}
