/*
 * Aligns an inspection image by direct mouse dragging, using one of four alignment primitives
 * built over the document, of which only pan and zoom are ever chosen here. Each button press
 * picks zoom in copy mode and pan otherwise. Begin, DragTo and End are then sent to that primitive
 * with unsnapped world positions. Finish saves the current level's image transform metadata
 * through the host, keyed by the current image texture id.
 */
using Sketch.Busi;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    public class ImageInspectionAlignmenManualOp : EditOp
    {
        private ImageInspectionAlignmentPanPrim _pan;
        private ImageInspectionAlignmentZoomPrim _zoom;
        private ImageInspectionAlignmentRotatePrim _rotate;
        private ImageInspectionAlignmentRotateRollPrim _roll;

        private ImageInspectionAlignmentBasePrim IIAPrim => _prim as ImageInspectionAlignmentBasePrim;

        public ImageInspectionAlignmenManualOp(IWorkspaceController wc)
            : base (SKT_OP_ID.OP_IMAGE_INSPECTION_ALIGNMENT_PAN,wc)
        {
            _pan = new ImageInspectionAlignmentPanPrim(wc.SktDoc);
            _zoom = new ImageInspectionAlignmentZoomPrim(wc.SktDoc);
            _rotate = new ImageInspectionAlignmentRotatePrim(wc.SktDoc);
            _roll = new ImageInspectionAlignmentRotateRollPrim(wc.SktDoc);
            // Pan is the starting primitive, so move or release events before any press go to it.
            _prim = _pan;
            SetDefaultCursor();
        }

        public override void Finish()
        {
            var level = _wc.GetCurrentLevel();
            var transform = level.GetImageTransformByCurrentGlobalImageId();

            // Save the image meta data
            var str = transform.GetImagemetadata();
            _wc.IHost.WriteImageMetaDataMapEntry(level.ImgInspGetCurrImgTextureId(), str);
        }

        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            // The choice is made again on every press, so switching copy mode between drags
            // changes the primitive.
            if (_wc.IsCopyMode)
            {
                _prim = _zoom; 
            }
            else 
            {
                _prim = _pan;
            }

            // An invalid primitive makes press, move and release return OPR_ERROR without calling
            // it.
            if (!IIAPrim.Valid)
            {
                return UiCore.EDIT_OP_RET.OPR_ERROR;
            }

            PointD pSnapping = info.PosWorldNoSnap;

            IIAPrim.Begin(pSnapping);
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            if (!IIAPrim.Valid)
            {
                return UiCore.EDIT_OP_RET.OPR_ERROR;
            }

            IIAPrim.End();
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            if (!IIAPrim.Valid)
            {
                return UiCore.EDIT_OP_RET.OPR_ERROR;
            }

            PointD pSnapping = info.PosWorldNoSnap;

            IIAPrim.DragTo(pSnapping);

            // A paint request follows every drag step so the image is redrawn at its new
            // alignment.
            _wc.SendUINotification(UINotification.PAINT);

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }
    }
}
