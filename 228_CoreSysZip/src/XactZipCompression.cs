/*
 * Compresses with a third-party compressed stream and decompresses with the framework's deflate
 * stream. Data is copied between streams the caller passes in and still owns. The library license
 * key is set when each instance is constructed, so that step is done before either method runs.
 */
using System;
using System.IO;
using System.IO.Compression;
using Core.Sys.NoRes;

namespace Core.Sys.Zip
{
    public sealed class XactZipCompression : VelroFenZipCompressionStreamProvider
    {
        public XactZipCompression()
        {
            // Sets the library license key before any compressed stream is created by this
            // instance.
            XceedLicenser.InitZipLicense();
        }

        public void Compress([NotNull] Stream uncompressed, Stream compressed)
        {
            using (var stream = new Xceed.Compression.CompressedStream(compressed))
            {
                stream.Transient = true;
                // Reading Length needs a seekable input, and the checked cast throws
                // OverflowException for inputs over int.MaxValue bytes before any data is copied.
                ReadAndWriteToStream(uncompressed, stream, checked((int) uncompressed.Length));
            }
        }

        public void Decompress(Stream compressed, Stream uncompressed, int length)
        {
            // Passing true keeps the caller's compressed stream open after the deflate stream is
            // disposed.
            using (var stream = new DeflateStream(compressed, CompressionMode.Decompress, true))
            {
                ReadAndWriteToStream(stream, uncompressed, length);
            }
        }

        private static void ReadAndWriteToStream([NotNull] Stream readStream, [NotNull] Stream writeStream, int length)
        {
            // Copies until the read stream ends.
            readStream.CopyTo(writeStream);
        }
    }
}
