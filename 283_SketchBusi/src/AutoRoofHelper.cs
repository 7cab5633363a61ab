/*
 * Provides geometry helpers for automatic roof generation over a wire graph of ASV2Edge segments
 * that meet at ASV2Vertex nodes. Three singleton comparers give points, vertices and edges a
 * stable sort order. ASV2VertexMap is a 2-D k-d tree that looks up per-vertex roof dictionaries by
 * location within a 0.001 distance tolerance. AutoRoofHelper converts between edge lists, line
 * segments and polygons, casts rays to extend edges to a boundary, tests corners for convexity and
 * walks the graph edge by edge. Most helpers report bad or non-matching input by returning null,
 * an empty collection or an Invalid edge rather than throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    /// <summary>
    /// Orders points by X, then by Y, using the tolerant LT/GT comparisons, so points equal within
    /// tolerance compare as 0. For example, (1,5) sorts before (2,0), and (1,2) sorts before (1,3).
    /// </summary>
    internal class AutoRoofPointDComparer : Comparer<PointD>
    {
        /// <summary>
        /// The private constructor means the shared Instance is the only way to get this comparer.
        /// </summary>
        private AutoRoofPointDComparer()
        {
        }

        private static readonly AutoRoofPointDComparer _instance = new AutoRoofPointDComparer();
        public static AutoRoofPointDComparer Instance => _instance;

        public override int Compare(PointD p0, PointD p1)
        {
            // lower x first
            if (p0.X.LT(p1.X))
                return -1;
            if (p0.X.GT(p1.X))
                return 1;

            // tie breaker: lower y first
            if (p0.Y.LT(p1.Y))
                return -1;
            if (p0.Y.GT(p1.Y))
                return 1;

            return 0;
        }
    }

    /// <summary>
    /// Sorts vertices by their Point through the point comparer. A null vertex counts as greater
    /// than any non-null one, so nulls end up at the back of a sorted list.
    /// </summary>
    internal class AutoRoofVertexComparer : Comparer<ASV2Vertex>
    {
        private AutoRoofVertexComparer()
        {
        }

        private static readonly AutoRoofVertexComparer _instance = new AutoRoofVertexComparer();
        public static AutoRoofVertexComparer Instance => _instance;

        public override int Compare(ASV2Vertex v0, ASV2Vertex v1)
        {
            if (v0 == null && v1 == null)
                return 0;
            if (v0 == null)
                return 1;
            if (v1 == null)
                return -1;
            return AutoRoofPointDComparer.Instance.Compare(v0.Point, v1.Point);
        }
    }

    /// <summary>
    /// Sorts edges first by XY length and then by their endpoints. Null edges sort last.
    /// </summary>
    internal class AutoRoofEdgeComparer : Comparer<ASV2Edge>
    {
        private AutoRoofEdgeComparer()
        {
        }

        private static readonly AutoRoofEdgeComparer _instance = new AutoRoofEdgeComparer();

        public static AutoRoofEdgeComparer Instance => _instance;

        public override int Compare(ASV2Edge edge0, ASV2Edge edge1)
        {
            if (edge0 == null && edge1 == null)
                return 0;
            if (edge0 == null)
                return 1;
            if (edge1 == null)
                return -1;

            double len0 = edge0.LineSeg.GetLengthXY();
            double len1 = edge1.LineSeg.GetLengthXY();
            // Length is compared with plain CompareTo, with no tolerance, so two lengths that
            // differ only slightly still decide the order here.
            int comp = len0.CompareTo(len1);
            if (comp != 0)
                return comp;

            // Each edge's two endpoints are sorted before comparing, so an edge and its reversed
            // copy compare as equal. For example, (0,0)->(1,0) and (1,0)->(0,0) both become
            // [(0,0),(1,0)].
            List<PointD> pts0 = new List<PointD>() { edge0.StartPoint, edge0.EndPoint };
            pts0.Sort(AutoRoofPointDComparer.Instance);
            List<PointD> pts1 = new List<PointD>() { edge1.StartPoint, edge1.EndPoint };
            pts1.Sort(AutoRoofPointDComparer.Instance);
            for (int ii = 0; ii < pts0.Count; ++ii)
            {
                int pComp = AutoRoofPointDComparer.Instance.Compare(pts0[ii], pts1[ii]);
                if (pComp != 0)
                    return pComp;
            }

            return 0;
        }
    }

    /// <summary>
    /// Maps XY locations to per-vertex roof dictionaries. A point counts as present when a stored
    /// point lies within 0.001 of it, so keys close to each other merge into one entry.
    /// </summary>
    public class ASV2VertexMap : KdTree<Dictionary<ASV2Vertex, List<AutoRoof>>>
    {
        /// <summary>
        /// The first base argument, 2, matches the two coordinates built by GetLocation.
        /// </summary>
        public ASV2VertexMap()
            : base(2, null)
        {
        }

        /// <summary>
        /// Read-only lookup that returns null when no stored point is within tolerance, instead of
        /// throwing.
        /// </summary>
        public Dictionary<ASV2Vertex, List<AutoRoof>> this[PointD point]
        {
            get
            {
                TryGetValue(point, out var result);
                return result;
            }
        }

        /// <summary>
        /// When a point already exists within tolerance, the new dictionary is silently dropped, so
        /// the first dictionary added for a location is the one kept.
        /// </summary>
        public void Add(PointD point, Dictionary<ASV2Vertex, List<AutoRoof>> roofMap)
        {
            if (ContainsKey(point))
                return;

            double[] vec = GetLocation(point);
            AddPoint(vec, roofMap);
        }

        public bool ContainsKey(PointD point)
        {
            return TryGetValue(point, out _);
        }

        /// <summary>
        /// Asks for the single nearest neighbour and accepts it only when its Euclidean distance is
        /// at most 0.001. A miss, or an empty tree, gives false and a null out value.
        /// </summary>
        public bool TryGetValue(PointD point, out Dictionary<ASV2Vertex, List<AutoRoof>> roofMap)
        {
            var vec = GetLocation(point);
            var result = NearestNeighbor(vec, 1, false);
            if (result.Count == 1 && result[0].Distance <= 0.001)
            {
                roofMap = result[0].Value;
                return true;
            }
            else
            {
                roofMap = null;
                return false;
            }
        }

        private static double[] GetLocation(PointD point)
        {
            return new double[] { point.X, point.Y };
        }

        /// <summary>
        /// Plain Euclidean distance in XY; TryGetValue's 0.001 tolerance is measured with it.
        /// </summary>
        protected override double PointDist(double[] p1, double[] p2)
        {
            var dX = p2[0] - p1[0];
            var dY = p2[1] - p1[1];
            return Math.Sqrt(dX * dX + dY * dY);
        }

        /// <summary>
        /// Gives the shortest distance from a point to an axis-aligned box, or 0 when the point
        /// lies inside the box. Each axis adds its squared overshoot past min or max. For example,
        /// point (5,1) against box (0,0)-(3,4) gives dx=2 and dy=0, so the distance is 2.
        /// </summary>
        protected override double PointRegionDist(double[] point, double[] min, double[] max)
        {
            double distance = 0.0;
            // X
            if (point[0] > max[0])
                distance = distance + ((point[0] - max[0]) * (point[0] - max[0]));
            else if (point[0] < min[0])
                distance = distance + ((min[0] - point[0]) * (min[0] - point[0]));
            // Y
            if (point[1] > max[1])
                distance = distance + ((point[1] - max[1]) * (point[1] - max[1]));
            else if (point[1] < min[1])
                distance = distance + ((min[1] - point[1]) * (min[1] - point[1]));
            return Math.Sqrt(distance);
        }

        public override string ToString()
        {
            return "Count: " + Size;
        }
    }

    public static class AutoRoofHelper
    {
        /// <summary>
        /// Null or empty input gives an empty Polygon. Otherwise the edges' segments must be in
        /// ring order for PolyFromLineSegs to succeed.
        /// </summary>
        public static Polygon PolyFromEdges(this List<ASV2Edge> edges)
        {
            if (edges == null || edges.Count == 0)
                return new Polygon();

            return edges.Select((e) => e.LineSeg).ToList().PolyFromLineSegs();
        }

        /// <summary>
        /// Every side becomes an edge typed FromRidgeLine, whatever the polygon stands for. A null
        /// polygon gives an empty list.
        /// </summary>
        public static List<ASV2Edge> EdgesFromPoly(this Polygon polygon)
        {
            if (polygon is null)
                return new List<ASV2Edge>();

            var lineSegs = polygon.GetSides();
            List<ASV2Edge> edges = new List<ASV2Edge>(lineSegs.Count);
            foreach (var lineSeg in lineSegs)
            {
                edges.Add(new ASV2Edge(lineSeg, RoofWireLineType.FromRidgeLine));
            }
            return edges;
        }

        /// <summary>
        /// Builds the vertices from each pair of neighbouring segments, wrapping the last segment
        /// back to the first. Point k is where segment k meets segment k+1. With segments s0, s1
        /// and s2 the points are s0∩s1, s1∩s2 and s2∩s0. The segments must be in ring order.
        /// </summary>
        public static Polygon PolyFromLineSegs(this List<LineSeg> lineSegs)
        {
            if (lineSegs == null || lineSegs.Count == 0)
                return new Polygon();

            int edgeCnt = lineSegs.Count;

            Polygon result = new Polygon(edgeCnt);
            LineSeg prevLine = lineSegs[0];
            for (int ii = 0; ii < edgeCnt; ++ii)
            {
                LineSeg currLine = lineSegs[(ii + 1) % edgeCnt];
                // Throws when two neighbouring segments neither intersect nor share an endpoint
                // within 0.001, so an unordered or broken ring fails here.
                PointD cPt = currLine.CommonPoint(prevLine) ?? throw new InvalidOperationException();
                result.AddPoint(cPt);
                prevLine = currLine;
            }

            return result;
        }

        /// <summary>
        /// Wraps the polygon side at pointIndex as a FromRidgeLine edge. The side's own orientation
        /// and range rules come from GetSide.
        /// </summary>
        public static ASV2Edge EdgeAtIndex(this Polygon polygon, int pointIndex)
        {
            return new ASV2Edge(polygon.GetSide(pointIndex), RoofWireLineType.FromRidgeLine);
        }

        /// <summary>
        /// True when poly0's bounding box lies inside poly1's bounding box in XY. Only the boxes
        /// are compared, not the shapes.
        /// </summary>
        public static bool IsBoundingBoxInsideBoundingBox(Polygon poly0, Polygon poly1)
        {
            var b0 = poly0.GetBoundingCube();
            var b1 = poly1.GetBoundingCube();

            return BoundingCube.IsAInsideBXY(ref b0, ref b1);
        }

        /// <summary>
        /// Extends an edge along its own line in both directions until it hits the nearest boundary
        /// edge on each side. The result runs from the hit beyond the end point to the hit beyond
        /// the start point and keeps the original line type.
        /// </summary>
        public static ASV2Edge ExtendEdge(this ASV2Edge edgeToExtend, List<ASV2Edge> boundingEdges)
        {
            if (edgeToExtend is null)
                return new ASV2Edge(null, RoofWireLineType.Invalid);

            var ls = edgeToExtend;

            PointD ssP = ls.StartPoint;
            PointD eeP = ls.EndPoint;
            PointD newDir = eeP - ssP;

            PointD opDir = ssP - eeP;
            PointD? eIntersect = GetClosestEdgeIntersection(eeP, newDir, boundingEdges);
            PointD? sIntersect = GetClosestEdgeIntersection(ssP, opDir, boundingEdges);

            // If either ray misses every boundary edge, the caller gets an edge with no segment
            // and the Invalid line type rather than null.
            if (!eIntersect.HasValue || !sIntersect.HasValue)
                return new ASV2Edge(null, RoofWireLineType.Invalid);

            PointD eP = eIntersect.Value;
            PointD sP = sIntersect.Value;

            return new ASV2Edge(new LineSeg(eP, sP), edgeToExtend.LineType);
        }

        public static PointD? GetClosestEdgeIntersection(PointD start, PointD direction, List<ASV2Edge> intersectEdges)
        {
            return GetClosestEdgeIntersection(start, direction, intersectEdges, out _);
        }

        /// <summary>
        /// Builds a long probe segment from start along direction, tests it against every edge and
        /// keeps the intersection nearest to start. The last parameter returns the edge that was
        /// hit.
        /// </summary>
        public static PointD? GetClosestEdgeIntersection(PointD start, PointD direction, List<ASV2Edge> intersectEdges, out ASV2Edge intersectEdge)
        {
            if (intersectEdges is null)
            {
                intersectEdge = null;
                return null;
            }

            // The probe length is a fixed constant, so boundaries farther away than that are not
            // found.
            LineSeg intersectionMaker = new LineSeg(start, direction, 0.5 * 100 * 30.48 * 1000);

            double minDist = double.MaxValue;
            PointD? result = null;
            intersectEdge = null;
            foreach (var edge in intersectEdges)
            {
                bool intersects = edge.LineSeg.IntersectsXY(intersectionMaker, out var uniqueSecI, out _, out var intP);

                if (intersects)
                {
                    double dist = intP.Distance2D(start);
                    // Hits at zero distance are skipped, so an edge passing through start itself
                    // is ignored. This lets a ray cast from a point on the boundary find the next
                    // boundary edge instead of returning its own start.
                    if (!dist.EQ0() && dist < minDist)
                    {
                        minDist = dist;
                        result = intP;
                        intersectEdge = edge;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Looks first for an edge whose segment equals p0-p1. If there is none, it falls back to
        /// an edge whose segment contains both points and returns a new partial edge with that
        /// edge's line type. That new edge is not part of the list.
        /// </summary>
        public static ASV2Edge EdgeAtPoints(this List<ASV2Edge> edges, PointD p0, PointD p1)
        {
            if (edges == null || edges.Count == 0)
                return null;

            LineSeg ls = new LineSeg(p0, p1);
            foreach (var edge in edges)
            {
                if (edge.LineSeg.Equals(ls))
                    return edge;
            }

            // Then check for a point in a line.
            foreach (var edge in edges)
            {
                if (edge.LineSeg.IsPtOnSegXY(p0) && edge.LineSeg.IsPtOnSegXY(p1))
                    return new ASV2Edge(ls, edge.LineType);
            }

            return null;
        }

        /// <summary>
        /// Answers only for a vertex with exactly two FromRidgeLine edges. Zero, one, or three or
        /// more such edges give null.
        /// </summary>
        public static bool? IsVertexConvex(this ASV2Vertex vertex, Polygon boundingPoly)
        {
            if (vertex == null || vertex.Edges == null || boundingPoly is null)
                return null;

            ASV2Edge edge0 = null;
            ASV2Edge edge1 = null;
            foreach (var edge in vertex.Edges)
            {
                if (edge.LineType != RoofWireLineType.FromRidgeLine)
                    continue;

                if (edge0 is null)
                    edge0 = edge;
                else if (edge1 is null)
                    edge1 = edge;
                else
                    return null;
            }
            if (edge0 is null || edge1 is null)
                return null;

            return edge0.IsEdgeSetConvex(edge1, boundingPoly);
        }

        /// <summary>
        /// Decides whether the corner formed by two FromRidgeLine edges opens into boundingPoly. It
        /// steps one unit from the shared vertex along the bisector of the two edge directions and
        /// tests whether that point is inside. Collinear edges (angle zero or 180), edges without a
        /// shared vertex, and other line types give null.
        /// </summary>
        public static bool? IsEdgeSetConvex(this ASV2Edge edge0, ASV2Edge edge1, Polygon boundingPoly)
        {
            if (edge0 is null || edge0.LineType != RoofWireLineType.FromRidgeLine ||
                edge1 is null || edge1.LineType != RoofWireLineType.FromRidgeLine ||
                boundingPoly is null)
                return null;

            if (edge0.AngleBetween(edge1) == ASV2Angle.OneEighty || edge0.AngleBetween(edge1) == ASV2Angle.Zero)
                return null;

            var commonV = CommonVertex(edge0, edge1);
            if (commonV is null)
                return null;
            var commonPt = commonV.Point;
            var edgePt0 = OtherPoint(edge0, commonV);
            var edgePt1 = OtherPoint(edge1, commonV);

            if (!edgePt0.HasValue || !edgePt1.HasValue)
                return null;

            var n0V = PointD.NormalizedVectorXY(commonPt, edgePt0.Value);
            var n1V = PointD.NormalizedVectorXY(commonPt, edgePt1.Value);
            // Example: corner (0,0) with other ends (5,0) and (0,3) gives unit vectors (1,0) and
            // (0,1), which sum to (1,1). After normalising, the test point is (0.707,0.707). The
            // test point always lies one unit from the corner, however long the edges are.
            var cornerPt = (n0V + n1V).NormalizeXY() + commonPt;

            return boundingPoly.IsPtInside(cornerPt);
        }

        /// <summary>
        /// Does the same corner test on bare segments, finding the corner with CommonPoint. Unlike
        /// the edge version, it does not reject collinear segments first.
        /// </summary>
        public static bool? IsLineSegSetConvex(this LineSeg ls0, LineSeg ls1, Polygon boundingPoly)
        {
            if (ls0 is null || ls1 is null || boundingPoly is null)
                return null;

            var common = ls0.CommonPoint(ls1);
            if (common is null)
                return null;

            PointD commonPt = common.Value;
            // OtherPoint matches with exact ==. If CommonPoint returned a crossing point or a
            // shared point found only within tolerance, it may match neither end, and the method
            // returns null.
            var edgePt0 = ls0.OtherPoint(commonPt);
            var edgePt1 = ls1.OtherPoint(commonPt);

            if (!edgePt0.HasValue || !edgePt1.HasValue)
                return null;

            var n0V = PointD.NormalizedVectorXY(commonPt, edgePt0.Value);
            var n1V = PointD.NormalizedVectorXY(commonPt, edgePt1.Value);
            var cornerPt = (n0V + n1V).NormalizeXY() + commonPt;

            return boundingPoly.IsPtInside(cornerPt);
        }

        public static ASV2Edge NextEdge(this ASV2Edge edge, ASV2Vertex vertex, bool ccw)
        {
            return edge.NextEdge(vertex, ccw, null);
        }

        /// <summary>
        /// Picks, among the FromRidgeLine edges at vertex other than edge, the one with the
        /// smallest XY angle from edge's vector, turning in the ccw or cw sense. A validLineTypes
        /// list further restricts the candidates. The result is null when none qualify.
        /// </summary>
        public static ASV2Edge NextEdge(this ASV2Edge edge, ASV2Vertex vertex, bool ccw, List<RoofWireLineType> validLineTypes)
        {
            if (edge == null || edge.LineSeg == null || vertex == null || edge == null)
                return null;

            HashSet<RoofWireLineType> validLineTypesSet = null;
            if (validLineTypes != null)
                validLineTypesSet = new HashSet<RoofWireLineType>(validLineTypes);
            List<ASV2Edge> nextEdges = edge.NextEdges(vertex);
            PointD vEdge = edge.LineSeg.GetVectorXY();

            ASV2Edge result = null;
            var minAngle = double.MaxValue;
            foreach (var testEdge in nextEdges)
            {
                if (testEdge == null || testEdge.LineSeg == null)
                    continue;

                if (validLineTypesSet != null)
                    if (!validLineTypesSet.Contains(testEdge.LineType))
                        continue;

                // The vectors come from each segment's GetVectorXY as stored and are not turned to
                // point away from vertex, so the stored orientation of the segments affects which
                // edge has the smallest angle.
                PointD vTest = testEdge.LineSeg.GetVectorXY();
                double angle = vEdge.AngleBetweenXY(vTest, ccw);
                if (angle < minAngle)
                {
                    minAngle = angle;
                    result = testEdge;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an empty list unless vertex is one of edge's two end vertices. Otherwise it
        /// returns the vertex's other FromRidgeLine edges.
        /// </summary>
        public static List<ASV2Edge> NextEdges(this ASV2Edge edge, ASV2Vertex vertex)
        {
            if (edge == null || vertex == null || vertex.Edges == null || (!vertex.Equals(edge.StartVertex) && !vertex.Equals(edge.EndVertex)))
                return new List<ASV2Edge>();

            return vertex.EdgesExcept(edge).Where((e) => e != null && e.LineType == RoofWireLineType.FromRidgeLine).ToList();
        }

        public static List<ASV2Edge> EdgesExcept(this ASV2Vertex vertex, ASV2Edge excludeEdge)
        {
            return vertex.EdgesExcept(new List<ASV2Edge>() { excludeEdge });
        }

        /// <summary>
        /// Works on a copy, so vertex.Edges itself is not changed. List.Remove drops only the first
        /// occurrence of each excluded edge.
        /// </summary>
        public static List<ASV2Edge> EdgesExcept(this ASV2Vertex vertex, List<ASV2Edge> excludeEdges)
        {
            var edges = new List<ASV2Edge>(vertex.Edges);
            foreach (var excludeEdge in excludeEdges)
                edges.Remove(excludeEdge);
            return edges;
        }

        /// <summary>
        /// In a cyclic list of boundary edges, finds which neighbour of first (the edge just before
        /// or just after it, per Prev and Next) meets it at commonPoint. The previous neighbour is
        /// checked first. The result is null when first is not in the list or when neither meeting
        /// point equals commonPoint exactly.
        /// </summary>
        public static ASV2Edge OtherEdge(this ASV2Edge first, List<ASV2Edge> boundingEdges, PointD commonPoint)
        {
            var i = boundingEdges.IndexOf(first);
            if (i == -1)
                return null;

            var iPrev = i.Prev(boundingEdges.Count);
            var iNext = i.Next(boundingEdges.Count);

            var common = boundingEdges[i].CommonPoint(boundingEdges[iPrev]);
            if (common.HasValue && common.Equals(commonPoint))
                return boundingEdges[iPrev];
            common = boundingEdges[i].CommonPoint(boundingEdges[iNext]);
            if (common.HasValue && common.Equals(commonPoint))
                return boundingEdges[iNext];

            return null;
        }

        /// <summary>
        /// Tries a true XY intersection first and falls back to an endpoint shared within 0.001. A
        /// crossing in the middle of both segments therefore also counts as common.
        /// </summary>
        public static PointD? CommonPoint(this LineSeg lineSeg0, LineSeg lineSeg1)
        {
            if (lineSeg0 is null || lineSeg1 is null)
                return null;

            if (lineSeg0.IntersectsXY(lineSeg1, out _, out _, out var intersect))
                return intersect;

            return lineSeg0.SharedEndPoint(lineSeg1, 0.001);
        }

        /// <summary>
        /// Exact endpoint equality is checked before the intersection test. When the two edges
        /// share a start, that point is returned without computing an intersection.
        /// </summary>
        public static PointD? CommonPoint(this ASV2Edge edge0, ASV2Edge edge1)
        {
            if (edge0 == null || edge1 == null)
                return null;

            if (edge0.StartPoint == edge1.StartPoint || edge0.StartPoint == edge1.EndPoint)
                return edge0.StartPoint;
            if (edge0.EndPoint == edge1.StartPoint || edge0.EndPoint == edge1.EndPoint)
                return edge0.EndPoint;

            if (edge0.LineSeg.IntersectsXY(edge1.LineSeg, out _, out _, out var intPt))
                return intPt;

            return null;
        }

        /// <summary>
        /// Checks start/start, start/end, end/start and end/end in that order and returns the first
        /// vertex that matches by Equals. Null vertices on either edge are skipped.
        /// </summary>
        public static ASV2Vertex CommonVertex(this ASV2Edge edge0, ASV2Edge edge1)
        {
            if (edge0 == null || edge1 == null)
                return null;

            if (edge0.StartVertex != null && edge1.StartVertex != null && edge0.StartVertex.Equals(edge1.StartVertex))
                return edge0.StartVertex;
            if (edge0.StartVertex != null && edge1.EndVertex != null && edge0.StartVertex.Equals(edge1.EndVertex))
                return edge0.StartVertex;
            if (edge0.EndVertex != null && edge1.StartVertex != null && edge0.EndVertex.Equals(edge1.StartVertex))
                return edge0.EndVertex;
            if (edge0.EndVertex != null && edge1.EndVertex != null && edge0.EndVertex.Equals(edge1.EndVertex))
                return edge0.EndVertex;

            return null;
        }

        /// <summary>
        /// When the edges share no vertex, all three out values are null, because OtherVertex
        /// returns null for a null vertex.
        /// </summary>
        public static void CommonVertex(this ASV2Edge edge0, ASV2Edge edge1, out ASV2Vertex unique0, out ASV2Vertex common, out ASV2Vertex unique1)
        {
            common = edge0.CommonVertex(edge1);

            unique0 = edge0.OtherVertex(common);
            unique1 = edge1.OtherVertex(common);
        }

        public static ASV2Vertex OtherVertex(this ASV2Edge edge, ASV2Vertex vertex)
        {
            if (edge is null || edge.StartVertex is null || edge.EndVertex is null || vertex is null)
                return null;

            if (edge.StartVertex.Equals(vertex))
                return edge.EndVertex;
            if (edge.EndVertex.Equals(vertex))
                return edge.StartVertex;

            return null;
        }

        /// <summary>
        /// Matches point against the endpoints with exact ==, with no tolerance.
        /// </summary>
        public static ASV2Vertex OtherVertex(this ASV2Edge edge, PointD point)
        {
            if (edge is null || edge.StartVertex is null || edge.EndVertex is null)
                return null;

            if (edge.StartPoint == point)
                return edge.EndVertex;
            if (edge.EndPoint == point)
                return edge.StartVertex;

            return null;
        }

        public static PointD? OtherPoint(this ASV2Edge edge, ASV2Vertex vertex)
        {
            if (vertex is null)
                return null;
            return edge.OtherPoint(vertex.Point);
        }

        public static PointD? OtherPoint(this ASV2Edge edge, PointD point)
        {
            if (edge is null)
                return null;

            if (edge.StartPoint == point)
                return edge.EndPoint;
            if (edge.EndPoint == point)
                return edge.StartPoint;
            return null;
        }

        public static PointD? OtherPoint(this LineSeg line, PointD point)
        {
            if (line is null)
                return null;

            PointD p0 = line.P0;
            PointD p1 = line.P1;

            if (p0 == point)
                return p1;
            if (p1 == point)
                return p0;

            return null;
        }

        /// <summary>
        /// Treats the array as a binary counter whose last index is the least significant bit. It
        /// flips trailing trues to false, then sets the first false to true. For example, [F,T,T]
        /// becomes [T,F,F], and all-true wraps to all-false.
        /// </summary>
        public static void Increment(this BitArray bitArray)
        {
            for (int ii = bitArray.Count - 1; ii >= 0; --ii)
            {
                if (bitArray[ii] == false)
                {
                    bitArray[ii] = true;
                    return;
                }
                else
                {
                    bitArray[ii] = false;
                }
            }
        }

        /// <summary>
        /// True when every bit is false, which includes an empty array.
        /// </summary>
        public static bool IsZero(this BitArray bitArray)
        {
            return bitArray.Cast<bool>().All(v => { return !v; });
        }

        /// <summary>
        /// Only the SW_NE and NW_SE slopes count as diagonal.
        /// </summary>
        public static bool IsDiagonal(this ASV2Slope slope)
        {
            return slope == ASV2Slope.SW_NE || slope == ASV2Slope.NW_SE;
        }
    }
}
