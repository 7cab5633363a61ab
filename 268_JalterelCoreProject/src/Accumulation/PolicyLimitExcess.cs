/*
 * Builds a limit tracker per coverage from the project's coverages, then feeds item amounts into
 * those trackers and passes each contribution on to coverages that share a policy limit. The
 * constructor keeps only coverages that have some limit, sharing or combining. It creates a
 * tracker for each, records sublimits and combined-coverage groups, and then lets
 * SetRemainingSharedLimits widen the sharing map. Items arrive through AddPermitOrFeesItem or
 * AddItemDistributedAmounts. Each contribution goes through one of three paths: additional
 * coverage, sublimit or plain. ReduceSharedPolicyLimits then applies it to every coverage that
 * shares with the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public class PolicyLimitExcess
    {
        private readonly EstDataBase _estData;
        private readonly IProjectDoc _projectDoc;
        /// <summary>
        /// Coverage ID to tracker; only coverages kept by the constructor's filter have an entry,
        /// and items for other coverages are ignored.
        /// </summary>
        private readonly SysSortedList<int, CompleteLimitInfo> _limits;
        /// <summary>
        /// IDs of additional coverages; membership sends their items to AddAdditionalCoverageItem
        /// ahead of any sublimit routing.
        /// </summary>
        private readonly HashSet<int> _addlCovs;

        /// <summary>
        /// Keyed first by the coverage whose limit is shared and later also by each sharing member.
        /// Each value lists the coverages whose trackers are reduced when the key coverage takes a
        /// contribution.
        /// </summary>
        internal readonly Dictionary<int, SharedPolicyLimitCovList> _sharedPolicyLimits;
        /// <summary>
        /// Coverage ID to combined coverage ID, filled only for coverages with a positive combined
        /// reference.
        /// </summary>
        private readonly Dictionary<int, int> _covsCombined;

        public PolicyLimitExcess(EstDataBase estData)
        {
            _estData = estData;
            _projectDoc = estData.Estimate;
            _limits = new SysSortedList<int, CompleteLimitInfo>();
            _addlCovs = new HashSet<int>();
            _sharedPolicyLimits = new Dictionary<int, SharedPolicyLimitCovList>();
            _covsCombined = new Dictionary<int, int>();

            ICoveragesDoc coords = _projectDoc.Adm.CoverageLossInfo.Coverages;

            // When limits do not apply, every map stays empty, so GetLimitInfoByCov returns false
            // and all items are ignored.
            if (!coords.ApplyLimits) return;

            if ((coords.Items != null) && (coords.Items.Count > 0))
            {
                var combinedCoverages = new Dictionary<int, List<int>>();
                foreach (ICoverageDoc cov in coords.Items)
                {
                    int covID = cov.ID;
                    double policyLimit = _projectDoc.GetPolicyLimitAmount(cov);
                    // A coverage qualifies through a positive policy limit, a shared-limit
                    // reference, an additional single-item limit, a non-zero sublimit or a
                    // combined-coverage reference.
                    if (policyLimit > 0 || cov.SharedLimitRefID > 0 || cov.AdditionalCoverageSingleItemLimit > 0
                        || SublimitExists(cov) || cov.CombinedCoverageRefID > 0)
                    {
                        int combinedCoverageId = cov.CombinedCoverageRefID;
                        if (combinedCoverageId > 0)
                        {
                            _covsCombined.Add(covID, combinedCoverageId);
                            List<int> idList;
                            if (combinedCoverages.TryGetValue(combinedCoverageId, out idList))
                            {
                                idList.Add(covID);
                                combinedCoverages[combinedCoverageId] = idList;
                            }
                            else
                            {
                                combinedCoverages.Add(combinedCoverageId, new List<int> { covID });
                            }
                        }
                        CompleteLimitInfo limitInfo;
                        if (cov.IsAdditionalCoverage())
                        {
                            _addlCovs.Add(covID);
                            if (cov.AdditionalCoverageSubjectToPrimaryCoverageLimit)
                            {
                                // On failure the continue skips the tracker and its sublimits,
                                // though the entries already made in _covsCombined and _addlCovs
                                // remain.
                                if (!GatherSharedPolicyLimitInfo(cov, out limitInfo))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                limitInfo = new CompleteLimitInfo(cov.AdditionalCoverageSingleItemLimit, policyLimit);
                            }
                        }
                        else
                        {
                            if (cov.SharedLimitRefID > 0)
                            {
                                if (!GatherSharedPolicyLimitInfo(cov, out limitInfo))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // Only this path sets CombinedCoverageId here; the shared path
                                // sets it inside GetSharedPolicyLimit.
                                limitInfo = new CompleteLimitInfo(policyLimit) { CombinedCoverageId = cov.CombinedCoverageRefID };
                            }
                        }
                        _limits.Add(covID, limitInfo);
                        // Add sublimits
                        foreach (ISubLimitDoc sublimit in cov.SubLimits.Items)
                        {
                            // Additional amount limits are kept apart from ordinary sublimits;
                            // AddItem checks ordinary sublimits first.
                            if (sublimit.IsAdditionalAmountLimit)
                            {
                                limitInfo.AddAdditionalAmountLimit(sublimit.ID, sublimit.SingleAmount, sublimit.AggregateAmount, sublimit.AbsorbDeductible);
                            }
                            else
                            {
                                limitInfo.AddSublimit(sublimit.ID, sublimit.SingleAmount, sublimit.AggregateAmount, sublimit.AbsorbDeductible);
                            }
                        }
                    }
                }

                // This must run after the loop, once every shared group has collected all its
                // members.
                SetRemainingSharedLimits(combinedCoverages);
            }
        }

        public void AddPermitOrFeesItem(ITransferItemDoc trItem, ActivityBreakdown actBD, bool isPriceListFee)
        {
            int covID;
            int subCovID;
            _estData.ResolveCoverageIDs(trItem, false, out covID, out subCovID);
            // Items whose coverage has no tracker are skipped entirely.
            int index = _limits.IndexOfKey(covID);
            if (index != -1)
            {
                // Only the first activity entry of the breakdown is distributed.
                ActivityInfo actInfo = actBD.Values[0];

                ItemDistributed dist = new ItemDistributed(covID, subCovID, _estData);
                ItemDistributedAmounts.FillItemDistributed(dist, actInfo, false);
                // With isPWI set, the item's ACV counts as 0 and its full RCV goes in the
                // recoverable depreciation slot. This holds only for non-price-list fees under
                // profile code "2T".
                dist._isPWI = _projectDoc.Info.ProfileCode == "2T" && !isPriceListFee;

                CompleteLimitInfo limitInfo;
                if (_limits.TryGetValue(dist._covID, out limitInfo) && limitInfo != null)
                {
                    // This is a single call with no ACV and depreciation passes, so the zero
                    // single-limit split in the pass-based AddItem does not apply.
                    AddItem(dist, dist.isPWI ? 0 : dist.ACV, dist.isPWI ? dist.RCV : dist.RecDepreciation, dist.FactorDeduction, limitInfo);
                }
            }
        }

        internal void AddItemDistributedAmounts(ItemDistributedAmounts distAmounts)
        {
            // Order of application: ACV pass for plain items inline, then ACV pass for
            // combined-coverage items, then the depreciation pass for plain items and then for
            // combined items. All ACV reaches the limits before any recoverable depreciation, and
            // combined items go last in each pass.
            List<KeyValuePair<ItemDistributed, CompleteLimitInfo>> lineItems = new List<KeyValuePair<ItemDistributed, CompleteLimitInfo>>();
            List<KeyValuePair<ItemDistributed, CompleteLimitInfo>> combinedCoverages = new List<KeyValuePair<ItemDistributed, CompleteLimitInfo>>();
            int count = distAmounts.LineItemCount;
            for (int i = 0; i < count; i++)
            {
                ItemDistributed dist = distAmounts.GetNthLineItem(i);
                CompleteLimitInfo currLimit;
                // Null items and items whose coverage has no tracker are left out of both lists.
                if (dist != null && _limits.TryGetValue(dist._covID, out currLimit) && currLimit != null)
                {
                    KeyValuePair<ItemDistributed, CompleteLimitInfo> distWithLimit = new KeyValuePair<ItemDistributed, CompleteLimitInfo>(dist, currLimit);
                    if (!_covsCombined.ContainsKey(dist._covID))
                    {
                        lineItems.Add(distWithLimit);
                        AddItem(dist, currLimit, true);
                    }
                    else
                    {
                        combinedCoverages.Add(distWithLimit);
                    }
                }
            }

            foreach (KeyValuePair<ItemDistributed, CompleteLimitInfo> distWithLimit in combinedCoverages)
            {
                AddItem(distWithLimit.Key, distWithLimit.Value, true);
            }
            foreach (KeyValuePair<ItemDistributed, CompleteLimitInfo> distWithLimit in lineItems)
            {
                AddItem(distWithLimit.Key, distWithLimit.Value, false);
            }
            foreach (KeyValuePair<ItemDistributed, CompleteLimitInfo> distWithLimit in combinedCoverages)
            {
                AddItem(distWithLimit.Key, distWithLimit.Value, false);
            }
        }

        /// <summary>
        /// Returns the tracker, or null and false when the coverage was not kept by the
        /// constructor.
        /// </summary>
        public virtual bool GetLimitInfoByCov(int covID, out CompleteLimitInfo limit)
        {
            if (_limits.IndexOfKey(covID) != -1)
            {
                limit = _limits[covID];
                return true;
            }
            limit = null;
            return false;
        }

        private bool GatherSharedPolicyLimitInfo(ICoverageDoc cov, out CompleteLimitInfo limit)
        {
            ICoverageDoc sharedCov;
            bool limitInfoOnlyNeededForSublimits;
            limit = GetSharedPolicyLimit(cov, out sharedCov, out limitInfoOnlyNeededForSublimits);
            if (limit == null)
            {
                return false;
            }
            // When only a sublimit tracker came back, the coverage shares nothing and is kept out
            // of the sharing map.
            if (!limitInfoOnlyNeededForSublimits)
            {
                SharedPolicyLimitCovList list;
                // sharedCov here is the coverage reached after GetSharedPolicyLimit's possible
                // extra hop, not necessarily the direct reference.
                int key = sharedCov.ID;
                if (_sharedPolicyLimits.TryGetValue(key, out list))
                {
                    list.Add(cov.ID);
                    _sharedPolicyLimits[key] = list;
                }
                else
                {
                    // A new group starts with the shared coverage's policy limit and this
                    // coverage; for example, coverages 5 and 7 both sharing coverage 3 give a
                    // group keyed 3 holding {5, 7}.
                    _sharedPolicyLimits.Add(key, new SharedPolicyLimitCovList(_projectDoc.GetPolicyLimitAmount(sharedCov), key) { cov.ID });
                }
            }
            return true;
        }

        private CompleteLimitInfo GetSharedPolicyLimit(ICoverageDoc cov, out ICoverageDoc sharedCov, out bool limitInfoOnlyNeededForSublimits)
        {
            limitInfoOnlyNeededForSublimits = false;
            bool isAddtlCov = cov.IsAdditionalCoverage();
            // Additional coverages share with their associated coverage; other coverages share
            // with their shared-limit reference.
            int sharedID = isAddtlCov ? cov.AssociatedCoverageID : cov.SharedLimitRefID;
            // This fails when the target is not found, or when a non-additional coverage's target
            // has a zero policy limit.
            if (!(_projectDoc.Get(sharedID, out sharedCov)) || (!isAddtlCov && SysMath.IsZero(_projectDoc.GetPolicyLimitAmount(sharedCov))))
            {
                // An additional coverage, or a coverage without non-zero sublimits, gets no
                // tracker. Any other coverage gets a zero-limit tracker used only for its
                // sublimits.
                if (isAddtlCov || !SublimitExists(cov))
                {
                    return null;
                }
                limitInfoOnlyNeededForSublimits = true;
                return new CompleteLimitInfo(0.0);
            }
            double policyLimit;
            // Follows at most one more hop: if the target itself shares, that coverage's document
            // and limit replace it, and no further references are followed.
            if (sharedCov.SharedLimitRefID == 0)
            {
                policyLimit = _projectDoc.GetPolicyLimitAmount(sharedCov);
            }
            else
            {
                if (!_projectDoc.Get(sharedCov.SharedLimitRefID, out sharedCov))
                {
                    return null;
                }
                policyLimit = _projectDoc.GetPolicyLimitAmount(sharedCov);
            }

            double reductionOffSet = 0;
            int combinedCoverageId = cov.CombinedCoverageRefID;
            double subCovPolicyLimit = (combinedCoverageId > 0)
                ? _projectDoc.GetCombinedCoveragePolicyLimit(combinedCoverageId)
                : _projectDoc.GetPolicyLimitAmount(cov);

            // Example: a shared limit of 100000 and a coverage or combined limit of 40000 give a
            // policyLimit of 40000 and a ReductionOffSet of 60000. A zero coverage limit, or one
            // at or above the shared limit, keeps the shared limit with offset 0.
            if (!SysMath.IsZero(subCovPolicyLimit) && SysMath.CompareDoubles(policyLimit, subCovPolicyLimit) > 0)
            {
                reductionOffSet = policyLimit - subCovPolicyLimit;
                policyLimit = subCovPolicyLimit;
            }
            // Additional coverages keep their own single-item limit; other coverages get a
            // single-item limit of 0.
            return new CompleteLimitInfo(isAddtlCov ? cov.AdditionalCoverageSingleItemLimit : 0.0, policyLimit)
            {
                IsShared = true,
                ReductionOffSet = reductionOffSet,
                CombinedCoverageId = combinedCoverageId
            };
        }

        private void SetRemainingSharedLimits(Dictionary<int, List<int>> combinedCovs)
        {
            // Iterates over a copy of the keys because the loop adds new keys to the same
            // dictionary.
            foreach (int sharedPolicyLimitId in new List<int>(_sharedPolicyLimits.Keys))
            {
                SharedPolicyLimitCovList list = _sharedPolicyLimits[sharedPolicyLimitId];
                if (list != null && list.Count > 0)
                {
                    CompleteLimitInfo limit;
                    if (_limits.TryGetValue(sharedPolicyLimitId, out limit))
                    {
                        limit.IsShared = true;
                    }
                    // Example: group 3 holding {5, 7} gives entry 5 the list {7, 3} and entry 7
                    // the list {5, 3}. Group 3 keeps {5, 7}, so a contribution on any one of them
                    // reduces the other two.
                    foreach (int coverageId in list)
                    {
                        SharedPolicyLimitCovList newCovList = new SharedPolicyLimitCovList(list) { sharedPolicyLimitId };
                        int combinedCovId;
                        List<int> combinedCov;
                        if (_covsCombined.TryGetValue(coverageId, out combinedCovId) && combinedCovs.TryGetValue(combinedCovId, out combinedCov))
                        {
                            // Combined-coverage partners are added too, skipping IDs already
                            // listed.
                            newCovList.AddRange(combinedCov.Where(x => !newCovList.Exists(y => y == x)).ToList());
                        }
                        newCovList.Remove(coverageId);
                        // Dictionary.Add throws if the member already has its own entry, so a
                        // member must not also be a group key.
                        _sharedPolicyLimits.Add(coverageId, newCovList);
                    }
                }
            }
        }

        private void AddItem(ItemDistributed dist, CompleteLimitInfo limit, bool isAcvPass)
        {
            double itemAmt = dist.isPWI ? 0 : dist.ACV;
            double recDepr = dist.isPWI ? dist.RCV : dist.RecDepreciation;
            double factorDeduction = dist.FactorDeduction;

            double singleLimit = limit.SingleItemLimit;
            SingleAndAggLimitInfo sublimitInfo;
            // The effective single limit is the sublimit's if one exists for the item's sublimit
            // ID, else the additional amount limit's, else the coverage's own.
            if (dist._subCovID > 0 && limit.Sublimits.TryGetValue(dist._subCovID, out sublimitInfo)
                && sublimitInfo != null)
            {
                singleLimit = sublimitInfo.SingleLimit;
            }
            else if (dist._subCovID > 0 && limit.AdditionalAmountLimits.TryGetValue(dist._subCovID, out sublimitInfo)
                && sublimitInfo != null)
            {
                singleLimit = sublimitInfo.SingleLimit;
            }
            // With a zero single limit, the ACV pass sends ACV and deduction and the second pass
            // sends only depreciation. For example, ACV 800 with depreciation 200 sends (800, 0,
            // fd), then (0, 200, 0). With a non-zero limit, the ACV pass sends (800, 200, fd) and
            // the second pass returns early.
            if (SysMath.IsZero(singleLimit))
            {
                if (isAcvPass)
                {
                    recDepr = 0;
                }
                else
                {
                    itemAmt = 0;
                    factorDeduction = 0;
                }
            }
            else if (!isAcvPass)
            {
                return;
            }
            AddItem(dist, itemAmt, recDepr, factorDeduction, limit);
        }

        private void AddItem(ItemDistributed dist, double itemAmt, double recDepr, double factorDeduction, CompleteLimitInfo limit)
        {
            LimitContributions contributions;
            // Routing order is additional coverage first, then sublimit when the item has a
            // sublimit ID, then the plain coverage limit.
            if (_addlCovs.Contains(dist._covID))
            {
                limit.AddAdditionalCoverageItem(itemAmt, recDepr, factorDeduction, dist.Unit, dist.Qty,
                                                dist.isPWI, dist.EstData, out contributions);
            }
            else if (dist._subCovID > 0)
            {
                limit.AddSublimitItem(dist._subCovID, itemAmt, recDepr, factorDeduction, dist.Unit, dist.Qty,
                                      dist.isPWI, dist.EstData, out contributions);
            }
            else
            {
                limit.AddItem(itemAmt, recDepr, factorDeduction, dist.isPWI, out contributions);
            }
            // This runs after every contribution, passing the contributing coverage's tracker
            // along with the amounts it took.
            ReduceSharedPolicyLimits(dist._covID, limit, contributions);
        }

        private void ReduceSharedPolicyLimits(int covID, CompleteLimitInfo limit, LimitContributions contributions)
        {
            SharedPolicyLimitCovList list;
            // Coverages listed for covID but without a tracker are skipped.
            if (_sharedPolicyLimits.TryGetValue(covID, out list))
            {
                foreach (int coverageId in list)
                {
                    CompleteLimitInfo limitToReduce;
                    if (_limits.TryGetValue(coverageId, out limitToReduce))
                    {
                        limitToReduce.ReduceAggregateLimitIfNotAtLimit(contributions, limit);
                    }
                }
            }
        }

        private static bool SublimitExists(ICoverageDoc cov)
        {
            // Only sublimits with a positive single or aggregate amount count, so zero-amount
            // sublimits do not qualify a coverage.
            return cov.SubLimits.Items.Any(s => s.SingleAmount > 0 || s.AggregateAmount > 0);
        }
    }
}
