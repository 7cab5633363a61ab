using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.DataParse.PaymentTracker;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Ixrerio.Rpt.DataParse (050) as the report engine joins it: the payment tracker sections a report template
    /// asks for with "exclude recoverable depreciation", and the supplement totals block.
    /// </summary>
    public class RptDataParseMendsTests
    {
        /// <summary>A tracker over an estimate with a dwelling coverage and one worksheet line.</summary>
        static PTInfo Tracker(double baseAmount, double recDepreciation)
        {
            int dwelling;
            var tracker = new PTInfo(PaymentTrackerTests.Estimate(out dwelling));
            PaymentTrackerTests.Line(tracker, dwelling, baseAmount, recDepreciation);
            return tracker;
        }

        static IEnumerable<double> WorksheetRecDepreciation(PTInfo tracker)
        {
            foreach (PTHeaderDoc header in tracker.PaymentTracker.Worksheet)
                foreach (PTItemDoc item in header)
                    foreach (PTItemActDoc act in item)
                        yield return act.RecDepreciation;
        }

        [Fact]
        public void PrintingTrackerSectionsWithoutRecoverableDepreciationLeavesTheEstimatesTrackerAsItWas()
        {
            PTInfo tracker = Tracker(1000, 200);
            var template = new Section { Width = 7.5f };

            // The supplement details a template asks for, printed with the "exclude recoverable depreciation" option.
            Assert.NotNull(PTReport.PrintPTSuppDetailsStandAlone(tracker, template, true));
            Assert.Equal(new[] { 200.0 }, WorksheetRecDepreciation(tracker));

            Assert.NotNull(PTReport.PrintPTSuppDetailsStandAloneByCov(tracker, template, true));
            Assert.Equal(new[] { 200.0 }, WorksheetRecDepreciation(tracker));
        }

        [Fact]
        public void SupplementDetailsForACurrentPaymentThatDoesNotExistAreLeftOut()
        {
            // The tracker has no payments, so the estimate's current payment position names none.
            PTInfo tracker = Tracker(1000, 200);
            Assert.Null(PTReport.PrintPTSuppDetails(tracker, new Section { Width = 7.5f }));
        }

        [Fact]
        public void SupplementTotalsHoldTheRcvChangeAsANumberUnderACommaDecimalCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var printer = new PTPrintSuppDetailsWithRCV { ShowQtyColumn = true };
                Section totals = printer.GenerateTotalsSection(0f, 7.5f, 1, 1234.5, 250.25);

                var values = totals.Children.OfType<NumericToken>().Where(t => t.Name == "NUM_TOK").Select(t =>
                {
                    double value;
                    SysConvert.StringToDouble(t.CurrentValue, out value);
                    return value;
                }).ToArray();
                // RCV column first, then ACV.
                Assert.Equal(new[] { 1234.5, 250.25 }, values);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
