// The host's part: the Game scene built in code, with everything GameInitializer sets going and the prefabs it instantiates.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

public static class GameScene
{
    static Material blocks;

    public static void Build()
    {
        blocks = new Material(Shader.Find("Standard")) { name = "Blocks" };
        // The sky comes first: WelkienHeadTest finds the Welkien in its Awake.
        Welkien welkien = Add<Welkien>("Welkien");
        welkien.gameObject.AddComponent<WelkienPosFollow>();
        Transform axis = Obj("Welkien Axis", welkien.transform).transform;
        GameObject stars = Obj("Stars", axis, false);
        Light sun = Add<Light>("Sun", axis);
        Add<WelkienLighting>("Welkien Lighting").skyLight = sun;
        CloudFollow clouds = Add<CloudFollow>("Clouds");
        clouds.height = 128;

        FirstPersonPlayerController player = Add<FirstPersonPlayerController>("Player");
        player.transform.position = new Vector3(0, 70, 0);
        player.gameObject.AddComponent<CharacterController>();
        Transform head = Obj("Head", player.transform).transform;
        head.localPosition = new Vector3(0, 0.6f, 0);
        Camera camera = Add<Camera>("Main Camera", head);
        camera.gameObject.tag = "MainCamera";
        WelkienHeadTest sky = camera.gameObject.AddComponent<WelkienHeadTest>();
        sky.axisObject = axis;
        sky.starObject = stars;
        sky.minLight = 0.2f;
        sky.maxLight = 1;
        sky.skyBand = Band(new Color(0.5f, 0.7f, 1, 1), new Color(0.02f, 0.02f, 0.08f, 1));
        sky.groundBand = sky.groundBandSet = Band(new Color(0.3f, 0.4f, 0.6f, 1), Color.black);
        sky.lightColorBand = Band(Color.white, new Color(0.4f, 0.4f, 0.6f, 1));
        sky.lightLevelBand = Band(Color.white, Color.black);

        GameObject go = player.gameObject;
        go.AddComponent<PlayerReference>().head = head;
        PlayerPosSync sync = go.AddComponent<PlayerPosSync>();
        sync.player = player.transform;
        sync.cam = camera.transform;
        go.AddComponent<DrifturePlayerMonitor>();
        go.AddComponent<SurvivorFallDamage>();
        go.AddComponent<HealthManager>();
        WalkSoundEffect steps = go.AddComponent<WalkSoundEffect>();
        steps.offset = new Vector3(0, 1, 0);
        steps.downPark = 1.5f;
        CurrentPosHighlighting highlighting = go.AddComponent<CurrentPosHighlighting>();
        highlighting.lowerHighLight = Obj("Lower Highlight").transform;
        highlighting.upperHighLight = Obj("Upper Highlight").transform;

        GameObject canvas = Canvas();
        // F1 hides the HUD's parent, so the menus that switch the HUD itself do not show it again.
        GameObject ui = Obj("UI", canvas.transform);
        GameObject hud = Obj("HUD", ui.transform);
        Label("Health", hud.transform).gameObject.AddComponent<SubsistionInternal.SubsistionHealthManager>();
        DamageChecks damage = go.AddComponent<DamageChecks>();
        damage.bubbleDisplay = Obj("Air", hud.transform, false);
        damage.bubbleSlider = Add<Slider>("Air Bar", damage.bubbleDisplay.transform);
        damage.bubbleSlider.maxValue = 20;
        damage.drownEffect = Overlay("Drown Effect", "drowning", canvas.transform);
        damage.smotherEffect = Overlay("Smother Effect", "smothering", canvas.transform);
        damage.drownEffect.SetActive(false);
        damage.smotherEffect.SetActive(false);
        SmotherEffect smother = go.AddComponent<SmotherEffect>();
        smother.drownEffect = damage.drownEffect;
        smother.smotherEffect = damage.smotherEffect;
        SurvivorScreenFlash flash = Add<SurvivorScreenFlash>("Screen Flash", canvas.transform);
        flash.gameObject.AddComponent<Image>();
        flash.startThickness = 0.5f;
        flash.startColor = Color.red;

        HotbarInventoryManager hotbar = Add<HotbarInventoryManager>("Hotbar", hud.transform);
        hotbar.rootObject = Obj("Hotbar Slots", hotbar.transform, false);
        hotbar.highlight = Add<Image>("Hotbar Highlight", hotbar.transform).transform;
        hotbar.overrideSlotTexture = Picture("slot");

        InventoryMenuController inventories = Add<InventoryMenuController>("Inventory", canvas.transform);
        inventories.objectsToHide = new[] { hud };
        inventories.Standard = Inventory<StandardInventoryManager>(inventories.transform);
        inventories.Chest = Inventory<ChestInventoryManager>(inventories.transform);
        inventories.Crafting = Inventory<CraftingInventoryManager>(inventories.transform);
        inventories.Furnace = Inventory<FurnaceInventoryManager>(inventories.transform);
        FurnaceManager furnace = inventories.Furnace.rootObject.AddComponent<FurnaceManager>();
        furnace.progressBar = Add<Slider>("Progress", inventories.Furnace.rootObject.transform);
        furnace.fuelBar = Add<Slider>("Fuel", inventories.Furnace.rootObject.transform);
        Add<InventorySelector>("Selector", canvas.transform);

        ChatManager chat = Add<ChatManager>("Chat", canvas.transform);
        chat.objectsToHide = new[] { hud };
        chat.notif = Label("Notifications", chat.transform);
        chat.display = Obj("Chat Panel", chat.transform, false);
        chat.chat = Label("Chat Log", chat.display.transform);
        chat.messageField = Field("Message", chat.display.transform);
        chat.messageField.characterLimit = 128;
        chat.messageField.onValueChanged.AddListener(text => chat.OnFieldChange());
        chat.messageField.onEndEdit.AddListener(text => chat.OnFieldClose());
        chat.limit = Label("Limit", chat.display.transform, "0 / 128");

        PauseMenuController pause = Add<PauseMenuController>("Pause", canvas.transform);
        pause.objectsToHide = new[] { hud };
        LANMenuDisplay lan = pause.gameObject.AddComponent<LANMenuDisplay>();
        lan.displayObject = Obj("LAN Panel", pause.transform, false);
        lan.displayObject.AddComponent<PausePanel>();
        lan.displayText = Label("LAN Secret", lan.displayObject.transform);

        DebugTextToggle debug = Add<DebugTextToggle>("Debug", canvas.transform);
        debug.fullDisplay = Label("Debug Text", debug.transform).gameObject;
        debug.fullDisplay.AddComponent<DebugText>();
        debug.fullDisplay.SetActive(false);
        debug.partialDisplay = Obj("Partial Debug", debug.transform);
        Add<HideUIToggle>("Hide UI", canvas.transform).objectsToToggle = new[] { ui };

        LoadingScreen loading = Add<LoadingScreen>("Loading", canvas.transform);
        loading.loadingScreen = Obj("Loading Screen", loading.transform);
        loading.loadingMessage = Label("Loading Message", loading.loadingScreen.transform);
        loading.loadingBar = Add<Slider>("Loading Bar", loading.loadingScreen.transform);
        loading.loadingBar.maxValue = 60;
        loading.playerControls = player;

        // The managers last, so GameInitializer starts after every other object has.
        GameObject game = Obj("Game");
        SettingsLoader settings = game.AddComponent<SettingsLoader>();
        settings.cloudObject = clouds.gameObject;
        settings.welkienAxis = axis;
        settings.sunLight = sun;
        game.AddComponent<PlayerManager>().playerPrefab = PlayerPrefab();
        game.AddComponent<DayClock>().welkienHT = sky;
        game.AddComponent<BackgroundServerLoader>();
        game.AddComponent<PlayerDataManager>();
        game.AddComponent<EffectManager>().shrinkDropEffect = ShrinkDrop();
        game.AddComponent<ItemLoader>();
        game.AddComponent<RecipeLoader>();
        game.AddComponent<ChunkStreamFeed>();
        game.AddComponent<ParticleSpawner>().particles = new[] { "ascend", "damage" }.Select(n => new ParticleInfo { name = n, prefab = Prefab(n) }).ToArray();
        game.AddComponent<ItemTextureLibrary>().textures = typeof(ItemData).Assembly.GetTypes()
            .Where(t => typeof(ItemData).IsAssignableFrom(t) && !t.IsAbstract)
            .Select(t => ((ItemData)Activator.CreateInstance(t)).TextureName).Distinct().Select(n => Texture(n, 16, 16)).ToArray();
        game.AddComponent<ReverbAudioManager>().clips = Clips();
        game.AddComponent<EntityInstancer>().instances = Creatures();
        EntityBlocks();
        game.AddComponent<PlayTimeLogger>();
        game.AddComponent<PassiveSpawning>();
        game.AddComponent<HostileSpawning>();
        game.AddComponent<DynamicLightSimulation>();
        CubicChunkLoader chunks = game.AddComponent<CubicChunkLoader>();
        chunks.material = blocks;
        chunks.liquidMaterial = new Material(Shader.Find("Standard"));
        game.AddComponent<GameInitializer>();
    }

    /// <summary>
    /// Colours through the day: dawn at 0, day at 6 o'clock, dusk at 12 and night at 18 (time / 24).
    /// </summary>
    static Gradient Band(Color day, Color night)
    {
        Color dusk = Color.Lerp(day, night, 0.5f);
        return new Gradient
        {
            colorKeys = new[] { new GradientColorKey(dusk, 0), new GradientColorKey(day, 0.25f), new GradientColorKey(dusk, 0.5f), new GradientColorKey(night, 0.75f), new GradientColorKey(dusk, 1) }
        };
    }

    static Sprite Picture(string name)
    {
        Sprite sprite = Sprite.Create(Texture(name, 32, 32), new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f), 1);
        sprite.name = name;
        return sprite;
    }

    static GameObject Overlay(string name, string picture, Transform parent)
    {
        Image image = Add<Image>(name, parent);
        image.sprite = Picture(picture);
        return image.gameObject;
    }

    static T Inventory<T>(Transform parent) where T : InventoryManager
    {
        T manager = Add<T>(typeof(T).Name, parent);
        manager.rootObject = Obj(typeof(T).Name.Replace("Manager", ""), manager.transform, false);
        return manager;
    }

    static AudioClip[] Clips()
    {
        var names = new List<string> { "hurt", "collect", "creeperfuse", "zombiedeath", "hellzombiedeath" };
        foreach (var (name, count) in new[] { ("stone", 4), ("grass", 8), ("gravel", 4), ("wood", 4), ("slime_small", 5), ("snow", 4), ("sand", 4), ("splash", 2), ("swim", 4),
            ("step_stone", 6), ("step_grass", 6), ("step_gravel", 5), ("step_wood", 4), ("step_snow", 4), ("step_sand", 5), ("mine_stone", 6), ("mine_grass", 6) })
            for (int i = 1; i <= count; i++)
                names.Add(name + i);
        return names.Select(Clip).ToArray();
    }

    static GameObject PlayerPrefab()
    {
        GameObject prefab = Prefab("Networked Player");
        prefab.AddComponent<BoxCollider>().size = new Vector3(0.6f, 2, 0.6f);
        NetworkedPlayer player = prefab.AddComponent<NetworkedPlayer>();
        player.headOffset = new Vector3(0, 0.6f, 0);
        player.renderController = Skin(prefab.transform);
        player.nameTag = Add<TextMesh>("Name Tag", prefab.transform).transform;
        player.nameTag.localPosition = new Vector3(0, 1.3f, 0);
        return prefab;
    }

    static ItemDisplay Display(GameObject o)
    {
        ItemDisplay display = o.AddComponent<ItemDisplay>();
        display.thingRenderer = Add<ThingRenderer>("Thing", o.transform);
        display.thingRenderer.transform.localScale = Vector3.one / 32;
        display.thingRenderer.meshFilter = display.thingRenderer.gameObject.AddComponent<MeshFilter>();
        display.thingRenderer.meshRenderer = display.thingRenderer.gameObject.AddComponent<MeshRenderer>();
        display.thingRenderer.lightComponent = display.thingRenderer.gameObject.AddComponent<Light>();
        display.blockRenderer = Add<BlockRenderer>("Block", o.transform);
        display.blockRenderer.GetComponent<MeshRenderer>().sharedMaterial = blocks;
        display.blockRenderer.transform.localScale = Vector3.one * 0.3f;
        return display;
    }

    static GameObject ShrinkDrop()
    {
        GameObject prefab = Prefab("Shrink Drop Effect");
        prefab.AddComponent<Rigidbody>();
        ShrinkDropEffect effect = prefab.AddComponent<ShrinkDropEffect>();
        effect.itemDisplay = Display(prefab);
        effect.shrinkRate = 2;
        effect.targetSize = 0.2f;
        effect.popForce = 100;
        return prefab;
    }

    /// <summary>
    /// A prefab for each entity type: 0 pig, 1 floating item, 2 chicken, 3 cow, 4 zombie, 5 hell zombie.
    /// </summary>
    static EntityInstance[] Creatures()
    {
        GameObject item = Prefab("Floating Item");
        item.AddComponent<Rigidbody>();
        FloatingItemEntity floating = item.AddComponent<FloatingItemEntity>();
        floating.display = Display(item);
        floating.collectRange = 1.5f;

        PigEntity pig = Creature<PigEntity>("Pig", 0.9f);
        (pig.moveSpeed, pig.turnSpeed, pig.jumpPower) = (1.5f, 90, 6000);
        ChickenEntity chicken = Creature<ChickenEntity>("Chicken", 0.6f);
        (chicken.moveSpeed, chicken.turnSpeed, chicken.jumpPower) = (1.2f, 90, 6000);
        CowEntity cow = Creature<CowEntity>("Cow", 1.2f);
        (cow.moveSpeed, cow.turnSpeed, cow.jumpPower) = (1.2f, 60, 6000);
        ZombieEntity zombie = Creature<ZombieEntity>("Zombie", 1.8f);
        (zombie.moveSpeed, zombie.turnSpeed, zombie.jumpPower, zombie.damageStrength) = (1.5f, 90, 6000, 2);
        HellZombieEntity hellZombie = Creature<HellZombieEntity>("Hell Zombie", 1.8f);
        (hellZombie.moveSpeed, hellZombie.turnSpeed, hellZombie.jumpPower, hellZombie.damageStrength) = (2, 90, 6000, 4);

        var prefabs = new EntityBehaviour[] { pig, floating, chicken, cow, zombie, hellZombie };
        return prefabs.Select((e, type) => new EntityInstance { name = e.name, type = type, prefab = e.gameObject }).ToArray();
    }

    /// <summary>
    /// A creature standing on the block below the cell it spawns in: its box reaches down to that block's top.
    /// </summary>
    static T Creature<T>(string name, float height) where T : EntityBehaviour
    {
        GameObject prefab = Prefab(name);
        BoxCollider box = prefab.AddComponent<BoxCollider>();
        box.size = new Vector3(0.8f, height, 0.8f);
        box.center = new Vector3(0, height / 2 - 0.5f, 0);
        prefab.AddComponent<Rigidbody>();
        T entity = prefab.AddComponent<T>();
        entity.head = Obj("head", prefab.transform).transform;
        entity.head.localPosition = new Vector3(0, height - 0.7f, 0.3f);
        CreatureVoiceController voice = prefab.AddComponent<CreatureVoiceController>();
        voice.idleSounds = new[] { Clip(name + " idle") };
        voice.hurtSounds = new[] { Clip(name + " hurt") };
        voice.interactSounds = new[] { Clip(name + " interact") };
        GameObject model = Obj("model", prefab.transform);
        model.AddComponent<EntityAnimationController>().animator = model.AddComponent<Animator>();
        return entity;
    }

    /// <summary>
    /// The objects that show the entity blocks: the torch with its flame, the test lights, and the spawn markers that turn into creatures.
    /// </summary>
    static void EntityBlocks()
    {
        GameObject torch = Prefab("Torch");
        torch.AddComponent<TorchEntity>();
        Obj("Flame", torch.transform);
        EntityBlockBase.prefabs[20] = torch;
        foreach (ushort id in new ushort[] { 56, 561, 562, 563 })
            EntityBlockBase.prefabs[id] = Prefab("Test Light " + id);
        foreach (var (id, mob) in new (ushort, int)[] { (30, 0), (31, 2), (32, 3), (33, 4), (34, 5) })
        {
            SpawnEventHandler spawn = Prefab("Spawn " + mob).AddComponent<SpawnEventHandler>();
            (spawn.MobId, spawn.SpawnRange, spawn.MinAmount, spawn.MaxAmount) = (mob, 0.5f, 1, 4);
            EntityBlockBase.prefabs[id] = spawn.gameObject;
        }
    }
}
