/*
 * Pans the view by dragging. A press records the window point and the world position of the window
 * origin. Each move with the button down, and the release, shifts the projection's top-left by the
 * world-space equivalent of the window offset since the press. Release ends the op and requests
 * the next one unless copy mode is on; Escape does the same.
 */
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    using System;
    using Object = UiCore.EDIT_OP_RET;
    
    [Serializable()]
    public class HandOp : EditOp
    {
        public HandOp(WorkspaceController wc) :
            base(SKT_OP_ID.OP_HAND, wc)
        {
            _cursorID = 111;
            _startTopLeft = PointD.Origin;
        }

        public override Object LButtonDown(UIInfo info, UiCore.PT_USE_TYPE dummy)
        {
            _handStart = info.PosWin;
            _startTopLeft = _wc.Engine.UnProject(PointD.Origin);
            return Object.OPR_SUCCESS;
        }

        public override Object LButtonUp(UIInfo info, UiCore.PT_USE_TYPE dummy)
        {
            if (info.IsLButtonDown())
            {
                DragTo(info.PosWin);
            }

            // Outside copy mode the op ends with OPR_NEXTOP added, so the result carries both
            // flags.
            return _wc.IsCopyMode ? Object.OPR_SUCCESS : (Object.OPR_DONE | UiCore.EDIT_OP_RET.OPR_NEXTOP);
        }

        public override Object MouseMove(UIInfo info, UiCore.PT_USE_TYPE dummy)
        {
            if (info.IsLButtonDown())
            {
                DragTo(info.PosWin);
            }
            return Object.OPR_SUCCESS;
        }

        public override Object HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            if (msg == MESSAGE_ID.SKE_ESCAPE)
            {
                return Object.OPR_DONE | UiCore.EDIT_OP_RET.OPR_NEXTOP;
            }
            return base.HandleSpecialKeyDownMessages(info, msg);
        }

        public override void Finish()
        {
        }

        /// <summary>
        /// Unprojecting the window offset and subtracting the unprojected origin gives a
        /// world-space delta that is independent of the current pan. If the origin unprojects to
        /// (100,200) and the offset to (110,195), the delta is (10,-5), which is added to the
        /// top-left recorded at the press. SetProjTopLeft takes Y before X.
        /// </summary>
        private void DragTo(PointD point)
        {
            PointD windowOffset = PointD.VectorXY(point, _handStart);
            PointD pan = _wc.Engine.UnProject(PointD.Origin);
            PointD handOffset = _wc.Engine.UnProject(windowOffset) - pan;
            PointD newTopLeft = _startTopLeft + handOffset;

            _wc.GetView().SetProjTopLeft(newTopLeft.Y, newTopLeft.X);
            _wc.SendUINotification(UINotification.INVALIDATE_GRID);
            _wc.SendUINotification(UINotification.INVALIDATE);

            _wc.DoUpdateScrollBars();
        }

        public void SetNextOp(EditOp nextOp)
        {
            _nextEditOp = nextOp;
        }

        public override bool IsImmutableOp()
        {
            return true;
        }

        private PointD _handStart;
        private PointD _startTopLeft;
    }
}
