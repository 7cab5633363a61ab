/*
 * Keeps GroupInfo entries sorted by group ID and creates an entry the first time an ID is used, so
 * callers can set room totals or add to group totals without checking that the ID exists. Copying
 * from another list builds a new GroupInfo for each key.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Accumulation
{
  /// <summary>
  /// Essentially a IDictionary&lt;int, GroupInfo&gt;
  /// </summary>
  public class GroupList : SysSortedList<int, GroupInfo>
  {
    public GroupList() : base() { }
    public GroupList(GroupList peer) : base()
    {
      Add(peer);
    }

    public void Assign(GroupList peer)
    {
      Clear();
      Add(peer);
    }

    #region Public methods

    /// <summary>
    /// Keys already present are skipped, so existing entries are kept. Keys[i] and Values[i] are
    /// read at the same index, which pairs each key with its value in the sorted list.
    /// </summary>
    private void Add(GroupList peer)
    {
      int count = peer.Count;
      for (int i = 0; i < count; i++)
      {
        int key = peer.Keys[i];
        GroupInfo info = peer.Values[i];
        GroupInfo foundValue;
        if (!TryGetValue(key, out foundValue))
        {
          GroupInfo newInfo = new GroupInfo(info);
          this[key] = newInfo;
        }
      }
    }

    public void SetRoomTotals(int grpID, RoomInfo totals)
    {
      GroupInfo foundValue;
      if (TryGetValue(grpID, out foundValue))
      {
        foundValue.SetRoomTotals(totals);
      }
      else
      {
        GroupInfo newInfo = new GroupInfo(grpID);
        newInfo.SetRoomTotals(totals);
        this[grpID] = newInfo;
      }
    }

    public void AddToGroupTotals(int grpID, RoomInfo totals)
    {
      GroupInfo foundValue;
      if (TryGetValue(grpID, out foundValue))
      {
        foundValue.AddToGroupTotals(totals);
      }
      else
      {
        GroupInfo newInfo = new GroupInfo(grpID);
        newInfo.AddToGroupTotals(totals);
        this[grpID] = newInfo;
      }
    }

    #endregion
  }
}
