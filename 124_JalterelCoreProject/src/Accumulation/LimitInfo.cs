/*
 * Tracks how much of a coverage limit has been used. There is a main single-item and aggregate
 * limit, plus optional sublimits and additional-amount limits keyed by ID, each a
 * SingleAndAggLimitInfo. An item added against a sublimit is first run through that sublimit.
 * Whatever passes is then fed into the main limit's ACV and RC accumulators, so one item uses up
 * both. When the unit carries ApplyPOLsingleItemLimitsToQty, the quantity is not 1 and the
 * single-item limit is nonzero, the amount is split into per-unit pieces so the single-item limit
 * applies to each unit. The getters sum ACV, RC and overage over the main limit and, on request,
 * the keyed lists.
 */
using System;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.EstimateDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public class LimitInfo
	{
		/// <summary>
		/// The main limit. Every constructor sets it, so it is never null.
		/// </summary>
		private readonly SingleAndAggLimitInfo _limitInfo;
		/// <summary>
		/// Null until the Sublimits property or the copy constructor creates it. Private readers
		/// check for null instead of allocating.
		/// </summary>
		private SysSortedList<int, SingleAndAggLimitInfo> _sublimits;
		private SysSortedList<int, SingleAndAggLimitInfo> _additionalAmountLimits;

		public LimitInfo(double limitAmt)
			: this(0, limitAmt)
		{
		}

		public LimitInfo(double singleItemLimit, double aggregateLimit)
		{
			_limitInfo = new SingleAndAggLimitInfo(singleItemLimit, aggregateLimit);
		}

		/// <summary>
		/// A null peer yields zero limits and no keyed lists.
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
		/// Each entry goes through the SingleAndAggLimitInfo copy constructor, so the copy and the
		/// peer do not share entry objects.
		/// </summary>
		private static SysSortedList<int, SingleAndAggLimitInfo> CopyList(SysSortedList<int, SingleAndAggLimitInfo> peer)
		{
			if (peer == null)
				return null;

			var copy = new SysSortedList<int, SingleAndAggLimitInfo>(peer.Count);
			foreach (var kvp in peer)
			{
				copy.Add(new System.Collections.Generic.KeyValuePair<int, SingleAndAggLimitInfo>(kvp.Key, new SingleAndAggLimitInfo(kvp.Value)));
			}
			return copy;
		}

		/// <summary>
		/// Only the main limit sees this item; sublimits are not involved.
		/// </summary>
		public double AddItem(double acvAmt, double recDepr,  out double rcContribution,  bool isPWI)	
		{
			return _limitInfo.AddItem(acvAmt, recDepr, out rcContribution, isPWI);
		}

		/// <summary>
		/// Returns the ACV amount that passes both the sublimit and the main limit, and sets
		/// rcContribution. Sublimits are searched before additional-amount limits, so an ID present
		/// in both is treated as a sublimit. A zero total, a zero quantity or an unknown ID returns
		/// 0 with rcContribution 0 and changes nothing.
		/// </summary>
		public double AddSublimitItem(int sublimitID, double amt, double recDepr, string unit, double qty, out double rcContribution, bool isPWI, EstDataBase estData)
		{
			rcContribution = 0;
			double acvAmt = 0;
			SingleAndAggLimitInfo sublimit;
			double total = amt + recDepr;
			if (!SysMath.IsZero(total) && !SysMath.IsZero(qty) && Sublimits.TryGetValue(sublimitID, out sublimit))
			{
				// With qty 2.5 and a tagged unit, the sublimit sees three pieces, each checked
				// against its single-item limit.
				if (SysMath.CompareDoubles(qty, 1) != 0 && estData.Estimate.UnitHasTag(unit, UnitTag.ApplyPOLsingleItemLimitsToQty) && !SysMath.IsZero(sublimit.SingleLimit))
				{
					double[] amounts = GetEachAmounts(amt, qty);
					double[] recDeprAmounts = GetEachAmounts(recDepr, qty);
					for (int i = 0, cnt = amounts.Length; i < cnt; i++)
					{
						double acvContrib;
						double localRC;
						acvContrib = sublimit.AddItem(amounts[i], recDeprAmounts[i], out localRC, isPWI);
						// Each piece goes through the main limit on its own, and the results are
						// summed.
						acvAmt += _limitInfo.AddItemAcvAmounts(acvContrib);
						rcContribution += _limitInfo.AddItemRcAmounts(localRC, isPWI);
					}
				}
				else
				{
					acvAmt = sublimit.AddItem(amt, recDepr, out rcContribution, isPWI);
					acvAmt = _limitInfo.AddItemAcvAmounts(acvAmt);
					rcContribution = _limitInfo.AddItemRcAmounts(rcContribution, isPWI);
				}
			}
			else if (!SysMath.IsZero(total) && !SysMath.IsZero(qty) && AdditionalAmountLimits.TryGetValue(sublimitID, out sublimit))
			{
				if (SysMath.CompareDoubles(qty, 1) != 0 && estData.Estimate.UnitHasTag(unit, UnitTag.ApplyPOLsingleItemLimitsToQty) && !SysMath.IsZero(sublimit.SingleLimit))
				{
					double[] amounts = GetEachAmounts(amt, qty);
					double[] recDeprAmounts = GetEachAmounts(recDepr, qty);
					for (int i = 0, cnt = amounts.Length; i < cnt; i++)
					{
						double acvContrib;
						double localRC;
						// The additional-amount path calls AddAdditionalAmountItem, which takes no
						// isPWI. isPWI is still passed to the main limit's RC step.
						acvContrib = sublimit.AddAdditionalAmountItem(amounts[i], recDeprAmounts[i], out localRC);
						acvAmt += _limitInfo.AddItemAcvAmounts(acvContrib);
						rcContribution += _limitInfo.AddItemRcAmounts(localRC, isPWI);
					}
				}
				else
				{
					acvAmt = sublimit.AddAdditionalAmountItem(amt, recDepr, out rcContribution);
					acvAmt = _limitInfo.AddItemAcvAmounts(acvAmt);
					rcContribution = _limitInfo.AddItemRcAmounts(rcContribution, isPWI);
				}
			}

			return acvAmt;
		}

		// Parametyer double qty, lets us know what to divide our amt and recDepr by.

		public double AddAddlCovItem(double acvAmt, double recDepr, string unit, double qty, out double rcContribution, bool isPWI, EstDataBase estData)
		{
			// Only the main limit is used here. The per-unit split happens only when the main
			// single-item limit is nonzero.
			rcContribution = 0;
			double localRC;
			double acvLimitAmt = 0;
			if (SysMath.CompareDoubles(qty, 1) != 0 && estData.Estimate.UnitHasTag(unit, UnitTag.ApplyPOLsingleItemLimitsToQty) && !SysMath.IsZero(_limitInfo.SingleLimit))
			{
				double[] amounts = GetEachAmounts(acvAmt, qty);
				double[] recDeprAmounts = GetEachAmounts(recDepr, qty);
				for (int i = 0, cnt = amounts.Length; i < cnt; i++)
				{
					acvLimitAmt += _limitInfo.AddItem(amounts[i], recDeprAmounts[i], out localRC, isPWI);
					rcContribution += localRC;	// RC can be greater than or less than recDepr--so just blindly use this.
				}
			}
			else
			{
				acvLimitAmt = _limitInfo.AddItem(acvAmt, recDepr, out rcContribution, isPWI);
			}
			return acvLimitAmt;
		}

		/// <summary>
		/// Splits amt into Ceiling(qty) pieces, with any fractional unit first. Example: amt 100,
		/// qty 2.5 gives eachCost 40, partialCost 0.5 × 40 = 20, and pieces [20, 40, 40]. With amt
		/// 100 and qty 3, the pieces are [33.33, 33.33, 33.33], which sum to 99.99 before
		/// SysMath.AdjustTotal is given the target 100.
		/// </summary>
		private static double[] GetEachAmounts(double amt, double qty)
		{
			double eachCost = SysMath.Round(amt/qty, 2);
			double partialCost = SysMath.Round(qty % 1*eachCost, 2);
			var num = (int) Math.Ceiling(qty);
			var amounts = new double[num];
			for (int i = 0; i < num; i++)
			{
				if (i == 0 && !SysMath.IsZero(partialCost))
				{
					amounts[i] = partialCost;
				}
				else
				{
					amounts[i] = eachCost;
				}
			}
			SysMath.AdjustTotal(amounts, amt);
			return amounts;
		}

		public double ReduceAggregateLimit(double acvContribution, double rcContribution, LimitInfo limitInfo)
		{
			return _limitInfo.ReduceAggregateLimit(acvContribution, rcContribution, limitInfo);
		}

		/// <summary>
		/// AbsorbDeductible is later used by GetOverageAmount to filter entries.
		/// </summary>
		public void AddSublimit(int key, double single, double aggregate, bool absorbDeductible)
		{
			var info = new SingleAndAggLimitInfo(single, aggregate) { AbsorbDeductible = absorbDeductible };
			Sublimits.Add(key, info);
		}

		public void AddAdditionalAmountlimit(int key, double single, double aggregate, bool absorbDeductible)
		{
			var info = new SingleAndAggLimitInfo(single, aggregate) { AbsorbDeductible = absorbDeductible };
			AdditionalAmountLimits.Add(key, info);
		}

		/// <summary>
		/// With includeSublimits, both the sublimit and the additional-amount lists are added.
		/// </summary>
		public double GetACVAmount(bool includeSublimits)
		{
			double amt = _limitInfo.ACV;
			if (includeSublimits)
			{
				amt += GetSublimitACVAmount();
			}
			return amt;
		}

		public double GetSublimitACVAmount()
		{
			// A null list contributes 0 and is not created.
			return GetSingleAndAggAmount(_sublimits, false) + GetSingleAndAggAmount(_additionalAmountLimits, false);
		}

		public double GetRCAmount(bool includeSublimits)
		{
			double amt = _limitInfo.RCV;
			if (includeSublimits)
			{
				amt += GetSublimitRCAmount();
			}
			return amt;
		}

		public double GetSublimitRCAmount(bool includeAdditionalAmountLimits = true)
		{
			return GetSingleAndAggAmount(_sublimits, true) + (includeAdditionalAmountLimits ? GetSingleAndAggAmount(_additionalAmountLimits, true) : 0.0);
		}

		private static double GetSingleAndAggAmount(SysSortedList<int, SingleAndAggLimitInfo> limitInfoList, bool rcAmount)
		{
			double amt = 0;
			if (limitInfoList != null)
			{
				foreach (var limitInfo in limitInfoList.Values)
				{
					amt += rcAmount ? limitInfo.RCV : limitInfo.ACV;
				}
			}
			return amt;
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
		/// absorptiveOverage null counts the main limit plus every sublimit. true counts the main
		/// limit plus sublimits with AbsorbDeductible true. false leaves out the main limit and
		/// counts only sublimits with AbsorbDeductible false. Additional-amount limits are not
		/// included on this path.
		/// </summary>
		public virtual double GetOverageAmount(bool rcOverage, bool includeSublimits, bool? absorptiveOverage)
		{
			double amt = 0;
			if (absorptiveOverage == null || absorptiveOverage.Value)
			{
				amt += rcOverage ? _limitInfo.RCOverageAmount : _limitInfo.ACVOverageAmount;
			}
			if (includeSublimits)
			{
				amt += GetSingleAndAggOverageAmount(_sublimits, rcOverage, absorptiveOverage);
			}
			return amt;
		}

		public double GetSublimitOverageAmount(bool rcOverage, bool includeAdditionalAmountLimits = true)
		{
			// A null filter, so every entry of each list counts.
			return GetSingleAndAggOverageAmount(_sublimits, rcOverage, null) + (includeAdditionalAmountLimits ? GetSingleAndAggOverageAmount(_additionalAmountLimits, rcOverage, null) : 0.0);
		}

		private static double GetSingleAndAggOverageAmount(SysSortedList<int, SingleAndAggLimitInfo> limitInfoList, bool rcOverage, bool? absorptiveOverage)
		{
			double amt = 0;
			if (limitInfoList != null)
			{
				foreach (var limitInfo in limitInfoList.Values)
				{
					if (absorptiveOverage != null && absorptiveOverage != limitInfo.AbsorbDeductible)
					{
						continue;
					}

					amt += limitInfo.GetOverageAmount(rcOverage);
				}
			}

			return amt;
		}

		public bool HasItems(bool includeSublimits)
		{
			bool hasItems = _limitInfo.HasItems();
			if (!hasItems & includeSublimits)
			{
				hasItems = HasSublimitsThatHaveItems();
			}

			return hasItems;
		}

		/// <summary>
		/// Reads through the properties, so calling this creates empty lists where none existed.
		/// </summary>
		public bool HasSublimitsThatHaveItems()
		{
			if (Sublimits.Values.Any(sublimit => sublimit.HasItems()))
				return true;
			return AdditionalAmountLimits.Values.Any(limit => limit.HasItems());
		}

		/// <summary>
		/// Searches sublimits first, then additional-amount limits. The fields are read directly,
		/// so nothing is allocated.
		/// </summary>
		public bool GetSublimitInfoByID(int sublimitID, out SingleAndAggLimitInfo sublimit)
		{
			if (_sublimits != null && _sublimits.IndexOfKey(sublimitID) != -1)
			{
				sublimit = _sublimits[sublimitID];
				return true;
			}
			if (_additionalAmountLimits != null && _additionalAmountLimits.IndexOfKey(sublimitID) != -1)
			{
				sublimit = _additionalAmountLimits[sublimitID];
				return true;
			}
			sublimit = null;
			return false;
		}

		public SysSortedList<int, SingleAndAggLimitInfo> Sublimits
		{
			// Created on first access, so callers can add to it without a null check.
			get { return _sublimits ?? (_sublimits = new SysSortedList<int, SingleAndAggLimitInfo>()); }
		}

		public SysSortedList<int, SingleAndAggLimitInfo> AdditionalAmountLimits
		{
			get { return _additionalAmountLimits ?? (_additionalAmountLimits = new SysSortedList<int, SingleAndAggLimitInfo>()); }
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
		/// These properties pass through to the main limit only; the entries in the keyed lists
		/// keep their own values.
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
