using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GarroNia;
using Microsoft.Win32;
using Xunit;

namespace Ixrerio.Tests
{
    // Issue 97's mends of GarroNia's zip class, file validator and inbox cleanup, run through XactZip and the
    // forms (shown, then their buttons clicked) as GarroNiaTests does. Needs MONO_IOMAP=all like those.
    public class GarroNiaMends97Tests : IDisposable
    {
        const string ProductKey = @"Software\Fendanex\GarroNiaMends97Tests";
        readonly string _root = Path.Combine(Path.GetTempPath(), "garronia97-" + Guid.NewGuid().ToString("N"));

        public GarroNiaMends97Tests()
        {
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(ProductKey, false);
            Directory.Delete(_root, true);
        }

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
        public void AnEmptyZipLoadsAndLoadingAgainDoesNotRepeatEntries()
        {
            Assert.True(new XactZip().SaveToByteArray(false, out byte[] empty));
            Assert.Equal(22, empty.Length);
            var zip = new XactZip();
            Assert.True(zip.Load(empty, out string reason), reason);
            Assert.True(zip.IsEmpty);

            var two = new XactZip();
            two.AddFile("a.txt", Encoding.ASCII.GetBytes("alpha"));
            two.AddFile("b.txt", Encoding.ASCII.GetBytes("beta"));
            Assert.True(two.SaveToByteArray(false, out byte[] data));
            Assert.True(zip.Load(data, out reason), reason);
            Assert.True(zip.Load(data, out reason), reason);
            Assert.Equal(new[] { "a.txt", "b.txt" }, zip.CentralHeaderNames);
        }

        [Fact]
        public void FileValidatorWithOverlappingPatternsAndATypedBaselineNameReportsThatFile()
        {
            string folder = Path.Combine(_root, "core");
            MakeFile(@"core/a.dll", "one");
            MakeFile(@"core/notes.txt", "two");
            using (var fv = new FileValidator())
            {
                fv.Init(new FVOpts { Baseline = true, BaseFolder = folder, BaseFile = Path.Combine(_root, "first.xml"), Files = "*.dll,*.*", Compare = true, CompFile = folder });
                fv.Show();
                string typed = Path.Combine(_root, "typed.xml");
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
        public void InboxCleanupDeletesNoFileOutsideTheBox()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(ProductKey))
                key.SetValue("Location", _root);
            string outside = MakeFile(@"XCentral/keep.dat", "not in the box");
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
            Assert.Empty(Directory.GetFiles(Path.Combine(_root, "XCentral", "Inbox")));
            Assert.True(File.Exists(outside));
        }
    }
}
