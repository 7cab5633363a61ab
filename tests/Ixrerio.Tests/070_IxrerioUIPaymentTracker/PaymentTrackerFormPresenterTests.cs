using System;
using System.IO;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The payment tracker window's presenter (041's PaymentTrackerFormPresenter, which 070's PaymentTrackerFormView
    /// shows) over 168's tracker data, made as the estimate writer makes it (EstimateWriterPresenter.ShowPaymentTracker),
    /// on a project opened from a SQLite product database.
    /// </summary>
    public class PaymentTrackerFormPresenterTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "PaymentTrackerFormPresenterTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8State NewState()
        {
            return ProductDatabase.State(_dataPath, "payments");
        }

        /// <summary>A project with a dwelling coverage (limit 10,000) and 100 SF of drywall at 3.00 a unit.</summary>
        private EstData Project()
        {
            EstData project = EstData.CreateNewEst("00", "SMITH-FLOOD", null, NewState());
            int coverage = project.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural, Name = "Dwelling", PolicyLimit = 10000 });
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = project.NextAvailGrpID };
            Assert.True(project.AddNewGroup(project.RootGroup, null, room));
            var line = EstimateLines.Drywall(coverage);
            Assert.True(project.LIN_AppendItem(room.ID, project.NextAvailLinID, line, 0, LinInsertSource.Standard, true));
            return project;
        }

        [Fact]
        public void AnAdvancePaymentRecordedThroughTheTrackerChangesThePaidTotal()
        {
            EstData project = Project();
            // As the estimate writer opens a tracker not yet generated for a user with read-write access (not read-only).
            var presenter = new PaymentTrackerFormPresenter(new PaymentTrackerFormModel(project, false, PaymentTrackerType.FIRST_PAYMENT, false));
            Assert.Equal(0.00, presenter.AdvancesPaid, 2);
            Assert.True(presenter.MenuItemPTWorksheetMakeAdvancePaymentIsVisible);

            // The view shows the advance payment dialog; the adjuster enters 250.00 on the coverage and records it.
            AdvancePaymentPresenter dialog = null;
            presenter.ShowAdvancePayments += p => dialog = p;
            presenter.AdvancePayment.Execute(null);
            Assert.NotNull(dialog);
            ApRow row = Assert.Single(dialog.Rows);
            row.Amt = 250.00;
            dialog.Check = "1001";
            Assert.True(dialog.CanRecordPayment);
            dialog.EventCloseWindow += dialog.DialogClosed;   // the dialog's window closes and reports back
            dialog.RecordPaymentCommand.Execute(null);

            Assert.Equal(250.00, presenter.AdvancesPaid, 2);
            Assert.Single(presenter.PaymentData);
            Assert.True(project.Changed);
        }
    }
}
