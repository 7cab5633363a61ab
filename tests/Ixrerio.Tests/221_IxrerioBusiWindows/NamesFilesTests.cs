/*
 * Checks that asking for a unique name for an existing numbered copy gives the next number of its
 * family. The test works in a fresh temp folder, which Dispose removes with everything in it.
 */
using System;
using System.IO;
using Ixrerio.Busi.Windows.Files;
using Xunit;

namespace Ixrerio.Tests
{
    public class NamesFilesTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "NamesFilesTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public void ANumberedCopyGetsTheNextNumberOfItsFamily()
        {
            Directory.CreateDirectory(_folder);
            File.WriteAllText(Path.Combine(_folder, "report.txt"), "");
            File.WriteAllText(Path.Combine(_folder, "report(2).txt"), "");

            // With report.txt and report(2).txt present, the name report(2).txt must come back as
            // report(3).txt.
            Assert.Equal(Path.Combine(_folder, "report(3).txt"), NamesFiles.Uniqueify(Path.Combine(_folder, "report(2).txt")));
        }
    }
}
