/*
 * Interactive zoom operation for the workspace view, driven by mouse, timer and key messages from
 * the controller. A left press starts timer 0x971 and a rubber-band rectangle. Releasing after a
 * large enough drag zooms to that rectangle, with the zoom clamped. A smaller drag counts as a
 * click and zooms about the point, or zooms to extents in ZOOM_EXT mode. Holding the button still
 * until the timer fires cancels the rectangle and sends repeated zoom messages instead. The mode
 * cycles through ToggleMode, and holding the zoom-out key temporarily switches ZOOM_IN to
 * ZOOM_OUT.
 */
using System;
using System.Collections.Generic;

using Sketch.Busi;
using Sketch.Sys;
using Sketch.CoreInterface;
using Sketch.Interface;

namespace Sketch.UI.Logic
{
    #region class ZoomOp

    [Serializable]
    public class ZoomOp : EditOp
    {
        /// <summary>
        /// Set on a left press and cleared on release or when the auto-repeat timer fires. Paint
        /// draws the rectangle, and release zooms to it, only while this flag is set.
        /// </summary>
        private bool _focusRectActive;

        private enum ZOOM_MODE { ZOOM_IN, ZOOM_OUT, ZOOM_EXT };
        private ZOOM_MODE _zoomMode;

        /// <summary>
        /// Starts in ZOOM_IN or ZOOM_OUT; ZOOM_EXT is reached only through ToggleMode.
        /// </summary>
        public ZoomOp(WorkspaceController wc, bool zoomIn)
            : base(SKT_OP_ID.OP_ZOOM, wc)
        {
            _zoomMode = zoomIn ? ZOOM_MODE.ZOOM_IN : ZOOM_MODE.ZOOM_OUT;
        }

        public override UiCore.EDIT_OP_RET Paint(UIInfo info)
        {
            if (_focusRectActive)
            {
                PointD pos = info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NON_SNAPPING);
                DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine); // view_only
                DrawRect(dp, pos);
            }
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Timer 0x971 starts with the value 1000 before the rectangle opens, so holding the button
        /// still until it fires switches to auto-repeat zooming in Timer.
        /// </summary>
        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE useType)
        {
            PointD pos = info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NON_SNAPPING);
            _wc.SendUINotification(UINotification.START_TIMER, new List<object>{0x971, 1000});
            StartRect(pos);
            _focusRectActive = true;
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE useType)
        {
            // Release processes the rectangle only when info reports the left button down;
            // otherwise it just clears the flag at the end.
            if(info.IsLButtonDown())
            {
                _wc.SendUINotification(UINotification.STOP_TIMER, 0x971);
                
                if (_focusRectActive)
                {
                    PointD pos = info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NON_SNAPPING);
                    Rect window = EndRect(pos);
                    _focusRectActive = false;
                    
                    // See if the box we just drew is a valid zoom region; 
                    // it must be at least 10x10 pixels on screen.
                    PointD topLeft = window.GetTopLeft();
                    PointD bottomRight = window.GetBottomRight();
                    PointD converted_tl = _wc.Engine.Project(topLeft);
                    PointD converted_br = _wc.Engine.Project(bottomRight);
                    Rect origWindowCoords = new Rect(converted_tl, converted_br);
                    // Either projected side over 10 qualifies. A 40 by 5 drag zooms to the region,
                    // while an 8 by 8 drag is treated as a click.
                    if (origWindowCoords.Width > 10 || origWindowCoords.Height > 10)
                    {
                        PointD bottomLeft = window.GetBottomLeft();
                        PointD topRight = window.GetTopRight();
                        BoundingCube zoomBox = new BoundingCube(bottomLeft, topRight);
                        _wc.GetView().ZoomTo(ref zoomBox, false, true);
                        // After ZoomTo, the zoom is clamped to at least 0.25/16 = 0.015625 and at
                        // most 32 before the scroll bars update. Only a region zoom returns
                        // OPR_DONE.
                        if (_wc.GetView().GetZoom() < (0.25 / 16))
                        {
                            _wc.GetView().SetZoom(0.25 / 16);
                        }
                        else if (_wc.GetView().GetZoom() > (32))
                        {
                            _wc.GetView().SetZoom(32);
                        }
                        _wc.DoUpdateScrollBars();
                        return UiCore.EDIT_OP_RET.OPR_DONE;
                    }
                    else
                    {
                        // This was treated as a single mouse click, so set the region to be zoomed about
                        // this point, but scaled 1/ZOOM_NUMERATOR/ZOOM_DENOMINATOR
                        // For this case, the window coordinates are all that we need
                        PointD pCenter = info.PosWin;
                        // A click zooms in or out about the window point with step 6. In ZOOM_EXT
                        // it zooms to extents, and ToggleMode moves the op on to ZOOM_IN.
                        if (_zoomMode == ZOOM_MODE.ZOOM_IN)
                            _wc.ZoomToWinPoint(true, pCenter, 6);
                        else if (_zoomMode == ZOOM_MODE.ZOOM_OUT)
                            _wc.ZoomToWinPoint(false, pCenter, 6);
                        else //ZOOM EXT
                        {
                            _wc.SendSketchMessage(MESSAGE_ID.SKE_ZOOM_EXTENTS);
                            ToggleMode();
                        }
                        return UiCore.EDIT_OP_RET.OPR_SUCCESS;
                    }
                }
            }
            // Reached when the button is not reported down or the timer has already cancelled the
            // rectangle, so no zoom happens here.
            _focusRectActive = false;
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE useType)
        {
            // Moving with the button held stops the pending timer, so a drag becomes a rectangle
            // zoom instead of auto-repeat, and sets cursor 145.
            if (info.IsLButtonDown() && _focusRectActive)
            {
                // stop timer timed out, timer timed out.
                _wc.SendUINotification(UINotification.STOP_TIMER, 0x971);
                _cursorID = 145;
            }
            else
            {
                // Outside a drag, only ZOOM_IN mode asks for a repaint on each move.
                if (_zoomMode == ZOOM_MODE.ZOOM_IN)
                    _wc.SendUINotification(UINotification.INVALIDATE_ONLY);
            }
            // While the rectangle is active every move invalidates, so Paint redraws it from the
            // start point to the current cursor.
            if (_focusRectActive)
            {
                _wc.SendUINotification(UINotification.INVALIDATE_ONLY);
            }
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET SetPointer(UIInfo info)
        {
            // Uses the same cursor for each mode as ToggleMode: 101 for ZOOM_OUT, 146 for ZOOM_EXT
            // and 147 for ZOOM_IN.
            if (_zoomMode == ZOOM_MODE.ZOOM_OUT)
                _cursorID = 101;
            else if (_zoomMode == ZOOM_MODE.ZOOM_EXT)
                _cursorID = 146;
            else
                _cursorID = 147;

            _wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// When timer 0x971 fires, the rectangle is dropped, one zoom message is sent and the timer
        /// restarts with 150, so zooming repeats while the timer keeps firing. ZOOM_EXT falls into
        /// the zoom-out branch.
        /// </summary>
        public override UiCore.EDIT_OP_RET Timer(ushort id)
        {
            if (id == 0x0971)
            {
                _focusRectActive = false;

                if (_zoomMode == ZOOM_MODE.ZOOM_IN)
                    _wc.SendSketchMessage(MESSAGE_ID.SKE_ZOOM_IN);
                else
                    _wc.SendSketchMessage(MESSAGE_ID.SKE_ZOOM_OUT);
                    
                _wc.SendUINotification(UINotification.STOP_TIMER, 0x971);
                _wc.SendUINotification(UINotification.START_TIMER, new List<object>{ 0x971, 150 });
                
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }
            return UiCore.EDIT_OP_RET.OPR_NOT_HANDLED;
        }
        
        public override UiCore.EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            // Pressing the zoom-out key switches ZOOM_IN to ZOOM_OUT unless a rectangle drag is
            // under way with the button down. The matching key-up switches it back.
            bool lButtonDown = ((info.MouseButtons & MButtonStates.LEFT) != 0);
            switch (msg)
            {
                case MESSAGE_ID.SKE_ZOOM_OUT:
                    if (_zoomMode == ZOOM_MODE.ZOOM_IN)
                    {
                        if (!lButtonDown || !_focusRectActive)
                        {
                            _zoomMode = ZOOM_MODE.ZOOM_OUT;
                            _cursorID = 101;
                            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
                        }
                    }
                    break;
                // KEYDNZOOMEXTOBJ cycles the mode only while the left button is up; otherwise it
                // goes to the base handler like any unmatched message.
                case MESSAGE_ID.KEYDNZOOMEXTOBJ:
                    {
                        if (!lButtonDown)
                        {
                            ToggleMode();
                            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
                        }
                    }
                    break;
                default:
                    break;
            }
            return base.HandleSpecialKeyDownMessages(info, msg);
        }

        public override UiCore.EDIT_OP_RET HandleSpecialKeyUpMessages(UIInfo info, MESSAGE_ID msg)
        {
            bool lButtonDown;

            switch (msg)
            {
                // Releasing the zoom-out key restores ZOOM_IN, with the same drag guard as
                // key-down. A ZOOM_OUT reached through ToggleMode is also reset here.
                case MESSAGE_ID.SKE_ZOOM_OUT:                    
                    lButtonDown = ((info.MouseButtons & MButtonStates.LEFT) != 0);
                    if (_zoomMode == ZOOM_MODE.ZOOM_OUT)
                    {
                        if (!lButtonDown || !_focusRectActive)
                        {
                            _zoomMode = ZOOM_MODE.ZOOM_IN;
                            _cursorID = 147;
                            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
                        }
                    }
                    break;
                default:
                    break;
            }
            return base.HandleSpecialKeyUpMessages(info, msg);
        }

        public override void Finish()
        {
            _wc.SendUINotification(UINotification.INVALIDATE_GRID);
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        /// <summary>
        /// Cycles ZOOM_IN to ZOOM_OUT to ZOOM_EXT and back to ZOOM_IN, pairing each mode with the
        /// cursor SetPointer uses, then repaints and sends the new cursor.
        /// </summary>
        public void ToggleMode()
        {
            if (_zoomMode == ZOOM_MODE.ZOOM_IN)
            {
                _zoomMode = ZOOM_MODE.ZOOM_OUT;
                _cursorID = 101;
            }
            else if (_zoomMode == ZOOM_MODE.ZOOM_OUT)
            {
                _zoomMode = ZOOM_MODE.ZOOM_EXT;
                _cursorID = 146;
            }
            else
            {
                _zoomMode = ZOOM_MODE.ZOOM_IN;
                _cursorID = 147;
            }
            _wc.SendUINotification(UINotification.INVALIDATE);
            _wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
        }
    }

    #endregion class ZoomOp
}
