/*
 * Defines the cactus with Id 27, drawn by BaseMeshing.Cactus with its sides set in from the
 * block's faces, so it is not Solid and its neighbours keep their faces.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class Cactus : BlockData
{
    public override ushort Id{get{return 27;}}
    public override string Name  {get {return "Cactus Block";}}
    public override BlockType Type {get {return BlockType.Other;}}
    public override SoundType Sound {get {return SoundType.Grass;}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    public override bool Solid {get {return false;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
    public override bool Extendable {get {return false;}}
    public override float Strength { get { return 0.4f; } }

    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet
            {
                PX_X = 7,PX_Y = 0,
                NX_X = 7,NX_Y = 0,
                PY_X = 7, PY_Y = 1,
                NY_X = 7, NY_Y = 2,
                PZ_X = 7, PZ_Y = 0,
                NZ_X = 7, NZ_Y = 0
            };
        }
    }

    public override void Draw(Chunk chunk, int x, int y, int z)
    {
        BaseMeshing.Cactus(chunk, x, y, z, UVSet);
    }
}
