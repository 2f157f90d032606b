// The game server stand-in through the game: hosting a world, a second client by address, a taken name, a world kept between plays.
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

public class ServerTests
{
    // A second client that joins by address and speaks the protocol as the game does; what it receives is kept as (id, payload).
    static BlitClient Join(string name, int port, List<(int, BlitPacket)> received)
    {
        var socket = new TcpClient("localhost", port);
        var stream = socket.GetStream();
        NetworkFunctions.SendOne(stream, 1);
        var hello = new BlitPacket();
        hello.Append(name);
        hello.Append("");
        hello.Append(Application.version);
        NetworkFunctions.Send(stream, hello.ToArray());
        var reply = new BlitPacket(NetworkFunctions.Recv(stream));
        if (reply.GetInt32() == -1)
            return null;
        if (reply.GetInt32() == 1)
        {
            NetworkFunctions.Send(stream, new byte[0]);
            NetworkFunctions.RecvOne(stream);
        }
        NetworkFunctions.SendOne(stream, 1);
        var client = new BlitClient { useCallBacks = true };
        foreach (int id in new[] { 0, 1, 7, 28 })
            client.AddPacket(id, data => received.Add((id, new BlitPacket(data))));
        client.Consign(socket, stream);
        return client;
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

    static void Chat(string text)
    {
        Game.Run("key T");
        Game.Run("type Message " + text);
        Game.Run("key Return");
    }

    [Fact]
    public void PlayingAWorldStartsTheServerAndJoinsIt()
    {
        Game.PlayNewWorld("Hosted");

        Assert.True(File.Exists("init"));
        Assert.Contains("WORLD_NAME=Worlds/Hosted", File.ReadAllText("server.conf"));
        Assert.True(Network.Running);
        Chat("hello");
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

        Chat("hi there");
        Assert.True(Received(second, received, 28, p => p.GetString() == "Billard: hi there"));

        Game.Run("look 0 -100");
        Game.Run("mouse 0 120");
        Assert.True(Received(second, received, 7, p => World.data[p.GetInt32(), p.GetInt32(), p.GetInt32()] == 0 && p.GetUInt16() == 0));
        second.Close();
    }

    [Fact]
    public void ASecondClientWithANameAlreadyOnlineIsRefused()
    {
        Game.Start();
        int port = new System.Random().Next(20000, 30000);
        File.WriteAllLines("server.conf", new[] { "HOST_ADDRESS=0.0.0.0", "HOST_TCP_PORT=" + port, "HOST_UDP_PORT=" + (port + 1), "WORLD_NAME=Worlds/Remote" });
        using var server = Process.Start("dotnet", Path.Combine(AppContext.BaseDirectory, "InternalServer", "InternalServer.dll"));
        try
        {
            Assert.True(Game.WaitUntil(() => File.Exists("init")));
            Assert.NotNull(Join("Billard", port, new List<(int, BlitPacket)>()));

            Game.Run("click Multiplayer");
            Game.Run("click Direct Connect");
            Game.Run("type Address localhost");
            Game.Run($"type Port {port}.{port + 1}");
            Game.Run("click Connect");
            Assert.True(Game.WaitUntil(() => SceneManager.GetActiveScene().name == "Error"));
            Assert.True(Game.WaitUntil(() => Game.Run("show").Contains("Username taken!")));
            string screen = Game.Run("show");
            Assert.Contains("A player named Billard is already on this server.", screen);
            Game.Run("click Back to Title");
            Assert.StartsWith("Scene: Title", Game.Run("show"));
        }
        finally { server.Kill(); }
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
        Chat("/give Oak_Plank_Block 2");
        Chat("/give Sandstone_Block 5");
        Chat("/give Chest_Block 1");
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
}
