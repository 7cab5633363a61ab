/*
 * Lets the user toggle a "marked replace" flag on inspection objects under the cursor. The
 * constructor collects the roof wireframe groups, exterior surfaces, material shapes, sectors and
 * wall openings once. Paint does the hit-testing and highlighting and stores the hovered object;
 * mouse moves only request repaints. A button release then toggles the stored object and records
 * the change on the current level.
 */
using System;
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.Interface;
using static Sketch.UI.Logic.UiCore;
using Sketch.Busi.Data;

namespace Sketch.UI.Logic
{
    [Serializable]
    public class MarkFaceOp : EditOp
    {
        /// <summary>
        /// Set by Paint, not by mouse moves, so LButtonUp acts on whatever the last repaint found
        /// under the cursor.
        /// </summary>
        private ICanMarkReplace _hoverObj;
        private ICanMarkReplace _prevHoverObj;
        private RoofWireFrameGroups _rwfgs;
        private ExteriorSurfaces _extSurfs;
        private MaterialShapes _matShapes;
        private Sectors _sectors;
        private WallOpenings _openings;

        /// <summary>
        /// The candidate objects are gathered once here; objects added later are not hit-tested by
        /// this op.
        /// </summary>
        public MarkFaceOp(IWorkspaceController wc) : base(SKT_OP_ID.OP_MARK_FACE, wc)
        {
            GetObjectsForInspectionTransform(out IEnumerable<RoofWireFrameGroup> rwfgsEnumerable,
                                                out IEnumerable<ExteriorSurface> extSurfsEnumerable,
                                                out IEnumerable<MaterialShape> matShapeEnumerable,
                                                out IEnumerable<Sector> sectorsEnumerable,
                                                out IEnumerable<WallOpening> openingsEnumerable);

            _rwfgs = new RoofWireFrameGroups(rwfgsEnumerable);
            _extSurfs = new ExteriorSurfaces(extSurfsEnumerable);
            _matShapes = new MaterialShapes(matShapeEnumerable);
            _sectors = new Sectors(sectorsEnumerable);
            _openings = new WallOpenings(openingsEnumerable);
        }

        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Clicks on objects that don't allow marking are ignored.
        /// </summary>
        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (_hoverObj != null && _hoverObj.AllowMarkReplace)
            {
                // The new state is the opposite of the current mark and is also recorded as the
                // user's choice.
                _hoverObj.UserMarkedReplace = !_hoverObj.MarkedReplace;
                _hoverObj.MarkedReplace = _hoverObj.UserMarkedReplace;
                if(_hoverObj is RoofWireFace rwf)
                {
                    CheckThresholdAndNotifyImageInspection(rwf);
                }

                Level level = _wc.GetCurrentLevel();
                if (_hoverObj.MarkedReplace)
                {
                    level.AddToMarkedReplace(_hoverObj);
                }
                else
                {
                    level.RemoveFromMarkedReplace(_hoverObj);
                }
            }

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Requests a repaint, which performs the actual hover test.
        /// </summary>
        public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
        {
            _wc.SendUINotification(UINotification.PAINT);

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override ValidationErrorType GetCurrentValidationErrorType()
        {
            return ValidationErrorType.None;
        }

        public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            // Escape ends the op; other keys go to the base handling.
            if (msg == MESSAGE_ID.SKE_ESCAPE)
            {
                return EDIT_OP_RET.OPR_DONE;
            }
            return base.HandleSpecialKeyDownMessages(info, msg);
        }

        public override void Finish()
        {
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        /// <summary>
        /// Hit-tests the mouse position, manages the inspection draw cache and draws the hovered
        /// object's highlight.
        /// </summary>
        public override UiCore.EDIT_OP_RET Paint(UIInfo info)
        {
            if (info == null || !info.MouseInsideClient)
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            var mouse = info.GetCursorPos(PT_USE_TYPE.PT_NORMAL);
            // Hovered objects that don't implement ICanMarkReplace come back null and are treated
            // like empty space.
            _hoverObj = InspectionTransform(ref mouse, _rwfgs, _extSurfs, _matShapes, _sectors, _openings) as ICanMarkReplace;

            // We want to clear our cache when the roof changes, but not when we jump between normal previews for faces.
            if (_hoverObj == null ||
                (_hoverObj != _prevHoverObj &&
                !(_hoverObj is RoofWireFace rwf)))
            {
                // Moving between roof faces keeps the cached drawings, while any other change
                // clears the cache for both the old and the new object.
                if (_prevHoverObj != null)
                {
                    _wc.GetCurrentLevel().SetInspectionDrawCache(_prevHoverObj.ID, null);
                }

                if (_hoverObj != null)
                {
                    _wc.GetCurrentLevel().SetInspectionDrawCache(_hoverObj.ID, null);
                }

                _prevHoverObj = _hoverObj;
            }


            // Objects that can't be marked get no highlight.
            if (_hoverObj == null || !_hoverObj.AllowMarkReplace)
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }

            var view = _wc.GetView();

            var dp = new DisplayParams(0u, view, _wc.Engine);

            // Roof faces highlight just the hovered face; other objects highlight as a whole.
            var csmartID = Sketch.CoreEnumerations.SktFaceID.None;
            if (_hoverObj is RoofWireFace surf)
            {
                csmartID = surf.FaceID;
            }
            
            view.AddHighlightedObj(_hoverObj.ID, csmartID);

            // Without cached draw info the method returns before the highlight is cleared.
            var cslists = _hoverObj.GetInspectionDrawInfoCache(dp);
            if (cslists == null)
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }

            foreach (var cslist in cslists)
            {
                cslist.Draw(dp);
            }

            view.ClearHighlightedObjs();

            return EDIT_OP_RET.OPR_SUCCESS;
        }
    }
}
