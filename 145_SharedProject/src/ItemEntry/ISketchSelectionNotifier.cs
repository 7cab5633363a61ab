using System.Collections.Generic;
using Shared.Data;
using Jalterel.Core.Collections;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// An interface representing the notification signals emited by the sketch canvas
    /// in cases of selection.
    /// </summary>
    public interface ISketchSelectionNotifier
        : IAddedItemsManager,
           IItemsEntryNotifier,
           ISelectedGroupsNotifier,
           IAddedItemsNotifier
    {
        /// <summary>
        /// Lets the canvas signal the currently selected groups.
        /// </summary>
        /// <param name="selections">An IList of any and all selected group ids</param>
        void UpdateSelectedGroups(List<int> selections);
    }
}
