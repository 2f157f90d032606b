/*
 * The data of one inventory stack. ItemBase adds the item fields and implements the drawing and
 * merge hooks.
 */
using UnityEngine;

public abstract class InventoryObject
{
    public bool isTexture;
    public ulong typeId;
    public bool stackable;
    public ushort maxStackSize;
    public int amount;
    public float percent;
    public byte[] metaData = new byte[0];

    public byte[] GetMetaData()
    {
        return metaData;
    }

    public void SetMetaData(byte[] data)
    {
        metaData = data;
    }

    public abstract void AsignMesh(Mesh mesh);
    public abstract Texture2D GetTexture();
    public abstract bool CanMerge(ItemBase other);
    public abstract void CopyValuesTo(ItemBase targetObject, bool copyAmount = false);
}
