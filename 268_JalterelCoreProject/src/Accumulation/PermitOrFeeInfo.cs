/*
 * Accumulates the per-coverage figures for one permit or fee: base amounts, extended amounts,
 * quantities and a factored flag, each keyed by coverage ID. Base amounts can be set outright,
 * added raw, or added from an item's activity breakdown. When added from a breakdown, the amount
 * is the RCV subtotal for that single coverage, optionally narrowed to one activity. BaseAmount
 * totals the base amounts over every coverage.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public class PermitOrFeeInfo
    {
        private BreakdownByIdDoubleVal _amountByCov;
        private BreakdownByIdDoubleVal _baseByCov;
        private BreakdownByIdDoubleVal _qty;
        private Dictionary<int, bool> _isFactoredByCov;
        public bool IsPriceListFee { get; private set; }

        private ActivityBreakdown _amountBD = new ActivityBreakdown();

        /// <summary>
        /// All per-coverage stores start empty, so getters can be called for coverages that were
        /// never set.
        /// </summary>
        public PermitOrFeeInfo(bool isPriceListFee)
        {
            _amountByCov = new BreakdownByIdDoubleVal();
            _baseByCov = new BreakdownByIdDoubleVal();
            _qty = new BreakdownByIdDoubleVal();
            _isFactoredByCov = new Dictionary<int, bool>();
            IsPriceListFee = isPriceListFee;
        }

        public double GetBaseAmountByCoverage(int covID)
        {
            return _baseByCov.GetAmountByID(covID);
        }
        public void SetBaseAmountByCoverage(int covID, double baseAmount)
        {
            _baseByCov.Set(covID, baseAmount);
        }

        public void AddRawToBaseAmountByCoverage(int covID, double baseAmount)
        {
            _baseByCov.Add(covID, baseAmount);
        }
        public void AddItemToBaseAmount(ActivityBreakdown itemActBD, int covID)
        {
            AddItemActToBaseAmount(itemActBD, null, covID);
        }
        /// <summary>
        /// A null activity, as passed by AddItemToBaseAmount, leaves the sum unnarrowed by
        /// activity; the single-entry coverage collection limits it to covID.
        /// </summary>
        public void AddItemActToBaseAmount(ActivityBreakdown itemActBD, string activity, int covID)
        {
            ActBDCalcSumValues calcVal = new ActBDCalcSumValues
            {
                act = activity,
                vType = ValueType.RCV,
                epType = ExtPriceType.Subtotal,
                CoveragesAndSublimits = new CoverageAndSublimitCollection(1) { { covID, null } }
            };
            // Read-then-set makes repeated calls accumulate onto the stored base for covID rather
            // than replace it.
            double baseAmount = GetBaseAmountByCoverage(covID);
            SetBaseAmountByCoverage(covID, (baseAmount + itemActBD.CalculateSum(calcVal)));
        }

        public double GetExtendedAmountByCoverage(int covID)
        {
            return _amountByCov.GetAmountByID(covID);
        }
        public void SetExtendedAmountByCoverage(int covID, double extAmount)
        {
            _amountByCov.Set(covID, extAmount);
        }
        public double GetQtyByCoverage(int covID)
        {
            return _qty.GetAmountByID(covID);
        }
        public void AddToQuantity(double qty, int covID)
        {
            _qty.Add(covID, qty);
        }
        public void SetIsFactored(int coverageId, bool isFactored)
        {
            // The indexer overwrites an earlier flag for the same coverage instead of throwing as
            // Dictionary.Add would.
            _isFactoredByCov[coverageId] = isFactored;
        }

        /// <summary>
        /// Sums over all coverages, so it equals the total of every GetBaseAmountByCoverage value.
        /// </summary>
        public double BaseAmount
        {
            get { return _baseByCov.GetTotal(); }
        }

        public ActivityBreakdown ExtendedAmountBD
        {
            get { return _amountBD; }
        }
    }
}
