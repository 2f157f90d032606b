/*
 * When it starts, moves the preloaded item buffer into ItemIndex's lookup dictionary.
 */
using UnityEngine;

public class ItemLoader : MonoBehaviour
{
    private void Start()
    {
        ItemIndex.InitializeItems();    
    }
}
