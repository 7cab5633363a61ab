/*
 * Round-trips XactZip archives through bytes and files, and unzips them into temporary folders. It
 * also browses archives through XactZipDirectory and zips a single document with CompressZip and
 * DecompressZip. Entry names use the platform separator on the XactZip side. Each test that
 * touches disk works in its own temp folder, deleted in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Core.Sys.Zip;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.Sys.Zip's XactZip: archives written and read back, unzipped into a folder, and browsed
    /// as a folder tree. It deflates through SharpZipLib, not through the zip library that asks
    /// for a licence key, so compressed entries are written too.
    /// </summary>
    public class CoreSysZipArchiveTests
    {
        /// <summary>
        /// Entry paths are built with the platform separator to check how XactZip maps it.
        /// </summary>
        private static readonly char Sep = Path.DirectorySeparatorChar;

        /// <summary>
        /// Repeats the text 40 times so each entry is long and repetitive.
        /// </summary>
        private static byte[] Text(string s)
        {
            return Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat(s, 40)));
        }

        [Fact]
        public void ZipWrittenIsReadBackAndOpensInAnotherZipReader()
        {
            byte[] doc = Text("<LINE desc=\"Drywall\" qty=\"12\"/>\r\n");
            byte[] photo = Encoding.ASCII.GetBytes("stored as it is, like every .JPG");
            string photoName = "photos" + Sep + "ROOM1.JPG";
            var zip = new XactZip();
            zip.AddFile("XACTDOC.XML", doc);
            zip.AddFile(photoName, photo);
            Assert.True(zip.SaveToByteArray(false, out byte[] bytes));
            Assert.True(XactZip.IsValidZip(bytes));

            var read = new XactZip();
            Assert.True(read.Load(bytes, out string reason), reason);
            Assert.Equal(2, read.Count);
            // The XML entry is deflated, while the JPG is stored as is.
            Assert.True(read.GetHeaderByName("XACTDOC.XML").IsCompressed);
            Assert.False(read.GetHeaderByName(photoName).IsCompressed);
            Assert.Equal(doc, read.ReadFile("XACTDOC.XML"));
            Assert.Equal(photo, read.ReadFile(photoName));

            // System.IO.Compression reads the same bytes as a separate reader. It sees the photo
            // under a forward slash, the zip format's separator.
            using (var archive = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
            {
                Assert.Equal(new[] { "XACTDOC.XML", "photos/ROOM1.JPG" }, archive.Entries.Select(e => e.FullName));
                var copy = new MemoryStream();
                using (var entry = archive.GetEntry("XACTDOC.XML").Open())
                    entry.CopyTo(copy);
                Assert.Equal(doc, copy.ToArray());
            }
        }

        /// <summary>
        /// Runs once on a zip just built in memory, and once on one saved to disk and loaded again.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void UnzipWritesEveryEntrySavedOrJustAdded(bool savedFirst)
        {
            byte[] doc = Text("estimate line ");
            var zip = new XactZip();
            zip.AddFile("XACTDOC.XML", doc);
            zip.AddFile("sub" + Sep + "NOTE.TXT", Text("note "));
            string dir = Path.Combine(Path.GetTempPath(), "zip249-" + Guid.NewGuid().ToString("N"));
            try
            {
                if (savedFirst)
                {
                    Directory.CreateDirectory(dir);
                    string file = Path.Combine(dir, "saved.zip");
                    Assert.True(zip.SaveToFile(file, true));
                    zip = new XactZip();
                    Assert.True(zip.Load(file, out string loadReason), loadReason);
                }
                var files = new List<FileInfo>();
                // Unzip creates the target and its sub folder, and reports one FileInfo per entry
                // written.
                Assert.True(zip.Unzip(Path.Combine(dir, "out"), files, out string reason), reason);
                Assert.Equal(2, files.Count);
                Assert.Equal(doc, File.ReadAllBytes(Path.Combine(dir, "out", "XACTDOC.XML")));
                Assert.Equal(Text("note "), File.ReadAllBytes(Path.Combine(dir, "out", "sub", "NOTE.TXT")));
            }
            finally
            {
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ZipSavedUnchangedOverItselfStaysReadable()
        {
            byte[] doc = Text("estimate line ");
            var zip = new XactZip();
            zip.AddFile("XACTDOC.XML", doc);
            zip.AddFile("NOTE.TXT", Text("note "));
            string dir = Path.Combine(Path.GetTempPath(), "zip249-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(dir);
                string file = Path.Combine(dir, "saved.zip");
                Assert.True(zip.SaveToFile(file, true));
                // The length of the first save is kept to compare after the loaded copy is saved
                // over the same file.
                long length = new FileInfo(file).Length;

                var loaded = new XactZip();
                Assert.True(loaded.Load(file, out string reason), reason);
                // The archive is written over the very file it was loaded from; it must come out
                // the same length and still read back.
                Assert.True(loaded.SaveToFile(file, false));

                Assert.Equal(length, new FileInfo(file).Length);
                var read = new XactZip();
                Assert.True(read.Load(file, out reason), reason);
                Assert.Equal(doc, read.ReadFile("XACTDOC.XML"));
                Assert.Equal(Text("note "), read.ReadFile("NOTE.TXT"));
            }
            finally
            {
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void UnzipRefusesAnEntryThatLeavesTheFolder()
        {
            var zip = new XactZip();
            // An entry whose name climbs out with ".." makes Unzip fail, and nothing is written
            // beside the target folder.
            zip.AddFile(".." + Sep + "escaped.txt", Text("x"));
            string dir = Path.Combine(Path.GetTempPath(), "zip249-" + Guid.NewGuid().ToString("N"));
            try
            {
                Assert.False(zip.Unzip(Path.Combine(dir, "out"), out string _));
                Assert.False(File.Exists(Path.Combine(dir, "escaped.txt")));
            }
            finally
            {
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ZipIsBrowsedAsAFolderTree()
        {
            var zip = new XactZip();
            zip.AddFile("a.txt", Text("a"));
            zip.AddFile("b.JPG", Text("b"));
            zip.AddFile("sub" + Sep + "c.txt", Text("c"));
            var root = new XactZipDirectory(zip);

            // Patterns match names in the top folder only, unless AllDirectories is asked for;
            // b.JPG never matches "*.txt".
            Assert.Equal(new[] { "a.txt" }, root.GetFiles("*.txt", SearchOption.TopDirectoryOnly).Select(f => f.Name));
            Assert.Equal(new[] { "a.txt", "c.txt" }, root.GetFiles("*.txt", SearchOption.AllDirectories).Select(f => f.Name));
            Assert.True(root.SubDirectory("sub").Exists());
            // A missing sub folder reports Exists as false, but listing it throws
            // DirectoryNotFoundException.
            Assert.False(root.SubDirectory("none").Exists());
            Assert.Throws<DirectoryNotFoundException>(() => root.SubDirectory("none").GetFiles());
            Assert.Empty(root.SubDirectory("sub").GetDirectories());
            // SubFile takes a path with the platform separator, and its stream has the entry's
            // uncompressed length.
            using (var stream = root.SubFile("sub" + Sep + "c.txt").OpenRead())
                Assert.Equal(Text("c").Length, stream.Length);
        }

        /// <summary>
        /// A minimal IDbDoc whose OriginalZipHeader CompressZip and DecompressZip fill with the
        /// entry header.
        /// </summary>
        private sealed class Doc : IDbDoc
        {
            public string InternalFilename { get { return "CLAIM.UIS"; } }
            public ZipCentralHeader OriginalZipHeader { get; set; }
            public bool LoadZip(byte[] bytes) { return false; }
            public bool SaveZip(out byte[] bytes) { bytes = null; return false; }
        }

        [Fact]
        public void DocumentIsZippedUnderItsOwnNameAndKeepsItsHeader()
        {
            byte[] data = Text("claim data ");
            var doc = new Doc();
            byte[] zipped = XactZip.CompressZip(data, doc);
            // CompressZip records on the document the header of the entry it wrote.
            Assert.NotNull(doc.OriginalZipHeader);

            var loaded = new Doc();
            Assert.Equal(data, XactZip.DecompressZip(zipped, loaded));
            // The header read back carries the same CRC as the one recorded when compressing.
            Assert.Equal(doc.OriginalZipHeader.CRC, loaded.OriginalZipHeader.CRC);
        }

        /// <summary>
        /// The entry is first saved with a fixed time, then re-added with its original header. The
        /// old time is kept only if the new content matches the old.
        /// </summary>
        [Theory]
        [InlineData("unchanged", true)]
        [InlineData("edited", false)]
        public void ReAddedEntryKeepsItsTimeOnlyWhenUnchanged(string content, bool keepsTime)
        {
            var old = new DateTime(2001, 2, 3, 10, 20, 30);
            var first = new XactZip();
            first.AddFile("DOC.XML", Text("unchanged"), old);
            Assert.True(first.SaveToByteArray(false, out byte[] bytes));
            var read = new XactZip();
            Assert.True(read.Load(bytes, out string reason), reason);

            read.AddFile("DOC.XML", Text(content), read.GetOriginalHeaderByName("DOC.XML"), false);
            DateTime time = read.GetHeaderByName("DOC.XML").LastModified;
            Assert.Equal(keepsTime, time == old);
        }
    }
}
