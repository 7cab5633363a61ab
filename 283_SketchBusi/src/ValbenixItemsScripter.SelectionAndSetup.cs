/*
 * Prepares drawing objects for the scripting runtime and sends selection changes into it. Roof
 * panels are counted per group, and roof faces and vents get their additional-data strings
 * rewritten from their question=choice pairs and slope. Counts and ridge-vent lengths are then
 * written onto runtime objects as external variables. Setup compiles the script, builds a
 * ScripterRuntime, fills global variables from document preferences and host coverage lists, loads
 * the profile, user and document default objects, then adds all drawing objects and starts it.
 * Selection goes through ChangeSelectionInScripter, which undoes on error and keeps a backup of
 * non-default selections for later reselection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.Sys.Extras;
using Sketch.Utils;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    public partial class ValbenixItemsScripter : ValbenixItemsScripterBase
    {
        /// <summary>
        /// Adds one runtime object to the per-group counters the caller passes in. Objects with no
        /// roof panel category answer, or no valid associated group, are ignored. Counts only go
        /// up, so the caller needs fresh dictionaries for a fresh tally. Example: two SOLARPANEL
        /// objects in group G, one with an action containing REPLACE, leave
        /// solarPanelsPerGroup[G]=2 and solarPanelsPerGroupReplaced[G]=1.
        /// </summary>
        private static void AccumRoofPanelInfo(ScripterRuntimeObject runtimeObj, Dictionary<SktID, int> solarPanelsPerGroup,
            Dictionary<SktID, int> solarPanelsPerGroupReplaced, Dictionary<SktID, int> solarWHPerGroupReplaced)
        {
            if (runtimeObj.TryGetAnswer(SCRIPT_QUEST_ROOF_PANEL_CATEGORY, out var ans))
            {
                var groupId = (SktID)runtimeObj.GetAssociatedParent(SCRIPT_ASSOC_GROUP);
                if (groupId.IsValid())
                {
                    // Every solar panel adds to the total count. The action answer only decides
                    // whether the replaced count also goes up. `ans` is reused as the out
                    // variable, so after the next call it holds the action answer, not the
                    // category.
                    if (ans.Value == "SOLARPANEL")
                    {
                        if (solarPanelsPerGroup.TryGetValue(groupId, out var oldNum))
                        {
                            solarPanelsPerGroup[groupId] = oldNum + 1;
                        }
                        else
                        {
                            solarPanelsPerGroup.Add(groupId, 1);
                        }

                        // This is a substring test, so any action value containing REPLACE counts
                        // as a replacement.
                        if (runtimeObj.TryGetAnswer(SCRIPT_QUEST_ROOF_PANEL_ACTION, out ans) &&
                            ans.Value.Contains("REPLACE"))
                        {
                            if (solarPanelsPerGroupReplaced.TryGetValue(groupId, out var oldNum2))
                            {
                                solarPanelsPerGroupReplaced[groupId] = oldNum2 + 1;
                            }
                            else
                            {
                                solarPanelsPerGroupReplaced.Add(groupId, 1);
                            }
                        }
                    }
                    else if (ans.Value == SCRIPT_CHOICE_ROOF_PANEL_CATEGORY_SOLARWH &&
                             runtimeObj.TryGetAnswer(SCRIPT_QUEST_ROOF_PANEL_ACTION, out ans) &&
                             ans.Value.Contains("REPLACE"))
                    {
                        if (solarWHPerGroupReplaced.TryGetValue(groupId, out var oldNum))
                        {
                            solarWHPerGroupReplaced[groupId] = oldNum + 1;
                        }
                        else
                        {
                            solarWHPerGroupReplaced.Add(groupId, 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the three tallies from AccumRoofPanelInfo onto each group's runtime object as
        /// external variables, so it belongs after all objects are accumulated. A group missing
        /// from a dictionary gets no variable from that dictionary. Ids the runtime cannot find are
        /// skipped without error.
        /// </summary>
        private void SetRoofPanelCountForGroups(Dictionary<SktID, int> solarPanelsPerGroup,
            Dictionary<SktID, int> solarPanelsPerGroupReplaced, Dictionary<SktID, int> solarWHPerGroupReplaced)
        {
            foreach (var kv in solarPanelsPerGroup)
            {
                var id = kv.Key;
                var num = kv.Value;
                if (_scripterRunTime.TryGetObjectInternal((long)id, out var runtimeObject))
                {
                    runtimeObject.ExternalVars.AddOrChangeVar(SCRIPT_VAR_BUILDING_NUM_SOLOR_PANELS, num);
                }
            }

            foreach (var kv in solarPanelsPerGroupReplaced)
            {
                var id = kv.Key;
                var num = kv.Value;
                if (_scripterRunTime.TryGetObjectInternal((long)id, out var runtimeObject))
                {
                    runtimeObject.ExternalVars.AddOrChangeVar(SCRIPT_VAR_BUILDING_NUM_SOLAR_PANELS_REPLACED, num);
                }
            }

            foreach (var kv in solarWHPerGroupReplaced)
            {
                var id = kv.Key;
                var num = kv.Value;
                if (_scripterRunTime.TryGetObjectInternal((long)id, out var runtimeObject))
                {
                    runtimeObject.ExternalVars.AddOrChangeVar(SCRIPT_VAR_BUILDING_NUM_SOLAR_WH_REPLACED, num);
                }
            }
        }

        /// <summary>
        /// Finds the face a cornice return belongs to by looking at the other faces in the same
        /// wire frame that share its points. Points are walked in GetPoints order and the first
        /// point touching other faces decides. With exactly one such face, that face is returned.
        /// With several, the one whose XY plane direction is most angled from this face wins.
        /// Returns 0 when the parent is not a RoofWireFrame or no point touches another face.
        /// </summary>
        private SktID GetMainRoofFromCorniceReturn(RoofWireFace face)
        {
            if (face.Parent is RoofWireFrame wf)
            {
                foreach (RoofWirePoint pt in face.GetPoints())
                {
                    if (pt == null)
                    {
                        continue;
                    }

                    var facesConnectedToPt = wf?.GetFacesConnectedToPoint(pt.ID);
                    if (facesConnectedToPt != null)
                    {
                        var facesNotSame = new List<RoofWireFace>();
                        foreach (RoofWireFace otherFace in facesConnectedToPt)
                        {
                            if (otherFace != null && otherFace.ID != face.ID)
                            {
                                facesNotSame.Add(otherFace);
                            }
                        }

                        if (facesNotSame.Count == 1 && facesNotSame[0] != null)
                        {
                            return facesNotSame[0].ID;
                        }

                        // Example: neighbours at 10 and 90 degrees from this face's XY direction
                        // give the 90 degree face. Angles are compared as absolute values, and the
                        // strict > keeps the earlier face on a tie.
                        if (facesNotSame.Count >= 2)
                        {
                            var faceVectorXy = face.FacePlaneEq.GetVectorXY();
                            int index = -1;
                            double maxAngle = -1;
                            for (int i = 0; i < facesNotSame.Count; i++)
                            {
                                if (facesNotSame[i] != null)
                                {
                                    var otherFaceVectorXy = facesNotSame[i].FacePlaneEq.GetVectorXY();
                                    var angle = Math.Abs(faceVectorXy.AngleBetweenXY(otherFaceVectorXy, true));
                                    if (angle > maxAngle)
                                    {
                                        maxAngle = angle;
                                        index = i;
                                    }
                                }
                            }

                            // index stays -1 only when every entry is null; the search then moves
                            // on to the next point.
                            if (index >= 0 && facesNotSame[index] != null)
                            {
                                return facesNotSame[index].ID;
                            }
                        }
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Stores, for each ridge id, the vent length to subtract under the ridge vent subtract
        /// variable, rounded to two decimals (7.126 becomes 7.13). No subtraction happens here. Ids
        /// not found in the runtime are skipped.
        /// </summary>
        private void ReduceRidgeLenByRidgeVentsLen(Dictionary<SktID, double> subtractVentFromRidge)
        {
            foreach (var kv in subtractVentFromRidge)
            {
                var id = kv.Key;
                var len = kv.Value;
                if (_scripterRunTime.TryGetObjectInternal((long)id, out var runtimeObject))
                {
                    runtimeObject.ExternalVars.AddOrChangeVar(SCRIPT_VAR_RIDGE_VENT_SUBTRACT, Math.Round(len, 2));
                }
            }
        }

        /// <summary>
        /// Rewrites an object's additional-data string so the script sees a type-specific
        /// substitution portion. Objects with null data are left alone. Reference points are
        /// handled only when their element type is ROOFVENT; other reference points return
        /// unchanged. Roof faces go to cornice or slope handling, and all other types are
        /// untouched.
        /// </summary>
        private void SanitizbrimeRelObject(Dimensioned obj)
        {
            var addData = obj.PIAdditionalData;
            if (addData == null)
            {
                return;
            }

            if (obj is RefPoint refPoint)
            {
                if (refPoint.PIElementType == "ROOFVENT")
                {
                    SanitizeVent(refPoint, addData);
                }
                return;
            }

            if (obj is RoofWireFace rwf)
            {
                //Take care of returns for story pole and cornice returns
                if (rwf.PrimitiveType == PrimTypeEnum.CorniceEnd ||
                    rwf.PrimitiveType == PrimTypeEnum.CorniceStrip)
                {
                    // The whole string is upper-cased before Replace, so the stored data ends up
                    // upper case. The match is case-sensitive against that upper-cased text.
                    addData = addData.ToUpper().Replace(SCRIPT_SUBST_ROOF_FACE_PORTION, SCRIPT_SUBST_ROOF_CORNICE_PORTION);
                    rwf.PIAdditionalData = addData;
                }
                else
                {
                    SanitizeRoofWireFace(rwf, addData);
                }
            }
        }

        /// <summary>
        /// Picks the vent subtype from the first recognised question in the semicolon-separated
        /// question=choice list. It sets PIElementType, then swaps the generic vent portion for the
        /// subtype portion. Names are compared case-insensitively, and pieces without exactly one
        /// '=' are skipped. The category question with an unrecognised choice falls back to attic.
        /// If no question matches, the type stays ROOFVENT, no case below applies, and the data is
        /// stored back unchanged.
        /// </summary>
        private static void SanitizeVent(RefPoint refPoint, string addData)
        {
            var iter = addData ?? "";
            var splits = iter.Split(new char[] { ';' });
            foreach (var split in splits)
            {
                if (split == null)
                {
                    continue;
                }

                var questionChoice = split.Split(new char[] { '=' });
                if (questionChoice.Length != 2)
                {
                    continue;
                }

                var question = questionChoice[0];
                var choice = questionChoice[1];
                if (question == null || choice == null) 
                { 
                    continue;
                }

                if (string.Compare(question, SCRIPT_QUEST_ROOFVENT_CATEGORY, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (string.Compare(choice, SCRIPT_CHOICE_ROOFVENT_CATEGORY_PIPEJACK, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        refPoint.PIElementType = "ROOFVENT_PIPEJACK";
                        break;
                    }
                    if (string.Compare(choice, SCRIPT_CHOICE_ROOFVENT_CATEGORY_EXHAUST, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        refPoint.PIElementType = "ROOFVENT_EXHAUST";
                        break;
                    }
                    refPoint.PIElementType = "ROOFVENT_ATTIC";
                    break;
                }
                else if (string.Compare(question, SCRIPT_QUEST_ROOFVENT_ATTIC_CATEGORY, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    refPoint.PIElementType = "ROOFVENT_ATTIC";
                    break;
                }
            }

            // Each branch upper-cases the whole string before replacing the portion.
            switch (refPoint.PIElementType)
            {
                case "ROOFVENT_PIPEJACK":
                    addData = addData.ToUpper().Replace(SCRIPT_SUBST_ROOFVENT_PORTION, SCRIPT_SUBST_ROOFVENT_PIPEJACK_PORTION);
                    break;
                case "ROOFVENT_EXHAUST":
                    addData = addData.ToUpper().Replace(SCRIPT_SUBST_ROOFVENT_PORTION, SCRIPT_SUBST_ROOFVENT_EXHAUST_PORTION);
                    break;
                case "ROOFVENT_ATTIC":
                    addData = addData.ToUpper().Replace(SCRIPT_SUBST_ROOFVENT_PORTION, SCRIPT_SUBST_ROOFVENT_ATTIC_PORTION);
                    break;
            }

            refPoint.PIAdditionalData = addData;
        }

        /// <summary>
        /// Changes only faces whose slope from GetSlopeInches is below 2. Such a face either gets
        /// the slope override answer set to "N" in its serialized string, when composition new
        /// material or shingle metal type was chosen, or has its face portion replaced by the
        /// low-slope portion. Example: slope 1.5 with no such choice gives the low-slope portion.
        /// Slope 2 or more changes nothing. The caller has already returned on null data.
        /// </summary>
        private static void SanitizeRoofWireFace(RoofWireFace rwf, string addData)
        {
            var splits = addData.Split(new char[] { ';' });
            var roofFaceSlope = rwf.FacePlaneEq.GetSlopeInches();
            bool modifiedMaterial = false;

            foreach (var split in splits)
            {
                if (split == null)
                {
                    continue;
                }

                var questionChoice = split.Split(new char[] { '=' });
                if (questionChoice.Length != 2)
                {
                    continue;
                }

                var question = questionChoice[0];
                var choice = questionChoice[1];
                if (question == null || choice == null)
                {
                    continue;
                }

                if (string.Compare(question, SCRIPT_QUEST_ROOF_FACE_NEW_MATERIAL, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (string.Compare(choice, SCRIPT_CHOICE_ROOF_FACE_NEW_MATERIAL_COMPOSITION, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        modifiedMaterial = true;
                    }
                }
                else 
                if (string.Compare(question, SCRIPT_QUEST_ROOF_FACE_METAL_TYPE, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (string.Compare(choice, SCRIPT_CHOICE_ROOF_FACE_METAL_TYPE_SHINGLE, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        modifiedMaterial = true;
                    }
                }
            }

            if (SktMath.CompareDoubles(roofFaceSlope, 2) < 0)
            {
                if (modifiedMaterial)
                {
                    // When the override is set, the additional data is left as it was.
                    rwf.ScripterSerializedString = ScripterRuntimeObject.AddOrReplaceAnswerInSerializedString(rwf.ScripterSerializedString ?? "", SCRIPT_VAR_SLOPE_OVERRIDE, "N");
                    return;
                }

                addData = addData.ToUpper().Replace(SCRIPT_SUBST_ROOF_FACE_PORTION, SCRIPT_SUBST_ROOF_FACE_LOW_SLOPE_PORTION);
                rwf.PIAdditionalData = addData;
            }
        }

        /// <summary>
        /// Turns a UI selection into scripter ids. A roof wire frame group is swapped for its
        /// faces: the group is reported as deselected and each face under RWF2 as selected. Other
        /// objects are kept only when their scripter type is a legal master type. If nothing
        /// qualifies, the scripter selection is left as it was.
        /// </summary>
        public void UpdateScripterSelectedObjs(Base[] selObjs)
        {
            var ids = new List<SktID>();
            foreach (var obj in selObjs)
            {
                var objType = GetPiObjScripterNameType(obj);
                if (obj.IsA(TypeID.RoofWireFrameGroup))
                {
                    SendChangeInfo(ValbenixItemsScripterMessage.RemoveSelection, new List<object>(){ obj.ID});
                    foreach (var child in (obj as RoofWireFrameGroup).RWF2.ChildrenOfType<RoofWireFace>())
                    {
                        ids.Add(child.ID);
                        SendChangeInfo(ValbenixItemsScripterMessage.ObjectSelected, new List<object>() { child.ID });
                    }
                }
                else if (_scripter.MasterObjectTypeIsLegal(objType))
                {
                    ids.Add(obj.ID);
                }
            }

            if (ids.Count > 0)
            {
                ChangeSelectionInScripter(ids, true, ScripterRuntime.ChangeSelectionBehavior.AcceptNewSelectionWithNoModifications);
            }
        }

        /// <summary>
        /// Reapplies the backed-up selection using the runtime's
        /// ChangeNewSelectedObjectsToMatchExisting behaviour.
        /// </summary>
        public void ChangeNewSelectedObjectsToMatchExisting()
        {
            ChangeSelectionInScripter(SelectedItemsBackup, true, ScripterRuntime.ChangeSelectionBehavior.ChangeNewSelectedObjectsToMatchExisting);
        }

        /// <summary>
        /// Resets answers through the runtime, for all objects or only selected ones. The slope
        /// override variable and the insight inspection filter are always left out of the reset. On
        /// failure the last runtime step is undone before the error is reported.
        /// </summary>
        public void ResetScripterObjAnswersToDefaults(bool selectedOnly = false)
        {
            var varsNotToReset = new List<string>();
            varsNotToReset.Add(SCRIPT_VAR_SLOPE_OVERRIDE);
            varsNotToReset.Add(SCRIPT_FILTER_PROP_INSIGHT_INSPECTION);
            var err = _scripterRunTime.ResetAnswers(selectedOnly, varsNotToReset);
            if (err.ErrorType != ScripterErrorType.None)
            {
                Undo();
                ScriptError(err, "Failed to reset objects");
            }
        }

        /// <summary>
        /// Maps each defaults message to the matching default object id. Any other message leaves
        /// id 0, which is still passed on as the selection.
        /// </summary>
        public void SelectDefaultsObjInScripter(MESSAGE_ID id)
        {
            var objId = (SktID)0;
            switch (id)
            {
                case MESSAGE_ID.SKE_VALBENIX_ITEMS_DISPLAY_PROFILE_DEFAULTS:
                    objId = (SktID)9223372036854775806L;
                    break;
                case MESSAGE_ID.SKE_VALBENIX_ITEMS_DISPLAY_ESTIMATE_DEFAULTS:
                    objId = (SktID)9223372036854775804L;
                    break;
                case MESSAGE_ID.SKE_VALBENIX_ITEMS_DISPLAY_USER_DEFAULTS:
                    objId = (SktID)9223372036854775805L;
                    break;
            }

            ChangeSelectionInScripter(new List<SktID> { objId }, true, 
                ScripterRuntime.ChangeSelectionBehavior.AcceptNewSelectionWithNoModifications);
        }

        /// <summary>
        /// CleanUpSelectedItemsBackup runs first, so the reselection uses the cleaned backup.
        /// </summary>
        public void ResetSelectionToPrevious()
        {
            CleanUpSelectedItemsBackup();
            ChangeSelectionInScripter(SelectedItemsBackup, true, ScripterRuntime.ChangeSelectionBehavior.AcceptNewSelectionWithNoModifications);
        }

        /// <summary>
        /// The main selection path. Profile defaults get no auto-expanded filters; anything else
        /// gets DefaultExpandedFilterCount. _defaultObjSelected is true only when exactly one
        /// default object is selected. On error the method undoes, reports and returns before the
        /// backup or outcome handling. Only non-default selections replace SelectedItemsBackup,
        /// which stores the caller's list itself.
        /// </summary>
        public void ChangeSelectionInScripter(List<SktID> ids, bool changePaneTab = true, 
            ScripterRuntime.ChangeSelectionBehavior behavior = ScripterRuntime.ChangeSelectionBehavior.AcceptNewSelectionWithNoModifications)
        {
            if (ids.Count == 1 && ItemIsScripterProfDefaultObj(ids[0]))
            {
                _scripterRunTime.SetFiltersToAutoUncollapse(0);
            }
            else
            {
                _scripterRunTime.SetFiltersToAutoUncollapse(DefaultExpandedFilterCount);
            }

            _defaultObjSelected = ids.Count == 1 && ItemIsScripterDefaultObj(ids[0]);

            var longIds = ids.Cast<long>().ToList();
            var err = _scripterRunTime.ChangeSelectionForObjects(longIds, behavior, out var outcome);
            if (err.ErrorType != ScripterErrorType.None)
            {
                Undo();
                ScriptError(err, "Failed to change selection");
                return;
            }

            // When the runtime reports a variant switch, the same ids are applied again with the
            // plain behaviour. The outcome of that second call is the one handled.
            if (outcome == ScripterRuntime.ChangeSelectionOutcome.SwitchedVariant)
            {
                err = _scripterRunTime.ChangeSelectionForObjects(longIds, ScripterRuntime.ChangeSelectionBehavior.AcceptNewSelectionWithNoModifications, out outcome);
                if (err.ErrorType != ScripterErrorType.None)
                {
                    Undo();
                    ScriptError(err, "Failed to change selection");
                    return;
                }
            }

            if (!_defaultObjSelected)
            {
                SelectedItemsBackup = ids;
            }
            
            HandleScripterOutcome(outcome);
        }

        public void HandleValbenixItemsActionChangedEvent(List<object> data)
        {
            ValbenixItemsActionChangedProcessor(_scripterRunTime, data);
        }

        /// <summary>
        /// Errors are only reported; there is no undo here, unlike the selection and reset paths.
        /// </summary>
        public void ChangeFilterCollapsed(string filterName, bool collapsed)
        {
            var err = _scripterRunTime.ChangeCollapseForFilter(filterName, collapsed);
            if (err.ErrorType != ScripterErrorType.None)
            {
                ScriptError(err, "Failed to Expand/Collapse Filter");
                return;
            }
        }

        /// <summary>
        /// Undo and Redo do nothing unless CanUndo or CanRedo allows them. The error paths in this
        /// class depend on that guard.
        /// </summary>
        public void Undo()
        {
            if (CanUndo)
            {
                _scripterRunTime.Undo();
            }
        }

        public void Redo()
        {
            if (CanRedo)
            {
                _scripterRunTime.Redo();
            }
        }

        public ScripterError ShowDisabledQuestions(bool show)
        {
            return _scripterRunTime.ShowDisabledQuestions(show);
        }

        /// <summary>
        /// True for any of the three fixed ids that SharedSetup and SetupScripterRunTimeInternal
        /// give to the profile, document and user default objects.
        /// </summary>
        public bool ItemIsScripterDefaultObj(SktID id)
        {
            return ItemIsScripterProfDefaultObj(id) ||
                    ItemIsScripterDocDefaultObj(id) ||
                    ItemIsScripterUserDefaultObj(id);
        }

        public bool ItemIsScripterProfDefaultObj(SktID id)
        {
            return (long)id == 9223372036854775806L;
        }

        public bool ItemIsScripterDocDefaultObj(SktID id)
        {
            return (long)id == 9223372036854775804L;
        }

        public bool ItemIsScripterUserDefaultObj(SktID id)
        {
            return (long)id == 9223372036854775805L;
        }

        public string GetSerializedDataForObject(SktID objId)
        {
            return _scripterRunTime.GetSerializedDataForObject((long)objId);
        }

        public ScripterCombinedOutput GetCombinedOutputForSelectedObjects(string dataType)
        {
            var output = _scripterRunTime.GetCombinedOutputForSelectedObjects(SCRIPT_OUTPUT_ITEM);
            return output;
        }

        public ScripterCombinedOutput GetCombinedOutputForAllObjects(string dataType)
        {
            var output = _scripterRunTime.GetCombinedOutputForAllObjects(SCRIPT_OUTPUT_ITEM);
            return output;
        }

        /// <summary>
        /// Selects the objects of the first attention-needed group. Nothing happens when the list
        /// is null or empty, or its first entry is null.
        /// </summary>
        public void ChangeObjectsToAttentionNeededObjs()
        {
            if (_attentionNeededQuestions?.Count > 0 && _attentionNeededQuestions[0] != null)
            {
                ChangeSelectionInScripter(_attentionNeededQuestions[0].Cast<SktID>().ToList(), true,
                    ScripterRuntime.ChangeSelectionBehavior.AcceptNewSelectionWithNoModifications);
            }
        }

        /// <summary>
        /// With no groups this returns a one-element list holding id 0, not an empty list.
        /// </summary>
        public List<SktID> GetFirstAttentionNeededItemIds()
        {
            if (_attentionNeededQuestions?.Count > 0)
            {
                return _attentionNeededQuestions[0].Cast<SktID>().ToList();
            }
            return new List<SktID> { 0 };
        }

        /// <summary>
        /// Sums the ids across all groups; groups [[a,b],[c]] give 3.
        /// </summary>
        public int GetCountOfAttentionNeededObjs()
        {
            if (_attentionNeededQuestions == null)
            {
                return 0;
            }

            int count = 0;
            foreach (var list in _attentionNeededQuestions)
            {
                count += list.Count;
            }

            return count;
        }

        /// <summary>
        /// The order matters: old line items are removed before the new ones are built and added.
        /// </summary>
        public void UpdateLineItemsInEstimate()
        {
            RemovePreviouslyAddedLineItems();
            UpdateValbenixItemsLineItems();
            AddLineItemsToEstimate();
        }

        /// <summary>
        /// Items for selected objects are rebuilt on every call. Items for all objects are rebuilt
        /// only on the first call or when the runtime output differs from the previous call.
        /// Example: two calls with equal output rebuild the all-objects list only once. _prevOutput
        /// is updated before either rebuild.
        /// </summary>
        public void UpdateValbenixItemsLineItems()
        {
            var output = _scripterRunTime.GetCurrentOutput();
            var doAll = (_prevOutput == null || !_prevOutput.IsEqual(output));
            _prevOutput = output;

            var combinedOutput = _scripterRunTime.GetCombinedOutputForSelectedObjects(SCRIPT_OUTPUT_ITEM);
            _currItemsForSelectedObjs = CreateValbenixItemsLineItems(combinedOutput);

            if (doAll)
            {
                var combinedOutputAll = _scripterRunTime.GetCombinedOutputForAllObjects(SCRIPT_OUTPUT_ITEM);
                _currItemsForAllObjs = CreateValbenixItemsLineItems(combinedOutputAll);
            }
        }

        /// <summary>
        /// Detaches ChangeEvent here; CleanScripterRuntime detaches EvalVar.
        /// </summary>
        public void CleanUp()
        {
            _scripterRunTime.ChangeEvent -= ScripterChangeFunc;
            CleanScripterRuntime();
        }

        /// <summary>
        /// Also runs before a new runtime replaces the old one, so the old runtime stops calling
        /// EvalVar.
        /// </summary>
        private void CleanScripterRuntime()
        {
            if (_scripterRunTime != null)
            {
                _scripterRunTime.EvalVar -= EvalVar;
            }
        }

        /// <summary>
        /// Compiles the script stored on the current document. The overload below compiles the
        /// given string instead; both run SharedSetup first.
        /// </summary>
        private void SetupScripter()
        {
            SharedSetup();
            var compressed = _appDoc.GetValbenixItemsScriptOnCurrDoc(10, _scriptType,
                out var version);
            CompileFromCompressedScript(compressed);
        }

        private void SetupScripter(string rawScript)
        {
            SharedSetup();
            CompileFromCompressedScript(rawScript);
        }

        /// <summary>
        /// Sets engine version 10, registers master object types and the data template, and ties
        /// the three default object ids to their association names. It runs before compiling.
        /// </summary>
        private void SharedSetup()
        {
            _scripter.CurrentEngineVersion = 10;
            AddMasterObjectTypesToScripter();
            AddMasterDataTemplate();
            _scripter.SetMasterAssociation(9223372036854775806L, SCRIPT_ASSOC_PROFILE_DEF);
            _scripter.SetMasterAssociation(9223372036854775805L, SCRIPT_ASSOC_USER_DEF);
            _scripter.SetMasterAssociation(9223372036854775804L, SCRIPT_ASSOC_DOCUMENT_DEF);
        }

        /// <summary>
        /// Tries once keeping user defaults. On failure it retries with resetUserDefaults, which
        /// skips loading them, and reports only if that also fails. Additional vars are added
        /// either way, after the runtime exists.
        /// </summary>
        private void SetupScripterRunTime()
        {
            var err = SetupScripterRunTimeInternal();
            if (err.ErrorType != ScripterErrorType.None)
            {
                err = SetupScripterRunTimeInternal(true);
                if (err.ErrorType != ScripterErrorType.None)
                {
                    ScriptError(err, "SmartScope failed to start");
                }
            }

            if (_additionalVars != null)
            {
                _scripterRunTime.ExternalGlobalVars.AddOrChangeVars(_additionalVars);
            }
        }

        /// <summary>
        /// Replaces the runtime in a fixed order: detach the old handlers, create and wire the new
        /// runtime, fill globals, load the profile, user and document objects, add all drawing
        /// objects, then start with the UI culture name. If document preferences are null it
        /// returns no error right after wiring, with no objects loaded and Start not called.
        /// </summary>
        private ScripterError SetupScripterRunTimeInternal(bool resetUserDefaults = false)
        {
            CleanScripterRuntime();

            _scripterRunTime = new ScripterRuntime(_scripter,
                50, false, _outputOnDemand);
            _scripterRunTime.EvalVar += EvalVar;
            _scripterRunTime.ChangeEvent += ScripterChangeFunc;

            var docPrefs = _appDoc.GetCurDocPrefs();
            if (docPrefs == null)
            {
                return ScripterError.None;
            }

            // Globals are cleared first, so the AddVar calls below start from an empty set.
            _scripterRunTime.ExternalGlobalVars.Reset();
            
            SetAutoWasteVars(docPrefs);

            var depBy = Host.GetDepreciateByAge() ? "1" : "0";
            _scripterRunTime.ExternalGlobalVars.AddVar(SCRIPT_VAR_PARAMS_DEPREC_BY_AGE, depBy);

            var recov = Host.GetDefaultRecoverable() ? "1" : "0";
            _scripterRunTime.ExternalGlobalVars.AddVar(SCRIPT_VAR_PARAMS_DEPREC_RECOVERABLE, recov);

            // Each coverage becomes a choice with id prefix + Item1 and label Item2. The first
            // non-null one becomes the default. The list is serialized and stored even when empty,
            // with a null default.
            var covs = Host.GetCoverageList();
            var choices = new List<Tuple<string, string>>();
            string firstId = null;
            if (covs != null)
            {
                foreach (var cov in covs)
                {
                    if (cov != null)
                    {
                        var choiceId = SCRIPT_CHOICE_PARAMS_PREFIX + cov.Item1;
                        choices.Add(new Tuple<string, string>(choiceId, cov.Item2));
                        if (firstId == null)
                        {
                            firstId = choiceId;
                        }
                    }
                }
            }

            string covsStr;
            Scripter.SerializeChoices(choices, firstId, out covsStr);
            _scripterRunTime.ExternalGlobalVars.AddVar(SCRIPT_VAR_PARAMS_COVERAGES, covsStr);

            choices = new List<Tuple<string, string>>();
            var codeUpgradeCovs = Host.GetCodeUpgradeCoverageList();
            firstId = null;
            if (codeUpgradeCovs != null)
            {
                foreach (var cov in codeUpgradeCovs)
                {
                    if (cov != null)
                    {
                        var choiceId = SCRIPT_CHOICE_PARAMS_PREFIX + cov.Item1;
                        choices.Add(new Tuple<string, string>(choiceId, cov.Item2));
                        if (firstId == null)
                        {
                            firstId = choiceId;
                        }
                    }
                }
            }

            // The existence flag is "1" or "0"; the serialized upgrade list is stored only when
            // there is at least one choice.
            if (choices.Count > 0)
            {
                string str;
                Scripter.SerializeChoices(choices, firstId, out str);

                _scripterRunTime.ExternalGlobalVars.AddVar(SCRIPT_VAR_PARAMS_UPGRADE_COVERAGES_EXIST, "1");
                _scripterRunTime.ExternalGlobalVars.AddVar(SCRIPT_VAR_PARAMS_UPGRADE_COVERAGES, str);
            }
            else
            {
                _scripterRunTime.ExternalGlobalVars.AddVar(SCRIPT_VAR_PARAMS_UPGRADE_COVERAGES_EXIST, "0");
            }

            // Profile defaults come from the in-memory saved string when present, otherwise from
            // the host's compressed string after decompression. Like the other two default objects
            // it is marked NoReset.
            var profObj = new ScripterRuntimeObject(9223372036854775806L, SCRIPT_MT_PROFILE_DEFAULTS)
            {
                NoReset = true
            };

            if (!string.IsNullOrEmpty(_savedProfileDefaults))
            {
                var sd = _savedProfileDefaults;
                profObj.Deserialize(sd);
            }
            else
            {
                var serializedString = Host.GetValbenixItemsProfileDefaults(_scriptType, false);
                if (!string.IsNullOrEmpty(serializedString))
                {
                    serializedString = DecompressToString(serializedString);
                    profObj.Deserialize(serializedString);
                }
            }

            _scripterRunTime.LoadObject(profObj);

            var userObj = new ScripterRuntimeObject(9223372036854775805L, SCRIPT_MT_USER_DEFAULTS)
            {
                NoReset = true
            };

            // User defaults are read from the document. When the document has none, the host's
            // defaults are used and written back to the document. With resetUserDefaults the
            // object is loaded with no answers.
            if (!resetUserDefaults)
            {
                var savedDefaults = _appDoc.GetValbenixItemUserDefaultsOnCurrDoc();
                if (string.IsNullOrEmpty(savedDefaults))
                {
                    savedDefaults = Host.GetValbenixItemsUserDefaults(_scriptType);
                    _appDoc.SetValbenixItemUserDefaultsOnCurrDoc(savedDefaults);
                }

                if (!string.IsNullOrEmpty(savedDefaults))
                {
                    userObj.Deserialize(savedDefaults);
                }
            }

            _scripterRunTime.LoadObject(userObj);

            var docObj = new ScripterRuntimeObject(9223372036854775804L, SCRIPT_MT_DOCUMENT)
            {
                NoReset = true
            };
            // The commercial flag starts as "0" before any document data is deserialized.
            docObj.ExternalVars.AddVar(SCRIPT_VAR_DOC_IS_COMMERCIAL, "0");

            if (CurrentDoc.ScripterSerializedString != null)
            {
                docObj.Deserialize(CurrentDoc.ScripterSerializedString);
            }
            _scripterRunTime.LoadObject(docObj);


            // The default objects are loaded before the drawing objects are added.
            AddAllObjsToScripter();

            return _scripterRunTime.Start(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// Each waste flag is stored as "1" or "0". For valleys, 1 gives closed, 2 gives woven, and
        /// any other value (0, 3, negative) gives open.
        /// </summary>
        private void SetAutoWasteVars(Sketch.CoreInterface.DocumentPreferences docPrefs)
        {
            _scripterRunTime.ExternalGlobalVars.AddOrChangeVar(SCRIPT_VAR_SETTINGS_WASTE_AUTO_WASTE,
                docPrefs.AutoCalcRoofWaste ? "1" : "0");
            _scripterRunTime.ExternalGlobalVars.AddOrChangeVar(SCRIPT_VAR_SETTINGS_WASTE_INC_EAVE_START,
                docPrefs.AutoCalcRoofWasteStarter ? "1" : "0");
            _scripterRunTime.ExternalGlobalVars.AddOrChangeVar(SCRIPT_VAR_SETTINGS_WASTE_INC_RAKE_START,
                docPrefs.AutoCalcRoofWasteRakeStarter ? "1" : "0");
            _scripterRunTime.ExternalGlobalVars.AddOrChangeVar(SCRIPT_VAR_SETTINGS_WASTE_INC_RIDGE_CAP,
                docPrefs.AutoCalcRoofWasteRidgeHipCap ? "1" : "0");
            string strValleyChoice = null;
            switch (docPrefs.AutoCalcRoofWasteValleys)
            {
                case 1:
                    strValleyChoice = SCRIPT_ANS_SETTINGS_WASTE_VALLEYS_CLOSED;
                    break;
                case 2:
                    strValleyChoice = SCRIPT_ANS_SETTINGS_WASTE_VALLEYS_WOVEN;
                    break;
                default:
                    strValleyChoice = SCRIPT_ANS_SETTINGS_WASTE_VALLEYS_OPEN;
                    break;
            }
            _scripterRunTime.ExternalGlobalVars.AddOrChangeVar(SCRIPT_VAR_SETTINGS_WASTE_VALLEYS,
                strValleyChoice);
        }
        
        /// <summary>
        /// Rebuilds the lowest-Z data for the exterior level's roof faces. With no exterior level,
        /// the old data is kept. Otherwise the list and index are cleared and each face not already
        /// in _faceIndexDict starts a new numbered group through ProcessTheFacesForLowestZ. Cornice
        /// faces are handled last.
        /// </summary>
        private void SetLowestPointsForEachFace()
        {
            var lvl = _appDoc.GetCurrentDoc().GetExteriorLevel();
            if (lvl == null)
            {
                return;
            }

            var faces = lvl.GetAllRoofWireFaces();

            _facesLowestZList.Clear();
            _faceIndexDict.Clear();
            int faceNum = -1;
            foreach (var face in faces)
            {
                var id = face.ID;
                if (!_faceIndexDict.ContainsKey(id))
                {
                    faceNum++;
                    var visitedIds = new List<SktID>();
                    // Each group starts with an empty id list and double.MaxValue, so any real Z
                    // is lower.
                    var data = ProcessTheFacesForLowestZ(face, visitedIds, new Tuple<List<SktID>, double>(new List<SktID>(), double.MaxValue), faceNum);
                    _facesLowestZList.Add(data);
                }
            }

            SetLowestPointsForCorniceFaces();
        }
    }
}
