using System;
using System.Collections.Generic;
using System.IO;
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
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The estimate writer's item view (EstimateItemViewPresenter over its model and the project's EDPL) on a
    /// project opened from a SQLite product database: a line item added through the presenter lands in the
    /// marked room, the estimate's totals change, and the exchange to the screens is given back.
    /// </summary>
    public class EstimateItemViewPresenterTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "EstimateItemViewPresenterTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8State NewState()
        {
            return ProductDatabase.State(_dataPath, "estimates");
        }

        private static double GrandTotal(EstData est)
        {
            var amounts = new ProjAmounts(est, ProjAmountsIgnore.IgnoreNone);
            amounts.Accumulate();
            return amounts.ReportTots.GrandTotal;
        }

        [Fact]
        public void AnItemAddedThroughTheItemViewChangesTheTotals()
        {
            EstData project = EstData.CreateNewEst("00", "SMITH-FLOOD", null, NewState());
            int coverage = project.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural });
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = project.NextAvailGrpID };
            Assert.True(project.AddNewGroup(project.RootGroup, null, room));
            project.EstItemsGroupMarks.UnmarkAll();
            project.EstItemsGroupMarks.Mark(room.ID);
            Assert.Equal(0.00, GrandTotal(project), 2);

            // The host's exchange (the desktop's EstUIExchange is in the UI part 149, not built here; Shared.Project's
            // mobile one takes its place).
            var edpl = new EDPL(project, null);
            var exchange = new Shared.Project.MobileCSEstUIExchange(edpl, null);
            project.UIExchange = exchange;
            var presenter = new EstimateItemViewPresenter(new EstimateItemViewModel(edpl, false, false));

            // 100 SF of drywall, material 1.00 and labor 2.00 a unit.
            var line = EstimateLines.Drywall(coverage);
            var container = new TransferContainerDoc();
            container.AddItem(line);
            presenter.AddItemsHandlingDuplicates(container);

            int added;
            Assert.True(project.GetLastItemInGrp(room.ID, out added));
            Assert.NotEqual(0, added);
            Assert.Equal(300.00, GrandTotal(project), 2);
            Assert.Same(exchange, project.UIExchange);    // detached while inserting, given back when done
        }
    }
}
