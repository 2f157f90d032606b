/*
 * Builds a one-button Ocularity menu at start, 256 by 48 per cell, whose button loads the scene
 * named in sceneToLoad. This lets a scene offer a single navigation button set in the Inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ocularity_LoadSceneOnClick : MonoBehaviour
{
    public string buttonTitle;
    public string sceneToLoad;


    private void Start()
    {
        OcularMenu menu = new OcularMenu();
        menu.gridSize = new Vector2(256, 256);
        menu.cellSize = new Vector2(256, 48);
        menu.spacing = new Vector2(10, 10);
        menu.buttons.Add(new OcularButton()
        {
            title = buttonTitle, order = 1, onClick = () => { SceneManager.LoadScene(sceneToLoad); }
        });
        Ocularity.ShowMenu(menu);
    }    
}
