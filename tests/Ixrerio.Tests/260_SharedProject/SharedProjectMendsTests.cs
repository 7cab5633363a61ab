using Shared.Project;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Shared.Project's grand total adjustment as the estimate screens drive it: an edit must leave the estimate
    /// marked as having something to save.
    /// </summary>
    public class SharedProjectMendsTests
    {
        [Fact]
        public void ARepeatedEqualAdjustmentKeepsTheEarlierChange()
        {
            // A second, equal set (a field losing focus) must not hide the first one.
            var adjustment = new GrandTotalAdjustmentModel(EstimateBuilder.Estimate("P1", "KITCHEN"));
            adjustment.SetAdjustedGrandTotalAmt(350.00);
            adjustment.SetAdjustedGrandTotalAmt(350.00);
            Assert.True(adjustment.IsChanged);
            adjustment.SetAdjustedGrandTotalPercent(5);
            adjustment.SetAdjustedGrandTotalPercent(5);
            Assert.True(adjustment.IsChanged);
        }
    }
}
