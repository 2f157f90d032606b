/*
 * Defines the oak log with Id 11: bark (4,0) on the sides and rings (4,1) on top and bottom.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

/// <summary>
/// Id 11 is the lowest of the log Ids, with birch at 12 and spruce at 14. Every property is
/// constant, so any instance describes the same block.
/// </summary>
public class Log_Oak : BlockData
{
    public override ushort Id{get{return 11;}}
    public override string Name  {get {return "Oak Log Block";}}
    public override BlockType Type {get {return BlockType.Wood;}}
    public override SoundType Sound {get {return SoundType.Wood;}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return true;}}
    public override bool Solid {get {return true;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
    public override bool Extendable {get {return true;}}
    public override float Strength { get { return 3.0f; } }

    public override MeshUVSet UVSet
    {
        get
        {
            // Same layout as the other logs, in column 4: bark (4,0) on the sides and rings (4,1)
            // on top and bottom; each read of UVSet returns a newly built set.
            return new MeshUVSet
            {
                PX_X = 4,PX_Y = 0,
                NX_X = 4,NX_Y = 0,
                PY_X = 4, PY_Y = 1,
                NY_X = 4, NY_Y = 1,
                PZ_X = 4, PZ_Y = 0,
                NZ_X = 4, NZ_Y = 0
            };
        }
    }
}
