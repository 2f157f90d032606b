// The host's part: the scenes built in code (the menu screens here, the game in GameScene) and the helpers that build them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    static readonly List<GameObject> prefabs = new List<GameObject>();

    public static void Register()
    {
        Register("Title", Title);
        Register("Singleplayer", Singleplayer);
        Register("CreateWorld", CreateWorld);
        Register("Multiplayer", Multiplayer);
        Register("Skin", Skin);
        Register("Error", Error);
        Register("Game", GameScene.Build);
    }

    static void Register(string name, System.Action build)
    {
        Host.RegisterScene(name, () =>
        {
            // Every prefab made by Prefab is destroyed whenever any registered scene is built, so
            // it does not outlive the scene that made it; Unity keeps prefab assets across scene
            // loads.
            foreach (GameObject prefab in prefabs)
                Object.Destroy(prefab);
            prefabs.Clear();
            build();
        });
    }

    /// <summary>
    /// Stops a server a game left running (the program's end or a test that left its world open).
    /// </summary>
    public static void StopServer()
    {
        if (BackgroundServerLoader.instance is object)
            BackgroundServerLoader.instance.StopServer();
    }

    static void Title()
    {
        Menu<TitleMenuRender>();
    }

    static void Singleplayer()
    {
        Menu<SingleplayerMenuRender>();
        WorldMenu menu = Add<WorldMenu>("World Menu");
        menu.cardParent = menu.transform;
        menu.cardTemplate = Obj("World Card", menu.transform, false);
        WorldCard card = menu.cardTemplate.AddComponent<WorldCard>();
        menu.cardTemplate.AddComponent<Button>().onClick.AddListener(card.On_Play);
        card.title = Label("Title", card.transform);
        card.size = Label("Size", card.transform);
        card.info = Label("Info", card.transform);
        Press("Delete", card.transform, card.On_Delete);
    }

    static void CreateWorld()
    {
        Menu<CreateWorldMenuRender>();
        WorldCreator creator = Add<WorldCreator>("World Creator");
        creator.nameField = Field("Name", creator.transform, creator.OnFieldEdit);
        creator.seedField = Field("Seed", creator.transform, creator.OnFieldEdit);
    }

    static void Multiplayer()
    {
        Menu<MultiplayerMenuRender>();
        ServerMenu menu = Add<ServerMenu>("Server Menu");
        menu.cardParent = menu.transform;
        menu.cardTemplate = Obj("Server Card", menu.transform, false);
        ServerCard card = menu.cardTemplate.AddComponent<ServerCard>();
        menu.cardTemplate.AddComponent<Button>().onClick.AddListener(card.On_Join);
        card.icon = Add<Image>("Icon", card.transform);
        card.title = Label("Title", card.transform);
        card.addrInfo = Label("Address", card.transform);
        card.stats = Label("Stats", card.transform);
        card.info = Label("Info", card.transform);
        Press("Remove", card.transform, card.On_Delete);

        MultiplayerSubmenus panels = Add<MultiplayerSubmenus>("Multiplayer Submenus");
        panels.lanSecret = Field("Secret", panels.transform);
        panels.directConnect = Obj("Direct Connect", panels.transform, false);
        panels.directAddress = Field("Address", panels.directConnect.transform);
        panels.directPort = Field("Port", panels.directConnect.transform);
        panels.addServer = Obj("Add Server", panels.transform, false);
        panels.addName = Field("Name", panels.addServer.transform, panels.OnFieldEdit);
        panels.addAddress = Field("Address", panels.addServer.transform);
        panels.addPort = Field("Port", panels.addServer.transform);
    }

    static void Skin()
    {
        Menu<SkinMenuRender>();
        Add<SkinDisplay>("Skin Display").display = Skin(Obj("Skin Model").transform);
        ChangeUsernameField username = Add<ChangeUsernameField>("Change Username");
        username.inputField = Field("Username", username.transform);
    }

    static void Error()
    {
        Ocularity_LoadSceneOnClick back = Menu<Ocularity_LoadSceneOnClick>();
        back.buttonTitle = "Back to Title";
        back.sceneToLoad = "Title";
        ErrorDisplay error = Add<ErrorDisplay>("Error Display");
        error.title = Label("Title", error.transform);
        error.content = Label("Content", error.transform);
    }

    /// <summary>
    /// The objects every menu screen holds: the menu music, the canvas with its UI scaler, and the component that shows the screen's menu.
    /// </summary>
    static T Menu<T>() where T : Component
    {
        Add<MusicController>("Menu Music");
        Canvas();
        return Add<T>("Menu");
    }

    internal static GameObject Canvas()
    {
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<UIScaler>();
        return canvas;
    }

    /// <summary>
    /// A skin shown by an EigenschaftkeitRenderController, with a body prefab for each body type (0 Default, 1 Slim, 2 Big, 3 Feminine) and the default skin.
    /// </summary>
    internal static EigenschaftkeitRenderController Skin(Transform parent)
    {
        EigenschaftkeitRenderController skin = Add<EigenschaftkeitRenderController>("Skin", parent);
        skin.defaultTexture = Texture("skin", 64, 64);
        skin.eigenschaft = new Eigenschafter[4];
        for (int type = 0; type < 4; type++)
        {
            GameObject body = Prefab("Body " + type);
            var renderers = new List<MeshRenderer>();
            Material material = new Material(Shader.Find("Standard"));
            foreach (string part in new[] { "head", "body", "arms", "legs" })
            {
                GameObject o = Obj(part, body.transform);
                o.AddComponent<MeshFilter>();
                renderers.Add(o.AddComponent<MeshRenderer>());
                renderers[renderers.Count - 1].sharedMaterial = material;
            }
            body.AddComponent<EigenschaftkeitRenderer>().renderersToAccess = renderers.ToArray();
            body.AddComponent<PlayerAnimationController>().animator = body.AddComponent<Animator>();
            skin.eigenschaft[type] = new Eigenschafter { type = type, prefab = body };
        }
        skin.defaultPrefab = skin.eigenschaft[0].prefab;
        return skin;
    }

    internal static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (parent != null)
            o.transform.SetParent(parent);
        o.SetActive(active);
        return o;
    }

    internal static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    internal static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    internal static InputField Field(string name, Transform parent, UnityAction<InputField> onEndEdit = null)
    {
        InputField field = Add<InputField>(name, parent);
        if (onEndEdit != null)
            field.onEndEdit.AddListener(text => onEndEdit(field));
        return field;
    }

    internal static Button Press(string name, Transform parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        Label("Text", button.transform, name);
        return button;
    }

    /// <summary>
    /// An inactive object kept out of the scene, for Instantiate; those of the scene before are destroyed.
    /// </summary>
    internal static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        Host.Prefab(prefab);
        prefabs.Add(prefab);
        return prefab;
    }

    internal static Texture2D Texture(string name, int width, int height)
    {
        return new Texture2D(width, height) { name = name };
    }

    internal static AudioClip Clip(string name)
    {
        return AudioClip.Create(name, 1, 1, 44100, false);
    }
}
