// Part of the engine stand-in (stubs/UnityEngine): scene management.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>
    /// Only a name here; Unity's Scene also has members such as buildIndex, path and isLoaded.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };

        internal static System.Delegate[] Handlers() => sceneLoaded?.GetInvocationList() ?? new System.Delegate[0];
    }
}
