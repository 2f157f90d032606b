/*
 * Applies the 'UI Scale' setting to every CanvasScaler in the loaded scenes. It does this at start
 * and again after each scene load through the sceneLoaded event, which it subscribes to only while
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIScaler : MonoBehaviour
{
    public static UIScaler instance;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Configure();
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    public void Configure()
    {
        float scale = 1.0f;
        // Settings 0 to 4 map to 0.8, 1.0, 1.2, 1.5 and 2.0; any other value keeps 1.0.
        int setting = (int)Settings.Get("UI Scale", 1);
        switch (setting)
        {
            case 0: scale = 0.8f; break;
            case 1: scale = 1.0f; break;
            case 2: scale = 1.2f; break;
            case 3: scale = 1.5f; break;
            case 4: scale = 2.0f; break;
        }
        var objs = FindObjectsOfType<CanvasScaler>();
        foreach (var obj in objs)
        {
            obj.scaleFactor = scale;
        }
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        Configure();
    }
}
