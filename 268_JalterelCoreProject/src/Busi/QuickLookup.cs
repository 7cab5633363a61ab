using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;
using XCalculations = Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Busi
{
	/// <summary>
	/// Holds a line item summary.
	/// </summary>
	public class QLLinItem
	{
		/// Constructor.
		public QLLinItem()
		{
		}

		int _grpID;
		int _linID;
		string _calc;
		double _qty;

		double _deprec;
		double _age;
		DeprecType _deprecType;
		DeprecCondition _DeprecCondition;
		bool _recoverable;

		bool _itemAccumulates;

		public int GrpID
		{
			get { return _grpID; }
			set { _grpID = value; }
		}

		public double Deprec { set { _deprec = value; } }
		public double Age { set { _age = value; } }
		public DeprecType DeprecType { set { _deprecType = value; } }
		public DeprecCondition DeprecCondition { set { _DeprecCondition = value; } }
		public bool Recoverable { set { _recoverable = value; } }

		public int LinID
		{
			get { return _linID; }
			set { _linID = value; }
		}
		public double Qty
		{
			get { return _qty; }
			set { _qty = value; }
		}
		public string Calc { set { _calc = value; } }

		public bool ItemAccumulates
		{
			get { return _itemAccumulates; }
			set { _itemAccumulates = value; }
		}

		public bool ItemAccumulatesInInitialSettlement { get; set; }
	}

	/// <summary>
	/// Quick lookup object.
	/// </summary>
	public class QuickLookup
	{
		double _total = 0.0;

		QuickLookupGrps _qlGrps;
		QuickLookupSums _qlSums;
		QuickLookupLins _qlLins;
		QuickLookupCmps _qlCmps;

		QuickLookupSalv _qlSalv;
		QuickLookupLbMins _qlLbMins;
		/// <summary>
		/// Holds an entry only for items with a non-empty scenario.
		/// </summary>
		SysSortedList<int, string> _qlScenario;
		EstDataBase _estData;

		/// <summary>
		/// Constructor.
		/// </summary>
		public QuickLookup(EstDataBase estData)
		{
			// Every sub-lookup shares this estimate data.
			_estData = estData;
			_total = 0;

			_qlGrps = new QuickLookupGrps();
			_qlSums = new QuickLookupSums(estData);
			_qlLins = new QuickLookupLins(estData);
			_qlCmps = new QuickLookupCmps(estData);

			_qlSalv = new QuickLookupSalv();
			_qlLbMins = new QuickLookupLbMins(estData);
			_qlScenario = new SysSortedList<int, string>();
		}

		bool _initializing;
		internal bool Initializing
		{
			set { _initializing = value; }
		}

		#region Unit Price Decimal Places

		public int UnitPriceDecPlaces { get; set; }

		#endregion
		#region Groupings

		public void AddGroupingItem(int grpID)
		{
			_qlGrps.Add(grpID);
		}
		public void RemoveGroupingItem(int grpID)
		{
			_qlGrps.Remove(grpID);
		}
		public void IncreaseGrpTotal(int grpID, double increase)
		{
			_qlGrps.IncreaseTotal(grpID, increase);
		}

		#endregion
		#region Summary Data

		public void AddSummaryItem(int sumID)
		{
			_qlSums.Add(sumID);
		}

		public void GetSumItemTotalQtyAndAmt(int sumID, out double qty, out double amt)
		{
			_qlSums.GetTotalQtyAndAmt(sumID, out qty, out amt);
		}

		public void GetSumItemMarkedQtyAndAmt(GroupMarks groupMarks, int sumID, out double qty, out double amt)
		{
			_qlSums.GetMarkedQtyAndAmt(groupMarks, sumID, out qty, out amt);
		}

		public void SetSumItemRefreshFlag(int sumID)
		{
			_qlSums.SetRefreshFlag(sumID);
		}

		public void IncreaseSumItemTotalQtyAndAmt(int sumID, double increaseQty, double increaseAmt)
		{
			_qlSums.IncreaseTotalQtyAndAmt(sumID, increaseQty, increaseAmt);
		}

		#region Sum Line Links

		public int GetSumNumLinLinks(int sumID)
		{
			return _qlSums.GetNumLinLinks(sumID);
		}

		public QLLinItem GetSumNthLinLink(int sumID, int n)
		{
			return _qlSums.GetNthLinLink(sumID, n);
		}

		public QLLinItem GetSumLinLink(int sumID, int linID)
		{
			return _qlSums.GetLinLink(sumID, linID);
		}

		public void AddSumLinLink(int sumID, int itemID, QLLinItem qlLinItem)
		{
			_qlSums.AddLinLink(sumID, itemID, qlLinItem);
		}

		/// <summary>
		/// Also drops the line from the line lookup, so the line must not be linked to another
		/// summary.
		/// </summary>
		public void RemoveSumLinLink(int sumID, int itemID)
		{
			_qlSums.RemoveLinLink(sumID, itemID);
			_qlLins.Remove(itemID);
		}

		#endregion
		#endregion
		#region Lin Replaces and Replaced Bys

		public void SetReplaces(int oldLinID, int linID, IReadOnlySet<int> replaces)
		{
			_qlLins.SetReplaces(oldLinID, linID, replaces);
		}

		public void SetReplaces(int linID, IReadOnlySet<int> replaces)
		{
			_qlLins.SetReplaces(linID, replaces);
		}

		public bool GetReplacedBy(int linID, out IReadOnlySet<int> replacedBy, out ItemReplacedByType replacedByType)
		{
			return _qlLins.GetReplacedBy(linID, out replacedBy, out replacedByType);
		}

		public bool IsUpgradedItem(int linID)
		{
			return _qlLins.IsUpgradedItem(linID);
		}

		public bool IsItemPermanentlyReplacedByAnotherInScenario(int linID)
		{
			return _qlLins.IsItemPermanentlyReplacedByAnotherInScenario(linID);
		}
		#endregion
		#region Component Data

		#region Cmp Sum Links

		public int GetCmpNumSumLinks(int cmpID)
		{
			return _qlCmps.GetNumSumLinks(cmpID);
		}

		public int GetCmpNthSumLink(int cmpID, int n)
		{
			return _qlCmps.GetNthSumLink(cmpID, n);
		}

		public void AddCmpSumLink(int cmpID, int sumID)
		{
			_qlCmps.AddSumLink(cmpID, sumID);
		}

		public void RemoveCmpSumLink(int cmpID, int sumID)
		{
			_qlCmps.RemoveSumLink(cmpID, sumID);
		}

		public void ResetCmpQuantity(int cmpID)
		{
			_qlCmps.ResetQuantity(cmpID);
		}
		#endregion
		#endregion
		#region Estimate Total

		/// <summary>
		/// The total property, on get, returns the total + quicklookup labor minimum total. For take-off estimates, because the labor minimum
		/// amount is piggybacked on to the existing TO labor minimum, the total property will have the git amount of the labor minimum stored.
		/// However the estimate total will include the labor minimum amount such that the total is accurate for the (overall)
		/// estimate and its take-off amounts which includes(d) the labor minimum amount.
		/// </summary>
		public double Total
		{
			get
			{
				// The getter adds the labor-minimum total on top of the stored total.
				// IncreaseTotal therefore builds on _total, so the minimums are not folded into
				// the stored value.
				return _total + _qlLbMins.Total;
			}
			private set
			{
				_total = value;
				// No audit entry is written while initializing. Each change after that logs one
				// entry.
				if (!_initializing)
					_estData.ProjectAuditTrail(AuditType.EstTotalChanged, "1", "", "", "");
			}
		}

		/// <summary>
		/// Adds the increase to the stored total only. Labor minimums are tracked separately in
		/// _qlLbMins.
		/// </summary>
		public void IncreaseTotal(double increase)
		{
			Total = _total + increase;
		}

		#endregion
		#region Get Core Quick Lookups

		public QuickLookupSums QLSums { get { return _qlSums; } }
		public QuickLookupLins QLLins { get { return _qlLins; } }
		public QuickLookupCmps QLCmps { get { return _qlCmps; } }

		#endregion
		#region Salvage

		public void SetSalvage(int itemID, double salvage)
		{
			// A salvage that compares equal to zero is never stored. Setting zero removes any
			// existing entry.
			if(_qlSalv.Contains(itemID))
			{
				if(XCalculations.SysMath.CompareDoubles(salvage, 0.0) != 0)
					_qlSalv.SetSalvage(itemID, salvage);
				else
					_qlSalv.RemoveSalvage(itemID);
			}
			else
			{
				if(XCalculations.SysMath.CompareDoubles(salvage, 0.0) != 0)
					_qlSalv.AddSalvage(itemID, salvage);
			}
		}

		#endregion
		#region Scenario

		public void SetScenario(int itemID, string scenario)
		{
			// An empty scenario removes the entry. A null scenario throws here.
			if(scenario.Length == 0)
				_qlScenario.Remove(itemID);
			else
				_qlScenario[itemID] = scenario;
		}

		public void RemoveScenario(int itemID)
		{
			_qlScenario.Remove(itemID);
		}

		#endregion
		#region Labor Minimums

		public void AddLaborMinimum(IMinimumDoc minDoc, int itemID, double itemLaborAmount, bool pwi, bool filterExcluded)
		{
			_qlLbMins.AddLaborMinimum(minDoc, itemID, itemLaborAmount, pwi, filterExcluded);
		}

		public void AddLaborMinimum(int refID, double laborMinimumAmount, bool apply)
		{
			_qlLbMins.AddLaborMinimum(refID, laborMinimumAmount, apply);
		}

		public bool RemoveLaborMinimum(int refID, int itemID, bool locked)
		{
			return _qlLbMins.RemoveLaborMinimum(refID, itemID, locked);
		}

		public void RemoveLaborMinimum(int refID)
		{
			_qlLbMins.RemoveLaborMinimum(refID);
		}

		public double GetLaborMinAdjustedAmount(int laborMinimumID)
		{
			// Uses the apply flag, so a non-applied or filter-excluded minimum reports 0.
			return _qlLbMins.GetAdjustedAmount(laborMinimumID, true);
		}

		public void RecalculateLaborMinimumAdjustedAmount(int laborMinID)
		{
			_qlLbMins.RecalculateLaborMinimumAdjustedAmount(laborMinID);
		}

		public bool AreItemsAttachedToLaborMin(int laborMinID, out List<int> items)
		{
			return _qlLbMins.AreItemsAttachedToLaborMin(laborMinID, out items);
		}

		public bool AreItemsAttachedToLaborMinAllPwi(int laborMinID)
		{
			return _qlLbMins.AreItemsAttachedToLaborMinAllPwi(laborMinID);
		}

		public bool AreUnfilteredItemsAttachedToLaborMin(int laborMinId, out List<int> items)
		{
			return _qlLbMins.AreUnfilteredItemsAttachedToLaborMin(laborMinId, out items);
		}

		public void AdjustLaborMinimumAmount(int laborMinimumID, int itemID, double laborAmtDiff)
		{
			_qlLbMins.AdjustLaborMinimumAmount(laborMinimumID, itemID, laborAmtDiff);
		}
		#endregion
	}

	internal class QuickLookupCmp
	{
		internal double _qty = 0.0;
		internal bool _qtyCalculated = false;
		internal SysSortedList<int, bool> _sumList = new SysSortedList<int, bool>();

		public QuickLookupCmp()
		{
		}

		public double GetQty(EstDataBase estData, int cmpID, Dictionary<int, ITransferContainerWithItem> transferItemCache, GroupMarks groupMarks)
		{
			// If qty has been calculated and we are not supposed to use the Grouping Mark Display criteria
			// return the stored qty. Otherwise calculate it on the fly!
			if (_qtyCalculated && groupMarks == null)
				return _qty;

			double newCmpQty = estData.GetTotalComponentQtyAsUsedInProjAccum(cmpID, groupMarks, transferItemCache);

			// If qty was calculated without the Grouping Mark Display criteria, assume we are using the quick lookup logic. Otherwise
			// we are calculating the qty for display only on a grouping mark print, so do NOT assume quick lookup is correct, simply
			// return the newCmpQty calculated!
			if (groupMarks == null)
			{
				_qty = newCmpQty;
				_qtyCalculated = true;
			}

			return newCmpQty;
		}

		public int SumLinkCount
		{
			get { return _sumList.Count; }
		}

		public int GetNthSumLink(int n)
		{
			// An index past the end returns 0 instead of throwing.
			if (_sumList.Count <= n)
				return 0;
			return _sumList.Keys[n];
		}

		public void AddSumLink(int sumID)
		{
			// Duplicate links are ignored, but the cached quantity is still invalidated.
			if (!_sumList.ContainsKey(sumID))
				_sumList.Add(sumID, true);
			// Any link change invalidates the cached quantity, so the next unfiltered GetQty
			// recomputes it.
			_qtyCalculated = false;
		}

		public void RemoveSumLink(int sumID)
		{
			_sumList.Remove(sumID);
			_qtyCalculated = false;
		}

		public void ResetQuantity()
		{
			_qtyCalculated = false;
		}

		public bool SumIdExists(int sumID)
		{
			return _sumList.ContainsKey(sumID);
		}
	}

	/// <summary>
	/// Quick lookup by component.
	/// </summary>
	public class QuickLookupCmps
	{
		EstDataBase _estData;
		SysSortedList<int, QuickLookupCmp> _list = new SysSortedList<int, QuickLookupCmp>();

		public QuickLookupCmps(EstDataBase estData)
		{
			_estData = estData;
		}

		public int GetNumSumLinks(int cmpID)
		{
			if (_list.ContainsKey(cmpID))
				return _list[cmpID].SumLinkCount;
			return 0;
		}

		public int GetNthSumLink(int cmpID, int n)
		{
			if (_list.ContainsKey(cmpID))
				return _list[cmpID].GetNthSumLink(n);
			return 0;
		}

		public void AddSumLink(int cmpID, int sumID)
		{
			QuickLookupCmp item;
			if (!_list.ContainsKey(cmpID))
			{
				item = new QuickLookupCmp();
				_list.Add(cmpID, item);
			}
			else
				item = _list[cmpID];

			item.AddSumLink(sumID);
		}

		public void RemoveSumLink(int cmpID, int sumID)
		{
			if (_list.ContainsKey(cmpID))
			{
				QuickLookupCmp item = _list[cmpID];
				item.RemoveSumLink(sumID);
			}
		}

		public void ResetQuantity(int cmpID)
		{
			if (_list.ContainsKey(cmpID))
			{
				QuickLookupCmp item = _list[cmpID];
				item.ResetQuantity();
			}
		}

		/// <summary>
		/// Get the total component quantity.
		/// </summary>
		public double GetQty(int cmpID, Dictionary<int, ITransferContainerWithItem> transferItemCache)
		{
			return GetQty(cmpID, transferItemCache, null);
		}

		public double GetQty(int cmpID, Dictionary<int, ITransferContainerWithItem> transferItemCache, GroupMarks groupMarks)
		{
			// Components with no summary links return 0 without consulting the estimate.
			if (_list.ContainsKey(cmpID))
			{
				QuickLookupCmp item = _list[cmpID];
				return item.GetQty(_estData, cmpID, transferItemCache, groupMarks);
			}

			return 0.0;
		}

		public bool SumIdExistsInComponenet(int cmpId, int sumId)
		{
			QuickLookupCmp item;
			// False when the component is unknown.
			return _list.TryGetValue(cmpId, out item) && item.SumIdExists(sumId);
		}
	}

	public class QuickLookupGrp
	{
		internal double _total = 0.0;

		public QuickLookupGrp()
		{
		}

		public double Total
		{
			get { return _total; }
			set { _total = value; }
		}
	}

	public class QuickLookupGrps
	{
		SysSortedList<int, QuickLookupGrp> _list = new SysSortedList<int, QuickLookupGrp>();

		public QuickLookupGrps()
		{
		}

		public void Add(int grpID)
		{
			QuickLookupGrp item = new QuickLookupGrp();
			// Adding an existing group replaces it and resets its total to zero.
			_list[grpID] = item;
		}

		public void Remove(int grpID)
		{
			_list.Remove(grpID);
		}

		/// <summary>
		/// An unknown group is created with the increase as its starting total.
		/// </summary>
		public void IncreaseTotal(int grpID, double increase)
		{
			if (_list.ContainsKey(grpID))
				_list[grpID].Total += increase;
			else
			{
				QuickLookupGrp item = new QuickLookupGrp();
				item.Total = increase;
				_list.Add(grpID, item);
			}
		}
	}

	/// <summary>
	/// Quick lookup labor minimum.
	/// </summary>
	public class QuickLookupLbMin
	{
		/// <summary>
		/// Labor minimum entry. AdjustedAmount starts at the document amount and is reduced by each
		/// attached item's labor.
		/// </summary>
		public int RefID { get; set; }
		public bool Apply { get; set; }
		public bool BaseAmountInitialized { get; set; }

		/// <summary>
		/// This amount is calculated from the original labor minimum amount specified in the labor minimum, minus all current labor
		/// amounts from items that use this labor minimum.
		/// </summary>
		internal double AdjustedAmount { get; set; }

		/// <summary>
		/// Key: Item ID, Value: labor amount and PWI flag
		/// </summary>
		public Dictionary<int, QuickLookupLbMinItemInfo> ItemIDsUsingThisLaborMinimum { get; private set; }

		public QuickLookupLbMin()
		{
			ItemIDsUsingThisLaborMinimum = new Dictionary<int, QuickLookupLbMinItemInfo>();
		}

		public void AddItemUsingThisLaborMinimum(int itemID, double laborAmount, bool pwi, bool filterExcluded)
		{
			// The first registration of an item wins. Later calls with other labor or flags are
			// ignored.
			if (!ItemIDsUsingThisLaborMinimum.ContainsKey(itemID))
			{
				ItemIDsUsingThisLaborMinimum.Add(itemID, new QuickLookupLbMinItemInfo
																 {LaborAmount = laborAmount, PWI = pwi, FilterExcluded = filterExcluded});
			}
		}

		public void RemoveItemUsingThisLaborMinimum(int itemID)
		{
			if (ItemIDsUsingThisLaborMinimum.ContainsKey(itemID))
				ItemIDsUsingThisLaborMinimum.Remove(itemID);
		}

		public bool AreItemsAttachedToLaborMinAllPwi()
		{
			// True when no items are attached, since All on an empty set is true.
			return ItemIDsUsingThisLaborMinimum.All(itemInfo => itemInfo.Value.PWI);
		}
	}

	/// <summary>
	/// A value type, so any change to a copy taken from the dictionary has to be stored back.
	/// </summary>
	public struct QuickLookupLbMinItemInfo
	{
		public double LaborAmount { get; set; }
		public bool PWI { get; set; }
		public bool FilterExcluded { get; set; }
	}

	/// <summary>
	/// Quick lookup labor Minimums.
	/// </summary>
	public class QuickLookupLbMins
	{
		/// <summary>
		/// Tracks minimums in use or locked. Total holds the sum of their effective amounts, which
		/// the estimate total adds on.
		/// </summary>
		private Dictionary<int, QuickLookupLbMin> _qlLbMins;
		private EstDataBase _estData;
		private double _total;

		public QuickLookupLbMins(EstDataBase estData)
		{
			_qlLbMins = new Dictionary<int, QuickLookupLbMin>();
			_estData = estData;
			_total = 0;
		}

		public double Total
		{
			get { return _total; }
			private set { _total = value; }
		}

		public void AddLaborMinimum(IMinimumDoc minDoc, int itemID, double itemLaborAmount, bool pwi, bool filterExcluded)
		{
			QuickLookupLbMin newQlLaborMinimum;
			var minimumId = minDoc.ID;
			var minimumAmount = minDoc.GetAmount();
			// An estimate-wide setting can force every minimum to be treated as filter-excluded,
			// whatever the caller passed.
			filterExcluded |= _estData.AreLaborMinimumsFilterExcluded();

			if (!_qlLbMins.TryGetValue(minimumId, out newQlLaborMinimum))
			{
				newQlLaborMinimum = new QuickLookupLbMin
										{
											RefID = minimumId,
											AdjustedAmount = minimumAmount,
											Apply = minDoc.Apply
										};
				_qlLbMins.Add(minimumId, newQlLaborMinimum);

				// Only add to the total if the labor minimum is applied and the item is not being excluded by the quicklookup filter. We track the BaseAmountInitialized so
				// that we do not add the labor minimum amount to the total multiple times, once per item that uses this labor minimum. This is a scenario where the labor
				// minimum is not yet used (it is not in the QL labor minimum list), multiple items that reference this labor minimum are processed through AddLaborMinimum.
				// This then results in the labor minimum Amount being added to the total more than just the first time - the first time that the labor minimum is added it
				// sets the BaseAmountInitialized, and this should not be called multiple times.
				if (newQlLaborMinimum.Apply && !filterExcluded)
				{
					Total += minimumAmount;
					newQlLaborMinimum.BaseAmountInitialized = true;
				}
			}
			else if (newQlLaborMinimum.Apply && !filterExcluded && !newQlLaborMinimum.BaseAmountInitialized)
			{
				// This branch is a special handling. So perhaps the labor minimum has a locked value set, then when the estimate was reloaded (not through recalc) the labor
				// minimum is still in the list until the labor minimum amount (or item information, etc) is changed. In this scenario the labor minimum exists in QL resulting
				// in the first branch not being taken. We then handle the specific case of a locked labor minimum total not being accounted for by initializing the labor
				// minimum balance and adding the labor minimum amount to the total.
				Total += minimumAmount;
				newQlLaborMinimum.BaseAmountInitialized = true;
			}

			// update the labor minimum item list
			newQlLaborMinimum.AddItemUsingThisLaborMinimum(itemID, itemLaborAmount, pwi, filterExcluded);

			// adjust the adjusted amount (subtract the labor), and adjust the Total
			var previousAdjustedAmount = GetAdjustedAmount(minimumId);
			newQlLaborMinimum.AdjustedAmount -= itemLaborAmount;
			// The delta is measured after the base amount may already have been added above. For a
			// new applied minimum of 100 with an item of 30, Total first gains 100 and then loses
			// 30.
			AdjustLaborMinimumsTotal(previousAdjustedAmount, minimumId); // recalcs the total only if there is another item applying the labor, and if the apply is true
		}

		/// <summary>
		/// Add a labor minimum to the quicklookup. The labor minimums in QL should only be labor minimums that are actually in
		/// use, and ones that are at least locked and have an Amount > 0. This is because QL labor minimums are only initialized
		/// from labor minimums not in the estimate, and are only added when they actually are in use by items. Also at Init time,
		/// after QL is created when it items are loaded from the database, they are added to work with the same code that
		/// an add/change will do and not be initialized up front.
		///
		/// </summary>
		/// <param name="refID"></param>
		/// <param name="laborMinimumAmount"></param>
		/// <param name="apply"></param>
		public void AddLaborMinimum(int refID, double laborMinimumAmount, bool apply)
		{
			QuickLookupLbMin qlLaborMinimum;

			if (!_qlLbMins.TryGetValue(refID, out qlLaborMinimum))
			{
				qlLaborMinimum = new QuickLookupLbMin
									 {
										 RefID = refID,
										 AdjustedAmount = laborMinimumAmount,
										 Apply = apply
									 };
				_qlLbMins.Add(refID, qlLaborMinimum);

				// adds the labor minimum amount to the Total - which will be the labor minimum amount if this is a locked labor minimum with no items attached
				AdjustLaborMinimumsTotal(0.0, refID);
			}
		}

		public bool RemoveLaborMinimum(int refID, int itemID, bool locked)
		{
			var wasRemoved = false;
			QuickLookupLbMin qlLaborMinimum;

			// Unknown minimums are ignored and report false.
			if (_qlLbMins.TryGetValue(refID, out qlLaborMinimum))
			{
				// Handle removing the labor minimum from the QL item list
				qlLaborMinimum.RemoveItemUsingThisLaborMinimum(itemID); // remove the item

				// Recomputes the balance without the removed item and moves Total by the change.
				RecalculateLaborMinimumAdjustedAmount(qlLaborMinimum); // recalc the adjusted amount - which will get the total for the labor minimum too

				// If the labor minimum has no items attached and it is not locked, remove it from our QL list and adjust the total
				if (!locked && qlLaborMinimum.ItemIDsUsingThisLaborMinimum.Count == 0)
				{
					AdjustLaborMinimumsTotal(2 * GetAdjustedAmount(refID), refID); // this should recalculate ^ to remove the labor minimum amount from the total
					// Removed only after the total is adjusted, because GetAdjustedAmount returns
					// 0 for untracked minimums.
					_qlLbMins.Remove(refID);

					wasRemoved = true;
				}
			}

			return wasRemoved;
		}

		public void RemoveLaborMinimum(int refID)
		{
			QuickLookupLbMin qlLaborMinimum;

			if (_qlLbMins.TryGetValue(refID, out qlLaborMinimum))
			{
				var itemIds = new List<int>();

				// Get the items attached and iterate
				foreach (var itemId in qlLaborMinimum.ItemIDsUsingThisLaborMinimum)
				{
					itemIds.Add(itemId.Key);
				}

				// An item ID of 0 removes no item. With the list already empty, the call below
				// untracks the minimum.
				if (itemIds.Count == 0) // this condition can occur if the labor minimum is locked and not in use, this will remove it from QL
				{
					RemoveLaborMinimum(refID, 0, false);
				}

				// Iterates a copied key list because each call removes from the dictionary being
				// walked.
				foreach (var itemId in itemIds)
				{
					RemoveLaborMinimum(refID, itemId, false);
				}
			}
		}

		public void RecalculateLaborMinimumAdjustedAmount(int laborMinID)
		{
			QuickLookupLbMin qlLaborMinimum;

			if (_qlLbMins.TryGetValue(laborMinID, out qlLaborMinimum))
			{
				RecalculateLaborMinimumAdjustedAmount(qlLaborMinimum);
			}
		}

		public void RecalculateLaborMinimumAdjustedAmount(QuickLookupLbMin qlLbMin)
		{
			IMinimumDoc lbMin;

			if (((IProjectDoc)_estData.Estimate).Get(qlLbMin.RefID, out lbMin))
			{
				// This must run before Apply is overwritten on the next line.
				// GetPreviousAdjustedAmount reads the stored Apply, so the previous amount
				// reflects the old apply state and the delta covers an apply toggle.
				var previousAdjustedAmount = GetPreviousAdjustedAmount(lbMin.ID);
				qlLbMin.Apply = lbMin.Apply;
				// Rebuilt from the document amount rather than adjusted in place. Repeated calls
				// give the same result.
				qlLbMin.AdjustedAmount = lbMin.Amount;

				foreach (var item in qlLbMin.ItemIDsUsingThisLaborMinimum)
				{
					// Filter-excluded items keep their labor out of the reduction only while the
					// estimate filter is active.
					if (_estData.Estimate.EstFilter.Active)
					{
						if (item.Value.FilterExcluded)
							continue;
					}

					// Adjust the labor minimum by the amount of the labor that the item is using
					qlLbMin.AdjustedAmount -= item.Value.LaborAmount;
				}

				// We always need to recalculated the labor minimum total in case labor minimum values have been changed in the database in the background
				AdjustLaborMinimumsTotal(previousAdjustedAmount, qlLbMin.RefID);
			}
		}

		public double GetAdjustedAmount(int laborMinimumID)
		{
			return GetAdjustedAmount(laborMinimumID, true);
		}

		/// <summary>
		/// With useApply false, a non-applied minimum still reports its balance or locked amount.
		/// </summary>
		public double GetAdjustedAmount(int laborMinimumID, bool useApply)
		{
			QuickLookupLbMin qlLaborMinimum;

			if (_qlLbMins.TryGetValue(laborMinimumID, out qlLaborMinimum))
			{
				IMinimumDoc laborMinimum;

				if (((IProjectDoc)_estData.Estimate).Get(laborMinimumID, out laborMinimum))
				{
					// A minimum counts as excluded only while the filter is active. It is excluded
					// when the filter or general setting excludes minimums, or when every attached
					// item is filter-excluded.
					var excludedByFilter = _estData.Estimate.EstFilter.Active && ((_estData.Estimate.EstFilter.ExcludeLaborMinimumsInFilter ?? _estData.GetGeneralDataProvider().ExcludeLaborMinimumsInFilter()) || IsLaborMinimumFilterExcluded(laborMinimumID));

					if ((useApply && !laborMinimum.Apply) || excludedByFilter)
					{
						return 0; // not applying, has a labor minimum == 0.0
					}

					// We need to handle the case of over multiple recalcs, an item that uses a locked labor minimum, if not locked we would have removed it and not be in
					// the labor minimum list at all
					if (laborMinimum.LockedAmount != null)
					{
						return laborMinimum.LockedAmount.Value;
					}
				}

				// The balance never goes below zero, so labor above the minimum does not lower the
				// total.
				return XCalculations.SysMath.AtLeastZero(qlLaborMinimum.AdjustedAmount);
			}

			// Minimums not tracked here contribute nothing.
			return 0.0; // not in our QL list => not used by items, and not locked
		}

		/// <summary>
		/// Same rules as GetAdjustedAmount, but Apply comes from the tracked entry instead of the
		/// document. Callers use it to get the amount as it stood before the entry is refreshed.
		/// </summary>
		private double GetPreviousAdjustedAmount(int laborMinimumID)
		{
			QuickLookupLbMin qlLaborMinimum;

			if (_qlLbMins.TryGetValue(laborMinimumID, out qlLaborMinimum))
			{
				IMinimumDoc laborMinimum;

				if (((IProjectDoc)_estData.Estimate).Get(laborMinimumID, out laborMinimum))
				{
					var excludedByFilter = _estData.Estimate.EstFilter.Active && ((_estData.Estimate.EstFilter.ExcludeLaborMinimumsInFilter ?? _estData.GetGeneralDataProvider().ExcludeLaborMinimumsInFilter()) || IsLaborMinimumFilterExcluded(laborMinimumID));

					if (!qlLaborMinimum.Apply || excludedByFilter)
					{
						return 0; // not applying, has a labor minimum == 0.0
					}

					// We need to handle the case of over multiple recalcs, an item that uses a locked labor minimum, if not locked we would have removed it and not be in
					// the labor minimum list at all
					if (laborMinimum.LockedAmount != null)
					{
						return laborMinimum.LockedAmount.Value;
					}
				}

				return XCalculations.SysMath.AtLeastZero(qlLaborMinimum.AdjustedAmount);
			}

			return 0.0; // not in our QL list => not used by items, and not locked
		}

		public bool AreItemsAttachedToLaborMin(int laborMinID, out List<int> items)
		{
			items = new List<int>();
			QuickLookupLbMin qlLaborMinimum;

			if (_qlLbMins.TryGetValue(laborMinID, out qlLaborMinimum))
			{
				foreach (var item in qlLaborMinimum.ItemIDsUsingThisLaborMinimum)
				{
					items.Add(item.Key);
				}
			}

			return items.Count > 0;
		}

		public bool AreUnfilteredItemsAttachedToLaborMin(int laborMinId, out List<int> items)
		{
			items = new List<int>();
			QuickLookupLbMin qlLaborMinimum;
			if (_qlLbMins.TryGetValue(laborMinId, out qlLaborMinimum))
			{
				// Returns true with an empty list when no items are attached.
				if (qlLaborMinimum.ItemIDsUsingThisLaborMinimum.Count == 0) // the labor minimum is not locked and not referenced by any items
				{
					return true;
				}

				foreach (var itemId in qlLaborMinimum.ItemIDsUsingThisLaborMinimum.Select(keyValuePair => keyValuePair.Key))
				{
					IItemDoc item;
					if (((IProjectDoc)_estData.Estimate).Get(itemId, out item))
					{
						// if the filter is not active, or there is no item in the filter, add it to the list
						if (!_estData.Estimate.EstFilter.Active || !item.FilterExcluded)
						{
							items.Add(itemId);
						}
					}
				}
			}
          
			return items.Count > 0;
		}

		public bool AreItemsAttachedToLaborMinAllPwi(int laborMinID)
		{
			QuickLookupLbMin qlLaborMinimum;

			return _qlLbMins.TryGetValue(laborMinID, out qlLaborMinimum) && qlLaborMinimum.AreItemsAttachedToLaborMinAllPwi();
		}

		public void AdjustLaborMinimumAmount(int laborMinimumID, int itemID, double laborAmtDiff)
		{
			QuickLookupLbMin qlLaborMinimum;
			IMinimumDoc labMin;

			// Does nothing unless the minimum is both tracked and present in the estimate.
			if (_qlLbMins.TryGetValue(laborMinimumID, out qlLaborMinimum) && ((IProjectDoc)_estData.Estimate).Get(laborMinimumID, out labMin))
			{
				// Locked minimums keep their fixed amount, so labor changes do not touch their
				// balance or item record.
				if (labMin.LockedAmount == null)
				{
					// **** The useApply parameter is important, this provides the no-apply labor minimum check ****
					var previousAdjustedAmount = GetAdjustedAmount(laborMinimumID); // handles not apply correctly
					qlLaborMinimum.AdjustedAmount -= laborAmtDiff;
					AdjustLaborMinimumsTotal(previousAdjustedAmount, laborMinimumID); // this will handle adjusting the Total correctly if apply is false

					QuickLookupLbMinItemInfo itemInfo;

					// Can happen if the labor minimum changes to [not apply], then the labor amount of the line would be adjusted, but the item would not know the labor
					// minimum ID. This occurs during testing on initialized estimates when changing labor rate, and then changing [apply] at the line item level!! Right
					// click labor rate on the line item and see TryGetValue fail here, this is not a crash, but just need to ensure the TryGetValue is only executed on it,
					// which signals the item has had a labor minimum before.
					if (qlLaborMinimum.ItemIDsUsingThisLaborMinimum.TryGetValue(itemID, out itemInfo))
					{
						// The item info is a struct, so the changed copy must be written back into
						// the dictionary. Item labor is clamped at zero.
						itemInfo.LaborAmount = XCalculations.SysMath.AtLeastZero(itemInfo.LaborAmount + laborAmtDiff);
						qlLaborMinimum.ItemIDsUsingThisLaborMinimum[itemID] = itemInfo;
					}
				}
			}
		}

		#region Private Methods
		/// <summary>
		/// Moves Total by the change in one minimum's effective amount. The caller must capture the
		/// previous amount before changing AdjustedAmount, Apply or the item list. For example, a
		/// minimum of 100 with 30 of item labor gives a previous amount of 100 and a current amount
		/// of 70, so Total drops by 30. With 130 of labor the current amount is clamped to 0, so
		/// Total drops by 100 rather than 130.
		/// </summary>
		private void AdjustLaborMinimumsTotal(double previousAmount, int laborMinimumID)
		{
			// Get the current amount - handled apply (it is 0.0 if not apply) and the adjusted amount calculation
			var currentAmount = GetAdjustedAmount(laborMinimumID);

			Total += currentAmount - previousAmount;
		}

		private bool IsLaborMinimumFilterExcluded(int lbMinId)
		{
			QuickLookupLbMin qlLaborMinimum;
			if (_qlLbMins.TryGetValue(lbMinId, out qlLaborMinimum))
			{
				// All is true for an empty dictionary, so a tracked minimum with no items counts
				// as filter-excluded while the filter is active.
				return qlLaborMinimum.ItemIDsUsingThisLaborMinimum.All(item => item.Value.FilterExcluded);
			}

			return false;
		}
		#endregion
	}
}
