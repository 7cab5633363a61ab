using System.Linq;
using Core.Data.Estimation;
using Core.Sys;
using System.Collections.Generic;

namespace Ixrerio.Busi.EstimateData
{
	/// <summary>
	/// Per-line-item data cached against a summary entry.
	/// </summary>
	public class QLLinItem
	{
		int _grpID;
		int _linID;
		string _calc;
		double _qty;
		double _deprec;
		double _age;
		DeprecType _deprecType;
		DeprecUse _deprecUse;
		bool _recoverable;
		bool _itemAccumulates;

		public QLLinItem()
		{ }

		public QLLinItem(QLLinItem peer)
		{
			GrpID = peer.GrpID;
			LinID = peer.LinID;
			Calc = peer.Calc;
			Qty = peer.Qty;
			Deprec = peer.Deprec;
			Age = peer.Age;
			DeprecType = peer.DeprecType;
			DeprecUse = peer.DeprecUse;
			Recoverable = peer.Recoverable;
			ItemAccumulates = peer.ItemAccumulates;
			ItemAccumulatesInInitialSettlement = peer.ItemAccumulatesInInitialSettlement;
		}

		public int GrpID
		{
			get { return _grpID; }
			set { _grpID = value; }
		}

		public double Deprec
		{
			get { return _deprec; }
			set { _deprec = value; }
		}

		public double Age
		{
			get { return _age; }
			set { _age = value; }
		}

		public DeprecType DeprecType
		{
			get { return _deprecType; }
			set { _deprecType = value; }
		}

		public DeprecUse DeprecUse
		{
			get { return _deprecUse; }
			set { _deprecUse = value; }
		}

		public bool Recoverable
		{
			get { return _recoverable; }
			set { _recoverable = value; }
		}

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

		public string Calc
		{
			get { return _calc; }
			set { _calc = value; }
		}

		public bool ItemAccumulates
		{
			get { return _itemAccumulates; }
			set { _itemAccumulates = value; }
		}

		public bool ItemAccumulatesInInitialSettlement { get; set; }
	}

	/// <summary>
	/// Quantity and amount totals for one summary entry, plus its linked line items keyed by line
	/// ID.
	/// </summary>
	public class QuickLookupSum
	{
		/// <summary>
		/// Starts true so the marked totals get computed on first read.
		/// </summary>
		internal bool _refreshFlag = true;
		internal double _totalQty;
		internal double _markedQty;
		internal double _totalAmt;
		internal double _markedAmt;

		internal SysSortedList<int, QLLinItem> _linList = new SysSortedList<int, QLLinItem>();

		public QuickLookupSum()
		{ }

		/// <summary>
		/// The line list is copied but its items are shared with the peer, so edits to an item show
		/// in both.
		/// </summary>
		public QuickLookupSum(QuickLookupSum peer)
		{
			_totalQty = peer._totalQty;
			_markedQty = peer._markedQty;
			_totalAmt = peer._totalAmt;
			_markedAmt = peer._markedAmt;
			_refreshFlag = peer._refreshFlag;

			int cnt = peer._linList.Count;
			for (int i = 0; i < cnt; ++i)
			{
				int linID = peer._linList.Keys[i];
				_linList.Add(linID, peer._linList[linID]);
			}
		}

		public double TotalQty
		{
			get { return _totalQty; }
		}

		public double MarkedQty
		{
			get { return _markedQty; }
		}

		public double TotalAmount
		{
			get { return _totalAmt; }
		}

		public double MarkedAmount
		{
			get { return _markedAmt; }
		}

		public bool RefreshFlag
		{
			get { return _refreshFlag; }
		}

		public int LinLinkCount
		{
			get { return _linList.Count; }
		}

		public QLLinItem GetNthLinLink(int n)
		{
			// An index past the end returns null; a negative index is not checked.
			if (_linList.Count <= n)
				return null;

			int i = _linList.Keys[n];
			return _linList[i];
		}

		/// <summary>
		/// Returns true if no group marks are given, or if any of the line items relevant 
		/// to this summary vector resides in a marked grouping; returns false otherwise.
		/// </summary>
		public bool IsIncludedInGroupingFilter(GroupMarks groupMarks)
		{
			// A null filter counts as including everything.
			if (groupMarks == null)
				return true;

			foreach (var linItem in _linList)
				if (groupMarks.IsMarked(linItem.Value.GrpID))
					return true;

			return false;
		}

		/// <summary>
		/// Returns the line item linked to this summary vector with the specified linID; null otherwise.
		/// </summary>
		public QLLinItem GetLinLink(int linID)
		{
			if (!_linList.ContainsKey(linID))
				return null;

			return _linList[linID];
		}

		/// <summary>
		/// Adds the linItem to our list.
		/// </summary>
		/// <param name="linID">Use Key</param>
		/// <param name="linItem">Use Value</param>
		public void AddLinLink(int linID, QLLinItem linItem)
		{
			// Adding an existing line ID replaces its item.
			_linList[linID] = linItem;
		}

		/// <summary>
		/// Removes the specified linID from our list.  Does nothing if linID doesn't exist. [1321]
		/// </summary>
		public void RemoveLinLink(int linID)
		{
			_linList.Remove(linID);
		}

		/// <returns>LinID of first line item of pair, while considering the filter.</returns>
		public int GetFirstLinIDInGroups(GroupMarks groupMarks)
		{
			// A non-null filter is required here, unlike IsIncludedInGroupingFilter. Returns the
			// lowest linked line ID in a marked grouping, or 0 when none is marked.
			foreach (var linItem in _linList)
				if (groupMarks.IsMarked(linItem.Value.GrpID))
					return linItem.Value.LinID;

			return 0;
		}

		/// <summary>
		/// Gets the LinID of every line item of this Summary vector for use when only
		/// considering marked groupings.
		/// </summary>
		public List<int> GetLinIDsInGroups(GroupMarks groupMarks)
		{
			return _linList.Where(pair => groupMarks.IsMarked(pair.Value.GrpID))
				.Select(pair => pair.Value.LinID).ToList();
		}

		/// <summary>
		/// Gets a list of all LinIDs of this Summary vector.  Includes marked and unmarked lines.
		/// </summary>
		public ReadOnlyList<int> GetAllLinIds()
		{
			return _linList.Keys;
		}
	}
}
