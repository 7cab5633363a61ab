/*
 * Runs short "sh" commands through ExternalProcess.Launch, so the tests need sh on the path. With
 * the third argument true, Launch must hand the exit code to the handler before it returns. A
 * program that cannot start must return false with a reason and leave later launches working.
 */
using System;
using System.Diagnostics;
using Deliverer;
using Xunit;

namespace Ixrerio.Tests
{
    public class ExternalProcessTests
    {
        [Fact]
        public void SilentLaunchWaitsAndHandsOnTheExitCode()
        {
            int? exitCode = null;
            var info = new ProcessStartInfo("sh", "-c \"exit 3\"") { UseShellExecute = false };

            // The exit code 3 from "exit 3" reaches the handler cast as ExternalProcessExitedArgs.
            Assert.True(ExternalProcess.Launch(info, (s, e) => exitCode = ((ExternalProcessExitedArgs)e).ExitCode, true, out string reason));
            Assert.Null(reason);
            Assert.Equal(3, exitCode);
        }

        [Fact]
        public void ProgramThatCannotStartFailsWithAReasonAndBlocksNothing()
        {
            var missing = new ProcessStartInfo("/nonexistent/x.exe") { UseShellExecute = false };
            Assert.False(ExternalProcess.Launch(missing, (s, e) => { }, true, out string reason));
            Assert.False(string.IsNullOrEmpty(reason));

            bool exited = false;
            var next = new ProcessStartInfo("sh", "-c \"exit 0\"") { UseShellExecute = false };
            // Its handler running proves the failed launch left nothing waiting.
            Assert.True(ExternalProcess.Launch(next, (s, e) => exited = true, true, out reason));
            Assert.True(exited);
        }
    }
}
