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
        List<ItemData> i = new List<ItemData>();
        i.Add(new ItemData());
      
        Type[] Objects = Assembly.GetAssembly(typeof(ItemData)).GetTypes();

        foreach (Type type in Objects)
        {
            if (type.IsClass && !type.IsAbstract && type.IsSubclassOf(typeof(ItemData)))
                i.Add((ItemData)Activator.CreateInstance(type));
        }
        itemDataBuffer = i.ToArray();

        Debug.Log("Total Items Loaded: " + i.Count);
    }

    public static ItemData Get(ushort Id)
    {
        if(itemData.ContainsKey(Id))
            return itemData[Id];

        return new ItemData();
    }

    public static void InitializeItems()
    {
        if (itemData.Count != 0)
            return;

        for (int i = 0; i < itemDataBuffer.Length; i++)
            itemData.Add(itemDataBuffer[i].Id, itemDataBuffer[i]);

        itemDataBuffer = new ItemData[0];
    }
}
