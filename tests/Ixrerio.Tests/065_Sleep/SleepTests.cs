/*
 * Runs Sleep.exe through ProgramRunner and checks that a fractional seconds argument delays it
 * with no output, and that empty, non-numeric or extra arguments print the usage text.
 */
using System.Diagnostics;
using Xunit;

namespace Ixrerio.Tests
{
    public class SleepTests
    {
        [Fact]
        public void SleepsForTheSecondsGiven()
        {
            var watch = Stopwatch.StartNew();
            Assert.Equal(0, ProgramRunner.Run("Sleep.exe", "1.5", out string output));
            Assert.Equal("", output);
            // 1.5 seconds is 1500 ms, and starting the process only adds time, so a lower bound is
            // the check.
            Assert.True(watch.ElapsedMilliseconds >= 1500);
        }

        [Theory]
        [InlineData("")]
        [InlineData("soon")]
        [InlineData("1 2")]
        public void BadInputPrintsUsage(string arguments)
        {
            ProgramRunner.Run("Sleep.exe", arguments, out string output);
            Assert.StartsWith("Usage: sleep seconds", output);
        }
    }
}
