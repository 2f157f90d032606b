// Issue 8: the menus, popups, settings and skins, driven through the console from the title screen.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using EigenschaftkeitClient;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test starts the game on the title screen and drives it through console commands given to
/// Game.Run; "show" returns the screen as text, with each button written as its label in square
/// brackets.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// A game server of its own, in a temporary folder on free ports, whose log tells who joined.
    /// </summary>
    sealed class TestServer : IDisposable
    {
        /// <summary>
        /// Each field calls FreePort on its own, so TCP and UDP get separate ports.
        /// </summary>
        public readonly int tcp = FreePort(), udp = FreePort();
        /// <summary>
        /// Filled on the process's stderr reader thread and read by Saw on the test's thread, so
        /// every access locks on it.
        /// </summary>
        readonly StringBuilder log = new StringBuilder();
        readonly Process process;
        /// <summary>
        /// A new folder for each server; it is also the process's working directory and is deleted
        /// in Dispose.
        /// </summary>
        readonly string folder = Directory.CreateTempSubdirectory("menu-server").FullName;

        public TestServer()
        {
            Directory.CreateDirectory(Path.Combine(folder, "world"));
            // The world folder gets an 8x8 PNG icon, which lets a test wait for the server card's
            // sprite.
            File.WriteAllBytes(Path.Combine(folder, "world", "icon.png"), new Texture2D(8, 8).EncodeToPNG());
            File.WriteAllLines(Path.Combine(folder, "server.conf"), new[] { "HOST_ADDRESS=0.0.0.0", "HOST_TCP_PORT=" + tcp, "HOST_UDP_PORT=" + udp, "WORLD_NAME=world" });
            // Only stderr is redirected, because Saw looks for the join lines there; the dll path
            // is quoted in case it holds spaces.
            var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "InternalServer", "InternalServer.dll") + "\"") { WorkingDirectory = folder, RedirectStandardError = true };
            process = Process.Start(start);
            // The handler is attached before BeginErrorReadLine, because reading only begins at
            // that call, so no early line is lost.
            process.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
            process.BeginErrorReadLine();
            // The server's init file in the folder marks it as ready; if it never appears, the
            // constructor fails the test.
            Assert.True(Game.WaitUntil(() => File.Exists(Path.Combine(folder, "init"))));
        }

        /// <summary>
        /// The port text the menus take: the two ports joined by a dot, for example 50000.50001.
        /// </summary>
        public string Port => tcp + "." + udp;
        /// <summary>
        /// Splitting on the line gives one more piece than the number of times it occurs, so two
        /// "joined" lines give 3 pieces and pass times 2.
        /// </summary>
        public bool Saw(string line, int times = 1) => Game.WaitUntil(() => { lock (log) return log.ToString().Split(line).Length > times; });
        public void Dispose()
        {
            process.Kill();
            // Waits for the exit before deleting, so the folder is no longer in use by the
            // process.
            process.WaitForExit();
            Directory.Delete(folder, true);
        }

        static int FreePort()
        {
            // Binding port 0 makes the OS pick a free port, which is read and then released for
            // the server to take.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// Returns null until a player with that name has rendered at least once, so callers can tell
    /// "not yet rendered" apart from a rendered empty hash.
    /// </summary>
    static string RenderedSkin(string name)
    {
        foreach (NetworkedPlayer player in UnityEngine.Object.FindObjectsOfType<NetworkedPlayer>())
            if (player.username == name && player.renderController.renderCount > 0)
                return player.renderController.hashkey;
        return null;
    }

    /// <summary>
    /// Ready means the Game scene is active and the loading screen exists but is hidden, with a
    /// longer limit of 60.
    /// </summary>
    static bool InGame() => Game.WaitUntil(() => SceneManager.GetActiveScene().name == "Game" && LoadingScreen.instance != null && !LoadingScreen.instance.loadingScreen.activeSelf, 60);

    static void Leave()
    {
        // Escape opens the pause menu, which holds the Leave button; the wait then lasts until the
        // Title scene is active.
        Game.Run("key Escape");
        Game.Run("click Leave");
        Game.WaitUntil(() => SceneManager.GetActiveScene().name == "Title");
    }

    static void AssertShows(string screen, params string[] buttons)
    {
        foreach (string button in buttons)
            Assert.Contains("[" + button + "]", screen);
    }

    [Fact]
    public void EachMenuShowsItsButtons()
    {
        Game.Start();
        AssertShows(Game.Run("show"), "Singleplayer", "Multiplayer", "Skins", "Quit");
        // A new profile with no play time shows Not Yet Played in the total.
        Assert.Contains("Total Play Time: Not Yet Played.", Game.Run("show"));
        Game.Run("click Singleplayer");
        AssertShows(Game.Run("show"), "Create World", "Previous Page", "Next Page", "Back");
        Game.Run("click Create World");
        AssertShows(Game.Run("show"), "Create", "Back");
        Game.Run("click Back");
        Game.Run("click Back");
        Game.Run("click Multiplayer");
        // On the first page, Previous Page gives an empty console reply.
        Assert.Equal("", Game.Run("click Previous Page"));
        AssertShows(Game.Run("show"), "Direct Connect", "Add Server", "LAN", "Previous Page", "Next Page", "Back");
        Game.Run("click Direct Connect");
        AssertShows(Game.Run("show"), "Connect", "Cancel");
        Game.Run("click Cancel");
        Game.Run("click Add Server");
        AssertShows(Game.Run("show"), "Add", "Cancel");
        Game.Run("click Cancel");
        Game.Run("click Back");
        Game.Run("click Skins");
        AssertShows(Game.Run("show"), "Previous Skin", "Next Skin", "Default", "Slim", "Big", "Feminine", "Back");
        Game.Run("click Back");
        Game.Run("click Quit");
        // Quit is checked through the Host.QuitRequested flag.
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void WorldIsCreatedListedAndDeletedAfterYes()
    {
        Game.Start();
        Game.Run("click Singleplayer");
        Assert.Equal("", Game.Run("click Previous Page"));
        Assert.DoesNotContain("World Card", Game.Run("show"));
        Game.Run("click Create World");
        Game.Run("click Create");
        // With no name typed, Create keeps the CreateWorld scene active.
        Assert.Equal("CreateWorld", SceneManager.GetActiveScene().name);
        Game.Run("type Name Meadow");
        Game.Run("type Seed abc");
        // A seed that is not a number creates no world folder; seed 1 is then accepted.
        Game.Run("click Create");
        Assert.False(Directory.Exists("Worlds/Meadow"));
        Game.Run("type Seed 1");
        Game.Run("click Create");
        string list = Game.Run("show");
        // The card shows the name, the world's size on disk and its play time.
        Assert.Contains("Meadow 4 Bytes Play Time: Not Yet Played.", list);
        Game.Run("click Delete");
        // Delete first asks for confirmation: No keeps the folder and Yes removes it.
        Game.Run("click No");
        Assert.True(Directory.Exists("Worlds/Meadow"));
        Game.Run("click Delete");
        Game.Run("click Yes");
        Assert.False(Directory.Exists("Worlds/Meadow"));
        Assert.DoesNotContain("Meadow", Game.Run("show"));
    }

    [Fact]
    public void AMinuteOfPlayIsLoggedForTheWorldAndInTheTotal()
    {
        Game.PlayNewWorld("Timed");
        // Just over a minute, so both the world's time and the total reach 1 minute.
        Game.Run("wait 61");
        Leave();
        Assert.Contains("Total Play Time: 1 Minutes", Game.Run("show"));
        Game.Run("click Singleplayer");
        Assert.Matches("Timed .* Play Time: 1 Minutes", Game.Run("show"));
    }

    [Fact]
    public void ServerIsAddedListedJoinedAndRemoved()
    {
        // The using declaration stops the server and deletes its folder when the test ends.
        using var server = new TestServer();
        Game.Start();
        Game.Run("click Multiplayer");
        Game.Run("click Add Server");
        Game.Run("type Name Home");
        Game.Run("type Address 127.0.0.1");
        Game.Run("type Port " + server.Port);
        Game.Run("click Add");
        // The server is saved as a file named after it, with the address and the dotted ports
        // joined by '%'.
        Assert.Equal("127.0.0.1%" + server.Port, File.ReadAllText("Servers/Home"));
        Assert.True(Game.WaitUntil(() => UnityEngine.Object.FindObjectOfType<ServerCard>().icon.sprite != null));
        // Before anyone joins, the card shows the address, a ping in a colour tag and 0 online.
        Assert.Matches("Home 127.0.0.1:" + server.Port + @" <color=#\w+>\d+ms</color> \| 0 Online", Game.Run("show"));
        Game.Run("click Home");
        Assert.True(InGame() && server.Saw("Billard joined"));
        Leave();
        Game.Run("click Multiplayer");
        Game.Run("click Remove");
        Game.Run("click Yes");
        Assert.False(File.Exists("Servers/Home"));
    }

    [Fact]
    public void DirectConnectAndLanJoinReachARunningServer()
    {
        using var server = new TestServer();
        Game.Start();
        Game.Run("click Multiplayer");
        Game.Run("click Direct Connect");
        Game.Run("type Address 127.0.0.1");
        Game.Run("type Port " + server.Port);
        Game.Run("click Connect");
        Assert.True(InGame() && server.Saw("Billard joined"));
        Leave();
        Game.Run("click Multiplayer");
        // The LAN join reads one Secret field: the address followed by the dotted ports.
        Game.Run("type Secret 127.0.0.1." + server.Port);
        Game.Run("click LAN");
        // Times 2, because the earlier direct connect already put one join line in the log.
        Assert.True(InGame() && server.Saw("Billard joined", 2));
    }

    [Fact]
    public void TypedUsernameIsTheOneTheServerSees()
    {
        using var server = new TestServer();
        Game.Start();
        Game.Run("click Skins");
        // The username is typed in the Skins menu, and the server then logs the join under that
        // name.
        Game.Run("type Username Alice");
        Game.Run("click Back");
        Game.Run("click Multiplayer");
        Game.Run("click Direct Connect");
        Game.Run("type Address 127.0.0.1");
        Game.Run("type Port " + server.Port);
        Game.Run("click Connect");
        Assert.True(InGame() && server.Saw("Alice joined"));
    }

    [Fact]
    public void SkinInSkinsIsSetAndATooLargeFileShowsThePopup()
    {
        Game.Start();
        Directory.CreateDirectory("Skins");
        byte[] png = new Texture2D(64, 64).EncodeToPNG();
        File.WriteAllBytes("Skins/a.png", png);
        // 70000 zero bytes, which the skin menu rejects as too large.
        File.WriteAllBytes("Skins/b.png", new byte[70000]);
        Game.Run("click Skins");
        Game.Run("click Slim");
        // The local skin data starts with an Int32 that the test expects to be 1 after Slim,
        // followed by the bytes of the first skin file.
        var skin = new BufferSharp.BufferBuilder(EigenschaftkeitDatabaseSortieren.GetLocalData());
        Assert.Equal(1, skin.GetInt32());
        Assert.Equal(png, skin.GetByteArray());
        string hash = EigenschaftkeitDatabaseSortieren.GetLocalHash();
        Game.Run("click Next Skin");
        Assert.Contains("The skin file was too large!", Game.Run("show"));
        // The rejected file leaves the local hash unchanged, and OK closes the popup.
        Assert.Equal(hash, EigenschaftkeitDatabaseSortieren.GetLocalHash());
        Game.Run("click OK");
        Assert.DoesNotContain("too large", Game.Run("show"));
    }

    [Fact]
    public void OtherPlayersSkinsRenderByTheirHash()
    {
        Game.PlayNewWorld("Crowd");
        EigenschaftkeitManager.SetNewEigenschaft(2, new Texture2D(64, 64).EncodeToPNG());
        string hash = EigenschaftkeitDatabaseSortieren.GetLocalHash();
        // Other joins with this hash and data; Plain joins without a skin, so its renderer's hash
        // is empty.
        Game.Join("Other", Config.Runtime.Values.ServerTcpPort, hash, EigenschaftkeitDatabaseSortieren.GetLocalData());
        Game.Join("Plain", Config.Runtime.Values.ServerTcpPort);
        Assert.True(Game.WaitUntil(() => RenderedSkin("Other") == hash && RenderedSkin("Plain") == ""));
    }

    [Fact]
    public void PauseMenuResumesAndLeaves()
    {
        Game.PlayNewWorld("Paused");
        Game.Run("key Escape");
        AssertShows(Game.Run("show"), "Resume", "LAN", "Leave");
        Game.Run("click Resume");
        Assert.DoesNotContain("[Resume]", Game.Run("show"));
        // Resume hides the buttons and clears the static menuActive flag.
        Assert.False(PauseMenuController.menuActive);
        Game.Run("key Escape");
        Game.Run("click LAN");
        // LAN in the pause menu shows the secret that another client types to join.
        Assert.Contains("The LAN-Secret is:", Game.Run("show"));
        Game.Run("click Leave");
        Assert.True(Game.WaitUntil(() => SceneManager.GetActiveScene().name == "Title"));
    }

    [Fact]
    public void F1HidesTheHudAndF3ShowsThePosition()
    {
        Game.PlayNewWorld("Keys");
        Game.Run("key F1");
        // F1 toggles the HUD, shown here by the first hotbar slot, and F3 toggles a position line
        // with one decimal per axis.
        Assert.DoesNotContain("[HotbarInventoryManager Slot 0]", Game.Run("show"));
        Game.Run("key F1");
        Assert.Contains("[HotbarInventoryManager Slot 0]", Game.Run("show"));
        Game.Run("key F3");
        Assert.Matches(@"POS: -?\d+\.\d, -?\d+\.\d, -?\d+\.\d", Game.Run("show"));
        Game.Run("key F3");
        Assert.DoesNotContain("POS:", Game.Run("show"));
    }

    [Fact]
    public void SettingsWrittenInTheFileAreAppliedWhenAWorldIsPlayed()
    {
        Game.Start();
        // Written after start but before a world is played, with one key spaced around '=' and one
        // not.
        File.WriteAllText("settings.txt", "Camera FOV = 90\nRender Distance=3\n");
        Game.Run("click Singleplayer");
        Game.Run("click Create World");
        Game.Run("type Name Wide");
        Game.Run("click Create");
        Game.Run("click Wide");
        Assert.True(InGame());
        Assert.Equal(90f, Camera.main.fieldOfView);
        // Both values must be applied once the world is entered.
        Assert.Equal(3, UnityEngine.Object.FindObjectOfType<CubicChunkLoader>().renderDistance);
    }
}
