/*
 * Finds exterior surfaces that lie on top of each other and keeps the results for display. Inspect
 * compares one surface with the other surfaces on its level and stores each overlap as an
 * OverlapRecord in Overlaps. CameraDisplay and FillRenderList then draw those records. The static
 * overloads do the geometry. First ParallelSubset keeps only candidates parallel to the surface.
 * Then a candidate counts when both its top and bottom sides overlap the surface's sides and the
 * top overlap lies near the surface plane.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
    public class ExteriorSurfacesInspector
    {
        /// <summary>
        /// Each record holds the IDs of the two surfaces, the shared polygon, and two copies of
        /// that polygon for drawing.
        /// </summary>
        public class OverlapRecord
        {
            public SktID ExtSurf;
            public SktID OtherExtSurf;
            public Polygon OverlapPoly;
            public Polygon RenderPoly0;
            public Polygon RenderPoly1;

            public OverlapRecord(SktID id0, SktID id1, Polygon poly)
            {
                ExtSurf = id0;
                OtherExtSurf = id1;
                OverlapPoly = poly;
                // Each copy is shifted half a unit along the normal, one each way, so the two
                // rendered faces sit one unit apart on either side of the overlap plane.
                PointD nrml = OverlapPoly.GetSurfaceNormal();
                PointD translation0 = nrml * .5;
                PointD translation1 = nrml * -.5;

                this.RenderPoly0 = new Polygon(OverlapPoly);
                RenderPoly0.Translate(translation0);
                this.RenderPoly1 = new Polygon(OverlapPoly);
                RenderPoly1.Translate(translation1);
            }
        }

        public ExteriorSurface ExtSurf;
        /// <summary>
        /// The distance tolerance is squared before use, so 127 becomes 16129 and is compared with
        /// squared 2D distances.
        /// </summary>
        public double EpsilonOverlapDistanceCheck;
        public double EpsilonOverlapParallelSamePoint;
        /// <summary>
        /// This value is in degrees; Inspect converts it with Angle.ToTurnDegrees before passing it
        /// on.
        /// </summary>
        public double EpsilonOverlapParallelAngle;
        public List<OverlapRecord> Overlaps;

        public ExteriorSurfacesInspector()
        {
            ExtSurf = null;
            Overlaps = new List<OverlapRecord>();
            EpsilonOverlapDistanceCheck = 127.0;            // a bit less than half an inch
            EpsilonOverlapParallelSamePoint = .001;
            EpsilonOverlapParallelAngle = 2.0;
        }

        public void CameraDisplay(DisplayParams dp)
        {
            if (Overlaps != null)
            {
                int cnt = Overlaps.Count;
                // Every overlap is filled red, both offset copies, each with the normal of the
                // unshifted overlap polygon.
                dp.engine.SetFillColor(SysCore.STDCOLOR_RED);
                for (int i = 0; i < cnt; ++i)
                {
                    OverlapRecord ovrLap = Overlaps[i];
                    PointD normal = ovrLap.OverlapPoly.GetSurfaceNormal();
                    if (ovrLap.RenderPoly0 != null)
                        dp.engine.Polygon(ovrLap.RenderPoly0, normal, RenderFillType.RFT_FILL);
                    if (ovrLap.RenderPoly1 != null)
                        dp.engine.Polygon(ovrLap.RenderPoly1, normal, RenderFillType.RFT_FILL);
                }
            }
        }

        public void FillRenderList(RenderList rndList)
        {
            if (Overlaps != null)
            {
                int cnt = Overlaps.Count;
                for (int i = 0; i < cnt; ++i)
                {
                    OverlapRecord ovrLap = Overlaps[i];
                    PointD normal = ovrLap.OverlapPoly.GetSurfaceNormal();
                    // Both offset copies go into the render list with the same normal as in
                    // CameraDisplay.
                    ExteriorSurface.FillRenderList(rndList, ovrLap.RenderPoly0, normal, 0);
                    ExteriorSurface.FillRenderList(rndList, ovrLap.RenderPoly1, normal, 0);
                }
            }
        }

#pragma warning disable 219
        public void Inspect(ExteriorSurface extSurf)
        {
            // Overlaps is replaced by a new list on each call; a null surface leaves it empty.
            CheckForOverlappingExteriorSurfaces
                (extSurf, out Overlaps, EpsilonOverlapDistanceCheck, EpsilonOverlapParallelSamePoint,
                    Angle.ToTurnDegrees(EpsilonOverlapParallelAngle));
        }
#pragma warning restore 219

        //
        //  checks ALL exterior surfaces of a Level, O(N)^2 complexity,
        //  so use with caution, perhaps only during debugging
        //
        public static bool CheckForOverlappingExteriorSurfaces
            (ExteriorSurfaces extSurfs,
             out List<OverlapRecord> overlaps,
             double epsDistance, double epsPoint, Angle.Turn epsAngle)
        {
            overlaps = new List<OverlapRecord>();
            // Surface i is tested only against surfaces from i + 1 onward, so each pair is
            // examined once. All findings go into one shared list.
            int cnt = extSurfs.Count;
            for (int i = 0; i < cnt; ++i)
                CheckForOverlappingExteriorSurfaces(extSurfs[i], i + 1, extSurfs, overlaps, epsDistance, epsPoint, epsAngle);
            bool any = overlaps.Any();
            return any;
        }

        public static bool CheckForOverlappingExteriorSurfaces
            (ExteriorSurface exSurf, int startIndex,
             ExteriorSurfaces extSurfs,
             List<OverlapRecord> overlaps,
             double epsDistance, double epsPoint, Angle.Turn epsAngle)
        {
            // Only surfaces parallel to exSurf, taken from startIndex on, are examined; if there
            // are none, the method returns false at once.
            if (!ExteriorSurface.ParallelSubset(exSurf, extSurfs, startIndex, epsPoint, epsAngle, out ExteriorSurfaces subset))
                return false;
            double epsDistanceSq = epsDistance * epsDistance;
            // Side 0 is treated as the top edge and side 1 as the bottom edge, for both this
            // surface and each candidate.
            LineSeg exTopLn = exSurf.GetSide(0), exBotLn = exSurf.GetSide(1);
            PlaneEq exSurfPlaneEq = exSurf.GetPlaneEquation();
            bool overlap = false;
            int cnt1 = subset.Count;
            // get the actual overlapping points for further inspection and for rendering, if needed
            for (int i = 0; i < cnt1; ++i)
            {
                ExteriorSurface otherExtSurf = subset[i];
                LineSeg otherTopLn = otherExtSurf.GetSide(0), otherBotLn = otherExtSurf.GetSide(1);
                // The top edges and the bottom edges must both overlap, with zero tolerance, for
                // the pair to be considered.
                if (LineSeg.OverlapOfTwoLines(exTopLn, otherTopLn, 0.0, out LineSeg topOverlap) &&
                    LineSeg.OverlapOfTwoLines(exBotLn, otherBotLn, 0.0, out LineSeg botOverlap))
                {
                    // walls may very well overlap if roof wall segments were not taken out before calling this method
                    PointD topPt0 = topOverlap.P0;
                    PointD topPt1 = topOverlap.P1;
                    // The ends of the top overlap are projected onto this surface's plane to
                    // measure how far they stand from it.
                    PointD proj0 = exSurfPlaneEq.ProjectPointToPlane(topPt0);
                    PointD proj1 = exSurfPlaneEq.ProjectPointToPlane(topPt1);
                    double distSq0 = proj0.DistanceSquared2D(topPt0);
                    double distSq1 = proj1.DistanceSquared2D(topPt1);
                    // A candidate is dropped only when both ends are farther than the tolerance;
                    // one end within tolerance is enough to keep it.
                    if (distSq0.GT0(epsDistanceSq) && distSq1.GT0(epsDistanceSq))
                        // both points lie off the plane, so the surfaces do not overlap
                        continue;
                    PointD topPt = botOverlap.P0;
                    PointD botPt = botOverlap.P1;
                    double zTop = topPt.Z;
                    double zBot = botPt.Z;
                    // The overlap quad spans the top overlap in plan, starts at the Z of the
                    // bottom overlap's first point, and uses the difference between its two Z
                    // values as the height argument.
                    Polygon poly = Polygon.ConstructVerticalQuad(topPt0, topPt1, zTop, zBot - zTop);
                    OverlapRecord ovrLap = new OverlapRecord(exSurf.ID, otherExtSurf.ID, poly);
                    overlaps.Add(ovrLap);
                    overlap = true;
                }
            }
            return overlap;
        }

        public static bool CheckForOverlappingExteriorSurfaces
            (ExteriorSurface extSurf,
             out List<OverlapRecord> overlaps,
             double epsDistance, double epsPoint, Angle.Turn epsAngle)
        {
            overlaps = new List<OverlapRecord>();
            if (extSurf == null)
                return false;
            // Candidates are every other exterior surface on the same level, excluded by
            // reference, and all are searched from index 0.
            Level level = extSurf.GetLevel();
            ExteriorSurfaces extSurfs = new ExteriorSurfaces();
            foreach (ExteriorSurface otherExtSurf in level.GetExteriorSurfaces())
                if (otherExtSurf != extSurf)
                    extSurfs.Add(otherExtSurf);
            return CheckForOverlappingExteriorSurfaces(extSurf, 0, extSurfs, overlaps, epsDistance, epsPoint, epsAngle);
        }

    }   // end of ExteriorSurfacesInspector
}
