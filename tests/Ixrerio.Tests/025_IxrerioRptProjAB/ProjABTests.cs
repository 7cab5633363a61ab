using Core.Sys;
using Ixrerio.Busi.ProjAccum;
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
    }
}
