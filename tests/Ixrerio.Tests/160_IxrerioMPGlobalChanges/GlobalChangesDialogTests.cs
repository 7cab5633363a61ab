using System;
using System.IO;
using System.Threading;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.GlobalChanges.Presenter;
using Xunit;
using SalesTaxDoc = Ixrerio.Data.ProjPLShared.SalesTaxDoc;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The global-changes dialog (160's GlobalChangesPresenter) on a project opened from a SQLite product database, as
    /// 111's GlobalChangesView and GlobalChangesViewManager drive it: the automatic run that RunAutoView shows when the
    /// change is not reviewed item by item, and the dialog's Cancel, which the manager hands back to its caller.
    /// </summary>
    public class GlobalChangesDialogTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "GlobalChangesDialogTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private static double GrandTotal(EstData est)
        {
            var amounts = new ProjAmounts(est, ProjAmountsIgnore.IgnoreNone);
            amounts.Accumulate();
            return amounts.ReportTots.GrandTotal;
        }

        /// <summary>
        /// A kitchen with 100 SF of taxable drywall under 8% tax on material (308.00), and the dialog made for it as
        /// the grouping tree makes it, with the host's exchange in place.
        /// </summary>
        private GlobalChangesPresenter OpenDialog(out EstData project, out int linID)
        {
            project = EstData.CreateNewEst("00", "SMITH-FLOOD", null, ProductDatabase.State(_dataPath, "globalchanges"));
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
