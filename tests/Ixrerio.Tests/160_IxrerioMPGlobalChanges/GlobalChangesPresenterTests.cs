using System;
using System.IO;
using System.Threading;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.GlobalChanges.Presenter;
using Xunit;
using SalesTaxDoc = Ixrerio.Data.ProjPLShared.SalesTaxDoc;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The estimate's global changes (160's GlobalChangesPresenter) on a project opened from a SQLite product
    /// database: made as the grouping tree makes it (GroupingControlPresenter.GlobalChanges) and driven as 111's
    /// GlobalChangesViewManager and views drive it, a change applied to a room's line items changes the items.
    /// </summary>
    public class GlobalChangesPresenterTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "GlobalChangesPresenterTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8State NewState()
        {
            return ProductDatabase.State(_dataPath, "globalchanges");
        }

        private static double GrandTotal(EstData est)
        {
            var amounts = new ProjAmounts(est, ProjAmountsIgnore.IgnoreNone);
            amounts.Accumulate();
            return amounts.ReportTots.GrandTotal;
        }

        [Fact]
        public void MakingTheRoomsItemsTaxExemptTakesTheirTaxOff()
        {
            // A room with 100 SF of taxable drywall (material 1.00, labor 2.00 a unit) under 8% tax on material: 308.00.
            EstData project = EstData.CreateNewEst("00", "SMITH-FLOOD", null, NewState());
            project.Prm.SalesTaxes.Add(new SalesTaxDoc { Type = "Material", Base = "DIV_MAT", Rate = 8, Result = "", TaxOP = SalesTaxDoc.TaxOPType.Neither });
            int coverage = project.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural });
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = project.NextAvailGrpID };
            Assert.True(project.AddNewGroup(project.RootGroup, null, room));
            var line = EstimateLines.Drywall(coverage);
            line.Taxable = true;
            int linID = project.NextAvailLinID;
            Assert.True(project.LIN_AppendItem(room.ID, linID, line, 0, LinInsertSource.Standard, true));
            Assert.Equal(308.00, GrandTotal(project), 2);

            // The host's exchange (the desktop's EstUIExchange is in the UI part 149; Shared.Project's mobile one takes its place).
            var edpl = new EDPL(project, null);
            project.UIExchange = new Shared.Project.MobileCSEstUIExchange(edpl, null);
            project.Changed = false;

            // As GroupingControlPresenter.GlobalChanges makes it for the room marked in the tree.
            var marks = new GroupMarks();
            marks.Mark(room.ID);
            var model = new GlobalChangesModel(edpl, new GlobalEstChangesReturn(), project.GetLINIdsForMarkedGroups(marks), marks, false, true);
            GlobalChangesPresenter presenter = null;
            using (var made = new ManualResetEventSlim())
            {
                model.InitAsync(() => { presenter = new GlobalChangesPresenter(model); made.Set(); });
                Assert.True(made.Wait(TimeSpan.FromSeconds(30)));
            }

            // As GlobalChangesViewManager and its views join it: each queued review screen is run and shown, and
            // closing it goes on with the queue; the dialog's window closes and reports back.
            using (var finished = new ManualResetEventSlim())
            {
                Exception failed = null;   // the queue runs on the context's threads: what fails there is brought back
                presenter.PresentQueueItem = (queued, warning, next) =>
                {
                    try
                    {
                        Assert.True(string.IsNullOrEmpty(warning), warning);
                        var review = Assert.IsType<PVTOPRBPresenter>(queued);
                        review.EventCloseWindow += () => next();
                        Assert.True(review.Run());
                        Assert.Equal(1, review.ItemCount);
                        // The adjuster accepts the change for the item (the review's OK button).
                        var ok = (Core.Sys.ButtonControllers.ButtonController)review.PVNavigationPresenter.ButtonList.ButtonList[1];
                        ok.ButtonCommand.Execute(null);
                    }
                    catch (Exception e) { failed = e; finished.Set(); }
                };
                presenter.ChangesFinished = finished.Set;
                presenter.EventCloseWindow += presenter.DialogClosed;
                presenter.Initialized();
                // The changes are gathered off the UI thread and handed back through its context.
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());

                // Taxes/O&P with a review of each item; the items become tax exempt.
                Assert.Contains(presenter.ChangesTypeList, t => t.ChangesType == GlobalChangesTypeEnum.TOPRB);
                presenter.CurrentChangeType = GlobalChangesTypeEnum.TOPRB;
                presenter.IsPV = true;
                presenter.ToprbPresenter.IsExempt = true;
                presenter.OkCommand.Execute(null);
                Assert.True(finished.Wait(TimeSpan.FromSeconds(30)));
                Assert.Null(failed);
            }

            var changed = TransferItemDoc.Create();
            Assert.Equal(ErrorStatus.Success, changed.GetFromLinObj(project, linID));
            Assert.False(changed.Taxable);
            Assert.Equal(300.00, GrandTotal(project), 2);
            Assert.True(project.Changed);
        }

        // The dialog as 111's GlobalChangesView and GlobalChangesViewManager drive it: the automatic run that RunAutoView
        // shows when the change is not reviewed item by item, and the dialog's Cancel, which the manager hands back to
        // its caller.

        /// <summary>
        /// A kitchen with 100 SF of taxable drywall under 8% tax on material (308.00), and the dialog made for it as
        /// the grouping tree makes it, with the host's exchange in place.
        /// </summary>
        private GlobalChangesPresenter OpenDialog(out EstData project, out int linID)
        {
            project = EstData.CreateNewEst("00", "SMITH-FLOOD", null, NewState());
            project.Prm.SalesTaxes.Add(new SalesTaxDoc { Type = "Material", Base = "DIV_MAT", Rate = 8, Result = "", TaxOP = SalesTaxDoc.TaxOPType.Neither });
            int coverage = project.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural });
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = project.NextAvailGrpID };
            Assert.True(project.AddNewGroup(project.RootGroup, null, room));
            var line = EstimateLines.Drywall(coverage);
            line.Taxable = true;
            linID = project.NextAvailLinID;
            Assert.True(project.LIN_AppendItem(room.ID, linID, line, 0, LinInsertSource.Standard, true));
            Assert.Equal(308.00, GrandTotal(project), 2);

            var edpl = new EDPL(project, null);
            project.UIExchange = new Shared.Project.MobileCSEstUIExchange(edpl, null);
            project.Changed = false;

            var marks = new GroupMarks();
            marks.Mark(room.ID);
            var model = new GlobalChangesModel(edpl, new GlobalEstChangesReturn(), project.GetLINIdsForMarkedGroups(marks), marks, false, true);
            GlobalChangesPresenter presenter = null;
            using (var made = new ManualResetEventSlim())
            {
                model.InitAsync(() => { presenter = new GlobalChangesPresenter(model); made.Set(); });
                Assert.True(made.Wait(TimeSpan.FromSeconds(30)));
            }

            // GlobalChangesView closes its window on the presenter's CloseWindow, and the closed window ends the dialog.
            presenter.EventCloseWindow += presenter.DialogClosed;
            presenter.Initialized();
            // The changes are gathered off the UI thread and handed back through its context.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            return presenter;
        }

        private static bool Taxable(EstData project, int linID)
        {
            var item = TransferItemDoc.Create();
            Assert.Equal(ErrorStatus.Success, item.GetFromLinObj(project, linID));
            return item.Taxable;
        }

        [Fact]
        public void TheAutomaticRunChangesTheItemsAndLetsItsWindowCloseWhenDone()
        {
            GlobalChangesPresenter presenter = OpenDialog(out EstData project, out int linID);

            using (var finished = new ManualResetEventSlim())
            {
                Exception failed = null;   // the queue runs on the context's threads: what fails there is brought back
                presenter.PresentQueueItem = (queued, warning, next) =>
                {
                    try
                    {
                        // As the manager: no warning, so RunAutoView is made for the run, which closes to go on.
                        Assert.True(string.IsNullOrEmpty(warning), warning);
                        var run = Assert.IsType<RunAutoPresenter>(queued);
                        run.EventCloseWindow += () => next();
                        // RunAutoView keeps its window open while OK is disabled, that is until the run is through.
                        Assert.False(((RelayCommand)run.OkCommand).IsEnabled);
                        Assert.True(run.Run());
                        SpinWait.SpinUntil(() => run.Finished, TimeSpan.FromSeconds(30));
                        Assert.True(((RelayCommand)run.OkCommand).IsEnabled);
                        run.OkCommand.Execute(null);
                    }
                    catch (Exception e) { failed = e; finished.Set(); }
                };
                presenter.ChangesFinished = finished.Set;

                // Taxes/O&P without "review each item": the items become tax exempt in one run.
                presenter.CurrentChangeType = GlobalChangesTypeEnum.TOPRB;
                presenter.IsPV = false;
                presenter.ToprbPresenter.IsExempt = true;
                presenter.OkCommand.Execute(null);
                Assert.True(finished.Wait(TimeSpan.FromSeconds(30)));
                Assert.Null(failed);
            }

            Assert.False(Taxable(project, linID));
            Assert.Equal(300.00, GrandTotal(project), 2);
            Assert.True(project.Changed);
        }

        [Fact]
        public void CancelClosesTheDialogChangingNothingAndTellsTheCaller()
        {
            GlobalChangesPresenter presenter = OpenDialog(out EstData project, out int linID);
            bool closed = false, cancelled = false, presented = false, finished = false;
            presenter.EventCloseWindow += () => closed = true;
            // As the manager: the caller's cancel callback (the contents tab's window-closed handler).
            presenter.CancelClicked = () => cancelled = true;
            presenter.PresentQueueItem = (queued, warning, next) => presented = true;
            presenter.ChangesFinished = () => finished = true;

            presenter.CurrentChangeType = GlobalChangesTypeEnum.TOPRB;
            presenter.ToprbPresenter.IsExempt = true;
            presenter.CancelCommand.Execute(null);

            Assert.True(closed);
            Assert.True(cancelled);
            Assert.False(presented);
            Assert.False(finished);
            Assert.True(Taxable(project, linID));
            Assert.Equal(308.00, GrandTotal(project), 2);
            Assert.False(project.Changed);
        }
    }
}
