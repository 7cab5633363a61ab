/*
 * Holds the results of comparing two estimates. These are the per-stage result objects, a shared
 * coverage list with a map per estimate from coverage ID to list index, and totals derived from
 * both. The totals are computed on first read and cached in fields. Setting Groups clears every
 * cache, and setting BSCs clears all but the two base amount caches, so replacing either gives
 * fresh totals on the next read. Grand totals add grouping item amounts, BSC and additional charge
 * amounts, sales taxes and both addon sets. Overwrites and underwrites feed TotalChanges and the
 * error percentages, which are measured against the first estimate's grand total.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Comparison
{
    public class EstimateComparisonResults
    {
        private AdminComparisonResults _admResults = new AdminComparisonResults();
        private GroupingComparisonResults _grpResults = new GroupingComparisonResults();

        /// <summary>
        /// Cached totals; null means the total has not been computed yet or was cleared by a
        /// setter.
        /// </summary>
        private ItemComparisonPair _baseAmtsIncIdenticalItems = null;
        private ItemComparisonPair _baseAmtsExcIdenticalItems = null;
        private BSCComparisonResults _bscResults = new BSCComparisonResults();
        private SalesTaxComparisonResults _taxResults = new SalesTaxComparisonResults();
        private ItemComparisonPair _salesTaxes = null;
        private ItemComparisonPair _addons1 = null;
        private ItemComparisonPair _addons2 = null;
        private ItemComparisonPair _totalExcIdenticalItemsAndBsc = null;
        private ItemComparisonPair _totalExcIdenticalItemsAndBscAndRecDeprec = null;
        private ItemComparisonPair _grandTotalIncIdenticalItems = null;
        private ItemComparisonPair _grandTotalExcIdenticalItems = null;
        private ItemComparisonAmounts _overwrites = null;
        private ItemComparisonAmounts _underwrites = null;
        private ItemComparisonAmounts _changes = null;
        private CategoryComparisonResults _categoryResults = new CategoryComparisonResults();
        private AddlChargeComparisonResults _addlChargeResults = new AddlChargeComparisonResults();
        /// <summary>
        /// Map each estimate's coverage ID to its index in _coverages; created on first use.
        /// </summary>
        private Dictionary<int, int> _est1CovIdToNewCovIdx = null;
        private Dictionary<int, int> _est2CovIdToNewCovIdx = null;
        private List<CoverageData> _coverages = null;

        public AdminComparisonResults Admin
        {
            get
            {
                return _admResults;
            }
            set
            {
                _admResults = value;
            }
        }

        public GroupingComparisonResults Groups
        {
            get
            {
                return _grpResults;
            }
            set
            {
                // Every cached total depends on the grouping results, directly or through the
                // base, tax and addon totals, so all of them are cleared.
                _grpResults = value;
                _baseAmtsIncIdenticalItems = null;
                _baseAmtsExcIdenticalItems = null;
                _salesTaxes = null;
                _addons1 = null;
                _addons2 = null;
                _totalExcIdenticalItemsAndBsc = null;
                _totalExcIdenticalItemsAndBscAndRecDeprec = null;
                _grandTotalIncIdenticalItems = null;
                _grandTotalExcIdenticalItems = null;
                _overwrites = null;
                _underwrites = null;
                _changes = null;
            }
        }

        public BSCComparisonResults BSCs
        {
            get
            {
                return _bscResults;
            }
            set
            {
                // The two base amount caches are kept because they read only grouping results. All
                // other caches are cleared, including the two totals that do not add BSC amounts.
                _bscResults = value;
                _salesTaxes = null;
                _addons1 = null;
                _addons2 = null;
                _totalExcIdenticalItemsAndBsc = null;
                _totalExcIdenticalItemsAndBscAndRecDeprec = null;
                _grandTotalIncIdenticalItems = null;
                _grandTotalExcIdenticalItems = null;
                _overwrites = null;
                _underwrites = null;
                _changes = null;
            }
        }

        public AddlChargeComparisonResults AdditionalCharges
        {
            get
            {
                return _addlChargeResults;
            }
        }

        public SalesTaxComparisonResults SalesTaxes
        {
            get
            {
                return _taxResults;
            }
            set
            {
                // Setting sales taxes or categories leaves the cached totals as they are.
                _taxResults = value;
            }
        }

        public CategoryComparisonResults CategoryResults
        {
            get
            {
                return _categoryResults;
            }
            set
            {
                _categoryResults = value;
            }
        }

        public ItemComparisonPair TotalBaseAmountsIncludingIdenticalItems
        {
            get
            {
                if (_baseAmtsIncIdenticalItems == null)
                {
                    _baseAmtsIncIdenticalItems = new ItemComparisonPair();
                    // Sums each grouping result's item base amounts with ItemComparisonPair's +
                    // operator. This property and the excluding variant differ only in the first
                    // argument passed.
                    foreach (GroupingComparisonResult grpResult in Groups)
                    {
                        _baseAmtsIncIdenticalItems += grpResult.ItemResults.GetTotalBaseAmounts(false, false);
                    }
                }
                return _baseAmtsIncIdenticalItems;
            }
        }

        public ItemComparisonPair TotalBaseAmountsExcludingIdenticalItems
        {
            get
            {
                if (_baseAmtsExcIdenticalItems == null)
                {
                    _baseAmtsExcIdenticalItems = new ItemComparisonPair();
                    foreach (GroupingComparisonResult grpResult in Groups)
                    {
                        _baseAmtsExcIdenticalItems += grpResult.ItemResults.GetTotalBaseAmounts(true, false);
                    }
                }
                return _baseAmtsExcIdenticalItems;
            }
        }

        public ItemComparisonPair TotalSalesTaxes
        {
            get
            {
                if (_salesTaxes == null)
                {
                    _salesTaxes = new ItemComparisonPair();
                    foreach (GroupingComparisonResult grpResult in Groups)
                    {
                        // Sales taxes combine item taxes from every grouping with BSC and
                        // additional charge taxes; both addon totals are built the same way.
                        _salesTaxes += grpResult.ItemResults.GetTotalSalesTaxes(false);
                    }
                    _salesTaxes += BSCs.SalesTaxes;
                    _salesTaxes += AdditionalCharges.SalesTaxes;
                }
                return _salesTaxes;
            }
        }

        public ItemComparisonPair TotalAddons1
        {
            get
            {
                if (_addons1 == null)
                {
                    _addons1 = new ItemComparisonPair();
                    foreach (GroupingComparisonResult grpResult in Groups)
                    {
                        _addons1 += grpResult.ItemResults.GetTotalAddons1(false);
                    }
                    _addons1 += BSCs.Addons1;
                    _addons1 += AdditionalCharges.Addons1;
                }
                return _addons1;
            }
        }

        public ItemComparisonPair TotalAddons2
        {
            get
            {
                if (_addons2 == null)
                {
                    _addons2 = new ItemComparisonPair();
                    foreach (GroupingComparisonResult grpResult in Groups)
                    {
                        _addons2 += grpResult.ItemResults.GetTotalAddons2(false);
                    }
                    _addons2 += BSCs.Addons2;
                    _addons2 += AdditionalCharges.Addons2;
                }
                return _addons2;
            }
        }

        public ItemComparisonPair TotalExcludingIdenticalItemsAndBsc
        {
            get
            {
                if (_totalExcIdenticalItemsAndBsc == null)
                {
                    _totalExcIdenticalItemsAndBsc = new ItemComparisonPair();
                    // Only grouping item grand totals are summed, so BSC and additional charge
                    // amounts are not part of this total. The next property also passes true as
                    // the second argument.
                    foreach (GroupingComparisonResult grpResult in Groups)
                    {
                        _totalExcIdenticalItemsAndBsc += grpResult.ItemResults.GetGrandTotals(true, false);
                    }
                }
                return _totalExcIdenticalItemsAndBsc;
            }
        }

        public ItemComparisonPair TotalExcludingIdenticalItemsAndBscAndRecDeprec
        {
            get
            {
                if (_totalExcIdenticalItemsAndBscAndRecDeprec == null)
                {
                    _totalExcIdenticalItemsAndBscAndRecDeprec = new ItemComparisonPair();
                    foreach (GroupingComparisonResult grpResult in Groups)
                    {
                        _totalExcIdenticalItemsAndBscAndRecDeprec += grpResult.ItemResults.GetGrandTotals(true, true);
                    }
                }
                return _totalExcIdenticalItemsAndBscAndRecDeprec;
            }
        }

        public ItemComparisonPair GrandTotalIncludingIdenticalItems
        {
            get
            {
                if (_grandTotalIncIdenticalItems == null)
                {
                    // Each term is itself a cached property, so the first read can compute several
                    // totals at once. The including and excluding grand totals differ only in the
                    // base amount term; the BSC, charge, tax and addon terms are the same in both.
                    _grandTotalIncIdenticalItems = GetTotalBaseAmounts(false) + BSCs.BaseAmounts + AdditionalCharges.BaseAmounts + TotalSalesTaxes + TotalAddons1 + TotalAddons2;
                }
                return _grandTotalIncIdenticalItems;
            }
        }

        public ItemComparisonPair GrandTotalExcludingIdenticalItems
        {
            get
            {
                if (_grandTotalExcIdenticalItems == null)
                {
                    _grandTotalExcIdenticalItems = GetTotalBaseAmounts(true) + BSCs.BaseAmounts + AdditionalCharges.BaseAmounts + TotalSalesTaxes + TotalAddons1 + TotalAddons2;
                }
                return _grandTotalExcIdenticalItems;
            }
        }

        public ItemComparisonAmounts TotalOverwrites
        {
            get
            {
                if (_overwrites == null)
                {
                    // Built from base amounts that exclude identical items, plus the overwrite
                    // parts of taxes, addons, BSC and additional charge amounts. TotalUnderwrites
                    // mirrors it with the underwrite parts.
                    _overwrites = GetTotalBaseAmounts(true).Overwrites + TotalSalesTaxes.Overwrites + TotalAddons1.Overwrites + TotalAddons2.Overwrites + BSCs.BaseAmounts.Overwrites + AdditionalCharges.BaseAmounts.Overwrites;
                }
                return _overwrites;
            }
        }

        public ItemComparisonAmounts TotalUnderwrites
        {
            get
            {
                if (_underwrites == null)
                {
                    _underwrites = GetTotalBaseAmounts(true).Underwrites + TotalSalesTaxes.Underwrites + TotalAddons1.Underwrites + TotalAddons2.Underwrites + BSCs.BaseAmounts.Underwrites + AdditionalCharges.BaseAmounts.Underwrites;
                }
                return _underwrites;
            }
        }

        public ItemComparisonAmounts TotalChanges
        {
            get
            {
                if (_changes == null)
                {
                    // The RCV and recoverable depreciation error percentages use this combined
                    // amount.
                    _changes = TotalOverwrites + TotalUnderwrites;
                }
                return _changes;
            }
        }

        /// <summary>
        /// Created lazily, so a results object with no coverages never allocates the maps.
        /// </summary>
        private Dictionary<int, int> Estimate1CoverageMapping => _est1CovIdToNewCovIdx ?? (_est1CovIdToNewCovIdx = new Dictionary<int, int>());
        private Dictionary<int, int> Estimate2CoverageMapping => _est2CovIdToNewCovIdx ?? (_est2CovIdToNewCovIdx = new Dictionary<int, int>());

        public List<CoverageData> Coverages => _coverages ?? (_coverages = new List<CoverageData>());

        /// <summary>
        /// Selects between the two cached base totals; true means identical items are left out.
        /// </summary>
        public ItemComparisonPair GetTotalBaseAmounts(bool excludeIdentialItems)
        {
            return excludeIdentialItems ? TotalBaseAmountsExcludingIdenticalItems : (TotalBaseAmountsIncludingIdenticalItems);
        }

        public ItemComparisonPair GetGrandTotals(bool excludeIdentialItems)
        {
            return excludeIdentialItems ? GrandTotalExcludingIdenticalItems
                                        : (GrandTotalIncludingIdenticalItems);
        }

        /// <summary>
        /// Error percentages are measured against estimate 1's grand total including identical
        /// items.
        /// </summary>
        public double GetTotalRCVErrorPercentage()
        {
            return CompareRoutines.GetErrorPercentage(GetGrandTotals(false).Amounts1.RcvTotal, TotalChanges.RcvTotal, false);
        }

        public double GetTotalRecDeprecErrorPercentage()
        {
            return CompareRoutines.GetErrorPercentage(GetGrandTotals(false).Amounts1.RecDeprecTotal, TotalChanges.RecDeprecTotal, true);
        }

        public double GetTotalACVErrorPercentage()
        {
            // ACV adds the absolute sizes of both sides, so they cannot cancel. Overwrites of 100
            // and underwrites of -40 give 140 here, where a signed sum would give 60.
            double totalChanges = Math.Abs(TotalOverwrites.AcvTotal) + Math.Abs(TotalUnderwrites.AcvTotal);
            return CompareRoutines.GetErrorPercentage(GetGrandTotals(false).Amounts1.AcvTotal, totalChanges, false);
        }

        /// <summary>
        /// Copies the data into a new entry and reuses the index of an equal entry already in the
        /// list, as CoverageData's equality decides; otherwise it appends the entry. Entries with a
        /// null or empty name are ignored and get no mapping, so a later lookup of their ID returns
        /// false.
        /// </summary>
        public void AddCoverage(CoverageData data, bool fromEstimate1)
        {
            if (String.IsNullOrEmpty(data.Name))
            {
                return;
            }

            CoverageData newCovData = new CoverageData()
            {
                Name = data.Name,
                Type = data.Type,
                CoverageID = data.CoverageID,
                IsAdditionalCoverage = data.IsAdditionalCoverage
            };

            int covIdx = Coverages.IndexOf(newCovData);
            if (covIdx == -1)
            {
                covIdx = Coverages.Count;
                Coverages.Add(newCovData);
            }

            Dictionary<int, int> covIdMapping = fromEstimate1 ? Estimate1CoverageMapping : Estimate2CoverageMapping;
            // The first index recorded for an ID is kept; a repeated ID from the same estimate
            // does not replace it.
            if (!covIdMapping.ContainsKey(data.CoverageID))
            {
                covIdMapping.Add(data.CoverageID, covIdx);
            }
        }

        /// <summary>
        /// Dictionary lookup; returns false when the ID was never added for that estimate.
        /// </summary>
        public bool GetCoverageIndexFromID(int covID, bool fromEstimate1, out int covIdx)
        {
            var covIdMapping = fromEstimate1 ? Estimate1CoverageMapping : Estimate2CoverageMapping;
            return covIdMapping.TryGetValue(covID, out covIdx);
        }

        /// <summary>
        /// Reverse lookup by linear scan. Several IDs can map to the same index, and the first
        /// matching pair the enumeration reaches is returned. When none matches, covID is 0 and the
        /// result is false.
        /// </summary>
        public bool GetCoverageIdFromIndex(int covIdx, bool fromEstimate1, out int covID)
        {
            foreach (KeyValuePair<int, int> pair in fromEstimate1 ? Estimate1CoverageMapping : Estimate2CoverageMapping)
            {
                if (pair.Value == covIdx)
                {
                    covID = pair.Key;
                    return true;
                }
            }

            covID = 0;
            return false;
        }
    }
}
