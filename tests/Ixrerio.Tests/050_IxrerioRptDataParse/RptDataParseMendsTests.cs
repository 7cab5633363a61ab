using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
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
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Ixrerio.Rpt.DataParse (050) as the report engine joins it: the payment tracker sections a report template
    /// asks for with "exclude recoverable depreciation", and the supplement totals block.
    /// </summary>
    public class RptDataParseMendsTests
    {
        /// <summary>The program state with nothing installed: defaults everywhere, names pass untranslated.</summary>
        sealed class State : RealProxy
        {
            State(Type type) : base(type) { }

            public static T Make<T>() => (T)new State(typeof(T)).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var ret = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                object result;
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
                return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
        }

        /// <summary>A tracker over an estimate with a dwelling coverage and one worksheet line.</summary>
        static PTInfo Tracker(double baseAmount, double recDepreciation)
        {
            Sketch.Interface.Hook.GetModuleExtension = (dll, type) => State.Make<Sketch.Interface.IDocModule>();
            var estimate = new EstData(State.Make<IXm8State>());
            int dwelling = estimate.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Name = "Dwelling", Type = CovBaseType.Structural });
            var tracker = new PTInfo(estimate);
            var item = new PTItemDoc { CoverageID = dwelling };
            item.Add(new PTItemActDoc { BaseAmount = baseAmount, RecDepreciation = recDepreciation });
            var header = new PTHeaderDoc();
            header.Add(item);
            tracker.PaymentTracker.Worksheet.Add(header);
            return tracker;
        }

        static IEnumerable<double> WorksheetRecDepreciation(PTInfo tracker)
        {
            PTHeaderDoc header;
            tracker.PaymentTracker.Worksheet.GetFirst(out header);
            while (header != null)
            {
                PTItemDoc item;
                header.GetFirst(out item);
                while (item != null)
                {
                    PTItemActDoc act;
                    item.GetFirst(out act);
                    while (act != null)
                    {
                        yield return act.RecDepreciation;
                        item.GetNext(ref act);
                    }
                    header.GetNext(ref item);
                }
                tracker.PaymentTracker.Worksheet.GetNext(ref header);
            }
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
