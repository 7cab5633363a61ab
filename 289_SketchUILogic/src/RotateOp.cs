using System;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.CoreInterface;
using static Sketch.Interface.Extras.SktMath;
using static Sketch.Data.Res.RC;
using static Sketch.Sys.SysCore;

namespace Sketch.UI.Logic
{
    //Rotate an existing selection set.
    [Serializable]
    public class RotateOp : MoveOp
    {
        /// <summary>
        /// This op's own bit in _editOpFlags (the first one EditOp.EditOpFlags leaves free): set by
        /// SingleClickRotate while it fakes its press and release; no version gives its value.
        /// </summary>
        private const uint FLAG_HIDE_TOOLTIP = 4u;

        /// <summary>
        /// States are ordered so that checks like "_state &lt; ANCHOR_SET" and "_state &gt;=
        /// ANCHOR_SET" hold; the two ortho states must stay after ROTATING.
        /// </summary>
        enum STATE
        {
            NO_ANCHOR = 0,
            ANCHOR_SET,
            ROTATING,
            ORTHO_LINE_PICK_PT1,
            ORTHO_LINE_PICK_PT2
        }

        #region Fields

        /// <summary>
        /// Half-length of the anchor cross arms and the offset of the angle label, in world units.
        /// </summary>
        const double MARKER_OFFSET = 1016.0;

        STATE _state;
        bool _constrained;
        PointD _anchorPt;
        double _displayAngle;
        double _lastAngle;
        PointD _startPt;
        bool _lbuttonDownFaked;

        #endregion

        #region Constructors

        public RotateOp(WorkspaceController wc, int rotateType)
            : base(wc, null, null)
        {
            _state = STATE.NO_ANCHOR;
            _constrained = true;
            _displayAngle = 0.0;
            _lastAngle = 0.0;
            OpType = SKT_OP_ID.OP_ROTATE;

            wc.AddUndo();
            SetAllowAutoScroll(false);
            _cursorID = 134;

            BoundingCube bounds = GetBounds();
            PointD cp = bounds.CenterPoint;
            _anchorPt = cp;
            CenterPoint = _anchorPt;
            if(rotateType == 4) // click and drag
            {
                _state = STATE.ORTHO_LINE_PICK_PT1;
            }
            else
            {
                _state = STATE.ANCHOR_SET;
            }
        }
        #endregion Constructors

        public bool SingleClickRotate(bool counterClockwise, int rotateVal)
        {
            double rotAngle;
            if (rotateVal == 0)
            {
                rotAngle = 22.5;
            }
            else if(rotateVal == 1)
            {
                rotAngle = 45;
            }
            else if(rotateVal == 2)
            {
                rotAngle = 90;
            }
            else
            {
                // Only 0, 1 and 2 are valid steps (22.5, 45 and 90 degrees). Any other value
                // rotates nothing.
                return false;
            }

            PointD pt = _wc.Engine.Project(_anchorPt);
            var info = new UIInfo { PosWin = pt, PosWorld = _anchorPt };

            // Fake a full press and release at the anchor so the base op commits a single fixed
            // rotation as one move.
            ConvertPoint2D(pt, PT_USE_TYPE.PT_NON_SNAPPING, out info.PosWorldNoSnap);
            uint editOpFlags = (uint)_editOpFlags;
            SetFlag(ref editOpFlags, FLAG_HIDE_TOOLTIP);
            _editOpFlags = (EditOp.EditOpFlags)editOpFlags;

            base.LButtonDown(info, PT_USE_TYPE.PT_NORMAL);
            // Counterclockwise gives a positive turn, clockwise a negative one.
            double turnAngle = counterClockwise ? rotAngle : -rotAngle;
            RotateTempDoc(Angle.ToTurnDegrees(turnAngle));
            base.LButtonUp(info, PT_USE_TYPE.PT_NORMAL);

            editOpFlags = (uint)_editOpFlags;
            ClearFlag(ref editOpFlags, FLAG_HIDE_TOOLTIP);
            _editOpFlags = (EditOp.EditOpFlags)editOpFlags;

            return true;
        }

        public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (_wc.IsModeOn(MESSAGE_ID.ID_TOGGLE_AERIAL_ROTATE))
            {
                return HandleAerialRotate(info, usePtAs);
            }

            // The Insert key fakes a button down into the base op, so the next real press only
            // clears the marker instead of starting a second drag.
            if(_lbuttonDownFaked)
            {
                _lbuttonDownFaked = false;
                return EDIT_OP_RET.OPR_SUCCESS;
            }

            if(_state < STATE.ANCHOR_SET)
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }

            // A press on the anchor marker drops back to NO_ANCHOR so the next release places a
            // new anchor. Ortho line picking skips this so the first line point can sit on the
            // anchor.
            if(PointOnAnchor(info.PosWin) && _state < STATE.ORTHO_LINE_PICK_PT1)
            {
                _state = STATE.NO_ANCHOR;
                _wc.SendUINotification(UINotification.PAINT);
                SetPointer(info);
                return EDIT_OP_RET.OPR_SUCCESS;
            }

            PointD currPt = info.GetCursorPos(usePtAs);
            double angle = _anchorPt.AngleToPointXY(currPt);
            _lastAngle = angle;
            _displayAngle = 0.0;

            // The second ortho point is taken on press as well as on release, so it is routed to
            // the release handling.
            if(_state == STATE.ORTHO_LINE_PICK_PT2)
            {
                return LButtonUp(info, usePtAs);
            }

            if(_state == STATE.ORTHO_LINE_PICK_PT1)
            {
                _startPt = info.PosWorld;
                // When the tooltip is hidden (set by SingleClickRotate), the press goes straight
                // to PT2. Otherwise the move to PT2 waits for the release.
                if (IsFlagOn((uint)_editOpFlags, FLAG_HIDE_TOOLTIP))
                {
                    _state = STATE.ORTHO_LINE_PICK_PT2;
                }
            }
            else
            {
                _startPt = info.PosWin;
                _state = STATE.ROTATING;
            }

            // The base move op is always driven from the anchor, not the cursor, so the selection
            // turns about the anchor without being shifted.
            PointD pt = _wc.Engine.Project(_anchorPt);
            var newInfo = new UIInfo { PosWin = pt, PosWorld = _anchorPt };
            ConvertPoint2D(pt, PT_USE_TYPE.PT_NON_SNAPPING, out info.PosWorldNoSnap);
            return base.LButtonDown(newInfo, PT_USE_TYPE.PT_NORMAL);
        }

        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            UpdateTipInfo();
            EDIT_OP_RET ret = EDIT_OP_RET.OPR_SUCCESS;
            if(_wc.IsModeOn(MESSAGE_ID.ID_TOGGLE_AERIAL_ROTATE))
            {
                return ret;
            }

            if (_state < STATE.ANCHOR_SET)
            {
                _anchorPt = info.PosWorld;
                CenterPoint = _anchorPt;
                _state = STATE.ANCHOR_SET;
                SetPointer(info);
            }
            else
            {
                // A release at the exact window point of the press means a click without drag,
                // which ends the operation. The inner PT2 test can never pass here because the
                // state was just checked as ROTATING.
                if(_state == STATE.ROTATING && _startPt == info.PosWin)
                {
                    if(_state == STATE.ORTHO_LINE_PICK_PT2)
                    {
                        SetMoveFlag(MoveFlags.MOVE_SUCEEDED, true);
                    }
                    return EDIT_OP_RET.OPR_DONE;
                }

                // The turn straightens the picked line to the nearest axis, applied to the
                // temporary paste before the base commit.
                if(_state == STATE.ORTHO_LINE_PICK_PT2)
                {
                    double orthoAngle = OrthogonalizeRotationAngle(_startPt.AngleToPointXY(info.PosWorld));
                    RotateTempDoc(Angle.ToTurnDegrees(orthoAngle));
                }
                else if(_state == STATE.ORTHO_LINE_PICK_PT1)
                {
                    _state = STATE.ORTHO_LINE_PICK_PT2;
                    return EDIT_OP_RET.OPR_SUCCESS;
                }

                PointD pt = _wc.Engine.Project(_anchorPt);
                var newInfo = new UIInfo { PosWin = pt, PosWorld = _anchorPt };
                ConvertPoint2D(pt, PT_USE_TYPE.PT_NON_SNAPPING, out newInfo.PosWorldNoSnap);

                ret = base.LButtonUp(newInfo, PT_USE_TYPE.PT_NORMAL);
            }
            _wc.SendUINotification(UINotification.INVALIDATE);
            return ret;
        }

        private EDIT_OP_RET HandleAerialRotate(UIInfo info, PT_USE_TYPE usePtAs)
        {
            EDIT_OP_RET ret = EDIT_OP_RET.OPR_SUCCESS;
            // In aerial mode the first click stores a start point and the second click straightens
            // what lies under it. A second click on the same world point cancels.
            if(_state == STATE.ORTHO_LINE_PICK_PT2)
            {
                if(_startPt == info.PosWorld)
                {
                    return EDIT_OP_RET.OPR_DONE; 
                }

                double orthoAngle = OrthogonalizeRotationAngle(_startPt.AngleToPointXY(info.PosWorld));
                UnProjectData proj = ConvertPoint(info, usePtAs);
                var dp = new DisplayParams(DisplayParams.DISP_FLAGS.SELECT, _wc.GetView(), _wc.Engine);
                // The image annotation holders (and their containers) of the original stand in no
                // version of Sketch.Busi: no such object can exist, so their filter entries and
                // branches are under #if false and only annotation rectangles are picked.
#if false
                var filter = new TypeIDs(TypeID.AnnoRectNew,
                                         TypeID.IMAGE_ANNOTATION_HOLDER,
                                         TypeID.IMAGE_ANNOTATION_HOLDER_CONTAINER);
#else
                var filter = new TypeIDs(TypeID.AnnoRectNew);
#endif
                _wc.SelectPrim.Select(dp, ref proj, filter, true);
                Sketch.Busi.Base candidate = _wc.SelectPrim.GetFirstCandidate();
                AerialSketchInterface hitInt = null;
                if (candidate != null && candidate.IsA(TypeID.AnnoRectNew))
                {
                    hitInt = ((AnnoRectNew)candidate).ASV2Int as AerialSketchInterface;
                }
#if false
                else if (IsA(candidate, TypeID.IMAGE_ANNOTATION_HOLDER))
                {
                    hitInt = ((ImageAnnoHolder)candidate).AerialSketchInt;
                }
                else if (IsA(candidate, TypeID.IMAGE_ANNOTATION_HOLDER_CONTAINER))
                {
                    // For a container only entry 0 is used.
                    hitInt = ((ImageAnnoHolder)((ImageAnnoHolderContainer)candidate).IACEntryAt(0)).AerialSketchInt;
                }
#endif

                // A hit without an annotation rectangle rotates the image itself about its own
                // center: translate to the origin, rotate, translate back.
                if (hitInt?.AnnoRect == null)
                {
#if false
                    // This is the case where user rotates background image.
                    if (candidate != null && candidate.IsA(TypeID.IMAGE_ANNOTATION_HOLDER))
                    {
                        Transform t = new Transform();
                        PointD center = ((ImageAnnoHolder)candidate).CenterPointWorld;
                        t.Translate(-center);
                        t.RotateXY(Angle.ToTurnDegrees(orthoAngle));
                        t.Translate(center);
                        candidate.Transform(t);
                    }
                    else if(candidate != null && candidate.IsA(TypeID.IMAGE_ANNOTATION_HOLDER_CONTAINER))
                    {
                        // Transform image annotation holder inside container directly.
                        Transform t = new Transform();
                        ImageAnnoHolderContainer container = (ImageAnnoHolderContainer)candidate;
                        ImageAnnoHolder holder = (ImageAnnoHolder)container.IACEntryAt(0);
                        PointD center = container.Center;
                        t.Translate(-center);
                        t.RotateXY(Angle.ToTurnDegrees(orthoAngle));
                        t.Translate(center);
                        holder.Transform(t);
                    }
#endif
                }
                else
                {
                    // When a segment select op follows, the reference line is handed to it instead
                    // of rotating the rectangle here.
                    SegmentSelectOp segmentOp = _nextEditOp as SegmentSelectOp;
                    if(segmentOp != null)
                    {
                        segmentOp.SetManualRotateLine(_startPt, info.PosWorld);
                    }
                    else
                    {
                        // The stored grab-cut angle takes the opposite sign of the turn applied to
                        // the rectangle, so the two stay consistent.
                        hitInt.SetGrabCutRotationAngle(Angle.ToTurnDegrees(-orthoAngle + hitInt.AnnoRect.GrabCutRotationAngle));
                        hitInt.RotateAnnoRect(Angle.ToTurnDegrees(orthoAngle));
                        hitInt.FilteredRoofLines = null;
                    }
                }
                SetMoveFlag(MoveFlags.MOVE_SUCEEDED, true);
                ret = EDIT_OP_RET.OPR_DONE;

                if(_nextEditOp is SegmentSelectOp)
                {
                    ret |= EDIT_OP_RET.OPR_NEXTOP;                  
                }
                // Go back to the first pick so the next two clicks straighten again.
                _state = STATE.ORTHO_LINE_PICK_PT1;
            }
            else
            {
                _startPt = info.PosWorld;
                _state = STATE.ORTHO_LINE_PICK_PT2;
            }
            return ret;
        }

        /// <summary>
        /// Maps a line angle to the signed turn that brings it to the nearest horizontal or
        /// vertical. Negative inputs are first folded by 180 because a line has no direction.
        /// Example: 30 gives -30, 100 gives -10, 170 gives 10, -20 becomes 160 and gives 20.
        /// </summary>
        private static double OrthogonalizeRotationAngle(double angle)
        {
            if(angle < 0.0)
            {
                angle += 180.0;
            }
            if(angle > 135.0)
            {
                angle = 180 - angle;
            }
            else if(angle > 45.0)
            {
                angle = 90 - angle;
            }
            else
            {
                angle = -angle;
            }
            return angle;
        }

        public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE dummy)
        {
            if (_state == STATE.ROTATING && !_lbuttonDownFaked)
            {
                UpdateRotation(info, false);
            }
            _wc.SendUINotification(UINotification.INVALIDATE_ONLY);
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            switch(msg)
            {
                case MESSAGE_ID.SKE_CTRL:
                    // Holding Ctrl lifts the angle-step constraint until the key is released.
                    if (_constrained)
                    {
                        _constrained = false;
                        if (_state == STATE.ROTATING)
                        {
                            UpdateRotation(info, true);
                            return EDIT_OP_RET.OPR_SUCCESS;
                        }
                    }
                    break;
                case MESSAGE_ID.SKE_INSERT:
                    if(!_wc.IsModeOn(MESSAGE_ID.ID_TOGGLE_AERIAL_ROTATE))
                    {
                        if(_state == STATE.ORTHO_LINE_PICK_PT2)
                        {
                            return EDIT_OP_RET.OPR_SUCCESS;
                        }
                        PointD pt = _wc.Engine.Project(_anchorPt);
                        var newInfo = new UIInfo(info);
                        newInfo.MouseButtons |= MButtonStates.LEFT;
                        newInfo.PosWin = pt;
                        newInfo.PosWorld = _anchorPt;
                        ConvertPoint2D(pt, PT_USE_TYPE.PT_NON_SNAPPING, out newInfo.PosWorldNoSnap);

                        // The first Insert press starts a rotation drag by faking a button down at
                        // the anchor. Later presses only add 22.5-degree steps, negative with
                        // Shift.
                        if (_state != STATE.ROTATING)
                        {
                            _state = STATE.ROTATING;
                            base.LButtonDown(newInfo, PT_USE_TYPE.PT_NORMAL);
                            _lbuttonDownFaked = true;
                        }

                        Angle.Turn angle = _wc.IsShiftMode ? Angle.Turn.Neg22_5 : Angle.Turn.Deg22_5;
                        RotateTempDoc(angle);
                        IncrementDisplayAngle(angle);
                        base.MouseMove(newInfo, PT_USE_TYPE.PT_NORMAL);
                    }
                    return EDIT_OP_RET.OPR_SUCCESS;
                case MESSAGE_ID.ID_ENTER:
                    // Enter accepts an aerial rotation or a finished ortho pick. A following
                    // segment select op takes over.
                    if (_wc.IsModeOn(MESSAGE_ID.ID_TOGGLE_AERIAL_ROTATE) || _state == STATE.ORTHO_LINE_PICK_PT1)
                    {
                        if (_nextEditOp is SegmentSelectOp)
                        {
                            return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_NEXTOP;
                        }
                        SetMoveFlag(MoveFlags.MOVE_SUCEEDED, true);
                    }
                    break;
            }
            return base.HandleSpecialKeyDownMessages(info, msg);
        }

        public override EDIT_OP_RET HandleSpecialKeyUpMessages(UIInfo info, MESSAGE_ID msg)
        {
            if(msg == MESSAGE_ID.SKE_CTRL)
            {
                if (!_constrained)
                {
                    _constrained = true;
                    if (_state == STATE.ROTATING)
                    {
                        UpdateRotation(info, true);
                    }
                }
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            return base.HandleSpecialKeyUpMessages(info, msg);
        }

        public override EDIT_OP_RET SetPointer(UIInfo info)
        {
            switch (_state)
            {
                case STATE.NO_ANCHOR:
                    _cursorID = (int)MESSAGE_ID.ID_KEYBOARD_ONLY;
                    break;
                case STATE.ANCHOR_SET:
                    _cursorID = (int)MESSAGE_ID.ID_NEXT_PT;
                    break;
                case STATE.ROTATING:
                    if (IsMoveValid())
                    {
                        _cursorID = (int)MESSAGE_ID.ID_NEXT_PT;
                    }
                    else
                    {
                        _cursorID = (int)MESSAGE_ID.ID_INVALID_PT;
                    }
                    break;
                case STATE.ORTHO_LINE_PICK_PT1:
                case STATE.ORTHO_LINE_PICK_PT2:
                    SetDefaultCursor();
                    break;
            }
            _wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override EDIT_OP_RET Paint(UIInfo info)
        {
            var dp = new DisplayParams(DisplayParams.DISP_FLAGS.NONE, _wc.GetView(), _wc.Engine);
            if (!_wc.IsModeOn(MESSAGE_ID.ID_TOGGLE_AERIAL_ROTATE)) 
            {
                if (_state == STATE.ROTATING ||
                    _state == STATE.ORTHO_LINE_PICK_PT2 ||
                    IsClickAndDrag)
                {
                    uint flags = dp.dispFlags;
                    SetFlag(ref flags, DisplayParams.DISP_FLAGS.PASTE_DRAG);
                    dp.dispFlags = flags;
                    // Paste is drawn only while a temp primitive exists. Its absence is reported
                    // as an error.
                    if (_prim == null)
                    {
                        return EDIT_OP_RET.OPR_ERROR;
                    }
                    ((Paste)_prim).DisplayTemp(dp);
                }
                else
                {
                    uint flags = dp.dispFlags;
                    SetFlag(ref flags, DisplayParams.DISP_FLAGS.INVERT_SEL_COLOR);
                    dp.dispFlags = flags;
                    foreach (Selection selection in _wc.GetSelections())
                    {
                        selection.SktObject.PlanDisplay(dp);
                    }
                }

                if (_state >= STATE.ANCHOR_SET)
                {
                    DrawAnchor(dp);
                }
            }

            SegmentSelectOp segmentOp = _nextEditOp as SegmentSelectOp;
            if(segmentOp != null)
            {
                segmentOp.DrawSegments(dp, false);
                segmentOp.DrawPerimeter(dp);
            }

            if(_state == STATE.ORTHO_LINE_PICK_PT2 || IsClickAndDrag)
            {
                DrawOrthoLine(dp, _startPt, info.PosWorld);
            }

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        #region Utilities

        private BoundingCube GetBounds()
        {
            var dp = new DisplayParams(DisplayParams.DISP_FLAGS.NONE, _wc.GetView(), _wc.Engine);
            var processor = new BoundingCubeProcessor(_wc.GetSelections().GetObjectIDs(), dp);
            processor.Process(_wc.GetDoc());
            return processor.GetBounds();
        }

        private bool PointOnAnchor(PointD point)
        {
            PointD pt = _wc.Engine.Project(_anchorPt);
            // Hit box around the projected anchor: a 1x1 rectangle zoomed by 8 around that point.
            var rect = new Rect(pt.X, pt.Y, 1.0, 1.0);
            rect = rect.Zoom(8.0);
            return rect.PointIn(point);
        }

        void UpdateRotation(UIInfo info, bool force)
        {
            double incAmt = _prim.DimDefs.StdAngleIncr;
            PointD currPt = info.PosWorldNoSnap;
            double angle = _anchorPt.AngleToPointXY(currPt);
            // Under constraint the mouse must move more than 10 degrees before a step, otherwise 1
            // degree. Each step turns by a fixed increment (the standard increment or 1) in the
            // direction of motion, not by the full mouse angle. Force makes the Ctrl toggle apply
            // a step at once.
            double angleEps = _constrained ? 10.0 : 1.0;
            if (!DoubleEQ(angle, _lastAngle, angleEps) || force)
            {
                double currInc = _constrained ? incAmt : 1.0;
                Angle.Turn turnAmt = Angle.ToTurnDegrees(angle - _lastAngle < 0.0 ? -currInc : currInc);
                RotateTempDoc(turnAmt);
                _lastAngle = angle;

                IncrementDisplayAngle(turnAmt);
                UIInfo newInfo = new UIInfo(info);
                newInfo.PosWin = _wc.Engine.Project(_anchorPt);
                newInfo.PosWorld = _anchorPt;
                ConvertPoint2D(newInfo.PosWin, PT_USE_TYPE.PT_NON_SNAPPING, out newInfo.PosWorldNoSnap);
                base.MouseMove(newInfo, PT_USE_TYPE.PT_NON_SNAPPING);
            }
        }

        private void IncrementDisplayAngle(Angle.Turn incAmt)
        {
            double display = _displayAngle + incAmt.Degrees;
            _displayAngle = Angle.KeepInRange(display);
        }

        private void RotateTempDoc(Angle.Turn angle)
        {
            var pasteInfo = ((Paste)_prim).PasteDoc.GetPasteInfo();
            if(pasteInfo != null)
            {
                pasteInfo.AnchorPoint = _anchorPt;
            }
            ((Paste)_prim).Rotate(angle, _anchorPt);
        }

        void DrawAnchor(DisplayParams dp)
        {
            dp.engine.SetPenColor(STDCOLOR_BLUE);
            dp.engine.SetFillColor(STDCOLOR_BLUE);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            var stop1 = new PointD(_anchorPt.X, _anchorPt.Y - MARKER_OFFSET, 0.0);
            var stop2 = new PointD(_anchorPt.X, _anchorPt.Y + MARKER_OFFSET, 0.0);
            var sside1 = new PointD(_anchorPt.X - MARKER_OFFSET, _anchorPt.Y, 0.0);
            var sside2 = new PointD(_anchorPt.X + MARKER_OFFSET, _anchorPt.Y, 0.0);
            dp.engine.Line(stop1, stop2);
            dp.engine.Line(sside1, sside2);

            if(_state == STATE.ROTATING)
            {
                double dispAngle = Math.Abs(_displayAngle);
                string fontFace = "Arial";
                string angleStr = string.Format("{0:F1}", dispAngle);
                dp.engine.SetFont(fontFace, 12, RenderFontStyle.BOLD, 0.0);
                var pos = new PointD(_anchorPt.X + MARKER_OFFSET,
                                     _anchorPt.Y - MARKER_OFFSET, 0.0);
                dp.engine.Text(angleStr, pos, out double _, out double _, SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
            }
        }

        public static void DrawOrthoLine(DisplayParams dp, PointD startPt, PointD mousePt)
        {
            dp.engine.SetPenColor(STDCOLOR_BLUE);
            dp.engine.SetFillColor(STDCOLOR_BLUE);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            dp.engine.SetLineWidth(2.0);
            dp.engine.Line(startPt, mousePt);
 
            var lvl = new LineSeg(startPt, mousePt);
            PointD vec = lvl.GetVectorXY();
            double orthoAngle = OrthogonalizeRotationAngle(vec.Angle);
            var l2 = lvl.RotateXY(Angle.ToTurnDegrees(orthoAngle), startPt);

            dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
            var end = l2.P1;
            dp.engine.Line(startPt, end);

            // Display arrow only if the line is long enough
            double l2Dist = l2.GetLengthXY();
            // The arc arrow is drawn only for lines longer than 6096 world units. The arrow radius
            // is the line length minus 1524, and the head half-length is a tenth of the length,
            // capped at 1905. For example, a length of 10000 gives radius 8476 and half-length
            // 1000.
            if(l2Dist > 6096.0)
            {
                const double LEN_DEDUCTION = 1524.0;
                const double MAX_ARROW_HALF_LENGTH = 1905.0;
                double arrowLength = l2Dist - LEN_DEDUCTION;
                var a = new Arc(startPt, mousePt, end);
                PointD pt2 = a.GetEndPointWithDiffRadius(arrowLength);
                PointD headVec;
                // A sweep over 180 means the short way round runs the other direction, so the arc
                // is reversed and the head points the opposite way.
                if (a.SweepAngle > 180.0)
                {
                    vec = PointD.NormalizedVectorXY(startPt, end);
                    headVec = vec.RotateXY90();
                    a = a.Reverse();
                }
                else
                {
                    vec = PointD.NormalizedVectorXY(startPt, end);
                    headVec = vec.RotateXYMinus90();
                }
                dp.engine.Arc(a.Center, arrowLength, RenderFillType.RFT_OUTLINE, a.StartAngle, a.EndAngle);
                var polyHead = new Polygon();
                double arrowHalfLength = l2Dist / 10.0;
                arrowHalfLength = arrowHalfLength > MAX_ARROW_HALF_LENGTH ? MAX_ARROW_HALF_LENGTH : arrowHalfLength;
                CalcArrowHead(polyHead, pt2, headVec, arrowHalfLength);
                dp.engine.SetFillStyle((RenderFillStyle)(-1));
                dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                dp.engine.Polygon(polyHead, RenderFillType.RFT_BOTH);
            }

            string fontFace = "Arial";
            string angleStr = string.Format("{0:F1}", orthoAngle);
            dp.engine.SetFont(fontFace, 12, RenderFontStyle.BOLD, 0.0);
            var pos = new PointD(startPt.X + MARKER_OFFSET,
                                startPt.Y - MARKER_OFFSET, 0.0);
            dp.engine.Text(angleStr, pos, out double _, out double _, SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
        }

        bool IsClickAndDrag
        {
            get {
                // A nonzero start point while still in PT1 means a press was made and the line is
                // being dragged.
                return _state == STATE.ORTHO_LINE_PICK_PT1 && !_startPt.IsZero();
            }
        }

        public void SetNextOp(EditOp nextOp)
        {
            _nextEditOp = nextOp;
        }

        public void ResetState()
        {
            _state = STATE.NO_ANCHOR;
        }

        #endregion

    }
}
