/*
 * Holds two RoomInfo totals for one group ID: a room total that SetRoomTotals replaces whole, and
 * a group total that AddToGroupTotals adds to. Copying from a peer builds new RoomInfo objects
 * from the peer's totals.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Accumulation
{
  public class GroupInfo
  {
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
      // A null peer leaves ID and both totals untouched.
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

    public RoomInfo RoomTotals
    {
      get { return _roomTotals; }
    }

    public RoomInfo GroupTotals
    {
      get { return _groupTotals; }
    }

    RoomInfo _roomTotals = new RoomInfo();
    RoomInfo _groupTotals = new RoomInfo();
  }
}
