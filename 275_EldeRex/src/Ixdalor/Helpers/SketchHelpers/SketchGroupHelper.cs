/*
 * Carries out group delete and duplicate actions by handing the item list, grouping, project and
 * add-item models given at construction to short-lived command models. A static helper also looks
 * up a sketch group by ID in the current sketch document.
 */
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.UI.Logic;
using Shared.Data;
using Shared.Project;
using Shared.Project.ItemEntry;

namespace Ixdalor.Helpers.SketchHelpers
{
    public class SketchGroupHelper : ISketchGroupHelper
    {
        private readonly ItemsEntryListModel _itemsEntryListModel;
        private readonly ItemsEntryGroupingModel _itemsEntryGroupingModel;
        private readonly IProjectModel _projectModel;
        private readonly AddItemModel _addItemModel;

        public SketchGroupHelper(ItemsEntryListModel itemModel, ItemsEntryGroupingModel itemsEntryGroupingModel, IProjectModel projectModel, AddItemModel addItemModel)
        {
            _itemsEntryListModel = itemModel;
            _itemsEntryGroupingModel = itemsEntryGroupingModel;
            _projectModel = projectModel;
            _addItemModel = addItemModel;
        }

        /// <summary>
        /// Reads the current sketch document index from the controller and searches only that
        /// document, so a group in another sketch document is not found.
        /// </summary>
        public static Group GetGroupById(int id, WorkspaceController workspaceController, WorkspaceModel workspaceModel)
        {
            int currentSketchDocIndex = workspaceController.CurrentSketchDocIndex;
            return workspaceModel.AppDoc.GetWrapDoc(currentSketchDocIndex).SktDoc.GetGroupByGrpID(id);
        }

        /// <summary>
        /// After the delete, the group selection is cleared and the estimate items are saved, so
        /// this call persists the deletion. DuplicateGroup does not save.
        /// </summary>
        public void DeleteGroup(ItemsGroup group)
        {
            DeleteItemsGroupModel deleteGroupModel 
                = new DeleteItemsGroupModel(_itemsEntryListModel, _itemsEntryGroupingModel, _projectModel);
            deleteGroupModel.DeleteItemsGroups(new[] { group });
            _itemsEntryListModel.SetSelectedGroups(new List<int>(), true);
            _itemsEntryListModel.SaveEstimateItems();
        }

        public void DuplicateGroup(ItemsGroup group)
        {
            DuplicateGroupModel duplicateGroupModel 
                = new DuplicateGroupModel(_itemsEntryListModel, _projectModel, _addItemModel);
            duplicateGroupModel.DuplicateGroup(group);
        }
    }
}
