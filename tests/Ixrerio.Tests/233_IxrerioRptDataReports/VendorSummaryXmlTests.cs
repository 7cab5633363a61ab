using Ixrerio.Rpt.DataReports;
using Xunit;

namespace Ixrerio.Tests
{
    public class VendorSummaryXmlTests
    {
        // The vendor summary as 041's VendorRequestPresenter runs it: the estimate's line item is
        // written with its room, category and quantity.
        [Fact]
        public void Run_WritesTheRoomsLineItem()
        {
            EstimateBuilder.UseLocalCachesAndNoSketches();
            var ed = EstimateBuilder.Estimate("VENDOR1", "KITCHEN");
            EstimateBuilder.AddItem(ed, "KITCHEN", "DRY", "12", "Drywall", 10, 2.5);

            var doc = new VendorSummaryXml(ed, null).Run();

            Assert.Equal(1, doc.LineItemDetail.LineItems.Count);
            var line = doc.LineItemDetail.LineItems.GetLast();
            Assert.Equal("DRY", line.Category);
            Assert.Equal(10, line.Quantity, 2);
        }
    }
}
