/*
 * Defines the grass block with Id 2: grass on top (0,1), grass sides (1,1) and dirt below (1,0).
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

/// <summary>
/// Every member is a fixed override, so each Grass instance reports the same block; Flamable false
/// and Strength 0.9 set it apart from the leaves (0.3, flamable) and the logs (3.0) defined
/// alongside it.
/// </summary>
public class Grass : BlockData
{
    public override ushort Id{get{return 2;}}
    public override string Name  {get {return "Grass Block";}}
    public override BlockType Type {get {return BlockType.Soil;}}
    public override SoundType Sound {get {return SoundType.Grass;}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    public override bool Solid {get {return true;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
    public override bool Extendable {get {return true;}}
    public override float Strength { get { return 0.9f; } }

    public override MeshUVSet UVSet
    {
        get
        {
            // A new set is built on each read, so edits to one returned set never reach the next
            // read. The four side faces all use tile (1,1).
            return new MeshUVSet
            {
                PX_X = 1,PX_Y = 1,
                NX_X = 1,NX_Y = 1,
                PY_X = 0, PY_Y = 1,
                NY_X = 1, NY_Y = 0,
                PZ_X = 1, PZ_Y = 1,
                NZ_X = 1, NZ_Y = 1
            };
        }
    }
}
