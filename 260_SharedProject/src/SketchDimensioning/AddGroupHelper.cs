/*
 * Adds and updates estimate groups for the sketch, either through an add primitive on the current
 * level or directly under a given parent group. New names are checked against the Desc of the
 * parent's existing child groups and reworked when they clash. Both helpers share the workspace
 * controller and estimate data passed to the constructor. After a successful change,
 * NotifyController refreshes the workspace and starts a recalculation.
 */
using System;
using System.Linq;
using Sketch.Busi;
using Sketch.UI.Logic;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;

namespace Shared.Project.SketchDimensioning
{
    public class AddGroupHelper
    {
        public AddGroupHelper(WorkspaceController controller, EstData estData)
        {
            _workspaceController = controller;
            _estData = estData;
        }

        /// <summary>
        /// The callback runs first, so anything it sets is in place before the controller's dialog
        /// update and the refresh that follows.
        /// </summary>
        public void UpdateDimensionedGroup(AutoAddPrimitiveUpdateExisting prim, Action getUpdatedValues)
        {
            getUpdatedValues.Invoke();
            _workspaceController.DimensionedDialogUpdate(prim);
            NotifyController();
        }

        /// <summary>
        /// Adds the dimensioned room, stair or roof on the current level (the other version's form): its name is
        /// made unique within the level's group, the grouping type is saved with the new room selected, and the
        /// workspace is refreshed when the add succeeds.
        /// </summary>
        public Sketch.Sys.Result AddDimensionedGroup(Action<AutoAddPrimitive> getDefaultValues, Action saveGroupingType, out string groupName)
        {
            var curLevel = _workspaceController.GetCurrentLevel();
            var autoaddprimitive = new AutoAddPrimitive(_workspaceController.GetDoc(), curLevel);
            getDefaultValues(autoaddprimitive);

            // The current level's group is the parent, so the new name only has to differ from
            // that level's other groups.
            _estData.Get(curLevel.GrpID, out GroupingDoc parentGroup);
            autoaddprimitive.DispName = GetUniqueGroupNameWithinParent(parentGroup, autoaddprimitive.DispName);
            groupName = autoaddprimitive.DispName;

            var result = autoaddprimitive.AddPrim();
            var grpId = autoaddprimitive.AddedGrpID;
            // The level is read again after the add, and the room is matched on the new group's
            // ID. It may be absent, for example when the add failed.
            Room room = _workspaceController.GetCurrentLevel().GetRooms(true).FirstOrDefault(item => item.GrpID == grpId);
            if (room != null)
            {
                _workspaceController.AddSelection(room);
            }
            // This runs whether or not a room was found, and the temporary selection is dropped
            // right afterwards.
            saveGroupingType();
            if (room != null)
            {
                _workspaceController.RemoveSelection(room);
            }

            // Any code other than RC_OK returns without refreshing the workspace.
            if (result.Code == Sketch.Sys.ResultCodes.RC_OK)
            {
                NotifyController();
            }
            return result;
        }

        public GroupingDoc AddNonDimensionedGroup(int parentGroupId, string groupName,
            Core.Data.Estimation.GroupingType groupingType = Core.Data.Estimation.GroupingType.Unknown)
        {
            // If no group matches parentGroupId, Get still hands back a new, unattached doc.
            _estData.Get(parentGroupId, out GroupingDoc parentGroup);
            // The code is built from the name's display form, while Desc keeps the stored form.
            // Both are trimmed.
            groupName = GetUniqueGroupNameWithinParent(parentGroup, groupName);
            var groupingDoc = new GroupingDoc
            {
                Code = SketchClient.GetValidCodeFromName(_estData.SketchHost.TranslateGroupNameToDisplay(groupName)).Trim(),
                Desc = _estData.SketchHost.TranslateGroupNameFromDisplay(groupName).Trim(),
                ID = _estData.EstimateDoc.GetNextAvailGrpID(true),
                Type = groupingType
            };
            _estData.AttachGroup(parentGroup, groupingDoc);
            _estData.ProjectAuditTrail(Ixrerio.Data.ProjDoc.AuditType.GROUP_ADD, groupingDoc.Type.ToString());
            // NotifyController is skipped when no controller was supplied.
            if (_workspaceController != null)
            {
                NotifyController();
            }

            return groupingDoc;
        }

        public void UpdateNonDimensionedGroup(int groupId, string groupCode, string groupName)
        {
            bool force;
            // The force flag is discarded, and the type is always passed as Unknown.
            _estData.ModifyGrp(groupId, groupCode, groupName, Core.Data.Estimation.GroupingType.Unknown, out force);
        }

        public string GetUniqueGroupNameWithinParent(int parentGroupId, string defaultGroupName)
        {
            _estData.Get(parentGroupId, out GroupingDoc parentGroup);
            return GetUniqueGroupNameWithinParent(parentGroup, defaultGroupName);
        }

        string GetUniqueGroupNameWithinParent(GroupingDoc parentGroup, string defaultGroupName)
        {
            // Matching is an exact, case-sensitive comparison with each child's Desc.
            if (!ChildGroups(parentGroup).Any(group => group.Desc == defaultGroupName))
                return defaultGroupName;

            // Trailing digits are stripped before new candidates are generated. For example, if
            // "Room2" is taken, the base becomes "Room". A candidate must be unused and at least
            // as long as "Room2" (5 characters), so a bare "Room" is rejected.
            return Uniquify.MakeUnique(defaultGroupName.TrimEnd('1', '2', '3', '4', '5', '6', '7', '8', '9', '0'), 12,
                "",
                groupName => !ChildGroups(parentGroup).Any(group => group.Desc == groupName) &&
                             groupName.Length >= defaultGroupName.Length);
        }

        /// <summary>
        /// Runs lazily on each call, so every candidate check sees the current children. Indices
        /// where GetNth fails are skipped.
        /// </summary>
        static System.Collections.Generic.IEnumerable<GroupingDoc> ChildGroups(GroupingDoc parent)
        {
            for (int n = 0; n < parent.Count; n++)
            {
                if (parent.GetNth(n, out GroupingDoc child))
                    yield return child;
            }
        }

        /// <summary>
        /// Zooms, refreshes the selected primitive and notifies the UI, then starts the sketch
        /// calculation last.
        /// </summary>
        void NotifyController()
        {
            _workspaceController.ZoomExtents();
            _workspaceController.RefreshSelectPrim();
            _workspaceController.SendUINotification(UINotification.SKETCH_CHANGED);
            _workspaceController.SendSketchMessage(Sketch.Interface.MESSAGE_ID.SKE_CALC_START);
        }

        void RemoveWorkspaceSelections(Base[] toRemove)
        {
            foreach (var shape in toRemove)
            {
                _workspaceController.RemoveSelection(shape);
            }
        }

        void AddWorkspaceSelections(Base[] toAdd)
        {
            foreach (var shape in toAdd)
            {
                _workspaceController.AddSelection(shape);
            }
        }

        #region Data

        WorkspaceController _workspaceController;
        EstData _estData;

        #endregion
    }
}
