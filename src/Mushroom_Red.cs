/*
 * Describes a red mushroom block with Id 25 and the same properties as the brown one. Only the
 * tile differs. Chunk meshing goes through BaseMeshing.Cross and the single-voxel mesh through
 * SVBaseMeshing.Cross, and both take the UVSet that is rebuilt on each read.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class Mushroom_Red : BlockData
{
    public override ushort Id{get{return 25;}}
    public override string Name  {get {return "Mushroom_Red Block";}}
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
    /// The side entries use tile (2,6), one row away from the brown mushroom's (2,7), and PY and NY
    /// stay at (0,0).
    /// </summary>
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet
            {
                PX_X = 2,PX_Y = 6,
                NX_X = 2,NX_Y = 6,
                PY_X = 0, PY_Y = 0,
                NY_X = 0, NY_Y = 0,
                PZ_X = 2, PZ_Y = 6,
                NZ_X = 2, NZ_Y = 6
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
