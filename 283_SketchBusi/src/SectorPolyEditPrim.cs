/*
 * Drives interactive editing of a sector's interior polygon on the wall surface or exterior
 * surface that contains it. Each edit writes the polygon back to the sector, painting draws it as
 * a thick outline with measurements, and Validate accepts it only when it sits inside the surface
 * polygon. When a vertex moves, a snapping manager is filled once with guide lines and then reused
 * for as long as it reports ready. These lines run vertically and horizontally through the other
 * vertices, along the surface edges and, for a wall surface without a room, along the projected
 * edges of the wall's opposite side. Each vertex measures two values: the length of its side, and
 * the distance from the side's midpoint to the surface boundary.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class SectorPolyEditPrim : PolyEditPrim
    {
        public SectorPolyEditPrim(Document doc, EditHandle editHandle)
            : base(doc, editHandle)
        {
        }

        private readonly SnappingManager _snappingManager = new SnappingManager();

        /// <summary>
        /// Null when the edited object is not a Sector, so the members below that use it assume a
        /// sector is being edited.
        /// </summary>
        private Sector Sector
        {
            get { return _obj as Sector; }
        }

        /// <summary>
        /// Only WallSurface and ExteriorSurface give a polygon; any other surface object, or none,
        /// yields null.
        /// </summary>
        private Polygon GetSurfacePolygon()
        {
            var surfaceObj = GetSurfaceObj();
            Polygon poly = null;

            if (surfaceObj is WallSurface)
                poly = (surfaceObj as WallSurface).GetPolygon();
            else if (surfaceObj is ExteriorSurface)
                poly = (surfaceObj as ExteriorSurface).GetPolygon();
            return poly;
        }

        protected override void UpdateObjPolygon()
        {
            Sector.SetInteriorPolygon(_poly);
        }

        /// <summary>
        /// A valid exterior surface ID takes precedence over a containing wall; when neither ID is
        /// valid there is no surface.
        /// </summary>
        protected override Base GetSurfaceObj()
        {
            if (Sector.ContainExteriorSurfaceID.IsValid())
                return Sector.GetContainExteriorSurface();
            if (Sector.ContainWallID.IsValid())
            {
                var wall = Sector.GetContainWall();
                return wall.GetSurface(Sector.ContainWallSurface);
            }

            return null;
        }

        public override void Paint(DisplayParams dp)
        {
            dp.engine.SetLineWidth(3);
            dp.engine.SetPenColor(DrawProps.GetDrawProp(DrawingProps.DRAG_FEEDBACK).FillColor);
            dp.engine.Polygon(_poly, RenderFillType.RFT_OUTLINE);

            DisplayMeasurements(dp);
        }

        /// <summary>
        /// The rules are built from the vertex count and the dragged index as they are on the first
        /// call. Later calls reuse them while the manager stays ready.
        /// </summary>
        protected override PointD GetMovePointSnapPoint(PointD point, int index)
        {
            var sp = new SnappingManager.Params();
            if (!_snappingManager.IsReady())
            {
                var poly = GetSurfacePolygon();
                var surface = _surfaceObj as WallSurface;

                // Without a surface polygon the manager is preprocessed with no rules, and the raw
                // point is returned unprojected for this call.
                if (poly == null)
                {
                    _snappingManager.PreProcessSnapRules(sp);
                    return point;
                }

                var plane = poly.CalcPlaneEquation();
                var xDir = new PointD(0, 0, 1);
                // xDir is world vertical, and its cross product with the surface normal gives a
                // horizontal direction within the surface, so each vertex contributes one vertical
                // and one horizontal guide.
                var yDir = PointD.CrossProduct(xDir, poly.GetSurfaceNormal());

                for (var i = 0; i < _poly.Count; i++)
                {
                    // The dragged vertex is skipped so it cannot snap to guides through its own
                    // old position.
                    if (i == index) continue;
                    var origin = _poly[i];
                    var proj = plane.ProjectPointToPlane(origin);

                    _snappingManager.AddSnapLineRule(new LineSeg(proj, proj + xDir), false);
                    _snappingManager.AddSnapLineRule(new LineSeg(proj, proj + yDir), false);
                }

                foreach (var seg in poly.GetSides())
                    _snappingManager.AddSnapLineRule(seg, true);

                if (surface != null)
                {
                    // Only a wall surface that belongs to no room also snaps to the other face of
                    // the same wall; side 0 maps to 1 and anything else to 0.
                    if (surface.GetRoom() == null)
                    {
                        var wall = surface.GetWall();
                        var side = surface.Side == 0 ? 1 : 0;

                        var sideSurface = wall.GetSurface(side);
                        if (sideSurface != null)
                        {
                            foreach (var seg in sideSurface.GetPolygon().GetSides())
                            {
                                var sp0 = plane.ProjectPointToPlane(seg.P0);
                                var sp1 = plane.ProjectPointToPlane(seg.P1);
                                _snappingManager.AddSnapLineRule(new LineSeg(sp0, sp1), true);
                            }
                        }
                    }
                }
                _snappingManager.PreProcessSnapRules(sp);
            }

            var bestSnapPt = _snappingManager.GetBestSnapPoint(sp, point);

            // The snapped point is projected onto the edited polygon's own plane, so snapping
            // never lifts a vertex off that plane.
            var plane1 = _poly.CalcPlaneEquation();
            var nPt = plane1.ProjectPointToPlane(bestSnapPt);
            return nPt;
        }

        public override bool Validate()
        {
            var poly = GetSurfacePolygon();
            if (poly == null)
                return false;

            // Both polygons go through the same flop matrix taken from the surface polygon, so the
            // containment test runs in matching coordinates.
            var mat = poly.GetFlopXYMatrix();
            var flipped = new Polygon(poly);
            flipped.Transform(mat);
            var poly2 = new Polygon(_poly);
            poly2.Transform(mat);

            return flipped.IsPolyInsidePoly(poly2);
        }

        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            // Measurement IDs are paired per side: side i gets 2i for its length and 2i+1 for its
            // distance to the surface boundary.
            for (uint i = 0; i < _poly.Count; ++i)
            {
                mmts.Add(new LinearMeasurement(this, (MSR_TYPE)(i * 2), true, _doc));
                mmts.Add(new LinearMeasurement(this, (MSR_TYPE)(i * 2 + 1), true, _doc));
            }
            return true;
        }

        public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            pt0 = pt1 = PointD.Origin;
            if (!mmt.Is3D)
                return false;

            var id = mmt.GetID();
            // An even ID selects the side length and an odd ID the boundary distance; integer
            // division recovers the side, e.g. ID 5 gives side 2, distance measurement.
            var isSectionMmt = id % 2 == 0;
            var side = isSectionMmt ? (int)id / 2 : (int)id / 2;

            var seg = _poly.GetSide((int)side);
            var oursurfaceNormal = _poly.GetSurfaceNormal();

            if (isSectionMmt)
            {
                mmt.Container3D.Add(new LMC_OffsetAlongVec(oursurfaceNormal, false, true, true));
                pt0 = seg.P0;
                pt1 = seg.P1;
            }
            else
            {
                var surfacePoly = GetSurfacePolygon();
                if (surfacePoly == null)
                    return false;

                // The cross product of the side direction and the surface normal, normalized,
                // points perpendicular to the side within the polygon's plane; it defines a
                // 127.0-long probe from the side's midpoint.
                var v2 = PointD.CrossProduct(seg.GetVector(), oursurfaceNormal);
                var v3 = v2.Normalize();
                pt0 = seg.GetMidPoint();
                var pt2 = pt0 + v3 * 127.0;

                var minDist = double.MaxValue;
                foreach (var surfaceSeg in surfacePoly.GetSides())
                {
                    // Only hits at or ahead of the midpoint (t0 ≥ 0) count, and the smallest t0
                    // wins, so pt1 is the closest point on the probe line to the nearest surface
                    // edge in that direction.
                    if (LineSeg.ClosestLineSeg(pt0, pt2, surfaceSeg.P0, surfaceSeg.P1, out var cP0, out var cP1, out var t0, out var t1) && t0.GE0() && minDist > t0)
                    {
                        minDist = t0;
                        pt1 = cP0;
                    }
                }
                // No qualifying surface edge means there is nothing to measure to.
                if (minDist == double.MaxValue)
                    return false;
                mmt.Container3D.Add(new LMC_OffsetAlongVec(oursurfaceNormal, false, true, true));
            }

            return true;
        }
    }
}
