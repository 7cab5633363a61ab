/*
 * Holds the result of a segment-to-segment test as an optional crossing record and an optional
 * colinear-overlap record, either of which may be null. LineSegLineSegIntersectSmallestEpsilon
 * runs the test on four endpoint orderings, uses Invert to map each result back to the original
 * orientation, and merges them with EpsilonIntersection.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Sys
{
    public class LineSegLineSegInfo
    {
        public IntersectInfo intersect;
        public ColinearInfo colinear;

        public LineSegLineSegInfo Invert(bool invert1, bool invert2)
        {
            LineSegLineSegInfo ret = new LineSegLineSegInfo();
            if (intersect != null)
            {
                ret.intersect = intersect.Invert(invert1, invert2);
            }
            if (colinear != null)
            {
                ret.colinear = colinear.Invert(invert1, invert2);
            }
            return ret;
        }
        public static LineSegLineSegInfo EpsilonIntersection(params LineSegLineSegInfo[] p)
        {
            List<IntersectInfo> lsi = new List<IntersectInfo>();
            List<ColinearInfo> lci = new List<ColinearInfo>();
            for (int i = 0; i < p.Length; i++)
            {
                LineSegLineSegInfo v = p[i];
                // Null inputs are skipped, but the null fields of a non-null input are still
                // added, so the per-field EpsilonIntersection calls receive them.
                if (v != null)
                {
                    lsi.Add(v.intersect);
                    lci.Add(v.colinear);
                }
            }
            if (lsi.Count == 0)
            {
                return new LineSegLineSegInfo();
            }

            IntersectInfo combinedIntersect = IntersectInfo.EpsilonIntersection(lsi.ToArray());
            ColinearInfo combinedColinear = ColinearInfo.EpsilonIntersection(lci.ToArray());

            return new LineSegLineSegInfo() { intersect = combinedIntersect, colinear = combinedColinear };

        }

    }


}
