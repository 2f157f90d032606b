/*
 * One 16x16x16 block of the world. Blocks are stored x fastest, then z, then y. Build asks every
 * block to Draw itself into the lists and turns them into the visual, collision and liquid meshes.
 */
using System.Collections.Generic;
using UnityEngine;
using Torlelix.Data.Blocks;
using Torlelix.FloatingOrigin;

namespace Torlelix.Core
{
    public class Chunk
    {
        public readonly int X, Y, Z;
        /// <summary>
        /// 4096 = 16^3 ids, one per cell, in the order Index gives; 0 is air, which Build skips.
        /// </summary>
        public ushort[] blocks = new ushort[4096];
        public bool built;
        public GameObject gameObject;

        /// <summary>
        /// Public so the meshing code called from each block's Draw can append vertices and UVs
        /// directly; the Calculate methods below expect a quad's four vertices to be appended
        /// first.
        /// </summary>
        public List<Vector3> visuVertices = new List<Vector3>(), collVertices = new List<Vector3>(), fadeVertices = new List<Vector3>();
        public List<Vector2> visuUVs = new List<Vector2>(), fadeUVs = new List<Vector2>();
        List<int> visuTriangles = new List<int>(), collTriangles = new List<int>(), fadeTriangles = new List<int>();

        /// <summary>
        /// False for a chunk made with the parameterless constructor, as SVBaseMeshing does, so
        /// reads outside 0..15 give air instead of reaching World.
        /// </summary>
        bool inWorld;
        Mesh visuMesh, collMesh, fadeMesh;
        MeshFilter visuFilter, fadeFilter;
        MeshCollider meshCollider;
        Dictionary<int, GameObject> entities = new Dictionary<int, GameObject>();
        HashSet<int> drawnEntities = new HashSet<int>();

        public Chunk() { }

        public Chunk(int x, int y, int z)
        {
            X = x; Y = y; Z = z;
            inWorld = true;
        }

        public static int Index(int x, int y, int z)
        {
            // Keeps only the low four bits of each coordinate, so world coordinates work too: (17,
            // 2, 3) gives 1 + 3*16 + 2*256 = 561, and -1 becomes 15.
            return (x & 15) + ((z & 15) << 4) + ((y & 15) << 8);
        }

        ushort Get(int x, int y, int z)
        {
            // True only when all three are in 0..15; a negative value or one of 16 or more has
            // higher bits set and goes to World instead.
            if (((x | y | z) & ~15) == 0)
                return blocks[Index(x, y, z)];
            // Turns a local offset into world coordinates: in chunk X = 2, x = -1 reads world x
            // 31.
            return inWorld ? World.data[X * 16 + x, Y * 16 + y, Z * 16 + z] : (ushort)0;
        }

        public bool IsSolid(int x, int y, int z)
        {
            return Argosy.Get(Get(x, y, z)).Solid;
        }

        public bool IsId(int x, int y, int z, ushort id)
        {
            return Get(x, y, z) == id;
        }

        public void CalculateTriangles() { AddQuad(visuTriangles, visuVertices.Count); }
        public void CalculateCollTriangles() { AddQuad(collTriangles, collVertices.Count); }
        public void CalculateFadeTriangles() { AddQuad(fadeTriangles, fadeVertices.Count); }

        static void AddQuad(List<int> triangles, int count)
        {
            // Indexes the last four vertices of the list as two triangles, (0,1,2) and (0,2,3) of
            // that quad.
            triangles.Add(count - 4);
            triangles.Add(count - 3);
            triangles.Add(count - 2);
            triangles.Add(count - 4);
            triangles.Add(count - 2);
            triangles.Add(count - 1);
        }

        public void Build()
        {
            if (gameObject == null)
                Create();

            visuVertices.Clear(); visuUVs.Clear(); visuTriangles.Clear();
            collVertices.Clear(); collTriangles.Clear();
            fadeVertices.Clear(); fadeUVs.Clear(); fadeTriangles.Clear();
            drawnEntities.Clear();

            // Unpacks i the inverse way of Index: i = 561 gives x 1, y 2, z 3.
            for (int i = 0; i < 4096; i++)
                if (blocks[i] != 0)
                    Argosy.Get(blocks[i]).Draw(this, i & 15, i >> 8, (i >> 4) & 15);

            // Entities that no Draw call registered in this pass are destroyed; the keys are
            // copied first because the dictionary is changed inside the loop.
            foreach (int key in new List<int>(entities.Keys))
            {
                if (drawnEntities.Contains(key))
                    continue;
                Object.Destroy(entities[key]);
                entities.Remove(key);
            }

            visuFilter.mesh = Fill(visuMesh, visuVertices, visuUVs, visuTriangles);
            meshCollider.sharedMesh = Fill(collMesh, collVertices, null, collTriangles);
            fadeFilter.mesh = Fill(fadeMesh, fadeVertices, fadeUVs, fadeTriangles);
            built = true;
        }

        /// <summary>
        /// Called by an entity block's Draw: keeps one instance of the prefab registered for its id.
        /// </summary>
        public void AddEntity(int x, int y, int z, ushort id)
        {
            // One key per block id and cell: id 7 at cell 561 gives 7*4096 + 561 = 29233, so a
            // cell that changes id gets a new instance and Build drops the old one.
            int key = id * 4096 + Index(x, y, z);
            GameObject prefab;
            // Marked before the checks so an instance that already exists survives the cleanup in
            // Build.
            drawnEntities.Add(key);
            if (entities.ContainsKey(key) || !EntityBlockBase.prefabs.TryGetValue(id, out prefab))
                return;

            GameObject entity = Object.Instantiate(prefab, gameObject.transform.position + new Vector3(x, y, z), Quaternion.identity);
            entity.transform.SetParent(gameObject.transform);
            entities[key] = entity;
        }

        public void Fill(Mesh mesh)
        {
            Fill(mesh, visuVertices, visuUVs, visuTriangles);
        }

        static Mesh Fill(Mesh mesh, List<Vector3> vertices, List<Vector2> uvs, List<int> triangles)
        {
            // Cleared first so the new vertex array is not checked against the previous triangles.
            mesh.Clear();
            mesh.vertices = vertices.ToArray();
            if (uvs != null)
                mesh.uv = uvs.ToArray();
            mesh.triangles = triangles.ToArray();
            mesh.RecalculateNormals();
            return mesh;
        }

        void Create()
        {
            gameObject = new GameObject("Chunk " + X + " " + Y + " " + Z);
            // Placed through Origin, so a chunk created after a shift lines up with those already
            // moved by it.
            gameObject.transform.position = Origin.OffsetToUnity(new Vector3(X * 16, Y * 16, Z * 16));
            visuFilter = gameObject.AddComponent<MeshFilter>();
            gameObject.AddComponent<MeshRenderer>().material = CubicChunkLoader.instance.material;
            meshCollider = gameObject.AddComponent<MeshCollider>();

            GameObject liquid = new GameObject("Liquid");
            liquid.transform.position = gameObject.transform.position;
            liquid.transform.SetParent(gameObject.transform);
            fadeFilter = liquid.AddComponent<MeshFilter>();
            liquid.AddComponent<MeshRenderer>().material = CubicChunkLoader.instance.liquidMaterial;

            visuMesh = new Mesh();
            collMesh = new Mesh();
            fadeMesh = new Mesh();
        }

        public void Destroy()
        {
            if (gameObject != null)
                Object.Destroy(gameObject);
        }
    }
}

namespace Torlelix.Chunks { }
