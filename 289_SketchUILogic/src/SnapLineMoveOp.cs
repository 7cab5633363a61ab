/*
 * Provides an edit operation that drags a snap line. On button down it checks which of the line's
 * horizontal and vertical display segments lie within selection distance of the cursor, records an
 * undo step and starts a drag. Mouse moves and the button release then shift the line's position
 * along the grabbed axes. The release returns OPR_DONE to end the operation, and Finish requests a
 * redraw.
 */
using System;

using Sketch.Busi;
using Sketch.Sys;

using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
    [Serializable]
    public class SnapLineMoveOp : EditOp
    {
        public SnapLineMoveOp(IWorkspaceController pWkspace, SnapLine pSnapLine)
           : base(SKT_OP_ID.OP_SNAP_LINE_MOVE, pWkspace)
        {
            _pSnapLine = pSnapLine;
            _updateHLine = false;
            _updateVLine = false;
        }

        public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            var displayParams = new DisplayParams(0, _wc.GetView(), _wc.Engine);

            // The segments are computed for the current view so the distance test matches what is
            // on screen.
            _pSnapLine.GetDisplayLines(displayParams, out LineSeg hSnapLine, out LineSeg vSnapLine);

            var point = info.GetCursorPos(usePtAs);
            // A zero-length segment is not displayed, so it cannot be grabbed.
            if (!hSnapLine.IsZeroLength())
            {
                var distH = hSnapLine.DistanceXY(point);
                if (distH < displayParams.view.GetSelectionDistance())
                {
                    // Both flags can be set near the crossing point, and the drag then moves the
                    // line in X and Y together.
                    _updateHLine = true;
                }
            }
            if (!vSnapLine.IsZeroLength())
            {
                var distV = vSnapLine.DistanceXY(point);
                if (distV < displayParams.view.GetSelectionDistance())
                {
                    _updateVLine = true;
                }
            }

            // The undo step and the drag start happen even when neither segment was hit; the drag
            // then leaves the position unchanged.
            _wc.AddUndo();
            SetDragStarted(true);

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (IsDragStarted())
            {
                var point = info.GetCursorPos(usePtAs);
                // The release point is applied once more before the drag ends, so the final
                // position matches where the button came up.
                DragTo(point);
                SetDragStarted(false);
            }
            return EDIT_OP_RET.OPR_DONE;
        }

        public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (IsDragStarted())
            {
                var point = info.GetCursorPos(usePtAs);
                DragTo(point);
            }
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override void Finish()
        {
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        private void DragTo(PointD pt)
        {
            // A horizontal line moves only in Y and a vertical line only in X; Z is kept. From
            // (5,8,0) to cursor (12,3), both flags give (12,3,0) and only the horizontal flag
            // gives (5,3,0).
            var newPosition = _pSnapLine.Position;
            if (_updateHLine)
            {
                newPosition = new PointD(newPosition.X, pt.Y, newPosition.Z);
            }
            if (_updateVLine)
            {
                newPosition = new PointD(pt.X, newPosition.Y, newPosition.Z);
            }
            _pSnapLine.Position = newPosition;
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        public override bool NeedsResetOnLevelChange()
        {
            return true;
        }

        private readonly SnapLine _pSnapLine;
        private bool _updateHLine;
        private bool _updateVLine;
    }
}
