/*
 * On Start, enables the touch movement and action controls and puts the player controller in touch
 * mode on Android. On any other platform it destroys those objects and turns touch mode off.
 * Either way, it then removes itself.
 */
using UnityEngine;

public class AndroidInputLoader : MonoBehaviour 
{
    public GameObject androidInput_Movement;
    public GameObject androidInput_Action;

    public FirstPersonPlayerController controller;

    void Start() 
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            androidInput_Movement.SetActive(true);
            androidInput_Action.SetActive(true);
            controller.touchMode = true;
        }
        else
        {
            GameObject.Destroy(androidInput_Movement);
            GameObject.Destroy(androidInput_Action);
            controller.touchMode = false;
        }

        Destroy(this);
    }
}
