/*
 * Static Show and Hide toggle infoObject on the instance registered in Awake, so that component
 * must be loaded first.
 */
using UnityEngine;

public class AndroidInfoPopup : MonoBehaviour
{
    public GameObject infoObject;
    private static AndroidInfoPopup instance;

    private void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        instance.infoObject.SetActive(true);
    }

    public static void Hide()
    {
        instance.infoObject.SetActive(false);
    }

}
