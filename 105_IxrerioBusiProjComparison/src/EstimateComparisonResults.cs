/*
 * Holds the outcome of comparing two estimates: sub-results for admin, groups, BSCs, taxes,
 * categories and additional charges, plus a shared coverage list and, for each estimate, a map
 * from coverage IDs to indexes in that list. Totals are computed lazily from Groups, BSCs and
 * AdditionalCharges and cached in fields. The Groups and BSCs setters null those caches so the
 * next read recomputes them. Grand totals, overwrites, underwrites and changes build on the cached
 * sub-totals, and the error percentages derive from those.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Busi.ProjComparison
{
	/// <summary>
	/// Results of comparing two estimates (EstData).
	/// </summary>
	public class EstimateComparisonResults
	{
		/// <summary>
		/// Cached totals, where null means not yet computed. Each is filled on the first read of
		/// its property and cleared by the Groups setter. The BSCs setter also clears all of them
		/// except the two base-amount caches.
		/// </summary>
		private ItemComparisonPair _baseAmtsIncIdenticalItems;
		private ItemComparisonPair _baseAmtsExcIdenticalItems;
		private ItemComparisonPair _salesTaxes;
		private ItemComparisonPair _addons1;
		private ItemComparisonPair _addons2;
		private ItemComparisonPair _totalExcIdenticalItemsAndBsc;
		private ItemComparisonPair _grandTotalIncIdenticalItems;
		private ItemComparisonPair _grandTotalExcIdenticalItems;
		private ItemComparisonAmounts _overwrites;
		private ItemComparisonAmounts _underwrites;
		private ItemComparisonAmounts _changes;

		private AdminComparisonResults _admResults = new AdminComparisonResults();
		private GroupingComparisonResults _grpResults = new GroupingComparisonResults();
		private BSCComparisonResults _bscResults = new BSCComparisonResults();
		[NotNull] private SalesTaxComparisonResults _taxResults = new SalesTaxComparisonResults();
		[NotNull] private CategoryComparisonResults _categoryResults = new CategoryComparisonResults();
		[NotNull] private AddlChargeComparisonResults _addlChargeResults = new AddlChargeComparisonResults();

		/// <summary>
		/// Map an estimate's coverage ID to the index of its entry in _coverages; they are created
		/// lazily by the private properties below.
		/// </summary>
		private Dictionary<int, int> _est1CovIdToNewCovIdx;
		private Dictionary<int, int> _est2CovIdToNewCovIdx;
		private List<CoverageData> _coverages; 

		/// <summary>
		/// Public property "Admin".
		/// </summary>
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

		/// <summary>
		/// Public property "Groups".
		/// </summary>
		public GroupingComparisonResults Groups
		{
			get
			{
				return _grpResults;
			}
			set
			{
				// Replacing the groups invalidates every cached total, since each total sums the
				// group results.
				_grpResults = value;
				_baseAmtsIncIdenticalItems = null;
				_baseAmtsExcIdenticalItems = null;
				_salesTaxes = null;
				_addons1 = null;
				_addons2 = null;
				_totalExcIdenticalItemsAndBsc = null;
				_grandTotalIncIdenticalItems = null;
				_grandTotalExcIdenticalItems = null;
				_overwrites = null;
				_underwrites = null;
				_changes = null;
			}
		}

		/// <summary>
		/// Public property "BSCs".
		/// </summary>
		public BSCComparisonResults BSCs
		{
			get
			{
				return _bscResults;
			}
			set
			{
				// The base-amount caches come only from Groups, so they are kept; the other caches
				// are cleared.
				_bscResults = value;

				_salesTaxes = null;
				_addons1 = null;
				_addons2 = null;
				_totalExcIdenticalItemsAndBsc = null;
				_grandTotalIncIdenticalItems = null;
				_grandTotalExcIdenticalItems = null;
				_overwrites = null;
				_underwrites = null;
				_changes = null;
			}
		}

		/// <summary>
		/// Public property "AdditionalCharges".
		/// </summary>
		[NotNull]
		public AddlChargeComparisonResults AdditionalCharges
		{
			get
			{
				return _addlChargeResults;
			}
		}

		/// <summary>
		/// Public property "SalesTaxes".
		/// </summary>
		[NotNull]
		public SalesTaxComparisonResults SalesTaxes
		{
			get
			{
				return _taxResults;
			}
			// Unlike the Groups and BSCs setters, replacing this leaves the cached totals in
			// place; the CategoryResults setter behaves the same way.
			set
			{
				_taxResults = value;
			}
		}

		/// <summary>
		/// Public property "CategoryResults".
		/// </summary>
		[NotNull]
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

		/// <summary>
		/// Public property "TotalBaseAmountsIncludingIdenticalItems".
		/// </summary>
		public ItemComparisonPair TotalBaseAmountsIncludingIdenticalItems
		{
			get
			{
				if (_baseAmtsIncIdenticalItems == null)
				{
					_baseAmtsIncIdenticalItems = new ItemComparisonPair();
					// Sums each group's base amounts, identical items included, with
					// ItemComparisonPair's + operator.
					foreach (GroupingComparisonResult groupResult in Groups)
						_baseAmtsIncIdenticalItems += groupResult.ItemResults.GetTotalBaseAmounts(false);
				}
				return _baseAmtsIncIdenticalItems;
			}
		}
		/// <summary>
		/// Public property "TotalBaseAmountsExcludingIdenticalItems".
		/// </summary>
		public ItemComparisonPair TotalBaseAmountsExcludingIdenticalItems
		{
			get
			{
				if (_baseAmtsExcIdenticalItems == null)
				{
					_baseAmtsExcIdenticalItems = new ItemComparisonPair();
					foreach (GroupingComparisonResult groupResult in Groups)
						_baseAmtsExcIdenticalItems += groupResult.ItemResults.GetTotalBaseAmounts(true);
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
					// The group tax totals are joined by the BSC and additional-charge taxes; the
					// two add-on totals below follow the same pattern.
					_salesTaxes = new ItemComparisonPair();
					foreach (GroupingComparisonResult groupResult in Groups)
						_salesTaxes += groupResult.ItemResults.GetTotalSalesTaxes(false);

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
					foreach (GroupingComparisonResult groupResult in Groups)
						_addons1 += groupResult.ItemResults.GetTotalAddons1(false);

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
					foreach (GroupingComparisonResult groupResult in Groups)
						_addons2 += groupResult.ItemResults.GetTotalAddons2(false);

					_addons2 += BSCs.Addons2;
					_addons2 += AdditionalCharges.Addons2;
				}
				return _addons2;
			}
		}

		[NotNull]
		public ItemComparisonPair TotalExcludingIdenticalItemsAndBsc
		{
			get
			{
				if (_totalExcIdenticalItemsAndBsc == null)
				{
					_totalExcIdenticalItemsAndBsc = new ItemComparisonPair();
					// Sums only the group grand totals excluding identical items; BSCs and
					// additional charges are not added here.
					foreach (GroupingComparisonResult groupResult in Groups)
						_totalExcIdenticalItemsAndBsc += groupResult.ItemResults.GetGrandTotals(true);
				}
				return _totalExcIdenticalItemsAndBsc;
			}
		}

		public ItemComparisonPair GrandTotalIncludingIdenticalItems
		{
			get
			{
				if (_grandTotalIncIdenticalItems == null)
				{
					// Reuses the cached base, tax and add-on totals, so reading this also fills
					// those caches.
					_grandTotalIncIdenticalItems = GetTotalBaseAmounts(false)
						+ BSCs.BaseAmounts
						+ AdditionalCharges.BaseAmounts
						+ TotalSalesTaxes
						+ TotalAddons1
						+ TotalAddons2;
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
					_grandTotalExcIdenticalItems = GetTotalBaseAmounts(true)
						+ BSCs.BaseAmounts
						+ AdditionalCharges.BaseAmounts
						+ TotalSalesTaxes
						+ TotalAddons1
						+ TotalAddons2;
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
					// Overwrites come from base amounts excluding identical items plus taxes,
					// add-ons, BSCs and additional charges; TotalUnderwrites does the same with
					// Underwrites.
					_overwrites = GetTotalBaseAmounts(true).Overwrites
						+ TotalSalesTaxes.Overwrites
						+ TotalAddons1.Overwrites
						+ TotalAddons2.Overwrites
						+ BSCs.BaseAmounts.Overwrites
						+ AdditionalCharges.BaseAmounts.Overwrites;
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
					_underwrites = GetTotalBaseAmounts(true).Underwrites
						+ TotalSalesTaxes.Underwrites
						+ TotalAddons1.Underwrites
						+ TotalAddons2.Underwrites
						+ BSCs.BaseAmounts.Underwrites
						+ AdditionalCharges.BaseAmounts.Underwrites;
				}
				return _underwrites;
			}
		}

		public ItemComparisonAmounts TotalChanges
		{
			get
			{
				// Adds the two cached totals, so overwrite and underwrite amounts with opposite
				// signs can offset each other.
				if (_changes == null)
					_changes = TotalOverwrites + TotalUnderwrites;
				return _changes;
			}
		}

		[NotNull]
		private Dictionary<int, int> Estimate1CoverageMapping
		{
			// Created on first use, so callers never get a null map or list.
			get { return _est1CovIdToNewCovIdx ?? (_est1CovIdToNewCovIdx = new Dictionary<int, int>()); }
		}
		[NotNull]
		private Dictionary<int, int> Estimate2CoverageMapping
		{
			get { return _est2CovIdToNewCovIdx ?? (_est2CovIdToNewCovIdx = new Dictionary<int, int>()); }
		}
		[NotNull]
		public List<CoverageData> Coverages
		{
			get { return _coverages ?? (_coverages = new List<CoverageData>()); }
		}

		public ItemComparisonPair GetTotalBaseAmounts(bool excludeIdentialItems)
		{
			return excludeIdentialItems
				? TotalBaseAmountsExcludingIdenticalItems
				: TotalBaseAmountsIncludingIdenticalItems;
		}

		public ItemComparisonPair GetGrandTotals(bool excludeIdentialItems)
		{
			return excludeIdentialItems
				? GrandTotalExcludingIdenticalItems
				: GrandTotalIncludingIdenticalItems;
		}

		/// <summary>
		/// Each error percentage is measured against estimate 1's grand total including identical
		/// items; only the depreciation figure passes hundredPercentMax as true.
		/// </summary>
		public double GetTotalRCVErrorPercentage()
		{
			return CompareRoutines.GetErrorPercentage(
				amt: GetGrandTotals(false).Amounts1.RcvTotal,
				change: TotalChanges.RcvTotal,
				hundredPercentMax: false);
		}
		public double GetTotalRecDeprecErrorPercentage()
		{
			return CompareRoutines.GetErrorPercentage(
				amt: GetGrandTotals(false).Amounts1.RecDeprecTotal,
				change: TotalChanges.RecDeprecTotal,
				hundredPercentMax: true);
		}
		public double GetTotalACVErrorPercentage()
		{
			// Absolute values keep overwrites and underwrites from cancelling: overwrites of 30
			// and underwrites of -10 give a change of 40, where TotalChanges would give 20.
			double acvOverUnder = Math.Abs(TotalOverwrites.AcvTotal) + Math.Abs(TotalUnderwrites.AcvTotal);
			return CompareRoutines.GetErrorPercentage(
				amt: GetGrandTotals(false).Amounts1.AcvTotal,
				change: acvOverUnder,
				hundredPercentMax: false);
		}

		/// <summary>
		/// Adds the coverage to the shared list when IndexOf finds no equal entry, then maps its ID
		/// to that index for the given estimate. Null or unnamed coverages are ignored, and a
		/// repeated ID keeps its first index.
		/// </summary>
		public void AddCoverage(CoverageDataRow coverage, bool fromEstimate1)
		{
			if (coverage == null || string.IsNullOrEmpty(coverage.Name))
				return;

			// Base
			var covData = new CoverageData(coverage.Name, coverage.Type);
			int covIdx = Coverages.IndexOf(covData);
			if (covIdx == -1)
			{
				covIdx = Coverages.Count;
				Coverages.Add(covData);
			}

			Dictionary<int, int> estCovMap = fromEstimate1 ? Estimate1CoverageMapping : Estimate2CoverageMapping;
			if (!estCovMap.ContainsKey(coverage.CoverageID))
				estCovMap.Add(coverage.CoverageID, covIdx);
		}

		/// <summary>
		/// Returns false, with coverageIdx set to 0, when the estimate has no mapping for covID.
		/// </summary>
		public bool GetCoverageIndexFromID(int covID, bool isEst1, out int coverageIdx)
		{
			Dictionary<int, int> estCovMap = isEst1 ? Estimate1CoverageMapping : Estimate2CoverageMapping;
			return estCovMap.TryGetValue(covID, out coverageIdx);
		}

		/// <summary>
		/// Looks up the ID by a linear scan of the map; when several IDs share an index, the first
		/// one met in dictionary enumeration is returned. Returns false with covID 0 when none
		/// matches.
		/// </summary>
		public bool GetCoverageIdFromIndex(int covIdx, bool fromEstimate1, out int covID)
		{
			Dictionary<int, int> estCovMap = fromEstimate1 ? Estimate1CoverageMapping : Estimate2CoverageMapping;
			foreach (var kv in estCovMap)
			{
				if (kv.Value == covIdx)
				{
					covID = kv.Key;
					return true;
				}
			}
			covID = 0;
			return false;
		}
	}
}
