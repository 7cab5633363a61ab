/*
 * Consolidates activity totals by summary ID. SummaryItemInfo keeps one running ActivityBreakdown,
 * a quantity and a count of contributing items. SummaryItemList keys these by ID, creating an
 * entry the first time an ID appears and accumulating into it after that.
 */
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.ProjAccum
{
	public class SummaryItemInfo   // consolidation by summary ID
	{
		[Core.Sys.NotNull] private ActivityBreakdown _sumTotals;

		/// <summary>
		/// ItemCount starts at 1 because the first contributing item is the one passed in here.
		/// </summary>
		public SummaryItemInfo(int sumID, ActivityBreakdown itemTotals, double qty)
		{
			SumID = sumID;
			_sumTotals = new ActivityBreakdown(itemTotals);
			Qty = qty;
			ItemCount = 1;
		}

		public SummaryItemInfo(SummaryItemInfo peer)
		{
			Assign(peer);
		}

		public void Assign(SummaryItemInfo peer)
		{
			if( peer != null)
			{
				SumID = peer.SumID;
				_sumTotals = new ActivityBreakdown(peer._sumTotals);
				Qty = peer.Qty;
				ItemCount = peer.ItemCount;
			}
		}

		/// <summary>
		/// Adds only the breakdown and raises ItemCount by one; the quantity has to be added
		/// separately through AddQty.
		/// </summary>
		public void Add(ActivityBreakdown actBD)
		{
			_sumTotals.Add(actBD);
			ItemCount += 1;
		}

		public int SumID { get; private set; }

		[Core.Sys.NotNull]
		public ActivityBreakdown SumTotals
		//--------------------
		{
			get { return _sumTotals; }
		}

		public double Qty { get; private set; }

		public int ItemCount { get; private set; }

		public void AddQty(double qty)
		{
			Qty += qty;
		}
	}

	public class SummaryItemList : Core.Sys.SysSortedList<int, SummaryItemInfo>
	{
		public SummaryItemList() : base()
		{

		}

		public SummaryItemList(SummaryItemList peer)
		{
			Add(peer);
		}

		public void Assign(SummaryItemList peer)
		{
			Clear();
			Add(peer);
		}

		/// <summary>
		/// Merges the peer's entries by key. An ID already present gets the peer's totals added and
		/// its count raised by one, with its Qty left unchanged. A new ID gets its own
		/// SummaryItemInfo built from the peer's entry.
		/// </summary>
		private void Add(SummaryItemList peer)
		{
			int count = peer.Count;
			for (int ix = 0; ix < count; ix++)
			{
				int sumID = peer.Keys[ix];
				SummaryItemInfo item = peer.Values[ix];
				SummaryItemInfo thisItem;
				if (this.TryGetValue(sumID, out thisItem))
				{
					thisItem.Add(item.SumTotals);
				}
				else
				{
					thisItem = new SummaryItemInfo(item);
					this[sumID] = thisItem;
				}
			}

		}

		public void Add(int sumID, ActivityBreakdown item, double qty)
		{
			SummaryItemInfo summaryItem;
			if (this.TryGetValue(sumID, out summaryItem))
			{
				summaryItem.Add(item);
				summaryItem.AddQty(qty);
			}
			else
			{
				summaryItem = new SummaryItemInfo(sumID, item, qty);
				this[sumID] = summaryItem;
			}
		}
	}
}
