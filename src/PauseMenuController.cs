/*
 * Opens and closes the pause menu with Escape or P, reacting on key release, and also opens it
 * when the window loses focus. Opening saves player data and closes any inventory panel first,
 * then shows the pause menu through Ocularity with the cursor free; closing passes a new
 * OcularMenu and locks the cursor.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour
{
    public static PauseMenuController instance;

    public static bool menuActive = false;

    public GameObject[] objectsToHide;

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
            if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.P))
            {
                CloseMenu();
                // Returning stops the same release from reopening the menu, since CloseMenu has
                // just hidden the cursor.
                return;
            }
        }
        //Check if any MenuController is active, if it is then don't process
        if (Cursor.visible == true)
        {
            return;
        }
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.P)
            || !Application.isFocused)
        {
            OpenMenu();
        }
    }

    public void OpenMenu()
    {
        PlayerDataManager.instance.MakeSaveCall();
        // Called first because CloseMenu locks and hides the cursor; the lines below then free it
        // again.
        InventoryMenuController.instance.CloseMenu();
        Ocularity.ShowMenu(MenuObjects.PauseMenu);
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
        Ocularity.ShowMenu(new OcularMenu());
        foreach (GameObject obj in objectsToHide)
        {
            obj.SetActive(true);
        }
        menuActive = false;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }
}
