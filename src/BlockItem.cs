/*
 * Builds inventory stacks of blocks. Every constructor goes through Setup, which marks the item as
 * a stackable block with up to 64 per stack and takes its name from Argosy.Get(blockId).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Torlelix.Collections;
using Torlelix.Data.Blocks;
using Torlelix.Meshing;

public class BlockItem : ItemBase
{
    public BlockItem()
    {
        Setup(BlockId.Unknown, 1);
    }
    public BlockItem(ushort blockId)
    {
        Setup(blockId, 1);
    }
    public BlockItem(ushort Id, ushort Amount)
    {
        Setup(Id, Amount);
    }
    void Setup(ushort blockId, ushort quantity)
    {
        // Runs after ItemBase's constructor, so it overwrites the null-item defaults while percent
        // stays 0. itemVersion is never set and stays 0, so Serialize takes the version 0 path.
        isTexture = false;
        typeId = Types.Block;
        stackable = true;
        maxStackSize = 64;
        Id = blockId;
        amount = quantity;
        Name =  Argosy.Get(blockId).Name;
        Description =  Argosy.Get(blockId).Name + " Stack";
    }
}
