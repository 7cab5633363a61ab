/*
 * Drives a break or vertex-insert tool through three states: choose an object, choose a segment on
 * it, then hand off to a move operation. Mouse, view-change and key events call BeginMark,
 * DragMark, FinishMark and BeginMove, and which one runs depends on _state. All of them share one
 * Break primitive, which does the picking, highlighting and edit-handle layout. GetMousePosition
 * gives every step a point and a picked object, using the camera selector in 3D views and the
 * workspace selector otherwise. Once marked, pressing an edit handle (or an arrow key in copy
 * mode) calls StartMoveOp, which builds the next op and releases the Break.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    [Serializable]
    public partial class BreakOp : EditOp
    {
        /// <summary>
        /// Created in the constructor and used by every step. StartMoveOp sets it to null, so after
        /// the hand-off this op must end rather than keep handling events.
        /// </summary>
        protected Break _pBreak;
        /// <summary>
        /// Set by BeginMark when marking starts. DragMark measures the cursor against it before it
        /// lets a segment be selected.
        /// </summary>
        protected PointD _startPt; // start point of the Mark operation.  Only used for Regions
        /// <summary>
        /// When true, the op adds a vertex rather than breaking. It selects the cursor and is
        /// passed to both the Break and GetEditHandleInfos.
        /// </summary>
        protected readonly bool _vertex;

        /// <summary>
        /// The declaration order matters: Paint tests _state &lt; STATE.MARKED, so NOT_MARKED and
        /// MARKING must both come before MARKED.
        /// </summary>
        protected enum STATE
        {
            NOT_MARKED,
            MARKING,
            MARKED
        }

        protected STATE _state;
        protected readonly View _pView;
        protected WorkspaceController _pWc;
        /// <summary>
        /// Non-null only when the view is a camera view. GetMousePosition uses it for 3D picking.
        /// </summary>
        protected CamSel _sel3D;
        protected PointD _curPosWin; // Last position of the mouse in terms of info.PosWin
        protected bool is3D;

        public BreakOp(WorkspaceController wc, bool vertex)
            : base(SKT_OP_ID.OP_BREAK, wc)
        {
            _vertex = vertex;
            _pWc = wc;
            _pView = wc.GetView();
            _pBreak = new Break(wc.GetDoc(), _pView, vertex);
            _sel3D = null;

            // Whether the view is a camera view is fixed here, so later changes of view type are
            // not seen by GetMousePosition.
            is3D = _pView.Type == View.ViewType.Camera;
            if (is3D)
            {
                _sel3D = new CamSel(wc.GetDoc());
            }

            // The cursor starts as ADDVERT in vertex mode and as a crosshair otherwise. FinishMark
            // changes it to the arrow.
            _cursorID = (_vertex ? (int)Sketch.Data.Res.RC.SketchCursors.ADDVERT : (int)Sketch.Data.Res.RC.SketchCursors.CROSSHAIR);
        }

        public bool IsVertex()
        {
            return _vertex;
        }

        public override UiCore.EDIT_OP_RET Paint(UIInfo info)
        {
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            // The second argument is true until the mark is complete, so the Break is drawn in its
            // in-progress form while the user is still choosing.
            _pBreak.Display(dp, _state < STATE.MARKED);

            _measurements.Display(dp);

            // Leave the edit handles around in MARKED state, for GC modes
            DisplayEditHandles(dp);

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            UiCore.EDIT_OP_RET ret = UiCore.EDIT_OP_RET.OPR_SUCCESS;
            // Presses in MARKING fall through and do nothing; the release that follows completes
            // the mark instead.
            switch (_state)
            {
                case STATE.NOT_MARKED:
                    ret = BeginMark(info, usePtAs, false);
                    break;

                case STATE.MARKED:
                    ret = BeginMove(info);
                    break;
            }
            return ret;
        }

        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            // Releasing during MARKING is the non-trial DragMark that calls FinishMark. Releasing
            // in NOT_MARKED means the press found nothing to break, so the handles are cleared and
            // the op ends.
            if (_state == STATE.MARKING)
            {
                return DragMark(info, usePtAs, false);
            }
            else if (_state == STATE.MARKED)
            {
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }

            _wc.ClearEditHandles();
            return UiCore.EDIT_OP_RET.OPR_DONE;
        }

        public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            UiCore.EDIT_OP_RET ret = UiCore.EDIT_OP_RET.OPR_SUCCESS;
            _curPosWin = info.PosWin;

            // Both calls are trials. In NOT_MARKED they only preview the object under the cursor,
            // and in MARKING they only update the selected segment without finishing the mark.
            switch (_state)
            {
                case STATE.NOT_MARKED:
                    ret = BeginMark(info, usePtAs, true);
                    break;

                case STATE.MARKING:
                    ret = DragMark(info, usePtAs, true);
                    break;
                }

            _measurements.Update();
            return ret;
        }

        public override UiCore.EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            // Arrow keys are handled only in copy mode once the mark is complete. An axis counts
            // only when the break's 2D normal has a nonzero component along it; for example, a
            // normal of (0, 1) ignores left and right and accepts up and down.
            if (_state == STATE.MARKED && _wc.IsCopyMode)
            {
                PointD normal = _pBreak.GetNormal2D();
                switch (msg)
                {
                    case MESSAGE_ID.SKE_ARROW_LEFT:
                    case MESSAGE_ID.SKE_ARROW_RIGHT:
                        if (!normal.X.EQ0())
                        {
                            // put cursor in the primary hot position
                            UnProjectData ud = ConvertPoint(info, UiCore.PT_USE_TYPE.PT_NON_SNAPPING);
                            // The handle under the cursor is preferred. If there is none, the
                            // first handle flagged IsPrimary is used, and if no handle qualifies
                            // the key goes to the base class.
                            _edHandle = IsPointInHotRect(ud, _wc.GetEditHandles());
                            if (_edHandle == null)
                            {
                                for (int i = 0; i < _wc.GetEditHandles().Count; i++)
                                {
                                    if (_wc.GetEditHandles()[i].IsPrimary)
                                    {
                                        _edHandle = _wc.GetEditHandles()[i];
                                        break;
                                    }
                                }
                            }
                            if (_edHandle != null)
                            {
                                // The move always starts with copy set to false, even though this
                                // branch runs only in copy mode. OPR_NEXTOP passes control to the
                                // op that StartMoveOp creates.
                                StartMoveOp(false, info);
                                return (UiCore.EDIT_OP_RET.OPR_DONE | UiCore.EDIT_OP_RET.OPR_NEXTOP);
                            }
                        }
                        break;

                    case MESSAGE_ID.SKE_ARROW_UP:
                    case MESSAGE_ID.SKE_ARROW_DOWN:
                        if (!normal.Y.EQ0())
                        {
                            // put cursor in the primary hot position
                            UnProjectData ud = ConvertPoint(info, UiCore.PT_USE_TYPE.PT_NON_SNAPPING);
                            _edHandle = IsPointInHotRect(ud, _wc.GetEditHandles());
                            if (_edHandle == null)
                            {
                                for (int i = 0; i < _wc.GetEditHandles().Count; i++)
                                {
                                    if (_wc.GetEditHandles()[i].IsPrimary)
                                    {
                                        _edHandle = _wc.GetEditHandles()[i];
                                        break;
                                    }
                                }
                            }
                            if (_edHandle != null)
                            {
                                StartMoveOp(false, info);
                                return (UiCore.EDIT_OP_RET.OPR_DONE | UiCore.EDIT_OP_RET.OPR_NEXTOP);
                            }
                        }
                        break;
                }
            }

            // Any key not handled above, or pressed in any other state or mode, goes to the base
            // handler.
            return base.HandleSpecialKeyDownMessages(info, msg);
        }


        public override void Finish()
        {
            _wc.ClearEditHandles();
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        public override void ViewChanged(UIInfo info)
        {
            // A trial BeginMark never changes _state, so at most one of these two refreshes does
            // any work for a given view change.
            if (_state == STATE.NOT_MARKED)
            {
                BeginMark(info, UiCore.PT_USE_TYPE.PT_NORMAL, true);
            }

            if (_state == STATE.MARKING)
            {
                DragMark(info, UiCore.PT_USE_TYPE.PT_NORMAL, true);
            }
        }

        public override void MakeCurrent(bool current)
        {
            // Selections are cleared when the op becomes current, unless the op was started by a
            // left-button press that has already fired.
            if (current && !LButtonDownFired)
            {
                _wc.ClearSelections();
            }
        }

        protected virtual UiCore.EDIT_OP_RET DragMark(UIInfo info, UiCore.PT_USE_TYPE usePtAs, bool trial)
        {
            // DragMark is valid only while marking. Callers in other states get OPR_ERROR and
            // nothing changes.
            if (_state != STATE.MARKING)
            {
                return UiCore.EDIT_OP_RET.OPR_ERROR;
            }

            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

            // Get Mouse position, taking into account extend poly (3D_ wall)

            Base snappedObj;
            PointD mouseInPlan = GetMousePosition(info, usePtAs, dp, out snappedObj);

            double angle = 762;

            // The segment is re-selected only when the cursor is farther than 762 from _startPt in
            // XY. Closer than that, the previous segment selection stays as it was.
            if (!mouseInPlan.IsEqualByDistanceXY(_startPt, angle))
            {
                _pBreak.SelectSegment(mouseInPlan);
            }

            // Complete SegmentRegion mouse move or mouse up event.
            if (!trial && !FinishMark(dp))
            {
                _wc.SendUINotification(UINotification.INVALIDATE_ONLY);
                return UiCore.EDIT_OP_RET.OPR_DONE;
            }

            _wc.SendUINotification(UINotification.INVALIDATE_ONLY);
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Named by MouseMove, LButtonDown and ViewChanged; no version held it. Written from those
        /// callers and DragMark (assumed): only in NOT_MARKED, the object under the cursor is picked
        /// with Break.Select. A trial only previews it; a press on a breakable object starts the
        /// mark there (MARKING). A press on nothing leaves NOT_MARKED, so LButtonUp ends the op.
        /// </summary>
        protected virtual UiCore.EDIT_OP_RET BeginMark(UIInfo info, UiCore.PT_USE_TYPE usePtAs, bool trial)
        {
            // The start point and the MARKING state are set only on a non-trial press where
            // Break.Select succeeds.
            if (_state != STATE.NOT_MARKED)
            {
                return UiCore.EDIT_OP_RET.OPR_ERROR;
            }

            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            Base snappedObj;
            PointD mouseInPlan = GetMousePosition(info, usePtAs, dp, out snappedObj);

            if (_pBreak.Select(dp, mouseInPlan, snappedObj) && !trial)
            {
                _startPt = mouseInPlan;
                _state = STATE.MARKING;
            }

            _wc.SendUINotification(UINotification.INVALIDATE_ONLY);
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Named by DragMark and BeginMark; no version held it (written from them, assumed). Plan
        /// views pick through the workspace's selector and give the cursor point; camera views pick
        /// with _sel3D and give the hit point on the object. A picked wall surface stands for its
        /// wall, and is kept as the break's NearestWallSurface, which the 3D handles follow.
        /// </summary>
        protected PointD GetMousePosition(UIInfo info, UiCore.PT_USE_TYPE usePtAs, DisplayParams dp, out Base snappedObj)
        {
            PointD pt;
            if (is3D)
            {
                UnProjectData ud = ConvertPoint(info, usePtAs);
                snappedObj = _sel3D.Select(dp, ud, new TypeIDs(), true) ? _sel3D.GetFirstCandidate() : null;
                // If the camera pick hits nothing, the raw unprojected point is returned and
                // snappedObj stays null.
                pt = snappedObj != null ? _sel3D.GetFirstCandidateIntersectPt() : ud.Pt;
            }
            else
            {
                bool isMulti;
                snappedObj = GetSelectionCandidate(dp, info, usePtAs, out pt, out isMulti);
            }

            // The WallSurface is replaced by its wall only after the point has been taken, so the
            // point is still the hit on the surface.
            if (snappedObj != null && snappedObj.IsA(TypeID.WallSurface))
            {
                _pBreak.NearestWallSurface = (WallSurface)snappedObj;
                snappedObj = ((WallSurface)snappedObj).GetWall();
            }
            return pt;
        }

        protected virtual UiCore.EDIT_OP_RET BeginMove(UIInfo info)
        {
            if (_state != STATE.MARKED)
            {
                return UiCore.EDIT_OP_RET.OPR_ERROR;
            }

            // Cursor close to one of the edit handles?  If so, move primitive
            UnProjectData ud = ConvertPoint(info, UiCore.PT_USE_TYPE.PT_NON_SNAPPING);
            // Only handles under the cursor, tested without snapping, start a move. A press
            // elsewhere returns OPR_SUCCESS and the op stays MARKED.
            this._edHandle = IsPointInHotRect(ud, _wc.GetEditHandles());

            if (_edHandle != null)
            {
                // The null check matters because StartMoveOp clears _pBreak. Without a Break, the
                // op simply ends.
                if (_pBreak != null)
                {
                    StartMoveOp(_wc.IsCopyMode, info);
                    return (UiCore.EDIT_OP_RET.OPR_DONE | UiCore.EDIT_OP_RET.OPR_LEFTOVER | UiCore.EDIT_OP_RET.OPR_NEXTOP);
                }

                return UiCore.EDIT_OP_RET.OPR_DONE;
            }
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        protected bool FinishMark(DisplayParams dp)
        {
            EHInfos handles = new EHInfos();
            _measurements.Clear();
            // If handle layout fails, the mark is refused only while
            // WallIssuesFlags.BreakToolSnapActive is set. Otherwise the op goes on to MARKED with
            // whatever handles were filled in.
            if (!_pBreak.GetEditHandleInfos(handles, _vertex, dp) && WallIssuesFlags.BreakToolSnapActive)
            {
                return false;
            }

            _wc.AddEditHandles(handles);
            _state = STATE.MARKED;

            // Marking a roof wire line whose parent is a RoofWireFrame also deletes the frame's
            // face along that line. Lines with any other parent are left as they are.
            if (_pBreak != null && _pBreak.GetObj() != null && _pBreak.GetObj().IsA(TypeID.RoofWireLine))
            {
                RoofWireLine curWireLine = (RoofWireLine)_pBreak.GetObj();
                RoofWireFrame roofWireFrame;
                if (curWireLine.Parent.IsA(TypeID.RoofWireFrame, false))
                {
                    roofWireFrame = (RoofWireFrame)curWireLine.Parent;
                }
                else
                {
                    roofWireFrame = null;
                }

                if (roofWireFrame != null)
                {
                    roofWireFrame.DeleteFaceByLine(curWireLine);
                }
            }

            _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.ARROW;
            return true;
        }

        private void StartMoveOp(bool copy, UIInfo info)
        {
            // Switch edit ops to the drag op.
            _pBreak.IsCopy = copy;
            // Only the chosen handle is kept, because the next op is built around it. The Break
            // and the handle are then released so this op holds no references to them.
            DeleteEditHandlesExcept(_edHandle);
            _nextEditOp = CreateNextOp(_edHandle, _wc, info);
            _pBreak = null;
            _edHandle = null;
        }
    }
}
