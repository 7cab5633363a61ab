/*
 * Keeps GroupInfo entries sorted by group ID. SetRoomTotals and AddToGroupTotals create an entry
 * on first use, so callers never check for one first. Copying through the constructor or Assign
 * builds new GroupInfo objects from the peer's entries rather than storing the peer's instances.
 */
using Core.Sys;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// A sorted list of group totals keyed by group ID
    /// </summary>
    public class GroupList : SysSortedList<int, GroupInfo>
    {
        public GroupList()
        {
        }

        public GroupList(GroupList peer)
        {
            Add(peer);
        }

        public void Assign(GroupList peer)
        {
            Clear();
            Add(peer);
        }

        private void Add(GroupList peer)
        {
            int peerCount = peer.Count;
            for (int peerInx = 0; peerInx < peerCount; peerInx++)
            {
                // Walks the peer by position, pairing Keys and Values at the same index.
                int id = peer.Keys[peerInx];
                GroupInfo group = peer.Values[peerInx];
                GroupInfo thisGroup;
                // An ID already present here keeps its existing entry and the peer's entry is
                // skipped. Assign clears first, so there every peer entry is copied.
                if (!TryGetValue(id, out thisGroup))
                {
                    GroupInfo newGroup = new GroupInfo(group);
                    this[id] = newGroup;
                }
            }
        }

        public void SetRoomTotals(int grpID, RoomInfo totals)
        {
            GroupInfo g;
            if (TryGetValue(grpID, out g))
            {
                g.SetRoomTotals(totals);
            }
            else
            {
                g = new GroupInfo(grpID);
                g.SetRoomTotals(totals);
                this[grpID] = g;
            }
        }

        public void AddToGroupTotals(int grpID, RoomInfo totals)
        {
            GroupInfo g;
            if (TryGetValue(grpID, out g))
            {
                g.AddToGroupTotals(totals);
            }
            else
            {
                g = new GroupInfo(grpID);
                g.AddToGroupTotals(totals);
                this[grpID] = g;
            }
        }
    }
}
