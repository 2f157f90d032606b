/*
 * Keeps the first menu music object alive across scene loads and destroys any later copy, so the
 * music plays only once; KillMenuMusic destroys it.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    static GameObject instance;

    public static void KillMenuMusic()
    {
        Destroy(instance);
        instance = null;
    }

    void Start()
    {
        if(instance != null)
        {
            Destroy(gameObject);
        } else
        {
            DontDestroyOnLoad(gameObject);
            instance = gameObject;
        }
    }


}
