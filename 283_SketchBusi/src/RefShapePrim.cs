/*
 * Edits a reference shape through its polygon manager, both while a new shape is being created (no
 * edit handle) and while an existing handle is dragged. Creation steps go to _shapeOpData. Handle
 * drags turn screen points into model rays, move the whole shape, one vertex or one edge with
 * optional snapping against targets gathered at BeginDrag, and push the result into PolyManager.
 * EndDrag either deletes an affected area that lies totally inside its surface or merges close
 * points. AddBreak inserts vertices for a break on an edge. Measurements are rebuilt into
 * _measurements after drag steps.
 */
using System;
using System.Linq;
using Sketch.Sys;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using System.Diagnostics.CodeAnalysis;

namespace Sketch.Busi
{
    [Serializable]
    public class RefShapePrim : ShapePrim, IMeasurable
    {
        /// <summary>
        /// CoalescePoints drops a vertex that lies within this distance of a neighbour or of the
        /// line between its neighbours.
        /// </summary>
        const double COALESCE_PT_DIST = 7.9375;

        public RefShapePrim(Document doc, EditHandle editHandle): base(SKT_EP_TYPE.SKT_EPT_REF_SHAPE, doc, editHandle)
        { }

        public RefShapePrim(Document doc) : base(SKT_EP_TYPE.SKT_EPT_REF_SHAPE, doc, null)
        { }

        public override void BeginDragCreatingNewShape(View view, ref PointD point)
        {
            // An existing edit handle means an edit, not creation, so the creation state is left
            // alone.
            if (_editHandle != null)
                return;
            _shapeOpData.BeginDrag(point);
        }

        public override void DragToCreatingNewShape(View view, ref PointD point)
        {
            if (_destObj == null || PolyManager == null)
                return;
            if (_editHandle != null)
                return;
            // The snapped point, not the raw one, drives creation; once the state reaches
            // Rectangle, vertex markers are hidden.
            DoSnapping(point, out PointD snapPt);
            _shapeOpData.DragTo(snapPt);
            if (_shapeOpData.State == ShapeOpState.Rectangle)
                PolyManager.DisplayVertices = false;
            GetMeasurements(view.Type == View.ViewType.Camera);
        }

        public override bool EndDragCreatingNewShape(View view, ref PointD point)
        {
            // Returns false only when there is no destination or no shape. A handle edit returns
            // true without touching _shapeOpData.
            if (_destObj == null || _shape == null)
                return false;
            if (_editHandle != null)
                return true;
            _shapeOpData.EndDrag(point);
            return true;
        }

        public void BeginDrag(View view, PointD ptScreen)
        {
            if (_editHandle == null)
                return;
            // The snapping targets are gathered once here and reused by every DragTo step of this
            // drag.
            _snappablePolys = FindSnappables(view, out _snappableLines);
            StartDragLocation = GetViewRayInModel(ptScreen);
        }

        public override void DragTo(View view, PointD ptScreen, bool snap)
        {
            // The base step runs before, and regardless of, the checks below.
            base.DragTo(view, ptScreen, snap);
            if (_destObj == null || _editHandle == null || PolyManager == null)
                return;
            LineSeg viewRayInModel = GetViewRayInModel(ptScreen);
            if (viewRayInModel == null)
                return;
            // A null result skips the interior update, the render list clear and the advance of
            // StartDragLocation.
            Polygon poly = MoveEditHandle(PolyManager.Poly, StartDragLocation, viewRayInModel, _editHandle, snap);
            if (poly == null)
                return;
            PolyManager.SetInteriorPolygon(poly);
            _shape.ClearRenderList();
            StartDragLocation = viewRayInModel;
            GetMeasurements(view.Type == View.ViewType.Camera);
        }

        public bool EndDrag(View view, PointD ptScreen, bool snap)
        {
            Polygon poly = PolyManager?.Poly;
            if (poly != null)
            {
                if (_shape is AffectedArea)
                {
                    // If affected area is totally inside the destination object,
                    // don't add it.
                    if (_shape.GetByID<Base>(_shape.SurfaceID) is IHasPolygon
                            destPoly)
                    {
                        // Only totallyInside is used; the cropped pieces are discarded.
                        poly.CropToContainer(destPoly.GetPolygon(), 381.0,
                                out Polygons _, out bool totallyInside);
                        if (totallyInside)
                        {
                            // The shape is removed from its parent and Shape is cleared, so
                            // merging and the interior update are skipped.
                            _shape.Parent?.DeleteByID(_shape.ID);
                            Shape = null;
                            return true;
                        }
                    }
                }
                // Close and collinear points are merged before the final interior polygon is set.
                CoalescePoints(poly);
                PolyManager.SetInteriorPolygon(poly);
            }
            return true;
        }

        /// <summary>
        /// Inserts vertices for the edit handle's break on side edgeIndex and points the handle ID
        /// at the edge to drag next. Returns false when there is no shape, polygon manager, handle
        /// or break object, or when the edge index is negative.
        /// </summary>
        public bool AddBreak()
        {
            if (Shape == null || PolyManager == null || _editHandle == null
                    || _editHandle.BreakObj == null)
            {
                return false;
            }
            Break breakObj = _editHandle.BreakObj;
            int edgeIndex = breakObj.GetEdgeIndex();
            if (edgeIndex < 0)
                return false;
            Polygon poly = PolyManager.Poly;
            LineSeg side = poly.GetSide(edgeIndex);
            // Ordering the start and end parameters makes a reversed break behave like a forward
            // one.
            double num1 = Math.Min(breakObj.GetStartT(), breakObj.GetEndT());
            double num2 = Math.Max(breakObj.GetStartT(), breakObj.GetEndT());
            // A vertex break inserts one point at num1, and the handle selects that new vertex.
            if (breakObj.IsVertex())
            {
                PointD pointByT = side.GetPointByT(num1);
                poly.InsertPoint(edgeIndex + 1, pointByT);
                PolyManager.SetInteriorPolygon(poly);
                _editHandle.ID = edgeIndex + 1;
            }
            else
            {
                PointD hotSpot = _editHandle.HotSpot;
                double t = side.SnapT(hotSpot);
                PointD surfaceNormal = poly.GetSurfaceNormal();
                PointD vector1 = side.GetVector();
                // New points are pushed sideways from the side by 16 times the cross product of
                // the surface normal and the side vector.
                PointD vectorToMove = PointD.CrossProduct(surfaceNormal, vector1) * 16.0;
                // The hotspot's parameter picks the case. With a break from 0.3 to 0.6, a hotspot
                // at 0.2 takes this branch, 0.8 takes the next, and 0.5 takes the last. In every
                // case the handle ID ends on the edge joining two offset points.
                if (t < num1)
                {
                    PointD pointByT = side.GetPointByT(num1);
                    // The original start vertex is offset as well, so edge edgeIndex now runs from
                    // it to the offset break point.
                    poly.AddVectToPoint(edgeIndex, vectorToMove);
                    poly.InsertPoint(edgeIndex + 1, pointByT + vectorToMove);
                    poly.InsertPoint(edgeIndex + 2, pointByT);
                    PolyManager.SetInteriorPolygon(poly);
                    _editHandle.ID = edgeIndex;
                }
                else if (t > num2)
                {
                    PointD pointByT = side.GetPointByT(num2);
                    poly.InsertPoint(edgeIndex + 1, pointByT);
                    poly.InsertPoint(edgeIndex + 2, pointByT + vectorToMove);
                    // CircIndex wraps, so when this is the last side the original end vertex at
                    // index 0 is the one offset.
                    poly.AddVectToPoint(poly.CircIndex(edgeIndex + 3), vectorToMove);
                    PolyManager.SetInteriorPolygon(poly);
                    _editHandle.ID = poly.CircIndex(edgeIndex + 2);
                }
                else
                {
                    PointD pointByT1 = side.GetPointByT(num1);
                    PointD pointByT2 = side.GetPointByT(num2);
                    poly.InsertPoint(edgeIndex + 1, pointByT1);
                    // The result is start, p1, p1+offset, p2+offset, p2, end, and ID edgeIndex+2
                    // selects the offset middle edge.
                    poly.InsertPoint(edgeIndex + 2, pointByT1 + vectorToMove);
                    poly.InsertPoint(edgeIndex + 3, pointByT2 + vectorToMove);
                    poly.InsertPoint(edgeIndex + 4, pointByT2);
                    PolyManager.SetInteriorPolygon(poly);
                    _editHandle.ID = poly.CircIndex(edgeIndex + 2);
                }
            }
            return true;
        }

        /// <summary>
        /// During creation, measurements are reported only in the Initial or Rectangle states.
        /// Otherwise they are reported only for move, vertex or edge handles. In both cases the
        /// shape fills mmts.
        /// </summary>
        public bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            if (_shape == null)
                return false;
            if (_shapeOpData != null)
            {
                ShapeOpState state = _shapeOpData.State;
                return (state == ShapeOpState.Initial
                        || state == ShapeOpState.Rectangle)
                       && _shape.GetMeasurements(mmts, sets, is3D);
            }
            Shape shape = _shape;
            if (shape == null)
                return false;
            SKT_EH_TYPE_ID handleType = _editHandle.HandleType;
            return (handleType == SKT_EH_TYPE_ID.SKT_EHT_MOVE || handleType == SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX
                    || handleType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE) && shape.GetMeasurements(mmts, sets, is3D);
        }

        /// <summary>
        /// IDs below the vertex count measure that side. IDs from Count to 2*Count-1 measure side
        /// id-Count against the source surface in 3D. With 4 vertices, id 2 is side 2 and id 5 is
        /// index 1. Only edge-move and move handles give results.
        /// </summary>
        public bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            pt0 = pt1 = PointD.Origin;
            if (mmt == null)
                return false;
            if (_shape == null)
                return false;
            if (_editHandle.HandleType != SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE
                    && _editHandle.HandleType != SKT_EH_TYPE_ID.SKT_EHT_MOVE)
                return false;
            Shape shape = _shape;
            Polygon poly = shape.GetPolygon();
            PointD surfaceNormal = poly.GetSurfaceNormal();
            int id = (int)mmt.GetID();
            if (id < poly.Count)
            {
                LineSeg side = poly.GetSide(id);
                pt0 = side.P0;
                pt1 = side.P1;
                if (mmt.Is3D)
                {
                    mmt.Container3D.Add(new LMC_OffsetAlongVec(surfaceNormal, 0.0, true, true));
                    // The second offset points from the side's midpoint toward the polygon's
                    // centre.
                    PointD vector = poly.GetCenterPoint() - side.GetMidPoint();
                    mmt.Container3D.Add(new LMC_OffsetAlongVec(vector, false, true, false));
                }
                return true;
            }
            int index = id - poly.Count;
            if (index >= poly.Count)
                return false;
            if (mmt.Is3D)
            {
                Dimensioned sourceSurface = shape.GetSourceSurface();
                if (sourceSurface != null)
                {
                    // If there is no source surface or no polygons for it, pt0 and pt1 stay at the
                    // origin while the method still returns true.
                    Polygons surfacePolys = HelperGetSurfacePolys(sourceSurface, 0);
                    if (surfacePolys != null)
                        MeasurableHelper.GetOutside3DMeasurementPoints(poly, surfacePolys, index, out pt0, out pt1);
                }
                mmt.Container3D.Add(new LMC_OffsetAlongVec(surfaceNormal, 0.0, true, true));
            }
            return true;
        }

        public bool GetAngularMeasurement(MSR_TYPE id, out PointD pt, out PointD vec)
        {
            pt = vec = PointD.Origin;
            return false;
        }

        public bool GetLinearArcMeasurement(MSR_TYPE id, ref Arc arcInfo, ref uint dispFlags)
        {
            return false;
        }

        public void GetMeasurements(bool is3d)
        {
            // Measurements are rebuilt from scratch, and Update runs only when some were produced.
            _measurements.Clear();
            if (GetMeasurements(_measurements, 0U, is3d))
                _measurements.Update();
        }

        public Measurements GetCurrMeasurements3d()
        {
            return _measurements;
        }

        public bool ShouldDisplayMeasurements()
        {
            return _measurements.Count > 0;
        }

        /// <summary>
        /// The IHasPolygon test comes first, so it wins over the wall and roof branches for objects
        /// that match both. A wall gives its polygons for the given side, and a Roof2 gives its
        /// selected face.
        /// </summary>
        public static Polygons HelperGetSurfacePolys(Dimensioned wallBase, int side)
        {
            if (wallBase is IHasPolygon iHasPolygon)
            {
                var surfacePolys = new Polygons();
                surfacePolys.Add(iHasPolygon.GetPolygon());
                return surfacePolys;
            }
            if (wallBase.IsA(TypeID.WallBase))
                return ((WallBase)wallBase).GetSurfacePolys(side);
            if (wallBase.IsA(TypeID.Roof2))
            {
                Roof2 roof2 = (Roof2)wallBase;
                var surfacePolys = new Polygons();
                surfacePolys.Add(roof2.GetPolygon(roof2.GetSelectedFace()));
                return surfacePolys;
            }
            return null;
        }

        private void CoalescePoints(Polygon poly)
        {
            // Walks backwards so that removals don't shift indices still to be visited. A vertex
            // is dropped when it is within the distance of either wrapping neighbour or of its
            // foot on the segment between them.
            for (int index = poly.Count() - 1; index >= 0; --index)
            {
                PointD pt1 = poly[index];
                PointD pt2 = poly.CircGetPoint(index - 1);
                if (pt1.IsEqualByDistance(pt2, COALESCE_PT_DIST))
                {
                    poly.RemovePoint(index);
                }
                else
                {
                    PointD pt3 = poly.CircGetPoint(index + 1);
                    if (pt1.IsEqualByDistance(pt3, COALESCE_PT_DIST))
                    {
                        poly.RemovePoint(index);
                    }
                    else
                    {
                        PointD snapPoint = new LineSeg(pt2, pt3).SnapPoint(pt1, 1E-06);
                        if (pt1.IsEqualByDistance(snapPoint, COALESCE_PT_DIST))
                            poly.RemovePoint(index);
                    }
                }
            }
        }

        #region Edit Handle Movement

        private Polygon MoveEditHandle(Polygon poly, LineSeg from, LineSeg to,
                                               EditHandle editHandle, bool snap)
        {
            if (poly == null)
                return poly;
            // Move handles carry the whole shape, and vertex and edge handles reshape it. Any
            // other handle type returns the polygon as it is.
            switch (editHandle.HandleType)
            {
                case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
                    return MoveEditHandleMove(poly, from, to, editHandle);
                case SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX:
                    return MoveEditHandlePoint(poly, from, to, editHandle.ID, snap);
                case SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE:
                    return MoveEditHandleEdge(poly, from, to, editHandle.ID, snap);
                default:
                    return poly;
            }
        }

        /// <summary>
        /// pt1 is where the previous ray meets the shape's plane. The target is the first move
        /// candidate other than the shape itself, or else the shape's level. Null means the shape
        /// is not moved.
        /// </summary>
        private Polygon MoveEditHandleMove(Polygon poly, LineSeg from, LineSeg to,
                                               EditHandle editHandle)
        {
            PlaneEq planeEq = poly.CalcPlaneEquation();
            if (!planeEq.LineIntersect(from.GetVector(), from.P0, out PointD pt1, 0.0))
                return null;
            Base b = null;
            if (MoveToCandidates != null)
            {
                foreach (Base b1 in MoveToCandidates)
                {
                    if (b1.ID != _shape.ID)
                    {
                        b = b1;
                        break;
                    }
                }
            }
            if (b == null)
                b = _shape.GetLevel();
            bool surfaceIsDest = b.ID == DestObj.ID;
            if (surfaceIsDest && b is StdRoof2 roof
                    && _shape is Shape shapeToMove)
            {
                // Sanity check: make sure the shape is actually on a face we can
                // preview.
                // FWIW, I have seen a case where this became half TRUE,
                // and it resulted in painting infinity. Left this guard in to prevent that.
                surfaceIsDest = ((StdRoof2)roof).GetSelectedFace() == shapeToMove.FaceID;
            }
            if (surfaceIsDest)
            {
                if (!planeEq.LineIntersect(to.GetVector(), to.P0, out PointD pt2, 0.0))
                    return null;
                // Example: hits at (0,0,0) then (5,2,0) shift every vertex by (5,2,0).
                PointD vectorDelta = pt2 - pt1;
                Mat4 mat4 = new Mat4();
                mat4.Translate(vectorDelta);
                poly.Transform(mat4);
                return poly;
            }
            // Moving onto a different object needs that object to be able to host a shape.
            if (!(b is ICanHostShape host))
                return null;
            PointD vector = to.GetVector();
            planeEq.GetVectorUpSlopeBasis(out PointD pt2_1, out PointD pt2_2);
            PointD normal = planeEq.GetNormal();
            Mat4 mat4_1 = new Mat4();
            // mat4_1 maps a frame made of the plane's U, V and normal, with its origin at the grab
            // point, into model space. Its inverse takes the polygon into that frame.
            mat4_1.Set3x4Col(pt2_1, pt2_2, normal, pt1);
            if (!mat4_1.Inverse4x4(out Mat4 mat4_2))
                return null;
            Polygon polygon = PlaceCustomShape3D.GetPolygon(host, Shape.GetSelectionFace(b));
            PointD vectorNormal = polygon.GetSurfaceNormal();
            // The host normal is flipped when needed so that it points against the current ray's
            // direction.
            if (vector.DotProduct(vectorNormal) > 0.0)
                vectorNormal = -vectorNormal;
            PlaneEq planeEq1 = polygon.CalcPlaneEquation();
            // The plane is negated when C is negative, so its C is never negative before the
            // up-slope basis is taken.
            if (planeEq1.C < 0.0)
                planeEq1 = planeEq1.Negate2();
            planeEq1.GetVectorUpSlopeBasis(out PointD vectorU, out PointD vectorV);
            // pt1 is reused as the current ray's hit on the host face, which becomes the shape's
            // new origin.
            if (!planeEq1.LineIntersect(vector, to.P0, out pt1, 1E-06))
                return null;
            // A vertical shape can only move onto a vertical face, and a non-vertical shape only
            // onto a non-vertical face.
            if (polygon.IsVertical() != poly.IsVertical())
                return null;
            TransferDestinationObjectInfo(b);
            Mat4 mat4_3 = new Mat4();
            mat4_3.Set3x4Col(vectorU, vectorV, vectorNormal, pt1);
            // The combined matrix takes the polygon into the old grab frame and then out into the
            // host face frame at the new hit, so the layout around the grab point is kept.
            Mat4 mat4_4 = mat4_3 * mat4_2;
            poly.Transform(mat4_4);
            return poly;
        }

        private Polygon MoveEditHandlePoint(Polygon poly, LineSeg from, LineSeg to,
                                                   int index, bool snap)
        {
            // A ray that misses the polygon's plane returns null, so DragTo leaves everything
            // unchanged.
            if (!poly.CalcPlaneEquation().LineIntersect(to.GetVector(), to.P0,
                    out PointD point, 0.0))
                return null;
            if (snap)
            {
                // Snaps first to the targets gathered in BeginDrag; a successful DoSnapping then
                // overrides that point.
                point = SnapTo(point, _snappablePolys, _snappableLines, 1016.0);
                if (DoSnapping(point, out PointD pt2))
                    point = pt2;
            }
            poly[index] = point;
            return poly;
        }

        private Polygon MoveEditHandleEdge(Polygon poly, LineSeg from, LineSeg to, int index,
                                           bool snap)
        {
            PlaneEq planeEq = poly.CalcPlaneEquation();
            bool isMovedEdge = planeEq.LineIntersect(to.GetVector(), to.P0, out PointD point,
                                        0.0);
            PointD pt1 = point;
            Polygon polygon1 = poly;
            // A snapped edge drag first builds a trial polygon so that EdgeSnapTo can see the
            // edge's current position. Error corners return an unchanged copy.
            if (isMovedEdge & snap)
            {
                polygon1 = GetMovedEdgePolygon(poly, index, point, out PointD corner1, out PointD corner2);
                if (corner1.IsError() || corner2.IsError())
                    return new Polygon(poly);
                point = EdgeSnapTo(index, polygon1, point, _snappablePolys, _snappableLines, 1016.0);
            }
            Polygon polygon2 = GetMovedEdgePolygon(polygon1, index, point, out PointD corner1_, out PointD corner2_);
            // If the snapped point makes the polygon self-intersect, the edge is rebuilt from the
            // unsnapped hit pt1.
            if (!pt1.IsEqual(point) && polygon2.SelfIntersect())
                polygon2 = GetMovedEdgePolygon(polygon1, index, pt1,
                    out corner1_, out corner2_);
            // Error corners, or a self-intersection in a horizontal polygon, give back an
            // unchanged copy of poly.
            if (corner1_.IsError() || corner2_.IsError()
                    || poly.IsHorizontal() && polygon2.SelfIntersect())
            {
                return new Polygon(poly);
            }
            // The new shape is copied into poly as well as returned.
            poly.Set(polygon2);
            return polygon2;
        }
        #endregion
    }
}
