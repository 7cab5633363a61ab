/*
 * Handles UI commands for custom report groups on the exterior level and water mitigation zones on
 * other levels, plus a few view, roof face, image and wall opening helpers. Most handlers take
 * their arguments from an untyped List<object>, check each position's count and type, and silently
 * do nothing when a check fails. Handlers that change the model call AddUndo before any change,
 * then send UINotification messages in a fixed order so the views, toolbars and script side
 * refresh. The group and zone select handlers share one toggle: if any member is unselected, every
 * member is added to the current selection; otherwise the members are removed from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.UI.Logic;

namespace Sketch.UI.Logic
{
	public partial class WorkspaceController : IWorkspaceController, Sketch.Interface.IManualRoofCommitter
	{

        #region Private helper functions

        /// <summary>
        /// Sends only the script reset notification; no model object is changed here.
        /// </summary>
        private void HandleValbenixItemsDelete()
        {
            SendUINotification(UINotification.VALBENIX_ITEMS_RESET_SCRIPTER);
        }

		private void EngineChange3D()
		{
			// When the current edit op is the 3D navigation op, its primitive is reset and the op
			// is reactivated; in any other case only the selection op's primitive is reset.
			if (_currEditOp == _nav3DOp)
			{
                _nav3DOp.ResetPrim();
				_nav3DOp.Activate();
			}
			else
			{
				_currSelOp.ResetPrim();
			}
		}

		// Convert engine constant(60487-60488) to what the engine expects(60014).
		// Also return the PI element type for which the engine constant was used to get message ID.
		private Sketch.Interface.MESSAGE_ID GetPIElementTypeAndUpdateMesssageIfNecessary(Sketch.Interface.MESSAGE_ID message, out string piElementType, out string piElementClass)
		{
			// Both outs start null, so any message other than the two handled returns unchanged
			// with null type and class. Example: 60488 sets "ROOFINGPANEL" and "ROOF" and returns
			// 60014.
			piElementType = null;
			piElementClass = null;
			if ((int)message == 60487) { piElementType = "SKYLIGHT"; piElementClass = "ROOF"; return (Sketch.Interface.MESSAGE_ID)60014; }
			if ((int)message == 60488) { piElementType = "ROOFINGPANEL"; piElementClass = "ROOF"; return (Sketch.Interface.MESSAGE_ID)60014; }
			return message;
		}
        private void ValidateCustomGroupName(List<object> data)
        {
            // The validator's result is appended to the end of the same list, which is how the
            // caller receives it; nothing is appended when the list is empty or its first item is
            // not a string.
            if (data.Count > 0)
            {
                var name = data[0] as String;
                if (name != null)
                {
                    data.Add(Sketch.Busi.Namespace.Validator.ValidateText(name));
                }
            }
        }

        private void AddSelectionToCustomGroup(List<object> data)
        {
            if (data.Count > 0)
            {
                // A null or non-group first item clears the custom group of each selected exterior
                // surface instead of assigning one; selected objects that are not exterior
                // surfaces are skipped.
                var grp = data[0] as Sketch.Busi.CustomReportGroup;
                foreach (var selection in GetSelections())
                {
                    var item = selection.SktObject as Sketch.Busi.ExteriorSurface;
                    if (item != null)
                    {
                        if (grp == null)
                        {
                            item.SetCustomGroup(null);
                        }
                        else
                        {
                            item.SetCustomGroup(grp.Name);
                        }
                    }
                }
                // Once every membership has changed, the grouping processor runs over the whole
                // document, and then the views are invalidated, the group selections refreshed and
                // the script side reset, in that order.
                new Sketch.Busi.UpdateGroupingProcessor(null).Process(SktDoc);
                SendUINotification(UINotification.INVALIDATE);
                UpdateCustomGroupingSelections();
                // Call jScript to update "Uncategorized" group
                SendUINotification(UINotification.VALBENIX_ITEMS_RESET_SCRIPTER);
                UpdateClientSelection();
                SendUINotification(UINotification.VALBENIX_ITEMS_RESET_SCRIPTER_ANS_SEL_OBJS);
            }
        }

        private void DeleteCustomReportGroup(List<object> data)
        {
            if (data.Count > 0)
            {
                var grp = data[0] as Sketch.Busi.CustomReportGroup;
                // Deletion runs only for a real group while the exterior level is selected, and
                // only after the user confirms through the Result object filled by the
                // notification handler.
                if (grp != null && IsExtLevelSelected)
                {
                    Sketch.Sys.Result result = new Sketch.Sys.Result();
                    SendUINotification(UINotification.CONFIRM_DELETE_CUSTOM_GROUP, result);
                    if (result.Code == Sketch.Sys.ResultCodes.YES)
                    {
                        AddUndo();
                        // Members are disconnected first; then a grouping element initialized from
                        // the group is deleted through the host while DeleteFromSketch is true;
                        // only then is the group removed from the level and the grouping
                        // recomputed.
                        grp.DisconnectAllMembers();
                        IHost.DeleteFromSketch = true;
                        Sketch.CoreInterface.GroupingElement ge = new Sketch.CoreInterface.GroupingElement();
                        grp.InitializeGrpElem(ge);
                        IHost.DeleteGroupingElement(ge);
                        IHost.DeleteFromSketch = false;
                        GetCurrentLevel().DeleteChild(grp);
                        new Sketch.Busi.UpdateGroupingProcessor(null).Process(SktDoc);
                        SendUINotification(UINotification.DELETE_FROM_CUSTOM_GROUPS_VIEW, new List<object>() { grp });
                        SendUINotification(UINotification.INVALIDATE);    
                    }
                }
            }
        }

        private void SelectCustomReportGroup(List<object> data)
        {
            if (data.Count > 0 && IsExtLevelSelected)
            {
                var grp = data[0] as Sketch.Busi.CustomReportGroup;
                IEnumerable<Sketch.Busi.Base> members;
                // A null group means the uncategorized set: exterior surfaces on the current level
                // whose CustomGroupId is 0. This query is lazy and is enumerated again below.
                if (grp == null)
                {
                    members = GetCurrentLevel().GetExteriorSurfaces().Where(x => x.CustomGroupId == 0);
                } 
                else
                {
                    members = grp.GetAllMembers();
                }
                var allSelections = GetSelections();
                var allSelectionIDs = allSelections.GetObjectIDs();
                // The toggle checks whether any member's ID is missing from the current selection.
                // Example: members A and B with selection B and C finds A, so A and B are added to
                // B and C; with selection A, B and C nothing is missing, so A and B are removed.
                // Empty members remove nothing.
                bool unselectedFound = false;
                foreach (var member in members)
                {
                    if (!allSelectionIDs.Contains(member.ID))
                    {
                        unselectedFound = true;
                        break;
                    }
                }
                if (unselectedFound)
                {
                    Sketch.Busi.Bases toSelect = new Sketch.Busi.Bases(members);
                    toSelect.AddRange(allSelections.Select(x => x.SktObject));
                    // The previously selected objects were already copied into toSelect, so
                    // clearing the list here does not lose them before SelectObjs.
                    allSelections.Clear();
                    SelectObjs(toSelect, true);
                }
                else
                {
                    RemoveObjsFromSelection(new Sketch.Busi.Bases(members));
                }
                // Measurements are refreshed for 3D and plan views only; other view types are left
                // as they are.
                if (ViewIs3D)
                {
                    _nav3DOp.CollectMeasurements();
                }
                else if (ViewIsPlan)
                {
                    _currSelOp.ResetMeasurements();
                }
            }
        }

        private void RenameCustomReportGroup(List<object> data)
        {
            // Needs at least two items: the group at data[0] and the new name at data[1].
            if (data.Count > 1)
            {
                var grp = data[0] as Sketch.Busi.CustomReportGroup;
                if (grp != null)
                {
                    var name = data[1] as String;
                    if (name != null)
                    {
                        var level = grp.GetLevel();
                        AddUndo();
                        var existingNames = new Sketch.Busi.Namespace();
                        var existingCodes = new Sketch.Busi.Namespace();
                        level.GetDimensionedNamesAndCodes(existingNames, existingCodes);
                        // Uniquify may change name by ref, so the stored name and the code derived
                        // from it both use the final unique name, checked against the names and
                        // codes on the group's own level.
                        existingNames.Uniquify(ref name);
                        grp.Name = name;
                        grp.Code = Sketch.Busi.Dimensioned.GetValidCodeFromName(IHost, name, existingCodes);
                        SendUINotification(UINotification.UPDATE_CUSTOM_GROUPS_VIEW, new List<object>() { grp });
                    }
                }
            }
        }

        private void AddCustomReportGroup(List<object> data)
        {
            if (data.Count > 0)
            {
                String name = data[0] as String;
                if (name != null && IsExtLevelSelected)
                {
                    AddUndo();
                    // CreateNewCustomGroup also takes the name by ref; the view and selections are
                    // updated only when a group comes back.
                    var addedCRG = Sketch.Busi.CustomReportGroup.CreateNewCustomGroup(ref name, GetCurrentLevel());
                    if (addedCRG != null)
                    {
                        SendUINotification(UINotification.ADD_TO_CUSTOM_GROUPS_VIEW, new List<object>() { addedCRG });
                        UpdateCustomGroupingSelections();
                    }
                }
            }

        }

        private void ToggleCustomGroupMode()
        {
            // Does nothing without an exterior level. The data sent with the toggle holds the new
            // mode flag at index 0 and, only when turning on, that level's custom report groups at
            // index 1.
            var extLevel = GetExteriorLevel();
            if (extLevel == null)
            {
                return;
            }
            IsCustomGroupingModeOn = !IsCustomGroupingModeOn;
            var data = new List<object>();
            data.Add(IsCustomGroupingModeOn);
            if (IsCustomGroupingModeOn)
            {
                data.Add(extLevel.GetCustomReportGroups());
                // Turning on sets the host's group mode flag and resets the edit op; turning off
                // clears the flag and refreshes the toolbar.
                IHost.IsValbenixCustomGroupMode = true;
                ResetEditOp();
            }
            else
            {
                IHost.IsValbenixCustomGroupMode = false;
                SendUINotification(UINotification.UPDATE_TOOL_BAR);
            }
            SendUINotification(UINotification.TOGGLE_CUSTOM_GROUPS_VIEW, data);
            if (IsCustomGroupingModeOn)
            {
                // Selections are cleared only when the mode turns on, after the view has been
                // toggled.
                ClearSelections();
            }
            SendUINotification(UINotification.UPDATE_BOTTOM_BAR);
            // Should be after ClearSelections() since this would set selections in custom groups view
            if (IsCustomGroupingModeOn)
            {
                UpdateCustomGroupingSelections();
            }
        }

        private void ToggleWaterMitigationZoneMode()
        {
            // Uses the current level, which may be any level; nothing happens if it is null.
            Sketch.Busi.Level extLevel = GetCurrentLevel();
            if (extLevel == null)
            {
                return;
            }
            IsWaterMitigationZoneModeOn = !IsWaterMitigationZoneModeOn;
            var data = new List<object>();
            data.Add(IsWaterMitigationZoneModeOn);
            if (IsWaterMitigationZoneModeOn)
            {
                // Predefined zones are created before the children are listed, so the list sent
                // with the toggle includes them. Unlike the custom group toggle, selections are
                // cleared here before the toggle notification is sent.
                extLevel.CreatePredefinedWaterMitigationZonesIfNeeded();
                data.Add(extLevel.ChildrenOfType<Sketch.Busi.WaterMitigationZone>());
                ResetEditOp();
                ClearSelections();
            }
            else
            {
                SendUINotification(UINotification.UPDATE_TOOL_BAR);
                SendUINotification(UINotification.REFRESH_VALBENIX_ITEMS_SELECTION_TOOLBAR_BUTTONS);
            }
            SendUINotification(UINotification.TOGGLE_WATER_MITIGATION_ZONE_VIEW, data);
            SendUINotification(UINotification.UPDATE_BOTTOM_BAR);
            // Should be after ClearSelections() since this would set selections in water mitigation zone view
            if (IsWaterMitigationZoneModeOn)
            {
                UpdateWaterMitigationZoneSelections();
            }
        }

        private void AddWaterMitigationZone(List<object> data)
        {
            var level = GetCurrentLevel();
            // Needs exactly four items: name string, zone category, zone class and an int color.
            // Any other count or type leaves the model untouched, and exterior levels never get
            // zones.
            if (data.Count == 4)
            {
                var name = data[0] as String;
                if (name != null)
                {
                    Sketch.Interface.WaterMitigationZoneCategory cat;
                    Sketch.Interface.WaterMitigationZoneClass cls;
                    int color;
                    var obj = data[1];
                    if (obj is Sketch.Interface.WaterMitigationZoneCategory)
                    {
                        cat = (Sketch.Interface.WaterMitigationZoneCategory) obj;
                        obj = data[2];
                        if (obj is Sketch.Interface.WaterMitigationZoneClass)
                        {
                            cls = (Sketch.Interface.WaterMitigationZoneClass)obj;
                            obj = data[3];
                            if (obj is int)
                            {
                                color = (int)obj;

                                if (!level.IsExteriorLevel)
                                {
                                    AddUndo();
                                    // The zone is created as a child of the level, its fields set,
                                    // added to the view and the script side by its ID, and the
                                    // document marked modified.
                                    var addedZone = level.AddChildObject<Sketch.Busi.WaterMitigationZone>();
                                    addedZone.ZoneName = name;
                                    addedZone.Category = cat;
                                    addedZone.Class = cls;
                                    addedZone.Color = color;
                                    SendUINotification(UINotification.ADD_TO_WATER_MITIGATION_ZONE_VIEW, new List<object>() { addedZone });
                                    UpdateWaterMitigationZoneSelections();
                                    AddObjToScripter(addedZone.ID);
                                    GetDoc().SetModified(true);
                                }

                            }
                        }
                    }
                }
            }
        }

        private void RenameWaterMitigationZone(List<object> data)
        {
            // Also needs exactly four items: the zone, the new name, the category and the class.
            // The zone's color is not changed.
            if (data.Count == 4)
            {
                var zone = data[0] as Sketch.Busi.WaterMitigationZone;
                if (zone != null)
                {
                    var name = data[1] as String;
                    if (name != null)
                    {
                        Sketch.Interface.WaterMitigationZoneCategory cat;
                        Sketch.Interface.WaterMitigationZoneClass cls;
                        var obj = data[2];
                        if (obj is Sketch.Interface.WaterMitigationZoneCategory)
                        {
                            cat = (Sketch.Interface.WaterMitigationZoneCategory)obj;
                            obj = data[3];
                            if (obj is Sketch.Interface.WaterMitigationZoneClass)
                            {
                                cls = (Sketch.Interface.WaterMitigationZoneClass)obj;
                                AddUndo();
                                zone.ZoneName = name;
                                zone.Category = cat;
                                zone.Class = cls;
                                SendUINotification(UINotification.UPDATE_WATER_MITIGATION_ZONE_VIEW, new List<object>() { zone });
                                GetDoc().SetModified(true);
                            }
                        }
                    }
                }
            }
        }

        private void SelectWaterMitigationZone(List<object> data)
        {
            var level = GetCurrentLevel();
            // Runs only on a non-exterior level; the same select or deselect toggle as for custom
            // groups is applied to the zone's members.
            if (data.Count > 0 && !level.IsExteriorLevel)
            {
                var zone = data[0] as Sketch.Busi.WaterMitigationZone;
                IEnumerable<Sketch.Busi.Base> members;
                if (zone == null)
                {
                    // A null zone selects the unassigned rooms: those with WaterMitigationZoneId
                    // 0, not counting rooms of type SView.
                    members = level.ChildrenOfType<Sketch.Busi.Room>().Where(x => x.WaterMitigationZoneId == 0 && !x.IsA(Sketch.Busi.TypeID.SView));
                }
                else
                {
                    members = zone.GetAllMembers();
                }
                var allSelections = GetSelections();
                var allSelectionIDs = allSelections.GetObjectIDs();
                bool unselectedFound = false;
                foreach(var member in members)
                {
                    if (!allSelectionIDs.Contains(member.ID))
                    {
                        unselectedFound = true;
                        break;
                    }
                }
                if (unselectedFound)
                {
                    Sketch.Busi.Bases toSelect = new Sketch.Busi.Bases(members);
                    toSelect.AddRange(allSelections.Select(x => x.SktObject));
                    allSelections.Clear();
                    SelectObjs(toSelect, true);
                }
                else
                {
                    RemoveObjsFromSelection(new Sketch.Busi.Bases(members));
                }
                if (ViewIs3D)
                {
                    _nav3DOp.CollectMeasurements();
                }
                else if (ViewIsPlan)
                {
                    _currSelOp.ResetMeasurements();
                }

            }

        }

        private void SelectWaterMitigationZoneRooms(List <object> data)
        {
            var level = GetCurrentLevel();
            if (data.Count > 0 && !level.IsExteriorLevel)
            {
                
                // Collects the members of every zone in data, skipping items that are not zones.
                // The list is then passed to SelectObjs without the toggle, and the current
                // selection is not merged in first.
                Sketch.Busi.Bases members = new Sketch.Busi.Bases();
                foreach (var obj in data)
                {
                    var zone = obj as Sketch.Busi.WaterMitigationZone;
                    if (zone != null)
                    {
                        foreach (var room in zone.GetAllMembers())
                        {
                            members.Add(room);
                        }
                    }
                }
                SelectObjs(members, true);
                if (ViewIs3D)
                {
                    _nav3DOp.CollectMeasurements();
                }
                else if (ViewIsPlan)
                {
                    _currSelOp.ResetMeasurements();
                }
            }
        }

        private void DeleteWaterMitigationZone(List<object> data)
        {
            var level = GetCurrentLevel();
            if (data.Count > 0)
            {
                var zone = data[0] as Sketch.Busi.WaterMitigationZone;
                // As with groups, deletion needs a real zone on a non-exterior level and the
                // user's confirmation through Result.
                if (zone != null && !level.IsExteriorLevel)
                {
                    Sketch.Sys.Result result = new Sketch.Sys.Result();
                    SendUINotification(UINotification.CONFIRM_DELETE_WATER_MITIGATION_ZONE, result);
                    if (result.Code == Sketch.Sys.ResultCodes.YES)
                    {
                        AddUndo();
                        // Members are removed from the zone before the zone object is deleted from
                        // the level by its ID.
                        zone.RemoveAllMembers();
                        level.DeleteByID(zone.ID);
                        SendUINotification(UINotification.DELETE_FROM_WATER_MITIGATION_ZONE_VIEW, new List<object>() { zone });
                        // Call jScript to delete from 3D view
                        SendUINotification(UINotification.VALBENIX_ITEMS_RESET_SCRIPTER); 
                        GetDoc().SetModified(true);
                    }
                }
            }
        }

        private void AddSelectionToWaterMitigationZone(List<object> data)
        {
            if (data.Count > 0)
            {
                var zone = data[0] as Sketch.Busi.WaterMitigationZone;
                var selection = GetSelections();
                // A null zone gives 0 here, and a zone flagged IsNone is also stored as 0 below.
                // Example: zone with ID 7 sets 7 on each selected room; the None zone clears the
                // rooms.
                Sketch.CoreEnumerations.SktID memberZoneId = zone?.ID ?? 0;
                foreach (var sel in selection)
                {
                    var room = sel.SktObject as Sketch.Busi.Room;
                    // Only rooms that are not of type SView change zone; each changed room sends
                    // its own script reset notification.
                    if (room != null && !room.IsA(Sketch.Busi.TypeID.SView))
                    {
                        if (Sketch.CoreEnumerations.IDMethods.IsValid(room.WaterMitigationZoneId))
                        {
                            room.GetByID<Sketch.Busi.WaterMitigationZone>(room.WaterMitigationZoneId);
                        }
                        room.WaterMitigationZoneId = ((zone == null || zone.IsNone) ? 0 : memberZoneId);
                        // Call jScript to update 3D view
                        SendUINotification(UINotification.VALBENIX_ITEMS_RESET_SCRIPTER);
                    }
                }
                SendUINotification(UINotification.INVALIDATE);
                UpdateWaterMitigationZoneSelections();
            }
        }

        private void ChangeViewParameters(List<object> data)
        {
            // The first item, when present, is unboxed as the superdetail flag; with null or empty
            // data the view's DF_ARCH display flag is read instead.
            bool viewSuperdetail = data != null && data.Count >= 1 ? (bool)data[0] : _pView.IsDisplayFlagOn((UInt32)Sketch.Busi.DisplayFlags.DF_ARCH);
            // Decks are marked dirty only when the flag actually changes, so repeated calls with
            // the same value do nothing.
            if (viewSuperdetail != _viewedSuperDetail)
            {
                _viewedSuperDetail = viewSuperdetail;
                this.MarkAllDecksDirty();
            }
        }

        private void MarkAllDecksDirty()
        {
            // Sets Dirty on every deck and every railing wall on every level of the document, not
            // just the current one.
            foreach (var lvl in SktDoc.GetAllLevels())
            {
                foreach (var dk in lvl.GetDecks())
                {
                    dk.Dirty = true;
                }
                foreach (var rw in lvl.ChildrenOfType<Sketch.Busi.RailingWall>())
                {
                    rw.Dirty = true;
                }
            }
        }

        private void ChangeFaceMaterial(string faceName, string newMaterial)
        {
            // Only the first roof wire face on the current level whose face name matches gets its
            // "RoofFace.NewMaterial" entry set; if none matches, nothing changes.
            foreach (var rwf in GetCurrentLevel().GetAllRoofWireFaces())
            {
                if (faceName == Sketch.CoreEnumerations.IDMethods.ToFaceName(rwf.FaceID))
                {
                    // The additional data is parsed, changed and written back as a whole.
                    var data = rwf.ParseAdditionalData();
                    rwf.AddOrReplaceAdditionalData(data, "RoofFace.NewMaterial", newMaterial);
                    rwf.WriteAdditionalData(data);
                    return;
                }
            }
        }

        private void SetViewedAndUpdateImgInspect(Sketch.Busi.IImageInspectable obj, string imgId)
        {
            // The notification is sent only when a known image changes from not viewed to viewed;
            // a null object, an unknown ID or an already viewed image sends nothing.
            if (obj != null && obj.ImagesViewed.ContainsKey(imgId) && !obj.ImagesViewed[imgId])
            {
                obj.ImagesViewed[imgId] = true;
                SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_IMAGE_VIEWED_CHANGED, new List<object>(){ imgId, true });
            }
        }

        #endregion

        private void HandleWallOpeningMessage(Sketch.Interface.MESSAGE_ID message, List<object> data)
        {
            // Type 0 with index and panel at -1 is what messages other than the two handled below
            // pass to the edit op.
            Sketch.CoreEnumerations.WOPTypeID type = (Sketch.CoreEnumerations.WOPTypeID)0;
            int index = -1;
            int panel = -1;

            // Wall Cut Missing
            if ((int)message == 60072)
            {
                type = (Sketch.CoreEnumerations.WOPTypeID)2;
                // The values are unboxed, so data must hold boxed ints; a missing index or panel
                // falls back to 0.
                index = data != null && data.Count > 0 ? (System.Int32)(data[0]) : 0;
                panel = data != null && data.Count > 1 ? (System.Int32)(data[1]) : 0;
            }
            // Openings(Windows and Doors) or Paste Element
            else if ((int)message == 60073)
            {
                // A positive first item takes the paste path and returns early, so the placement
                // code below is skipped.
                if (data != null && (int)data[0] > 0)
                {
                    ClearSelections();
                    var pasteOp = new PasteOp(this, UiCore.EDIT_MODE.EM_NORMAL, true, true);
                    // Need to set the document here because editOp, when recreated
                    // throws away any information specific to this use.
                    pasteOp.SetPasteDoc((int)message, 0, (int)data[0]);
                    // SetPasteDoc activates editop, no need to do it here.
                    ResetEditOp(pasteOp, (int)Sketch.Data.Res.RC.SketchCursors.ARROW);
                    return;
                }
                // For openings the index and panel sit at data[1] and data[2], one position later
                // than for the wall cut case.
                type = (Sketch.CoreEnumerations.WOPTypeID)1;
                index = data != null && data.Count > 1 ? (System.Int32)(data[1]) : 0;
                panel = data != null && data.Count > 2 ? (System.Int32)(data[2]) : 0;
            }

            // The edit op depends on view type: plan uses the missing wall op, elevation and
            // section place in 3D with the raw message and data, and reflected ceiling plan places
            // an opening. Other view types keep the current edit op.
            if (_pView.Type == Sketch.Busi.View.ViewType.Plan)
            {
                ResetEditOp(new MissingWallOp(this, type, false, index, panel));
            }
            else if (_pView.Type == Sketch.Busi.View.ViewType.Elevation
                || _pView.Type == Sketch.Busi.View.ViewType.Section)
            {
                Place3dOp place3dOp = new Place3dOp(this, message, data, null, null);
                ResetEditOp(place3dOp);
            }
            else if (_pView.Type == Sketch.Busi.View.ViewType.REFLECTED_CEILING_PLAN)
            {
                PlaceOpeningOp placeOpeningOp = new PlaceOpeningOp(this, type, index, panel);
                placeOpeningOp.SetPasteDoc(null, null);
                ResetEditOp(placeOpeningOp);
            }
            // This is needed to unsuspend some of the snap ability that will
            // be suspended by default after transition.
            _currEditOp.SetPointer(new UIInfo());
        }
	}
}
