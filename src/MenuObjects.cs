/*
 * The Ocularity menus of every screen. Each button reaches an entry point the screen already has;
 * the multiplayer panels get their own small menus that join or save what their fields hold.
 * Ports are written 'tcp.udp' as in the server files, and an empty port means 4444.5555.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Each property builds a new OcularMenu on every read, and its actions look up their targets only
/// when pressed, so a menu can be built before those objects exist.
/// </summary>
public static class MenuObjects
{
    public static OcularMenu TitleMenu { get {
        // PlayTimeLoggerStats lists 'data', which only the game scene creates.
        Directory.CreateDirectory("data");
        // The play-time text goes last with a null action, so Ocularity shows it as a plain label;
        // with the default gridSize, (256+10)/266 gives one column, so it sits below the four
        // buttons.
        return Menu(
            ("Singleplayer", () => SceneManager.LoadScene("Singleplayer")),
            ("Multiplayer", () => SceneManager.LoadScene("Multiplayer")),
            ("Skins", () => SceneManager.LoadScene("Skin")),
            ("Quit", () => Application.Quit()),
            (PlayTimeLoggerStats.GetTotalPlayTime(), null));
    } }

    /// <summary>
    /// The page buttons shift WorldMenu by nine either way, the same step ServerMenu takes in
    /// MultiplayerMenu.
    /// </summary>
    public static OcularMenu SingleplayerMenu { get { return Menu(
        ("Create World", () => SceneManager.LoadScene("CreateWorld")),
        ("Previous Page", () => WorldMenu.instance.Shift(-9)),
        ("Next Page", () => WorldMenu.instance.Shift(9)),
        ("Back", () => SceneManager.LoadScene("Title"))); } }

    /// <summary>
    /// The WorldCreator is searched for only when Create is pressed, not when the menu is built.
    /// </summary>
    public static OcularMenu CreateWorldMenu { get { return Menu(
        ("Create", () => Object.FindObjectOfType<WorldCreator>().CreateWorld()),
        ("Back", () => SceneManager.LoadScene("Singleplayer"))); } }

    /// <summary>
    /// Direct Connect and Add Server each show their panel and swap in a two-button menu; the text
    /// fields are read only when Connect, Add or LAN is pressed.
    /// </summary>
    public static OcularMenu MultiplayerMenu { get { return Menu(
        ("Direct Connect", () => OpenPanel(MultiplayerSubmenus.instance.directConnect, Menu(
            ("Connect", () => Join(MultiplayerSubmenus.instance.directAddress.text, MultiplayerSubmenus.instance.directPort.text)),
            ("Cancel", ClosePanels)))),
        ("Add Server", () => OpenPanel(MultiplayerSubmenus.instance.addServer, Menu(
            ("Add", AddServer),
            ("Cancel", ClosePanels)))),
        ("LAN", () => JoinLan(MultiplayerSubmenus.instance.lanSecret.text)),
        ("Previous Page", () => ServerMenu.instance.Shift(-9)),
        ("Next Page", () => ServerMenu.instance.Shift(9)),
        ("Back", () => SceneManager.LoadScene("Title"))); } }

    public static OcularMenu SkinMenu { get { return Menu(
        ("Previous Skin", () => SkinDisplay.instance.Shift(-1)),
        ("Next Skin", () => SkinDisplay.instance.Shift(1)),
        ("Default", () => SetBodyType("Default")),
        ("Slim", () => SetBodyType("Slim")),
        ("Big", () => SetBodyType("Big")),
        ("Feminine", () => SetBodyType("Feminine")),
        ("Back", () => SceneManager.LoadScene("Title"))); } }

    public static OcularMenu PauseMenu { get { return Menu(
        ("Resume", () => PauseMenuController.instance.CloseMenu()),
        ("LAN", () => LANMenuDisplay.instance.Show()),
        ("Leave", () => SceneManager.LoadScene("Title"))); } }

    /// <summary>
    /// Order is the argument index, so Ocularity's sort by order keeps the buttons in the order
    /// they are listed; a null action stays null.
    /// </summary>
    private static OcularMenu Menu(params (string title, System.Action onClick)[] buttons)
    {
        OcularMenu menu = new OcularMenu();
        for (int i = 0; i < buttons.Length; i++)
        {
            menu.buttons.Add(new OcularButton() { title = buttons[i].title, order = i, onClick = buttons[i].onClick });
        }
        return menu;
    }

    /// <summary>
    /// The setting is saved before SkinDisplay.Change runs, so the new body type is already stored
    /// when the display changes.
    /// </summary>
    private static void SetBodyType(string type)
    {
        Settings.Set("SkinMenuType", type);
        SkinDisplay.instance.Change();
    }

    /// <summary>
    /// ShowMenu destroys the menu shown before, so while a panel is open only the buttons of its
    /// own menu remain.
    /// </summary>
    private static void OpenPanel(GameObject panel, OcularMenu menu)
    {
        panel.SetActive(true);
        Ocularity.ShowMenu(menu);
    }

    private static void ClosePanels()
    {
        MultiplayerSubmenus.instance.directConnect.SetActive(false);
        MultiplayerSubmenus.instance.addServer.SetActive(false);
        Ocularity.ShowMenu(MultiplayerMenu);
    }

    private static void AddServer()
    {
        MultiplayerSubmenus menus = MultiplayerSubmenus.instance;
        // With an empty name the Add panel stays open and nothing is written.
        if (menus.addName.text == "") { return; }
        Config.EnsureDirectory("Servers");
        // The file is named after the server and holds 'address%port'; File.WriteAllText replaces
        // an existing file, so adding a name a second time overwrites the first entry.
        File.WriteAllText(Config.Path + "Servers/" + menus.addName.text, menus.addAddress.text + "%" + menus.addPort.text);
        ClosePanels();
        ServerMenu.instance.UpdateDisplay();
    }

    /// <summary>
    /// Reverses LANMenuDisplay.Show: the last two parts are the ports, and an address of two parts
    /// is the end of 192.168.c.d. For example, '1.20.4444.5555' joins 192.168.1.20.
    /// </summary>
    private static void JoinLan(string secret)
    {
        string[] parts = secret.Split('.');
        // Two parts leave an empty address and use both parts as ports. Any count other than four
        // is taken without a prefix, so 'a.b.c.d.4444.5555' joins a.b.c.d.
        if (parts.Length < 2) { return; }
        string address = string.Join(".", parts, 0, parts.Length - 2);
        if (parts.Length == 4) { address = "192.168." + address; }
        Join(address, parts[parts.Length - 2] + "." + parts[parts.Length - 1]);
    }

    private static void Join(string address, string port)
    {
        // This runs before the port is defaulted or checked, so it records the port as typed, even
        // when the join stops below.
        PlayTimeLoggerStats.SetSpecial(address + "." + address + ":" + port);
        if (port == "") { port = "4444.5555"; }
        // A port with no dot returns without joining. Only the first two dot-separated parts are
        // used, and int.Parse throws FormatException on a part that is not a number.
        if (!port.Contains(".")) { return; }
        Config.Runtime.Values.ServerName = address;
        Config.Runtime.Values.ServerAddress = address;
        Config.Runtime.Values.ServerTcpPort = int.Parse(port.Split('.')[0]);
        Config.Runtime.Values.ServerUdpPort = int.Parse(port.Split('.')[1]);
        Config.Runtime.Values.LocalHosting = false;
        SceneManager.LoadScene("Game");
    }
}
