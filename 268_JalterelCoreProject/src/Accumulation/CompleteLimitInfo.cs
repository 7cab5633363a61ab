/*
 * Tracks coverage limits in two parallel LimitInfo objects. The unfactored one always exists, and
 * the factored one is made from it when the first item with a nonzero factor deduction arrives.
 * Each Add method feeds the full amount to the unfactored side and the amount minus the factor
 * deduction to the factored side, and reports both results through LimitContributions. Sublimit
 * setup and the setters forward to both sides once the factored side exists. Amount getters and
 * limit properties read only the unfactored side. The factored overage getters fall back to the
 * unfactored side while there are no factored items.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
    public class CompleteLimitInfo
    {
        /// <summary>
        /// False until the first nonzero factor deduction. No code here sets it back to false.
        /// </summary>
        private bool _hasFactoredItems;

        // Unfactored LimitInfo is always created and will contain totals plus any unfactored items.
        private readonly LimitInfo _unfactoredLimitInfo;
        // Factored LimitInfo is ONLY created when factored items exist:
        private LimitInfo _factoredLimitInfo;

        /// <summary>
        /// Builds with a single-item limit of 0 and limitAmt as the aggregate limit.
        /// </summary>
        public CompleteLimitInfo(double limitAmt)
            : this(0, limitAmt)
        {
        }

        public CompleteLimitInfo(double singleItemLimit, double aggregateLimit)
        {
            _unfactoredLimitInfo = new LimitInfo(singleItemLimit, aggregateLimit);
        }

        /// <summary>
        /// Example: acvAmt 1000 and factorDeduction 200 add 1000 on the unfactored side and 800 on
        /// the factored side. While no factored item has arrived, the factored fields of
        /// contributions keep what new LimitContributions() gave them.
        /// </summary>
        public void AddItem(double acvAmt, double recDepr, double factorDeduction, bool isPwi, out LimitContributions contributions)
            //---------------------------------------
        {
            contributions = new LimitContributions();
            // Runs before the unfactored AddItem, so the factored copy is built from the
            // unfactored state as it was before this item was added.
            SetHasFactoredItems(factorDeduction);
            double contribRcAmt;
            double contribAcvAmt = _unfactoredLimitInfo.AddItem(acvAmt, recDepr, out contribRcAmt, isPwi);
            contributions.ActualCashValue = contribAcvAmt;
            contributions.ReplacementCost = contribRcAmt;
            if (_hasFactoredItems)
            {
                contribAcvAmt = _factoredLimitInfo.AddItem((acvAmt - factorDeduction), recDepr, out contribRcAmt, isPwi);
                contributions.FactoredActualCashValue = contribAcvAmt;
                contributions.FactoredReplacementCost = contribRcAmt;
            }
        }
        
        /// <summary>
        /// Follows the same pattern as AddItem, and only amt is reduced by factorDeduction. The
        /// sublimit id, unit, quantity, recoverable depreciation and estData go to both sides
        /// unchanged.
        /// </summary>
        public void AddSublimitItem(int sublimitId, double amt, double recDepr, double factorDeduction,
            string unit, double qty, bool isPwi, EstDataBase estData, out LimitContributions contributions)
            //---------------------------------------
        {
            contributions = new LimitContributions();
            SetHasFactoredItems(factorDeduction);
            double contribRcAmt;
            double contribAcvAmt = _unfactoredLimitInfo.AddSublimitItem(sublimitId, amt, recDepr, unit, qty, out contribRcAmt, isPwi, estData);
            contributions.ActualCashValue = contribAcvAmt;
            contributions.ReplacementCost = contribRcAmt;
            if (_hasFactoredItems)
            {
                contribAcvAmt = _factoredLimitInfo.AddSublimitItem(sublimitId, (amt - factorDeduction), recDepr, unit, qty, out contribRcAmt, isPwi, estData);
                contributions.FactoredActualCashValue = contribAcvAmt;
                contributions.FactoredReplacementCost = contribRcAmt;
            }
        }

        /// <summary>
        /// Follows the same pattern for additional-coverage items, and only the ACV amount is
        /// reduced for the factored side.
        /// </summary>
        public void AddAdditionalCoverageItem(double acvAmount, double recoverableDepreciation, double factorDeduction,
            string unit, double qty, bool isPwi, EstDataBase estData, out LimitContributions contributions)
            //---------------------------------------
        {
            contributions = new LimitContributions();
            SetHasFactoredItems(factorDeduction);
            double contribRcAmt;
            double contribAcvAmt = _unfactoredLimitInfo.AddAddlCovItem(acvAmount, recoverableDepreciation, unit, qty, out contribRcAmt, isPwi, estData);
            contributions.ActualCashValue = contribAcvAmt;
            contributions.ReplacementCost = contribRcAmt;
            if (_hasFactoredItems)
            {
                contribAcvAmt = _factoredLimitInfo.AddAddlCovItem(acvAmount - factorDeduction, recoverableDepreciation, unit, qty, out contribRcAmt, isPwi, estData);
                contributions.FactoredActualCashValue = contribAcvAmt;
                contributions.FactoredReplacementCost = contribRcAmt;
            }
        }

        /// <summary>
        /// Uses SysMath.IsZero on the deduction. The factored LimitInfo is built once from the
        /// unfactored one, and its state at that moment carries whatever was set up earlier. Later
        /// deductions, zero or not, don't rebuild it.
        /// </summary>
        private void SetHasFactoredItems(double factorDeduction)
            //-------------------------------------------
        {
            bool b = !SysMath.IsZero(factorDeduction);
            if (!_hasFactoredItems && b)
            {
                _factoredLimitInfo = new LimitInfo(_unfactoredLimitInfo);
                _hasFactoredItems = true;
            }
        }
        
        /// <summary>
        /// Each side is reduced only while it is not at both its ACV and its RC aggregate limit. It
        /// uses the matching contribution fields and the same side of limitInfo, so unfactored
        /// pairs with unfactored and factored with factored.
        /// </summary>
        public void ReduceAggregateLimitIfNotAtLimit(LimitContributions contributions, CompleteLimitInfo limitInfo)
        {
            if (!_unfactoredLimitInfo.AcvAtAggregateLimit || !_unfactoredLimitInfo.RcAtAggregateLimit)
            {
                _unfactoredLimitInfo.ReduceAggregateLimit(contributions.ActualCashValue, contributions.ReplacementCost, limitInfo._unfactoredLimitInfo);
            }
            if (_hasFactoredItems && (!_factoredLimitInfo.AcvAtAggregateLimit || !_factoredLimitInfo.RcAtAggregateLimit))
            {
                _factoredLimitInfo.ReduceAggregateLimit(contributions.FactoredActualCashValue, contributions.FactoredReplacementCost, limitInfo._factoredLimitInfo);
            }
        }

        /// <summary>
        /// Sublimits added before the first factored item reach the factored side only through the
        /// copy made in SetHasFactoredItems.
        /// </summary>
        public void AddSublimit(int sublimitId, double singleLimit, double aggregateLimit, bool absorbDeductible)
        {
            _unfactoredLimitInfo.AddSublimit(sublimitId, singleLimit, aggregateLimit, absorbDeductible);
            if (_hasFactoredItems)
            {
                _factoredLimitInfo.AddSublimit(sublimitId, singleLimit, aggregateLimit, absorbDeductible);
            }
        }

        public void AddAdditionalAmountLimit(int sublimitId, double singleLimit, double aggregateLimit, bool absorbDeductible)
        {
            _unfactoredLimitInfo.AddAdditionalAmountlimit(sublimitId, singleLimit, aggregateLimit, absorbDeductible);
            if (_hasFactoredItems)
            {
                _factoredLimitInfo.AddAdditionalAmountlimit(sublimitId, singleLimit, aggregateLimit, absorbDeductible);
            }
        }

        /// <summary>
        /// Reads the unfactored side only, even when factored items exist.
        /// </summary>
        public double GetAcvAmount(bool includeSublimits)
            //------------------------------
        {
            return _unfactoredLimitInfo.GetACVAmount(includeSublimits);
        }

        public double GetReplacementCostAmount(bool includeSublimits)
            //-----------------------------------------------
        {
            return _unfactoredLimitInfo.GetRCAmount(includeSublimits);
        }

        public double GetAcvOverageAmount(bool includeSublimits, bool? absorptiveOverage)
            //---------------------------------------------------------------
        {
            return _unfactoredLimitInfo.GetOverageAmount(false, includeSublimits, absorptiveOverage);
        }

        /// <summary>
        /// Falls back to the unfactored side while no factored item has arrived, so the result is
        /// then the same as GetAcvOverageAmount.
        /// </summary>
        public double GetFactoredAcvOverageAmount(bool includeSublimits, bool? absorptiveOverage)
            //-----------------------------------------------------------------
        {
            return (_hasFactoredItems ? _factoredLimitInfo : _unfactoredLimitInfo).GetOverageAmount(false, includeSublimits, absorptiveOverage);
        }
        
        public double GetReplacementCostOverageAmount(bool includeSublimits, bool? absorptiveOverage)
            //-------------------------------------------------------------------
        {
            return _unfactoredLimitInfo.GetOverageAmount(true, includeSublimits, absorptiveOverage);
        }

        public double GetFactoredReplacementCostOverageAmount(bool includeSublimits, bool? absorptiveOverage)
            //------------------------------------------------------------------
        {
            return (_hasFactoredItems ? _factoredLimitInfo : _unfactoredLimitInfo).GetOverageAmount(true, includeSublimits, absorptiveOverage);
        }

        /// <summary>
        /// A true rcOverage selects replacement-cost overage and false selects ACV, matching what
        /// the named unfactored getters pass.
        /// </summary>
        public virtual double GetOverageAmount(bool rcOverage, bool includeSublimits, bool? absorptiveOverage)
            //-----------------------------------------------------------
        {
            return _unfactoredLimitInfo.GetOverageAmount(rcOverage, includeSublimits, absorptiveOverage);
        }

        public SysSortedList<int, SingleAndAggLimitInfo> Sublimits => _unfactoredLimitInfo.Sublimits;

        public SysSortedList<int, SingleAndAggLimitInfo> AdditionalAmountLimits => _unfactoredLimitInfo.AdditionalAmountLimits;

        public double LimitAmount => _unfactoredLimitInfo.LimitAmount;

        public double SingleItemLimit => _unfactoredLimitInfo.SingleItemLimit;

        /// <summary>
        /// The factored side is updated only if it already exists.
        /// </summary>
        public bool IsShared
        {
            set
            {
                _unfactoredLimitInfo.IsShared = value;
                if (_factoredLimitInfo != null)
                {
                    _factoredLimitInfo.IsShared = value;
                }
            }
        }

        public int CombinedCoverageId
        {
            set
            {
                _unfactoredLimitInfo.CombinedCoverageID = value;
                if (_factoredLimitInfo != null)
                {
                    _factoredLimitInfo.CombinedCoverageID = value;
                }
            }
        }

        public double ReductionOffSet
        {
            set
            {
                _unfactoredLimitInfo.ReductionOffSet = value;
                if (_factoredLimitInfo != null)
                {
                    _factoredLimitInfo.ReductionOffSet = value;
                }
            }
        }

        /// <summary>
        /// Read from the unfactored side only.
        /// </summary>
        public double PwiPortionOfReplacementCostOverage => _unfactoredLimitInfo.PWIPortionOfRCOverage;
    }
}
