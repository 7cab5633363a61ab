/*
 * Creates or edits a RefShape polygon attached to a destination object, using the ShapeOp state
 * machine. On the first press LButtonDown picks the destination and takes an undo snapshot. A
 * press near an existing vertex (tolerance 400.0) or on an edit handle enters MOVE_VERTEX;
 * otherwise it enters CREATING_VERTICES. LButtonUp ends the drag and, by state, either finishes
 * the vertices or validates or deletes the shape. Paint outlines an invalid shape in red. Finish
 * selects the shape and recalculates its group's quantities on the host. Abort either finishes the
 * vertices or undoes the snapshot.
 */
using System;

using static Sketch.UI.Logic.UiCore;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    [Serializable]
    internal class RefShapeOp : ShapeOp
    {
        private RefShapePrim RefPrim { get { return _shapePrim as RefShapePrim; } }

        /// <summary>
        /// For an existing RefShape the primitive gets the shape and its destination object.
        /// Editing mode is on only when an edit handle is given.
        /// </summary>
        public RefShapeOp(IWorkspaceController wc, EditHandle editHandle, Base objPtr)
            : base(SKT_OP_ID.OP_REF_SHAPE, wc, new RefShapePrim(wc.SktDoc, editHandle))
        {
            _objPtr = objPtr;
            _editHandle = editHandle;
            if (objPtr.IsA(TypeID.RefShape))
            {
                RefShape shape = (RefShape)objPtr;
                RefPrim.Shape = shape;

                Base destObj = GetDestObject(shape);
                RefPrim.SetDestinationObject(destObj);
            }
            _editingExistingShape = editHandle != null;
        }

        /// <summary>
        /// Used for a new shape: no shape, no handle, so editing mode stays off.
        /// </summary>
        public RefShapeOp(IWorkspaceController wc) : base(SKT_OP_ID.OP_REF_SHAPE, wc, new RefShapePrim(wc.SktDoc)) { }

        public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            base.LButtonDown(info, usePtAs);

            PointD currPos = GetMousePosition(info);
            // Only the first press, in INITIAL state, picks a destination and takes an undo
            // snapshot; later presses just start another drag.
            if (_state == StateMachine.INITIAL)
            {
                if (RefPrim.Shape != null)
                {
                    // if we are editing an existing shape, only grab a reference to the first base.
                    bool getDestObject = true;
                    var shape = RefPrim.Shape;
                    if (shape != null)
                    {
                        // If the destination is already the shape's surface or containing group,
                        // it is kept rather than derived again from the shape.
                        if (RefPrim.DestObj != null &&
                            (RefPrim.DestObj.ID == shape.SurfaceID ||
                            RefPrim.DestObj.ID == shape.ContainGroupID))
                        {
                            getDestObject = false;
                        }
                    }

                    // If deriving the destination fails, no undo is taken and the state stays
                    // INITIAL, but the drag below still begins.
                    if (!getDestObject || RefPrim.SetDestinationObject(RefPrim.Shape))
                    {
                        _wc.AddUndo();
                        _addedUndo = true;
                        DisplayParams dp = new DisplayParams(0u, _wc.GetView(), _wc.Engine);
                        if (_editingExistingShape)
                        {
                            _state = StateMachine.MOVE_VERTEX;
                            // The AddBreak result is kept so LButtonUp can reselect the edited
                            // object.
                            _isBreak = RefPrim.AddBreak();
                        }
                        else if (RefPrim.IsMouseOverExistingVertex(dp, currPos, 400.0))
                        {
                            // The state changes only if the vertex move actually begins; the same
                            // 400.0 tolerance is used in LButtonUp.
                            if (RefPrim.BeginMovingVertex(dp, currPos, 400.0))
                                _state = StateMachine.MOVE_VERTEX;
                        }
                        else if (!_editingExistingShape)
                        {
                            // here primShape::m_pDestObject could be null. If it is, then this shape is kind of freestanding.
                            if (RefPrim.BeginCreatingVertices())
                                _state = StateMachine.CREATING_VERTICES;
                        }
                    }
                }
                else
                {
                    // we don't even need to do polyline's getobjectundercursor because
                    // we don't care that the mouse is over vertex.
                    Base destObj = GetObjectUnderCursor(info, usePtAs);
                    // If the object under the cursor is rejected, no undo is taken and the state
                    // stays INITIAL.
                    if (RefPrim.SetDestinationObject(destObj))
                    {
                        _wc.AddUndo();
                        _addedUndo = true;
                        DisplayParams dp = new DisplayParams(0u, _wc.GetView(), _wc.Engine);
                        if (_editingExistingShape)
                        {
                            _state = StateMachine.MOVE_VERTEX;
                            _isBreak = RefPrim.AddBreak();
                        }
                        else if (RefPrim.IsMouseOverExistingVertex(dp, currPos, 400.0))
                        {
                            if (RefPrim.BeginMovingVertex(dp, currPos, 400.0))
                                _state = StateMachine.MOVE_VERTEX;
                        }
                        else if (!_editingExistingShape && RefPrim.BeginCreatingVertices())
                            _state = StateMachine.CREATING_VERTICES;
                    }
                }
            }

            // A new shape's drag may adjust currPos, which is passed by ref; an existing shape
            // drags from the window position.
            if (_editHandle == null)
                RefPrim.BeginDragCreatingNewShape(_wc.GetView(), ref currPos);
            else
                RefPrim.BeginDrag(_wc.GetView(), info.PosWin);

            SetDragStarted(true);
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            EDIT_OP_RET ret = EDIT_OP_RET.OPR_SUCCESS;
            View view = _wc.GetView();
            PointD currPos = GetMousePosition(info);

            if (_editHandle == null)
            {
                // A failed end while creating keeps the operation active with OPR_SUCCESS and no
                // undo.
                if (!RefPrim.EndDragCreatingNewShape(view, ref currPos))
                    return EDIT_OP_RET.OPR_SUCCESS;
            }
            else
            {
                // A failed end while editing reverts the snapshot and ends the operation.
                if (RefPrim.EndDrag(view, info.PosWin, usePtAs == PT_USE_TYPE.PT_NORMAL) == false)
                {
                    _wc.Undo(false);
                    return EDIT_OP_RET.OPR_DONE;
                }
            }

            switch (_state)
            {
                case StateMachine.CREATING_VERTICES:
                    if (RefPrim.ShapeFinished) // finished via two mouse double clicks or if the user clicked back on the initial vertex
                    {
                        FinishVertices();
                        ret = EDIT_OP_RET.OPR_DONE;
                    }
                    else
                    {
                        DisplayParams dp = new DisplayParams(0u, view, _wc.Engine);

                        // only magnet to initial vertex.  No need to magnet to other existing vertices
                        if (RefPrim.IsMouseOverExistingVertex(dp, currPos, 400.0))
                        {
                            FinishVertices();
                            ret = EDIT_OP_RET.OPR_DONE;
                        }
                    }
                    // The document is flagged as modified only when the shape is completed.
                    if (ret == EDIT_OP_RET.OPR_DONE)
                        _wc.GetDoc().SetModified(true);
                    break;
                case StateMachine.MOVE_VERTEX:

                    // An emptied shape is deleted and the operation ends. A valid shape also ends
                    // it. Any other shape returns OPR_ERROR and stays editable.
                    if (RefPrim.DeleteShapeIfEmpty())
                    {
                        _wc.ResetEditHandles();
                        ret = EDIT_OP_RET.OPR_DONE;
                    }
                    else if (RefPrim.ValidateShape())
                    {
                        // The object is reselected only when LButtonDown added a break.
                        if (_isBreak)
                        _wc.SelectObj(_objPtr);
                        _wc.ResetEditHandles();
                        ret = EDIT_OP_RET.OPR_DONE;
                    }
                    else
                        ret = EDIT_OP_RET.OPR_ERROR;
                    break;
            }
            SetDragStarted(false);
            return ret;
        }


        public override EDIT_OP_RET Paint(UIInfo info)
        {
            base.Paint(info);
            DisplayParams dp = new DisplayParams(0u, _wc.GetView(), _wc.Engine);

            if ((RefPrim.Shape != null) && (RefPrim.ValidateShape() == false))
            {
                Polygon paintPoly = RefPrim.Shape.GetPolygon();
                // The outline is shifted 2 × 76.2 = 152.4 units along the surface normal, so it is
                // drawn off the shape's own plane.
                paintPoly.Translate(paintPoly.GetSurfaceNormal() * 2 * 76.2);
                _wc.Engine.SetPenColor(SysCore.STDCOLOR_RED);
                _wc.Engine.SetLineWidth(2);
                _wc.Engine.Polygon(paintPoly, RenderFillType.RFT_NONE);
            }
            DisplayMeasurements(dp);
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override void Finish()
        {
            _wc.SelectObj(RefPrim.Shape);
            _wc.SendUINotification(UINotification.INVALIDATE);
            UpdateLineItemQuantities();
        }

        /// <summary>
        /// Quantities are recomputed only for the shape's group; with no shape or no group nothing
        /// happens.
        /// </summary>
        private void UpdateLineItemQuantities()
        {
            Group grp = RefPrim?.Shape?.GetGroup();
            if (grp != null)
            {
                GroupingElement grpElem = new GroupingElement();
                grp.InitializeGrpElem(grpElem);

                _wc.IHost.RecalculateAllQuantities(grpElem);
                _wc.IHost.UIExchangeFromSketch();   // resellect all that needs it
            }
        }

        /// <summary>
        /// Cancelling during vertex creation takes the same path as finishing, so the vertices
        /// placed so far are kept. In any other state the primitive aborts, the snapshot from
        /// LButtonDown is undone once, and the state returns to INITIAL.
        /// </summary>
        public override void Abort()  // cancel shape creation
        {
            if (_state == StateMachine.CREATING_VERTICES)
                FinishVertices();
            else
            {
                RefPrim.Abort();
                if (_addedUndo)
                {
                    _wc.Undo();
                    _addedUndo = false;
                }
                _state = StateMachine.INITIAL;
            }
            base.Abort();
        }

        public override void DisplayMeasurements(DisplayParams dp)
        {
            // Measurements are drawn only when the primitive asks for them.
            if ((RefPrim != null) && RefPrim.ShouldDisplayMeasurements())
            {
                var measurements3d = RefPrim.GetCurrMeasurements3d();
                measurements3d.Display(dp);
            }
        }
    }
}
