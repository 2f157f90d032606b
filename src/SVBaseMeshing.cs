/*
 * Single-voxel meshes for held blocks and icons: the same shapes as BaseMeshing, drawn through a
 * chunk that stands alone, so every neighbour is air.
 */
using UnityEngine;
using Torlelix.Core;
using Torlelix.Meshing;

public static class SVBaseMeshing
{
    public static void Block(Mesh mesh, MeshUVSet uvSet)
    {
        Chunk chunk = new Chunk();
        BaseMeshing.Block(chunk, 0, 0, 0, uvSet);
        chunk.Fill(mesh);
    }

    public static void Cross(Mesh mesh, MeshUVSet uvSet)
    {
        Chunk chunk = new Chunk();
        BaseMeshing.Cross(chunk, 0, 0, 0, uvSet);
        chunk.Fill(mesh);
    }
}
