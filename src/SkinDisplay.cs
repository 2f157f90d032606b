/*
 * Lets the player page through PNG files in the Skins folder and set one as their skin. Shift and
 * Change both load the file at the stored index into EigenschaftkeitManager with the body type
 * chosen in settings, then render what EigenschaftkeitDatabaseSortieren holds. Start only renders
 * the skin already set. The index is kept in PlayerPrefs, so the choice survives restarts.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using EigenschaftkeitClient;



public class SkinDisplay : MonoBehaviour
{
    public static SkinDisplay instance;

    public EigenschaftkeitRenderController display;

    private void Awake()
    {
        instance = this;
    }

    private int index { set { PlayerPrefs.SetInt("SkinMenuIndex", value); } get { return PlayerPrefs.GetInt("SkinMenuIndex", 0); } }

    public void Shift(int offset)
    {
        index += offset;
        SetNewSkin();
        UpdateDisplay();
    }

    public void Change()
    {
        SetNewSkin();
        UpdateDisplay();
    }

    private string[] GetSkinFiles()
    {
        var result = new List<string>();
        Config.EnsureDirectory("Skins");
        foreach (string file in Directory.GetFiles(Config.Path + "Skins"))
        {
            // The extension check is case-insensitive, so 'Skin.PNG' counts.
            string[] arr = file.ToLower().Split('.');
            string type = arr[arr.Length - 1];
            if (type != "png") continue;
            result.Add(file);
        }
        return result.ToArray();
    }
    private void SetNewSkin()
    {
        var files = GetSkinFiles();

        int type = 0;
        // Maps the SkinMenuType setting to a type number; an unknown value stays 0, the same as
        // Default.
        switch ((string)Settings.Get("SkinMenuType", "Default"))
        {
            case "Default":  type = 0; break;
            case "Slim":     type = 1; break;
            case "Big":      type = 2; break;
            case "Feminine": type = 3; break;
        }

        // The index wraps at both ends like the world list. With no files the method returns
        // before reading anything, so the skin is left unchanged.
        if (index >= files.Length) { index = 0; }
        if (index < 0) { index = files.Length - 1; }
        if (files.Length == 0) { return; }

        var data = File.ReadAllBytes(files[index]);
        // The popup treats a return of -1 as a file that was too large, and the hash is not
        // logged.
        if(EigenschaftkeitManager.SetNewEigenschaft(type, data) == -1)
        {
            PopupManager.Popup("Failed to set new Skin..", "The skin file was too large! File-Name: '" + files[index] + "'");
            return;
        }
        Debug.Log("New Skin Set! Hash: " + EigenschaftkeitDatabaseSortieren.GetLocalHash());
    }

    private void UpdateDisplay()
    {
        // Renders the locally stored skin data, the same bytes Network.Start sends when the server
        // asks for them.
        var data = EigenschaftkeitDatabaseSortieren.GetLocalData();
        display.Render("null", data);
    }

    private void Start()
    {
        UpdateDisplay();
    }

}
