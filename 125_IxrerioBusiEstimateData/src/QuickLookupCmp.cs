using Core.Sys;
using Ixrerio.Busi.Transfer;
using System.Collections.Generic;

namespace Ixrerio.Busi.EstimateData
{
	/// <summary>
	/// Cached quantity for one component and the summary IDs linked to it.
	/// </summary>
	class QuickLookupCmp
	{
		internal double _qty;
		internal bool _qtyCalculated;
		internal SysSortedList<int, bool> _sumList = new SysSortedList<int, bool>();

		public QuickLookupCmp()
		{ }

		/// <summary>
		/// The calculated flag is not copied, so a copy recomputes on first unfiltered read.
		/// </summary>
		public QuickLookupCmp(QuickLookupCmp peer)
		{
			_qty = peer._qty;
			_sumList = new SysSortedList<int, bool>(peer._sumList);
		}

		/// <summary>
		/// Calculates the movie rate for this CMP, considering all lines.
		/// </summary>
		public double GetQty(EstData estData, int cmpID, Dictionary<int, TransferItemDoc> transferItemCache)
		{
			return GetQty(estData, cmpID, transferItemCache, null);
		}

		/// <summary>
		/// If groupMarks are specified, then calculate the movie rate for this CMP, only considering the active lines.
		/// </summary>
		public double GetQty(EstData estData, int cmpID, Dictionary<int, TransferItemDoc> transferItemCache, GroupMarks groupMarks)
		{
			// Only the unfiltered result is cached; filtered reads always recompute.
			if (_qtyCalculated && groupMarks == null)
				return _qty;

			// [1290, 1310] MOVIE RATE QUANTITY WITH FILTER.  This was changed with respect to filtering.
			double result = estData.GetTotalComponentQtyAsUsedInProjAccum(cmpID, groupMarks, transferItemCache);

			if (groupMarks == null)
			{
				_qty = result;
				_qtyCalculated = true;
			}

			return result;
		}

		public int SumLinkCount
		{
			get { return _sumList.Count; }
		}

		public int GetNthSumLink(int n)
		{
			// An index past the end returns 0 rather than throwing.
			if (_sumList.Count <= n)
				return 0;

			return _sumList.Keys[n];
		}

		public void AddSumLink(int sumID)
		{
			if (!_sumList.ContainsKey(sumID))
				_sumList.Add(sumID, true);

			// Any change to the links invalidates the cached quantity.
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
}
