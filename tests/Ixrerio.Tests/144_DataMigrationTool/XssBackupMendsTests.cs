/*
 * Checks two attachment copies the migration tool makes: one file backed up into a folder under a
 * name it is given, and one project's whole cache folder copied, nested folders included, into the
 * 29 data path's XssCache under that project's cache id. Each test gets its own temporary folder
 * and a fresh guid, so the 29 cache folder it fills is its own and Dispose can delete it.
 */
using System;
using System.IO;
using Core.Data;
using DataMigrationTool.Data;
using Ixrerio.Busi.XssCache;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The data migration tool's copies of project attachments: an attached document backed up under its file name
    /// (XssBackupAction), and a project's 28 attachment cache mirrored into the 29 one (XssHelper), subfolders and all.
    /// </summary>
    public class XssBackupMendsTests : IDisposable
    {
        private readonly string _work = Path.Combine(Path.GetTempPath(), "XssBackupMendsTests-" + Guid.NewGuid().ToString("N"));
        private readonly string _guid = Guid.NewGuid().ToString();

        public XssBackupMendsTests()
        {
            TestRun.SetDataPathIfUnset();
        }

        /// <summary>
        /// Rebuilt from the data path on each read, so the test and Dispose name the same folder.
        /// </summary>
        private string Cache29 => Path.Combine(Paths.DataXM8DataPath, "XssCache", new XssCacheBase.CacheID { ProfileCode = "XM", Guid = _guid }.ShortName);

        public void Dispose()
        {
            if (Directory.Exists(_work))
                Directory.Delete(_work, true);
            if (Directory.Exists(Cache29))
                Directory.Delete(Cache29, true);
        }

        [Fact]
        public void AnAttachedDocumentWithoutAnExtensionIsBackedUp()
        {
            Directory.CreateDirectory(_work);
            string source = Path.Combine(_work, "photo.jpg");
            File.WriteAllText(source, "notes");
            string backup = Path.Combine(_work, "backup");

            // The source is photo.jpg, yet the assertion reads a file named exactly ROOF NOTES:
            // the backup keeps the given name and takes no extension from the source.
            new XssBackupAction(source, backup, "ROOF NOTES").PerformSafeCopy();

            Assert.Equal("notes", File.ReadAllText(Path.Combine(backup, "ROOF NOTES")));
        }

        [Fact]
        public void The28AttachmentCacheIsCopiedWithItsSubfolders()
        {
            string cache28 = Path.Combine(_work, "XssCache28");
            Directory.CreateDirectory(Path.Combine(cache28, "sketch"));
            File.WriteAllText(Path.Combine(cache28, "photo.jpg"), "jpeg");
            File.WriteAllText(Path.Combine(cache28, "sketch", "plan.png"), "png");

            XssHelper.CopyXssFilesIfNecessary(true, cache28, _guid, "XM");

            Assert.Equal("jpeg", File.ReadAllText(Path.Combine(Cache29, "photo.jpg")));
            Assert.Equal("png", File.ReadAllText(Path.Combine(Cache29, "sketch", "plan.png")));
        }
    }
}
