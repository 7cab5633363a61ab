using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
	// *********************************************************************************
	//                             QuickLookupCmps
	// *********************************************************************************

	public class QuickLookupCmps
	{
		private readonly EstData _estData;
		private SysSortedList<int, QuickLookupCmp> _list = new SysSortedList<int, QuickLookupCmp>();

		public QuickLookupCmps(EstData estData)
		{
			_estData = estData;
		}

		public QuickLookupCmps(QuickLookupCmps peer)
		{
			_estData = peer._estData;
			_list = new SysSortedList<int, QuickLookupCmp>(peer._list);
		}

		public void Add(int cmpID)
		{
			var qlCmp = new QuickLookupCmp();
			// Assigns a fresh entry for this component, so any sum links it held are dropped.
			_list[cmpID] = qlCmp;
		}

		public void Remove(int cmpID)
		{
			_list.Remove(cmpID);
		}

		public int GetNumSumLinks(int cmpID)
		{
			return _list.ContainsKey(cmpID) ? _list[cmpID].SumLinkCount : 0;
		}

		public int GetNthSumLink(int cmpID, int n)
		{
			return _list.ContainsKey(cmpID) ? _list[cmpID].GetNthSumLink(n) : 0;
		}

		public void AddSumLink(int cmpID, int sumID)
		{
			QuickLookupCmp qlCmp;
			// A component is created on demand when its first sum link is added.
			if (!_list.ContainsKey(cmpID))
			{
				qlCmp = new QuickLookupCmp();
				_list.Add(cmpID, qlCmp);
			}
			else
			{
				qlCmp = _list[cmpID];
			}

			qlCmp.AddSumLink(sumID);
		}

		public void RemoveSumLink(int cmpID, int sumID)
		{
			if (_list.ContainsKey(cmpID))
				_list[cmpID].RemoveSumLink(sumID);
		}

		public void ResetQuantity(int cmpID)
		{
			if (_list.ContainsKey(cmpID))
				_list[cmpID].ResetQuantity();
		}

		public double GetQty(int cmpID, Dictionary<int, TransferItemDoc> transferItemCache)
		{
			return GetQty(cmpID, transferItemCache, null);
		}

		public double GetQty(int cmpID, Dictionary<int, TransferItemDoc> transferItemCache, GroupMarks groupMarks)
		{
			// An unknown component has a quantity of 0.
			return _list.ContainsKey(cmpID) ? _list[cmpID].GetQty(_estData, cmpID, transferItemCache, groupMarks) : 0;
		}

		public bool SumIdExistsInComponenet(int cmpId, int sumId)
		{
			QuickLookupCmp qlCmp;
			return _list.TryGetValue(cmpId, out qlCmp) && qlCmp.SumIdExists(sumId);
		}
	}

	// *********************************************************************************
	//                             QuickLookupSalv
	// *********************************************************************************

	public class QuickLookupSalv
	{
		private SysSortedList<int, double> _list = new SysSortedList<int, double>();

		public QuickLookupSalv() { }

		public QuickLookupSalv(QuickLookupSalv peer)
		{
			_list = new SysSortedList<int, double>(peer._list);
			Total = peer.Total;
		}

		public double Total { get; private set; }

		public void AddSalvage(int itemID, double salvage)
		{
			_list.Add(itemID, salvage);
			// Total grows by the salvage value as the entry is added. QuickLookup.SetSalvage calls
			// this only for items not yet present.
			Total += salvage;
		}

		public bool Contains(int itemID)
		{
			return _list.ContainsKey(itemID);
		}

		public void RemoveSalvage(int itemID)
		{
			// The item must already be present. QuickLookup.SetSalvage checks Contains before
			// calling.
			Total -= _list[itemID];
			_list.Remove(itemID);
		}

		public void SetSalvage(int itemID, double salvage)
		{
			// The old value is taken off before the new one is added, so Total stays the sum of
			// all entries. Replacing 40 with 25 lowers Total by 15.
			Total -= _list[itemID];
			_list[itemID] = salvage;
			Total += salvage;
		}
	}

	// *********************************************************************************
	//                             QuickLookupLbMins
	// *********************************************************************************

	public class QuickLookupLbMins
	{
		private Dictionary<int, QuickLookupLbMin> _qlLbMins;
		private readonly EstData _estData;
		private double _total;

		public QuickLookupLbMins(EstData estData)
		{
			_qlLbMins = new Dictionary<int, QuickLookupLbMin>();
			_estData = estData;
			_total = 0;
		}

		public QuickLookupLbMins(QuickLookupLbMins peer)
		{
			// The dictionary is new, but the QuickLookupLbMin objects in it are shared with the
			// peer, so changing one minimum affects both copies.
			_qlLbMins = new Dictionary<int, QuickLookupLbMin>(peer._qlLbMins);
			_estData = peer._estData;
			_total = peer._total;
		}

		public double Total
		{
			get { return _total; }
			private set { _total = value; }
		}

		#region Add/Remove Labor Mins

		public void AddLaborMinimum(MinimumDoc minDoc, int itemID, double itemLaborAmount, bool pwi)
		{
			QuickLookupLbMin qlLbMin;
			var laborMinID = minDoc.ID;
			var laborMinimumAmount = minDoc.GetAmount();

			// A minimum already present keeps its stored adjusted amount. The item is added
			// against that amount, not a fresh document amount.
			if (!_qlLbMins.TryGetValue(laborMinID, out qlLbMin))
			{
				qlLbMin = new QuickLookupLbMin
				{
					RefID = laborMinID,
					AdjustedAmount = laborMinimumAmount,
					Apply = minDoc.Apply
				};

				_qlLbMins.Add(laborMinID, qlLbMin);

				// A new minimum adds its full document amount to Total only when Apply is set. The
				// item's share is then taken off below.
				if (qlLbMin.Apply)
					Total += laborMinimumAmount;
			}

			qlLbMin.AddItemUsingThisLaborMinimum(itemID, itemLaborAmount, pwi);

			// The previous amount is read after the item is registered but before its labor is
			// subtracted, so the total moves only by the change that GetAdjustedAmount reports.
			// That value reflects Apply, Locked and the zero floor. For a minimum of 100 and an
			// item labor of 30, the adjusted amount goes from 100 to 70 and Total drops by 30. For
			// an item labor of 150, the raw amount becomes -50, which reads as 0, so Total drops
			// by 100, not 150.
			var prevAmt = GetAdjustedAmount(laborMinID);

			qlLbMin.AdjustedAmount -= itemLaborAmount;

			AdjustLaborMinimumsTotal(prevAmt, laborMinID);
		}

		public void AddLaborMinimum(int refID, double laborMinimumAmount, bool apply)
		{
			QuickLookupLbMin qlLbMin;

			if (!_qlLbMins.TryGetValue(refID, out qlLbMin))
			{
				qlLbMin = new QuickLookupLbMin { RefID = refID, AdjustedAmount = laborMinimumAmount, Apply = apply };

				_qlLbMins.Add(refID, qlLbMin);

				// The amount enters Total through AdjustLaborMinimumsTotal from zero.
				// GetAdjustedAmount checks the stored document's Apply and Locked when one is
				// found, so the apply argument only matters when no document is found.
				AdjustLaborMinimumsTotal(0, refID);
			}
		}

		public bool RemoveLaborMinimum(int refID, int itemID, bool locked)
		{
			var laborMinRemoved = false;
			QuickLookupLbMin qlLbMin;

			if (_qlLbMins.TryGetValue(refID, out qlLbMin))
			{
				qlLbMin.RemoveItemUsingThisLaborMinimum(itemID);

				// Recalc the adjusted amount
				RecalculateLaborMinimumAdjustedAmount(qlLbMin);

				// A locked minimum stays in the lookup even when no item uses it any more.
				if (!locked)
				{
					if (qlLbMin.ItemIDsUsingThisLaborMinimum.Count == 0)
					{
						AdjustLaborMinimumsTotal(2 * GetAdjustedAmount(refID), refID);

						_qlLbMins.Remove(refID);

						laborMinRemoved = true;
					}
				}
			}

			return laborMinRemoved;
		}

		public void RemoveLaborMinimum(int refID)
		{
			QuickLookupLbMin qlLbMin;

			if (_qlLbMins.TryGetValue(refID, out qlLbMin))
			{
				// The item IDs are copied first because each RemoveLaborMinimum call can remove
				// the minimum from _qlLbMins while it is being walked.
				var itemIDs = new List<int>();
				foreach (var pair in qlLbMin.ItemIDsUsingThisLaborMinimum)
					itemIDs.Add(pair.Key);

				// A minimum with no items is still removed, through the item-less path with item
				// ID 0.
				if (itemIDs.Count == 0)
					RemoveLaborMinimum(refID, 0, false);

				foreach (var itemID in itemIDs)
					RemoveLaborMinimum(refID, itemID, false);
			}
		}

		#endregion

		/// <summary>
		/// Attempts to get a dictionary of items for the given Labor Minimum.
		/// </summary>
		/// <param name="laborMinID">The Labor Minimum ID.</param>
		/// <param name="items">The Items (By ItemID/QuickLookupLbMinItemInfo) that use this Labor Minimum on TryGet.</param>
		/// <returns>If the Labor Minimum has Items returns true, else false with items set to null.</returns>
		public bool GetLaborMinimumItems(int laborMinID, out Dictionary<int, QuickLookupLbMinItemInfo> items)
		{
			QuickLookupLbMin qlLbMin;
			if (_qlLbMins.TryGetValue(laborMinID, out qlLbMin))
			{
				items = qlLbMin.ItemIDsUsingThisLaborMinimum;
				return true;
			}

			items = null;
			return false;
		}


		public void RecalculateLaborMinimumAdjustedAmount(int laborMinID)
		{
			QuickLookupLbMin qlLbMin;

			if (_qlLbMins.TryGetValue(laborMinID, out qlLbMin))
			{
				RecalculateLaborMinimumAdjustedAmount(qlLbMin);
			}
		}

		public void RecalculateLaborMinimumAdjustedAmount(QuickLookupLbMin qlLbMin)
		{
			MinimumDoc minDoc;
			if (_estData.Get(qlLbMin.RefID, out minDoc))
			{
				// The previous amount must be read before Apply and AdjustedAmount are
				// overwritten, or the Total change would be zero.
				var prevAdj = GetAdjustedAmount(minDoc.ID);

				qlLbMin.Apply = minDoc.Apply;
				// The amount is rebuilt from scratch as the document amount minus every attached
				// item's labor, so earlier incremental changes are discarded. For an amount of 200
				// with items of 50 and 80, the adjusted amount is 70.
				qlLbMin.AdjustedAmount = minDoc.Amount;

				foreach (var pair in qlLbMin.ItemIDsUsingThisLaborMinimum)
				{
					qlLbMin.AdjustedAmount -= pair.Value.LaborAmount;
				}

				AdjustLaborMinimumsTotal(prevAdj, qlLbMin.RefID);
			}
		}

		/// <summary>
		/// Gets the adjusted amount for the given Labor Minimum, returning 0 when the Apply flag is false.
		/// </summary>
		/// <param name="laborMinimumID">The Labor Minimum ID.</param>
		/// <returns>The adjusted amount or 0 if the Apply flag is false.</returns>
		public double GetAdjustedAmount(int laborMinimumID)
		{
			return GetAdjustedAmount(laborMinimumID, true);
		}

		/// <summary>
		/// Gets the adjusted amount for the given Labor Minimum based off the use of the Apply flag.
		/// </summary>
		/// <param name="laborMinimumID">The Labor Minimum ID.</param>
		/// <param name="useApply">If true then the adjusted amount will be set to 0 when the Apply flag is false else no adjustment will be made.</param>
		/// <returns>The adjusted amount or 0 if the Apply flag is false and useApply is set to true.</returns>
		public double GetAdjustedAmount(int laborMinimumID, bool useApply)
		{
			QuickLookupLbMin qlLbMin;
			if (_qlLbMins.TryGetValue(laborMinimumID, out qlLbMin))
			{
				// Check if the labor min is locked and catch apply = false
				MinimumDoc minDoc;
				if (_estData.Get(laborMinimumID, out minDoc))
				{
					// When useApply is set, Apply = false returns 0 even for a locked minimum,
					// because this check comes before the lock check.
					if (useApply && minDoc.Apply == false)
						return 0;

					// A locked minimum reports its locked amount whatever the items have taken
					// off.
					if (minDoc.Locked)
						return minDoc.LockedAmount;
				}

				// A negative adjusted amount reads as zero. When no document is found, the stored
				// amount is used without Apply or Locked checks.
				return SysMath.AtLeastZero(qlLbMin.AdjustedAmount);
			}

			// An unknown minimum counts as zero, which lets callers take differences safely.
			return 0;
		}

		public bool AreItemsAttachedToLaborMin(int laborMinID, out List<int> items)
		{
			items = new List<int>();
			QuickLookupLbMin qlLbMin;
			if (_qlLbMins.TryGetValue(laborMinID, out qlLbMin))
			{
				foreach (var item in qlLbMin.ItemIDsUsingThisLaborMinimum)
				{
					items.Add(item.Key);
				}
			}
			// True only when at least one item is attached. The list is never null, even for an
			// unknown minimum.
			return items.Count > 0;
		}

		public bool AreItemsAttachedToLaborMinAllPwi(int laborMinID)
		{
			QuickLookupLbMin qlLbMin;
			return _qlLbMins.TryGetValue(laborMinID, out qlLbMin) && qlLbMin.AreItemsAttachedToLaborMinAllPwi();
		}

		public double GetItemLaborAmount(int laborMinimumID)
		{
			QuickLookupLbMin qlLbMin;

			return !_qlLbMins.TryGetValue(laborMinimumID, out qlLbMin)
				? 0
				: qlLbMin.ItemIDsUsingThisLaborMinimum.Sum(item => item.Value.LaborAmount);
		}

		// AdjustLaborMinimumAmount will adjust the amount of the item's labor cost in the labor minimum
		// When an item is added to a Sum, the diff will be the neg of labor amt
		//  taking into account subs, the labor values are already negative
		// When an item is removed from a Sum, the diff will be the pos of the labor amt
		//  the diff should also take into account subs so it will always be added...
		// This will not affect the quantity since that is locked when the labor min is locked
		public void AdjustLaborMinimumAmount(int laborMinimumID, int itemID, double laborAmtDiff)
		{
			QuickLookupLbMin qlLbMin;
			MinimumDoc minDoc;
			// Only minimums that are in the lookup and whose document is found and unlocked are
			// adjusted.
			if (_qlLbMins.TryGetValue(laborMinimumID, out qlLbMin) && _estData.Get(laborMinimumID, out minDoc) && !minDoc.Locked)
			{
				// As in AddLaborMinimum, the previous amount is taken before the change so the
				// total moves by the visible difference.
				var prevAmt = GetAdjustedAmount(laborMinimumID);

				// Adjust the labor minimum amount
				qlLbMin.AdjustedAmount -= laborAmtDiff;

				// Calculate the difference
				AdjustLaborMinimumsTotal(prevAmt, laborMinimumID);

				// "Mini-Lock" the labor minimums in the NodeLookup or clicking the Apply checkbox will not snap back.
				QuickLookupLbMinItemInfo qlLbMins;
				if (qlLbMin.ItemIDsUsingThisLaborMinimum.TryGetValue(itemID, out qlLbMins))
				{
					// The item's own labor shifts by the same diff, floored at zero.
					// QuickLookupLbMinItemInfo is a struct, so the changed copy must be written
					// back into the dictionary.
					qlLbMins.LaborAmount = SysMath.AtLeastZero(qlLbMins.LaborAmount + laborAmtDiff);
					qlLbMin.ItemIDsUsingThisLaborMinimum[itemID] = qlLbMins;
				}
			}
		}

		private void AdjustLaborMinimumsTotal(double previousAmount, int laborMinimumID)
		{
			var newAmount = GetAdjustedAmount(laborMinimumID);
			// Total always moves by the new amount minus the given previous one. Callers must read
			// the previous amount before changing the minimum.
			Total += newAmount - previousAmount;
		}
	}

	// *********************************************************************************
	//                             QuickLookupLbMin
	// *********************************************************************************

	public class QuickLookupLbMin
	{
		[NotNull]
		public Dictionary<int, QuickLookupLbMinItemInfo> ItemIDsUsingThisLaborMinimum { get; private set; }

		public int RefID { get; set; }

		public bool Apply { get; set; }

		internal double AdjustedAmount { get; set; }

		public QuickLookupLbMin()
		{
			ItemIDsUsingThisLaborMinimum = new Dictionary<int, QuickLookupLbMinItemInfo>();
		}

		public void AddItemUsingThisLaborMinimum(int itemID, double laborAmount, bool pwi)
		{
			// A repeated item ID is ignored and keeps its first labor amount and PWI flag.
			if (!ItemIDsUsingThisLaborMinimum.ContainsKey(itemID))
			{
				ItemIDsUsingThisLaborMinimum.Add(itemID, new QuickLookupLbMinItemInfo { LaborAmount = laborAmount, PWI = pwi });
			}
		}

		public void RemoveItemUsingThisLaborMinimum(int itemID)
		{
			if (ItemIDsUsingThisLaborMinimum.ContainsKey(itemID))
			{
				ItemIDsUsingThisLaborMinimum.Remove(itemID);
			}
		}

		public bool AreItemsAttachedToLaborMinAllPwi()
		{
			// Returns true when no items are attached.
			return ItemIDsUsingThisLaborMinimum.All(itemInfo => itemInfo.Value.PWI);
		}
	}

	// *********************************************************************************
	//                             QuickLookupLbMinItemInfo
	// *********************************************************************************
	public struct QuickLookupLbMinItemInfo
	{
		public double LaborAmount { get; set; }

		public bool PWI { get; set; }
	}

	// *********************************************************************************
	//                             QuickLookup
	// *********************************************************************************

	// The QuickLookup class includes QuickLookupGrps, QuickLookupSums and QuickLookupLins.
	// It is designed to allow quick lookup of data. For example, if a linear item is selected,
	// we typically want to know:
	// [1] all the groups (by ID) the linear is connected to via summary items link(s), 
	// [2] the price of the linear item.
	public class QuickLookup
	{
		private double _total;
		private readonly EstData _estData;
		private readonly QuickLookupGrps _qlGrps;
		private readonly QuickLookupSums _qlSums;
		private readonly QuickLookupLins _qlLins;
		private readonly QuickLookupCmps _qlCmps;
		private readonly QuickLookupSalv _qlSalv;
		private readonly QuickLookupLbMins _qlLbMins;
		private readonly SysSortedList<int, string> _qlScenario;
		private bool _initializing;

		public QuickLookup(EstData estData)
		{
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

		public QuickLookup(QuickLookup peer)
		{
			_total = peer._total;
			_estData = peer._estData;
			_qlGrps = new QuickLookupGrps(peer._qlGrps);
			_qlSums = new QuickLookupSums(peer._qlSums);
			_qlLins = new QuickLookupLins(peer._qlLins);
			_qlCmps = new QuickLookupCmps(peer._qlCmps);
			_qlSalv = new QuickLookupSalv(peer._qlSalv);
			_qlLbMins = new QuickLookupLbMins(peer._qlLbMins);
			_qlScenario = new SysSortedList<int, string>(peer._qlScenario);
		}

		internal bool Initializing
		{
			get {return _initializing;}
			set { _initializing = value;}
		}

		public int UnitPriceDecPlaces { get; set; }

		#region QuickLookup GRPS
		public void AddGroupingItem(int grpID)
		{
			_qlGrps.Add(grpID);
		}

		public void RemoveGroupingItem(int grpID)
		{
			_qlGrps.Remove(grpID);
		}

		public double GetGrpTotal(int grpID)
		{
			return _qlGrps.GetTotal(grpID);
		}

		public void SetGrpTotal(int grpID, double amt)
		{
			_qlGrps.SetTotal(grpID, amt);
		}

		public void SetGrpItemIndex(int grpID, int grpIndex)
		{
			_qlGrps.SetGroupingIndex(grpID, grpIndex);
		}

		public void IncreaseGrpTotal(int grpID, double increase)
		{
			_qlGrps.IncreaseTotal(grpID, increase);
		}
		#endregion

		#region QuickLookup SUMS
		public void AddSummaryItem(int sumID)
		{
			_qlSums.Add(sumID);
		}

		public void RemoveSummaryItem(int sumID)
		{
			_qlSums.Remove(sumID);
		}

		public void GetSumItemTotalQtyAndAmt(int sumID, out double qty, out double amt)
		{
			_qlSums.GetTotalQtyAndAmt(sumID, out qty, out amt);
		}

		public void GetSumItemMarkedQtyAndAmt(GroupMarks groupMarks, int sumID, out double qty, out double amt)
		{
			_qlSums.GetMarkedQtyAndAmt(groupMarks, sumID, out qty, out amt);
		}

		public void SetSumItemMarkedQtyAndAmt(int sumID, double markedQty, double markedAmt)
		{
			_qlSums.SetMarkedQtyAndAmt(sumID, markedQty, markedAmt);
		}

		public void SetSumItemRefreshFlag(int sumID)
		{
			_qlSums.SetRefreshFlag(sumID);
		}

		public void IncreaseSumItemTotalQtyAndAmt(int sumID, double increaseQty, double increaseAmt)
		{
			_qlSums.IncreaseTotalQtyAndAmt(sumID, increaseQty, increaseAmt);
		}

		public void IncreaseSumItemMarkedQtyAndAmt(int sumID, double increaseQty, double increaseAmt)
		{
			_qlSums.IncreaseMarkedQtyAndAmt(sumID, increaseQty, increaseAmt);
		}

		public void SetAllSumItemRefreshFlags()
		{
			_qlSums.SetAllRefreshFlags();
		}

		public QuickLookupSum GetQLSum(int sumID)
		{
			return _qlSums.GetQLSum(sumID);
		}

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

		public void RemoveSumLinLink(int sumID, int itemID)
		{
			// Removing the link also removes the linear item from the linear lookup.
			_qlSums.RemoveLinLink(sumID, itemID);
			_qlLins.Remove(itemID);
		}
		#endregion
		
		#region QuickLookup LINS
		public void SetReplaces(int oldLinID, int linID, [CanBeNull] IDRefList replaces, ItemAvailabilityType availType)
		{
			_qlLins.SetReplaces(oldLinID, linID, replaces, availType, false);
		}

		public void SetReplaces(int linID, [CanBeNull] IDRefList replaces, ItemAvailabilityType availType)
		{
			_qlLins.SetReplaces(linID, replaces, availType, false);
		}

		public bool GetReplacedBy(int linID, [CanBeNull] out IDRefList replacedBy, out ItemReplacedByType replacedByType)
		{
			return _qlLins.GetReplacedBy(linID, out replacedBy, out replacedByType);
		}

		public bool IsUpgradedItem(int linID)
		{
			return _qlLins.IsUpgradedItem(linID);
		}

		public bool IsItemReplacedByAnother(int linID)
		{
			return _qlLins.IsItemReplacedByAnother(linID);
		}

		public bool IsItemPermanentlyReplacedByAnotherInScenario(int linID)
		{
			return _qlLins.IsItemPermanentlyReplacedByAnotherInScenario(linID);
		}
		#endregion

		#region QuickLookup CMPS
		public void AddComponent(int cmpID)
		{
			_qlCmps.Add(cmpID);
		}

		public void RemoveComponent(int cmpID)
		{
			_qlCmps.Remove(cmpID);
		}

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

		#region QuickLookup TOTAL
		public double Total
		{
			// The reported total is the running item total plus the labor minimums total. The
			// setter stores only the first part.
			get { return _total + _qlLbMins.Total; }

			private set
			{
				_total = value;
				// No audit entry is written while Initializing is set, so bulk loading does not
				// log every change.
				if (!_initializing)
					_estData.ProjectAuditTrail(AuditType.EstTotalChanged, "1", "", "", "");
			}
		}

		public void SetTotalToZero()
		{
			Total = 0;
		}

		public void IncreaseTotal(double increase)
		{
			// This builds from _total, not Total, so the labor minimums total is never folded into
			// the stored value.
			Total = _total + increase;
		}

		public void DecreaseTotal(double decrease)
		{
			Total = _total - decrease;
		}
		#endregion

		#region Property accessors
		public QuickLookupGrps QLGrps
		{
			get { return _qlGrps; }
		}

		public QuickLookupSums QLSums
		{
			get { return _qlSums; }
		}

		public QuickLookupLins QLLins
		{
			get { return _qlLins; }
		}

		public QuickLookupCmps QLCmps
		{
			get { return _qlCmps; }
		}

		public QuickLookupLbMins QLLbMins
		{
			get { return _qlLbMins; }
		}

		public SysSortedList<int, string> QlScenario
		{
			get { return _qlScenario; }
		}
		#endregion

		/// <summary>
		/// Retrieves the total salvage.
		/// </summary>
		/// <returns>The total salvage</returns>
		public double GetTotalSalvage()
		{
			return _qlSalv.Total;
		}

		/// <summary>
		/// Sets/Removes salvage value for a specific item.
		/// </summary>
		/// <param name="itemID">The ID of the item.</param>
		/// <param name="salvage">The salvage value.</param>
		public void SetSalvage(int itemID, double salvage)
		{
			// Salvage is stored only when nonzero. Setting it to zero removes the entry so Total
			// loses its value.
			if (_qlSalv.Contains(itemID))
			{
				if (SysMath.CompareDoubles(salvage, 0) != 0)
					_qlSalv.SetSalvage(itemID, salvage);
				else
					_qlSalv.RemoveSalvage(itemID);
			}
			else if (SysMath.CompareDoubles(salvage, 0) != 0)
			{
				_qlSalv.AddSalvage(itemID, salvage);
			}

		}

		/// <summary>
		/// Returns a list of used scenarios.
		/// </summary>
		/// <returns>A list of used scenarios.</returns>
		public string[] GetUsedScenarios()
		{
			// Several items can share one scenario name, so duplicates are dropped and the names
			// are sorted.
			var list = _qlScenario.Values;
			var uniques = new List<string>();

			foreach (var str in list)
				if (!uniques.Contains(str))
					uniques.Add(str);

			uniques.Sort();

			return uniques.ToArray();
		}

		/// <summary>
		/// Sets a scenario for a specific item.
		/// </summary>
		/// <param name="itemID">The ID of the item.</param>
		/// <param name="scenario">The scenario or "" to remove the lookup value.</param>
		public void SetScenario(int itemID, string scenario)
		{
			// An empty scenario removes the item's entry. A null scenario fails here on Length.
			if (scenario.Length == 0)
				_qlScenario.Remove(itemID);
			else
				_qlScenario[itemID] = scenario;
		}

		/// <summary>
		/// Removes a scenario for a specific item if found.
		/// </summary>
		/// <param name="itemID">The ID of the item.</param>
		public void RemoveScenario(int itemID)
		{
			_qlScenario.Remove(itemID);
		}

		#region Labor Minimums
		/// <summary>
		/// Adds a labor mininum and refresh the adjusted lab min amount.
		/// </summary>
		/// <param name="minDoc">The labor minimum document.</param>
		/// <param name="itemID">The ID of the item using the labor minimum.</param>
		/// <param name="itemLaborAmount">The labor amount of the item.</param>
		/// <param name="pwi">The PWI flag of the item.</param>
		public void AddLaborMinimum(MinimumDoc minDoc, int itemID, double itemLaborAmount, bool pwi)
		{
			_qlLbMins.AddLaborMinimum(minDoc, itemID, itemLaborAmount, pwi);
		}

		/// <summary>
		/// Adds a labor mininum and refresh the adjusted lab min amount.
		/// </summary>
		/// <param name="refID">The reference ID of the labor minimum document.</param>
		/// <param name="laborMinimumAmount">The labor minimum amount.</param>
		public void AddLaborMinimum(int refID, double laborMinimumAmount, bool apply)
		{
			_qlLbMins.AddLaborMinimum(refID, laborMinimumAmount, apply);
		}

		/// <summary>
		/// Attempts to get a dictionary of items for the given Labor Minimum.
		/// </summary>
		/// <param name="laborMinimumID">The Labor Minimum ID.</param>
		/// <param name="items">The Items (By ItemID/QuickLookupLbMinItemInfo) that use this Labor Minimum on TryGet.</param>
		/// <returns>If the Labor Minimum has Items returns true, else false with items set to null.</returns>
		public bool GetLaborMinimumItems(int laborMinimumID, out Dictionary<int, QuickLookupLbMinItemInfo> items)
		{
			return _qlLbMins.GetLaborMinimumItems(laborMinimumID, out items);
		}

		/// <summary>
		/// Removes a labor minimum and refresh the adjusted lab min amount.
		/// </summary>
		/// <param name="refID">The reference ID of the labor minimum document.</param>
		/// <param name="itemID">The item ID of the item in the NodeLookup that was using the labor minimum.</param>
		public bool RemoveLaborMinimum(int refID, int itemID, bool locked)
		{
			return _qlLbMins.RemoveLaborMinimum(refID, itemID, locked);
		}

		/// <summary>
		/// Removes a labor minimum and refresh the adjusted lab min amount.
		/// </summary>
		/// <param name="refID">The reference ID of the labor minimum document.</param>
		public void RemoveLaborMinimum(int refID)
		{
			_qlLbMins.RemoveLaborMinimum(refID);
		}

		public double GetLaborMinAdjustedAmount(int laborMinimumID)
		{
			return _qlLbMins.GetAdjustedAmount(laborMinimumID, true);
		}

		public double GetLaborMinAdjustedAmount(int laborMinimumID, bool useApply)
		{
			return _qlLbMins.GetAdjustedAmount(laborMinimumID, useApply);
		}

		/// <summary>
		/// Recalculates the adjusted amount and updates the labor minimums total accordingly.
		/// </summary>
		/// <param name="laborMinID">The Labor Minimum ID.</param>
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

		public void AdjustLaborMinimumAmount(int laborMinimumID, int itemID, double laborAmtDiff)
		{
			_qlLbMins.AdjustLaborMinimumAmount(laborMinimumID, itemID, laborAmtDiff);
		}
		#endregion
	}
}
