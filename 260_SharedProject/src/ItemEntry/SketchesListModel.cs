/*
 * Drives a list of sketch rows shown either as the subgroups of GroupingModel.CurrentGroup or,
 * when GroupingModel is null, as the workspace's SketchDocs one to one. A view index becomes a
 * sketch document index by counting only the rows flagged as sketches. Moves and deletes first
 * change the group tree in the estimate and rebuild it, then reorder or remove the matching
 * documents in AppDoc. After each change the controller's current index and AppDoc.CurrDocIndex
 * are set to the same value.
 */
using Sketch.UI.Logic;
using Shared.Data;
using System;
using Ixrerio.Busi.Transfer;
using Shared.Util;
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Ixrerio.Data.ProjDoc;
using Sketch.Busi;
using System.Linq;

namespace Shared.Project.ItemEntry
{
    public class SketchesListModel
    {
        readonly WorkspaceController _workspaceController;
        readonly WorkspaceModel _model;

        public ItemsEntryGroupingModel GroupingModel { get; set; }
        public ItemsGroup SelectedGroup { get; set; }

        /// <summary>
        /// Without grouping, there is one row per sketch document.
        /// </summary>
        public int NumberOfGroups => GroupingModel?.CurrentGroup.SubGroups.Count ?? _model.SketchDocs.Count;

        /// <summary>
        /// Locates the controller's active sketch among SketchDocs by matching Code.
        /// </summary>
        public int SelectedSketchDocIndex => _model.SketchDocs.FindIndex(doc => ((Sketch.Busi.Dimensioned)_workspaceController.SktDoc).Code == doc.Code);

        public SketchesListModel(WorkspaceModel workspaceModel, Sketch.UI.Logic.WorkspaceController workspaceController)
        {
            _model = workspaceModel;
            _workspaceController = workspaceController;
        }

        public SketchesListModel(WorkspaceModel workspaceModel, Sketch.UI.Logic.WorkspaceController workspaceController, ItemsEntryGroupingModel groupingModel, ItemsGroup selectedGroup) : this(workspaceModel, workspaceController)
        {
            GroupingModel = groupingModel;
            SelectedGroup = selectedGroup;
        }

        /// <summary>
        /// A non-sketch row never counts. For example, with subgroups [sketch, note, sketch], index
        /// 0 gives false because two sketch rows exist.
        /// </summary>
        public bool IsGroupAtIndexTheOnlySketch(int index)
        {
            ItemsGroup group = GroupingModel?.CurrentGroup.SubGroups[index];
            // The -1 fallback only occurs without grouping, where group is null and the first
            // branch decides.
            int numberOfSketchGroups = GroupingModel?.CurrentGroup.SubGroups.Where(IsGroupSketch).Count() ?? -1;
            return group == null && NumberOfGroups <= 1 ||
                group != null && IsGroupSketch(group) && numberOfSketchGroups <= 1;
        }

        /// <summary>
        /// Refuses to remove the last sketch and reports no selection change. Otherwise a
        /// non-sketch row is removed from the tree only, while a sketch row also loses its
        /// document. If the removed row was selected, selection moves to the first sketch.
        /// </summary>
        public void Delete(int index, out bool changeSelectedGroup)
        {
            if (IsGroupAtIndexTheOnlySketch(index))
            {
                changeSelectedGroup = false;
                return;
            }

            ItemsGroup oldGroup = GroupingModel?.CurrentGroup.SubGroups[index];
            changeSelectedGroup = (oldGroup == null && SelectedSketchDocIndex == index) ||
                                  (oldGroup != null && SelectedGroup.GroupId == oldGroup.GroupId);

            // This must run before the group is deleted, because the deletion and the tree rebuild
            // change the rows the index is counted from.
            int sketchDocIndex = GetSketchDocIndex(index);

            DeleteGroupAtIndex(index);

            if (oldGroup == null || IsGroupSketch(oldGroup))
            {
                DeletbrimeRelAtIndex(sketchDocIndex);
            }

            if (changeSelectedGroup)
            {
                ChangeToFirstSketch();
            }
        }

        /// <summary>
        /// With grouping, the group is moved in the estimate first. The method stops there if the
        /// row is not a sketch or if its position among sketches is unchanged, for example when it
        /// only passes note rows. Without grouping, the estimate group is moved, and then the
        /// documents are shifted.
        /// </summary>
        public void MovbrimeRelListGroup(int fromViewIndex, int toViewIndex)
        {
            // Both indexes are read before the tree is rebuilt. A target row that is not a sketch
            // gives -1 and is corrected from the mapping below.
            int fromSketchDocIndex = GetSketchDocIndex(fromViewIndex);
            int toSketchDocIndex = GetSketchDocIndex(toViewIndex);

            if (GroupingModel != null)
            {
                var group = MoveGroup(fromViewIndex, toViewIndex);
                if (!IsGroupSketch(group) || toSketchDocIndex == fromSketchDocIndex)
                {
                    return;
                }

                List<int> mapping = GetIndexMapping(fromViewIndex, toViewIndex);
                toSketchDocIndex = mapping[toViewIndex];
            }
            else
            {
                MovbrimeRelGroup(fromSketchDocIndex, toSketchDocIndex);
            }

            // The document is shifted by adjacent swaps. For example, a move from 3 to 1 swaps
            // (3,2) and then (2,1), so the documents in between move up by one.
            if (fromSketchDocIndex > toSketchDocIndex)
            {
                //Move to lower index
                for ( int i = fromSketchDocIndex; i > toSketchDocIndex; --i)
                {
                    _model.AppDoc.SwapDocs(i, i-1);
                }
            }
            else if (fromSketchDocIndex < toSketchDocIndex)
            {
                //Move to higher index
                for (int i = fromSketchDocIndex; i < toSketchDocIndex; ++i)
                {
                    _model.AppDoc.SwapDocs(i, i+1);
                }
            }

            // The active index is looked up again by Code because the swaps may have moved the
            // active document.
            _workspaceController.CurrentSketchDocIndex = SelectedSketchDocIndex;
            _model.AppDoc.CurrDocIndex = SelectedSketchDocIndex;
        }

        public void OnSketchAdded(int groupId)
        {
            // The tree is rebuilt so the new group appears before it is selected by id. Without
            // grouping, SelectedGroup becomes null.
            GroupingModel?.RebuildFullTree();
            SelectedGroup = GroupingModel?.CurrentGroup.SubGroups.Find(group => group.GroupId == groupId);
        }

        /// <summary>
        /// Gives each row the sketch document index it corresponds to. When moving down, a count
        /// running from -1 gives a non-sketch row the index of the sketch before it, so [sketch,
        /// note, sketch] maps to [0,0,1]. When moving up, a count falling from the total, walked
        /// from the end, gives it the index of the sketch after it, so the same rows map to
        /// [0,1,1].
        /// </summary>
        List<int> GetIndexMapping(int fromViewIndex, int toViewIndex)
        {
            if (toViewIndex > fromViewIndex)
            {
                var previousIndexMapping = -1;
                return GroupingModel.CurrentGroup.SubGroups.Select((group, index) =>
                {
                    var newMapping = previousIndexMapping + (IsGroupSketch(group) ? 1 : 0);
                    previousIndexMapping = newMapping;
                    return newMapping;
                }).ToList();
            }
            else
            {
                var groupsReversed = new List<ItemsGroup>(GroupingModel.CurrentGroup.SubGroups);
                var previousIndexMapping = groupsReversed.Where(IsGroupSketch).Count();
                groupsReversed.Reverse();

                return groupsReversed.Select((group, index) =>
                {
                    var newMapping = previousIndexMapping + (IsGroupSketch(group) ? -1 : 0);
                    previousIndexMapping = newMapping;
                    return newMapping;
                })
                .Reverse().ToList();
            }
        }

        /// <summary>
        /// Finds the estimate groups behind both documents by GrpID. It then moves the source group
        /// within the parent of the source group, passing the target group's id as the position
        /// argument.
        /// </summary>
        void MovbrimeRelGroup(int fromIndex, int toIndex)
        {
            WrapDocument fromGroup = _model.GetWrapDoc(fromIndex);
            WrapDocument toGroup = _model.GetWrapDoc(toIndex);

            ((ProjectDoc)_model.Estimate.EstimateDoc).Get(((Group)fromGroup.SktDoc).GrpID, out IGroupingDoc fromProjDoc);
            ((ProjectDoc)_model.Estimate.EstimateDoc).Get(((Group)toGroup.SktDoc).GrpID, out IGroupingDoc toProjDoc);
            _model.Estimate.EstimateDoc.GetParentOfGroupingDoc(fromProjDoc, out IGroupingDoc toParentProjDoc);

            _model.Estimate.MoveGroup(fromProjDoc.ID, toParentProjDoc.ID, toProjDoc.ID, out _);
        }

        ItemsGroup MoveGroup(int fromViewIndex, int toViewIndex)
        {
            // The position argument is the row just before the destination. For a move up this is
            // toViewIndex - 1. For a move down it is toViewIndex itself, because the later rows
            // shift up once the moving row leaves. For example, 3 to 1 gives row 0, 1 to 3 gives
            // row 3, and 3 to 0 gives -1, which is sent as 0.
            int adjustedIndexForBelow = toViewIndex < fromViewIndex ? toViewIndex - 1 : toViewIndex;

            var listGroup = GroupingModel.CurrentGroup;
            var movingGroup = listGroup.SubGroups[fromViewIndex];
            var belowGroup = adjustedIndexForBelow >= 0 ? listGroup.SubGroups[adjustedIndexForBelow] : null;

            //Move group in core
            if (_model.Estimate.MoveGroup(movingGroup.GroupId, listGroup.GroupId, belowGroup?.GroupId ?? 0, out _))
            {
                GroupingModel.RebuildFullTree();
            }
            // The group is returned even when the estimate refuses the move, in which case the
            // tree is not rebuilt.
            return movingGroup;
        }

        /// <summary>
        /// Gives the row's position among sketch rows, or -1 for a non-sketch row. For example,
        /// with [note, sketch, sketch], index 2 gives 1.
        /// </summary>
        int GetSketchDocIndex(int index)
        {
            if (GroupingModel == null)
            {
                return index;
            }

            var group = GroupingModel.CurrentGroup.SubGroups[index];
            if (!IsGroupSketch(group))
            {
                return -1;
            }

            var sketches = GroupingModel.CurrentGroup.SubGroups.Where(IsGroupSketch).ToList();
            return sketches.FindIndex(g => g.GroupId == group.GroupId);
        }

        void DeleteGroupAtIndex(int index)
        {
            // Without grouping there is no tree to change, and the document removal alone deletes
            // the sketch.
            if (GroupingModel == null)
            {
                return;
            }

            ItemsGroup oldGroup = GroupingModel?.CurrentGroup.SubGroups[index];
            var currentGroup = SelectedGroup.GroupId;
            var groupOfRemovedSketch = oldGroup.GroupId;

            if (_model.Estimate.DeleteGroup(oldGroup.GroupId, false))
            {
                GroupingModel.RebuildFullTree();
            }
        }

        /// <summary>
        /// If the active document comes after the removed one, its index drops by one (active 3,
        /// delete 1 gives 2). DeleteFromSketch is set only around the removal and is cleared before
        /// saving. The controller and AppDoc are then both pointed at the adjusted index.
        /// </summary>
        void DeletbrimeRelAtIndex(int index)
        {
            int selectedIndex = SelectedSketchDocIndex;
            selectedIndex -= selectedIndex > index ? 1 : 0;
            WrapDocument oldDoc = _model.GetWrapDoc(index);
            _model.AppDoc.Host.DeleteFromSketch = true;
            _model.RemoveDocAndChildrenFromGrouping((Group)oldDoc.SktDoc);
            _model.AppDoc.RemoveDoc(index);
            _model.AppDoc.Host.DeleteFromSketch = false;
            _model.AppDoc.Host.SaveEstimate();

            _workspaceController.SendUINotification(UINotification.SketchGroupListModified);
            _workspaceController.SendUINotification(UINotification.ActivbrimeRelDocChanged, selectedIndex);
            _workspaceController.WrapDoc = _model.GetWrapDoc(selectedIndex);
            _workspaceController.CurrentSketchDocIndex = selectedIndex;
            _model.AppDoc.CurrDocIndex = selectedIndex;
        }

        /// <summary>
        /// Sketch rows map in order onto documents, so index 0 is the document of the first sketch
        /// row.
        /// </summary>
        void ChangeToFirstSketch()
        {
            SelectedGroup = GroupingModel?.CurrentGroup.SubGroups.First(IsGroupSketch);
            int selectedIndex = 0;

            _workspaceController.SendUINotification(UINotification.ActivbrimeRelDocChanged, selectedIndex);
            _workspaceController.WrapDoc = _model.GetWrapDoc(selectedIndex);
            _workspaceController.CurrentSketchDocIndex = selectedIndex;
            _model.AppDoc.CurrDocIndex = selectedIndex;
        }

        bool IsGroupSketch(ItemsGroup group) => group.IsSketchDoc;
    }
}
