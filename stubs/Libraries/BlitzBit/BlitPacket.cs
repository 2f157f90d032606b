// Stand-in for the BlitzBit library's packet: the same little-endian writer and reader as the BufferSharp stand-in.
namespace BlitzBit
{
    public class BlitPacket : BufferSharp.BufferBuilder
    {
        public BlitPacket() { }

        public BlitPacket(byte[] data) : base(data) { }
    }
}
