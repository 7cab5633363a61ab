using System;
using Core.Data.Estimation;
using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
	/// <summary>
	/// Quantity totals and indexes per grouping ID, held in a sorted list.
	/// </summary>
	public class QuickLookupGrps
	{
		SysSortedList<int, QuickLookupGrp> _list = new SysSortedList<int, QuickLookupGrp>();

		public QuickLookupGrps()
		{ }

		public QuickLookupGrps(QuickLookupGrps peer)
		{
			_list = new SysSortedList<int, QuickLookupGrp>(peer._list);
			foreach (int key in peer._list.Keys)
				_list[key] = new QuickLookupGrp(peer._list[key]);
		}

		public void Add(int grpID)
		{
			var grp = new QuickLookupGrp();
			// Assigning by key replaces any existing entry, resetting its total and index to zero.
			_list[grpID] = grp;
		}

		public void Remove(int grpID)
		{
			_list.Remove(grpID);
		}

		/// <summary>
		/// Returns total of quantities of all line items residing in the grouping 
		/// specified by the grpID parameter.
		/// </summary>
		public double GetTotal(int grpID)
		{
			// An unknown grouping reads as a zero total rather than an error.
			return _list.ContainsKey(grpID) ? _list[grpID].Total : 0;
		}

		/// <summary>
		/// If grouping exists with grpID, then returns that grouping's grouping index.
		/// </summary>
		public int GetGroupingIndex(int grpID)
		{
			return _list.ContainsKey(grpID) ? _list[grpID].Index : 0;
		}

		/// <summary>
		/// If grouping exists with grpID, then sets that grouping's grouping index to grpIndex.
		/// </summary>
		public void SetGroupingIndex(int grpID, int grpIndex)
		{
			// Unknown groupings are ignored here, unlike the SetTotal overloads which add them.
			if (_list.ContainsKey(grpID))
				_list[grpID]._index = grpIndex;
		}

		/// <summary>
		/// Returns the ID of the grouping with the grouping index specified 
		/// by the index parameter, or 0 if there is none.
		/// </summary>
		public int GetGrpID(int index)
		{
			int cnt = _list.Count;

			// Linear search; if indexes repeat, the grouping with the lowest ID wins. A zero
			// result is indistinguishable from a grouping whose ID is 0.
			for (int i = 0; i < cnt; ++i)
			{
				ReadOnlyList<int> keys = _list.Keys;
				QuickLookupGrp grp = _list[keys[i]];
				if (grp.Index == index)
					return keys[i];
			}
			return 0;
		}

		/// <summary>
		/// Sets the quantity total indicated by the amt parameter for a grouping 
		/// indicated by the grpID parameter.
		/// </summary>
		public void SetTotal(int grpID, double amt)
		{
			if (_list.ContainsKey(grpID))
			{
				_list[grpID].Total = amt;
			}
			else
			{
				var Grp = new QuickLookupGrp();
				Grp.Total = amt;
				_list.Add(grpID, Grp);
			}
		}

		/// <summary>
		/// Sets the grouping index of the grouping with grpID to grpIndex, 
		/// adding the grouping if it does not exist.
		/// </summary>
		public void SetTotal(int grpID, int grpIndex)
		{
			if (_list.ContainsKey(grpID))
			{
				_list[grpID].Index = grpIndex;
			}
			else
			{
				var Grp = new QuickLookupGrp();
				Grp.Index = grpIndex;
				_list.Add(grpID, Grp);
			}
		}

		/// <summary>
		/// Increases the quantity total by the increase parameter for a grouping 
		/// indicated by the grpID parameter.
		/// </summary>
		public void IncreaseTotal(int grpID, double increase)
		{
			// A missing grouping starts at the increase, so the first call acts as a set.
			if (_list.ContainsKey(grpID))
			{
				_list[grpID].Total += increase;
			}
			else
			{
				var grp = new QuickLookupGrp();
				grp.Total = increase;
				_list.Add(grpID, grp);
			}
		}
	}
}
