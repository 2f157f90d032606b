/*
 * Defines oak leaves with Id 17: a weak solid block with tile (4,3) on every face.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

/// <summary>
/// Shares every property but Id, Name and tile with the birch and spruce leaves, so a change to
/// leaf behaviour must be made in all three classes.
/// </summary>
public class Leaves_Oak : BlockData
{
    public override ushort Id{get{return 17;}}
    public override string Name  {get {return "Leaves_Oak Block";}}
    public override BlockType Type {get {return BlockType.Other;}}
    public override SoundType Sound {get {return SoundType.Grass;}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return true;}}
    public override bool Solid {get {return true;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
    public override bool Extendable {get {return true;}}
    public override float Strength { get { return 0.3f; } }

    public override MeshUVSet UVSet
    {
        get
        {
            // Column 4 matches the oak log's bark (4,0) and rings (4,1), so the oak's leaves and
            // log share one column of the tile grid, with the leaves in row 3.
            return new MeshUVSet
            {
                PX_X = 4,PX_Y = 3,
                NX_X = 4,NX_Y = 3,
                PY_X = 4, PY_Y = 3,
                NY_X = 4, NY_Y = 3,
                PZ_X = 4, PZ_Y = 3,
                NZ_X = 4, NZ_Y = 3
            };
        }
    }
}
