/*
 * A sorted list of GroupInfo keyed by grouping ID. Its two helpers create the entry on first use,
 * so room totals and group totals for a grouping can arrive in any order.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Accumulation
{
    public class GroupList : SysSortedList<int, GroupInfo>
    {
        public GroupList()
            : base()
        { }

        public void SetRoomTotals(int grpID, RoomInfo totals)
        {
            GroupInfo grpInfo;
            if (TryGetValue(grpID, out grpInfo))
            {
                grpInfo.SetRoomTotals(totals);
                return;
            }

            grpInfo = new GroupInfo(grpID);
            grpInfo.SetRoomTotals(totals);
            this[grpID] = grpInfo;
        }

        /// <summary>
        /// Adds onto the grouping's running group totals, so repeated calls with the same ID
        /// accumulate.
        /// </summary>
        public void AddToGroupTotals(int grpID, RoomInfo totals)
        {
            GroupInfo grpInfo;
            if (TryGetValue(grpID, out grpInfo))
            {
                grpInfo.AddToGroupTotals(totals);
                return;
            }

            grpInfo = new GroupInfo(grpID);
            grpInfo.AddToGroupTotals(totals);
            this[grpID] = grpInfo;
        }
    }
}
