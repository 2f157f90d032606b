/*
 * Reads an item id's light settings from ItemIndex, so an unknown id gets the default ItemData
 * values.
 */
using UnityEngine;

public static class ItemLightInfo
{
    public static bool IsLight(ushort id) => ItemIndex.Get(id).isLight;
    public static float LightRange(ushort id) => ItemIndex.Get(id).lightRange;
    public static string LightColorHex(ushort id) => ItemIndex.Get(id).lightColor;
}
