using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The WPF programs' pages and pictures that their start and jobs load by name from their own assembly's WPF
    /// resources (g.resources, where a pack URI or a relative StartupUri/Source looks; WPF does not run here).
    /// </summary>
    public class WpfProgramPagesTests
    {
        private static string[] WpfResources(Assembly assembly)
        {
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources")))
                return reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToArray();
        }

        /// <summary>A compiled page of the assembly as text: BAML keeps the type, key and element names as text.</summary>
        private static string Baml(Assembly assembly, string page)
        {
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources")))
            using (var text = new StreamReader((Stream)reader.Cast<DictionaryEntry>().Single(e => (string)e.Key == page).Value, Encoding.UTF8))
                return text.ReadToEnd();
        }

        [Fact]
        public void DeliverersRestartTickOpensTicked()
        {
            // notificationwindow.xaml's _realImage shows check.png (beside the page, src/): RestartJalterel (an image is shown) starts true, so
            // x.exe is restarted after a small update unless the user clears the tick.
            Assert.Contains("src/check.png", WpfResources(typeof(Deliverer.ExternalProcess).Assembly));
        }

        [Fact]
        public void DatabaseMaintenanceFindsTheWindowItsStartupUriNames()
        {
            // App.xaml's StartupUri "MainWindow.xaml" resolves against the assembly's root.
            Assert.Contains("mainwindow.baml", WpfResources(typeof(DatabaseMaintenance.SQLiteRepair).Assembly));
        }

        [Fact]
        public void UpDownEditorsFindTheirTemplateInTheThemeDictionary()
        {
            // XactUpDownEditorViewBase's default style (ThemeInfo: SourceAssembly) stands in themes/generic.xaml of
            // Core.UI.WPF; the scheduler's start-time editors (XactTimeUpDown) take their text box from it.
            Assert.Contains("themes/generic.baml", WpfResources(Assembly.Load("Core.UI.WPF")));
        }

        [Fact]
        public void PagedSmartListFindsItsPartsInTheThemeDictionary()
        {
            // The Control Center's lists (PagedSmartList, DefaultStyleKey) take their template from the same dictionary;
            // OnApplyTemplate casts each of these parts by name and fails without one. BAML keeps the type and element
            // names as text.
            string baml = Baml(Assembly.Load("Core.UI.WPF"), "themes/generic.baml");
            Assert.Contains("PagedSmartList", baml);
            foreach (var part in new[] { "_gridView", "_dataPager", "_searchbarButtonList", "_buttonList", "_searchText",
                "_busyIndicator", "_searchGrid", "_clearSearchButton", "_noneSelectionLink" })
                Assert.Contains(part, baml);
        }

        [Fact]
        public void DashboardXactNetPaneHoldsTheTemplatesAndPartsItsControlLooksUp()
        {
            // The Control Center dashboard's XactNet pane (110 XactNetCommunications): XactNetDataTemplateSelector takes the
            // picked box's template from LordeVexTemplatedControl's resources by these keys; its OnApplyTemplate looks up
            // the list (_smartList) and names the insured, branch and claim columns in it.
            string baml = Baml(Assembly.Load("Ixrerio.UI.XactNet"), "src/xactnet/xactnetcommunications.baml");
            foreach (var part in new[] { "InboxTemplate", "OutboxTemplate", "SentItemTemplate", "MessagesTemplate", "PendingUpdatesTemplate",
                "_smartList", "_insuredColumn", "_branchNumber", "_claimNumber" })
                Assert.Contains(part, baml);
        }
    }
}
