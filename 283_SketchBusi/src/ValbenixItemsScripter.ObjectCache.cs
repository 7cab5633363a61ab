/*
 * Keeps the scripter's picture of the sketch in step with the document and applies the scripter's
 * change events back to sketch objects. A name-to-ID cache and a flat object list are rebuilt from
 * the current document and adjusted as undo and redo detach or reattach objects. Detached objects
 * are stored as "parentID:xml" text, which ReattachSketchObject parses to restore them. Roof faces
 * are grouped by a recursive walk over shared points. _faceIndexDict maps each face ID to a slot
 * in _facesLowestZList holding that group's lowest base height. Cornice faces are first marked -1
 * and later given their own slots by SetLowestPointsForCorniceFaces, so the walk must run before
 * that method. ScripterChangeFunc routes answers to property setters, type changes and the
 * ice-and-water underlay builders, which are chosen by script version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    public partial class ValbenixItemsScripter : ValbenixItemsScripterBase
    {
        /// <summary>
        /// Walks depth first from face through each of its points into every face sharing that
        /// point, so one call covers a connected patch of roof. pointIds is shared across the whole
        /// recursion and stops any point from being expanded twice. _faceIndexDict stops any face
        /// from being entered twice. Every non-cornice face reached is tagged with index, and its
        /// ID is appended to the list in tuple.Item1; that same list object is passed down, so only
        /// the double changes between calls. The returned tuple carries the lowest base height
        /// seen.
        /// </summary>
        private Tuple<List<SktID>, double> ProcessTheFacesForLowestZ(RoofWireFace face, List<SktID> pointIds, Tuple<List<SktID>, double> tuple, int index)
        {
            foreach (RoofWirePoint pt in face.GetPoints())
            {
                if (pt == null)
                    continue;
                var ptID = pt.ID;
                // Marking the point before expanding it keeps the recursion from looping back
                // through the same corner from a neighbouring face.
                if (pointIds.Contains(ptID))
                    continue;
                pointIds.Add(ptID);
                var parentRWF = face.Parent as RoofWireFrame;
                // A face whose parent is not a RoofWireFrame yields null here, so its points add
                // nothing beyond being recorded in pointIds.
                var faces = parentRWF?.GetFacesConnectedToPoint(pt.ID);
                if (faces == null)
                    continue;
                foreach (RoofWireFace glr in faces)
                {
                    if (glr == null) continue;
                    var glrID = glr.ID;
                    // A face already in the dictionary was either grouped earlier in this walk or
                    // in another walk, or set aside as a cornice, so it is not revisited.
                    if (_faceIndexDict.ContainsKey(glrID))
                        continue;

                    // Cornices are left out of every group; they are queued for
                    // SetLowestPointsForCorniceFaces, and the -1 entry marks them as seen so later
                    // walks skip them.
                    if (glr.PrimitiveType == PrimTypeEnum.CorniceStrip || glr.PrimitiveType == PrimTypeEnum.CorniceEnd)
                    {
                        _facesCornices.Add(glr);
                        _faceIndexDict.Add(glrID, -1);
                        continue;
                    }

                    // When Item1 is null no IDs are collected, but heights and indexes are still
                    // tracked.
                    tuple.Item1?.Add(glrID);
                    // The minimum counts the base heights of both the face being walked from and glr.
                    var lowestZ = Math.Min(Math.Min(face.GetBaseHeight(), glr.GetBaseHeight()), tuple.Item2);
                    // The face is registered before recursing so the recursive call, which sees
                    // glr's own points, finds it in _faceIndexDict and does not enter it again.
                    _faceIndexDict.Add(glrID, index);
                    // The returned tuple replaces the local one so a lower height found deeper is
                    // carried into later neighbours. For example, if Item2 is 12, face sits at 10
                    // and glr at 8, the call proceeds with 8, and a face at 5 further on brings it
                    // down to 5.
                    tuple = ProcessTheFacesForLowestZ(glr, pointIds, new Tuple<List<SktID>, double>(tuple.Item1, lowestZ), index);
                }
            }
            return tuple;
        }

        /// <summary>
        /// Gives every queued cornice its own one-member group whose height is the cornice's own
        /// base height. It also replaces the -1 placeholder in _faceIndexDict with the new slot.
        /// Before that, each exterior-level face is tested against the cornice: its XY bounds must
        /// overlap, its plane must lie more than 0 and at most 5 below the cornice top, and it must
        /// pass the polygon test. Faces that pass all three are collected in faceUnderCornice.
        /// </summary>
        private void SetLowestPointsForCorniceFaces()
        {
            var exteriorLevel = _appDoc.GetCurrentDoc().GetExteriorLevel();
            // Without an exterior level nothing is added, and the cornices keep the -1 index set
            // during the walk.
            if (exteriorLevel == null)
                return;
            var rwfs = exteriorLevel.GetAllRoofWireFaces();

            foreach (var cornice in _facesCornices)
            {
                var faceUnderCornice = new List<RoofWireFace>();
                var iceAndWaterMissing = false;
                // Find all the faces a cornice overlaps
                BoundingCube bcCornice = cornice.GetBoundingCube();
                foreach (var face in rwfs)
                {
                    // The cornice also appears in the level's face list, so it is skipped by ID.
                    if (face.ID != cornice.ID)
                    {
                        BoundingCube bc = face.GetBoundingCube();

                        // Are the BoundingCubes intersecting (0 tolerance)?
                        if (!bcCornice.OverlapsXY(ref bc, 0.0, true))
                            continue;

                        // Are the faces touching in the Z-axis?
                        var faceCornicePlaneHiPt = bcCornice.Hi;
                        var facePlaneEq = face.FacePlaneEq;
                        // Drops the top corner of the cornice box straight down (along Z) onto the
                        // candidate face's plane. The Z gap between the two is how far the cornice
                        // rises above that face at that spot.
                        PointD projected = faceCornicePlaneHiPt.ProjectZToPlane(ref facePlaneEq);
                        // For example, a Hi.Z of 10000 against a projected Z of 7000 gives 3000 /
                        // 1524 ≈ 1.97, which falls inside the (0, 5] window and is kept.
                        var zRise = (bcCornice.Hi.Z - projected.Z) / 1524.0; // 5 = 5'

                        // Faces level with or above the cornice top, or more than 5 below it, are
                        // ruled out.
                        if (zRise <= 0 || zRise > 5)
                            continue;

                        // Is this face underneath the cornice?
                        var corPoly = cornice.Polygon2D;
                        var facePoly = face.Polygon2D;
                        if (corPoly.IsPolyInsidePoly(facePoly))
                        {
                            // Yes this face is underneath the cornice
                            faceUnderCornice.Add(face);
                        }
                    }
                }

                if (iceAndWaterMissing)
                    continue;
                // The group holds only the cornice ID; faceUnderCornice plays no part in the
                // stored height.
                _facesLowestZList.Add(new Tuple<List<SktID>, double>(new List<SktID> { cornice.ID }, cornice.GetBaseHeight()));
                // Count - 1 is the slot just appended. The indexer overwrites the -1 from the
                // walk, or adds the key if the cornice was never registered.
                _faceIndexDict[cornice.ID] = _facesLowestZList.Count - 1;
            }
        }
        
        /// <summary>
        /// Rebuilds _valleyMetalLines from scratch from the RefLines whose PIElementType is
        /// METALVALLEY. Each stored pair is the line's first and second control point. Lines of
        /// that type with any other number of control points are neither collected nor hidden.
        /// </summary>
        private void GatherValleyMetalLines(List<Dimensioned> objList)
        {
            _valleyMetalLines.Clear();
            foreach (var d in objList)
            {
                var refLine = d as RefLine;
                if (refLine == null)
                    continue;
                if (refLine.PIElementType != "METALVALLEY")
                    continue;
                var line = refLine.GetLine();
                if (line.GetNumControlPoints() != 2)
                    continue;
                PointD start = line.GetControlPoint(0);
                PointD end = line.GetControlPoint(1);
                _valleyMetalLines.Add(new Tuple<PointD, PointD>(start, end));
                // Only lines that were captured as segments are hidden.
                refLine.Hidden = true;
            }
        }

        /// <summary>
        /// Looks up the face's group slot, then that group's lowest height; a null group entry
        /// yields 0. The dictionary indexer throws KeyNotFoundException for a face ID that was
        /// never registered.
        /// </summary>
        private double GetBaseHeightForFace(SktID faceId)
        {
            var ndx = _faceIndexDict[faceId];
            return _facesLowestZList[ndx]?.Item2 ?? 0;
        }

        /// <summary>
        /// Both collections are cleared together because RecreatbrimeRelObjCache refills them in
        /// one pass and they are expected to describe the same objects.
        /// </summary>
        private void ClearSketchObjectCache()
        {
            _allSktObjs.Clear();
            _objCodeCache.Clear();
        }

        /// <summary>
        /// Every Dimensioned object found recursively in the current document goes into the flat
        /// list and, by name, into the code cache.
        /// </summary>
        private void RecreatbrimeRelObjCache()
        {
            ClearSketchObjectCache();
            foreach (var obj in _appDoc.GetCurrentDoc().AllRecursive<Dimensioned>())
            {
                _allSktObjs.Add(obj);
                AddSketchObjectToCache(obj);
            }
        }

        /// <summary>
        /// The first object seen with a given name keeps the entry; later objects with the same
        /// name are not added, so the cache holds the earliest ID in enumeration order.
        /// </summary>
        private void AddSketchObjectToCache(Dimensioned obj)
        {
            var objName = GetCacheObjName(obj);
            var id = obj.ID;
            if (!_objCodeCache.ContainsKey(objName))
                _objCodeCache.Add(objName, id);
        }

        /// <summary>
        /// Removal is by name alone; the stored ID is not compared with obj.ID.
        /// </summary>
        private void RemovbrimeRelObjectFromCache(Dimensioned obj)
        {
            var objName = GetCacheObjName(obj);
            _objCodeCache.Remove(objName);
        }

        /// <summary>
        /// Roof wire faces are keyed by a name built from their FaceID, and every other object by
        /// its Code. This is the same key AddSketchObjectToCache and RemovbrimeRelObjectFromCache
        /// use.
        /// </summary>
        private static string GetCacheObjName(Dimensioned obj)
        {
            string name;
            if (obj is RoofWireFace face)
                name = IDMethods.ToFaceName(face.FaceID);
            else
                name = obj.Code;
            return name;
        }

        /// <summary>
        /// Returns the live list itself, so changes made by a caller show up in the cache.
        /// </summary>
        private List<Dimensioned> GetAllSktObjs()
        {
            return _allSktObjs;
        }

        /// <summary>
        /// Resolves against the current document, not the local cache, so objects added after the
        /// last rebuild are still found.
        /// </summary>
        private Dimensioned GetSktObjById(SktID objId)
        {
            return CurrentDoc.GetByID<Dimensioned>(objId);
        }

        /// <summary>
        /// Dispatches one scripter change event. Undo/redo of an addition detaches the object, and
        /// undo/redo of a removal reattaches it from its serialized data. Answers are routed to
        /// property changes, and type changes rewrite PIElementType. Selection events become
        /// messages. A finished operation writes runtime data back, posts changes and reports
        /// display updates. The remaining change types are accepted and ignored.
        /// </summary>
        private void ScripterChangeFunc(ScripterChangeAction action)
        {
            switch (action.TypeOfChange)
            {
                case ScripterChangeAction.ChangeType.ObjectAdded:
                    // On undo/redo the added object must disappear. Its cache entry is removed
                    // first, while its name can still be computed in place; then it is notified,
                    // detached from its parent, and the sketch is refreshed.
                    if (action.Reason == ScripterChangeAction.ReasonType.UndoRedo)
                    {
                        var idObj = (SktID) action.ObjectID;
                        var obj = (Dimensioned) GetSktObjById(idObj);
                        if (obj != null)
                        {
                            RemovbrimeRelObjectFromCache(obj);
                            obj.BeforeRemovedFromValbenixItems();
                            obj.DisconnectFromParent();
                            SendChangeInfo(ValbenixItemsScripterMessage.RefreshSketch);
                        }
                    }
                    break;
                case ScripterChangeAction.ChangeType.ObjectRemoved:
                    // On undo/redo the removed object is rebuilt from serialized data. If that
                    // throws, the scripter step is undone and the same exception is rethrown with
                    // its stack trace intact.
                    if (action.Reason == ScripterChangeAction.ReasonType.UndoRedo)
                    {
                        try
                        {
                            ReattachSketchObject(action);
                        }
                        catch (Exception)
                        {

                            Undo();
                            throw;
                        }
                    }
                    break;
                case ScripterChangeAction.ChangeType.AnswerAddedOrChanged:
                {
                    // Without a question name the event ends here, and the host is not marked
                    // changed.
                    if (action.QuestionName == null)
                        break;

                    var stripTextureChange        = action.QuestionName == SCRIPT_TRIGGER_TEXTURE_ID;
                    var stripTextureColorChange   = action.QuestionName == SCRIPT_TRIGGER_TEXTURE_COLOR;

                    // Texture and colour answers must parse as an int; anything else leaves the
                    // object untouched. The render list is cleared after a change so the new look
                    // is rebuilt, and object types not listed here are ignored.
                    if (stripTextureChange || stripTextureColorChange)
                    {
                        var idObj = (SktID)action.ObjectID;
                        var obj = GetSktObjById(idObj);

                        if (int.TryParse(action.Answer, out int value))
                        {
                            if (obj is RoofWireFace face)
                            {
                                if (stripTextureChange)
                                    face.SurfaceTextureID = value;
                                else
                                    face.SurfaceColor = value;
                                face.ClearRenderList();
                            }
                            else if (obj is ExteriorSurface surface)
                            {
                                if (stripTextureChange)
                                    surface.SetSurfaceTexture(value);
                                else
                                    surface.SurfaceColor = value;
                                surface.ClearRenderList();
                            }
                            else if (obj is MaterialShape material)
                            {
                                if (stripTextureChange)
                                    material.RefAreaTextureID = value;
                                else
                                    material.RefAreaColor = value;
                                material.ClearRenderList();
                            }
                        }
                    } 
                    else if (action.QuestionName.EndsWith(SCRIPT_TRIGGER_CORRECT_TYPE_POSTFIX))
                    {
                        ChangeObjectType(action);
                    } 
                    else 
                    {
                        switch (action.QuestionName)
                        {
                            case SCRIPT_TRIGGER_REMOVEFROMSKETCH:
                                RemoveObject(action);
                                break;

                            case SCRIPT_TRIGGER_TREATASSLOPE:
                                ChangeSlopeTreatment(action);
                                break;

                            case SCRIPT_TRIGGER_IWS:
                                TriggerIceAndWaterBarrierChange(action);
                                break;

                            case SCRIPT_TRIGGER_SOLARPANELCHANGED:
                                // Only flags are set here; they are read outside this method.
                                _solarPanelsChanged = true;
                                break;

                            case SCRIPT_TRIGGER_SCAFFOLDINGCHANGED:
                                _scaffoldingChanged = true;
                                break;

                            case SCRIPT_TRIGGER_SYMBOLID:
                            {
                                var idObj = (SktID)action.ObjectID;
                                var obj = GetSktObjById(idObj);
                                // The symbol changes only when the object is a RefPoint and the
                                // answer is an integer.
                                if (obj is RefPoint point && int.TryParse(action.Answer, out var value))
                                {
                                    point.SymbolID = value;
                                    point.ClearRenderList();
                                }
                                break;
                            }

                            case SCRIPT_TRIGGER_WINDOW_TYPE:
                                ChangeWindowType(action);
                                break;

                            case SCRIPT_TRIGGER_WINDOW_SHAPE:
                                ChangeWindowShape(action);
                                break;

                            case SCRIPT_TRIGGER_DOOR_TYPE:
                                ChangeDoorType(action);
                                break;

                            case SCRIPT_TRIGGER_DOOR_STYLE:
                                ChangeDoorStyle(action);
                                break;

                            case SCRIPT_TRIGGER_DOOR_DOUBLE:
                                ChangeDoorDouble(action);
                                break;

                            case SCRIPT_TRIGGER_AREA_HOLE:
                                ChangeAreaHole(action);
                                break;

                            case SCRIPT_TRIGGER_GARBAGE_VOLUME:
                            case SCRIPT_TRIGGER_GARBAGE_WEIGHT:
                            {
                                // Undo/redo answers are not applied. The running totals take the
                                // difference between the new and previous answers, and a missing
                                // previous answer counts as 0. For example, a previous "2.5" and a
                                // new "4" add 1.5, while an unparseable previous answer stops the
                                // update.
                                if (action.Reason == ScripterChangeAction.ReasonType.UndoRedo)
                                    break;
                                if (!double.TryParse(action.Answer, out var newValue))
                                    break;
                                double oldValue = 0;
                                if (action.PreviousAnswer != null && !double.TryParse(action.PreviousAnswer, out oldValue))
                                    break;
                                // The totals are updated under the same lock object as the
                                // scripter runtime.
                                lock (_scripterRunTime)
                                {
                                    var delta = newValue - oldValue;
                                    if (action.QuestionName == SCRIPT_TRIGGER_GARBAGE_VOLUME)
                                        _garbageVolumeAdded += delta;
                                    else
                                        _garbageWeightAdded += delta;
                                }
                                break;
                            }

                            case SCRIPT_TRIGGER_AUTO_WASTE:
                                ChangeAutoWaste();
                                break;

                            case SCRIPT_TRIGGER_ZONE_CATEGORY:
                            {
                                var idObj = (SktID)action.ObjectID;
                                var obj = GetSktObjById(idObj);
                                // The parsed integer is cast straight to the enum; non-zone
                                // objects and non-numeric answers are ignored.
                                if (!(obj is WaterMitigationZone zone && int.TryParse(action.Answer, out var newCategory)))
                                    break;
                                zone.Category = (WaterMitigationZoneCategory)newCategory;
                                break;
                            }

                            case SCRIPT_TRIGGER_ZONE_CLASS:
                            {
                                var idObj = (SktID)action.ObjectID;
                                var obj = GetSktObjById(idObj);
                                if (!(obj is WaterMitigationZone zone && int.TryParse(action.Answer, out var newClass)))
                                    break;
                                zone.Class = (WaterMitigationZoneClass)newClass;
                                break;
                            }

                            case SCRIPT_TRIGGER_EQUIPMENT_DAYS:
                                ChangeEquipmentDays(action);
                                break;
                        }
                    }

                    // Only answers set by the user mark the host document as changed; answers
                    // arriving any other way do not.
                    if (action.Reason == ScripterChangeAction.ReasonType.SetByUser)
                    {
                        Host.SetChanged();
                    }
                    break;
                }

                case ScripterChangeAction.ChangeType.TypeChanged:
                {
                    var idObj = (SktID)action.ObjectID;
                    var obj = GetSktObjById(idObj);
                    
                    // A missing object rolls back the scripter step before the error is reported.
                    if (obj == null)
                    {
                        Undo();
                        ScriptError(null, "Couldn't find sketch object");
                        break;
                    }

                    // The answer is matched case-insensitively against each known choice in turn,
                    // and the first match sets PIElementType. An answer matching none of them
                    // leaves the type as it was.
                    if (string.Compare(action.Answer, SCRIPT_MT_ROOF_VENT, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        obj.PIElementType = "ROOFVENT";
                    } 
                    else if (string.Compare(action.Answer, SCRIPT_MT_ROOF_VENT_PIPEJACK, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        obj.PIElementType = "ROOFVENT_PIPEJACK";
                    }
                    else if (string.Compare(action.Answer, SCRIPT_MT_ROOF_VENT_EXHAUST, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        obj.PIElementType = "ROOFVENT_EXHAUST";
                    }
                    else if (string.Compare(action.Answer, SCRIPT_MT_ROOF_VENT_ATTIC, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        obj.PIElementType = "ROOFVENT_ATTIC";
                    }
                    else if (string.Compare(action.Answer, SCRIPT_MT_SATELLITE, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        obj.PIElementType = SCRIPT_CHOICE_MISIDENTIFIED_TYPE_SATELLITEDISH;
                    }
                    else if (string.Compare(action.Answer, SCRIPT_MT_REFLECTIVE_TUBE, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        obj.PIElementType = "SKYLIGHT_TUBE";
                    }
                    else if (string.Compare(action.Answer, SCRIPT_MT_SKYLIGHT, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        obj.PIElementType = SCRIPT_CHOICE_MISIDENTIFIED_TYPE_SKYLIGHT;
                    }
                    else if (string.Compare(action.Answer, SCRIPT_MT_SOLAR_PANEL, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        obj.PIElementType = "ROOFINGPANEL";
                    }

                    break;
                }

                case ScripterChangeAction.ChangeType.ObjectSelected:
                {
                    SendChangeInfo(ValbenixItemsScripterMessage.ObjectSelected, new List<object> {action.ObjectID});
                    break;
                }

                case ScripterChangeAction.ChangeType.ObjectUnselected:
                {
                    var idObj = (SktID)action.ObjectID;
                    // No removal message is sent for the scripter's default object, or while
                    // _defaultObjSelected is set.
                    if (!ItemIsScripterDefaultObj(idObj) && !_defaultObjSelected)
                        SendChangeInfo(ValbenixItemsScripterMessage.RemoveSelection, new List<object> {idObj});
                    break;
                }

                case ScripterChangeAction.ChangeType.OperationFinished:
                {
                    // Line items are recomputed before runtime data is copied back. Each changed
                    // ID is then routed by value: the internals ID goes to the document, the
                    // profile defaults ID to _savedProfileDefaults, and any other ID to its sketch
                    // object if that object exists.
                    UpdateOutput();
                    var oids = action.ChangedObjectIDs;
                    if (oids != null)
                    {
                        foreach (long oid in oids)
                        {
                            switch ((SktID) oid)
                            {
                                case SktID.ScripterInternalsOid:
                                    CurrentDoc.ScripterSerializedString = _scripterRunTime.GetSerializedDataForObject(oid);
                                    break;
                                case SktID.ProfileDefaultsOID:
                                    _savedProfileDefaults = _scripterRunTime.GetSerializedDataForObject(oid);
                                    break;
                                default:
                                    var obj = GetSktObjById((SktID)oid);
                                    if (obj != null)
                                        obj.ScripterSerializedString = _scripterRunTime.GetSerializedDataForObject(oid);
                                    break;
                            }
                        }
                    }
                    // DisplayChange is sampled before and after PostChanges, so a display change
                    // flagged at either point triggers the message. The attention list is
                    // refreshed first so the message carries current counts.
                    var beforeDisplayChange = _scripterRunTime.DisplayChange;
                    PostChanges();
                    var afterDisplayChange = _scripterRunTime.DisplayChange;

                    _attentionNeededQuestions = _scripterRunTime.ObjectIDsWithAttentionFlag();
                    if (beforeDisplayChange || afterDisplayChange)
                    {
                        SendChangeInfo(ValbenixItemsScripterMessage.ActionDisplayChange, new List<object> {DisplayForSelectedObjs, _attentionNeededQuestions != null, GetCountOfAttentionNeededObjs()});
                    }
                    break;
                }
                case ScripterChangeAction.ChangeType.BeforeAction:
                    break;
                case ScripterChangeAction.ChangeType.AfterAction:
                    break;
                case ScripterChangeAction.ChangeType.BeforeQuestion:
                    break;
                case ScripterChangeAction.ChangeType.AfterQuestion:
                    break;
                case ScripterChangeAction.ChangeType.Undo:
                    break;
            }
        }

        /// <summary>
        /// Recomputes line items, then sends both the selected-object items and the all-object
        /// items to listeners.
        /// </summary>
        private void UpdateOutput()
        {
            UpdateValbenixItemsLineItems();
            SendChangeInfo(ValbenixItemsScripterMessage.LineItemDisplayChange, new List<object> { _currItemsForSelectedObjs, _currItemsForAllObjs });
        }

        /// <summary>
        /// A negative _courseOverlap means it has not been loaded yet; it is filled once from the
        /// metric or imperial defaults, when those exist. Scripts below version 400 use the V2
        /// rules, and all others use V4.
        /// </summary>
        private void TriggerIceAndWaterBarrierChange(ScripterChangeAction action)
        {
            if (_courseOverlap < 0.0)
            {
                var dd = DimDefs.GetDimDef(CurrentDoc.GetIsMetric());
                if (dd != null)
                    _courseOverlap = dd.IWSDefaultCourseLap;
            }

            if (_scripter.ScriptVersion < 400)
            {
                TriggerIceAndWaterBarrierChangeV2(action);
            }
            else
            {
                TriggerIceAndWaterBarrierChangeV4(action);
            }
        }

        /// <summary>
        /// Builds underlay parameters from the face's own answers only. A missing action answer, or
        /// one that is neither replace choice, clears the face's underlay with zero parameters.
        /// Otherwise each Yes answer adds a line type flag, and roll widths and the barrier
        /// distance come from "_N" answers scaled by 127. The frame setup and the apply then run
        /// under a lock on the wire frame.
        /// </summary>
        private void TriggerIceAndWaterBarrierChangeV4(ScripterChangeAction action)
        {
            var longIdObj = action.ObjectID;
            var idObj = (SktID)longIdObj;
            var obj = GetSktObjById(idObj);

            if (!(obj is RoofWireFace face))
                return;

            if (!(face.Parent is RoofWireFrame wireFrame))
                return;

            if (!_scripterRunTime.TryGetObjectInternal(action.ObjectID, out var itemForObject))
                return;

            var fApplyIWS = false;
            if (!itemForObject.TryGetAnswer(SCRIPT_QUEST_ROOF_UNDERLAY_ACTION, out var viewRuntimeAnswer))
            {
                fApplyIWS = true;
            }
            else if (viewRuntimeAnswer.Value != "REPLACE" && viewRuntimeAnswer.Value != SCRIPT_CHOICE_ROOF_UNDERLAY_ACTION_REPLACE36)
            {
                fApplyIWS = true;
            }

            if (fApplyIWS)
            {
                var fFaceParamsDelete = new RoofUnderlay.FaceParams(0, false, false, 0);
                face.ApplyIWSParams(fFaceParamsDelete, 0, 0, 0, 0, 0, 0);
                return;
            }

            var faceType = RoofUnderlayBuilder.Line.LineTypeEnum.None;

            if (itemForObject.TryGetAnswer(SCRIPT_QUEST_ROOF_UNDERLAY_EAVES, out viewRuntimeAnswer) &&
                viewRuntimeAnswer.Value == SCRIPT_CHOICE_YES)
            {
                faceType |= RoofUnderlayBuilder.Line.LineTypeEnum.Eave;
            }

            var eaveRollWidth = 0.0;
            if (itemForObject.TryGetAnswer(SCRIPT_QUEST_ROOF_UNDERLAY_RAKES, out viewRuntimeAnswer) &&
                viewRuntimeAnswer.Value == SCRIPT_CHOICE_YES)
            {
                faceType |= RoofUnderlayBuilder.Line.LineTypeEnum.Rake;
                // The rake roll width is kept in eaveRollWidth and is passed as the last argument
                // to ApplyIWSParams.
                eaveRollWidth = GetRollWidth(itemForObject, SCRIPT_QUEST_ROOF_UNDERLAY_ROLLWIDTH_RAKES);
            }

            if (itemForObject.TryGetAnswer(SCRIPT_QUEST_ROOF_UNDERLAY_VALLEYS, out viewRuntimeAnswer) &&
                viewRuntimeAnswer.Value == SCRIPT_CHOICE_YES)
            {
                faceType |= RoofUnderlayBuilder.Line.LineTypeEnum.Valley;
            }

            var flashingHzWidth = 0.0;
            var flashingVtWidth = 0.0;
            if (itemForObject.TryGetAnswer(SCRIPT_QUEST_ROOF_UNDERLAY_FLASHING, out viewRuntimeAnswer) &&
                viewRuntimeAnswer.Value == SCRIPT_CHOICE_YES)
            {
                // Flashing turns on both the plain and the step flashing line types, with separate
                // horizontal and vertical widths.
                faceType |= RoofUnderlayBuilder.Line.LineTypeEnum.Flash | RoofUnderlayBuilder.Line.LineTypeEnum.StepFlash;
                flashingHzWidth = GetRollWidth(itemForObject, SCRIPT_QUEST_ROOF_UNDERLAY_ROLLWIDTH_FLASHING);
                flashingVtWidth = GetRollWidth(itemForObject, SCRIPT_QUEST_ROOF_UNDERLAY_ROLLWIDTH_FLASHING_VERT);
            }

            var fexact12 = itemForObject.TryGetAnswer(SCRIPT_QUEST_ROOF_UNDERLAY_EAVES_EXACT_COV, out viewRuntimeAnswer) && viewRuntimeAnswer.Value == SCRIPT_CHOICE_YES;

            var rwEave = GetRollWidth(itemForObject, SCRIPT_QUEST_ROOF_UNDERLAY_ROLLWIDTH1);
            var rwOther = GetRollWidth(itemForObject, SCRIPT_QUEST_ROOF_UNDERLAY_ROLLWIDTH2);

            var edgeAdjust = 0.0;
            // The first character of the answer is dropped before parsing, so "_24" gives 24 × 127
            // = 3048.
            if (itemForObject.TryGetAnswer(SCRIPT_QUEST_ROOF_UNDERLAY_ICE_BARRIER_DIST, out viewRuntimeAnswer) && int.TryParse(viewRuntimeAnswer.Value.Substring("_".Length), out var iwBarrierDist))
            {
                edgeAdjust = iwBarrierDist * 127.0; // to twips
            }

            var onlyRollOnEaves = false;
            if (itemForObject.TryGetAnswer(SCRIPT_QUEST_ROOF_UNDERLAY_RESTRICT_TO_SINGLE_ROLL_ON_EAVES, out viewRuntimeAnswer))
            {
                onlyRollOnEaves = viewRuntimeAnswer.Value == SCRIPT_CHOICE_YES;
            }

            var faceParams = new RoofUnderlay.FaceParams(faceType, onlyRollOnEaves, fexact12, edgeAdjust);
        
            // Locking the frame keeps SetRoofUnderlayOptions and ApplyIWSParams together with
            // respect to other code locking the same frame.
            lock (wireFrame)
            {
                wireFrame.SetRoofUnderlayOptions();
                face.ApplyIWSParams(faceParams, rwEave, rwOther, _courseOverlap, flashingHzWidth, flashingVtWidth, eaveRollWidth);
            }

            _prevOutput = null;
        }

        /// <summary>
        /// Builds underlay parameters mostly from document-level answers, with per-face answers
        /// used for the action, full roof, slope and slope override. A missing or non-REPLACE
        /// action clears the face's underlay. Full roof at either level returns without applying
        /// anything. Roll widths and the buffer are fixed values picked by choice. The low-slope
        /// decision switches which document questions supply the other-roll width and the buffer.
        /// </summary>
        private void TriggerIceAndWaterBarrierChangeV2(ScripterChangeAction action)
        {
            var longIdObj = action.ObjectID;
            var idObj = (SktID)longIdObj;
            var obj = GetSktObjById(idObj);

            var face = obj as RoofWireFace;

            if (face == null)
                return;

            // See if there is an answer for this face
            if (!_scripterRunTime.TryGetObjectInternal(action.ObjectID, out var itemForObject))
                return;

            ScripterRunTimeAnswer viewRuntimeAnswer;
            var fApplyIWS = false;
            if (!itemForObject.TryGetAnswer(SCRIPT_QUEST_ROOF_UNDERLAY_ACTION, out viewRuntimeAnswer))
            {
                fApplyIWS = true;
            }
            else if (viewRuntimeAnswer.Value != "REPLACE")
            {
                fApplyIWS = true;
            }

            if (fApplyIWS)
            {
                var fFaceParamsDelete = new RoofUnderlay.FaceParams(0, false, false, 0);
                face.ApplyIWSParams(fFaceParamsDelete, 0, 0, 0, 0, 0, 0);
                return;
            }

            // These are the answers from the Project level data.

            if (!_scripterRunTime.TryGetObjectInternal((long)Sketch.CoreEnumerations.SktID.ScripterInternalsOid, out var docMetricsData))
            {
                // Missing internals, profile defaults or a document full-roof answer leave the
                // face unchanged.
                return;
            }

            if (!_scripterRunTime.TryGetObjectInternal((long)Sketch.CoreEnumerations.SktID.ProfileDefaultsOID, out var profileMetricsData))
            {
                return;
            }

            if (!docMetricsData.TryGetAnswer(SCRIPT_QUEST_DOCUMENT_IWS_FULL_ROOF, out viewRuntimeAnswer))
            {
                return;
            }

            var fullRoof = viewRuntimeAnswer.Value == SCRIPT_CHOICE_YES;

            if (!fullRoof && itemForObject.TryGetAnswer(SCRIPT_QUEST_ROOF_UNDERLAY_FULL_ROOF, out viewRuntimeAnswer))
            {
                fullRoof = viewRuntimeAnswer.Value == SCRIPT_CHOICE_YES;
            }

            // Full roof returns before any parameters are applied, so earlier underlay settings on
            // the face stay in place.
            if (fullRoof)
                return;

            var faceType = RoofUnderlayBuilder.Line.LineTypeEnum.None;

            if (docMetricsData.TryGetAnswer(SCRIPT_QUEST_DOCUMENT_IWS_EAVES, out viewRuntimeAnswer) &&
                viewRuntimeAnswer.Value == SCRIPT_CHOICE_YES)
            {
                faceType |= RoofUnderlayBuilder.Line.LineTypeEnum.Eave;
            }

            if (docMetricsData.TryGetAnswer(SCRIPT_QUEST_DOCUMENT_IWS_RAKES, out viewRuntimeAnswer) &&
                viewRuntimeAnswer.Value == SCRIPT_CHOICE_YES)
            {
                faceType |= RoofUnderlayBuilder.Line.LineTypeEnum.Rake;
            }

            if (docMetricsData.TryGetAnswer(SCRIPT_QUEST_DOCUMENT_IWS_VALLEYS, out viewRuntimeAnswer) &&
                viewRuntimeAnswer.Value == SCRIPT_CHOICE_YES)
            {
                faceType |= RoofUnderlayBuilder.Line.LineTypeEnum.Valley;
            }

            var rwEave = 0.0;
            var rwOther = 0.0;
            var bufferAdjust = 0.0;

            // "_36" maps to 4572, the 18 choice to 2286 and the 12 choice to 1524; these are 36,
            // 18 and 12 times 127, the same scale GetRollWidth uses. Any other answer leaves 0.
            if (docMetricsData.TryGetAnswer(SCRIPT_QUEST_DOCUMENT_IWS_ROLLWIDTH1, out viewRuntimeAnswer))
            {
                if (viewRuntimeAnswer.Value == "_36")
                {
                    rwEave = 4572;
                }
                else if (viewRuntimeAnswer.Value == SCRIPT_CHOICE_DOCUMENT_IWS_ROLLWIDTH_18)
                {
                    rwEave = 2286;
                }
                else if (viewRuntimeAnswer.Value == SCRIPT_CHOICE_DOCUMENT_IWS_ROLLWIDTH_12)
                {
                    rwEave = 1524;
                }
            }

            var checkLowSlope = false;

            // low slope check based on override or cut off
            if (itemForObject.ExternalVars.GetVar(DEPRECATED_SCRIPT_VAR_ROOF_SLOPE.ToUpper(), out var objVarRoofSlopeValue) ||
                itemForObject.ExternalVars.GetVar("SLP", out objVarRoofSlopeValue))
                if (objVarRoofSlopeValue is double)
                {
                    var fSlopeRun = (double)objVarRoofSlopeValue;

                    if (profileMetricsData.TryGetAnswer(SCRIPT_QUEST_PROFDEF_LOW_SLOPE_CUTOFF, out viewRuntimeAnswer) && double.TryParse(viewRuntimeAnswer.Value, out var cutOff))
                    {
                        if (itemForObject.TryGetAnswer(SCRIPT_VAR_SLOPE_OVERRIDE, out viewRuntimeAnswer))
                        {
                            var overrideValue = viewRuntimeAnswer.Value;

                            if (fSlopeRun >= cutOff)
                            {
                                checkLowSlope = overrideValue == "L";
                            }
                            else
                            {
                                checkLowSlope = overrideValue != "N";
                            }
                        }
                        else
                        {
                            checkLowSlope = fSlopeRun < cutOff;
                        }
                    }
                }

            // A low-slope face reads the postfixed question, so it can get a different other-roll
            // width than a normal face.
            if (docMetricsData.TryGetAnswer(SCRIPT_QUEST_DOCUMENT_IWS_ROLLWIDTH2 + (checkLowSlope ? SCRIPT_QUEST_DOCUMENT_IWS_LOW_SLOPE_POSTFIX : ""), out viewRuntimeAnswer))
            {
                if (viewRuntimeAnswer.Value == "_36")
                {
                    rwOther = 4572;
                }
                else if (viewRuntimeAnswer.Value == SCRIPT_CHOICE_DOCUMENT_IWS_ROLLWIDTH_18)
                {
                    rwOther = 2286;
                }
                else if (viewRuntimeAnswer.Value == SCRIPT_CHOICE_DOCUMENT_IWS_ROLLWIDTH_12)
                {
                    rwOther = 1524;
                }
            }

            // exact12 check
            var fexact12 = false;
            if (docMetricsData.TryGetAnswer(SCRIPT_QUEST_DOCUMENT_IWS_EAVES_EXACT_COV, out viewRuntimeAnswer) && viewRuntimeAnswer.Value == SCRIPT_CHOICE_YES)
            {
                fexact12 = true;
            }

            // setting buffer last
            if (rwOther > 0 || fexact12)
            {
                if (docMetricsData.TryGetAnswer(SCRIPT_QUEST_DOCUMENT_IWS_ICE_BARRIER_DIST + (checkLowSlope ? SCRIPT_QUEST_DOCUMENT_IWS_LOW_SLOPE_POSTFIX : ""), out viewRuntimeAnswer))
                {
                    if (viewRuntimeAnswer.Value == "_36")
                    {
                        bufferAdjust = 4572;
                    }
                    else if (viewRuntimeAnswer.Value == SCRIPT_CHOICE_DOCUMENT_IWS_ICE_BARRIER_DIST_24)
                    {
                        bufferAdjust = 3048;
                    }
                }
            }

            if (!(face.Parent is RoofWireFrame wireFrame))
                return;

            // A face is limited to eaves when rwOther tests EQ0 and exact coverage is off.
            var fOnlyOnEaves = rwOther.EQ0() && !fexact12;
            var faceParams = new RoofUnderlay.FaceParams(faceType, fOnlyOnEaves, fexact12, bufferAdjust);

            wireFrame.SetRoofUnderlayOptions();

            // must do this after Seting up frame parms as that call
            // caches the att setup on the project
            face.ApplyIWSParams(faceParams, rwEave, rwOther, _courseOverlap, 0, 0, Math.Max(rwEave, rwOther));
            _prevOutput = null;
        }

        /// <summary>
        /// Parses an answer of the form "_N" into N × 127; for example, "_36" returns 4572. A
        /// missing or non-numeric answer returns 0.
        /// </summary>
        private double GetRollWidth(ScripterRuntimeObject scriptObjectForFace, string variable)
        {
            if (scriptObjectForFace.TryGetAnswer(variable, out var viewRuntimeAnswer) && int.TryParse(viewRuntimeAnswer.Value.Substring("_".Length), out var rwAnswer))
                return rwAnswer * 127.0; // to twips
            return 0.0;
        }

        /// <summary>
        /// Writes obj into an XML document under an INFO root element, then stores "parentID:xml"
        /// on the runtime object for ReattachSketchObject to split later. An object with no parent
        /// rolls back the scripter step and leaves runtimeObj unchanged.
        /// </summary>
        private void SerializbrimeRelObjectData(Dimensioned obj, ScripterRuntimeObject runtimeObj)
        {
            if (obj.Parent == null)
            {
                Undo();
                ScriptError(null, "Object has no parent");
                return;
            }
            var xmlDoc = new SketchXMLDocument();
            var n = xmlDoc.CreateElement("INFO");
            xmlDoc.AppendChild(n);
            var outStream = new XOutStream(xmlDoc);
            outStream.Write(obj);
            var s = xmlDoc.OuterXml;
            runtimeObj.ExternalSerializedData = obj.Parent.ID.ToString() + ":" + s;
        }

        private void ReattachSketchObject(ScripterChangeAction action)
        {
            var serializedData = action.ExternalSerializedData;
            if (serializedData == null)
            {
                ScriptError(null, "ReattachSketchObject -- No Data Serialized");
                return;
            }
            // Only the first colon is used, so any colons inside the XML stay in dataToParse; for
            // example, "1234:<INFO>…</INFO>" gives parent 1234.
            var separatorEnd = serializedData.IndexOf(":", StringComparison.Ordinal);
            if (separatorEnd < 0)
            {
                ScriptError(null, "ReattachSketchObject -- Data Serialized without parent ID");
                return;
            }
            var parentIDString = serializedData.Substring(0, separatorEnd);
            var dataToParse = serializedData.Substring(separatorEnd + 1);
            if (!long.TryParse(parentIDString, out var parentID))
            {
                ScriptError(null, "ReattachSketchObject -- Unable to parse parent ID");
                return;
            }

            // LoadXml throws on malformed text. The exception reaches ScripterChangeFunc, which
            // undoes and rethrows it, whereas the checks above only report an error and return.
            var xmlDoc = new SketchXMLDocument();
            xmlDoc.LoadXml(dataToParse);
            // Reading starts at the first child of the root, which is where
            // SerializbrimeRelObjectData's XOutStream wrote the object under INFO.
            var inStream = new XInStream(xmlDoc.DocumentElement.FirstChild);
            // The object is first built inside a temporary container and only moved under its
            // parent once that parent is found.
            var container = CurrentDoc.Manager.CreateTempContainer();
            var obj = inStream.Read(container);
            if (obj == null)
            {
                ScriptError(null, "ReattachSketchObject -- Unable to generate sketch object from serialized data");
                return;
            }
            var parent = (Dimensioned)GetSktObjById((SktID)parentID);
            if (parent == null)
            {
                ScriptError(null, "ReattachSketchObject -- Unable to find parent sketch object");
                return;
            }
            obj.MoveUnder(parent);
            // Only Dimensioned results get a name entry in the code cache.
            if (obj is Dimensioned dim)
            {
                AddSketchObjectToCache(dim);
            }
        }
    }
}
