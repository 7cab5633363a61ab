/*
 * Implements the sketch editor's select tool. It turns left-button releases into selection
 * changes, draws hover highlights, measurements, edit handles and smart tags for the current
 * selection, and runs an in-place measurement edit for a single selected wall or wall opening. A
 * release runs PreSelect, then a SelectPrim.Select hit test, then the building of a candidate
 * list, then DoSelect (toggling each candidate with its buddies and composite walls), then
 * PostSelect. PostSelect resumes client refresh and rebuilds measurements and edit handles.
 * MouseMove and DoHover store the hovered target, its buddies and its roof face ID in fields that
 * Highlight reads during Paint. MakeCurrent(true) or ResetPrim must run before the other members,
 * because they create SelectPrim and _prim, which most methods dereference.
 */
using System;
using System.Collections.Generic;
using static Sketch.UI.Logic.UiCore;
using Sketch.CoreInterface;
using Sketch.Busi;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using System.Linq;
using System.Diagnostics;
using Sketch.Interface.Extras;

namespace Sketch.UI.Logic
{
    /// <summary>
    /// Edit operation that receives paint, mouse, key and timer calls from the workspace
    /// controller. It reports itself as immutable through IsImmutableOp.
    /// </summary>
    [Serializable()]
    public class SelectOp : EditOp
    {
        // Temporary storage while hovering through overlapping wires
        private Base _pTarget;
        /// <summary>
        /// Objects that GetBuddies returned for the hovered target. DoHover compares only their
        /// count to decide whether the hover changed, and Highlight draws each of them next to the
        /// target.
        /// </summary>
        readonly Bases _buddies;
        /// <summary>
        /// Attach-reference var of the hovered roof face, kept only when the target is a Roof2 or
        /// StdRoof2. It is set to an empty string wherever _pTarget is cleared, so Highlight's
        /// Length test treats empty as "no face".
        /// </summary>
        private string _roofFaceHighlightID;
        /// <summary>
        /// Null until MakeCurrent(true) or ResetPrim creates a new Sel, which is also stored in
        /// _prim so the base class's measurement-mode calls act on the same primitive.
        /// </summary>
        public SelBase SelectPrim { get; private set; } 
        /// <summary>
        /// When true, Paint draws the rubber-band rectangle up to the cursor and MouseMove
        /// invalidates on every move. LButtonUp switches it off once the drag ends.
        /// </summary>
        public bool FocusRectActive { get; set; }
        /// <summary>
        /// One-shot flag. UpdateNewEditHandles sets it, and the next LButtonUp clears it and
        /// returns without touching the selection.
        /// </summary>
        private bool _skipLBtnUp;
        /// <summary>
        /// Cached smart tags for the current selection. GetSmartTags rebuilds the list when it is
        /// empty or when the selected IDs differ from _selectionOnLastSmartTagsUpdate.
        /// </summary>
        private readonly List<SmartTagObject> _smartTags;
        /// <summary>
        /// Snapshot of the selection's object IDs taken when _smartTags was last rebuilt; used only
        /// for that comparison.
        /// </summary>
        private readonly SktIDs _selectionOnLastSmartTagsUpdate;
        /// <summary>
        /// Position in the tooltip cycle for Valbenix mode. AdvanceToolTipIndex increments it and
        /// wraps it back to zero when it reaches _valbenixItemsTooltipCount.
        /// </summary>
        private int _valbenixItemsTooltipIndex;
        private int _valbenixItemsTooltipCount;
        /// <summary>
        /// Types that LButtonUp appends to the selection filter while annotation mode is on.
        /// </summary>
        private TypeIDs _annotationTypes;
        private static readonly int SMART_TAG_RIBBON_COLOR = Busi.View.COLOR_XACT_BLUE;

        /// <summary>
        /// Written from its uses: WorkspaceController makes the one select op before the engine
        /// starts, and ResetPrim builds the select primitive once a document is shown. The
        /// annotation types added in annotation mode are the Anno* types (a guess; the tree
        /// does not list them).
        /// </summary>
        public SelectOp(IWorkspaceController wc) : base(SKT_OP_ID.OP_SELECT, wc)
        {
            _buddies = new Bases();
            _smartTags = new List<SmartTagObject>();
            _selectionOnLastSmartTagsUpdate = new SktIDs();
            // After a plain click in annotation mode, LButtonUp's filter is first emptied and then
            // holds only these types. Only annotation shapes can then become the target; in
            // multi-select mode they are allowed next to the types already selected.
            _annotationTypes = new TypeIDs(TypeID.AnnoArrow, TypeID.AnnoEllipse, TypeID.AnnoFreeForm,
                TypeID.AnnoLineNew, TypeID.AnnoRectNew);
        }

        /// <summary>
        /// Draws in a fixed order: rubber-band rectangle, hover highlight, measurements, smart
        /// tags, edit handles, debug quadtree and the wall-opening drag preview. The later items
        /// are therefore drawn after the earlier ones.
        /// </summary>
        public override EDIT_OP_RET Paint(UIInfo info)
        {
            // A fresh DisplayParams with zero flags on every paint, so flag changes made by
            // Highlight or the drag preview do not leak into the next paint.
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            
            if (FocusRectActive)
            {
                var ptCur = info.GetCursorPos(PT_USE_TYPE.PT_NON_SNAPPING);
                DrawRect(dp, ptCur);
            }
            
            Highlight(dp, info);
            
            Selection sel = _wc.GetSelections().FirstOrDefault();
            bool bShowLevelMsr = _wc.GetView().IsDisplayFlagOn(Busi.View.DISPLAY_FLAGS.VIEW_LEVELMSRS);
            Base firstSelObject = sel?.SktObject;
            TypeID sketchType = firstSelObject?.SketchType ?? TypeID.None;
            // Measurements are drawn when something is selected or level measurements are on, the
            // first selection is not a Level unless that flag is on, and EXT_UNSET is off.
            // Example: a selected Level with the flag off gives sketchType == Level and
            // bShowLevelMsr false, so nothing is drawn.
            if ((sel != null || bShowLevelMsr) && (sketchType != TypeID.Level || bShowLevelMsr)
                             && !dp.view.IsExtDisplayFlagOn
                                 (ViewDisplayFlags.EXT_UNSET))
            {
                var lvl = _wc.GetCurrentLevel();
                // If the current level allows hiding its own measurements and has them hidden,
                // measurements are still drawn for a selected non-level object. They are
                // suppressed only while the level itself is the first selection.
                if (lvl.IsOn(Spec.AllowHidePerLevelMeasurements) && lvl.HideLevelMeasurements)
                {
                    if (sketchType != TypeID.Level)
                        _measurements.Display(dp);
                } 
                else
                    _measurements.Display(dp);
            }

            // Smart tags are never shown for a selected Level. For an empty selection GetSmartTags
            // returns a no-op component, so this call is harmless then.
            if (sketchType != TypeID.Level)
            {
                var smartTags = GetSmartTags();
                smartTags.Display(dp, info);
            }

            // Edit handles are drawn only when the workspace can be edited, matching PostSelect,
            // which only updates them in that case.
            if (!IsWorkspaceReadOnly)
            {
                DisplayEditHandles(dp);
            }

            // The cast relies on SelectPrim being the Sel built in MakeCurrent or ResetPrim.
            if (dp.view.IsDebugFlagOn(DEBUG_FLAGS.DEBUG_QUADTREE))
                ((Sel)SelectPrim).DisplayQuadTree(dp);

            // Only while StartEditMeasurement's opening branch is active (measurement mode plus
            // SetDragStarted(true)): the temporary opening is drawn with the DRAGGED flag.
            // FinishEditingWallOpeningMeasurement clears the drag flag again.
            if (_prim != null && _prim.IsMsrMode && (sketchType == TypeID.WallOpening) && IsDragStarted())
            {
                dp.dispFlags = Busi.DisplayFlags.DRAGGED;
                ((Sel)SelectPrim).DisplayWallOpeningMovement(dp);
            }
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Enters measurement editing for exactly one selected object. A Wall gets its width
        /// measurement made editable; a WallOpening gets a temporary copy whose measurements are
        /// edited. Any other selection count or type does nothing.
        /// </summary>
        public void StartEditMeasurement()
        {
            var selectedObjects = _wc.GetSelectedObjs();
            if (selectedObjects == null || selectedObjects.Length != 1)
            {
                return;
            }

            //edit wall width
            if (selectedObjects[0].IsA(TypeID.Wall))
            {
                // Puts the primitive into wall measurement mode for the current selection. The
                // asserts expect the selection to give exactly one wall.
                _prim.SetupMsrMode(SKT_EH_TYPE_ID.SKT_EHT_MSR_WALL, _wc.GetSelections());
                var pWall = _prim.GetFirstSelectedWall();
                Debug.Assert(pWall != null);
                if (pWall != null)
                    Debug.Assert(_prim.GetSelectedWallCount() == 1);

                if (pWall != null)
                {
                    // change vector height msr to wall width msr
                    for (int msrN = 0; msrN < _measurements.Count; msrN++)
                    {
                        var thisMsr = _measurements[msrN];
                        if (thisMsr.GetID() == (byte)MSR_TYPE.MSR_SURFACE_0)
                        {
                            var pTemp = thisMsr.CreateCopy();
                            pTemp.SetStatic(false);
                            pTemp.SetEditable(true);
                            pTemp.SetHighlighted(true);
                            SetEditMsr(pTemp as LinearMeasurement);
                            break;
                        }
                    }

                    var ptVec = pWall.GetVector();
                    // Rebuilds the handles in DRAG_MSR mode along the wall vector. This class's
                    // override also sets _skipLBtnUp, so the next button release leaves the
                    // selection alone.
                    UpdateNewEditHandles(pWall, EditHandleMsrMode.DRAG_MSR, SktID.None, ptVec);

                    var lvl = _wc.GetCurrentLevel();
                    // Replaces the level's MultiOpRoomIDs with a new set holding the wall's room
                    // IDs at indices 0 and 1. Invalid IDs are skipped, so a wall with one valid
                    // room ID yields a set of one.
                    lvl.MultiOpRoomIDs = new HashSet<SktID>();

                    for (int i = 0; i < 2; i++)
                    {
                        SktID roomID = pWall.GetRoomID(i);
                        if (roomID.IsValid())
                        {
                            lvl.MultiOpRoomIDs.Add(roomID);
                        }
                    }
                }
                // Returning here keeps a wall from also being tested against the opening branch.
                return;
            }
            // edit opening width
            if (selectedObjects[0].IsA(TypeID.WallOpening))
            {
                // Marks a drag as started so that Paint draws the opening preview.
                // FinishEditingWallOpeningMeasurement resets this flag.
                SetDragStarted(true);

                _prim.SetupMsrMode(SKT_EH_TYPE_ID.SKT_EHT_MSR_WALL, _wc.GetSelections());

                ((Sel)_prim).SetupWallOpeningMsrMode(selectedObjects[0] as WallOpening);

                // Measurements are rebuilt from the temporary opening, not from the selected one.
                // Edits therefore change only the copy until CurrentEditOpConfirmMeasurement
                // copies the width back.
                _measurements.Clear();
                ((Sel)_prim).TempOpening.GetMeasurements(_measurements, uint.MaxValue, _wc.ViewIs3D);
                _measurements.StandardInit();

                // Old handles are removed so they do not compete with the measurement being
                // edited.
                DeleteEditHandles();

                // Every measurement is made non-static. Only the width and
                // opening-to-ceiling-height measurements get an editable copy passed to
                // SetEditMsr, while their originals are marked grey-editable.
                for (var i = 0; i < _measurements.Count; i++)
                {
                    var old = _measurements[i];
                    old.SetStatic(false);
                    if (old.GetID() == (uint) MSR_TYPE.LNR_MSR_WIDTH || old.GetID() == (uint)MSR_TYPE.LNR_MSR_WALL_OPENING_TO_CEILING_HEIGHT)
                    {
                        var newTemp = old.CreateCopy();

                        //allow old to take to over color when editable
                        old.SetGreyEditable(true);
                        
                        SetEditMsr(newTemp as LinearMeasurement);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the temporary opening's width to the selected opening, then refreshes the level,
        /// recalculates quantities for the opening's group and pushes the result to the host UI.
        /// Only Width is copied back. The measurement mode is closed in every case, even when
        /// either opening is null.
        /// </summary>
        public override void CurrentEditOpConfirmMeasurement()
        {
            // Null unless exactly one WallOpening is selected; see GetMsrModeWallOpening.
            var tempOpening = GetMsrModeWallOpening();
            var newOpening = ((Sel)_prim).TempOpening;
            if (tempOpening != null && newOpening != null)
            {
                tempOpening.Width = newOpening.Width;
                Busi.Property.UpdateAfterSetProperty(_wc.SktDoc, tempOpening.GetLevel(), UpdateType.CHANGED);
                IHost host = _wc.IHost;
                // Quantities are recalculated through a GroupingElement filled from the opening's
                // group, so the host recomputes values that depend on that group.
                Group grp = tempOpening.GetGroup();
                GroupingElement ge = new GroupingElement();
                grp.InitializeGrpElem(ge);
                host.RecalculateAllQuantities(ge);
                host.UIExchangeFromSketch();
            }
            FinishEditingWallOpeningMeasurement(tempOpening);
        }

        /// <summary>
        /// With no single selected opening, the base class handles the cancel, for example for the
        /// wall-width edit. With an opening, the temporary copy is dropped without copying any
        /// value back.
        /// </summary>
        public override void CurrentEditOpCancelMeasurement()
        {
            var tempOpening = GetMsrModeWallOpening();
            if (tempOpening == null)
            {
                base.CurrentEditOpCancelMeasurement();
                return;
            }

            FinishEditingWallOpeningMeasurement(tempOpening);
        }

        /// <summary>
        /// Gives the single selected WallOpening, or null for an empty or multiple selection or for
        /// another type.
        /// </summary>
        private WallOpening GetMsrModeWallOpening()
        {
            var selectedObjects = _wc.GetSelectedObjs();
            if (selectedObjects == null || selectedObjects.Length != 1 ||
                !selectedObjects[0].IsA(TypeID.WallOpening))
                return null;

            return selectedObjects[0] as WallOpening;
        }

        /// <summary>
        /// Leaves measurement mode (SKT_EHT_INVALID), clears the drag flag and the temporary
        /// opening, and rebuilds measurements from the real opening. With a null opening the list
        /// stays empty. Handles are then reset, and the view is invalidated.
        /// </summary>
        private void FinishEditingWallOpeningMeasurement(WallOpening opening)
        {
            _prim.SetupMsrMode(SKT_EH_TYPE_ID.SKT_EHT_INVALID, _wc.GetSelections());

            _measurements.Clear();

            SetDragStarted(false);
            ((Sel)_prim).TempOpening = null;

            //create measurements
            if (opening != null)
                opening.GetMeasurements(_measurements, uint.MaxValue, _wc.ViewIs3D);

            // StandardInit and Update run even when the list is empty, so the measurement set is
            // always left initialised after an edit ends.
            _measurements.StandardInit();
            _measurements.Update();

            _wc.SendSketchMessage(MESSAGE_ID.MSG_EDIT_OP_MODIFIED);
            _wc.ResetEditHandles();

            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        /// <summary>
        /// The base class applies the new value. While an opening edit is active, the measurements
        /// are refreshed and the temporary opening's width is sent to the UI as a one-item list.
        /// </summary>
        public override EDIT_OP_RET UpdateMeasurement(double newValue, LockOptions lockOption, bool trial)
        {
            var ret = base.UpdateMeasurement(newValue, lockOption, trial);
            if (_prim.IsMsrMode && ((Sel)_prim).TempOpening != null)
            {
                _measurements.Update();
                _wc.SendUINotification(UINotification.PAINT);

                List<object> updatedMeasurements = new List<object>();
                updatedMeasurements.Add(((Sel)_prim).TempOpening.Width);
                _wc.SendUINotification(UINotification.SEND_TWO_SURFACE_MEASUREMENT_VALUE, updatedMeasurements);
            }
            return ret;
        }

        /// <summary>
        /// Every handle rebuild through this op arms _skipLBtnUp before the base class does the
        /// work.
        /// </summary>
        public override EDIT_OP_RET UpdateNewEditHandles(Wall wall, EditHandleMsrMode editMode, SktID vertID, PointD arrowDir)
        {
            _skipLBtnUp = true;
            return base.UpdateNewEditHandles(wall, editMode, vertID, arrowDir);
        }

        /// <summary>
        /// Builds a MultiPurposeOp that moves a wall vertex, but only for a handle whose object is
        /// a LevelVertex; for anything else it returns null. The move uses the edited measurement's
        /// type, or MSR_SURFACE_0 when no measurement is being edited.
        /// </summary>
        EditOp CreateMultiPurposeOp(EditHandle pSrch)
        {
            if (pSrch != null && pSrch.ObjPtr != null && pSrch.ObjPtr.IsA(TypeID.LevelVertex))
            {
                MultiPurposeOp pNextOp = new MultiPurposeOp(_wc);
                var eMsrType = _editedMsr != null ? (MSR_TYPE)_editedMsr.GetID() : MSR_TYPE.MSR_SURFACE_0;
                pNextOp.InitializeWallVertexMove(eMsrType, pSrch.ObjPtr.ID);
                return pNextOp;
            }
            return null;
        }

        #region Mouse

        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            // Consumes the one-shot skip set by UpdateNewEditHandles, so this release neither hits
            // smart tags nor changes the selection.
            if (_skipLBtnUp)
            {
                _skipLBtnUp = false;
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            {
                //if any of the smart tags handled the mouse location, use that result and don't do anything else in this function
                if (GetSmartTags().LButtonUp(info))
                    return EDIT_OP_RET.OPR_SUCCESS;
            }

            // oldSelection is the type filter for the hit test: empty means any type may be
            // picked, otherwise the first candidate must be one of these types.
            Bases candidates = new Bases();
            TypeIDs oldSelection = new TypeIDs();
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            // Returns early unless info still reports the left button as down.
            if (info.IsLButtonDown() == false)
                return EDIT_OP_RET.OPR_SUCCESS;

            // PT_NONE is treated as a non-snapping point, so selection always tests against the
            // raw cursor position.
            if (usePtAs == PT_USE_TYPE.PT_NONE)
                usePtAs = PT_USE_TYPE.PT_NON_SNAPPING;
            var data = ConvertPoint(info, usePtAs);
            PointD pt = data.Pt;
            // The drag rectangle is taken from the untransformed point. Only DoSelect receives the
            // point after InspectionTransform.
            Rect extents = EndRect(pt);

            InspectionTransform(ref pt);

            FocusRectActive = false;
            // PreSelect turns client refresh off. PostSelect turns it back on on the normal path.
            PreSelect();

            // A drag too small on screen counts as a click, so a slight hand movement does not
            // start a rectangle selection.
            bool useRectangleToSelect = IsLargeEnoughOnScreen(extents);
                
            {
                // Multi-select keeps the current selection's types as the filter, so additions
                // must match what is already selected. A selection made only of Levels is cleared
                // first, so a level selection does not block picking other objects.
                if (_wc.IsMultiSelectMode || _wc.IsMultiSelectByDefault)
                {
                    GetCurrentSelectionType(oldSelection);
                    if (oldSelection.OnlyContainsType(TypeID.Level))
                    {
                        oldSelection.Clear();
                        _wc.ClearSelections();
                    }
                }
                else
                {
                    _wc.ClearSelections();
                    oldSelection.Clear();    // everything is fair game
                }

                if (_wc.IsModeOn(MESSAGE_ID.MODE_ON_ANNOTATION))
                {
                    oldSelection.AddRange(_annotationTypes);
                }

                // A rectangle selects everything inside the extents; a click tests the converted
                // point, which Select receives by ref.
                if (useRectangleToSelect)
                {
                    SelectPrim.Select(dp, extents, oldSelection);
                }
                else
                {
                    SelectPrim.Select(dp, ref data, oldSelection);
                }

                #region Build candidate list

                // The first candidate must pass the filter; an empty filter passes anything. On a
                // miss in multi-select mode the selection is left as it is. Otherwise the
                // selection is cleared and, under multi-select-by-default, the current level is
                // selected in its place.
                Base pTarget = SelectPrim.GetFirstCandidate();
                if (pTarget == null || !(oldSelection.IsEmpty() || pTarget.IsOneOf(oldSelection)))
                {
                    if (_wc.IsMultiSelectMode)
                    {
                        // nothing to do
                        return EDIT_OP_RET.OPR_SUCCESS;
                    }
                    else
                    {
                        _wc.ClearSelections();
                        if (_wc.IsMultiSelectByDefault)
                            _wc.AddSelection(_wc.GetCurrentLevel());
                    }
                }
                else
                {
                    // A rectangle takes all candidates. A click takes the nearest candidate
                    // instead of the first, and expands it through custom multi-selection or
                    // SkyNet selection when the target asks for it. If there is no nearest
                    // candidate, the list stays empty and DoSelect changes nothing.
                    if (useRectangleToSelect)
                    {
                        SelectPrim.GetAllCandidates(candidates);
                    }
                    else
                    {
                        Base pNearest = SelectPrim.GetNearestCanidate();
                        if (pNearest != null)
                        {
                            pTarget = pNearest;
                            if (_wc.IsMultiSelectMode && pTarget.ShouldUseCustomMultiSelection(oldSelection))
                            {
                                var candidateSelection = pTarget.GetCustomMultiSelectionCandidates(oldSelection);
                                candidates.AddRange(candidateSelection);
                            }
                            else if (_wc.GetView().IsExtDisplayFlagOn((uint)SysCore.DisplayFlagsExt.SkyNet) && pTarget.ShouldUseCustomSkyNetSelection())
                            {
                                var candidateSelection = pTarget.GetCustomSkyNetSelectionCandidates();
                                candidates.AddRange(candidateSelection);
                            }
                            else
                            {
                                candidates.Add(pTarget);
                            }                            
                        }          
                    }
                }

                #endregion

                // add or remove selection
                DoSelect(candidates, pt, dp);
                // PostSelect runs even for an empty candidate list, so refresh resumes and
                // measurements and handles match the selection.
                PostSelect();
                _wc.SendUINotification(UINotification.INVALIDATE);
            }
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Hover tracking runs only while the left button is up, so a drag does not change the
        /// hover target.
        /// </summary>
        public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE dummy)
        {
            if (!info.IsLButtonDown())
            {
                //------------- hover -------------
                DoHover(info);
            }

            // While the rubber band is active, every move invalidates so that Paint redraws the
            // rectangle.
            if (FocusRectActive)
            {
                _wc.SendUINotification(UINotification.INVALIDATE_ONLY);
            }
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// The tooltip timer fires once: it sends RENAME and then stops itself. Any other timer ID
        /// goes to the base class.
        /// </summary>
        public override EDIT_OP_RET Timer(UInt16 id)
        {
			if (id == (ushort)UiCore.TIMER_ID.TIMER_TOOLTIP)
			{
				_wc.SendUINotification(UINotification.RENAME);
                _wc.SendUINotification(UINotification.STOP_TIMER, (int)UiCore.TIMER_ID.TIMER_TOOLTIP);
				return EDIT_OP_RET.OPR_SUCCESS;
			}
			return base.Timer (id);
        }

		#endregion

		public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            switch (msg)
            {
                // Escape drops the hover state, deactivates the keyboard and resets the handles,
                // yet reports OPR_NOT_HANDLED.
                case MESSAGE_ID.SKE_ESCAPE:
                    {
                        Abort();
                        KeyboardState = KEYBOARD_STATE.KB_INACTIVE;
                        _wc.ResetEditHandles();
                        return EDIT_OP_RET.OPR_NOT_HANDLED;
                    }
                // The add-object shortcuts act only in copy mode on an editable workspace. They
                // hand control to the next op created from a single chosen edit handle.
                case MESSAGE_ID.KEY_ADD_DOOR_SHORTCUT:
                case MESSAGE_ID.KEY_ADD_FIXTURE_SHORTCUT:
                case MESSAGE_ID.KEY_ADD_MATERIAL_SHORTCUT:
                case MESSAGE_ID.KEY_ADD_WINDOW_SHORTCUT:
                    {
                        if (!IsWorkspaceReadOnly && _wc.IsCopyMode)
                        {	// copy edit op
                            EHContainer ehl = _wc.GetEditHandles();
                            // Handle choice: the only handle if there is exactly one, otherwise
                            // the controller's active handle, otherwise a primary handle if it is
                            // the only one. Example: three handles with two primary leave
                            // pActiveHandle null, so nothing happens.
                            EditHandle pActiveHandle = ehl.Count == 1 ? ehl[0] : _wc.GetActiveEditHandle();
                            if (pActiveHandle == null && ehl.Count > 0)
                            {
                                // check all handles, if any of them isn't primary, only allow if there is exactly one primary
                                for (int i = 0; i < ehl.Count; i++)
                                {
                                    var pEh = ehl[i];
                                    if (pEh.IsPrimary)
                                    {
                                        if (pActiveHandle == null)
                                            pActiveHandle = pEh;
                                        else
                                        {
                                            pActiveHandle = null;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (pActiveHandle != null)
                            {
                                // A SKT_EHT_INVALID handle on a free-standing wall returns
                                // OPR_NOT_HANDLED instead of creating a next op.
                                if (pActiveHandle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_INVALID && pActiveHandle.ObjPtr.IsA(TypeID.Wall))
                                {
                                    var pActiveWall = pActiveHandle.ObjPtr as Wall;
                                    if (pActiveWall.IsA(TypeID.Wall) && pActiveWall.IsFreeStanding())
                                    {
                                        return EDIT_OP_RET.OPR_NOT_HANDLED;
                                    }
                                }
                                // Measurements and highlight are cleared before handing over, so
                                // this op draws nothing stale while the next op runs; the combined
                                // return flags pass control to _nextEditOp.
                                _nextEditOp = EditOp.CreateNextOp(pActiveHandle, _wc, info);
                                ClearMeasurements();
                                ResetHighlight();
                                _nextEditOp.UpdateSelection(pActiveHandle);
                                return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_LEFTOVER | EDIT_OP_RET.OPR_NEXTOP;
                            }
                        }
                    }
                    break;
                // Without Shift, cycles the options of the active handle. The previous highlight
                // is removed first, then the active handle becomes the highlighted one and all
                // handles are redrawn.
                case (MESSAGE_ID.KEY_VALBENIX_CYCLE_ACTIVE_PT):
                    {
                        if (!_wc.IsShiftMode)
                        {
                            EditHandle newActiveHandle = _wc.GetActiveEditHandle(); // old active handle
                            if (newActiveHandle != null)
                            {
                                DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
                                if (_highlightHandle != null)
                                {
                                    _highlightHandle.Unhighlight(dp);
                                    ResetHighlight();
                                }

                                newActiveHandle.CycleOptions();

                                _highlightHandle = newActiveHandle;
                                _highlightHandle.Highlight(dp);
                                DisplayEditHandles(dp);
                                _wc.SendUINotification(UINotification.INVALIDATE);
                                return EDIT_OP_RET.OPR_SUCCESS;
                            }
                        }
                    }
                    break;
            }
            return base.HandleSpecialKeyDownMessages(info, msg);
        }

        /// <summary>
        /// Both activation and deactivation clear the hover state, highlight and measurements.
        /// Activation also builds a new Sel, hooks its tooltip event and installs it as _prim.
        /// </summary>
        public override void MakeCurrent(bool current)
        {
            _wc.SendUINotification(UINotification.INVALIDATE);
            _cursorID = 1; // Pointing Arrow
            ResetHighlight();
            ClearMeasurements();
            _pTarget = null;
            // An empty string rather than null, because Highlight reads
            // _roofFaceHighlightID.Length.
            _roofFaceHighlightID = "";

            if (current)
            {
                ResetMeasurements();

                DisplayParams dp = new(0, _wc.GetView(), _wc.Engine);
                SelectPrim = new Sel(_wc.GetDoc(), dp);
                SelectPrim.ShowToolTipEvent += ShowToolTip;
                _prim = SelectPrim;

                _wc.UpdateScrollbar();
            }
        }

        /// <summary>
        /// Drops only the hover state; the selection and measurements are kept.
        /// </summary>
        public override void Abort()
        {
            _pTarget = null;
            _roofFaceHighlightID = "";
            _buddies.Clear();
        }

        /// <summary>
        /// Unlike Abort, also clears measurements and highlight, and clears the selection unless
        /// the Valbenix items tab is selected.
        /// </summary>
        public override void Finish()
        {
            _pTarget = null;
            _roofFaceHighlightID = "";
            _buddies.Clear();
            ClearMeasurements();
            ResetHighlight();

            // The selection is kept when the Valbenix items tab is selected.
            if (!IsValbenixItemsTabSelected)
            {
                _wc.ClearSelections();
            }
        }

        /// <summary>
        /// In wireframe edit mode, forwards to the wireframe correspondence for the current oblique
        /// image. It returns silently when the image ID is negative or the wireframe or the
        /// correspondence is missing. In Valbenix mode, moves to the next tooltip with wrap-around.
        /// </summary>
        public override void AdvanceToolTipIndex()
        {
            if (_wc.IsModeOn(MESSAGE_ID.MODE_ON_WIREFRAME_EDIT_ACTIVE))
            {
                if (_wc.CurrentObliqueImageID < 0)
                    return;

                var pWireframe = _wc.GetRoofWireFrame();
                if (pWireframe == null)
                    return;

                var pWireCorr = pWireframe.GetCorrespondenceByImageID(_wc.CurrentObliqueImageID);
                if (pWireCorr == null)
                    return;

                pWireCorr.AdvanceToolTipIndex();
            }
            else if (_wc.IsModeOn(MESSAGE_ID.MODE_ON_VALBENIX))
            {
                _valbenixItemsTooltipIndex++;
                _valbenixItemsTooltipIndex %= _valbenixItemsTooltipCount;
            }
        }

        /// <summary>
        /// Rebuilds _measurements from the current selection, runs StandardInit on them and
        /// requests a paint. It does nothing when the measurement list or the selection is null.
        /// </summary>
        public void ResetMeasurements()
        {
            var v = _wc.GetView();
            var sel = _wc.GetSelections();
            if (_measurements == null|| sel == null)
                return;
            
            _measurements.Clear();
            Selection first = sel.FirstOrDefault();
            bool bShowLevelMsr = v.IsDisplayFlagOn(Busi.View.DISPLAY_FLAGS.VIEW_LEVELMSRS);

            // With nothing selected and level measurements on, shows the measurements of the level
            // the view is on, unless that level hides them.
            if (first == null && bShowLevelMsr)
            {
                // level measurements only predicate
                SktID lvlID = v.LevelID;
                var csl = _wc.GetDoc().GetByID<Level>(lvlID) as Level;

                if (csl != null && !csl.IsHideMeasurements())
                {
                    csl.GetMeasurements(_measurements, uint.MaxValue, _wc.ViewIs3D);
                }
            }
            else
            {
                // Otherwise collects the measurements of every selected object, skipping objects
                // that hide their measurements and skipping Levels unless level measurements are
                // on.
                foreach (var obj in sel)
                {
                    Base pObj = obj?.SktObject;
                    if (pObj != null && (!pObj.IsA(TypeID.Level) || bShowLevelMsr) && !pObj.IsHideMeasurements())
                    {
                        pObj.GetMeasurements(_measurements, uint.MaxValue, _wc.ViewIs3D);
                    }
                }
            }
            _measurements.StandardInit();
            _wc.SendUINotification(UINotification.PAINT);
        }

        /// <summary>
        /// Prepare tool for new selection.
        /// </summary>
        void PreSelect()
        {
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            if (_highlightHandle != null)
            {
                _highlightHandle.Unhighlight(dp);
                ResetHighlight();
            }

            // suspend I/O
            _wc.SetClientRefresh(false);
        }

        /// <summary>
        /// Select a Base object
        /// </summary>
        private void DoSelect(Bases candidates, PointD pt, DisplayParams dp)
        {
            Bases others = new Bases();

            // IDs of all candidates, gathered first so that a buddy which is also a candidate is
            // handled in its own iteration. Example: candidates A and B where A's buddies include
            // B; B is skipped in A's group and toggled when i reaches B.
            HashSet<SktID> candidateIDs = new HashSet<SktID>();
            for (int i = 0; i < candidates.Count; ++i)
            {
                Base pBase = candidates[i];
                candidateIDs.Add(pBase.ID);
            }

            for (int i = 0; i < candidates.Count; ++i)         // we must use index here because we can change lists
            {
                // main candidate
                Base pBase = candidates[i];
                // In annotation mode, object labels are skipped so the click does not select them.
                if (_wc.IsModeOn(MESSAGE_ID.MODE_ON_ANNOTATION) && pBase.IsA(TypeID.Lbl) && ((Lbl)pBase).IsObjectLabel())
                {
                    // don't select labels here because we need annotations for the dxf/pdf and everything belongs to the labels
                    continue;
                }

                // StdRoof2 targets get no buddies; every other candidate has its buddies added to
                // others.
                if (!pBase.IsA(TypeID.StdRoof2))
                    ((Sel)SelectPrim).GetBuddies(pBase, others, pt, dp);

                // The main candidate is put at index 0 so it is processed first with its buddies.
                others.Insert(0, pBase); 
                // if this object is selected and all others are not, deselect (toggle)
                bool bAllUnselected = !_wc.IsSelected((long)pBase.ID, dp.attachRef.var); // no extra info to tell us about faces
                for (int j = 0, iC = others.Count; j < iC; ++j)
                {
                    Base pExtra = others[j];

                    if (pExtra != pBase && candidateIDs.Contains(pExtra.ID))
                    {
                        continue;
                    }

                    // If the main candidate was unselected, every group member not yet selected is
                    // added; if it was selected, every selected member is removed. Wall-type
                    // members also update their composite-wall grouping to match.
                    if (bAllUnselected && !_wc.IsSelected((long)pExtra.ID, dp.attachRef.var))
                    {
                        _wc.AddSelection(pExtra, false, dp.attachRef.var);

                        // find walls composite with
                        if (pExtra.IsA(TypeID.Wall, false) || pExtra.IsA(TypeID.StaircaseWall, false) ||
                            pExtra.IsA(TypeID.WallOpening, false) || pExtra.IsA(TypeID.WallOpening, false))
                        {
                            FindCompositeWalls((Wall)pExtra, true);
                        }
                    }
                    else if (!bAllUnselected && _wc.IsSelected((long)pExtra.ID, dp.attachRef.var))
                    {
                        _wc.RemoveSelection(pExtra, false, dp.attachRef.var);

                        // find walls composite with
                        if (pExtra.IsA(TypeID.Wall, false) || pExtra.IsA(TypeID.StaircaseWall, false) ||
                            pExtra.IsA(TypeID.WallOpening, false) || pExtra.IsA(TypeID.WallOpening, false))
                        {
                            FindCompositeWalls((Wall)pExtra, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pairs with PreSelect. It resumes refresh, pushes the selection to the client and then
        /// rebuilds measurements and, when editable, edit handles.
        /// </summary>
        void PostSelect()
        {
            // resume I/O
            _wc.SetClientRefresh(true);
            _wc.UpdateClientSelection();

            ResetMeasurements();
            if (!IsWorkspaceReadOnly)
            {
                UpdateEditHandles();
            }
        }

        /// <summary>
        /// Keeps composite-wall links on edit handles in step with selection. Adding joins the
        /// wall's handle to an adjacent collinear wall's composite. Removing gives the chain of
        /// collinear neighbours a new shared composite. Only walls that currently have edit handles
        /// are considered.
        /// </summary>
        void FindCompositeWalls(Wall pWall, bool addFlag)
        {
            //If Valbenix tab is activated, avoid adding Valbenix items to selections
            if (_wc.GetSelections().ObjectType == TypeID.None)
                return;

            // wall1 and wall2 are the first two collinear neighbours sharing a vertex with pWall;
            // either may be null.
            FindAdjCollinearWalls(pWall, out Wall wall1, out Wall wall2);

            var ehl = _wc.GetEditHandles();

            if (!addFlag)
            {
                // Removal with fewer than two neighbours leaves the links as they are.
                if (wall2 == null)
                    return;

                CompositeWall comp = new CompositeWall();
                var eh = ehl.Find(wall2);
                Debug.Assert(eh != null);
                eh.SetCompWall(comp); 

                var pWallToLeft = wall2;
                var pCurrWall = pWall;
                // Walks the chain from wall2, always stepping to the neighbour that is not the
                // wall just visited, and gives each wall the new composite. It stops at the end of
                // the chain or when the walk comes back to the starting wall.
                FindAdjCollinearWalls(pWallToLeft, out wall1, out wall2);
                while (wall1 != null)
                {
                    if (wall2 == null || wall2 == pCurrWall)
                    {
                        if (wall1 == pCurrWall)
                            break;  // closed wall
                        var eh1 = ehl.Find(wall1);
                        Debug.Assert(eh1 != null);
                        eh1.SetCompWall(comp);
                        pCurrWall = pWallToLeft;
                        pWallToLeft = wall1;
                    }
                    else
                    {
                        var eh1 = ehl.Find(wall2);
                        Debug.Assert(eh1 != null);
                        eh1.SetCompWall(comp);
                        pCurrWall = pWallToLeft;
                        pWallToLeft = wall2;
                    }
                    FindAdjCollinearWalls(pWallToLeft, out wall1, out wall2);
                }
                return;
            }

            var pComposite = ehl.Find(pWall);

            if (pWall.IsA(TypeID.StaircaseWall))
            {
                var getStairCaseWall = pWall as StaircaseWall;
                var x = getStairCaseWall.BelongToRoomUnder;
            }

            // When adding, the wall's handle takes the composite of its first neighbour. If
            // nothing is adjacent or the wall has no handle, nothing changes.
            if (wall1 != null && pComposite != null)
            {
                //found adjacent walls, so set their comp walls ptr
                EditHandle eh = ehl.Find(wall1);
                if (eh == null)
                    return;

                CompositeWall comp = eh.CompWall;
                pComposite.SetCompWall(comp);

                // if second wall is also collinear- adjust all collinear walls
                // so that they all have the same comp wall
                if (wall2 != null)
                {
                    EditHandle eh2 = ehl.Find(wall2);
                    if (eh2 == null)
                        return;
                    CompositeWall comp2 = eh2.CompWall;
                    Wall pNextWall = comp2.GetWallSeg(0);
                    int nSegs = comp2.WallCount;
                    Wall pTemp;

                    while (pNextWall != null)
                    {
                        EditHandle Eh3;
                        Eh3 = ehl.Find(pNextWall);
                        Debug.Assert(Eh3 != null);
                        Eh3.SetCompWall(comp);
                        // The loop runs once per segment counted at the start. Example: WallCount
                        // 3 gives three SetCompWall calls before pTemp becomes null.
                        pTemp = --(nSegs) > 0 ? comp2.GetWallSeg(0) : null;
                        pNextWall = pTemp;
                    }
                }
            }
        }
        /// <summary>
        /// Find all wall side edit handles that are collinear and adjacent to this one
        /// </summary>
        void FindAdjCollinearWalls(Wall pWall, out Wall pWall1, out Wall pWall2)
        {
            var ehl = _wc.GetEditHandles();

            pWall1 = pWall2 = null;
            for (int i = 0, iC = ehl.Count; i < iC; i++)
            {
                var pObj = ehl[i].ObjPtr;
                if (pObj.IsA(TypeID.Wall))
                {
                    var pTemp = (Wall)pObj;
                    if (pWall != pTemp && pWall.GetSharedVert(pTemp).IsValid() &&  //check shared vert
                           pWall.IsCoalescable(pTemp, true))
                    {
                        if (pWall1 == null)
                            pWall1 = pTemp;
                        else
                        {
                            pWall2 = pTemp;
                            break;
                        }
                    }
                }
            }
        }

        private void DoHover(UIInfo info)
        {
            // - see if mouse is moving over a smart tag - let it handle it and return
            if (GetSmartTags().MouseLocation(info))
            {
                return;
            }

            Bases others = new Bases();
            TypeIDs oldSelection = new TypeIDs();
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            var data = ConvertPoint(info, PT_USE_TYPE.PT_NON_SNAPPING);
            // Hit test at the raw cursor point with an empty filter, so any object type can be
            // hovered.
            SelectPrim.Select(dp, ref data, oldSelection);
            Base pTarget = SelectPrim.GetFirstCandidate();

            // With nothing under the cursor, the previous target stays in _pTarget and remains
            // highlighted.
            if (pTarget == null)
                return;

            ((Sel)SelectPrim).GetBuddies(pTarget, others, data.Pt, dp);

            String strTooltipContents = null;
            int nCommandId = 0;

            // Hover is refreshed when the target changes, the buddy count changes or the attach
            // var changes. Example: moving between two faces of one roof changes only the var,
            // which is enough to refresh.
            if (pTarget != _pTarget || others.Count != _buddies.Count || dp.attachRef.var != _roofFaceHighlightID)
            {
                if (pTarget.ShowToolTipOnHover(ref strTooltipContents, ref nCommandId))
                {
                    ShowToolTip(strTooltipContents, nCommandId);
                }

                _pTarget = pTarget;
                _roofFaceHighlightID = "";
                // Only roof targets keep the face var; for other targets it stays empty, so
                // Highlight does not restore it.
                if (_pTarget.IsA(TypeID.Roof2) || _pTarget.IsA(TypeID.StdRoof2)) // must be non-null AND pointing to StdRoof2
                    _roofFaceHighlightID = dp.attachRef.var;

                _buddies.Clear();
                _buddies.AddRange(others);
                _wc.SendUINotification(UINotification.INVALIDATE);
            }
        }

        /// <summary>
        /// Highlight a Base object
        /// </summary>
        private void Highlight(DisplayParams dp, UIInfo info)
        {
            // use local copy in case object is deleted
            if (_pTarget != null && !_pTarget.IsA(TypeID.Level) && info != null &&
                _pScopePrim != null && info.MouseInsideClient &&
               !_pScopePrim.Loaded() &&
                _pTarget.CanSelect(dp))
            {
                // Flags are saved and restored in finally, so the highlight flag never stays on
                // the shared DisplayParams, even if drawing throws.
                uint oldFlags = dp.dispFlags;
                try
                {
                    dp.dispFlags |= Busi.DisplayFlags.HILITE;
                    // Each view type needs its own draw call: elevation, SkyNet or plan.
                    if (dp.view.Type == View.ViewType.Elevation) //elevation view is visialized by wallBase only which is not within level objects.
                    {
                        _pTarget.ElevationDisplay(dp);
                    }
                    else if (dp.view.IsExtDisplayFlagOn((uint)SysCore.DisplayFlagsExt.SkyNet))
                    {
                        dp.view.AddHighlightedObj(_pTarget.ID, SktFaceID.None);
                        _pTarget.SkyNetDisplay(dp);
                        dp.view.ClearHighlightedObjs();
                    }
                    else
                    {     
                        // For a hovered roof face, the saved var is put back on dp. For a
                        // StdRoof2, the roof walls of the faces whose shared ID matches that var
                        // are also added to the highlighted set.
                        if (_roofFaceHighlightID.Length > 0)
                        {
                            dp.attachRef.var = _roofFaceHighlightID;
                            if (_pTarget.IsA(TypeID.StdRoof2))
                            {
                                var pTargetRoof = _pTarget as StdRoof2;
                                if (pTargetRoof != null)
                                {
                                    foreach (var pFace in pTargetRoof.GetFaces())
                                    {
                                        var faceId = pFace.GetFaceSharedID();
                                        if (Roof2.DoesVarMatchAnyCalcIds(dp.attachRef.var, faceId))
                                        {
                                            if (pFace.RoofWallID.IsValid())
                                                dp.view.AddHighlightedObj(pFace.RoofWallID, SktFaceID.None);
                                        }
                                    }
                                }
                            }
                        }
                        // The target is registered as highlighted only for its own draw call and
                        // is unregistered straight after.
                        dp.view.AddHighlightedObj(_pTarget.ID, SktFaceID.None);
                        _pTarget.PlanDisplay(dp);
                        dp.view.ClearHighlightedObjs();
                    }

                    // Buddies are drawn with the same flags and view type, but are not added to
                    // the highlighted objects.
                    foreach (var otherObjectToHighlight in _buddies)
                    {
                        if (otherObjectToHighlight is not null)
                        {
                            if (dp.view.Type == View.ViewType.Elevation) //elevation view is visialized by wallBase only which is not within level objects.
                            {
                                otherObjectToHighlight.ElevationDisplay(dp);
                            }
                            else if (dp.view.IsExtDisplayFlagOn((uint)SysCore.DisplayFlagsExt.SkyNet))
                            {
                                otherObjectToHighlight.SkyNetDisplay(dp);
                            }
                            else
                            {
                                otherObjectToHighlight.PlanDisplay(dp);
                            }
                        }
                    }
                }
                finally
                {
                    dp.dispFlags = oldFlags;
                }

            }
        }

        /// <summary>
        /// Rebuilds the select and scope primitives for the current document and empties the
        /// smart-tag cache, so the next GetSmartTags builds tags for the new document.
        /// </summary>
        public void ResetPrim()
        {
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

            SelectPrim = new Sel(_wc.GetDoc(), dp);
            SelectPrim.ShowToolTipEvent += ShowToolTip;
            _pScopePrim = new ScopePrim(_wc.GetDoc(), _wc.IsMetric);
            _prim = SelectPrim;
            _wc.UpdateScrollbar();
            _smartTags.Clear();
            _selectionOnLastSmartTagsUpdate.Clear();
        }

        /// <summary>
        /// Clears the hover target without touching the selection or buddies.
        /// </summary>
        public void ClearTarget()
        {
            _pTarget = null;
            _roofFaceHighlightID = "";
        }

        /// <summary>
        /// A smart tag under the cursor sets the pointer. Otherwise the cursor is set to 1 and the
        /// base class applies it.
        /// </summary>
        public override EDIT_OP_RET SetPointer(UIInfo info)
        {
            if (GetSmartTags().SetPointer(info))
                return EDIT_OP_RET.OPR_SUCCESS;
            
            _cursorID = 1;
            return base.SetPointer(info);
        }

        /// <summary>
        /// Screen point of the Properties smart tag. It returns false with the origin when the
        /// current component has no such tag, for example when nothing with extents is selected.
        /// </summary>
        public bool GetSelectionPropertyHotspot(out PointD screenPt)
        {
            screenPt = PointD.Origin;
            var smartTag = GetSmartTags().GetComponent(Sys.SysCore.ImageTags.Properties);
            if (smartTag == null)
                return false;
            screenPt = smartTag.ScreenAnchor;
            return true;
        }

        /// <summary>
        /// Builds property tags for one selected exterior surface or one material shape on a
        /// surface. A multiple selection returns an empty list. Each material shape on the surface
        /// gets a tag that opens its properties on button down and highlights it on hover.
        /// </summary>
        internal static List<SmartTagObject> GetMaterialShapeSmartTags(IWorkspaceController wc, int imageDimension)
        {
            var tags = new List<SmartTagObject>();
            var selections = wc.GetSelections();
            if (selections.Multiple())
                return tags;
            foreach (var sel in selections)
            {
                ExteriorSurface extSurf;
                if (sel.SktObject.IsA(TypeID.ExteriorSurface))
                {
                    extSurf = sel.SktObject as ExteriorSurface;
                }
                else if (sel.SktObject.IsA(TypeID.MaterialShape))
                {
                    var matShape = sel.SktObject as MaterialShape;
                    extSurf = matShape.SurfaceObj as ExteriorSurface;
                }
                else
                {
                    continue;
                }

                if (extSurf == null)
                    continue;

                foreach (var shape in extSurf.GetMaterialShapesOnMe())
                {
                    var tag = new SmartTagObject(SysCore.ImageTags.MaterialProperties,
                        wc,
                        SysCore.ImageTags.Properties,
                        "ToolBars.MainToolBar.properties24.png",
                        imageDimension,
                        RC.SketchCursors.ARROW,
                        shape
                        );
                    tag.ToolTipText = RS.MENU_PROPERTIES;
                    tag.SetMouseLButtonDownHandler(((t, info) =>
                    {
                        wc.SendUINotification(UINotification.SHOW_OBJ_PROPS, new List<object>()
                        {
                            shape,
                            t.MenuAnchor()
                        });
                    }));
                    tag.SetMouseOverHandler(((t, info) =>
                    {
                        wc.GetView()?.AddHighlightedObj(shape.ID, SktFaceID.None);
                    }));
                    tags.Add(tag);
                }

                // A final tag for the surface itself is added only when any shape tag exists.
                // Example: a surface carrying two material shapes yields three tags.
                if (tags.Count > 0)
                {
                    var tag = new SmartTagObject(SysCore.ImageTags.MaterialProperties,
                        wc,
                        SysCore.ImageTags.MaterialProperties,
                        "ToolBars.MainToolBar.properties24.png",
                        imageDimension,
                        RC.SketchCursors.ARROW,
                        extSurf);
                    tag.ToolTipText = RS.MENU_PROPERTIES;
                    tag.SetMouseLButtonUpHandler(((t, info) =>
                    {
                        wc.SendUINotification(UINotification.SHOW_OBJ_PROPS, new List<object>()
                        {
                            extSurf,
                            tag.MenuAnchor()
                        });
                    }));
                    tags.Add(tag);
                }
            }
            return tags;
        }

        /// <summary>
        /// Builds the standard tags: Properties always, Textures only with the new textures UI, and
        /// Generate Rooms when allowed and the selection yields polygons.
        /// </summary>
        internal static List<SmartTagObject> GetSelectionStandardSmartTag(IWorkspaceController wc, int imageDimension, PointD screenAnchor)
        {
            var tags = new List<SmartTagObject>();
            bool useNewTextures = UseNewTexturesUI(wc);
            var propsTag = new SmartTagObject(SysCore.ImageTags.Properties,
                    wc,
                    SysCore.ImageTags.Properties,
                    useNewTextures ? "ToolBars.MainToolBar.properties24_new.png" : "ToolBars.MainToolBar.properties24.png",
                    imageDimension,
                    RC.SketchCursors.ARROW,
                    null);
            propsTag.ToolTipText = RS.MENU_PROPERTIES;
            propsTag.SetMouseLButtonUpHandler(((tag, info) =>
            {
                wc.SendUINotification(UINotification.SHOW_PROPS, propsTag.MenuAnchor());
            }));
            tags.Add(propsTag);

            if (useNewTextures)
            {
                var texturesTag = new SmartTagObject(SysCore.ImageTags.Textures,
                    wc,
                    SysCore.ImageTags.Textures,
                    "ToolBars.MainToolBar.texture24.png",
                    imageDimension,
                    RC.SketchCursors.ARROW,
                    null);
                texturesTag.ToolTipText = RS.TEXTURES;
                // Offset added to the texture tag's menu anchor before it is sent with
                // SHOW_TEXTURE_DIALOG.
                var shadowOffset = new PointD(-1.0, -2.0, 0.0);
                texturesTag.SetMouseLButtonDownHandler(((tag, info) =>
                {
                    wc.SendUINotification(UINotification.SHOW_TEXTURE_DIALOG, new List<object>()
                    {
                        texturesTag.MenuAnchor() + shadowOffset,
                        wc.IHost
                    });
                }));
                tags.Add(texturesTag);
            }

            if (CanGenerateRooms(wc))
            {
                var textureNames = new List<string>();
                // Polygons come from the selection, and textureNames is filled as a side output.
                // With zero polygons, no room tag is offered.
                var polys = wc.GetPolysFromSelection(textureNames);
                int count = polys.Count;
                if (count > 0)
                {
                    var roomTag = new SmartTagObject(SysCore.ImageTags.GenerateRooms,
                        wc,
                        SysCore.ImageTags.GenerateRooms,
                        useNewTextures ? "ToolBars.MainToolBar.generate_rooms24.png" : "ToolBars.MainToolBar.room_sm.png",
                        imageDimension,
                        RC.SketchCursors.ARROW,
                        null);
                    roomTag.ToolTipText = RS.MENU_GENERATE_ROOMS_FROM_SURFS;
                    // One temporary ExteriorLoop per polygon is shown while the mouse is over the
                    // tag. In 3D each loop takes the level's floor elevation, the document's
                    // ceiling height and, when surfaces extend down, that length as the joist
                    // height, otherwise 0.
                    var tempTag = wc.SktDoc.Manager.CreateTempContainer();
                    var newTags = new Bases();

                    for (int i = 0; i < count; ++i)
                    {
                        var pTempTag = tempTag.CreateObject<ExteriorLoop>();
                        pTempTag.ExtentsPolygon = polys[i];
                        pTempTag.Name = RS.EXTERIOR_LOOP;
                        if (wc.ViewIs3D)
                        {
                            Level pLvl = wc.GetCurrentLevel();
                            pTempTag.FloorElevation = pLvl.FloorElev;
                            DocumentPreferences dp = wc.DocPrefs;
                            pTempTag.CeilingHeight = dp.CeilingHeight;
                            pTempTag.JoistHeight = dp.ExtendSurfaceDown ? dp.ExtendSurfaceDownLength : 0.0;
                        }
                        newTags.Add(pTempTag);
                    }

                    roomTag.MouseOverTempObjects = newTags;

                    roomTag.SetMouseLButtonUpHandler(((tag, info) =>
                    {
                        // Clicking the tag sends the generate-rooms message, which acts on the
                        // selection at that time and not on the temporary loops.
                        wc.SendSketchMessage(MESSAGE_ID.KEY_GENERATE_ROOM_FROM_SELECTION);
                    }));
                    tags.Add(roomTag);
                }
            }
            
            return tags;
        }

        /// <summary>
        /// Room generation is not offered while the Valbenix items tab is selected.
        /// </summary>
        private static bool CanGenerateRooms(IWorkspaceController wc)
        {
            return !wc.IsValbenixItemsTabSelected;
        }

        /// <summary>
        /// Base size 48 scaled by the handle scale and rounded. Example: a scale of 1.5 gives 72.
        /// </summary>
        private static int GetSmartTagDimension()
        {
            return (int)Math.Round(48.0f * EditHandle.HandleScale);
        }

        /// <summary>
        /// The screen point the selection's smart tags hang from: the top right corner of the
        /// selected objects' bounding cube, projected as LevelSliceOp projects its hot spots.
        /// False when nothing with extents is selected.
        /// </summary>
        private bool GetSmartTagsAnchor(out PointD anchor)
        {
            anchor = new PointD();
            var cube = BoundingCube.Empty;
            foreach (var sel in _wc.GetSelections())
            {
                if (sel.SktObject != null)
                    cube = cube + sel.SktObject.GetBoundingCube(null);
            }
            if (cube.IsEmpty())
                return false;
            anchor = _wc.Engine.Project(cube.TopRightXY);
            return true;
        }

        /// <summary>
        /// Get the smart tags component that draws the smart tags.
        /// </summary>
        private SmartTagComponent GetSmartTags()
        {
            if (!GetSmartTagsAnchor(out var anchor))
                return new NoOpSmartTagComponent(_wc);

            var imageDimension = GetSmartTagDimension();

            //if the selection changed, reset the smart tags
            var ids = _wc.GetSelections().GetObjectIDs();
            // Tags are rebuilt only when the cache is empty or the set of selected IDs changed.
            // This keeps per-tag state, such as temporary hover objects, across repaints of the
            // same selection.
            if (_smartTags.Count == 0 || !_selectionOnLastSmartTagsUpdate.IsEqual(ids))
            {
                _smartTags.Clear();
                _smartTags.AddRange(GetSelectionStandardSmartTag(_wc, imageDimension, anchor));
                _selectionOnLastSmartTagsUpdate.Clear();
                _selectionOnLastSmartTagsUpdate.AddRange(ids);
            }

            if (!UseNewTexturesUI(_wc))
            {
                var tagBar = new SmartTagContainer(_wc,
                    new StripLayoutEngine(imageDimension, 12, true),
                    null);
                tagBar.ScreenAnchor = anchor;
                foreach (var tag in _smartTags)
                {
                    tagBar.Add(tag);
                }
                return tagBar;
            }

            var ribbon = new SmartTagRibbon(_wc,
                SMART_TAG_RIBBON_COLOR,
                8.0,
                12.0,
                true);
            ribbon.ScreenAnchor = anchor;
            foreach (var tag in _smartTags)
            {
                ribbon.Add(tag);
            }
            return ribbon;
        }

        /// <summary>
        /// Always true for this op.
        /// </summary>
        public override bool IsImmutableOp() { return true; }
    }
}
