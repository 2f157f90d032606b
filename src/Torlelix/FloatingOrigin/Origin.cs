/*
 * Floating origin: worldX/Y/Z is the whole-chunk shift between engine space and world space
 * (world = engine - shift). Past 512 blocks from the engine's origin the player, the chunks and
 * every SyncToOrigin object are moved back by whole chunks.
 */
using UnityEngine;
using Torlelix.Core;

namespace Torlelix.FloatingOrigin
{
    public static class Origin
    {
        public static int worldX, worldY, worldZ;

        public static Vector3 UnityToOffset(Vector3 unityPosition)
        {
            return unityPosition - new Vector3(worldX, worldY, worldZ);
        }

        public static Vector3 OffsetToUnity(Vector3 offsetPosition)
        {
            return offsetPosition + new Vector3(worldX, worldY, worldZ);
        }

        public static void ReturnToOrigin()
        {
            Shift(-worldX, -worldY, -worldZ);
        }

        public static void Recenter()
        {
            Vector3 position = PlayerRef.transform.position;
            Shift(Back(position.x), Back(position.y), Back(position.z));
        }

        static int Back(float position)
        {
            return System.Math.Abs(position) > 512 ? -Mathf.RoundToInt(position / 16) * 16 : 0;
        }

        static void Shift(int x, int y, int z)
        {
            if (x == 0 && y == 0 && z == 0)
                return;

            worldX += x;
            worldY += y;
            worldZ += z;

            Vector3 shift = new Vector3(x, y, z);
            PlayerRef.transform.position += shift;
            foreach (Chunk chunk in World.chunks.Values)
                if (chunk.gameObject != null)
                    chunk.gameObject.transform.position += shift;
            foreach (SyncToOrigin synced in SyncToOrigin.all)
                synced.transform.position += shift;
        }
    }
}
