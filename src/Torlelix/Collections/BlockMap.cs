/*
 * The type of World.data: reads a block id at world coordinates, 0 where no chunk is loaded.
 */
using Torlelix.Core;

namespace Torlelix.Collections
{
    public class BlockMap
    {
        public ushort this[int x, int y, int z]
        {
            get
            {
                Chunk chunk = World.GetChunk(x, y, z);
                return chunk == null ? (ushort)0 : chunk.blocks[Chunk.Index(x, y, z)];
            }
        }
    }
}
