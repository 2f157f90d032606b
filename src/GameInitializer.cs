/*
 * Boots a game session in two phases. Phase one loads settings, sets up networking, players, world
 * and entity subsystems, starts the local server when hosting locally, and shows the loading
 * screen. 0.32 seconds later, phase two connects. If it succeeds, chunk loading starts and a
 * GameTickManager is added to pump callbacks each frame. OnDestroy stops the server and network
 * and clears world and entity state.
 */
using UnityEngine;

public class GameInitializer : MonoBehaviour
{
    public void Start()
    {
        StartPhaseOne();
        Invoke("StartPhaseTwo", 0.32f);
    }

    public void StartPhaseOne()
    {
        MusicController.KillMenuMusic();
        
        SettingsLoader.instance.LoadSettings();

        Network.Setup();
        Skindex.Setup();
        PlayerManager.instance.Setup();
        WorldEvents.Setup();
        DayClock.instance.Setup();
        EventDump.Setup();
        ParticleEvents.Setup();
        SoundEvents.Setup();

        DriftureInterface.ConfigureSubmanager();
        DriftureInterface.ConfigureDriftureManager();
        DriftureInterface.ConfigureEntityManager();

        if (Config.Runtime.Values.LocalHosting)
            BackgroundServerLoader.instance.StartServer();

        LoadingScreen.instance.Show("Connecting to '" + Config.Runtime.Values.ServerAddress + "'...");
    }

    public void StartPhaseTwo()
    {
        Network.Start();

        // If the connection failed, the loading screen stays up and no tick manager is added.
        if (!Network.Running)
            return;
        
        LoadingScreen.instance.LoadChunks();
        gameObject.AddComponent<GameTickManager>();
    }

    public void OnDestroy()
    {
        if (Config.Runtime.Values.LocalHosting)
            BackgroundServerLoader.instance.StopServer();

        Network.Stop();
        Torlelix.Core.World.Clear();
        Drifture.EntityManager.Clear();
        Drifture.Submanager.Clear();
    }
}
