using System;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Tracks single and aggregate limit information for accumulation.
    /// </summary>
    public class SingleAndAggLimitInfo
    {
        private readonly double _single;
        private bool _acvAtAggLimit;
        private bool _rcAtAggLimit;
        private double _acvTotalSoFar;
        private double _rcTotalSoFar;
        private double _acvOverage;
        private double _rcOverage;
        private double _pwiPortionOfRCOverage;
        private double _acvSingleItemOverage;
        private double _rcSingleItemOverage;
        private int _itemCount;

        public bool IsShared { get; set; }

        public int CombinedCoverageID { get; set; }

        public double ReductionOffSet { get; set; }

        /// <summary>
        /// A single limit of zero means no per-item limit; an aggregate limit of zero means no
        /// aggregate limit unless IsShared is set.
        /// </summary>
        public SingleAndAggLimitInfo(double single, double aggregate)
        {
            _single = single;
            AggregateLimit = aggregate;
            OriginalAggregateLimit = aggregate;
            _acvSingleItemOverage = 0.0;
            _rcSingleItemOverage = 0.0;
        }

        public SingleAndAggLimitInfo(SingleAndAggLimitInfo peer)
        {
            _single = peer._single;
            AggregateLimit = peer.AggregateLimit;
            OriginalAggregateLimit = peer.OriginalAggregateLimit;
            _acvAtAggLimit = peer._acvAtAggLimit;
            _rcAtAggLimit = peer._rcAtAggLimit;
            _acvTotalSoFar = peer._acvTotalSoFar;
            _rcTotalSoFar = peer._rcTotalSoFar;
            _acvOverage = peer._acvOverage;
            _rcOverage = peer._rcOverage;
            _pwiPortionOfRCOverage = peer._pwiPortionOfRCOverage;
            _acvSingleItemOverage = peer._acvSingleItemOverage;
            _rcSingleItemOverage = peer._rcSingleItemOverage;
            _itemCount = peer._itemCount;
            IsShared = peer.IsShared;
            CombinedCoverageID = peer.CombinedCoverageID;
            ReductionOffSet = peer.ReductionOffSet;

            ACV = peer.ACV;
            RCV = peer.RCV;
            RecoverableDepr = peer.RecoverableDepr;
            AbsorbDeductible = peer.AbsorbDeductible;
        }

        /// <summary>
        /// RC is ACV plus recoverable depreciation. Example: ACV 800 and depreciation 200 give RC
        /// 1000. RC is limited first, then ACV; the ACV amount allowed is returned.
        /// </summary>
        public double AddItem(double acvAmt, double recDepr, out double rcContribution, bool isPWI)
        {
            ++_itemCount;
            ACV += acvAmt;
            double rcAmt = acvAmt + recDepr;

            RCV += rcAmt;
            RecoverableDepr += recDepr;

            rcContribution = AddItemRcAmounts(rcAmt, isPWI);
            return AddItemAcvAmounts(acvAmt);
        }

        internal double AddItemAcvAmounts(double itemAcvAmt)
        {
            return AddItemAmounts(itemAcvAmt, ref _acvAtAggLimit, ref _acvOverage,
                                   ref  _acvSingleItemOverage, ref _acvTotalSoFar);
        }
        internal double AddItemRcAmounts(double itemRcAmt, bool isPWI)
        {
            return AddItemAmounts(itemRcAmt, ref _rcAtAggLimit, ref _rcOverage,
                                    ref  _rcSingleItemOverage, ref _rcTotalSoFar, ref _pwiPortionOfRCOverage, isPWI);
        }

        private double AddItemAmounts(double itemAmt, ref bool atAggLimit,
                                        ref double overage, ref double singleItemOverage, ref double totalSoFar)
        {
            double pwiOverage = 0.0;
            return AddItemAmounts(itemAmt, ref atAggLimit, ref overage,
                                    ref singleItemOverage, ref totalSoFar, ref pwiOverage, false);
        }
        private double AddItemAmounts(double itemAmt, ref bool atAggLimit,
                                        ref double overage, ref double singleItemOverage, ref double totalSoFar,
                                        ref double pwiOverage, bool isPWI)
        {
            // Zero amounts pass straight through and leave the item overage and total unchanged.
            if (SysMath.IsZero(itemAmt))
                return itemAmt;

            double itemCanUse = itemAmt;

            //when using the calculation "max(0,itemTotal - single)" SO the ref parm can be used 
            AddToSingleItemOverage(itemAmt, ref singleItemOverage);

            // Once the aggregate limit is reached, the whole item becomes overage and nothing more
            // is allowed.
            if (atAggLimit)
            {
                overage += itemAmt;
                if (isPWI)
                    pwiOverage += itemAmt;
                return 0;
            }

            //Agg Limit is in effect
            double amtLeftInAggregate = AggregateLimit - totalSoFar;
            // The single limit applies while it is below what is left of the aggregate, or when
            // there is no aggregate limit.
            // Example: single 500, 2000 left, item 700 gives 200 overage and 500 allowed.
            if (_single > 0 && (SysMath.CompareDoubles(_single, amtLeftInAggregate) < 0 || (SysMath.IsZero(AggregateLimit) && !IsShared)))
            {
                //Single limit is in effect, but does not exceed the amt left in the Aggregate
                if (SysMath.CompareDoubles(itemAmt, _single) > 0)
                {
                    //but this item does exceed the single limit
                    double itemOverage = itemAmt - _single;
                    overage += itemOverage;
                    if (isPWI)
                        pwiOverage += itemOverage;
                    itemCanUse = _single;
                }
            }
            else  //either single is zero or the single limit exceeds the amount left in the aggregate
            {
                // Example: aggregate 1000, 900 used, item 300 gives 200 overage, 100 allowed, and
                // the limit is marked as reached.
                if (AggregateLimit > 0 || IsShared)
                {
                    if (SysMath.CompareDoubles(itemAmt, amtLeftInAggregate) >= 0)
                    {
                        double itemOverage = itemAmt - amtLeftInAggregate;
                        overage += itemOverage;
                        if (isPWI)
                            pwiOverage += itemOverage;
                        atAggLimit = true;
                        itemCanUse = amtLeftInAggregate;
                    }
                }
            }
            totalSoFar += itemCanUse;
            return itemCanUse;
        }

        /// <summary>
        /// Kept apart from the main overage: it counts item amounts over the single limit even
        /// after the aggregate limit has been reached.
        /// </summary>
        private void AddToSingleItemOverage(double itemAmt, ref double singleItemOverage)
        {
            if (_single > 0 && SysMath.CompareDoubles(_single, itemAmt) < 0)
                singleItemOverage += (itemAmt - _single);
        }

        ///For the additional ACV and additional RC upgrade (both items)
        ///for each single and aggregate limit we have them share the additional amounts of time.
        public double AddAdditionalAmountItem(double acvAmt, double recDepr, out double rcContribution)
        {
            ++_itemCount;
            ACV += acvAmt;
            double rcAmt = acvAmt + recDepr;

            RCV += rcAmt;
            RecoverableDepr += recDepr;

            rcContribution = AddAdditionalItemRcAmounts(rcAmt);
            return AddAdditionalItemAcvAmounts(acvAmt);
        }

        internal double AddAdditionalItemAcvAmounts(double itemAcvAmt)
        {
            double canUse = 0.0;
            return AddAdditionalAmountItemAmounts(itemAcvAmt, ref _acvAtAggLimit, ref _acvOverage,
                                            ref  _acvSingleItemOverage, ref _acvTotalSoFar, ref canUse);
        }

        internal double AddAdditionalItemRcAmounts(double itemRcAmt)
        {
            return AddAdditionalAmountItemAmounts(itemRcAmt, ref _rcAtAggLimit, ref _rcOverage,
                                            ref  _rcSingleItemOverage, ref _rcTotalSoFar, ref _pwiPortionOfRCOverage);
        }

        /// <summary>
        /// Unlike AddItemAmounts, the whole item always goes into totalSoFar, and what comes back
        /// is an overage figure, not the amount allowed.
        /// </summary>
        internal double AddAdditionalAmountItemAmounts(double itemAmt, ref bool atAggLimit, ref double overage,
                                            ref double singleItemOverage, ref double totalSoFar, ref double pwiOverage)
        {
            if (SysMath.IsZero(itemAmt))
                return itemAmt;

            double itemCanUse = itemAmt;
            double amtLeftInAggregate = AggregateLimit - totalSoFar;

            //when using the calculation "max(0,itemTotal - single)" SO the ref parm can be used 
            AddToSingleItemOverage(itemAmt, ref singleItemOverage);

            // When the item fits, or there is no aggregate limit, the running overage is reset to
            // zero and zero is returned.
            if (totalSoFar + itemAmt <= AggregateLimit || SysMath.CompareDoubles(AggregateLimit, 0.0) == 0)
            {
                overage = 0.0;
                itemCanUse = 0.0;
            }
            else if (totalSoFar < AggregateLimit)
            {
                //only bother with the below when the item will exceed the limit
                if (SysMath.CompareDoubles(itemAmt, amtLeftInAggregate) >= 0)
                {
                    double itemOverage = itemAmt - amtLeftInAggregate;
                    overage += itemOverage;
                    // Returns the running overage after this item is added, not just this item's
                    // part of it.
                    itemCanUse = overage;
                }
            }
            else
            {
                //total so far exceeds the agg limit, add to overage and return zero
                atAggLimit = true;
                overage += itemAmt;
            }

            totalSoFar += itemAmt;

            return itemCanUse;
        }

        /// <summary>
        /// Lowers the aggregate limit by what this item used and returns how much it dropped. ACV
        /// use is capped at RC use.
        /// </summary>
        public double ReduceAggregateLimit(double acvContribution, double rcContribution, LimitInfo limitInfo)
        {
            double orig_agg_limit = AggregateLimit;
            double acvContributedToAgg = acvContribution;
            double rcontributedToAgg = rcContribution;

            int combinedCovId = limitInfo.CombinedCoverageID;

            // A leftover offset first takes up part of the contributions, and the larger of the
            // two takes is removed from the offset.
            if (!SysMath.IsZero(ReductionOffSet))
            {
                double reduce;
                acvContributedToAgg = CalculateApplicableReductionAmount(acvContribution, out reduce, combinedCovId);
                double rcreduce;
                rcontributedToAgg = CalculateApplicableReductionAmount(rcContribution, out rcreduce, combinedCovId);
                ReductionOffSet -= Math.Max(reduce, rcreduce);
            }

            if (SysMath.CompareDoubles(acvContributedToAgg, rcontributedToAgg) > 0)
                acvContributedToAgg = rcontributedToAgg;

            double? acvAbStractionTo = null;
            double? rcAbStractionTo = null;

            PrepForLimitReduction(acvContributedToAgg, ref _acvAtAggLimit, _acvTotalSoFar, limitInfo, true, out acvAbStractionTo);
            PrepForLimitReduction(rcontributedToAgg, ref _rcAtAggLimit, _rcTotalSoFar, limitInfo, false, out rcAbStractionTo);

            // A new limit from PrepForLimitReduction wins. Next, a limit already reached pins the
            // limit to that total. Otherwise the larger contribution is subtracted, and the limit
            // never goes below zero.
            if (acvAbStractionTo.HasValue && rcAbStractionTo.HasValue)
                AggregateLimit = Math.Min(acvAbStractionTo.Value, rcAbStractionTo.Value);
            else if (acvAbStractionTo.HasValue)
                AggregateLimit = acvAbStractionTo.Value;
            else if (rcAbStractionTo.HasValue)
                AggregateLimit = rcAbStractionTo.Value;
            else if (AcvAtAggregateLimit)
                AggregateLimit = _acvTotalSoFar;
            else if (RcAtAggregateLimit)
                AggregateLimit = _rcTotalSoFar;
            else
                AggregateLimit = SysMath.AtLeastZero(AggregateLimit - Math.Max(acvContributedToAgg, rcontributedToAgg));

            //check to see if we're at the aggregate limit?
            if (!AcvAtAggregateLimit && SysMath.CompareDoubles(_acvTotalSoFar, AggregateLimit) >= 0)
            {
                _acvTotalSoFar = AggregateLimit;
                _acvAtAggLimit = true;
            }

            if (!RcAtAggregateLimit && SysMath.CompareDoubles(_rcTotalSoFar, AggregateLimit) >= 0)
            {
                _rcTotalSoFar = AggregateLimit;
                _rcAtAggLimit = true;
            }

            double reductionAmount = orig_agg_limit - AggregateLimit;

            return reductionAmount;
        }

        private double CalculateApplicableReductionAmount(double amount, out double reductionAmount, int combinedCovId)
        {
            // For the same combined coverage the full amount counts, and the negative reduction
            // makes the offset grow.
            if (combinedCovId > 0 && combinedCovId == CombinedCoverageID)
            {
                reductionAmount = -amount;
                return amount;
            }

            double rv;
            // Example: offset 300, amount 500 gives 200 counted and 300 taken from the offset;
            // amount 100 gives 0 counted and 100 taken.
            if (SysMath.CompareDoubles(amount, ReductionOffSet) >= 0)
            {
                rv = amount - ReductionOffSet;
                reductionAmount = ReductionOffSet;
            }
            else
            {
                rv = 0.0;
                reductionAmount = amount;
            }
            return rv;
        }

        private void PrepForLimitReduction(double amount, ref bool atAggLimit,
                                            double totalSoFar, LimitInfo limitInfo, bool acv, out double? newLimtAmt)
        {
            //need to know what to reduce the agg limit by
            //so reserve this info for later
            newLimtAmt = null;
            if (atAggLimit)
                return;// nothing left to process

            //check to see if the agg limit was due to this item or the previous item(s)
            //if the agg limit was due to the previous item(s), 
            //we have to take that into account when reducing the agg limit according to 
            //the new combined product limit of this item
            //ie. abstraction should be from agg limit + overage resulting from previous items
            int combinedCovId = limitInfo.CombinedCoverageID;
            // For the same combined coverage, the new limit is the smaller of the current limit
            // and the original limit minus this amount plus earlier overage, and never below
            // totalSoFar.
            if (combinedCovId > 0 && combinedCovId == CombinedCoverageID)
            {
                double amt = acv ? limitInfo.GetACVAmount(true) : limitInfo.GetRCAmount(true);
                double original_overage = limitInfo.GetOverageAmount(!acv, true);
                double orignial_total = SysMath.AtLeastZero(limitInfo.OriginalLimitAmount - amt + original_overage);
                if (!SysMath.IsZero(orignial_total))
                {
                    newLimtAmt = (SysMath.CompareDoubles(AggregateLimit, orignial_total) > 0) ?
                        orignial_total : AggregateLimit;

                    newLimtAmt = (SysMath.CompareDoubles((double)newLimtAmt, totalSoFar) < 0) ? totalSoFar : newLimtAmt;
                    return;
                }
            }
            else if (SysMath.IsZero(totalSoFar))
            {
                //nothing to abstract because agg limit was due to this item and it is the first item;
                return;
            }

            double amtLeftInAggregate = AggregateLimit - totalSoFar;
            if (SysMath.CompareDoubles(amount, amtLeftInAggregate) >= 0)
                atAggLimit = true;//otherwise, it was due to the previous items and they have already been taken into account
        }

        public double GetOverageAmount(bool rcOverage)
        {
            return rcOverage ? RCOverageAmount : ACVOverageAmount;
        }

        public double SingleLimit { get { return _single; } }
        public double AggregateLimit { get; private set; }
        public double OriginalAggregateLimit { get; private set; }

        public double ACVOverageAmount { get { return _acvOverage; } }
        public double RCOverageAmount { get { return _rcOverage; } }
        public double PwiPortionOfRcOverage { get { return _pwiPortionOfRCOverage; } }

        public double ACV { get; private set; }
        public double RCV { get; private set; }
        public double RecoverableDepr { get; private set; }

        ///When the whole estimate is under the deductible, 
        ///the single and agg limits (aggreate == combined) shouldn't mean anything 
        ///because deductible should've been deducted from base against which the percentages 
        ///(single and agg limits) were calculated in the beginning.
        public bool AbsorbDeductible { get; set; }

        public bool AcvAtAggregateLimit { get { return _acvAtAggLimit; } }
        public bool RcAtAggregateLimit { get { return _rcAtAggLimit; } }
    }
}
