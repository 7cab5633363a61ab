using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.ProjReprice;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Xunit;

namespace Ixrerio.Tests
{
    public class RepriceEstimateTests
    {
        public RepriceEstimateTests()
        {
            EstimateBuilder.UseLocalCachesAndNoSketches();
        }

        [Fact]
        public void RepricingToAPriceListThatLacksAnItemLeavesTheItemAndSwitchesTheList()
        {
            EstData ed = EstimateBuilder.Estimate("HOUSE", "KITCHEN");
            EstimateBuilder.AddItem(ed, "KITCHEN", "DRY", "1/2", "Drywall", 10, 2.0);
            ed.Prm.PriceList = "OLDPL";
            var newPl = new PLDoc();
            newPl.PLInfo.Name = "NEWPL";
            newPl.PLFees.Add(new PLFeeDoc { ID = 1 });
            var prm = new RepriceParams(new Ixrerio.Busi.EDPL.EDPL(ed, null))
            {
                PLCode = "NEWPL",
                NewPl = new PriceList(newPl),
                RepricePL = true,
            };
            var reprice = new RepriceEstimate(prm);

            // Without pausing on missing items, the item the new list lacks is neither held for checking nor changed.
            reprice.PrepareEstimateForReprice();
            Assert.Empty(reprice.ItemsToCheck);

            Assert.True(reprice.DoReprice());
            // The estimate now names the new list; the report keeps both, and the item that stayed is not repriced.
            Assert.Equal("NEWPL", ed.Prm.PriceList);
            Assert.Single(ed.Prm.PLFees);
            Assert.Equal("OLDPL", reprice.RepriceProjDoc.PlBefore);
            Assert.Equal("NEWPL", reprice.RepriceProjDoc.PlAfter);
            Assert.Empty(reprice.RepriceProjDoc.Items);
        }
    }
}
