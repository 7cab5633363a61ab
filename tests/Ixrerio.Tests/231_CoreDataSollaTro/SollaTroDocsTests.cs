/*
 * Checks three document behaviours: removing the project from a document that copied another one,
 * removing the info from a project set into a document, and reading a report after the reports
 * file has been replaced. Reload saves a document to bytes and loads them into a fresh one, so
 * each removal is checked both in memory and after a round trip.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using Core.Data.SollaTro;
using Xunit;

namespace Ixrerio.Tests
{
    public class SollaTroDocsTests
    {
        /// <summary>
        /// Both Save and Load must report success; the document loaded from the saved bytes is
        /// returned.
        /// </summary>
        private static T Reload<T>(T doc, T into) where T : Core.Sys.XactDoc
        {
            byte[] bytes;
            Assert.True(doc.Save(out bytes, false));
            Assert.True(into.Load(bytes, false));
            return into;
        }

        /// <summary>Packed by another writer, since XactZip's own packing needs a licence key.</summary>
        private static byte[] Zip(string name, string text)
        {
            var zip = new MemoryStream();
            // The archive is disposed before ToArray, which finishes the zip. Because leaveOpen is
            // true, the memory stream can still be read afterwards.
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(archive.CreateEntry(name).Open()))
                writer.Write(text);
            return zip.ToArray();
        }

        [Fact]
        public void RemoveProjectDoc_RemovesTheProjectOfAnAssignedDocument()
        {
            var source = new ProjectInfoDoc();
            source.ProjectDoc.WasManuallySent = true;
            var copy = new ProjectInfoDoc();
            copy.Assign(source);

            // The copy got its project through Assign, and removing that project must hold after
            // saving and loading too.
            copy.RemoveProjectDoc();

            Assert.False(copy.HasProjectDoc);
            Assert.False(Reload(copy, new ProjectInfoDoc()).HasProjectDoc);
        }

        [Fact]
        public void RemoveProjectInfoDoc_RemovesTheInfoOfAnAssignedProject()
        {
            var source = new ProjectDoc();
            source.ProjectInfo.InsuredEmail = "ann@example.com";
            var info = new ProjectInfoDoc();
            info.ProjectDoc = source;

            // The info is removed through the project as held by the document, and the reload
            // shows it stays removed when saved.
            info.ProjectDoc.RemoveProjectInfoDoc();

            Assert.False(info.ProjectDoc.HasProjectInfo);
            Assert.False(Reload(info, new ProjectInfoDoc()).ProjectDoc.HasProjectInfo);
        }

        [Fact]
        public void GetReportByName_ReadsTheDataSetAfterAnEarlierRead()
        {
            var reports = new ReportsDoc();
            reports.SetFile("reports.zip", Zip("first.txt", "one"));
            Assert.Equal("one", Encoding.UTF8.GetString(reports.GetReportByName("first.txt")));

            // Replacing the file must drop what the first read loaded, so the old entry is no
            // longer found.
            reports.SetFile("reports.zip", Zip("second.txt", "two"));

            Assert.Equal("two", Encoding.UTF8.GetString(reports.GetReportByName("second.txt")));
            Assert.Null(reports.GetReportByName("first.txt"));
        }
    }
}
