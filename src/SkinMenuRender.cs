using UnityEngine;

public class SkinMenuRender : MonoBehaviour
{
    private void Start()
    {
        Ocularity.ShowMenu(MenuObjects.SkinMenu);
    }
}
