using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;
using Xunit;
using SalesTaxDoc = Ixrerio.Data.ProjPLShared.SalesTaxDoc;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in 041's view models: the grand total adjustment's comparable estimates, the model statement
    /// list without an edit-rights profile list, and the payment tracker's grouping tool.
    /// </summary>
    public class ProjViewModelMendsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ProjViewModelMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>A project with a dwelling coverage and 100 SF of drywall (material 1.00, labor 2.00 a unit).</summary>
        private EstData Project(Action<EstData> setUp = null)
        {
            EstData project = EstData.CreateNewEst("00", "SMITH-FLOOD", null, ProductDatabase.State(_dataPath, "projviewmodelmends"));
            setUp?.Invoke(project);
            int coverage = project.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural, Name = "Dwelling", PolicyLimit = 10000 });
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = project.NextAvailGrpID };
            Assert.True(project.AddNewGroup(project.RootGroup, null, room));
            TransferItemDoc line = EstimateLines.Drywall(coverage);
            line.Taxable = true;
            Assert.True(project.LIN_AppendItem(room.ID, project.NextAvailLinID, line, 0, LinInsertSource.Standard, true));
            return project;
        }

        [Fact]
        public void ComparablesEditedAfterAnEarlierOneIsRemovedAreSavedAsEdited()
        {
            EstData project = Project();
            // As the estimate writer's Grand Total Adjustment menu item makes it; the view adds three comparisons.
            var viewModel = new GrandTotalAdjustmentViewModel(project);
            for (int i = 0; i < 3; i++)
                viewModel.AddComparableEstimate.Execute(null);
            string[] names = { "Acme", "Best", "Crest" };
            for (int i = 0; i < 3; i++)
            {
                viewModel.ComparableEstimates[i].EstimateCompanyName = names[i];
                viewModel.ComparableEstimates[i].EstimateAmount = 1000 * (i + 1);
            }

            // The first row's remove button, then edits of the two rows left.
            GtaComparison first = viewModel.ComparableEstimates[0];
            first.RemoveComparableEstimate.Execute(first);
            Assert.Equal(2, viewModel.ComparableEstimates.Count);
            viewModel.ComparableEstimates[0].EstimateAmount = 2500;
            viewModel.ComparableEstimates[1].EstimateAmount = 3500;
            viewModel.SaveComparableEstimates();

            var saved = new List<string>();
            foreach (ComparableEstimateDoc comparable in project.EstimateDoc.GTAdjustment.ComparableEstimates)
                saved.Add(comparable.Name + "=" + comparable.Amount);
            Assert.Equal(new[] { "Best=2500", "Crest=3500" }, saved);
        }

        [Fact]
        public void SelectingAStatementBeforeTheEditRightsProfilesArriveOffersViewOnly()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "projviewmodelmends");
            // As the project reports preferences open the statements list before the profiles with edit rights arrive.
            var presenter = new ModelStatementSLDialogPresenter(new ModelStatementSLDialogModel(state, null, null, true, false));
            ModelStatementPagedSLViewModel list = presenter.StatementSLViewModel;

            // The grid selects a statement of profile 00 (storing one needs the licensed compression, so the row is
            // made as the list's data handler makes it); the view then asks the delete button whether it can run.
            list.SelectedRows.Add(new ModelStatementRow("OPENING", string.Empty, "00"));

            Assert.Equal(RS.EWD2_VIEW, list.EditContent);
            Assert.False(list.DeleteBtnCommand.CanExecute(null));
        }

        [Fact]
        public void AGroupPaymentOverTaxedItemsShowsTheBaseAmountColumn()
        {
            // 8% tax on the material, so the item's replacement cost differs from its base amount.
            EstData project = Project(p => p.Prm.SalesTaxes.Add(new SalesTaxDoc { Type = "Material", Base = "DIV_MAT", Rate = 8, Result = "", TaxOP = SalesTaxDoc.TaxOPType.Neither }));
            var presenter = new PaymentTrackerFormPresenter(new PaymentTrackerFormModel(project, false, PaymentTrackerType.FIRST_PAYMENT, false));

            // The adjuster ticks the drywall row and makes a group payment; the view shows the grouping tool.
            GroupingToolViewModel tool = null;
            presenter.ShowGroupingTool += vm => tool = vm;
            presenter.WorksheetData.First(r => r.ID > 0).Selected = true;
            presenter.MakeGroupPaymentCommand.Execute(null);

            Assert.NotNull(tool);
            Assert.True(tool.ShowSalesTaxColumn);
            Assert.True(tool.ShowBaseAmountColumn);
        }
    }
}
