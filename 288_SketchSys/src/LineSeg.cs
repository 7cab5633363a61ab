/*
 * Models a straight 3D segment between P0 and P1 and the geometry built on it: parametric
 * projection, distances, overlap and intersection tests, clipping by polygons, and rigid or scaled
 * transforms. Most methods work in a parameter t where 0 is P0 and 1 is P1. The Snap* methods turn
 * a point into t, and GetPointByT turns t back into a point. Many methods have an XY twin that
 * ignores Z. Polygon clipping runs in stages: GetTIntersectionsOfLineWithPolygonXY collects sorted
 * crossing t values, GetTIntervalsOfLineInsidePolygonXY turns each neighbouring pair into an
 * inside or outside interval, and the IntersectAndSubs* methods combine those intervals in a
 * TIntervals to cut the line into kept pieces.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Sketch.Interface.Extras;
using Sketch.Utils;

#endregion

namespace Sketch.Sys {
    /// <summary>
    /// P0 and P1 are get-only and every transform, extension or snap builds a new LineSeg, so an
    /// instance never changes after construction. Ends may coincide, and several methods test for
    /// that case separately.
    /// </summary>
    [Serializable]
    public class LineSeg : IDumpableObject {
        /// <summary>
        /// Chooses which ends CreateExtended and Extend move: Both moves P0 backwards and P1
        /// forwards, End0 moves only P0 and End1 moves only P1.
        /// </summary>
        public enum ExtendDirection {
            Both = 0,
            End0 = 1,
            End1 = 2
        }

        // The parts of a broken line, as the ids of Break's edge handles (1 from P0 to the
        // break, 3 the broken-out middle, 4 from the break to P1), and the ids RoofWireLine's
        // BreakLine takes to turn the middle part into a ridge, valley or flash line. Named by
        // Sketch.Busi; the last three are assigned here, clear of Break's handle ids 0..5.
        public const int PartIndexLeft = 1;
        public const int PartIndexMiddle = 3;
        public const int PartIndexRight = 4;
        public const int SameLineRidge = 6;
        public const int SameLineValley = 7;
        public const int SameLineFlash = 8;

        /// <summary>
        /// P0 is t = 0 and P1 is t = 1 in every parametric method of the class (SnapT, SnapTXY,
        /// GetPointByT and the interval code).
        /// </summary>
        public PointD P0 { get; }
        public PointD P1 { get; }

        /// <summary>
        /// Stores the points as given, with no check that they differ.
        /// </summary>
        public LineSeg(PointD end1, PointD end2)
        {
            P0 = end1;
            P1 = end2;
        }

        /// <summary>
        /// P0 is endPt and P1 is endPt plus vector.ScaledVector(length), so the direction comes
        /// from vector and the reach comes from length as ScaledVector applies it.
        /// </summary>
        public LineSeg(PointD endPt, PointD vector, double length)
        {
            PointD temp2 = vector.ScaledVector(length);
            PointD temp1 = endPt + temp2;
            P0 = endPt;
            P1 = temp1;
        }

        /// <summary>
        /// Both ends pass through NoZ before construction, so the segment carries whatever Z NoZ
        /// leaves.
        /// </summary>
        public static LineSeg CreateNoZ(PointD end0, PointD end1)
        {
            LineSeg temp = new LineSeg(end0.NoZ(), end1.NoZ());
            return temp;
        }

        /// <summary>
        /// vDir is the end0-to-end1 direction scaled by ext. Subtracting it from end0 and adding it
        /// to end1 pushes the chosen ends outward along the segment's own line.
        /// </summary>
        public static LineSeg CreateExtended(PointD end0, PointD end1, double ext, ExtendDirection direction = ExtendDirection.Both)
        {
            PointD vDir = PointD.ScaledVector(end0, end1, ext);
            PointD s0 = end0;
            PointD s1 = end1;
            if (direction == ExtendDirection.Both || direction == ExtendDirection.End0)
            {
                s0 = s0 - vDir;
            }
            if (direction == ExtendDirection.Both || direction == ExtendDirection.End1)
            {
                s1 = s1 + vDir;
            }
            return new LineSeg(s0, s1);
        }


        /// <summary>
        /// Only 0 selects P0; every other index, including negative ones, returns P1.
        /// </summary>
        public PointD GetPoint(int index)
        {
            if (index == 0)
            {
                return P0;
            }
            return P1;
        }

        /// <summary>
        /// Flattens to [x0, y0, z0, x1, y1, z1] in a new array on each call.
        /// </summary>
        public double[] GetPoints()
        {
            double[] Line = { P0.X, P0.Y, P0.Z, P1.X, P1.Y, P1.Z };
            return Line;
        }

        public BoundingCube GetBoundingCube()
        {
            // Per-axis min and max of the two ends give the box corners, so the ends may be given
            // in any order.
            PointD v0 = PointD.GetMin(P0, P1);
            PointD v1 = PointD.GetMax(P0, P1);
            BoundingCube bc = new BoundingCube(v0, v1);
            return bc;
        }

        public double MinZ => Math.Min(P0.Z, P1.Z);
        public double MaxZ => Math.Max(P0.Z, P1.Z);
        /// <summary>
        /// Builds two CRLF-ended lines, the first with the label and an opening bracket and the
        /// second tab-indented with the closing bracket. For label "s" the result is "s = [
        /// &lt;P0&gt;;" then "\t&lt;P1&gt;; ]".
        /// </summary>
        public string DebugString(string label)
        {
            string templ = "";
            string reply = $"{label} = [ ";

            for (int i = 0; i < 2; i++)
            {
                PointD p = GetPoint(i);
                string dbs = p + ";";

                if (i == 0)
                {
                    dbs = reply + dbs;
                }
                else
                {
                    dbs = "\t" + dbs;
                    if (i == 1)
                    {
                        dbs += " ]";
                    }
                }
                templ = $"{templ}{dbs}\r\n";
            }

            return templ;
        }

        /// <summary>
        /// With an empty label the first line begins with " = [ ".
        /// </summary>
        public string DumpPoints() => DebugString("");

        /// <summary>
        /// Parallel means the cross product of the two unit direction vectors is near zero, so
        /// segments pointing opposite ways also count as parallel. A null segment or a zero-length
        /// direction on either side gives false.
        /// </summary>
        public bool IsParallel(LineSeg seg, double epsilon = 0)
        {
            if (seg == null) return false;
            PointD thisVec = GetVector();
            PointD segVec = seg.GetVector();
            if (thisVec.MagnitudeSquared.EQ(0) || segVec.MagnitudeSquared.EQ(0)) { return false; }
            return PointD.CrossProduct(thisVec, segVec).Magnitude.EQ(0, epsilon);
        }

        /// <summary>
        /// Ordered comparison: a reversed copy is not equal here. IsEqualOrOpposite accepts both
        /// orders.
        /// </summary>
        public bool IsEqual(LineSeg seg) => IsEqual(seg, 1e-6);

        public bool IsEqual(LineSeg seg, double eps)
        {
            return (P0.IsEqual(seg.P0, eps) && P1.IsEqual(seg.P1, eps));
        }

        public bool IsEqualOrOpposite(LineSeg seg) => IsEqualOrOpposite(seg, 1e-6);

        public bool IsEqualOrOpposite(LineSeg seg, double eps)
        {
            return ((P0.IsEqual(seg.P0, eps) && P1.IsEqual(seg.P1, eps)) ||
                    (P0.IsEqual(seg.P1, eps) && P1.IsEqual(seg.P0, eps)));
        }

        /// <summary>
        /// Equality ignores direction and uses a 1e-6 tolerance, so (A, B) equals (B, A).
        /// List.Contains in SplitIntersectingLines relies on this.
        /// </summary>
        public bool Equals(LineSeg other) => IsEqualOrOpposite(other);

        public override bool Equals(object obj)
        {
            return (obj is LineSeg) && Equals((LineSeg)obj);
        }

        /// <summary>
        /// Multiplication binds before XOR, so this is (P0 hash * 31) ^ P1 hash.
        /// </summary>
        public override int GetHashCode() => (P0.GetHashCode() * 31 ^ P1.GetHashCode());

        public override string ToString()
        {
            return $"{typeof(LineSeg).Name} from {P0} to {P1}";
        }

        /// <summary>
        /// Both ends are PointD.Origin. IsSegOnSegXY, GetAandB and OverlapOfTwoLines return it when
        /// they have no segment to report.
        /// </summary>
        public static LineSeg Empty = new LineSeg(PointD.Origin, PointD.Origin);

        public bool IsPtOnSegXY(PointD pt) => IsPtOnSegXY(pt, 1e-6);
        /// <summary>
        /// InternalSnapTXY gives t and the raw XY delta. The projected point P0 + delta * t takes
        /// pt.Z, so Z differences never matter. Example: for (0,0)-(10,0) and pt (4, 5e-7), t =
        /// 0.4, the foot is (4,0), and the gap of 5e-7 is inside 1e-6, so the result is true. A
        /// zero-length segment returns Double.MaxValue for t, which fails the range test.
        /// </summary>
        public bool IsPtOnSegXY(PointD pt, double epsilon)
        {
            double t = InternalSnapTXY(pt, out PointD temp, epsilon);
            if (!t.Range0_1()) return false;
            PointD ptb = new PointD(temp.X * t + P0.X, temp.Y * t + P0.Y, pt.Z);
            return pt.IsEqual(ptb, epsilon);
        }
        /// <summary>
        /// Same test as the four-argument overload, with the snapped point discarded.
        /// </summary>
        public bool IsPtOnSegXY(PointD pt, double epsilon, out double t )
        {
            return IsPtOnSegXY(pt, out _, epsilon, out t);
        }

        /// <summary>
        /// t is assigned before any early return, so the caller receives the parameter even when
        /// the answer is false.
        /// </summary>
        public bool IsPtOnSegXY(PointD pt, out PointD snapPt, double epsilon, out double t)
        {
            t = SnapPointXY(pt, out snapPt, epsilon);
            if (!t.Range0_1()) return false;
            return pt.IsEqual(snapPt, epsilon);
        }

        /// <summary> given a line this will order the given lines along the line </summary>
        [SktMethodCertified]
        public bool InverseSegsOnLineXY(List<LineSeg> segsOnThisLine, List<LineSeg> inverseSegsOnThisLine)
        {
            // Returns the gaps of this line not covered by segsOnThisLine, in order from P0 to P1.
            // Example: for this (0,0)-(10,0) and segments (2,0)-(3,0) and (6,0)-(5,0), the sort
            // keeps that order and the output is (0,0)-(2,0), (3,0)-(5,0), (6,0)-(10,0). An empty
            // input returns false before the output list is cleared, so the list keeps its
            // previous contents in that case.
            if (segsOnThisLine.Count == 0)
            {
                return false;
            }
            inverseSegsOnThisLine.Clear();

            //given these points and lines, this sorts the segments it creates from the given lines
            if (!SortLineSegments(segsOnThisLine, out PointD point1, out List<LineSeg> segs))
            {
                return false;
            }

            int count = segs.Count;
            // point0 walks along the line. It starts at P0 and jumps to the far end of each sorted
            // segment once the gap before that segment has been emitted.
            PointD point0 = P0;

            //start with the first point and then segment at closest intersect, then jump to the next point on the closest intersect, and segment til the nclosest int
            //finish with the last point to the last intersected point on the line
            LineSeg seg;
            for (int i = 0; i < count; i++)
            {
                //get the orderedSegments on this line
                LineSeg en = segs[i];
                PointD PointA = en.P0;
                PointD PointB = en.P1;

                double distA = point0.Distance2D(PointA);
                double distB = point0.Distance2D(PointB);

                // The end nearer point0 closes the current gap, and the other end becomes the
                // start of the next gap.
                if (distA.LT(distB))
                {
                    seg = new LineSeg(point0, PointA);
                    point0 = PointB;
                }
                else
                {
                    seg = new LineSeg(point0, PointB);
                    point0 = PointA;
                }
                inverseSegsOnThisLine.Add(seg);
            }


            // The closing gap runs from the last segment's far end to P1, so a successful sort
            // always adds at least one segment.
            seg = new LineSeg(point0, point1);
            inverseSegsOnThisLine.Add(seg);

            return inverseSegsOnThisLine.Count > 0;

        }



        /// <summary>
        /// takes segments in any order, and returns them in segment order
        /// </summary>
        public bool SortLineSegments(List<LineSeg> segsOnThisLine, out PointD point1, out List<LineSeg> segs)
        {
            // Greedy nearest-neighbour ordering that starts from P0. Each pass picks the unused
            // segment with an end closest to the current point p0, and a candidate must also be
            // strictly closer than the distance from p0 to P1. The used set stops a segment from
            // being picked twice. If a pass finds no candidate the method returns false, and segs
            // keeps only the segments found so far.
            HashSet<int> used = new HashSet<int>();

            PointD p0 = P0;     //inverse of these are inverted anyway
            point1 = P1;            //so that we start at point0, and finish at Point1

            segs = new List<LineSeg>();

            double closestDist = p0.Distance2D(point1);

            //check points both ways so we know which endpoint is closest
            int closestSeg = -1;

            for (int j = 0; j < segsOnThisLine.Count; j++)
            {
                closestSeg = -1;
                for (int i = 0; i < segsOnThisLine.Count; i++)
                {
                    if (!used.Contains(i))
                    {
                        LineSeg seg0 = segsOnThisLine[i];
                        PointD pt0 = seg0.P0;
                        PointD pt1 = seg0.P1;

                        double dist = p0.Distance2D(pt0);
                        double difs = p0.Distance2D(pt1);

                        // A segment qualifies if either end beats the best distance so far, and
                        // the best distance becomes the nearer of its two ends.
                        if (dist.LT(closestDist) || difs.LT(closestDist))
                        {
                            closestDist = dist.LT(difs) ? dist : difs;
                            closestSeg = i;
                        }
                    }
                }

                if (closestSeg == -1)
                {
                    // if remaining unused have all points have similar but neiher exact, we have a problem.
                    return false;
                }

                //closest Point becomes this points 'other' point 
                // we then search for our closest segment with that end point
                // the algo tries to avoid going backwards if possible, but will not all the time.

                LineSeg seg = segsOnThisLine[closestSeg];
                segs.Add(seg);

                used.Add(closestSeg);

                PointD locCP0 = seg.P0;
                PointD locCP1 = seg.P1;

                double dist0 = p0.Distance2D(locCP0);
                double dist1 = p0.Distance2D(locCP1);

                // p0 moves to the picked segment's end nearer the previous p0, not to its far end.
                // In the example above, p0 goes from (0,0) to (2,0) and then to (5,0).
                p0 = dist0.LT(dist1) ? locCP0 : locCP1;

                // The bound resets to the remaining distance to P1, so segments lying beyond P1
                // are never picked.
                closestDist = p0.Distance2D(point1);
            }

            return true;
        }


        /// <summary> given an isntersect/subtract values of this line, extract out a line segment </summary>
        public bool IsSegOnSegXY(LineSeg otherSeg)
        {
            // Yes/no form: 1e-6 tolerance, and useSegOnSeg is true, so no overlap segment is
            // computed.
            return IsSegOnSegXY(otherSeg, 1e-6, true, out _);
        }

        public bool IsSegOnSegXY(LineSeg otherSeg, double epsilon)
        {
            return IsSegOnSegXY(otherSeg, epsilon, true, out _);
        }

        /// <summary>
        /// The same epsilon serves as the vector tolerance, compared as vector components rather
        /// than degrees, and as the point tolerance.
        /// </summary>
        public bool IsSegOnSegXY(LineSeg otherSeg, double epsilon, bool useSegOnSeg,out LineSeg AandB)
        {
            return IsSegOnSegXY(otherSeg, epsilon, false,epsilon, useSegOnSeg, out AandB);
        }


        /// <summary>
        /// First checks that the unit XY directions agree or are opposite, reversing the other
        /// segment in the opposite case so both run the same way. GetAandB pairs P0 with P0 and P1
        /// with P1, so it needs that alignment. Ends that only touch (this P0 on the other's P1, or
        /// this P1 on the other's P0) do not count as overlap. AandB stays Empty unless GetAandB
        /// runs and succeeds.
        /// </summary>
        [SktMethodCertified]
        public bool IsSegOnSegXY(      LineSeg otherSeg, double vectorEps, bool vectorEpsIsDegrees,double pointsEps, bool useSegOnSeg,
                                   out LineSeg AandB)
        {
            AandB = Empty;

            PointD vec0 = GetVectorXY();

            PointD vec1 = otherSeg.GetVectorXY();

            LineSeg tmpOtherSeg = otherSeg;

            //if we are using degrees then we care how far our compare vectors are off because of angle
            //otherwise we care about the magnitudes 
            if (vectorEpsIsDegrees)
            {
                // In degree mode SubtractAngle must be near 0 (same direction) or near 180
                // (opposite, so the other segment is reversed); anything else fails.
                if (!SktMathExt.EQ0(vec0.SubtractAngle(vec1), vectorEps))
                {
                    if (!SktMathExt.EQ(vec0.SubtractAngle(vec1), 180, vectorEps))
                    {
                        return false;
                    }
                    else
                    {
                        tmpOtherSeg = otherSeg.Reverse();
                    }
                }
            }
            else
            {
                // Component mode compares the unit vectors with IsEqualOrOpposite.
                if (!vec0.IsEqualOrOpposite(vec1, vectorEps)) return false;

                // After the equal-or-opposite test has passed, a negative dot product between the
                // vectors means they point opposite ways.
                if (PointD.DotProductXY(vec0, vec1) < 0)
                {
                    tmpOtherSeg = otherSeg.Reverse();
                }
            }

            bool intersect = false;

            // Touching end to end after alignment shares only one point, so it is rejected as not
            // overlapping.
            if (P0.IsEqualByDistanceXY(tmpOtherSeg.P1, pointsEps)) return false;

            if (P1.IsEqualByDistanceXY(tmpOtherSeg.P0, pointsEps)) return false;

            // Once both segments run the same way, any shared stretch begins at this P0 or at the
            // other's P0, so the on-segment checks below find it.
            PointD pp = P0;
            if (tmpOtherSeg.IsPtOnSegXY(pp, pointsEps))
            {
                intersect = true;
            }
            if (!intersect)
            {
                pp = P1;
                if (tmpOtherSeg.IsPtOnSegXY(pp, pointsEps))
                {
                    intersect = true;
                }
            }
            if (!intersect)
            {
                pp = tmpOtherSeg.P0;
                if (IsPtOnSegXY(pp, pointsEps))
                {
                    intersect = true;
                }
            }

            // A caller that asks only for the overlap test, or a case with no overlap, stops here.
            if (useSegOnSeg || !intersect) return intersect;

            return GetAandB(tmpOtherSeg, vec0, pointsEps, out AandB);

        }

        /// <summary>
        /// Computes the shared stretch of two aligned, overlapping segments. pts holds this P0,
        /// this P1, the other's P0 and the other's P1 as indices 0 to 3, and e0 and e1 select the
        /// result's ends from it. If neither pair of ends matches and no ordering case applies, the
        /// method returns Empty and false.
        /// </summary>
        public bool GetAandB(LineSeg tmpOtherSeg, PointD vec, double pointsEps, out LineSeg AandB)
        {
            // either the end points are the same
            // if all points are equal, return any
            //if only two points are equal return the greater 3rd point
            //or they are coincident
            PointD[] pts = new PointD[4];
            pts[0] = P0;
            pts[1] = P1;
            pts[2] = tmpOtherSeg.P0;
            pts[3] = tmpOtherSeg.P1;

            bool p0IsEqual = pts[0].IsEqualByDistanceXY(pts[2], pointsEps);

            bool p1IsEqual = pts[1].IsEqualByDistanceXY(pts[3], pointsEps);

            int e0 = -1;
            int e1 = -1;

            // If both ends match, the answer is this. If only one end matches, the shorter segment
            // lies inside the longer one and is returned. When the shared end is P1, the result
            // runs from P1 back to P0.
            if (p0IsEqual || p1IsEqual)
            {
                if (p0IsEqual && p1IsEqual)
                {
                    AandB = this;
                    return true;
                }

                //take longer segment
                double d0 = pts[0].Distance(pts[1]);
                double d1 = pts[2].Distance(pts[3]);

                // When d0 <= d1 this is the shorter segment and supplies the ends; otherwise the
                // other segment does.
                if (d0.LE(d1, pointsEps))
                {
                    e0 = p0IsEqual ? 0 : 1;
                    e1 = p0IsEqual ? 1 : 0;
                }
                else
                {
                    e0 = p0IsEqual ? 2 : 3;
                    e1 = p0IsEqual ? 3 : 2;
                }
            }
            else
            {
                // vec is the unit XY direction from IsSegOnSegXY. tmp is a probe pushed a large
                // distance past P1 along it, so a smaller distance to tmp means a point further
                // forward along the shared direction.
                vec *= 1.524E+08;
                PointD tmp = pts[1] + vec;

                double d0 = tmp.Distance(pts[0]);
                double d1 = tmp.Distance(pts[1]);
                double d2 = tmp.Distance(pts[2]);
                double d3 = tmp.Distance(pts[3]);

                // Other P0 lies ahead of this P0. If this P1 also lies ahead of the other's P1,
                // the other is inside this and is returned whole. Otherwise, if this P1 lies ahead
                // of the other's P0, the overlap runs from the other's P0 to this P1. Example:
                // this (0,0)-(10,0) and other (4,0)-(15,0) give (4,0)-(10,0).
                if (d2 < d0)
                {
                    if (d1 < d3)
                    {
                        e0 = 2;
                        e1 = 3;
                    }
                    else if (d1 < d2)
                    {
                        e0 = 2;
                        e1 = 1;
                    }
                }
                else if (d1 > d3)
                {
                    e0 = 0;
                    e1 = 1;
                }
                else if (d3 < d0)
                {
                    e0 = 0;
                    e1 = 3;
                }
            }

            if (e0 >= 0 && e1 >= 0)
            {
                AandB = new LineSeg(pts[e0], pts[e1]);
                return true;
            }

            AandB = Empty;
            return false;
        }

        public int PointOnSideXY(PointD pt) => PointOnSideXY(pt, 1e-6);
        /// <summary> this method will determine which side of this segment a point occurs on </summary>
        public int PointOnSideXY(PointD pt, double epsilon)
        {
            // (P0.Y-P1.Y, P1.X-P0.X) is the direction turned a quarter turn counterclockwise.
            // Projecting pt onto a line from P0 along that normal gives a t whose sign tells the
            // side. Example: for (0,0)-(1,0) and pt (5,2), the normal is (0,1) and t = 2, so the
            // sign is positive, on the left. epsilon affects only the zero-length test inside
            // SnapTXY.
            PointD vNormal = new PointD(P0.Y - P1.Y, P1.X - P0.X, 0);

            PointD point = P0 + vNormal;

            LineSeg sideline = new LineSeg(P0, point);

            double t = sideline.SnapTXY(pt, epsilon);
            return SktMath.Fsign(t);
        }

        /// <summary>
        /// Succeeds when every vertex that is off the line lies on the same side; vertices exactly
        /// on the line (side 0) are ignored. An empty polygon, vertices on both sides, or all
        /// vertices on the line give false. On a mixed result, side holds the last side agreed on
        /// before the conflict.
        /// </summary>
        public bool PolyOnSide(GeomD poly, out int side)
        {
            side = 0;

            if (poly.Count == 0) return false;

            for (int i = 0; i < poly.Count; i++)
            {
                PointD p = poly[i];
                int pSide = PointOnSideXY(p);
                if (i != 0 && pSide != 0 && side != 0)
                {
                    if (pSide != side) return false;
                }
                if (pSide != 0)
                {
                    side = pSide;
                }
            }

            return side != 0;
        }

        public double SnapT(PointD pt) => SnapT(pt, 1e-6);
        /// <summary>
        /// 3D projection parameter, not clamped. Example: for (0,0,0)-(10,0,0) and pt (3,5,7), t =
        /// 0.3. Values outside [0,1] mean the foot lies beyond an end, and a zero-length segment
        /// gives Double.MaxValue.
        /// </summary>
        public double SnapT(PointD pt, double epsilon)
        {
            double t = InternalSnapT(pt, out _, epsilon);
            return t;
        }

        public double SnapTXY(PointD pt) => SnapTXY(pt, 1e-6);
        /// <summary>
        /// Same as SnapT in XY only, as dot((pt-P0), v) / |v|^2. Example: for (0,0)-(4,0) and pt
        /// (6,1), t = 6*4/16 = 1.5.
        /// </summary>
        public double SnapTXY(PointD pt, double epsilon)
        {
            double vx = P1.X - P0.X;
            double vy = P1.Y - P0.Y;

            if (vx.EQ0(epsilon) && vy.EQ0(epsilon)) { return Double.MaxValue; }

            double dpx = pt.X - P0.X;
            double dpy = pt.Y - P0.Y;

            double num = dpx * vx + dpy * vy;
            double len = vx * vx + vy * vy;

            return num / len;
        }

        /// <summary>
        /// vec is the unnormalized 3D delta, so SnapPoint can rebuild the foot as P0 + vec * t. vec
        /// is set even when the early Double.MaxValue return fires.
        /// </summary>
        private double InternalSnapT(PointD pt, out PointD vec, double epsilon)
        {
            vec = GetNonNormalizedVector();
            if (vec.IsZero(epsilon)) return Double.MaxValue;
            double num = (pt - P0).DotProduct(vec);
            double len2 = vec.DotProduct(vec);
            return num / len2;
        }

        /// <summary>
        /// vec is the XY delta with Z 0 and is assigned before the zero-length check, so callers
        /// always receive it.
        /// </summary>
        private double InternalSnapTXY(PointD pt, out PointD vec, double epsilon)
        {
            double vx = P1.X - P0.X;
            double vy = P1.Y - P0.Y;

            vec = new PointD(vx, vy, 0);

            if (vx.EQ0(epsilon) && vy.EQ0(epsilon)) { return Double.MaxValue; }

            double dpx = pt.X - P0.X;
            double dpy = pt.Y - P0.Y;
            double num = dpx * vx + dpy * vy;

            double len2 = vx * vx + vy * vy;
            return num / len2;
        }



        /// <summary>
        /// The foot is P0 + vec * t in 3D, unclamped, so it can lie on the extension of the
        /// segment. If the ends coincide exactly, vec is zero and the foot falls on P0.
        /// </summary>
        public double SnapPoint(PointD pt, out PointD snap, double epsilon = 1e-6)
        {
            double t = InternalSnapT(pt, out PointD vec, epsilon);
            vec *= t;
            snap = vec + P0;
            return t;
        }

        public PointD SnapPoint(PointD pt, double epsilon = 1e-6)
        {
            double t = InternalSnapT(pt, out PointD vec, epsilon);
            vec *= t;
            PointD snap = vec + P0;
            return snap;
        }

        /// <summary>
        /// Each end is snapped with SnapPoint's default tolerance, so the result lies along this
        /// segment's line while keeping the input's parameter span.
        /// </summary>
        public LineSeg SnapLine(LineSeg seg, double epsilon = 1e-6)
        {
            PointD end0 = SnapPoint(seg.P0);
            PointD end1 = SnapPoint(seg.P1);
            LineSeg snapSeg = new LineSeg(end0, end1);
            return snapSeg;
        }

        /// <summary>
        /// The foot's X and Y come from the line and its Z from pt, so Z is never interpolated
        /// here.
        /// </summary>
        public double SnapPointXY(PointD pt, out PointD snap, double epsilon = 1e-6)
        {
            double t = InternalSnapTXY(pt, out PointD vec, epsilon);
            snap = new PointD(vec.X * t + P0.X, vec.Y * t + P0.Y, pt.Z);
            return t;
        }

        public PointD SnapPointXY(PointD pt, double epsilon = 1e-6)
        {
            double t = InternalSnapTXY(pt, out PointD vec, epsilon);
            PointD snap = new PointD(vec.X * t + P0.X, vec.Y * t + P0.Y, pt.Z);
            return snap;
        }

        /// <summary>
        /// Each snapped end keeps its own Z from seg, because SnapPointXY copies the input point's
        /// Z.
        /// </summary>
        public LineSeg SnapLineXY(LineSeg seg, double epsilon = 1e-6)
        {
            PointD end0 = SnapPointXY(seg.P0);
            PointD end1 = SnapPointXY(seg.P1);
            LineSeg snapSeg = new LineSeg(end0, end1);
            return snapSeg;
        }

        /// <summary>
        /// Same 3D foot as SnapPoint, built through SnapT and GetPointByT.
        /// </summary>
        public PointD GetProjectedPoint(PointD originalPoint)
        {
            double t = SnapT(originalPoint);
            return GetPointByT(t);
        }

        public void GetProjectedPoint(PointD originalPoint, out PointD projectedPoint, out double t)
        {
            t = SnapT(originalPoint);
            projectedPoint = GetPointByT(t);
        }


        /// <summary>
        /// Per-axis linear interpolation, unclamped. Example: for (0,0,0)-(10,20,30) and t = 0.5
        /// the result is (5,10,15), and t = 2 lands a full length past P1.
        /// </summary>
        public PointD GetPointByT(double t)
        {
            PointD zero = P0;
            PointD one = P1;
            double x = (one.X - zero.X) * t + zero.X;
            double y = (one.Y - zero.Y) * t + zero.Y;
            double z = (one.Z - zero.Z) * t + zero.Z;
            return new PointD(x, y, z);
        }

        /// <summary>
        /// Returns a unit XY normal to the segment. It is negated when its dot product with
        /// NormalizedVectorXY(mid, point) is positive, so the returned normal always gives a
        /// non-positive product with that vector.
        /// </summary>
        public PointD GetDragNormalXY(PointD point)
        {
            PointD vector = GetVectorXY();
            PointD vectorMidPoint = GetMidPoint();

            PointD rotated = vector.RotateXY90();
            PointD normal = rotated.NormalizeXY();

            PointD vecPointToMidPoint = PointD.NormalizedVectorXY(vectorMidPoint, point);
            double product = PointD.DotProductXY(vecPointToMidPoint, normal);

            if (product > 0)
            {
                normal = -normal;
            }
            return normal;
        }

        public double DistanceXY(PointD pt)
        {
            double result = Math.Sqrt(DistanceSquaredXY(pt));
            return result;
        }

        /// <summary>
        /// Squared XY distance to the infinite line through the segment: the 2D cross product of
        /// (pt-P0) with v, squared, over |v|^2. Points past an end measure to the extension.
        /// Example: for (0,0)-(10,0) and pt (20,3) the result is 9. Only exactly coincident ends
        /// fall back to the squared distance to P0.
        /// </summary>
        public double DistanceSquaredXY(PointD pt)
        {
            //from Delphi Geometry DistSqrToLine
            double vx = P1.X - P0.X;
            double vy = P1.Y - P0.Y;

            if (vx == 0 && vy == 0)
            {
                return pt.DistanceSquared2D(P0);
            }

            double num = (pt.Y - P0.Y) * vx - (pt.X - P0.X) * vy;
            return (num * num / (vx * vx + vy * vy));
        }

        /// <summary>
        /// Coordinate form of the instance method, so callers can test against raw endpoints
        /// without building segments.
        /// </summary>
        public static double DistanceSquaredXY(double x0, double y0, double x1, double y1, double ptX, double ptY)
        {
            double vx = x1 - x0;
            double vy = y1 - y0;

            if (vx == 0 && vy == 0)
            {
                PointD pt1 = new PointD(ptX, ptY, 0);
                PointD p0 = new PointD(x0, y0, 0);
                return pt1.DistanceSquared2D(p0);
            }

            double num = (ptY - y0) * vx - (ptX - x0) * vy;
            return (num * num / (vx * vx + vy * vy));
        }

        /// <summary>
        /// 3D squared distance from pt to its foot on the infinite line, through SnapT and
        /// GetPointByT.
        /// </summary>
        public double PerpendicularDistanceSquared(PointD pt)
        {
            double t = SnapT(pt);
            return GetPointByT(t).DistanceSquared(pt);
        }


        public bool IsColinearPerpDistXY(LineSeg otherLine, double eps)
        {
            if (otherLine == null) return false;

            /* (Dist == 0 for all points) implies that all four points are on their own perpendicular line
             * and that they are all colinear
             * 
             * these results may not be good i any orientation other than P0 and P1 being horizontally centered
             * yet are superior to the Z perpendicular dist. test being used
             */
            PointD p0 = P0;
            // Each segment's ends must lie within eps of the other's infinite XY line. Segments
            // need not overlap: (0,0)-(1,0) and (5,0)-(6,0) pass.
            PointD p1 = P1;
            PointD p2 = otherLine.P0;
            PointD p3 = otherLine.P1;

            if (!otherLine.DistanceXY(p0).EQ0(eps)) return false;
            if (!otherLine.DistanceXY(p1).EQ0(eps)) return false;

            if (!DistanceXY(p2).EQ0(eps)) return false;
            if (!DistanceXY(p3).EQ0(eps)) return false;

            return true;
        }

        public bool IsColinearPerpDist(LineSeg otherLine, double eps)
        {
            if (otherLine == null) return false;

            /* (sqrt(DistSq) == 0 for all points) implies that all four points have perpendicular intersection
             * with this line, and with the otherLine. and that all four roate colinear to their counterpart
             */

            PointD p2 = otherLine.P0;
            // 3D form: every end must lie within eps of the other's infinite line, so separated
            // pieces of one line also pass.
            PointD p3 = otherLine.P1;
            
            if (!Math.Sqrt(otherLine.PerpendicularDistanceSquared(P0)).EQ0(eps)) return false;
            if (!Math.Sqrt(otherLine.PerpendicularDistanceSquared(P1)).EQ0(eps)) return false;

            if (!Math.Sqrt(PerpendicularDistanceSquared(p2)).EQ0(eps)) return false;
            if (!Math.Sqrt(PerpendicularDistanceSquared(p3)).EQ0(eps)) return false;

            return true;
        }

        /// <summary>
        /// Projects each segment's ends onto the other (t0 and t1 on this, o0 and o1 on the other)
        /// and sorts each pair. Full containment either way counts as overlap. A partial overlap
        /// counts only when its XY length exceeds minPartialOverlap. Only parameters along the
        /// lines are compared, not the distance between them.
        /// </summary>
        public bool DoesLineOverlap(LineSeg other, double minPartialOverlap)
        {
            if (other == null)
            {
                return false;
            }

            //find the full or partial overlapping points
            double t0 = SnapT(other.P0);
            double t1 = SnapT(other.P1);

            double o0 = other.SnapT(P0);
            double o1 = other.SnapT(P1);

            // Sorting makes t0 and o0 the lower parameters, so the range tests below do not depend
            // on end order.
            if (t1 < t0)
            {
                double tt = t0;
                t0 = t1;
                t1 = tt;
            }
            if (o1 < o0)
            {
                double oo = o0;
                o0 = o1;
                o1 = oo;
            }

            //if only a signal point then not an overlap
            if (t0.EQ(t1) || o0.EQ(o1))
            {
                // Equal parameters mean the other projects to a single point, for example when it
                // is perpendicular, so no overlap is possible.
                return false;
            }

            //if our segment starts before the other, and the other, ends before our segment, we have full overlap
            if (t0.GE0() && t1.LE1())
            {
                return true;
            }
            if (o0.GE0() && o1.LE1())
            {
                return true;
            }

            //if both of our points are in the other segment, we share a common point.
            //we might be colinear, and we may be able to report on how much we overlap
            if (t0.GE0() && t0.LT1())
            {
                // The other's lower end lies inside this, so the overlap runs from t0 to P1.
                // Example: for this (0,0)-(10,0) and other (6,0)-(14,0), t0 = 0.6 and t1 = 1.4,
                // and the overlap is 4.
                return GetOverlapAtT(this, t0, false) > minPartialOverlap;
            }
            if (t1.GT0() && t1.LE1())
            {
                return GetOverlapAtT(this, t1, true) > minPartialOverlap;
            }
            if (o0.GE0() && o0.LT1())
            {
                return GetOverlapAtT(other, o0, false) > minPartialOverlap;
            }

            return o1.GT0() && o1.LE1() && GetOverlapAtT(other, o1, true) > minPartialOverlap;
        }

        /// <summary>
        /// XY length from the point at t to the start (useT0 true) or to the end (false) of the
        /// given segment.
        /// </summary>
        private double GetOverlapAtT(LineSeg other, double t, bool useT0)
        {
            PointD p0 = other.GetPointByT(useT0 ? 0 : 1);
            return (other.GetPointByT(t) - (p0)).MagnitudeXY;
        }

        /// <summary>
        /// 3D line-line intersection: mult = ((c-a) x d2) . (d1 x d2) / |d1 x d2|^2 along the unit
        /// direction d1 from P0. Parallel or opposite directions, or a near-zero denominator, give
        /// false. For skew lines the formula still yields the point of this line nearest the other.
        /// With strict set, the point must project into [0,1] on both segments; otherwise the lines
        /// are treated as infinite.
        /// </summary>
        public bool Intersects(LineSeg line, out PointD intersectionPt, bool strict)
        {
            intersectionPt = PointD.Origin;

            PointD a = P0;
            PointD c = line.P0;

            PointD p1 = a;
            PointD p2 = c;

            PointD d1 = GetVector();
            PointD d2 = line.GetVector();

            if (d1.IsEqualOrOpposite(d2)) { return false; }

            PointD cmp = PointD.CrossProduct(p2 - p1, d2);
            PointD cmp2 = PointD.CrossProduct(d1, d2);

            double num = cmp.DotProduct(cmp2);
            double den = cmp2.DotProduct(cmp2);

            if (den.EQ0()) { return false; }

            double mult = num / den;
            d1 = d1 * mult;
            p1 = p1 + d1;

            if (strict)
            {
                double t0 = SnapT(p1);
                double t1 = line.SnapT(p1);
                if (t0 <= 1 && t0.GE0() && t1 <= 1 && t1.GE0())
                {
                    intersectionPt = p1;
                    return true;
                }
                intersectionPt = PointD.Origin;
                return false;
            }

            intersectionPt = p1;
            return true;
        }

        /// <summary>
        /// Determines the XY point of intersection between two lines.
        /// </summary>
        /// <returns>true if there is an intersection</returns>
        public bool IntersectsXY(LineSeg otherLine, out PointD intersectPt)
        {
            // Strict on both segments with tolerance 1e-6.
            return IntersectsXY(otherLine, out _, out _,out intersectPt);
        }

        public bool IntersectsXY(LineSeg otherLine) 
        {
            return IntersectsXY(otherLine, out _, out _, out PointD _);
        }
        
        public bool IntersectsXY(LineSeg otherLine, out uint atEndPoint, out bool collinear)
        {
            return IntersectsXY(otherLine,out atEndPoint,out collinear,out PointD _,1e-6);
        }

        /// <summary>
        /// Determines if an intersection exists between two lines, includes colinear tests.
        /// </summary>
        /// <param name="atEndPoint">bit-wised by point</param>
        /// <returns>true if there is an intersection (or colinear then returns false)</returns>
        public bool IntersectsXY(LineSeg otherLine, out uint atEndPoint, out bool collinear, out PointD intersectPt)
        {
            // Strict on both segments with tolerance 1e-6; atEndPoint bit flags are 1 P0, 2 P1, 4
            // other P0, 8 other P1.
            return IntersectsXY(otherLine, out atEndPoint, out collinear,out intersectPt,1e-6);
        }
        

        public bool IntersectsXY(LineSeg otherLine, out uint atEndPoint, out bool collinear, out PointD intersectPt,double epsilon)
        {
            return IntersectsXY(otherLine,out atEndPoint,out collinear,out intersectPt,epsilon,true,true);
        }

        public bool IntersectsXY(LineSeg otherLine, out PointD intersectPt,bool strictsegment, bool strictOthersegment)
        {
            return IntersectsXY(otherLine, out _, out _, out intersectPt, 1e-6, strictsegment, strictOthersegment);
        }
        /// <summary>
        /// dx0 and dy1 are this segment's deltas, dx1 and dy0 the other's, and (dxA, dyA) is this
        /// P0 minus the other's P0. SArea is the 2D cross product of the two directions. SATri /
        /// SArea is this segment's parameter s, and tribalADH / SArea is the other's parameter.
        /// Example: (0,0)-(2,0) and (2,-1)-(2,1) give s = 1 and the point (2,0), so atEndPoint = 2.
        /// </summary>
        public bool IntersectsXY(LineSeg otherLine, out uint atEndPoint, out bool collinear, out PointD intersectPt,double epsilon, bool strictsegment, bool strictothersegment)
        {
            intersectPt = PointD.Origin;
            atEndPoint = 0;
            collinear = false;

            double dy0 = otherLine.P1.Y - otherLine.P0.Y;
            double dx0 = P1.X - P0.X;
            double dx1 = otherLine.P1.X - otherLine.P0.X;
            double dy1 = P1.Y - P0.Y;
            
            double dyA = P0.Y - otherLine.P0.Y;
            double dxA = P0.X - otherLine.P0.X;


            //dx0 is mostly denominator being that this is just the line formula

            //SArea is the difference between the two sides of the 0..1 to 0..1 box diagonals on each side.
            //0,0 to x1,y1 has negative area on the right when 0,0 is lower left corner
            double SArea = dy0 * dx0 - dx1 * dy1;
            double SATri = dx1 * dyA - dy0 * dxA;

            // Near-parallel directions always return false. collinear is set only when the offset
            // between the lines is also near zero, and whether the segments overlap is not
            // examined, so callers such as SplitIntersectingLines handle collinear pairs
            // themselves.
            if (SArea.EQ0())
            {
                if (SATri.EQ0())
                {
                    double dyGdxH = dx0 * dyA - dy1 * dxA;
                    if (dyGdxH.EQ0())
                    {
                        collinear = true;
                    }
                }
                return false;
            }

            //tribalADH is the opposite of testing the single part of the normal line formula

            double tribalADH = dx0 * dyA - dy1 * dxA;

            // Turns the distance tolerance into a parameter tolerance by dividing by this
            // segment's XY length. Example: epsilon 0.001 on a length of 10 gives 0.0001. The
            // length is nonzero here because a zero length would have made SArea zero.
            double val1 = (epsilon == 0 ) ? 0 : epsilon / Math.Sqrt(dx0 * dx0 + dy1 * dy1);           //doesnt really seem to improve anything

            double SIParameter0 = SATri / SArea;

            // Clearing a strict flag skips the range test for that segment, so it acts as an
            // infinite line.
            if (!strictsegment || SIParameter0 >= -val1 && SIParameter0 <= (1.0 + val1))
            {
                double val0 = (epsilon == 0) ? 0 : epsilon / Math.Sqrt(dx1 * dx1 + dy0 * dy0);       //given our other val1 this just doesnt seem to help
                double SIParameter1 = tribalADH / SArea;

                if (!strictothersegment || SIParameter1 >= -val0 && SIParameter1 <= (1.0 + val0))
                {
                    // The point is built in XY from this segment, so its Z is always 0; callers
                    // that need Z recompute it, as the polygon overload does.
                    intersectPt = new PointD(P0.X + SIParameter0* dx0, P0.Y + SIParameter0* dy1, 0);
                    if (intersectPt.IsEqualXY(P0)) { atEndPoint |= 1; }
                    if (intersectPt.IsEqualXY(P1)) { atEndPoint |= 2; }

                    if (intersectPt.IsEqualXY(otherLine.P0)) { atEndPoint |= 4; }
                    if (intersectPt.IsEqualXY(otherLine.P1)) { atEndPoint |= 8; }
                    return true;
                }
            }
            return false;
        }

        //not using value of point
        public bool IntersectsXY(LineSeg otherLine, out bool collinear,double epsilon)
        {
            
            // Same computation as the full overload, always strict on both segments and without
            // building the point; collinear follows the same rule.
            collinear = false;

            double dy0 = otherLine.P1.Y - otherLine.P0.Y;
            double dx0 = P1.X - P0.X;
            double dx1 = otherLine.P1.X - otherLine.P0.X;
            double dy1 = P1.Y - P0.Y;

            double dyA = P0.Y - otherLine.P0.Y;
            double dxA = P0.X - otherLine.P0.X;


            //dx0 is mostly denominator being that this is just the line formula

            //SArea is the difference between the two sides of the 0..1 to 0..1 box diagonals on each side.
            //0,0 to x1,y1 has negative area on the right when 0,0 is lower left corner
            double SArea = dy0 * dx0 - dx1 * dy1;
            double SATri = dx1 * dyA - dy0 * dxA;

            if (SArea.EQ0())
            {
                if (SATri.EQ0())
                {
                    double dyGdxH = dx0 * dyA - dy1 * dxA;
                    if (dyGdxH.EQ0())
                    {
                        collinear = true;
                    }
                }
                return false;
            }

            double val1 = (epsilon == 0) ? 0 : epsilon / Math.Sqrt(dx0 * dx0 + dy1 * dy1);           //doesnt really seem to improve anything

            double SIParameter0 = SATri / SArea;

            if (SIParameter0 >= -val1 && SIParameter0 <= (1.0 + val1))
            {
                //tribalADH is the opposite of testing the single part of the normal line formula

                double tribalADH = dx0 * dyA - dy1 * dxA;

                double val0 = (epsilon == 0) ? 0 : epsilon / Math.Sqrt(dx1 * dx1 + dy0 * dy0);       //given our other val1 this just doesnt seem to help
                double SIParameter1 = tribalADH / SArea;

                if (SIParameter1 >= -val0 && SIParameter1 <= (1.0 + val0))
                {
                    return true;
                }
            }
            
            return false;
        }



        /// <summary>
        /// Cuts this segment at every non-collinear crossing with the polygon's sides, sorts the
        /// cut points by t, and appends each piece whose midpoint the polygon reports as inside.
        /// Example: (0,0)-(10,0) across a square spanning x 2 to 5 gives cuts at 0, 2, 5 and 10,
        /// and only (2,0)-(5,0) is added. linesInPoly is not cleared, so the return value also
        /// counts earlier contents.
        /// </summary>
        public bool IntersectsXY(Polygon poly, LineSegs linesInPoly, bool preserveZ, bool noSinglePointIntersections = false)
        {
            int count = poly.Count;

            //XY only
            GeomD newPts = new GeomD();
            for (int j = 0; j < count; j++)
            {
                LineSeg lineA = poly.GetSide(j);
                if (IntersectsXY(lineA, out uint _, out bool collinear, out PointD pt))
                {
                    if (!collinear)
                    {
                        // The crossing point has Z 0, so Z is recovered by interpolating along
                        // this segment on whichever of X or Y changes more, which keeps the
                        // divisor in GetPointByX or GetPointByY away from zero.
                        if (preserveZ)
                        {
                            PointD vec = GetVector();
                            if (Math.Abs(vec.X) > Math.Abs(vec.Y))
                            {
                                GetPointByX(pt.X, out pt);
                            }
                            else
                            {
                                GetPointByY(pt.Y, out pt);
                            }
                        }
                        newPts.AddPoint(pt);
                    }
                }
            }

            // With the option set, a single crossing returns false before any piece is added.
            if (noSinglePointIntersections && newPts.Count == 1) return false;


            // Adding the segment's own ends lets the first and last pieces reach P0 and P1.
            // Duplicates are removed so no zero-length piece is tested.
            newPts.AddPoint(P0);
            newPts.AddPoint(P1);
            newPts.RemoveDuplicatePointsXY();
            newPts.SortByTXY(this);

            for (int j = 0; j < newPts.Count - 1; j++)
            {
                LineSeg seg = newPts.GetSide(j);

                PointD ptMid = seg.GetMidPoint();

                if (poly.IsPtInside(ptMid, false))
                {
                    linesInPoly.Add(seg);
                }
            }
            return linesInPoly.Count > 0;
        }


        /// <summary>
        /// Uses the same three cross products as the parallel branch of IntersectsXY: the
        /// directions must be parallel and the lines must coincide. Overlap is not required.
        /// </summary>
        public bool IsCollinearXY(LineSeg otherLine)
        {
            double dy0 = otherLine.P1.Y - otherLine.P0.Y;
            double dx0 = P1.X - P0.X;
            double dx1 = otherLine.P1.X - otherLine.P0.X;
            double dy1 = P1.Y - P0.Y;


            //dx0 is mostly denominator being that this is just the line formula

            //SArea is the difference between the two sides of the 0..1 to 0..1 box diagonals on each side.
            //0,0 to x1,y1 has negative area on the right when 0,0 is lower left corner
            double sarea = dy0 * dx0 - dx1 * dy1;

            if (sarea.EQ0())
            {
                double dyA = P0.Y - otherLine.P0.Y;
                double dxA = P0.X - otherLine.P0.X;

                double satri = dx1 * dyA - dy0 * dxA;

                if (satri.EQ0())
                {
                    //tribalADH is the opposite of testing the single part of the normal line formula

                    double dygdxh = dx0 * dyA - dy1 * dxA;

                    if (dygdxh.EQ0())
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Each input edge is cut recursively at crossings and collinear overlaps with the other
        /// edges, and uncut pieces are collected without duplicates (direction ignored, through
        /// Equals). A null list gives an empty result.
        /// </summary>
        public static List<LineSeg> SplitIntersectingLines(List<LineSeg> givenLines)
        {
            List<LineSeg> splitLines = new List<LineSeg>();
            if (givenLines == null)
            {
                return splitLines;
            }
            for (int a = 0; a < givenLines.Count; a++)
            {
                LineSeg edge = givenLines[a];
                SplitIntersectingLines(givenLines, splitLines, edge, 0);
            }
            return splitLines;
        }

        /// <summary>
        /// Scans givenLines from indexStart and splits edge at the first qualifying crossing. Each
        /// of the one or two pieces is then recursed from index b, so it is retested against the
        /// same line and everything after it. A piece that no later line splits is added once.
        /// </summary>
        private static void SplitIntersectingLines(List<LineSeg> givenLines, List<LineSeg> splitLines, LineSeg edge, int indexStart)
        {
            if (edge == null)
            {
                return;
            }
            
            bool foundIntersection = false;
            for (int b = indexStart; b < givenLines.Count && !foundIntersection; b++)
            {
                LineSeg line = givenLines[b];

                // Skips empty slots and edge itself, including reversed copies, because Equals
                // ignores direction.
                if (line == null || line.Equals(edge)) continue;

                PointD intersectPt;
                // A tolerance of 0.001 widens the accepted parameter range slightly past each end.
                bool intersects = edge.IntersectsXY(line, out uint dummy, out bool collinear, out intersectPt, 0.001);
                if (intersects || collinear)
                {
                    PointD p0 = edge.P0;
                    PointD p1 = edge.P1;

                    PointD segPt0a = intersectPt;
                    PointD segPt0b = intersectPt;

                    bool addSeg1 = true;
                    bool addSeg2 = true;

                    // A crossing that lands exactly (by ==) on an end of edge does not split it.
                    if (intersects && (p0 == intersectPt || p1 == intersectPt)) continue;

                    if (collinear)
                    {
                        PointD linePt0 = line.P0;
                        PointD linePt1 = line.P1;

                        // lineT0 and lineT1 place the other line's ends on edge. The Range2 flags
                        // are true when EQ0_1 holds or the parameter lies strictly inside (0,1).
                        double lineT0 = edge.SnapTXY(linePt0);
                        bool lt0Range1 = lineT0.EQ0_1();
                        bool lt0Range2 = lt0Range1 || (lineT0.GT0() && lineT0.LT1());

                        double lineT1 = edge.SnapTXY(linePt1);
                        bool lt1Range1 = lineT1.EQ0_1();
                        bool lt1Range2 = lt1Range1 || (lineT1.GT0() && lineT1.LT1());

                        // No split when neither end of the other line falls on edge, or when both
                        // satisfy EQ0_1.
                        if ((!lt0Range2 && !lt1Range2) || (lt0Range1 && lt1Range1))
                        {
                            continue;
                        }
                        // Both ends fall within edge. The two snapped points, in t order, bound
                        // the covered middle, and edge keeps only the parts before and after it;
                        // the middle is left to the other line's own processing. Pieces that would
                        // start or end exactly at an end of edge are skipped.
                        if (lt0Range2 && lt1Range2)
                        {
                            if (lineT0 < lineT1)
                            {
                                segPt0a = edge.SnapPointXY(linePt0);
                                segPt0b = edge.SnapPointXY(linePt1);
                            }
                            else
                            {
                                segPt0b = edge.SnapPointXY(linePt0);
                                segPt0a = edge.SnapPointXY(linePt1);
                            }

                            addSeg1 = p0 != segPt0a;
                            addSeg2 = p1 != segPt0b;
                        }
                        else if (lt0Range2)
                        {
                            if (lt0Range1)
                            {
                                continue;
                            }
                            segPt0a = edge.SnapPointXY(linePt0);
                            segPt0b = segPt0a;
                        }
                        else
                        {
                            if (lt1Range1)
                            {
                                continue;
                            }
                            edge.SnapPointXY(linePt1, out segPt0b);
                            segPt0a = segPt0b;
                        }
                    }
                    // Each piece is recursed from index b, not b + 1, so it is checked again
                    // against the same line.
                    if (addSeg1)
                    {
                        LineSeg segC = new LineSeg(p0, segPt0a);
                        SplitIntersectingLines(givenLines, splitLines, segC, b);
                    }
                    if (addSeg2)
                    {
                        LineSeg seg = new LineSeg(segPt0b, p1);
                        SplitIntersectingLines(givenLines, splitLines, seg, b);
                    }
                    // Ends the scan; edge is represented by its recursed pieces and is not added
                    // itself.
                    foundIntersection = true;
                }
            }
            // Contains uses Equals, so a piece already present in either direction within 1e-6 is
            // not added again.
            if (!foundIntersection && !splitLines.Contains(edge))
            {
                splitLines.Add(edge);
            }
        }

        /// <summary>
        /// The line runs from linePoint to linePoint + lineDirection, so the length of
        /// lineDirection fixes where t = 1 lies.
        /// </summary>
        public static LineSegs IntersectAndSubsXYWithZcheck(PointD lineDirection, PointD linePoint, Polygons outsides)
        {
            PointD linePtA = linePoint;
            PointD linePtB = linePtA + lineDirection;

            return IntersectAndSubsXYWithZcheck(new LineSeg(linePtA, linePtB), outsides);
        }

        /// <summary>
        /// Starts with the whole segment, t 0 to 1, marked kept. Each polygon may remove the
        /// stretches of line lying inside it in XY, but only where the polygon's plane is above the
        /// line there. Polygons whose plane is at or below both ends, with a Z tolerance of 1, are
        /// skipped entirely. The kept stretches become the returned pieces.
        /// </summary>
        public static LineSegs IntersectAndSubsXYWithZcheck(LineSeg line, Polygons outsides)
        {
            //this code checks that if a plane lays in xy in the way of a line in xy, 
            //but 3d wise the line is above or under the plane, the plane wont chop a line that should remain,
            //nor will a line be chup a plane that is a flat tabletop.

            PointD line1ptA = line.P0;
            PointD line1ptB = line.P1;

            TIntervals tvals = new TIntervals();
            tvals.Add(new TInterval(true, 0, 1));

            if (outsides != null)
            {
                foreach (Polygon outside in outsides)
                {
                    //get tvalues of inners and outers
                    //get z at both x and y points

                    PlaneEq eq = outside.CalcPlaneEquation();

                    double z1a = eq.GetZ(line1ptA.X, line1ptA.Y);
                    double z1b = eq.GetZ(line1ptB.X, line1ptB.Y);

                    // Compares both ends of the line with the plane height at their XY positions,
                    // using tolerance 1 as GE applies it.
                    bool zgt = line1ptA.Z.GE(z1a, 1) && line1ptB.Z.GE(z1b, 1);
                    if (zgt) continue;

                    List<TInterval> tValuesOutsideXY = GetTIntervalsOfLineInsidePolygonXY(line, outside);

                    foreach (TInterval ti in tValuesOutsideXY)
                    {
                        // Only inside intervals that reach into [0,1] count, and they are clipped
                        // to that range before testing.
                        if (ti.On && ti.Start <= 1 && ti.End >= 0)
                        {
                            double tA = Math.Max(ti.Start, 0);
                            double tB = Math.Min(ti.End, 1);

                            double tmid = (tA + tB) * 0.5;

                            //remove area that is on the plane of the obsitacle, and lower
                            //other wise we subtract a flat area of a table when the edge is slightly above 
                            //or below the table telop plane

                            PointD p = line.GetPointByT(tmid);

                            // The plane height at the interval's midpoint decides the whole
                            // interval. It is removed only when GT with tolerance 1 says the plane
                            // lies above the line there.
                            double z = eq.GetZ(p.X, p.Y);

                            if (z.GT(p.Z, 1))
                            {
                                TInterval tn = new TInterval(false, tA, tB);
                                tvals.AddAndCombine(tn);
                            }
                        }
                    }
                }
            }
            return tvals.GetLineSegsByBool(line, true);
        }

        /// <summary>
        /// Removes from [0,1] every stretch of line that lies inside any polygon in XY, with no Z
        /// test. intersected is false only when exactly one interval remains and it is the full
        /// kept range 0 to 1 under EQ.
        /// </summary>
        public static LineSegs IntersectAndSubsXY(LineSeg line, Polygons outsides, out bool intersected)
        {
                                //we subtract metall and graaph from this
            TIntervals tvals = new TIntervals();
            
            tvals.Add(new TInterval(true, 0, 1));

            if (outsides != null)
            {
                foreach (Polygon outside in outsides)
                {
                    // tValuesOutside
                    List<TInterval> tValuesOutsideXY = GetTIntervalsOfLineInsidePolygonXY(line, outside);

                    // Inside intervals are added as removed; AddAndCombine merges them into the
                    // kept range, including parts outside [0,1].
                    foreach (TInterval ti in tValuesOutsideXY)
                    {
                        if (ti.On)
                        {
                            TInterval tn = new TInterval(false, ti.Start, ti.End);
                            tvals.AddAndCombine(tn);
                        }
                    }
                }
            }

            intersected = true;

            if (tvals.Count == 1)
            {
                TInterval ti = tvals[0];
                if (ti.On && ti.Start.EQ(0) && ti.End.EQ(1))
                {
                    intersected = false;
                }
            }

            return tvals.GetLineSegsByBool(line, true);
        }

        /// <summary>
        /// Starts from the line's inside and outside intervals against the inside polygon, so only
        /// parts within it can be kept. Crossings are found on the infinite line, so kept pieces
        /// can extend past linePoint and linePoint + lineDirection. clearOutOfBounds removes
        /// everything below t = 0 and above t = 1, trimming the result to that span. Each outside
        /// polygon then removes the stretches inside it.
        /// </summary>
        public static LineSegs IntersectAndSubsXY(PointD lineDirection, PointD linePoint, Polygon inside,
            Polygons outsides, bool clearOutOfBounds = false)
        {
            PointD linePtA = linePoint;
            PointD linePtB = linePtA + lineDirection;

            LineSeg line = new LineSeg(linePtA, linePtB);

            //inside the polygon
            List<TInterval> tip = GetTIntervalsOfLineInsidePolygonXY(line, inside);

            TIntervals tvals = new TIntervals();

            for (int i = 0; i < tip.Count; i++)
            {
                tvals.Add(tip[i]);
            }

            if (clearOutOfBounds)
            {
                tvals.AddAndCombine(new TInterval(false, Double.MinValue, 0));
                tvals.AddAndCombine(new TInterval(false, 1, Double.MaxValue));
            }

            if (outsides != null)
            {
                foreach (Polygon outside in outsides)
                {
                    // tValuesOutside
                    List<TInterval> tValuesOutsideXY = GetTIntervalsOfLineInsidePolygonXY(line, outside);

                    foreach (TInterval ti in tValuesOutsideXY)
                    {
                        if (ti.On)
                        {
                            TInterval tn = new TInterval(false, ti.Start, ti.End);
                            tvals.AddAndCombine(tn);
                        }
                    }
                }
            }

            return tvals.GetLineSegsByBool(line, true);
        }

        /// <summary>
        /// Each pair of neighbouring crossing parameters forms one interval, marked inside or not
        /// by testing its midpoint against the polygon. n crossings give n - 1 intervals, fewer
        /// than two give none, and nothing is produced before the first or after the last crossing.
        /// </summary>
        private static List<TInterval> GetTIntervalsOfLineInsidePolygonXY(LineSeg line, Polygon poly)
        {
            List<TInterval> pointsInside = new List<TInterval>();

            List<double> tIndicies = GetTIntersectionsOfLineWithPolygonXY(line, poly);

            for (int i = 1; i < tIndicies.Count; i++)
            {
                double start = tIndicies[i - 1];
                double end = tIndicies[i];
                double tmid = (start + end) * 0.5;

                PointD loc = line.GetPointByT(tmid);

                bool isInside = poly.IsPtInside(loc, true);

                TInterval ti = new TInterval(isInside, start, end);
                pointsInside.Add(ti);
            }

            return pointsInside;
        }
        /// <summary>
        /// The line is non-strict, so it acts as infinite, while each side is strict with zero
        /// tolerance. Collinear sides add no value. A crossing at a vertex can be reported by both
        /// adjoining sides, which gives equal values and a zero-length interval. Values are sorted
        /// ascending.
        /// </summary>
        private static List<double> GetTIntersectionsOfLineWithPolygonXY(LineSeg line, Polygon poly)
        {
            List<double> tValues = new List<double>();
            for (int i = 0; i < poly.Count; i++)
            {
                LineSeg side = poly.GetSide(i);
                if (line.IntersectsXY(side, out uint dummy, out bool collinear, out PointD intersectPt, 0, false, true))
                {
                    double t = line.SnapTXY(intersectPt);
                    tValues.Add(t);
                }
            }
            tValues.Sort();

            return tValues;
        }

        /// <summary>
        /// Joins two segments that meet exactly (by ==) end to end. Sharing an end with an equal or
        /// opposite direction puts both on one line, and the dot-product sign confirms they extend
        /// away from the shared point rather than overlapping. Example: this (5,0)-(10,0) and line
        /// (5,0)-(0,0) point opposite ways and share P0, so the result is (0,0)-(10,0).
        /// </summary>
        public bool CoalesceExactSegments(LineSeg line, bool coalesceDuplicate, out LineSeg newLine)
        {
            PointD thisVec = GetVector();
            PointD lineVec = line.GetVector();

            if (!thisVec.IsEqualOrOpposite(lineVec)) { newLine = this; return false; }

            PointD endA0 = line.P0;
            PointD endA1 = line.P1;
            PointD endB0 = P0;
            PointD endB1 = P1;

            double dot = thisVec.DotProduct(lineVec);

            if (endB0 == endA0 && dot < 0) { newLine = new LineSeg(endA1, P1); return true; }
            if (endB0 == endA1 && dot > 0) { newLine = new LineSeg(endA0, P1); return true; }
            if (endB1 == endA0 && dot > 0) { newLine = new LineSeg(P0, endA1); return true; }
            if (endB1 == endA1 && dot < 0) { newLine = new LineSeg(P0, endA0); return true; }


            // had to add this becaues it was causing a crash, but its still an error in the neighbors.
            if (coalesceDuplicate && IsEqualOrOpposite(line))
            {
                // An identical or reversed copy (1e-6) counts as merged only when
                // coalesceDuplicate is set, and newLine is this unchanged.
                newLine = this;
                return true;
            }

            newLine = this;
            return false;
        }

        /// <summary>
        /// replace names the end of this that moves (0 = P0, 1 = P1) and with names the end of line
        /// that takes its place. In the duplicate case both stay -1.
        /// </summary>
        public bool CoalesceExactSegments(LineSeg line, bool coalesceDuplicate, out int replace, out int with, out LineSeg newLine)
        {
            replace = -1;
            with = -1;

            PointD thisVec = GetVector();
            PointD lineVec = line.GetVector();

            if (!thisVec.IsEqualOrOpposite(lineVec)) { newLine = this; return false; }

            PointD endA0 = line.P0;
            PointD endA1 = line.P1;
            PointD endB0 = P0;
            PointD endB1 = P1;

            double dot = thisVec.DotProduct(lineVec);

            if (endB0 == endA0 && dot < 0) { newLine = new LineSeg(endA1, P1); replace = 0; with = 1; return true; }
            if (endB0 == endA1 && dot > 0) { newLine = new LineSeg(endA0, P1); replace = 0; with = 0; return true; }
            if (endB1 == endA0 && dot > 0) { newLine = new LineSeg(P0, endA1); replace = 1; with = 1; return true; }
            if (endB1 == endA1 && dot < 0) { newLine = new LineSeg(P0, endA0); replace = 1; with = 0; return true; }


            // had to add this becaues it was causing a crash, but its still an error in the neighbors.
            if (coalesceDuplicate && IsEqualOrOpposite(line))
            {
                newLine = this;
                return true;
            }

            newLine = this;
            return false;
        }

        public LineSeg ExtendLarge()
        {
            // Both ends move the fixed distance 1.524e+7 along the unit direction.
            return Extend(1.524e+7, ExtendDirection.Both);
        }

        public LineSeg ExtendLarge(ExtendDirection direction)
        {
            return Extend(1.524e+7, direction);
        }

        /// <summary>
        /// Each chosen end moves extendDist along the unit 3D direction. Example: (0,0,0)-(2,0,0)
        /// with Extend(1, End1) gives (0,0,0)-(3,0,0).
        /// </summary>
        public LineSeg Extend(double extendDist, ExtendDirection direction = ExtendDirection.Both)
        {
            PointD ext = GetVector() * extendDist;
            PointD s0 = P0;
            PointD s1 = P1;
            if (direction == ExtendDirection.Both || direction == ExtendDirection.End0)
            {
                s0 = s0 - ext;
            }
            if (direction == ExtendDirection.Both || direction == ExtendDirection.End1)
            {
                s1 = s1 + ext;
            }
            return new LineSeg(s0, s1);
        }

        public LineSeg Translate(PointD offset)
        {
            PointD left = P0 + offset;
            PointD right = P1 + offset;
            LineSeg r = new LineSeg(left, right);
            return r;
        }

        /// <summary>
        /// Transforms each end through the matrix; the Transform overload uses its Matrix.
        /// </summary>
        public LineSeg Transform(Mat4 m)
        {
            PointD p0 = m.Transform(P0);
            PointD p1 = m.Transform(P1);
            return new LineSeg(p0, p1);
        }

        public LineSeg Transform(Transform transform)
        {
            return Transform(transform.Matrix);
        }

        public LineSeg Transform(Mat4.Mat2x3 m)
        {
            PointD p0 = m.Transform(P0);
            PointD p1 = m.Transform(P1);
            return new LineSeg(p0, p1);
        }

        /// <summary>
        /// Moves the pivot to the origin, scales each axis, and moves back. Example:
        /// (2,0,0)-(4,0,0) with scale (2,1,1) about (2,0,0) becomes (2,0,0)-(6,0,0).
        /// </summary>
        public LineSeg Scale(PointD scale, PointD pivot)
        {
            LineSeg scaled = Translate(-pivot);
            PointD A = scaled.P0;
            double x = A.X * scale.X;
            double y = A.Y * scale.Y;
            double z = A.Z * scale.Z;
            PointD left = new PointD(x, y, z);
            PointD B = scaled.P1;
            x = B.X * scale.X;
            y = B.Y * scale.Y;
            z = B.Z * scale.Z;
            PointD right = new PointD(x, y, z);
            LineSeg scaled2 = new LineSeg(left, right);
            return scaled2.Translate(pivot);
        }

        public LineSeg RotateXY(Angle.Turn angle)
        {
            double rad = angle.Radians;
            return RotateXYCosSin(Math.Cos(rad), Math.Sin(rad));
        }

        public LineSeg RotateXY(Angle.Turn angle, PointD pivot)
        {
            double rad = angle.Radians;
            return RotateXYCosSin(Math.Cos(rad), Math.Sin(rad), pivot);
        }

        /// <summary>
        /// Standard XY rotation about the origin, counterclockwise for positive sin, with Z
        /// untouched. Example: (1,0) with cos 0 and sin 1 becomes (0,1).
        /// </summary>
        public LineSeg RotateXYCosSin(double cosTheta, double sinTheta)
        {
            PointD RotatePoint(PointD pointD)
            {
                double x = pointD.X * cosTheta - pointD.Y * sinTheta;
                double y = pointD.Y * cosTheta + pointD.X * sinTheta;
                return new PointD(x, y, pointD.Z);
            }
            PointD newP0 = RotatePoint(P0);
            PointD newP1 = RotatePoint(P1);
            return new LineSeg(newP0, newP1);
        }

        /// <summary>
        /// Moves the pivot to the origin, rotates, and moves back.
        /// </summary>
        public LineSeg RotateXYCosSin(double cosTheta, double sinTheta, PointD pivot)
        {
            return Translate(-pivot).RotateXYCosSin(cosTheta, sinTheta).Translate(pivot);
        }

        public LineSeg ProjectZToPlane(PlaneEq eq)
        {
            // Each end is handed to PointD.ProjectZToPlane by read-only reference.
            PointD p0 = P0.ProjectZToPlane(in eq);
            PointD p1 = P1.ProjectZToPlane(in eq);
            return new LineSeg(p0, p1);
        }

        public LineSeg Reverse()
        {
            return new LineSeg(P1, P0);
        }

        public LineSeg SetZs(double z)
        {
            PointD p0 = P0.SetZ(z);
            PointD p1 = P1.SetZ(z);
            return new LineSeg(p0, p1);
        }

        /// <summary>
        /// GetVector is the unit 3D direction. GetVectorXY normalizes the same delta in XY, the
        /// form the XY tests compare.
        /// </summary>
        public PointD GetVector() => GetNonNormalizedVector().Normalize();

        public PointD GetVectorXY() => GetNonNormalizedVector().NormalizeXY();

        public PointD GetNonNormalizedVector()
        {
            double x = P1.X - P0.X;
            double y = P1.Y - P0.Y;
            double z = P1.Z - P0.Z;
            return new PointD(x, y, z);
        }

        /// <summary>
        /// Returns 0 or 1 for a matching end, or -1 for none. If both ends match a very short
        /// segment, P0 wins.
        /// </summary>
        public int FindPointXY(PointD pt, double epsilon)
        {
            if (P0.IsEqualByDistanceXY(pt, epsilon)) return 0;

            if (P1.IsEqualByDistanceXY(pt, epsilon)) return 1;

            return -1;
        }
        public double GetLength()
        {
            return P0.Distance(P1);
        }

        public double GetLengthSquared() => P0.DistanceSquared(P1);
        /// <summary>
        /// Exact comparison with no tolerance, unlike the epsilon-based tests elsewhere.
        /// </summary>
        public bool IsZeroLength() => (P0 == P1);
        public double GetLengthXY()
        {
            return P0.Distance2D(P1);
        }
        public double GetLengthSquaredXY()
        {
            return P0.DistanceSquared2D(P1);
        }


        /// <summary>
        /// Solves t from X and interpolates all three axes. Example: (0,0,0)-(10,0,5) at x = 4
        /// gives t = 0.4 and (4,0,2). Equal X ends return false with pt set to Origin; GetPointByY
        /// and GetPointByZ follow the same pattern.
        /// </summary>
        public bool GetPointByX(double x, out PointD pt)
        {
            if (P0.X.EQ(P1.X))
            {
                pt = PointD.Origin;
                return false;
            }
            double t = (x - P0.X) / (P1.X - P0.X);
            pt = GetPointByT(t);
            return true;
        }
        public bool GetPointByY(double y, out PointD pt)
        {
            if (P0.Y.EQ(P1.Y))
            {
                pt = PointD.Origin;
                return false;
            }
            double t = (y - P0.Y) / (P1.Y - P0.Y);
            pt = GetPointByT(t);
            return true;
        }
        public bool GetPointByZ(double z, out PointD pt)
        {
            if (P0.Z.EQ(P1.Z))
            {
                pt = PointD.Origin;
                return false;
            }
            double t = (z - P0.Z) / (P1.Z - P0.Z);
            pt = GetPointByT(t);
            return true;
        }

        /// <summary>
        /// The sign of the 2D cross product (P1-P0) x (p2-P0). True only when p2 is strictly left
        /// of P0 to P1; collinear points give false. Example: (0,0)-(1,0) with p2 (0,1) gives 1
        /// &gt; 0, so true.
        /// </summary>
        public bool CCW(PointD p2)
        {
            double x10 = P1.X - P0.X;
            double y20 = p2.Y - P0.Y;
            double y10 = P1.Y - P0.Y;
            double x20 = p2.X - P0.X;
            return x10 * y20 > y10 * x20;
        }


        public bool IsPtOnLineXY(PointD pt) => IsPtOnLineXY(pt, 1e-6);

        /// <summary>
        /// Measures against the infinite XY line, so points past the ends can pass, unlike
        /// IsPtOnSegXY. The squared distance must be strictly below eps^2.
        /// </summary>
        public bool IsPtOnLineXY(PointD pt, double eps)
        {
            double d = DistanceSquaredXY(pt);
            return (d < eps * eps);
        }

        public PointD GetMidPoint() => GetPointByT(0.5);

        /// <summary>
        /// works on lines who have overlapping points, and ignores small segments
        /// updated to support perfectly overlapping
        /// </summary>
        public static void GetOverlappingSegments(List<LineSeg> lines0, List<LineSeg> lines1, List<LineSeg> outSegs,
            double epsilon)
        {
            // For every pair across the two lists it appends the shared stretch to outSegs: the
            // whole of a segment lying within the other, or a new segment between the two ends
            // that fall inside the other. A pair passes the line test when both ends of one
            // segment lie within epsilon of the other's line; it then needs directions parallel
            // within 1 degree. outSegs is never cleared, and one segment can be appended for
            // several partners.
            double distSqrEpsilon = epsilon * epsilon;
            foreach (LineSeg la in lines0)
            {
                // Segments for which GetLengthSquaredXY().EQ0(9) holds are skipped on both sides.
                if (la.GetLengthSquaredXY().EQ0(9))
                {
                    continue;
                }
                PointD vecA = la.GetNonNormalizedVector();

                PointD pA0 = la.P0;
                PointD pA1 = la.P1;

                foreach (LineSeg lb in lines1)
                {
                    if (lb.GetLengthSquaredXY().EQ0(9))
                    {
                        continue;
                    }

                    PointD pB0 = lb.P0;
                    PointD pB1 = lb.P1;

                    bool offLine = DistanceSquaredXY(pA0.X, pA0.Y, pA1.X, pA1.Y, pB0.X, pB0.Y) > distSqrEpsilon;
                    if (!offLine)
                    {
                        offLine = DistanceSquaredXY(pA0.X, pA0.Y, pA1.X, pA1.Y, pB1.X, pB1.Y) > distSqrEpsilon;
                    }

                    // offLine is true when some end of lb lies off la's line. The pair is dropped
                    // only when, in addition, some end of la lies off lb's line.
                    if (offLine &&
                        (DistanceSquaredXY(pB0.X, pB0.Y, pB1.X, pB1.Y, pA0.X, pA0.Y) > distSqrEpsilon ||
                         DistanceSquaredXY(pB0.X, pB0.Y, pB1.X, pB1.Y, pA1.X, pA1.Y) > distSqrEpsilon))
                    {
                        continue;
                    }
                    PointD vecB = lb.GetNonNormalizedVector();


                    if (!vecA.IsParallelXY(vecB, Angle.Turn.Deg1_0))
                    {
                        continue;
                    }

                    double t0 = lb.SnapTXY(pA0);
                    double t1 = lb.SnapTXY(pA1);

                    if (t0.Range0_1() && t1.Range0_1())
                    {
                        outSegs.Add(la);
                        continue;
                    }

                    double u0 = la.SnapTXY(pB0);
                    double u1 = la.SnapTXY(pB1);

                    if (u0.Range0_1() && u1.Range0_1())
                    {
                        outSegs.Add(lb);
                        continue;
                    }

                    if (!(t0.Range0_1() || t1.Range0_1())) continue;
                    if (!(u0.Range0_1() || u1.Range0_1())) continue;

                    // Partial overlap: the end of la that lies inside lb and the end of lb that
                    // lies inside la bound the shared stretch. Example: la (0,0)-(10,0) and lb
                    // (6,0)-(14,0) give t = -0.75 and 0.5 and u = 0.6 and 1.4, so the overlap is
                    // (10,0)-(6,0).
                    PointD ptInside = t0.Range0_1() ? pA0 : pA1;
                    PointD ptOutside = u0.Range0_1() ? pB0 : pB1;

                    LineSeg overlap = new LineSeg(ptInside, ptOutside);

                    if (overlap.GetLengthXY().EQ0(3)) continue;

                    outSegs.Add(overlap);
                }
            }
        }


        public static LineSeg GetExtentsXY(List<LineSeg> lineSegs)
        {
            // Null or empty input returns null.
            if (lineSegs == null || lineSegs.Count == 0) return null;

            int count = lineSegs.Count;
            PointD mainVec = lineSegs[0].GetVectorXY();
            PointD sumVec = mainVec;
            // Averages the directions. Vectors more than 90 degrees from the first are flipped, so
            // segments drawn in opposite directions add instead of cancelling, and the average
            // drops Z.
            for (int i = 1; i < lineSegs.Count; i++)
            {
                PointD vec = lineSegs[i].GetVector();
                if (mainVec.SubtractAngle(vec) > 90)
                {
                    vec = -vec;
                }
                sumVec += vec;
            }
            sumVec = new PointD(sumVec.X / count, sumVec.Y / count, 0);

            List<double> tValues = new List<double>();
            // Builds a long reference line from the first segment's P0 along the averaged
            // direction and projects every end onto it in XY. The smallest and largest t give the
            // result, so its ends lie on that reference line, not necessarily on any input.
            LineSeg extSeg = new LineSeg(lineSegs[0].P0, sumVec, 152400);

            foreach (LineSeg seg in lineSegs)
            {
                PointD p0 = seg.P0;
                PointD p1 = seg.P1;
                tValues.Add(extSeg.SnapTXY(p0));
                tValues.Add(extSeg.SnapTXY(p1));
            }

            tValues.Sort();

            PointD min = extSeg.GetPointByT(tValues[0]);
            PointD max = extSeg.GetPointByT(tValues[tValues.Count - 1]);

            return new LineSeg(min, max);
        }

        /// <summary>
        /// Adds points from P0 to P1 at spacing divs, working out from the midpoint so the two ends
        /// get the leftover gaps. divs must be positive for the loops to end. Example: length 10
        /// and divs 2 give, as offsets from P0, 0, 1, 3, 5, 7, 9 and 10, if ScaledVector gives a
        /// step of length divs.
        /// </summary>
        public void GetPointsOnLine(double divs, GeomD points)
        {
            PointD p0 = P0;
            PointD p1 = P1;
            PointD mid = GetMidPoint();
            double distHalf = mid.Distance(p0);

            PointD half0 = PointD.ScaledVector(mid, p0, divs);
            PointD half1 = PointD.ScaledVector(mid, p1, divs);

            PointD pt = mid;
            points.AddPoint(pt);
            for (double t = divs; t < distHalf; t += divs)
            {
                pt += half0;
                points.AddPoint(pt);
            }

            PointD p = points.LastPoint;

            // P0 is appended unless the last step already landed on it in XY.
            if (!p.IsEqualByDistanceXY(p0))
            {
                points.AddPoint(p0);
            }

            // Reverses all of points so the first half runs P0 to mid; anything already in the
            // list is reversed with it.
            points.Reverse();

            pt = mid;
            for (double t = divs; t < distHalf; t += divs)
            {
                pt += half1;
                points.AddPoint(pt);
            }

            p = points.LastPoint;

            if (!p.IsEqualByDistanceXY(p1))
            {
                points.AddPoint(p1);
            }
        }


        /// <summary>
        /// given the default fill line is Segment(0,y,0 , 1,y,0), returns SnapPt
        /// </summary>
        public bool IntersectHorz(double y, out PointD p)
        {
            // Intersects with the line y = const at Z 0 through the non-strict Intersects, so both
            // act as infinite lines; a parallel segment returns false. IntersectVert does the same
            // with x = const.
            PointD start = new PointD(0, y, 0);
            PointD end = new PointD(1, y, 0);
            LineSeg seg = new LineSeg(start, end);
            return Intersects(seg, out p, false);
        }

        public bool IntersectVert(double x, out PointD p)
        {
            PointD start = new PointD(x, 0, 0);
            PointD end = new PointD(x, 1, 0);
            LineSeg seg = new LineSeg(start, end);
            return Intersects(seg, out p, false);
        }

        public double GetAngleXY() => P0.AngleToPointXY(P1);



        /// <summary>
        /// True when either parameter lies in [0,1] or the two straddle that range (one above 1 and
        /// the other below 0). Example: (-0.5, 1.5) is true and (1.2, 1.5) is false.
        /// </summary>
        public static bool Overlap(double tValuePt0, double tValuePt1)
        {
            bool pt0Inside = tValuePt0.Range0_1();

            bool pt1Inside = tValuePt1.Range0_1();
            if (!pt0Inside && !pt1Inside)
            {
                if (!(tValuePt0.GT1() && tValuePt1.LT0()))
                {
                    if (!(tValuePt1.GT1() && tValuePt0.LT0()))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public LineSeg ProjectXY()
        {
            PointD p0 = P0.ProjectXY();
            PointD p1 = P1.ProjectXY();
            return new LineSeg(p0, p1);
        }


        public static bool ClosestLineSeg(LineSeg A, LineSeg B, out PointD answerA, out PointD answerB)
        {
            // Finds the closest points between the infinite lines through A and B, delegating to
            // the point overload.
            return ClosestLineSeg(A.P0, A.P1, B.P0, B.P1, out answerA, out answerB);
        }

        public static bool ClosestLineSeg(LineSeg A, LineSeg B, out PointD answerA, out PointD answerB, out double tA, out double tB)
        {
            return ClosestLineSeg(A.P0, A.P1, B.P0, B.P1, out answerA, out answerB, out tA, out tB);
        }

        public static bool ClosestLineSeg(PointD A0, PointD A1, PointD B0, PointD B1, out PointD answerA, out PointD answerB)
        {
            return ClosestLineSeg(A0, A1, B0, B1, out answerA, out answerB, out _, out _);
        }

        public static bool ClosestLineSeg(PointD A0, PointD A1, PointD B0, PointD B1, out PointD answerA, out PointD answerB, out double tA,
            out double tB)
        {
            // Standard closest points between two infinite lines. magic = |A|^2 |B|^2 - (A.B)^2 is
            // never negative and is zero when the lines are parallel or either has zero length. tA
            // and tB are unclamped, so the answers can lie past the segment ends.
            PointD ab0 = B0 - A0;
            PointD A = A1 - A0;
            PointD B = B1 - B0;

            double ADotA = A.DotProduct(A);
            double ADotB = A.DotProduct(B);
            double BDotB = B.DotProduct(B);
            double ABDotA = A.DotProduct(ab0);
            double ABDotB = B.DotProduct(ab0);

            //if we are all zero lengths
            double magic = ADotA * BDotB - ADotB * ADotB;

            // The parallel or degenerate case returns false with answerA at A0, both parameters 0,
            // and answerB built from ProjectAontoBPerp.
            if (magic <= 0)
            {
                PointD VpointB = PointD.ProjectAontoBPerp(ab0, A);
                answerB = A0 + VpointB;
                answerA = A0;
                tA = 0;
                tB = 0;
                return false;
            }

            // Example: A from (0,0,0) to (1,0,0) and B from (0,1,1) to (0,1,-1) give magic 4, tA =
            // 0 and tB = 0.5, so the answers are (0,0,0) and (0,1,0).
            tA = (BDotB * ABDotA - ADotB * ABDotB) / magic;
            tB = (ADotB * ABDotA - ADotA * ABDotB) / magic;

            PointD vSegmentClosestA = A * tA;
            answerA = A0 + vSegmentClosestA;

            PointD vSegmentClosestB = B * tB;
            answerB = B0 + vSegmentClosestB;
            return true;
        }

        /// <summary>
        /// Same solution with explicit points and directions; the parameters are multiples of the
        /// directions as given, which need not be unit length.
        /// </summary>
        public static bool ClosestLineSeg(out PointD answerA, out PointD answerB, PointD Apt, PointD Adir, PointD Bpt,
            PointD Bdir)
        {
            PointD ab0 = Bpt - Apt;
            PointD A = Adir;
            PointD B = Bdir;

            double ADotA = A.DotProduct(A);
            double ADotB = A.DotProduct(B);
            double BDotB = B.DotProduct(B);
            double ABDotA = A.DotProduct(ab0);
            double ABDotB = B.DotProduct(ab0);

            //if we are all zero lengths
            double magic = ADotA * BDotB - ADotB * ADotB;

            if (magic <= 0)
            {
                PointD VpointB = PointD.ProjectAontoBPerp(ab0, A);
                answerB = Apt + VpointB;
                answerA = Apt;
                return false;
            }

            double tA = (BDotB * ABDotA - ADotB * ABDotB) / magic;
            double tB = (ADotB * ABDotA - ADotA * ABDotB) / magic;

            PointD vSegmentClosestA = A * tA;
            answerA = Apt + vSegmentClosestA;

            PointD vSegmentClosestB = B * tB;
            answerB = Bpt + vSegmentClosestB;
            return true;
        }

        public static LineSeg LineFromPointAndNormal(PointD throughPt,
            PointD normalizedVector, double extendDistance)
        {
            // The segment is centered on throughPt and reaches extendDistance times the vector's
            // length on each side, so a unit vector gives a total length of 2 * extendDistance.
            PointD vectorFull = normalizedVector * extendDistance;

            PointD ptBottom = throughPt - vectorFull;
            PointD ptTop = throughPt + vectorFull;

            return new LineSeg(ptBottom, ptTop);
        }


        public bool IsVertical(double epsilon) => PointD.IsVertical(P0, P1, epsilon);

        public bool IsHorizontal(double epsilon) => PointD.IsHorizontal(P0, P1, epsilon);


        /// <summary>
        /// returns a line of the given length and angle, centered on the specified point.
        /// </summary>
        public static LineSeg GetCenteredLineFromPointByAngle2D(PointD pt, double length, Angle.Turn angle)
        {
            // Half the length on each side of pt in XY, with Z taken from pt. Example: length 10
            // at 90 degrees runs from about 5 below pt to 5 above it in Y.
            double rad = angle.Radians;
            double dx = Math.Cos(rad) * 0.5 * length;
            double dy = Math.Sin(rad) * 0.5 * length;

            PointD p1 = pt + new PointD(-dx, -dy, 0);
            PointD p2 = pt + new PointD(dx, dy, 0);

            return new LineSeg(p1, p2);
        }

        /// <summary>
        /// Projects line's ends onto otherLine in 3D and sorts the parameters. The result lies on
        /// otherLine: an inside parameter gives its projected point, and an outside one gives
        /// otherLine's nearer end. Example: otherLine (0,0,0)-(10,0,0) and line (12,1,0)-(4,1,0)
        /// give (4,0,0)-(10,0,0). The distance between the lines is not checked.
        /// </summary>
        public static bool OverlapOfTwoLines(LineSeg line, LineSeg otherLine, double tEpsilon, out LineSeg overlap)
        {
            PointD l0 = line.P0;
            PointD l1 = line.P1;
            PointD ol0 = otherLine.P0;
            PointD ol1 = otherLine.P1;

            double t0 = otherLine.SnapT(l0);
            double t1 = otherLine.SnapT(l1);

            if (t0 > t1)
            {
                double swap = t0;
                t0 = t1;
                t1 = swap;
            }

            bool t0Inside = t0.Range0_1(tEpsilon);

            bool t1Inside = t1.Range0_1(tEpsilon);

            // No overlap when neither parameter is inside, by Range0_1 with tEpsilon, and the pair
            // does not straddle otherLine.
            if (!t0Inside && !t1Inside && !(t0 < 0 && t1 > 1))
            {
                overlap = LineSeg.Empty;
                return false;
            }

            PointD p0;
            if (t0Inside)
            {
                p0 = otherLine.GetPointByT(t0);
            }
            else
            {
                p0 = ol0;
            }

            PointD p1;
            if (t1Inside)
            {
                p1 = otherLine.GetPointByT(t1);
            }
            else
            {
                p1 = ol1;
            }

            overlap = new LineSeg(p0, p1);

            return true;
        }

        /// <summary>
        /// True if any of the four end pairs match in 3D within epsilon. The default 1e-3 is looser
        /// than the 1e-6 used elsewhere, and a null segment gives false.
        /// </summary>
        public bool SharesEndPoint(LineSeg otherSeg, double epsilon = 1e-3)
        {
            if (otherSeg == null) return false;
            bool eq00 = P0.IsEqual(otherSeg.P0, epsilon);
            bool eq01 = P0.IsEqual(otherSeg.P1, epsilon);
            bool eq10 = P1.IsEqual(otherSeg.P0, epsilon);
            bool eq11 = P1.IsEqual(otherSeg.P1, epsilon);
            return eq00 || eq10 || eq01 || eq11;
        }

        /// <summary>
        /// Return the shared end point, or null if there is none.
        /// </summary>
        public PointD? SharedEndPoint(LineSeg otherSeg, double epsilon = 1e-3)
        {
            // Returns this segment's end, not the other's, and P0 is tried first. otherSeg must
            // not be null here, unlike in SharesEndPoint.
            PointD P0 = this.P0;
            PointD P1 = this.P1;
            PointD Q0 = otherSeg.P0;
            PointD Q1 = otherSeg.P1;
            bool eq00 = P0.IsEqual(Q0, epsilon);
            bool eq01 = P0.IsEqual(Q1, epsilon);
            if (eq00 || eq01) return P0;
            bool eq10 = P1.IsEqual(Q0, epsilon);
            bool eq11 = P1.IsEqual(Q1, epsilon);
            if (eq10 || eq11) return P1;
            return null;
        }

        public bool IsPtInside(PointD p)
        {
            // A point equal to either end is inside. Otherwise the unit vectors from the two ends
            // to p must be opposite (dot product about -1), which holds only between the ends on
            // the segment. Example: for (0,0,0)-(10,0,0), p (4,0,0) gives a dot of -1, so true,
            // and p (12,0,0) gives 1, so false.
            PointD VecPt0 = (p - P0).Normalize();
            if (VecPt0 == PointD.Origin) return true;
            PointD VecPt1 = (p - P1).Normalize();
            if (VecPt1 == PointD.Origin) return true;
            return (1 + VecPt0.DotProduct(VecPt1)).EQ0();
        }
    }
}
