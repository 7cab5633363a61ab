using System;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Creates an event argument that describes the change in a group.
    /// </summary>
    public class ItemsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// ItemCountChange holds a signed difference, so a negative value means items were removed
        /// from the group.
        /// </summary>
        public ItemsChangedEventArgs(int groupId, int itemCountChange)
        {
            GroupId = groupId;
            ItemCountChange = itemCountChange;
        }

        public int ItemCountChange { get; private set; }
        public int GroupId { get; private set; }
    }
}
