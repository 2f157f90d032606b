/*
 * The queue of chunk positions still to request and the cache of those already asked for.
 * ChunkStreamFeed sends one queued position per frame; CubicChunkLoader refills the queue.
 */
using System.Collections.Generic;

namespace Torlelix.ChunkLoading
{
    public static class ChunkFetcher
    {
        public static HashSet<(int X, int Y, int Z)> cache = new HashSet<(int X, int Y, int Z)>();
        static Queue<(int X, int Y, int Z)> queue = new Queue<(int X, int Y, int Z)>();

        public static void ClearCache()
        {
            cache.Clear();
            queue.Clear();
        }

        public static int FetchQueueCount()
        {
            return queue.Count;
        }

        public static (int X, int Y, int Z) PopFetchQueue()
        {
            var position = queue.Dequeue();
            cache.Add(position);
            return position;
        }

        /// <summary>
        /// Replaces the queue with the given positions, in order, that were not asked for yet.
        /// </summary>
        public static void Fetch(List<(int X, int Y, int Z)> positions)
        {
            queue.Clear();
            foreach (var position in positions)
                if (!cache.Contains(position))
                    queue.Enqueue(position);
        }
    }
}
