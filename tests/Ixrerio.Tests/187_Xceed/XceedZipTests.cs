/*
 * Exercises the zip reading and compression code below its licence check. The central directory of
 * a small encrypted archive is parsed as the handler classes do, and an entry is decrypted,
 * inflated and CRC-checked through stacked streams. The managed deflate engine compresses a large
 * buffer and inflates it in pieces. Other tests cover header parsing edge cases and the window and
 * search helpers, and check that the licensed classes throw LicenseException for keys that do not
 * validate. ReadCentralDirectory and OpenRawEntry share one MemoryStream and BinaryReader per test
 * and seek to absolute offsets before reading, so one call does not depend on where the previous
 * one left the stream.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using FenraTor;
using Xceed.Compression;
using Xceed.Compression.CompressionEngine.Managed;
using Xceed.FileSystem;
using Xceed.Utils.Streams;
using Xunit;
using CompressionLevel = Xceed.Compression.CompressionLevel;
using ZipArchive = FenraTor.ZipArchive;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The zip classes check a licence key first (every file-system item, compressor and zipped
    /// item), and the tree holds no key: these tests follow the zip job in the parts that run
    /// below that check, and check that the check refuses.
    /// </summary>
    public class XceedZipTests
    {
        // Made with Info-ZIP: "zip -P secret enc.zip a.txt dir/b.txt", both files dated
        // 2020-01-02 03:04:06. a.txt is "123456789" (stored), dir/b.txt is deflated; both are
        // encrypted and followed by a data descriptor.
        private static readonly byte[] EncryptedZip = Convert.FromBase64String(
            "UEsDBAoACQAAAIMYIlAmOfTLFQAAAAkAAAAFABwAYS50eHRVVAkAA6ZdDV6mXQ1edXgLAAEEAAAAAAQAAAAA+D1uBqRJZKwozq9G2O0BXFdT+YNJ" +
            "UEsHCCY59MsVAAAACQAAAFBLAwQUAAkACACDGCJQekR33CQAAAAzAAAACQAcAGRpci9iLnR4dFVUCQADpl0NXqZdDV51eAsAAQQAAAAABAAAAADZ" +
            "GfHjQc4WK/mZUR35jjET6w8VvS4w2d43ydw63bbFckPDvXdQSwcIekR33CQAAAAzAAAAUEsBAh4DCgAJAAAAgxgiUCY59MsVAAAACQAAAAUAGAAA" +
            "AAAAAQAAAKSBAAAAAGEudHh0VVQFAAOmXQ1edXgLAAEEAAAAAAQAAAAAUEsBAh4DFAAJAAgAgxgiUHpEd9wkAAAAMwAAAAkAGAAAAAAAAQAAAKSB" +
            "ZAAAAGRpci9iLnR4dFVUBQADpl0NXnV4CwABBAAAAAAEAAAAAFBLBQYAAAAAAgACAJoAAADbAAAAAAA=");

        /// <summary>
        /// The plain text expected from dir/b.txt; its length is the uncompressed size asserted in
        /// the header test.
        /// </summary>
        private const string BText = "Hello zip world, hello zip world, hello zip world!\n";

        /// <summary>
        /// Entry names come back with the platform separator and a leading separator, so expected
        /// names are built from this.
        /// </summary>
        private static readonly string Sep = Path.DirectorySeparatorChar.ToString();

        /// <summary>
        /// Reads the end header and the central headers the way ZipHandler does.
        /// </summary>
        private static CentralHeader[] ReadCentralDirectory(Stream stream, BinaryReader reader, out EndHeader end)
        {
            // The end header lies at the end of the file, so the search starts there and runs
            // backwards for the end-of-central-directory signature; EndHeader then reads its
            // fields from where the search left the stream.
            stream.Seek(0, SeekOrigin.End);
            Assert.True(new StreamSearcher(stream).ReverseFind(0x06054b50));
            end = new EndHeader(reader);

            // The end header gives the central directory's offset and entry count; each central
            // header starts with its signature, which is checked before the constructor reads the
            // fields.
            stream.Seek(end.CentralDirectoryOffset, SeekOrigin.Begin);
            var headers = new CentralHeader[end.CentralHeadersTotal];
            for (int i = 0; i < headers.Length; i++)
            {
                Assert.Equal(CentralHeader.Signature, reader.ReadUInt32());
                headers[i] = new CentralHeader(reader);
            }
            return headers;
        }

        [Fact]
        public void ReadsTheHeaderFieldsOfAZipFile()
        {
            var stream = new MemoryStream(EncryptedZip);
            var reader = new BinaryReader(stream);

            CentralHeader[] headers = ReadCentralDirectory(stream, reader, out EndHeader end);

            Assert.Equal(2, end.CentralHeadersTotal);
            Assert.Equal(0, end.DiskNumber);
            // The central directory offset recorded in the end header, which ReadCentralDirectory
            // seeks to.
            Assert.Equal(0xDBu, end.CentralDirectoryOffset);

            CentralHeader a = headers[0], b = headers[1];
            Assert.Equal(Sep + "a.txt", a.FileName);
            Assert.Equal(CompressionMethod.Stored, a.CompressionMethod);
            Assert.Equal(CompressionLevel.None, a.CompressionLevel);
            // 0xCBF43926 is the standard CRC-32 check value of the nine bytes 123456789.
            Assert.Equal(0xCBF43926u, a.Crc32);
            Assert.Equal(9u, a.UncompressedSize);
            // Traditional zip encryption puts a 12-byte header before the data, so the stored
            // entry's compressed size is its 9 bytes plus 12.
            Assert.Equal(9u + 12u, a.CompressedSize);
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 6), a.LastModifiedDateTime);
            Assert.True(a.Encrypted);
            Assert.True(a.HasDescriptorHeader);

            Assert.Equal(Sep + "dir" + Sep + "b.txt", b.FileName);
            Assert.Equal(CompressionMethod.Deflated, b.CompressionMethod);
            // A deflated entry's level is read from the general-purpose flag bits, which give
            // Normal here (see the flag-bits theory below).
            Assert.Equal(CompressionLevel.Normal, b.CompressionLevel);
            Assert.Equal((uint)BText.Length, b.UncompressedSize);
            Assert.False(b.IsFolder);

            // The local header must agree with the central one (ZipItemHandler checks it on read).
            stream.Seek(b.LocalHeaderOffset, SeekOrigin.Begin);
            Assert.Equal(LocalHeader.Signature, reader.ReadUInt32());
            Assert.True(b.IsSameAsLocalHeader(new LocalHeader(reader)));
        }

        /// <summary>
        /// The raw data of an entry, after its local header, as ZipItemHandler.OpenRawRead leaves it.
        /// </summary>
        private static Stream OpenRawEntry(CentralHeader header, Stream stream, BinaryReader reader)
        {
            // Skips the signature and the local header so the stream stands at the first data
            // byte, then wraps exactly CompressedSize bytes from there so readers above cannot run
            // into the next entry.
            stream.Seek(header.LocalHeaderOffset, SeekOrigin.Begin);
            Assert.Equal(LocalHeader.Signature, reader.ReadUInt32());
            // The LocalHeader is built only to move the reader past the header.
            new LocalHeader(reader);
            return new WindowStream(stream, stream.Position, header.CompressedSize);
        }

        [Fact]
        public void UnzipsAPasswordProtectedEntryAndChecksItsCrc()
        {
            var stream = new MemoryStream(EncryptedZip);
            var reader = new BinaryReader(stream);
            CentralHeader b = ReadCentralDirectory(stream, reader, out _)[1];

            // The chain ZipItemHandler.OpenRead builds: decryption (seeded with the time, as the
            // entry has a data descriptor), inflating, and the CRC-32 check against the header.
            var decrypted = new ZCryptStream(OpenRawEntry(b, stream, reader), "secret", b.OriginalLastModifiedTime, false);
            // ChecksumStream compares the CRC-32 of the bytes passing through it with the value
            // from the header; a mismatch comes out as an IOException.
            var checkedData = new ChecksumStream(new DeflateStream(decrypted, CompressionMode.Decompress), ChecksumType.CRC32, (int)b.Crc32);

            Assert.Equal(BText, new StreamReader(checkedData, Encoding.ASCII).ReadToEnd());
        }

        [Fact]
        public void TheCompressionEngineRoundTripsData()
        {
            // The phrase is 32 bytes long, so the input is 128,000 bytes of repeated text, and the
            // compressed result must come to under 12,800 bytes.
            byte[] data = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("compress me, then give me back. ", 4000)));

            // Deflate the way ManagedDeflateCompressor drives the engine: raw deflate, one call
            // with all the data, then Z_FINISH until the end of the stream.
            var deflate = new z_stream_s();
            // Level 6, method 8 (deflate), window bits -15 for raw deflate with no zlib header or
            // trailer, and memory level 8, as zlib defines these arguments.
            Assert.Equal(ReturnCode.Z_OK, XZLib.DeflateInit2(deflate, 6, 8, -15, 8, CompressionStrategy.Z_DEFAULT_STRATEGY));
            var compressed = new MemoryStream();
            var window = new byte[1000];
            // All the input is handed over once; only the output window is refilled on each pass.
            deflate.next_in = data;
            deflate.avail_in = (uint)data.Length;
            ReturnCode code;
            do
            {
                // Each pass resets the 1000-byte output window, and the bytes produced are the
                // window length minus avail_out; Deflate returns Z_OK while output remains and
                // Z_STREAM_END once the whole stream has been written out.
                deflate.next_out = window;
                deflate.next_out_index = 0;
                deflate.avail_out = (uint)window.Length;
                code = XZLib.Deflate(deflate, FlushValue.Z_FINISH);
                compressed.Write(window, 0, window.Length - (int)deflate.avail_out);
            } while (code == ReturnCode.Z_OK);
            Assert.Equal(ReturnCode.Z_STREAM_END, code);
            Assert.True(compressed.Length < data.Length / 10);

            // Inflate it in small pieces, as ManagedDeflateDecompressor does while streaming.
            var inflate = new z_stream_s();
            Assert.Equal(ReturnCode.Z_OK, XZLib.InflateInit2(ref inflate, 8, -15));
            byte[] input = compressed.ToArray();
            var output = new MemoryStream();
            var outWindow = new byte[4096];
            // Feeds the compressed bytes 300 at a time: for 700 bytes the chunks start at 0, 300
            // and 600, the last one being 100 bytes long and flagged as last so that Z_FINISH is
            // passed.
            for (int offset = 0; offset <= input.Length; offset += 300)
            {
                bool last = offset + 300 >= input.Length;
                inflate.next_in = input;
                // next_in_index points into the same array, so no chunk is copied.
                inflate.next_in_index = (uint)offset;
                inflate.avail_in = (uint)Math.Min(300, input.Length - offset);
                do
                {
                    inflate.next_out = outWindow;
                    inflate.next_out_index = 0;
                    inflate.avail_out = (uint)outWindow.Length;
                    code = XZLib.Inflate(ref inflate, last ? FlushValue.Z_FINISH : FlushValue.Z_NO_FLUSH);
                    output.Write(outWindow, 0, outWindow.Length - (int)inflate.avail_out);
                } while (code == ReturnCode.Z_OK && inflate.avail_out == 0);
                // Without the break, an input whose length is an exact multiple of 300 would start
                // one more pass with an empty chunk.
                if (last)
                    break;
            }
            Assert.Equal(ReturnCode.Z_STREAM_END, code);
            Assert.Equal(data, output.ToArray());
        }

        // What Core.Sys.XceedLicenser.InitZipLicense sets, and malformed keys of other kinds.
        [Theory]
        [InlineData("<FENRATOR-LICENSE-KEY>")]
        [InlineData("")]
        [InlineData("22222-22222-22222-22222-22222")]
        public void WithoutAValidKeyTheZipClassesRefuse(string key)
        {
            // LicenseKey is set on the Licenser type itself, not on an instance, before any zip
            // class is built, so each case tests one key.
            FenraTor.Licenser.LicenseKey = key;
            string path = Path.Combine(Path.GetTempPath(), "187_Xceed_unlicensed.zip");

            // The archive refuses in its constructor, and the message names the platform mismatch.
            var refused = Assert.Throws<LicenseException>(() => new ZipArchive(new DiskFile(path)));
            Assert.Contains("does not match this product's target platform", refused.Message);
            Assert.Throws<LicenseException>(() => new MemoryFolder());
            Assert.Throws<LicenseException>(() => new CompressedStream(new MemoryStream()));
            Assert.Throws<LicenseException>(() => QuickCompression.Compress(new byte[] { 1, 2, 3 }));
            // The refused constructor leaves no file behind at the path.
            Assert.False(File.Exists(path));

            // Stored data needs no compression engine, and no licence.
            Assert.Equal(new byte[] { 1, 2, 3 }, QuickCompression.Compress(new byte[] { 1, 2, 3 }, CompressionMethod.Stored, CompressionLevel.None));
        }

        [Theory]
        [InlineData(0, 0)]  // no file name
        [InlineData(5, 2)]  // the file name is cut short
        public void ABrokenCentralHeaderIsRefused(int nameLength, int nameBytes)
        {
            // No signature is written, because the CentralHeader constructor starts reading after
            // it, as ReadCentralDirectory shows.
            var bytes = new MemoryStream();
            var writer = new BinaryWriter(bytes);
            writer.Write(new byte[24]);             // versions, flags, method, time, date, CRC, sizes
            writer.Write((ushort)nameLength);
            writer.Write(new byte[16]);             // extra and comment lengths, disk, attributes, offset
            writer.Write(new byte[nameBytes]);
            bytes.Position = 0;

            // A zero-length name is rejected as a structural error; a length of 5 with only 2 name
            // bytes present runs the reader off the end of the stream, which BinaryReader reports
            // as EndOfStreamException.
            if (nameLength == 0)
                Assert.Throws<InvalidZipStructureException>(() => new CentralHeader(new BinaryReader(bytes)));
            else
                Assert.Throws<EndOfStreamException>(() => new CentralHeader(new BinaryReader(bytes)));
        }

        [Theory]
        [InlineData(8, 0x0, CompressionLevel.Normal)]
        [InlineData(8, 0x2, CompressionLevel.Highest)]
        [InlineData(8, 0x4, CompressionLevel.Lowest)]
        [InlineData(8, 0x6, CompressionLevel.Lowest)]
        [InlineData(0, 0x2, CompressionLevel.None)]
        public void TheCompressionLevelComesFromTheFlagBits(int method, int flags, CompressionLevel level)
        {
            // The raw fields are set directly, and CompressionLevel is derived from them when
            // read: for method 8, flag values 0 give Normal, 0x2 Highest, and 0x4 or 0x6 Lowest,
            // while method 0 (stored) gives None whatever the flags.
            var header = new CentralHeader
            {
                m_compressionMethod = (ZipCompressionMethod)method,
                m_generalBitFlags = (ZipGeneralBitFlags)flags
            };
            Assert.Equal(level, header.CompressionLevel);
        }

        [Fact]
        public void AWrongPasswordOrAWrongCrcIsRefused()
        {
            var stream = new MemoryStream(EncryptedZip);
            var reader = new BinaryReader(stream);
            CentralHeader a = ReadCentralDirectory(stream, reader, out _)[0];

            // The password differs from the right one only in the case of its first letter, and
            // the constructor rejects it at once.
            Assert.Throws<InvalidDecryptionPasswordException>(
                () => new ZCryptStream(OpenRawEntry(a, stream, reader), "Secret", a.OriginalLastModifiedTime, false));

            var decrypted = new ZCryptStream(OpenRawEntry(a, stream, reader), "secret", a.OriginalLastModifiedTime, false);
            // Flipping the lowest bit of the expected CRC makes the check fail, and the error
            // appears only as the data is read to the end, as an IOException.
            var checkedData = new ChecksumStream(decrypted, ChecksumType.CRC32, (int)(a.Crc32 ^ 1));
            Assert.Throws<IOException>(() => new StreamReader(checkedData).ReadToEnd());
        }

        [Fact]
        public void AWindowWithAnOpenEndReadsToTheEndOfItsStream()
        {
            var inner = new MemoryStream(Encoding.ASCII.GetBytes("0123456789"));
            // A WindowStream given no length starts where the inner stream stands, here at 4, and
            // runs to its end.
            inner.Position = 4;

            Assert.Equal("456789", new StreamReader(new WindowStream(inner), Encoding.ASCII).ReadToEnd());
        }

        /// <summary>
        /// A MemoryStream that reports it cannot seek, which sends StreamSearcher down its
        /// non-seeking path.
        /// </summary>
        private sealed class OneWayStream : MemoryStream
        {
            public OneWayStream(byte[] data) : base(data) { }
            public override bool CanSeek => false;
        }

        [Fact]
        public void AForwardSearchFindsAMatchThatBeganInAnEarlierRead()
        {
            // A stream that cannot seek is read one byte at a time.
            var stream = new OneWayStream(Encoding.ASCII.GetBytes("xaaabz"));

            // In xaaabz the try at index 1 reads aaa and fails on the third byte; the match aab
            // starts at index 2, among bytes already read, and the stream ends just past the b, at
            // position 5.
            Assert.True(new StreamSearcher(stream).Find(Encoding.ASCII.GetBytes("aab")));
            Assert.Equal(5, stream.Position);
        }
    }
}
