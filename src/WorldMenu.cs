/*
 * Lists the world folders under Config.Path/Worlds as pages of up to nine WorldCards, in the same
 * way ServerMenu pages server files. The scroll index lives in PlayerPrefs under its own key, so
 * the singleplayer and multiplayer lists keep separate positions across scene loads.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WorldMenu : MonoBehaviour
{
    public static WorldMenu instance;

    public GameObject cardTemplate;
    public Transform cardParent;

    private void Awake()
    {
        instance = this;
    }

    private int index { set { PlayerPrefs.SetInt("SingleplayerMenuIndex", value); } get { return PlayerPrefs.GetInt("SingleplayerMenuIndex", 0); } }

    private void Start()
    {
        UpdateDisplay();
    }

    public void Shift(int offset)
    {
        index += offset;
        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        Config.EnsureDirectory("Worlds");

        // Only top-level folders count as worlds; files directly in Worlds are ignored.
        string[] list = Directory.GetDirectories(Config.Path + "Worlds", "*", SearchOption.TopDirectoryOnly);
        // Wraps past either end; for example, with 3 worlds, index 3 becomes 0.
        if (index >= list.Length) { index = 0; }
        if (index < 0) { index = Mathf.Max(list.Length - 1, 0); }

        cardTemplate.SetActive(true);
        // Every clone except the template is destroyed before the page is rebuilt.
        foreach (Transform child in cardParent)
        {
            if (child.gameObject == cardTemplate) { continue; }
            Destroy(child.gameObject);
        }

        for (int i = 0; i < 9; i++)
        {
            if (i + index >= list.Length) { continue; }
            if (!Directory.Exists(list[i + index])) { continue; }
            var obj = Instantiate(cardTemplate, cardParent.position, cardParent.rotation);
            obj.transform.SetParent(cardParent);
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<WorldCard>().Create(list[i + index]);
        }
        cardTemplate.SetActive(false);
    }
}
