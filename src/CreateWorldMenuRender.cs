/*
 * Shows MenuObjects.CreateWorldMenu through Ocularity when the scene starts.
 */
using UnityEngine;

public class CreateWorldMenuRender : MonoBehaviour
{
    private void Start()
    {
        Ocularity.ShowMenu(MenuObjects.CreateWorldMenu);
    }
}
