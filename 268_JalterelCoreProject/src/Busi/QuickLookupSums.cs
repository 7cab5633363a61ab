/*
 * Keeps one QuickLookupSum per summary ID and sends reads and updates to it. Reads for an unknown
 * ID give zeros or null. Increasing totals or adding a link creates the entry when it is missing.
 * Marked quantity and amount are recomputed from the estimate when the summary's refresh flag is
 * set, and are stored back into its fields.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Busi
{
	public class QuickLookupSums
	{
		private EstDataBase _estData;

		private SysSortedList<int, QuickLookupSum> _list = new SysSortedList<int, QuickLookupSum>();

		public QuickLookupSums(EstDataBase estData)
		{
			_estData = estData;
		}

		public void Add(int sumID)
		{
			var quickLookupSum = new QuickLookupSum();

			// Assigning through the indexer swaps any existing summary for a fresh one with zero
			// totals and no links.
			_list[sumID] = quickLookupSum;
		}

		public void GetTotalQtyAndAmt(int sumID, out double qty, out double amt)
		{
			if (_list.ContainsKey(sumID))
			{
				qty = _list[sumID].TotalQty;
				amt = _list[sumID].TotalAmount;
			}
			else
			{
				qty = 0.0;
				amt = 0.0;
			}
		}

		public void GetMarkedQtyAndAmt(GroupMarks groupMarks, int sumID, out double qty, out double amt)
		{
			if (_list.ContainsKey(sumID))
			{
                var qlSum = _list[sumID];
                // When flagged, the marked values come from GetExtendedSummaryInfo for this
                // summary, with null as the second argument.
                if (qlSum.RefreshFlag)
                {
                    int linCount;
                    double marks;
                    double value;
                    _estData.GetExtendedSummaryInfo(sumID, null, groupMarks, out linCount, out marks, out value);
                    qlSum._markedQty = marks;
                    qlSum._markedAmt = value;
                }
                qty = qlSum.MarkedQty;
				amt = qlSum.MarkedAmount;
			}
			else
			{
				qty = 0.0;
				amt = 0.0;
			}
		}

		public void IncreaseTotalQtyAndAmt(int sumID, double increaseQty, double increaseAmt)
		{
			if (_list.ContainsKey(sumID))
			{
				_list[sumID]._totalQty += increaseQty;
				_list[sumID]._totalAmt += increaseAmt;
			}
			else
			{
				// The first increase for a summary creates it with these amounts as its starting
				// totals.
				var qlSum = new QuickLookupSum();
				qlSum._totalQty = increaseQty;
				qlSum._totalAmt = increaseAmt;

				_list.Add(sumID, qlSum);
			}
		}

		public void SetRefreshFlag(int sumID)
		{
			if (_list.ContainsKey(sumID))
			{
				// An unknown ID is ignored here, and no entry is created.
				_list[sumID]._refreshFlag = true;
			}
		}

		public int GetNumLinLinks(int sumID)
		{
			if (_list.ContainsKey(sumID))
			{
				return _list[sumID].LinLinkCount;
			}
			return 0;
		}

		public QLLinItem GetNthLinLink(int sumID, int n)
		{
			if (_list.ContainsKey(sumID))
			{
				return _list[sumID].GetNthLinLink(n);
			}
			return null;
		}

		public QLLinItem GetLinLink(int sumID, int linID)
		{
			if (_list.ContainsKey(sumID))
			{
				return _list[sumID].GetLinLink(linID);
			}
			return null;
		}

		public void AddLinLink(int sumID, int linID, QLLinItem linItem)
		{
			QuickLookupSum sumItem;
			// The summary entry is created on demand so that links can be added before any totals
			// exist.
			if (!_list.ContainsKey(sumID))
			{
				sumItem = new QuickLookupSum();
				_list.Add(sumID, sumItem);
			}
			else
			{
				sumItem = _list[sumID];
			}
			sumItem.AddLinLink(linID, linItem);
		}

		public void RemoveLinLink(int sumID, int linID)
		{
			if (_list.ContainsKey(sumID))
			{
				_list[sumID].RemoveLinLink(linID);
			}
		}
	}
}
