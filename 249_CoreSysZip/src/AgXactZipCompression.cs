using System.IO;
using Core.Sys.NoRes;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace Core.Sys.Zip
{
    /// <summary>
    /// The compression XactZip stores its entries with: raw deflate (zip method 8, no zlib header
    /// or trailer), through SharpZipLib.
    /// </summary>
    internal sealed class AgXactZipCompression : VelroFenZipCompressionStreamProvider
    {
        public void Compress([NotNull] Stream uncompressed, Stream compressed)
        {
            using (var writer = new DeflaterOutputStream(compressed, new Deflater(Deflater.DEFAULT_COMPRESSION, true)))
            {
                // The caller's stream stays open; disposing the writer only finishes the deflate data.
                writer.IsStreamOwner = false;
                uncompressed.CopyTo(writer);
            }
        }

        public void Decompress(Stream compressed, Stream uncompressed, int length)
        {
            using (var reader = new InflaterInputStream(compressed, new Inflater(true)))
            {
                reader.IsStreamOwner = false;
                // At most length bytes are written, the entry's uncompressed size.
                byte[] buffer = new byte[4096];
                int remaining = length;
                int read;
                while (remaining > 0 && (read = reader.Read(buffer, 0, System.Math.Min(buffer.Length, remaining))) > 0)
                {
                    uncompressed.Write(buffer, 0, read);
                    remaining -= read;
                }
            }
        }
    }
}
