/*
 * Defines the dirt block with Id 1: solid soil with tile (1,0) on every face.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class Dirt : BlockData
{
    public override ushort Id{get{return 1;}}
    public override string Name  {get {return "Dirt Block";}}
    public override BlockType Type {get {return BlockType.Soil;}}
    /// <summary>
    /// Type is Soil, but Sound is set on its own, here to Gravel.
    /// </summary>
    public override SoundType Sound {get {return SoundType.Gravel;}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    public override bool Solid {get {return true;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
    public override bool Extendable {get {return true;}}
    /// <summary>
    /// Strength is 0.8, twice Cactus's 0.4; Cobble sets none and keeps BlockData's own value.
    /// </summary>
    public override float Strength { get { return 0.8f; } }

    public override MeshUVSet UVSet
    {
        get
        {
            // Each read builds a fresh MeshUVSet, so edits to a returned set never reach the
            // block; every face pair points at the same atlas tile.
            return new MeshUVSet
            {
                PX_X = 1,PX_Y = 0,
                NX_X = 1,NX_Y = 0,
                PY_X = 1, PY_Y = 0,
                NY_X = 1, NY_Y = 0,
                PZ_X = 1, PZ_Y = 0,
                NZ_X = 1, NZ_Y = 0
            };
        }
    }
}
