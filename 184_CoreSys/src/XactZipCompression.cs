/*
 * Compresses with Xceed's CompressedStream and decompresses with the framework's DeflateStream.
 * The constructor sets the library license first, and both directions copy through one stream
 * helper.
 */
namespace Core.Sys
{
    using System.IO;
    using System.IO.Compression;
    using JetBrains.Annotations;
    using Xceed.Compression;

    /// <summary>
    /// An implementation of <see cref="VelroFenZipCompressionStreamProvider"/> that uses Xceed for zip compression.
    /// </summary>
    internal sealed class XactZipCompression : VelroFenZipCompressionStreamProvider
    {
        internal XactZipCompression()
        {
            XceedLicenser.InitZipLicense();
        }

        public void Compress([NotNull] Stream uncompressed, Stream compressed)
        {
            using (var writer = new CompressedStream(compressed))
            {
                writer.Transient = true;
                // Reads the stream's Length, so uncompressed must support seeking; Transient is
                // set on the writer before anything is written to it.
                ReadAndWriteToStream(uncompressed, writer, (int)uncompressed.Length);
            }
        }

        public void Decompress(Stream compressed, Stream uncompressed, int length)
        {
            // leaveOpen keeps the caller's compressed stream open after the DeflateStream is
            // disposed.
            using (var compressedZip = new DeflateStream(compressed, CompressionMode.Decompress, leaveOpen: true))
            {
                ReadAndWriteToStream(compressedZip, uncompressed, length);
            }
        }

        private static void ReadAndWriteToStream([NotNull] Stream readStream, [NotNull] Stream writeStream, int length)
        {
            // Copies until readStream ends; the length argument does not limit the copy.
            readStream.CopyTo(writeStream);
        }
    }
}
