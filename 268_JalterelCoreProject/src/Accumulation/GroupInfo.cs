/*
 * Holds two RoomInfo totals for one grouping. RoomTotals is replaced on each SetRoomTotals call,
 * while GroupTotals keeps adding every RoomInfo passed in.
 */
namespace Jalterel.Core.Project.Accumulation
{
    public class GroupInfo
    {
        private int _id;
        RoomInfo _roomTotals = new RoomInfo();
        RoomInfo _groupTotals = new RoomInfo();
        public GroupInfo(int id)
        {
            ID = id;
        }

        public void SetRoomTotals(RoomInfo totals)
        {
            // A new RoomInfo is built from the argument, so the last call wins and the stored
            // totals are not the caller's object.
            _roomTotals = new RoomInfo(totals);
        }

        public void AddToGroupTotals(RoomInfo totals)
        {
            _groupTotals.Add(totals);
        }

        private int ID
        {
            set
            {
                _id = value;
            }
        }

        public RoomInfo RoomTotals
        {
            get
            {
                return _roomTotals;
            }
        }

        public RoomInfo GroupTotals
        {
            get
            {
                return _groupTotals;
            }

        }
    }
}
