/*
 * Measures from a roof outline to nearby roof edges. Edge segments are gathered from the roofs on
 * a document's exterior level and loaded with AddLines. One of the two Update methods then takes a
 * vertical extents quad and builds ProjectedMeasurement2D entries: raised tick pairs linking the
 * quad to each edge within InclusionRadius2D. Those entries feed Display and the Measurable
 * overrides, which expose each one as a LinearMeasurement keyed by its list index. Until an Update
 * method has run, GetMeasurements returns false and Display draws nothing.
 */
using Sketch.Interface.Extras;
using Sketch.Sys;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
    [System.Serializable]
    public class EdgeMeasurements : Measurable
    {
        /// <summary>
        /// Candidate edges that every search scans; the indexes recorded in affectedLines refer to
        /// positions in this list.
        /// </summary>
        public LineSegs Lines;
        /// <summary>
        /// Lines hit by the last UpdateByEndPoints, drawn highlighted; UpdateByCenterPoint leaves
        /// it null.
        /// </summary>
        public LineSeg[] AffectedLinesSubset;
        /// <summary>
        /// Search radius in the XY plane; the searches compare squared 2D distances, so it is
        /// squared before use.
        /// </summary>
        public double InclusionRadius2D;
        /// <summary>
        /// Copy of the last quad passed to an Update method; GetMeasurements and
        /// GetLinearMeasurement report nothing while it fails the four-point NullOrEmpty check.
        /// </summary>
        private Polygon _extentsPoly;

        public Document Doc { get; }
        public List<ProjectedMeasurement2D> ProjectedMeasurements;

        public EdgeMeasurements(Document doc, double inclusionRadius2D)
        {
            Doc = doc;
            Lines = new LineSegs();
            _extentsPoly = new Polygon();
            InclusionRadius2D = inclusionRadius2D;
        }

        public void AddLines(List<LineSeg> newlines, double heightOffset)
        {
            // A zero offset stores the caller's segments as they are; any other offset stores new
            // segments with both ends shifted in Z.
            if (SktMathExt.EQ0(heightOffset))
                Lines.AddRange(newlines);
            else
            {
                var count = newlines.Count;
                for (var i = 0; i < count; i++)
                {
                    var ln = newlines[i];

                    var pt0 = ln.P0;
                    var pt1 = ln.P1;

                    pt0 = pt0.AddZ(heightOffset);
                    pt1 = pt1.AddZ(heightOffset);

                    Lines.Add(new LineSeg(pt0, pt1));
                }
            }
        }

        public void UpdateByCenterPoint(Polygon verticalExtentsQuad)
        {
            _extentsPoly = new Polygon(verticalExtentsQuad);
            // The midpoint search does not fill the highlight subset, so any highlight from an
            // earlier update is cleared.
            AffectedLinesSubset = null;

            ProjectedMeasurements = new List<ProjectedMeasurement2D>();

            var affectedLines = new List<int>();
            // Side 2 of the quad is measured against, and Z of the quad's P2 sets the lowest tick
            // base; affectedLines starts empty so its entries line up with the connectors
            // returned.
            var newMmts = FindNearByMeasurementsByMidPoint(verticalExtentsQuad.GetSide(2), _extentsPoly.P2.Z, affectedLines);
            ProjectedMeasurements.AddRange(newMmts);
        }

        public void UpdateByEndPoints(Polygon verticalExtentsQuad)
        {
            _extentsPoly = new Polygon(verticalExtentsQuad);
            AffectedLinesSubset = null;

            ProjectedMeasurements = new List<ProjectedMeasurement2D>();

            // Both corner searches append to one list, so a line near both P0 and P1 is listed
            // twice; the HashSet below removes the repeat before the highlight subset is built.
            var affectedLines = new List<int>();
            var idsP0 = FindNearByMeasurements(verticalExtentsQuad.P0, affectedLines);
            var idsP1 = FindNearByMeasurements(verticalExtentsQuad.P1, affectedLines);

            var affectedIds0 = new HashSet<int>(affectedLines).ToArray();
            var affectedLineCount0 = affectedIds0.Length;
            if (affectedLineCount0 > 0)
            {
                AffectedLinesSubset = new LineSeg[affectedLineCount0];
                for (var i = 0; i < affectedLineCount0; i++)
                    AffectedLinesSubset[i] = Lines[affectedIds0[i]];
            }

            ProjectedMeasurements.AddRange(idsP0);
            ProjectedMeasurements.AddRange(idsP1);
        }

        public void Display(DisplayParams dp)
        {
            // Highlighted edges are drawn first, then the black ticks over them.
            if (AffectedLinesSubset != null && Lines != null)
            {
                dp.engine.SetLineStyle(RenderLineStyle.Thicker);
                dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);

                var ln = AffectedLinesSubset.Length;
                for (var i = 0; i < ln; i++)
                    dp.engine.Line(AffectedLinesSubset[i]);
            }

            if (ProjectedMeasurements != null)
            {
                dp.engine.SetLineStyle(RenderLineStyle.Thicker);
                dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);

                var ln = ProjectedMeasurements.Count;
                for (var i = 0; i < ln; i++)
                    ProjectedMeasurements[i].Display(dp);
            }
        }

        public List<ProjectedMeasurement2D> FindNearByMeasurements(PointD pt, List<int> affectedLines)
        {
            // Ticks never start below Z of the extents quad's third point.
            var baseHigh = _extentsPoly.GetPoint(2).Z;

            var mmts = new List<ProjectedMeasurement2D>();

            var tolerance = InclusionRadius2D * InclusionRadius2D;
            // A quarter of the squared radius equals half the radius unsquared: with radius 10,
            // tolerance is 100 and endPtTolerance is 25, so a snap point may lie at most 5 beyond
            // a segment end.
            var endPtTolerance = tolerance / 4;

            var ln = Lines.Count;
            for (var i = 0; i < ln; i++)
            {
                var line = Lines[i];
                var t = line.SnapT(pt);
                var snapPt = line.GetPointByT(t);

                // t is not clamped, so snapPt can sit on the line's extension; points outside the
                // radius are dropped first.
                if (pt.DistanceSquared2D(snapPt) > tolerance) continue;

                // t below 0 means the snap falls past P0, which is accepted only within the
                // half-radius end allowance checked here.
                if (SktMathExt.LT0(t))
                    if (line.P0.DistanceSquared2D(snapPt) > endPtTolerance) continue;

                if (SktMathExt.GT1(t))
                    if (line.P1.DistanceSquared2D(snapPt) > endPtTolerance) continue;

                // Both ticks rise from the higher of the base height and the edge point, and end a
                // fixed 1524 above that; the edge-side tick keeps the edge point's own Z at its
                // foot.
                var high0 = baseHigh > snapPt.Z ? baseHigh : snapPt.Z;
                var high1 = high0 + 1524;

                var mi = new ProjectedMeasurement2D
                {
                    Pt0 = pt.SetZ(high1),
                    Pt0Base = pt.SetZ(high0),
                    Pt1 = snapPt.SetZ(high1),
                    Pt1Base = snapPt,
                };
                mmts.Add(mi);
                // Records the index into Lines so UpdateByEndPoints can highlight the matched
                // edge.
                affectedLines.Add(i);
            }

            return mmts;
        }

        public List<ProjectedMeasurement2D> FindNearByMeasurementsByMidPoint(LineSeg ln, double highestPt, List<int> affectedLines)
        {
            var mmts = new List<ProjectedMeasurement2D>();
            // Every connector added comes with one index in affectedLines, so entry i of each list
            // describes the same edge, provided affectedLines was empty on entry.
            GetConnectingMidPointLines(Lines, ln, out var tempMidLines, InclusionRadius2D, affectedLines);
            var tmpCount = tempMidLines.Count;
            // 16129 is 127 squared, so connectors shorter than 127 in 2D are skipped.
            var tolerance = 16129d;
            for (var i = 0; i < tmpCount; i++)
            {
                // The source edge's own midpoint height is used as the floor of its tick.
                var h = Lines[affectedLines[i]].GetMidPoint().Z;
                var line2D = tempMidLines[i];

                var p0 = line2D.P0;
                var p1 = line2D.P1;

                var high0 = highestPt > h ? highestPt : h;
                var high1 = high0 + 1524;

                if (p0.DistanceSquared2D(p1) < tolerance) continue;

                var mi = new ProjectedMeasurement2D
                {
                    Pt0 = p0.SetZ(high1),
                    Pt0Base = p0.SetZ(high0),
                    Pt1 = p1.SetZ(high1),
                    Pt1Base = p1.SetZ(h),
                };
                mmts.Add(mi);
            }
            return mmts;
        }

        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            if (Polygon.NullOrEmpty(_extentsPoly, 4) || ProjectedMeasurements == null)
                return false;
            var ln = ProjectedMeasurements.Count;
            for (var i = 0; i < ln; i++)
                mmts.Add(new LinearMeasurement(this, (MSR_TYPE)i, false, Doc));
            return true;
        }

        public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            pt0 = pt1 = PointD.Origin;
            if (Polygon.NullOrEmpty(_extentsPoly, 4))
                return false;
            // IDs outside the current list return false with both points at the origin.
            var id = (int)mmt.GetID();
            var count = ProjectedMeasurements.Count;
            if (id < 0 || id >= count)
                return false;
            var mm = ProjectedMeasurements[id];
            pt0 = mm.Pt0;
            pt1 = mm.Pt1;
            return true;
        }

        public void GetNearestMeasurement2D(PointD focusPoint, LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            if (ProjectedMeasurements == null || !ProjectedMeasurements.Any())
            {
                pt0 = pt1 = PointD.Origin;
                return;
            }

            // Linear scan for the entry whose Pt0-Pt1 midpoint is nearest focusPoint in 2D; since
            // only strictly larger distances are skipped, a tie goes to the later entry.
            var find = double.MaxValue;
            var closestMatchIndex = 0;

            var count = ProjectedMeasurements.Count;
            for (var i = 0; i < count; i++)
            {
                var ms = ProjectedMeasurements[i];

                var mid = PointD.GetMidPoint(ms.Pt0, ms.Pt1);

                var dist = focusPoint.Distance2D(mid);
                if (dist > find)
                    continue;

                find = dist;
                closestMatchIndex = i;
            }

            var mx = ProjectedMeasurements[closestMatchIndex];
            pt0 = mx.Pt0;
            pt1 = mx.Pt1;
        }

        /// <summary>
        /// For each source edge close to parallel with the destination, builds a 2D connector from
        /// the middle of their shared span on the destination to the source edge.
        /// </summary>
        public static void GetConnectingMidPointLines(LineSegs sourceLines, LineSeg destinationLine, out LineSegs midPointLines2D, double inclusionRadius2D, List<int> affectedLines)
        {
            var tolerance = inclusionRadius2D * inclusionRadius2D;

            midPointLines2D = new LineSegs();

            var destinationLine2D = destinationLine.ProjectXY();
            var sourceAngle = destinationLine2D.GetAngleXY();

            var count = sourceLines.Count;
            for (var i = 0; i < count; i++)
            {
                var srcLine2D = sourceLines[i].ProjectXY();

                // Edges failing ParallelCheck against the destination angle with tolerance 10 are
                // skipped.
                if (!ExteriorSurfaceOperator.ParallelCheck(srcLine2D.GetAngleXY(), sourceAngle, 10)) continue;

                var pt0 = srcLine2D.P0;
                var pt1 = srcLine2D.P1;

                var t0 = destinationLine2D.SnapT(pt0);
                // Clamping to 0..1 keeps only the part of the source's projection that overlaps
                // the destination segment.
                if (t0 < 0) t0 = 0;
                if (t0 > 1) t0 = 1;

                var t1 = destinationLine2D.SnapT(pt1);
                if (t1 < 0) t1 = 0;
                if (t1 > 1) t1 = 1;

                // Equal t values mean no overlap, for example a source lying entirely beyond the
                // same end, or one that projects to a single point.
                if (SktMathExt.EQ(t0, t1)) continue;

                // Example: destination (0,0)-(100,0), source (20,5)-(60,5): t0 0.2, t1 0.6, t 0.4,
                // p0 (40,0), p1 (40,5), squared distance 25.
                double t = 0;
                if (t0 < t1)
                    t = t0 + (t1 - t0) / 2;
                else
                    t = t1 + (t0 - t1) / 2;

                var p0 = destinationLine2D.GetPointByT(t);
                var p1Projt = srcLine2D.SnapT(p0);
                var p1 = srcLine2D.GetPointByT(p1Projt);
                if (p0.DistanceSquared2D(p1) > tolerance) continue;

                var l = new LineSeg(p0, p1);

                midPointLines2D.Add(l);

                // affectedLines may be null when a caller needs only the connectors.
                affectedLines?.Add(i);
            }
        }

        /// <summary>
        /// Pools StdRoof2 edge segments and wireframe edge lines into one list; either collection
        /// may be empty.
        /// </summary>
        public static LineSegs GetAllRoofTypeEdgeMeasurements(StdRoof2s roofs, List<RoofWireFrame2> roofsWf2)
        {

            var edgeLines = new LineSegs();
            foreach (var roof in roofs)
            {
                var roof2Edges = roof.EdgeLines;
                var roof2EdgeCount = roof2Edges.Count;
                if (roof2EdgeCount > 0)
                {
                    var roof2EdgeLines = new LineSegs(roof2EdgeCount);
                    for (var j = 0; j < roof2EdgeCount; j++)
                        roof2EdgeLines.Add(roof2Edges[j].Edge);

                    edgeLines.AddRange(roof2EdgeLines);
                }
            }

            if (roofsWf2.Any())
            {
                // Only the edge-line output is kept; the other outputs are discarded.
                RoofWireFrame2.GetEdgeAndOverhangLines(roofsWf2, out var lines2DEdgeLines, out _, true, out _);
                edgeLines.AddRange(lines2DEdgeLines);
            }

            return edgeLines;
        }

        public static EdgeMeasurements GetAllRoofTypeEdgeMeasurements(Document doc, StdRoof2s roofs, List<RoofWireFrame2> roofsWf2, double displayRadius)
        {
            var lines2DEdgeLines = GetAllRoofTypeEdgeMeasurements(roofs, roofsWf2);
            var edgeMeasurements = new EdgeMeasurements(doc, displayRadius);
            // Offset 0 keeps the edge segments at their own heights.
            edgeMeasurements.AddLines(lines2DEdgeLines, 0);

            return edgeMeasurements;
        }

        public static bool GetAllRoofTypeEdgeMeasurements(Document doc, double displayRadius, out EdgeMeasurements measurements)
        {
            measurements = null;

            var level = doc?.GetExteriorLevel();

            // Returns false only when the document or its exterior level is missing; a level with
            // no roofs still gives an object with no lines.
            if (level == null) return false;

            //collect all roof type objects
            var plRoof2s = new StdRoof2s();
            var plRoofWf2s = new List<RoofWireFrame2>();

            var types = new TypeIDs(TypeID.StdRoof2, TypeID.RoofWireFrameGroup, TypeID.RoofWireFrame2);
            var children = level.ChildrenOfExactTypes<Base>(types);
            foreach (var o in children)
            {
                if (o.IsA(TypeID.StdRoof2))
                    plRoof2s.Add((StdRoof2)o);
                else if (o.IsA(TypeID.RoofWireFrameGroup))
                {
                    // A wireframe group contributes its contained RWF2 wireframe.
                    var rwf2 = ((RoofWireFrameGroup)o).RWF2;
                    plRoofWf2s.Add(rwf2);
                }
                else if (o.IsA(TypeID.RoofWireFrame2))
                {
                    plRoofWf2s.Add((RoofWireFrame2)o);
                }
            }

            measurements = GetAllRoofTypeEdgeMeasurements(doc, plRoof2s, plRoofWf2s, displayRadius);
            return true;
        }

        /// <summary>
        /// One measurement: Pt0 and Pt1 are the raised ends whose span is reported, and the Base
        /// points are the feet of the two vertical ticks drawn to them.
        /// </summary>
        public class ProjectedMeasurement2D
        {
            public PointD Pt0;
            public PointD Pt0Base;
            public PointD Pt1;
            public PointD Pt1Base;
            public int ParentLineId;

            public void Display(DisplayParams dp)
            {
                dp.engine.Line(Pt0, Pt0Base);
                dp.engine.Line(Pt1, Pt1Base);
            }
        }
    }
}
