using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Core.Data;
using Core.Data.XCMil;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using PLDoc = Ixrerio.Data.PLDoc.PLDoc;
using Xunit;
using XCOptionsDoc = Core.Data.XCMil.XCOptionsDoc;
using XCSearchOptionsDoc = Core.Data.XCMil.XCSearchOptionsDoc;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Group 6 mends: an estimate without a price list keeps its own categories in the category
    /// cache; clearing the checkpoint price list falls back to the estimate's list; global changes
    /// over every item of the marked groups (no ID list) can start; the MIL use counter gets over a
    /// truncated or unreadable count file and lets two threads update one folder without stalling; and
    /// the MIL options documents drop their parsed lists when another document is assigned.
    /// </summary>
    public class EDPLMendsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "EDPLMendsTests-" + Guid.NewGuid().ToString("N"));
        private readonly ApplicationEnum _previousApplication = ApplicationData.Application;
        private readonly string _previousComputerName = ApplicationData.ComputerName;

        public void Dispose()
        {
            string reason;
            ApplicationData.SetApplicationInfo(_previousApplication, _previousComputerName, out reason);
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>A project on a new SQLite product database whose kitchen holds 100 SF of drywall.</summary>
        private EDPL Project(PriceList pl, out GroupingDoc room)
        {
            EstData project = EstData.CreateNewEst("00", "G6", null, ProductDatabase.State(_dataPath, "group6"));
            int coverage = project.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural, Name = "Dwelling", PolicyLimit = 10000 });
            room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = project.NextAvailGrpID };
            Assert.True(project.AddNewGroup(project.RootGroup, null, room));
            Assert.True(project.LIN_AppendItem(room.ID, project.NextAvailLinID, EstimateLines.Drywall(coverage), 0, LinInsertSource.Standard, true));
            return new EDPL(project, pl);
        }

        [Fact]
        public void WithoutAPriceListTheCategoryCacheHoldsTheEstimatesCategories()
        {
            GroupingDoc room;
            EDPL edpl = Project(null, out room);

            Assert.Contains(edpl.GetValidCategoriesList(LabelFilters.AllAdmin), cat => cat.Code == "DRY");
        }

        [Fact]
        public void ClearingTheCheckpointPriceListFallsBackToTheEstimatesList()
        {
            string reason;
            // As x.exe starts: the price list locks are the program's.
            Assert.True(ApplicationData.SetApplicationInfo(ApplicationEnum.Jalterel, Environment.MachineName, out reason));
            var main = new PriceList(new PLDoc());
            GroupingDoc room;
            EDPL edpl = Project(main, out room);
            // As the price list changer leaves it after opening another checkpoint list.
            edpl.ED.Prm.CheckPointPriceList = "CHKPT";
            edpl.CheckPointPL = new PriceList(new PLDoc());

            Assert.True(edpl.ChangeChkPntPriceList("", out reason));

            Assert.Same(main, edpl.CheckPointPL);
        }

        [Fact]
        public void GlobalChangesWithoutAnIdListTakeEveryItemOfTheMarkedGroups()
        {
            GroupingDoc room;
            EDPL edpl = Project(null, out room);
            var marks = new GroupMarks();
            marks.Mark(room.ID);
            var changes = new GlobalEstChangesReturn { MarkedCategories = new SysSortedList<string, CategoryDoc>() };
            changes.MarkedCategories.Add("DRY", new CategoryDoc());

            var items = new GlobalEstChangesItems(edpl, marks, null, changes);

            Assert.Equal(1, items.Count);
        }

        [Fact]
        public void AddingAnItemTheMarkedRoomAlreadyHoldsAsksTheUserAndYesAddsIt()
        {
            GroupingDoc room;
            EDPL edpl = Project(null, out room);
            var marks = new GroupMarks();
            marks.Mark(room.ID);
            int asked = 0;
            bool? added = null;
            // The duplicate question as the item screens open it; the user answers Yes.
            var dialog = new Ixrerio.MP.EWD.Model.DuplicateItemDialog();
            dialog.ShowPLAskUserView += ask =>
            {
                asked++;
                ((Core.Sys.ButtonControllers.ButtonController)ask.ButtonListModel.ButtonList[0]).ButtonCommand.Execute(null);
                ask.DialogClosed();
            };

            edpl.TestNotDuplicateItem("DRY", "1/2", "+", LinFlags.NONE, null, null, marks, EstimateLines.Drywall(0), ok => added = ok, dialog.OpenPLAskUserView);

            Assert.Equal(1, asked);
            Assert.True(added);
        }

        [Fact]
        public void UseCounterGetsOverATruncatedOrUnreadableCountFile()
        {
            var folder = Path.Combine(Path.GetTempPath(), "g6-mil-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var countFile = Path.Combine(folder, "InUseCount.xml");
            try
            {
                // A count file cut short by an interrupted write starts the count afresh.
                File.WriteAllText(countFile, "<XCMilUseTracker xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"><Entities>");
                Assert.True(XCMilUseTracker.Increment(folder, "machineA"));
                Assert.True(XCMilUseTracker.InUseFileExists(folder));

                // A count file that cannot be opened fails the call, but the folder's lock goes.
                File.Delete(countFile);
                Directory.CreateDirectory(countFile);
                Assert.ThrowsAny<Exception>(() => XCMilUseTracker.Increment(folder, "machineA"));
                Assert.False(File.Exists(Path.Combine(folder, "InUseCount.lck")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TwoThreadsCountingInOneFolderDoNotStall()
        {
            var folder = Path.Combine(Path.GetTempPath(), "g6-mil-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var counters = Enumerable.Range(0, 4).Select(n => Task.Run(() =>
                    Enumerable.Range(0, 5).All(i => XCMilUseTracker.Increment(folder, "machine" + n)))).ToArray();

                Assert.True(Task.WaitAll(counters, TimeSpan.FromSeconds(30)));
                Assert.All(counters, counter => Assert.True(counter.Result));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MilOptionsAssignedFromAnotherDocumentShowItsLists()
        {
            var options = new XCOptionsDoc();
            options.MILDownloadables = new List<MilDownloadable> { new MilDownloadable { Country = CountryType.USA } };
            var other = new XCOptionsDoc();
            other.MILDownloadables = new List<MilDownloadable> { new MilDownloadable { Country = CountryType.BELGIUM } };
            options.Assign(other);
            Assert.Equal(CountryType.BELGIUM, Assert.Single(options.MILDownloadables).Country);

            var search = new XCSearchOptionsDoc();
            search.MILSearchCultures = new List<MilSearchCultures> { new MilSearchCultures { Country = CountryType.USA } };
            var otherSearch = new XCSearchOptionsDoc();
            otherSearch.MILSearchCultures = new List<MilSearchCultures>();
            search.Assign(otherSearch);
            Assert.Empty(search.MILSearchCultures);
        }
    }
}
