// Added for the build (not a file of the original): the notifier that ItemsEntryNotifier implements and
// AddItemModel, ItemsEntryListModel and ItemsEntryGroupingModel are handed, which the tree lacks. Its members
// are the ones those callers use (the added-items and selected-groups signals); 145's ISketchSelectionNotifier
// is the older form of it.

using System.Collections.Generic;

namespace Shared.Project.ItemEntry
{
    public interface IItemsEntryNotifier : IAddedItemsManager, ISelectedGroupsNotifier, IAddedItemsNotifier
    {
        void UpdateSelectedGroups(List<int> selections = null);
    }
}
