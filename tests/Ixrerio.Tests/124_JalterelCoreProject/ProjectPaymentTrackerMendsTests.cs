/*
 * Tests the payment tracker's pending-payment and available-amount rules at two levels. One level
 * is the core benefit and coverage lists built by hand; the other is the business tracker built
 * over an estimate from PaymentTrackerTests. The second test expects the same limit from both, so
 * they must agree on how entered amounts are counted.
 */
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Xunit;
using JCP = Jalterel.Core.Project.PaymentTracker;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The payment tracker: Jalterel.Core.Project's pending benefits and coverage list, and Ixrerio.Busi.PaymentTracker's
    /// tracker over an estimate (see PaymentTrackerTests) with its coverage list.
    /// </summary>
    public class ProjectPaymentTrackerMendsTests
    {
        [Fact]
        public void A_coverage_whose_excess_RC_passes_its_recoverable_depreciation_pends_nothing_and_takes_nothing_from_the_others()
        {
            IPaymentTrackerDoc pt = new PaymentTrackerDoc();
            // Coverage 1's excess RC of 500 exceeds its recoverable depreciation of 100, so
            // nothing pends for it; coverage 2 gets no deduct entry here.
            pt.Deducts.GetByIDCreateIfNecessary(1).ExcessRC = 500;
            var benefits = new JCP.PTBenefitsWithinCoverage(pt, false);
            benefits.Add(new JCP.PTBenefitsWithinCoverageItem { CoverageID = 1, ActualReplacementCost = 800, ACV = 500, RecoverableDepreciation = 100 });
            benefits.Add(new JCP.PTBenefitsWithinCoverageItem { CoverageID = 2, ActualReplacementCost = 700, ACV = 500, RecoverableDepreciation = 200 });

            Assert.Equal(0, benefits.GetTotalPendingPayment(1));
            // The total over both coverages is coverage 2's 200 alone, so coverage 1's leftover
            // excess is not carried against coverage 2.
            Assert.Equal(200, benefits.GetTotalPendingPayment(new Jalterel.Core.Collections.CoverageIDList { 1, 2 }));
        }

        [Fact]
        public void The_most_a_coverage_can_take_counts_the_amounts_entered_on_coverages_numbered_from_one()
        {
            var list = new JCP.PTCoverageList();
            list.Add(new JCP.PTCoverageInfo { _coverageID = 1, _outstandingACV = 1000, UserEnteredAmount = 300 });
            list.Add(new JCP.PTCoverageInfo { _coverageID = 2, _outstandingACV = 1000, UserEnteredAmount = 200 });
            // 800 equals 1000 less the 200 entered on coverage 2, so coverage 1's own 300 does not
            // lower its own limit.
            Assert.Equal(800, list.GetFromCoverageID(1).MaxThatCanBeApplied);

            // The estimate's tracker: its dwelling coverage is number 1.
            int dwelling;
            var tracker = new PTInfo(PaymentTrackerTests.Estimate(out dwelling));
            PaymentTrackerTests.Line(tracker, dwelling, 1000, 200);
            // Amounts are accumulated before the coverage list is read, so the list reflects the
            // line just added.
            tracker.Amounts.AccumulateAll(true);
            var coverage = tracker.Amounts.WSAmounts.GetCoverageList().GetFromCoverageID(dwelling);
            coverage.UserEnteredAmount = 300;
            // The same 800 as the hand-built list is expected, here with an entry only on the
            // coverage itself.
            Assert.Equal(800, coverage.MaxThatCanBeApplied);
        }
    }
}
