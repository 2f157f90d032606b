/*
 * Shows MenuObjects.MultiplayerMenu through Ocularity when the scene starts.
 */
using UnityEngine;

public class MultiplayerMenuRender : MonoBehaviour
{
    private void Start()
    {
        Ocularity.ShowMenu(MenuObjects.MultiplayerMenu);
    }
}
