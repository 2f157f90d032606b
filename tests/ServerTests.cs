// The game server stand-in through the game: hosting a world, a second client by address, another player seen moving and leaving, a taken name, a world kept between plays, the status ping.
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

/// <summary>
/// xUnit creates an instance for each test and calls Dispose afterwards, which kills any server
/// that StartServer began.
/// </summary>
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
        // Binds any address on port 0 to get a free port, then uses it for both TCP and UDP, which
        // is why the port is typed as port.port.
        var free = new TcpListener(System.Net.IPAddress.Any, 0);
        free.Start();
        int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        File.WriteAllLines("server.conf", new[] { "HOST_ADDRESS=0.0.0.0", "HOST_TCP_PORT=" + port, "HOST_UDP_PORT=" + port, "WORLD_NAME=Worlds/Remote" });
        server = Process.Start("dotnet", Path.Combine(AppContext.BaseDirectory, "InternalServer", "InternalServer.dll"));
        // The game's working folder is shared by all tests, so the init file signals this server's
        // start only if no earlier one left it there.
        Assert.True(Game.WaitUntil(() => File.Exists("init")));
        return port;
    }

    [Fact]
    public void PlayingAWorldStartsTheServerAndJoinsIt()
    {
        Game.PlayNewWorld("Hosted");

        Assert.True(File.Exists("init"));
        // Playing a world writes its name into server.conf and starts the hosted server, and chat
        // echoes back as name: text.
        Assert.Contains("WORLD_NAME=Worlds/Hosted", File.ReadAllText("server.conf"));
        Assert.True(Network.Running);
        Game.Chat("hello");
        Assert.True(Game.WaitUntil(() => Game.Run("show").Contains("Billard: hello"), 5));
    }

    [Fact]
    public void ASecondClientJoinsByAddressAndSeesTheFirstPlayerMoveChatAndEdit()
    {
        Game.PlayNewWorld("Shared");
        var received = new List<(int id, byte[] data)>();
        // The second client records packets with ids 0, 1, 7 and 28 into received.
        BlitClient second = Game.Join("Second", Config.Runtime.Values.ServerTcpPort, received, 0, 1, 7, 28);

        // On joining, packets 1 and 0 both name the first player.
        Assert.True(Game.Received(second, received, 1, p => p.GetString() == "Billard"));
        Assert.True(Game.Received(second, received, 0, p => p.GetString() == "Billard"));
        // Cleared so that the movement check only sees packets sent after the walk.
        received.Clear();
        Game.Run("key W 30");
        Vector3 moved = Torlelix.FloatingOrigin.Origin.UnityToOffset(PlayerRef.transform.position);
        // The packet's floats are read in order x, y, z: x and z match the walked position, and y
        // only has to be nonzero.
        Assert.True(Game.Received(second, received, 0, p => p.GetString() == "Billard" && Mathf.Abs(p.GetSingle() - moved.x) < 0.01f && p.GetSingle() != 0 && Mathf.Abs(p.GetSingle() - moved.z) < 0.01f));

        Game.Chat("hi there");
        Assert.True(Game.Received(second, received, 28, p => p.GetString() == "Billard: hi there"));

        Game.Run("look 0 -100");
        Game.Run("mouse 0 120");
        // Mining sends packet 7 with three Int32 coordinates of a cell that is air locally and a
        // UInt16 new id of 0.
        Assert.True(Game.Received(second, received, 7, p => World.data[p.GetInt32(), p.GetInt32(), p.GetInt32()] == 0 && p.GetUInt16() == 0));
        second.Close();
    }

    [Fact]
    public void AnotherPlayerIsSeenWhereItMovesAndGoesWhenItLeaves()
    {
        Game.PlayNewWorld("Visited");
        BlitClient other = Game.Join("Other", Config.Runtime.Values.ServerTcpPort);
        // Searched anew on each call, so it returns null once the other player is removed.
        NetworkedPlayer Seen() => Array.Find(UnityEngine.Object.FindObjectsOfType<NetworkedPlayer>(), p => p.username == "Other");
        Vector3 at = Torlelix.FloatingOrigin.Origin.UnityToOffset(PlayerRef.transform.position) + new Vector3(3, 0, 2);
        // It sends its place each frame, as a moving player's client does.
        Assert.True(Game.WaitUntil(() =>
        {
            other.Send(0, Game.Packet("Other", at.x, at.y, at.z, 0f, 90f));
            // The expected position includes the remote player's own offset.
            return Seen() != null && Vector3.Distance(Seen().transform.position, Torlelix.FloatingOrigin.Origin.OffsetToUnity(at) + Seen().offset) < 0.01f;
        }));
        other.Close();
        Assert.True(Game.WaitUntil(() => Seen() == null));
    }

    [Fact]
    public void ASecondClientWithANameAlreadyOnlineIsRefused()
    {
        int port = StartServer();
        // Takes the local player's default name on the server first, so the game's own connect is
        // refused.
        Assert.NotNull(Game.Join("Billard", port));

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

    [Fact]
    public void AClientJoiningSeesThePlayersAlreadyThereWhereTheyStand()
    {
        int port = StartServer();
        BlitClient other = Game.Join("Other", port);
        // It answers the newcomer at once, as a game's ForcePosSync does.
        other.useCallBacks = false;
        // Replies to packet 1, which the newcomer's join causes, by sending Other's position at 3,
        // 75, 4.
        other.AddPacket(1, data => other.Send(0, Game.Packet("Other", 3f, 75f, 4f, 0f, 0f)));

        Game.Run("click Multiplayer");
        Game.Run("click Direct Connect");
        Game.Run("type Address localhost");
        Game.Run($"type Port {port}.{port}");
        Game.Run("click Connect");
        // The head object appears once the remote player is spawned, so the body's position can be
        // read next.
        Assert.True(Game.WaitUntil(() => GameObject.Find("Other's head") != null));
        Vector3 at = Torlelix.FloatingOrigin.Origin.UnityToOffset(GameObject.Find("Other").transform.position);
        Assert.True(Vector3.Distance(at, new Vector3(3, 75, 4)) < 0.01f, at.ToString());
    }

    [Fact]
    public void AHitFromAnotherPlayerPushesTheVictimAwayFromTheAttacker()
    {
        Game.PlayNewWorld("Hit");
        BlitClient second = Game.Join("Second", Config.Runtime.Values.ServerTcpPort);
        Assert.True(Game.WaitUntil(() => GameObject.Find("Second's head") != null && PlayerRef.transform.GetComponent<CharacterController>().isGrounded));
        Vector3 at = Torlelix.FloatingOrigin.Origin.UnityToOffset(PlayerRef.transform.position);

        // It comes from the west, looking east, up to 3 blocks from the player, and hits; the ground falls away to the east.
        second.Send(0, Game.Packet("Second", at.x - 4, at.y, at.z, 0f, 90f));
        second.Send(0, Game.Packet("Second", at.x - 3, at.y, at.z, 0f, 90f));
        // Waits until the attacker's model is within 3.1 to the west.
        Assert.True(Game.WaitUntil(() => GameObject.Find("Second").transform.position.x > PlayerRef.transform.position.x - 3.1f));
        // Packet 34 names the victim, and the victim's offset x must then grow by more than 0.5
        // within 5.
        second.Send(34, Game.Packet("Billard", 1));
        Assert.True(Game.WaitUntil(() => Torlelix.FloatingOrigin.Origin.UnityToOffset(PlayerRef.transform.position).x > at.x + 0.5f, 5));
        second.Close();
    }

    /// <summary>
    /// Returns the bracketed label before the first occurrence of the text, such as
    /// ChestInventoryManager Slot 3 for "[ChestInventoryManager Slot 3] Sandstone Block 5", or null
    /// when the text is absent.
    /// </summary>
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
        Game.Level(4);
        Game.Run("key W 20");
        Game.Chat("/give Oak_Plank_Block 2");
        Game.Chat("/give Sandstone_Block 5");
        Game.Chat("/give Chest_Block 1");
        // The chest is the third item given, so Alpha3 selects it; the first right click places it
        // and the second, half a unit later, opens it.
        Game.Run("key Alpha3");
        Game.Run("look 0 -22.5");
        Game.Run("mouse 1");
        Game.Run("wait 0.5");
        Game.Run("mouse 1");
        // The chest menu has opened once the sandstone is listed under a ChestInventoryManager
        // label; shift-clicking that label moves the stack, and E closes the menu.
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
        // After playing again, the player is back within 0.1 of the saved spot, still holds the
        // planks, and no longer holds the sandstone, which is found again in the chest.
        Assert.True(Vector3.Distance(position, PlayerRef.transform.position) < 0.1f);
        Assert.NotNull(Slot("Oak Plank Block 2"));
        Assert.Null(Slot("Sandstone Block 5"));
        Game.Run("look 0 -22.5");
        Game.Run("mouse 1");
        Assert.True(Game.WaitUntil(() => Slot("Sandstone Block 5")?.StartsWith("ChestInventoryManager") == true, 5));
    }

    [Fact]
    public void TheServerCardShowsThePlayersOnline()
    {
        int port = StartServer();
        Game.Join("Other", port);

        Game.Run("click Multiplayer");
        Game.Run("click Add Server");
        Game.Run("type Name Remote");
        Game.Run("type Address localhost");
        Game.Run($"type Port {port}.{port}");
        Game.Run("click Add");
        // The card counts the one client that joined.
        Assert.True(Game.WaitUntil(() => Game.Run("show").Contains("| 1 Online"), 10));
    }
}
