/*
 * Defines the spruce log with Id 14: bark (6,0) on the sides and rings (6,1) on top and bottom.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

/// <summary>
/// Matches the oak and birch logs in everything but Id, Name and tiles, so a change to log
/// behaviour, such as Strength 3.0 or Flamable, must be repeated in all three.
/// </summary>
public class Log_Spruce : BlockData
{
    public override ushort Id{get{return 14;}}
    public override string Name  {get {return "Spruce Log Block";}}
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
            // The sides take tile (6,0) and the top and bottom (6,1); column 6 is also where the
            // spruce leaves take (6,3), keeping one wood's tiles in one column.
            return new MeshUVSet
            {
                PX_X = 6,PX_Y = 0,
                NX_X = 6,NX_Y = 0,
                PY_X = 6, PY_Y = 1,
                NY_X = 6, NY_Y = 1,
                PZ_X = 6, PZ_Y = 0,
                NZ_X = 6, NZ_Y = 0
            };
        }
    }
}
