/*
 * Drives Core.Sys.Windows helpers one behaviour per test without showing any window. Two private
 * classes stand in for a model and a presenter dialog. Tests that touch the disk work under a
 * fresh GUID-named temp path and delete what they create. The event filter test waits on a
 * ManualResetEventSlim and then sleeps, so that any late event would still be recorded before the
 * filter is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Core.Sys.Windows;
using Core.Sys.Windows.Interface;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.Sys.Windows below the window: persisted tool strip state, tri-state selection trees,
    /// serializable dictionaries, DES buffers, event filtering and dropped-file flattening.
    /// </summary>
    public class CoreSysWindowsTests
    {
        [Fact]
        public void ToolStripStateReadsSavedValuesAndFillsDefaults()
        {
            // Only name, x and visible are given. ToString writes them back and fills y, width,
            // height and side with defaults, which makes seven keys.
            var state = new ToolStripStateData("name:Standard;x:40;visible:false");
            Dictionary<string, string> saved = Core.Sys.XactDoc.GetDictFromNameValStr(state.ToString());

            Assert.Equal("Standard", saved["name"]);
            Assert.Equal("40", saved["x"]);
            Assert.Equal("false", saved["visible"]);
            Assert.Equal("3", saved["y"]);
            Assert.Equal("100", saved["width"]);
            Assert.Equal("25", saved["height"]);
            Assert.Equal("0", saved["side"]);
            Assert.Equal(7, saved.Count);
        }

        [Fact]
        public void TriStateParentFollowsChildrenAndPushesItsOwnState()
        {
            // Only the root is tri-state. The children start selected, so clearing one child makes
            // the root null and clearing both makes it false.
            var root = new SelectableHierarchyItem<string>("root") { TriStateSelection = true };
            var first = new SelectableHierarchyItem<string>("first");
            var second = new SelectableHierarchyItem<string>("second");
            root.AddChild(first);
            root.AddChild(second);
            int changes = 0;
            root.OnSelectedChanged = () => changes++;

            first.Selected = false;
            Assert.Null(root.Selected);
            second.Selected = false;
            Assert.False(root.Selected);

            // Setting the root pushes true down to both children.
            root.Selected = true;
            Assert.True(first.Selected);
            Assert.True(second.Selected);
            // Only the direct change of root runs its callback, not the ones its children caused.
            Assert.Equal(1, changes);

            // RemoveChild also clears the removed child's Parent.
            root.RemoveChild(first);
            Assert.Null(first.Parent);
            Assert.Single(root.ChildItems);
        }

        [Fact]
        public void DictionaryProxyRoundTripsThroughXml()
        {
            var original = new Dictionary<string, int> { { "walls", 4 }, { "doors", 2 } };
            // XmlSerializer cannot write a Dictionary directly, so the dictionary goes out through
            // DictionaryProxy and comes back through ToDictionary.
            var serializer = new XmlSerializer(typeof(DictionaryProxy<string, int>));
            var writer = new StringWriter();
            serializer.Serialize(writer, new DictionaryProxy<string, int>(original));

            var read = (DictionaryProxy<string, int>)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal(original, read.ToDictionary());
        }

        [Fact]
        public void DesBufferDecryptsToTheDataPaddedWithZeros()
        {
            // Forty-one bytes is not a whole number of eight-byte DES blocks. After decryption the
            // original data is followed only by zero bytes, and decrypting with a different key
            // gives different leading bytes.
            byte[] data = Encoding.UTF8.GetBytes("A buffer of forty-one bytes to encrypt!!.");
            byte[] encrypted = DESBufferEncryption.Encrypt(data, "8bytekey");

            Assert.NotEqual(data, encrypted.Take(data.Length).ToArray());
            byte[] decrypted = DESBufferEncryption.Decrypt(encrypted, "8bytekey");
            Assert.Equal(data, decrypted.Take(data.Length).ToArray());
            Assert.All(decrypted.Skip(data.Length), b => Assert.Equal(0, b));
            Assert.NotEqual(data, DESBufferEncryption.Decrypt(encrypted, "otherkey").Take(data.Length).ToArray());
        }

        [Fact]
        public void EventFilterForwardsOnlyTheLastEventOfAWindow()
        {
            var raised = new List<string>();
            using (var done = new ManualResetEventSlim())
            using (var filter = new EventFilter<EventArgs>(null, 200))
            {
                filter.EventRaised += (sender, e) => { raised.Add((string)sender); done.Set(); };
                filter.PostEvent("first", EventArgs.Empty);
                filter.PostEvent("second", EventArgs.Empty);
                filter.PostEvent("third", EventArgs.Empty);

                // done fires on the first forwarded event. The extra 400 ms sleep lets any further
                // event arrive before disposal, so the list shows that only "third" was sent.
                Assert.True(done.Wait(5000));
                Thread.Sleep(400);
            }
            Assert.Equal(new[] { "third" }, raised);
        }

        [Fact]
        public void DroppedFoldersAreFlattenedOneLevel()
        {
            string dir = Path.Combine(Path.GetTempPath(), "CoreSysWindowsTests" + Guid.NewGuid().ToString("N"));
            string folder = Path.Combine(dir, "folder");
            Directory.CreateDirectory(Path.Combine(folder, "nested"));
            string loose = Path.Combine(dir, "loose.txt");
            string inFolder = Path.Combine(folder, "a.txt");
            File.WriteAllText(loose, "x");
            File.WriteAllText(inFolder, "x");
            File.WriteAllText(Path.Combine(folder, "nested", "deep.txt"), "x");
            try
            {
                // The input mixes a loose file, a folder and a path that does not exist. Only
                // files lying directly in the folder are added, so deep.txt and the missing path
                // are left out, and the output follows the input order.
                Array files = new FileFlattener().FlattenOneLevel(new[] { loose, folder, Path.Combine(dir, "gone.txt") });

                Assert.Equal(new[] { loose, inFolder }, files.Cast<string>().ToArray());
            }
            finally
            {
                // The recursive delete removes the nested folder too, and it runs even when an
                // assertion fails.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FileSystemReportsFailureInsteadOfThrowing()
        {
            IFileInterface files = new WindowsFileSystem();
            string path = Path.Combine(Path.GetTempPath(), "CoreSysWindowsTests" + Guid.NewGuid().ToString("N") + ".txt");

            Assert.True(files.CreateFile(path));
            Assert.True(files.AppendAllText(path, "LocalData=x"));
            Assert.Equal("LocalData=x", File.ReadAllText(path));
            Assert.True(files.SafeDelete(path));
            Assert.False(File.Exists(path));
            // Each call returns a bool instead of throwing: deleting a file that is already gone
            // still returns true.
            Assert.True(files.SafeDelete(path));
            // The path below is nested under a file, so the append cannot succeed and returns
            // false.
            Assert.False(files.AppendAllText(Path.Combine(path, "missing", "f.txt"), "x"));
        }

        [Fact]
        public void RemovingAnEntryByIdSkipsEntriesWithoutACommandParameter()
        {
            var list = new TabStripBackstageDynamicList();
            list.AddEntry(new TabStripBackstageItem("none"));
            list.AddEntry(new TabStripBackstageItem("recent") { CommandParameter = "recent" });

            // The entry without a CommandParameter has no id to match, so removal by id passes
            // over it and only "recent" is removed.
            list.RemoveEntry("recent");

            Assert.Single(list.Entries);
            Assert.Null(list.Entries[0].CommandParameter);
        }

        [Fact]
        public void ShowHelpWithNoViewSubscribedDoesNothing()
        {
            var dialog = new HelpDialog();

            // No view has subscribed to the dialog, and the test passes as long as ShowHelp
            // returns without an exception.
            dialog.ShowHelp();
        }

        [Fact]
        public void SignatureVmlBlockWithNoMsoNormalParagraphIsLeftAsItIs()
        {
            const string signature = "<div><!--[if gte vml 1]><v:shape alt=\"logo\"></v:shape><![endif]--></p></div>";
            var args = new object[] { signature };
            // ProccessOneHtmlImage is non-public, so it is found by reflection and invoked with
            // the signature as its only argument. False means the VML block was left alone,
            // because this HTML has a closing p but no MsoNormal paragraph.
            MethodInfo process = typeof(Outlook).GetMethod("ProccessOneHtmlImage", BindingFlags.Instance | BindingFlags.NonPublic);

            Assert.False((bool)process.Invoke(new Outlook(), args));
        }

        /// <summary>
        /// Model with no members, enough to construct the dialog.
        /// </summary>
        private sealed class NoModel : Core.Sys.IModel
        {
        }

        /// <summary>
        /// Minimal PresenterDialog whose Initialized does nothing, so ShowHelp can be called with
        /// no view attached.
        /// </summary>
        private sealed class HelpDialog : PresenterDialog<NoModel>
        {
            public HelpDialog() : base(new NoModel())
            {
            }

            public override void Initialized()
            {
            }
        }
    }
}
