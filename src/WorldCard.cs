/*
 * Shows one local world as a card with its folder name, total size on disk and logged play time.
 * On_Play stores the world name, marks the session as local hosting and loads the Game scene.
 * On_Delete removes the whole folder after a confirmation popup and rebuilds the list through
 * WorldMenu.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class WorldCard : MonoBehaviour
{
    public Text title;
    public Text size;
    public Text info;

    public void Create(string folder)
    {
        DirectoryInfo directoryInfo = new DirectoryInfo(folder);
        title.text = directoryInfo.Name;
        size.text = DirSize(directoryInfo);
        // The play-time key is the bare world name, matching SetSpecial in On_Play.
        info.text = PlayTimeLoggerStats.GetSpecial(directoryInfo.Name);
    }

    public void On_Delete()
    {
        PopupManager.YesNoPopup("Delete World '" + title.text + "'?", "Are you sure? This world will be lost <b>forever</b>.",
        () =>
        {
            // The recursive delete removes the seed file and every subfolder WorldCreator made.
            Directory.Delete(Config.Path + "Worlds/" + title.text, true);
            WorldMenu.instance.UpdateDisplay();
        },
        () =>
        {

        });
    }

    public void On_Play()
    {
        PlayTimeLoggerStats.SetSpecial(title.text);
        Config.Runtime.Values.WorldName = title.text;
        Config.Runtime.Values.ServerName = title.text;
        Config.Runtime.Values.ServerAddress = "localhost";
        Config.Runtime.Values.LocalHosting = true;
        SceneManager.LoadScene("Game");
    }

    private string DirSize(DirectoryInfo directoryInfo)
    {
        float size = DirectorySize(directoryInfo);
        string result = size.ToString() + " Bytes";
        // Units step by 1024. For example, 2,621,440 bytes gives 2560.00 KB and then 2.50 MB;
        // anything above 1024 MB still shows as MB.
        if(size > 1024.0f)
        {
            size /= 1024.0f;
            result = size.ToString("0.00") + " KB";
            if(size > 1024.0f)
            {
                size /= 1024.0f;
                result = size.ToString("0.00") + " MB";
            }
        }
        return result;
    }

    /// <summary>
    /// Sums the file lengths in this folder and, recursively, in every subfolder.
    /// </summary>
    public static long DirectorySize(DirectoryInfo directoryInfo)
    {
        long size = 0;
        foreach (FileInfo fileInfo in directoryInfo.GetFiles())
        {
            size += fileInfo.Length;
        }
        foreach (DirectoryInfo subDirectoryInfo in directoryInfo.GetDirectories())
        {
            size += DirectorySize(subDirectoryInfo);
        }
        return size;
    }

}
