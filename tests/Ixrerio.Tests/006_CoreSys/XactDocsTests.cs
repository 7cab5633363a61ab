/*
 * Exercises XactDoc save and load round trips and keyed child containers, using a parent document
 * built by MakeParent and a local PhotoDoc subclass that carries a caption and a byte attachment.
 * Most tests save to bytes, load into a fresh instance and compare with Equals or by reading
 * properties back. The zip test builds its archive by hand with AddEntry, because Save throws
 * before it can pack one. Ordering tests read child codes through Codes, which walks Plural in its
 * current order. One test changes the static CreateAttachmentOptions.ApplicationId and restores it
 * in a finally block so that other tests see the old value.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Core.Sys;
using Core.Sys.ScaledXML;
using Xunit;
using XactDoc = Core.Sys.XactDocs.XactDoc;
using FakeParentDoc = Core.Sys.XactDocs.FakeParentDoc;
using SingleDocWithKey = Core.Sys.XactDocs.SingleDocWithKey;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.Sys.XactDocs: typed documents over one XML tree, saved as XML text or as a zip (with
    /// their attachments) and read back; keyed containers keep their children in key order.
    /// </summary>
    public class XactDocsTests
    {
        /// <summary>A caller's document with a text value and an attachment, as the data parts write them.</summary>
        private sealed class PhotoDoc : XactDoc
        {
            /// <summary>
            /// The hand-written XML in the zip test uses the same element name,
            /// XACTDOCS_TEST_PHOTO, as its root, and the caption and image attribute names also
            /// appear there.
            /// </summary>
            private static readonly XMLTag TAG = XMLTagStrings.GetTag("XACTDOCS_TEST_PHOTO");
            private static readonly XMLTag ATTR_CAPTION = XMLTagStrings.GetTag("caption");
            private static readonly XMLTag ATTR_IMAGE = XMLTagStrings.GetTag("image");

            public PhotoDoc() : base(TAG) { }
            protected override XMLTag EleTag => TAG;

            public string Caption { get { return ReadString(ATTR_CAPTION); } set { Write(ATTR_CAPTION, value); } }
            /// <summary>
            /// The attachment is written with the "JPG" extension; the hand-made zip below stores
            /// the same bytes as 1.JPG, under the ID EXT1 that the image attribute refers to.
            /// </summary>
            public byte[] Image { get { return ReadByteArray(ATTR_IMAGE); } set { Write(ATTR_IMAGE, value, "JPG", false); } }
            /// <summary>
            /// The property calls CreateImageProxy on each access, so the LegacyID set through one
            /// access is read back through another in NewLegacyIdKeepsTheAttachmentReachable.
            /// </summary>
            public Jalterel.Core.Pricelist.IExtFileReference ImageFile => ExtFileReferenceProxy.CreateImageProxy(this, ATTR_IMAGE);
        }

        /// <summary>
        /// Adds one keyed child per code in the order given, so tests can pass codes out of order
        /// and then check that the container sorts them; the single child gets code S1 for the
        /// round-trip check.
        /// </summary>
        private static FakeParentDoc MakeParent(params string[] codes)
        {
            var doc = new FakeParentDoc();
            foreach (var code in codes)
                doc.Plural.Add(new SingleDocWithKey { Code = code, Desc = "desc " + code });
            doc.Single.Code = "S1";
            return doc;
        }

        /// <summary>
        /// Lists child codes in the container's enumeration order, which is what every ordering
        /// assertion compares.
        /// </summary>
        private static string[] Codes(FakeParentDoc doc) => doc.Plural.Select(d => d.Code).ToArray();

        [Fact]
        public void DocumentSavedAsXmlAndLoadedBackIsEqual()
        {
            FakeParentDoc doc = MakeParent("B", "A", "C");

            // false selects the plain XML form; the Contains check shows children are written in
            // key order, with A first although B was added first.
            Assert.True(doc.Save(out byte[] bytes, false));
            Assert.Contains("<PLURAL><SINGLE code=\"A\" desc=\"desc A\"/>", Encoding.UTF8.GetString(bytes));

            var read = new FakeParentDoc();
            Assert.True(read.Load(bytes, false));
            Assert.True(read.Equals((XactDoc)doc));
            Assert.Equal(new[] { "A", "B", "C" }, Codes(read));
            Assert.True(read.Plural.Get("C", out SingleDocWithKey c));
            Assert.Equal("desc C", c.Desc);
            Assert.Equal("S1", read.Single.Code);
        }

        /// <summary>
        /// The zip form holds the XML as XACTDOC.XML and each attachment as its own entry. Packing
        /// goes through the zip library's compressor, which refuses to run without a licence key
        /// (none is given); a zip packed by another writer is read back with its attachment.
        /// </summary>
        [Fact]
        public void ZippedDocumentKeepsItsAttachmentUpToTheLicenceCheck()
        {
            var doc = new PhotoDoc { Caption = "Front", Image = new byte[] { 0xFF, 0xD8, 1, 2, 3 } };
            // Assert.Throws needs the exact Exception type, not a subclass, so the uncompressed
            // save of a document with an attachment must throw a plain Exception.
            Assert.Throws<Exception>(() => doc.Save(out byte[] _, false));
            // ThrowsAny also accepts a TypeInitializationException, and in that case its
            // InnerException is checked for the LicenseException, because the refusal may surface
            // from a static initializer.
            Exception refused = Assert.ThrowsAny<Exception>(() => doc.Save(out byte[] _, true));
            Assert.IsType<LicenseException>(refused is TypeInitializationException ? refused.InnerException : refused);

            // leaveOpen true lets the MemoryStream outlive the archive; disposing the archive
            // writes the central directory, so ToArray then returns a complete zip.
            var zip = new MemoryStream();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                // The image attribute names EXT1, and the EXT_FILES entry maps EXT1 to the file
                // name 1.JPG, which is the second entry added below.
                AddEntry(archive, "XACTDOC.XML", Encoding.UTF8.GetBytes(
                    "<XACTDOCS_TEST_PHOTO caption=\"Front\" image=\"EXT1\"><EXT_FILES><EXT_FILE id=\"EXT1\" fileName=\"1.JPG\"/></EXT_FILES></XACTDOCS_TEST_PHOTO>"));
                AddEntry(archive, "1.JPG", new byte[] { 0xFF, 0xD8, 1, 2, 3 });
            }

            var read = new PhotoDoc();
            // LastErrorMsg is passed as the failure message, so a failed load shows its reason in
            // the test output.
            Assert.True(read.Load(zip.ToArray(), true), read.LastErrorMsg);
            Assert.Equal("Front", read.Caption);
            Assert.Equal(new byte[] { 0xFF, 0xD8, 1, 2, 3 }, read.Image);
        }

        /// <summary>Giving an attachment another ID through its file reference moves the attribute with it.</summary>
        [Fact]
        public void NewLegacyIdKeepsTheAttachmentReachable()
        {
            var doc = new PhotoDoc { Caption = "Front", Image = new byte[] { 0xFF, 0xD8, 1, 2, 3 } };

            // The new ID is read back through a fresh proxy, and the image bytes are still
            // readable afterwards, so the attribute followed the renamed ID.
            doc.ImageFile.LegacyID = "EXT42";

            Assert.Equal("EXT42", doc.ImageFile.LegacyID);
            Assert.Equal(new byte[] { 0xFF, 0xD8, 1, 2, 3 }, doc.Image);
        }

        [Fact]
        public void AttachmentPathEndsWithTheExtension()
        {
            // ApplicationId is static; saving it first and restoring it in finally keeps this
            // test's value from leaking into other tests.
            string appId = Core.Sys.XactDocs.CreateAttachmentOptions.ApplicationId;
            Core.Sys.XactDocs.CreateAttachmentOptions.ApplicationId = "XactDocsTests";
            try
            {
                // The expected path is FileName "photo1", then a dot, then Extension "JPG", giving
                // "photo1.JPG".
                var options = new Core.Sys.XactDocs.CreateAttachmentOptions("project-guid") { FileName = "photo1", Extension = "JPG" };
                Assert.Equal("photo1.JPG", options.GetAttachmentPath());
            }
            finally
            {
                Core.Sys.XactDocs.CreateAttachmentOptions.ApplicationId = appId;
            }
        }

        private static void AddEntry(ZipArchive archive, string name, byte[] data)
        {
            // Disposing the entry stream completes the entry before the next CreateEntry call.
            using (Stream entry = archive.CreateEntry(name).Open())
                entry.Write(data, 0, data.Length);
        }

        [Fact]
        public void ContainerKeepsKeyOrderAndReplacesAnEqualKey()
        {
            // After C and a second B are added, the codes read A, B, C, D: each insert lands by
            // key, and the new B takes the old B's place, as Get shows with "new B".
            FakeParentDoc doc = MakeParent("B", "D", "A");
            doc.Plural.Add(new SingleDocWithKey { Code = "C", Desc = "new C" });
            doc.Plural.Add(new SingleDocWithKey { Code = "B", Desc = "new B" });

            Assert.Equal(new[] { "A", "B", "C", "D" }, Codes(doc));
            Assert.True(doc.Plural.Get("B", out SingleDocWithKey b));
            Assert.Equal("new B", b.Desc);
            Assert.False(doc.Plural.Get("Z", out SingleDocWithKey _));

            doc.Plural.Remove("C");
            Assert.Equal(new[] { "A", "B", "D" }, Codes(doc));
        }

        [Fact]
        public void MoveBeforePlacesTheDocInFrontOfItsPeer()
        {
            FakeParentDoc doc = MakeParent("A", "B", "C");
            doc.Plural.Get("C", out SingleDocWithKey c);
            doc.Plural.Get("A", out SingleDocWithKey a);

            // C moves in front of A, giving C, A, B; moving a doc before itself leaves that order
            // unchanged.
            c.MoveBefore(a);
            Assert.Equal(new[] { "C", "A", "B" }, Codes(doc));
            c.MoveBefore(c);
            Assert.Equal(new[] { "C", "A", "B" }, Codes(doc));
        }

        [Theory]
        [InlineData(true, "C,B,A")]
        [InlineData(false, "A,B,C")]
        public void SortByAttributeReachesGrandchildrenOnlyWhenRecursive(bool recursive, string expected)
        {
            // The codes start as A, B, C. With recursive true the sort on code reaches the Plural
            // grandchildren and gives C,B,A; with false, Plural keeps A,B,C.
            FakeParentDoc doc = MakeParent("A", "B", "C");

            doc.SortElementsByAttributeValue("code", false, false, recursive);

            Assert.Equal(expected, string.Join(",", Codes(doc)));
        }

        [Fact]
        public void BytesThatAreNoZipFailToLoad()
        {
            var doc = new FakeParentDoc();
            // Plain XML text loaded with the zip flag set fails, and LastErrorType then reports
            // InvalidZip.
            Assert.False(doc.Load(Encoding.UTF8.GetBytes("<PARENT/>"), true));
            Assert.Equal(Core.Sys.XactDocs.XactDocErrorType.InvalidZip, doc.LastErrorType);
        }
    }
}
