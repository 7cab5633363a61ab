/*
 * Tests answer providers for estimate and work order reports. ProjAB answers either after
 * AccumulateProjAmounts or from amounts placed directly in its private _discountedAmounts field.
 * WorkOrderAB declines an enumeration whose filter names only the work order.
 */
using Core.Sys;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Rpt.ProjAB;
using ABID = Jalterel.Core.Project.AnswerBase.ABID;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Ixrerio.Rpt.ProjAB's ProjAB as the estimate reports ask it: a filter chain from the report
    /// data (question 112) down to the level asked about.
    /// </summary>
    public class ProjABTests
    {
        [Fact]
        public void A_room_without_subrooms_counts_no_missing_walls_on_its_subroom_0()
        {
            var ed = EstimateBuilder.Estimate("P", "KITCHEN");
            var ab = new ProjAB(ed, ProjAmountsIgnore.Contingencies);
            ab.AccumulateProjAmounts();
            // The filter runs to the KITCHEN grouping at subroom level 0. A room with no subrooms
            // still answers at that level, with zero missing walls.
            var filter = new ABPair(112, (int)ABID.GROUPING)
            {
                Next = new ABPair((int)ABID.GROUPING, EstimateBuilder.Room(ed, "KITCHEN").ID)
                {
                    Next = new ABPair((int)ABID.SubroomLvlOfThisItem, 0),
                },
            };

            Assert.Equal(ABStatus.OK, ab.GetValue(filter, new ABQuestion((int)ABID.NUM_MW_REC), out var answer));
            Assert.Equal(0, answer);
        }

        [Fact]
        public void The_discounted_item_total_answers_the_discounted_cost_not_the_discount()
        {
            var ed = EstimateBuilder.Estimate("P", "KITCHEN");
            var ab = new ProjAB(ed, ProjAmountsIgnore.Contingencies);
            var amounts = new DiscountedItemAmounts(ed) { ItemTotal = new NormalAndDiscounted(100.00, 85.00) };
            // The amounts are injected by reflection, so this test breaks if the private field
            // _discountedAmounts is renamed. No accumulation is run.
            typeof(ProjAB).GetField("_discountedAmounts", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ab, amounts);
            var filter = new ABPair(112, (int)ABID.DISCOUNTED_ITEMS) { Next = new ABPair((int)ABID.ITEM_TOTAL, 0) };

            Assert.Equal(ABStatus.OK, ab.GetValue(filter, new ABQuestion((int)ABID.DISCOUNTED), out var discounted));
            Assert.Equal(85.00, (double)discounted, 2);
            // The breakdown discount is normal minus discounted, 100.00 - 85.00 = 15.00, while
            // DISCOUNTED answers the 85.00 itself.
            Assert.Equal(ABStatus.OK, ab.GetValue(filter, new ABQuestion((int)ABID.DiscountedCostBreakdown_ItemDiscount), out var discount));
            Assert.Equal(15.00, (double)discount, 2);
        }

        [Fact]
        public void A_work_order_enumeration_naming_only_the_work_order_goes_to_the_project()
        {
            // This is called before the estimate is built for the work order data.
            EstimateBuilder.UseLocalCachesAndNoSketches();
            var ab = new WorkOrderAB(new WorkOrderData(EstimateBuilder.Estimate("P", "KITCHEN")));

            // The chain stops at WORK_ORDER with no level below it, so WorkOrderAB returns
            // NotHandled instead of answering.
            var status = ab.GetNextValue(new ABPair(112, (int)ABID.WORK_ORDER), new ABQuestion((int)ABID.CATEGORY), new ABEnum(), out _);

            Assert.Equal(ABStatus.NotHandled, status);
        }
    }
}
