/*
 * Launches a local server executable as a child process and stops it again. StartServer finds the
 * game folder from the streaming assets path and picks the Linux or Windows executable; on any
 * other platform it returns without starting anything. It then writes random TCP and UDP ports and
 * the world name into server.conf and into the runtime config, starts the process, and blocks
 * until the server creates an init file or exits. The process and running flag are static, so
 * StopServer kills whatever the last StartServer launched.
 */
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public class BackgroundServerLoader : MonoBehaviour
{
    public static BackgroundServerLoader instance;

    string execName_Linux = "InternalServer/migblock-server.x86_64";
    string execName_Win10 = "InternalServer/migblock-server.exe";
    static Process currentProcess;
    static bool running;

    void Awake()
    {
        instance = this;
    }

    public void StartServer()
    {
        // Calling StartServer while a server runs kills the old process before a new one is
        // launched.
        if (running)
            StopServer();
            
        string execName = "";
        string workingDirectory = "";

        string streamingAssetsPath = Application.streamingAssetsPath;
        streamingAssetsPath = streamingAssetsPath.Replace('\\', '/');
        string[] separation = streamingAssetsPath.Split('/');

        string gameFolder = "";
        // Drops the last two path segments. For example, 'C:/Game/Game_Data/StreamingAssets'
        // splits into four parts, the loop keeps the first two, and the result is 'C:/Game/'.
        for (int i = 0; i < separation.Length - 2; i++)
            gameFolder += separation[i] + "/";
        
        if (Application.platform == RuntimePlatform.LinuxPlayer)
        {
            execName = gameFolder + execName_Linux;

            // Marks the executable as mode 755 through chmod and waits for chmod to finish before
            // the server is launched below.
            Process setExecutablePermissions = new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,

                    FileName = "/bin/chmod",

                    Arguments = "755 \"" + execName.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""
                }
            };
            setExecutablePermissions.Start();
            setExecutablePermissions.WaitForExit();
            setExecutablePermissions.Dispose();
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            execName = gameFolder + execName_Win10;
        }
        else
        {
            return;
        }


        // Removes any init file left by an earlier run, because the wait loop below treats the
        // file's presence as the server's ready signal.
        if (System.IO.File.Exists("init"))
            System.IO.File.Delete("init");


        // Each port is drawn from 1000 to 1999, because Unity's integer Range excludes the upper
        // bound.
        int tcpPort = UnityEngine.Random.Range(1000, 2000);
        int udpPort = UnityEngine.Random.Range(1000, 2000);

        Config.Runtime.Values.ServerTcpPort = tcpPort;
        Config.Runtime.Values.ServerUdpPort = udpPort;

        System.IO.File.WriteAllLines("server.conf", new string[]{
            "HOST_ADDRESS=0.0.0.0",
            "HOST_TCP_PORT=" + tcpPort.ToString(),
            "HOST_UDP_PORT=" + udpPort.ToString(),
            "WORLD_NAME=Worlds/" + Config.Runtime.Values.WorldName});



        Process serverProcess = new System.Diagnostics.Process();
        
        UnityEngine.Debug.Log(Config.Runtime.Values.WorldName);

        serverProcess.StartInfo.FileName = execName;
        serverProcess.StartInfo.WorkingDirectory = workingDirectory;
        serverProcess.StartInfo.CreateNoWindow = true;
        serverProcess.StartInfo.UseShellExecute = false;
        serverProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
        serverProcess.Start();

        // Polls every 16 ms on the calling thread, so the caller is held until the server writes
        // init or its process exits.
        while (!System.IO.File.Exists("init") && !serverProcess.HasExited)
            Thread.Sleep(16);
        currentProcess = serverProcess;
        running = true;
    }

    public void StopServer()
    {
        if (!running)
            return;

        // Kills the process without waiting for it to exit.
        currentProcess.Kill();
        running = false;
    }
}
