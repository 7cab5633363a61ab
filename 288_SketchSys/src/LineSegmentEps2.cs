namespace Sketch.Sys
{
    /// <summary>
    /// A segment between two error-bounded points; the static helpers take the endpoints directly.
    /// </summary>
    public class LineSegmentEps2
    {
        public readonly Vec2Eps p0;
        public readonly Vec2Eps p1;

        public LineSegmentEps2(Vec2Eps P0, Vec2Eps P1)
        {
            p0 = P0;
            p1 = P1;
        }

        // possible intersect :  see http://www.allegro.cc/forums/thread/591512
        public static bool LineSegLineIntersect(LineSegmentEps2 lineSeg, Vec2Eps vecpt, Vec2Eps vecdir, out Vec2Eps intersectPt)
        {
            // find the intersect
            Vec2Eps p1 = vecpt;
            Vec2Eps p2 = lineSeg.p0;
            Vec2Eps p3 = lineSeg.p1;

            Vec2Eps ray = vecdir;
            Vec2Eps seg = p3 - p2;
            Vec2Eps startSep = p1 - p2;

            // Zero cross product means the ray and segment are parallel within error, so no single
            // crossing point exists.
            DoubleEps denom = ray % seg;  // cross product

            if (denom.CouldBeZero())
            {
                intersectPt = new Vec2Eps();
                return false;
            }

            // then we have intersect
            DoubleEps numer1 = seg % startSep;
            DoubleEps numer2 = ray % startSep;

            DoubleEps t1 = numer1 / denom;
            DoubleEps t2 = numer2 / denom;

            // Only the segment parameter is range-checked, so the cut line acts as an infinite
            // line, hitting behind vecpt as well.
            if (t2.CouldBeBetween(0, 1))
            {
                Vec2Eps intersection1 = p1 + ray * t1;
                Vec2Eps intersection2 = p2 + seg * t2;
                {
                    // to deal with Almost intersections.. rounding errors, lets use the smallest error range
                    intersectPt = (intersection1.ErrorAbsoluteLarge < intersection2.ErrorAbsoluteLarge) ? intersection1 : intersection2;
                    return true;
                }
            }


            intersectPt = new Vec2Eps();
            return false;
        }

        public static bool LineSegRayCrossIntersect(Vec2Eps segpt0, Vec2Eps segpt1, Vec2Eps raypt, Vec2Eps raydir)
        {
            Vec2Eps p = raypt;
            Vec2Eps p1 = segpt0;
            Vec2Eps p2 = segpt1;
            BoundsEps2 boundsLine = new BoundsEps2();
            BoundsEps2 bounds2 = new BoundsEps2();
            // The ray is bounded by scaling its direction to infinity, so the box test checks the
            // half-plane side the ray can reach.
            Vec2Eps LineRayPt2 = raydir * (DoubleEps)double.PositiveInfinity;
            boundsLine.Addm(p, LineRayPt2);
            bounds2.Addm(p1, p2);
            if (!boundsLine.CouldBeOverlaping(bounds2))
            {
                return false;
            }

            // crossing of some kind...
            Vec2Eps pRelP1 = segpt0 - raypt;
            Vec2Eps pRelP2 = segpt1 - raypt;

            DoubleEps cross1 = raydir % pRelP1;  // cross product
            DoubleEps cross2 = raydir % pRelP2;  // cross product

            int denom1 = cross1.Sign;
            int denom2 = cross2.Sign;

            // Both endpoints on one side, or one lying on the ray line (sign 0), is not counted as
            // a crossing.
            if (denom1 * denom2 >= 0)   // ray sits on one side only. right hand rule.
            {
                return false;  // no intersect
            }


            // check for side hit...
            DoubleEps ptdot1 = raydir ^ pRelP1;
            DoubleEps ptdot2 = raydir ^ pRelP2;

            int dot1 = ptdot1.Sign;
            int dot2 = ptdot2.Sign;

            // Both endpoints at or behind the ray origin means the segment cannot be reached in
            // front of it.
            if (dot1 <= 0 && dot2 <= 0) // hit one side 
            {
                return false;
            }

            // find out if to the right of line.. 
            Vec2Eps segRayDir = raydir;

            Vec2Eps seg = segpt1 - segpt0;
            DoubleEps denom = segRayDir % seg;
            if (denom.CouldBeZero())
            {
                return false;
            }

            Vec2Eps ptRayOrig = raypt - segpt0;
            DoubleEps numerSeg = seg % ptRayOrig;
            DoubleEps numerRay = segRayDir % ptRayOrig;

            DoubleEps t1 = numerSeg / denom;
            DoubleEps t2 = numerRay / denom;

            // t2 in [0,1] keeps the hit on the segment, t1 >= 0 keeps it ahead of the ray origin.
            if (t2.CouldBeBetween(0, 1) && t1.CouldBeGreaterOrEqualZero())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the solver on all four endpoint orders and intersects the results, so the answer
        /// does not depend on which end is P0.
        /// </summary>
        public static LineSegLineSegInfo LineSegLineSegIntersectSmallestEpsilon(Vec2Eps L1P0, Vec2Eps L1P1, Vec2Eps L2P0, Vec2Eps L2P1)
        {
            // test 4 different way
            BoundsEps2 bounds1 = new BoundsEps2();
            BoundsEps2 bounds2 = new BoundsEps2();
            bounds1.Addm(L1P0, L1P1);
            bounds2.Addm(L2P0, L2P1);
            if (!bounds1.CouldBeOverlaping(bounds2))
            {
                return new LineSegLineSegInfo();
            }

            LineSegLineSegInfo t0 = LineSegLineSegIntersectSmallestEpsilonOne(L1P0, L1P1, L2P0, L2P1);
            // Invert maps the swapped-end result back to the caller's endpoint order.
            LineSegLineSegInfo t1 = LineSegLineSegIntersectSmallestEpsilonOne(L1P1, L1P0, L2P0, L2P1).Invert(true, false);

            LineSegLineSegInfo t2 = LineSegLineSegIntersectSmallestEpsilonOne(L1P0, L1P1, L2P1, L2P0).Invert(false, true);
            LineSegLineSegInfo t3 = LineSegLineSegIntersectSmallestEpsilonOne(L1P1, L1P0, L2P1, L2P0).Invert(true, true);

            return LineSegLineSegInfo.EpsilonIntersection(t0, t1, t2, t3);
        }
        // line parameter equation is  (Lpt1) + (Ldir1) * t1 =  (Lpt2) + (Ldir2) * t2 

        // SOLVE THIS...  using cross product...    multiple by Ldir2 on the right  (cross product is zero)
        //
        // (Lpt1) * (Ldir2) + (Ldir1) * (Ldir2) * t1 = Lpt2 * Ldir2

        // result...   t1 = (Lpt2-Lpt1) * Ldir2 / (Ldir1) * (Ldir2)  

        // can carry on and get t2 too
        private static LineSegLineSegInfo LineSegLineSegIntersectSmallestEpsilonOne(Vec2Eps  L1P0, Vec2Eps L1P1, Vec2Eps L2P0, Vec2Eps L2P1)
        {
            Vec2Eps L1Dir = L1P1 - L1P0;
            Vec2Eps L2Dir = L2P1 - L2P0;
            Vec2Eps L1minL2 = L1P0 - L2P0;

            // d1xd2 near zero means parallel; with d2xr and d1xr also near zero, the segments are
            // colinear.
            DoubleEps d1xd2 = L1Dir % L2Dir;   // this proves parallelism
            DoubleEps d2xr = L2Dir % L1minL2;  // returns zero if colinear
            DoubleEps d1xr = L1Dir % L1minL2;

            if (d1xd2.CouldBeZero())   // maybe parallel or co-Linear.
            {

                if (d2xr.CouldBeZero() && d1xr.CouldBeZero())  // check if co-Linear
                {
                    // each line is the same.. they are colinear.. still a case we could find intersect, meaning overlap energy
                    ColinearInfo colinfo = new ColinearInfo();

                    // alpha and beta place L1's ends as fractions along L2, gamma and delta place
                    // L2's ends along L1; a zero-length segment divides by zero.
                    DoubleEps alpha = Vec2Eps.ProjectAontoBMagnitude(L1P0 - L2P0, L2Dir) / L2Dir.Magnitude;
                    DoubleEps beta = Vec2Eps.ProjectAontoBMagnitude(L1P1 - L2P0, L2Dir) / L2Dir.Magnitude;
                    DoubleEps gamma = Vec2Eps.ProjectAontoBMagnitude(L2P0 - L1P0, L1Dir) / L1Dir.Magnitude;
                    DoubleEps delta = Vec2Eps.ProjectAontoBMagnitude(L2P1 - L1P0, L1Dir) / L1Dir.Magnitude;

                    // An endpoint counts as inside the other segment only strictly between its
                    // ends, so shared endpoints are not flagged.
                    colinfo.L1P0 = alpha.CouldBeBetween(0, 1) && !alpha.CouldBeZero() && !alpha.CouldBeEqual(1);
                    colinfo.L1P1 = beta.CouldBeBetween(0, 1) && !beta.CouldBeZero() && !beta.CouldBeEqual(1);
                    colinfo.L2P0 = gamma.CouldBeBetween(0, 1) && !gamma.CouldBeZero() && !gamma.CouldBeEqual(1);
                    colinfo.L2P1 = delta.CouldBeBetween(0, 1) && !delta.CouldBeZero() && !delta.CouldBeEqual(1);

                    colinfo.L1P0t = alpha;
                    colinfo.L1P1t = beta;
                    colinfo.L2P0t = gamma;
                    colinfo.L2P1t = delta;

                    return new LineSegLineSegInfo() { colinear = colinfo };
                }

                // lines could be parallel but not co-linear.. so not much we can answer
                return new LineSegLineSegInfo();
            }

            // remaining process for non parallel lines.
            DoubleEps t1 = d2xr / d1xd2;

            DoubleEps t2 = d1xr / d1xd2;

            // A crossing needs both parameters within [0,1]; near the ends the error bounds may
            // admit slight overshoot.
            if (t1.CouldBeBetween(0, 1) && t2.CouldBeBetween(0, 1))
            {

                // now we have a t on each line.. possible cross.
                // multiple answers to find smallest.
                Vec2Eps ip0 = L1P0 + L1Dir * t1;
                Vec2Eps ip1 = L2P0 + L2Dir * t2;
                bool matches = ip0.DoesIntersect(ip1);
                IntersectInfo i = new IntersectInfo();
                // If the two computed points' error regions overlap, their overlap is used,
                // otherwise the union covers both estimates.
                i.intersectPt = matches ? ip0.EpsilonIntersection(ip1) : ip0.EpsilonUnion(ip1);

                // These flags mark which input endpoint could coincide with the crossing, such as
                // T-joins or shared corners.
                i.L1P0 = L1P0.CouldBeEqual(i.intersectPt);
                i.L1P1 = L1P1.CouldBeEqual(i.intersectPt);
                i.L2P0 = L2P0.CouldBeEqual(i.intersectPt);
                i.L2P1 = L2P1.CouldBeEqual(i.intersectPt);

                i.L1t = t1;
                i.L2t = t2;

                return new LineSegLineSegInfo() { intersect = i };
            }
            return new LineSegLineSegInfo();


        }


    }
}
