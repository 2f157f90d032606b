/*
 * Defines spruce leaves with Id 18: a weak solid block with tile (6,3) on every face.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

/// <summary>
/// Solid and Selectable are true as on the logs, while Strength 0.3 is a tenth of a log's 3.0;
/// Flamable true matches the logs and differs from grass.
/// </summary>
public class Leaves_Spruce : BlockData
{
    public override ushort Id{get{return 18;}}
    public override string Name  {get {return "Leaves_Spruce Block";}}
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
            // Column 6 is shared with the spruce log's bark and rings, so tile columns 4, 5 and 6
            // each hold one wood's leaves, bark and rings.
            return new MeshUVSet
            {
                PX_X = 6,PX_Y = 3,
                NX_X = 6,NX_Y = 3,
                PY_X = 6, PY_Y = 3,
                NY_X = 6, NY_Y = 3,
                PZ_X = 6, PZ_Y = 3,
                NZ_X = 6, NZ_Y = 3
            };
        }
    }
}
