/*
 * Stores a salvage amount per item ID and updates the running Total on every add, remove and set,
 * so the total is never summed afresh.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Busi
{
	public class QuickLookupSalv
	{
		private SysSortedList<int, double> _list = new SysSortedList<int, double>();

		public double Total { get; private set; }

		public void AddSalvage(int itemID, double salvage)
		{
			_list.Add(itemID, salvage);
			Total += salvage;
		}

		public bool Contains(int itemID)
		{
			return _list.ContainsKey(itemID);
		}

		public void RemoveSalvage(int itemID)
		{
			Total -= _list[itemID];
			_list.Remove(itemID);
		}

		public void SetSalvage(int itemID, double salvage)
		{
			// The old amount is taken out before the new one is stored, so Total changes by the
			// difference.
			Total -= _list[itemID];
			_list[itemID] = salvage;
			Total += salvage;
		}
	}
}
