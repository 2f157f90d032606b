/*
 * The client's block store over the loaded chunks, in world ("offset") coordinates. Edits change
 * a block, rebuild the chunks that show it and, when local, tell the server.
 */
using System.Collections.Generic;
using UnityEngine;
using BlitzBit;
using Torlelix.Collections;

namespace Torlelix.Core
{
    public static class World
    {
        /// <summary>
        /// Keyed by chunk coordinates, that is block coordinates shifted right by 4.
        /// </summary>
        public static Dictionary<(int X, int Y, int Z), Chunk> chunks = new Dictionary<(int X, int Y, int Z), Chunk>();
        public static readonly BlockMap data = new BlockMap();

        public static Chunk GetChunk(int x, int y, int z)
        {
            Chunk chunk;
            // The arithmetic shift floors, so block -1 falls in chunk -1, where Index puts it at
            // 15.
            chunks.TryGetValue((x >> 4, y >> 4, z >> 4), out chunk);
            return chunk;
        }

        /// <summary>
        /// Takes chunk coordinates, not block coordinates as GetChunk does, and uses the given
        /// array as the chunk's store; setting built to false only flags the chunk, nothing here
        /// rebuilds it.
        /// </summary>
        public static void SetChunk(int x, int y, int z, ushort[] blocks)
        {
            Chunk chunk;
            if (!chunks.TryGetValue((x, y, z), out chunk))
                chunks[(x, y, z)] = chunk = new Chunk(x, y, z);
            chunk.blocks = blocks;
            chunk.built = false;

            // A neighbour built before this chunk arrived drew faces against it: it is built again.
            foreach (var near in new[] { (x + 1, y, z), (x - 1, y, z), (x, y + 1, z), (x, y - 1, z), (x, y, z + 1), (x, y, z - 1) })
                if (chunks.TryGetValue(near, out chunk))
                    chunk.built = false;
        }

        public static void RemoveChunk((int X, int Y, int Z) position)
        {
            chunks[position].Destroy();
            chunks.Remove(position);
        }

        public static bool PositionIsLoaded(int x, int y, int z)
        {
            return GetChunk(x, y, z) != null;
        }

        public static bool PositionIsRendered(int x, int y, int z)
        {
            Chunk chunk = GetChunk(x, y, z);
            return chunk != null && chunk.built;
        }

        /// <summary>
        /// EditBlock and ToggleBlock differ only in the packet id sent, 3 or 4; both send even when
        /// SetBlock dropped the change because the chunk is not loaded.
        /// </summary>
        public static void EditBlock(int x, int y, int z, ushort id)
        {
            SetBlock(x, y, z, id);
            Send(3, x, y, z, id);
        }

        public static void ToggleBlock(int x, int y, int z, ushort id)
        {
            SetBlock(x, y, z, id);
            Send(4, x, y, z, id);
        }

        public static void EditBlockRemote(int x, int y, int z, ushort id)
        {
            // Read before SetBlock so a removal can still play the effect of the block that was
            // there; replacing air with air plays nothing.
            ushort old = data[x, y, z];
            SetBlock(x, y, z, id);
            if (id != 0)
                EffectManager.PlayPlaceEffect(new Vector3(x, y, z), id, false);
            else if (old != 0)
                EffectManager.PlayBreakEffect(new Vector3(x, y, z), old, false);
        }

        public static void ToggleBlockRemote(int x, int y, int z, ushort id)
        {
            SetBlock(x, y, z, id);
        }

        public static void Clear()
        {
            foreach (Chunk chunk in chunks.Values)
                chunk.Destroy();
            chunks.Clear();
        }

        static void SetBlock(int x, int y, int z, ushort id)
        {
            Chunk chunk = GetChunk(x, y, z);
            if (chunk == null)
                return;
            chunk.blocks[Chunk.Index(x, y, z)] = id;

            // A block on a chunk's face also shows in the neighbour across that face.
            Rebuild(x, y, z);
            // x = 16 has x & 15 = 0 and rebuilds the chunk holding x = 15; x = -1 gives 15 and
            // rebuilds the chunk holding x = 0; an interior x rebuilds nothing more.
            if ((x & 15) == 0) Rebuild(x - 1, y, z); else if ((x & 15) == 15) Rebuild(x + 1, y, z);
            if ((y & 15) == 0) Rebuild(x, y - 1, z); else if ((y & 15) == 15) Rebuild(x, y + 1, z);
            if ((z & 15) == 0) Rebuild(x, y, z - 1); else if ((z & 15) == 15) Rebuild(x, y, z + 1);
        }

        static void Rebuild(int x, int y, int z)
        {
            Chunk chunk = GetChunk(x, y, z);
            // Chunks not built yet are left alone; they draw the new block when first built.
            if (chunk != null && chunk.built)
                chunk.Build();
        }

        static void Send(int packetId, int x, int y, int z, ushort id)
        {
            BlitPacket p = new BlitPacket();
            // Payload: three ints x, y, z, then the ushort id.
            p.Append(x);
            p.Append(y);
            p.Append(z);
            p.Append(id);
            Network.tcpClient.Send(packetId, p.ToArray());
        }
    }
}
