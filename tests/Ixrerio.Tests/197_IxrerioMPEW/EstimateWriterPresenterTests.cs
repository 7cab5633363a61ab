using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Proj.Presenter.Project;
using Ixrerio.MP.EW.Model;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.EW.ViewModel;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The estimate window's presenter (197's EstimateWriterPresenter, made as 227's EstimateManager makes it) over a
    /// project of a SQLite product database. Its window (136's EstimateWriterView, WPF) does not run under Mono: the
    /// destinations it handles are the cases of its NavigateToDestination, read from its source.
    /// </summary>
    public class EstimateWriterPresenterTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "EstimateWriterPresenterTests-" + Guid.NewGuid().ToString("N"));
        private readonly ApplicationEnum _previousApplication = ApplicationData.Application;
        private readonly string _previousComputerName = ApplicationData.ComputerName;
        private EstimateWriterPresenter _presenter;

        public void Dispose()
        {
            _presenter?.Dispose();
            string reason;
            ApplicationData.SetApplicationInfo(_previousApplication, _previousComputerName, out reason);
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>
        /// A project added to the database and its estimate window's presenter, as x.exe opens it: in the system
        /// profile 00, or in a profile installed as the program's install leaves it (test data, no licence key; see
        /// ProjectListTests), whose projects the project lists show.
        /// </summary>
        private EstimateWriterPresenter NewPresenter(string name, string profile = "00")
        {
            string reason;
            // As x.exe starts: the locks the estimate's save takes are the program's.
            Assert.True(ApplicationData.SetApplicationInfo(ApplicationEnum.Jalterel, Environment.MachineName, out reason));
            Xm8Tables tables = ProductDatabase.Create(_dataPath, "estimatewriter").Ixrerio;
            tables.Instance = 3;
            if (profile != "00")
                ProjectListTests.InstallProfile(tables.CoreTables, 101, profile);
            tables.SetProfile(profile);
            var state = new Xm8State(tables);
            // The recycle bin the save turns on keeps its folder under the local data folder.
            if (Paths.GetLocalDataPath() == null) Paths.LocalDataPath = Path.Combine(Path.GetTempPath(), "Ixrerio.Tests-local");
            bool existed;
            Assert.True(state.Xm8Tables.Estimate.AddIfNotExist(profile, name, state.UserCode, out existed));
            var edpl = new EDPL(EstData.CreateNewEst(profile, name, null, state), null);
            return _presenter = new EstimateWriterPresenter(new EstimateWriterModel(edpl, null, false), -1);
        }

        private static IEnumerable<TabStripBackstageItem> AllItems(IEnumerable<TabStripBackstageItem> items)
        {
            return items.SelectMany(i => new[] { i }.Concat(AllItems(i.Children)));
        }

        /// <summary>The case labels of the window's NavigateToDestination (those not under #if false).</summary>
        private static HashSet<EWDestination> DestinationsTheWindowHandles()
        {
            string source = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "..", "..", "..", "..", "136_IxrerioUIEW", "src", "EstimateWriterView.xaml.cs"));
            int start = source.IndexOf("public void NavigateToDestination(EWDestination ewDestination)", StringComparison.Ordinal);
            int end = source.IndexOf("private bool NavigateChild(", start, StringComparison.Ordinal);
            string body = Regex.Replace(source.Substring(start, end - start), @"#if false.*?#endif", "", RegexOptions.Singleline);
            return new HashSet<EWDestination>(Regex.Matches(body, @"case EWDestination\.(\w+):").Cast<Match>()
                .Select(m => (EWDestination)Enum.Parse(typeof(EWDestination), m.Groups[1].Value)));
        }

        [Fact]
        public void TheViewBackstageLeadsOnlyToPlacesTheWindowHandles()
        {
            EstimateWriterPresenter presenter = NewPresenter("SMITH-1");
            var raised = new List<EWDestination>();
            presenter.NavigateToDestination += raised.Add;

            // The strip fills its backstage through the presenter the first time the Project tab is chosen.
            var items = new ObservableCollection<TabStripBackstageItem>();
            bool built = false;
            presenter.SetupBackstage(items, (sender, e) => built = true);
            Assert.True(built);

            // Every item of the View group asks the window for its place.
            foreach (TabStripBackstageItem item in AllItems(items).Where(i => i.CommandParameter is EWDestination))
            {
                item.Command.Execute(item.CommandParameter);
            }

            Assert.Contains(EWDestination.SketchGrid, raised);
            Assert.Contains(EWDestination.PaymentTracker, raised);
            HashSet<EWDestination> handled = DestinationsTheWindowHandles();
            Assert.All(raised, destination => Assert.Contains(destination, handled));
        }

        /// <summary>The method a backstage item's command runs.</summary>
        private static string Handler(System.Windows.Input.ICommand command)
        {
            var handler = (Delegate)typeof(RelayCommand).GetField("_handler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(command);
            return handler.Method.Name;
        }

        [Fact]
        public void TheToolsEntriesAreLinksThatRunTheirHandlers()
        {
            EstimateWriterPresenter presenter = NewPresenter("SMITH-4");
            var items = new ObservableCollection<TabStripBackstageItem>();
            presenter.SetupBackstage(items, (sender, e) => { });

            // As 157's TabStrip draws the backstage: a top-level entry's children are group headers (text only), and
            // the children of those groups are the links, check boxes and separators that carry the commands.
            List<TabStripBackstageItem> headers = items.SelectMany(entry => entry.Children).ToList();
            Assert.All(headers, header => Assert.Null(header.Command));
            ILookup<string, TabStripBackstageItem> links = headers.SelectMany(header => header.Children)
                .Where(item => item.Type == TabStripBackstageItemType.Link && item.Command is RelayCommand)
                .ToLookup(item => Handler(item.Command));
            foreach (string tool in new[] { "OnInspect", "OnSaveSnapshotOfEstimate", "OnMakeScenarioPermanent", "OnResequenceLineNumbers",
                "OnLanneraSubmitClick", "OnResetPayments", "OnRoofEvaluation", "OnVendorInvoice", "OnEmailVendorLinksClick",
                "OnXactContentsTemplate", "OnTotalCostComparisonExport", "OnExportPackOut" })
            {
                Assert.True(links.Contains(tool), tool);
            }

            // Contents packout opens its export window (136's InventoryExportView); vendor invoice first asks for the tax
            // jurisdiction, which a new estimate lacks.
            InventoryExportViewModel packout = null;
            presenter.OpenInventoryExportView += vm => packout = vm;
            links["OnExportPackOut"].Single().Command.Execute(null);
            Assert.Same(presenter.EDPL, packout.EDPL);
            var warnings = new List<string>();
            presenter.Warning += (message, onClosed) => warnings.Add(message);
            links["OnVendorInvoice"].Single().Command.Execute(null);
            Assert.Equal(new[] { Ixrerio.Data.Res.RS.EW2_TAX_JURISDICTION_EMPTY }, warnings);
        }

        [Fact]
        public void ASaveWritesTheWindowLayoutAndStopsAtTheLicenceCheck()
        {
            EstimateWriterPresenter presenter = NewPresenter("SMITH-2");
            EstData project = presenter.EstData;
            // The host's exchange (the desktop's EstUIExchange is in the UI part 149; Shared.Project's mobile one
            // takes its place).
            project.UIExchange = new Shared.Project.MobileCSEstUIExchange(presenter.EDPL, null);

            // A line item added on the Estimate Items page (its presenter is the window's): the save then also
            // counts it among the profile's frequently used items.
            int coverage = project.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural });
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = project.NextAvailGrpID };
            Assert.True(project.AddNewGroup(project.RootGroup, null, room));
            project.EstItemsGroupMarks.UnmarkAll();
            project.EstItemsGroupMarks.Mark(room.ID);
            var container = new TransferContainerDoc();
            container.AddItem(EstimateLines.Drywall(coverage));
            presenter.EstimateViewPresenter.AddItemsHandlingDuplicates(container);

            bool layoutSaved = false;
            presenter.SaveWindowInfo += () => layoutSaved = true;
            bool done = false;
            Exception refused = Record.Exception(() => presenter.SaveAsync(() => done = true));

            // The window's layout goes into the estimate first (the strip's SaveLayouts); the frequently used items
            // are then saved compressed, which the Xceed licence check (in force, see the README) refuses.
            Assert.True(layoutSaved);
            Assert.IsType<LicenseException>(refused);
            Assert.False(done);
        }

        [Fact]
        public void CopyFromProjectTakesTheProjectPickedInTheListAndStopsWhereItsDocumentIsRefused()
        {
            EstimateWriterPresenter presenter = NewPresenter("SMITH-3", "XM");
            IXm8State state = presenter.EstData.Xm8State;
            // The project to copy from. Its row is added; its document is stored compressed, which the Xceed
            // licence check (in force, see the README) refuses, so the row holds none.
            EstData source = EstData.CreateNewEst("XM", "JONES-1", null, state);
            Assert.True(state.Xm8Tables.Estimate.Add(state, (ProjectDoc)source));
            byte[] zipped;
            Assert.IsType<LicenseException>(Record.Exception(() => ((ProjectDoc)source).SaveZip(out zipped)));

            CopyFromProjectPresenter copy = null;
            presenter.OpenCopyFromProject += p => copy = p;

            // The Project backstage's Copy From Project, its sixth entry (after Save, Save As, Quick Copy, Print and
            // Reprice; the texts of the tree's strings are empty).
            var items = new ObservableCollection<TabStripBackstageItem>();
            presenter.SetupBackstage(items, (sender, e) => { });
            Assert.True(items[5].IsEnabled);
            items[5].Command.Execute(null);
            Assert.NotNull(copy);

            // As 136's OpenCopyFromProject opens 100's CopyFromProjectView: warnings are its message boxes, and the
            // project button opens 002's ProjectSmartListDialogView, whose window closes when its presenter asks and
            // tells it so; there the user selects JONES-1 in the list and presses OK.
            var warnings = new List<string>();
            copy.Warning += (message, onClosed) => warnings.Add(message);
            copy.ShowFormSmartList += list =>
            {
                list.EventCloseWindow += list.DialogClosed;
                var model = (ProjectSmartListDialogModel)list.ProjectSmartListViewModel;
                List<ProjectSLRow> rows = ProjectListTests.Load((ProjectSmartListDataHandler)model.DataHandler);
                model.SelectedRows.Add(rows.Single(r => r.Name == "JONES-1"));
                model.OKCommand.Execute(null);
            };
            copy.ProjectsSLButtonClick.Execute(null);

            // The pick reaches the copy: JONES-1 is looked up and cannot be opened (no document), which the dialog
            // reports; nothing is offered to copy.
            Assert.True(SpinWait.SpinUntil(() => warnings.Count > 0, TimeSpan.FromSeconds(30)));
            Assert.Equal(new[] { Ixrerio.Data.Res.RS.PROJ_COPY_UNABLE_TO_OPEN }, warnings);
            Assert.Equal(string.Empty, copy.SelectedProject);
            Assert.False(((Core.Sys.ButtonControllers.ButtonController)copy.ButtonList.ButtonList[0]).IsEnabled);
        }
    }
}
