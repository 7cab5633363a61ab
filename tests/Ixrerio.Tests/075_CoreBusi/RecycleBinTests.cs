/*
 * Tests RecycleBin moving an estimate file into a bin folder. Recycle writes a small ESX file,
 * recycles it synchronously into root/bin with project metadata, checks that the log is empty and
 * returns the destination path. The tests then check the file name. With a project name, the name
 * holds that project name, a timestamp and the total. Without one, it holds the table part of the
 * source name plus the currency id and the total.
 */
using System.IO;
using System.Text.RegularExpressions;
using Core.Busi;
using Core.Data;
using Xunit;

namespace Ixrerio.Tests
{
    public class RecycleBinTests
    {
        private static string Recycle(string root, string projectName, out string source)
        {
            var folder = Path.Combine(root, "est");
            Directory.CreateDirectory(folder);
            source = Path.Combine(folder, "T1.house.doc.ESX");
            File.WriteAllText(source, "estimate");
            // Setting MoveToRecycleBinInNewThread to false makes the copy finish before Recycle
            // returns, so the asserts can read the file.
            var bin = new RecycleBin(new RecycleBinHelper(), Path.Combine(root, "bin"), 7) { MoveToRecycleBinInNewThread = false };
            var meta = new RecycledEstimateMetaDataDoc { ProjectName = projectName, Grandtotal = 1234.5, CurrencyId = 1 };
            string destination;
            bin.Recycle(source, true, meta, out destination);
            // An empty log means that no step reported a problem.
            Assert.Equal("", bin.GetLog().ToString());
            return destination;
        }

        [Fact]
        public void RecycledEstimateLeavesACopyInTheBinNamedForItsProjectWithItsMetadata()
        {
            var root = Path.Combine(Path.GetTempPath(), "corebusi-bin-" + Path.GetRandomFileName());
            try
            {
                string source;
                var destination = Recycle(root, "Lee kitchen", out source);
                Assert.Equal(Path.Combine(root, "bin"), Path.GetDirectoryName(destination));
                // The name is the project name, a date and time stamp joined by underscores, a
                // dash, and the grand total 1234.5.
                Assert.Matches(@"^Lee kitchen\.\d{4}_\d{2}_\d{2}_\d{2}_\d{2}_\d{2}-1234\.5\.ESX$", Path.GetFileName(destination));
                Assert.Equal("estimate", File.ReadAllText(destination));
                // The source stays and is the only file in its folder, because the bin holds a
                // copy.
                Assert.True(File.Exists(source));
                Assert.Single(Directory.GetFiles(Path.GetDirectoryName(source)));
                // The metadata sits beside the copy with the same base name and an .xml extension.
                var metaFile = Path.Combine(root, "bin", Path.GetFileNameWithoutExtension(destination) + ".xml");
                var meta = new RecycledEstimateMetaDataDoc();
                Assert.True(meta.Load(metaFile, false));
                Assert.Equal("Lee kitchen", meta.ProjectName);
            }
            finally
            {
                // Removes the temp tree even when an assertion fails.
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }

        [Fact]
        public void WithoutAProjectNameTheTableNameGoesAndCurrencyAndTotalAreAdded()
        {
            var root = Path.Combine(Path.GetTempPath(), "corebusi-bin-" + Path.GetRandomFileName());
            try
            {
                string source;
                var destination = Recycle(root, null, out source);
                // From T1.house.doc.ESX, the name ends with _house, then currency id 1, total
                // 1234.5, then .doc.ESX.
                Assert.Matches(@"_house\.1\.1234\.5\.doc\.ESX$", Path.GetFileName(destination));
                Assert.True(File.Exists(destination));
            }
            finally
            {
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }
    }
}
