// Stand-in for the BlitzBit library's packet: a little-endian binary writer and reader with one cursor.
using System;
using System.Collections.Generic;
using System.Text;

namespace BlitzBit
{
    public class BlitPacket
    {
        List<byte> buffer = new List<byte>();
        byte[] data;
        int position;

        public BlitPacket() { }

        public BlitPacket(byte[] data)
        {
            this.data = data;
        }

        public void Append(ushort value) { buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Append(int value) { buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Append(ulong value) { buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Append(float value) { buffer.AddRange(BitConverter.GetBytes(value)); }
        public void Append(string value) { Append(Encoding.UTF8.GetBytes(value ?? "")); }

        public void Append(byte[] value)
        {
            value ??= new byte[0];
            Append(value.Length);
            buffer.AddRange(value);
        }

        public ushort GetUInt16() { return BitConverter.ToUInt16(Take(2)); }
        public int GetInt32() { return BitConverter.ToInt32(Take(4)); }
        public ulong GetUInt64() { return BitConverter.ToUInt64(Take(8)); }
        public float GetSingle() { return BitConverter.ToSingle(Take(4)); }
        public string GetString() { return Encoding.UTF8.GetString(GetByteArray()); }
        public byte[] GetByteArray() { return Take(GetInt32()).ToArray(); }

        public byte[] ToArray() { return data ?? buffer.ToArray(); }

        ReadOnlySpan<byte> Take(int count)
        {
            if (count < 0 || position + count > data.Length) throw new IndexOutOfRangeException("Read past the end of the buffer");
            position += count;
            return new ReadOnlySpan<byte>(data, position - count, count);
        }
    }
}
