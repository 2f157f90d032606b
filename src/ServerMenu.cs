/*
 * Lists saved server files as pages of up to nine ServerCards cloned from cardTemplate. The page
 * starts at a scroll index kept in PlayerPrefs, so it survives scene changes. Shift moves the
 * index and rebuilds the page, wrapping at both ends. ServerCard's ping cache is cleared on start
 * and every 64 seconds so the stats refresh.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;


public class ServerMenu : MonoBehaviour
{
    public static ServerMenu instance;

    public GameObject cardTemplate;
    public Transform cardParent;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Every read and write of index goes straight to PlayerPrefs.
    /// </summary>
    private int index { set { PlayerPrefs.SetInt("MultiplayerMenuIndex", value);
        } get { return PlayerPrefs.GetInt("MultiplayerMenuIndex", 0); } }

    private void Start()
    {
        UpdateDisplay();
        ServerCard.resultCache.Clear();
    }

    public void Shift(int offset)
    {
        index += offset;
        UpdateDisplay();
    }

    public void Update()
    {
        // timer counts down in seconds. Below zero it resets to 64 and clears the ping cache, so
        // cards built after that ping again.
        if (timer < 0) { timer = 64; ServerCard.resultCache.Clear();  return; }
        timer -= Time.deltaTime;
    }

    public void UpdateDisplay()
    {
        Config.EnsureDirectory("Servers");

        string[] list = Directory.GetFiles(Config.Path + "Servers", "*");
        // An index past the end wraps to 0, and one below 0 wraps to the last file; for example,
        // with 5 files, shifting back from 0 gives index 4.
        if (index >= list.Length) { index = 0; }
        if(index < 0) { index = Mathf.Max(list.Length - 1, 0); }

        // The template is active while cloning so the clones start active, then it is hidden
        // again.
        cardTemplate.SetActive(true);
        foreach (Transform child in cardParent)
        {
            if (child.gameObject == cardTemplate) { continue; }
            Destroy(child.gameObject);
        }

        for (int i = 0; i < 9; i++)
        {
            if (i + index >= list.Length) { continue; }
            if (!File.Exists(list[i + index])) { continue; }
            var obj = Instantiate(cardTemplate, cardParent.position, cardParent.rotation);
            obj.transform.SetParent(cardParent);
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<ServerCard>().Create(list[i + index]);
        }
        cardTemplate.SetActive(false);
    }


    private float timer = 64;
}
