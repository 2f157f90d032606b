// The host's part: the engine's player loop, running the scenes at about 60 frames a second and executing console commands from standard input between frames.
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = System.Console.In.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Scenes.Register();
        Host.Start("Title");
        GameConsole.Frame();
        while (!Host.QuitRequested && !GameConsole.QuitRequested)
        {
            while (!Host.QuitRequested && !GameConsole.QuitRequested && lines.TryTake(out string line))
            {
                string output = GameConsole.Run(line);
                if (output != "")
                    System.Console.WriteLine(output);
            }
            if (lines.IsCompleted)
                break;
            GameConsole.Frame();
        }
        Scenes.StopServer();
        // The process ends as the engine's player's does, though a thread the game started (a server card's ping) still runs.
        System.Environment.Exit(0);
    }
}
