/*
 * Models a straight roof-wire segment as a graph edge: it keeps the segment, its line type and its
 * two endpoints, and ASV2Vertex can link it to start and end vertices. Static helpers sort a
 * segment's direction into one of four slope classes, and two segments' relative angle into 0, 45,
 * 90, 135 or 180 degree classes. Combine uses the slope classes to merge two edges into one. Pixel
 * measures along the edge in the underlay image, and the snap-line test, are computed on first use
 * and cached. Equality and hashing go through the LineSeg only.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
    /// <summary>
    /// This class represents an edge in an undirected graph.
    /// </summary>
    public class ASV2Edge : IEquatable<ASV2Edge>, IASV2Edge
    {
        /// <summary>
        /// Unit-length diagonal directions that GetNormalizedSnappedVector returns for the NW_SE
        /// and SW_NE slope classes, built once for the type.
        /// </summary>
        private static PointD Point110 = new PointD(1, 1).NormalizeXY();
        private static PointD PointM1M10 = new PointD(-1, -1).NormalizeXY();
        private static PointD Point1M10 = new PointD(1, -1).NormalizeXY();
        private static PointD PointM110 = new PointD(-1, 1).NormalizeXY();
        /// <summary>
        /// -1 means the percentage has not been computed; GetWhitePixelPercentage fills it on its
        /// first call with usable inputs and returns the cached value after that.
        /// </summary>
        private double _whitePixelPercentage;
        /// <summary>
        /// -1 means not yet computed, as for _whitePixelPercentage; GetLongestBlackLength fills it
        /// once.
        /// </summary>
        private int _longestBlackLength;
        /// <summary>
        /// Null until IsOnSnapLine runs once with a non-null grid; the result is then kept, so
        /// later calls ignore which grid they pass.
        /// </summary>
        private bool? _isOnSnapLine;//check snap line

        /// <summary>
        /// Creates a degenerate edging
        /// </summary>
        public ASV2Edge()
        {
            _whitePixelPercentage = -1;
            _longestBlackLength = -1;
            // With no segment the edge is marked Invalid, and LineSeg, StartPoint and EndPoint
            // keep their defaults.
            LineType = RoofWireLineType.Invalid;
        }

        /// <summary>
        /// Attaches to functionality of the edging from the roof wire line.
        /// </summary>
        public ASV2Edge(RoofWireLine roofWireLine)
        {
            _whitePixelPercentage = -1;
            _longestBlackLength = -1;
            // A null line gives an Invalid edge with no segment, points or ID.
            if (roofWireLine == null)
            {
                LineType = RoofWireLineType.Invalid;
                return;
            }
            // StartPoint is always P0 and EndPoint always P1 of the line returned by GetLine.
            LineSeg = roofWireLine.GetLine();
            StartPoint = LineSeg.P0;
            EndPoint = LineSeg.P1;
            ID = roofWireLine.ID;
            LineType = roofWireLine.LineType;
        }

        /// <summary>
        /// Creates new edge using provided 'lineSeg' and 'lineType'.
        /// </summary>
        /// <param name="lineSeg"></param>
        /// <param name="lineType"></param>
        public ASV2Edge(LineSeg lineSeg, RoofWireLineType lineType)
        {
            LineSeg = lineSeg;
            LineType = lineType;
            _whitePixelPercentage = -1;
            _longestBlackLength = -1;
            // Edges built from a bare segment carry ID 0; a null segment leaves StartPoint and
            // EndPoint at their defaults.
            ID = 0;
            if (LineSeg != null)
            {
                StartPoint = LineSeg.P0;
                EndPoint = LineSeg.P1;
            }
        }

        /// <summary>
        /// Duplicates 'edge'.
        /// </summary>
        /// <param name="edge"></param>
        public ASV2Edge(ASV2Edge edge)
            : this(edge.LineSeg, edge.LineType)
        {
            // The cached pixel measures and the ID carry over, but _isOnSnapLine does not, so the
            // copy runs its snap-line test again.
            _whitePixelPercentage = edge._whitePixelPercentage;
            _longestBlackLength = edge._longestBlackLength;
            ID = edge.ID;
            StartPoint = edge.StartPoint;
            EndPoint = edge.EndPoint;
            // The copy is detached from the graph; with null vertex links, ASV2Vertex.Add sees no
            // existing link and attaches it afresh.
            StartVertex = null;
            EndVertex = null;
        }

        /// <summary>
        /// Creates new edge from 'startPt' to 'endPt' with 'lineType'.
        /// </summary>
        /// <param name="startPt"></param>
        /// <param name="endPt"></param>
        /// <param name="lineType"></param>
        public ASV2Edge(PointD startPt, PointD endPt, RoofWireLineType lineType)
            : this(new LineSeg(startPt, endPt), lineType)
        {
        }

        /// <summary>
        /// Gets the line segment.
        /// </summary>
        public LineSeg LineSeg { get; private set; }

        /// <summary>
        /// Gets or sets the type of the line.
        /// </summary>
        public RoofWireLineType LineType { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public SktID ID { get; set; }

        /// <summary>
        /// Gets the start point.
        /// </summary>
        public PointD StartPoint { get; private set; }

        /// <summary>
        /// Gets the end point.
        /// </summary>
        public PointD EndPoint { get; private set; }

        /// <summary>
        /// Gets or sets the start vertex.
        /// </summary>
        public ASV2Vertex StartVertex { get; set; }

        /// <summary>
        /// Gets or sets the end vertex.
        /// </summary>
        public ASV2Vertex EndVertex { get; set; }

        /// <summary>
        /// Gets the <see cref="ASV2Slope"/>: <see cref="ASV2Slope.E_W"/> horizontal, <see cref="ASV2Slope.N_S"/> vertical,
        /// <see cref="ASV2Slope.NW_SE"/> 45 degrees and <see cref="ASV2Slope.SW_NE"/> 135 degrees.
        /// </summary>
        public ASV2Slope Slope
        {
            // Recomputed from LineSeg on each access, not stored.
            get { return GetSlope(LineSeg); }
        }

        /// <summary>
        /// Combines 'edge0' and 'edge1' if they are on the same line with the same <see cref="LineType"/>.
        /// </summary>
        /// <param name="edge0"></param>
        /// <param name="edge1"></param>
        /// <returns>A new edge if edges can be combined and null otherwise.</returns>
        public static ASV2Edge Combine(ASV2Edge edge0, ASV2Edge edge1)
        {
            // Null or zero-length inputs are not merged: the other edge is returned as the same
            // instance, not a copy, and if both are null the result is null.
            if (edge0 == null || edge0.LineSeg == null)
            {
                return edge1;
            }
            if (edge1 == null || edge1.LineSeg == null)
            {
                return edge0;
            }
            if (SktMathExt.EQ0(edge0.LineSeg.GetLengthXY()))
            {
                return edge1;
            }
            if (SktMathExt.EQ0(edge1.LineSeg.GetLengthXY()))
            {
                return edge0;
            }
            // The match is by slope class and line type, not by exact direction or offset; the
            // overlap and shared-endpoint tests below decide whether the segments actually meet.
            if (!edge0.Slope.Equals(edge1.Slope) || edge0.LineType != edge1.LineType)
            {
                return null;
            }
            // Edges that Equals treats as equal give a fresh copy rather than either input.
            if (edge0.Equals(edge1))
            {
                return new ASV2Edge(edge0);
            }

            var pt00 = edge0.StartPoint;
            var pt01 = edge0.EndPoint;
            var pt10 = edge1.StartPoint;
            var pt11 = edge1.EndPoint;

            List<LineSeg> list0 = new List<LineSeg>();
            List<LineSeg> list1 = new List<LineSeg>();
            List<LineSeg> overlaps = new List<LineSeg>();
            list0.Add(edge0.LineSeg);
            list1.Add(edge1.LineSeg);
            // Fills overlaps with the parts of the two segments that overlap within a 0.001
            // tolerance; only whether any exist is used here.
            LineSeg.GetOverlappingSegments(list0, list1, overlaps, 0.001);
            if (overlaps.Count > 0)
            {
                var d00 = pt00.Distance2D(pt10);
                var d01 = pt00.Distance2D(pt11);
                var d10 = pt01.Distance2D(pt10);
                var d11 = pt01.Distance2D(pt11);
                // The merged edge spans the two farthest points, the largest of the four
                // cross-endpoint distances and both lengths. Example: (0,0)-(10,0) with
                // (5,0)-(15,0) gives d01 = 15, so the result is (0,0)-(15,0); with (2,0)-(4,0)
                // instead, l0 = 10 wins and edge0's own points are kept.
                var max = Math.Max(Math.Max(d00, d01), Math.Max(d10, d11));
                var l0 = list0[0].GetLengthXY();
                var l1 = list1[0].GetLengthXY();
                max = Math.Max(max, Math.Max(l0, l1));
                PointD newPt0;
                PointD newPt1;

                // On ties the first matching check in this order wins.
                if (SktMathExt.EQ(max, d00))
                {
                    newPt0 = pt00;
                    newPt1 = pt10;
                }
                else if (SktMathExt.EQ(max, d01))
                {
                    newPt0 = pt00;
                    newPt1 = pt11;
                }
                else if (SktMathExt.EQ(max, d10))
                {
                    newPt0 = pt01;
                    newPt1 = pt10;
                }
                else if (SktMathExt.EQ(max, d11))
                {
                    newPt0 = pt01;
                    newPt1 = pt11;
                }
                else if (SktMathExt.EQ(max, l0))
                {
                    newPt0 = pt00;
                    newPt1 = pt01;
                }
                else
                {
                    // Reached when edge1's own length is the maximum, as when edge1 covers edge0.
                    newPt0 = pt10;
                    newPt1 = pt11;
                }
                // The result gets edge0's line type, which equals edge1's here, a new segment, ID
                // 0 and no vertices.
                return new ASV2Edge(newPt0, newPt1, edge0.LineType);
            }

            // Without overlap, edges are joined only at an endpoint they share by PointD's ==
            // operator, and the result runs between the two far ends; e.g. (0,0)-(5,0) and
            // (5,0)-(9,0) meet at pt01 == pt10 and give (0,0)-(9,0).
            if (pt00 == pt10)
            {
                return new ASV2Edge(pt01, pt11, edge0.LineType);
            }
            if (pt00 == pt11)
            {
                return new ASV2Edge(pt01, pt10, edge0.LineType);
            }
            if (pt01 == pt10)
            {
                return new ASV2Edge(pt00, pt11, edge0.LineType);
            }
            if (pt01 == pt11)
            {
                return new ASV2Edge(pt00, pt10, edge0.LineType);
            }
            // Edges of the same class and type that neither overlap nor touch are not merged.
            return null;
        }

        /// <summary>
        /// Gets the <see cref="ASV2Slope"/> e.g., horizontal, vertical, 45 degrees or 135 degrees (mod 180).
        /// <param name="lineSeg">The line to get the slope from.</param>
        /// <returns>The <see cref="ASV2Slope"/>.</returns>
        /// </summary>
        public static ASV2Slope GetSlope(LineSeg lineSeg)
        {
            // The direction is folded into [0, π) radians and then bucketed; E_W covers both ends
            // of that range, so directions near 0 and near π both count as horizontal.
            PointD p0 = lineSeg.P0;
            PointD p1 = lineSeg.P1;
            var x = p1.X - p0.X;
            // A vertical segment divides by a zero x, giving ±infinity, so Atan returns ±π/2,
            // which folds to π/2 (N_S). A zero-length segment gives NaN, which fails every
            // comparison below and falls through to the last branch, E_W.
            var angle = Math.Atan((p1.Y - p0.Y) / x);
            // Subtracting π and then adding π until the angle is non-negative maps Atan's result
            // into [0, π): Atan = -0.5 becomes 2.64 (SW_NE), while (0,0)-(10,1) keeps 0.0997
            // (E_W).
            angle -= Math.PI;
            while(angle < 0)
            {
                angle += Math.PI;
            }
            while (angle >= Math.PI)
            {
                angle -= Math.PI;
            }
            if (angle < 0.2617993877991494)
            {
                return ASV2Slope.E_W;//minus to plus 15  //2.8797932657906435 1.832595714594046 1.3089969389957472 0.2617993877991494
            }
            else if (angle < 1.3089969389957472)
            {
                return ASV2Slope.NW_SE;//16 to 75
            }
            else if (angle < 1.832595714594046)
            {
                return ASV2Slope.N_S;//76 to 105
            }
            else if (angle < 2.8797932657906435)
            {
                return ASV2Slope.SW_NE;//106 to 165
            }
            else
            {
                return ASV2Slope.E_W;//166 to 195
            }
        }

        /// <summary>
        /// Angle between two lines from center of gravity of the position of the line.
        /// </summary>
        /// <param name="ls0"></param>
        /// <param name="ls1"></param>
        /// <returns></returns>
        public static ASV2Angle AngleBetween(LineSeg ls0, LineSeg ls1)
        {
            if (ls0 == null || ls1 == null)
            {
                return ASV2Angle.Zero;
            }
            var p0 = ls0.P0;
            var p1 = ls0.P1;
            var p2 = ls1.P0;
            var p3 = ls1.P1;
            var s0 = GetSlope(ls0);
            var s1 = GetSlope(ls1);
            PointD v0, v1;
            // Both vectors point away from the shared endpoint, so segments that continue each
            // other in a straight line give OneEighty and a square corner gives Ninety. With no
            // shared endpoint, both point from P1 toward P0.
            if (p0 == p2)
            {
                v0 = GetNormalizedSnappedVector(p0, p1, s0);
                v1 = GetNormalizedSnappedVector(p2, p3, s1);
            }
            else if (p0 == p3)
            {
                v0 = GetNormalizedSnappedVector(p0, p1, s0);
                v1 = GetNormalizedSnappedVector(p3, p2, s1);
            }
            else if (p1 == p2)
            {
                v0 = GetNormalizedSnappedVector(p1, p0, s0);
                v1 = GetNormalizedSnappedVector(p2, p3, s1);
            }
            else
            {
                v0 = GetNormalizedSnappedVector(p1, p0, s0);
                v1 = GetNormalizedSnappedVector(p3, p2, s1);
            }
            // Each vector is snapped to one of eight unit directions, so the dot product is the
            // cosine of a multiple of 45 degrees. Example: (0,0)-(10,0) and (0,0)-(0,10) give
            // (1,0)·(0,1) = 0, acos = π/2, hence Ninety.
            var angle = Math.Acos(v0.DotProduct(v1));
            if (angle < Math.PI / 8)
            {
                return ASV2Angle.Zero;
            }
            if (angle < Math.PI / 2 - Math.PI / 8)
            {
                return ASV2Angle.FortyFive;
            }
            if (angle < Math.PI / 2 + Math.PI / 8)
            {
                return ASV2Angle.Ninety;
            }
            // 2 * Math.PI / 2 is π, so this band ends at 7π/8.
            if (angle < 2 * Math.PI / 2 - Math.PI / 8)
            {
                return ASV2Angle.OneThirtyFive;
            }
            return ASV2Angle.OneEighty;
        }

        /// <summary>
        /// Returns the class's unit direction pointing from p0 toward p1: by the sign of the x
        /// change for E_W, of y for N_S, of x + y for NW_SE, and of x - y for every other value.
        /// Equal values pick the negative direction.
        /// </summary>
        private static PointD GetNormalizedSnappedVector(PointD p0, PointD p1, ASV2Slope slope)
        {
            switch (slope)
            {
                case ASV2Slope.E_W:
                    return p0.X < p1.X ? new PointD(1, 0) : new PointD(-1, 0);
                case ASV2Slope.N_S:
                    return p0.Y < p1.Y ? new PointD(0, 1) : new PointD(0, -1);
                case ASV2Slope.NW_SE:
                    return p0.X + p0.Y < p1.X + p1.Y ? Point110 : PointM1M10;
                default:
                    return p0.X - p0.Y < p1.X - p1.Y ? Point1M10 : PointM110;
            }
        }

        /// <summary>
        /// Combines with 'other' if they are on the same line with the same <see cref="LineType"/>.
        /// </summary>
        /// <param name="other"></param>
        /// <returns>A new edge if edges can be combined and null otherwise.</returns>
        public ASV2Edge Combine(ASV2Edge other)
        {
            return Combine(this, other);
        }

        /// <summary>
        /// Angle between two lines from center of gravity of the position of the line.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public ASV2Angle AngleBetween(ASV2Edge other)
        {
            // other is dereferenced directly, so it must be non-null; a null LineSeg on either
            // side gives Zero.
            return AngleBetween(LineSeg, other.LineSeg);
        }

        /// <summary>
        /// A snap line counts only when LineSeg.Equals matches it to this edge's segment, not when
        /// it merely overlaps; the grid supplies the overlapping candidates.
        /// </summary>
        public bool IsOnSnapLine(ASV2InteriorLineSnapGrid snapGrid)
        {
            if (snapGrid == null)
            {
                return false;
            }
            if (!_isOnSnapLine.HasValue)
            {
                // Set to false before the search so a grid with no matching line still caches a
                // result.
                _isOnSnapLine = false;
                // ReSharper disable once LoopCanBeConvertedToQuery - this could be a huge performance hit.
                foreach (LineSeg snapLine in snapGrid.GetOverlappingSnapLines(LineSeg))
                {
                    if (snapLine.Equals(LineSeg))
                    {
                        _isOnSnapLine = true;
                        break;
                    }
                }
            }

            return _isOnSnapLine.Value;
        }

        /// <summary>
        /// Computing needs an annoRect whose ASV2Int, cast to AerialSketchInterface, has
        /// FilteredRoofLines, and needs a segment. Otherwise the cached value is returned, which is
        /// -1 if it was never computed.
        /// </summary>
        public double GetWhitePixelPercentage(AnnoRectNew annoRect)
        {
            if(annoRect == null || annoRect.ASV2Int == null || ((AerialSketchInterface)annoRect.ASV2Int).FilteredRoofLines == null || LineSeg == null)
            {
                return _whitePixelPercentage;
            }
            // Once computed, the value stays cached for the edge's lifetime, even if a different
            // annoRect is passed later.
            if (SktMathExt.EQ(_whitePixelPercentage, -1))
            {
                int x0, y0, x1, y1;
                // Without underlay rotation the default mapping is used; otherwise the top-left
                // corner is rotated about the rectangle's world centre by the underlay rotation
                // and passed to WorldPtToImagePt as the reference point.
                if (annoRect.UnderLayImageRotation.EQ0())
                {
                    annoRect.WorldPtToImagePt(LineSeg.P0, out x0, out y0);
                    annoRect.WorldPtToImagePt(LineSeg.P1, out x1, out y1);
                }
                else
                {
                    var center = annoRect.CenterPointWorld;
                    var pt = annoRect.TopLeftPoint - center;
                    pt = pt.RotateXY(annoRect.UnderLayImageRotation.ToTurnDegrees());
                    pt += center;
                    annoRect.WorldPtToImagePt(LineSeg.P0, out x0, out y0, pt, false);
                    annoRect.WorldPtToImagePt(LineSeg.P1, out x1, out y1, pt, false);
                }
                // The world endpoints become integer pixel endpoints, and the measure is taken
                // along that pixel segment over the filtered roof-line image.
                ASV2LineSegment ls = new ASV2LineSegment(new IntPoint(x0, y0), new IntPoint(x1, y1));
                _whitePixelPercentage = ls.GetWhitePixelPercentage(((AerialSketchInterface)annoRect.ASV2Int).FilteredRoofLines);
            }
            return _whitePixelPercentage;

        }

        /// <summary>
        /// Same preconditions, caching and coordinate mapping as GetWhitePixelPercentage, but the
        /// sentinel is compared exactly, as an int.
        /// </summary>
        public int GetLongestBlackLength(AnnoRectNew annoRect)
        {
            if (annoRect == null || annoRect.ASV2Int == null || ((AerialSketchInterface)annoRect.ASV2Int).FilteredRoofLines == null || LineSeg == null)
            {
                return _longestBlackLength;
            }
            if (_longestBlackLength == -1)
            {
                int x0, y0, x1, y1;
                if (annoRect.UnderLayImageRotation.EQ0())
                {
                    annoRect.WorldPtToImagePt(LineSeg.P0, out x0, out y0);
                    annoRect.WorldPtToImagePt(LineSeg.P1, out x1, out y1);
                }
                else
                {
                    var center = annoRect.CenterPointWorld;
                    var pt = annoRect.TopLeftPoint - center;
                    pt = pt.RotateXY(annoRect.UnderLayImageRotation.ToTurnDegrees());
                    pt += center;
                    annoRect.WorldPtToImagePt(LineSeg.P0, out x0, out y0, pt, false);
                    annoRect.WorldPtToImagePt(LineSeg.P1, out x1, out y1, pt, false);
                }
                ASV2LineSegment ls = new ASV2LineSegment(new IntPoint(x0, y0), new IntPoint(x1, y1));
                _longestBlackLength = ls.GetLongestBlackLength(((AerialSketchInterface)annoRect.ASV2Int).FilteredRoofLines);
            }
            return _longestBlackLength;
        }

        /// <summary>
        /// Line type, ID and vertices are ignored; only the segments are compared, through
        /// LineSeg.IsEqualOrOpposite.
        /// </summary>
        public bool Equals(ASV2Edge other)
        {
            if (other == null)
            {
                return false;
            }
            return LineSeg.IsEqualOrOpposite(other.LineSeg);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ASV2Edge);
        }

        public override int GetHashCode()
        {
            // The hash comes from the segment alone, as Equals uses the segment alone.
            return LineSeg.GetHashCode();
        }

        public override string ToString()
        {
            // Coordinates are cut to int for display, so nearby points can print alike.
            return $"({(int)StartPoint.X}, {(int)StartPoint.Y}) ({(int)EndPoint.X}, {(int)EndPoint.Y}) {LineType}";
        }
    }
}
