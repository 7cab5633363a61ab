using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.XactContents.CatSelReview;
using Ixrerio.MP.EWD.Presenter;
using Xunit;
using CategoryDoc = Ixrerio.Data.PLDoc.CategoryDoc;
using PLDoc = Ixrerio.Data.PLDoc.PLDoc;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in 142's lists and dialogs: the suggestion results trade graded selectors for plain ones,
    /// the review list's Ends With filter, a labor minimum dragged below the list, and the incomplete item's
    /// quantity check.
    /// </summary>
    public class EwdListsMendsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "EwdListsMendsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>A new estimate over a SQLite product database.</summary>
        private EstData Estimate() => EstData.CreateNewEst("00", "SMITH-LISTS", null, ProductDatabase.State(_dataPath, "ewdlistsmends"));

        /// <summary>An estimate whose price list holds the 1/2" drywall line.</summary>
        private static EDPL DrywallPriceList(EstData est)
        {
            var doc = new PLDoc();
            var pl = new PriceList(doc);
            var container = new TransferContainerDoc();
            container.AddItem(EstimateLines.Drywall(0));
            TransferItemDoc line = container.Item;
            var cat = new CategoryDoc();
            line.CatDoc.FillPLCat(pl, cat);
            doc.Categories.Add(cat);
            Assert.True(line.PutToPL(pl, null, null));
            return new EDPL(est, pl);
        }

        [Fact]
        public void GradedSuggestionsTakeThePlainPriceListItemWhereThereIsOne()
        {
            EDPL edpl = DrywallPriceList(EstimateBuilder.Estimate("LISTS"));
            // The search returned a high-grade drywall and a high-grade selector with no plain line in the list.
            var results = new CatSelHashSet();
            results.Add(new SelectorInfo("DRY", "1/2+", "Drywall - high grade", 0));
            results.Add(new SelectorInfo("DRY", "5/8+", "Drywall 5/8 - high grade", 0));

            results.Degrade(edpl);

            List<SelectorInfo> suggestions = results.ToList();
            Assert.DoesNotContain(null, suggestions);
            Assert.Equal(new[] { "1/2", "5/8+" }, suggestions.Select(s => s.DisplaySelector).OrderBy(s => s).ToArray());
        }

        [Fact]
        public void AnEndsWithFilterKeepsACellThatAlsoHoldsTheTextEarlier()
        {
            // The review list's column filter, as CatSelReviewModel makes one for a text column.
            Type type = typeof(CatSelReviewModel).Assembly.GetType("Ixrerio.MP.EWD.Model.XactContents.CatSelReview.StringFilteringModel", true);
            object filter = Activator.CreateInstance(type, true);
            const System.Reflection.BindingFlags inner = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            type.GetProperty("FirstFilteringConditionIndex", inner).SetValue(filter, (int)FilteringCondition.EndsWith);
            type.GetProperty("FirstFilterString", inner).SetValue(filter, "bc");

            Assert.False((bool)type.GetMethod("IsFilteredOut", inner).Invoke(filter, new object[] { "bcbc" }));
        }

        [Fact]
        public void ARowDroppedBelowTheListLandsBeforeTheNewRow()
        {
            EstData est = Estimate();
            for (int id = 1; id <= 3; id++)
                est.EmbeddedPL.Minimums.Add(new MinimumDoc { ID = id, Category = "DRY", Selector = "MIN" + id, Amount = 50 * id });
            var presenter = new LaborMinimumsPresenter(new LaborMinimumsModel(new EDPL(est, new PriceList(new PLDoc()))), null);
            presenter.UpdateLaborMinimums();

            // The first row is dragged and dropped under the last row, on no row.
            presenter.MoveRows(null, new List<LaborMinimumsRow> { presenter.LaborMinimums[0] });

            Assert.Equal(new[] { 2, 3, 1 }, presenter.LaborMinimums.Take(3).Select(r => r.MinimumDoc.ID).ToArray());
            Assert.True(presenter.LaborMinimums[3].IsNewRow);
        }

        [Fact]
        public void AnOutOfRangeQuantityIsRefusedAndNotSaved()
        {
            EDPL edpl = DrywallPriceList(Estimate());
            TransferItemDoc item = EstimateLines.Drywall(0);
            var model = new IncompleteItemModel(item, edpl);
            var presenter = new IncompleteItemPresenter(model);
            var warnings = new List<string>();
            presenter.Warning += (text, closed) => warnings.Add(text);

            // The user types a quantity past the largest allowed and presses OK.
            presenter.Quantity = 10000000;
            presenter.OkCommand.Execute(null);

            Assert.Single(warnings);
            Assert.Equal(Core.MP.Model.Result.Cancel, model.DialogResult);
            Assert.Equal(100, item.Qty);
        }
    }
}
