/*
 * Drives interactive editing of one object's polygon through a single edit handle. The constructor
 * stores the handle, reads its object as IHasPolygon with that object's polygon, and asks the
 * subclass for a surface object. BeginDrag records the starting ray. Each DragTo intersects the
 * new ray with a plane, moves one vertex or one edge of the working polygon, and makes that ray
 * the next start. EndDrag merges close or nearly collinear points and hands the result to the
 * subclass through UpdateObjPolygon. Subclasses supply validation and the write-back, and may also
 * supply vertex snapping, the working plane and measurements.
 */
using System;
using System.Linq;
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public abstract class PolyEditPrim : EditPrimitive, IMeasurable
    {
        /// <summary>
        /// CoalescePoints passes this distance to IsEqualByDistance; a vertex within it of a
        /// neighbour, or of the line between its neighbours, is removed.
        /// </summary>
        protected const double COALESCE_PT_DIST = 7.9375;

        /// <summary>
        /// BeginDrag sets this ray, and DragTo advances it after each successful move.
        /// </summary>
        protected LineSeg       StartDragLocation;
        protected EditHandle    _editHandle;
        /// <summary>
        /// This working polygon is what drags change, Paint draws and EndDrag writes back. DragTo
        /// replaces it with whatever MoveEditHandle returns.
        /// </summary>
        protected Polygon       _poly;
        protected IHasPolygon   _obj;
        protected Base          _surfaceObj;

        protected abstract   void   UpdateObjPolygon();
        protected abstract   Base   GetSurfaceObj();
        public    abstract   bool   Validate();

        public PolyEditPrim(Document doc, EditHandle editHandle)
            : base(SKT_EP_TYPE.SKT_EPT_POLY_EDIT, doc)
        {
            _editHandle = editHandle;
            _obj = editHandle?.ObjPtr as IHasPolygon;
            _poly = _obj?.GetPolygon();
            // This call runs inside the base constructor, so an override can use _obj and _poly
            // but not fields that a derived constructor body assigns.
            _surfaceObj = GetSurfaceObj();
        }

        public void BeginDrag(View view, LineSeg startDragLocation)
        {
            StartDragLocation = startDragLocation;
            // This class's GetMeasurements adds nothing and returns false, so any measurements
            // come from subclass overrides. The return value is not used here.
            GetMeasurements(_measurements, 0, true);
            UpdateMeasurements();
        }

        public void DragTo(View view, LineSeg location, bool snap)
        {
            // Without a surface object, a handle or a ray, the step is ignored and
            // StartDragLocation stays as it was.
            if (_surfaceObj == null || _editHandle == null || location == null)
                return;

            Polygon poly = MoveEditHandle(_poly, StartDragLocation, location, _editHandle, snap);
            // A null result leaves both _poly and StartDragLocation unchanged.
            if (poly == null)
                return;
            _poly = poly;
            UpdateMeasurements();
            StartDragLocation = location;
        }

        public bool EndDrag(View view, PointD posWin, bool snap)
        {
            if (_poly != null)
            {
                // Points are merged before the write-back, so the subclass sees the cleaned
                // polygon. The method returns true whether or not a polygon exists.
                CoalescePoints(_poly);
                UpdateObjPolygon();
            }
            return true;
        }

        private Polygon MoveEditHandle(Polygon poly, LineSeg from, LineSeg to, EditHandle editHandle, bool snap)
        {
            if (poly == null)
                return poly;
            // Only vertex and edge handles move anything; any other handle type returns the
            // polygon unchanged.
            switch (editHandle.HandleType)
            {
                case SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX:
                    return MoveEditHandlePoint(poly, from, to, editHandle.ID, snap);
                case SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE:
                    return MoveEditHandleEdge(poly, from, to, editHandle.ID, snap);
                default:
                    return poly;
            }
        }

        private Polygon MoveEditHandlePoint(Polygon poly, LineSeg from, LineSeg to, int index, bool snap)
        {
            PlaneEq planeEq = GetSurfacePlaneEq();
            // The vertex lands where the current ray `to` meets the plane. `from` is not read, so
            // the position is absolute rather than a delta from the previous step. The polygon is
            // changed in place.
            planeEq.LineIntersect(to.GetVector(), to.P0, out PointD point, 0.0);
            if (snap)
                point = GetMovePointSnapPoint(point, index);
            poly[index] = point;
            return poly;
        }

        private Polygon MoveEditHandleEdge(Polygon poly, LineSeg from, LineSeg to,
                                               int index, bool snap)
        {
            PlaneEq planeEq = GetSurfacePlaneEq();
            planeEq.LineIntersect(to.GetVector(), to.P0, out PointD point, 0.0);
            Polygon movedEdgePoly = GetMovedEdgePolygon(poly, index,
                point, out PointD _, out PointD _);
            // The moved shape is also written into the passed polygon, so its contents match the
            // new copy that DragTo stores.
            poly.Set(movedEdgePoly);
            return movedEdgePoly;
        }

        /// <summary>
        /// Returns a new polygon in which the edge from vertex index to index+1 (wrapping) is
        /// replaced by the edge from GetMovedEdge, and outputs the new ends. If no moved edge can
        /// be formed, both corners are PointD.Origin and the input polygon itself is returned.
        /// </summary>
        protected Polygon GetMovedEdgePolygon(Polygon poly, int index,
                PointD point, out PointD newCorner1, out PointD newCorner2)
        {
            LineSeg lineSegMoved = GetMovedEdge(poly, index, point);
            if (lineSegMoved == null)
            {
                newCorner1 = PointD.Origin;
                newCorner2 = PointD.Origin;
                return poly;
            }
            newCorner1 = lineSegMoved.P0;
            newCorner2 = lineSegMoved.P1;
            Polygon polygon = new Polygon(poly)
            {
                [index] = newCorner1
            };
            // CircSetPoint wraps, so when index is the last vertex the second corner replaces
            // vertex 0.
            polygon.CircSetPoint(index + 1, newCorner2);
            return polygon;
        }

        /// <summary>
        /// Shifts the edge pt0-pt2 sideways so that it passes through point, then places its ends
        /// where the shifted line is closest to the lines of the neighbouring edges pt1-pt0 and
        /// pt2-pt3. Returns null when Polygon.NullOrEmpty(poly, 3) holds or either ClosestLineSeg
        /// call fails.
        /// </summary>
        protected LineSeg GetMovedEdge(Polygon poly, int index, PointD point)
        {
            if (Polygon.NullOrEmpty(poly, 3))
                return null;
            PointD pt1 = poly.CircGetPoint(index - 1);
            PointD pt0 = poly[index];
            PointD pt2 = poly.CircGetPoint(index + 1);
            PointD pt3 = poly.CircGetPoint(index + 2);
            PointD snapPoint = new LineSeg(pt0, pt2).SnapPoint(point, 1E-06);
            // snapPoint is the foot of point on the edge, so this is the sideways offset. For
            // example, edge (0,0)-(10,0) and point (4,3) give offset (0,3) and the shifted edge
            // (0,3)-(10,3).
            PointD pt1_1 = point - snapPoint;
            PointD p0 = pt0 + pt1_1;
            PointD p1 = pt2 + pt1_1;
            // The second output, which lies on the line through pt1 and pt0, becomes the new start
            // corner.
            if (!LineSeg.ClosestLineSeg(p0, p1, pt1, pt0, out PointD _, out PointD pointD1))
                return null;
            if (!LineSeg.ClosestLineSeg(p0, p1, pt3, pt2, out PointD _, out PointD pointD2))
                return null;
            return new LineSeg(pointD1, pointD2);
        }

        /// <summary>
        /// Walks backwards so that removing a vertex never shifts one still to be visited.
        /// Neighbours are read after earlier removals, so a run of close points can shrink step by
        /// step.
        /// </summary>
        private void CoalescePoints(Polygon poly)
        {
            for (int index = poly.Count() - 1; index >= 0; --index)
            {
                PointD current = poly[index];
                PointD previous = poly.CircGetPoint(index - 1);
                if (current.IsEqualByDistance(previous, COALESCE_PT_DIST))
                {
                    poly.RemovePoint(index);
                    continue;
                }
                PointD next = poly.CircGetPoint(index + 1);
                if (current.IsEqualByDistance(next, COALESCE_PT_DIST))
                {
                    poly.RemovePoint(index);
                    continue;
                }
                // The last test drops a vertex lying within the distance of the segment between
                // its neighbours, which removes nearly collinear points.
                PointD onLine = new LineSeg(previous, next).SnapPoint(current, 1E-06);
                if (current.IsEqualByDistance(onLine, COALESCE_PT_DIST))
                    poly.RemovePoint(index);
            }
        }

        /// <summary>
        /// By default vertices and edges move in the current polygon's own plane; a subclass may
        /// return another plane.
        /// </summary>
        protected virtual PlaneEq GetSurfacePlaneEq()
        {
            return _poly.CalcPlaneEquation();
        }

        /// <summary>
        /// Hook for vertex snapping; this default returns point unchanged.
        /// </summary>
        protected virtual PointD GetMovePointSnapPoint(PointD point, int index)
        {
            return point;
        }

        protected virtual PointD GetMoveEdgeSnapPoint(PointD point)
        {
            return point;
        }

        public virtual void Paint(DisplayParams dp)
        {
            dp.engine.SetLineWidth(3.0);
            dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
            dp.engine.Polygon(_poly, RenderFillType.RFT_BOTH);
            DisplayMeasurements(dp);
        }

        /// <summary>
        /// The default adds no measurements and returns false.
        /// </summary>
        public virtual bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            return false;
        }

        public virtual bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            pt0 = pt1 = PointD.Origin;
            return false;
        }

        public virtual bool GetAngularMeasurement(MSR_TYPE id, out PointD pt, out PointD vec)
        {
            pt = vec = PointD.Origin;
            return false;
        }

        public virtual bool GetLinearArcMeasurement(MSR_TYPE id, ref Arc arcInfo,
                                                    ref uint dispFlags)
        {
            return false;
        }
    }
}
