// Stand-in for the Bratevan.Compression library: gzip of whole byte arrays through System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace Bratevan.Compression
{
    public static class GZipCompression
    {
        public static byte[] Compress(byte[] data)
        {
            var output = new MemoryStream();
            using (var gzip = new GZipStream(output, CompressionLevel.Fastest)) gzip.Write(data, 0, data.Length);
            return output.ToArray();
        }

        public static byte[] Decompress(byte[] data)
        {
            var output = new MemoryStream();
            using (var gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress)) gzip.CopyTo(output);
            return output.ToArray();
        }
    }
}
