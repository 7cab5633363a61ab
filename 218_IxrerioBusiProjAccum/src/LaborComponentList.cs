/*
 * Keeps labor hours per component ID and merges such lists by adding or subtracting hours key by
 * key. The list maps ID to LaborComponentInfo, and entries already present are changed in place
 * when hours are merged. Entries brought in from another list are created as new objects, so a
 * list and its source never share entries.
 */
using Core.Sys;

namespace Ixrerio.Busi.ProjAccum
{
    public class LaborComponentInfo
    {
        public LaborComponentInfo(int ID, string code, double hours)
        {
            this.ID = ID;
            Code    = code;
            Hours   = hours;
        }
        public LaborComponentInfo(LaborComponentInfo peer)
        {
            Assign(peer);
        }
        public void Assign(LaborComponentInfo peer)
        {
            ID    = peer.ID;
            Code  = peer.Code;
            Hours = peer.Hours;
        }
        public void AddHours(double hours)
        {
            Hours += hours;
        }
        public void SubtractHours(double hours)
        {
            Hours -= hours;
        }
        public int    ID    { get; private set; }
        public string Code  { get; private set; }
        public double Hours { get; private set; }
    }

    public class LaborComponentList : SysSortedList<int, LaborComponentInfo>
    {
        public LaborComponentList()
        {
        }
        /// <summary>
        /// Copies through Add, which creates new entries instead of sharing the peer's.
        /// </summary>
        public LaborComponentList(LaborComponentList peer)
        {
            Add(peer);
        }
        public void Assign(LaborComponentList peer)
        {
            Clear();
            Add(peer);
        }
        public void Add(LaborComponentList peer)
        {
            int peerCount = peer.Count;
            for (int peerIndex = 0; peerIndex < peerCount; ++peerIndex)
            {
                int              peerID   = peer.Keys    [peerIndex];
                LaborComponentInfo peerItem = peer.Values[peerIndex];
                LaborComponentInfo item;
                // An existing entry keeps its code and only gains the peer's hours.
                if (TryGetValue(peerID, out item))
                {
                    item.AddHours(peerItem.Hours);
                }
                else
                {
                    Add(peerItem.ID, peerItem.Code, peerItem.Hours);
                }
            }
        }
        /// <summary>
        /// IDs missing here start at zero hours, so results can go negative: {1: 5h} minus {1: 2h,
        /// 2: 3h} gives {1: 3h, 2: −3h}.
        /// </summary>
        public void Subtract(LaborComponentList peer)
        {
            int peerCount = peer.Count;
            for (int peerIndex = 0; peerIndex < peerCount; ++peerIndex)
            {
                int              peerID   = peer.Keys    [peerIndex];
                LaborComponentInfo peerItem = peer.Values[peerIndex];
                LaborComponentInfo item;
                if (!TryGetValue(peerID, out item))
                {
                    item  = new LaborComponentInfo(peerID, peerItem.Code, 0.0);
                    this[peerID] = item;
                }
                item.SubtractHours(peerItem.Hours);
            }
        }

        /// <summary>
        /// Replaces any entry already stored under ID, so unlike Add(peer) the hours are not
        /// summed.
        /// </summary>
        public void Add(int ID, string code, double hours)
        {
            var newItem = new LaborComponentInfo(ID, code, hours);
            this[ID] = newItem;
        }

        /// <summary>
        /// Totals the hours of every component, negative entries included; an empty list gives 0.
        /// </summary>
        public double CalculateLabCompHrs()
        {
            LaborComponentInfo item;
            double result = 0;
            for (int i = 0; i < Count; ++i)
            {
                item = Values[i];
                result += item.Hours;
            }
            return result;
        }

    }

}
