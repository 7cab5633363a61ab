using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
	/// <summary>
	/// Summary-entry caches by summary ID; the estimate data is used to recompute marked totals.
	/// </summary>
	public class QuickLookupSums
	{
		private EstData _estData;

		SysSortedList<int, QuickLookupSum> _list = new SysSortedList<int, QuickLookupSum>();

		public QuickLookupSums(EstData estData)
		{
			_estData = estData;
		}

		public QuickLookupSums(QuickLookupSums peer)
		{
			_estData = peer._estData;
			_list = new SysSortedList<int, QuickLookupSum>(peer._list);
		}

		public void Add(int sumID)
		{
			var sum = new QuickLookupSum();
			// Replaces any existing entry, dropping its totals and line links.
			_list[sumID] = sum;
		}

		public void Remove(int sumID)
		{
			_list.Remove(sumID);
		}

		public QuickLookupSum GetQLSum(int sumID)
		{
			return _list.ContainsKey(sumID) ? _list[sumID] : null;
		}

		/// <summary>
		/// Gets the mathematical sum of all the quantities of all line items and 
		/// resources of this summary vector indicated by the sumID parameter.
		/// </summary>
		public void GetTotalQtyAndAmt(int sumID, out double qty, out double amt)
		{
			if (_list.ContainsKey(sumID))
			{
				qty = _list[sumID].TotalQty;
				amt = _list[sumID].TotalAmount;
			}
			else
			{
				qty = 0;
				amt = 0;
			}
		}

		/// <summary>
		/// Gets the mathematical sum of all the quantities of all line items and resources
		/// of this summary vector indicated by the sumID parameter, given inclusion or 
		/// exclusion criteria of the groupings of all relevant line items and resources.
		/// </summary>
		public void GetMarkedQtyAndAmt(GroupMarks groupMarks, int sumID, out double qty, out double amt)
		{
			if (_list.ContainsKey(sumID))
			{
				QuickLookupSum sum = _list[sumID];

				// While the flag is set, marked totals are recomputed from the estimate data on
				// every read, since this method never clears it.
				if (sum.RefreshFlag)
				{
					int unused;
					double tempQty, tempAmt; // [1310]
					// The computed count is discarded; only quantity and amount are cached.
					_estData.GetExtendedSummaryInfo(sumID, null, groupMarks, out unused, out tempQty, out tempAmt);
					sum._markedQty = tempQty;
					sum._markedAmt = tempAmt;
				}

				qty = sum.MarkedQty;
				amt = sum.MarkedAmount;
			}
			else
			{
				qty = 0;
				amt = 0;
			}
		}

		public void SetMarkedQtyAndAmt(int sumID, double markedQty, double markedAmt)
		{
			// Only existing entries are updated; an unknown sum ID is ignored.
			if (_list.ContainsKey(sumID))
			{
				_list[sumID]._markedQty = markedQty;
				_list[sumID]._markedAmt = markedAmt;
			}
		}

		/// <summary>
		/// Increases a summary vector's totals.
		/// </summary>
		public void IncreaseTotalQtyAndAmt(int sumID, double increaseQty, double increaseAmt)
		{
			// A missing entry is created with the increase as its starting total.
			if (_list.ContainsKey(sumID))
			{
				_list[sumID]._totalQty += increaseQty;
				_list[sumID]._totalAmt += increaseAmt;
			}
			else
			{
				var sum = new QuickLookupSum();
				sum._totalQty = increaseQty;
				sum._totalAmt = increaseAmt;
				_list.Add(sumID, sum);
			}
		}

		/// <summary>
		/// Increases a summary vector's marked totals.
		/// </summary>
		public void IncreaseMarkedQtyAndAmt(int sumID, double increaseQty, double increaseAmt)
		{
			// A new entry made here still has its refresh flag set, so a later marked read
			// recomputes over this increase.
			if (_list.ContainsKey(sumID))
			{
				_list[sumID]._markedQty += increaseQty;
				_list[sumID]._markedAmt += increaseAmt;
			}
			else
			{
				var sum = new QuickLookupSum();
				sum._markedQty = increaseQty;
				sum._markedAmt = increaseAmt;
				_list.Add(sumID, sum);
			}
		}

		public void SetRefreshFlag(int sumID)
		{
			if (_list.ContainsKey(sumID))
				_list[sumID]._refreshFlag = true;
		}

		public void SetAllRefreshFlags()
		{
			foreach (var qls in _list.Values)
				qls._refreshFlag = true;
		}

		public int GetNumLinLinks(int sumID)
		{
			return _list.ContainsKey(sumID) ? _list[sumID].LinLinkCount : 0;
		}

		public QLLinItem GetNthLinLink(int sumID, int n)
		{
			return _list.ContainsKey(sumID) ? _list[sumID].GetNthLinLink(n) : null;
		}

		public QLLinItem GetLinLink(int sumID, int linID)
		{
			return _list.ContainsKey(sumID) ? _list[sumID].GetLinLink(linID) : null;
		}

		public void AddLinLink(int sumID, int linID, QLLinItem linItem)
		{
			QuickLookupSum ql;
			// The summary entry is created on demand so a link can be added before any totals
			// exist.
			if (!_list.ContainsKey(sumID))
			{
				ql = new QuickLookupSum();
				_list.Add(sumID, ql);
			}
			else
				ql = _list[sumID];

			ql.AddLinLink(linID, linItem);
		}

		public void RemoveLinLink(int sumID, int linID)
		{
			if (_list.ContainsKey(sumID))
				_list[sumID].RemoveLinLink(linID);
		}
	}
}
