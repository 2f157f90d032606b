/*
 * A block with no chunk geometry: while its chunk is built it is shown by an instance of the prefab
 * registered for its id in prefabs (the scene fills it), and the instance goes when the block goes.
 */
using System.Collections.Generic;
using UnityEngine;
using Torlelix.Core;

public class EntityBlockBase : BlockData
{
    public static Dictionary<ushort, GameObject> prefabs = new Dictionary<ushort, GameObject>();

    public override ushort Id { get { return BlockId.UnknownEntityBlock; } }

    public override void Draw(Chunk chunk, int x, int y, int z)
    {
        chunk.AddEntity(x, y, z, Id);
    }
}
