/*
 * Defines the oak plank block with Id 15. It is a solid, flammable wood block with strength 3.0
 * that also reports itself as fuel. It overrides no Draw method, so BlockData's drawing is used,
 * with the same tile on every face.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class Plank_Oak : BlockData
{
    public override ushort Id{get{return 15;}}
    public override string Name  {get {return "Oak Plank Block";}}
    public override BlockType Type {get {return BlockType.Wood;}}
    public override SoundType Sound {get {return SoundType.Wood;}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return true;}}
    public override bool Solid {get {return true;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
    public override bool Extendable {get {return true;}}
    public override float Strength {get {return 3.0f;}}
    /// <summary>
    /// The fuel value of 1.2 is smaller than the 4.0 that Charcoal_Data reports.
    /// </summary>
    public override bool IsFuel {get {return true;}}
    public override float FuelStrength {get {return 1.2f;}}


    public override MeshUVSet UVSet
    {
        get
        {
            // All six faces, including PY and NY, use tile (4,2).
            return new MeshUVSet
            {
                PX_X = 4,PX_Y = 2,
                NX_X = 4,NX_Y = 2,
                PY_X = 4, PY_Y = 2,
                NY_X = 4, NY_Y = 2,
                PZ_X = 4, PZ_Y = 2,
                NZ_X = 4, NZ_Y = 2
            };
        }
    }
}
