/*
 * Turns a wall's polygons into framing members: vertical studs and plates along polygon sides.
 * GenerateWallStuds drives it. It moves copies of the polygons into the wall's elevation space
 * with _trans, lays a grid of candidate stud lines across their bounds, and cuts each candidate
 * where it crosses polygon sides. It keeps the pieces lying inside a polygon and merges touching
 * collinear pieces. Plates come from polygon sides chosen by PlatePos, after which studs are
 * shortened to clear the plates, and all results are moved back with _revTrans before being
 * appended to the caller's lists.
 */
using System;
using System.Collections.Generic;

using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    partial class FramePoly
    {
        /// <summary>
        /// Chooses which polygon sides become plates (see ShouldPlacePlate); NONE also drops the
        /// end studs, and ARCWALL drops the grid of candidate studs, so an arced wall's studs come
        /// only from its sides along Y.
        /// </summary>
        public enum PlatePos
        {
            NONE,
            WALL,
            ROOFWALL,
            ARCWALL,
            SCWALL,
        };

        /// <summary>
        /// Distance in XY within which two stud endpoints count as touching in CoalesceSticks.
        /// </summary>
        public const int POLY_EPSILON = 6;

        protected WallBase _pWall;
        /// <summary>
        /// Filled by the wall's GetElevationTransforms on each GenerateWallStuds call; _trans moves
        /// geometry into elevation space, where candidate studs run along Y, and _revTrans moves
        /// results back.
        /// </summary>
        protected Transform _trans;
        protected Transform _revTrans;
        /// <summary>
        /// Stud depth sets the inset of the first and end studs (half of it), the shortest stud
        /// kept (twice it) and how far stud ends are pulled back from plates.
        /// </summary>
        protected double _studDepth;

        /// <summary>
        /// Holds the caller's polygons until TransformPolys replaces each entry with a moved copy.
        /// </summary>
        Polygons _polys = new Polygons();

        LineSegs _studs = new LineSegs();
        LineSegs _plates = new LineSegs();

        /// <summary>
        /// Leaves _polys empty, so GenerateWallStuds on such an instance returns false at once
        /// without using the null wall.
        /// </summary>
        public FramePoly()
        {

        }
        public FramePoly(Polygons pPolys, WallBase pWall, double studDepth)
        {
            _pWall = pWall;
            _polys.Clear();
            _polys.AddRange(pPolys);
            _trans = new Transform();
            _revTrans = new Transform();
            _studDepth = studDepth;
        }

        /// <summary>
        /// Returns true when at least one stud or plate was produced; results are appended to
        /// pStuds and pPlates, which are not cleared here.
        /// </summary>
        public bool GenerateWallStuds(LineSegs pStuds, LineSegs pPlates, PlatePos platePos)
        {
            if (_polys.Count == 0)
                return false;

            _pWall.GetElevationTransforms(_trans, _revTrans, 0);

            bool ret = false;

            // Working lists are reset so only this call's members are transformed back and handed
            // out.
            _studs.Clear();
            _plates.Clear();

            Polygons wallPolys = new Polygons();
            BoundingCube bc = TransformPolys(wallPolys);

            LineSegs possibleStuds = new LineSegs();

            if (platePos != PlatePos.ARCWALL)
            {
                GatherPossibleStuds(in bc, possibleStuds, platePos);
                GenerateStuds(wallPolys, possibleStuds);
            }
            // Plates must exist before ShrinkStuds runs, because it only pulls stud ends back when
            // plates were found.
            GenerateWallPlates(platePos);
            ShrinkStuds(_studs);

            // Studs and plates are still in elevation space here; _revTrans returns them to the
            // wall's own coordinates.
            int n = _studs.Count;
            if (n > 0)
            {
                for (int i = 0; i < n; i++)
                    _studs[i] = _studs[i].Transform(_revTrans);
                pStuds.AddRange(_studs);
                ret = true;
            }

            int m = _plates.Count;
            if (m > 0)
            {
                for (int i = 0; i < m; i++)
                    _plates[i] = _plates[i].Transform(_revTrans);
                pPlates.AddRange(_plates);
                ret = true;
            }

            return ret;
        }
        /// <summary>
        /// Moves the wall polygons into elevation space (_trans), where GenerateWallPlates reads
        /// them, puts the same polygons in wallPolys and returns their bounds. The caller's
        /// polygons are left as they are: the moved ones are copies.
        /// </summary>
        BoundingCube TransformPolys(Polygons wallPolys)
        {
            BoundingCube bc = BoundingCube.Empty;
            for (int i = 0; i < _polys.Count; i++)
            {
                var poly = new Polygon(_polys[i]);
                poly.Transform(_trans);
                // Replacing the entry makes _polys and wallPolys share the same moved Polygon
                // objects, so GenerateWallPlates' in-place transforms act on both; it runs after
                // GenerateStuds has read wallPolys.
                _polys[i] = poly;
                wallPolys.Add(poly);
                bc = bc + poly.GetBoundingCube();
            }
            return bc;
        }
        protected virtual void GatherPossibleStuds(in BoundingCube bc, LineSegs pStuds, PlatePos pos)
        {
            pStuds.Clear();

            // Stud spacing on centres, as FrameWall reads it for the wall's construction.
            double studSize = FramingItem.FRMC_GetInSKU(_pWall.WallConstruction == WallConstructionID.WC_METAL_STUD ? _pWall.MetalStudCenter : _pWall.StudCenter, _pWall.GetIsMetric());
            double wallWidth = bc.DeltaX;

            // Candidates sit at LoX + depth/2 + k·spacing for k = 1..n, since x advances before
            // each is made. With LoX 0, width 120, spacing 16 and depth 3.5, n = 7 + 1 = 8, giving
            // x = 17.75, 33.75, … 129.75, the last past the right edge.
            double x = bc.LoX + _studDepth / 2;
            int n = (int)(wallWidth / studSize) + 1;

            // End studs sit just inside the two vertical edges of the bounds; see AddEndStuds.
            if (pos != PlatePos.NONE)
                AddEndStuds(in bc, pStuds);

            for (int i = 0; i < n; i++)
            {
                x += studSize;
                // Each candidate spans the full bounding height at the front Z, so GenerateStuds
                // can cut it wherever polygon sides cross it.
                PointD p0 = new PointD(x, bc.LoY, bc.HiZ);
                PointD p1 = new PointD(x, bc.HiY, bc.HiZ);

                LineSeg ls = new LineSeg(p0, p1);

                pStuds.Add(ls);
            }
        }

        void GenerateWallPlates(PlatePos pos)
        {
            int n = _polys.Count;
            for (int pi = 0; pi < n; pi++)
            {
                Polygon pPoly = _polys[pi];

                List<int> plateIndices = new List<int>(pPoly.Count);

                // Sides are chosen from the polygon as it stands in _polys, before the transform
                // below.
                for (int j = 0; j < pPoly.Count; j++)
                {
                    LineSeg pWallPlate = pPoly.GetSide(j);
                    if (ShouldPlacePlate(pos, pWallPlate))
                        plateIndices.Add(j);
                }

                if (plateIndices.Count > 0)
                {
                    // The chosen sides are read after applying _trans to the polygon in place, and
                    // _revTrans is applied to the same object afterwards.
                    pPoly.Transform(_trans);

                    for (int i = 0; i < plateIndices.Count; i++)
                    {
                        int plateIndex = plateIndices[i];
                        LineSeg pWallPlate = pPoly.GetSide(plateIndex);

                        PointD axis = new PointD(0, 1, 0);
                        PointD dir = pWallPlate.GetVector();

                        // On an arced wall, a side running along ±Y, the direction of the
                        // candidate studs, is kept as a stud rather than a plate.
                        if (_pWall.IsArcedWall && axis.IsEqualOrOpposite(dir))
                        {
                            AddStud(pWallPlate);
                        }
                        else
                        {
                            AddPlate(pWallPlate);
                        }
                    }
                    pPoly.Transform(_revTrans);
                }
            }
        }
        /// <summary>
        /// WALL, ROOFWALL and ARCWALL take every side and NONE takes none; SCWALL takes only sides
        /// whose projection onto XY has non-zero length.
        /// </summary>
        static bool ShouldPlacePlate(PlatePos pos, LineSeg plate)
        {
            if (pos == PlatePos.ROOFWALL || pos == PlatePos.WALL || pos == PlatePos.ARCWALL)
                return true;
            if (pos == PlatePos.NONE)
                return false;
            return !plate.GetVectorXY().IsZero();
        }
        /// <summary>
        /// Points whose t values SktMathExt.EQ treats as equal compare as tied, so their order
        /// after a sort is not fixed by t.
        /// </summary>
        static int CompareIntersectionPointsByT(IsectPoint p1, IsectPoint p2)
        {
            if (SktMathExt.EQ(p1.t, p2.t))
                return 0;
            else if (p1.t < p2.t)
                return -1;
            else
                return 1;
        }

        /// <summary>
        /// Each candidate is split at its crossings with polygon sides, sorted along the candidate,
        /// and each span between neighbours becomes a stud if its midpoint lies inside a polygon.
        /// For crossings at t 0, 0.3, 0.7 and 1, if the midpoint of 0.3–0.7 lies in no polygon,
        /// that span is dropped and two studs remain.
        /// </summary>
        void GenerateStuds(Polygons pPolys, LineSegs pPossibleStuds)
        {
            int n = pPossibleStuds.Count;
            for (int i = 0; i < n; i++)
            {
                IsectPoints ips = new IsectPoints();

                LineSeg stud = pPossibleStuds[i];

                if (GetIntersectPoints(pPolys, stud, ips))
                {
                    ips.Sort(CompareIntersectionPointsByT);

                    int cnt = ips.Count;
                    for (int j = 0; j < cnt - 1; j++)
                    {
                        IsectPoint ip1 = ips[j];
                        IsectPoint ip2 = ips[j + 1];

                        // Spans shorter than 3 units in XY are skipped, such as two hits reported
                        // at a shared polygon vertex.
                        if (ip1.pt.IsEqualByDistanceXY(ip2.pt, 3))
                            continue;

                        LineSeg studCut = new LineSeg(ip1.pt, ip2.pt);
                        PointD ptMiddle = studCut.GetMidPoint();

                        // A span is added once for each polygon that contains its midpoint.
                        foreach (Polygon pPoly in pPolys)
                            if (pPoly.IsPtInside(ptMiddle))
                                AddStud(studCut);
                    }
                }
            }

            // Pieces of one candidate that meet end to end are joined back into one stud.
            CoalesceSticks(_studs);
        }
        void ShrinkStuds(LineSegs pStuds)
        {
            double estimatedPlateWidth = _studDepth;

            int n = pStuds.Count;
            for (int i = 0; i < n; i++)
            {
                LineSeg pStud = pStuds[i];
                // Studs shorter than two stud depths leave no room between plates and are removed;
                // i and n step back so the next stud is not skipped.
                if (pStud.GetLength() < estimatedPlateWidth * 2)
                {
                    pStuds.RemoveAt(i);
                    i--;
                    n--;
                    continue;
                }

                if (_plates.Count > 0)
                {
                    PointD p0 = pStud.P0;
                    PointD p1 = pStud.P1;

                    p0 = new PointD(p0.X, p0.Y + estimatedPlateWidth, p0.Z);
                    // With more than one plate, the stud is rebuilt with both ends moved in by one
                    // stud depth along Y: Y 0–96 with depth 3.5 becomes 3.5–92.5.
                    if (_plates.Count > 1)
                    {
                        p1 = new PointD(p1.X, p1.Y - estimatedPlateWidth, p1.Z);
                        pStuds[i] = new LineSeg(p0, p1);
                    }
                }
            }
        }
        /// <summary>
        /// Repeatedly merges pairs of segments that run the same or opposite way and share an
        /// endpoint within POLY_EPSILON in XY. Each pair is replaced by one segment running from
        /// the lowest to the highest t of their four endpoints. For example, (x,0)-(x,50) and
        /// (x,50)-(x,96) become (x,0)-(x,96). Each merge shrinks the list by one, so restarting
        /// from the beginning still ends.
        /// </summary>
        static void CoalesceSticks(LineSegs pPossibleStuds)
        {
            // if two lines go along the same plane, need to coalesce them into one

            int a = 0;
            while (a < pPossibleStuds.Count - 1)
            {
                LineSeg ls1Factor = pPossibleStuds[a];
                IsectPoints ips = new IsectPoints();

                // factor both lines into points then find min&max
                PointD p00 = ls1Factor.P0;
                PointD p01 = ls1Factor.P1;
                PointD v = PointD.NormalizedVector(p00, p01);

                // t is measured along an extended copy of the first segment, so the partner's
                // endpoints beyond its ends still get an ordered t.
                LineSeg ls1Super = ls1Factor.ExtendLarge();

                IsectPoint ip = new IsectPoint();

                ip.pt = p00;
                ip.t = ls1Super.SnapTXY(p00);
                ips.Add(ip);
                ip = new IsectPoint();

                ip.pt = p01;
                ip.t = ls1Super.SnapTXY(p01);
                ips.Add(ip);

                for (int i = a + 1; i < pPossibleStuds.Count; i++)
                {
                    LineSeg ls2Factor = pPossibleStuds[i];
                    PointD p10 = ls2Factor.P0;
                    PointD p11 = ls2Factor.P1;
                    PointD v01 = PointD.NormalizedVector(p10, p11);

                    if (v.IsEqualOrOpposite(v01)) //going the same way
                    {
                        if (p00.IsEqualByDistanceXY(p10, POLY_EPSILON) || p00.IsEqualByDistanceXY(p11, POLY_EPSILON) ||
                            p01.IsEqualByDistanceXY(p10, POLY_EPSILON) || p01.IsEqualByDistanceXY(p11, POLY_EPSILON))
                        {
                            ip = new IsectPoint();
                            ip.pt = p10;
                            ip.t = ls1Super.SnapTXY(p10);
                            ips.Add(ip);
                            ip = new IsectPoint();
                            ip.pt = p11;
                            ip.t = ls1Super.SnapTXY(p11);
                            ips.Add(ip);

                            ips.Sort(CompareIntersectionPointsByT);

                            PointD min = ips[0].pt;
                            PointD max = ips[ips.Count - 1].pt;

                            LineSeg newLS = new LineSeg(min, max);

                            pPossibleStuds.RemoveAt(a);
                            // a is less than i, so removing a first shifts the partner down to i -
                            // 1.
                            pPossibleStuds.RemoveAt(i - 1);
                            // The merged segment goes to the end, and a is set so the outer loop
                            // restarts at 0 after its increment.
                            pPossibleStuds.Add(newLS);

                            // NOTE! starting the loop over again!
                            a = -1;

                            break;
                        }
                    }

                }
                a++;
            }
        }
        void AddStud(LineSeg pStud)
        {
            _studs.Add(pStud);
        }
        void AddPlate(LineSeg pPlate)
        {
            _plates.Add(pPlate);
        }
        /// <summary>
        /// With LoX 0, HiX 120 and depth 3.5, the end studs sit at x 1.75 and 118.25, each as tall
        /// as the bounds.
        /// </summary>
        void AddEndStuds(in BoundingCube bc, LineSegs pStuds)
        {
            double half = _studDepth / 2;
            double x = bc.Lo.X + half;

            PointD p0 = new PointD(x, bc.Lo.Y, bc.Hi.Z);
            PointD p1 = new PointD(x, bc.Hi.Y, bc.Hi.Z);

            LineSeg ls = new LineSeg(p0, p1);
            pStuds.Add(ls);

            x = bc.Hi.X - half;
            PointD p00 = new PointD(x, bc.Lo.Y, bc.Hi.Z);
            p1 = new PointD(x, bc.Hi.Y, bc.Hi.Z);

            LineSeg ls1 = new LineSeg(p00, p1);
            pStuds.Add(ls1);
        }
        /// <summary>
        /// Tests every side of every polygon against the line in XY, appending each hit with its t
        /// along the line; returns true only when two or more hits exist, the fewest that can bound
        /// a span.
        /// </summary>
        static bool GetIntersectPoints(Polygons pPolys, LineSeg pIntersectLine, IsectPoints pIntersectPoints)
        {
            int n = pPolys.Count;
            for (int i = 0; i < n; i++)
            {
                Polygon pPoly = pPolys[i];
                int m = pPoly.Count;
                for (int j = 0; j < m; j++)
                {
                    LineSeg line = pPoly.GetSide(j);

                    if (pIntersectLine.IntersectsXY(line, out uint _, out bool _, out PointD pt))
                    {
                        IsectPoint ip = new IsectPoint();
                        ip.pt = pt;
                        ip.t = pIntersectLine.SnapTXY(pt);

                        pIntersectPoints.Add(ip);
                    }
                }
            }
            return pIntersectPoints.Count > 1;
        }
    }
}
