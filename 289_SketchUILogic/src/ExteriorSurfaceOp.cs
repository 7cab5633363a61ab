/*
 * Runs an interactive edit of an exterior surface as a small state machine driven by mouse and key
 * events, covering placing new plinth polygons and dragging vertices, walls, openings and
 * manual-edit segments. A constructor builds an ExteriorSurfacePrim that does the geometry work,
 * sets up the mouse projection for the edit type, and sets CurrentState to StateInitalized or
 * StateError. A left button press begins a drag, which records an undo point and moves to
 * StateMoving. Mouse moves feed points to the prim and, on the first move, may break the surface
 * into new pieces; the button release ends the drag, then commits or aborts and reselects. The
 * prim, the projection and the current edit handle are shared state that these steps rebuild when
 * the edit type changes mid-drag, and Abort or Escape rolls back through the workspace undo.
 */
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;
using System;

namespace Sketch.UI.Logic
{
    [Serializable()]
    public class ExteriorSurfaceOp : EditOp
    {
        /// <summary>
        /// Drives every event handler's branch. It starts at StateNull, its default value, and
        /// stays there if the handle-based constructor returns early. BeginDragHelper moves it to
        /// StateMoving, or back to StateNull when a drag cannot begin.
        /// </summary>
        public StateMachine CurrentState;
        /// <summary>
        /// The same object that is assigned to the base class's _prim, held here with its concrete
        /// type so surface-specific calls need no cast.
        /// </summary>
        public readonly ExteriorSurfacePrim ExPrim;
        /// <summary>
        /// Set by both constructors. The handlers in this class use the base _wc instead.
        /// </summary>
        public IWorkspaceController Wc;
        /// <summary>
        /// True until the first real drag step, typed measurement or break. LButtonUp reads it to
        /// tell a click with no movement, which only clears selections, from a drag that must be
        /// committed with EndDrag.
        /// </summary>
        public bool FirstMove;
        /// <summary>
        /// Remembers that this operation itself turned on view display flag 128 for a MOVE_WALL
        /// drag in a camera view. Only then do LButtonUp and Escape turn the flag off again; a flag
        /// that was already on is left alone.
        /// </summary>
        private bool _bForcedOutline;

        #region Construction
        /// <summary>
        /// Starts a new edit with no existing surface or edit handle, so ProjectionPlaneSetup only
        /// sets a projection when opType is PLACE_PLINTH. For any other opType the projection is
        /// left at None.
        /// </summary>
        public ExteriorSurfaceOp(WorkspaceController wc, ExteriorSurface.ExtSurfEditOpType opType)
            : base(SKT_OP_ID.OP_EXTERIOR_WALL, wc) 
        {
            Wc = wc;
            _edHandle = null;
            _prim = ExPrim = new ExteriorSurfacePrim(wc.GetDoc(), null, -1, null, opType);
            Construct();
        }


        /// <summary>
        /// Starts an edit from an edit handle the user grabbed. The edit type comes from the
        /// handle's type and data, and the drag start and projection plane point are both set to
        /// the handle's hot spot. If the handle or controller is null the body is skipped,
        /// Construct never runs, CurrentState stays StateNull, and IsValidSetup returns false.
        /// </summary>
        public ExteriorSurfaceOp(IWorkspaceController wc, EditHandle editHandle, Selections sels)
            : base(SKT_OP_ID.OP_EXTERIOR_WALL, wc) 
        {
            if (editHandle == null || wc == null)
                return;
            Wc = wc;
            _edHandle = editHandle;
            _mouseProjection.PlaneEquationPt = _ptStart = editHandle.HotSpot;
            Document doc = wc.GetDoc();
            ExteriorSurface.ExtSurfEditOpType opType = ExteriorSurface.GetEditOperationType(_edHandle.HandleType, _edHandle.DataReference);
            _prim = ExPrim = new ExteriorSurfacePrim(doc, _edHandle.ObjPtr, _edHandle.ID, _edHandle.DataReference, opType);
            // Lets the prim take the other selected objects into account when it sets up the edit.
            ExPrim.MultiSelectSetup(sels);
            Construct();
        }

        /// <summary>
        /// Common setup for both constructors, and the order matters. The tooltip event is hooked
        /// first. Defaults such as plinth heights are loaded before UpdateSpecialKeyPrimSubStates
        /// sets standard mode and snapping, because ProjectionPlaneSetup reads
        /// ExPrim.UseStandardMode to pick the projection.
        /// </summary>
        private void Construct()
        {
            _prim.ShowToolTipEvent += ShowToolTip;
            FirstMove = true;
            _bForcedOutline = false;
            InitalDataSetup();
            UpdateSpecialKeyPrimSubStates();
            ProjectionPlaneSetup();

            CurrentState = (ExPrim.IsValidSetup()) ?
                StateMachine.StateInitalized : StateMachine.StateError;
        }

        /// <summary>
        /// Only PLACE_PLINTH takes initial heights from document preferences. Every other edit type
        /// works on an existing surface and keeps whatever the prim already holds.
        /// </summary>
        private void InitalDataSetup()
        {
            ExteriorSurface.ExtSurfEditOpType eo = ExPrim.EditOpType;
            switch (eo)
            {
                case ExteriorSurface.ExtSurfEditOpType.PLACE_PLINTH:
                    {
                        double baseHeightElev, height;
                        GetUserPrefInitData(Wc, out baseHeightElev, out height);
                        ExPrim.BaseHeight = baseHeightElev;
                        ExPrim.Height = height;
                        // Falls back to the default ceiling height when preferences give zero or a
                        // negative height, for example a CeilingHeight of 0 with no extend-down
                        // length.
                        if (ExPrim.Height <= 0)
                            ExPrim.Height = DimDefs.DefaultCeilingHeight;
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Called after each successful extra click in CommonLButtonDown. The surface may have
        /// moved by then, so only RESHAPE_ALL and MOVE_WALL, whose projection line follows the face
        /// normal through the hot spot, rebuild it.
        /// </summary>
        private void ProjectionPlaneUpdate()
        {
            switch (ExPrim.EditOpType)
            {
                case ExteriorSurface.ExtSurfEditOpType.RESHAPE_ALL:
                case ExteriorSurface.ExtSurfEditOpType.MOVE_WALL:
                    // projection plane match the Line of the Wall.
                    ProjectionPlaneSetup();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Resets the projection type to None first. That way, any early return leaves no
        /// projection from an earlier edit type in place.
        /// </summary>
        private void ProjectionPlaneSetup()
        {
            _mouseProjection.ProjType = MouseProjection.ProjTypes.None;
            if (ExPrim == null )
                return;
            if( ExPrim.EditOpType == ExteriorSurface.ExtSurfEditOpType.PLACE_PLINTH)
            {
                double baseHeight, height;
                // The plinth projection is a horizontal plane at the preferred base elevation. The
                // returned heights are not used here, because InitalDataSetup has already stored
                // them in the prim.
                GetProjectionForPlaceOntoSketch(_wc, out _mouseProjection, out baseHeight, out height);
                return;
            }
            int handleType;
            PointD intersectionPoint;
            if ( _edHandle != null)
            {
                handleType = (int)_edHandle.HandleType;
                intersectionPoint = _edHandle.HotSpot;
            }
            else
            {
                return;
            }
            // The handle type decides between a line and a plane projection through the hot spot.
            // DeriveProjectionData returns false, which is ignored here, when the view is not a
            // camera view.
            DeriveProjectionData(out _mouseProjection, _wc, handleType, ExPrim.ExtSurface, intersectionPoint, ExPrim.UseStandardMode);
        }

        /// <summary>
        /// False after a failed setup (StateError) or a drag that could not begin (StateNull). Both
        /// StateInitalized and StateMoving count as valid.
        /// </summary>
        public bool IsValidSetup()
        {
            return CurrentState != StateMachine.StateError && CurrentState != StateMachine.StateNull;
        }
        #endregion

        #region Mouse, and Edit Interactions 
        /// <summary>
        /// In StateInitalized the press starts the drag. In StateMoving it either closes the
        /// current plinth polygon and starts the next one, or passes an extra click to the base
        /// CommonLButtonDown for the reshape-style edits. A failed BeginDrag returns OPR_DONE,
        /// which ends the operation.
        /// </summary>
        public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            // Copy mode or Shift may have changed since the last event, so standard mode, snapping
            // and maybe the projection are refreshed before the point is read.
            UpdateSpecialKeyPrimSubStates();
            _mouseProjection.DisplayFlag = _wc.ViewIs3D;
            switch (CurrentState)
            {
                case StateMachine.StateInitalized:
                    {
                        switch (ExPrim.EditOpType)
                        {
                            case ExteriorSurface.ExtSurfEditOpType.PLACE_PLINTH:
                                // The ortho handler is added on every press made in
                                // StateInitalized. Finish, Abort and Escape remove it.
                                _prim.IsOrthoConstrainEvent += IsOrthoConstrain;
                                ExPrim.ClearMeasurements();
                                PointD pt = GetCurrentMousePoint(info, usePtAs);
                                // For a plinth the undo point is recorded after the mouse point is
                                // read; for other edits it is recorded before. In both cases Abort
                                // can later Undo back to this point.
                                _wc.AddUndo();
                                if (!BeginDragHelper(ref pt))
                                    return EDIT_OP_RET.OPR_DONE;
                                break;
                            default:
                                _prim.IsOrthoConstrainEvent += IsOrthoConstrain;
                                _wc.AddUndo();
                                PointD pointA = GetCurrentMousePoint(info, usePtAs);
                                if (!BeginDragHelper(ref pointA))
                                    return EDIT_OP_RET.OPR_DONE;
                                if(ExPrim.EditOpType == ExteriorSurface.ExtSurfEditOpType.MOVE_WALL)
                                {
                                    // In a camera view a wall move turns on display flag 128 for
                                    // the length of the drag, if it was off. LButtonUp or Escape
                                    // later turns it off.
                                    DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
                                    if (dp.view.Type == View.ViewType.Camera)
                                    {
                                        _bForcedOutline = !dp.view.IsDisplayFlagOn(128u);
                                        if (_bForcedOutline)
                                            dp.view.SetDisplayFlag(128u, true);
                                    }
                                }
                                break;
                        }
                        break;
                    }

                case StateMachine.StateMoving:
                    {
                        switch (ExPrim.EditOpType)
                        {
                            // End Drag on No Shape
                            case ExteriorSurface.ExtSurfEditOpType.PLACE_PLINTH:
                                {
                                    // Make Surface From Polygon
                                    PointD pt = GetCurrentMousePoint(info, usePtAs);
                                    // A polygon that cannot be closed is rolled back to the undo
                                    // point taken before it began, and the operation ends.
                                    if (!ExPrim.EndDrag(ref pt))
                                    {
                                        _wc.Undo();
                                        return EDIT_OP_RET.OPR_DONE;
                                    }
                                    // Each finished polygon gets its own undo point. An Abort then
                                    // undoes only the polygon in progress, not the ones already
                                    // placed.
                                    _wc.AddUndo();

                                    // Make Another Polygon to Continue Drawing Polygons.
                                    if (!BeginDragHelper(ref pt))
                                        return EDIT_OP_RET.OPR_DONE;
                                    break;
                                }

                            case ExteriorSurface.ExtSurfEditOpType.RESHAPE_ALL:
                            case ExteriorSurface.ExtSurfEditOpType.MOVE_VERTEX_AND_CONNECTING:
                            case ExteriorSurface.ExtSurfEditOpType.MOVE_OPENING:
                            case ExteriorSurface.ExtSurfEditOpType._MOVE_UPPER_VERTEX:
                            case ExteriorSurface.ExtSurfEditOpType.MOVE_WALL:
                            case ExteriorSurface.ExtSurfEditOpType.ORTHO_DIAGONAL_VTX_CHANGE:
                            case ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_SEGMENT:
                            case ExteriorSurface.ExtSurfEditOpType.ADD_OPENING:
                            case ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_VERTEX:
                            case ExteriorSurface.ExtSurfEditOpType.MOVE_OPENING_COPY:
                                // While a measurement is being typed, the click is not treated as
                                // a drag point.
                                if (!_isEditingMsr)
                                {
                                    // A literal point is turned into a non-snapping one; every
                                    // other kind becomes a normal point. Client refresh is paused
                                    // around the base call so the view is not redrawn part way
                                    // through.
                                    PT_USE_TYPE newUsePtAs = (usePtAs == PT_USE_TYPE.PT_LITERAL) ? PT_USE_TYPE.PT_NON_SNAPPING : PT_USE_TYPE.PT_NORMAL;
                                    _wc.SetClientRefresh(false);
                                    EDIT_OP_RET ret = CommonLButtonDown(info, newUsePtAs);
                                    _wc.SetClientRefresh(true);
                                    if (ret == EDIT_OP_RET.OPR_SUCCESS)
                                    {
                                        ProjectionPlaneUpdate();
                                        _wc.AddUndo();
                                    }
                                    return ret;
                                }
                                break;

                        }

                        break;
                    }


                default:
                    break;
            }
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Finishes the drag for the reshape-style edit types. The StateInitalized case only ends
        /// the operation, and PLACE_PLINTH, which ends on a later click instead, falls through to
        /// OPR_SUCCESS.
        /// </summary>
        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            _mouseProjection.DisplayFlag = false;
            UpdateSpecialKeyPrimSubStates();
            switch (CurrentState)
            {
                case StateMachine.StateInitalized:
                    // all completion was done in LButtonDown, Call That a No- Op here!
                    return EDIT_OP_RET.OPR_DONE;

                case StateMachine.StateMoving:
                    switch (ExPrim.EditOpType)
                    {
                        // Complete the LButton Down Drag for these
                        case ExteriorSurface.ExtSurfEditOpType.RESHAPE_ALL:
                        case ExteriorSurface.ExtSurfEditOpType.MOVE_VERTEX_AND_CONNECTING:
                        case ExteriorSurface.ExtSurfEditOpType.MOVE_OPENING:
                        case ExteriorSurface.ExtSurfEditOpType._MOVE_UPPER_VERTEX:
                        case ExteriorSurface.ExtSurfEditOpType.MOVE_WALL:
                        case ExteriorSurface.ExtSurfEditOpType.ORTHO_DIAGONAL_VTX_CHANGE:
                        case ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_SEGMENT:
                        case ExteriorSurface.ExtSurfEditOpType.ADD_OPENING:
                        case ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_VERTEX:
                        case ExteriorSurface.ExtSurfEditOpType.MOVE_OPENING_COPY:
                            // The release that ends a measurement edit only clears the flag. The
                            // drag stays open.
                            if (_isEditingMsr)
                            {
                                _isEditingMsr = false;
                                return EDIT_OP_RET.OPR_SUCCESS;
                            }
                            // Turns off the outline display flag that LButtonDown turned on for a
                            // wall move, so the view goes back to its earlier state.
                            if ( _bForcedOutline)
                            {
                                DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
                                dp.view.SetDisplayFlag(128u, false);
                                _bForcedOutline = false;
                            }
                            EDIT_OP_RET retInvalid;
                            // No movement, typed measurement or break happened after the press, so
                            // there is nothing to commit. The selection is cleared and the
                            // operation ends.
                            if (FirstMove)
                            {
                                _wc.ClearSelections();
                                retInvalid = EDIT_OP_RET.OPR_DONE;
                            }
                            else
                            {
                                PointD finishPt = GetCurrentMousePoint(info, usePtAs);
                                ExPrim.EndDrag(ref finishPt);
                                // The prim reports that the edit invalidated material shapes. The
                                // user is asked through the UI. On yes the shapes are rebuilt; on
                                // no the whole edit is aborted, which undoes it.
                                if( ExPrim.NeedToRecreateMaterialShapes)
                                {
                                    if ( ConfirmDeleteMaterialShapes())
                                    {
                                        ExPrim.RecreateMaterialShapes();
                                    }
                                    else
                                    {
                                        Abort();
                                        return EDIT_OP_RET.OPR_DONE;
                                    }
                                }
                                if (ExPrim.DoNotReselect)
                                {
                                    _wc.ClearSelections();
                                    retInvalid = EDIT_OP_RET.OPR_DONE;
                                }
                                else
                                {
                                    Document doc = _wc.GetDoc();
                                    doc.SetModified(true);

                                    // Flooring is refreshed only when the surface has openings.
                                    if( ExPrim.HasAnyOpenings())
                                        doc.UpdateFlooring();

                                    // Reselection differs by view. A 3D view reselects the current
                                    // object, and a 2D view only checks the existing selections.
                                    if ( _wc.ViewIs3D )
                                        ReSelectCurrent();
                                    else
                                        _wc.VerifySelections();
                                    UpdateEditHandles();
                                    retInvalid = EDIT_OP_RET.OPR_SUCCESS;
                                }
                                // A wall move always ends the operation with the moved surface
                                // selected, whatever the DoNotReselect branch chose above.
                                if (ExPrim.EditOpType == ExteriorSurface.ExtSurfEditOpType.MOVE_WALL)
                                {
                                    _wc.SelectObj(ExPrim.ExtSurface);
                                    retInvalid = EDIT_OP_RET.OPR_DONE;
                                }
                            }
                            /* LineItems are USUALLY updated prior to PUO via ERROR 
                             Calls during mouse move or drag events. However, since 0 distance*/
                            /* moves sometimes eliminate that coverage.*/
                            UpdateLineItemsOpSpecific();
                            _wc.SendUINotification(UINotification.INVALIDATE);
                            return retInvalid;
                    }
                    break;
                default:
                    break;
            }
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Asks the UI layer, through a notification that fills in a Result, whether material
        /// shapes may be deleted. Only ResultCodes.YES counts as consent, so a listener that leaves
        /// the code unset declines.
        /// </summary>
        public bool ConfirmDeleteMaterialShapes()
        {
            Result result = new Result();
            _wc.SendUINotification(UINotification.CONFIRM_DELETE_MATERIAL_SHAPES, result);
            return (result.Code == ResultCodes.YES);
        }

        /// <summary>
        /// Copy mode turns standard mode off, and a held Shift key turns snap points off. The
        /// projection is rebuilt only when the standard-mode setting actually changed and the edit
        /// is RESHAPE_ALL, because only that case picks a face-normal line in standard mode and an
        /// XY plane otherwise.
        /// </summary>
        public void UpdateSpecialKeyPrimSubStates()
        {
            bool copyMode = IsCopyMode();
            bool changed = ExPrim.SetUseStandardMode(!copyMode);
            ExPrim.SetUseSnapPoints(!_shiftKeyDown);
            if (!changed)
                return;
            ExteriorSurface.ExtSurfEditOpType opType = ExPrim.EditOpType;
            switch (opType)
            {
                case ExteriorSurface.ExtSurfEditOpType.RESHAPE_ALL:
                    ProjectionPlaneSetup();
                    break;
                default:
                    break;
            }
        }

        // Ok During Drag
        public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
        {
            // In StateInitalized the prim shows a pre-drag preview at the cursor. In StateMoving
            // some edit types first run a one-time break of the surface, and then the shared drag
            // step moves the prim.
            UpdateSpecialKeyPrimSubStates();
            switch (CurrentState)
            {
                case StateMachine.StateInitalized:
                    PointD currentPoint = GetCurrentMousePoint(info, usePtAs);
                    ExPrim.PreDragMouseMove(ref currentPoint);
                    ExPrim.GetMeasurements();
                    _wc.SendUINotification(UINotification.INVALIDATE);
                    break;

                case StateMachine.StateMoving:
                    switch (ExPrim.EditOpType)
                    {

                        // Standard Mouse Moves
                        case ExteriorSurface.ExtSurfEditOpType.PLACE_PLINTH:
                            {
                                // A plinth drag skips the camera-safety check and the manual-edit
                                // switch, and returns before the shared drag code below.
                                if (FirstMove)
                                {
                                    FirstMove = false;
                                    SetDragStarted(true);
                                }
                                PointD currentPt = GetCurrentMousePoint(info, usePtAs);
                                ExPrim.DragTo(ref currentPt);
                                ExPrim.GetMeasurements();
                                _wc.SendUINotification(UINotification.INVALIDATE);
                                return EDIT_OP_RET.OPR_SUCCESS;
                                                   // get outa here so we don't mess w/ cursor.
                            }
                        case ExteriorSurface.ExtSurfEditOpType.MOVE_VERTEX_AND_CONNECTING:
                            {
                                // Prebreak asks for the surface to be split at the grabbed vertex
                                // before it moves. The flag is cleared first so the split runs
                                // once, and a failed split ends the operation.
                                if (ExPrim.Prebreak)
                                {
                                    ExPrim.Prebreak = false;
                                    if (!FinishSurfaceBreakVertexOp())
                                        return EDIT_OP_RET.OPR_DONE;
                                }
                            }
                            break;

                        case ExteriorSurface.ExtSurfEditOpType.MOVE_WALL:
                            {
                                // The wall is broken out of its surface on the first move only.
                                // FirstMove is already false by then, so a failed break ends the
                                // operation without being retried.
                                if (FirstMove)
                                {
                                    FirstMove = false;
                                    SetDragStarted(true);
                                    if (!FinishSurfaceBreakOp())
                                        return EDIT_OP_RET.OPR_DONE;
                                }
                            }
                            break;

                        case ExteriorSurface.ExtSurfEditOpType.ORTHO_DIAGONAL_VTX_CHANGE:
                        case ExteriorSurface.ExtSurfEditOpType.ADD_OPENING:
                            {
                                if (FirstMove)
                                {
                                    FirstMove = false;
                                    SetDragStarted(true);
                                    // On the first move the manual-edit geometry is split. Once it
                                    // succeeds the prim is flagged so it treats the rest of the
                                    // drag as a manual-edit break.
                                    if (!FinishManualEditBreak())
                                        return EDIT_OP_RET.OPR_DONE;
                                    ExPrim.ManualEditBreakOpFlag();
                                }
                            }
                            break;

                        default:
                            break;

                    }
                    if (_isEditingMsr)
                        return EDIT_OP_RET.OPR_SUCCESS;
                    // mouse move for other operations.
                    if (info.IsLButtonDown() || usePtAs == PT_USE_TYPE.PT_LITERAL)
                    {
                        if (!_mouseProjection.CameraPositionIsSafe(_wc))
                            return EDIT_OP_RET.OPR_SUCCESS;
                        if (FirstMove)
                        {
                            FirstMove = false;
                            SetDragStarted(true);
                        }
                        PointD pt = GetCurrentMousePoint(info, usePtAs);
                        ExPrim.DragTo(ref pt);
                        // Checked after each drag step, because the drag can make the prim ask for
                        // its manual-edit data to be rebuilt, which replaces the edit handle.
                        ConsiderManualEditSwitch();
                        ExPrim.GetMeasurements();
                    }
                    _wc.SendUINotification(UINotification.INVALIDATE);
                    break;

                default:
                    break;
            }
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// The cursor depends only on the current edit type, which can change mid-drag after a
        /// manual-edit break.
        /// </summary>
        public override EDIT_OP_RET SetPointer(UIInfo info)
        {
            RC.SketchCursors cursorIDEnumVal = default(RC.SketchCursors);
            ExteriorSurface.GetCursor(ExPrim.EditOpType, out cursorIDEnumVal);
            _cursorID = (int)cursorIDEnumVal;
            _wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Draws the drag preview and measurements every time. The grabbed edit handle is drawn
        /// only while the left button is up, so it does not cover the drag preview.
        /// </summary>
        public override EDIT_OP_RET Paint(UIInfo info)
        {
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            ExPrim.DisplayDrag(dp);
            ExPrim.DisplayMeasurements(dp);
            if (!info.IsLButtonDown() && _edHandle != null)
                _edHandle.Display(dp, false);
            MouseProjectionTypeCameraDisplay(dp);
            return EDIT_OP_RET.OPR_SUCCESS;
        }


        /// <summary>
        /// Removes both event handlers so the prim holds no references to this operation after it
        /// ends. The view is then invalidated to clear the drag drawing.
        /// </summary>
        public override void Finish()
        {
            _prim.IsOrthoConstrainEvent -= IsOrthoConstrain;
            _prim.ShowToolTipEvent -= ShowToolTip;
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            switch (msg)
            {
                // Escape undoes any outline flag this operation set, then aborts the edit and ends
                // the operation. Removing the ortho handler again in Abort has no effect, because
                // removing a handler that is not subscribed does nothing.
                case MESSAGE_ID.SKE_ESCAPE:
                    if (_bForcedOutline)
                    {
                        DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
                        dp.view.SetDisplayFlag(128u, false);
                        _bForcedOutline = false;
                    }
                    _prim.IsOrthoConstrainEvent -= IsOrthoConstrain;
                    Abort();
                    return EDIT_OP_RET.OPR_DONE;

                case MESSAGE_ID.SKE_TAB:
                    // Tab is passed to the prim and the view redrawn, and the key still goes on to
                    // the base handler.
                    ExPrim.TabKeyPressed();
                    _wc.SendUINotification(UINotification.INVALIDATE);
                    break;
                default:
                    break;
            }
            return base.HandleSpecialKeyDownMessages(info, msg);
        }
        #endregion

        #region Abort, Undo
        /// <summary>
        /// Undo runs only when the state is not StateInitalized. That covers a drag that began or a
        /// failed BeginDrag (StateNull), both of which follow an AddUndo. The state then goes back
        /// to StateInitalized so a later Abort does not undo twice.
        /// </summary>
        public override void Abort()
        {
            _prim.IsOrthoConstrainEvent -= IsOrthoConstrain;
            _prim.ShowToolTipEvent -= ShowToolTip;
            ExPrim.Abort();
            if (CurrentState != StateMachine.StateInitalized)
            {
                _wc.Undo();
            }
            CurrentState = StateMachine.StateInitalized;
            base.Abort();

        }
        #endregion

        #region Edit Line Items

        /// <summary>
        /// A typed measurement counts as a real change. Clearing FirstMove makes LButtonUp commit
        /// it through EndDrag instead of treating the edit as a click with no movement.
        /// </summary>
        public override EDIT_OP_RET UpdateMeasurement(double newValue, LockOptions lockOption, bool trial)
        {
            if (FirstMove)
                FirstMove = false;
            return base.UpdateMeasurement(newValue, lockOption, trial);
        }

        #endregion

        #region Private Helpers

        /// <summary>
        /// Always returns the cursor position without snapping. Whatever kind of point the caller
        /// passes in is replaced before the lookup.
        /// </summary>
        public PointD GetCurrentMousePoint(UIInfo info, PT_USE_TYPE usePtAs)
        {
            usePtAs = UiCore.PT_USE_TYPE.PT_NON_SNAPPING;
            return info.GetCursorPos(usePtAs);
        }

        /// <summary>
        /// Only for manual-edit vertex or segment drags. When the prim reports a rebuild, the old
        /// edit handles are dropped and one matching HandleIndex is built on the rebuilt
        /// manual-edit polygon, which becomes the new grabbed handle.
        /// </summary>
        private void ConsiderManualEditSwitch()
        {
            if (ExPrim.EditOpType == ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_VERTEX ||
                ExPrim.EditOpType == ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_SEGMENT)
            {
                if (ExPrim.ConsiderRebuildAfterManualEditingSwitch())
                {
                    DeleteEditHandles(); 
                    EHInfos ehInfos = new EHInfos();
                    if ( ExPrim.EditOpType == ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_SEGMENT)
                    {
                        ExPrim.ExtSurface.ManualEditPoly.GetEditHandleSegment(ehInfos, ExPrim.ExtSurface, ExPrim.HandleIndex);
                    }
                    else if (ExPrim.EditOpType == ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_VERTEX)
                    {
                        ExPrim.ExtSurface.ManualEditPoly.GetEditHandleVertex(ehInfos, ExPrim.ExtSurface, ExPrim.HandleIndex);
                    }
                    _wc.AddEditHandles(ehInfos);
                    EHContainer ehContainer = _wc.GetEditHandles();
                    if (ehContainer != null && ehContainer.Count > 0)
                    {
                        _edHandle = ehContainer[0];
                    }
                }
            }
        }

        /// <summary>
        /// A successful BeginDrag switches to StateMoving and fills in the first measurements. A
        /// failed one sets StateNull, which IsValidSetup reports as invalid.
        /// </summary>
        private bool BeginDragHelper(ref PointD pt)
        {
            if (ExPrim.BeginDrag(ref pt))
            {
                ExPrim.GetMeasurements();
                CurrentState = StateMachine.StateMoving;
                return CurrentState != StateMachine.StateError;
            }
            CurrentState = StateMachine.StateNull;
            return false;
        }

        /// <summary>
        /// Needs the grabbed handle to carry PreExSurfBreakOpData. Without it the edit handles are
        /// cleared and false ends the operation. The handles are deleted before the break because
        /// the break replaces the surface they belong to.
        /// </summary>
        private bool FinishSurfaceBreakOp()
        {
            if (ExPrim == null || ExPrim.ExtSurface == null || _edHandle == null || (!(_edHandle.DataReference is ExteriorSurface.PreExSurfBreakOpData)))
            {
                DeleteEditHandles();  // just to make sure
                return false;
            }
            ExteriorSurface.PreExSurfBreakOpData opData = _edHandle.DataReference as ExteriorSurface.PreExSurfBreakOpData;
            DeleteEditHandles();
            return DoBreak(opData.T0, opData.T1, opData.HandleIndex);
        }

        /// <summary>
        /// Splits the surface at parameters t0 and t1 according to the handle index, and adds
        /// connecting surfaces that link the moving piece to its neighbours. Every new surface is
        /// collected in NewBreakExtSurfs, which is replaced at the start of each call. Any failed
        /// break or connector returns false and leaves the surfaces created so far in that list.
        /// </summary>
        public bool DoBreak(double t0, double t1, int brkId)
        {
            ExteriorSurface breakee = ExPrim.ExtSurface;
            if (breakee == null)
                return false;
            ExteriorSurface srcA = null;            // the connector to the source, 
            ExteriorSurface breakerA = null;        // the connector to the breaker,
            ExPrim.NewBreakExtSurfs = new ExteriorSurfaces();
            switch (brkId)
            {
                // Two cuts give a new surface and a second piece. A connector is made from the new
                // surface to the original and another from the original to the second piece, so
                // all four are recorded.
                case 3:     // break in the middle
                    {
                        ExteriorSurface newBreakee;
                        ExteriorSurface breakee2;
                        if (!breakee.BreakSurface(t0, t1, out newBreakee, out breakee2, true, ExPrim.ClipToObjects))
                            return false;

                        if (!newBreakee.CreateConnectingSurface(breakee,
                            1,
                            out srcA, false, null))
                        {
                            return false;
                        }

                        if (!breakee.CreateConnectingSurface(breakee2,
                            1,
                            out breakerA, false, null))
                        {
                            return false;
                        }
                        ExPrim.NewBreakExtSurfs.Add(newBreakee);
                        ExPrim.NewBreakExtSurfs.Add(breakee2);
                        ExPrim.NewBreakExtSurfs.Add(srcA);
                        ExPrim.NewBreakExtSurfs.Add(breakerA);
                    }
                    break;

                // One cut at t0 with a single connector, so srcA stays null when passed on below.
                case 1:     // break at the start
                    {
                        ExteriorSurface newBreakee;
                        if (!breakee.BreakSurface(t0, out newBreakee, true, true, ExPrim.ClipToObjects))
                            return false;

                        if (!breakee.CreateConnectingSurface(newBreakee,
                            1,
                            out breakerA, false, null))
                        {
                            return false;
                        }
                        ExPrim.NewBreakExtSurfs.Add(newBreakee);
                        ExPrim.NewBreakExtSurfs.Add(breakerA);
                    }
                    break;

                // One cut at t1 with a single connector, so breakerA stays null when passed on
                // below.
                case 4:     // break at the finish
                    {
                        ExteriorSurface newBreakee;
                        if (!breakee.BreakSurface(t1, out newBreakee, false, true, ExPrim.ClipToObjects))
                            return false;

                        if (!breakee.CreateConnectingSurface(newBreakee,
                            3,
                            out srcA, false, null))
                        {
                            return false;
                        }
                        ExPrim.NewBreakExtSurfs.Add(newBreakee);
                        ExPrim.NewBreakExtSurfs.Add(srcA);
                    }
                    break;

                default:
                    return false;
            }
            // Passes on the connector surfaces that exist. At most one of the two is null,
            // depending on which end was broken.
            ExPrim.SetupExactly2AttachedSurfaces(srcA, breakerA);
            return true;
        }

        /// <summary>
        /// Splits the surface at T0 so one vertex can move on its own, then makes the prim edit the
        /// piece chosen by the handle index. A new single-vertex edit handle is built for it and
        /// the projection rebuilt. Handle indexes other than 0, 2 and 5 return false and end the
        /// operation.
        /// </summary>
        private bool FinishSurfaceBreakVertexOp()
        {
            if (ExPrim == null || ExPrim.ExtSurface == null || _edHandle == null || (!(_edHandle.DataReference is ExteriorSurface.PreExSurfBreakOpData)))
            {
                DeleteEditHandles();  // just to make sure
                return false;
            }
            ExteriorSurface.PreExSurfBreakOpData opData = _edHandle.DataReference as ExteriorSurface.PreExSurfBreakOpData;
            ExteriorSurface breakee = ExPrim.ExtSurface;

            ExteriorSurface newBreakee;
            if (!breakee.BreakSurface(opData.T0, out newBreakee, true, true, ExPrim.ClipToObjects))
                return false;
            switch (opData.HandleIndex)
            {
                case 0:
                    ExPrim.SwitchToNewExteriorObjectAndRefresh(breakee, 3);
                    break;
                case 2:
                    ExPrim.SwitchToNewExteriorObjectAndRefresh(breakee, 1);
                    break;
                // Index 5 moves editing onto the newly cut piece and clips the original surface,
                // while indexes 0 and 2 keep editing the original with different vertex numbers.
                case 5:
                    ExPrim.SwitchToNewExteriorObjectAndRefresh(newBreakee, 1);
                    breakee.Clip();
                    break;
                default:
                    return false;
            }
            // The old handle pointed at the surface before the split. It is replaced by one vertex
            // handle built from the prim's new HandleIndex, and the projection follows the new hot
            // spot.
            DeleteEditHandles();
            EHInfos ehInfos = new EHInfos();
            EditHandleInfo ehInfo = ExPrim.ExtSurface.GetEditHandleVertex(ExPrim.HandleIndex, false);
            ehInfos.Add(ehInfo);
            _wc.AddEditHandles(ehInfos);
            EHContainer ehContainer = _wc.GetEditHandles();
            if (ehContainer != null && ehContainer.Count > 0)
            {
                _edHandle = ehContainer[0];
            }
            ProjectionPlaneSetup();
            return true;
        }

        /// <summary>
        /// Splits the manual-edit lines at the grabbed vertex or segment, taking copy mode into
        /// account. When the surface reports that a refresh is needed, a new handle is built for
        /// the resulting object and the edit type switches to a manual-edit vertex or segment move.
        /// Without a refresh the handles stay deleted and true is still returned.
        /// </summary>
        private bool FinishManualEditBreak()
        {
            if (ExPrim == null || ExPrim.ExtSurface == null || _edHandle == null || (!(_edHandle.DataReference is ExteriorSurface.PreExSurfBreakOpData)))
            {
                DeleteEditHandles();  // just to make sure
                return false;
            }

            ExteriorSurface.PreExSurfBreakOpData opData = _edHandle.DataReference as ExteriorSurface.PreExSurfBreakOpData;
            bool isVertex = opData.IsVertex();
            DeleteEditHandles();

            object resultObj;
            bool refresh;
            bool isCopyMode = IsCopyMode();
            if (!ExPrim.ExtSurface.ManualEditBreakLines(opData, isVertex, isCopyMode, out resultObj, out refresh))
            {
                return false;
            }

            if (refresh)
            {
                EHInfos edHandles = new EHInfos();
                DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

                if (ExPrim.ExtSurface.ManualEditGetEditHandle(edHandles, dp, isVertex, resultObj))
                {
                    _wc.AddEditHandles(edHandles);
                    EHContainer ehContainer = _wc.GetEditHandles();
                    if (ehContainer != null && ehContainer.Count > 0)
                    {
                        _edHandle = ehContainer[0];
                        ExPrim.EditOpType = isVertex ? ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_VERTEX : ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_SEGMENT;
                        ExPrim.SetEditHandleDataObject(resultObj);
                        // Snap records from before the break could refer to geometry that has now
                        // changed.
                        ExPrim.ClearSnapRecords();
                    }
                    else
                    {
                        Abort();// should be impossible but just in case
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Line items are refreshed only for these edit types. Plinth placement, ortho diagonal
        /// changes, adding openings and copying openings leave them unchanged.
        /// </summary>
        private void UpdateLineItemsOpSpecific()
        {
            switch (ExPrim.EditOpType)
            {
                case ExteriorSurface.ExtSurfEditOpType.RESHAPE_ALL:
                case ExteriorSurface.ExtSurfEditOpType.MOVE_VERTEX_AND_CONNECTING:
                case ExteriorSurface.ExtSurfEditOpType.MOVE_OPENING:
                case ExteriorSurface.ExtSurfEditOpType._MOVE_UPPER_VERTEX:
                case ExteriorSurface.ExtSurfEditOpType.MOVE_WALL:
                case ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_SEGMENT:
                case ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_VERTEX:
                    UpdateLineItems();
                    break;
                default:
                    // don't do any line item updates for all other edits.
                    break;
            }
        }
        #endregion

        #region Public Statics

        /// <summary>
        /// Returns false with both outputs at zero when no controller is given. Otherwise the base
        /// is the current level's floor elevation and the height is the preferred ceiling height,
        /// and extending down shifts the base lower and adds the same length to the height. For
        /// example, floor elevation 0, ceiling height 96 and extend-down length 6 give a base of -6
        /// and a height of 102, so the top stays at 96.
        /// </summary>
        public static bool GetUserPrefInitData(IWorkspaceController tWc, out double defaultBaseHeightElevation, out double defaultHeight)
        {
            defaultBaseHeightElevation = 0;
            defaultHeight = 0;
            if (tWc == null)
                return false;
            Document doc = tWc.GetDoc();
            Level level = tWc.GetCurrentLevel();
            DocumentPreferences dp = doc.DocPrefs;
            defaultHeight = dp.CeilingHeight;
            defaultBaseHeightElevation = level.FloorElev;
            if (dp.ExtendSurfaceDown)
            {
                defaultBaseHeightElevation -= dp.ExtendSurfaceDownLength;
                defaultHeight += dp.ExtendSurfaceDownLength;
            }
            return true;
        }

        // use to drag onto sketch or other surfaces based on preferences
        public static void GetProjectionForPlaceOntoSketch(IWorkspaceController wc, out MouseProjection projMouse,
            out double baseHeight, out double height)
        {
            projMouse = new MouseProjection();
            GetUserPrefInitData(wc, out baseHeight, out height);
            // A zero or negative preferred height is replaced with the unit-specific default
            // ceiling height, which is metric or not to match the controller.
            if (height <= 0)
            {
                DimDefs dd = DimDefs.GetDimDef(wc.IsMetric);
                height = dd.DefaultCeilingHeight;
            }
            // The mouse is projected onto a horizontal plane. The plane point sits at the base
            // elevation, and the plane offset matches it.
            projMouse.PlaneEquationPt = new PointD(0, 0, baseHeight);
            // The plane's offset is the base height, so it follows the base elevation, including
            // any extend-down shift.
            projMouse.PlaneEquation = new PlaneEq(0, 0, -1, baseHeight);
            projMouse.DisplayFlag = false;
            projMouse.ProjType = MouseProjection.ProjTypes.PlaneEquation;
        }

        // This work for Dragging on any level of functionality in the STANDARD MODE w/ PLANE LOCKOUT state
        // It doesn't work however when in NON-STANDARD mode - so further iterations will continue on from
        // this point
        public static bool DeriveProjectionData(out MouseProjection mouseProj, IWorkspaceController wc,  int handleType, 
                                                Busi.Base sketchObject, PointD intersectionPoint, bool inStandardMode)
        {
            // Only camera views get a projection, so in any other view false is returned. Each
            // handled edit type loads its projection and then jumps to the MOVE_OPENING case,
            // which returns true only if some projection type was loaded; MOVE_OPENING itself
            // loads none. The edit type here comes from the handle type alone.
            mouseProj = new MouseProjection();
            if (wc.GetView().Type != View.ViewType.Camera)
                return false;
            ExteriorSurface.ExtSurfEditOpType eosoType = ExteriorSurface.GetEditOperationType((SKT_EH_TYPE_ID)handleType);
            ExteriorSurface es = sketchObject as ExteriorSurface;
            if (es == null)
                return false;
            UIInfo dummyInfo;
            CreateTempUiInfoFromStartPoint(wc, intersectionPoint, out dummyInfo);
            switch (eosoType)
            {
                // Projections that depend on the Type of Dragging 
                case ExteriorSurface.ExtSurfEditOpType.RESHAPE_ALL:           // dragging = remove existing -> xy
                    // In standard mode the drag is limited to a line along the face normal through
                    // the hot spot, so the surface only moves in or out.
                    if (inStandardMode )
                    {
                        PointD segmentVector = es.GetFaceNormal();
                        mouseProj.LoadProjectionLine(wc, dummyInfo, intersectionPoint, segmentVector);
                        goto case ExteriorSurface.ExtSurfEditOpType.MOVE_OPENING;
                    }
                    mouseProj.LoadProjectionPlaneXY(wc, dummyInfo, intersectionPoint);
                   // else drop to XY projection default any option is not standard mode
                    goto case ExteriorSurface.ExtSurfEditOpType.MOVE_OPENING;
                case ExteriorSurface.ExtSurfEditOpType.MOVE_WALL:
                    {
                        PointD segmentVector = es.GetFaceNormal();
                        mouseProj.LoadProjectionLine(wc, dummyInfo, intersectionPoint, segmentVector);
                        goto case ExteriorSurface.ExtSurfEditOpType.MOVE_OPENING;
                    }
                case ExteriorSurface.ExtSurfEditOpType.MOVE_VERTEX_AND_CONNECTING:      //  dragging = xy 
                    {
                        // Prefers a horizontal plane through the hot spot. If the camera position
                        // is not safe for that plane, it falls back to a line along the surface's
                        // 2D segment, and the projection is drawn on screen.
                        mouseProj.LoadProjectionPlaneXY(wc, dummyInfo, intersectionPoint);
                        if (!mouseProj.CameraPositionIsSafe(wc))
                        {
                            LineSeg seg = es.Get2DSegment();
                            PointD cv = seg.GetVector();
                            mouseProj.LoadProjectionLine(wc, dummyInfo, intersectionPoint, cv);
                            mouseProj.DisplayFlag = true;

                        }
                        goto case ExteriorSurface.ExtSurfEditOpType.MOVE_OPENING;
                    }    
                // Project onto the plane the into the clicked surface. 
                case ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_VERTEX:          // Manual Edit Drag onto the surface
                case ExteriorSurface.ExtSurfEditOpType.MOVE_MANUAL_EDIT_SEGMENT:
                case ExteriorSurface.ExtSurfEditOpType.ORTHO_DIAGONAL_VTX_CHANGE:
                case ExteriorSurface.ExtSurfEditOpType.ADD_OPENING:
                    {
                        // The drag stays on the surface's own plane, so manual edits and openings
                        // stay within the face.
                        PlaneEq pe = es.GetPlaneEquation();
                        mouseProj.LoadProjectionPlane(wc, dummyInfo, pe, intersectionPoint);
                        goto case ExteriorSurface.ExtSurfEditOpType.MOVE_OPENING;
                    }

                case ExteriorSurface.ExtSurfEditOpType._MOVE_UPPER_VERTEX:
                case ExteriorSurface.ExtSurfEditOpType.MOVE_OPENING_COPY:
                    // A vertical line through the hot spot, so these edits move only along Z.
                    mouseProj.LoadProjectionLineAxisZ(wc, dummyInfo, intersectionPoint);
                    goto case ExteriorSurface.ExtSurfEditOpType.MOVE_OPENING;

                case ExteriorSurface.ExtSurfEditOpType.MOVE_OPENING:

                    if ( mouseProj.ProjType != MouseProjection.ProjTypes.None)
                        return true;
                    return false;
                default:
                    return false;
            }
        }
        #endregion

        /// <summary>
        /// StateNull is 0, so it is the value before Construct runs and after a failed BeginDrag.
        /// StateError is set only by Construct when the prim's setup is invalid.
        /// </summary>
        public enum StateMachine : int
        {
            StateNull = 0,
            StateError = 1,
            StateInitalized = 2,
            StateMoving = 3,
        }
    }
}
