/*
 * Declares a solid block with Id 44 whose faces all use tile (8,0). It is drawn by
 * BaseMeshing.RepeatingBlock instead of the default path. Type, Sound and Strength are not
 * overridden, so they come from BlockData.
 */
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class CobbleR : BlockData
{
    public override ushort Id{get{return 44;}}
    public override string Name  {get {return "CobbleR Block";}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    public override bool Solid {get {return true;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
    
    
    public override MeshUVSet UVSet
    {
        get
        {
            return new MeshUVSet
            {
                PX_X = 8,PX_Y = 0,
                NX_X = 8,NX_Y = 0,
                PY_X = 8, PY_Y = 0,
                NY_X = 8, NY_Y = 0,
                PZ_X = 8, PZ_Y = 0,
                NZ_X = 8, NZ_Y = 0
            };
        }
    }
    
    /// <summary>
    /// Hands the chunk, the block position and a freshly built UVSet to the repeating-block mesher.
    /// </summary>
    public override void Draw(Chunk chunk,int x, int y, int z) 
    {
        BaseMeshing.RepeatingBlock(chunk, x, y, z, UVSet);
    }
}
