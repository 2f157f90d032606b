/*
 * Builds the item registry in two steps. At load, reflection creates a base ItemData plus one
 * instance of every concrete ItemData subclass in its assembly, and keeps them in a buffer.
 * InitializeItems later moves that buffer into the dictionary keyed by id and empties it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class ItemIndex
{
    public static Dictionary<ushort, ItemData> itemData = new Dictionary<ushort, ItemData>();
    public static ItemData[] itemDataBuffer;

    [RuntimeInitializeOnLoadMethod]
    public static void InitializeItemData()
    {
        List<ItemData> items = new List<ItemData>();
        // A plain ItemData is added too, as the first entry of the buffer.
        items.Add(new ItemData());
      
        foreach (Type type in Assembly.GetAssembly(typeof(ItemData)).GetTypes())
        {
            if (type.IsClass && !type.IsAbstract && type.IsSubclassOf(typeof(ItemData)))
                items.Add((ItemData)Activator.CreateInstance(type));
        }
        itemDataBuffer = items.ToArray();

        Debug.Log("Total Items Loaded: " + items.Count);
    }

    public static ItemData Get(ushort Id)
    {
        if(itemData.ContainsKey(Id))
            return itemData[Id];

        // An unknown id gets a fresh default ItemData instead of null, so callers can read its
        // fields directly.
        return new ItemData();
    }

    public static void InitializeItems()
    {
        // Runs only once: a non-empty dictionary means the items are already indexed. Two items
        // with the same Id would make Add throw.
        if (itemData.Count != 0)
            return;

        for (int i = 0; i < itemDataBuffer.Length; i++)
            itemData.Add(itemDataBuffer[i].Id, itemDataBuffer[i]);

        itemDataBuffer = new ItemData[0];
    }
}
