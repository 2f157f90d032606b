/*
 * Packet 6 carries a chunk: its x, y, z and the gzip of its 16*16*16 ushort ids, x fastest, then
 * z, then y. Start registers the handler, which stores the chunk in the world.
 */
using BlitzBit;
using Bratevan.Compression;
using Torlelix.Core;

public static class ChunkStream
{
    public static void Start()
    {
        Network.tcpClient.AddPacket(6, (e) =>
        {
            BlitPacket p = new BlitPacket(e);
            int x = p.GetInt32();
            int y = p.GetInt32();
            int z = p.GetInt32();
            ushort[] blocks = new ushort[4096];
            System.Buffer.BlockCopy(GZipCompression.Decompress(p.GetByteArray()), 0, blocks, 0, 8192);
            World.SetChunk(x, y, z, blocks);
        });
    }
}
