/*
 * Checks that blocking Jalterel writes a line for the current process into a process file and that
 * unblocking removes only that line. The file lies in a Fendanex folder under the temp variable,
 * or in the working folder when that variable is empty or names no folder. Afterwards the file is
 * restored to its earlier text, or deleted if it did not exist.
 */
using System;
using System.Diagnostics;
using System.IO;
using XiWrapperShared;
using Xunit;

namespace Ixrerio.Tests
{
    public class XiWrapperUtilsTests
    {
        [Fact]
        public void InstallerBlocksJalterelWithItsProcessLineAndUnblockRemovesOnlyThatLine()
        {
            var temp = Environment.GetEnvironmentVariable("temp");
            var file = !string.IsNullOrEmpty(temp) && Directory.Exists(temp) ? Path.Combine(temp, "Fendanex", "process.dat") : "process.dat";
            var before = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
                // A line for another process id goes in first; it must survive the unblock
                // unchanged.
                File.WriteAllLines(file, new[] { "BLOCK_FOR_PROCESS_ID|999999|other" });
                var pid = Process.GetCurrentProcess().Id;
                string reason;

                Assert.True(XiWrapperUtils.BlockJalterelUntilDone(out reason));
                Assert.Contains(File.ReadAllLines(file), line => line.StartsWith("BLOCK_FOR_PROCESS_ID|" + pid + "|"));

                Assert.True(XiWrapperUtils.UnBlockJalterelForThisProcess(out reason));
                Assert.Equal(new[] { "BLOCK_FOR_PROCESS_ID|999999|other" }, File.ReadAllLines(file));
            }
            finally
            {
                if (before == null) File.Delete(file); else File.WriteAllText(file, before);
            }
        }
    }
}
