/*
 * Round-trips a stored zip entry through XactZip and reads the same bytes with ZipArchive from
 * System.IO.Compression. Other tests decompress raw deflate data and check that compressing
 * without a licence fails before writing anything. The last reads an archive whose central header
 * date has been zeroed.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Text;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// XactZip: archives of stored entries are written and read back (and open in another zip
    /// reader, so the CRCs are the standard ones); compressing goes through XactZipCompression,
    /// whose zip library refuses to work without a licence key, and no key is given.
    /// </summary>
    public class CoreSysZipTests
    {
        [Fact]
        public void StoredEntriesRoundTripAndOpenInAnotherZipReader()
        {
            byte[] photo = Encoding.ASCII.GetBytes("not really a jpeg, but stored as one");
            var zip = new XactZip();
            zip.AddFile("photos/ROOM1.JPG", photo);
            Assert.True(zip.SaveToByteArray(false, out byte[] bytes));

            var read = new XactZip();
            Assert.True(read.Load(bytes, out string reason), reason);
            Assert.True(read.ContainsFile("photos/ROOM1.JPG"));
            Assert.Equal(photo, read.ReadFile("photos/ROOM1.JPG"));

            // Reading the same bytes with ZipArchive shows the archive follows the standard
            // layout, not only XactZip's own reader.
            using (var archive = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
            using (var entry = archive.GetEntry("photos/ROOM1.JPG").Open())
            {
                var copy = new MemoryStream();
                entry.CopyTo(copy);
                Assert.Equal(photo, copy.ToArray());
            }
        }

        [Fact]
        public void DeflatedDataIsDecompressed()
        {
            byte[] text = Encoding.ASCII.GetBytes(new string('a', 500) + "estimate");
            var deflated = new MemoryStream();
            // DeflateStream writes raw deflate with no zlib header. leaveOpen is true so the
            // MemoryStream stays usable after the using block flushes the compressor.
            using (var deflate = new DeflateStream(deflated, CompressionMode.Compress, true))
            {
                deflate.Write(text, 0, text.Length);
            }
            // The expected decompressed length, here 508 bytes, is passed in alongside the data.
            Assert.Equal(text, XactZip.DecompressByteArray(deflated.ToArray(), text.Length));
        }

        [Fact]
        public void CompressingIsRefusedWithoutALicence()
        {
            var target = new MemoryStream();
            Exception refused = Assert.ThrowsAny<Exception>(() => XactZip.CompressStream(new MemoryStream(Encoding.ASCII.GetBytes("text to pack")), target));
            // The refusal can arrive wrapped in TypeInitializationException when it is raised
            // while a type is being initialized, so in that case the inner exception is checked.
            Assert.IsType<LicenseException>(refused is TypeInitializationException ? refused.InnerException : refused);
            // Nothing has been written to the target by the time of the refusal.
            Assert.Equal(0, target.Length);
        }

        [Fact]
        public void EntryWithAZeroDosDateIsRead()
        {
            byte[] note = Encoding.ASCII.GetBytes("note");
            var zip = new XactZip();
            zip.AddFile("PHOTO.JPG", note);
            Assert.True(zip.SaveToByteArray(false, out byte[] bytes));
            // Some zip writers leave the central header's date at zero (no day, no month).
            int central = FindSignature(bytes, 0x02014b50);
            bytes[central + 14] = 0;
            bytes[central + 15] = 0;

            var read = new XactZip();
            Assert.True(read.Load(bytes, out string reason), reason);
            Assert.Equal(note, read.ReadFile("PHOTO.JPG"));
        }

        /// <summary>
        /// Returns the offset of the first four bytes that read as the signature in the machine's
        /// byte order, or -1 when none match.
        /// </summary>
        private static int FindSignature(byte[] bytes, uint signature)
        {
            for (int i = 0; i + 4 <= bytes.Length; i++)
            {
                if (BitConverter.ToUInt32(bytes, i) == signature)
                    return i;
            }
            return -1;
        }
    }
}
