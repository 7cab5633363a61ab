/*
 * Deletes a mix of level groups, folder groups and ordinary groups from an estimate. Each kind
 * goes through the workspace controller or the estimate data. DeleteItemsGroups splits the input
 * into levels and other groups. When all levels are being removed, it empties the main level (or
 * the first level) and renames it, so one level remains. Deletion through the controller acts on
 * the current level, so each step first moves the list model to the right level.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Data;
using Shared.Res;
using Sketch.Interface;
using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    public class DeleteItemsGroupModel
    {
        private readonly ItemsEntryListModel _model;
        private readonly IProjectModel _projectModel;

        public DeleteItemsGroupModel(ItemsEntryListModel model, IProjectModel projectModel)
        {
            _model = model;
            _projectModel = projectModel;
        }

        /// <summary>
        /// For each level, the current level is first set from the group's ParentLevelGroupCode,
        /// because HandleLevelDelete acts on the current level.
        /// </summary>
        private void DeleteLevels(List<ItemsGroup> levels)
        {
            levels.ForEach(level =>
            {
                _model.SetCurrentLevel(level.ParentLevelGroupCode);
                _projectModel.WorkspaceController.HandleLevelDelete();
            });
        }

        /// <summary>
        /// Non-folder groups are batched by parent level: each batch is selected on its level and a
        /// sketch message is sent. Folders are then removed one by one from the estimate data by
        /// id.
        /// </summary>
        private void DeleteGroups(List<ItemsGroup> groups)
        {
            var parentGroups = groups.Where(x => !x.IsFolder).GroupBy(x => x.ParentLevelGroupCode);

            foreach (var parentGroup in parentGroups)
            {
                _model.SetCurrentLevel(parentGroup.Key);
                _projectModel.WorkspaceController.SelectGroups(parentGroup.Select(x => (uint) x.GroupId).ToList());
                _projectModel.WorkspaceController.SendSketchMessage((Sketch.Interface.MESSAGE_ID)60042);
            }

            foreach (var group in groups.Where(x => x.IsFolder))
            {
                _projectModel.EstimateData.DeleteGroup(group.GroupId);
            }
        }

        /// <summary>
        /// With deletingAllLevels, the main level (or the first one if none is marked main) keeps
        /// its place. Its items and subgroups are deleted and its info is reset, and it is removed
        /// from the list so DeleteLevels leaves it in place.
        /// </summary>
        public void DeleteItemsGroups(IEnumerable<ItemsGroup> itemsGroups, bool deletingAllLevels = false)
        {
            var levels = itemsGroups.Where(group => group.IsLevel).ToList();
            var nonLevelGroups = itemsGroups.Except(levels).ToList();

            if (levels.Any())
            {
                if (deletingAllLevels)
                {
                    var mainLevel = levels.FirstOrDefault(level => level.IsMainLevel) ?? levels.First();

                    _model.DeleteItems(mainLevel.ItemsList.OfType<TransferItemDoc>());
                    DeleteGroups(mainLevel.SubGroups);

                    ResetRemainingLevelInfo(mainLevel);
                    levels.Remove(mainLevel);
                }

                DeleteLevels(levels);
            }

            if (nonLevelGroups.Any())
            {
                DeleteGroups(nonLevelGroups);
            }
        }

        //LevelGroupDelete will leave us with a mainLevel. We need to reset the name, code and elevation for it. 
        private void ResetRemainingLevelInfo(ItemsGroup levelGroup)
        {
            var levelPropData = _projectModel.WorkspaceModel.GetLevelPropData(_projectModel.WorkspaceController.CurrentSketchDocIndex);

            // Matched on the level's existing code, before the code is overwritten below.
            var mainLevel = levelPropData.FirstOrDefault(l => l.Code == levelGroup.Code);
            if (mainLevel != null)
            {
                mainLevel.Name      = RS.MAIN_LEVEL;
                mainLevel.Code      = "MAIN_LEVEL";
                // The default floor elevation depends on whether the estimate is metric.
                mainLevel.Elevation = DimDefs.GetDimDef(_projectModel.EstimateData.EstimateDoc.Info.IsMetric).DefaultFloorElevation;
                _projectModel.WorkspaceController.UpdateLevelsWithLevelPropData(levelPropData);
            }
        }
    }
}
