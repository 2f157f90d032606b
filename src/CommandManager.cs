/*
 * Routes chat commands: the first space-separated word picks a local handler in Command.General,
 * and any other input goes to the server as a string on packet 32.
 */
using BlitzBit;
using UnityEngine;

public static class CommandManager
{
    public static void Message(string message, Color color)
    {
        ChatManager.Append(message, color);
    }

    public static void Message(string message)
    {
        ChatManager.Append(message);
    }

    public static void ProcessCommand(string input)
    {
        // Without a space the whole input is the command word; "/tp 1 2 3" gives "/tp" plus three
        // arguments.
        string[] strs = new string[] { input };
        if (input.Contains(" "))
        {
            strs = input.Split(' ');
        }
        switch (strs[0])
        {
            case "/spawn": Command.General.Spawn(); return;
            case "/teleport":
            case "/tp": Command.General.Teleport(strs); return;
            case "/summon": Command.General.Summon(strs); return;
            case "/give": Command.General.Give(strs); return;
        }
        BlitPacket p = new BlitPacket();
        p.Append(input);
        Network.tcpClient.Send(32, p.ToArray());
    }
}
