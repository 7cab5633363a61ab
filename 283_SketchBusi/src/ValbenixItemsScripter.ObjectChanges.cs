/*
 * Turns answers from the scripter runtime into edits on sketch objects and into estimate line
 * items. Most handlers take a ScripterChangeAction and either change a wall opening, sector or
 * document preference at once, or queue work in shared fields. Those fields are _idsToChangeType
 * with _newType, _idsToRemove, _newSlopeOverride, the _solarPanelsChanged and _scaffoldingChanged
 * flags and the garbage accumulators; PostChanges later applies them inside grouped undo steps and
 * clears them. CreateValbenixItemsLineItems gathers each output box's calc per group, prefixes it
 * with the object's code or face id through GetCalcForObj, and merges matching items.
 * GetObjectNamesFromCalcs and GetObjectIdsFromNames read those prefixes back to find the objects,
 * and RemovePreviouslyAddedLineItems and AddLineItemsToEstimate move the items into the estimate
 * through the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    public partial class ValbenixItemsScripter : ValbenixItemsScripterBase
    {
        #region Private Functions

        /// <summary>
        /// Post any required changes to sketch after all required scripter changes are done
        /// </summary>
        private void PostChanges()
        {
            // A nested call made while this method is still running returns at once. The finally
            // block at the end clears the flag on every exit, including early returns and
            // exceptions.
            if (_postChangesSemaphore == true)
            {
                return;
            }

            try
            {
                _postChangesSemaphore = true;

                // Only one of the three queued edits is applied per call, in priority order: type
                // changes, then removals, then the slope override; the others stay queued for a
                // later call. Both conditions must hold here because every queued id is given the
                // single _newType value.
                if (_idsToChangeType.Count > 0 && _newType != null)
                {
                    // Two runtime undo steps are taken before the undo group is opened, so they
                    // are not part of the group that holds the type changes.
                    _scripterRunTime.Undo();
                    _scripterRunTime.Undo();
                    _scripterRunTime.GroupUndoStart(true);
                    try
                    {
                        foreach (var curID in _idsToChangeType)
                        {
                            var chgErr = _scripterRunTime.ChangeObjectType((long)curID, _newType);
                            if (chgErr.ErrorType != ScripterErrorType.None)
                            {
                                // On the first failure the class's Undo runs, the error is
                                // reported and the method returns. That skips the Clear below and
                                // the solar, scaffolding and garbage blocks, and the queued ids
                                // stay in the list.
                                Undo();
                                ScriptError(chgErr, "Object failed to change type");
                                return;
                            }

                            //for holes we want to change the hole setting back to normal since they are no longer holes
                            if (_newType == SCRIPT_MT_SOLAR_PANEL)
                            {
                                // Objects that do not cast to Sector are skipped, and their hole
                                // setting is not touched.
                                Sector sec = GetSktObjById(curID) as Sector;
                                if (sec != null)
                                {
                                    sec.Hole = false;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // GroupUndoEnd sits in finally so the group opened above is closed even
                        // when the loop returns early or throws.
                        _scripterRunTime.GroupUndoEnd(true);
                    }
                    _idsToChangeType.Clear();
                }
                else if (_idsToRemove.Count > 0)
                {
                    // The removal branch takes one runtime undo step, not two, before opening its
                    // undo group.
                    _scripterRunTime.Undo();
                    _scripterRunTime.GroupUndoStart(true);
                    try
                    {
                        // Empties the runtime selection by passing an empty id list before any
                        // object is removed; the out result is discarded.
                        _scripterRunTime.ChangeSelectionForObjects(new List<long>(), ScripterRuntime.ChangeSelectionBehavior.AcceptNewSelectionWithNoModifications, out _);
                        // delete old objects
                        foreach (var curId in _idsToRemove)
                        {
                            var remErr = _scripterRunTime.RemoveObject((long)curId);
                            if (remErr.ErrorType != ScripterErrorType.None)
                            {
                                // As with type changes, a failed removal undoes, reports and
                                // returns before the list is cleared, skipping the later blocks.
                                Undo();
                                ScriptError(remErr, "Object failed to be deleted");
                                return;
                            }

                            //Removing an arbitrary object from the sketch file that is not part of the scripter result will cause us to loose our pointer
                            Dimensioned dim = GetSktObjById(curId);
                            // When the sketch object still resolves after removal, it is detached
                            // from its parent and dropped through RemovbrimeRelObjectFromCache.
                            if (dim != null)
                            {
                                dim.DisconnectFromParent();
                                RemovbrimeRelObjectFromCache(dim);
                            }
                        }
                    }
                    finally
                    {
                        _scripterRunTime.GroupUndoEnd(true);
                    }
                    _idsToRemove.Clear();
                }
                else if (_newSlopeOverride != null)
                {
                    //on a slope override we want to store the settting in the history of the automation
                    Undo();
                    _scripterRunTime.GroupUndoStart(true);
                    try
                    {
                        // The override is written to the runtime's currently selected objects, not
                        // to a given id, so the selection at this point decides which objects
                        // receive it.
                        ScripterError slopeError = _scripterRunTime.ChangeInternalAnswerForSelectedObjects(SCRIPT_VAR_SLOPE_OVERRIDE, _newSlopeOverride ?? "");
                        if (slopeError.ErrorType != ScripterErrorType.None)
                        {
                            Undo();
                            ScriptError(slopeError, "Failed to set slope override flag");
                        }
                    }
                    finally
                    {
                        _scripterRunTime.GroupUndoEnd(true);
                        // Clearing in finally drops the override even when setting it failed, so
                        // each stored override is tried once only.
                        _newSlopeOverride = null;
                    }
                }

                if (_solarPanelsChanged == true) // attaching and detaching changed which component the system belongs to
                {
                    // Counts are recomputed before the full refresh, so the refresh runs after
                    // they are set.
                    SetRoofPanelSystemCounts();
                    _solarPanelsChanged = false;
                    _scripterRunTime.FullRefresh(null);
                }

                if (_scaffoldingChanged == true) // attaching and detaching changed which component the system belongs to
                {
                    SetScaffoldingCounts();
                    _scaffoldingChanged = false;
                    _scripterRunTime.FullRefresh(null);
                }

                // Runs unless both accumulated garbage amounts test as zero under EQ0; volume and
                // weight are then handled separately below.
                if (!(_garbageVolumeAdded.EQ0() && _garbageWeightAdded.EQ0()))
                {
                    ScripterRuntimeObject curLev;
                    // If the exterior level is not found in the runtime, nothing is added, but the
                    // accumulators below are still reset, so those amounts are dropped.
                    if (_scripterRunTime.TryGetObjectInternal((long)_exteriorlevID, out curLev))
                    {
                        if (!_garbageVolumeAdded.EQ0())
                        {
                            double curVol = 0.0;
                            ScripterRunTimeAnswer curAns;
                            if (curLev.TryGetAnswer(SCRIPT_VAR_GARBAGE_TOTAL_VOLUME, out curAns))
                            {
                                // double.TryParse leaves curVol at 0 when the stored answer is not
                                // numeric, so the total restarts from the added amount. Example:
                                // stored "12.5" with 3.0 added gives 15.5.
                                double.TryParse(curAns.Value, out curVol);
                            }
                            curLev.AddOrChangeNumericAnswer(SCRIPT_VAR_GARBAGE_TOTAL_VOLUME, curVol + _garbageVolumeAdded, false);
                        }

                        if (!_garbageWeightAdded.EQ0())
                        {
                            double curWeight = 0.0;
                            ScripterRunTimeAnswer curAns;
                            if (curLev.TryGetAnswer(SCRIPT_VAR_GARBAGE_TOTAL_WEIGHT, out curAns))
                            {
                                double.TryParse(curAns.Value, out curWeight);
                            }
                            curLev.AddOrChangeNumericAnswer(SCRIPT_VAR_GARBAGE_TOTAL_WEIGHT, curWeight + _garbageWeightAdded, false);
                        }
                    }
                    _garbageVolumeAdded = 0.0;
                    _garbageWeightAdded = 0.0;
                    // Only the exterior level is refreshed after the garbage totals change.
                    _scripterRunTime.FullRefresh(new List<long>() { (long)_exteriorlevID });
                }
            }
            finally
            {
                _postChangesSemaphore = false;
            }
        }

        /// <summary>
        ///  Change the object type of the given sketch item (change object between being a roof vent, solar panel,
        ///  reflective tube, skylight or satellite components in CGS)
        /// </summary>
        /// <param name="action">change action from scripter</param>
        private void ChangeObjectType(ScripterChangeAction action)
        {
            // Queues a type change rather than making it; PostChanges applies the queue later. A
            // null answer means nothing to do.
            if (action.Answer == null)
            {
                return;
            }
            long objId = action.ObjectID;

            // A missing sketch object undoes and reports an error, while a missing runtime object
            // at the next step returns silently without touching _oldType.
            Dimensioned sktObj = GetSktObjById((SktID)objId);
            if (sktObj == null)
            {
                Undo();
                ScriptError(null, "Couldn't find sketch object");
                return;
            }

            string newType = null;
            ScripterRuntimeObject curObj;
            if (!_scripterRunTime.TryGetObjectInternal(objId, out curObj))
            {
                return;
            }

            // _oldType is overwritten on every call that reaches here, even when no change ends up
            // queued.
            _oldType = curObj.Type;
            // Each choice sets newType only when the element's PIElementType does not already
            // match it, so choosing the type an object already has queues nothing. Answers not
            // listed also leave newType null. Example: SOLARPANEL on an element whose
            // PIElementType is "ROOFVENT" sets newType to SCRIPT_MT_SOLAR_PANEL.
            switch (action.Answer)
            {
                case SCRIPT_CHOICE_MISIDENTIFIED_TYPE_VENT:
                    if (sktObj.PIElementType != "ROOFVENT")
                    {
                        newType = SCRIPT_MT_ROOF_VENT;
                    }
                    break;

                case SCRIPT_CHOICE_MISIDENTIFIED_TYPE_VENT_PIPEJACK:
                    if (sktObj.PIElementType != "ROOFVENT_PIPEJACK")
                    {
                        newType = SCRIPT_MT_ROOF_VENT_PIPEJACK;
                    }
                    break;

                case SCRIPT_CHOICE_MISIDENTIFIED_TYPE_VENT_EXHAUST:
                    if (sktObj.PIElementType != "ROOFVENT_EXHAUST")
                    {
                        newType = SCRIPT_MT_ROOF_VENT_EXHAUST;
                    }
                    break;

                case SCRIPT_CHOICE_MISIDENTIFIED_TYPE_VENT_ATTIC:
                    if (sktObj.PIElementType != "ROOFVENT_ATTIC")
                    {
                        newType = SCRIPT_MT_ROOF_VENT_ATTIC;
                    }
                    break;

                case SCRIPT_CHOICE_MISIDENTIFIED_TYPE_SATELLITEDISH:
                    if (sktObj.PIElementType != SCRIPT_CHOICE_MISIDENTIFIED_TYPE_SATELLITEDISH)
                    {
                        newType = SCRIPT_MT_SATELLITE;
                    }
                    break;

                case SCRIPT_CHOICE_MISIDENTIFIED_TYPE_REFLECTIVETUBE:
                    if (sktObj.PIElementType != "SKYLIGHT_TUBE")
                    {
                        newType = SCRIPT_MT_REFLECTIVE_TUBE;
                    }
                    break;

                case SCRIPT_CHOICE_MISIDENTIFIED_TYPE_SKYLIGHT:
                    if (sktObj.PIElementType != SCRIPT_CHOICE_MISIDENTIFIED_TYPE_SKYLIGHT)
                    {
                        newType = SCRIPT_MT_SKYLIGHT;
                    }
                    break;
                case "SOLARPANEL":
                    if (sktObj.PIElementType != "ROOFINGPANEL")
                    {
                        newType = SCRIPT_MT_SOLAR_PANEL;
                    }
                    break;
            }

            if (newType != null)
            {
                _idsToChangeType.Add((SktID)objId);
                // _newType is one field for the whole queue, so the last queued answer decides the
                // type given to every id in _idsToChangeType.
                _newType = newType;
                //we need to change some other line item areas on post change for this, to their new 
                if (String.Compare(_oldType, SCRIPT_MT_SOLAR_PANEL, StringComparison.OrdinalIgnoreCase) == 0
                    || String.Compare(_newType, SCRIPT_MT_SOLAR_PANEL, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The comparison ignores case; a change either into or out of the solar panel
                    // type sets the flag that makes PostChanges recount panel systems.
                    _solarPanelsChanged = true;
                }
            }
        }

        /// <summary>
        ///  Remove the given sketch item
        /// </summary>
        /// <param name="action">change action from scripter</param>
        private void RemoveObject(ScripterChangeAction action)
        {
            if (action.Answer == null) { return; }

            var sktId = (SktID)action.ObjectID;
            Dimensioned sktObj = GetSktObjById(sktId);

            // Unlike the wall opening handlers, a missing object here undoes and reports an error
            // instead of returning quietly.
            if (sktObj == null)
            {
                Undo();
                ScriptError(null, "Couldn't find sketch object");
                return;
            }

            // Removal is deferred: the id is only queued here and removed by PostChanges inside
            // one undo group.
            _idsToRemove.Add(sktId);
        }

        /// <summary>
        ///  Change the slope treatment flag for this sector
        /// </summary>
        /// <param name="action">change action from scripter</param>
        private void ChangeSlopeTreatment(ScripterChangeAction action)
        {
            string answer = action.Answer;
            if (answer == null) { return; }

            // Only the latest answer is kept; PostChanges writes it to the selected objects and
            // then clears it.
            _newSlopeOverride = answer;
        }

        /// <summary>
        ///  Change the type of the given wallopening to the given type
        /// </summary>
        /// <param name="action">change action from scripter</param>
        private void ChangeWindowType(ScripterChangeAction action)
        {
            string answer = action.Answer;
            if (answer == null) { return; }

            WallOpening wop = GetSktObjById((SktID)action.ObjectID) as WallOpening;
            if (wop == null) { return; }

            // Starts from the current type so the change check below can skip unchanged openings.
            WindowStyleID newType = wop.WindowType; 
            // Single and double hung both map to SKT_WT_HUNG. Any unlisted answer falls to default
            // and becomes fixed, so, unlike the shape and door handlers, an unknown answer can
            // still change the window.
            switch (answer)
            {
                case SCRIPT_ANS_WINDOW_TYPE_FIXED:
                    newType = WindowStyleID.SKT_WT_FIXED;
                    break;

                case SCRIPT_ANS_WINDOW_TYPE_SINGLE_HUNG:
                case SCRIPT_ANS_WINDOW_TYPE_DOUBLE_HUNG:
                    newType = WindowStyleID.SKT_WT_HUNG;
                    break;

                case SCRIPT_ANS_WINDOW_TYPE_HORIZ_SLIDING:
                    newType = WindowStyleID.SKT_WT_HORIZ_SLIDING;
                    break;

                case SCRIPT_ANS_WINDOW_TYPE_CASEMENT:
                    newType = WindowStyleID.SKT_WT_CASEMENT;
                    break;

                default:
                    newType = WindowStyleID.SKT_WT_FIXED;
                    break;
            }

            // The render list is cleared only when the value really changes, so unchanged openings
            // keep theirs.
            if (newType != wop.WindowType)
            {
                wop.WindowType = newType;
                wop.ClearRenderList();
            }
        }

        /// <summary>
        ///  Change the shape of the given wallopening to the given type
        /// </summary>
        /// <param name="action">change action from scripter</param>
        private void ChangeWindowShape(ScripterChangeAction action)
        {
            string answer = action.Answer;
            if (answer == null) { return; }

            WallOpening wop = GetSktObjById((SktID)action.ObjectID) as WallOpening;
            if (wop == null) { return; }

            // Starts from the current shape, so an unlisted answer leaves the shape unchanged.
            WOPShapeID newShape = wop.Shape;
            switch (answer)
            {
                case SCRIPT_ANS_WINDOW_SHAPE_RECT:
                    newShape = WOPShapeID.SKT_WSH_RECT;
                    break;

                case SCRIPT_ANS_WINDOW_SHAPE_FLAT_ARCH:
                    newShape = WOPShapeID.SKT_WSH_FLAT_ARCH;
                    break;

                case SCRIPT_ANS_WINDOW_SHAPE_ROUND_ARCH:
                    // The round-arch answer maps to WOP_SHAPE_GOTHIC.
                    newShape = WOPShapeID.WOP_SHAPE_GOTHIC;
                    break;

                case SCRIPT_ANS_WINDOW_SHAPE_ROUND:
                    newShape = WOPShapeID.SKT_WSH_ROUND;
                    break;

                case SCRIPT_ANS_WINDOW_SHAPE_OCTAGON:
                    newShape = WOPShapeID.SKT_WSH_OCTAGON;
                    break;

                case SCRIPT_ANS_WINDOW_SHAPE_TRAPEZOID:
                    newShape = WOPShapeID.SKT_WSH_TRAPEZOID;
                    break;

                case SCRIPT_ANS_WINDOW_SHAPE_TRIANGLE:
                    newShape = WOPShapeID.SKT_WSH_TRIANGLE;
                    break;
            }

            if (newShape != wop.Shape)
            {
                wop.Shape = newShape;
                wop.ClearRenderList();
            }
        }

        /// <summary>
        ///  Changes the work days value for an equipment/out
        /// </summary>
        /// <param name="action">change action from scripter</param>
        private void ChangeEquipmentDays(ScripterChangeAction action)
        {
            string answer = action.Answer;
            if (answer == null) { return; }

            Sector sec = GetSktObjById((SktID)action.ObjectID) as Sector;
            if (sec == null) { return; }

            // Double.Parse throws FormatException on a non-numeric answer and reads the text with
            // the current culture. The parsed value is compared to the stored days with exact
            // equality.
            double newDays = Double.Parse(answer);
            if (newDays != sec.EquipmentDays)
            {
                sec.EquipmentDays = newDays;
                // When the days change, the scripter is reset for the current level and the sector
                // is passed back as the selected object.
                ResetScripter(_curLevelId);
                UpdateScripterSelectedObjs(new Sector[] { sec });
            }
        }

        /// <summary>
        ///  Change the type of the given door 
        /// </summary>
        /// <param name="action">change action from scripter</param>
        private void ChangeDoorType(ScripterChangeAction action)
        {
            string answer = action.Answer;
            if (answer == null) { return; }

            WallOpening door = GetSktObjById((SktID)action.ObjectID) as WallOpening;
            if (door == null) { return; }

            // Unlisted answers keep the current door type, so no change follows.
            DoorTypeID newDoorType = door.DoorType;
            switch (answer)
            {
                case SCRIPT_ANS_DOOR_TYPE_STANDARD:
                    newDoorType = DoorTypeID.SKT_DT_STANDARD;
                    break;

                case SCRIPT_ANS_DOOR_TYPE_BIFOLD:
                    newDoorType = DoorTypeID.SKT_DT_BIFOLD;
                    break;

                case SCRIPT_ANS_DOOR_TYPE_SLIDING:
                    newDoorType = DoorTypeID.SKT_DT_SLIDING;
                    break;

                case SCRIPT_ANS_DOOR_TYPE_DUTCH:
                    newDoorType = DoorTypeID.SKT_DT_DUTCH;
                    break;

                case SCRIPT_ANS_DOOR_TYPE_POCKET:
                    newDoorType = DoorTypeID.SKT_DT_POCKET;
                    break;
            }

            if (newDoorType != door.DoorType)
            {
                door.DoorType = newDoorType;
                door.ClearRenderList();
            }
        }

        /// <summary>
        ///  Change the visual rendering style of the given door 
        /// </summary>
        /// <param name="action">change action from scripter</param>
        private void ChangeDoorStyle(ScripterChangeAction action)
        {
            string answer = action.Answer;
            if (answer == null) { return; }

            WallOpening door = GetSktObjById((SktID)action.ObjectID) as WallOpening;
            if (door == null) { return; }

            // Unlisted answers keep the current door style, so no change follows.
            DoorStyleID newDoorStyle = door.DoorStyle;
            switch (answer)
            {
                case SCRIPT_ANS_DOOR_STYLE_FLAT:
                    newDoorStyle = DoorStyleID.SKT_DS_FLAT;
                    break;

                case SCRIPT_ANS_DOOR_STYLE_PANEL:
                    newDoorStyle = DoorStyleID.SKT_DS_PANEL;
                    break;

                case SCRIPT_ANS_DOOR_STYLE_FRENCH:
                    newDoorStyle = DoorStyleID.SKT_DS_FRENCH;
                    break;

                case SCRIPT_ANS_DOOR_STYLE_LOUVER:
                    newDoorStyle = DoorStyleID.SKT_DS_LOUVER;
                    break;

                case SCRIPT_ANS_DOOR_STYLE_HALF_LOUVER:
                    newDoorStyle = DoorStyleID.SKT_DS_HALF_LOUVER;
                    break;
            }

            if (newDoorStyle != door.DoorStyle)
            {
                door.DoorStyle = newDoorStyle;
                door.ClearRenderList();
            }
        }

        /// <summary>
        ///  Change whether the door is a double door 
        /// </summary>
        /// <param name="action">change action from scripter</param>
        private void ChangeDoorDouble(ScripterChangeAction action)
        {
            string answer = action.Answer;
            if (answer == null) { return; }

            WallOpening door = GetSktObjById((SktID)action.ObjectID) as WallOpening;
            if (door == null) { return; }

            // Only the yes and no choices change the flag; any other answer leaves it as it is.
            bool newDouble = door.DoubleDoor;
            switch (answer)
            {
                case SCRIPT_CHOICE_YES:
                    newDouble = true;
                    break;

                case SCRIPT_CHOICE_NO:
                    newDouble = false;
                    break;
            }

            if (newDouble != door.DoubleDoor)
            {
                door.DoubleDoor = newDouble;
                door.ClearRenderList();
            }
        }

        /// <summary>
        ///  Change the type of the given area
        /// </summary>
        /// <param name="action">change action from scripter</param>
        private void ChangeAreaHole(ScripterChangeAction action)
        {
            string answer = action.Answer;
            if (answer == null) { return; }

            Sector sec = GetSktObjById((SktID)action.ObjectID) as Sector;
            if (sec == null) { return; }

            // Encodes the current state in the same codes the answer uses: "1" hole, "2" flooring
            // hole, "0" neither. Hole is tested first, so a sector with both flags reads as "1".
            string curType;
            if (sec.Hole)
            {
                curType = "1";
            }
            else if (sec.FlooringHole)
            {
                curType = "2";
            }
            else
            {
                curType = "0";
            }

            // Nothing is set when the answer already matches. Example: a flooring hole answered
            // "1" passes here, and case "1" sets IsHole without clearing IsFlooringHole.
            if (answer != curType)
            {
                // updateType is passed by ref to every SetProperty call, so each call can update
                // it and the single UpdateAfterSetProperty call below uses the final value.
                Sketch.Sys.UpdateType updateType = Sketch.Sys.UpdateType.NONE;
                switch (answer)
                {
                    case "0":
                        {
                            Property newProp = new Property(PropID.IsHole, false, sec.GetIsMetric());
                            sec.SetProperty(newProp, ref updateType, null);

                            newProp = new Property(PropID.IsFlooringHole, false, sec.GetIsMetric());
                            sec.SetProperty(newProp, ref updateType, null);
                        }
                        break;
                    case "1":
                        {
                            Property newProp = new Property(PropID.IsHole, true, sec.GetIsMetric());
                            sec.SetProperty(newProp, ref updateType, null);
                        }
                        break;
                    case "2":
                        {
                            Property newProp = new Property(PropID.IsHole, false, sec.GetIsMetric());
                            sec.SetProperty(newProp, ref updateType, null);

                            newProp = new Property(PropID.IsFlooringHole, true, sec.GetIsMetric());
                            sec.SetProperty(newProp, ref updateType, null);
                        }
                        break;
                }
                // An answer outside "0", "1" and "2" sets nothing but still reaches this call with
                // updateType at NONE.
                Property.UpdateAfterSetProperty(sec.Document, sec.GetLevel(), updateType);
            }
        }

        /// <summary>
        ///  Change the autocalculate waste flag and its child flags if needed 
        /// </summary>
        private void ChangeAutoWaste()
        {
            // Reads its input from the answers stored on the runtime object with id
            // ScripterInternalsOid rather than from an action; any missing piece returns without
            // changing preferences.
            DocumentPreferences curPref = _appDoc.GetCurDocPrefs();
            if (curPref == null) { return; }

            ScripterRuntimeObject interiorLev;
            if (!_scripterRunTime.TryGetObjectInternal((long)SktID.ScripterInternalsOid, out interiorLev)) { return; }

            ScripterRunTimeAnswer curAns;
            if (!interiorLev.TryGetAnswer(SCRIPT_QUEST_DOC_AUTO_WASTE, out curAns)) { return; }

            bool autoWaste;
            // An answer other than on or off returns here and leaves the preferences untouched.
            switch (curAns.Value)
            {
                case SCRIPT_CHOICE_DOC_AUTO_WASTE_ON:
                    autoWaste = true;
                    break;

                case SCRIPT_CHOICE_DOC_AUTO_WASTE_OFF:
                    autoWaste = false;
                    break;

                default:
                    return;
            }

            curPref.AutoCalcRoofWaste = autoWaste;
            // The child settings are copied only when auto waste is on; turning it off keeps their
            // previous values.
            if (autoWaste)
            {
                if (interiorLev.TryGetAnswer(SCRIPT_QUEST_DOC_INCLUDE_EAVE_STARTER, out curAns))
                {
                    curPref.AutoCalcRoofWasteStarter = (curAns.Value == SCRIPT_CHOICE_YES);
                }

                if (interiorLev.TryGetAnswer(SCRIPT_QUEST_DOC_INCLUDE_RAKE_STARTER, out curAns))
                {
                    curPref.AutoCalcRoofWasteRakeStarter = (curAns.Value == SCRIPT_CHOICE_YES);
                }

                if (interiorLev.TryGetAnswer(SCRIPT_QUEST_DOC_INCLUDE_RIDGE_CAP, out curAns))
                {
                    curPref.AutoCalcRoofWasteRidgeHipCap = (curAns.Value == SCRIPT_CHOICE_YES);
                }

                if (interiorLev.TryGetAnswer(SCRIPT_QUEST_DOC_VALLEYS, out curAns))
                {
                    int valleyWaste;
                    // Closed maps to 1, woven to 2, and every other answer to 0.
                    switch (curAns.Value)
                    {
                        case SCRIPT_ANS_SETTINGS_WASTE_VALLEYS_CLOSED:
                            valleyWaste = 1;
                            break;
                        case SCRIPT_ANS_SETTINGS_WASTE_VALLEYS_WOVEN:
                            valleyWaste = 2;
                            break;
                        default:
                            valleyWaste = 0;
                            break;
                    }
                    curPref.AutoCalcRoofWasteValleys = valleyWaste;
                }
            }

            // Runs whenever the on/off answer was recognized, passing the updated preferences.
            SetAutoWasteVars(curPref);
        }

        private void SendChangeInfo(ValbenixItemsScripterMessage msg, List<object> data = null)
        {
            // Raises ChangeEvent with the message and optional data; with no subscribers nothing
            // happens.
            ChangeEvent?.Invoke(msg, data);
        }

        private void CleanUpSelectedItemsBackup()
        {
            // Rebuilds SelectedItemsBackup keeping, in order, only ids that still resolve to a
            // sketch object, so ids of deleted objects drop out.
            var sktList = new List<SktID>(SelectedItemsBackup.Count);
            foreach (var curId in SelectedItemsBackup)
            {
                Dimensioned dim = GetSktObjById(curId);
                if (dim != null)
                {
                    sktList.Add(curId);
                }
            }
            SelectedItemsBackup = sktList;
        }

        /// <summary>
        /// Prefixes a calc with the object it refers to, in the two forms GetObjectNamesFromCalcs
        /// parses back. A plain number is returned as is, e.g. "2.5". A roof wire face gives "F",
        /// the face id and the calc, e.g. face id "12" and "AREA" give "F12AREA". Any other object
        /// gives code, period and calc, e.g. "R1.AREA".
        /// </summary>
        private string GetCalcForObj(Dimensioned sktObj, string baseCalc)
        {
            string calc = "";
            double test;
            if (double.TryParse(baseCalc, out test))
            {
                return baseCalc;
            }
            else if (sktObj.SketchType == TypeID.RoofWireFace)
            {
                // If the type says RoofWireFace but the cast fails, calc stays empty and an empty
                // string is returned.
                RoofWireFace rwFace = sktObj as RoofWireFace;
                if (rwFace != null)
                {
                    //special case here since we are dealing with a wire face directly
                    calc = String.Format("F{0}{1}", rwFace.FaceID.ConvertToString(), baseCalc);
                }
            }
            else
            {
                calc = String.Format("{0}.{1}", sktObj.Code, baseCalc);
            }
            return calc;
        }

        /// <summary>
        /// Maps each object name found in the line items' calcs to the rest of its identifier.
        /// Calcs are uppercased before tokenizing, and only identifier tokens are examined.
        /// </summary>
        private Dictionary<string, string> GetObjectNamesFromCalcs(List<IValbenixItemsLineItem> valbenixObjs)
        {
            var objNameCalc = new Dictionary<string, string>();

            Tokenizer tknzr = new Tokenizer();
            foreach (var strVal in GetCalcString(valbenixObjs))
            {
                tknzr.String = strVal.ToUpper();
                var token = tknzr.GetNext();
                while (token != Tokenizer.TOKEN.TK_END)
                {
                    var currStrVal = tknzr.TokenAsStr;

                    // look for Stuff.Calc pattern, but only need the Stuff part here.
                    if (token == Tokenizer.TOKEN.TK_IDENTIFIER && currStrVal != null)
                    {

                        string newKey;
                        string tmp;
                        int periodPos = currStrVal.IndexOf('.');
                        // A period after the first character splits name from calc, e.g. "R1.AREA"
                        // gives "R1" and "AREA". This is checked before the F form, so "F1.X"
                        // gives key "F1" and value "X".
                        if (periodPos > 0)
                        {
                            newKey = currStrVal.Substring(0, periodPos);
                            tmp = currStrVal.Substring(periodPos + 1);
                        }
                        else if (currStrVal.StartsWith("F") && currStrVal.Length > "F".Length && Char.IsDigit(currStrVal["F".Length]))
                        {
                            int end = "F".Length + 1;
                            for (; end < currStrVal.Length; ++end)
                            {
                                if (!Char.IsDigit(currStrVal[end]))
                                {
                                    break;
                                }
                            }

                            newKey = currStrVal.Substring(0, end);
                            tmp = currStrVal.Substring(end);
                        }
                        else
                        {
                            // continue skips the GetNext at the end of the loop, so the token must
                            // be advanced here or the same token would be read again forever.
                            token = tknzr.GetNext();
                            continue;
                        }

                        // Only the first calc seen for a name is kept; later ones are ignored.
                        if (!objNameCalc.ContainsKey(newKey))
                        {
                            objNameCalc.Add(newKey, tmp);
                        }
                    }
                    token = tknzr.GetNext();
                }
            }
            return objNameCalc;
        }

        private IEnumerable<string> GetCalcString(List<IValbenixItemsLineItem> gObjs)
        {
            // Lazily yields the calc of every CalcQty entry of every line item, in dictionary
            // order.
            foreach (var line in gObjs)
            {
                foreach (var cq in line.CalcQty)
                {
                    yield return cq.Value.Calc;
                }
            }
        }

        private Dictionary<SktID, string> GetObjectIdsFromNames(Dictionary<string, string> objNames)
        {
            var objIdName = new Dictionary<SktID, string>();
            // The code cache is rebuilt only when it is empty.
            if (_objCodeCache.Count == 0)
            {
                RecreatbrimeRelObjCache();
            }

            foreach (var curPair in objNames)
            {
                SktID objId;
                // Names not found in the cache are left out of the result.
                if (_objCodeCache.TryGetValue(curPair.Key, out objId))
                {
                    objIdName.Add(objId, curPair.Value);
                }
            }
            return objIdName;
        }

        /// <summary>
        /// Fills the additional data fields for some properties using the variables as backup
        /// </summary>
        /// <param name="runtimeObj">the runtime object to update</param>
        /// <param name="dim">the sketch object to use</param>
        private void FillAdditionalData(ScripterRuntimeObject runtimeObj, Dimensioned dim)
        {
            // PIMaterial values matched here, ignoring case, write the material answer into the
            // parsed data; S-Tile also records the tile type as Tile. Other materials add nothing.
            var data = dim.ParseAdditionalData();
            if (String.Compare(dim.PIMaterial, "Tile/Slate", StringComparison.OrdinalIgnoreCase) == 0)
            {
                dim.AddOrReplaceAdditionalData(data, SCRIPT_QUEST_ROOF_FACE_NEW_MATERIAL, "TileAndSlate");
            }
            else if (String.Compare(dim.PIMaterial, "S-Tile", StringComparison.OrdinalIgnoreCase) == 0)
            {
                dim.AddOrReplaceAdditionalData(data, SCRIPT_QUEST_ROOF_FACE_NEW_MATERIAL, "TileAndSlate");
                dim.AddOrReplaceAdditionalData(data, "RoofFace.TileAndSlateType", "Tile");
            }
            else if (String.Compare(dim.PIMaterial, "Shake", StringComparison.OrdinalIgnoreCase) == 0)
            {
                dim.AddOrReplaceAdditionalData(data, SCRIPT_QUEST_ROOF_FACE_NEW_MATERIAL, "Shake");
            }
            else if (String.Compare(dim.PIMaterial, "Glass", StringComparison.OrdinalIgnoreCase) == 0)
            {
                dim.AddOrReplaceAdditionalData(data, SCRIPT_QUEST_ROOF_FACE_NEW_MATERIAL, "Glass");
            }

            // With no data the method returns before writing anything back to the object.
            if (data.Count == 0)
            {
                return;
            }
            foreach (var curPair in data)
            {
                // Each pair with a non-null key and value becomes an external variable named by
                // the fixed prefix plus the uppercased key, holding the uppercased value.
                var varKey = curPair.Item1?.ToUpper();
                var propKey = "DEFAULT_PropertyInsight" + varKey;
                
                if (varKey != null && curPair.Item2 != null)
                {
                    runtimeObj.ExternalVars.AddVar(propKey, curPair.Item2.ToUpper());
                }
            }
            // The parsed data, with any material entries added above, is written back to the
            // sketch object.
            dim.WriteAdditionalData(data);
        }

        private void RemovePreviouslyAddedLineItems()
        {
            // With no current document the null-conditional passes null as the group list.
            // Deletion is limited to line items of this script's algorithm type.
            var allGrps = _appDoc.GetCurrentDoc()?.GetAllGroupIDs();
            Host.DeleteAllLineItemsByAlgoType((int)_scriptType.GetAlgorithmType(), allGrps);
        }

        private void AddLineItemsToEstimate()
        {
            // grpIDToAutoCombine is shared by every AddValbenixLineItem call in this pass.
            var grpIDToAutoCombine = new Dictionary<string, List<uint>>();
            AlgorithmType altype = _scriptType.GetAlgorithmType();
            foreach (var item in _currItemsForAllObjs)
            {
                // When disabled questions are hidden, each item's CalcQty is replaced by a new
                // dictionary holding the same keys and combo objects.
                if (!_scripterRunTime.IsShowDisabledQuestions())
                {
                    Dictionary<int, ICalcQtyCombo> newCalcs = new Dictionary<int, ICalcQtyCombo>();
                    foreach (var calc in item.CalcQty)
                    {
                        var newCalc = calc.Value;
                        newCalcs.Add(calc.Key, newCalc);
                    }
                    item.CalcQty = newCalcs;
                }
                Host.AddValbenixLineItem(item, grpIDToAutoCombine, altype);
            }
        }

        private IEnumerable<IValbenixItemsLineItem> CreateValbenixItemsLineItems(ScripterCombinedOutput output)
        {
            var result = new List<ValbenixItemsLineItem>();

            // Null or empty output yields an empty list.
            if (output == null || output.Count == 0)
            {
                return result;
            }

            var exprEvals = new Dictionary<int, ExpressionEvaluator>();
            var grpIdToGrp = new Dictionary<int, Group>();

            // First pass: display order is turned on for every item if any box's key data has a
            // positive DisplayOrder.
            bool hasDisplayOrder = false;
            foreach (var curBox in output)
            {
                if (curBox == null) { continue; }
                ScripterDataObject key = curBox.KeyDataSet as ScripterDataObject;
                if (key.DisplayOrder > 0)
                {
                    hasDisplayOrder = true;
                    break;
                }
            }

            foreach (var curBox in output)
            {
                if (curBox == null) { continue; }

                ScripterDataObject curKeyDataObj = curBox.KeyDataSet as ScripterDataObject;
                string categoryID, selID, actID;
                // A box lacking the category, selection or action value is skipped.
                if (!curKeyDataObj.TryGetValue(SCRIPT_OUTPUT_CAT, out categoryID)
                    || !curKeyDataObj.TryGetValue(SCRIPT_OUTPUT_SEL, out selID)
                    || !curKeyDataObj.TryGetValue(SCRIPT_OUTPUT_ACT, out actID))
                {
                    continue;
                }

                // Holds one combined calc string per group id for this box.
                var groupCalc = new Dictionary<int, string>();

                foreach (var curItem in curBox.DataPerObject)
                {
                    string calc;
                    if (!curItem.Data.TryGetValue(SCRIPT_OUTPUT_CALC, out calc))
                    {
                        continue;
                    }

                    var sktObj = GetSktObjById((SktID)curItem.ObjectID);
                    var grp = sktObj?.GetGroup();
                    // Objects with no calc, no sketch object or no group are skipped.
                    if (grp == null)
                    {
                        continue;
                    }

                    // Objects whose group is the document or a structure are charged to the
                    // current level, or to the exterior level when the current level id does not
                    // resolve to a group.
                    if (grp is Document || grp is Structure)
                    {
                        grp = GetSktObjById(_curLevelId) as Group;
                        if (grp == null)
                        {
                            grp = (Group)GetSktObjById(_exteriorlevID);
                        }
                    }
                    var grpID = grp.GrpID;
                    var newCalc = GetCalcForObj(sktObj, calc);
                    string existingCalc;
                    // The first calc for a group is stored as is; later ones are joined with "+"
                    // only when the raw calc is not blank. Example: R1 and R2 in group 5 with calc
                    // "AREA" give "R1.AREA+R2.AREA".
                    if (!groupCalc.TryGetValue(grpID, out existingCalc))
                    {
                        existingCalc = newCalc;
                        grpIdToGrp[grpID] = grp;
                    }
                    else if (!String.IsNullOrWhiteSpace(calc))
                    {
                        existingCalc = existingCalc + "+" + newCalc;
                    }

                    groupCalc[grpID] = existingCalc;
                }

                foreach (var curGrpCalc in groupCalc)
                {
                    var curGrpID = curGrpCalc.Key;
                    var curGrpCalcValue = curGrpCalc.Value;
                    var curGrp = grpIdToGrp[curGrpID];

                    // Each group gets its own line item, built from a copy of the box's key data
                    // with the calc replaced by that group's combined string.
                    var newKeyObj = new ScripterDataObject(curKeyDataObj);
                    newKeyObj.AddOrChange(SCRIPT_OUTPUT_CALC, curGrpCalcValue);
                    var newValbenixObj = CreateLineItem(newKeyObj, curGrpID, curGrp.Name, hasDisplayOrder);

                    if (newValbenixObj != null)
                    {
                        bool added = false;
                        foreach (var existingGeomObj in result)
                        {
                            // An equal item for the same group absorbs the calc: it is appended
                            // with "+" to that group's existing entry, or added as a new
                            // CalcQtyCombo.
                            if (existingGeomObj.IsTheSame(newValbenixObj) && existingGeomObj.GroupId == newValbenixObj.GroupId) //these calcs can be concatenated
                            {                                
                                if (existingGeomObj.CalcQty.ContainsKey(curGrpID))
                                {
                                    var existingCalcQty = existingGeomObj.CalcQty[curGrpID];
                                    existingCalcQty.Calc += "+" + curGrpCalcValue;
                                }
                                else
                                {
                                    existingGeomObj.CalcQty[curGrpID] = new CalcQtyCombo(curGrpCalcValue, "", 0);
                                }
                                added = true;
                                break;
                            }
                        }

                        if (!added)
                        {
                            result.Add(newValbenixObj);
                        }
                    }
                }
            }

            //this is done here before simplification or variable replacement, 
            //because we may have associated calc formulas that represent label replacements for items like Tri-Punch/Seam
            CustomCombineItems(result);

            // Quantities are worked out per item after combining, sharing the evaluator
            // dictionary, group map and evaluation cache across all items.
            var exprEvalCache = new Dictionary<string, List<uint>>();
            foreach (var curGeomObj in result)
            {
                CalculateQuantitiesAndSimplifyCalcs(curGeomObj, exprEvals, grpIdToGrp, exprEvalCache);
            }

            return result;
        }

        #endregion Private Functions
    }
}
