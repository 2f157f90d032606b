/*
 * Defines the birch log with Id 12: bark (5,0) on the sides and rings (5,1) on top and bottom.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

/// <summary>
/// Logs differ from each other only in Id, Name and tile column; Type Wood, Wood sound, Flamable
/// true and Strength 3.0 make them the strongest of the blocks defined alongside them.
/// </summary>
public class Log_Birch : BlockData
{
    public override ushort Id{get{return 12;}}
    public override string Name  {get {return "Birch Log Block";}}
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
            // Row 0 goes on the four side faces and row 1 on the top (PY) and bottom (NY) faces;
            // column 5 is the one the birch leaves use with row 3.
            return new MeshUVSet
            {
                PX_X = 5,PX_Y = 0,
                NX_X = 5,NX_Y = 0,
                PY_X = 5, PY_Y = 1,
                NY_X = 5, NY_Y = 1,
                PZ_X = 5, PZ_Y = 0,
                NZ_X = 5, NZ_Y = 0
            };
        }
    }
}
