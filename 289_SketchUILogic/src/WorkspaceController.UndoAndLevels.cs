/*
 * Coordinates the workspace's view refresh, undo and redo, level changes, selection and group
 * actions by calling into the sketch document (SktDoc or GetDoc()) and the working view _pView,
 * then reporting to the UI through SendUINotification. Changing level goes through
 * SetCurrentLevel, which points the view at the new level, replaces the selection and calls
 * ViewChanged. ViewChanged reconfigures the render engine and refreshes the underlay combo, the
 * scroll bars and the roof annotations. Undo wraps the host's undo: it captures the validation
 * errors, the selective view flags and the preferences first, restores them afterwards and then
 * calls RunAlogorithms. OperationFinished counts completed operations and asks the host to save
 * every OperationsPerSave calls. The undo methods, and Redo, do nothing in manual flooring cuts
 * mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Sketch.Busi;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Data;

namespace Sketch.UI.Logic
{
    public partial class WorkspaceController : IWorkspaceController, IManualRoofCommitter
    {
        #region Messaging Functions

        public void ViewChanged(bool fakeMouseMove, bool restoreView)
        {
            ViewChanged(fakeMouseMove, restoreView, false);
        }

        /// <summary>
        /// Brings the working view in line with the document and pushes the result to the engine
        /// and UI. The order matters: first the saved internal view is restored, then the level is
        /// fixed and the engine configured, and only then do the refreshes run that read _pView.
        /// </summary>
        public void ViewChanged(bool fakeMouseMove, bool restoreView, bool viewPropsChanged)
        {
            // The type is held because CopyFromKeepIDs takes the saved view's settings. It is put
            // back after the copy, so a restore never changes the working view's type.
            View.ViewType holdType = _pView.Type;

            // restore view setting from internal (unnamed) plan view if needed
            View pInternalView = SktDoc.GetView("--Internal Plan View restore from Elevation View--");

            // Runs only when restoreView is set and the named internal view exists. That view is
            // deleted after the copy, so each saved view is restored at most once.
            if (pInternalView != null && restoreView)
            {
                // The working view's plan flag is first copied onto the saved view. The copy then
                // keeps the working view's current plan state instead of the saved one.
                pInternalView.SetDisplayFlag((uint)DisplayFlag.SKDSP_ISPLAN, _pView.IsDisplayFlagOn((uint)DisplayFlag.SKDSP_ISPLAN));
                _pView.CopyFromKeepIDs(pInternalView);
                // The copy also brings the saved view's code and working-view flag, so both are
                // reset to mark this as the internal working view again.
                _pView.Code = "--Internal Working View--";
                _pView.IsWorkingView = true;
                _pView.Type = holdType;
                SktDoc.DeleteByID(pInternalView.ID);
            }

            // If the working view is off of the current level, we must change it
            SktID idLev = GetCurrentLevel().ID;
            if (idLev != _pView.LevelID)
            {
                _pView.LevelID = idLev;
            }

            // Set the new view into the engine
            _pView.ConfigureRenderEngine(Engine);

            // These refreshes run after the engine is configured and read the updated _pView: its
            // type, level, display flags and projection.
            ChangeViewParameters(null);
            DoUpdateUnderlayCombo();
            DoUpdateScrollBars();
            UpdateRoofAnnotations();
            UpdateValbenixItemsAnnotations();
            SendUINotification(UIUpdateFlags.EXIST_PROP);
            // fakeMouseMove has no effect when no edit op is active.
            if (fakeMouseMove && _currEditOp != null)
            {
                SendUINotification(UINotification.FAKE_MOUSEMOVE);
                _currEditOp.SetPointer(new UIInfo()); // Set pointer to 0,0 so that it doesn't think it should move screen again
            }
        }

        /// <summary>
        /// Does nothing at all in aerial tool mode, not even the final invalidate. Otherwise the
        /// roof dimension label is kept only while the view flag is on and the current level has a
        /// roof. In every other case it is removed.
        /// </summary>
        public void UpdateRoofAnnotations()
        {
            if (IsModeOn(MESSAGE_ID.MODIM_AERIALTOOL))
            {
                return;
            }

            Level currentLevel = GetCurrentLevel();

            if (_pView.IsDisplayFlagOn((uint)DisplayFlag.ROOF_DIMENSIONS) && currentLevel.HasRoof())
            {
                GetRoofAnnotationLabel(out Lbl roofAnno);

                // An existing label is refreshed in place through DoRoofAnnotation, and its result
                // text is discarded. When there is no label yet, SetRoofAnnotation creates one.
                if (roofAnno != null)
                {
                    RoofAnnotation.DoRoofAnnotation(currentLevel, false, out string resultText);
                }
                else
                {
                    SetRoofAnnotation();
                }
            }
            else
            {
                RemoveRoofAnnotation();
            }

            SendUINotification(UINotification.INVALIDATE);
        }

        /// <summary>
        /// Nothing happens when the current level has no roof-annotation label. Otherwise the extra
        /// annotations are removed first and then the label itself.
        /// </summary>
        public void RemoveRoofAnnotation()
        {
            GetRoofAnnotationLabel(out Lbl roofAnno);

            if (roofAnno != null)
            {
                RemoveExtraRoofAnnotations();

                // The label is deleted through a Copy wrapper. lev starts at 0 and is passed by
                // ref, and its returned value is not used.
                Copy delRoofAnnotation = new Copy(roofAnno);
                uint lev = 0;
                delRoofAnnotation.Delete(ref lev);
            }
        }

        /// <summary>
        /// Picks the first label child of the current level that is flagged IsRoofAnnotation.
        /// roofAnno stays null when there is none or the level has no labels.
        /// </summary>
        public void GetRoofAnnotationLabel(out Lbl roofAnno)
        {
            roofAnno = null;
            var labelCollection = GetCurrentLevel().ChildrenOfType<Lbl>().ToList();

            foreach (Lbl child in labelCollection)
            {
                if (child.IsRoofAnnotation)
                {
                    roofAnno = child;
                    return;
                }
            }
        }

        public void UpdateValbenixItemsAnnotations()
        {
        }
        #endregion

        #region Undo Functions
        /// <summary>
        /// Counts operations and asks the host to save once the count reaches OperationsPerSave,
        /// then starts again from zero. Example with OperationsPerSave = 5: calls 1 to 4 only
        /// count, and call 5 saves. If OperationsPerSave is 1 or less, every call saves.
        /// </summary>
        public void OperationFinished()
        {
            _operationsPerSaveCurrentCount++;

            if (_operationsPerSaveCurrentCount >= OperationsPerSave)
            {
                _operationsPerSaveCurrentCount = 0;
                SktDoc.Host.SaveEstimate();
            }
        }

        /// <summary>
        /// In manual flooring cuts mode no undo snapshot is taken. PopUndo and Undo have the same
        /// guard, but ClearUndo does not.
        /// </summary>
        public void AddUndo()
        {
            if (SktDoc.ManualFlooringCutsMode)
                return;
            SktDoc.Host.AddUndo();
        }

        public void PopUndo()
        {
            if (SktDoc.ManualFlooringCutsMode)
                return;
            SktDoc.Host.PopUndo();
        }

        public void ClearUndo()
        {
            SktDoc.Host.ClearUndos();
        }
        /// <summary>
        /// The short overloads default resetEditOp and updateClient to true.
        /// </summary>
        public void Undo()
        {
            Undo(true, true);
        }

        public void Undo(bool resetEditOp)
        {
            Undo(resetEditOp, true);
        }

        /// <summary>
        /// Runs the host undo but keeps the validation errors, selective view flags and document
        /// preferences as they were before it. It then reconciles selections, the view type and the
        /// edit op with whatever state the undo restored.
        /// </summary>
        public void Undo(bool resetEditOp, bool updateClient)
        {
            if (SktDoc.ManualFlooringCutsMode)
                return;

            // Immutable operations on the Valbenix items tab hand their undo to the UI, and the
            // document undo stack is left untouched.
            if (IsValbenixItemsTabSelected && _currEditOp.IsImmutableOp())
            {
                SendUINotification(UINotification.VALBENIX_ITEMS_UNDO);
                return;
            }

            // These are captured before the undo and written back after it, so an undo never
            // brings back older validation state.
            var validationErrorList = SktDoc.GetAllValidationErrorDisplayInfos();
            var validationErrorType = SktDoc.CurrentValidationErrorType;
            // With no view the value stored is 0, and the restore further down is skipped by the
            // null-conditional call.
            uint viewFlags = _pView == null ? 0 : _pView.GetSelectiveViewFlags();
            if (resetEditOp)
            {
                ResetEditOp();
            }
            // The view type and level are recorded so that changes made by the undo can be
            // detected. A level change clears the selections, and a type change calls
            // ChangeViewType.
            View.ViewType viewType = _pView.Type;
            SktID levelID = GetCurrentLevel().ID;
            IsUndoingInAerial = IsModeOn(MESSAGE_ID.MODIM_AERIALTOOL);
            // The snapshot starts as a copy of the user preferences with the document preferences
            // laid over it. It is written back after the undo, so undo never rolls preferences
            // back.
            DocumentPreferences beforeUndoPreferences = new DocumentPreferences((DocumentPreferences)SktDoc.Manager.GetUserPrefs());
            beforeUndoPreferences.Set(SktDoc.DocPrefs);

            // In image inspection edit mode the marker lists from before and after the undo are
            // compared. This finds the one marker the undo added or removed, plus its image and
            // face, which are passed to ImageInspectionUndo.
            if (IsModeOn(MESSAGE_ID.MODIM_IMAGE_INSPECTION_EDIT))
            {
                var currentLevel = GetCurrentLevel();
                var currentImgInspObj = currentLevel.ImgInspGetCurrObjId();
                var beforeMarkedIds = new List<Base>(currentLevel.GetImageInspectionMarkerIds());
                SktDoc.Host.Undo();
                var afterMarkerId = currentLevel.ImgInspGetCurrObjId();

                RoofWireFace afterCurrImgInspFace = null;
                // The face is looked up only when the undo changed the current inspection object;
                // otherwise null is passed.
                if (afterMarkerId != currentImgInspObj)
                {
                    afterCurrImgInspFace = currentLevel.GetByID<RoofWireFace>(afterMarkerId);
                }

                var afterMarkedIds = new List<Base>(currentLevel.GetImageInspectionMarkerIds());

                string deserializedImageId = null;
                RoofWireFace deserializedCurrentFace = null;
                Base diffObj = null;
                int beforeCount = beforeMarkedIds.Count;
                int afterCount = afterMarkedIds.Count;

                // Example of a removed marker: before [A,B,C], after [A,C]. The loop walks the
                // longer before-list: at i=0 A matches, at i=1 B differs from C, so diffObj is B.
                // Example of an added marker: after [A,B,C,D] with before [A,B,C] stops at i=3 and
                // gives D. Equal counts leave diffObj null.
                if (beforeCount != afterCount)
                {
                    if (beforeCount < afterCount)
                    {
                        for (int i = 0; i < afterCount; i++)
                        {
                            if (i >= beforeCount || beforeMarkedIds[i].ID != afterMarkedIds[i].ID)
                            {
                                diffObj = afterMarkedIds[i];
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < beforeCount; i++)
                        {
                            if (i >= afterCount || beforeMarkedIds[i].ID != afterMarkedIds[i].ID)
                            {
                                diffObj = beforeMarkedIds[i];
                                break;
                            }
                        }
                    }
                }

                if (diffObj != null)
                {
                    RoofWireFace dif_face = null;
                    // RefPoint and Sector give both an image ID and a face. DamagedAreaShape gives
                    // only its face, and any other type gives neither.
                    switch (diffObj.SketchType)
                    {
                        case TypeID.RefPoint:
                            deserializedImageId = ((RefPoint)diffObj).GetImageInspectionImageId();
                            dif_face = ((RefPoint)diffObj).GetFaceIAmOn();
                            break;

                        case TypeID.Sector:
                            deserializedImageId = ((Sector)diffObj).GetImageInspectionImageId();
                            dif_face = ((Sector)diffObj).GetFaceIAmOn();
                            break;

                        case TypeID.DamagedAreaShape:
                            dif_face = ((DamagedAreaShape)diffObj).GetFace();
                            break;
                    }
                    if (dif_face != null)
                    {
                        // The face is fetched again by ID from the current level, so the face
                        // passed on is the one the level holds after the undo.
                        deserializedCurrentFace = currentLevel.GetByID<RoofWireFace>(dif_face.ID);
                    }
                }
                ImageInspectionUndo(deserializedImageId, deserializedCurrentFace, afterCurrImgInspFace);
            }
            else
            {
                SktDoc.Host.Undo();
            }

                // The list captured before the undo replaces whatever the undo left behind. If
                // that list was null, the infos stay cleared.
                SktDoc.ClearAllValidationErrorDisplayInfos();
                if (validationErrorList != null)
                {
                    foreach (var vE in validationErrorList)
                    {
                        SktDoc.AddValidationErrorDisplayInfo(vE);
                    }
                }
                SktDoc.CurrentValidationErrorType = validationErrorType;

            _pView?.SetSelectiveViewFlags(viewFlags);

            // Selections are cleared only when the undo moved the current level.
            if (GetCurrentLevel().ID != levelID)
            {
                ClearSelections();
            }
            //Override the result of undo with the deserialized preferences;
            SktDoc.DocPrefs.Set(beforeUndoPreferences);

            // The surfaces, materials and grouping derived from the document are recomputed from
            // the restored state.
            RunAlogorithms();

            SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.ITEM_LIST);

            //Restore the focus back to the Sketch to enable direct keyboard interactions
            SendUINotification(UINotification.FOCUS);
            // _pView.Type now holds the type restored by the undo. ChangeViewType is called only
            // when it differs from the type before the undo, so the UI follows the change.
            if (_pView.Type != viewType)
            {
                ChangeViewType(_pView.Type);
            }

            // When 3D navigation is the active op, it is activated again after the undo.
            if (_currEditOp == _nav3DOp)
            {
                _nav3DOp.Activate();
            }

            SendUINotification(UINotification.SET_ASV2_INTERFACE);

            // Valbenix item edits are undone as a whole. The remaining undo stack is dropped so
            // that it cannot replay states that no longer match.
            if (IsValbenixItemsTabSelected)
            {
                // Clear all the undos after undo-ing valbenix item edits.
                ClearUndo();
            }
        }

        /// <summary>
        /// On the Valbenix items tab, redo is always handed to the UI, without the immutable-op
        /// check that Undo makes. Otherwise the host redoes.
        /// </summary>
        public void Redo()
        {
            if (SktDoc.ManualFlooringCutsMode)
                return;

            if (IsValbenixItemsTabSelected)
            {
                SendUINotification(UINotification.VALBENIX_ITEMS_REDO);
            }
            else
            {
                SktDoc.Host.Redo();
            }
        }

        /// <summary>
        /// This function computes all of the necessary algorithms of the sketch after 
        /// one of the above operators have occurred
        /// </summary>
        public void RunAlogorithms()
        {
            // Surfaces and material or carpet algorithms are recomputed for the current level
            // only. The grouping processor then runs over the whole document, and the UI is
            // invalidated last.
            var level = GetCurrentLevel();

            SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.TOOLBARS);
            level.UpdateSurfaces(true, true);
            level.UpdateMaterialAlgorithmsAndCarpet();
            var groupingProcessor = new UpdateGroupingProcessor(null);
            groupingProcessor.Process(SktDoc);
            SendUINotification(UINotification.INVALIDATE, UIUpdateFlags.ITEM_LIST);
        }
        #endregion

        #region Level Functions

        /// <summary>
        /// Creates a level either as a copy of an existing one or as a new empty child of the
        /// structure, then makes it current. The copy path runs only when isCopy is set and
        /// sourceLevID is not -1; isCopy with -1 creates an empty level instead. If the source
        /// level is missing, the method returns false and newLevelID stays -1.
        /// </summary>
        public bool AddLevel(string name, string code, double elev, bool above, 
            StructureType whichStruct, out long newLevelID,
            bool isCopy = false, long sourceLevID = -1L)
        {
            newLevelID = -1L;
            Sketch.Busi.Document doc = GetDoc();
            if (isCopy && sourceLevID != -1L)
            {
                var sourceLevel = doc.GetLevelByID((SktID)sourceLevID);
                if (sourceLevel == null)
                {
                    Logger?.Log(SketchLogLevel.Error, $"Could not find the level to be copied.");
                    return false;
                }

                Structure struc = doc.GetStructure();
                // The clone gets new IDs and is moved under the structure. Its code, name and
                // elevation are then replaced with the given values.
                var newLevel = sourceLevel.CloneWithNewIDs<Level>();
                newLevel.MoveUnder(struc);
                newLevel.Code = code;
                newLevel.Name = name;
                newLevel.FloorElev = elev;
                newLevelID = (long)newLevel.ID;
                // The group ID is reset before InsertLevelIntoGroupingForImport, so the copy does
                // not carry the source level's group ID into grouping.
                newLevel.GrpID = (int)SktID.None;
                doc.InsertLevelIntoGroupingForImport(newLevel);
                doc.SetModified(true);
            }
            else
            {
                Level newLevel = doc.GetStructure().AddChildObject<Level>();
                newLevel.Code = code;
                newLevel.Name = name;
                newLevel.FloorElev = elev;
                newLevelID = (long)newLevel.ID;

                SktDoc.SetModified(true);
            }

            if (IsValbenixItemsTabSelected)
            {
                // On the Valbenix items tab the new level is also passed to AddObjToScripter.
                AddObjToScripter((SktID)newLevelID);
            }

            // This overload passes canOmitSave = false, so switching to the new level also counts
            // as one operation.
            SetCurrentLevel(newLevelID);
            SendUINotification(UINotification.UPDATE_TOOL_BAR);

            return true;
        }

        /// <summary>
        /// Returns false for an unknown ID, and warns and refuses when the structure has fewer than
        /// two levels. Otherwise it picks the level above, or failing that the level below, to
        /// become current. It deletes the level by selecting only that level and running
        /// CopyOp.Delete.
        /// </summary>
        public bool DelLevel(long levelID)
        {
            var doc = GetDoc();
            Level level = doc.GetLevelByID((SktID)levelID);
            if (level == null)
            {
                return false;
            }

            Structure struc = level.GetStructure();

            if (struc.GetLevels().Count() < 2)
            {
                SendUINotification(UINotification.WARNING_MESSAGE, RC.GetStr("MUST_HAVE_A_LEVEL"));
                return false;
            }

            // The replacement is chosen before the delete, while the level is still in the
            // structure.
            SktID newCurrID = struc.GetLevelAbove((SktID)levelID);
            if (newCurrID.IsNone())
            {
                newCurrID = struc.GetLevelBelow((SktID)levelID);
            }

            SktID oldCurrID = level.ID;
            ClearSelections();
            AddSelection(level);

            var cop = new CopyOp(this);

            bool ret = cop.Delete();
            // BaseFinish runs whether or not the delete succeeded.
            cop.BaseFinish();

            if (!ret)
            {
                return false;
            }

            UpdateViewLevels(oldCurrID);
            // forceUpdate is true, so the same-level early return in SetCurrentLevel is skipped.
            SetCurrentLevel((long)newCurrID, true, true);
            SendUINotification(UINotification.UPDATE_TOOL_BAR);
            OperationFinished();

            return true;
        }

        /// <summary>
        /// The overload chain fills defaults: elevSelect true, forceUpdate false, updateLevelsTab
        /// true, canOmitSave false.
        /// </summary>
        public bool SetCurrentLevel(long levID)
        {
            return SetCurrentLevel(levID, true);
        }

        public bool SetCurrentLevel(long levID, bool elevSelect)
        {
            return SetCurrentLevel(levID, elevSelect, false, true);
        }

        public bool SetCurrentLevel(long levID, bool elevSelect, bool forceUpdate)
        {
            return SetCurrentLevel(levID, elevSelect, forceUpdate, true);
        }

        public bool SetCurrentLevel(long levID, bool elevSelect, bool forceUpdate, bool updateLevelsTab)
        {
            return SetCurrentLevel(levID, elevSelect, forceUpdate, updateLevelsTab, false);
        }

        /// <summary>
        /// Change the current level.
        /// </summary>
        /// <param name="elevSelect">If the plan view is set, should the view be automatically changed to the selected level.
        /// This parameter was introduced after wanting to change the current level without switching to the selected level in plan view.</param>
        /// <param name="forceUpdate">For ImageInspection, the marker shapes must be deserialized again even if the levelId is the same</param>
        /// <param name="canOmitSave">
        /// This parameter was introduced after wanting to change the current level without incrementing the operations count.
        /// This was needed for cases where when we are autoswitching to a level and also making an edit in the front-end due to this this routine increments the count.
        /// Example: The ImageInspection marker placement code weill automatically switch if the marker is being placed on a different level.
        /// </param>
        /// <returns>If a level change actually happens.</returns>
        /// 
        public bool SetCurrentLevel(long levelID, bool elevSelect, bool forceUpdate, bool updateLevelsTab, bool canOmitSave)
        {
            // The early returns for an unchanged level and for a None ID both leave the save
            // counter alone. An ID that is not None but not found still counts an operation unless
            // canOmitSave is set, and returns false.
            SktID levID = (SktID)levelID;
            if (!forceUpdate && levID == GetCurrentLevel().ID)
            {
                return false;
            }

            // This view switch happens before the ID is checked, so it can take place even when no
            // level change follows.
            if ((_pView.Type == View.ViewType.Plan) && elevSelect)
            {
                ChangeViewType(MESSAGE_ID.MODIM_PLAN, updateLevelsTab);
            }

            if (levID.IsNone())
            {
                return false;
            }

            bool success = false;
            var level = SktDoc.GetByID<Level>(levID);
            if (level != null)
            {
                // Outside the Valbenix items tab, the selection becomes just the new level: it is
                // cleared here and the level is added further down.
                if (!IsValbenixItemsTabSelected)
                {
                    ClearSelections(true);
                }

                _pView.LevelID = levID;
                CurrentSketchLevelID = levID;
                // Showing all levels is turned off, so the view shows only the new current level.
                _pView.SetDisplayFlag((uint)DisplayFlag.SKDSP_ALL_LEVELS, false);

                // The active op always drops its measurements. The selection op is finished, and
                // other ops are reset only when they report that they need it.
                if (_currEditOp != null)
                {
                    _currEditOp.ClearMeasurements();

                    if (_currEditOp == _currSelOp)
                    {
                        _currEditOp.BaseFinish();
                    }
                    else if (_currEditOp.NeedsResetOnLevelChange())
                    {
                        ResetEditOp();
                    }
                }

                if (!IsValbenixItemsTabSelected)
                {
                    AddSelection(level);
                }

                SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.ITEM_LIST);
                // No fake mouse move and no internal-view restore. _pView.LevelID already matches,
                // so ViewChanged leaves it as it is.
                ViewChanged(false, false);
                if (_currEditOp != null)
                {
                    // The scope is refreshed after ViewChanged, so the op sees the new level and
                    // view.
                    _currEditOp.RefreshScope();
                }

                RefreshSelectPrim();
                success = true;
            }

            if (!canOmitSave)
            {
                OperationFinished();
            }

            return success;
        }
        #endregion

        #region View Functions

        /// <summary>
        /// Sends a four-item list: whether to apply the level combo, the level info triples, the
        /// single visible level ID, and the selected ID. The single ID is 0 while all levels are
        /// shown. The selected ID is the view's level, or -1 in ground underlay mode, or the
        /// underlay ID in other underlay modes.
        /// </summary>
        public void DoUpdateUnderlayCombo()
        {
            List<object> levels = GetLevelInfos();
            SktID singleID = (SktID)0;
            if (!_pView.IsDisplayFlagOn((uint)DisplayFlag.SKDSP_ALL_LEVELS))
            {
                var curlevel = GetCurrentLevel();
                singleID = curlevel.ID;
            }

            // True only for view types other than Plan, Elevation and Camera.
            bool applyLevelCombo = (_pView.Type != View.ViewType.Plan && _pView.Type != View.ViewType.Elevation && _pView.Type != View.ViewType.Camera);
            long selectedID = (long)_pView.LevelID;
            if (_pView.IsDisplayFlagOn((uint)DisplayFlag.SKDSP_UNDERLAY_MODE))
            {
                if (_pView.IsDisplayFlagOn((uint)DisplayFlag.SKDSP_GROUND_UNDERLAY_MODE))
                {
                    selectedID = -1L;
                }
                else
                {
                    selectedID = (long)_pView.GetUnderlayID();
                }
            }

            var data = new List<Object>(4);
            data.Add(applyLevelCombo);
            data.Add(levels);
            data.Add((long)singleID);
            data.Add(selectedID);

            SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.UNDERLAY, data);
        }

        /// <summary>
        /// Returns a flat list of triples (level ID, name, IsExteriorLevel) in the order given by
        /// CompareLevelElevation. In Elevation view with more than one level, a first triple (0,
        /// the ALL_LEVELS string, false) is added. For example, an elevation view with two levels
        /// returns nine entries.
        /// </summary>
        public List<Object> GetLevelInfos()
        {
            var levelsToSort = new Levels(GetDoc().GetAllLevels());

            levelsToSort.Sort(Structure.CompareLevelElevation); //sort by most elevated first

            bool applyLevelCombo = (_pView.Type == View.ViewType.Elevation && levelsToSort.Count > 1);
            var retVal = new List<Object>();
            if (applyLevelCombo)
            {
                retVal.Add((SktID)0);
                retVal.Add(RC.GetStr("ALL_LEVELS"));
                retVal.Add(false);
            }

            foreach (Level level in levelsToSort)
            {
                string strLabel = level.Name;
                retVal.Add(level.ID);
                retVal.Add(strLabel);
                retVal.Add(level.IsExteriorLevel);
            }

            return retVal;
        }

        public void DoUpdateScrollBars()
        {
            // Both projection values are raised to at least 3.81e+06 before being cast to int. The
            // top value is sent negated.
            double projectionLeft = System.Math.Max(_pView.GetProjLeft(), 3.81e+06);
            double projectionTop = System.Math.Max(_pView.GetProjTop(), 3.81e+06);
            var data = new List<Object> { true, ((int)projectionLeft), -((int)projectionTop) };
            // Any view type other than Plan, Elevation or Camera sends no scroll bar update.
            switch (_pView.Type)
            {
                case View.ViewType.Plan:
                case View.ViewType.Elevation:
                case View.ViewType.Camera:
                    {
                        SendUINotification(UINotification.UPDATE_SCROLL_BAR, UIUpdateFlags.SCROLLBARS, data);
                        // Plan, elevation and camera views send a second update carrying only
                        // false. (Sketch.Busi's ViewType has no separate perspective view.)
                        data = new List<Object> { false };
                        SendUINotification(UINotification.UPDATE_SCROLL_BAR, UIUpdateFlags.SCROLLBARS, data);
                        break;
                    }
            }
        }
        #endregion

        #region Group Functions

        /// <summary>
        /// IDs with no matching group are skipped. The result keeps the order of the input.
        /// </summary>
        public Groups GetGroups(List<int> groupIds)
        {
            Groups groups = new Groups();
            var doc = GetDoc();

            foreach (int grpId in groupIds)
            {
                Group group = doc.GetGroupByGrpID(grpId);
                if (group != null)
                {
                    groups.Add(group);
                }
            }

            return groups;
        }

        /// <summary>
        /// The current selection is replaced only when at least one ID resolves to a group. If none
        /// does, the existing selection stays as it is and no notification is sent.
        /// </summary>
        public void SelectGroups(List<uint> data)
        {
            var doc = GetDoc();
            var selections = new Selections();

            for (int i = 0; i < data.Count; i++)
            {
                uint grpId = data[i];
                Group group = doc.GetGroupByGrpID((int)grpId);
                if (group != null)
                {
                    var sel = new Selection(group);
                    selections.Add(sel);
                }
            }

            bool hasAnyGroups = selections.Any();
            if (hasAnyGroups)
            {
                SetSelections(selections);
                SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.ITEM_LIST);
            }
        }
        #endregion

        public void SetDisplayAllLevels(Boolean displayAll)
        {
            // Only the flag is set here; nothing is refreshed.
            GetView().SetDisplayFlag((uint)DisplayFlag.SKDSP_ALL_LEVELS, displayAll);
        }

        /// <summary>
        /// Takes an undo snapshot first, then combines the selected objects. Every result other
        /// than RC_OK calls ClearUndo instead of PopUndo. The two non-empty results have their
        /// description replaced with a confirmation text, which covers sub-rooms when the first
        /// selected object is a SUBGROUP and sub-roofs otherwise.
        /// </summary>
        public Result CombineRooms(bool warn)
        {
            AddUndo();

            var sub = new SubGroup(SktDoc, _pView.LevelID);
            Result result;
            // When warn is false, the combine runs without warnings; with it, both of
            // VerifyGrpElements' warnings (bit 1 client dimensions, bit 2 line items) are asked for.
            uint flags = warn ? (1u | 2u) : 0u;
            var selectedIds = _pSelections.GetObjectIDs();
            // The result codes handled below are those returned by this Combine call on the
            // selected object IDs.
            result = sub.Combine(selectedIds, SktID.None, flags, true, false, false);

            switch (result.Code)
            {
                case ResultCodes.RC_OK:
                    {
                        ResetEditHandles();
                        // After a successful combine the new main group is passed to the host as
                        // the current selection, if it can be found in the document.
                        var id = sub.NewMainID;
                        var grp = GetDoc().GetByID<Group>(id);
                        if (grp != null)
                        {
                            var selectedObjInfo = new GroupingElementCollection();
                            var groupingElement = new GroupingElement();
                            grp.InitializeGrpElem(groupingElement);
                            selectedObjInfo.Add(groupingElement);
                            IHost.SetCurrentlySelected(selectedObjInfo);
                        }

                        UpdateAlgorithms(); // needed to propagate the brand new main group to the special/custom group tree
                        break;
                    }
                case ResultCodes.SUBGROUPS_NOT_EMPTY:
                case ResultCodes.MAIN_GROUP_NOT_EMPTY:
                    {
                        if (_pSelections.Any() && _pSelections.First().SktObject.IsA(TypeID.SUBGROUP))
                        {
                            result.Desc = RC.GetStr("CONFIRM_NONEMPTY_SUBROOMS");
                        }
                        else
                        {
                            result.Desc = RC.GetStr("CONFIRM_NONEMPTY_SUBROOFS");
                        }
                        ClearUndo();
                        break;
                    }
                case ResultCodes.RC_CLIENT_DIMENSIONS_EXIST_IN_MAIN:
                    {
                        ClearUndo();
                        result.Desc = RC.GetStr("MAIN_ROOM_DIM_IN_CLIENT");
                        break;
                    }
                default:
                    {
                        ClearUndo();
                        break;
                    }

            }

            return result;
        }

        /// <summary>
        /// Runs the algorithm processor over the whole document and then updates flooring.
        /// RunAlogorithms instead works on the current level's surfaces and the grouping.
        /// </summary>
        public void UpdateAlgorithms()
        {
            var doc = GetDoc();
            UpdateAlgorithmProcessor processor = new UpdateAlgorithmProcessor();
            processor.Process(doc);
            doc.UpdateFlooring();
        }

        public void UpdateFlooring()
        {
            GetDoc().UpdateFlooring();
        }

        /// <summary>
        /// Matches on object ID, and only the first selection with that ID is checked. An empty or
        /// null subSelect needs only the ID match; otherwise that selection's sub-selection must
        /// contain it.
        /// </summary>
        public bool IsSelected(long srchID)
        {
            return IsSelected(srchID, string.Empty);
        }

        public bool IsSelected(long srchID, string subSelect)
        {
            foreach (Selection pSel in _pSelections)
            {
                if ((long)pSel.SktObject.ID == srchID)
                {
                    if (string.IsNullOrEmpty(subSelect))
                    {
                        return true;
                    }

                    return pSel.DoesSubSelectContain(subSelect);
                }
            }

            return false;
        }

        public void ClearSelections()
        {
            ClearSelections(true);
        }

        private void ClearSelectionsAndMeasurementsFromCurrentEditOp()
        {
            ClearSelections(delEditHandles: true, updateUI: true, clearMeasurementsFromCurrentEditOp: true);
        }

        public void ClearSelections(bool delEditHandles)
        {
            ClearSelections(delEditHandles, true);
        }

        public void ClearSelections(bool delEditHandles, bool updateUI)
        {
            ClearSelections(delEditHandles, updateUI, false);
        }

        /// <summary>
        /// Edit handles are removed only when delEditHandles is set, and op measurements only when
        /// clearMeasurementsFromCurrentEditOp is set as well. The selection op's target and
        /// measurements are always cleared, and the view is handed the empty selection.
        /// </summary>
        public void ClearSelections(bool delEditHandles, bool updateUI, bool clearMeasurementsFromCurrentEditOp)
        {
            if (delEditHandles)
            {
                if (_currEditOp != null)
                {
                    _currEditOp.DeleteEditHandles();
                    if (clearMeasurementsFromCurrentEditOp)
                    {
                        _currEditOp.ClearMeasurements();
                    }
                }

                ClearEditHandles();
            }
            if (_currSelOp != null)
            {
                _currSelOp.ClearTarget();
                _currSelOp.ClearMeasurements();
            }
            _pSelections.Clear();
            _pView.SetSelectedObjs(_pSelections);

            if (IsCustomGroupingModeOn)
            {
                UpdateCustomGroupingSelections();
            }
            if (IsWaterMitigationZoneModeOn)
            {
                UpdateWaterMitigationZoneSelections();
            }
        }

        /// <summary>
        /// Each copy entry is a new Selection wrapping the same object. Sub-selections are not
        /// carried over.
        /// </summary>
        public void CopySelections(Selections copy)
        {
            copy.Clear();
            foreach (Selection pSel in _pSelections)
            {
                var objClone = new Selection(pSel.SktObject);
                copy.Add(objClone);
            }
        }

        #region Valbenix add objects
        /// <summary>
        /// A null argument returns RC_BAD_OBJECT_TYPE. Otherwise the result of UpdateObject is
        /// returned after the follow-up steps. A display name change is saved as a label edit only
        /// when a name was set and the object exists.
        /// </summary>
        public Result DimensionedDialogUpdate(AutoAddPrimitiveUpdateExisting updateObject)
        {
            if (updateObject == null)
            {
                return new Result(ResultCodes.RC_BAD_OBJECT_TYPE, string.Empty);
            }

            var res = updateObject.UpdateObject();
            if (updateObject.DispNameWasSet && updateObject.DimensionedObject != null)
            {
                SaveEditLabelChanges(null, updateObject.DimensionedObject.Name, updateObject.DispName, (long)(updateObject.DimensionedObject.ID), null);
            }

            ResetMeasurements();

            if (_currSelOp != null)
            {
                _currSelOp.ResetPrim();
            }

            OperationFinished();

            return res;
        }
        #endregion

        public bool DuplicateAndAutoPlace(int groupId)
        {
            return DuplicateAndAutoPlace(new List<int>() { groupId });
        }

        public bool DuplicateAndAutoPlace(List<int> groupIds)
        {
            // Group IDs with no matching group are dropped before the duplication.
            var localIntegerArray = new Bases(GetGroups(groupIds));

            return DuplicateAndAutoPlace(localIntegerArray);
        }
        /// <summary>
        /// Null entries are filtered out, and an empty result returns false. The objects are
        /// selected and copied, paste mode is entered, and one left click at a free position found
        /// by AutoPositionObjects drops the copies. The method returns false if the copy fails, if
        /// the active op is not a PasteOp, or if no position is found.
        /// </summary>
        public bool DuplicateAndAutoPlace(Bases inBaseObjs)
        {
            if (inBaseObjs == null)
            {
                return false;
            }

            Bases inObjs = new Bases();
            foreach (var obj in inBaseObjs)
            {
                if (obj != null)
                {
                    inObjs.Add(obj);
                }
            }
            if (inObjs.Count == 0)
            {
                return false;
            }

            SelectObjs(inObjs, true);
            var cop = new CopyOp(this);
            if (!cop.Copy())
            {
                return false;
            }

            SendSketchMessage(MESSAGE_ID.MODIM_PASTE);

            var paste = _currEditOp as PasteOp;
            if (paste == null)
            {
                return false;
            }

            //Looks like auto placement moves the mouse cursor to 0,0 (irrespective of the scale value.)
            UIInfo d = new UIInfo
            {
                PosWin = PointD.Origin,
                PosWorld = PointD.Origin,
                PosWorldNoSnap = PointD.Origin,
                MouseButtons = MButtonStates.LEFT,
                MouseDownWasFired = true,
                MouseInsideClient = true,
                IsPanning = false
            };

            // Only PosWorldNoSnap is filled by the search. PosWorld is then set to the same point,
            // while PosWin stays at the origin.
            bool moveSuccess = AutoPositionObjects.GetNextOpenPosition(inObjs, out d.PosWorldNoSnap);
            if (!moveSuccess)
            {
                return false;
            }
            d.PosWorld = d.PosWorldNoSnap;
            // A down followed by an up makes one click, which places the pasted objects.
            paste.LButtonDown(d);
            paste.LButtonUp(d);
            ResetEditOp();

            var doc = GetDoc();
            if (doc != null)
            {
                doc.SetModified(true);
            }

            OperationFinished();
            return true;
        }

        /// <summary>
        /// The shorter overloads default updateUI to true and subSelect to the empty string.
        /// </summary>
        public bool AddSelection(Base skObj)
        {
            return AddSelection(skObj, true);
        }

        public bool AddSelection(Base skObj, bool updateUI)
        {
            return AddSelection(skObj, updateUI, string.Empty);
        }

        /// <summary>
        /// Returns false for a null object, when there is no engine, or for a Photo in Plan view.
        /// Edit handles are collected for the object but added only when not ReadOnly. If the
        /// sub-selection cannot be appended to an existing entry, a new Selection is added, and the
        /// method returns false when an equal one is already present.
        /// </summary>
        public bool AddSelection(Base skObj, bool updateUI, string subSelect)
        {
            if (skObj == null || Engine == null)
            {
                return false;
            }

            if ((_pView.Type == View.ViewType.Plan) && (skObj.SketchType == TypeID.Photo))
            {
                return false;
            }

            // Each new selection clears the non-hover highlight list.
            _nonHoverHighlightObjIDs?.Clear();

            var p = new DisplayParams(0, GetView(), Engine);
            var thEdHrdls = new EHInfos();
            skObj.GetEditHandleInfos(p, thEdHrdls);
            if (!ReadOnly)
            {
                AddEditHandles(thEdHrdls);
            }
            if (!AppendSubSelectionIfPossible(skObj, subSelect))
            {
                var sel = new Selection(skObj);
                sel.AddSubSelect(subSelect);
                if (_pSelections.Contains(sel))
                {
                    return false;
                }

                _pSelections.Add(sel);
            }

            _pView.SetSelectedObjs(_pSelections);

            // Selecting a roof face also updates the image inspection state for that face.
            if (skObj.IsA(TypeID.RoofWireFace))
            {
                HandleFaceSelectionForImageInspection((RoofWireFace)skObj);
            }

            if (updateUI)
            {
                UpdateClientSelection();
            }

            if (IsCustomGroupingModeOn)
            {
                UpdateCustomGroupingSelections();
            }
            if (IsWaterMitigationZoneModeOn)
            {
                UpdateWaterMitigationZoneSelections();
            }

            return true;
        }
    }
}
