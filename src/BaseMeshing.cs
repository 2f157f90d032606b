/*
 * Appends quad geometry for one voxel cell at a time to a chunk's mesh lists, picking faces and
 * texture tiles from the cell's neighbours and a per-face tile set. Each cell is centred on the
 * integer point (x, y, z) and spans half a unit each way, so a face lies at a coordinate plus or
 * minus 0.5. Every quad appends four corner positions, then calls the chunk's triangle routine for
 * that list, then appends four UVs for the visible lists, which keeps the vertex and UV lists the
 * same length. Solid blocks feed both the visual and collision lists, cross-shaped cells only the
 * visual list, and liquids a separate fade list. Whether a face is emitted depends on `IsSolid`
 * and, for liquids, `IsId` queries on the adjacent cell.
 */
using UnityEngine;
using Torlelix;
using Torlelix.Core;
public static class BaseMeshing
{
    /// <summary>
    /// Atlas tile width and height in UV units: 0.0625 is 1/16, so the atlas is treated as a 16 by
    /// 16 grid. A tile index n spans n/16 to (n+1)/16; for example an index of 3 gives u from
    /// 0.1875 to 0.25.
    /// </summary>
    private static float tileSize = 0.0625f;

    /// <summary>
    /// Adds liquid faces to the fade lists, never to the collision list. A side or bottom face is
    /// drawn only when the neighbour is neither the same liquid id nor solid, so faces between two
    /// cells of the same liquid are dropped. The top surface sits at y + size rather than y + 0.5,
    /// and the side faces reach up to that same height so they meet the surface edge.
    /// </summary>
    public static void BasicLiquid(Chunk chunk, int x, int y, int z, Torlelix.Meshing.MeshUVSet uvSet, ushort waterID, float size)
    {
        // The +X face is skipped if the cell to the right holds the same liquid (no inner wall) or
        // a solid block (the block's own face covers it).
        if (!chunk.IsId(x + 1, y, z, waterID) && !chunk.IsSolid(x + 1, y, z))
        {
            // Side quads run from the cell floor at y - 0.5 up to y + size; with size 0.5 the wall
            // is a full unit tall, with size 0.25 it is 0.75 tall.
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y + size, z - 0.5f));
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y + size, z + 0.5f));
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            // Called once per quad, right after its four vertices and before its UVs, so at this
            // point the vertex list has grown by four while the UV list has not; keep this order
            // when adding faces.
            chunk.CalculateFadeTriangles();
            // Corner UVs follow the vertex order: first corner gets (u+t, v), second (u+t, v+t),
            // third (u, v+t), fourth (u, v), where u and v are the tile index times tileSize and t
            // is tileSize. On this face u therefore falls as z rises.
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.PX_X + tileSize, tileSize * uvSet.PX_Y));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.PX_X + tileSize, tileSize * uvSet.PX_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.PX_X, tileSize * uvSet.PX_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.PX_X, tileSize * uvSet.PX_Y));
        }

        if (!chunk.IsId(x - 1, y, z, waterID) && !chunk.IsSolid(x - 1, y, z))
        {
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y + size, z + 0.5f));
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y + size, z - 0.5f));
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.CalculateFadeTriangles();
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NX_X + tileSize, tileSize * uvSet.NX_Y));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NX_X + tileSize, tileSize * uvSet.NX_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NX_X, tileSize * uvSet.NX_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NX_X, tileSize * uvSet.NX_Y));
        }

        // Unlike the other five faces, the top is tested only against the same liquid above, not
        // against solidity, so a surface is emitted even when a solid block sits directly on the
        // liquid.
        if (!chunk.IsId(x, y + 1, z, waterID))
        {
            // First copy of the surface, textured with the +Y tile.
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y + size, z + 0.5f));
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y + size, z + 0.5f));
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y + size, z - 0.5f));
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y + size, z - 0.5f));
            chunk.CalculateFadeTriangles();
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.PY_X + tileSize, tileSize * uvSet.PY_Y));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.PY_X + tileSize, tileSize * uvSet.PY_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.PY_X, tileSize * uvSet.PY_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.PY_X, tileSize * uvSet.PY_Y));
            // The same four corners again in reverse order, so the surface is present with both
            // windings; this copy takes the -Y tile.
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y + size, z - 0.5f));
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y + size, z - 0.5f));
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y + size, z + 0.5f));
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y + size, z + 0.5f));
            chunk.CalculateFadeTriangles();
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NY_X + tileSize, tileSize * uvSet.NY_Y));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NY_X + tileSize, tileSize * uvSet.NY_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NY_X, tileSize * uvSet.NY_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NY_X, tileSize * uvSet.NY_Y));
        }

        // Bottom face at y - 0.5, skipped over the same liquid or a solid cell, and textured with
        // the -Y tile like the underside of the surface.
        if (!chunk.IsId(x, y - 1, z, waterID) && !chunk.IsSolid(x, y - 1, z))
        {
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateFadeTriangles();
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NY_X + tileSize, tileSize * uvSet.NY_Y));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NY_X + tileSize, tileSize * uvSet.NY_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NY_X, tileSize * uvSet.NY_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NY_X, tileSize * uvSet.NY_Y));
        }

        // +Z wall, same rule as the X walls; u on this face rises with x.
        if (!chunk.IsId(x, y, z + 1, waterID) && !chunk.IsSolid(x, y, z + 1))
        {
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y + size, z + 0.5f));
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y + size, z + 0.5f));
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateFadeTriangles();
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.PZ_X + tileSize, tileSize * uvSet.PZ_Y));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.PZ_X + tileSize, tileSize * uvSet.PZ_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.PZ_X, tileSize * uvSet.PZ_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.PZ_X, tileSize * uvSet.PZ_Y));
        }

        // -Z wall; its corners run from x - 0.5 to x + 0.5, so u falls as x rises.
        if (!chunk.IsId(x, y, z - 1, waterID) && !chunk.IsSolid(x, y, z - 1))
        {
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.fadeVertices.Add(new Vector3(x - 0.5f, y + size, z - 0.5f));
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y + size, z - 0.5f));
            chunk.fadeVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.CalculateFadeTriangles();
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NZ_X + tileSize, tileSize * uvSet.NZ_Y));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NZ_X + tileSize, tileSize * uvSet.NZ_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NZ_X, tileSize * uvSet.NZ_Y + tileSize));
            chunk.fadeUVs.Add(new Vector2(tileSize * uvSet.NZ_X, tileSize * uvSet.NZ_Y));
        }
    }

    /// <summary>
    /// Emits a unit cube, one face per direction whose neighbour is not solid, so faces touching a
    /// solid neighbour are culled. Each emitted face goes into both the visual lists (positions
    /// plus UVs) and the collision list (positions only), and every face uses the full tile chosen
    /// for its direction in uvSet.
    /// </summary>
    public static void Block(Chunk chunk, int x, int y, int z, Torlelix.Meshing.MeshUVSet uvSet)
    {
        // A non-solid neighbour (air, liquid, or anything IsSolid rejects) exposes this face.
        if (!chunk.IsSolid(x + 1, y, z))
        {
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            // Triangles for the visual list are computed before the matching collision quad is
            // appended; each list has its own triangle call.
            chunk.CalculateTriangles();

            // Collision positions repeat the visual ones exactly; the collision list gets no UVs.
            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateCollTriangles();


            // +X tile with the shared corner layout: the corner at z - 0.5 gets u + tileSize, so
            // the texture runs right to left as z increases.
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PX_X + tileSize, tileSize * uvSet.PX_Y));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PX_X + tileSize, tileSize * uvSet.PX_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PX_X, tileSize * uvSet.PX_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PX_X, tileSize * uvSet.PX_Y));
        }

        if (!chunk.IsSolid(x - 1, y, z))
        {
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.CalculateTriangles();

            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.CalculateCollTriangles();

            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NX_X + tileSize, tileSize * uvSet.NX_Y));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NX_X + tileSize, tileSize * uvSet.NX_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NX_X, tileSize * uvSet.NX_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NX_X, tileSize * uvSet.NX_Y));
        }

        // Top face at y + 0.5, culled under a solid block; its u follows z and its v follows x.
        if (!chunk.IsSolid(x, y + 1, z))
        {
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.CalculateTriangles();

            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.CalculateCollTriangles();

            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PY_X + tileSize, tileSize * uvSet.PY_Y));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PY_X + tileSize, tileSize * uvSet.PY_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PY_X, tileSize * uvSet.PY_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PY_X, tileSize * uvSet.PY_Y));
        }

        // Bottom face at y - 0.5 with the -Y tile.
        if (!chunk.IsSolid(x, y - 1, z))
        {
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateTriangles();

            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateCollTriangles();

            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NY_X + tileSize, tileSize * uvSet.NY_Y));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NY_X + tileSize, tileSize * uvSet.NY_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NY_X, tileSize * uvSet.NY_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NY_X, tileSize * uvSet.NY_Y));
        }

        // +Z face; u rises with x along this face.
        if (!chunk.IsSolid(x, y, z + 1))
        {
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateTriangles();

            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateCollTriangles();

            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PZ_X + tileSize, tileSize * uvSet.PZ_Y));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PZ_X + tileSize, tileSize * uvSet.PZ_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PZ_X, tileSize * uvSet.PZ_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PZ_X, tileSize * uvSet.PZ_Y));
        }

        // -Z face; u falls as x rises along this face.
        if (!chunk.IsSolid(x, y, z - 1))
        {
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.CalculateTriangles();

            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.CalculateCollTriangles();

            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NZ_X + tileSize, tileSize * uvSet.NZ_Y));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NZ_X + tileSize, tileSize * uvSet.NZ_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NZ_X, tileSize * uvSet.NZ_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NZ_X, tileSize * uvSet.NZ_Y));
        }
    }

    /// <summary>
    /// Builds a cell whose four side walls are pulled 0.0625 in from the cell edges and are always
    /// emitted, whatever the neighbours. Top and bottom stay full size at plus or minus 0.5 and are
    /// culled by solid neighbours like a normal block. Every emitted face goes into both the visual
    /// and collision lists, so the collision shape follows the inset walls.
    /// </summary>
    public static void Cactus(Chunk chunk, int x, int y, int z, Torlelix.Meshing.MeshUVSet uvSet)
    {
        // 0.4375 is 0.5 minus 0.0625 (one tileSize), so this wall stands one sixteenth of a unit
        // inside the +X edge; it still spans the full z range of minus to plus 0.5.
        chunk.visuVertices.Add(new Vector3(x + 0.4375f, y - 0.5F, z - 0.5f));
        chunk.visuVertices.Add(new Vector3(x + 0.4375f, y + 0.5F, z - 0.5f));
        chunk.visuVertices.Add(new Vector3(x + 0.4375f, y + 0.5F, z + 0.5f));
        chunk.visuVertices.Add(new Vector3(x + 0.4375f, y - 0.5F, z + 0.5f));
        chunk.CalculateTriangles();

        chunk.collVertices.Add(new Vector3(x + 0.4375f, y - 0.5F, z - 0.5f));
        chunk.collVertices.Add(new Vector3(x + 0.4375f, y + 0.5F, z - 0.5f));
        chunk.collVertices.Add(new Vector3(x + 0.4375f, y + 0.5F, z + 0.5f));
        chunk.collVertices.Add(new Vector3(x + 0.4375f, y - 0.5F, z + 0.5f));
        chunk.CalculateCollTriangles();


        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PX_X + tileSize, tileSize * uvSet.PX_Y));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PX_X + tileSize, tileSize * uvSet.PX_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PX_X, tileSize * uvSet.PX_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PX_X, tileSize * uvSet.PX_Y));

        // Matching inset wall on the -X side, at x - 0.4375, with the -X tile.
        chunk.visuVertices.Add(new Vector3(x - 0.4375f, y - 0.5F, z + 0.5f));
        chunk.visuVertices.Add(new Vector3(x - 0.4375f, y + 0.5F, z + 0.5f));
        chunk.visuVertices.Add(new Vector3(x - 0.4375f, y + 0.5F, z - 0.5f));
        chunk.visuVertices.Add(new Vector3(x - 0.4375f, y - 0.5F, z - 0.5f));
        chunk.CalculateTriangles();

        chunk.collVertices.Add(new Vector3(x - 0.4375f, y - 0.5F, z + 0.5f));
        chunk.collVertices.Add(new Vector3(x - 0.4375f, y + 0.5F, z + 0.5f));
        chunk.collVertices.Add(new Vector3(x - 0.4375f, y + 0.5F, z - 0.5f));
        chunk.collVertices.Add(new Vector3(x - 0.4375f, y - 0.5F, z - 0.5f));
        chunk.CalculateCollTriangles();

        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NX_X + tileSize, tileSize * uvSet.NX_Y));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NX_X + tileSize, tileSize * uvSet.NX_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NX_X, tileSize * uvSet.NX_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NX_X, tileSize * uvSet.NX_Y));

        // The top face is the only part tested against the cell above; the inset walls never test
        // their neighbours.
        if (!chunk.IsSolid(x, y + 1, z))
        {
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.CalculateTriangles();

            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.CalculateCollTriangles();

            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PY_X + tileSize, tileSize * uvSet.PY_Y));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PY_X + tileSize, tileSize * uvSet.PY_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PY_X, tileSize * uvSet.PY_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PY_X, tileSize * uvSet.PY_Y));
        }

        // Full-size bottom face, dropped over a solid cell.
        if (!chunk.IsSolid(x, y - 1, z))
        {
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateTriangles();

            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateCollTriangles();

            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NY_X + tileSize, tileSize * uvSet.NY_Y));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NY_X + tileSize, tileSize * uvSet.NY_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NY_X, tileSize * uvSet.NY_Y + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NY_X, tileSize * uvSet.NY_Y));
        }

        // +Z wall inset to z + 0.4375; it spans x from minus to plus 0.5, so it crosses the X
        // walls near the corners rather than ending on them.
        chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.4375f));
        chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.4375f));
        chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.4375f));
        chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.4375f));
        chunk.CalculateTriangles();

        chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.4375f));
        chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.4375f));
        chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.4375f));
        chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.4375f));
        chunk.CalculateCollTriangles();

        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PZ_X + tileSize, tileSize * uvSet.PZ_Y));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PZ_X + tileSize, tileSize * uvSet.PZ_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PZ_X, tileSize * uvSet.PZ_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PZ_X, tileSize * uvSet.PZ_Y));

        // -Z wall inset to z - 0.4375 with the -Z tile.
        chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.4375f));
        chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.4375f));
        chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.4375f));
        chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.4375f));
        chunk.CalculateTriangles();

        chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.4375f));
        chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.4375f));
        chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.4375f));
        chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.4375f));
        chunk.CalculateCollTriangles();

        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NZ_X + tileSize, tileSize * uvSet.NZ_Y));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NZ_X + tileSize, tileSize * uvSet.NZ_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NZ_X, tileSize * uvSet.NZ_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NZ_X, tileSize * uvSet.NZ_Y));
    }

    /// <summary>
    /// Emits two vertical planes along the cell's diagonals, each drawn twice with opposite corner
    /// order so the plane has both windings. No neighbour is checked and nothing goes into the
    /// collision list, so these cells add no collision geometry. The four quads take the +X, -X, +Z
    /// and -Z tiles in that order.
    /// </summary>
    public static void Cross(Chunk chunk, int x, int y, int z, Torlelix.Meshing.MeshUVSet uvSet)
    {

        // First diagonal, running from the corner (x + 0.5, z - 0.5) to the opposite corner (x -
        // 0.5, z + 0.5).
        chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
        chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
        chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
        chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
        chunk.CalculateTriangles();

        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PX_X + tileSize, tileSize * uvSet.PX_Y));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PX_X + tileSize, tileSize * uvSet.PX_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PX_X, tileSize * uvSet.PX_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PX_X, tileSize * uvSet.PX_Y));

        // Same diagonal with the corners reversed. Because UVs follow vertex order, the u +
        // tileSize edge now lands on the (x - 0.5, z + 0.5) side instead of the (x + 0.5, z - 0.5)
        // side.
        chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
        chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
        chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
        chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
        chunk.CalculateTriangles();

        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NX_X + tileSize, tileSize * uvSet.NX_Y));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NX_X + tileSize, tileSize * uvSet.NX_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NX_X, tileSize * uvSet.NX_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NX_X, tileSize * uvSet.NX_Y));


        // Second diagonal, from (x + 0.5, z + 0.5) to (x - 0.5, z - 0.5), crossing the first one
        // at the cell centre.
        chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
        chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
        chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
        chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
        chunk.CalculateTriangles();

        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PZ_X + tileSize, tileSize * uvSet.PZ_Y));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PZ_X + tileSize, tileSize * uvSet.PZ_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PZ_X, tileSize * uvSet.PZ_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.PZ_X, tileSize * uvSet.PZ_Y));

        // Reversed copy of the second diagonal, textured with the -Z tile.
        chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
        chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
        chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
        chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
        chunk.CalculateTriangles();

        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NZ_X + tileSize, tileSize * uvSet.NZ_Y));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NZ_X + tileSize, tileSize * uvSet.NZ_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NZ_X, tileSize * uvSet.NZ_Y + tileSize));
        chunk.visuUVs.Add(new Vector2(tileSize * uvSet.NZ_X, tileSize * uvSet.NZ_Y));
    }

    /// <summary>
    /// Same faces, culling and collision as `Block`, but each face takes one tile out of an 8 by 8
    /// block of atlas tiles, chosen from the cell's world coordinates. The texture therefore
    /// spreads across eight cells in each direction and repeats every eight cells. The uvSet entry
    /// for a direction is the first tile of that 8 by 8 group, so an index above 8 pushes UVs past
    /// 1.0.
    /// </summary>
    public static void RepeatingBlock(Chunk chunk, int x, int y, int z, Torlelix.Meshing.MeshUVSet uvSet)
    {
        if (!chunk.IsSolid(x + 1, y, z))
        {
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateTriangles();

            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateCollTriangles();


            // Offsets are coordinate & 7, which for ints in two's complement stays in 0..7 even
            // for negative values: z = 3 gives -3 & 7 = 5, z = -3 gives 3, y = -1 gives 7. On +X,
            // u runs opposite to z (see the corner layout), so -z is used to make neighbouring
            // cells' tiles line up edge to edge.
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.PX_X + (-z & 7)) + tileSize, tileSize * (uvSet.PX_Y + (y & 7))));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.PX_X + (-z & 7)) + tileSize, tileSize * (uvSet.PX_Y + (y & 7)) + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.PX_X + (-z & 7)), tileSize * (uvSet.PX_Y + (y & 7)) + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.PX_X + (-z & 7)), tileSize * (uvSet.PX_Y + (y & 7))));
        }

        if (!chunk.IsSolid(x - 1, y, z))
        {
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.CalculateTriangles();

            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.CalculateCollTriangles();

            // On -X, u rises with z, so z itself is the offset; v follows y on every side face.
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.NX_X + (z & 7)) + tileSize, tileSize * (uvSet.NX_Y + (y & 7))));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.NX_X + (z & 7)) + tileSize, tileSize * (uvSet.NX_Y + (y & 7)) + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.NX_X + (z & 7)), tileSize * (uvSet.NX_Y + (y & 7)) + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.NX_X + (z & 7)), tileSize * (uvSet.NX_Y + (y & 7))));
        }

        if (!chunk.IsSolid(x, y + 1, z))
        {
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.CalculateTriangles();

            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.CalculateCollTriangles();

            // On the top face u rises with z and v with x, so the offsets are (z & 7, x & 7); for
            // x = 10, z = -2 that gives tile offsets (6, 2).
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.PY_X + (z & 7)) + tileSize, tileSize * (uvSet.PY_Y + (x & 7))));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.PY_X + (z & 7)) + tileSize, tileSize * (uvSet.PY_Y + (x & 7)) + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.PY_X + (z & 7)), tileSize * (uvSet.PY_Y + (x & 7)) + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.PY_X + (z & 7)), tileSize * (uvSet.PY_Y + (x & 7))));
        }

        if (!chunk.IsSolid(x, y - 1, z))
        {
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateTriangles();

            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateCollTriangles();

            // Bottom face: u falls as z rises here, hence -z for u, while v still follows x.
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.NY_X + (-z & 7)) + tileSize, tileSize * (uvSet.NY_Y + (x & 7))));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.NY_X + (-z & 7)) + tileSize, tileSize * (uvSet.NY_Y + (x & 7)) + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.NY_X + (-z & 7)), tileSize * (uvSet.NY_Y + (x & 7)) + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.NY_X + (-z & 7)), tileSize * (uvSet.NY_Y + (x & 7))));
        }

        if (!chunk.IsSolid(x, y, z + 1))
        {
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateTriangles();

            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z + 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z + 0.5f));
            chunk.CalculateCollTriangles();

            // On +Z, u rises with x, so x is the u offset.
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.PZ_X + (x & 7)) + tileSize, tileSize * (uvSet.PZ_Y + (y & 7))));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.PZ_X + (x & 7)) + tileSize, tileSize * (uvSet.PZ_Y + (y & 7)) + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.PZ_X + (x & 7)), tileSize * (uvSet.PZ_Y + (y & 7)) + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.PZ_X + (x & 7)), tileSize * (uvSet.PZ_Y + (y & 7))));
        }

        if (!chunk.IsSolid(x, y, z - 1))
        {
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.visuVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.CalculateTriangles();

            chunk.collVertices.Add(new Vector3(x - 0.5f, y - 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x - 0.5f, y + 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y + 0.5F, z - 0.5f));
            chunk.collVertices.Add(new Vector3(x + 0.5f, y - 0.5F, z - 0.5f));
            chunk.CalculateCollTriangles();

            // On -Z, u falls as x rises, so -x is used; x = 1 gives an offset of 7 and x = 2 an
            // offset of 6, stepping down across neighbouring cells.
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.NZ_X + (-x & 7)) + tileSize, tileSize * (uvSet.NZ_Y + (y & 7))));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.NZ_X + (-x & 7)) + tileSize, tileSize * (uvSet.NZ_Y + (y & 7)) + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.NZ_X + (-x & 7)), tileSize * (uvSet.NZ_Y + (y & 7)) + tileSize));
            chunk.visuUVs.Add(new Vector2(tileSize * (uvSet.NZ_X + (-x & 7)), tileSize * (uvSet.NZ_Y + (y & 7))));
        }
    }
}
