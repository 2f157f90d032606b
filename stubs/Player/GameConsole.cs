// The host's part: the console through which a person drives the game (show, click, type, key, mouse, look, wait, quit).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameConsole
{
    public static bool QuitRequested;

    /// <summary>
    /// Frames run after each action, enough for what it set going to show (a scene load, the chat's 0.1 s delay).
    /// Typing runs none: the key that ends an edit (Return in the chat) comes in the same instant.
    /// </summary>
    const int Settle = 8;
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double next;

    /// <summary>
    /// Runs one frame, keeping to about 60 frames a second of real time.
    /// </summary>
    public static void Frame()
    {
        double wait = next - clock.Elapsed.TotalSeconds;
        if (wait > 0)
            Thread.Sleep(TimeSpan.FromSeconds(wait));
        next = Math.Max(next, clock.Elapsed.TotalSeconds) + 1.0 / 60;
        Host.Step();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Frame();
    }

    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        try
        {
            switch (words[0])
            {
                case "show": return Show();
                case "click": return Click(words.Skip(1).ToList());
                case "type": return Type(words.Length > 1 ? words[1] : "", line.Trim().Split(' ', 3).ElementAtOrDefault(2) ?? "");
                case "key": return Hold(words, () => (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), (k, down) => Host.SetKey((KeyCode)k, down));
                case "mouse": return Hold(words, () => int.Parse(words[1]), (b, down) => Host.SetMouseButton((int)b, down));
                case "look":
                    Host.MoveMouse(float.Parse(words[1]), float.Parse(words[2]));
                    Frames(Settle);
                    return "";
                case "wait":
                    Frames((int)Math.Round(double.Parse(words[1]) * 60));
                    return "";
                case "quit":
                    QuitRequested = true;
                    return "";
            }
            return "unknown command: " + words[0];
        }
        catch (Exception e)
        {
            System.Console.Error.WriteLine(e);
            return "error: " + e.Message;
        }
    }

    static string Hold(string[] words, Func<object> parse, Action<object, bool> set)
    {
        object what = parse();
        set(what, true);
        Frames(words.Length > 2 ? int.Parse(words[2]) : 1);
        set(what, false);
        Frames(Settle);
        return "";
    }

    static string Type(string field, string text)
    {
        InputField input = Active().Select(g => g.GetComponent<InputField>()).FirstOrDefault(f => f != null && Same(f.name, field));
        if (input == null)
            return "no field '" + field + "'";
        input.text = text;
        input.onEndEdit.Invoke(input.text);
        return "";
    }

    static string Click(List<string> words)
    {
        bool right = words.Remove("right"), shift = words.Remove("shift");
        string name = string.Join(" ", words);
        Button button = Active().Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && (Same(b.name, name) || Parts(b.transform).Any(p => Same(p, name))));
        if (button == null)
            return "no button '" + name + "'";
        if (right)
            Host.SetMouseButton(1, true);
        if (shift)
            Host.SetKey(KeyCode.LeftShift, true);
        button.onClick.Invoke();
        Host.SetMouseButton(1, false);
        Host.SetKey(KeyCode.LeftShift, false);
        Frames(Settle);
        return "";
    }

    static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The active objects, a popup's first, then the menu's, then the rest of the scene, each hierarchy depth first.
    /// </summary>
    static IEnumerable<GameObject> Active()
    {
        return Roots().SelectMany(r => Tree(r.transform)).Where(g => g.activeInHierarchy);
    }

    static IEnumerable<GameObject> Roots()
    {
        return Host.SceneObjects.Where(g => g.transform.parent == null && g.activeSelf)
            .OrderBy(g => g == PopupManager.root ? 0 : g == Ocularity.root ? 1 : 2).ToList();
    }

    static IEnumerable<GameObject> Tree(Transform t)
    {
        yield return t.gameObject;
        foreach (Transform child in t)
            foreach (GameObject g in Tree(child))
                yield return g;
    }

    /// <summary>
    /// The texts and sprite names shown inside an object, not counting those of buttons nested in it.
    /// </summary>
    static List<string> Parts(Transform t)
    {
        var parts = new List<string>();
        foreach (Transform child in t)
            if (child.gameObject.activeSelf && child.GetComponent<Button>() == null)
            {
                parts.Add(Describe(child.gameObject, false));
                parts.AddRange(Parts(child));
            }
        return parts.Where(s => s != "").ToList();
    }

    /// <summary>
    /// The name of a block an inventory slot holds, which it draws as a mesh rather than an image.
    /// </summary>
    static string Block(GameObject g)
    {
        InventorySlot slot = g.GetComponent<InventorySlot>();
        return slot != null && slot.data != null && !slot.data.isTexture ? Torlelix.Data.Blocks.Argosy.Get(slot.data.Id).Name : "";
    }

    static string Describe(GameObject g, bool named)
    {
        var parts = new List<string> { Block(g) };
        Text text = g.GetComponent<Text>();
        if (text != null && text.text != "")
            parts.Add(text.text);
        InputField field = g.GetComponent<InputField>();
        if (field != null)
            parts.Add(g.name + ": \"" + field.text + "\"");
        Slider slider = g.GetComponent<Slider>();
        if (slider != null)
            parts.Add(g.name + ": " + slider.value + "/" + slider.maxValue);
        Image image = g.GetComponent<Image>();
        if (image != null && image.sprite != null)
            parts.Add((named ? g.name + ": " : "") + image.sprite.name);
        return string.Join(" ", parts.Where(s => s != ""));
    }

    static string Show()
    {
        var sb = new StringBuilder("Scene: " + SceneManager.GetActiveScene().name);
        foreach (GameObject root in Roots())
            Show(root.transform, sb, 0);
        return sb.ToString();
    }

    static void Show(Transform t, StringBuilder sb, int depth)
    {
        if (!t.gameObject.activeSelf)
            return;
        string line = Describe(t.gameObject, true);
        bool button = t.GetComponent<Button>() != null;
        if (button)
        {
            string label = string.Join(" ", Parts(t).Prepend(Block(t.gameObject)).Where(s => s != ""));
            line = "[" + t.name + "]" + (label == "" || label == t.name ? "" : " " + label);
        }
        if (line != "")
            sb.Append("\n" + new string(' ', depth * 2) + line.Replace("\n", "\n" + new string(' ', depth * 2 + 2)));
        foreach (Transform child in t)
            if (!button || child.GetComponent<Button>() != null || child.GetComponentInChildren<Button>() != null)
                Show(child, sb, line == "" ? depth : depth + 1);
    }
}
