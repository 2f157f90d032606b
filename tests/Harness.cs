// The test harness: starts the game through stubs/Player's scenes and drives it with console commands.
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

public static class Game
{
    public static void Start()
    {
        throw new NotImplementedException("issue 3");
    }

    public static string Run(string command)
    {
        throw new NotImplementedException("issue 3");
    }

    public static bool WaitUntil(Func<bool> condition, double seconds = 30)
    {
        throw new NotImplementedException("issue 3");
    }

    public static void PlayNewWorld(string name)
    {
        throw new NotImplementedException("issue 3");
    }
}
