using UnityEngine;

public class SingleplayerMenuRender : MonoBehaviour
{
    private void Start()
    {
        Ocularity.ShowMenu(MenuObjects.SingleplayerMenu);
    }
}
