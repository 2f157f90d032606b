// The test harness: starts the game through stubs/Player's scenes in a fresh working folder and drives it with console commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using BlitzBit;
using Torlelix.Core;
using Torlelix.FloatingOrigin;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    static string folder;

    static Game()
    {
        AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
        {
            Scenes.StopServer();
            Delete(folder);
        };
    }

    static void Delete(string path)
    {
        if (path != null)
            try { Directory.Delete(path, true); } catch (IOException) { }
    }

    public static void Start()
    {
        Host.Reset();
        Scenes.StopServer();
        string previous = folder;
        folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
        Delete(previous);
        Scenes.Register();
        Host.Start("Title");
        GameConsole.Frame();
    }

    public static string Run(string command)
    {
        return GameConsole.Run(command);
    }

    // Waits for a condition, counting game frames (60 a game second), so a slow machine gets the same game time.
    public static bool WaitUntil(Func<bool> condition, double seconds = 30)
    {
        for (int frame = 0; !condition(); frame++)
        {
            if (frame > seconds * 60)
                return false;
            GameConsole.Frame();
        }
        return true;
    }

    // A fixed seed keeps the terrain the tests walk on the same: seed 7 puts dry land at the spawn.
    public static void PlayNewWorld(string name, string seed = "7")
    {
        Start();
        Run("click Singleplayer");
        Run("click Create World");
        Run("type Name " + name);
        Run("type Seed " + seed);
        Run("click Create");
        Run("click " + name);
        if (!WaitUntil(() => SceneManager.GetActiveScene().name == "Game" && LoadingScreen.instance != null && !LoadingScreen.instance.loadingScreen.activeSelf, 60))
            throw new Exception("The world '" + name + "' did not load:\n" + Run("show"));
    }

    // Levels the ground ahead of the landed player (+z) for some cells, three wide, dirt under two cells of air, so no step up
    // stops a walk there, a block placed in front does not go into the player's own cell, and nothing set there starts in a step beside it.
    public static void Level(int cells)
    {
        if (!WaitUntil(() => PlayerRef.transform.GetComponent<CharacterController>().isGrounded))
            throw new Exception("The player did not land:\n" + Run("show"));
        Vector3 at = Origin.UnityToOffset(PlayerRef.transform.position);
        int x = Mathf.RoundToInt(at.x), ground = Mathf.RoundToInt(at.y - 1.5f), z = Mathf.RoundToInt(at.z);
        for (int ahead = 1; ahead <= cells; ahead++)
            for (int side = -1; side <= 1; side++)
                for (int y = 0; y < 3; y++)
                    World.EditBlock(x + side, ground + y, z + ahead, (ushort)(y == 0 ? 1 : 0));
    }

    public static void Chat(string text)
    {
        Run("key T");
        Run("type Message " + text);
        Run("key Return");
        Run("wait 0.2");
    }

    // A second player that joins a server by address through the game's handshake, sending the skin when the server asks; null when refused.
    public static BlitClient Join(string name, int port, string hash = "", byte[] skin = null)
    {
        var socket = new TcpClient("localhost", port);
        var stream = socket.GetStream();
        NetworkFunctions.SendOne(stream, 1);
        var hello = new BlitPacket();
        hello.Append(name);
        hello.Append(hash);
        hello.Append(Application.version);
        NetworkFunctions.Send(stream, hello.ToArray());
        var reply = new BlitPacket(NetworkFunctions.Recv(stream));
        int status = reply.GetInt32();
        if (status == -1)
            return null;
        if (status == 1)
        {
            NetworkFunctions.Send(stream, skin ?? new byte[0]);
            NetworkFunctions.RecvOne(stream);
        }
        NetworkFunctions.SendOne(stream, 1);
        var client = new BlitClient { useCallBacks = true };
        client.Consign(socket, stream);
        return client;
    }

    // A second client, as Join gives it, that keeps what it receives under the given ids as (id, payload).
    public static BlitClient Join(string name, int port, List<(int id, byte[] data)> received, params int[] ids)
    {
        BlitClient client = Join(name, port);
        foreach (int id in ids)
            client?.AddPacket(id, data => received.Add((id, data)));
        return client;
    }

    // Waits until the client has received a message of this id that matches.
    public static bool Received(BlitClient client, List<(int id, byte[] data)> received, int id, Func<BlitPacket, bool> match)
    {
        return WaitUntil(() => { client.RunCallBacks(); return received.ToArray().Any(r => r.id == id && match(new BlitPacket(r.data))); }, 10);
    }

    // A message's payload as the protocol lays out these values.
    public static byte[] Packet(params object[] values)
    {
        var p = new BlitPacket();
        foreach (object v in values)
            switch (v) { case ulong u: p.Append(u); break; case ushort s: p.Append(s); break; case int i: p.Append(i); break; case float f: p.Append(f); break; case string t: p.Append(t); break; case byte[] b: p.Append(b); break; }
        return p.ToArray();
    }
}
