/*
 * Lets the user drag a line between two points and sends the line's length to the UI as a
 * scale-dialog request. The helper primitive is set up to draw a red annotation line. The first
 * mouse move shows a one-time tooltip. A press records an undo step on the first click and starts
 * the drag. Moves update the line through the shared common handling. The release sends the
 * distance, ends the op and resets the state. While the keyboard state is active, all mouse input
 * is ignored.
 */
using System;
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
    [Serializable]
    public class ScaleOp : EditOp
    {
        /// <summary>
        /// NO_CLICK_YET covers the time before a valid press, and DRAGGING covers the time from
        /// that press to the release.
        /// </summary>
        private enum STATE
        {
            NO_CLICK_YET = 0,
            DRAGGING
        }

        #region Fields

        STATE _state;
        /// <summary>
        /// Ensures the first-move tooltip is shown only once; nothing here sets it back to true.
        /// </summary>
        bool _showTooltip;

        #endregion

        #region Constructors

        public ScaleOp(WorkspaceController wc) : base(SKT_OP_ID.OP_SCALE, wc)
        {
            _state = STATE.NO_CLICK_YET;
            _prim = new InitDoodad(_wc.GetDoc());
            // The handler always reports false, so the drag line is not treated as
            // ortho-constrained.
            _prim.IsOrthoConstrainEvent += IsOrthoConstrainEvent;

            _ptStart = PointD.Origin;
            _ptCurr = PointD.Origin;

            SetDefaultCursor();

            var p = new List<object> { SysCore.STDCOLOR_RED };
            ((InitDoodad)_prim).Setup(_wc.GetView().LevelID, TypeID.AnnoLineNew, p);
            _showTooltip = true;
        }
        #endregion Constructors

        static bool IsOrthoConstrainEvent()
        {
            return false;
        }

        #region EditOp Overrides

        public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if(KeyboardState == KEYBOARD_STATE.KB_ACTIVE)  return EDIT_OP_RET.OPR_SUCCESS;

            // The state returns to NO_CLICK_YET after each release, so each new measurement
            // records its own undo step.
            if(_state == STATE.NO_CLICK_YET)
            {
                _wc.AddUndo();
            }
            _ptStart = info.GetCursorPos(usePtAs);
            _prim.BeginDrag(_wc.GetView(),ref _ptStart);

            // If the primitive rejects the drag start, the op ends at once with OPR_DONE and the
            // state stays NO_CLICK_YET.
            if(((InitDoodad)_prim).LastDragValid())
            {
                SetDragStarted(true);
                _state = STATE.DRAGGING;
                ShowToolTip(RC.GetStr("SET_SCALE_OP_SECOND"), 5000);                
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            return EDIT_OP_RET.OPR_DONE;
        }

        public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if(KeyboardState == KEYBOARD_STATE.KB_ACTIVE) return EDIT_OP_RET.OPR_SUCCESS;
            if(_showTooltip && _state == STATE.NO_CLICK_YET)
            {
                ShowToolTip(RC.GetStr("SET_SCALE_OP_FIRST"), 5000);
                _showTooltip = false;
                _wc.SendUINotification(UINotification.PAINT);
            }
            if(_state == STATE.DRAGGING)
            {
                return CommonMouseMove(info, usePtAs);
            }
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if(KeyboardState == KEYBOARD_STATE.KB_ACTIVE)  return EDIT_OP_RET.OPR_SUCCESS;

            var dp = info.GetCursorPos(usePtAs);
            // A release with no recorded press starts the drag at the release point itself, so the
            // reported distance is 0.
            if(!_lButtonDownFired)
            {
                _ptStart = dp;
                _prim.BeginDrag(_wc.GetView(),ref _ptStart);
            }
            // The distance is measured in the plane from the press point. Example: a press at
            // (0,0) and a release at (300,400) give 500.
            double d = dp.Distance2D(_ptStart);
            _wc.SendUINotification(UINotification.SCALE_DLG, d);
            CommonLButtonUp(info, usePtAs);
            _state = STATE.NO_CLICK_YET;
            return EDIT_OP_RET.OPR_DONE;
        }

        public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            // Returns not-handled so the caller processes every key itself.
            return EDIT_OP_RET.OPR_NOT_HANDLED;
        }

        public override EDIT_OP_RET HandleSpecialKeyUpMessages(UIInfo info, MESSAGE_ID msg)
        {
            return EDIT_OP_RET.OPR_NOT_HANDLED;
        }

        public override void Finish()
        {
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        public override EDIT_OP_RET Paint(UIInfo info)
        {
            // Nothing is drawn while the cursor is outside the client area.
            if(!info.MouseInsideClient) return EDIT_OP_RET.OPR_SUCCESS;
            if(IsDragStarted() && _prim != null)
            {
                var dp = new DisplayParams(DisplayParams.DISP_FLAGS.PASTE_DRAG, _wc.GetView(), _wc.Engine);
                _prim.DisplayDrag(dp);
                _prim.DisplayMeasurements(dp);
            }
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override EDIT_OP_RET SetPointer(UIInfo info)
        {
            SetDefaultCursor();
            return base.SetPointer(info);
        }

        #endregion

    }
}
