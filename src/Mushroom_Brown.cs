/*
 * Describes a brown mushroom block with Id 24. It is non-solid and selectable, uses grass sounds,
 * and can be placed on. Draw and SingleVoxelDraw both read UVSet, and its getter builds a new
 * MeshUVSet on every read. Chunk meshing through BaseMeshing.Cross and the one-voxel mesh through
 * SVBaseMeshing.Cross therefore always get the same tile values.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class Mushroom_Brown : BlockData
{
    public override ushort Id{get{return 24;}}
    public override string Name  {get {return "Mushroom_Brown Block";}}
    public override BlockType Type {get {return BlockType.Soil;}}
    public override SoundType Sound {get {return SoundType.Grass;}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    public override bool Solid {get {return false;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return true;}}
    public override bool Extendable {get {return false;}}
    public override float Strength {get {return 0.0f;}}
    
    /// <summary>
    /// The four side entries (PX, NX, PZ, NZ) all point at tile (2,7), while PY and NY are left at
    /// (0,0).
    /// </summary>
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet
            {
                PX_X = 2,PX_Y = 7,
                NX_X = 2,NX_Y = 7,
                PY_X = 0, PY_Y = 0,
                NY_X = 0, NY_Y = 0,
                PZ_X = 2, PZ_Y = 7,
                NZ_X = 2, NZ_Y = 7
            };
        }
    }
    
    public override void Draw(Chunk chunk, int x, int y, int z)
    {
        BaseMeshing.Cross(chunk,x,y,z,UVSet);
    }

    public override void SingleVoxelDraw(UnityEngine.Mesh mesh)
    {
        SVBaseMeshing.Cross(mesh,UVSet);
    }
}
