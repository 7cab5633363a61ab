/*
 * Tracks how items use up a coverage limit: a main single-item and aggregate limit, plus optional
 * keyed sublimits and additional-amount limits. Items go in through AddItem, AddSublimitItem or
 * AddAddlCovItem, which return the actual cash value that fits and report the replacement-cost
 * part through an out parameter. A sublimit item passes first through its own limit and then
 * through the main limit, so both caps apply. Quantities of each-type units can be split into
 * single units so the single-item limit applies per unit. Totals and overages held inside the
 * limit objects are read back through the Get methods.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.EstimateDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public class LimitInfo
    {
        /// <summary>
        /// The main limit; every item path ends by adding to it.
        /// </summary>
        private readonly SingleAndAggLimitInfo _limitInfo;
        /// <summary>
        /// Both keyed lists stay null until first read through Sublimits or AdditionalAmountLimits,
        /// or until a non-null list is copied in.
        /// </summary>
        private SysSortedList<int, SingleAndAggLimitInfo> _sublimits;
        private SysSortedList<int, SingleAndAggLimitInfo> _additionalAmountLimits;

        public LimitInfo(double singleItemLimit, double aggregateLimit)
        {
            _limitInfo = new SingleAndAggLimitInfo(singleItemLimit, aggregateLimit);
        }

        /// <summary>
        /// A null peer gives zero single and aggregate limits and no sublimit lists; otherwise
        /// every limit entry is rebuilt with the SingleAndAggLimitInfo copy constructor.
        /// </summary>
        public LimitInfo(LimitInfo peer)
        {
            if (peer == null)
                _limitInfo = new SingleAndAggLimitInfo(0, 0);
            else
            {
                _limitInfo = new SingleAndAggLimitInfo(peer._limitInfo);
                _sublimits = CopyList(peer._sublimits);
                _additionalAmountLimits = CopyList(peer._additionalAmountLimits);
            }
        }

        /// <summary>
        /// Returns null for a null list, so an uncopied list keeps its lazy creation; otherwise
        /// builds a list of the same capacity with a new entry per key.
        /// </summary>
        private static SysSortedList<int, SingleAndAggLimitInfo> CopyList(SysSortedList<int, SingleAndAggLimitInfo> peer)
        {
            if (peer == null)
                return null;

            SysSortedList<int, SingleAndAggLimitInfo> copy = new SysSortedList<int, SingleAndAggLimitInfo>(peer.Count);
            foreach (var kvp in peer)
            {
                copy.Add(new System.Collections.Generic.KeyValuePair<int, SingleAndAggLimitInfo>(kvp.Key, new SingleAndAggLimitInfo(kvp.Value)));
            }
            return copy;
        }

        /// <summary>
        /// Plain item against the main limit only; returns the ACV that counted and puts the RC
        /// that counted in rcContribution.
        /// </summary>
        public double AddItem(double acvAmt, double recDepr, out double rcContribution, bool isPWI)
        {
            return _limitInfo.AddItem(acvAmt, recDepr, out rcContribution, isPWI);
        }

        /// <summary>
        /// Returns 0 with rcContribution 0 when amt plus recDepr is zero, when qty is zero, or when
        /// the ID is in neither list.
        /// </summary>
        public double AddSublimitItem(int sublimitID, double amt, double recDepr, string unit, double qty, out double rcContribution, bool isPWI, EstDataBase estData)
        {
            rcContribution = 0.0;
            double acvContribution = 0.0;
            // Sublimits is searched first, so an ID present in both lists is treated only as a
            // sublimit; reading either property creates an empty list if none exists.
            if (!SysMath.IsZero(amt + recDepr) && !SysMath.IsZero(qty) && Sublimits.TryGetValue(sublimitID, out SingleAndAggLimitInfo subLimitInfo))
            {
                // The per-unit split applies only when the quantity is not exactly 1, the unit
                // carries the each tag and the limit has a nonzero single limit; otherwise the
                // whole amount goes through as one item.
                if (SysMath.CompareDoubles(qty, 1.0) != 0 && estData.Estimate.UnitHasTag(unit, Pricelist.UnitTag.UnitEach) && !SysMath.IsZero(subLimitInfo.SingleLimit))
                {
                    double[] amounts = GetEachAmounts(amt, qty);
                    double[] recDeprs = GetEachAmounts(recDepr, qty);
                    for (int i = 0, iLen = amounts.Length; i < iLen; i++)
                    {
                        // Each unit is capped by the sublimit first and what it allows is then
                        // offered to the main limit, so the summed results are what passed both.
                        double itemAcv = subLimitInfo.AddItem(amounts[i], recDeprs[i], out double itemRc, isPWI);
                        acvContribution += _limitInfo.AddItemAcvAmounts(itemAcv);
                        rcContribution += _limitInfo.AddItemRcAmounts(itemRc, isPWI);
                    }
                }
                else
                {
                    acvContribution = subLimitInfo.AddItem(amt, recDepr, out rcContribution, isPWI);
                    acvContribution = _limitInfo.AddItemAcvAmounts(acvContribution);
                    rcContribution = _limitInfo.AddItemRcAmounts(rcContribution, isPWI);
                }
            }
            else if (!SysMath.IsZero(amt + recDepr) && !SysMath.IsZero(qty) && AdditionalAmountLimits.TryGetValue(sublimitID, out subLimitInfo))
            {
                if (SysMath.CompareDoubles(qty, 1.0) != 0 && estData.Estimate.UnitHasTag(unit, Pricelist.UnitTag.UnitEach) && !SysMath.IsZero(subLimitInfo.SingleLimit))
                {
                    double[] amounts = GetEachAmounts(amt, qty);
                    double[] recDeprs = GetEachAmounts(recDepr, qty);
                    for (int i = 0, iLen = amounts.Length; i < iLen; i++)
                    {
                        // AddAdditionalAmountItem takes no isPWI flag, though the main-limit step
                        // still receives it.
                        double itemAcv = subLimitInfo.AddAdditionalAmountItem(amounts[i], recDeprs[i], out double itemRc);
                        acvContribution += _limitInfo.AddItemAcvAmounts(itemAcv);
                        rcContribution += _limitInfo.AddItemRcAmounts(itemRc, isPWI);
                    }
                }
                else
                {
                    acvContribution = subLimitInfo.AddAdditionalAmountItem(amt, recDepr, out rcContribution);
                    acvContribution = _limitInfo.AddItemAcvAmounts(acvContribution);
                    rcContribution = _limitInfo.AddItemRcAmounts(rcContribution, isPWI);
                }
            }
            return acvContribution;
        }

        /// <summary>
        /// Same per-unit rule as AddSublimitItem, applied to the main limit alone, with each unit's
        /// ACV and RC summed into the results.
        /// </summary>
        public double AddAddlCovItem(double acvAmt, double recDepr, string unit, double qty, out double rcContribution, bool isPWI, EstDataBase estData)
        {
            rcContribution = 0.0;
            double acvContribution = 0.0;
            if (SysMath.CompareDoubles(qty, 1.0) != 0 && estData.Estimate.UnitHasTag(unit, Pricelist.UnitTag.UnitEach) && !SysMath.IsZero(_limitInfo.SingleLimit))
            {
                double[] amounts = GetEachAmounts(acvAmt, qty);
                double[] recDeprs = GetEachAmounts(recDepr, qty);
                for (int i = 0, iLen = amounts.Length; i < iLen; i++)
                {
                    acvContribution += _limitInfo.AddItem(amounts[i], recDeprs[i], out double itemRc, isPWI);
                    rcContribution += itemRc;
                }
            }
            else
            {
                acvContribution = _limitInfo.AddItem(acvAmt, recDepr, out rcContribution, isPWI);
            }
            return acvContribution;
        }

        /// <summary>
        /// Splits amt into one share per started unit, with the fractional part of qty in the first
        /// slot. Example: amt 100 and qty 2.5 give amtEach 40, a remainder of 0.5 × 40 = 20 and
        /// three slots [20, 40, 40]. With amt 100 and qty 3 each slot is 33.33, summing to 99.99,
        /// and the array goes with amt to SysMath.AdjustTotal.
        /// </summary>
        private static double[] GetEachAmounts(double amt, double qty)
        {
            double amtEach = SysMath.Round(amt / qty, 2);
            double rndRemain = SysMath.Round(((qty % 1) * amtEach), 2);
            int len = (int)System.Math.Ceiling(qty);
            double[] amounts = new double[len];
            for (int i = 0; i < len; i++)
            {
                // For a whole quantity qty % 1 is 0, so there is no remainder slot and every slot
                // gets amtEach.
                if ((i == 0) && !SysMath.IsZero(rndRemain))
                    amounts[i] = rndRemain;
                else
                    amounts[i] = amtEach;
            }
            SysMath.AdjustTotal(amounts, amt);
            return amounts;
        }

        /// <summary>
        /// Pass-through to the main limit, with limitInfo handed on unchanged.
        /// </summary>
        public double ReduceAggregateLimit(double acvContribution, double rcContribution, LimitInfo limitInfo)
        {
            return _limitInfo.ReduceAggregateLimit(acvContribution, rcContribution, limitInfo);
        }

        /// <summary>
        /// Stored in Sublimits; AbsorbDeductible later decides which GetOverageAmount filter picks
        /// up this entry's overage.
        /// </summary>
        public void AddSublimit(int key, double single, double aggregate, bool absorbDeductible)
        {
            SingleAndAggLimitInfo limitInfo = new SingleAndAggLimitInfo(single, aggregate)
            {
                AbsorbDeductible = absorbDeductible
            };
            Sublimits.Add(key, limitInfo);
        }

        /// <summary>
        /// Same shape as AddSublimit but stored in AdditionalAmountLimits, which GetOverageAmount
        /// never reads.
        /// </summary>
        public void AddAdditionalAmountlimit(int key, double single, double aggregate, bool absorbDeductible)
        {
            SingleAndAggLimitInfo limitInfo = new SingleAndAggLimitInfo(single, aggregate)
            {
                AbsorbDeductible = absorbDeductible
            };
            AdditionalAmountLimits.Add(key, limitInfo);
        }

        /// <summary>
        /// Main-limit ACV, plus the ACV held in both keyed lists when includeSublimits is true.
        /// </summary>
        public double GetACVAmount(bool includeSublimits)
        {
            double acvAmount = _limitInfo.ACV;
            if (includeSublimits)
            {
                acvAmount += GetSublimitACVAmount();
            }
            return acvAmount;
        }

        public double GetSublimitACVAmount()
        {
            // Reads the fields rather than the properties, so a list never created counts as 0 and
            // stays uncreated.
            return GetSingleAndAggAmount(_sublimits, false) + GetSingleAndAggAmount(_additionalAmountLimits, false);
        }

        public double GetRCAmount(bool includeSublimits)
        {
            double rcAmount = _limitInfo.RCV;
            if (includeSublimits)
            {
                rcAmount += GetSublimitRCAmount();
            }
            return rcAmount;
        }

        /// <summary>
        /// Additional-amount limits can be left out of the RC total, while the ACV counterpart
        /// always includes them.
        /// </summary>
        public double GetSublimitRCAmount(bool includeAdditionalAmountLimits = true)
        {
            return GetSingleAndAggAmount(_sublimits, true) + ((includeAdditionalAmountLimits == true) ? GetSingleAndAggAmount(_additionalAmountLimits, true) : 0.0);
        }

        private static double GetSingleAndAggAmount(SysSortedList<int, SingleAndAggLimitInfo> limitInfoList, bool rcAmount)
        {
            double amount = 0;
            if (limitInfoList != null)
            {
                foreach (SingleAndAggLimitInfo slaInfo in limitInfoList.Values)
                {
                    amount += ((rcAmount == true) ? slaInfo.RCV : slaInfo.ACV);
                }
            }
            return amount;
        }

        /// <summary>
        /// This routine will get the overage amount.
        /// </summary>
        /// <param name="rcOverage">If true, gets RC overage. If false, gets ACV overage.</param>
        /// <param name="includeSublimits">If true any sublimit overage amounts are included.</param>
        /// <param name="absorptiveOverage">If true it will get the sublimit overage amounts for the absorbtive sublimits, if false it will get the sublimit overage amounts for the non-absorbtive sublimits, if null it will get the sum of both.</param>
        public virtual double GetOverageAmount(bool rcOverage, bool includeSublimits, bool? absorptiveOverage)
        {
            // The main limit's overage counts only when absorptiveOverage is null or true, so
            // false returns only non-absorbing sublimit overage; additional-amount limits add
            // nothing here.
            double amount = 0.0;
            if (absorptiveOverage == null || absorptiveOverage == true)
            {
                amount += ((rcOverage == true) ? _limitInfo.RCOverageAmount : _limitInfo.ACVOverageAmount);
            }

            if (includeSublimits)
            {
                amount += GetSingleAndAggOverageAmount(_sublimits, rcOverage, absorptiveOverage);
            }
            return amount;
        }

        private static double GetSingleAndAggOverageAmount(SysSortedList<int, SingleAndAggLimitInfo> limitInfoList, bool rcOverage, bool? absorptiveOverage)
        {
            double amount = 0;
            if (limitInfoList != null)
            {
                foreach (SingleAndAggLimitInfo slaInfo in limitInfoList.Values)
                {
                    // With a filter set, a sublimit counts only when its AbsorbDeductible equals
                    // the filter; null takes every sublimit.
                    if (absorptiveOverage != null && absorptiveOverage != slaInfo.AbsorbDeductible)
                        continue;
                    amount += slaInfo.GetOverageAmount(rcOverage);
                }
            }
            return amount;
        }

        #region Properties
        /// <summary>
        /// Created empty on first read and kept afterwards.
        /// </summary>
        public SysSortedList<int, SingleAndAggLimitInfo> Sublimits
        {
            get
            {
                if (_sublimits == null)
                    _sublimits = new SysSortedList<int, SingleAndAggLimitInfo>();
                return _sublimits;
            }
        }

        public SysSortedList<int, SingleAndAggLimitInfo> AdditionalAmountLimits
        {
            get
            {
                if (_additionalAmountLimits == null)
                    _additionalAmountLimits = new SysSortedList<int, SingleAndAggLimitInfo>();
                return _additionalAmountLimits;
            }
        }

        /// <summary>
        /// These read the main limit only; each sublimit keeps its own values inside its entry.
        /// </summary>
        public double LimitAmount { get { return _limitInfo.AggregateLimit; } }

        public double OriginalLimitAmount { get { return _limitInfo.OriginalAggregateLimit; } }

        public double SingleItemLimit { get { return _limitInfo.SingleLimit; } }

        /// <summary>
        /// Write-only pass-throughs to the main limit.
        /// </summary>
        public bool IsShared { set { _limitInfo.IsShared = value; } }

        public int CombinedCoverageID { get { return _limitInfo.CombinedCoverageID; } set { _limitInfo.CombinedCoverageID = value; } }

        public double ReductionOffSet { set { _limitInfo.ReductionOffSet = value; } }

        public bool AcvAtAggregateLimit { get { return _limitInfo.AcvAtAggregateLimit; } }

        public bool RcAtAggregateLimit { get { return _limitInfo.RcAtAggregateLimit; } }

        public double PWIPortionOfRCOverage { get { return _limitInfo.PwiPortionOfRcOverage; } }
        #endregion
    }
}
