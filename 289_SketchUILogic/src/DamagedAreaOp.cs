/*
 * Lets the user draw a new damaged-area polygon, or move a vertex of an existing one, on a roof
 * face or exterior surface picked through the current level's image-inspection transforms. A press
 * in the INITIAL state sets the DamagedAreaPrim's destination, records an undo and then either
 * starts moving a vertex near the cursor or starts a run of new vertices. Later press, move and
 * release events drive the prim's drag, and releasing on an existing vertex while creating
 * finishes the shape. Every cursor point is snapped first to a destination vertex, then to a
 * destination edge. The op also serves as the prim's IDamagedAreaPrimHelper for mapping between
 * model, image and screen coordinates.
 */
using System;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.UI.Logic
{
    [Serializable]
    internal class DamagedAreaOp : EditOp, IDamagedAreaPrimHelper
    {
        /// <summary>
        /// The same object is also stored in the base _prim, so the drag calls made through _prim
        /// and the shape calls made here act on one primitive.
        /// </summary>
        private DamagedAreaPrim _damgedAreaPrim;
        private enum StateMachine
        {
            INITIAL,
            CREATING_VERTICES,
            MOVE_VERTEX
        }
        private StateMachine _state;
        private bool _editingExistingShape; // indicates creating a new shape vs editing an existing one
        /// <summary>
        /// Set when LButtonDown records an undo, so Abort rolls back that undo at most once.
        /// </summary>
        private bool _addedUndo;

        public DamagedAreaOp(WorkspaceController wc, DamageTypes damageType, TypeID typeOfShape) : base(SKT_OP_ID.OP_DAMAGED_AREA, wc)
        {
            _prim = _damgedAreaPrim = new DamagedAreaPrim(this, wc.SktDoc, damageType, typeOfShape);
            _state = StateMachine.INITIAL;
            _editingExistingShape = false;
        }

        #region IDamagedAreaPrimHelper Implementation

        /// <summary>
        /// A sketch point is mapped to normalized image-pixel space through the level's current
        /// global image transform, then through the annotation rectangle's 2x3 transform. If either
        /// transform is missing, the result is the origin.
        /// </summary>
        public PointD ImageInspection_ModelToScreen(PointD pt)
        {
            Level curLevel = _wc.GetCurrentLevel();
            Mat4.Mat2x3 anoTransfrom = curLevel.GetInspectionAnnoRectTransform();
            if (null == anoTransfrom)
            {
                return PointD.Origin;
            }

            GeoSketchTransform imageTransform = curLevel.GetImageTransformByCurrentGlobalImageId();
            if (null == imageTransform)
            {
                return PointD.Origin;
            }

            PointD ptPixelNorm = imageTransform.TransformSketchToPixelNorm(pt);
            return anoTransfrom.Transform(ptPixelNorm);
        }

        /// <summary>
        /// Returns null, leaving clickPt unchanged, unless view extended display flag 0x100000 is
        /// on.
        /// </summary>
        public Dimensioned InspectionTransform(ref PointD clickPt, bool includeExteriorSurfaces = false)
        {
            if (!_wc.GetView().IsExtDisplayFlagOn(0x100000u))
            {
                return null;
            }

            Level curLevel = _wc.GetCurrentLevel();
            double minDistance = double.PositiveInfinity;
            PointD bestInsidePoint = PointD.Origin;
            PointD bestPoint = PointD.Origin;
            Dimensioned bestDim = null;
            PointD pp2;
            double dist;
            foreach (RoofWireFrameGroup group in curLevel.GetRoofWireFrameGroups())
            {
                foreach (RoofWireFace face in group.RWF2.GetFaces())
                {
                    // Any successful projection that beats the current minimum updates bestPoint,
                    // but only a point inside the face polygon lowers minDistance and becomes
                    // bestDim. For example, with an outside hit at distance 3 and an inside hit at
                    // 5, the method returns the face at distance 5 and its point.
                    if (curLevel.TryTransformInspectionToModelPoint(clickPt, face.FacePlaneEq, out pp2, out dist) && dist < minDistance)
                    {
                        bestPoint = pp2;
                        if (face.Polygon2D.IsPtInside(pp2))
                        {
                            minDistance = dist;
                            bestInsidePoint = pp2;
                            bestDim = face;
                        }
                    }
                }
            }

            if (!includeExteriorSurfaces)
            {
                // With no face hit inside, clickPt becomes the last projected point that was
                // recorded and the method returns null. If nothing projects at all, clickPt
                // becomes the origin.
                clickPt = (bestDim != null) ? bestInsidePoint : bestPoint;
                return bestDim;
            }

            foreach (ExteriorSurface surface in curLevel.GetExteriorSurfaces())
            {
                PointD pp;
                if (curLevel.TryTransformInspectionToModelPoint(clickPt, surface.GetPlaneEquation(), out pp, out dist) && dist < minDistance)
                {
                    bestPoint = pp;
                    Polygon polygon = surface.GetPolygon();
                    // The surface polygon and the projected point both go through the polygon's
                    // flop matrix, so the inside test runs in one 2D frame. The model-space point
                    // pp is what gets kept.
                    Mat4 flopXYMatrix = polygon.GetFlopXYMatrix();
                    polygon.Transform(flopXYMatrix);
                    PointD floppedPt = flopXYMatrix.Transform(pp);
                    if (polygon.IsPtInside(floppedPt))
                    {
                        minDistance = dist;
                        bestInsidePoint = pp;
                        bestDim = surface;
                    }
                }
            }

            clickPt = ((bestDim != null) ? bestInsidePoint : bestPoint);
            return bestDim;
        }
        #endregion

        #region EditOp Overrides
        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            PointD mousePt = GetMousePosition(info);

            if (this._state == StateMachine.INITIAL)
            {
                // An existing shape always keeps its own target. Only a new shape searches under
                // the cursor, including exterior surfaces.
                Base target = _damgedAreaPrim.Shape ?? GetObjectUnderCursor(info, usePtAs);

                if (!_damgedAreaPrim.SetDestinationObject(target))
                {
                    return UiCore.EDIT_OP_RET.OPR_DONE; // target object rejected
                }
                // The undo is recorded only after the destination is accepted, so a rejected
                // target leaves no undo step.
                _wc.AddUndo();
                _addedUndo = true;

                DisplayParams dp = new DisplayParams(0u, _wc.GetView(), _wc.Engine);

                // A press within 400 of an existing vertex moves that vertex. Anywhere else, it
                // starts creating vertices.
                if (_damgedAreaPrim.IsMouseOverExistingVertex(dp, mousePt, 400))
                {
                    if (_damgedAreaPrim.BeginMovingVertex(dp, mousePt, 400))
                    {
                        this._state = StateMachine.MOVE_VERTEX;
                    }
                }
                else if (_damgedAreaPrim.BeginCreatingVertices())
                {
                    this._state = StateMachine.CREATING_VERTICES;
                }
            }

            // BeginDrag runs on every press, in any state, so each click while creating begins
            // another drag of the prim.
            _prim.BeginDrag(_wc.GetView(), ref mousePt);

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            UiCore.EDIT_OP_RET editOpRet = UiCore.EDIT_OP_RET.OPR_SUCCESS;
            PointD mousePt = GetMousePosition(info);
            View curView = _wc.GetView();

            // If the prim reports that the drag did not end, the release changes nothing.
            if (!_prim.EndDrag(curView, ref mousePt))
            {
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }

            if (this._state == StateMachine.CREATING_VERTICES)
            {
                DisplayParams dp = new DisplayParams(0u, curView, _wc.Engine);
                // While creating, releasing within 400 of an existing vertex closes the shape. If
                // FinishCreatingVertices then fails, Abort runs with the state already INITIAL, so
                // it takes the branch that aborts the prim and undoes the recorded step.
                if (_damgedAreaPrim.IsMouseOverExistingVertex(dp, mousePt, 400))
                {
                    this._state = StateMachine.INITIAL;
                    if (!_damgedAreaPrim.FinishCreatingVertices(dp))
                    {
                        Abort();
                    }

                    editOpRet = UiCore.EDIT_OP_RET.OPR_DONE;
                }
            }

            return editOpRet;
        }

        public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            // Moves are ignored unless the prim is in a drag started by LButtonDown.
            if (!_damgedAreaPrim.Dragging)
            {
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }

            PointD mousePt = GetMousePosition(info);

            _prim.DragTo(_wc.GetView(), ref mousePt);

            DisplayParams dp = new DisplayParams(0u, _wc.GetView(), _wc.Engine);
            _damgedAreaPrim.HighlightVertexIfHoveringOver(dp, mousePt, 400);

            _wc.SendUINotification(UINotification.INVALIDATE);
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET Paint(UIInfo info)
        {
            DisplayParams dp = new DisplayParams(0u, _wc.GetView(), _wc.Engine);
            // The shape is validated before each draw, so PlanDisplay works on a checked shape.
            _damgedAreaPrim.ValidateShape(dp);

            _damgedAreaPrim.PlanDisplay(dp);
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override void Finish()
        {
            // The image-inspection threshold check runs on the prim's shape whenever the op
            // finishes.
            CheckThresholdAndNotifyImageInspection(_damgedAreaPrim.Shape);
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        public override  void Abort()
        {
            // An abort while creating keeps the vertices already placed if FinishCreatingVertices
            // accepts them. Only a failed finish aborts the prim, and that path does not undo.
            if (this._state == StateMachine.CREATING_VERTICES)
            {
                DisplayParams dp = new DisplayParams(0u, _wc.GetView(), _wc.Engine);
                this._state = StateMachine.INITIAL;
                if (!_damgedAreaPrim.FinishCreatingVertices(dp))
                {
                    _damgedAreaPrim.Abort();
                }
            }
            else
            {
                _damgedAreaPrim.Abort();
                if (_addedUndo)
                {
                    _wc.Undo();
                    _addedUndo = false;
                }
                this._state = StateMachine.INITIAL;
            }
            base.Abort();
        }
        #endregion EditOp Overrides

        #region Helpers
        private PointD GetMousePosition(UIInfo info)
        {
            // The cursor point comes with normal snapping. Vertex snapping takes priority over
            // edge snapping, and either snap keeps the cursor's Z value.
            PointD mousePt = info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NORMAL);
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            PointD snapPt;

            if (SnapToVertex(dp, mousePt, out snapPt))
            {
                snapPt = snapPt.SetZ(mousePt.Z);
                return snapPt;
            }
            else if (SnapToDestPoly(dp, mousePt, out snapPt))
            {
                snapPt = snapPt.SetZ(mousePt.Z);
                return snapPt;
            }

            return mousePt;
        }

        private Base GetObjectUnderCursor(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            PointD mousePt = GetMousePosition(info);
            // The snapped point goes to InspectionTransform, which may move it, but only the
            // returned object is used here.
            return InspectionTransform(ref mousePt, true);
        }

        private bool SnapToVertex(DisplayParams dp, PointD mousePt, out PointD snapPt)
        {
            // we snap to any vertex (or set of overlapping vertices within 400 sketch units) on the destination poly
            snapPt = mousePt;

            Polygon poly = _damgedAreaPrim.GetDestScreenPoly(dp);
            // There is no vertex snap when Polygon.NullOrEmpty(poly, 3) holds for the
            // destination's screen polygon.
            if(Polygon.NullOrEmpty(poly, 3))
            {
                return false;
            }

            double minDist = double.PositiveInfinity;
            // Among the vertices within 400 of the cursor, the closest one wins. For example, if
            // two vertices lie at distances 100 and 300, the one at 100 is chosen.
            foreach (PointD pt in poly)
            {
                if (pt.IsEqualByDistance(mousePt, 400))
                {
                    double dist = (pt - mousePt).MagnitudeSquared;
                    if (dist < minDist)
                    {
                        snapPt = pt;
                        minDist = dist;
                    }
                }
            }

            if (minDist == double.PositiveInfinity)
            {
                return false;
            }

            return true;
        }

        private bool SnapToDestPoly(DisplayParams dp, PointD mousePt, out PointD snapPt)
        {
            // we snap to anything within 400 sketch units of the destination polyline
            Polygon poly = _damgedAreaPrim.GetDestScreenPoly(dp);
            if (poly == null)
            {
                snapPt = mousePt;
                return false;
            }

            // Sides are checked in order and the first qualifying side wins, not the nearest one.
            // A side qualifies when the cursor's perpendicular distance is under 400 and the value
            // from SnapPoint passes Range0_1.
            for (int i = 0; i < poly.Count; i++)
            {
                LineSeg line = poly.GetSide(i);
                PointD ptOnLine;
                if (System.Math.Sqrt(line.PerpendicularDistanceSquared(mousePt)) < 400 && line.SnapPoint(mousePt, out ptOnLine).Range0_1())
                {
                    snapPt = ptOnLine;
                    return true;
                }
            }

            snapPt = mousePt;
            return false;
        }
        #endregion Helpers
    }
}
