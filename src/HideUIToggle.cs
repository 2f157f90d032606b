/*
 * Toggles a set of interface objects with F1 and records the state in
 * Config.Runtime.Values.HideUI.
 */
using UnityEngine;

public class HideUIToggle : MonoBehaviour
{
    public GameObject[] objectsToToggle;

    private bool hide = false;
    private bool lastHide = false;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {   
            hide = !hide;
        }
        // lastHide holds the last applied state, so objects are switched only on the frame a key
        // press changes it.
        if (lastHide != hide)
        {
            lastHide = hide;
        }
        else
        {
            return;
        }
        foreach (GameObject obj in objectsToToggle)
        {
            obj.SetActive(!hide);
        }
        Config.Runtime.Values.HideUI = hide;
    }
}
