/*
 * Checks InstallWrapperBusi: it reads version folders and a FirstTime.ini from a source folder and
 * sends a product key to a local licensing server started on a free port. The static helpers for
 * comparing paths, reading the major version from a folder name and grouping a product key are
 * checked separately. Each test instance owns a unique temporary source folder, and Dispose
 * removes it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using xiwrapper;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The install wizard's rules (153_xiwrapper's InstallWrapperBusi) and its product-key step
    /// against the licensing server stand-in, which refuses every key.
    /// </summary>
    public class XiWrapperBusiTests : IDisposable
    {
        private readonly string _source = Path.Combine(Path.GetTempPath(), "XiWrapperBusiTests" + Guid.NewGuid().ToString("N"));

        public XiWrapperBusiTests()
        {
            // Two version-named folders and one other. The test expects two versions with 27 as
            // the largest major, so "tools" is not counted.
            Directory.CreateDirectory(Path.Combine(_source, "26.3"));
            Directory.CreateDirectory(Path.Combine(_source, "27.0", "CD"));
            Directory.CreateDirectory(Path.Combine(_source, "tools"));
        }

        public void Dispose()
        {
            Directory.Delete(_source, true);
        }

        [Fact]
        public void ProductKeyIsRefusedByTheLicensingServer()
        {
            int port = FreePort();
            File.WriteAllText(Path.Combine(_source, "FirstTime.ini"), "[Setup]\r\nXactNet Addresses=127.0.0.1," + port + "\r\n");
            var server = StartServer(port);
            try
            {
                using (var busi = new InstallWrapperBusi(_source))
                {
                    // reason doubles as the assertion message, so a failed Initialize shows why.
                    Assert.True(busi.Initialize(out string reason), reason);
                    Assert.Equal(27, busi.LargestDvdVersion.Major);
                    Assert.Equal(2, busi.DvdVersions.Count);
                    Assert.Equal("127.0.0.1", busi.IP);
                    Assert.Equal(port, busi.Port);

                    busi.CDKey = "ABCD1234EFGH5678IJKL";
                    // The server refuses the key: the call fails, gives reason ERR_44201 and
                    // leaves XactNetVersions empty.
                    Assert.False(busi.GetCDKeyVersions(out reason));
                    Assert.Equal("ERR_44201", reason);
                    Assert.Empty(busi.XactNetVersions);
                }
            }
            finally
            {
                // In finally, so the server process is stopped even when an assertion fails.
                server.Kill();
            }
        }

        [Fact]
        public void SourceFolderWithoutVersionFoldersIsRejected()
        {
            // "tools" has a CD folder but no version-named folder, which is enough to be rejected.
            var empty = Path.Combine(_source, "tools");
            Directory.CreateDirectory(Path.Combine(empty, "CD"));
            using (var busi = new InstallWrapperBusi(empty))
            {
                Assert.False(busi.Initialize(out string reason));
                Assert.Equal("NO_VALID_INSTALLS_AT", reason);
            }
        }

        [Fact]
        public void PathsEqualIgnoresCaseAndTrailingSeparator()
        {
            // Case and a trailing separator are ignored, a different last segment is unequal, and
            // a null path gives false rather than an exception.
            Assert.True(InstallWrapperBusi.PathsEqual("/tmp/Fendanex/Jalterel27/", "/TMP/fendanex/jalterel27"));
            Assert.False(InstallWrapperBusi.PathsEqual("/tmp/Fendanex/Jalterel27", "/tmp/Fendanex/Jalterel28"));
            Assert.False(InstallWrapperBusi.PathsEqual("/tmp/Fendanex", null));
        }

        [Fact]
        public void MajorComesFromTheDataFolderName()
        {
            // "Jalterel27" gives 27. "Data" carries no number, so the call fails with the reason
            // code.
            Assert.True(InstallWrapperBusi.GetMajorFromDataPath(@"C:\ProgramData\Fendanex\Jalterel27\", out int major, out string reason));
            Assert.Equal(27, major);
            Assert.False(InstallWrapperBusi.GetMajorFromDataPath(@"C:\ProgramData\Fendanex\Data", out major, out reason));
            Assert.Equal("COULD_NOT_DETERMINE_MAJOR_VERSION_FROM_FILE", reason);
        }

        [Fact]
        public void ProductKeyIsGroupedByFourAndTheCaretFollowsTheTyping()
        {
            int caret = 4;
            bool backspace = false, delete = false;
            // A 22-character input is cut to 20 characters in four groups. The caret after ABCD
            // moves from 4 to 5 to step over the inserted dash.
            Assert.Equal("ABCD-1234-EFGH-5678-IJKL", InstallWrapperBusi.FormatCDKey("ABCD1234EFGH5678IJKLMN", ref caret, ref backspace, ref delete));
            Assert.Equal(5, caret);

            caret = 4;
            delete = true;
            // A delete with the caret just before the dash leaves the text and the caret as they
            // were, and clears the delete flag.
            Assert.Equal("ABCD-1234", InstallWrapperBusi.FormatCDKey("ABCD-1234", ref caret, ref backspace, ref delete));
            Assert.Equal(4, caret);
            Assert.False(delete);
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free port, which is read back before the listener is
            // stopped and handed to the server.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Starts the stand-in (stubs/LicensingServer) and waits until it listens.</summary>
        private static Process StartServer(int port)
        {
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            var exe = ProgramRunner.PathOf("LicensingServer.exe");
            // On Windows the program is run directly; elsewhere it is run through mono with its
            // path quoted, and the port is the last argument.
            var process = Process.Start(new ProcessStartInfo(windows ? exe : "mono", (windows ? "" : "\"" + exe + "\" ") + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Blocks until the server writes its first output line, which is taken as the sign
            // that it listens.
            process.StandardOutput.ReadLine();
            return process;
        }
    }
}
