/*
 * Holds two RoomInfo totals for one group ID. SetRoomTotals replaces the room totals with a new
 * RoomInfo built from its argument, while AddToGroupTotals adds into the group totals. Both fields
 * start as new RoomInfo objects, so RoomTotals and GroupTotals never return null.
 */
using Core.Sys;

namespace Ixrerio.Busi.ProjAccum
{
    public class GroupInfo
    {
        [NotNull] private RoomInfo _roomTotals = new RoomInfo();
        [NotNull] private RoomInfo _groupTotals = new RoomInfo();

        public GroupInfo(int id)
        {
            ID = id;
        }

        public GroupInfo(GroupInfo peer)
        {
            Assign(peer);
        }

        public void Assign(GroupInfo peer)
        {
            // A null peer changes nothing. Through the copy constructor, that leaves ID at 0 and
            // both totals as freshly constructed RoomInfo objects.
            if (peer != null)
            {
                ID = peer.ID;
                _roomTotals = new RoomInfo(peer._roomTotals);
                _groupTotals = new RoomInfo(peer._groupTotals);
            }
        }

        public void SetRoomTotals(RoomInfo totals)
        {
            _roomTotals = new RoomInfo(totals);
        }

        public void AddToGroupTotals(RoomInfo totals)
        {
            _groupTotals.Add(totals);
        }

        public int ID { get; private set; }

        [NotNull] public RoomInfo RoomTotals
        {
            get { return _roomTotals; }
        }

        [NotNull] public RoomInfo GroupTotals
        {
            get { return _groupTotals; }
        }
    }
}
