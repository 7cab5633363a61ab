/*
 * Drives an interactive height edit of one object, picked through an edit handle, as a small state
 * machine fed by mouse events. The constructor builds a HeightChangePrim for the handle's object
 * and reaches StateInitalized only if the handle exists and the primitive reports a valid setup;
 * otherwise it sits in StateError. A left press records an undo point and starts the drag, moving
 * to StateDragging. Each move refreshes measurements and drags the primitive, and the release ends
 * the drag, reselects and redraws. Escape aborts the primitive and pops the undo only while
 * dragging.
 */
using System;
using Sketch.Busi;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    [Serializable]
    public class HeightChangeOp : EditOp
    {
        #region STATE_ENUM

        public enum StateMachine
        {
            StateNull = 0,
            StateError,        // event: on error
            StateInitalized,    // event: vhen enterd/initalized
            StateDragging,
        }

        #endregion

        #region DATA_MEMBER

        /// <summary>
        /// Set by the constructor and by BeginDragHelper; every mouse handler and Paint switch on
        /// it.
        /// </summary>
        public StateMachine CurrentState;

        /// <summary>
        /// Same object as the base _prim, held with its own type so height-specific calls reach it;
        /// it stays null when the handle was null.
        /// </summary>
        private HeightChangePrim _exPrim;
        #endregion

        #region INIT

        public HeightChangeOp(IWorkspaceController wc, EditHandle pHandle, UIInfo info)
            : base(SKT_OP_ID.OP_HEIGHT_CHANGE,wc)
        {
            _edHandle = pHandle;

            // With no handle no primitive is built, so the op stays in StateError and _exPrim
            // stays null.
            if (pHandle == null)
            {
                CurrentState = StateMachine.StateError;
                return;
            }

            _prim = _exPrim = new HeightChangePrim(_wc.GetDoc(), pHandle.ObjPtr);

            if (!_exPrim.IsValidSetup())
            {
                CurrentState = StateMachine.StateError;
                return;
            }

            CurrentState = StateMachine.StateInitalized;

            // The Z-axis projection line is loaded from the handle's hot spot only on the valid
            // path.
            DeriveProjectionData(out _mouseProjection, _wc, info, pHandle.HotSpot);
        }

        /// <summary>
        // initial projection display line
        /// </summary>
        public static void DeriveProjectionData(out MouseProjection mouseProj, IWorkspaceController wc,
            UIInfo info, PointD intersectionPoint)
        {
            // create the mouse projection
            // always give the line-draw-axix projection display to the mouse
            mouseProj = new MouseProjection();

            // With no UI info, a temporary one is built from the start point so the projection
            // line can still be loaded.
            if (info == null)
            {
                CreateTempUiInfoFromStartPoint(wc, intersectionPoint, out info);
            }

            mouseProj.LoadProjectionLineAxisZ(wc, info, intersectionPoint);

            mouseProj.DisplayFlag = true;
        }

        #endregion

        #region UI

        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            UpdateSpecialKeyPrimSubStates();

            switch (CurrentState)
            {
                case StateMachine.StateInitalized:

                    // The undo point is recorded before BeginDrag; if the drag fails, the entry
                    // stays, the state becomes StateError and the method falls through to
                    // OPR_DONE.
                    _wc.AddUndo();

                    var pSnapping = info.GetCursorPos(usePtAs);

                    if (!BeginDragHelper(ref pSnapping))
                        break;

                    return UiCore.EDIT_OP_RET.OPR_SUCCESS;

                // StateDragging, StateError and StateNull all report success here without acting.
                default:
                    return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }

            return UiCore.EDIT_OP_RET.OPR_DONE;
        }

        public override UiCore.EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            if (msg == MESSAGE_ID.SKE_ESCAPE)
            {
                // The undo entry is pushed just before the drag starts, so it is popped only when
                // a drag is under way.
                if (CurrentState == StateMachine.StateDragging)
                    _wc.PopUndo();
                _exPrim.Abort();

                return UiCore.EDIT_OP_RET.OPR_DONE;
            }

            return base.HandleSpecialKeyDownMessages(info, msg);
        }

        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            UpdateSpecialKeyPrimSubStates();

            switch (CurrentState)
            {
                case StateMachine.StateInitalized:
                    return UiCore.EDIT_OP_RET.OPR_SUCCESS;

                case StateMachine.StateDragging:

                    PointD pSnapping = info.GetCursorPos(usePtAs);

                    // The drag is committed at the release point, then the selection is refreshed
                    // and the view invalidated so the new height is drawn.
                    _exPrim.EndDrag(ref pSnapping);

                    ReSelectCurrent();

                    _wc.SendUINotification(UINotification.INVALIDATE);

                    return UiCore.EDIT_OP_RET.OPR_DONE;
            }

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            // record any special key change, then update the primitive
            UpdateSpecialKeyPrimSubStates();

            switch (CurrentState)
            {
                // Before a drag, moves do nothing but return success so the op stays active until
                // the button goes down.
                case StateMachine.StateInitalized:
                    
                    // don't return DONE here, it will never get to realy draging state!!!
                    break;

                case StateMachine.StateDragging:

                    PointD pSnapping = info.GetCursorPos(usePtAs);

                    // Measurements are refreshed before each DragTo, so the displayed values
                    // follow the drag.
                    _exPrim.GetMeasurements();
                    _exPrim.DragTo(ref pSnapping);

                    _wc.SendUINotification(UINotification.INVALIDATE);
                    break;

                // StateError and StateNull end the op on the first move.
                default:
                    return UiCore.EDIT_OP_RET.OPR_DONE;
            }

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override void Finish()
        {
            // Called when the op is finished; passes true to the primitive's roof wire-frame
            // rendering setting.
            _exPrim.RoofWireFrameRenderingSettings(true);
        }

        public override UiCore.EDIT_OP_RET Paint(UIInfo info)
        {
            // Measurements are drawn only while dragging; the mouse projection display is drawn in
            // every state.
            var dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

            switch (CurrentState)
            {
                case StateMachine.StateInitalized:
                    break;

                case StateMachine.StateDragging:
                    _exPrim.DisplayMeasurements(dp);
                    _measurements.Display(dp);
                    break;
            }

            MouseProjectionTypeCameraDisplay(dp);

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        #endregion

        /// <summary>
        /// Holding Shift turns snap points off. Each mouse handler calls this first, so the key
        /// state applies to that event.
        /// </summary>
        public void UpdateSpecialKeyPrimSubStates()
        {
            // set precise edit true/false on shift key down or up
            _exPrim.SetUseSnapPoints(!_shiftKeyDown);
        }

        #region EDIT_HANDLE_METHOD

        private bool BeginDragHelper(ref PointD pt)
        {
            // On success the measurements are taken and the op enters StateDragging; on failure it
            // enters StateError, so the next mouse move ends the op.
            if (_exPrim.BeginDrag(ref pt))
            {
                _exPrim.GetMeasurements();

                CurrentState = StateMachine.StateDragging;

                return true;
            }
            else
            {
                CurrentState = StateMachine.StateError;
            }

            return false;
        }

        #endregion
    }
}
