using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Model.Preferences.Valuation;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;
using Ixrerio.MP.Proj.Presenter.Preferences;
using Ixrerio.MP.Proj.Presenter.Preferences.Valuation;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends of 041's presenters (login through underwriting checklist): the payment tracker's search, the
    /// loss defaults page and the valuation schedule dialog, each made as its caller makes it.
    /// </summary>
    public class ProjLoginAndPreferencePresenterMendsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ProjLoginAndPreferenceMends-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        [Fact]
        public void AForwardSearchAfterTheTrackersRowsShrankStartsAgainAtTheFirstRow()
        {
            // As PaymentTrackerFormPresenter.DoSearch makes the search dialog over the grid's rows.
            var rows = new ObservableCollection<object> { new PTHistRow("Advance 1", 100), new PTHistRow("Advance 2", 200), new PTHistRow("Advance 3", 300) };
            var search = new PaymentTrackerSearchPresenter(new PaymentTrackerSearchModel(), rows, new ObservableCollection<string>(), -1);
            var found = new List<int>();
            search.SearchHistoryFound += found.Add;

            search.OnSearchForward("advance 3");
            // Two rows go while the dialog is open; the next forward search wraps to the first row.
            rows.RemoveAt(2);
            rows.RemoveAt(1);
            search.OnSearchForward("advance");

            Assert.Equal(new[] { 2, 0 }, found);
        }

        [Fact]
        public void ClearingTheLossTimeKeepsTheDateOfLossAtMidnight()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "lossdefaults");
            // As PreferenceDialogPresenter opens the loss defaults page.
            var model = new LossDefaultsModel(new ProjDefaultsDoc(), new ObservableCollection<TypeOfLossInfo>(),
                new Dictionary<string, ObservableCollection<CauseOfLoss>>(), state, new PreferenceChanges.LossDefaultsChangeFlags());
            var page = new LossDefaultsPresenter(model);
            page.DateOfLoss = new XWDateTime(2024, 5, 17, 0, 0, 0);
            page.TimeOfLoss = new XWDateTime(2024, 5, 17, 14, 30, 0);

            // The time picker is cleared and pushes null.
            page.TimeOfLoss = null;

            Assert.Equal(new DateTime(2024, 5, 17), page.DateOfLoss.DateTime);
        }

        [Fact]
        public void ANewScheduleRowInsideTheSecondRowIsResetAndWarnedWhileEditing()
        {
            // As the valuation preference pages open the schedule dialog.
            var rows = new List<ValuationPricingSchedule> { new ValuationPricingSchedule(100, 500, 10), new ValuationPricingSchedule(1000, 2000, 20) };
            var dialog = new EldaVioSchedulePresenter(new EldaVioScheduleModel(rows, new List<ValuationPricingSchedule>(), EldaVioScheduleType.ArchitectFees, false));
            var warnings = new List<string>();
            dialog.Warning += (message, closed) => warnings.Add(message);

            // The grid inserts a row, and the user enters a beginning amount that the second row covers.
            var added = new ValuationPricingScheduleWrapper();
            dialog.PricingSchedule.Add(added);
            added.BeginningAmount = 1500;
            dialog.AddItemCellEditEnded();

            Assert.Equal(0, added.BeginningAmount);
            Assert.Single(warnings);
        }
    }
}
