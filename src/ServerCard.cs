/*
 * Shows one saved server as a card. Create reads the server file, fills the labels and starts a
 * ping; On_Join copies the address and ports into Config.Runtime.Values and loads the Game scene.
 * The ping runs on a background thread that fills result and raises pingDone under mutex. Update
 * polls that flag on the main thread, applies the text and icon, stores the result in resultCache
 * and then stops polling. resultCache is static and keyed by 'address:port', so cards rebuilt by
 * ServerMenu reuse earlier pings until ServerMenu clears the cache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class ServerCard : MonoBehaviour
{
    public Text title;
    public Text addrInfo;
    public Text stats;
    public Text info;

    public Image icon;

    private string serverName;
    private string serverAddress;
    private string serverPort;

    /// <summary>
    /// Set once a ping result has been applied; after that, Update returns at once.
    /// </summary>
    private bool stopChecking;

    Thread pingThread;
    Mutex mutex = new Mutex();
    PingResult result;
    bool pingDone;

    /// <summary>
    /// Shared by every card; ServerMenu clears it on start and every 64 seconds.
    /// </summary>
    public static Dictionary<string, PingResult> resultCache = new Dictionary<string, PingResult>();

    public void Create(string file)
    {
        // The card title is the file name after the last '/'.
        string[] split_name = file.Split('/');
        serverName = split_name[split_name.Length - 1];
        title.text = serverName;

        // The file's text is 'address%port'; for example, 'host%4444.5555' gives address host and
        // port string 4444.5555.
        string[] split = File.ReadAllText(file).Split('%');
        serverAddress = split[0];
        serverPort = split[1];
        addrInfo.text = serverAddress + ":" + serverPort;

        stats.text = ". . .";
        Ping(serverAddress, serverPort);
        // Play time is looked up under 'name.address:port', the same key On_Join logs under.
        info.text = PlayTimeLoggerStats.GetSpecial(title.text + "." + addrInfo.text);
    }

    public void On_Delete()
    {
        PopupManager.YesNoPopup("Remove Server '" + title.text + "'?", "Are you sure?",
        () =>
        {
            // The file is found by the card title, and the list is rebuilt through ServerMenu.
            File.Delete(Config.Path + "Servers/" + title.text);
            ServerMenu.instance.UpdateDisplay();
        },
        () =>
        {

        });
    }

    public void On_Join()
    {
        // The play-time key is set before the port checks, so it changes even if the join returns
        // early.
        PlayTimeLoggerStats.SetSpecial(title.text + "." + addrInfo.text);
        // The port string packs both ports as 'tcp.udp'. An empty string falls back to 4444.5555,
        // and one without a dot cancels the join.
        if (serverPort == "") { serverPort = "4444.5555"; }
        if (!serverPort.Contains(".")) { return; }
        Config.Runtime.Values.ServerName = serverName;
        Config.Runtime.Values.ServerAddress = serverAddress;
        // For example, '4444.5555' gives TCP port 4444 and UDP port 5555.
        Config.Runtime.Values.ServerTcpPort = int.Parse(serverPort.Split('.')[0]);
        Config.Runtime.Values.ServerUdpPort = int.Parse(serverPort.Split('.')[1]);
        Config.Runtime.Values.LocalHosting = false;
        SceneManager.LoadScene("Game");
    }

    private void Update()
    {
        if (stopChecking) { return; }
        // The mutex guards pingDone against the write from the ping thread.
        mutex.WaitOne();
        if (pingDone)
        {
            stats.text = result.resultString;
            pingThread = null;
            if (result.resultArray.Length != 0)
            {
                var tex = new Texture2D(64, 64, TextureFormat.Alpha8, false);
                // LoadImage decodes the image bytes the server sent and resizes the texture to
                // match them.
                tex.LoadImage(result.resultArray);
                tex.filterMode = FilterMode.Point;
                icon.sprite = Sprite.Create(tex, new Rect(0,0,tex.width,tex.height), new Vector2(0.5f, 0.5f), 1.0f);
            }
            // Only the first result for an address is cached; Ping reuses it for later cards.
            if(!resultCache.ContainsKey(addrInfo.text)) {  resultCache.Add(addrInfo.text, result); }
            pingDone = false;
            stopChecking = true;
        }
        mutex.ReleaseMutex();
    }

    void OnDestroy()
    {
        if (pingThread != null)
        {
            // Stops a ping that is still running when the card is destroyed, which UpdateDisplay
            // does on every page change.
            pingThread.Abort();
        }
    }

    void Ping(string addr, string port)
    {
        // A cached result skips the network. Setting pingDone lets the next Update apply it as if
        // the thread had finished.
        if(resultCache.ContainsKey(addr + ":" + port))
        {
            result = resultCache[addr + ":" + port];
            pingDone = true;
            return;
        }
        pingThread = new Thread(() =>
        {
            try
            {
                // Pings use only the TCP part of the port string; a port string with no dot is
                // used whole.
                int tcpPort = int.Parse(port.Split('.')[0]);

                var sw = new System.Diagnostics.Stopwatch();
                var client = new TcpClient(addr, tcpPort);
                var networkStream = client.GetStream();
                // The stopwatch starts after the connection opens, so the time covers only the
                // request and reply, not the connect.
                sw.Start();

                // Send our message, wait for ping response
                NetworkFunctions.SendOne(networkStream, 0);
                // The lone 0 byte sent just before asks for status rather than a join
                // (Network.Start sends 1 at this point); the framed reply is read here.
                byte[] data = NetworkFunctions.Recv(networkStream);
                sw.Stop();

                // Dispose of connection
                NetworkFunctions.SendOne(networkStream, 0);
                // The second 0 byte, sent just above, ends the exchange before the socket closes.
                client.Close();
                networkStream.Close();

                // The reply holds the player count and then the icon bytes.
                var resp = new BufferSharp.BufferBuilder(data);
                int players = resp.GetInt32();
                byte[] iconData = resp.GetByteArray();

                int ping = (int)sw.Elapsed.TotalMilliseconds;
                result = new PingResult();
                // The colour goes from green at 0 ms to red at 512 ms, and Color.Lerp clamps
                // anything above 512 ms to red. For example, 128 ms is a quarter of the way and
                // gives the text '128ms | 3 Online' for three players.
                result.resultString = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.Lerp(Color.green, Color.red, ping / 512.0f))
                    + ">" + ping.ToString() + "ms</color> | " + players.ToString() + " Online";
                result.resultArray = iconData;

                mutex.WaitOne();
                pingDone = true;
                mutex.ReleaseMutex();
            }
            catch { stopChecking = true; }
        });
        pingThread.Start();

    }

    /// <summary>
    /// The formatted stats text and raw icon bytes from one ping; an empty array leaves the icon
    /// unchanged.
    /// </summary>
    public class PingResult
    {
        public string resultString;
        public byte[] resultArray;
    }
}
