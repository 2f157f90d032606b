/*
 * Has the same layout as CobbleR, but with Id 444 and tile (16,0) on every face. It is also meshed
 * through BaseMeshing.RepeatingBlock and takes Type, Sound and Strength from BlockData.
 */
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class StoneR : BlockData
{
    public override ushort Id{get{return 444;}}
    public override string Name  {get {return "StoneR Block";}}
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
                PX_X = 16,PX_Y = 0,
                NX_X = 16,NX_Y = 0,
                PY_X = 16, PY_Y = 0,
                NY_X = 16, NY_Y = 0,
                PZ_X = 16, PZ_Y = 0,
                NZ_X = 16, NZ_Y = 0
            };
        }
    }
    
    /// <summary>
    /// Each call builds a new MeshUVSet through the UVSet getter before passing it to the mesher.
    /// </summary>
    public override void Draw(Chunk chunk,int x, int y, int z) 
    {
        BaseMeshing.RepeatingBlock(chunk, x, y, z, UVSet);
    }
}
