using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EW.Model;
using Ixrerio.MP.EW.Presenter;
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

        /// <summary>A project added to the database and its estimate window's presenter, as x.exe opens it.</summary>
        private EstimateWriterPresenter NewPresenter(string name)
        {
            string reason;
            // As x.exe starts: the locks the estimate's save takes are the program's.
            Assert.True(ApplicationData.SetApplicationInfo(ApplicationEnum.Jalterel, Environment.MachineName, out reason));
            Xm8State state = ProductDatabase.State(_dataPath, "estimatewriter");
            // The recycle bin the save turns on keeps its folder under the local data folder.
            if (Paths.GetLocalDataPath() == null) Paths.LocalDataPath = _dataPath;
            bool existed;
            Assert.True(state.Xm8Tables.Estimate.AddIfNotExist("00", name, state.UserCode, out existed));
            var edpl = new EDPL(EstData.CreateNewEst("00", name, null, state), null);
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
    }
}
