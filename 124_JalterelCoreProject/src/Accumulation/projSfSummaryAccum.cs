using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
namespace Jalterel.Core.Project.Accumulation {
    #region class SFTradeSummaryInstance
    public class SFTradeSummaryInstance {
        public double rcv;
        public double acv;
        public double nonRecDepr;
        public double maxAddlAmt;
        public double addons;
    }
    #endregion
    #region class struct SharedDeductibleInfo

    /// <summary>
    /// Holds the coverage IDs of one shared-deductible group; the first ID added is the group key.
    /// Equality and hashing use only that first ID, so two groups with the same first coverage are
    /// equal even if the rest of their lists or deductibles differ.
    /// </summary>
    internal class SharedDeductibleInfo: List<int>, IEquatable<SharedDeductibleInfo> { //This list holds the shared coverage groups
        public double SharedDeductible {get;set;}
        public SharedDeductibleInfo(int covID, double sharedDeductible) {
            this.Add(covID);
            this.SharedDeductible = sharedDeductible;
        }


        /// <summary>
        /// The constructor always adds one ID, so index 0 exists unless the list is later emptied.
        /// </summary>
        public int FirstCoverageID {
            get { return this[0]; }
        }


        // This is a full implementation for .Net Framework
        // <see>https://msdn.microsoft.com/en-us/library/ms173147.aspx</see>

        /// <summary>
        /// Determines if two objects of <see cref="SharedDeductibleInfo" /> are equal
        /// </summary>
        /// <param name="other">the other object</param>
        /// <returns>true if the objects are considered equal, else false</returns>
        public bool Equals(SharedDeductibleInfo other) {
            if(other == null) {
                return false;
            }
            // If both are the same object, no need for property comparisons
            if(object.ReferenceEquals(this, other)) {
                return true;
            }

            // select properties to check for equality here
            return (this.FirstCoverageID.Equals(other.FirstCoverageID));
        }

        /// <summary>
        /// Determines if two objects of <see cref="SharedDeductibleInfo" /> are equal
        /// </summary>
        /// <param name="obj">the other object</param>
        /// <returns>true if the objects are considered equal, else false</returns>
        public override bool Equals(object obj) {
            if(obj == null) {
                return false;
            }

            // if both are the same types, let the previous Equals implementation work
            return obj.GetType() == typeof(SharedDeductibleInfo) && Equals((SharedDeductibleInfo)obj);
        }

        /// <summary>
        /// Returns the hashcode for the object
        /// </summary>
        /// <returns>an integer equivalent to the object</returns>
        public override int GetHashCode() {
            // safer than return (FirstCoverageID);
            return this.FirstCoverageID.GetHashCode();
        }

        /// <summary>
        /// Determines if two objects are equal
        /// </summary>
        /// <param name="left">variable left hand side of the operator</param>
        /// <param name="right">variable right hand side of the operator</param>
        /// <returns>true if the objects are considered equal, else false</returns>
        public static bool operator ==(SharedDeductibleInfo left, SharedDeductibleInfo right) {
            // object.Equals handles null on either side, then calls the override, so == never
            // throws on null operands.
            return object.Equals(left, right);
        }


        /// <summary>
        /// Determines if two objects are not equal
        /// </summary>
        /// <param name="left">variable left hand side of the operator</param>
        /// <param name="right">variable right hand side of the operator</param>
        /// <returns>true if the objects are considered different, else false</returns>
        public static bool operator !=(SharedDeductibleInfo left, SharedDeductibleInfo right) {
            return !object.Equals(left, right);
        }
    }

    #endregion
    /// <summary>
    /// This class accumulates single and aggregate limit amounts for Solvelio claims
    /// </summary>
    public class SingleAndAggLimitInfo {
        /// <summary>
        /// Tracks single and aggregate limit usage for one coverage, or one limit group. ACV and RC
        /// are tracked on separate paths with their own running totals, overage amounts and
        /// at-limit flags. An item's ACV and RC can be capped differently.
        /// </summary>
        readonly double _single;
        bool _acvAtAggLimit;
        bool _rcAtAggLimit;
        double _acvTotalSoFar;
        double _rcTotalSoFar;
        double _acvOverage;
        double _rcOverage;
        double _pwiPortionOfRCOverage;
        double _acvSingleItemOverage;
        double _rcSingleItemOverage;
        int _itemCount;
        
        #region public properties

        /// <summary>
        /// Shared group with non-zero deductible -- shared groups have the same aggregate limits.
        /// Comparisons to determine if coverage is in the shared group apply the minimum deductible rules for such groups.
        /// </summary>
        public bool IsShared {get;set;}

        /// <summary>
        /// This special case exists for coverages that are linked, but do not have mimimum deductibles -- 
        /// e.g. SDZ: Dwelling:2 to Structures Damage:4 . When these are associated with one coverage for 
        /// limits calculator purposes these two coverages 'share' aggregate limits and remaining aggregate 
        /// limit info.
        /// </summary>
        public int CombinedCoverageID {get; set;}

        /// <summary>
        /// Hold recoverable depreciation that exceeds limits when recoverable non-pwi amounts are in a coverage 
        /// and private pwi amounts are set up to use a different coverage
        /// </summary>
        public double ReductionOffSet {get;set;}


        #endregion

        #region constructor
        /// <summary>
        /// Constructs a <see cref="SingleAndAggLimitInfo"/> instance. There will be one instance for each coverage or one per each coverage 
        /// in a shared aggregate group and one for each special case (see <see cref="CombinedCoverageID"/>) 
        /// 
        /// Note NEG-1003 -- not a good idea to assume that there is limited number of coverages and you can
        /// easily create a structure that holds one instance for each coverage. Instead have an 
        /// instance of this class created when the limits get derived for each item summary
        /// and held in a dictionary structure with the coverage it applies to as the key.
        /// </summary>
        /// <param name="single">single limit for the coverage if any</param>
        /// <param name="aggregate">aggregate limit for the coverage if any</param>
        public SingleAndAggLimitInfo(double single, double aggregate) {
            this._single = single;
            this.AggregateLimit = aggregate;
            this.OriginalAggregateLimit = aggregate;
            this._acvSingleItemOverage = 0;
            this._rcSingleItemOverage = 0;
        }

        /// <summary>
        /// Copies every running total and flag of peer, so the copy goes on from where peer stands.
        /// </summary>
        public SingleAndAggLimitInfo(SingleAndAggLimitInfo peer) {
            this._single = peer._single;
            this.AggregateLimit = peer.AggregateLimit;
            this.OriginalAggregateLimit = peer.OriginalAggregateLimit;
            this._acvAtAggLimit = peer._acvAtAggLimit;
            this._rcAtAggLimit = peer._rcAtAggLimit;
            this._acvTotalSoFar = peer._acvTotalSoFar;
            this._rcTotalSoFar = peer._rcTotalSoFar;
            this._acvOverage = peer._acvOverage;
            this._rcOverage = peer._rcOverage;
            this._pwiPortionOfRCOverage = peer._pwiPortionOfRCOverage;
            this._acvSingleItemOverage = peer._acvSingleItemOverage;
            this._rcSingleItemOverage = peer._rcSingleItemOverage;
            this._itemCount = peer._itemCount;
            this.IsShared = peer.IsShared;
            this.CombinedCoverageID = peer.CombinedCoverageID;
            this.ReductionOffSet = peer.ReductionOffSet;

            this.ACV = peer.ACV;
            this.RCV = peer.RCV;
            this.RecoverableDepr = peer.RecoverableDepr;
            this.AbsorbDeductible = peer.AbsorbDeductible;
        }
        #endregion

        #region accumulate single and aggregate limit item overages and used limits


        /// <summary>
        /// Adds item to limit info
        /// </summary>
        /// <param name="acvAmt">ACV item amount</param>
        /// <param name="recDepr">the depreciation amount</param>
        /// <param name="rcContribution">add recoverable amount for portion of recoverable amount not limited by ACV limit calculations</param>
        /// <returns>the actual ACV contribution after limit calculations</returns>
        public double AddItem(double acvAmt, double recDepr, out double rcContribution, bool isPWI) {
            // The count decides in GetApplicableLimit whether the single limit or the aggregate
            // limit is reported.
            this._itemCount++; // all summaries, even those with no capitalized amounts contribute to the count.

            // with repairs in percent of ACV there can be RCV and overage amounts without ACVs.. need to handle this.
            this.ACV += acvAmt;
            // RC is ACV plus recoverable depreciation. For example, ACV 800 and depreciation 200
            // give RC 1000, which is tested against the same limits.
            double itemRCV = acvAmt + recDepr;
            this.RCV += itemRCV;
            this.RecoverableDepr += recDepr;
            // RC is limited before ACV. Each path keeps its own totals, so this order affects only
            // the out value.
            rcContribution = AddItemRcAmounts(itemRCV, isPWI);
            return this.AddItemAcvAmounts(acvAmt);
        }

        /// <summary>
        /// Keeps track of accumulated amounts also accuumulating total recoverable depreciation overage amounts.
        /// Also handles non-recoverable amounts, single limits and shared aggregate limits.
        /// </summary>
        /// <param name="itemAcvAmt">the item ACV amount (without recoverable deperication)</param>
        /// <returns>the amount of the item ACV amount that does not exceed limits.</returns>
        internal double AddItemAcvAmounts(double itemAcvAmt) {
            return AddItemAmounts(itemAcvAmt, ref this._acvAtAggLimit, ref this._acvOverage, ref this._acvSingleItemOverage, ref this._acvTotalSoFar);
        }

        /// <summary>
        /// Keeps track of accumulated amounts also accuumulating total overage amounts.
        /// Also handles single limits and shared aggregate limits.
        /// </summary>
        /// <param name="itemAcvAmt">the item ACV amount</param>
        /// <returns>the amount of the item ACV amount that does not exceed limits.</returns>
        internal double AddItemRcAmounts(double itemRcAmt, bool isPWI) {
            return AddItemAmounts(itemRcAmt, ref this._rcAtAggLimit, ref this._rcOverage, ref this._rcSingleItemOverage, ref this._rcTotalSoFar, ref this._pwiPortionOfRCOverage, isPWI);
        }

        /// <summary>
        /// Keeps track of accumulated amounts also accuumulating total overage amounts.
        /// Also handles single limits and shared aggregate limits.
        /// </summary>
        /// <param name="itemAmt">the item amount</param>
        /// <returns>the amount of the item amount that does not exceed limits.</returns>
        double AddItemAmounts(double itemAmt, ref bool atAggLimit, ref double overage, ref double singleItemOverage, ref double totalSoFar) {
            // The ACV path does not track a PWI portion, so the PWI overage goes into a discarded
            // local.
            double dummy = 0;
            return AddItemAmounts(itemAmt, ref atAggLimit, ref overage, ref singleItemOverage, ref totalSoFar, ref dummy, false);
        }

        /// <summary>
        /// Keeps track of accumulated amounts also accuumulating total overage amounts.
        /// Also handles single limits and shared aggregate limits.
        /// </summary>
        /// <param name="itemAmt">the item amount</param>
        /// <returns>the amount of the item amount that does not exceed limits.</returns>
        double AddItemAmounts(double itemAmt, ref bool atAggLimit, ref double overage, ref double singleItemOverage, ref double totalSoFar, ref double pwiOverage, bool isPWI) {
            // Zero amounts return at once. They leave the totals and overages unchanged and do not
            // set the at-limit flag.
            if(SysMath.IsZero(itemAmt)) {
                return itemAmt;
            }
            var amt = itemAmt;
            // Single-item overage is recorded for every item before any aggregate check, even when
            // the group is already at its aggregate limit.
            this.AddToSingleItemOverage(itemAmt, ref singleItemOverage);
            // Once the aggregate is reached, the whole item counts as overage and contributes
            // nothing.
            if(atAggLimit) { // The singleOverage count existed... use that
                overage += itemAmt;
                if (isPWI) {
                    pwiOverage += itemAmt;
                }
                return 0; // total overage before the loop...
            }
            var remainingLimit = this.AggregateLimit - totalSoFar;

            // The single limit applies when it is below the remaining aggregate, or when there is
            // no aggregate limit (zero and not shared). For example,
            // with single 500, aggregate 2000 and 300 used, the remainder is 1700, so a 700 item
            // is capped at 500 and the overage is 200. When the remainder is 400, the aggregate
            // branch caps it at 400 instead.
            if(_single > 0 && (SysMath.CompareDoubles(_single, remainingLimit) < (0) || (SysMath.IsZero(AggregateLimit) && !IsShared))) { // if there is a single limit..
                if(SysMath.CompareDoubles(itemAmt, _single) > 0) { // if single limit exceeded
                    var overageAmt = itemAmt - _single;
                    overage += overageAmt;
                    if (isPWI) {
                        pwiOverage += overageAmt;
                    }
                    amt = _single;
                }
            } else if(AggregateLimit > 0 || IsShared) { // aggregate limit exists... do not process if item summary is not part of an aggregate limit grouping
                // The test uses >=, so an item that exactly fills the remainder also sets the
                // at-limit flag, with zero overage.
                if(SysMath.CompareDoubles(itemAmt, remainingLimit) >= (0)) { // overage will occur...
                    double overageAmt = itemAmt - remainingLimit;
                    overage += overageAmt;
                    if (isPWI) {
                        pwiOverage += overageAmt;
                    }
                    atAggLimit = true;  // also used to detect subsequent overages...
                    amt = remainingLimit;
                }
            }
            // Only the capped amount adds to the running total, so the total never goes past the
            // aggregate in this path.
            totalSoFar += amt;
            return amt;
        }

        /// <summary>
        /// Adds item to single item overage amount
        /// </summary>
        /// <param name="itemAmt">adds onto overage bucket by the overage amount</param>
        private void AddToSingleItemOverage(double itemAmt, ref double singleItemOverage) {
            // This overage is tracked apart from the aggregate overage. A large item can add to
            // both buckets.
            if(_single > 0 && SysMath.CompareDoubles(_single, itemAmt) < 0) {  // add single limit overage amounts that do not cause double counting
                singleItemOverage += (itemAmt - _single); //NEG-3607 tracking this for calculating remaining whenever extra money is used.
            }
        }


        #endregion

   

        #region NEG-1003 -- additional amount accum methods

        /// <summary>
        /// Additional amounts cannot cause aggregate limit overages, instead they cause AddItem amounts to give up their recoverable depreciation amount.
        /// </summary>
        /// <param name="acvAmt">the ACV amount</param>
        /// <param name="recDepr">the recoverable depreciation amount</param>
        /// <param name="rcContribution">the amount added to the RC limits after calculation</param>
        /// <returns>the amount added to the ACV limits after calculations are complete.</returns>
        public double AddAdditionalAmountItem(double acvAmt, double recDepr, out double rcContribution) {
            // Additional amounts are counted the same way as regular items, so they also affect
            // GetApplicableLimit.
            this._itemCount++; // all summaries, even those with no capitalized amounts contribute to the count.

            // with repairs in percent of ACV there can be RCV and overage amounts without ACVs.. need to handle this.
            this.ACV += acvAmt;
            double itemRCV = acvAmt + recDepr;
            this.RCV += itemRCV;
            this.RecoverableDepr += recDepr;
            rcContribution = AddAdditionalItemRcAmounts(itemRCV);
            return this.AddAdditionalItemAcvAmounts(acvAmt);
        }

        /// <summary>
        /// Keeps track of accumulated amounts also accuumulating total additional item amount overages. 
        /// This causes It also hands back the depreciation amount.
        /// Existing amounts that exceed new limits are brought up to the new aggregate.
        /// </summary>
        /// <param name="itemAcvAmt">the item ACV amount</param>
        /// <returns>the amount of the item ACV amount that does not exceed limits.</returns>
        internal double AddAdditionalItemAcvAmounts(double itemAcvAmt) {
            // The ACV path has no PWI portion, so a discarded local is passed for it.
            double dummy = 0;
            return AddAdditionalAmountItemAmounts(itemAcvAmt, ref this._acvAtAggLimit, ref this._acvOverage, ref this._acvSingleItemOverage, ref this._acvTotalSoFar, ref dummy);
        }

        /// <summary>
        /// Keeps track of accumulated amounts also accuumulating total additional item amount overages. 
        /// This causes It also hands back the depreciation amount.
        /// Existing amounts that exceed new limits are brought up to the new aggregate.
        /// </summary>
        /// <param name="itemRcAmt">the item RC amount</param>
        /// <returns>the amount of the item RC amount that does not exceed limits.</returns>
        internal double AddAdditionalItemRcAmounts(double itemRcAmt) {
            return AddAdditionalAmountItemAmounts(itemRcAmt, ref this._rcAtAggLimit, ref this._rcOverage, ref this._rcSingleItemOverage, ref this._rcTotalSoFar, ref this._pwiPortionOfRCOverage);
        }

        /// <summary>
        /// The details of adding additional non-overage items.
        /// </summary>
        /// <param name="itemAmt">the amount being added</param>
        /// <param name="atAggLimit">the reference that detects container is at aggregate limit</param>
        /// <param name="overage">the overage amount in the bucket</param>
        /// <param name="singleItemOverage">the overage specific to a single item</param>
        /// <param name="totalSoFar">the total accumulated so far</param>
        /// <param name="pwiOverage">The amount of the overage that was not non-RPPI</param>
        /// <returns>the amount of the item that does not exceed limits.</returns>
        internal double AddAdditionalAmountItemAmounts(double itemAmt, ref bool atAggLimit, ref double overage, ref double singleItemOverage, ref double totalSoFar, ref double pwiOverage) {
            if(SysMath.IsZero(itemAmt)) {
                return itemAmt;
            }
            double amt = itemAmt;
            var remainingLimit = this.AggregateLimit - totalSoFar;

            this.AddToSingleItemOverage(itemAmt, ref singleItemOverage);
            // When the item fits, or no aggregate is set, the result is 0 and the overage bucket
            // is set to 0 rather than added to.
            if((totalSoFar + itemAmt <= this.AggregateLimit) || SysMath.CompareDoubles(this.AggregateLimit, 0) == 0) {  // no overage with new amount
                overage = 0;
                amt = 0; // not below, back if off complete depreciation amount...
            } else if(totalSoFar < this.AggregateLimit) { // overage will occur...
                if(SysMath.CompareDoubles(itemAmt, remainingLimit) >= 0) {
                    double overageAmt = itemAmt - remainingLimit;
                    overage += overageAmt;
                    amt = overageAmt; // #reduce total
                }
            } else { // all overage
                atAggLimit = true;
                overage += itemAmt;
            }
            // Unlike AddItemAmounts, the full item amount is added to the total, so the total can
            // exceed the aggregate here.
            totalSoFar += itemAmt;
            return amt;
        }

        #endregion

        #region NEG-1306 - reset amounts that exceed new limit to new limit

        /// <summary>
        /// This function handles reductions in aggregate amounts
        /// </summary>
        /// <param name="acvContribution">bringing the amount that has exceeded the limit down to the limit amount.</param>
        /// <param name="rcContribution">bringing the amount that has exceeded the limit down to the limit amount</param>
        /// <param name="limitInfo">the combination combineID detection</param>
        /// <returns>the amount of the adjustment</returns>
        public double ReduceAggregateLimit(double acvContribution, double rcContribution, LimitInfo limitInfo) { //NEG-1713
            // The reduction is measured against the limit at entry, so the caller gets the amount
            // the limit fell by.
            double preAggregateLimit = this.AggregateLimit;
            double acvLimit = acvContribution;
            double rcLimit = rcContribution;
            var combinedCoverageID = limitInfo.CombinedCoverageID;
            // A nonzero ReductionOffSet takes up the contributions first, and only the rest
            // reduces the limit. The offset drops by the larger of the ACV and RC amounts it took
            // up.
            if(!SysMath.IsZero(this.ReductionOffSet)) { // we don't have a shared limit, but we do need to adjust for non-recoverable deprecation that is backed off. 
                double reductionAmt;
                acvLimit = this.CalculateApplicableReductionAmount(acvContribution, out reductionAmt, combinedCoverageID);
                double rcContributionReductionAmt;
                rcLimit = this.CalculateApplicableReductionAmount(rcContribution, out rcContributionReductionAmt, combinedCoverageID);
                this.ReductionOffSet -= Math.Max(reductionAmt, rcContributionReductionAmt);
            }
            // rcLimit always greater or equal to acvContribution, but acvContribution was reduced for the RDOffset logic.
            if (SysMath.CompareDoubles(acvLimit, rcLimit) > 0) {
                acvLimit = rcLimit;
            }

            double? resetAcvLimit;
            double? resetRcLimit;
            PrepForLimitReduction(acvLimit, ref this._acvAtAggLimit, this._acvTotalSoFar, limitInfo, true, out resetAcvLimit);
            PrepForLimitReduction(rcLimit, ref this._rcAtAggLimit, this._rcTotalSoFar, limitInfo, false, out resetRcLimit);
            // The limit is chosen in a fixed priority order. Recalculated combined limits come
            // first, with the lower one used when both exist. Next, if either side has just
            // reached its limit, the limit freezes at that side's total, ACV checked before RC.
            // Otherwise the larger reduction is subtracted, and the result is never below zero.
            if (resetAcvLimit.HasValue && resetRcLimit.HasValue) {
                AggregateLimit = Math.Min(resetAcvLimit.Value, resetRcLimit.Value);
            }
            else if (resetAcvLimit.HasValue) {
                AggregateLimit = resetAcvLimit.Value;
            }
            else if (resetRcLimit.HasValue) {
                AggregateLimit = resetRcLimit.Value;
            }
            else if (this.AcvAtAggregateLimit) {
                AggregateLimit = this._acvTotalSoFar;
            }
            else if (this.RcAtAggregateLimit) {
                AggregateLimit = this._rcTotalSoFar;
            } else {
                double newLimitAmt = this.AggregateLimit - Math.Max(acvLimit, rcLimit);
                this.AggregateLimit = SysMath.AtLeastZero(newLimitAmt);
            }

            // After the limit is lowered, a total that now meets or passes it is clamped down to
            // it and marked at limit, so later items count fully as overage.
            if (!this.AcvAtAggregateLimit && SysMath.CompareDoubles(this._acvTotalSoFar, this.AggregateLimit) >= 0) {
                this._acvTotalSoFar = this.AggregateLimit;
                this._acvAtAggLimit = true;
            }
            if (!this.RcAtAggregateLimit && SysMath.CompareDoubles(this._rcTotalSoFar, this.AggregateLimit) >= 0) {
                this._rcTotalSoFar = this.AggregateLimit;
                this._rcAtAggLimit = true;
            }

            return preAggregateLimit - this.AggregateLimit;
        }

        /// <summary>
        /// For a matching combined coverage, the whole amount applies. The reduction is reported as
        /// negative, so the Math.Max at the call site takes the other side's reduction.
        /// </summary>
        double CalculateApplicableReductionAmount(double amount, out double reductionAmount, int combinedCovId) {
            if(combinedCovId > 0 && combinedCovId == this.CombinedCoverageID) {
                reductionAmount = -amount;
                return amount;
            }
            double contributingAmount;
            // The offset absorbs part of the amount. For example, amount 300 and offset 100 give a
            // contribution of 200 and an offset reduction of 100. When the amount is below the
            // offset, the contribution is 0 and the whole amount is used up.
            if(SysMath.CompareDoubles(amount, this.ReductionOffSet) >= 0) {
                contributingAmount = amount - this.ReductionOffSet;
                reductionAmount = this.ReductionOffSet;
            } else {
                contributingAmount = 0;
                reductionAmount = amount;
            }
            return contributingAmount;
        }

        /// <summary>
        /// Sets newLimtAmt only for a matching combined coverage with a nonzero recalculated limit.
        /// Otherwise it can only set the at-limit flag. Nothing changes when the side is already at
        /// its limit or has no total yet.
        /// </summary>
        private void PrepForLimitReduction(double amount, ref bool atAggLimit, double totalSoFar, LimitInfo limitInfo, bool acv, out double? newLimtAmt) {
            newLimtAmt = null;
            if(atAggLimit) {
                return;
            }
            var combinedCovId = limitInfo.CombinedCoverageID;
            //---NEG-1713 codepass
            if(combinedCovId > 0 && combinedCovId == this.CombinedCoverageID) {
                double origItemsAmount = acv ? limitInfo.GetACVAmount(true) : limitInfo.GetRCAmount(true);
                double overage = limitInfo.GetOverageAmount(!acv, true, null);
                // The combined limit is the original limit less the items' amount, plus the
                // overage from the other side (RC when this is ACV), never below zero. It is then
                // kept between this side's total and the current limit.
                double newLimitAmount = SysMath.AtLeastZero(limitInfo.OriginalLimitAmount - origItemsAmount + overage);
                if (!SysMath.IsZero(newLimitAmount)) {
                    newLimtAmt = SysMath.CompareDoubles(this.AggregateLimit, newLimitAmount) > 0 ? newLimitAmount : this.AggregateLimit;
                    newLimtAmt = (SysMath.CompareDoubles(newLimtAmt.Value, totalSoFar) < 0) ? totalSoFar : newLimtAmt;
                    return;
                }
            } else if (SysMath.IsZero(totalSoFar)) {
                return;
            }
            // else normal non-limit set situation - adjust aggregate limit if we are over by addtionalamt.
            double remaining = this.AggregateLimit - totalSoFar;
            if (SysMath.CompareDoubles(amount, remaining) >= 0) {
                atAggLimit = true;
            }
        }

        #endregion

        /// <summary>
        /// Returns true for coverages that have at least one item summary (even if no amounts).
        /// </summary>
        /// <returns>true if this coverage has items</returns>
        public bool HasItems() {
            return this._itemCount > 0;
        }

        #region get calculated limit information

        /// <summary>
        /// The effective limit for reporting purposes.
        /// </summary>
        /// <returns>the limit used within all calculatations at any point in time</returns>
        public double GetApplicableLimit() {
            double applicableLimit = 0;
            // With more than one item the aggregate governs. With exactly one item the single
            // limit governs when it is set. With none the result is 0.
            if(this._itemCount > 1) {
                applicableLimit = this.AggregateLimit;
            } else if(this._itemCount > 0) {
                applicableLimit = this._single > 0 ? this._single : this.AggregateLimit;
            }
            return applicableLimit;
        }

        /// <summary>
        /// Avoid calling this function dependent on the order of operations, rather calculations are stored for every aggregate limit grouping or
        /// every coverage in the non-aggregate groups and are calculated right after coverat paymentmeans calculations for each coverage.
        /// </summary>
        /// <param name="rcOverage">true if RC - rather than ACV - calculated overage amounts.</param>
        /// <returns>the aggregate limit overage for the coverage.</returns>
        public double GetOverageAmount(bool rcOverage) { // use information at the item summary level (not activity level) so that discounts and taxes can be considered.
            if(!rcOverage) {
                return this.ACVOverageAmount; // use aggregate limit for ACV.
            }
            return this.RCOverageAmount; // use aggregate limit for RC.
        }

        /// <summary>
        /// Gets the item summary level single overage amount.
        /// </summary>
        /// <param name="rcOverage">the type of overage, with false being acv overage amount</param>
        /// <returns>the amount that the item set is over the single limit</returns>
        public double GetSingleLimitOverageAmount(bool rcOverage) {
            if(!rcOverage) {
                return this.ACVSingleItemOverageAmount;
            }
            return this.RCSingleItemOverageAmount;
        }



        #endregion

        #region summary properties

        /// <summary>
        /// The single item limit.
        /// </summary>
        public double SingleLimit {
            get { return this._single; }
        }

        /// <summary>
        /// The aggregate limit. May differ from <see cref="OriginalAggregateLimit"/> due to back off or additional deposit calculations.
        /// </summary>
        public double AggregateLimit {get;private set;}

        /// <summary>
        /// The declaration page aggregate limit.
        /// </summary>
        public double OriginalAggregateLimit {get;private set;}

        /// <summary>
        /// The recoverable depreciation amount that exceeded limits for this coverage to the extent that it's associated
        /// recoverable items had had their recoverable depreciation off set.
        /// </summary>
        public double ACVOverageAmount {
            get { return this._acvOverage; }
        }

        /// <summary>
        /// The RC amount (which consists of ACV plus recoverable depreciation amounts) that exceeding limits.
        /// </summary>
        public double RCOverageAmount {
            get { return this._rcOverage; }
        }

        /// <summary>
        /// The RC amount of the overage that was not private PWI.
        /// </summary>
        /// <remarks>SolveLio Only</remarks>
        public double PwiPortionOfRcOverage {
            get { return this._pwiPortionOfRCOverage; }
        }
        /// <summary>
        /// The ACV amount a single item exceeded the limits by.
        /// </summary>
        public double ACVSingleItemOverageAmount {
            get { return this._acvSingleItemOverage; }
        }

        /// <summary>
        /// The RC amount a single item exceeded the limits by.
        /// </summary>
        public double RCSingleItemOverageAmount {
            get { return this._rcSingleItemOverage; }
        }

        /// <summary>
        /// The accumulated ACV. Contributed to by activities that are receiving limits attention.
        /// </summary>
        public double ACV {get; private set;}

        /// <summary>
        /// The accumulated RCV. Contributed to by activities that are receiving limits attention.
        /// </summary>
        public double RCV {get;private set;}

        /// <summary>
        /// The accumulated recoverable depreciation. Contributed to by activities that are receiving limits attention.
        /// </summary>
        public double RecoverableDepr {get;private set;}

        /// <summary>
        /// The claim handler is provided the opportunity to use a deductible in addition to the single or aggregated limits if appropriate.
        /// </summary>
        /// <remarks>SolveLio only</remarks>
        public bool AbsorbDeductible {get;set;}

        /// <summary>
        /// Detects if this limits group (or if ungrouped, just this coverage) has reached aggregate limits for ACV calculations
        /// </summary>
        public bool AcvAtAggregateLimit {
            get { return this._acvAtAggLimit; }
        }

        /// <summary>
        /// Detects if this limits group (or if ungrouped, just this coverage) has reached aggregate limit for RC calculations
        /// </summary>
        public bool RcAtAggregateLimit {
            get { return this._rcAtAggLimit; }
        }
        #endregion
    }


    public class SingleOrigToMultUpgradeInfo {
        public int MostExpensiveUpgrdItmID {get;set;}

        public bool CombinedUpgrdAmtLessThanOrig {get;set;}
    }
}
