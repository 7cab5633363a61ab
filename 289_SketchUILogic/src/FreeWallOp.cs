/*
 * Drives interactive drawing of free-standing walls or fences, and dragging of an existing wall
 * end, by turning mouse, arrow-key and special messages into calls on one FreeWallPrim. A press
 * starts a drag (or, in vertex-move mode, grabs the edit handle), moves extend it through Drag,
 * and release commits it. The commit is undone entirely if the wall is disconnected or lies over a
 * deck; otherwise the level is cleaned up and properties are refreshed. Most steps branch on
 * WallIssuesFlags.FreeWallsActive between the primitive's _New and _Old paths. After a commit the
 * op either chains into the next wall from the released end or selects the moved vertex for
 * editing.
 */
using System.Diagnostics;
using Sketch.Busi;
using Sketch.Busi.Data;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using TypeID = Sketch.Busi.TypeID;
using TypeIDs = Sketch.Busi.TypeIDs;

namespace Sketch.UI.Logic
{
    using System;
    using Object = UiCore.EDIT_OP_RET;

    [Serializable()]
    public class FreeWallOp : EditOp
    {
        /// <summary>
        /// Fence mode is on only when the handle sits on a LevelVertex and every wall attached to
        /// it is a Fence. A vertex with no walls also gives fence mode, because the flag starts
        /// true and the loop never clears it. A null handle, or a handle on any other object, gives
        /// an ordinary wall.
        /// </summary>
        public FreeWallOp(IWorkspaceController wc, EditHandle pHandle, UIInfo info) : base(SKT_OP_ID.OP_FREE_STANDING_WALL, wc)
        {
            bool isFence = true;
            if ((pHandle != null) && pHandle.ObjPtr.IsA(TypeID.LevelVertex))
            {
                foreach (Wall wall in ((LevelVertex) pHandle.ObjPtr).GetWalls())
                {
                    if (!wall.IsA(TypeID.Fence))
                    {
                        isFence = false;
                    }
                }
            }
            else
            {
                isFence = false;
            }
            
            // The base field _wc is passed here, and Construct reads _wc in any case; its
            // pWorkspace parameter is never used.
            Construct(_wc, pHandle, isFence);

            if (pHandle != null)
            {
                // Only this constructor seeds _mouseProjection, using the handle's hot spot; the
                // bool overload leaves it untouched.
                DeriveProjectionData(out _mouseProjection, _wc, null, pHandle.HotSpot, null);
            }
        }

        public FreeWallOp(IWorkspaceController wc, EditHandle pHandle, bool isFence) :
            base(SKT_OP_ID.OP_FREE_STANDING_WALL, wc)
        {
            Construct(_wc, pHandle, isFence);
        }

        /// <summary>
        /// Builds the primitive for the view's current level with the workspace undo callback, and
        /// routes the primitive's ortho-constraint query to this op. If the handle's object ID
        /// resolves to a LevelVertex in the document, the op starts directly in vertex-move mode.
        /// </summary>
        private void Construct(IWorkspaceController pWorkspace, EditHandle pHandle, bool isFence)
        {
            _fwPrim = new FreeWallPrim(_wc.GetDoc(), _wc.GetView().LevelID, isFence, _wc.Undo);
            // _prim and _fwPrim hold the same object, so state changed through either reference is
            // seen through the other.
            _prim = _fwPrim;
            _fwPrim.IsOrthoConstrainEvent += IsOrthoConstrain;
            _pWallSeg = new WallSegSel();
            _edHandle = pHandle;

            if (_edHandle != null)
            {
                LevelVertex levelVertex = _wc.GetDoc().GetByID<LevelVertex>(_edHandle.GetObjID());

                if (levelVertex != null)
                {
                    SetupVertexMove(levelVertex);
                }
            }
        }

        /// <summary>
        /// A click that selects a measurement, or any press while _multipleDrag is set, returns
        /// OPR_SUCCESS and starts nothing. In the second case LButtonUp has already begun the next
        /// wall with a synthetic press, so this real press must not start another.
        /// </summary>
        public override Object LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            if (SelectMeasurement(info, usePtAs))
            {
                return Object.OPR_SUCCESS;
            }

            if (!_multipleDrag)
            {
                // This undo step is the one LButtonUp rolls back with _wc.Undo(true) when the
                // finished wall is rejected.
                _wc.AddUndo();

                _measurements.Clear();

                // Make sure we always use last wall end pos from arrow key construct, if present.
                PointD point = UseCursorCurrentPositionOrLastWallEndPointFromArrow(info, usePtAs);

                if (!_fwPrim.MovingVert)
                {
                    bool result;
                    if (WallIssuesFlags.FreeWallsActive)
                    {
                        result = _fwPrim.BeginDrag_New(ref point);
                    }
                    else
                    {
                        Base pObj = ((FreeWallPrim) _prim).GetClosestObject_Old(_wc.GetView(), point);
                        result = _fwPrim.BeginDrag_Old(pObj, ref point);
                    }

                    // If the primitive refuses to begin a wall at this point, the op ends; the
                    // undo step pushed above stays on the stack.
                    if (!result)
                    {
                        return Object.OPR_DONE;
                    }

                    _fwPrim.GetMeasurements();
                    SetDragStarted(true);
                }
                else
                {
                        // In vertex-move mode a press on the edit handle only restarts the drag;
                        // the vertex and wall were already set up by SetupVertexMove.
                        if (_edHandle != null)
                        {
                            if (IsMouseOnEditHandle(info, UiCore.PT_USE_TYPE.PT_NON_SNAPPING))
                            {
                                SetDragStarted(true);
                                return Object.OPR_SUCCESS;
                            }
                        }

                        // A press away from the handle with KeyboardState zero clears the
                        // selection and ends the op. With any other keyboard state the op stays
                        // active and keeps its vertex.
                        if (KeyboardState == 0)
                        {
                            _wc.ClearSelections();
                            return Object.OPR_DONE;
                        }

                    return Object.OPR_SUCCESS;
                }
            }
            return Object.OPR_SUCCESS;
        }

        /// <summary>
        /// Commits the wall started by LButtonDown. A failed final DragTo, a disconnected wall or a
        /// wall over a deck rolls back to the press's undo step and ends the op. An accepted wall
        /// goes through coalescing, wall-surface update, level cleanup and property refresh, after
        /// which the primitive is reset for the next wall.
        /// </summary>
        public override Object LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            // A release that ends a measurement edit only clears the flag; the wall and drag state
            // are left untouched.
            if (_isEditingMsr)
            {
                _isEditingMsr = false;
                return Object.OPR_SUCCESS;
            }

            PointD point = UseCursorCurrentPositionOrLastWallEndPointFromArrow(info, usePtAs);

            SetDragStarted(false);
            if (!_fwPrim.DragTo(ref point, false))
            {
                _wc.Undo(true);
                return Object.OPR_DONE;
            }

            bool result;
            Base pObj = null;
            if (WallIssuesFlags.FreeWallsActive)
            {
                result = _fwPrim.EndDrag_New();
            }
            else
            {
                pObj = ((FreeWallPrim) _prim).GetClosestObject_Old(_wc.GetView(), point);
                result = _fwPrim.EndDrag_Old(pObj);
            }

            // A failed end-drag ends the op without calling Undo, unlike the other rejections in
            // this method.
            if (!result)
            {
                return Object.OPR_DONE;
            }

            if (_fwPrim.Wall.Disconnected)
            {
                _wc.Undo(true);
                return Object.OPR_DONE;
            }

            LevelVertex pVert = _fwPrim.Wall.GetVertex(0);
            LevelVertex endVert = _fwPrim.Wall.GetVertex(1);
            PointD startPos = pVert.Point;
            PointD endPos = endVert.Point;

            // A wall with an end inside a deck is rejected and undone entirely.
            bool bEndpointIsInsideRoom;
            // The new path tests only the wall's midpoint, while the old path rejects the wall if
            // either endpoint lies in a deck. For a wall from (0,0) to (10,0), the new path tests
            // the point (5,0).
            if (WallIssuesFlags.FreeWallsActive)
            {
                PointD midPoint = PointD.GetMidPoint(startPos, endPos);
                bEndpointIsInsideRoom = _fwPrim.IsPointInsideDeck_New(midPoint);
            }
            else
            {
                bEndpointIsInsideRoom = _fwPrim.IsPointInsideDeck_Old(startPos) || _fwPrim.IsPointInsideDeck_Old(endPos);
            }

            if (bEndpointIsInsideRoom)
            {
                _wc.Undo(true);
                return Object.OPR_DONE;
            }

            // Picks the end nearer the release point. With ends at (0,0) and (100,0) and a release
            // at (90,0), the distances are 90 and 10, so the end vertex is chosen. Its ID is kept
            // and looked up again after the coalescing and cleanup below.
            LevelVertex firstClicked = startPos.Distance2D(point) < endPos.Distance2D(point) ? pVert : endVert;
            SktID startMovingVert = firstClicked.ID;
            PointD newPoint = firstClicked.Point;

            _wc.GetCurrentLevel().CoalesceAndDeleteWalls();
            Document pDoc = _wc.GetDoc();
            new UpdateWallSurfacesProcessor(true, SktID.None, true).Process(pDoc);
            _wc.GetCurrentLevel().Cleanup();
            UpdateWallProps();

            // Reinitialize the wall primitive to it's initial configuration
            _fwPrim.Initialize();
            _multipleDrag = false;
            _wc.SendUINotification(UINotification.INVALIDATE);
            pDoc.SetModified(true);

            // The op chains into a new wall only when nothing was snapped (in the new path, a
            // snapped free wall also counts) and this was not a vertex move.
            bool first;
            if (WallIssuesFlags.FreeWallsActive)
            {
                Base snappedObject = _fwPrim.GetSnappedObject();
                first = ((snappedObject == null) || snappedObject.IsA(TypeID.FREE_WALL)) && !_fwPrim.MovingVert;
            }
            else
            {
                first = (pObj == null) && !_fwPrim.MovingVert;
            }

            if (first)
            {
                // Builds a synthetic press at the chosen end. The world point is projected to
                // window coordinates, and the non-snapping world position is derived back from
                // that window point.
                UIInfo tempInfo = new UIInfo();
                PointD dummy = _wc.Engine.Project(newPoint);
                tempInfo.PosWin = dummy;
                tempInfo.PosWorld = newPoint;
                ConvertPoint2D(dummy, UiCore.PT_USE_TYPE.PT_NON_SNAPPING, out tempInfo.PosWorldNoSnap);
                Object edRet = LButtonDown(tempInfo, usePtAs);

                // Setting _multipleDrag makes the user's next real press a no-op, so their next
                // press-drag-release continues the wall already begun here.
                if (edRet == Object.OPR_SUCCESS)
                {
                    _multipleDrag = true;
                    return edRet;
                }
            }

            Object retValue = Object.OPR_DONE;

            // Select the vertex that was moved so that it can be meaningfully changed
            // via the formula bar or dragging handles.

            LevelVertex selectedVert = pDoc.GetByID<LevelVertex>(startMovingVert);

            // Only a vertex attached to exactly one wall, a free end, is reselected for moving. A
            // shared vertex leaves retValue as OPR_DONE, and the selection is cleared.
            if ((selectedVert != null) && (selectedVert.Count == 1))
            {
                ReSelectCurrent();
                SetupVertexMove(selectedVert);
                _fwPrim.MovingVert = true;
                retValue = Object.OPR_SUCCESS;
            }

            if (retValue != Object.OPR_SUCCESS)
            {
                _wc.ClearSelections();
            }

            // The host UI is refreshed from the sketch whether the op continues or ends.
            pDoc.Host.UIExchangeFromSketch();
            return retValue;
        }

        /// <summary>
        /// When idle, the op hovers to preview wall measurements; when a drag is started, it drags.
        /// In vertex-move mode with no drag started, only the invalidation below happens.
        /// </summary>
        public override Object MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            Object edRet = Object.OPR_SUCCESS;

            // No other events are processed while a measurement is being edited.
            if (_isEditingMsr)
            {
                return edRet;
            }

            PointD point = UseCursorCurrentPositionOrLastWallEndPointFromArrow(info, usePtAs);

            if (!_fwPrim.MovingVert && !IsDragStarted())
            {
                Hover(point);
            }
            else if (IsDragStarted())
            {
                // Drag returns OPR_DONE only in the new path, when a mouse drag follows arrow-key
                // construction; that cancels the whole op.
                if (Drag(ref point, false) == Object.OPR_DONE)
                {
                    edRet = Object.OPR_DONE;
                }
            }

            _wc.SendUINotification(UINotification.INVALIDATE);    // Should be after processing the event.
            return edRet;
        }

        public override Object HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            switch (msg)
            {
                // Holding the online-mode key turns snapping off. If ortho constraint is active
                // and the button is down, the wall is redrawn at once, and the message is
                // consumed.
                case MESSAGE_ID.OPM_EDIT_ONLINE_MODE:
                    _fwPrim.UseSnapPoints = false;
                    if (_prim.IsOrthoConstrain() && info.IsLButtonDown())
                    {
                        _fwPrim.DragTo(ref info.PosWorld, false);
                        _wc.SendUINotification(UINotification.INVALIDATE);
                        return Object.OPR_SUCCESS;
                    }

                    break;

                case MESSAGE_ID.SKE_ARROW_LEFT:
                case MESSAGE_ID.SKE_ARROW_RIGHT:
                case MESSAGE_ID.SKE_ARROW_UP:
                case MESSAGE_ID.SKE_ARROW_DOWN:
                    // Arrow keys build walls only when idle, neither moving a vertex nor mid-drag.
                    // Each press starts a wall at the cursor, or at the last arrow-built end if
                    // present, and drags it 1524 units along the arrow's axis.
                    if (!_fwPrim.MovingVert && !IsDragStarted())
                    {
                        _fwPrim.SetArrowKeyPressed();

                        LButtonDown(info, UiCore.PT_USE_TYPE.PT_NORMAL);
                        PointD offsetPoint = PointD.Origin;
                        switch (msg)
                        {
                            case MESSAGE_ID.SKE_ARROW_LEFT:
                                offsetPoint = new PointD(-1524.0, 0.0, 0.0);          // 5 feet
                                break;
                            case MESSAGE_ID.SKE_ARROW_RIGHT:
                                offsetPoint = new PointD(1524.0, 0.0, 0.0);          // 5 feet
                                break;
                            case MESSAGE_ID.SKE_ARROW_UP:
                                offsetPoint = new PointD(0.0, 1524.0, 0.0);          // 5 feet
                                break;

                            default:
                                offsetPoint = new PointD(0.0, -1524.0, 0.0);         // 5 feet
                                break;
                        }

                        // Add the arrow construction offset to the current wall end point.
                        PointD point = _fwPrim.UseLastWallEndPointFromArrow ? (_fwPrim.LastWallEndPointFromArrow + offsetPoint) : (_fwPrim.GetStartPoint() + offsetPoint);
                        // Z is dropped so the end stays in the plan. Starting from (0,0), a right
                        // arrow gives (1524,0) and a further right arrow gives (3048,0).
                        point = point.NoZ();

                        // Passing true keeps Drag from treating this as a mouse drag after arrow
                        // construction, which would cancel the op.
                        Drag(ref point, true);

                        // The keyboard-move flag is set only for the duration of
                        // SelectMeasurement.
                        _fwPrim.SetKeyboardMove(true);
                        SelectMeasurement(info, UiCore.PT_USE_TYPE.PT_NORMAL);
                        _fwPrim.SetKeyboardMove(false);
                        return Object.OPR_SUCCESS;
                    }

                    break;

                case MESSAGE_ID.OPM_DONE_WITH_OPERATION:
                    PointD endPoint = default(PointD);
                    // In the new path only, with a valid auto-complete vertex whose point the
                    // primitive supplies, the wall is run to that point through a full synthetic
                    // press, drag and release.
                    if (WallIssuesFlags.FreeWallsActive && _fwPrim.AutoCompleteVertID.IsValid() && _fwPrim.GetAutoCompletePoint(true, out endPoint))
                    {
                        endPoint = endPoint.ProjectXY();
                        LButtonDown(info, UiCore.PT_USE_TYPE.PT_NORMAL);
                        Drag(ref endPoint, true);
                        _fwPrim.UseLastWallEndPointFromArrow = false;
                        _isEditingMsr = false;
                        _fwPrim.MovingVert = true;                  //Hack so that room doesn't get finalized - will be reset by the user during their next drag.
                        SetDragStarted(true);
                        info.PosWorld = endPoint;
                        LButtonUp(info, UiCore.PT_USE_TYPE.PT_NORMAL);
                        // The op ends only if closing the wall created a room; otherwise it stays
                        // active for more walls.
                        return _fwPrim.CreatedRoom ? Object.OPR_DONE : Object.OPR_SUCCESS;
                    }

                    break;

                case MESSAGE_ID.OPM_RBUTTONDOWN:
                    // The old path first undoes a half-done vertex move and cleans up the level;
                    // the new path's Abort_NEW does that itself.
                    if (WallIssuesFlags.FreeWallsActive == false)
                    {
                        OnRButtonDownOrEscape();
                    }
                    Abort();
                    // When walls were chained, the undo step pushed by the synthetic press is
                    // popped so it does not remain on the stack.
                    if (_multipleDrag)
                    {
                        _wc.PopUndo();
                    }
                    return Object.OPR_DONE;
            }

            return base.HandleSpecialKeyDownMessages(info, msg);
        }

        /// <summary>
        /// Releasing the online-mode key restores snapping and, if the mouse is down and ortho is
        /// now off, redraws the wall. The old path always consumes the message; the new path
        /// consumes it only after that redraw, otherwise passing it to the base.
        /// </summary>
        public override Object HandleSpecialKeyUpMessages(UIInfo info, MESSAGE_ID msg)
        {
            if (msg == MESSAGE_ID.OPM_EDIT_ONLINE_MODE)
            {
                _fwPrim.UseSnapPoints = true;
                if (!_prim.IsOrthoConstrain() && info.IsLButtonDown())
                {
                    _fwPrim.DragTo(ref info.PosWorld, false);
                    _wc.SendUINotification(UINotification.PAINT);
                    if (WallIssuesFlags.FreeWallsActive)
                    {
                        return Object.OPR_SUCCESS;
                    }
                }

                if (WallIssuesFlags.FreeWallsActive == false)
                {
                    return Object.OPR_SUCCESS;
                }
            }

            return base.HandleSpecialKeyUpMessages(info, msg);
        }

        /// <summary>
        /// Shared by the old right-button path and by Abort_NEW and Drag: it undoes a vertex drag
        /// in progress, then cleans up the level.
        /// </summary>
        private void OnRButtonDownOrEscape()
        {
            // This is the case where you have a vertex moved, but not a complete wall, so you want to bail on the original.
            if (_fwPrim.MovingVert && IsDragStarted())
            {
                SetDragStarted(false);
                _wc.Undo();
            }

            CleanUpLevelOnRButtonDownOrEscape();
        }

        /// <summary>
        /// Only an unfinished drag that still has a wall is aborted; walls committed earlier are
        /// kept.
        /// </summary>
        public override void Finish()
        {
            if ((_fwPrim.Wall != null) && IsDragStarted())
            {
                Abort();
            }

            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        /// <summary>
        /// The edit handle is hidden while the primitive is dragging, so it does not draw over the
        /// moving end.
        /// </summary>
        public override Object Paint(UIInfo info)
        {
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            _fwPrim.Display(dp);

            if ((_edHandle != null) && !_fwPrim.IsDragging())
            {
                _edHandle.Display(dp, false);
            }

            _measurements.Display(dp);
            return Object.OPR_SUCCESS;
        }

        /// <summary>
        /// Shows measurements for the first straight or arced wall under the point, but arcs,
        /// degenerate ones included, get none. Measurements are cleared first, so they vanish when
        /// nothing is hit.
        /// </summary>
        private void Hover(PointD point)
        {
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            TypeIDs typeIDs = new TypeIDs(TypeID.STRAIGHT_WALL, TypeID.ARCED_WALL);
            UnProjectData info = new UnProjectData(false, point);
            _wc.SelectPrim.Select(dp, ref info, typeIDs);

            _measurements.Clear();
            Base pWall = _wc.SelectPrim.GetFirstCandidate();
            if (pWall != null)
            {
                if (pWall.IsA(TypeID.STRAIGHT_WALL) || pWall.IsA(TypeID.ARCED_WALL))
                {
                    Wall wall = (Wall) pWall;
                    {
                        if (!wall.IsArcedWallIncludeDegenerate)
                        {
                            _pWallSeg.BeginDrag(wall, wall.ID, point);
                            _pWallSeg.GetMeasurements(_measurements, uint.MaxValue, _wc.ViewIs3D);
                            _measurements.Update();
                        }
                    }
                }
            }
        }

        private Object Drag(ref PointD point, bool fromMeasurementEdit)
        {
            _measurements.Clear();

            if (WallIssuesFlags.FreeWallsActive)
            {
                // In the new path, a mouse drag after arrow-key construction undoes any vertex
                // drag, aborts the wall and ends the op.
                if (fromMeasurementEdit == false && _fwPrim.ArrowKeyWasPressed)
                {
                    OnRButtonDownOrEscape();
                    Abort();
                    return Object.OPR_DONE;
                }

                _fwPrim.DragTo(ref point, fromMeasurementEdit);
            }
            else
            {
                // The old path stores DragTo's result as flag value 2 in _flags_OLD; SetPointer
                // reads it back.
                SktMath.AssignFlag(ref _flags_OLD, 2u, ((FreeWallPrim) _prim).DragTo(ref point, false));
            }

            return Object.OPR_SUCCESS;
        }

        /// <summary>
        /// Cursor 113 is the default; cursor 2 is shown during a started drag whose last DragTo was
        /// not valid (DragToWasValid in the new path, flag 2 in the old).
        /// </summary>
        public override Object SetPointer(UIInfo info)
        {
            _cursorID = 113;

            bool showEditCursor;
            if (WallIssuesFlags.FreeWallsActive)
            {
                // If the drag did not attach anything to the current drag line, it is considered not valid.
                showEditCursor = IsDragStarted() && !_fwPrim.DragToWasValid;
            }
            else
            {
                showEditCursor = IsDragStarted() && !SktMath.IsFlagOn(_flags_OLD, 2u);
            }

            if (showEditCursor)
            {
                _cursorID = 2;
            }

            return base.SetPointer(info);
        }

        public override void Abort()
        {
            if (WallIssuesFlags.FreeWallsActive)
            {
                Abort_NEW();
            }
            else
            {
                Abort_OLD();
            }
        }
        
        /// <summary>
        /// Clears drag and selection first, then leaves everything else alone in vertex-move mode.
        /// Otherwise it detaches the wall from both end vertices, deleting any vertex left with no
        /// walls, deletes the wall and recomputes wall surfaces.
        /// </summary>
        public void Abort_OLD()
        {
            SetDragStarted(false);
            _wc.ClearSelections();

            if (_fwPrim.MovingVert)
            {
                return;
            }

            Wall wall = _fwPrim.Wall;
            if (wall != null)
            {
                Level pLevel = _wc.GetCurrentLevel();
                for (int i = 0; i < 2; i++)
                {
                    LevelVertex levelVertexUnmanaged = pLevel.GetByID<LevelVertex>(wall.GetVertexID(i));
                    if (levelVertexUnmanaged != null)
                    {
                        levelVertexUnmanaged.RemoveWallID(wall.ID);
                        if (levelVertexUnmanaged.Count == 0)
                        {
                            pLevel.DeleteByID(levelVertexUnmanaged.ID);
                        }
                    }
                }
                pLevel.DeleteByID(wall.ID);

                new UpdateWallSurfacesProcessor(true).Process(_wc.GetDoc());
                _fwPrim.Wall = null;
            }
        }

        /// <summary>
        /// In vertex-move mode it undoes only if a drag had started and then returns, so selection
        /// and drag state are not touched. Otherwise it detaches the wall like the old path, but
        /// deletes the wall itself only if it is still connected, then clears drag state and
        /// selection and cleans up the level.
        /// </summary>
        public void Abort_NEW()
        {
            if (_fwPrim.MovingVert)
            {
                if (IsDragStarted())
                {
                    SetDragStarted(false);
                    _wc.Undo();
                }
                return;
            }

            Wall wall = _fwPrim.Wall;
            if (wall != null)
            {
                Level level = _wc.GetCurrentLevel();
                for (int i = 0; i < 2; i++)
                {
                    LevelVertex levelVertexUnmanaged = level.GetByID<LevelVertex>(wall.GetVertexID(i));
                    if (levelVertexUnmanaged != null)
                    {
                        levelVertexUnmanaged.RemoveWallID(wall.ID);
                        if (levelVertexUnmanaged.Count == 0)
                        {
                            level.DeleteByID(levelVertexUnmanaged.ID);
                        }
                    }
                }
                if (!wall.Disconnected)
                {
                    level.DeleteByID(wall.ID);
                }

                new UpdateWallSurfacesProcessor(true).Process(_wc.GetDoc());
                _fwPrim.Wall = null;
            }

            SetDragStarted(false);
            _wc.ClearSelections();

            CleanUpLevelOnRButtonDownOrEscape();
        }

        /// <summary>
        /// Works only when the vertex's first wall is straight. The vertex becomes the moving end
        /// and the wall's other vertex the fixed start. For V0=A and V1=B, passing B gives start A
        /// and end B; passing A gives start B and end A.
        /// </summary>
        private void SetupVertexMove(LevelVertex pVert)
        {
            if (pVert != null)
            {
                if (pVert.IsA(TypeID.LevelVertex))
                {
                    WallBase pWall = pVert.GetWall(0);
                    if (pWall == null)
                    {
                        return;
                    }

                    if (!pWall.IsA(TypeID.STRAIGHT_WALL))
                    {
                        return;
                    }

                    Wall wall = (Wall) pWall;
                    _fwPrim.Wall = wall;

                    SktID startVertId = wall.V0;
                    SktID endVertId = pVert.ID;
                    if (startVertId == endVertId)
                    {
                        startVertId = wall.V1;
                    }

                    _fwPrim.StartVertID = startVertId;
                    _fwPrim.EndVertID = endVertId;

                    _fwPrim.GetMeasurements();
                    _fwPrim.MovingVert = true;
                }
            }
        }

        /// <summary>
        /// Applies a typed value to the measurement being edited; the lock state is set with the
        /// inverse of its 3D flag. A rejected value clears the edited measurement and ends the op.
        /// Otherwise, and also when no measurement was being edited, the primitive, drag and
        /// chaining state are reset and properties and handles are refreshed.
        /// </summary>
        public override UiCore.EDIT_OP_RET UpdateMeasurement(double newValue, LockOptions lockOption, bool trial)
        {
            if (_editedMsr != null)
            {
                _editedMsr.SetLockState(lockOption, !_editedMsrIs3D);
                if (_prim.UpdateMeasurement(_wc.GetView(), _editedMsr, newValue, _editedMsrIs3D, false) == false)
                {
                    _editedMsr = null;
                    return Object.OPR_DONE;
                }
                _editedMsr = null;
            }

            // Reinitialize the wall primitive to it's initial configuration
            _fwPrim.Initialize();
            SetDragStarted(false);
            _multipleDrag = false;

            UpdateWallProps();
            UpdateEditHandles();

            _wc.SendUINotification(UINotification.PAINT);

            return Object.OPR_SUCCESS;
        }

        /// <summary>
        /// Reruns the algorithm, flooring and grouping updates over the whole document, then flags
        /// the item list for refresh. It runs after each committed wall and each measurement
        /// update.
        /// </summary>
        public void UpdateWallProps()
        {
            Document pDoc = _wc.GetDoc();
            new UpdateAlgorithmProcessor().Process(pDoc);
            pDoc.UpdateFlooring();
            new UpdateGroupingProcessor(null).Process(pDoc);
            _wc.SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.ITEM_LIST);
        }

        public bool IsFenceOp()
        {
            return _fwPrim.IsFence;
        }

        // Make sure we always use last wall end pos from arrow key construct, if present.
        private PointD UseCursorCurrentPositionOrLastWallEndPointFromArrow(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            // While the arrow end point is set, it overrides the cursor for every mouse event, so
            // a click after arrow construction continues from that end.
            if (_fwPrim.UseLastWallEndPointFromArrow)
            {
                return _fwPrim.LastWallEndPointFromArrow;
            }
            else
            {
                return info.GetCursorPos(usePtAs);
            }
        }

        /// <summary>
        /// Used only by Hover, to compute measurements of the wall under the cursor.
        /// </summary>
        private WallSegSel _pWallSeg;
        /// <summary>
        /// Set after a commit has already begun the next wall; cleared on the next commit, on a
        /// measurement update, and when checked by right-button handling.
        /// </summary>
        private bool _multipleDrag;
        private FreeWallPrim _fwPrim;
        /// <summary>
        /// Old-path state; flag value 2 holds the result of the last DragTo.
        /// </summary>
        private uint _flags_OLD;
    };
}
