/*
 * LimitInfo caps each added amount by a per-item limit, then by the aggregate still left, with
 * sublimits checked before the main limit. The parts cut off accumulate as ACV and RC overage.
 * Each test traces a short sequence of AddItem calls and checks every returned amount and the
 * totals.
 */
using Jalterel.Core.Project.Accumulation;
using Xunit;

namespace Ixrerio.Tests
{
    public class LimitAccumulationTests
    {
        [Fact]
        public void ItemsAreCappedBySingleThenAggregateLimitAndTheRestIsOverage()
        {
            var limit = new LimitInfo(500, 1200);
            var acv = new double[4];
            var rc = new double[4];

            // Traced with a 500 per-item limit and a 1200 aggregate; the second argument adds to
            // the RC side only. Item 1 gives 700 capped to 500 on both sides. Item 2 gives ACV 400
            // and RC 400 + 100 capped to 500. Item 3 gives ACV 300, reaching exactly 1200, while
            // RC has only 200 left. Item 4 gets 0. ACV overage is 1450 - 1200 = 250 and RC overage
            // is 1550 - 1200 = 350.
            acv[0] = limit.AddItem(700, 0, out rc[0], false);
            acv[1] = limit.AddItem(400, 100, out rc[1], false);
            acv[2] = limit.AddItem(300, 0, out rc[2], false);
            acv[3] = limit.AddItem(50, 0, out rc[3], false);

            Assert.Equal(new double[] { 500, 400, 300, 0 }, acv);
            Assert.Equal(new double[] { 500, 500, 200, 0 }, rc);
            Assert.Equal(250, limit.GetACVOverageAmount(false, null), 9);
            Assert.Equal(350, limit.GetRCOverageAmount(false, null), 9);
            Assert.True(limit.AcvAtAggregateLimit && limit.RcAtAggregateLimit);
        }

        [Fact]
        public void ASingleItemLimitWithNoAggregateLimitStillCapsEachItem()
        {
            var limit = new LimitInfo(500, 0);

            // An aggregate of 0 applies no aggregate cap. 700 (RC 800) is cut to 500, while 300
            // passes whole. Overage is 200 for ACV and 800 - 500 = 300 for RC.
            double acv = limit.AddItem(700, 100, out double rc, false);
            double small = limit.AddItem(300, 0, out double smallRc, false);

            Assert.Equal(500, acv, 9);
            Assert.Equal(500, rc, 9);
            Assert.Equal(300, small, 9);
            Assert.Equal(300, smallRc, 9);
            Assert.Equal(200, limit.GetACVOverageAmount(false, null), 9);
            Assert.Equal(300, limit.GetRCOverageAmount(false, null), 9);
        }

        [Fact]
        public void SublimitItemsPassTheSublimitThenTheMainLimit()
        {
            var limit = new LimitInfo(0, 1000);
            // Sublimit 7 caps its items at 300 and also draws on the 1000 main aggregate.
            limit.AddSublimit(7, 0, 300, false);

            // Traced: 500 in sublimit 7 is capped to 300, and the main item of 800 then gets the
            // 700 the aggregate has left. An unknown sublimit id, 99, gets 0 on both sides.
            // GetACVAmount(true) is 500 + 800 = 1300. ACV overage is 200 + 100 = 300; its second
            // argument splits this into 100 and 200, and with the first argument false it is 100.
            double sublimited = limit.AddSublimitItem(7, 500, 0, "EA", 1, out double sublimitedRc, false, null);
            double main = limit.AddItem(800, 0, out _, false);
            double unknown = limit.AddSublimitItem(99, 50, 0, "EA", 1, out double unknownRc, false, null);

            Assert.Equal(300, sublimited, 9);
            Assert.Equal(300, sublimitedRc, 9);
            Assert.Equal(700, main, 9);
            Assert.Equal(0, unknown + unknownRc, 9);
            Assert.Equal(1300, limit.GetACVAmount(true), 9);
            Assert.Equal(300, limit.GetACVOverageAmount(true, null), 9);
            Assert.Equal(100, limit.GetACVOverageAmount(true, true), 9);
            Assert.Equal(200, limit.GetACVOverageAmount(true, false), 9);
            Assert.Equal(100, limit.GetACVOverageAmount(false, null), 9);
        }
    }
}
