/*
 * Layers manual per-coverage adjustments over totals held by a ReportTotals instance without
 * changing those totals. Each Set method reads the currently calculated amount for a coverage id,
 * derives an adjustment from it and the requested amount with Calculate.Adjustment, and stores the
 * result in its own BreakdownByIdDoubleVal. The matching Get method adds that stored adjustment to
 * the calculated amount read at call time. Six such pairs cover replacement cost, non-recoverable
 * and recoverable depreciation, the deductible, and the ACV and RC amounts over limits, and
 * ResetAll drops all adjustments and both flags at once.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Accumulation;

namespace Jalterel.Core.Project.Accumulation
{
    public class ReportTotalManualAdjustments
    {
        /// <summary>
        /// Held by reference from the owner; every getter reads its calculated values at call time
        /// rather than a snapshot.
        /// </summary>
        private readonly ReportTotals _reportTotals;
        /// <summary>
        /// Only stored and cleared here; nothing in this class reads it to change a calculation.
        /// </summary>
        private bool _rptTotalsWillSetOverLimits;

        /// <summary>
        /// One adjustment store per total, keyed by coverage id, each paired with the ReportTotals
        /// field that its Set and Get methods read.
        /// </summary>
        private readonly Collections.BreakdownByIdDoubleVal _rcvWithPFAndAddonsNoPwiAdj = new Collections.BreakdownByIdDoubleVal();
        private readonly Collections.BreakdownByIdDoubleVal _nonRecDeprecWithAddonsAdj = new Collections.BreakdownByIdDoubleVal();
        private readonly Collections.BreakdownByIdDoubleVal _recDeprecWithAddonsAdj = new Collections.BreakdownByIdDoubleVal();
        private readonly Collections.BreakdownByIdDoubleVal _deductAdj = new Collections.BreakdownByIdDoubleVal();
        private readonly Collections.BreakdownByIdDoubleVal _overLimitsACVAdj = new Collections.BreakdownByIdDoubleVal();
        private readonly Collections.BreakdownByIdDoubleVal _overLimitsRCAdj = new Collections.BreakdownByIdDoubleVal();

        internal ReportTotalManualAdjustments(ReportTotals reportTotals)
        {
            _reportTotals = reportTotals;
        }

        public bool ReportTotalWillSetAmtOverLimits
        {
            get
            {
                return _rptTotalsWillSetOverLimits;
            }
            set
            {
                _rptTotalsWillSetOverLimits = value;
            }
        }

        /// <summary>
        /// Becomes true on any SetDeductAdjusted call and stays true until ResetAll; no other
        /// method clears it.
        /// </summary>
        public bool HasManualDedAdjustment { get; private set; }

        /// <summary>
        /// Clears the adjustments for replacement cost, both depreciations, the deductible and the
        /// amounts over limits, and clears both flags.
        /// </summary>
        public void ResetAll()
        {
            _rcvWithPFAndAddonsNoPwiAdj.Reset();
            _nonRecDeprecWithAddonsAdj.Reset();
            _recDeprecWithAddonsAdj.Reset();
            _deductAdj.Reset();
            _overLimitsACVAdj.Reset();
            _overLimitsRCAdj.Reset();
            _rptTotalsWillSetOverLimits = false;
            HasManualDedAdjustment = false;
        }

        public void SetRCVWithPFAndAddonsNoPwi(int covID, double amt)
        {
            // The adjustment is derived against the value calculated at this moment; because the
            // getter adds it to the value read later, it acts as a fixed offset if the calculated
            // total changes afterwards.
            double calcVal = _reportTotals._rcvWithPFAndAddonsNoPwi.GetAmountByID(covID);
            var newAdj = Calculate.Adjustment(amt, calcVal);
            _rcvWithPFAndAddonsNoPwiAdj.Set(covID, newAdj);
        }

        public double GetRCVWithPFAndAddonsNoPwi(int covID)
        {
            // Calculated amount plus the stored adjustment for the same coverage id.
            return _reportTotals._rcvWithPFAndAddonsNoPwi.GetAmountByID(covID) +
                   _rcvWithPFAndAddonsNoPwiAdj.GetAmountByID(covID);
        }

        public void SetNonRecDeprecWithAddons(int covID, double amt)
        {
            double calcVal = _reportTotals._nonRecoverableDeprecWithAddons.GetAmountByID(covID);
            var newAdj = Calculate.Adjustment(amt, calcVal);
            _nonRecDeprecWithAddonsAdj.Set(covID, newAdj);
        }

        public double GetNonRecDeprecWithAddons(int covID)
        {
            return _reportTotals._nonRecoverableDeprecWithAddons.GetAmountByID(covID) +
                   _nonRecDeprecWithAddonsAdj.GetAmountByID(covID);
        }

        public void SetRecDeprecWithAddons(int covID, double amt)
        {
            double calcVal = _reportTotals._recoverableDeprecWithAddons.GetAmountByID(covID);
            var newAdj = Calculate.Adjustment(amt, calcVal);
            _recDeprecWithAddonsAdj.Set(covID, newAdj);
        }

        public double GetRecDeprecWithAddons(int covID)
        {
            return _reportTotals._recoverableDeprecWithAddons.GetAmountByID(covID) +
                   _recDeprecWithAddonsAdj.GetAmountByID(covID);
        }

        public void SetDeductAdjusted(int covID, double amt)
        {
            double calcVal = _reportTotals._deduct.GetAmountByID(covID);
            var newAdj = Calculate.Adjustment(amt, calcVal);
            _deductAdj.Set(covID, newAdj);
            // Set on every call, whatever adjustment value was derived.
            HasManualDedAdjustment = true;
        }

        public double GetDeductAdjusted(int covID)
        {
            return _reportTotals._deduct.GetAmountByID(covID) + _deductAdj.GetAmountByID(covID);
        }

        public void SetAmtOverLimitsACV(int covID, double amt)
        {
            double calcVal = _reportTotals._amtOverLimitsACV.GetAmountByID(covID);
            var newAdj = Calculate.Adjustment(amt, calcVal);
            _overLimitsACVAdj.Set(covID, newAdj);
        }

        public double GetAmtOverLimitsACV(int covID)
        {
            return _reportTotals._amtOverLimitsACV.GetAmountByID(covID) + _overLimitsACVAdj.GetAmountByID(covID);
        }

        public void SetAmtOverLimitsRC(int covID, double amt)
        {
            // The RC adjustment is taken against the full RC amount over limits held in
            // ReportTotals.
            double calcVal = _reportTotals._amtOverLimitsFullRC.GetAmountByID(covID);
            var newAdj = Calculate.Adjustment(amt, calcVal);
            _overLimitsRCAdj.Set(covID, newAdj);
        }

        public double GetAmtOverLimitsRC(int covID)
        {
            return _reportTotals._amtOverLimitsFullRC.GetAmountByID(covID) + _overLimitsRCAdj.GetAmountByID(covID);
        }
    }
}
