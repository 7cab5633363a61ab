/*
 * Keeps the sweep-line status for a polygon self-intersection test: edges live in an AVLTree of
 * SelfIntersectionSweepLineNode, ordered by that node type. Add inserts an edge and tests it
 * against its tree neighbours. Remove tests the two edges that become neighbours once an edge
 * leaves, and removes it from the tree in a finally block. Both report the first offending pair
 * through the out edge indices, which are -1 when they return false.
 */
using Sketch.Interface.Extras;
using System;
using System.Collections.Generic;

namespace Sketch.Sys
{
    public class SelfIntersectionSweepLine
    {
        /// <summary>
        /// Tolerance passed to IntersectsXY and GetOverlappingSegments.
        /// </summary>
        private readonly double _epsilon;
        /// <summary>
        /// The polygon's point count; edge indices that differ by 1, or by this count minus 1, are
        /// treated as consecutive, which includes the pair made of the first and last index.
        /// </summary>
        private readonly int _lineCount;
        private readonly AVLTree _sweepLine = new AVLTree();

        /// <summary>
        /// Only the point count is taken from the polygon; the polygon itself is not kept.
        /// </summary>
        public SelfIntersectionSweepLine(SelfIntersectionPolygon poly, double epsilon)
        {
            var ptCount = poly.Points.Length;
            _lineCount = ptCount;
            _epsilon = epsilon;
        }

        public bool Add(SelfIntersectionEventQueueNode value, out int edgeIndex0, out int edgeIndex1)
        {
            var newNode = new AVLTreeNode(new SelfIntersectionSweepLineNode(value));
            _sweepLine.Add(newNode);

            var sktVal = false;
            // Only the neighbours that GetNeighbors returns are checked, and the first hit ends
            // the scan.
            foreach (var node in newNode.GetNeighbors())
            {
                var sln = node.Value;
                // Consecutive edges are expected to meet at a vertex, so touching there is no
                // crossing; they are reported only when collinear and running the same way from
                // the common point, that is, folding back over each other.
                if (Math.Abs(value.EdgeIndex - sln.EdgeIndex) == 1 || Math.Abs(value.EdgeIndex - sln.EdgeIndex) == _lineCount - 1)
                {
                    if (!value.Edge.IsCollinear(sln.Edge)) continue;
                    SelfIntersectionPoint start, end0, end1;
                    // If the starts coincide, both vectors are measured from them; otherwise they
                    // are measured from the ends.
                    if (value.Edge.Start.Equals(sln.Edge.Start))
                    {
                        start = value.Edge.Start;
                        end0 = value.Edge.End;
                        end1 = sln.Edge.End;
                    }
                    else
                    {
                        start = value.Edge.End;
                        end0 = value.Edge.Start;
                        end1 = sln.Edge.Start;
                    }

                    var edge0 = PointD.VectorXY(new PointD(start.X, start.Y, 0), new PointD(end0.X, end0.Y, 0));
                    var edge1 = PointD.VectorXY(new PointD(start.X, start.Y, 0), new PointD(end1.X, end1.Y, 0));
                    // support for angles smaller than 90deg should work. should only be 0 if overlap
                    if (!SktMath.DoubleGT(edge0.DotProduct(edge1), 0.0)) continue;
                    edgeIndex0 = value.EdgeIndex;
                    edgeIndex1 = sln.EdgeIndex;
                    return true;
                }

                // For non-consecutive edges, a crossing within _epsilon is reported at once; when
                // sktVal comes back set, the pair is also checked for a shared overlapping
                // stretch.
                if (value.Edge.IntersectsXY(sln.Edge, out sktVal, _epsilon))
                {
                    edgeIndex0 = value.EdgeIndex;
                    edgeIndex1 = sln.EdgeIndex;
                    return true;
                }
                if (sktVal)
                {
                    var lineStart = value.Edge.Start;
                    var lineEnd = value.Edge.End;
                    var sktLineStart = sln.Edge.Start;
                    var sktLineEnd = sln.Edge.End;

                    var ls0 = new PointD(lineStart.X, lineStart.Y, 0);
                    var le0 = new PointD(lineEnd.X, lineEnd.Y, 0);
                    var ls1 = new PointD(sktLineStart.X, sktLineStart.Y, 0);
                    var le1 = new PointD(sktLineEnd.X, sktLineEnd.Y, 0);

                    var seg0 = new LineSeg(ls0, le0);
                    var seg1 = new LineSeg(ls1, le1);

                    var segList0 = new List<LineSeg> {seg0};
                    var segList1 = new List<LineSeg> {seg1};
                    var overlapping = new List<LineSeg>();

                    LineSeg.GetOverlappingSegments(segList0, segList1, overlapping, _epsilon);
                    if (overlapping.Count > 0)
                    {
                        edgeIndex0 = value.EdgeIndex;
                        edgeIndex1 = sln.EdgeIndex;
                        return true;
                    }
                }
            }

            edgeIndex0 = -1;
            edgeIndex1 = -1;
            return false;
        }

        public bool Remove(SelfIntersectionEventQueueNode value, out int edgeIndex0, out int edgeIndex1)
        {

            var toRemove = new SelfIntersectionSweepLineNode(value);

            var node = _sweepLine.Find(toRemove);

            edgeIndex0 = -1;
            edgeIndex1 = -1;

            if (node == null) return true;

            // The finally block takes the edge out of the tree on every path that leaves this try,
            // early returns included.
            try
            {
                var neighbors = node.GetNeighbors();
                BinaryTreeNode left = null;
                BinaryTreeNode right = null;

                
                    using (var it = neighbors.GetEnumerator())
                        if (it.MoveNext())
                        {
                            left = it.Current;
                            if (it.MoveNext())
                                right = it.Current;
                            if (it.MoveNext())
                                // this shouldn't happen
                                return false;
                        }
                
                    // With fewer than two neighbours, no new pair becomes adjacent.
                    if (left == null || right == null) return false;

                var seg0 = left.Value;
                var seg1 = right.Value;

                var edgeIndexDiff = Math.Abs(seg0.EdgeIndex - seg1.EdgeIndex);
                // Applies the same consecutive-edge rule as Add, but a non-collinear pair ends the
                // check with false instead of moving on.
                if (edgeIndexDiff == 1 || edgeIndexDiff == _lineCount - 1)
                {
                    if (!seg0.Edge.IsCollinear(seg1.Edge)) return false;
                    
                    var common = seg0.Edge.Start;
                    SelfIntersectionPoint start, end0, end1;
                    if (common.Equals(seg1.Edge.Start))
                    {
                        start = seg0.Edge.Start;
                        end0 = seg0.Edge.End;
                        end1 = seg1.Edge.End;
                    }
                    else
                    {
                        start = seg0.Edge.End;
                        end0 = seg0.Edge.Start;
                        end1 = seg1.Edge.Start;
                    }

                    // The dot product of the two direction vectors from the common point is
                    // computed directly rather than through PointD.
                    var x0 = end0.X - start.X;
                    var y0 = end0.Y - start.Y;
                    var x1 = end1.X - start.X;
                    var y1 = end1.Y - start.Y;
                    var dot = x0 * x1 + y0 * y1;
                    // support for angles smaller than 90deg should work. should only be 0 if overlap
                    if (!dot.GT0()) return false;
                    edgeIndex0 = seg0.EdgeIndex;
                    edgeIndex1 = seg1.EdgeIndex;
                    return true;
                }

                if (seg0.Edge.IntersectsXY(seg1.Edge, out var check, _epsilon))
                {
                    edgeIndex0 = seg0.EdgeIndex;
                    edgeIndex1 = seg1.EdgeIndex;
                    return true;
                }
                // check is set by IntersectsXY when it reports no crossing; in that case the two
                // segments are checked for a shared overlapping stretch within _epsilon.
                if (check)
                {
                    var ls0 = new PointD(seg0.Edge.Start.X, seg0.Edge.Start.Y, 0);
                    var le0 = new PointD(seg0.Edge.End.X, seg0.Edge.End.Y, 0);
                    var ls1 = new PointD(seg1.Edge.Start.X, seg1.Edge.Start.Y, 0);
                    var le1 = new PointD(seg1.Edge.End.X, seg1.Edge.End.Y, 0);

                    var segList0 = new List<LineSeg> {new LineSeg(ls0, le0)};
                    var segList1 = new List<LineSeg> {new LineSeg(ls1, le1)};
                    var overlapping = new List<LineSeg>();

                    LineSeg.GetOverlappingSegments(segList0, segList1, overlapping, _epsilon);
                    if (overlapping.Count > 0)
                    {
                        edgeIndex0 = seg0.EdgeIndex;
                        edgeIndex1 = seg1.EdgeIndex;
                        return true;
                    }
                }
            }
            finally
            {
                _sweepLine.Remove(toRemove);
            }
            return false;
        }
    }
}
