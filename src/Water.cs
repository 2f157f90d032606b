/*
 * Defines water with Id 3: not solid or selectable, drawn into the liquid mesh by
 * BaseMeshing.BasicLiquid like Lava, with tile (3,0).
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class Water : BlockData
{
    /// <summary>
    /// Argosy registers this instance under 3, so Chunk.Build sends every cell holding 3 to the
    /// Draw below.
    /// </summary>
    public override ushort Id{get{return 3;}}
    public override string Name  {get {return "Water Block";}}
    public override BlockType Type {get {return BlockType.Other;}}
    public override SoundType Sound {get {return SoundType.Water;}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    /// <summary>
    /// Chunk.IsSolid therefore reports false for water cells, as it does for air.
    /// </summary>
    public override bool Solid {get {return false;}}
    public override bool Selectable {get {return false;}}
    public override bool CanBePlacedOn {get {return true;}}
    public override bool Extendable {get {return false;}}

    public override MeshUVSet UVSet
    {
        get
        {
            // Tile (3,0) on every face.
            return new MeshUVSet
            {
                PX_X = 3,PX_Y = 0,
                NX_X = 3,NX_Y = 0,
                PY_X = 3, PY_Y = 0,
                NY_X = 3, NY_Y = 0,
                PZ_X = 3, PZ_Y = 0,
                NZ_X = 3, NZ_Y = 0
            };
        }
    }

    /// <summary>
    /// Goes to the liquid path instead of the cube drawn by BlockData.Draw; SingleVoxelDraw is not
    /// overridden, so held water and its icon still use the inherited SVBaseMeshing cube.
    /// </summary>
    public override void Draw(Chunk chunk, int x, int y, int z)
    {
        BaseMeshing.BasicLiquid(chunk, x, y, z, UVSet, Id, 0.32f);
    }
}
