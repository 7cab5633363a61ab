/*
 * Drags part of a Sector or RefLine polygon through an edit handle. The constructor picks a drag
 * primitive by object type. LButtonDown takes an undo snapshot and starts the drag from a
 * model-space view ray, MouseMove continues it, and LButtonUp ends it. If ending the drag fails,
 * the snapshot is reverted and the operation ends. If validation fails, the operation returns
 * OPR_ERROR.
 */
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
    public class PolyEditOp : EditOp
    {
        /// <summary>
        /// Null when the factory found no matching primitive.
        /// </summary>
        private PolyEditPrim PolyEditPrim { get { return _prim as PolyEditPrim; } }

        protected Base _objPtr;
        protected EditHandle _editHandle;

        public PolyEditOp(IWorkspaceController wc, EditHandle editHandle, Base objPtr) :
            base(SKT_OP_ID.OP_POLY_EDIT, wc)
        {
            _editHandle = editHandle;
            _objPtr = objPtr;
            _prim = PolyEditPrimFactory(wc, editHandle, objPtr);
        }

        /// <summary>
        /// Sector is checked before RefLine; any other object type yields null.
        /// </summary>
        PolyEditPrim PolyEditPrimFactory(IWorkspaceController wc, EditHandle editHandle, Base objPtr)
        {
            if (objPtr is Sector)
                return new SectorPolyEditPrim(wc.SktDoc, editHandle);
            if (objPtr is RefLine)
                return new RefLinePolyEditPrim(wc.SktDoc, editHandle);
            return null;
        }

        public override EDIT_OP_RET Paint(UIInfo info)
        {
            base.Paint(info);
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            PolyEditPrim.Paint(dp);
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override void Finish() { } // nothing to do

        public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            // The snapshot is taken before the drag starts so a failed EndDrag can roll it back
            // with Undo(false).
            _wc.AddUndo();
            GetMousePosition(info);
            PolyEditPrim.BeginDrag(_wc.GetView(), GetViewRayInModel(info.PosWin));
            SetDragStarted(true);
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            EDIT_OP_RET ret = EDIT_OP_RET.OPR_SUCCESS;
            View view = _wc.GetView();
            PointD currPos = GetMousePosition(info);
            // Snapping is requested only when the point is used normally.
            if (!PolyEditPrim.EndDrag(view, info.PosWin, usePtAs == PT_USE_TYPE.PT_NORMAL))
            { _wc.Undo(false); return EDIT_OP_RET.OPR_DONE; }

            // Edit handles are reset only after a valid result; an invalid shape returns OPR_ERROR
            // and drag state is still cleared.
            if (PolyEditPrim.Validate())
            {
                _wc.ResetEditHandles();
                ret = EDIT_OP_RET.OPR_DONE;
            }
            else
                ret = EDIT_OP_RET.OPR_ERROR;

            SetDragStarted(false);
            return ret;
        }

        public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
        {
            _wc.ResetEditHandles();
            GetMousePosition(info);
            PolyEditPrim.DragTo(_wc.GetView(), GetViewRayInModel(info.PosWin), usePtAs == PT_USE_TYPE.PT_NORMAL);
            _wc.SendUINotification(UINotification.INVALIDATE);
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Always reads the cursor as a normal point; LButtonDown and MouseMove call it but discard
        /// the result.
        /// </summary>
        protected PointD GetMousePosition(UIInfo info)
        {
            PointD pos = info.GetCursorPos(PT_USE_TYPE.PT_NORMAL);
            return pos;
        }
    }
}
