/*
 * Applies a stored fill color to an annotation picked at the point where the mouse button is
 * released. LButtonUp hit-tests against TextPanier and SplineOutline objects. It recolors the
 * first candidate only if it is a TextPanier. In copy mode the op stays active for more clicks;
 * otherwise it reports done, and Finish requests a repaint.
 */
using System;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    [Serializable]
    public class FillColorOp : EditOp
    {
        /// <summary>
        /// Passed unchanged to SetFillColor on each matching hit.
        /// </summary>
        private readonly int _fillColor;

        public FillColorOp(WorkspaceController wc, int fillColor) : base(SKT_OP_ID.OP_FILL_COLOR, wc)
        {
            _fillColor = fillColor;
        }

        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE dummy2)
        {
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE useType)
        {
            UnProjectData data = ConvertPoint(info, useType);
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            TypeIDs tIds = new TypeIDs(new[] { TypeID.TextPanier, TypeID.SplineOutline });
            _wc.SelectPrim.Select(dp, ref data, tIds);

            Base b = _wc.SelectPrim.GetFirstCandidate();
            // SplineOutline hits can be the first candidate but are left unchanged; the cast
            // relies on TextPanier objects being AnnoRectNew.
            if (b != null && b.IsA(TypeID.TextPanier))
            {
                // Undo is recorded before the color is changed, so the previous color can be
                // restored.
                _wc.AddUndo();
                ((AnnoRectNew) b).SetFillColor(_fillColor);
                _wc.IHost.SetChanged();
            }

            if(_wc.IsCopyMode)
            {
                _wc.SendUINotification(UINotification.INVALIDATE);
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }

            return UiCore.EDIT_OP_RET.OPR_DONE;
        }

        public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override void Finish()
        {
            _wc.SendUINotification(UINotification.INVALIDATE);
        }
    }
}
