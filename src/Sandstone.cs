/*
 * Defines a solid, stone-type sandstone block with Id 28 and stone sounds. It keeps BlockData's
 * drawing and CollectResult. All six faces share tile (2,2) from a MeshUVSet that is rebuilt on
 * every UVSet read.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class Sandstone : BlockData
{
    public override ushort Id{get{return 28;}}
    public override string Name  {get {return "Sandstone Block";}}
    public override BlockType Type {get {return BlockType.Stone;}}
    public override SoundType Sound {get {return SoundType.Stone;}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    public override bool Solid {get {return true;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
    public override bool Extendable {get {return true;}}
    /// <summary>
    /// A strength of 3.6 is above Plank_Oak's 3.0, and Stone does not override Strength at all.
    /// </summary>
    public override float Strength { get { return 3.6f; } }

    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet
            {
                PX_X = 2,PX_Y = 2,
                NX_X = 2,NX_Y = 2,
                PY_X = 2, PY_Y = 2,
                NY_X = 2, NY_Y = 2,
                PZ_X = 2, PZ_Y = 2,
                NZ_X = 2, NZ_Y = 2
            };
        }
    }
}
