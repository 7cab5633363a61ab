/*
 * Builds small estimates in memory and runs ProjAmounts accumulation over them. It checks coverage
 * totals, overhead and profit, sales tax, paid-if-incurred splits and per-line distributed
 * amounts, along with a few standalone helpers: sublimits, manual adjustments, room counts,
 * labor-minimum variation and component buckets. StateFake stands in for IXm8State, so no database
 * or program state is needed. Estimate creates the estimate over the fake, Line appends priced
 * lines to its room, and Accumulate runs the single pass whose results the assertions read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xunit;
using SalesTaxDoc = Ixrerio.Data.ProjPLShared.SalesTaxDoc;
using IMessage = System.Runtime.Remoting.Messaging.IMessage;

namespace Ixrerio.Tests
{
    public class ProjAccumTests
    {
        /// <summary>
        /// The program's state (IXm8State) as the estimate and its accumulation meet it: every interface it hands
        /// out answers with defaults, only the given features are available, lookups find no record, lists come
        /// back empty.
        /// </summary>
        sealed class StateFake : RealProxy
        {
            /// <summary>
            /// Shared with every nested proxy, so features made available at the top stay available
            /// on any interface reached through it.
            /// </summary>
            readonly object[] _available;
            StateFake(Type type, object[] available) : base(type) { _available = available; }

            /// <summary>
            /// Returns the transparent proxy cast to T. Every call on it, and on each interface it
            /// hands out, lands in Invoke.
            /// </summary>
            public static T Make<T>(params object[] available) => (T)new StateFake(typeof(T), available).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                var args = call.Args;
                var ret = method.ReturnType;
                object result;
                // ConstructICopy must be tested before the interface rule so that a copy is this
                // same proxy. IsAvailable must come before the bool rule, which would otherwise
                // answer true for every feature. Array.IndexOf compares with Equals, so a boxed
                // enum argument matches an equal value in the list. A bool method with an out
                // parameter answers false and one without answers true.
                if (method.Name == "ConstructICopy")
                    result = GetTransparentProxy();
                else if (method.Name == "IsAvailable")
                    result = Array.IndexOf(_available, args[0]) >= 0;
                else if (ret == typeof(bool))
                    result = !Array.Exists(method.GetParameters(), p => p.IsOut);
                else if (ret == typeof(string))
                    result = "";
                else if (ret.IsGenericType && ret.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    result = Array.CreateInstance(ret.GetGenericArguments()[0], 0);
                else if (ret.IsInterface)
                    result = new StateFake(ret, _available).GetTransparentProxy();
                else if (ret.IsValueType && ret != typeof(void))
                    result = Activator.CreateInstance(ret);
                else if (ret.IsClass && !ret.IsAbstract && ret.GetConstructor(Type.EmptyTypes) != null)
                    result = Activator.CreateInstance(ret);
                else
                    result = null;
                // Value-type out parameters that are still null are filled with their defaults, so
                // the caller's out variables receive a zero value. Reference-type outs stay null.
                var ps = method.GetParameters();
                for (int i = 0; i < ps.Length; i++)
                    if (ps[i].IsOut && args[i] == null && ps[i].ParameterType.GetElementType().IsValueType)
                        args[i] = Activator.CreateInstance(ps[i].ParameterType.GetElementType());
                // Hands back the result together with the argument array, which carries the out
                // values to the caller.
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        /// <summary>A new estimate with 10% overhead, 10% profit, one coverage and one room.</summary>
        static EstData Estimate(SalesTaxDoc.TaxOPType taxOP, out int coverageID, out int roomID, params object[] available)
        {
            // The fake state is built with only the features passed in. An empty list makes every
            // IsAvailable call answer false.
            EstData est = EstData.CreateNewEst("XX", "ACCUM", null, StateFake.Make<IXm8State>(available));
            est.Prm.Overhead = 10;
            est.Prm.Profit = 10;
            // An 8% tax on the material of every taxable line.
            var tax = new SalesTaxDoc { Type = "Material", Base = "DIV_MAT", Rate = 8, Result = "" };
            // Neither leaves the tax on material alone. TaxOnOP extends it to overhead and profit,
            // as the tax-on-O&P test traces.
            tax.TaxOP = taxOP;
            est.Prm.SalesTaxes.Add(tax);
            // Keep the returned coverage ID, because every line and every per-coverage total is
            // looked up by it.
            coverageID = est.Adm.CoverageLossInfo.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural });
            // The next free group ID is taken before adding, so the room's ID is already known
            // when AddNewGroup returns.
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen", ID = est.NextAvailGrpID };
            Assert.True(est.AddNewGroup(est.RootGroup, null, room));
            roomID = room.ID;
            return est;
        }

        /// <summary>Appends a priced, taxable, O&amp;P-able line to the room, as an import does.</summary>
        static int Line(EstData est, int roomID, int coverageID, string sel, string unit, double qty, double material, double labor, bool pwi = false)
        {
            var line = TransferItemDoc.Create();
            line.Cat = "DRY";
            line.Sel = sel;
            line.Act = "+";
            line.Unit = unit;
            line.Desc = sel;
            // Invariant culture keeps the decimal point a dot in the quantity text, whatever the
            // machine's culture.
            line.Calc = qty.ToString(System.Globalization.CultureInfo.InvariantCulture);
            line.Qty = qty;
            line.Taxable = true;
            line.RawOPable = true;
            line.KnownCoverageID = coverageID;
            line.PaidIfIncurred = pwi;
            TransferItemActivityDoc act = line.FindActivityCreateIfNeeded("+");
            // These are per-unit prices on the "+" activity. The extended line is quantity times
            // material plus labor, e.g. 100 × (1.00 + 2.00) = 300.00.
            act.MatNCS = material;
            act.LabBase = labor;
            // The ID is read before appending and passed in, so the caller gets back the same ID
            // the line is stored under.
            int id = est.NextAvailLinID;
            Assert.True(est.LIN_AppendItem(roomID, id, line, 0, LinInsertSource.Standard, true));
            return id;
        }

        static ProjAmounts Accumulate(EstData est)
        {
            // The sketch library (Sketch.Busi) is not built here, so the room dimension variables are left out.
            var amounts = new ProjAmounts(est, ProjAmountsIgnore.IgnoreDimVars);
            amounts.Accumulate();
            return amounts;
        }

        [Fact]
        public void AnEstimatesLinesAddUpToLineTotalsOverheadAndProfitTaxAndGrandTotal()
        {
            EstData est = Estimate(SalesTaxDoc.TaxOPType.Neither, out int cov, out int room);
            int drywall = Line(est, room, cov, "1/2", "SF", 100, 1.00, 2.00);    // 300.00, material 100.00
            int labor = Line(est, room, cov, "LAB", "HR", 4, 0, 12.50);            //  50.00, no material

            // One Accumulate pass fills both the report totals and the per-line distributed
            // amounts read below.
            ProjAmounts amounts = Accumulate(est);
            ReportTotals totals = amounts.ReportTots;

            Assert.Equal(350.00, totals.GetItemTotalByCov(cov), 2);
            Assert.Equal(35.00, totals.GetAddons1AmountByCov(cov), 2);         // overhead 10%
            Assert.Equal(35.00, totals.GetAddons2AmountByCov(cov), 2);         // profit 10%
            Assert.Equal(8.00, totals.GetSalesTaxAmountByCov(cov), 2);         // 8% of the 100.00 material
            Assert.Equal(358.00, totals.GetRCVByCov(cov), 2);                  // lines and tax, before O&P
            Assert.Equal(428.00, totals.GetRCVWithPFAndAddonsByCov(cov), 2);   // grand total

            // Each line's share, distributed from the same pass.
            Assert.Equal(368.00, amounts.ItemDistributedAmounts.GetLinInfo(drywall, "+").RCV, 2);
            Assert.Equal(60.00, amounts.ItemDistributedAmounts.GetLinInfo(labor, "+").RCV, 2);
            Assert.Equal(2, amounts.ItemDistributedAmounts.LineItemCount);
        }

        [Fact]
        public void APaidIfIncurredLineIsCountedApartFromTheOtherLines()
        {
            // Lines other than upgrades are paid if incurred only with the holdback feature.
            EstData est = Estimate(SalesTaxDoc.TaxOPType.Neither, out int cov, out int room, Core.Interface.ITables.AvailableEnum.FEATURE_HOLDBACK);
            Line(est, room, cov, "1/2", "SF", 100, 1.00, 2.00);
            Line(est, room, cov, "LAB", "HR", 4, 0, 12.50, pwi: true);

            ReportTotals totals = Accumulate(est).ReportTots;

            Assert.Equal(350.00, totals.GetItemTotalByCov(cov), 2);
            // The two parts make up the 350.00 item total: 50.00 PWI and 300.00 not.
            Assert.Equal(50.00, totals.GetItemTotalPWIByCov(cov), 2);
            Assert.Equal(300.00, totals.GetItemTotalNoPWIByCov(cov), 2);
        }

        [Fact]
        public void ATaxOnOverheadAndProfitIsTaxedOnTheAddonsAndSelectedByItsFilterLetter()
        {
            // TaxOnOP is the only difference from the first test's set-up, so the tax rises from
            // 8.00 to 9.60.
            EstData est = Estimate(SalesTaxDoc.TaxOPType.TaxOnOP, out int cov, out int room);
            Line(est, room, cov, "1/2", "SF", 100, 1.00, 2.00);

            ReportTotals totals = Accumulate(est).ReportTots;

            // 8% of the material, and of the overhead and profit on it (100.00 + 20% = 120.00).
            Assert.Equal(9.60, totals.GetSalesTaxAmountByCov(cov), 2);
            Assert.Equal(9.60, totals.GetSalesTaxAmountByCovByFilter(cov, "T"), 2);
            Assert.Equal(0.00, totals.GetSalesTaxAmountByCovByFilter(cov, "AN"), 2);
        }

        [Fact]
        public void ASublimitAppliesItsSingleItemLimitToEachUnitOfAnEachItemOnly()
        {
            // Both cases use the same limits, sublimit 7 and an amount of 300 over quantity 3.
            // Only the unit differs.
            var perUnit = new LimitInfo(0, 1000);
            perUnit.AddSublimit(7, 80, 10000, false);
            double eachAcv = perUnit.AddSublimitItem(7, 300, 0, "EA", 3, out double eachRc, false);

            var whole = new LimitInfo(0, 1000);
            whole.AddSublimit(7, 80, 10000, false);
            double areaAcv = whole.AddSublimitItem(7, 300, 0, "SF", 3, out double areaRc, false);

            Assert.Equal(240, eachAcv, 9);   // three units of 100, each held to 80
            Assert.Equal(240, eachRc, 9);
            Assert.Equal(80, areaAcv, 9);    // one amount of 300, held to 80
            Assert.Equal(80, areaRc, 9);
        }

        [Fact]
        public void ResettingTheManualAdjustmentsAlsoDropsTheAmountsOverLimits()
        {
            EstData est = Estimate(SalesTaxDoc.TaxOPType.Neither, out int cov, out int room);
            Line(est, room, cov, "1/2", "SF", 100, 1.00, 2.00);
            // The adjustments come from an accumulated estimate, so ResetAll has computed amounts
            // to fall back to.
            ReportTotalManualAdjustments adjustments = Accumulate(est).ReportTots.ManualAdjustments;

            adjustments.SetAmtOverLimitsACV(cov, 120.00);
            adjustments.SetAmtOverLimitsRC(cov, 150.00);
            adjustments.ResetAll();

            // Back to the computed amounts: nothing is over a limit here.
            Assert.Equal(0.00, adjustments.GetAmtOverLimitsACV(cov), 2);
            Assert.Equal(0.00, adjustments.GetAmtOverLimitsRC(cov), 2);
        }

        [Fact]
        public void ACopiedRoomCountsItsOwnItemsApartFromTheRoomItWasCopiedFrom()
        {
            var room = new RoomInfo();
            room.IncreaseItemCount(1);
            room.IncreaseNoteCount(1);

            // The copy starts from the original's counts of 1. Had it shared their counters, the
            // original would read 2 as well.
            var copy = new RoomInfo(room);
            copy.IncreaseItemCount(1);
            copy.IncreaseNoteCount(1);

            Assert.Equal(1, room.ItemCount.GetTotal());
            Assert.Equal(1, room.NoteCount.GetTotal());
            Assert.Equal(2, copy.ItemCount.GetTotal());
            Assert.Equal(2, copy.NoteCount.GetTotal());
        }

        [Fact]
        public void ALaborMinimumWithThePriceListsBaseAmountShowsNoVariation()
        {
            // BaseAmount equal to PriceListBaseAmount is what makes the variation zero, while the
            // adjusted 120 is still reported.
            var laborMin = new VariationLaborMin { ExistsInPriceList = true, BaseAmount = 150, PriceListBaseAmount = 150, AdjustedAmount = 120 };

            Assert.Equal(120.00, laborMin.GetPriceListAdjustedAmount(), 2);
            Assert.Equal(0.00, laborMin.GetVariationAmount(), 2);
        }

        [Fact]
        public void ANegativeAmountSetOnAnEmptyBucketStaysNegative()
        {
            // A PWI component at 10.00 a unit for 2 units; it has no non-PWI amounts yet.
            var component = new ComponentInfo(1, "M", 2, 2, 2, 10.00, false, 1, false, true, true, false, false, false, false, null);

            // The -5.00 goes into a bucket that holds nothing yet. The first query reads it back
            // unchanged, and the second reads the 2 × 10.00 = 20.00 the component already had.
            component.SetNonPwiExtendedAmount(-5.00);

            Assert.Equal(-5.00, component.GetExtendedAmount(-1, true, false, false), 2);
            Assert.Equal(20.00, component.GetExtendedAmount(-1, false, true, false), 2);
        }
    }
}
