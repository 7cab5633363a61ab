using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Ixrerio.Tests
{
    public class CustomActionPrereqTests : IDisposable
    {
        // A fake install DVD: the program two folders down, the product's files (with the
        // Fendanex.CustomActions stand-in) under Program Files/Fendanex/Ixrerio/Core.
        readonly string _work = Path.Combine(Path.GetTempPath(), "CustomActionPrereqTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// _dvd is the root the program must pass on as the second argument; _fendanex holds Common
        /// next to the product folder.
        /// </summary>
        readonly string _dvd, _exe, _fendanex;

        public CustomActionPrereqTests()
        {
            _dvd = Path.Combine(_work, "DVD");
            _exe = Path.Combine(_dvd, "Setup", "Prereq", "CustomActionPrereq.exe");
            _fendanex = Path.Combine(_dvd, "Program Files", "Fendanex");
            Directory.CreateDirectory(Path.GetDirectoryName(_exe));
            // Common is always created, so the only Common case shows it is not accepted as a
            // product folder.
            Directory.CreateDirectory(Path.Combine(_fendanex, "Common"));
            File.Copy(ProgramRunner.PathOf("CustomActionPrereq.exe"), _exe);
            PutSourceFiles(Path.Combine(_fendanex, "Ixrerio", "Core"));
        }

        public void Dispose()
        {
            Directory.Delete(_work, true);
        }

        static void PutSourceFiles(string folder)
        {
            Directory.CreateDirectory(Path.Combine(folder, "en"));
            File.Copy(ProgramRunner.PathOf("Fendanex.CustomActions.exe"), Path.Combine(folder, "Fendanex.CustomActions.exe"));
            foreach (var name in new[] { "Fendanex.CustomActions.prm", "Core.Data.Res.dll", "Core.Sys.dll", "en/Core.Sys.resources.dll" })
                File.WriteAllText(Path.Combine(folder, name), "");
        }

        // Runs the program; passed gets the arguments the custom actions stand-in recorded (null if it never ran).
        int Run(string arguments, out string[] passed)
        {
            // The work folder is handed to the runner as well; the program's output is not
            // inspected.
            int exitCode = ProgramRunner.Run(_exe, arguments, out string output, _work);
            string record = Path.Combine(_work, "Fendanex.CustomActions.args.txt");
            passed = File.Exists(record) ? File.ReadAllLines(record) : null;
            return exitCode;
        }

        static string LastLogLine(string marker)
        {
            // Takes the last matching line, so the newest run's entry is used; Last throws if no
            // line holds the marker.
            return File.ReadAllLines(Path.Combine(Path.GetTempPath(), "Ixrerio_Install.log")).Last(line => line.Contains(marker));
        }

        [Fact]
        public void LaunchesTheCustomActionsFromATempCopyAndReturnsTheirExitCode()
        {
            // The arguments hold a quoted path ending in an escaped backslash and a quoted string
            // with escaped quotes. The program must put the DVD root in second place and pass the
            // rest on unchanged.
            int exitCode = Run("Install \"C:\\My Docs\\\\\" \"say \\\"hi\\\"\"", out string[] passed);

            Assert.Equal(4, exitCode); // the stand-in exits with the number of arguments it got
            Assert.Equal(new[] { "Install", _dvd, @"C:\My Docs\", "say \"hi\"" }, passed);
            // The log names the temp copy's folder between single quotes, and that folder must be
            // gone once the run ends.
            string tempPath = LastLogLine("Temp Path: ").Split('\'')[1];
            Assert.False(Directory.Exists(tempPath));
        }

        [Theory]
        [InlineData("\"a\\\\\\\"b\"", "a\\\"b")]   // backslash before a quote
        [InlineData("\"x\\\\\\\\\"", "x\\\\")]     // two trailing backslashes
        [InlineData("\"\"", "")]                     // empty argument keeps its place
        public void QuotingHandsEachArgumentOnWhole(string commandLine, string expected)
        {
            // Each case sits between Install and last, so an argument that is split or joined
            // wrongly shows up as a shifted or extra entry.
            Run("Install " + commandLine + " last", out string[] passed);

            Assert.Equal(new[] { "Install", _dvd, expected, "last" }, passed);
        }

        [Fact]
        public void UsesTheProductFolderItselfWhenItHasNoCore()
        {
            // The Core folder is removed and the source files go straight into the product folder.
            Directory.Delete(Path.Combine(_fendanex, "Ixrerio"), true);
            PutSourceFiles(Path.Combine(_fendanex, "Ixrerio"));

            Assert.Equal(2, Run("Repair", out string[] passed));
            Assert.Equal(new[] { "Repair", _dvd }, passed);
        }

        [Theory]
        [InlineData("no parameter", "Error: No parameter specified.")]
        [InlineData("no Fendanex folder", "Directory not found")]
        [InlineData("only Common", "Could not find product folder")]
        [InlineData("missing Core.Sys.dll", "Source File not found")]
        public void FailsWithMinusOneBeforeLaunching(string fault, string reason)
        {
            // Install is the default argument; each fault then breaks one thing before the run.
            string arguments = "Install";
            switch (fault)
            {
                case "no parameter": arguments = ""; break;
                case "no Fendanex folder": Directory.Delete(_fendanex, true); break;
                case "only Common": Directory.Delete(Path.Combine(_fendanex, "Ixrerio"), true); break;
                case "missing Core.Sys.dll": File.Delete(Path.Combine(_fendanex, "Ixrerio", "Core", "Core.Sys.dll")); break;
            }

            int exitCode = Run(arguments, out string[] passed);

            Assert.Equal(-1, (sbyte)exitCode); // -1 reads as 255 off Windows
            Assert.Null(passed);
            // The reason must follow the exit code in the last end line of the log.
            Assert.Contains("(exit code = -1): " + reason, LastLogLine("CustomActionPrereq: End"));
        }
    }
}
