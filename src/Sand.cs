/*
 * Defines the sand block with Id 5: solid soil with sand sounds and tile (2,1) on every face.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class Sand : BlockData
{
    /// <summary>
    /// Argosy keys its single instance of this class by this value; a second BlockData subclass
    /// returning 5 would overwrite one of the two.
    /// </summary>
    public override ushort Id{get{return 5;}}
    public override string Name  {get {return "Sand Block";}}
    public override BlockType Type {get {return BlockType.Soil;}}
    public override SoundType Sound {get {return SoundType.Sand;}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    public override bool Solid {get {return true;}}
    public override bool Selectable {get {return true;}}
    /// <summary>
    /// False here, against the BlockData default of true.
    /// </summary>
    public override bool CanBePlacedOn {get {return false;}}
    public override bool Extendable {get {return true;}}
    /// <summary>
    /// Below the base default of 4.
    /// </summary>
    public override float Strength { get { return 0.8f; } }

    public override MeshUVSet UVSet
    {
        get
        {
            // Tile (2,1) on all six faces; a new set is built on every read of UVSet.
            return new MeshUVSet
            {
                PX_X = 2,PX_Y = 1,
                NX_X = 2,NX_Y = 1,
                PY_X = 2, PY_Y = 1,
                NY_X = 2, NY_Y = 1,
                PZ_X = 2, PZ_Y = 1,
                NZ_X = 2, NZ_Y = 1
            };
        }
    }
}
