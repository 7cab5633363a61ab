/*
 * Holds the cached quantity and amount totals for one summary, its marked totals, a refresh flag
 * and item links sorted by item ID. The fields are internal so that QuickLookupSums can write
 * totals and marked values directly.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Busi
{
	public class QuickLookupSum
	{
		internal double _totalQty;
		internal double _markedQty;

		internal double _totalAmt;
		internal double _markedAmt;

		/// <summary>
		/// Starts true so that the first marked-totals query computes the values.
		/// </summary>
		internal bool _refreshFlag = true;

		internal SysSortedList<int, QLLinItem> _linList = new SysSortedList<int, QLLinItem>();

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
			// An index past the end returns null instead of indexing the list.
			if (_linList.Count <= n)
			{
				return null;
			}

			int key = _linList.Keys[n];

			return _linList[key];
		}

		public QLLinItem GetLinLink(int linID)
		{
			if (!_linList.ContainsKey(linID))
			{
				return null;
			}

			return _linList[linID];
		}

		public void AddLinLink(int linID, QLLinItem linItem)
		{
			// Assigning through the indexer replaces any existing link for the same item ID.
			_linList[linID] = linItem;
		}

		public void RemoveLinLink(int linID)
		{
			_linList.Remove(linID);
		}
	}
}
