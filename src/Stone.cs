/*
 * Defines the plain stone block with Id 6. It is solid and selectable, uses stone sounds, and has
 * tile (0,0) on every face. Strength is not overridden, so it comes from BlockData.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class Stone : BlockData
{
    public override ushort Id{get{return 6;}}
    public override string Name  {get {return "Stone Block";}}
    public override BlockType Type {get {return BlockType.Stone;}}
    public override SoundType Sound {get {return SoundType.Stone;}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    public override bool Solid {get {return true;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
    public override bool Extendable {get {return true;}}

    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet
            {
                PX_X = 0,PX_Y = 0,
                NX_X = 0,NX_Y = 0,
                PY_X = 0, PY_Y = 0,
                NY_X = 0, NY_Y = 0,
                PZ_X = 0, PZ_Y = 0,
                NZ_X = 0, NZ_Y = 0
            };
        }
    }
    
    /// <summary>
    /// Collecting this block yields one BlockItem for block id 4, not for this block's own Id 6.
    /// The dropped item's name and mesh therefore come from whatever Argosy.Get(4) returns.
    /// </summary>
    public override ItemBase CollectResult()
    {
        return new BlockItem(BlockId.Cobble, 1);
    }
}
