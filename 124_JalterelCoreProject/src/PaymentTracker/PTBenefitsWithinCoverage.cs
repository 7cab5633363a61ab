/*
 * Computes the replacement-cost benefit payable per coverage from a list of items, with optional
 * single, aggregate and policy limits. Items arrive through Add or Items. Limits take effect only
 * after PTCoverageList is assigned, because its setter rebuilds the limit dictionary. Each
 * pending-payment calculation records in a shared field how much was cut by caps, and
 * GetTotalReplacedAmountOverLimits returns that field, so it reflects the last calculation run.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.PaymentTracker
{
    public class PTBenefitsWithinCoverage
    {
        private List<PTBenefitsWithinCoverageItem> _items;
        /// <summary>
        /// Reset at the start of every pending-payment calculation and added to at each cap, so it
        /// holds only the most recent calculation's figure.
        /// </summary>
        private double _totalReplacedAmountOverLimits;
        private PTCoverageList _ptCoverageList;
        /// <summary>
        /// Limits keyed by coverage ID, rebuilt by SetupPTBenefitsWithinCoverageCoverageInfos
        /// whenever PTCoverageList is set.
        /// </summary>
        private Dictionary<int, PTBenefitsWithinCoverageCoverageInfo> _ptBenefitsWithinCoverageCoverageInfo = new Dictionary<int, PTBenefitsWithinCoverageCoverageInfo>();
        private IPaymentTrackerDoc _ptDoc;
        private bool _applyLimits;

        public PTBenefitsWithinCoverage(IPaymentTrackerDoc ptDoc, bool applyLimits)
        {
            _ptDoc = ptDoc;
            _applyLimits = applyLimits;
        }

        /// <summary>
        /// Created empty on first read; if the setter stores null, the next read replaces it with a
        /// new empty list.
        /// </summary>
        public List<PTBenefitsWithinCoverageItem> Items
        {
            get
            {
                if (_items == null)
                    _items = new List<PTBenefitsWithinCoverageItem>();
                return _items;
            }
            set { _items = value; }
        }
        
        public void Clear()
        {
            Items.Clear();
        }

        public void Add(PTBenefitsWithinCoverageItem item)
        {
            Items.Add(item);
        }

        /// <summary>
        /// Each per-coverage total scans every item and sums the matching ones; a coverage with no
        /// items gives 0.
        /// </summary>
        public double GetTotalReplacementCost(int covID)
        {
            double ret = 0.0;
            foreach (PTBenefitsWithinCoverageItem item in Items)
            {
                if (item.CoverageID == covID)
                    ret += item.ReplacementCost;
            }
            return ret;
        }

        public double GetTotalRecoverableDepreciation(int covID)
        {
            double ret = 0.0;
            foreach (PTBenefitsWithinCoverageItem item in Items)
            {
                if (item.CoverageID == covID)
                    ret += item.RecoverableDepreciation;
            }
            return ret;
        }

        public double GetTotalACV(int covID)
        {
            double ret = 0.0;
            foreach (PTBenefitsWithinCoverageItem item in Items)
            {
                if (item.CoverageID == covID)
                    ret += item.ACV;
            }
            return ret;
        }

        public double GetTotalActualReplacementCost(int covID)
        {
            double ret = 0.0;
            foreach (PTBenefitsWithinCoverageItem item in Items)
            {
                if (item.CoverageID == covID)
                    ret += item.ActualReplacementCost;
            }
            return ret;
        }

        /// <summary>
        /// The public single-coverage entry ignores the Grouped flag and counts every item.
        /// </summary>
        public double GetTotalPendingPayment(int covID)
        {
            return GetTotalPendingPayment(covID, true);
        }

        private double GetTotalPendingPayment(int covID, bool ignoreGroup)
        {
            return GetTotalPendingPayment(covID, ignoreGroup, null);
        }

        /// <summary>
        /// Items with an ActualReplacementCost of 0 or less are skipped. The Grouped filter applies
        /// only when ignoreGroup is false and calculateForGrouped has a value: true keeps grouped
        /// items only, and false keeps ungrouped items only.
        /// </summary>
        private double GetTotalPendingPayment(int covID, bool ignoreGroup, bool? calculateForGrouped)
        {
            _totalReplacedAmountOverLimits = 0.0;
            double ret = 0.0;
            // Running per-subcoverage totals for aggregate limits. It is local to this call, so
            // aggregate usage does not carry over between calls; its outer key is always covID.
            var coverageSubcoverageDictionary = new Dictionary<int, Dictionary<int, double>>();

            foreach (PTBenefitsWithinCoverageItem item in Items)
            {
                if (item.CoverageID == covID)
                {
                    double itemReplacedAmount = item.ActualReplacementCost;
                    if (itemReplacedAmount > 0)
                    {
                        if (!ignoreGroup && calculateForGrouped.HasValue && calculateForGrouped.Value && item.Grouped == false)
                        {
                            continue;
                        }

                        if (!ignoreGroup && calculateForGrouped.HasValue && calculateForGrouped.Value == false && item.Grouped == true)
                        {
                            continue;
                        }

                        double itemRecoverableDepreciation = item.ACV;
                        // Pending payment is the replaced amount minus the item's ACV, floored at
                        // 0.
                        double itemPendingPayment = Math.Max(itemReplacedAmount - itemRecoverableDepreciation, 0.0);

                        // Apply limits if necessary
                        if (_applyLimits)
                        {
                            int subCoverageID = item.SubCoverageID;
                            if (_ptBenefitsWithinCoverageCoverageInfo.ContainsKey(covID))
                            {
                                var coverageInfo = _ptBenefitsWithinCoverageCoverageInfo[covID];
                                if (coverageInfo.SublimitInfos.ContainsKey(subCoverageID))
                                {
                                    var sublimitInfo = coverageInfo.SublimitInfos[subCoverageID];

                                    // Single limit
                                    double singleLimit = sublimitInfo.SingleLimit;
                                    // A limit of 0 or less means no single limit. With a limit of
                                    // 400, replaced 600 and ACV 100, the excess of 200 is
                                    // recorded, replaced becomes 400 and pending becomes 300,
                                    // which is within the limit.
                                    if (singleLimit > 0)
                                    {
                                        if (itemReplacedAmount > singleLimit)
                                        {
                                            _totalReplacedAmountOverLimits += itemReplacedAmount - singleLimit;
                                            itemReplacedAmount = singleLimit;
                                            itemPendingPayment = Math.Max(itemReplacedAmount - itemRecoverableDepreciation, 0.0);
                                        }
                                        if (itemPendingPayment > singleLimit)
                                        {
                                            _totalReplacedAmountOverLimits += itemPendingPayment - singleLimit;
                                            itemPendingPayment = singleLimit;
                                        }
                                    }

                                    // Aggregate limit
                                    double aggregateLimit = sublimitInfo.AggregateLimit;
                                    // With an aggregate of 1000, a first item pending 600 with ACV
                                    // 100 has 900 available and keeps 600. A second item pending
                                    // 500 with ACV 50 has 1000 - 600 - 50 = 350 available, so it
                                    // is cut to 350 and 150 is recorded.
                                    if (aggregateLimit > 0)
                                    {
                                        if (!coverageSubcoverageDictionary.ContainsKey(covID))
                                        {
                                            coverageSubcoverageDictionary.Add(covID, new Dictionary<int, double>());
                                        }
                                        var subcoverageDictionary = coverageSubcoverageDictionary[covID];
                                        double amountApplied = subcoverageDictionary.ContainsKey(subCoverageID) ? subcoverageDictionary[subCoverageID] : 0.0;
                                        double amountAvailable = Math.Max(aggregateLimit - amountApplied - itemRecoverableDepreciation, 0.0);
                                        if (itemPendingPayment > amountAvailable)
                                        {
                                            _totalReplacedAmountOverLimits += itemPendingPayment - amountAvailable;
                                            itemPendingPayment = amountAvailable;
                                        }

                                        // Only the amount actually kept is added to the
                                        // subcoverage's running total.
                                        if (subcoverageDictionary.ContainsKey(subCoverageID))
                                            subcoverageDictionary[subCoverageID] += itemPendingPayment;
                                        else
                                            subcoverageDictionary.Add(subCoverageID, itemPendingPayment);
                                    }
                                }
                            }
                        }

                        ret += itemPendingPayment;
                    }
                }
            }

            // Apply limits if necessary
            if (_applyLimits)
            {
                // The policy limit caps the sum of all items, so a sum of 1200 against a limit of
                // 1000 becomes 1000 with 200 recorded.
                if (_ptBenefitsWithinCoverageCoverageInfo.ContainsKey(covID))
                {
                    double policyLimit = _ptBenefitsWithinCoverageCoverageInfo[covID].PolicyLimit;
                    if (policyLimit > 0 && ret > policyLimit)
                    {
                        _totalReplacedAmountOverLimits += ret - policyLimit;
                        ret = policyLimit;
                    }
                }
            }

            // Available Benefits any excess RC coverage
            double coveragePending = GetTotalRecoverableDepreciation(covID);
            double excessRC = GetExcessRC(covID);
            // This cap applies even when ApplyLimits is off. When excess RC is greater than
            // recoverable depreciation the cap is 0.
            double maxCoverage = Math.Max(coveragePending - excessRC, 0.0);
            // Recoverable depreciation of 800 and excess RC of 300 give a cap of 500, so a total
            // of 650 drops to 500 and 150 is recorded.
            if (ret > maxCoverage)
            {
                _totalReplacedAmountOverLimits += ret - maxCoverage;
                ret = maxCoverage;
            }

            return ret;
        }

        /// <summary>
        /// Returns 0 when no tracker document is set; otherwise it reads ExcessRC from the
        /// tracker's deductible entry for the coverage.
        /// </summary>
        private double GetExcessRC(int covID)
        {
            double excessRC = 0;
            if (_ptDoc != null)
            {
                var deducts = _ptDoc.Deducts.GetByIDCreateIfNecessary(covID);
                excessRC = deducts.ExcessRC;
            }
            return excessRC;
        }

        /// <summary>
        /// Sums the coverages one by one. Each call resets the over-limits total, so afterwards it
        /// holds only the last coverage's figure.
        /// </summary>
        public double GetTotalPendingPayment(CoverageIDList coverageIDList)
        {
            double ret = 0.0;

            foreach (var covID in coverageIDList)
            {
                ret += GetTotalPendingPayment(covID);
            }

            return ret;
        }

        /// <summary>
        /// Recoverable depreciation minus pending payment minus excess RC, floored at 0. For
        /// example, 800 - 400 - 300 = 100, while an excess RC of 500 gives -100 and therefore 0. It
        /// also reruns the pending calculation, which overwrites the over-limits total.
        /// </summary>
        public double GetTotalRemainingBenefits(int covID)
        {
            double ret = 0.0;

            double pendingPayment = GetTotalPendingPayment(covID);
            double recoverableDepreciation = GetTotalRecoverableDepreciation(covID);
            double excessRC = GetExcessRC(covID);
            ret = recoverableDepreciation - pendingPayment - excessRC;

            return Math.Max(0.0, ret);
        }

        public double GetTotalRemainingBenefits(IEnumerable<int> coverageIDList)
        {
            double ret = 0.0;

            foreach (int covID in coverageIDList)
            {
                ret += GetTotalRemainingBenefits(covID);
            }

            return ret;
        }

        /// <summary>
        /// covID is not used. The value comes from the most recent pending-payment calculation, so
        /// run one for the wanted coverage just before reading it.
        /// </summary>
        public double GetTotalReplacedAmountOverLimits(int covID)
        {
            return _totalReplacedAmountOverLimits;
        }

        /// <summary>
        /// Counts only items marked Grouped, still applying all limits and the final cap.
        /// </summary>
        public double GetTotalGroupedPendingPayment(int covID)
        {
            return GetTotalPendingPayment(covID, false, true);
        }

        /// <summary>
        /// Counts only items not marked Grouped, still applying all limits and the final cap.
        /// </summary>
        public double GetTotalUnGroupedPendingPayment(int covID)
        {
            return GetTotalPendingPayment(covID, false, false);
        }


        public PTCoverageList PTCoverageList
        {
            get { return _ptCoverageList; }
            // Assigning a list immediately rebuilds the limit dictionary from it.
            set
            {
                _ptCoverageList = value;
                SetupPTBenefitsWithinCoverageCoverageInfos();
            }
        }

        /// <summary>
        /// Clears the dictionary and refills it; a null list leaves no limits. Dictionary.Add
        /// throws on a repeated coverage ID, or on a repeated subcoverage ID within one coverage.
        /// </summary>
        private void SetupPTBenefitsWithinCoverageCoverageInfos()
        {
            if (_ptBenefitsWithinCoverageCoverageInfo == null)
            {
                _ptBenefitsWithinCoverageCoverageInfo = new Dictionary<int, PTBenefitsWithinCoverageCoverageInfo>();
            }
            _ptBenefitsWithinCoverageCoverageInfo.Clear();

            if (_ptCoverageList != null)
            {
                int coverageCount = _ptCoverageList.Count;
                for (int coveragePos = 0; coveragePos < coverageCount; coveragePos++)
                {
                    var coverage = _ptCoverageList.GetNthCoverageInfo(coveragePos);
                    if (coverage != null)
                    {
                        int coverageID = coverage.CoverageID;
                        double policyLimit = coverage.Limit;
                        var pbwcItem = new PTBenefitsWithinCoverageCoverageInfo
                        {
                            ID = coverageID,
                            PolicyLimit = policyLimit
                        };

                        int subCoverageCount = coverage.SubCoverageCount;
                        for (int subCoveragePos = 0; subCoveragePos < subCoverageCount; subCoveragePos++)
                        {
                            var subCoverage = coverage.GetNthSubCoverageInfo(subCoveragePos);
                            if (subCoverage != null)
                            {
                                int subCoverageID = subCoverage.SubCoverageID;
                                double singleLimit = subCoverage.SingleLimit;
                                double aggregateLimit = subCoverage.AggregateLimit;

                                var subItem = new PTBenefitsWithinCoverageSublimitInfo
                                {
                                    ID = subCoverageID,
                                    SingleLimit = singleLimit,
                                    AggregateLimit = aggregateLimit
                                };

                                pbwcItem.SublimitInfos.Add(subCoverageID, subItem);
                            }
                        }

                        _ptBenefitsWithinCoverageCoverageInfo.Add(coverageID, pbwcItem);
                    }
                }
            }
        }

        public IPaymentTrackerDoc PTDoc { get { return _ptDoc; } set { _ptDoc = value; } }
        public bool ApplyLimits { get { return _applyLimits; } set { _applyLimits = value; } }
    }
}
