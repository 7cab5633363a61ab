/*
 * Drives an interactive move of a roof wall, either sideways along the wall's normal or
 * vertically, by forwarding mouse events to a RoofWallMovePrim. The constructor builds the
 * primitive and a mouse projection line from the edit handle's hot spot. The first mouse moves are
 * held back until the cursor leaves a small radius, and only then is the wall chosen for the move.
 * A button press records an undo point, and the button release commits the drag into the current
 * level, refreshes the document and ends the operation. Finish clears the view flag set on the
 * press and unsubscribes from the primitive's ortho event.
 */
using System;

using Sketch.Busi;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Data.Res;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
    /// <summary>
    /// Edit operation for dragging a roof wall; moveHeight selects a vertical move instead of a
    /// move along the wall normal.
    /// </summary>
    [Serializable]
    public class RoofWallMoveOp : EditOp
    {
        public RoofWallMoveOp(IWorkspaceController wksp, EditHandle edHandle, UIInfo info, bool moveHeight)
            : base(SKT_OP_ID.SKBOP_ROOF_WALL_MOVE, wksp)
        {
            // _firstMove stays true until DoFirstMove succeeds, so wall selection in the primitive
            // happens once per operation.
            _firstMove = true;
            _edHandle = edHandle;
            _prim = new RoofWallMovePrim(wksp.GetDoc(), moveHeight);
            // Subscribed here and removed in Finish; Abort does not remove it.
            _prim.IsOrthoConstrainEvent += IsOrthoConstrain;
                
            // _mouseProjection is only built when a handle exists; LButtonDown ends the operation
            // at once when _edHandle is null.
            if (edHandle != null)
                DeriveProjectionData(out _mouseProjection, _wc, null, edHandle.HotSpot, edHandle.ObjPtr, moveHeight);
        }
        //--------------------------------------------- DeriveProjectionData -------------
       
        public static void DeriveProjectionData(out MouseProjection mouseProj, IWorkspaceController wc, UIInfo info, PointD intersectionPoint, Base pObj, bool moveHeight)
        {                            
            // The projection starts fresh, and every path that reaches the end marks it for
            // display.
            mouseProj = new MouseProjection();
                
            // With no caller-supplied UI info, a temporary one is made from the intersection point
            // so the projection loaders have a view context.
            if (info == null)
                EditOp.CreateTempUiInfoFromStartPoint(wc, intersectionPoint, out info);
        
            if (moveHeight)
                mouseProj.LoadProjectionLineAxisZ(wc, info, intersectionPoint);
            else
            {
                // A sideways move needs the wall's normal, so any object that is not a RoofWall
                // returns here before DisplayFlag is set.
                if (pObj == null || !pObj.IsA(TypeID.RoofWall, false))
                    return;
            
                var roofWall = (RoofWall)pObj;
            
                mouseProj.LoadProjectionLine(wc, info, intersectionPoint, roofWall.GetNormal());
            }
        
            mouseProj.DisplayFlag  = true;
        }
        //-------------------------------------------------------------------------
        public override void Finish()
        {
            // Clears the view display flag that LButtonDown sets while the left button is held,
            // then repaints.
            _wc.ReSelect();
            _wc.GetView().SetDisplayFlag(1048576u, false);
            _wc.SendUINotification(UINotification.INVALIDATE);
            _prim.IsOrthoConstrainEvent -= IsOrthoConstrain;
        }
        //--------------------------------------------------------------------------
        public override void Abort() 
        {
            // Only the undo entry pushed by a successful LButtonDown is popped, so aborting before
            // a press leaves the undo stack untouched.
            if (_undoAdded)
                _wc.PopUndo();
        }
            
        //--------------------------------------------------------------------------
        public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            // While keyboard entry is active the mouse is ignored but still reported as success,
            // so the operation keeps running.
            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
                return EDIT_OP_RET.OPR_SUCCESS;
        
            if (_edHandle == null) 
                return EDIT_OP_RET.OPR_DONE;

            // Any point type other than literal is normalized to normal here; MouseMove applies
            // the same rule before its snapping override.
            PT_USE_TYPE ptAs = usePtAs == PT_USE_TYPE.PT_LITERAL ? PT_USE_TYPE.PT_LITERAL : PT_USE_TYPE.PT_NORMAL;

            // Client refresh is switched off around the common press handling and restored with
            // the default argument afterwards.
            _wc.SetClientRefresh(false);
            var ret = CommonLButtonDown(info, ptAs);
            _wc.SetClientRefresh();
        
            if (ret == EDIT_OP_RET.OPR_SUCCESS)
            {
                // The undo point is taken only after a successful press, and _undoAdded lets Abort
                // roll it back.
                _wc.AddUndo();
                _undoAdded = true;
            }
            
            // We want dimensions to be hidden when the user is moving with the mouse
            if(info.IsLButtonDown())
                _wc.GetView().SetDisplayFlag(1048576u, true);
        
            return ret;
        }
        //--------------------------------------------------------------------------
        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
                return EDIT_OP_RET.OPR_SUCCESS;
        
            // Get the literal point if the user is typing 
            PT_USE_TYPE ptAs = usePtAs == PT_USE_TYPE.PT_LITERAL ? PT_USE_TYPE.PT_LITERAL : PT_USE_TYPE.PT_NORMAL;
        
            // The drag is committed on release; the document update and selection check below run
            // only when the reset does not report an error.
            if (ResetEditPrim(info, ptAs, false) == EDIT_OP_RET.OPR_ERROR)
            {
                _wc.Undo(false);
                return EDIT_OP_RET.OPR_DONE;
            }

            // Runs after the primitive has written its wall changes into the level in
            // ResetEditPrim.
            _wc.GetDoc().UpdateDocAfterWallMove();
            _wc.VerifySelections();
            _wc.SendUINotification(UINotification.INVALIDATE);
        
            return EDIT_OP_RET.OPR_DONE;
        }
        //-------------------------------------------------------------------------
        public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
                return EDIT_OP_RET.OPR_SUCCESS;
        
            // Without ortho constraint the point is taken unsnapped and the primitive's snapping
            // is turned off; with it both are turned back on on every move.
            PT_USE_TYPE ptAs = usePtAs == PT_USE_TYPE.PT_LITERAL ? PT_USE_TYPE.PT_LITERAL : PT_USE_TYPE.PT_NORMAL;
        
            //disable snapping if we are not in ortho
            if (!_prim.IsOrthoConstrain())
            {
                ptAs = PT_USE_TYPE.PT_NON_SNAPPING;
                ((RoofWallMovePrim) _prim).UseSnapping = false;
            }
            else
            {
                ((RoofWallMovePrim) _prim).UseSnapping = true;
            }
        
            // Until the first move succeeds, moves only count while the left button is down or a
            // literal point is typed; if DoFirstMove declines, success is returned without
            // dragging.
            if (_firstMove)
                if (info.IsLButtonDown() || ptAs == PT_USE_TYPE.PT_LITERAL )
                    if (!DoFirstMove(info, ptAs))
                        return EDIT_OP_RET.OPR_SUCCESS;
                    else
                        _firstMove = false;

            return CommonMouseMove(info, ptAs);
        }

        //-------------------------------------------------------------------------
        public override EDIT_OP_RET Paint(UIInfo info)
        {
            // Everything below draws only once a drag has started.
            var displayParams = new DisplayParams(1u, _wc.GetView(), _wc.Engine);

            if (IsDragStarted())
            {
                _prim.DisplayDrag(displayParams);
            
                var prim = _prim as RoofWallMovePrim;
                //Display measurements for wall move
                if (prim != null && prim.ShouldDisplayMeasurements())
                {
                    // Height moves draw the full 3D measurement set; sideways moves show just the
                    // first measurement as a tooltip.
                    if (prim.MoveHeight)
                        prim.GetCurrMeasurements3d().Display(displayParams);
                    else
                    {
                        // Clients without key-in measurement support get the offset rounded to
                        // whole inches and shown in inches.
                        bool isKeyinMeasurementCapable = _wc.IHost.HasFeature(ClientFeature.CLIENT_FEATURE_KEYIN_MEASUREMENT_CAPABLE);
                        var skUnitLev = new SktUnitConvert();
                        skUnitLev.SetDefaults(isKeyinMeasurementCapable);
                        if(!isKeyinMeasurementCapable)
                        {
                            skUnitLev.Rounding = SktInchRoundingEnum.Whole;
                            skUnitLev.Format = SktConvertFormat.Inches;
                        }
                    
                        // Index 0 of the current measurements is the only value turned into text
                        // for the tooltip.
                        var leng = prim.GetCurrMeasurements3d()[0].GetValue(true);
                        var tempStr = skUnitLev.MakeString(leng, skUnitLev.Format);
                        ShowToolTip( $"{RS.SKPROPDEF_OVERHANG_OFFSET_TOOL_TIP}{tempStr}", 1000);
                    }
                }

                // Flags are cleared before the remaining dimensions and the projection camera are
                // drawn.
                displayParams.dispFlags = 0;
                DisplayMeasurements(displayParams);
                _mouseProjection.CameraDisplay(displayParams);
            }
            return EDIT_OP_RET.OPR_SUCCESS;
        }
        //-------------------------------------------------------------------------
        public override void UpdateSelection(EditHandle handle)
        {                
        }
        //-------------------------------------------------------------------------
        public override void ViewChanged(UIInfo info)
        {                                         
            // Replays the last cursor position; MouseMove maps non-snapping to normal and keeps it
            // non-snapping only when ortho is off.
            MouseMove(info, PT_USE_TYPE.PT_NON_SNAPPING);
        }
        //--------------------------------------------------------------------------
        public bool DoFirstMove(UIInfo info, PT_USE_TYPE usePtAs)
        { 
            // Cursor travel below 63.5 from the first recorded point does not start the move,
            // unless the point is literal. For example, a cursor 40 from _ptStart returns false
            // and _firstMove stays true.
            double orthoFreeSpace = 63.5;
            var currMousePos = info.GetCursorPos(usePtAs);

            if (_ptStart.IsZero())
                _ptStart = currMousePos;

            if (SktMathExt.LT(currMousePos.Distance(_ptStart), orthoFreeSpace) && usePtAs != PT_USE_TYPE.PT_LITERAL)
                return false;
        
            // Every selected object except the handle's own object is passed along as an extra
            // wall for the primitive.
            var wallList = new Bases();

            var handleObjID = _edHandle.ObjPtr.ID;
            foreach (var sel in _wc.GetSelections())
                if (sel.SktObject.ID != handleObjID)
                    wallList.Add(sel.SktObject);
            
            var prim = _prim  as RoofWallMovePrim;
        
            // The third argument is true unless shift mode is on; a false result from the
            // primitive keeps the first move pending.
            if (!prim.SetMoveWall(_edHandle.GetObjID(), wallList, (_wc.IsShiftMode == false)))
                return false;

            return true;
        }
        //-------------------------------------------------------------------------
        public EDIT_OP_RET ResetEditPrim(UIInfo info, PT_USE_TYPE useType, bool restart)
        {
            var doc =_wc.GetDoc();
            var point = info.GetCursorPos(useType);
        
            // Dimension updates are switched off before EndDrag, which receives the cursor point
            // by reference.
            _prim.UpdateDimensionsFlag = false;
        
            _prim.EndDrag(_wc.GetView(), ref point);

            var prim = _prim as RoofWallMovePrim;
            // Writes the moved walls into the current level, which is then cleaned up and the
            // document marked modified.
            prim.UpdateWallObjects(_wc.GetCurrentLevel());

            _wc.GetCurrentLevel().Cleanup();
            doc.SetModified(true);
            _wc.VerifySelections();
            // Handles are rebuilt after selections are verified, so they follow the walls' new
            // positions.
            UpdateEditHandles();

            _wc.SendUINotification(UINotification.INVALIDATE);
            return EDIT_OP_RET.OPR_SUCCESS;
        }
        //------------------------------------------------------------------------
        public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            switch (msg)
            {
                case MESSAGE_ID.SKE_ESCAPE:
                    // Escape first cleans up the level, then the base class still handles the key
                    // as usual.
                    CleanUpLevelOnRButtonDownOrEscape();
                    break;
                default:
                    break;
            }
                
            return base.HandleSpecialKeyDownMessages(info, msg);
        }
        //-------------------------------------------------------------------------
        private bool _firstMove;
        /// <summary>
        /// Set once a press records an undo entry and never cleared in this class.
        /// </summary>
        private bool _undoAdded;
    }
}
