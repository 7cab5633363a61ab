/*
 * Base for cutting a polygon with a straight line through a picked point. Subclasses set
 * _polygonToSplit in their constructors. CalculateSplit, which SetOrientation re-runs, cuts that
 * polygon into _polygons and lists their sides in _edges, and each subclass's DoSplit turns the
 * pieces into objects. The cut is made in a flattened frame from GetFlopXYMatrix, and the pieces
 * are mapped back with its inverse. Through IMeasurable, each side of a piece is exposed as a
 * linear measurement whose ID is that side's index.
 */
using System;
using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    abstract class Split : IMeasurable
    {
        protected Base _obj;
        protected PointD _pt;

        protected Polygon _polygonToSplit;
        protected LineSeg _splitLineSeg;

        protected PointD _normal;

        protected Polygons _polygons;
        protected LineSegs _edges;

        protected readonly Document _doc;
        protected Mat4 _mat;
        protected Mat4 _inv;

        protected Boolean _snap;

        public abstract void DoSplit();

        public Split(Base obj, PointD pt, Document doc, Boolean snap, PointD normal) {
            _obj = obj;
            _pt = pt;
            _doc = doc;

            _polygons = new Polygons();
            _edges = new LineSegs();

            _snap = snap;
            _normal = normal;
        }

        public Polygons Polygons => _polygons;

        public void SetOrientation(SplitOrientation orientation) {
            this.CalculateSplit(orientation);
        }

        public virtual void CalculateSplit(SplitOrientation orientation) {
            // Only polygons whose surface normal has zero Z, that is, polygons lying in a vertical
            // plane, are split; for any other polygon _polygons keeps its previous contents.
            if (!_polygonToSplit.GetSurfaceNormal().Z.EQ0()) {
                return;
            }

            // Snapping moves _pt before the flop, so the split line passes through the snapped
            // position.
            if (_snap) {
                this.SnapPoint(orientation);
            }

            _mat = _polygonToSplit.GetFlopXYMatrix();
            _mat.Inverse4x4(out _inv);

            Polygon flopped = new Polygon(_polygonToSplit);
            flopped.Transform(_mat);
            _mat.Transform(_pt);

            BoundingCube bc = flopped.GetBoundingCube();
            // The bounding cube diagonal is used as the half-length, so the split line reaches
            // past every side of the polygon.
            Double diag = bc.DiagonalLength;

            PointD zaxisNormal = new PointD(0, 0, 1);

            PointD newNormal = zaxisNormal;

            // By default the line runs along Z; Vertical orientation uses the horizontal in-plane
            // direction given by _normal crossed with Z.
            if (orientation == SplitOrientation.Vertical) {
                newNormal = PointD.CrossProduct(_normal, zaxisNormal);
            }

            PointD normalDiag = newNormal * diag;
            _splitLineSeg = new LineSeg(_pt - normalDiag, _pt + normalDiag);

            _mat.Transform(newNormal);
            LineSeg lineSegFlopped = _splitLineSeg.Transform(_mat);
            Polygons output = new Polygons();
            Polygons output2 = new Polygons();
            flopped.LineIntersectXY(lineSegFlopped, output, output2);

            // The pieces from both output collections are merged into one list.
            Polygons outputs = new Polygons();
            outputs.AddRange(output);
            outputs.AddRange(output2);

            _polygons = outputs;

            // Pieces are unflopped before their edges are gathered, so measurements use the
            // original frame.
            UnflopPolygons();
            this.PopulateEdges();
        }

        /// <summary>
        /// Rounds the point's offset to the nearest multiple of 1524.0. Vertically the offset is
        /// measured from the polygon's lowest Z: a point 2000 above the bottom moves to 1524, since
        /// 2000/1524 ≈ 1.31 rounds to 1. Horizontally it is measured from the vertex farthest along
        /// the in-plane direction.
        /// </summary>
        private void SnapPoint(SplitOrientation orientation) {
            if (orientation == SplitOrientation.Vertical) {
                BoundingCube bc = _polygonToSplit.GetBoundingCube();
                if (!bc.IsEmpty()) {
                    PointD loPt = _pt.SetZ(bc.Lo.Z);
                    Double dist = Math.Round(_pt.Distance(loPt) / 1524.0) * 1524.0;
                    Double newZ = loPt.Z + dist;
                    _pt = _pt.SetZ(newZ);
                }
            }
            else {
                PointD orthoNormal = PointD.CrossProduct(_normal, new PointD(0, 0, 1));
                Double maxDot = Double.MinValue;
                PointD maxPt = PointD.Origin;

                foreach (PointD pt in _polygonToSplit) {
                    Double dot = orthoNormal.DotProduct(pt);
                    if (dot > maxDot) {
                        maxDot = dot;
                        maxPt = pt;
                    }
                }

                // maxDot stays at MinValue only when the polygon has no vertices, and then _pt is
                // left unchanged.
                if (maxDot != Double.MinValue) {
                    PointD edge = maxPt.SetZ(_pt.Z);
                    Double dist = Math.Round(_pt.Distance(edge) / 1524.0) * 1524.0;
                    // The point is placed back from that extreme vertex, at the point's own
                    // height, along the negative in-plane direction by the rounded distance.
                    _pt = edge + (-orthoNormal) * dist;
                }

            }
        }

        private void PopulateEdges() {
            _edges.Clear();
            foreach (Polygon poly in _polygons) {
                _edges.AddRange(poly.GetSides());
            }
        }

        private void UnflopPolygons() {
            foreach (Polygon poly in _polygons) {
                poly.Transform(_inv);

                // A piece whose normal points against _normal is reversed, so every piece faces
                // the same way as the picked surface.
                if (_normal.DotProduct(poly.GetSurfaceNormal()) < 0) {
                    poly.Reverse();
                }
            }
        }

        public Boolean GetAngularMeasurement(MSR_TYPE id, out PointD pt, out PointD vec) {
            pt = vec = PointD.Origin;
            return false;
        }

        public Boolean GetLinearArcMeasurement(MSR_TYPE id, ref Arc arcInfo, ref uint dispFlags) {
            return false;
        }

        public Boolean GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1) {
            pt0 = pt1 = PointD.Origin;

            // The measurement ID is the index into _edges that GetMeasurements assigned, so _edges
            // must not change between the two calls.
            LineSeg edge = _edges[(Int32)mmt.GetID()];
            pt0 = edge.P0;
            pt1 = edge.P1;

            mmt.Container3D.Add(new LMC_OffsetAlongVec(_normal, false, true, true));
            return true;
        }

        public Boolean GetMeasurements(Measurements mmts, uint sets, bool is3D) {
            Int32 id = 0;
            // IDs count up from 0 in _edges order, with one linear measurement for each side.
            foreach (LineSeg seg in _edges) {
                LinearMeasurement mmt = new LinearMeasurement(this, (MSR_TYPE)id, is3D, _doc);

                mmts.Add(mmt);
                id++;
            }
            return true;
        }
    }
}
