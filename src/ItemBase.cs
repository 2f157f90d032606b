/*
 * Holds the item state shared by blocks and things, and turns it into bytes and back. CanMerge and
 * CopyValuesTo compare fields between stacks and copy them across. Serialize picks an encoder by
 * itemVersion. Deserialize reads a leading version and then passes the rest of the buffer to
 * ItemSerialization. The version 0 layout writes itemVersion and typeId, followed by a
 * type-specific section whose field order the reader must follow exactly.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Torlelix.Collections;
using Torlelix.Data;
using Torlelix.Data.Blocks;
using Torlelix.Meshing;

public class ItemBase : InventoryObject
{
    // item
    public ushort itemVersion;
    public string Name;
    public string Description;
    public string TextureName;
    
    // Thing
    public float WoodSharpness;
    public float StoneSharpness;
    public float SoilSharpness;
    public float OtherSharpness;
    public float Damage;
    
    // storageType
    public ushort StorageType; // 0 == local | 1 == serilaized
    public ushort Id;
    public ushort durabCurrent;
    public ushort durabOriginal;
    
    public bool IsNull { get{return typeId == Types.Null;}}
    public bool IsBlock { get{return typeId == Types.Block;}}
    public bool IsThing { get{return typeId == Types.Thing;}}

    /// <summary>
    /// Starts every item as an empty null item: not stackable, with maxStackSize 0 and amount 0.
    /// Subclass constructors run after this and overwrite what they need, so a bare ItemBase stays
    /// null.
    /// </summary>
    public ItemBase()
    {
        isTexture = true;
        typeId = Types.Null;
        stackable = false;
        maxStackSize = 0;
        amount = 0;
        percent = 0.0f;
    }
    
    /// <summary>
    /// Looks up Id in Argosy, the same registry BlockItem reads names from, and lets that block
    /// fill the mesh through its SingleVoxelDraw.
    /// </summary>
    public override void AsignMesh(Mesh mesh)
    {
        Argosy.Get(Id).SingleVoxelDraw(mesh);
    }
    
    /// <summary>
    /// The texture is looked up by TextureName. Things fill that field from their ItemData, for
    /// example "stick" for Stick, and BlockItem never sets it.
    /// </summary>
    public override Texture2D GetTexture()
    {
        return ItemTextureLibrary.Get(TextureName);
    }
    
    /// <summary>
    /// Only this stack's amount is tested; the code does not check whether amount plus other.amount
    /// still fits under maxStackSize. For example, a stack of 64 with a limit of 64 returns false
    /// at once. Two stackable block items with Id 15 and amounts 10 and 60 return true. A null item
    /// fails the first test, because 0 &gt;= 0.
    /// </summary>
    public override bool CanMerge(ItemBase other)
    {
        if(amount >= maxStackSize) return false;
        if(!other.stackable || !stackable) return false;
        return (other.typeId == typeId && other.Id == Id) ;
    }
    
    /// <summary>
    /// Copies every ItemBase field onto targetObject. With copyAmount left at its default of false,
    /// the target keeps its own amount.
    /// </summary>
    public override void CopyValuesTo(ItemBase targetObject, bool copyAmount = false)
    {
        // base copy
        targetObject.isTexture         = isTexture;
        targetObject.typeId            = typeId;
        targetObject.stackable         = stackable;
        targetObject.maxStackSize      = maxStackSize;
        if (copyAmount)
            targetObject.amount            = amount;
        targetObject.percent           = percent;
        targetObject.metaData          = metaData;
        // item copy
        targetObject.itemVersion       = itemVersion;
        targetObject.Name              = Name;
        targetObject.Description       = Description;
        targetObject.TextureName       = TextureName;
        targetObject.StorageType       = StorageType;
        targetObject.Id                = Id;
        targetObject.durabCurrent      = durabCurrent;
        targetObject.durabOriginal     = durabOriginal;
        // thing copy
        targetObject.WoodSharpness     = WoodSharpness;
        targetObject.StoneSharpness    = StoneSharpness;
        targetObject.SoilSharpness     = SoilSharpness;
        targetObject.OtherSharpness    = OtherSharpness;
        targetObject.Damage            = Damage;
        
    }
    
    /// <summary>
    /// Only itemVersion 0 has an encoder. Any other version produces a one-byte array instead of an
    /// encoded item.
    /// </summary>
    public byte[] Serialize()
    {
        if(itemVersion == 0)
            return ItemSerialization.Serialize_Version_0(this);

        // version not found
        // serialize null type
        return new byte[1];
    }
    // decode a serialized item
    public void Deserialize(byte[] data)
    {
        // The first value read is a ushort version. For any version other than 0, nothing else is
        // read and the item keeps its current fields.
        BufferSharp.BufferBuilder buffer = new BufferSharp.BufferBuilder(data);
        ushort version = buffer.GetUInt16();
        if(version == 0)
            ItemSerialization.Deserialize_Version_0(this, buffer);
    }
}

/// <summary>
/// Serialize_Version_0 and Deserialize_Version_0 must write and read fields in the same order and
/// with the same widths. Otherwise every later field is read from the wrong bytes.
/// </summary>
public static class ItemSerialization
{
    public static byte[] Serialize_Version_0(ItemBase item)
    {
        BufferSharp.BufferBuilder buffer = new BufferSharp.BufferBuilder();
        
        // items version
        buffer.Append(item.itemVersion);
        // item type
        buffer.Append(item.typeId);
        
        // encode the rest of the item
        switch(item.typeId)
        {
            // null
            case Types.Null : 
                // A null item is encoded as just its version and type, with nothing after them.
                return buffer.ToArray();
            case Types.Block :
                // stackable is stored as a ushort of 1 or 0, and the reader treats only 1 as true.
                buffer.Append((ushort)(item.stackable ? 1 : 0));
                buffer.Append(item.maxStackSize);
                buffer.Append(item.Id);
                buffer.Append(item.amount);
                buffer.Append(item.GetMetaData());
            break;
            case Types.Thing :
                // normal or serilaized storage
                buffer.Append(item.StorageType);
                // A StorageType other than 0 or 1 writes nothing after the StorageType value
                // itself.
                switch(item.StorageType)
                {
                    case 0 : // normal
                        // stackable, maxStackSize, the names and the stats are left out here,
                        // because the reader takes them from ItemIndex using this Id.
                        buffer.Append(item.Id);
                        buffer.Append(item.amount);
                        buffer.Append(item.percent);
                        buffer.Append(item.GetMetaData());
                        buffer.Append(item.durabCurrent);
                        buffer.Append(item.durabOriginal);
                    break;
                    case 1 : // serilaized
                        // This layout does not write Id, and the reader sets Id to 0.
                        buffer.Append((ushort)(item.stackable ? 1 : 0));
                        buffer.Append(item.maxStackSize);
                        buffer.Append(item.amount);
                        buffer.Append(item.percent);
                        buffer.Append(item.GetMetaData());
                        buffer.Append(item.durabCurrent);
                        buffer.Append(item.durabOriginal);
                        buffer.Append(item.Name);
                        buffer.Append(item.Description);
                        buffer.Append(item.TextureName);
                        buffer.Append(item.WoodSharpness);
                        buffer.Append(item.StoneSharpness);
                        buffer.Append(item.SoilSharpness);
                        buffer.Append(item.OtherSharpness);
                        buffer.Append(item.Damage);
                    break;
                }
            break;
        }
        return buffer.ToArray();
    }
    /// <summary>
    /// Expects builder to sit just after the version ushort, which Deserialize has already read, so
    /// the next read is the type.
    /// </summary>
    public static void Deserialize_Version_0(ItemBase item, BufferSharp.BufferBuilder builder)
    {
        // version
        item.itemVersion = 0;
        
        // type
        ulong itemType = builder.GetUInt64();
        // itemType decides which fields follow. For Null nothing more is read, and every other
        // field keeps its old value.
        item.typeId = itemType;

        switch(itemType)
        {
            // null
            case Types.Null : 
            break;
            // block
            case Types.Block :
                item.isTexture = false;
                // Reads in the order the writer used: stackable, maxStackSize, Id, amount, then
                // metadata.
                item.stackable = builder.GetUInt16() == 1;
                item.maxStackSize = builder.GetUInt16();
                item.Id = builder.GetUInt16();
                item.amount = builder.GetInt32();
                item.SetMetaData( builder.GetByteArray() );
            break;
            // thing
            case Types.Thing :
                // storage type
                ushort tempStorageType = builder.GetUInt16();
                // An unknown storage type stops reading here, leaving typeId set to Thing and the
                // other fields unchanged.
                switch(tempStorageType)
                {
                    case 0 : // normal
                        // id
                        ushort tempId = builder.GetUInt16();
                        // collect the item data seperatedly
                        // in the event we haven't saved or cached changes to the 
                        // item that we got from the index before changes were made
                        ItemData theItem = ItemIndex.Get(tempId);
                        
                        item.isTexture = true;
                        // Stackability and the stack limit come from the current ItemIndex entry,
                        // not from the bytes, because the normal layout never stored them.
                        item.stackable = theItem.Stackable;
                        item.maxStackSize = theItem.MaxStackSize;
                        // can be different from server to client
                        item.amount = builder.GetInt32();
                        item.percent = builder.GetSingle();
                        item.SetMetaData( builder.GetByteArray() );
                        
                        item.StorageType = 0;
                        item.Id = tempId;
                        // The durability pair follows the metadata in the stream, matching the
                        // writer, even though Id and StorageType are assigned between those reads.
                        item.durabCurrent = builder.GetUInt16();
                        item.durabOriginal = builder.GetUInt16();
                        
                        item.Name = theItem.Name;
                        item.Description = theItem.Description;
                        item.TextureName = theItem.TextureName;
                        
                        item.WoodSharpness = theItem.WoodSharpness;
                        item.StoneSharpness = theItem.StoneSharpness;
                        item.SoilSharpness = theItem.SoilSharpness;
                        item.OtherSharpness = theItem.OtherSharpness;
                        item.Damage = theItem.Damage;
                    break;
                    case 1 : // serilaized
                        item.isTexture = true;
                        item.stackable = builder.GetUInt16() == 1;
                        item.maxStackSize = builder.GetUInt16();
                        item.amount = builder.GetInt32();
                        item.percent = builder.GetSingle();
                        item.SetMetaData( builder.GetByteArray() );
    
                        item.StorageType = 1;
                        // The inline layout carries no index Id, so Id is reset to 0 and every
                        // descriptive field is read from the stream below.
                        item.Id = 0;
                        item.durabCurrent = builder.GetUInt16();
                        item.durabOriginal = builder.GetUInt16();
    
                        item.Name = builder.GetString();
                        item.Description = builder.GetString();
                        item.TextureName = builder.GetString();
    
                        item.WoodSharpness = builder.GetSingle();
                        item.StoneSharpness = builder.GetSingle();
                        item.SoilSharpness = builder.GetSingle();
                        item.OtherSharpness = builder.GetSingle();
                        item.Damage = builder.GetSingle();
                    break;
                }
            break;
        }   
    }
}
