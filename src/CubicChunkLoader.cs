/*
 * Keeps the chunks within renderDistance (in chunks) of the player requested and built, nearest
 * first and a few builds per frame, and drops those that fall beyond it.
 */
using System.Collections.Generic;
using UnityEngine;
using Torlelix.Core;
using Torlelix.ChunkLoading;
using Torlelix.FloatingOrigin;

public class CubicChunkLoader : MonoBehaviour
{
    public static CubicChunkLoader instance;

    public int renderDistance = 4;
    public Material material;
    public Material liquidMaterial;

    /// <summary>
    /// Caps the Build calls in one Update, so a burst of newly arrived chunks is built over several
    /// frames.
    /// </summary>
    const int buildsPerFrame = 4;
    /// <summary>
    /// Offsets from the centre chunk that lie inside the sphere, nearest first, so requests and
    /// builds both start next to the player.
    /// </summary>
    List<(int X, int Y, int Z)> positions = new List<(int X, int Y, int Z)>();
    (int X, int Y, int Z) center;
    bool planned;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        GenerateChunkPositions();
    }

    public void GenerateChunkPositions()
    {
        positions.Clear();
        // For example, renderDistance 1 keeps only the 7 offsets with x²+y²+z² ≤ 1: the centre and
        // its six face neighbours.
        for (int x = -renderDistance; x <= renderDistance; x++)
            for (int y = -renderDistance; y <= renderDistance; y++)
                for (int z = -renderDistance; z <= renderDistance; z++)
                    if (x * x + y * y + z * z <= renderDistance * renderDistance)
                        positions.Add((x, y, z));
        positions.Sort((a, b) => (a.X * a.X + a.Y * a.Y + a.Z * a.Z).CompareTo(b.X * b.X + b.Y * b.Y + b.Z * b.Z));
        // Forces Plan on the next Update, so a changed renderDistance is requested and pruned with
        // the new list.
        planned = false;
    }

    void Update()
    {
        Origin.Recenter();

        Vector3 player = Origin.UnityToOffset(PlayerRef.transform.position);
        // The arithmetic shift floors, so it turns block coordinates into chunk coordinates on
        // both sides of zero: 15 gives 0, 16 gives 1, and -1 gives -1.
        var current = (Mathf.RoundToInt(player.x) >> 4, Mathf.RoundToInt(player.y) >> 4, Mathf.RoundToInt(player.z) >> 4);
        if (!planned || current != center)
            Plan(current);

        int builds = 0;
        foreach (var offset in positions)
        {
            Chunk chunk;
            var position = (center.X + offset.X, center.Y + offset.Y, center.Z + offset.Z);
            if (World.chunks.TryGetValue(position, out chunk) && !chunk.built && Ready(position))
            {
                chunk.Build();
                if (++builds == buildsPerFrame)
                    break;
            }
        }
    }

    void Plan((int X, int Y, int Z) current)
    {
        center = current;
        planned = true;

        // The keys are copied first, so RemoveChunk does not change the collection being
        // enumerated.
        foreach (var position in new List<(int X, int Y, int Z)>(World.chunks.Keys))
            if (Beyond(position, renderDistance + 1))
                World.RemoveChunk(position);
        ChunkFetcher.cache.RemoveWhere(position => Beyond(position, renderDistance + 1));

        var wanted = new List<(int X, int Y, int Z)>();
        foreach (var offset in positions)
            wanted.Add((center.X + offset.X, center.Y + offset.Y, center.Z + offset.Z));
        ChunkFetcher.Fetch(wanted);
    }

    // A chunk is built once every neighbour within renderDistance has arrived, so its faces against them are right.
    bool Ready((int X, int Y, int Z) p)
    {
        return Arrived((p.X + 1, p.Y, p.Z)) && Arrived((p.X - 1, p.Y, p.Z)) && Arrived((p.X, p.Y + 1, p.Z))
            && Arrived((p.X, p.Y - 1, p.Z)) && Arrived((p.X, p.Y, p.Z + 1)) && Arrived((p.X, p.Y, p.Z - 1));
    }

    bool Arrived((int X, int Y, int Z) position)
    {
        // Positions past renderDistance count as arrived because they are never requested; without
        // this, chunks on the sphere's edge would never become Ready.
        return World.chunks.ContainsKey(position) || Beyond(position, renderDistance);
    }

    bool Beyond((int X, int Y, int Z) position, int distance)
    {
        int x = position.X - center.X, y = position.Y - center.Y, z = position.Z - center.Z;
        // This compares squares and so avoids a root: with distance 4, offset (4,1,0) gives 17 >
        // 16 and counts as beyond.
        return x * x + y * y + z * z > distance * distance;
    }
}
