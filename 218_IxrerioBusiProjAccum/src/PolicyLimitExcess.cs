/*
 * Tracks policy limits per coverage for an estimate and accumulates line-item amounts against them
 * to find how much exceeds those limits. The PolicyLimitExcess constructor walks the coverages
 * once. It builds a LimitInfo for each coverage that carries any kind of limit, and records
 * additional coverages, combined-coverage groupings and which coverages share a limit. Items then
 * come in through AddPermitOrFeesItem or AddItemDistributedAmounts. Each item is charged to its
 * coverage's LimitInfo, and the amount held is also subtracted from the aggregate of every
 * coverage linked to it in _sharedPolicyLimits. The overage getters then total across all
 * LimitInfo entries. LimitInfo wraps one single-item/aggregate limit plus optional sublimits, and
 * splits "EA" quantities so a single-item limit applies per unit.
 */
#region

using System;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Dictionary = System.Collections.Generic.Dictionary<int, Ixrerio.Data.SharedPolicyLimitCovList>;

#endregion

namespace Ixrerio.Busi.ProjAccum
{
    public class PolicyLimitExcess
    {
        #region Fields (5) 

        /// <summary>
        /// IDs of coverages flagged as additional coverage; the four-argument AddItem checks this
        /// set first to route items through AddAddlCovItem.
        /// </summary>
        private readonly SysDictionary<int> _addlCovs;
        private readonly EstData _estData;
        /// <summary>
        /// One LimitInfo per qualifying coverage ID, kept sorted by ID; items whose coverage has no
        /// entry here are ignored by every add method.
        /// </summary>
        private readonly SysSortedList<int, LimitInfo> _limits;
        /// <summary>
        /// Maps a coverage ID to the coverage IDs whose aggregate limits must be reduced when that
        /// coverage holds an amount; filled first with shared-target keys, then with one entry per
        /// member coverage by SetRemainingSharedLimits.
        /// </summary>
        internal readonly Dictionary _sharedPolicyLimits;
        /// <summary>
        /// Member coverage ID to its combined-coverage reference ID; also used to split items into
        /// combined and non-combined groups.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, int> _covsCombined;

        #endregion Fields 

        #region Constructors (1)

        public PolicyLimitExcess([NotNull] EstData estData)
        {
            _estData = estData;
            _limits = new SysSortedList<int, LimitInfo>();
            _addlCovs = new SysDictionary<int>();
            _sharedPolicyLimits = new Dictionary();
            _covsCombined = new System.Collections.Generic.Dictionary<int, int>();

            CoveragesDoc covsDoc = _estData.Adm.CoverageLossInfo.Coverages;
            // When limits are not applied, every collection stays empty, so the add methods return
            // early and every overage total is zero.
            if (!covsDoc.ApplyLimits)
            {
                return;
            }

            CoverageDoc cov;
            if (covsDoc.GetFirst(true, out cov))
            {
                System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> combinedCovs = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>();
                do
                {
                    int covID = cov.ID;
                    double limit = _estData.GetPolicyLimitAmount(cov);
                    // A coverage gets tracked if it has its own limit, a shared-limit reference, a
                    // single-item limit, a non-zero sublimit, or belongs to a combined coverage.
                    if (limit > 0 ||
                        cov.SharedLimitRefID > 0 ||
                        cov.AdditionalCoverageSingleItemLimit > 0 ||
                        SublimitExists(cov) ||
                        cov.CombinedCoverageRefID > 0)
                    {
                        int combinedCovID = cov.CombinedCoverageRefID;
                        if(combinedCovID > 0)
                        {
                            // Dictionary.Add throws on a repeated key, so the walk depends on each
                            // coverage ID appearing only once.
                            _covsCombined.Add(covID, combinedCovID);
                            System.Collections.Generic.List<int> existingList;
                            if (combinedCovs.TryGetValue(combinedCovID, out existingList))
                            {
                                existingList.Add(covID);
                                combinedCovs[combinedCovID] = existingList;
                            }
                            else
                            {
                                combinedCovs.Add(combinedCovID, new System.Collections.Generic.List<int>() { covID });
                            }
                        }

                        LimitInfo limitInfo;
                        // Three cases: an additional coverage uses the shared primary limit or its
                        // own single/aggregate pair; a coverage with a shared reference uses the
                        // shared limit; any other coverage uses only its own aggregate.
                        if (cov.IsAdditionalCoverage)
                        {
                            _addlCovs.Add(covID);
                            if (cov.AdditionalCoverageSubjectToPrimaryCoverageLimit)
                            {
                                if (!GatherSharedPolicyLimitInfo(cov, out limitInfo))
                                {
                                    // In a do-while, continue jumps to the GetNext condition, so
                                    // the walk moves on; this coverage then has no LimitInfo and
                                    // its sublimits are skipped, though it stays in _addlCovs and
                                    // _covsCombined.
                                    continue;
                                }
                            }
                            else
                            {
                                // Additional coverage with its own limits: a per-item cap plus an
                                // aggregate equal to its policy limit amount.
                                limitInfo = new LimitInfo(cov.AdditionalCoverageSingleItemLimit, limit);
                            }
                        }
                        else if (cov.SharedLimitRefID > 0)
                        {
                            if (!GatherSharedPolicyLimitInfo(cov, out limitInfo))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // A plain coverage has no single-item cap (zero), only the aggregate.
                            limitInfo = new LimitInfo(limit)
                            {
                                CombinedCoverageID = cov.CombinedCoverageRefID
                            };
                        }

                        _limits.Add(covID, limitInfo);

                        // Every sublimit row is copied, including ones with zero amounts; AddItem
                        // later treats a zero single amount as "no per-item cap".
                        SubLimitsDoc subLimitsDoc = cov.SubLimits;
                        SubLimitDoc item;
                        if (subLimitsDoc.GetFirst(out item))
                        {
                            do
                            {
                                limitInfo.AddSublimit(item.ID, item.SingleAmount, item.AggregateAmount, item.AbsorbDeductible);
                            } while (subLimitsDoc.GetNext(ref item));
                        }
                    }
                } while (covsDoc.GetNext(true, ref cov));

                // Must run after the walk, because it needs the complete shared-limit lists and
                // combined groups to build each member's list of coverages to reduce.
                SetRemainingSharedLimits(combinedCovs);
            }
        }

        #endregion Constructors 

        #region Methods (13) 

        /// <summary>
        /// Charges one permit or fee item in a single pass, without the separate ACV and RC passes
        /// used by AddItemDistributedAmounts.
        /// </summary>
        public void AddPermitOrFeesItem([NotNull] TransferItemDoc trItem, [NotNull] ActivityBreakdown actBD, bool isPriceListFee)
        {
            // resolve the coverage ID and optional subcoverage ID
            int covID;
            int subCovID;
            _estData.ResolveCoverageIDs(trItem, false, out covID, out subCovID);

            // Coverages without a LimitInfo are not limited, so the item is dropped.
            if (_limits.IndexOfKey(covID) == -1)
            {
                return;
            }

            // Only the first activity in the breakdown supplies the amounts.
            ActivityInfo act = actBD.Values[0];
            ItemDistributed dist = new ItemDistributed(covID, subCovID);
            ItemDistributedAmounts.FillItemDistributed(dist, act, false);
            dist._isPWI = _estData.Info.ProfileCode == "2T" && !isPriceListFee;

            LimitInfo limit;
            if (_limits.TryGetValue(dist._covID, out limit) && limit != null)
            {
                // For a PWI item the whole RCV is charged as RC with zero ACV; otherwise ACV and
                // recoverable depreciation are charged separately.
                AddItem(dist, dist.isPWI ? 0 : dist.ACV, dist.isPWI ? dist.RCV : dist.RecDepreciation, limit);
            }
        }

        /// <summary>
        /// Charges every line item in a fixed order. First come ACV passes for non-combined items,
        /// then for combined items. RC passes follow in the same order. All ACV amounts therefore
        /// reach the limits, and reduce shared aggregates, before any RC amount. Within each pass,
        /// combined-coverage items see aggregates already reduced by non-combined items.
        /// </summary>
        internal void AddItemDistributedAmounts([NotNull] ItemDistributedAmounts distAmounts)
        {
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ItemDistributed, LimitInfo>> nonCombinedItems = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ItemDistributed, LimitInfo>>();
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ItemDistributed, LimitInfo>> combinedItems = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ItemDistributed, LimitInfo>>();


            int liCount = distAmounts.LineItemCount;
            for (int liIdx = 0; liIdx < liCount; liIdx++)
            {
                LimitInfo limit;
                ItemDistributed item = distAmounts.GetNthLineItem(liIdx);
                if (item != null && _limits.TryGetValue(item._covID, out limit) && limit != null)
                {
                    System.Collections.Generic.KeyValuePair<ItemDistributed, LimitInfo> pair = new System.Collections.Generic.KeyValuePair<ItemDistributed, LimitInfo>(item, limit);
                    if (_covsCombined.ContainsKey(item._covID))
                    {
                        combinedItems.Add(pair);
                    }
                    else
                    {
                        nonCombinedItems.Add(pair);
                        // The ACV pass for non-combined items runs inside the first loop; combined
                        // items are only collected here and charged after the loop.
                        AddItem(item, limit, true);
                    }
                }
            }

            foreach (System.Collections.Generic.KeyValuePair<ItemDistributed, LimitInfo> pair in combinedItems)
            {
                AddItem(pair.Key, pair.Value, true);
            }

            foreach (System.Collections.Generic.KeyValuePair<ItemDistributed, LimitInfo> pair in nonCombinedItems)
            {
                AddItem(pair.Key, pair.Value, false);
            }

            foreach (System.Collections.Generic.KeyValuePair<ItemDistributed, LimitInfo> pair in combinedItems)
            {
                AddItem(pair.Key, pair.Value, false);
            }
        }

        /// <summary>
        /// Adds ACV overage from every coverage, including sublimits, with no filter on deductible
        /// absorption.
        /// </summary>
        public double GetACVOverageAmount()
        {
            double acvOverage = 0;
            foreach (LimitInfo limitInfo in _limits.Values)
            {
                acvOverage += limitInfo.GetACVOverageAmount(true, null);
            }
            return acvOverage;
        }

        public double GetRCOverageAmount()
        {
            double rcOverage = 0;
            foreach (LimitInfo limitInfo in _limits.Values)
            {
                rcOverage += limitInfo.GetRCOverageAmount(true, null);
            }
            return rcOverage;
        }

        /// <summary>
        /// Picks RC or ACV overage for each coverage according to what the report totals apply that
        /// coverage to. Keys and Values are read by the same index, which relies on the sorted list
        /// keeping them aligned.
        /// </summary>
        public double GetOverageAmount([NotNull] ReportTotals rptTotals, bool includeSublimits)
        {
            double overage = 0;
            int count = _limits.Count;
            for (int idx = 0; idx < count; idx++)
            {
                int covID = _limits.Keys[idx];
                bool rcOverage = rptTotals.GetCoverageApplyTo(covID) == CovApplyTo.RCV;
                overage += _limits.Values[idx].GetOverageAmount(rcOverage, includeSublimits, null);
            }

            return overage;
        }

        /// <summary>
        /// Returns the coverage's LimitInfo, or null and false when the coverage was not tracked.
        /// </summary>
        public virtual bool GetLimitInfoByCov(int covID, out LimitInfo limit)
        {
            int index = _limits.IndexOfKey(covID);
            if (index != -1)
            {
                limit = _limits[covID];
                return true;
            }

            limit = null;
            return false;
        }
        
        /// <summary>
        /// Returns false when no shared limit can be found, which makes the constructor skip the
        /// coverage. When the LimitInfo exists only to hold sublimits, it is returned without being
        /// registered as sharing. Otherwise this coverage's ID is appended to the list kept under
        /// the shared coverage's ID. A new list is seeded with that coverage's policy limit amount.
        /// </summary>
        private bool GatherSharedPolicyLimitInfo([NotNull] CoverageDoc cov, [CanBeNull] out LimitInfo limit)
        {
            CoverageDoc sharedCov;
            bool limitInfoOnlyNeededForSublimits;
            limit = GetSharedPolicyLimit(cov, out sharedCov, out limitInfoOnlyNeededForSublimits);
            if (limit == null)
            {
                return false;
            }

            if (limitInfoOnlyNeededForSublimits)
            {
                return true;
            }

            SharedPolicyLimitCovList covList;
            // sharedCov is the ultimate shared coverage returned by GetSharedPolicyLimit, which
            // may be one level beyond the coverage's own reference.
            int sharedCovID = sharedCov.ID;
            if (_sharedPolicyLimits.TryGetValue(sharedCovID, out covList))
            {
                covList.Add(cov.ID);
                _sharedPolicyLimits[sharedCovID] = covList;
            }
            else
            {
                _sharedPolicyLimits.Add(sharedCovID, new SharedPolicyLimitCovList(_estData.GetPolicyLimitAmount(sharedCov), sharedCovID)
                                                     {
                                                         cov.ID
                                                     });
            }

            return true;
        }

        /// <summary>
        /// Builds the LimitInfo for a coverage that draws on another coverage's limit. An
        /// additional coverage draws on its associated coverage; any other coverage draws on its
        /// shared-limit reference.
        /// </summary>
        [CanBeNull]
        private LimitInfo GetSharedPolicyLimit([NotNull] CoverageDoc cov, [NotNull] out CoverageDoc sharedCov, out bool limitInfoOnlyNeededForSublimits)
        {
            limitInfoOnlyNeededForSublimits = false;
            bool isAddlCov = cov.IsAdditionalCoverage;
            int sharedCovID = isAddlCov ? cov.AssociatedCoverageID : cov.SharedLimitRefID;
            // Fails if the shared coverage cannot be loaded or, for a non-additional coverage, has
            // a zero limit; a coverage with real sublimits still gets a zero-aggregate LimitInfo
            // so those sublimits can be tracked.
            if (!_estData.Get(sharedCovID, out sharedCov) ||
                (!isAddlCov && SysMath.IsZero(_estData.GetPolicyLimitAmount(sharedCov))))
            {
                if (!isAddlCov && SublimitExists(cov))
                {
                    limitInfoOnlyNeededForSublimits = true;
                    return new LimitInfo(0);
                }

                return null;
            }

            // if necessary, retrieve the ultimate shared limit
            double sharedLimit;
            // Follows the shared reference at most one more level; the out parameter is
            // overwritten with that further coverage, so the caller registers under its ID.
            if (sharedCov.SharedLimitRefID == 0)
            {
                sharedLimit = _estData.GetPolicyLimitAmount(sharedCov);
            }
            else if (_estData.Get(sharedCov.SharedLimitRefID, out sharedCov))
            {
                sharedLimit = _estData.GetPolicyLimitAmount(sharedCov);
            }
            else
            {
                return null;
            }

            // check if the shared limit exceeds this coverage's limit - reducing offset is never negative
            double reducingOffset = 0;
            int combinedCovRefID = cov.CombinedCoverageRefID;
            // Cap the shared amount by the coverage's own limit, or by the combined coverage's
            // limit when it belongs to one. Example: shared 100000 and inner 60000 give an
            // aggregate of 60000 and an offset of 40000. An inner limit of zero leaves the shared
            // amount uncapped.
            double innerCovLimit = combinedCovRefID > 0 ? _estData.GetCombinedCoveragePolicyLimit(combinedCovRefID) : _estData.GetPolicyLimitAmount(cov);
            if (!SysMath.IsZero(innerCovLimit) && SysMath.CompareDoubles(sharedLimit, innerCovLimit) > 0)
            {
                reducingOffset = sharedLimit - innerCovLimit;
                sharedLimit = innerCovLimit;
            }

            // Only additional coverages carry a per-item cap here; shared plain coverages get
            // zero.
            double singleItemLimit = isAddlCov ? cov.AdditionalCoverageSingleItemLimit : 0;
            return new LimitInfo(singleItemLimit, sharedLimit)
            {
                IsShared = true,
                ReductionOffSet = reducingOffset,
                CombinedCoverageID = combinedCovRefID
            };
        }

        /// <summary>
        /// Gives each member of a shared limit its own list of coverages to reduce. The list holds
        /// the shared coverage, the other members, and the member's combined group, without the
        /// member itself. Example: shared key 10 with members 11 and 12 gives 11 the list 12, 10
        /// and gives 12 the list 11, 10.
        /// </summary>
        private void SetRemainingSharedLimits([NotNull] System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> combinedCovs)
        {      
            // The keys are copied first because the loop adds entries to _sharedPolicyLimits while
            // iterating.
            System.Collections.Generic.List<int> sharedCovIDs = new System.Collections.Generic.List<int>(_sharedPolicyLimits.Keys);
            foreach (int key in sharedCovIDs)
            {
                SharedPolicyLimitCovList sharedCovList = _sharedPolicyLimits[key];
                if (sharedCovList != null && sharedCovList.Count > 0)
                {
                    LimitInfo lim;
                    if (_limits.TryGetValue(key, out lim))
                    {
                        // Marks the shared target's own LimitInfo as shared, if the target
                        // coverage was tracked itself.
                        lim.IsShared = true;
                    }

                    foreach (int covID in sharedCovList)
                    {
                        SharedPolicyLimitCovList remainingCovIDs = new SharedPolicyLimitCovList(sharedCovList);
                        remainingCovIDs.Add(key);

                        int comboID;
                        System.Collections.Generic.List<int> combinedCovList;
                        if (_covsCombined.TryGetValue(covID, out comboID))
                        {
                            if (combinedCovs.TryGetValue(comboID, out combinedCovList))
                            {
                                remainingCovIDs.AddUniqueRange(combinedCovList);
                            }
                        }

                        remainingCovIDs.Remove(covID);
                        // Dictionary.Add throws if the member ID is already a key, so a coverage
                        // may be a member of only one shared limit and cannot also be a shared
                        // target.
                        _sharedPolicyLimits.Add(covID, remainingCovIDs);
                    }
                }                
            }
        }


        /// <summary>
        /// One pass of the two-pass scheme. Without a per-item cap, the ACV pass charges only ACV
        /// and the RC pass only RC. With a cap, the ACV pass charges both together and the RC pass
        /// does nothing. The cap needs the whole item at once: a 700 ACV plus 300 RC item against a
        /// 500 cap is judged as 1000.
        /// </summary>
        private void AddItem([NotNull] ItemDistributed dist, [NotNull] LimitInfo limit, bool isAcvPass)
        {
            double acv = dist.isPWI ? 0 : dist.ACV;
            double rcv = dist.isPWI ? dist.RCV : dist.RecDepreciation;
            double singleLimit = limit.SingleItemLimit;
            SingleAndAggLimitInfo subLimit;
            // A subcoverage's own single amount replaces the coverage's single-item limit when a
            // matching sublimit exists.
            if (dist._subCovID > 0 && limit.Sublimits.TryGetValue(dist._subCovID, out subLimit) && subLimit != null)
            {
                singleLimit = subLimit.SingleLimit;
            }

            if (SysMath.IsZero(singleLimit))
            {
                if (isAcvPass)
                {
                    rcv = 0;
                }
                else 
                {
                    acv = 0;
                }
            }
            else if(!isAcvPass)
            {
                return;
            }

            AddItem(dist, acv, rcv, limit);
        }

        /// <summary>
        /// Additional coverage takes precedence over subcoverage routing. Whatever ACV and RC the
        /// chosen LimitInfo holds is then taken off every coverage sharing a limit with this one.
        /// </summary>
        private void AddItem([NotNull] ItemDistributed dist, double itemAmt, double recDepr, [NotNull] LimitInfo limit)
        {
            double additionalCoverageAmt;
            double rcContribution;
            bool isPwi = dist.isPWI;

            if (_addlCovs.Contains(dist._covID))
            {
                additionalCoverageAmt = limit.AddAddlCovItem(itemAmt, recDepr, dist.Unit, dist.Qty, out rcContribution, isPwi);
            }
            else if (dist._subCovID > 0)
            {
                additionalCoverageAmt = limit.AddSublimitItem(dist._subCovID, itemAmt, recDepr, dist.Unit, dist.Qty, out rcContribution, isPwi);
            }
            else
            {
                additionalCoverageAmt = limit.AddItem(itemAmt, recDepr, out rcContribution, isPwi);
            }

            ReduceSharedPolicyLimits(dist._covID, limit, additionalCoverageAmt, rcContribution);
        }

        /// <summary>
        /// Skips shared coverages without a LimitInfo and those already at their aggregate for both
        /// ACV and RC; the originating LimitInfo is passed along with the amounts.
        /// </summary>
        private void ReduceSharedPolicyLimits(int covID, [NotNull] LimitInfo limit, double acvContribution, double rcContribution)
        {
            SharedPolicyLimitCovList sharedCovList;
            if (_sharedPolicyLimits.TryGetValue(covID, out sharedCovList))
            {
                LimitInfo sharedCov;
                foreach (int sharedCovID in sharedCovList)
                {
                    if (_limits.TryGetValue(sharedCovID, out sharedCov))
                    {
                        if (!sharedCov.AcvAtAggregateLimit || !sharedCov.RcAtAggregateLimit)
                        {
                            sharedCov.ReduceAggregateLimit(acvContribution, rcContribution, limit);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts a sublimit only when its single or aggregate amount is positive; zero rows alone
        /// do not make a coverage limited.
        /// </summary>
        private static bool SublimitExists([NotNull] CoverageDoc cov)
        {
            if (cov.SubLimits.Count > 0)
            {
                SubLimitDoc sublimit;
                if (cov.SubLimits.GetFirst(out sublimit))
                {
                    do
                    {
                        if (sublimit.SingleAmount > 0 || sublimit.AggregateAmount > 0)
                        {
                            return true;
                        }
                    } while (cov.SubLimits.GetNext(ref sublimit));
                }
            }

            return false;
        }

        #endregion Methods 
    }

    /// <summary>
    /// One coverage's limit state: a single-item/aggregate pair plus sublimits keyed by subcoverage
    /// ID. The pair is always created; the sublimit list only when first needed.
    /// </summary>
    public class LimitInfo
    {
        #region Fields (2) 

        private readonly SingleAndAggLimitInfo _limitInfo;
        /// <summary>
        /// Stays null until the Sublimits property is read; the private totalling helpers and
        /// GetSublimitInfoByID accept null.
        /// </summary>
        private SysSortedList<int, SingleAndAggLimitInfo> _sublimits;

        #endregion Fields 

        #region Constructors (2) 

        public LimitInfo(double limitAmt)
            : this(0, limitAmt)
        {
        }

        public LimitInfo(double singleItemLimit, double aggregateLimit)
        {
            _limitInfo = new SingleAndAggLimitInfo(singleItemLimit, aggregateLimit);
        }

        #endregion Constructors 

        #region Methods (19) 

        public double AddItem(double acvAmt, double recDepr, out double rcContribution, bool isPWI)
        {
            return _limitInfo.AddItem(acvAmt, recDepr, out rcContribution, isPWI);
        }

        /// <summary>
        /// Charges an item to a sublimit first and then to the main limit, returning the ACV held.
        /// It returns zero, with zero RC, when ACV plus depreciation is zero, the quantity is zero,
        /// or the sublimit is unknown. "EA" items with a quantity other than one, under a sublimit
        /// with a single cap, are charged one unit at a time.
        /// </summary>
        public double AddSublimitItem(int sublimitID, double amt, double recDepr, string unit, double qty, out double rcContribution, bool isPWI)
        {
            rcContribution = 0;
            double acvContribution = 0;
            SingleAndAggLimitInfo sublimit;
            // zero amounts should not count
            double amt1 = amt + recDepr;
            if (!SysMath.IsZero(amt1) && !SysMath.IsZero(qty) && Sublimits.TryGetValue(sublimitID, out sublimit))
            {
                if (SysMath.CompareDoubles(qty, 1) != 0 && unit == "EA" && !SysMath.IsZero(sublimit.SingleLimit))
                {
                    double[] amounts = GetEachAmounts(amt, qty);
                    double[] recDeprAmounts = GetEachAmounts(recDepr, qty);
                    int amtsLength = amounts.Length;

                    for (int i = 0; i < amtsLength; i++)
                    {
                        double heldAcv;
                        double heldRc;
                        // Each unit passes through the sublimit first; only the part the sublimit
                        // holds is offered to the main limit, and those held amounts are what get
                        // summed.
                        heldAcv = sublimit.AddItem(amounts[i], recDeprAmounts[i], out heldRc, isPWI);
                        acvContribution += _limitInfo.AddItemAcvAmounts(heldAcv);
                        rcContribution += _limitInfo.AddItemRcAmounts(heldRc, isPWI);
                    }
                }
                else
                {
                    // the acv amount is determined by the sublimit first, then subjected to the overall limit here
                    // this way a sublimit can subject some part of an item to acv
                    acvContribution = sublimit.AddItem(amt, recDepr, out rcContribution, isPWI);
                    acvContribution = _limitInfo.AddItemAcvAmounts(acvContribution);
                    rcContribution = _limitInfo.AddItemRcAmounts(rcContribution, isPWI);
                }
            }

            return acvContribution;
        }

        /// <summary>
        /// Like AddSublimitItem but against the main limit only; unit splitting needs a non-zero
        /// single-item limit, and each unit's held ACV and RC are summed.
        /// </summary>
        public double AddAddlCovItem(double acvAmt, double recDepr, string unit, double qty, out double rcContribution, bool isPWI)
        {
            rcContribution = 0;
            double acvContribution = 0;

            if (SysMath.CompareDoubles(qty, 1) != 0 && unit == "EA" && !SysMath.IsZero(_limitInfo.SingleLimit))
            {
                double[] amounts = GetEachAmounts(acvAmt, qty);
                double[] recDeprAmounts = GetEachAmounts(recDepr, qty);
                int amtsLength = amounts.Length;
                for (int i = 0; i < amtsLength; i++)
                {
                    double heldRc;
                    acvContribution += _limitInfo.AddItem(amounts[i], recDeprAmounts[i], out heldRc, isPWI);
                    rcContribution += heldRc;
                }
            }
            else
            {
                acvContribution = _limitInfo.AddItem(acvAmt, recDepr, out rcContribution, isPWI);
            }

            return acvContribution;
        }

        /// <summary>
        /// Splits an amount into one entry per started unit, with any fractional unit first.
        /// Example: 100 over 2.5 gives 40.00 each, 20.00 for the half unit, and entries 20, 40, 40.
        /// For 100 over 3 the fraction is zero, so all three are 33.33. The array and the target
        /// total are then passed to SysMath.AdjustTotal.
        /// </summary>
        private static double[] GetEachAmounts(double amt, double qty)
        {
            double eachAmount = (amt / qty).Round(2);
            double first = (qty % 1 * eachAmount).Round(2);
            int line = (int)Math.Ceiling(qty);
            double[] amounts = new double[line];

            for (int i = 0; i < line; i++)
            {
                if (i == 0 && !SysMath.IsZero(first))
                {
                    amounts[i] = first;
                }
                else
                {
                    amounts[i] = eachAmount;           
                }

            }

            // The entries are rounded to cents, so their sum can differ from amt before this call.
            SysMath.AdjustTotal(amounts, amt);


            return amounts;
        }

        /// <summary>
        /// Called from PolicyLimitExcess when another coverage sharing this limit holds an amount.
        /// </summary>
        public double ReduceAggregateLimit(double acvContribution, double rcContribution, [NotNull] LimitInfo limitInfo)
        {
            return _limitInfo.ReduceAggregateLimit(acvContribution, rcContribution, limitInfo);
        }

        /// <summary>
        /// Each sublimit keeps its own single and aggregate amounts and its deductible-absorption
        /// flag, which the overage filters read.
        /// </summary>
        public void AddSublimit(int key, double single, double aggregate, bool absorbDeductible)
        {
            SingleAndAggLimitInfo item = new SingleAndAggLimitInfo(single, aggregate)
                                         {
                                             AbsorbDeductible = absorbDeductible
                                         };

            Sublimits.Add(key, item);
        }

        /// <summary>
        /// Main-limit ACV, plus the sum across all sublimits when asked.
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
            return GetSingleAndAggAmount(_sublimits, false);
        }

        /// <summary>
        /// Same as GetACVAmount but for RC.
        /// </summary>
        public double GetRCAmount(bool includeSublimits)
        {
            double acvAmount = _limitInfo.RCV;
            if (includeSublimits)
            {
                acvAmount += GetSublimitRCAmount();
            }

            return acvAmount;
        }

        public double GetSublimitRCAmount()
        {
            return GetSingleAndAggAmount(_sublimits, true);
        }

        /// <summary>
        /// RC or ACV total across the given sublimits; zero when the list was never created.
        /// </summary>
        private static double GetSingleAndAggAmount(SysSortedList<int, SingleAndAggLimitInfo> limitInfoList, bool rcAmount)
        {
            double amount = 0;
            if (limitInfoList != null)
            {
                foreach (SingleAndAggLimitInfo limitInfo in limitInfoList.Values)
                {
                    amount += rcAmount ? limitInfo.RCV : limitInfo.ACV;
                }
            }

            return amount;
        }

        public double GetACVOverageAmount(bool includeSublimits, bool? absorptiveOverage)
        {
            return GetOverageAmount(false, includeSublimits, absorptiveOverage);
        }

        public double GetRCOverageAmount(bool includeSublimits, bool? absorptiveOverage)
        {
            return GetOverageAmount(true, includeSublimits, absorptiveOverage);
        }

        /// <summary>
        /// A null filter counts the main limit and all sublimits. True counts the main limit and
        /// only sublimits that absorb the deductible. False excludes the main limit and counts only
        /// sublimits that do not absorb it.
        /// </summary>
        public virtual double GetOverageAmount(bool rcOverage, bool includeSublimits, bool? absorptiveOverage)
        {
            double overage = 0;
            if (absorptiveOverage == null || absorptiveOverage == true)
            {
                overage += rcOverage ? _limitInfo.RCOverageAmount : _limitInfo.ACVOverageAmount;
            }

            if (includeSublimits)
            {
                overage += GetSingleAndAggOverageAmount(_sublimits, rcOverage, absorptiveOverage);
            }

            return overage;
        }

        public double GetSublimitOverageAmount(bool rcOverage)
        {
            return GetSingleAndAggOverageAmount(_sublimits, rcOverage, null);
        }

        private static double GetSingleAndAggOverageAmount(SysSortedList<int, SingleAndAggLimitInfo> limitInfoList, bool rcOverage, bool? absorptiveOverage)
        {
            double limit = 0;
            if (limitInfoList != null)
            {
                foreach (SingleAndAggLimitInfo sublimit in limitInfoList.Values)
                {
                    // Skips sublimits whose absorption flag differs from the requested one; a null
                    // request keeps them all.
                    if (absorptiveOverage != null && absorptiveOverage != sublimit.AbsorbDeductible)
                    {
                        continue;
                    }

                    limit += sublimit.GetOverageAmount(rcOverage);
                }
            }

            return limit;
        }

        /// <summary>
        /// Sublimits are consulted only when the main limit has no items.
        /// </summary>
        public bool HasItems(bool includeSublimits)
        {
            bool hasItems = _limitInfo.HasItems();
            if (!hasItems)
            {
                if (includeSublimits)
                {
                    hasItems = HasSublimitsThatHaveItems();
                }
            }

            return hasItems;
        }

        /// <summary>
        /// Reads through the Sublimits property, so it creates the empty list if none exists yet.
        /// </summary>
        public bool HasSublimitsThatHaveItems()
        {
            System.Collections.Generic.IList<SingleAndAggLimitInfo> sublimits = Sublimits.Values;
            foreach (SingleAndAggLimitInfo sublimit in sublimits)
            {
                if (sublimit.HasItems())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike the Sublimits property, this lookup never creates the list; it returns false and
        /// null when the list or the key is missing.
        /// </summary>
        public bool GetSublimitInfoByID(int sublimitID, out SingleAndAggLimitInfo sublimit)
        {
            if (_sublimits != null)
            {
                int index = _sublimits.IndexOfKey(sublimitID);
                if (index != -1)
                {
                    sublimit = _sublimits[sublimitID];
                    return true;
                }
            }

            sublimit = null;
            return false;
        }

        #endregion Methods 

        /// <summary>
        /// Created on first read, so callers may add sublimits without checking for null.
        /// </summary>
        public SysSortedList<int, SingleAndAggLimitInfo> Sublimits
        {
            get
            {
                if (_sublimits == null)
                {
                    _sublimits = new SysSortedList<int, SingleAndAggLimitInfo>();
                }

                return _sublimits;
            }
        }

        public double LimitAmount
        {
            get { return _limitInfo.AggregateLimit; }
        }

        public double OriginalLimitAmount
        {
            get { return _limitInfo.OriginalAggregateLimit; }
        }

        public double SingleItemLimit
        {
            get { return _limitInfo.SingleLimit; }
        }

        /// <summary>
        /// Set by PolicyLimitExcess on a shared target coverage and on every LimitInfo built from a
        /// shared limit.
        /// </summary>
        public bool IsShared
        {
            get { return _limitInfo.IsShared; }
            set { _limitInfo.IsShared = value; }
        }

        public int CombinedCoverageID
        {
            get { return _limitInfo.CombinedCoverageID; }
            set { _limitInfo.CombinedCoverageID = value; }
        }

        /// <summary>
        /// For shared limits, how much of the shared amount was cut off to fit under the coverage's
        /// own or combined limit; zero otherwise.
        /// </summary>
        public double ReductionOffSet
        {
            get { return _limitInfo.ReductionOffSet; }
            set { _limitInfo.ReductionOffSet = value; }
        }

        public bool AcvAtAggregateLimit
        {
            get { return _limitInfo.AcvAtAggregateLimit; }
        }

        public bool RcAtAggregateLimit
        {
            get { return _limitInfo.RcAtAggregateLimit; }
        }

        public double PWIPortionOfRCOverage
        {
            get { return _limitInfo.PwiPortionOfRcOverage; }
        }
    }
}
