/*
 * Holds benefit items per coverage and works out totals from them, mainly the pending payment each
 * coverage can still receive. Setting PTCoverageList rebuilds a lookup of policy, single and
 * aggregate limits keyed by coverage and subcoverage ID. GetTotalPendingPayment applies those
 * limits when ApplyLimits is true, then caps the result by recoverable depreciation minus the
 * ExcessRC from the PaymentTrackerDoc deduct record. Each pending-payment calculation resets and
 * refills one shared field with the amount cut off by limits, so GetTotalReplacedAmountOverLimits
 * reflects only the latest calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.PaymentTracker
{
	/// <summary>
	/// Collects items and the limit lookup that the pending-payment and remaining-benefit totals
	/// read.
	/// </summary>
	public class PTBenefitsWithinCoverage
	{
		#region Constructors

		/// <summary>
		/// The limit lookup stays empty until PTCoverageList is assigned, so with applyLimits true
		/// but no coverage list only the final recoverable-depreciation cap applies.
		/// </summary>
		public PTBenefitsWithinCoverage(PaymentTrackerDoc ptDoc, bool applyLimits)
		{
			_ptDoc = ptDoc;
			_applyLimits = applyLimits;
		}

		#endregion

		#region Accessors

		/// <summary>
		/// Created on first read, so assigning null just makes the next read start a new empty
		/// list.
		/// </summary>
		public List<PTBenefitsWithinCoverageItem> Items
		{
			get
			{
				if (_items == null)
				{
					_items = new List<PTBenefitsWithinCoverageItem>();
				}
				return _items;
			}

			set
			{
				_items = value;
			}
		}

		/// <summary>
		/// The setter rebuilds the limit lookup; changing the assigned list afterwards does not
		/// refresh it unless the property is set again.
		/// </summary>
		public PTCoverageList PTCoverageList
		{
			get
			{ 
				return _ptCoverageList;
			}
			set
			{
				_ptCoverageList = value;
				SetupPTBenefitsWithinCoverageCoverageInfos();
			}
		}

		/// <summary>
		/// When this is null, ExcessRC is taken as 0 in every total that uses it.
		/// </summary>
		public PaymentTrackerDoc PTDoc
		{
			get
			{
				return _ptDoc;
			}
			set
			{
				_ptDoc = value;
			}
		}

		public bool ApplyLimits
		{
			get { return _applyLimits; }

			set { _applyLimits = value; }
		}

		#endregion

		#region Public Methods

		public void Clear()
		{
			Items.Clear();
		}

		public void Add(PTBenefitsWithinCoverageItem item)
		{
			Items.Add(item);
		}

		/// <summary>
		/// This and the three sums below add one item field over items whose CoverageID matches,
		/// returning 0 when none match.
		/// </summary>
		public double GetTotalReplacementCost(int covID)
		{
			double total = 0.0;
			foreach (PTBenefitsWithinCoverageItem item in Items)
			{
				if (item.CoverageID == covID)
				{
					double amount = item.ReplacementCost;
					total += amount;
				}
			}
			return total;
		}

		public double GetTotalRecoverableDepreciation(int covID)
		{
			double total = 0.0;
			foreach (PTBenefitsWithinCoverageItem item in Items)
			{
				if (item.CoverageID == covID)
				{
					double amount = item.RecoverableDepreciation;
					total += amount;
				}
			}
			return total;
		}

		public double GetTotalACV(int covID)
		{
			double total = 0.0;
			foreach (PTBenefitsWithinCoverageItem item in Items)
			{
				if (item.CoverageID == covID)
				{
					double amount = item.ACV;
					total += amount;
				}
			}
			return total;
		}

		public double GetTotalActualReplacementCost(int covID)
		{
			double total = 0.0;
			foreach (PTBenefitsWithinCoverageItem item in Items)
			{
				if (item.CoverageID == covID)
				{
					double amount = item.ActualReplacementCost;
					total += amount;
				}
			}
			return total;
		}

		/// <summary>
		/// Public entry that counts grouped and ungrouped items alike.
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
		/// Per item: skip other coverages and items with non-positive ActualReplacementCost, take
		/// max(ARC - ACV, 0), then apply single and aggregate sublimits. After the loop it applies
		/// the policy limit, then the recoverable-depreciation cap. Every amount removed adds to
		/// _totalReplacedAmountOverLimits.
		/// </summary>
		private double GetTotalPendingPayment(int covID, bool ignoreGroup, bool? calculateForGrouped)
		{
			// Reset so the over-limit amount describes only this call.
			_totalReplacedAmountOverLimits = 0.0;

			double total = 0.0;

			// Running aggregate usage per subcoverage; it is local, so usage never carries from
			// one call to the next.
			Dictionary<int, Dictionary<int, double>> coverageSublimitGroupTotalDict =
				new Dictionary<int, Dictionary<int, double>>();

			foreach (PTBenefitsWithinCoverageItem item in Items)
			{
				int iCovID = item.CoverageID;
				if (iCovID != covID)
				{
					continue;
				}

				double actualReplacementCost = item.ActualReplacementCost;
				if (actualReplacementCost <= 0.0)
				{
					continue;
				}

				// calculateForGrouped true keeps only grouped items, false keeps only ungrouped
				// ones, and null keeps all of them.
				if (!ignoreGroup && calculateForGrouped != null)
				{
					if ((!ignoreGroup && (calculateForGrouped == true) && !item.Grouped)
						|| (!ignoreGroup && (calculateForGrouped == false) && item.Grouped))
					{
						continue;
					}
				}

				double acv = item.ACV;
				// Example: ARC 1000 and ACV 600 give 400; ACV above ARC gives 0, not a negative
				// amount.
				double pendingPayment = Math.Max(actualReplacementCost - acv, 0);

				if (_applyLimits)
				{
					int subCovID = item.SubCoverageID;
					if (_ptBenefitsWithinCoverageCoverageInfo.ContainsKey(covID))
					{
						PTBenefitsWithinCoverageCoverageInfo ptBenefitsWithinCoverageCoverageInfo =
							_ptBenefitsWithinCoverageCoverageInfo[covID];
						if (ptBenefitsWithinCoverageCoverageInfo.SublimitInfos.ContainsKey(subCovID))
						{
							PTBenefitsWithinCoverageSublimitInfo ptBenefitsWithinCoverageSublimitInfo =
								ptBenefitsWithinCoverageCoverageInfo.SublimitInfos[subCovID];
							
							// Check single limit
							double singleLimit = ptBenefitsWithinCoverageSublimitInfo.SingleLimit;
							// A limit of 0 or less means no single limit. Example: ARC 1000, ACV
							// 600, single limit 800 gives 200 over, ARC becomes 800 and pending
							// becomes 200.
							if (singleLimit > 0.0)
							{
								if (actualReplacementCost > singleLimit)
								{
									_totalReplacedAmountOverLimits += (actualReplacementCost - singleLimit);

									actualReplacementCost = singleLimit;

									pendingPayment = Math.Max(actualReplacementCost - acv, 0);
								}

								if (pendingPayment > singleLimit)
								{
									_totalReplacedAmountOverLimits += (pendingPayment - singleLimit);

									pendingPayment = singleLimit;
								}
							}

							// Check aggregate limit
							double aggregateLimit = ptBenefitsWithinCoverageSublimitInfo.AggregateLimit;
							// Available = aggregate - earlier pending for this subcoverage - this
							// item's ACV. Example: aggregate 1000, earlier 300, ACV 200, pending
							// 600 gives 500 available, 100 over, and a running total of 800.
							if (aggregateLimit > 0.0)
							{
								if (!coverageSublimitGroupTotalDict.ContainsKey(covID))
								{
									coverageSublimitGroupTotalDict.Add(covID, new Dictionary<int, double>());
								}
								Dictionary<int, double> sublimitGroupTotalDict = coverageSublimitGroupTotalDict[covID];
								double currentSublimitGroupTotal =
									sublimitGroupTotalDict.ContainsKey(subCovID) ? sublimitGroupTotalDict[subCovID] : 0.0;
								double availableAggregateLimit = Math.Max(aggregateLimit - currentSublimitGroupTotal - acv, 0.0);

								if (pendingPayment > availableAggregateLimit)
								{
									_totalReplacedAmountOverLimits += (pendingPayment - availableAggregateLimit);

									pendingPayment = availableAggregateLimit;
								}

								// Records the capped amount, so later items in this subcoverage
								// see less room.
								if (sublimitGroupTotalDict.ContainsKey(subCovID))
								{
									sublimitGroupTotalDict[subCovID] = sublimitGroupTotalDict[subCovID] + pendingPayment;
								}
								else
								{
									sublimitGroupTotalDict.Add(subCovID, pendingPayment);
								}
							}
						}
					}
				}

				total += pendingPayment;
			}

			// The policy limit caps the summed total after the per-item sublimits, not each item.
			if (_applyLimits && _ptBenefitsWithinCoverageCoverageInfo.ContainsKey(covID))
			{
				PTBenefitsWithinCoverageCoverageInfo ptBenefitsWithinCoverageCoverageInfo =
						_ptBenefitsWithinCoverageCoverageInfo[covID];
				double policyLimit = ptBenefitsWithinCoverageCoverageInfo.PolicyLimit;

				if (policyLimit > 0.0 && total > policyLimit)
				{	
					_totalReplacedAmountOverLimits += (total - policyLimit);
					
					total = policyLimit;
				}
			}

			// Both values are read again here, so the cap uses all items of the coverage, whatever
			// the grouping filter.
			double recoverableDepreciation = this.GetTotalRecoverableDepreciation(covID);
			double excessRC = this.GetExcessRC(covID);

			// Final cap: pending payment can never exceed recoverable depreciation minus ExcessRC.
			// If ExcessRC is larger, this bound is 0.
			double beforeExcessRCTotal = Math.Max(recoverableDepreciation - excessRC, 0.0);
			// Example: recoverable depreciation 900, ExcessRC 200, total 800 gives a cap of 700
			// and adds 100 to the over-limit amount.
			if (total > beforeExcessRCTotal)
			{
				_totalReplacedAmountOverLimits += (total - beforeExcessRCTotal);
				
				total = beforeExcessRCTotal;
			}

			return total;
		}

		/// <summary>
		/// Reads ExcessRC from the deduct record for the coverage; returns 0 when there is no
		/// PaymentTrackerDoc.
		/// </summary>
		private double GetExcessRC(int covID)
		{
			double value = 0.0;
			if (_ptDoc != null)
			{
				PTDeductDoc ptDeductDoc = _ptDoc.Deducts.GetByIDCreateIfNecessary(covID);
				value = ptDeductDoc.ExcessRC;
			}
			return value;
		}

		/// <summary>
		/// Each call resets the over-limit field, so after this loop it holds only the last
		/// coverage's amount.
		/// </summary>
		public double GetTotalPendingPayment(CoverageIDList coverageIDList)
		{
			double total = 0.0;
			foreach (int covID in coverageIDList)
			{
				total += GetTotalPendingPayment(covID);
			}
			return total;
		}

		/// <summary>
		/// Example: recoverable depreciation 1000, pending 700, ExcessRC 100 gives 200. The result
		/// is floored at 0.
		/// </summary>
		public double GetTotalRemainingBenefits(int covID)
		{
			double total = 0.0;
			double totalPendingPayment = this.GetTotalPendingPayment(covID);
			double totalRD = this.GetTotalRecoverableDepreciation(covID);
			double excessRC = GetExcessRC(covID);
			total = totalRD - totalPendingPayment - excessRC;
			return Math.Max(0.0, total);
		}

		public double GetTotalRemainingBenefits(IEnumerable<int> coverageIDList)
		{
			double total = 0.0;
			foreach (int covID in coverageIDList)
			{
				total += GetTotalRemainingBenefits(covID);
			}
			return total;
		}

		/// <summary>
		/// covID is not read; the value comes from whichever pending-payment calculation ran last,
		/// including one made through GetTotalRemainingBenefits.
		/// </summary>
		public double GetTotalReplacedAmountOverLimits(int covID)
		{
			// total pending payment should be calculated before this method is called
			return _totalReplacedAmountOverLimits;
		}

		/// <summary>
		/// Counts only items marked Grouped, with the limits and caps applied to that subset.
		/// </summary>
		public double GetTotalGroupedPendingPayment(int covID)
		{
			return GetTotalPendingPayment(covID, false, true);
		}

		/// <summary>
		/// Counts only items not marked Grouped.
		/// </summary>
		public double GetTotalUnGroupedPendingPayment(int covID)
		{
			return GetTotalPendingPayment(covID, false, false);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Clears and refills the lookup from the coverage list, skipping null entries.
		/// Dictionary.Add throws on a repeated coverage ID or on a repeated subcoverage ID within
		/// one coverage.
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
				for (int i = 0, n = _ptCoverageList.Count; i < n; ++i)
				{
					PTCoverageInfo ptCoverageInfo = _ptCoverageList.GetNthCoverageInfo(i);
					if (ptCoverageInfo != null)
					{
						int coverageID = ptCoverageInfo.CoverageID;
						double policyLimit = ptCoverageInfo.Limit;
						PTBenefitsWithinCoverageCoverageInfo ptBenefitsWithinCoverageCoverageInfo =
							new PTBenefitsWithinCoverageCoverageInfo { ID = coverageID, PolicyLimit = policyLimit };

						for (int j = 0, m = ptCoverageInfo.SubCoverageCount; j < m; ++j)
						{
							PTSubCoverageInfo sublimit = ptCoverageInfo.GetNthSubCoverageInfo(j);
							if (sublimit != null)
							{
								int subCovID = sublimit.SubCoverageID;
								double singleLimit = sublimit.SingleLimit;
								double aggregateLimit = sublimit.AggregateLimit;

								PTBenefitsWithinCoverageSublimitInfo ptBenefitsWithinCoverageSublimitInfo =
									new PTBenefitsWithinCoverageSublimitInfo
									{ ID = subCovID, SingleLimit = singleLimit, AggregateLimit = aggregateLimit };

								ptBenefitsWithinCoverageCoverageInfo.SublimitInfos.Add(subCovID, ptBenefitsWithinCoverageSublimitInfo);
							}
						}

						_ptBenefitsWithinCoverageCoverageInfo.Add(coverageID, ptBenefitsWithinCoverageCoverageInfo);
					}
				}
			}
		}

		#endregion

		private List<PTBenefitsWithinCoverageItem> _items;
		/// <summary>
		/// Initialised here so limit lookups work before PTCoverageList is first set.
		/// </summary>
		private Dictionary<int, PTBenefitsWithinCoverageCoverageInfo> _ptBenefitsWithinCoverageCoverageInfo =
			new Dictionary<int, PTBenefitsWithinCoverageCoverageInfo>();
		/// <summary>
		/// State shared between GetTotalPendingPayment and GetTotalReplacedAmountOverLimits.
		/// </summary>
		private double _totalReplacedAmountOverLimits;
		private PTCoverageList _ptCoverageList;
		private PaymentTrackerDoc _ptDoc;
		private bool _applyLimits;
	}

	/// <summary>
	/// One benefit line; CoverageID and SubCoverageID pick the limits applied to it, and Grouped
	/// picks it for the grouped or ungrouped total.
	/// </summary>
	public class PTBenefitsWithinCoverageItem
	{
		public int CoverageID
		{
			get { return _coverageID; }
			set { _coverageID = value; }
		}

		public int SubCoverageID
		{
			get { return _subCoverageID; }
			set { _subCoverageID = value; }
		}

		public double ReplacementCost
		{
			get { return _replacementCost; }
			set { _replacementCost = value; }
		}

		public double RecoverableDepreciation
		{
			get { return _recoverableDepreciation; }
			set { _recoverableDepreciation = value; }
		}

		public double ACV
		{
			get { return _acv; }
			set { _acv = value; }
		}

		public double ActualReplacementCost
		{
			get { return _actualReplacementCost; }
			set { _actualReplacementCost = value; }
		}

		public bool Grouped
		{
			get { return _grouped; }
			set { _grouped = value; }
		}

		private int _coverageID;
		private int _subCoverageID;
		private double _replacementCost;
		private double _recoverableDepreciation;
		private double _acv;
		private double _actualReplacementCost;
		private bool _grouped;
	}

	/// <summary>
	/// Limits for one subcoverage; a value of 0 or less turns that limit off.
	/// </summary>
	public class PTBenefitsWithinCoverageSublimitInfo
	{
		public int ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public double SingleLimit
		{
			get { return _singleLimit; }
			set { _singleLimit = value; }
		}

		public double AggregateLimit
		{
			get { return _aggregateLimit; }
		  set { _aggregateLimit = value; }
		}

		private int _id;
		private double _singleLimit;
	  private double _aggregateLimit;
	}

	/// <summary>
	/// Limits for one coverage; a PolicyLimit of 0 or less means the summed total is not capped by
	/// it.
	/// </summary>
	public class PTBenefitsWithinCoverageCoverageInfo
	{
		public int ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public double PolicyLimit
		{
			get { return _policyLimit; }
			set { _policyLimit = value; }
		}

		/// <summary>
		/// Created on first read, so the setup code can add entries to a new instance straight
		/// away.
		/// </summary>
		public Dictionary<int, PTBenefitsWithinCoverageSublimitInfo> SublimitInfos
		{
			get
			{
				if (_sublimitInfos == null)
				{
					_sublimitInfos = new Dictionary<int, PTBenefitsWithinCoverageSublimitInfo>();
				}
				return _sublimitInfos;
			}

			set
			{
				_sublimitInfos = value;
			}
		}

		private int _id;
		private double _policyLimit;
		private Dictionary<int, PTBenefitsWithinCoverageSublimitInfo> _sublimitInfos;
	}
}
