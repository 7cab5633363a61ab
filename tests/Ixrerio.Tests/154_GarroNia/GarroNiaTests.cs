/*
 * Runs GarroNia's tools in a unique temporary root: zip archives through XactZip, and the file
 * validator, inbox cleanup and estimate-to-transfer move through their forms. Forms are shown and
 * driven by finding named controls and clicking buttons. The test then checks the files left on
 * disk, the results text or the log. Dispose removes the registry key and the root.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GarroNia;
using Microsoft.Win32;
using Xunit;

namespace Ixrerio.Tests
{
    // GarroNia's file jobs, run through its own forms (shown, then their buttons clicked) and XactZip.
    // The product's paths are backslash paths, so these need MONO_IOMAP=all (build-and-test sets it).
    // The inbox test writes an install key under HKLM\Software\Fendanex (under Mono: /etc/mono/registry)
    // and removes it.
    public class GarroNiaTests : IDisposable
    {
        /// <summary>
        /// Passed to DBConnection by the inbox tests, which store the root under it as "Location".
        /// </summary>
        const string ProductKey = @"Software\Fendanex\GarroNiaTests";
        readonly string _root = Path.Combine(Path.GetTempPath(), "garronia-" + Guid.NewGuid().ToString("N"));

        public GarroNiaTests()
        {
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            // With false as the second argument a missing key raises no error, which matters
            // because most tests never create it.
            Registry.LocalMachine.DeleteSubKeyTree(ProductKey, false);
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// Creates missing parent folders first and returns the full path for use in headers and
        /// asserts.
        /// </summary>
        string MakeFile(string relativePath, string text)
        {
            string path = Path.Combine(_root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        static void Click(Form form, string buttonName)
        {
            ((Button)form.Controls.Find(buttonName, true).Single()).PerformClick();
        }

        [Fact]
        public void ZipWrittenWithStandardCrcAndReadBack()
        {
            // 500 numbers joined by CR LF are long and repetitive enough to be deflated.
            string numbers = string.Join("\r\n", Enumerable.Range(1, 500));
            var zip = new XactZip();
            zip.AddFile("check.txt", Encoding.ASCII.GetBytes("123456789"));     // stored: too short to shrink
            zip.AddFile("numbers.txt", Encoding.ASCII.GetBytes(numbers));       // deflated
            Assert.True(zip.SaveToByteArray(false, out byte[] data));

            // A zip local header keeps its CRC-32 at offset 14, little-endian. check.txt is the
            // first entry and starts at byte 0, so these four bytes are its CRC.
            Assert.Equal(0xCBF43926u, XactZip.Get4ByteUIntFromArray(data, 14));   // CRC-32 check value of "123456789"
            // Reading the deflated entry with System.IO.Compression shows the archive follows the
            // standard format.
            using (var archive = new ZipArchive(new MemoryStream(data)))
            using (var reader = new StreamReader(archive.GetEntry("numbers.txt").Open()))
                Assert.Equal(numbers, reader.ReadToEnd());

            var read = new XactZip();
            Assert.True(read.Load(data, out string reason), reason);
            Assert.Equal(new[] { "check.txt", "numbers.txt" }, read.CentralHeaderNames);
            // "CHECK.TXT" finds the entry stored as "check.txt", so the name lookup ignores case.
            Assert.Equal("123456789", Encoding.ASCII.GetString(read.ReadFile("CHECK.TXT")));
        }

        [Fact]
        public void AnEmptyZipLoadsAndLoadingAgainDoesNotRepeatEntries()
        {
            // An archive with no entries saves and then loads.
            Assert.True(new XactZip().SaveToByteArray(false, out byte[] empty));
            var zip = new XactZip();
            Assert.True(zip.Load(empty, out string reason), reason);

            var two = new XactZip();
            two.AddFile("a.txt", Encoding.ASCII.GetBytes("alpha"));
            two.AddFile("b.txt", Encoding.ASCII.GetBytes("beta"));
            Assert.True(two.SaveToByteArray(false, out byte[] data));
            Assert.True(zip.Load(data, out reason), reason);
            // Loading the same bytes a second time, after an earlier load of the empty archive,
            // must still list exactly the two names: loading replaces the entries instead of
            // adding to them.
            Assert.True(zip.Load(data, out reason), reason);
            Assert.Equal(new[] { "a.txt", "b.txt" }, zip.CentralHeaderNames);
        }

        [Fact]
        public void ZipWithLocalExtraFieldsIsReadPastThem()
        {
            // Made by Info-ZIP's zip, which puts time and owner fields after each local header's name.
            byte[] data = Convert.FromBase64String(
                "UEsDBAoAAAAAAIMYIlDqO5CpGAAAABgAAAALABwAWEFDVERPQy5YTUxVVAkAA6ZdDV6mXQ1edXgLAAEEAAAAAAQAAAAAPENPTkZJRyB2ZXJzaW9uPSIyOC4xIi8+" +
                "UEsBAh4DCgAAAAAAgxgiUOo7kKkYAAAAGAAAAAsAGAAAAAAAAQAAAKSBAAAAAFhBQ1RET0MuWE1MVVQFAAOmXQ1edXgLAAEEAAAAAAQAAAAAUEsFBgAAAAABAAEAUQAAAF0AAAAAAA==");
            var zip = new XactZip();
            Assert.True(zip.Load(data, out string reason), reason);

            // The archive holds one entry, so its uncompressed bytes can be taken without naming
            // it.
            Assert.Equal("<CONFIG version=\"28.1\"/>", XactZip.ByteArrayToString(zip.UncompressedIfOnlyOneHeader()));
            // Unzip writes the entry under its stored name into the given folder.
            Assert.True(zip.Unzip(Path.Combine(_root, "out")));
            Assert.Equal("<CONFIG version=\"28.1\"/>", File.ReadAllText(Path.Combine(_root, "out", "XACTDOC.XML")));
        }

        [Fact]
        public void FileValidatorReportsChangedRemovedAndAddedFilesAgainstTheBaseline()
        {
            string folder = Path.Combine(_root, "core");
            MakeFile(@"core/a.dll", "one");
            MakeFile(@"core/b.exe", "two");
            MakeFile(@"core/notes.txt", "not a binary");
            string baseline = Path.Combine(_root, "FVBaseline.xml");
            using (var fv = new FileValidator())
            {
                // A baseline run records the files matching "*.dll, *.exe", with a space after the
                // comma, into FVBaseline.xml.
                fv.Init(new FVOpts { Baseline = true, BaseFolder = folder, BaseFile = baseline, Files = "*.dll, *.exe", Compare = false });
                fv.Show();
                Click(fv, "_goBtn");
            }
            // After the baseline, a.dll changes, b.exe is removed and c.dll is added.
            MakeFile(@"core/a.dll", "one, rebuilt");
            File.Delete(Path.Combine(folder, "b.exe"));
            MakeFile(@"core/c.dll", "three");

            using (var fv = new FileValidator())
            {
                fv.Init(new FVOpts { Compare = true, CompFile = folder, BaseFile2 = baseline });
                fv.Show();
                Click(fv, "_goBtn");
                string results = fv.GetResults();

                Assert.Contains("Added:\r\nc.dll  CRC:", results);
                Assert.Contains("Removed:\r\nb.exe  CRC:", results);
                Assert.Contains("Changed:\r\na.dll  CRC:", results);
                // notes.txt matches no pattern, so it is not in either run.
                Assert.DoesNotContain("notes.txt", results);
                Assert.DoesNotContain("Errors:", results);
            }
        }

        [Fact]
        public void FileValidatorWithOverlappingPatternsAndATypedBaselineNameReportsThatFile()
        {
            string folder = Path.Combine(_root, "core");
            MakeFile(@"core/a.dll", "one");
            MakeFile(@"core/notes.txt", "two");
            using (var fv = new FileValidator())
            {
                // a.dll and notes.txt both match "*.*", and a.dll matches "*.dll" too. The
                // baseline and the compare run in one pass over the same folder, so any difference
                // would mean a file was counted twice.
                fv.Init(new FVOpts { Baseline = true, BaseFolder = folder, BaseFile = Path.Combine(_root, "first.xml"), Files = "*.dll,*.*", Compare = true, CompFile = folder });
                fv.Show();
                string typed = Path.Combine(_root, "typed.xml");
                // Typing into the box after Init must win over BaseFile: the report names the
                // typed file and that is the file written.
                fv.Controls.Find("_baseFile", true).Single().Text = typed;
                Click(fv, "_goBtn");
                string results = fv.GetResults();

                Assert.Contains("Baseline:  " + typed + "\r\n", results);
                Assert.Contains("No differences found.", results);
                Assert.DoesNotContain("Errors:", results);
                Assert.True(File.Exists(typed));
            }
        }

        [Fact]
        public void InboxCleanupDeletesTheSelectedHeaderAndTheFilesItLists()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(ProductKey))
                key.SetValue("Location", _root);
            // A header lists its stamp and then one "File name, size" line for each file it owns.
            MakeFile(@"XCentral/Inbox/Q1.hdr", "Stamp=Q1\r\nFile Q1.dat, 3\r\nFile Q1.jpg, 10\r\n");
            MakeFile(@"XCentral/Inbox/Q1.dat", "abc");
            MakeFile(@"XCentral/Inbox/Q1.jpg", "0123456789");
            MakeFile(@"XCentral/Inbox/Q2.hdr", "Stamp=Q2\r\nFile Q2.dat, 1\r\n");
            MakeFile(@"XCentral/Inbox/Q2.dat", "x");

            using (var connection = new DBConnection(ProductKey))
            using (var form = new InboxCleanupForm(connection, InboxCleanupForm.BoxType.Inbox, ""))
            {
                form.Show();
                var files = (ListBox)form.Controls.Find("_lbFiles", true).Single();
                // Each header shows up as its stamp. The order on screen is not fixed, so the
                // names are sorted before comparing.
                Assert.Equal(new[] { "Q1", "Q2" }, files.Items.Cast<object>().Select(o => o.ToString()).OrderBy(s => s));
                files.SelectedItem = files.Items.Cast<object>().Single(o => o.ToString() == "Q1");
                Click(form, "_btnDeleteFiles");

                Assert.Equal(new[] { "Q2" }, files.Items.Cast<object>().Select(o => o.ToString()));
            }
            // Q1's header and both files it lists are gone, while Q2's header and file are
            // untouched.
            Assert.Equal(new[] { "Q2.dat", "Q2.hdr" }, Directory.GetFiles(Path.Combine(_root, "XCentral", "Inbox")).Select(Path.GetFileName).OrderBy(s => s));
        }

        [Fact]
        public void InboxCleanupDeletesNoFileOutsideTheBox()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(ProductKey))
                key.SetValue("Location", _root);
            string outside = MakeFile(@"XCentral/keep.dat", "not in the box");
            // The header lists a relative path leading out of the box and the absolute path of the
            // same file, beside a file inside the box.
            MakeFile(@"XCentral/Inbox/Q1.hdr", "Stamp=Q1\r\nFile ../keep.dat, 14\r\nFile " + outside + ", 14\r\nFile Q1.dat, 3\r\n");
            MakeFile(@"XCentral/Inbox/Q1.dat", "abc");

            using (var connection = new DBConnection(ProductKey))
            using (var form = new InboxCleanupForm(connection, InboxCleanupForm.BoxType.Inbox, ""))
            {
                form.Show();
                var files = (ListBox)form.Controls.Find("_lbFiles", true).Single();
                files.SelectedItem = files.Items.Cast<object>().Single(o => o.ToString() == "Q1");
                Click(form, "_btnDeleteFiles");
            }
            // The file outside the Inbox must survive the deletion.
            Assert.True(File.Exists(outside));
        }

        string MoveEstimates(string estimates, string transfer)
        {
            // SupportTools writes its log into this text box, and the method returns that text.
            var output = new TextBox { MaxLength = 131072 };
            using (var connection = new DBConnection())
            using (var form = new EstimateToDT(connection, new SupportTools(output, connection)) { EstimatesPath = estimates, DataTransferPath = transfer })
            {
                form.Show();
                Click(form, "_moveBtn");
            }
            return output.Text;
        }

        [Fact]
        public void EstimateToDataTransferCopiesEstimatesUnderTheirTransferNames()
        {
            string estimates = Path.Combine(_root, "estimates");
            MakeFile(@"estimates/estimates.abc.xyz.doc.zip", "flat");
            MakeFile(@"estimates/estimates.q7.doc.zip", "flat 2");

            string log = MoveEstimates(estimates, Path.Combine(_root, "transfer"));

            // The two parts after "estimates." are swapped and joined by a space: abc.xyz becomes
            // "xyz abc". With one part, q7, the name ends in a space before .ESX.
            Assert.Contains("2 Estimates moved, 0 Warnings, 0 Errors", log);
            Assert.Equal("flat", File.ReadAllText(Path.Combine(_root, "transfer", "xyz abc.ESX")));
            Assert.Equal("flat 2", File.ReadAllText(Path.Combine(_root, "transfer", "q7 .ESX")));
            // The source file is still there, so the estimate is copied rather than moved.
            Assert.True(File.Exists(Path.Combine(estimates, "estimates.q7.doc.zip")));
        }

        [Theory]
        [InlineData("E=ab.c", "[2T] Customer 01", "AB~DC.ESX")]
        [InlineData("E=a~b c", "[2T] Customer 01", "A~~B~SC.ESX")]
        [InlineData("E=x:y?", "[2T] Customer 01", "X~CY~Q.ESX")]
        public void EstimateFoldersAreGroupedByProfileAndNamedByTheirCode(string estimateFolder, string profileFolder, string transferName)
        {
            // A folder layout P=<profile>/E=<code>/doc.zip. The profile 2T goes to a folder "[2T]
            // Customer 01".
            MakeFile(Path.Combine("estimates", "P=2T", estimateFolder, "doc.zip"), "doc");

            string log = MoveEstimates(Path.Combine(_root, "estimates"), Path.Combine(_root, "transfer"));

            Assert.Contains("1 Estimates moved, 0 Warnings, 0 Errors", log);
            // The code is upper-cased and special characters are escaped with '~': '.' becomes ~D,
            // a space ~S, '~' becomes ~~, ':' ~C and '?' ~Q.
            Assert.Equal("doc", File.ReadAllText(Path.Combine(_root, "transfer", profileFolder, transferName)));
        }

        [Fact]
        public void EstimateFoldersAreNotMovedIntoAnExistingProfileFolder()
        {
            MakeFile(@"estimates/P=7E/E=1/doc.zip", "doc");
            // The profile folder [7E] exists before the move.
            Directory.CreateDirectory(Path.Combine(_root, "transfer", "[7E]"));

            string log = MoveEstimates(Path.Combine(_root, "estimates"), Path.Combine(_root, "transfer"));

            Assert.Contains("already exists", log);
            Assert.Contains("0 Estimates moved, 0 Warnings, 1 Errors", log);
            // The move is refused with one error, and nothing is written into the existing folder.
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(_root, "transfer", "[7E]")));
        }
    }
}
