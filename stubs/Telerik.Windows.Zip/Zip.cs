// Stand-in for Telerik.Windows.Zip: the code uses it only as a stream compressor for strings,
// so the streams compress and decompress for real with System.IO.Compression's deflate.
using System.IO;
using System.IO.Compression;

namespace Telerik.Windows.Zip
{
    public enum ZipCompression
    {
        Default
    }

    /// <summary>Compresses what is written to it into the base stream; Flush makes it readable.</summary>
    public class ZipOutputStream : DeflateStream
    {
        public ZipOutputStream(Stream baseStream, ZipCompression method)
            : base(baseStream, CompressionLevel.Optimal, true)
        {
        }
    }

    /// <summary>Reads the base stream's compressed content back.</summary>
    public class ZipInputStream : DeflateStream
    {
        public ZipInputStream(Stream baseStream)
            : base(baseStream, CompressionMode.Decompress, true)
        {
        }
    }
}
