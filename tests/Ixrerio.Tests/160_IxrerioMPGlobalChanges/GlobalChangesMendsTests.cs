using System;
using System.IO;
using System.Threading;
using Core.Data;
using Core.Data.Estimation;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.GlobalChanges.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    public class GlobalChangesMendsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "GlobalChangesMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>
        /// Depreciation reviewed item by item, set to make the items non-recoverable: the adjuster switches the
        /// kitchen's drywall back to recoverable on its review screen and accepts it, so it stays recoverable.
        /// </summary>
        [Fact]
        public void ARecoverableChoiceOnTheReviewScreenIsKept()
        {
            EstData project = EstData.CreateNewEst("00", "SMITH-FLOOD", null, ProductDatabase.State(_dataPath, "globalchanges99"));
            int coverage = project.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural });
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = project.NextAvailGrpID };
            Assert.True(project.AddNewGroup(project.RootGroup, null, room));
            var line = EstimateLines.Drywall(coverage);
            line.Recoverable = true;
            int linID = project.NextAvailLinID;
            Assert.True(project.LIN_AppendItem(room.ID, linID, line, 0, LinInsertSource.Standard, true));
            var edpl = new EDPL(project, null);
            project.UIExchange = new Shared.Project.MobileCSEstUIExchange(edpl, null);

            // The dialog's depreciation page set to make the items non-recoverable, the dialog's OK (which adds the
            // category scope), and the review made from what they return, as GlobalChangesPresenter.ProcessChanges does.
            var ret = new GlobalEstChangesReturn();
            var page = new DepreciationModel(ret, project);
            new DepreciationPresenter(page).SelectedDeprTypeIndex = 2;
            page.FillGlobalEstChangesReturn();
            var marks = new GroupMarks();
            marks.Mark(room.ID);
            var model = new GlobalChangesModel(edpl, ret, project.GetLINIdsForMarkedGroups(marks), marks, false, true);
            GlobalChangesPresenter dialog = null;
            using (var made = new ManualResetEventSlim())
            {
                model.InitAsync(() => { dialog = new GlobalChangesPresenter(model); made.Set(); });
                Assert.True(made.Wait(TimeSpan.FromSeconds(30)));
            }
            dialog.Initialized();
            dialog.OkCommand.Execute(null);
            var review = new PVDepreciationPresenter(new PVDepreciationModel(new GlobalEstChangesItems(edpl, model.GroupMarks, model.LinIDs, ret)));
            Assert.True(review.Run());
            Assert.False(review.IsRecoverable);
            review.IsRecoverable = true;
            ((Core.Sys.ButtonControllers.ButtonController)review.PVNavigationPresenter.ButtonList.ButtonList[1]).ButtonCommand.Execute(null);

            var item = TransferItemDoc.Create();
            Assert.Equal(ErrorStatus.Success, item.GetFromLinObj(project, linID));
            Assert.True(item.Recoverable);
        }

        /// <summary>The factoring review's grid asks each row for its symbol column.</summary>
        [Fact]
        public void AFactoringRowGivesItsSymbolToTheGrid()
        {
            var row = new FactoringRow("+", "R&R", ActFactoring.ActionType.Increase, 10);
            Assert.Equal("+", row.GetColVal(FactoringRow.SYMBOL_COL));
        }
    }
}
