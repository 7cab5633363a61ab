/*
 * Adds sketch groups to the estimate in two ways: as a dimensioned group created as a room on the
 * workspace's current level, or as a non-dimensioned group attached directly under a parent group
 * in the estimate data. Both paths first make the requested name unique among the parent's child
 * groups. Both then refresh the workspace and raise the groupings notification once the group
 * exists. A third method edits an existing non-dimensioned group's code and name.
 */
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;
using System;
using System.Linq;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Core.Sys;

namespace Shared.Project.SketchDimensioning
{
    public class AddGroupHelper
    {
        WorkspaceController _workspaceController;
        EstData _estData;

        public AddGroupHelper(WorkspaceController controller, EstData estData)
        {
            _workspaceController = controller;
            _estData = estData;
        }

        /// <summary>
        /// Callers fill in defaults through getDefaultValues before the name is checked, so the
        /// uniqueness test sees the caller's chosen name. groupName returns that final name even
        /// when AddPrim fails.
        /// </summary>
        public Result AddDimensionedGroup(Action<AutoAddPrimitive> getDefaultValues, Action saveGroupingType, out string groupName)
        {
            var curLevel = _workspaceController.GetCurrentLevel();

            // Auto add the new room.
            AutoAddPrimitive autoaddprimitive = new AutoAddPrimitive(_workspaceController.GetDoc(), curLevel);

            getDefaultValues(autoaddprimitive);

            IGroupingDoc gd = _estData.EstimateDoc.GetAllGroups().Where(group => group.ID == curLevel.GrpID).FirstOrDefault();

            autoaddprimitive.DispName = GetUniqueGroupNameWithinParent(gd, autoaddprimitive.DispName);
            groupName = autoaddprimitive.DispName;

            Result result = autoaddprimitive.AddPrim();
            var grpId = autoaddprimitive.AddedGrpID;

            // update grouping type
            {
                // The new room is found by the group ID that AddPrim reported and stays selected
                // only while saveGroupingType runs, so the callback acts on that room.
                // saveGroupingType still runs when no room is found.
                Rooms rooms = new Rooms();
                _workspaceController.GetCurrentLevel().GetRooms(rooms, true);
                Room room = rooms.FirstOrDefault(item => item.GrpID == grpId);
                if (room != null)
                {
                    _workspaceController.AddSelection(room);
                }

                saveGroupingType();

                if (room != null)
                {
                    _workspaceController.RemoveSelection(room);
                }
            }

            // Only a successful add refreshes the view and notifies listeners.
            if (result.Code == ResultCodes.OK)
            {
                NotifyController();
            }

            return result;
        }

        public Ixrerio.Data.ProjDoc.GroupingDoc AddNonDimensionedGroup(int parentGroupId, string groupName)
        {
            var iGroupingDocs = _estData.EstimateDoc.GetAllGroups();

            IGroupingDoc gd = iGroupingDocs.Where(group => group.ID == parentGroupId).FirstOrDefault();
            groupName = GetUniqueGroupNameWithinParent(gd, groupName);

            // Code is built from the display form of the name and Desc from its stored form, each
            // trimmed. The ID is the next free group ID in the estimate.
            GroupingDoc newGroup = new GroupingDoc
            {
                Code = SketchClient.GetValidCodeFromName(_workspaceController.IHost.TranslateGroupNameToDisplay(groupName)).Trim(),
                Desc = _workspaceController.IHost.TranslateGroupNameFromDisplay(groupName).Trim(),
                ID = _estData.EstimateDoc.GetNextAvailGrpID()
            };
            _estData.AttachGroup(gd, newGroup);
            NotifyController();
            return newGroup;
        }

        public void UpdateNonDimensionedGroup(int groupId, string groupCode, string groupName)
        {
            bool ok;
            // The ok flag from ModifyGrp is discarded, and the grouping type passed is always
            // Unknown.
            _estData.ModifyGrp(groupId, groupCode, groupName, Core.Data.Estimation.GroupingType.Unknown, out ok);
        }

        /// <summary>
        /// A name that no sibling uses as Desc is returned unchanged. Otherwise trailing digits are
        /// stripped and MakeUnique works from that base, accepting only candidates that no sibling
        /// uses and that are at least as long as the original. For a taken "Room2" the base is
        /// "Room", and "Room" itself is rejected as four characters against five.
        /// </summary>
        private string GetUniqueGroupNameWithinParent(IGroupingDoc parentGroup, string defaultGroupName)
        {
            if (!parentGroup.GroupingItems.Any(group => group.Desc == defaultGroupName))
            {
                return defaultGroupName;
            }

            return Core.Sys.Uniquify.MakeUnique(defaultGroupName.TrimEnd(new[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' }), 12, "", (string groupName) =>
            {
                return !parentGroup.GroupingItems.Any(group => group.Desc == groupName) && groupName.Length >= defaultGroupName.Length;
            });
        }

        /// <summary>
        /// Called by both add methods, and only after a group has been added.
        /// </summary>
        private void NotifyController()
        {
            // Zoom Extents
            _workspaceController.ZoomExtents();

            // Refresh Primitives.
            _workspaceController.RefreshSelectPrim();

            // Send message to update.
            _workspaceController.SendUINotification(UINotification.GROUPINGS);

            _workspaceController.SendSketchMessage(MESSAGE_ID.SKETCH_TYPE_ADDED);
        }
    }
}
