/*
 * Three checks on PTInfo, built with the estimate and line helpers of PaymentTrackerTests. They
 * cover starting a receipt grouping for an ID no group holds, the over-payment reported for a
 * first payment spread over two coverages, and a worksheet row still passing on its act's changes
 * after Reset.
 */
using System.Collections.Generic;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The payment tracker over an estimate (see PaymentTrackerTests): grouping receipts, the adjustments shown
    /// for a payment and the worksheet rows.
    /// </summary>
    public class PaymentTrackerMendsTests
    {
        [Fact]
        public void Opening_the_grouping_tool_on_a_receipt_no_group_holds_starts_an_empty_grouping()
        {
            int dwelling;
            // Estimate hands back the dwelling coverage ID, which Line needs.
            var tracker = new PTInfo(PaymentTrackerTests.Estimate(out dwelling));
            PaymentTrackerTests.Line(tracker, dwelling, 1000, 200);

            // Receipt 7 belongs to no group; the call still succeeds and leaves GroupActIDs empty.
            Assert.True(tracker.StartGroupReceipt(7));
            Assert.Empty(tracker.GroupActIDs);
        }

        [Fact]
        public void A_first_payment_over_two_credit_coverages_counts_each_coverages_credit_items_once()
        {
            int dwelling;
            var estimate = PaymentTrackerTests.Estimate(out dwelling);
            // AddCoverage returns the new coverage's ID.
            int contents = estimate.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Name = "Contents", Type = CovBaseType.Contents });
            var tracker = new PTInfo(estimate);
            var payment = new PTPaymentDoc { PaymentType = PTPaymentType.ACV_RCDeferred, SupplementNum = 0 };
            payment.PTPaymentDists.Add(new PTPaymentDistDoc { CoverageID = dwelling, Amount = 100, Deferred = 200 });
            payment.PTPaymentDists.Add(new PTPaymentDistDoc { CoverageID = contents, Amount = 50, Deferred = 100 });
            // A second PTInfo on the same estimate, with a -100 line on the dwelling and a -50
            // line on contents, becomes the payment's snapshot.
            var snapShot = new PTInfo(estimate);
            PaymentTrackerTests.Line(snapShot, dwelling, -100, 0);
            PaymentTrackerTests.Line(snapShot, contents, -50, 0);
            payment.PaymentTrackerSnapShot = snapShot.PaymentTracker;
            tracker.PaymentTracker.Payments.Add(payment);
            // Amounts are accumulated before the adjustments are read.
            tracker.Amounts.AccumulateAll(true);

            // 150 is 100 for the dwelling plus 50 for contents, each coverage taken once.
            Assert.Equal(150, tracker.GetPaymentAdjustments(0).OverPayment);
        }

        [Fact]
        public void A_row_reset_and_reloaded_still_passes_on_changes_of_its_line()
        {
            int dwelling;
            var tracker = new PTInfo(PaymentTrackerTests.Estimate(out dwelling));
            PaymentTrackerTests.Line(tracker, dwelling, 1000, 200);
            PTHeaderDoc header;
            PTItemDoc item;
            PTItemActDoc act;
            tracker.PaymentTracker.Worksheet.GetFirst(out header);
            header.GetFirst(out item);
            item.GetFirst(out act);
            // The row wraps the first act of the first item under the first header.
            var row = new PTRow(1, "", act, item, header, tracker, new ItemActIDList());
            var changed = new List<string>();
            row.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // After Reset, a change to the row's act is still expected to raise BaseAmount on the
            // row.
            row.Reset();
            row.PTAct.BaseAmount = 1200;

            Assert.Contains("BaseAmount", changed);
        }
    }
}
