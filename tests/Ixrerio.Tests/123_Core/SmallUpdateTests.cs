/*
 * Runs SmallUpdate.exe as a separate process against a temporary core folder, then checks what it
 * left behind: the command lines recorded by the launched programs, the contents of
 * SmallUpdate.dat, which SmallUpdate.N folders remain, and lines in SmallUpdate.log. xUnit creates
 * a new instance for each test, so each test gets its own work folder. The constructor writes
 * shell launchers into a bin folder, puts that folder first on PATH and sets STUBS_LOG_DIR.
 * Dispose restores PATH, clears the variables and deletes the folder. Update builds numbered
 * update folders, Run starts the program, and Recorded polls the log files because launched
 * programs are not waited for.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Ixrerio.Tests
{
    public class SmallUpdateTests : IDisposable
    {
        // A core folder for /path, and on PATH launchers named msiexec.exe, x.exe, timer.exe and
        // XCDownloadApplet.exe that run the stand-ins beside this test under mono; they record
        // their command lines in _logs (STUBS_LOG_DIR).
        readonly string _work = Path.Combine(Path.GetTempPath(), "SmallUpdateTests_" + Guid.NewGuid().ToString("N"));
        readonly string _core, _logs;
        /// <summary>
        /// This is captured during field initialisation, before the constructor prepends bin, so
        /// Dispose puts back the exact earlier PATH.
        /// </summary>
        readonly string _oldPath = Environment.GetEnvironmentVariable("PATH");

        public SmallUpdateTests()
        {
            _core = Directory.CreateDirectory(Path.Combine(_work, "core")).FullName;
            _logs = Directory.CreateDirectory(Path.Combine(_work, "logs")).FullName;
            string bin = Directory.CreateDirectory(Path.Combine(_work, "bin")).FullName;
            foreach (var name in new[] { "msiexec", "x", "timer", "XCDownloadApplet" })
            {
                string launcher = Path.Combine(bin, name + ".exe");
                // Each launcher is a POSIX shell script that execs mono on the built program found
                // by ProgramRunner.PathOf. "$@" passes every argument through with its quoting
                // intact, which the test with "my file" relies on.
                File.WriteAllText(launcher, "#!/bin/sh\nexec mono \"" + ProgramRunner.PathOf(name + ".exe") + "\" \"$@\"\n");
                // File.WriteAllText creates a file that cannot be executed, so chmod must finish
                // before PATH points at bin.
                Process.Start("chmod", "+x \"" + launcher + "\"").WaitForExit();
            }
            // bin comes before the earlier PATH entries, so these launchers are found ahead of any
            // program with the same name.
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + _oldPath);
            Environment.SetEnvironmentVariable("STUBS_LOG_DIR", _logs);
            // With temp unset, the msiexec log goes next to the patch (a.log in the update folder
            // in the first test). OptionsFileReplacesOnlyTheDefaultsItNames sets temp to move the
            // log under Fendanex.
            Environment.SetEnvironmentVariable("temp", null);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", _oldPath);
            Environment.SetEnvironmentVariable("STUBS_LOG_DIR", null);
            Environment.SetEnvironmentVariable("temp", null);
            // The recursive delete removes core, logs and bin in one call.
            Directory.Delete(_work, true);
        }

        /// <summary>
        /// Creates core/SmallUpdate.&lt;id&gt; and writes each named patch file with the content
        /// "patch". With no names the folder stays empty, which is still a valid update. The full
        /// path is returned so tests can build the command lines they expect.
        /// </summary>
        string Update(int id, params string[] patches)
        {
            string dir = Directory.CreateDirectory(Path.Combine(_core, "SmallUpdate." + id)).FullName;
            foreach (var patch in patches) File.WriteAllText(Path.Combine(dir, patch), "patch");
            return dir;
        }

        int Run(string arguments)
        {
            // Only the exit code is returned; the captured output is discarded.
            return ProgramRunner.Run("SmallUpdate.exe", arguments, out string output, _work);
        }

        // The lines a stand-in recorded; started ones are not waited for, so give them a moment.
        string[] Recorded(string name, int atLeast = 1)
        {
            string file = Path.Combine(_logs, name + ".log");
            // Polls up to 100 times at 100 ms, about 10 seconds, until the log exists and has at
            // least atLeast lines. If the log never appears it returns an empty array, so the test
            // fails on its assertion rather than here.
            for (int i = 0; i < 100 && (!File.Exists(file) || File.ReadAllLines(file).Length < atLeast); i++) Thread.Sleep(100);
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        /// <summary>
        /// Both properties read the file on every access and throw if it is missing, so tests use
        /// them only where the file must exist.
        /// </summary>
        string Log => File.ReadAllText(Path.Combine(_core, "SmallUpdate.log"));
        string Dat => File.ReadAllText(Path.Combine(_core, "SmallUpdate.dat"));

        [Fact]
        public void AppliesTheNewestUpdateRecordsAllAndRelaunchesTheApplication()
        {
            // Traced: with folders 9 and 10 and a .dat of "3,10", only folder 10's a.msp reaches
            // msiexec. Update 9 is logged as Skipped, 9 is appended to give "3,10,9", and both
            // folders are removed.
            Update(9, "old.msp");
            string newest = Update(10, "a.msp");
            File.WriteAllText(Path.Combine(_core, "SmallUpdate.dat"), "3,10");

            // Arguments after /LaunchJalterel are passed on to x with their quotes kept, and
            // /started_by SmallUpdate is appended.
            Assert.Equal(0, Run("/path \"" + _core + "\" /LaunchJalterel /open \"my file\""));

            string patch = Path.Combine(newest, "a.msp");
            // Each recorded line starts with a bracketed folder: the update folder for msiexec and
            // the core folder for x. The default options are the log switch, /qn, REINSTALL=ALL,
            // REINSTALLMODE=omus and REBOOT=ReallySuppress.
            Assert.Equal(new[] { "[" + newest + "] msiexec /p " + patch + " /L*+ " + Path.Combine(newest, "a.log") +
                " /qn REINSTALL=ALL REINSTALLMODE=omus REBOOT=ReallySuppress" }, Recorded("msiexec"));
            Assert.Equal("3,10,9", Dat);
            Assert.Empty(Directory.GetDirectories(_core));
            Assert.Contains("SmallUpdate 9: Info: Skipped.", Log);
            Assert.Contains("SmallUpdate 10: Info: Succeeded.", Log);
            Assert.Equal(new[] { "[" + _core + "] x /open \"my file\" /started_by SmallUpdate" }, Recorded("x"));
        }

        [Theory]
        [InlineData("REINSTALLMODE=vomus", " /L*+ LOG /qn REINSTALL=ALL REBOOT=ReallySuppress REINSTALLMODE=vomus")]
        [InlineData("/qb! REBOOT=Force", " /L*+ LOG REINSTALL=ALL REINSTALLMODE=omus /qb! REBOOT=Force")]
        [InlineData("/l*v other.log REINSTALL=Core", " /qn REINSTALLMODE=omus REBOOT=ReallySuppress /l*v other.log REINSTALL=Core")]
        public void OptionsFileReplacesOnlyTheDefaultsItNames(string options, string expected)
        {
            string dir = Update(1, "a.msp");
            File.WriteAllText(Path.Combine(_core, "SmallUpdate.prm"), options);
            Environment.SetEnvironmentVariable("temp", _work);

            Assert.Equal(0, Run("/path \"" + _core + "\""));

            string logFile = Path.Combine(_work, "Fendanex", "a.log");
            Assert.Equal("[" + dir + "] msiexec /p " + Path.Combine(dir, "a.msp") + expected.Replace("LOG", logFile), Recorded("msiexec").Single());
        }

        [Fact]
        public void AFailedPatchKeepsItsUpdateForTheNextRun()
        {
            Update(4, "a.msp");
            string failing = Update(5, "a.msp");
            // Update 4 succeeds, so it is written to a new .dat as "4" and its folder is removed.
            // Update 5 fails on its empty b.msp, so its folder stays and an error line names the
            // failing patch.
            File.WriteAllText(Path.Combine(failing, "b.msp"), "");   // msiexec cannot open an empty patch

            Assert.NotEqual(0, Run("/path \"" + _core + "\""));

            Assert.Equal("4", Dat);
            Assert.Equal(new[] { failing }, Directory.GetDirectories(_core));
            Assert.Contains("SmallUpdate 5: Error: '" + Path.Combine(failing, "b.msp") + "' return an exit code of", Log);
        }

        [Fact]
        public void OnlyFoldersWithAPositiveNumberAreUpdates()
        {
            // None of these suffixes is a positive whole number (text, zero, negative, dotted).
            // All four folders survive, no .dat is created, and the log reports that no updates
            // were found.
            foreach (var name in new[] { "SmallUpdate.x", "SmallUpdate.0", "SmallUpdate.-2", "SmallUpdate.1.2" })
                File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(_core, name)).FullName, "a.msp"), "patch");

            Assert.Equal(0, Run("/path \"" + _core + "\""));

            Assert.Equal(4, Directory.GetDirectories(_core).Length);
            Assert.False(File.Exists(Path.Combine(_core, "SmallUpdate.dat")));
            Assert.Contains("Info: No SmallUpdates found in '" + _core + "'", Log);
        }

        [Fact]
        public void TheLastPathGivenWinsAndATrailingOneIsIgnored()
        {
            Update(1);

            // /PATH matches regardless of case and the later value replaces the earlier one. The
            // final bare /path has no value and is ignored. The .dat therefore lands in core and
            // nothing is logged in the logs folder, even though Update(1) has no patches.
            Assert.Equal(0, Run("/path \"" + Path.Combine(_work, "logs") + "\" /PATH \"" + _core + "\" /path"));

            Assert.Equal("1", Dat);
            Assert.False(File.Exists(Path.Combine(_logs, "SmallUpdate.log")));
        }

        [Fact]
        public void OnlyAHelperFoundRunningIsStoppedAndStartedAgain()
        {
            // Any process named "timer" counts as the running scheduler.
            string timer = Path.Combine(_work, "timer");
            // A copy of sleep named timer, started with 60, gives the program a running process
            // called "timer" to find.
            File.Copy("/bin/sleep", timer);
            Process.Start("chmod", "+x \"" + timer + "\"").WaitForExit();
            using (var running = Process.Start(timer, "60"))
            {
                try
                {
                    Update(1, "a.msp");
                    Assert.Equal(0, Run("/path \"" + _core + "\" /silent"));
                }
                finally
                {
                    // Killed in finally so the process does not outlive a failing test.
                    running.Kill();
                }
            }

            // Waits for two recorded calls: first the kill, then a restart ending in /hidden. No
            // XCDownloadApplet log appears because no such process was running.
            string[] calls = Recorded("timer", 2);
            Assert.Equal("[" + _core + "] timer /kill /silent", calls[0]);
            Assert.EndsWith(" /hidden", calls[1]);
            Assert.False(File.Exists(Path.Combine(_logs, "XCDownloadApplet.log")));
        }
    }
}
