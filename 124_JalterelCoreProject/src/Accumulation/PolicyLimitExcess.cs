/*
 * Tracks policy-limit overage for an estimate. It builds one LimitInfo for each limited coverage
 * and feeds distributed line items and permit or fee items into them. The constructor reads the
 * coverage documents once. It fills _limits, records additional coverages and combined-coverage
 * membership, and then links coverages that share a limit in _sharedPolicyLimits, so it must
 * finish before any item is added. Each item goes through AddItem, which charges the coverage's
 * own limit and then lowers the aggregate of each coverage it shares with. The overage getters
 * only read the accumulated totals, so they reflect whatever items were added before the call.
 */
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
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
        /// Limit state keyed by coverage ID. A coverage with no entry here has no limits, and every
        /// add method ignores its items.
        /// </summary>
        private readonly SysSortedList<int, LimitInfo> _limits;
        /// <summary>
        /// IDs of additional coverages, whose items AddItem sends to AddAddlCovItem. An ID can be
        /// here even when its coverage was left out of _limits because no shared limit was found.
        /// </summary>
        private readonly HashSet<int> _addlCovs;
        /// <summary>
        /// After construction, maps a coverage ID to the other coverage IDs whose aggregate limits
        /// its items also reduce. SetRemainingSharedLimits shows how the lists are built.
        /// </summary>
        internal readonly Dictionary<int, SharedPolicyLimitCovList> _sharedPolicyLimits;
        /// <summary>
        /// Maps a coverage ID to its combined-coverage reference ID. Coverages listed here are
        /// deferred within each pass of AddItemDistributedAmounts.
        /// </summary>
        private readonly Dictionary<int, int> _covsCombined;

        public PolicyLimitExcess(EstDataBase estData)
        {
            _estData = estData;
            _projectDoc = estData.Estimate;
            _limits = new SysSortedList<int, LimitInfo>();
            _addlCovs = new HashSet<int>();
            _sharedPolicyLimits = new Dictionary<int, SharedPolicyLimitCovList>();
            _covsCombined = new Dictionary<int, int>();

            ICoveragesDoc covs = _projectDoc.Adm.CoverageLossInfo.Coverages;
            // Nothing is built unless limits apply and coverages exist, which leaves every lookup
            // empty and every overage total at zero.
            if (covs.ApplyLimits)
            {
                if (covs.Items != null && covs.Items.Count > 0)
                {
                    var combinedCovsFound = new Dictionary<int, List<int>>();
                    foreach (ICoverageDoc cov in covs.Items)
                    {
                        int covID = cov.ID;
                        double covPolicyLimit = _projectDoc.GetPolicyLimitAmount(cov);
                        // A coverage gets limit state only when it has a policy limit, a shared
                        // limit, an additional-coverage single-item limit, a sublimit with a
                        // positive amount, or membership in a combined coverage.
                        if (covPolicyLimit > 0 || cov.SharedLimitRefID > 0 || cov.AdditionalCoverageSingleItemLimit > 0 || SublimitExists(cov) || cov.CombinedCoverageRefID > 0)
                        {
                            // Combined membership is recorded before the shared-limit lookup
                            // below, so it stays even when that lookup fails and the coverage is
                            // skipped.
                            int combID = cov.CombinedCoverageRefID;
                            if (combID > 0)
                            {
                                _covsCombined.Add(covID, combID);
                                List<int> comCovList;
                                if (combinedCovsFound.TryGetValue(combID, out comCovList))
                                {
                                    comCovList.Add(covID);
                                    combinedCovsFound[combID] = comCovList;
                                }
                                else
                                {
                                    combinedCovsFound.Add(combID, new List<int> { covID });
                                }
                            }

                            LimitInfo limit;
                            // Additional coverage that is subject to the primary limit shares the
                            // associated coverage's limit; otherwise it carries its own
                            // single-item limit and policy limit.
                            if (cov.IsAdditionalCoverage())
                            {
                                _addlCovs.Add(covID);
                                if (cov.AdditionalCoverageSubjectToPrimaryCoverageLimit)
                                {
                                    // continue skips both _limits and the sublimits for this
                                    // coverage when no usable shared limit exists.
                                    if (!GatherSharedPolicyLimitInfo(cov, out limit))
                                        continue;
                                }
                                else
                                {
                                    limit = new LimitInfo(cov.AdditionalCoverageSingleItemLimit, covPolicyLimit);
                                }
                            }
                            else
                            {
                                if (cov.SharedLimitRefID > 0)
                                {
                                    if (!GatherSharedPolicyLimitInfo(cov, out limit))
                                        continue;
                                }
                                else
                                {
                                    limit = new LimitInfo(covPolicyLimit) { CombinedCoverageID = cov.CombinedCoverageRefID };
                                }
                            }

                            // The LimitInfo goes into _limits before its sublimits are filled in,
                            // and the entry refers to the same object, so the additions below are
                            // seen through _limits.
                            _limits.Add(covID, limit);
                            // Each sublimit doc becomes either an additional-amount limit or an
                            // ordinary sublimit, keyed by the sublimit doc ID. AddItem later looks
                            // up an item's sub-coverage ID in those two sets.
                            foreach (ISubLimitDoc subLimitDoc in cov.SubLimits.Items)
                            {
                                if (subLimitDoc.IsAdditionalAmountLimit)
                                {
                                    limit.AddAdditionalAmountlimit(subLimitDoc.ID, subLimitDoc.SingleAmount, subLimitDoc.AggregateAmount, subLimitDoc.AbsorbDeductible);
                                }
                                else
                                {
                                    limit.AddSublimit(subLimitDoc.ID, subLimitDoc.SingleAmount, subLimitDoc.AggregateAmount, subLimitDoc.AbsorbDeductible);
                                }
                            }
                        }
                    }

                    // Runs only after every coverage has been read, because the shared lists need
                    // every member and every combined group.
                    SetRemainingSharedLimits(combinedCovsFound);
                }
            }
        }

        #region PermitOrFees
        /// <summary>
        /// Adds one permit or fee item in a single call, while AddItemDistributedAmounts splits ACV
        /// and RC into passes. Only the first activity value of the breakdown is used.
        /// </summary>
        public void AddPermitOrFeesItem(ITransferItemDoc trItem, ActivityBreakdown actBD, bool isPriceListFee)
        {
            int mappedCovID;
            int subCovID;
            _estData.ResolveCoverageIDs(trItem, false, out mappedCovID, out subCovID);

            // The item is skipped unless its mapped coverage has limit state.
            if (_limits.IndexOfKey(mappedCovID) != -1)
            {
                ActivityInfo infoIO = actBD.Values[0];
                var dist = new ItemDistributed(mappedCovID, subCovID, _estData);
                ItemDistributedAmounts.FillItemDistributed(dist, infoIO, false);
                // An item counts as PWI only under profile code 2T when it is not a price-list
                // fee. A PWI item contributes 0 ACV and its full RCV as the recoverable amount.
                dist._isPWI = _projectDoc.Info.ProfileCode == "2T" && !isPriceListFee;
                LimitInfo limit;
                if (_limits.TryGetValue(dist._covID, out limit) && limit != null)
                    AddItem(dist, dist.isPWI ? 0 : dist.ACV, dist.isPWI ? dist.RCV : dist.RecDepreciation, limit);
            }
        }
        #endregion PermitOrFees

        /// <summary>
        /// Items are applied in four passes: the ACV pass for items outside combined coverages,
        /// then the ACV pass for combined-coverage items, then the RC pass for each group in the
        /// same order. Every item therefore gets its ACV pass before any RC pass, and
        /// combined-coverage items come after the others within each pass. Null items and items
        /// whose coverage has no limit state are dropped.
        /// </summary>
        internal void AddItemDistributedAmounts(ItemDistributedAmounts distAmounts)
        {
            var addNow = new List<KeyValuePair<ItemDistributed, LimitInfo>>();
            var waitTillLater = new List<KeyValuePair<ItemDistributed, LimitInfo>>();
            int numItems = distAmounts.LineItemCount;
            for (int i = 0; i < numItems; i++)
            {
                LimitInfo limit;
                var item = distAmounts.GetNthLineItem(i);
                if (item != null && _limits.TryGetValue(item._covID, out limit) && limit != null)
                {
                    var pair = new KeyValuePair<ItemDistributed, LimitInfo>(item, limit);
                    if (!_covsCombined.ContainsKey(item._covID))
                    {
                        addNow.Add(pair);
                        AddItem(item, limit, true);
                    }
                    else
                        waitTillLater.Add(pair);
                }
            }

            foreach (var keyValuePair in waitTillLater)
            {
                AddItem(keyValuePair.Key, keyValuePair.Value, true);
            }

            foreach (var keyValuePair in addNow)
            {
                AddItem(keyValuePair.Key, keyValuePair.Value, false);
            }

            foreach (var keyValuePair in waitTillLater)
            {
                AddItem(keyValuePair.Key, keyValuePair.Value, false);
            }
        }

        #region total policy limits
        /// <summary>
        /// Totals over all coverages with limit state; the result is 0 when the constructor built
        /// none.
        /// </summary>
        public double GetACVOverageAmount()
        {
            double ret = 0.0;
            foreach (LimitInfo limit in _limits.Values)
            {
                ret += limit.GetACVOverageAmount(true, null);
            }

            return ret;
        }

        public double GetRCOverageAmount()
        {
            double ret = 0.0;
            foreach (LimitInfo limit in _limits.Values)
            {
                ret += limit.GetRCOverageAmount(true, null);
            }

            return ret;
        }

        /// <summary>
        /// Unlike the two totals above, this decides for each coverage whether overage is measured
        /// on RCV, using the report's apply-to setting for that coverage ID.
        /// </summary>
        public double GetOverageAmount(ReportTotals rptTotals, bool includeSublimits)
        {
            double ret = 0.0;
            var numLimits = _limits.Count;
            for (int i = 0; i < numLimits; i++)
            {
                // Keys and Values are read at the same index, so each limit is paired with its own
                // coverage ID.
                int covID = _limits.Keys[i];
                bool applyToRCV = rptTotals.GetCoverageApplyTo(covID) == CovApplyTo.RCV;
                ret += _limits.Values[i].GetOverageAmount(applyToRCV, includeSublimits, null);
            }

            return ret;
        }
        #endregion total policy limits

        #region limit info by cov ID
        public virtual bool GetLimitInfoByCov(int covID, out LimitInfo limit)
        {
            if (_limits.IndexOfKey(covID) != -1)
            {
                limit = _limits[covID];
                return true;
            }
            limit = null;
            return false;
        }
        #endregion

        /// <summary>
        /// Returns false when no shared limit applies, which makes the constructor skip the
        /// coverage. When the LimitInfo exists only to carry sublimits, the coverage is kept but
        /// linked to no other coverage. Otherwise the coverage ID is appended to the list kept
        /// under the coverage that holds the limit. That list is created on first use with the
        /// holder's policy limit.
        /// </summary>
        private bool GatherSharedPolicyLimitInfo(ICoverageDoc cov, out LimitInfo limit)
        {
            ICoverageDoc sharedCov;
            bool limitInfoOnlyNeededForSublimits;
            limit = GetSharedPolicyLimit(cov, out sharedCov, out limitInfoOnlyNeededForSublimits);
            if (limit == null)
                return false;
            if (limitInfoOnlyNeededForSublimits)
                return true;

            SharedPolicyLimitCovList sharedCovs;
            // sharedCov is the coverage resolved by GetSharedPolicyLimit, which can be one step
            // further along the shared-limit chain than the coverage referenced directly.
            int sharedcoverageRefID = sharedCov.ID;
            if (_sharedPolicyLimits.TryGetValue(sharedcoverageRefID, out sharedCovs))
            {
                sharedCovs.Add(cov.ID);
                _sharedPolicyLimits[sharedcoverageRefID] = sharedCovs;
            }
            else
            {
                _sharedPolicyLimits.Add(sharedcoverageRefID, new SharedPolicyLimitCovList(_projectDoc.GetPolicyLimitAmount(sharedCov), sharedcoverageRefID) { cov.ID });
            }

            return true;
        }

        /// <summary>
        /// Additional coverage follows its associated coverage, and other coverage follows its
        /// shared-limit reference. The chain is followed at most one more step, and a failed lookup
        /// at that step returns null.
        /// </summary>
        private LimitInfo GetSharedPolicyLimit(ICoverageDoc cov, out ICoverageDoc sharedCov, out bool limitInfoOnlyNeededForSublimits)
        {
            limitInfoOnlyNeededForSublimits = false;
            bool isAdditionalCoverage = cov.IsAdditionalCoverage();
            var sharedCovID = isAdditionalCoverage ? cov.AssociatedCoverageID : cov.SharedLimitRefID;
            // For ordinary coverage, a missing target or a target with a zero policy limit leaves
            // only the sublimits. A zero LimitInfo flagged as sublimit-only is returned if a
            // sublimit has a positive amount, and null otherwise. For additional coverage, only a
            // missing target reaches this branch, and it returns null.
            if (!_projectDoc.Get(sharedCovID, out sharedCov) || !isAdditionalCoverage && SysMath.IsZero(_projectDoc.GetPolicyLimitAmount(sharedCov)))
            {
                if (!isAdditionalCoverage && SublimitExists(cov))
                {
                    limitInfoOnlyNeededForSublimits = true;
                    return new LimitInfo(0);
                }
                return null;
            }
            double covPolicyLimit;
            if (sharedCov.SharedLimitRefID == 0)
                covPolicyLimit = _projectDoc.GetPolicyLimitAmount(sharedCov);
            else if (_projectDoc.Get(sharedCov.SharedLimitRefID, out sharedCov))
                covPolicyLimit = _projectDoc.GetPolicyLimitAmount(sharedCov);
            else
                return null;

            var reductionOffSet = 0.0;
            var combinedCovRefID = cov.CombinedCoverageRefID;
            // The shared amount is capped by the combined coverage's limit, or by the coverage's
            // own limit when it is not combined. Example: a shared limit of 100000 and an own
            // limit of 25000 give covPolicyLimit 25000 and ReductionOffSet 75000. An own limit of
            // 0, or of at least 100000, leaves 100000 and an offset of 0.
            var combinedLimit = combinedCovRefID > 0 ? _projectDoc.GetCombinedCoveragePolicyLimit(combinedCovRefID) : _projectDoc.GetPolicyLimitAmount(cov);
            if (!SysMath.IsZero(combinedLimit) && SysMath.CompareDoubles(covPolicyLimit, combinedLimit) > 0)
            {
                reductionOffSet = covPolicyLimit - combinedLimit;
                covPolicyLimit = combinedLimit;
            }

            return new LimitInfo(isAdditionalCoverage ? cov.AdditionalCoverageSingleItemLimit : 0, covPolicyLimit) { IsShared = true, ReductionOffSet = reductionOffSet, CombinedCoverageID = combinedCovRefID };
        }

        /// <summary>
        /// Expands each shared group so every member also gets its own entry. Example: target 1
        /// with members 2 and 3 keeps 1 → [2, 3] and adds 2 → [3, 1] and 3 → [2, 1]. A member of a
        /// combined coverage also gets the other coverages of that combined group, skipping IDs
        /// already present, and then the member itself is removed.
        /// </summary>
        private void SetRemainingSharedLimits(Dictionary<int, List<int>> combinedCovs)
        {
            // The keys are copied first because entries are added to _sharedPolicyLimits inside
            // the loop.
            var covIDs = new List<int>(_sharedPolicyLimits.Keys);
            foreach (var sharedCovID in covIDs)
            {
                SharedPolicyLimitCovList covList = _sharedPolicyLimits[sharedCovID];
                if (covList != null && covList.Count > 0)
                {
                    LimitInfo limit;
                    if (_limits.TryGetValue(sharedCovID, out limit))
                    {
                        // The target coverage is marked shared even though its own LimitInfo may
                        // not have come from GetSharedPolicyLimit.
                        limit.IsShared = true;
                    }

                    foreach (var refID in covList)
                    {
                        SharedPolicyLimitCovList newCovList = new SharedPolicyLimitCovList(covList) { sharedCovID };
                        int combinedID;
                        List<int> combinedCovIDs;
                        if (_covsCombined.TryGetValue(refID, out combinedID) && combinedCovs.TryGetValue(combinedID, out combinedCovIDs))
                        {
                            newCovList.AddRange(combinedCovIDs.Where(x => !newCovList.Exists(y => y == x)).ToList());
                        }
                        newCovList.Remove(refID);
                        _sharedPolicyLimits.Add(refID, newCovList);
                    }
                }
            }
        }

        /// <summary>
        /// Splits an item between the ACV and RC passes. With a zero single-item limit, the ACV
        /// pass adds only the ACV and the RC pass only the recoverable amount; for example, ACV 100
        /// and recoverable 20 become (100, 0) and then (0, 20). With a nonzero single-item limit,
        /// the ACV pass adds (100, 20) together and the RC pass adds nothing. A PWI item uses 0 ACV
        /// and its RCV as the recoverable amount.
        /// </summary>
        private void AddItem(ItemDistributed dist, LimitInfo limit, bool isAcvPass)
        {
            double acv = dist.isPWI ? 0.0 : dist.ACV;
            double rec = dist.isPWI ? dist.RCV : dist.RecDepreciation;
            // A matching sublimit for the item's sub-coverage replaces the coverage's single-item
            // limit, or, failing that, a matching additional-amount limit does.
            double singleItemLimit = limit.SingleItemLimit;
            SingleAndAggLimitInfo subLimit;
            if (dist._subCovID > 0 && limit.Sublimits.TryGetValue(dist._subCovID, out subLimit) && subLimit != null)
                singleItemLimit = subLimit.SingleLimit;
            else if (dist._subCovID > 0 && limit.AdditionalAmountLimits.TryGetValue(dist._subCovID, out subLimit) && subLimit != null)
                singleItemLimit = subLimit.SingleLimit;

            if (SysMath.IsZero(singleItemLimit))
            {
                if (isAcvPass)
                    rec = 0;
                else
                    acv = 0;
            }
            else if (!isAcvPass) //short circuit for AdditionalAmounts and Sublimits
                return;

            AddItem(dist, acv, rec, limit);
        }

        /// <summary>
        /// Routes the amounts by coverage kind: additional coverage is checked first, then
        /// sub-coverage, then the plain limit. Each route yields an ACV and an RC contribution, and
        /// those two amounts are what the shared coverages are reduced by.
        /// </summary>
        private void AddItem(ItemDistributed dist, double itemAmt, double recDepr, LimitInfo limit)
        {
            double acvContribution;
            double rcContribution;
            bool isPWIItem = dist.isPWI;
            
            if (_addlCovs.Contains(dist._covID))
                acvContribution = limit.AddAddlCovItem(itemAmt, recDepr, dist.Unit, dist.Qty, out rcContribution, isPWIItem, dist.EstData);
            else if (dist._subCovID > 0)
                acvContribution = limit.AddSublimitItem(dist._subCovID, itemAmt, recDepr, dist.Unit, dist.Qty, out rcContribution, isPWIItem, dist.EstData);
            else
                acvContribution = limit.AddItem(itemAmt, recDepr, out rcContribution, isPWIItem);

            ReduceSharedPolicyLimits(dist._covID, limit, acvContribution, rcContribution);
        }

        /// <summary>
        /// Lowers the aggregate of each coverage linked to covID that has limit state, and skips a
        /// linked coverage only when both its ACV and RC aggregates are already reached. limit is
        /// passed along as the source of the reduction.
        /// </summary>
        private void ReduceSharedPolicyLimits(int covID, LimitInfo limit, double acvContribution, double rcContribution)
        {
            SharedPolicyLimitCovList covList;
            if (_sharedPolicyLimits.TryGetValue(covID, out covList))
            {
                foreach (var sharedCovID in covList)
                {
                    LimitInfo sharedLimit;
                    if (_limits.TryGetValue(sharedCovID, out sharedLimit))
                    {
                        if (!sharedLimit.AcvAtAggregateLimit || !sharedLimit.RcAtAggregateLimit)
                            sharedLimit.ReduceAggregateLimit(acvContribution, rcContribution, limit);
                    }
                }
            }
        }

        /// <summary>
        /// Used both to admit a coverage in the constructor and to keep a sublimit-only LimitInfo
        /// in GetSharedPolicyLimit.
        /// </summary>
        private static bool SublimitExists(ICoverageDoc cov)
        {
            // Any sublimit counts, but only when its single or aggregate amount is above zero.
            return cov.SubLimits.Items.Any(s => s.SingleAmount > 0 || s.AggregateAmount > 0);
        }
    }
}
