/*
 * Publishes itself through instance in Awake and holds a Text display that Render clears.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class AndroidSkinFinder : MonoBehaviour
{
    public static AndroidSkinFinder instance;

    public Text display;

    private void Awake()
    {
        instance = this;
    }

    public void Render()
    {
        Config.EnsureDirectory("Skins");
        Directory.GetFiles(Config.Path + "Skins");
        display.text = "";
    }

}
