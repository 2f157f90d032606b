using BlitzBit;
using UnityEngine;

public class InventoryMenuController : MonoBehaviour
{
    public static InventoryMenuController instance;

    /// <summary>
    /// Static, so other scripts can test whether an inventory panel is open.
    /// </summary>
    public static bool menuActive;

    public GameObject[] objectsToHide;

    public InventoryManager Standard;
    public InventoryManager Chest;
    public InventoryManager Crafting;
    public InventoryManager Furnace;

    void Awake()
    {
        instance = this;
        menuActive = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (menuActive)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.I))
            {
                CloseMenu();
                return;
            }
        }
        //Check if any MenuController is active, if it is then don't process
        if (Cursor.visible)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.I)) 
        {
            OpenMenu(InventoryType.Standard);
        }
    }

    /// <summary>
    /// Set by OpenMenu; before any OpenMenu call it holds the enum's default value, which CloseMenu
    /// still uses.
    /// </summary>
    private InventoryType typeCache;

    public void OpenMenu(InventoryType type)
    {
        typeCache = type;
        // Exactly one root stays active, the one matching type.
        Standard.rootObject.SetActive(type == InventoryType.Standard);
        Chest.rootObject.SetActive(type == InventoryType.Chest);
        Crafting.rootObject.SetActive(type == InventoryType.Crafting);
        Furnace.rootObject.SetActive(type == InventoryType.Furnace);
        switch (type) 
        {
            case InventoryType.Standard: Standard.Focus();break;
            case InventoryType.Chest: Chest.Focus(); break;
            case InventoryType.Crafting: Crafting.Focus(); break;
            case InventoryType.Furnace: Furnace.Focus(); break;
        }
        foreach (GameObject obj in objectsToHide)
        {
            obj.SetActive(false);
        }
        menuActive = true;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    public void CloseMenu()
    {
        Standard.rootObject.SetActive(false);
        Chest.rootObject.SetActive(false);
        Crafting.rootObject.SetActive(false);
        Furnace.rootObject.SetActive(false);
        switch (typeCache)
        {
            case InventoryType.Standard: Standard.OnClose(); break;
            case InventoryType.Chest: Chest.OnClose(); break;
            case InventoryType.Crafting: Crafting.OnClose(); break;
            case InventoryType.Furnace: Furnace.OnClose(); break;
        }
        foreach (GameObject obj in objectsToHide)
        {
            obj.SetActive(true);
        }
        menuActive = false;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }
}
