using UnityEngine;

public class TitleMenuRender : MonoBehaviour
{
    private void Start()
    {
        Ocularity.ShowMenu(MenuObjects.TitleMenu);
    }
}
