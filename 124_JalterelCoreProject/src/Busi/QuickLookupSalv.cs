/*
 * Holds a salvage amount per item ID and a running Total. Add, Remove and Set change Total by the
 * amount stored for that item, so Total equals the sum of the listed amounts as long as each call
 * succeeds.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Busi
{
    public class QuickLookupSalv
    {
        private SysSortedList<int, double> _list = new SysSortedList<int, double>();

        public QuickLookupSalv()
        {
        }

        public QuickLookupSalv(QuickLookupSalv peer)
        {
            _list = new SysSortedList<int, double>(peer._list);
            Total = peer.Total;
        }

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
            // The stored amount is subtracted before the entry is removed, while it can still be
            // read.
            Total -= _list[itemID];
            _list.Remove(itemID);
        }

        public void SetSalvage(int itemID, double salvage)
        {
            Total -= _list[itemID];
            _list[itemID] = salvage;
            Total += salvage;
        }
    }
}
