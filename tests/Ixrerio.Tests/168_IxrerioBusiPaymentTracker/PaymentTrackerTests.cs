/*
 * Exercises the payment tracker the way the program drives it: each test builds an estimate with a
 * dwelling coverage through Estimate and wraps it in a PTInfo. It then adds worksheet lines with
 * Line, and payments through PostAdvance or by hand, and reads the per-coverage totals that
 * Accumulate recomputes. The estimate's program state is the State proxy, which answers each
 * interface call with a default, so nothing installed is needed. Any change to the worksheet or
 * payment list is followed by a fresh Accumulate before amounts are asserted.
 */
using System;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xunit;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The payment tracker as the program drives it: an estimate (EstData) whose tracker worksheet holds the
    /// line items' amounts per coverage, PTInfo over it, payments entered into the tracker's payment list as
    /// the payment screens post them, and the totals re-accumulated through PTInfo.Amounts.
    /// </summary>
    public class PaymentTrackerTests
    {
        /// <summary>
        /// The program's state (IXm8State) with nothing installed: every interface answers with defaults, no
        /// feature is available, and the translators pass names through untranslated.
        /// </summary>
        sealed class State : RealProxy
        {
            /// <summary>
            /// Private, so proxies come only from Make or from Invoke handing out a proxy for an
            /// interface-typed return value.
            /// </summary>
            State(Type type) : base(type) { }

            /// <summary>
            /// The transparent proxy looks like a T to callers; every member call on it is routed
            /// to Invoke.
            /// </summary>
            public static T Make<T>() => (T)new State(typeof(T)).GetTransparentProxy();

            /// <summary>
            /// Picks a result by method name first, then by return type, in the order of the
            /// branches. For example, a call returning int gets 0, and a call returning another
            /// interface gets a new State for that interface, so chains such as state.A.B keep
            /// yielding proxies instead of null.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var ret = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                object result;
                // A copy of the state is the same proxy, so code that copies it keeps talking to
                // this fake.
                if (call.MethodName == "ConstructICopy")
                    result = GetTransparentProxy();
                else if (ret == typeof(Translator))
                    result = new Translator(new Core.Interface.ITables.Translator((Core.Interface.ITables.IGlobalData)null));
                else if (ret == typeof(string))
                    result = "";
                else if (ret.IsInterface)
                    result = new State(ret).GetTransparentProxy();
                else if (ret.IsValueType && ret != typeof(void))
                    result = Activator.CreateInstance(ret);
                else
                    result = null;
                // The arguments go back as they came in, so out and ref parameters keep the
                // caller's values.
                return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
        }

        /// <summary>An estimate with a dwelling coverage; Sketch.Busi is not loaded here, so sketches are blank.</summary>
        internal static EstData Estimate(out int dwelling)
        {
            // Set before EstData is built, so any sketch module the estimate looks up is a State
            // proxy as well.
            Sketch.Interface.Hook.GetModuleExtension = (dll, type) => State.Make<Sketch.Interface.IDocModule>();
            var estimate = new EstData(State.Make<IXm8State>());
            // The returned coverage ID is handed back through dwelling and used as CoverageID on
            // worksheet items and payment distributions.
            dwelling = estimate.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Name = "Dwelling", Type = CovBaseType.Structural });
            return estimate;
        }

        /// <summary>A worksheet line of the tracker: base amount less recoverable depreciation is its ACV.</summary>
        internal static void Line(PTInfo tracker, int coverage, double baseAmount, double recDepreciation, double salvageInsured = 0)
        {
            // Builds the header, item and action chain that holds one amount set. Each call adds a
            // new header, so one call leaves one header in the worksheet; for example, Line(t, c,
            // 1000, 200) gives an ACV of 800.
            var item = new PTItemDoc { CoverageID = coverage };
            item.Add(new PTItemActDoc { BaseAmount = baseAmount, RecDepreciation = recDepreciation, SalvageInsured = salvageInsured });
            var header = new PTHeaderDoc();
            header.Add(item);
            tracker.PaymentTracker.Worksheet.Add(header);
        }

        /// <summary>An advance payment as the advance payment screen posts it: one distribution per coverage.</summary>
        static PTPaymentDoc PostAdvance(PTInfo tracker, int coverage, double amount)
        {
            // Stamps the tracker's current supplement number on the payment, as the posting screen
            // does.
            var payment = new PTPaymentDoc { PaymentType = PTPaymentType.Advanced, SupplementNum = tracker.PaymentTracker.SupplementNum };
            payment.PTPaymentDists.Add(new PTPaymentDistDoc { CoverageID = coverage, Amount = amount });
            tracker.PaymentTracker.Payments.Add(payment);
            return payment;
        }

        /// <summary>
        /// AccumulateAll(true) recomputes the totals from the worksheet and payment list, and only
        /// then are the worksheet amounts read.
        /// </summary>
        static WorksheetAmounts Accumulate(PTInfo tracker)
        {
            tracker.Amounts.AccumulateAll(true);
            return tracker.Amounts.WSAmounts;
        }

        [Fact]
        public void An_advance_payment_entered_in_the_tracker_lowers_the_coverage_balance()
        {
            int dwelling;
            var tracker = new PTInfo(Estimate(out dwelling));
            Line(tracker, dwelling, 1000, 200);
            // With no payments the outstanding ACV is the line's base less its recoverable
            // depreciation: 1000 - 200 = 800.
            Assert.Equal(800, Accumulate(tracker).GetOutstandingACVSettlementCov(dwelling));

            PostAdvance(tracker, dwelling, 250);

            var amounts = Accumulate(tracker);
            Assert.Equal(250, amounts.GetAdvancesPaid(dwelling));
            // The 250 advance comes off the 800 ACV owed: 800 - 250 = 550, which is also what
            // remains pending.
            Assert.Equal(550, amounts.GetOutstandingACVSettlementCov(dwelling));
            Assert.Equal(550, amounts.GetTotalPaymentPending(dwelling));
            // The coverage row of the tracker reads the same worksheet amounts.
            CovData row = tracker.Amounts.CovDataList[dwelling];
            // CovDataList is indexed by coverage ID, and its row shows the same numbers: 1000
            // estimated, 800 ACV and 200 depreciation.
            Assert.Equal(1000, row.EstAmt);
            Assert.Equal(800, row.ACV);
            Assert.Equal(200, row.RecDepreciation);
        }

        [Fact]
        public void An_advance_above_the_ACV_owed_is_an_overpayment_and_voiding_it_restores_the_balance()
        {
            int dwelling;
            var tracker = new PTInfo(Estimate(out dwelling));
            Line(tracker, dwelling, 1000, 200);
            var advance = PostAdvance(tracker, dwelling, 1000);

            var amounts = Accumulate(tracker);
            // An advance of 1000 against an ACV of 800 is over by 1000 - 800 = 200, and nothing is
            // left pending.
            Assert.Equal(200, amounts.GetOverpayment(dwelling));
            Assert.Equal(0, amounts.GetTotalPaymentPending(dwelling));

            Assert.True(tracker.CanPaymentBeVoided(advance));
            // After the void the payment stays in the list flagged Voided, and the next
            // accumulation leaves it out: advances paid drop to 0 and the full 800 is owed again.
            tracker.VoidPayment(advance);

            amounts = Accumulate(tracker);
            Assert.True(advance.Voided);
            Assert.Equal(0, amounts.GetAdvancesPaid(dwelling));
            Assert.Equal(800, amounts.GetOutstandingACVSettlementCov(dwelling));
        }

        [Fact]
        public void A_loss_of_use_payment_goes_to_the_loss_of_use_coverage_and_leaves_the_dwelling_owed()
        {
            int dwelling;
            var estimate = Estimate(out dwelling);
            // A second coverage, of type LossOfUse. The payment below names no coverage, yet the
            // test expects its 300 to land on this one and not on the dwelling.
            int lossOfUse = estimate.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Name = "Loss of use", Type = CovBaseType.LossOfUse });
            var tracker = new PTInfo(estimate);
            Line(tracker, dwelling, 1000, 200);
            var payment = new PTPaymentDoc { PaymentType = PTPaymentType.LossOfUse };
            payment.LossOfUseList.Add(new PTPaymentLossOfUseDoc { Amount = 300 });
            tracker.PaymentTracker.Payments.Add(payment);

            var amounts = Accumulate(tracker);
            Assert.Equal(300, amounts.GetTotLOUPaid(lossOfUse));
            Assert.Equal(0, amounts.GetTotLOUPaid(dwelling));
            Assert.Equal(800, amounts.GetOutstandingACVSettlementCov(dwelling));
        }

        [Fact]
        public void An_ACV_payment_is_voidable_only_in_its_own_supplement_an_advance_always()
        {
            int dwelling;
            var tracker = new PTInfo(Estimate(out dwelling));
            // Neither payment is in the tracker's list; CanPaymentBeVoided is asked about them
            // directly. Both are stamped with supplement 0.
            var acv = new PTPaymentDoc { PaymentType = PTPaymentType.ACV_RCDeferred, ACVAmount = 800, SupplementNum = 0 };
            var advance = new PTPaymentDoc { PaymentType = PTPaymentType.Advanced, SupplementNum = 0 };
            Assert.True(tracker.CanPaymentBeVoided(acv));

            // Moving the tracker to supplement 1 puts the ACV payment in an earlier supplement, so
            // it can no longer be voided, while the advance still can.
            tracker.PaymentTracker.SupplementNum = 1;

            Assert.False(tracker.CanPaymentBeVoided(acv));
            Assert.True(tracker.CanPaymentBeVoided(advance));
        }

        [Fact]
        public void A_first_ACV_payment_is_flagged_ACV_and_with_deferred_RC_also_deferred()
        {
            int dwelling;
            var tracker = new PTInfo(Estimate(out dwelling));
            Line(tracker, dwelling, 1000, 200);
            var covs = new CoverageIDList { dwelling };
            var payment = new PTPaymentDoc { PaymentType = PTPaymentType.ACV_RCDeferred, ACVAmount = 800 };
            string desc;

            // An ACV payment alone gives ACV; adding an RC deferred amount of 200 adds Deferred;
            // an advance gives no flags. The description out value is not checked.
            Assert.Equal(PTPayTypeFlags.ACV, PTInfo.GetPaymentFlags(tracker, covs, payment, out desc));
            payment.RCDeferredAmount = 200;
            Assert.Equal(PTPayTypeFlags.ACV | PTPayTypeFlags.Deferred, PTInfo.GetPaymentFlags(tracker, covs, payment, out desc));
            Assert.Equal(PTPayTypeFlags.None, PTInfo.GetPaymentFlags(tracker, covs, new PTPaymentDoc { PaymentType = PTPaymentType.Advanced }, out desc));
        }

        [Fact]
        public void Cancelling_a_group_receipt_that_was_never_started_keeps_the_worksheet()
        {
            int dwelling;
            var tracker = new PTInfo(Estimate(out dwelling));
            Line(tracker, dwelling, 1000, 200);

            // No group receipt was started, so cancelling one must not remove the worksheet header
            // that Line added.
            tracker.CancelGroupReceipt();

            Assert.Equal(1, tracker.PaymentTracker.Worksheet.Count);
        }

        [Theory]
        [InlineData(SalvageOptionEnum.LineItemsSum, 50)]
        [InlineData(SalvageOptionEnum.LumpSum, 100)]
        public void Insured_salvage_is_the_lines_sum_or_the_lump_sum_retention_on_the_salvage_coverage(SalvageOptionEnum option, double expected)
        {
            int dwelling;
            var estimate = Estimate(out dwelling);
            estimate.SetConvertTag("ResetReprice28", true);
            // The salvage option, a retention of 100, and the dwelling as salvage coverage are set
            // before PTInfo is built over the estimate.
            estimate.Prm.SalvageOption = option;
            estimate.Prm.SalvageRetention = 100;
            estimate.Prm.SalvageCoverageID = dwelling;
            var tracker = new PTInfo(estimate);
            // Insured salvage of 30 and 20 on two lines: LineItemsSum expects 30 + 20 = 50, and
            // LumpSum expects the retention of 100.
            Line(tracker, dwelling, 1000, 200, 30);
            Line(tracker, dwelling, 500, 0, 20);

            Assert.Equal(expected, Accumulate(tracker).GetSalvageInsured(dwelling));
        }

        [Fact]
        public void Exporting_to_Excel_without_Excel_installed_writes_nothing_and_still_reports_completion()
        {
            int dwelling;
            var tracker = new PTInfo(Estimate(out dwelling));
            Line(tracker, dwelling, 1000, 200);
            tracker.Amounts.AccumulateAll(true);
            // A unique temp file name, so the file-existence check cannot see a file left by
            // another run.
            var file = Path.Combine(Path.GetTempPath(), "payment-tracker-" + Guid.NewGuid().ToString("N") + ".xls");
            var completed = false;
            var export = new ExcelImportExport();
            export.ExcelExportComplete += (sender, e) => completed = true;

            // The test expects the completion event to fire even though no file is written.
            export.ExportToExcel(tracker, dwelling, file);

            Assert.True(completed);
            Assert.False(File.Exists(file));
        }
    }
}
