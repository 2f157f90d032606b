// The host's part: a panel shown over the pause menu (the LAN panel), which closes with the menu as the panels of the pause menu in the editor's scene do.
using UnityEngine;

public class PausePanel : MonoBehaviour
{
    void Update()
    {
        if (!PauseMenuController.menuActive)
            gameObject.SetActive(false);
    }
}
