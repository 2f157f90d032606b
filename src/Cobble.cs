/*
 * Defines the cobble block with Id 4, which Stone drops: tile (1,2) on every face, Strength from
 * BlockData as Stone.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class Cobble : BlockData
{
    /// <summary>
    /// Id 4 is the ushort a cobble cell holds in chunk data.
    /// </summary>
    public override ushort Id{get{return 4;}}
    public override string Name  {get {return "Cobble Block";}}
    public override BlockType Type {get {return BlockType.Stone;}}
    public override SoundType Sound {get {return SoundType.Stone;}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    /// <summary>
    /// Being Solid, it lets neighbouring blocks drop their faces against it, where Cactus, which is
    /// not Solid, leaves them showing.
    /// </summary>
    public override bool Solid {get {return true;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
    public override bool Extendable {get {return true;}}

    public override MeshUVSet UVSet
    {
        get
        {
            // A new MeshUVSet is made on every read, so a caller that changes the one it gets
            // cannot alter the tiles that later reads return.
            return new MeshUVSet
            {
                PX_X = 1,PX_Y = 2,
                NX_X = 1,NX_Y = 2,
                PY_X = 1, PY_Y = 2,
                NY_X = 1, NY_Y = 2,
                PZ_X = 1, PZ_Y = 2,
                NZ_X = 1, NZ_Y = 2
            };
        }
    }
}
