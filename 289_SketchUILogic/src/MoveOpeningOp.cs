/*
 * Drags a wall opening through a MoveWallOpening primitive held in _prim, which the constructor
 * binds to the opening behind the edit handle. LButtonDown chooses the kind of move from the
 * handle ID, records undo and takes measurements, then passes the click to the shared EditOp
 * handling. In copy mode it instead copies the selection and hands control to a PasteOp. In 3D
 * views CreateEditPlane runs first, so the cursor is projected onto the opening's own plane.
 * LButtonUp runs a fixed chain of level and document updates and then selects the moved opening
 * again.
 */
using System;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
    [Serializable]
    public class MoveOpeningOp : EditOp
    {
        #region Constructors and Destructor

        /// <summary>
        /// Captured at construction so LButtonUp can select the opening again after clearing
        /// selections; stays null when no handle is passed.
        /// </summary>
        private readonly WallOpening _pOpening;

        public MoveOpeningOp(IWorkspaceController wc, EditHandle pHandle)
            : base(SKT_OP_ID.OP_MOVE_WALL_OPENING, wc)
        {
            // Created before any handle check, so _prim is set even when no opening gets bound to
            // it.
            _prim = new MoveWallOpening(_wc.GetDoc());

            if (pHandle is object && pHandle.ObjPtr.IsA(TypeID.WallOpening))
            {
                ((MoveWallOpening)_prim).SetMoveOpening((WallOpening)pHandle.ObjPtr);
            }
            _edHandle = pHandle;
            if (pHandle is object)
            {
                _pOpening = (WallOpening)pHandle.ObjPtr;
            }
        }

        /// <summary>
        /// Starts from a plane through the clicked point, or through the handle hot spot when the
        /// ray misses the object. For an opening it then switches to the plane of the opening's
        /// centre polygon. It also records which side of the first overlapping wall faces the
        /// camera.
        /// </summary>
        private void CreateEditPlane(in UnProjectData ptData)
        {
            var dp = new DisplayParams(0u, _wc.GetView(), _wc.Engine);

            var clickPoint = PointD.Origin;
            // A CameraSelect result of 0 is treated as a miss, so the hot spot becomes the plane
            // anchor.
            if (_edHandle is object && _edHandle.ObjPtr is object && _edHandle.ObjPtr.CameraSelect(dp, ptData.NearPt, ptData.FarPt,
                                       out clickPoint, out var _) == 0)
            {
                clickPoint = _edHandle.HotSpot;
            }
            // Plane with a normal along -Z, built from the height of the anchor point.
            _mouseProjection.PlaneEquation = new PlaneEq(0, 0, -1, clickPoint.Z);
            _mouseProjection.PlaneEquationPt = clickPoint;
            _mouseProjection.ProjType = MouseProjection.ProjTypes.PlaneEquation;
            if (_edHandle is object && _edHandle.ObjPtr is object && _edHandle.ObjPtr.IsA(TypeID.WallOpening))
            {
                var op = (WallOpening)_edHandle.ObjPtr;
                var cp = op.GetCenterPoly();
                // Only the equation is replaced; PlaneEquationPt keeps the anchor point found
                // above.
                _mouseProjection.PlaneEquation = cp.CalcPlaneEquation();

                // Both branches below break, so only the first overlapping object that is a Wall
                // is examined.
                foreach (var dimWall in op.GetAllOverlapingWalls())
                {
                    if (((Base)dimWall).IsA(TypeID.Wall))
                    {
                        var wall = (Wall)dimWall;

                        var innerSurface = wall.GetSurface(0);
                        var outerSurface = wall.GetSurface(1);

                        // Both calls overwrite clickPoint; only the distances d1 and d2 are used
                        // afterwards.
                        innerSurface.CameraSelect(dp, ptData.NearPt, ptData.FarPt,
                                                     out clickPoint, out var d1);
                        outerSurface.CameraSelect(dp, ptData.NearPt, ptData.FarPt,
                                                     out clickPoint, out var d2);

                        ((MoveWallOpening)_prim).ClosestWallSide3D = 0;
                        // Side 1 is chosen only when d2 is below d1 under the 1e-06 tolerance. For
                        // example, d1 = 5.0 and d2 = 4.2 gives side 1, while equal distances keep
                        // side 0.
                        if (SktMathExt.LT(d2, d1, 1e-06))
                        {

                            //just need to know if the inner or outer side is facing the camera
                            ((MoveWallOpening)_prim).ClosestWallSide3D = 1;
                            break;
                        }
                        break;
                    }
                }
            }
        }
        #endregion Constructors and Destructor

        #region Methods: Public

        public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            // While keyboard input is active, the click is swallowed and nothing changes.
            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            if (_wc.ViewIs3D)
            {
                // A non-snapping point is used so the plane follows the real cursor ray.
                var cc = ConvertPoint(info, PT_USE_TYPE.PT_NON_SNAPPING);
                CreateEditPlane(cc);
            }
            if (_edHandle is object)
            {
                if (_edHandle.ID == (int)SEHID.EHID_ALLMOVE)
                {
                    // The copy is anchored at the hot spot and the selection is cleared. The
                    // chained PasteOp is set up as a temporary-clipboard paste, and DONE|NEXTOP
                    // passes control to it. No undo is recorded on this path.
                    if (_wc.IsCopyMode)
                    {
                        var sktID = _edHandle.ObjPtr.ID;

                        var hotSpot = _edHandle.HotSpot;

                        var copyOp =
                            new Busi.Copy(_wc.GetDoc(), _wc.GetView().LevelID, _wc.GetSelections(), sktID, _wc.GetView());

                        _wc.ClearSelections();

                        copyOp.DoCopy(hotSpot);

                        _nextEditOp = new PasteOp(_wc, EDIT_MODE.EM_COPY, false, false, false);
                        ((PasteOp)_nextEditOp).SetPasteDoc((int)MESSAGE_ID.IDC_FILE_PASTE, 0);
                        ((PasteOp)_nextEditOp).IsClipboardPaste = true;
                        ((PasteOp)_nextEditOp).SetTempClipboard(true);

                        return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_NEXTOP;
                    }
                    ((MoveWallOpening)_prim).SetupAllMove(MOVE_TYPES.MOVE_TYPE_ALL);
                }

                else if (_edHandle.ID == (int)SEHID.EHID_ALLMOVE2)
                {
                    ((MoveWallOpening)_prim).SetupAllMove(MOVE_TYPES.MOVE_TYPE_ALL_ELEV);
                }

                else
                {
                    // Any handle other than the two whole-move handles drags one end, starting
                    // from its hot spot.
                    var hotSpot = _edHandle.HotSpot;
                    ((MoveWallOpening)_prim).SetupEndMove(hotSpot);
                }

                // The undo snapshot is taken after the move type is set up but before any drag
                // changes the opening.
                _wc.AddUndo();

                ((MoveWallOpening)_prim).GetMeasurements(_wc.ViewIs3D);

                return CommonLButtonDown(info, usePtAs);
            }
            // Without a handle there is nothing to move, so the op ends and the event is left
            // over.
            return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_LEFTOVER;
        }

        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            // Common handling runs first; the updates below then act on the moved geometry.
            var ret = CommonLButtonUp(info, usePtAs);

            var level = _wc.GetCurrentLevel();

            // Wall coalescing and surface updates on the current level come before the
            // document-wide processors.
            level.CoalesceWalls();

            level.UpdateSurfaces();

            var doc = level.Document;

            var umpProcessor = new UpdateAlgorithmProcessor();
            umpProcessor.Process(doc);

            // Only the moved opening's group, when it has one, is passed to the grouping
            // processor; otherwise the set is empty.
            var groups = new SktIDs();
            if (_edHandle is object && _edHandle.ObjPtr is object)
            {
                if (_edHandle.ObjPtr.IsA(TypeID.WallOpening))
                {
                    var g = ((WallOpening)_edHandle.ObjPtr).GetGroup();
                    if (g is object)
                    {
                        groups.Add(g.ID);
                    }
                }
            }
            var ugProcessor = new UpdateGroupingProcessor(groups);
            ugProcessor.Process(doc);

            doc.UpdateFlooring();
            var doc2 = _wc.GetDoc();
            var uwsProcesser = new UpdateWallSurfacesProcessor(true);
            uwsProcesser.Process(doc2);

            // Sketch state is pushed to the host UI only after the wall surfaces have been
            // updated.
            doc2.Host.UIExchangeFromSketch();

            // With a handle, the selection is reduced to the moved opening and no INVALIDATE is
            // sent here. Without one, the view is invalidated and the common result is returned.
            if (_edHandle is object)
            {
                _wc.ClearSelections(true);
                _wc.GetSelections().Clear();
                _wc.AddSelection(_pOpening);
                return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_LEFTOVER;

            }

            _wc.SendUINotification(UINotification.INVALIDATE);
            return ret;
        }

        public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            // The current modifier keys are passed to the primitive before each move so its
            // constraints see them.
            if (_prim is MoveWallOpening mwo)
            {
                mwo.ShiftIsDown = _shiftKeyDown;
                mwo.ArrowKeyIsDown = _arrowKeyDown;
            }
            return CommonMouseMove(info, usePtAs);
        }

        public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            // Flip messages are handled only outside shift mode and copy mode; other messages fall
            // through to the base class.
            if (!_wc.IsShiftMode && !_wc.IsCopyMode)
            {
                switch (msg)
                {
                    case MESSAGE_ID.SKE_FLIP_HORIZ:
                    case MESSAGE_ID.IDM_TRANSFORM_FLIP_H_SCREEN:
                        {
                            FlipVertical();
                            return EDIT_OP_RET.OPR_SUCCESS;
                        }
                    case MESSAGE_ID.SKE_FLIP_VERT:
                    case MESSAGE_ID.IDM_TRANSFORM_FLIP_V_SCREEN:
                        {
                            FlipHorizontal();
                            return EDIT_OP_RET.OPR_SUCCESS;
                        }
                }
            }
            return base.HandleSpecialKeyDownMessages(info, msg);
        }

        public override void DisplayMeasurements(DisplayParams dp)
        {
            // Measurements are drawn only while the primitive says they should be shown.
            if (_prim is object && ((MoveWallOpening)_prim).ShouldDisplayMeasurements())
            {
                ((MoveWallOpening)_prim).GetCurrMeasurements3d().Display(dp);
            }
        }

        public EDIT_OP_RET FlipHorizontal()
        {
            // Without a handle, each selected object is cast to WallOpening and flipped directly.
            // With a handle, the flip goes through the primitive and a repaint is requested.
            // Either way the result is OPR_DONE.
            if (_edHandle is null)
            {
                foreach (var sel in _wc.GetSelections())
                {
                    ((WallOpening)sel.SktObject).FlipHorizontal();
                }
            }
            else
            {
                ((MoveWallOpening)_prim).FlipHorizontal();
                _wc.SendUINotification(UINotification.PAINT);
            }
            return EDIT_OP_RET.OPR_DONE;
        }
        public EDIT_OP_RET FlipVertical()
        {
            // Mirrors FlipHorizontal, with the same handle and selection rules.
            if (_edHandle is null)
            {
                foreach (var sel in _wc.GetSelections())
                {
                    ((WallOpening)sel.SktObject).FlipVertical();
                }
            }
            else
            {
                ((MoveWallOpening)_prim).FlipVertical();
                _wc.SendUINotification(UINotification.PAINT);
            }
            return EDIT_OP_RET.OPR_DONE;
        }

        public override void Finish()
        {
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        public override bool NeedsResetOnLevelChange()
        {
            // The op is reset whenever the active level changes.
            return true;
        }

        #endregion Methods: Public
    }
}
