/*
 * Lays out a graph of nodes as flat lines of unfolded elements and packs those lines onto pages.
 * Cycle preparation comes first. Containment between cycle groups is recorded, each cycle's
 * rectangle corners are matched to their nearest edges, and the resulting side of each node on
 * each cycle is stored in Node.CycleSides. Nodes lying only on a small cycle that does not overlap
 * another cycle are marked Exclude. Unfolding then repeatedly picks the best unvisited start node
 * and walks its edges depth first, composing each edge transform onto its parent's and keeping an
 * element only when it does not overlap the line so far; Node.Visited is the state shared across
 * these walks. Each line is then measured with GetUnfoldStats and, depending on GetVerdict,
 * combined with following lines on one page or split across several.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;

namespace Sketch.Busi
{
    public partial class GraphExteriorSurface
    {
        /// <summary>
        /// Per element of an unfolded line, in order: its own bounds, the bounds of it and all
        /// elements before it, its own width and height (XDiff, YDiff) and the running width and
        /// height (XTotal, YTotal). An element without polygons adds nothing to the running bounds.
        /// </summary>
        private static List<UnfoldStats> GetUnfoldStats(List<UnfoldElement> line)
        {
            // Measures each element by its own transformed polygons only, without any stacked
            // children.
            return GetUnfoldStats(line, e => e.PolygonsTransformed);
        }

        /// <summary>
        /// As GetUnfoldStats, with each element measured together with the elements stacked on it.
        /// </summary>
        private static List<UnfoldStats> GetUnfoldStats_v2(List<UnfoldElement> line)
        {
            return GetUnfoldStats(line, e => e.MyChildrenAndIPolygonsTransformed());
        }

        /// <summary>
        /// Shared worker; the selector decides which polygons an element contributes. Example: an
        /// element spanning x 0..10 followed by one spanning x 12..20 gives the second an XDiff of
        /// 8 and an XTotal of 20.
        /// </summary>
        private static List<UnfoldStats> GetUnfoldStats(List<UnfoldElement> line, Func<UnfoldElement, Polygons> polygons)
        {
            var stats = new List<UnfoldStats>(line.Count);
            BoundingCube total = BoundingCube.Empty;
            foreach (UnfoldElement element in line)
            {
                Polygons polys = polygons(element);
                // An element with no polygons gets BoundingCube.Empty rather than a cube built
                // from an empty list.
                BoundingCube single = polys.Count > 0 ? new BoundingCube(polys) : BoundingCube.Empty;
                // Only non-empty bounds are merged, so an element without polygons leaves the
                // running bounds as they were.
                if (!single.IsEmpty())
                    total = total + single;
                var singleBounds = new UnfoldBounds(single);
                var totalBounds = new UnfoldBounds(total);
                stats.Add(new UnfoldStats(singleBounds, totalBounds,
                    singleBounds.Xmax - singleBounds.Xmin, singleBounds.Ymax - singleBounds.Ymin,
                    totalBounds.Xmax - totalBounds.Xmin, totalBounds.Ymax - totalBounds.Ymin));
            }
            return stats;
        }

        #region Init
        /// <summary>
        /// True when the segment has an end point inside the polygon, or crosses any of its sides
        /// in XY. A segment lying wholly outside that touches no side returns false.
        /// </summary>
        private bool IsInsideQualify(Polygon poly, LineSeg seg)
        {
            var p0 = seg.P0;
            var p1 = seg.P1;

            //at least one end point should be inside the polygon
            if (poly.IsPtInside(p0) || poly.IsPtInside(p1))
                return true;

            //edge should intersect with at least one edge of the polygon
            var count = poly.Count;
            // Each index j from 0 to Count - 1 yields one side of the polygon through GetSide.
            for (var j = 0; j < count; j++)
            {
                var nextseg = poly.GetSide(j);
                if (seg.IntersectsXY(nextseg))
                    return true;
            }

            //checked all options, should not be associated with.
            return false;
        }
        /// <summary>
        /// Copies the InsideCycle value of the first neighbor that has one, in AllNeighbors order.
        /// Returns true only when a value was assigned, so a caller can tell whether a pass changed
        /// anything; a node that already has a value is left untouched.
        /// </summary>
        private bool PopulateInsideCycleFromNeighbors(Node n)
        {
            if (n.InsideCycle.HasValue)
                return false;
            foreach (var nb in n.AllNeighbors)
                if (nb.InsideCycle.HasValue)
                {
                    n.InsideCycle = nb.InsideCycle.Value;
                    return true;
                }
            return false;
        }
        /// <summary>
        /// Each group is represented by the 2D polygon of its largest cycle, and every ordered pair
        /// of groups is then tested. When grp's polygon passes IsPolyInsidePoly against other's,
        /// every cycle of other gets ContainedInGroup = grp. If several groups match, the last one
        /// in key order is what remains.
        /// </summary>
        public void PopulateContainedIn()
        {
            var grpToPoly = new Dictionary<int, Polygon>();
            foreach (var kv in CyclesData.CycleGroups)
            {
                var cycleNdx = GetBiggestCycleInGroup(kv.Value, CyclesData);
                // An empty or missing group has no representative and takes no part in the
                // pairwise test.
                if (cycleNdx == -1)
                    continue;
                var poly = CyclesData.List[cycleNdx].GetPolygon2D();

                grpToPoly[kv.Key] = poly;
            }
            // The dictionary is not changed inside the nested loops, so its key collection is
            // enumerated twice directly.
            var grps = grpToPoly.Keys;
            //seee if inside the other
            foreach (var grp in grps)
            {
                foreach (var other in grps)
                {
                    if (grp == other)
                        continue;
                    //first one is among many
                    //see if it is inside second
                    if (grpToPoly[grp].IsPolyInsidePoly(grpToPoly[other]))
                    {
                        //markit
                        foreach (var cycleInsideOfGrp in CyclesData.CycleGroups[other])
                        {
                            CyclesData.List[cycleInsideOfGrp].ContainedInGroup = grp;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the index of the cycle with the largest XY area, or -1 for a null or empty list.
        /// The comparison is strict, so ties keep the first: areas [4, 9, 9] give the index of the
        /// second cycle.
        /// </summary>
        public static int GetBiggestCycleInGroup(List<int> inGroup, Cycles cycleData)
        {
            if (inGroup == null)
                return -1;
            var answer = -1;
            double area = -1;
            foreach (var cyc in inGroup)
            {
                var a = cycleData.List[cyc].GetPolygon2D().AreaXY();
                if (a > area)
                {
                    area = a;
                    answer = cyc;
                }
            }
            return answer;
        }
        #endregion

        #region POPULATE NODE SIDE (for ordering unfolds)
        private void SideAssign()
        {
            // AssignClosestCorners reads each cycle's Rect, so PathFindRect runs on all cycles
            // first.
            AssignRectToCycles();
            AssignClosestCorners();
        }
        private void AssignRectToCycles()
        {
            if (CyclesData == null)
                return;

            foreach (var c in CyclesData.List)
            {
                c.PathFindRect();
            }
        }
        private void AssignClosestCorners()
        {
            if (CyclesData == null)
                return;

            foreach (var c in CyclesData.List)
            {
                AssignClosestCorners(c);
            }
        }
        /// <summary>
        /// Walks only along the two given unit axes: the offset between the points is projected on
        /// each axis and the absolute projections are summed. With axes (1,0) and (0,1), points
        /// (0,0) and (3,-4) give 3 + 4 = 7.
        /// </summary>
        private static double DistanceRook(PointD p1, PointD p2, PointD norm1, PointD norm2)
        {
            var diff = p2 - p1;
            var d1 = Math.Abs(PointD.DotProductXY(diff, norm1));
            var d2 = Math.Abs(PointD.DotProductXY(diff, norm2));
            return d1 + d2;
        }

        /// <summary>
        /// Treats Rect[0] as origin, with axes toward Rect[1] and Rect[3]. For every edge between
        /// consecutive nodes, starting with the closing edge from the last node to the first, it
        /// finds the edge whose sample point is rook-nearest to each of the four corners. It then
        /// marks those edges with CornerBoth, starts the side walk after the first edge that
        /// reports a Corner, and finally clears the marks again.
        /// </summary>
        private static void AssignClosestCorners(GraphPath c)
        {
            if (c == null)
                return;

            var origin = c.Rect[0];
            var norm1 = PointD.NormalizedVectorXY(origin, c.Rect[1]);
            var norm2 = PointD.NormalizedVectorXY(origin, c.Rect[3]);
            var bestAlign = new Tuple<Edge, double>[4];
            // Starting from the last node makes the first pair examined the closing edge of the
            // cycle.
            var prevNode = c.NodeList[c.NodeList.Count - 1];
            Node curNode = null;
            for (var ndx = 0; ndx < c.NodeList.Count; ndx++)
            {
                if (prevNode != null)
                {
                    curNode = c.NodeList[ndx];
                    var e = prevNode.GetEdgeTo(curNode);
                    if(e != null)
                    {
                        var testPt = e.SamplePoint;
                        //act like a rook - only walk parallel to the two axes
                        for (var rectCornerNdx = 0; rectCornerNdx < 4; rectCornerNdx++)
                        {
                            var rectCorner = c.Rect[rectCornerNdx];
                            var dist = DistanceRook(rectCorner, testPt, norm1, norm2);

                            //compare
                            if (bestAlign[rectCornerNdx] == null)
                                bestAlign[rectCornerNdx] = new Tuple<Edge, double>(e, dist);
                            else
                            {
                                var bestOfSide = bestAlign[rectCornerNdx];
                                var bestDistance = bestOfSide.Item2;
                                // Strictly smaller only, so on equal distances the edge met
                                // earlier keeps the corner.
                                if (bestDistance > dist)
                                    bestAlign[rectCornerNdx] = new Tuple<Edge, double>(e, dist);
                            }
                        }
                    }
                }

                prevNode = curNode;
            }

            //now that best for each corner are known, give the side info to the edge
            for (var rectCornerNdx = 0; rectCornerNdx < 4; rectCornerNdx++)
            {
                // An edge nearest to two corners ends up with the higher corner index, because the
                // later assignment overwrites the earlier one.
                if (bestAlign[rectCornerNdx] != null)
                    bestAlign[rectCornerNdx].Item1.CornerBoth = rectCornerNdx;
            }

            //now walk from last edge to first, since we know what edge is first.
            var prevEdgeIndex = c.NodeList.Count - 1;
            var curEdgeIndex = 0;
            var closestCornerToThisCycleEdge = -1;
            for (var ndx = 0; ndx < c.NodeList.Count; ndx++)
            {
                curEdgeIndex = ndx;
                var e = c.NodeList[prevEdgeIndex].GetEdgeTo(c.NodeList[curEdgeIndex]);
                if (e != null && e.Corner.HasValue)
                {
                    closestCornerToThisCycleEdge = e.Corner.Value;
                    break;
                }
                prevEdgeIndex = curEdgeIndex;
            }

            // Walking starts at the node the corner edge leads into, with that edge's corner as
            // the starting corner.
            AssignClosestCorner(closestCornerToThisCycleEdge, c, curEdgeIndex);

            //clear the closest corner parameters for this cycle.
            foreach (var tup in bestAlign)
            {
                if (tup != null)
                    tup.Item1.CornerBoth = null;
            }
        }
        /// <summary>
        /// Walks forward along the cycle. An edge without a Corner passes the same starting corner
        /// on to the next node, and the side found further on is returned back through each call.
        /// An edge with a Corner ends the side: the side is derived from the pair of corners, and
        /// the walk continues from the new corner until four corners have been passed. Every node
        /// on the way records the returned side under the cycle's Index. A missing edge yields -1
        /// and leaves the node unmarked.
        /// </summary>
        private static int AssignClosestCorner(int fromCorner, GraphPath c, int currentNodeIndex, int cornersPassed = 0)
        {
            if (c == null)
                return -1;

            var curNode = c.NodeList[currentNodeIndex];
            // The next index is taken modulo the node count, so the last node's successor is node
            // 0.
            var nextNodeIndex = Mod(currentNodeIndex + 1, c.NodeList.Count);

            var nextNode = c.NodeList[nextNodeIndex];
            
            var e = curNode.GetEdgeTo(nextNode);
            var number = -1;
            if (e != null)
            {
                if(e.Corner.HasValue)
                {
                    cornersPassed++;
                    if (cornersPassed < 4)
                        AssignClosestCorner(e.Corner.Value, c, nextNodeIndex, cornersPassed);
                    // The recursive call above marks the nodes past this corner; the current
                    // node's side comes only from fromCorner and this edge's corner.
                    number = SideFromCornerCombo(fromCorner, e.Corner.Value);
                }
                else
                {
                    number = AssignClosestCorner(fromCorner, c, nextNodeIndex, cornersPassed);
                }
            }

            //now mark the node
            if (number >= 0 && number < 4)
            {
                // An existing entry for this cycle is overwritten when the side differs; otherwise
                // a new entry is added.
                if (curNode.CycleSides.TryGetValue(c.Index, out int current))
                {
                    //exists - update if needed
                    if(number != current)
                        curNode.CycleSides[c.Index] = number;
                }
                else
                    curNode.CycleSides.Add(c.Index, number);
            }
            return number;
        }
        private static int SideFromCornerCombo(int corner1, int corner2)
        {
            var min = Math.Min(corner1, corner2);
            var max = Math.Max(corner1, corner2);
            // Encodes the unordered pair as two bits, bit max and bit min + 4. Corners 0 and 1
            // give 2 | 16 = 18, corners 0 and 3 give 8 | 16 = 24. Diagonal pairs, equal corners
            // and a corner of -1 produce no listed value and fall to -1.
            var val = (1 << max) | (1 << (min + 4));
            switch(val)
            {
                //0 up
                //0 <-> 1
                case 18: return 0;
                //1 right
                //1 <-> 2
                case 36: return 1;
                //2 down
                //2 <-> 3
                case 72: return 2;
                //3 left
                //3 <-> 0
                case 24: return 3;
                default: return -1;
            }
        }
        #endregion

        #region RUN ALGO
        /// <summary>
        /// Three stages: cycles with an area under ExcludeCycleAreaSize are collected, those
        /// overlapping another cycle are dropped, and nodes of the rest are marked Exclude. The
        /// marking reads Node.CycleSides, so only nodes that received side entries can be excluded.
        /// </summary>
        private void SmallStructureMarkWall(GraphParams gp)
        {
            if (gp == null)
                return;
            if (CyclesData == null || CyclesData.List.Count == 0)
                return;
            //find cycles that are small
            var smallCycles = new List<GraphPath>();
            for (var index = 0; index < CyclesData.List.Count; index++)
            {
                var cycle = CyclesData.List[index];
                if (IsCycleToSmall(cycle, gp))
                {
                    smallCycles.Add(cycle);
                }
            }
            if (smallCycles.Count == 0)
                return;
            //verify does not intersect with anything, and not inside another structure
            var smallerCycles = VerifyCycleToSmallAndNotInsideAnother(smallCycles, CyclesData, gp);
            if (smallerCycles.Count == 0)
                return;

            MarkNodesToExcludeInSmallCycle(smallerCycles, Nodes, gp);
        }
        private static bool IsCycleToSmall(GraphPath graphpath, GraphParams gp)
        {
            //is it small in area
            if (graphpath.GetPolygon2D().AreaXY() < gp.ExcludeCycleAreaSize)
                return true;
            return false;
        }
        private static List<GraphPath> VerifyCycleToSmallAndNotInsideAnother(List<GraphPath> smallCycles, Cycles all, GraphParams gp)
        {
            var answer = new List<GraphPath>();
            // Iterates backwards, so the result lists the cycles in reverse order; the caller only
            // checks membership.
            for (var index = smallCycles.Count - 1; index >= 0; index--)
            {
                var path = smallCycles[index];
                if (!IsCycleInsideAnotherCycle(path, all, gp))
                {
                    answer.Add(path);
                }
            }
            return answer;
        }
        /// <summary>
        /// Sums the area of the XY intersection pieces, computed with a 1e-3 tolerance, against
        /// each other cycle. Cycles with an area under OverlapAreaEps are skipped, and the cycle
        /// itself is skipped by Index. The first cycle whose summed overlap exceeds
        /// OverlapCycleAreaEps makes the answer true.
        /// </summary>
        private static bool IsCycleInsideAnotherCycle(GraphPath path, Cycles all, GraphParams gp)
        {
            var small = path.GetPolygon2D();
            foreach (var cycle in all.List)
            {
                if (path.Index == cycle.Index)
                    continue;

                var big = cycle.GetPolygon2D();

                var totalArea = 0.0;
                if (big.AreaXY() < gp.OverlapAreaEps)
                    //ignore the thin ones
                    continue;
                var overlaps = PolygonsEpsilon.IntersectAllPolysXY(small, big, 1e-3);
                foreach (var overlap in overlaps)
                {
                    totalArea += overlap.Area();
                }

                if (totalArea > gp.OverlapCycleAreaEps)
                    return true;
            }
            //only overlap in a small edge area, not considered inside.
            return false;
        }
        /// <summary>
        /// Any node touching this cycle has to be marked
        /// Because computational geometry is inherently buggy, better to not try to include these parts.
        /// </summary>
        /// <param name="smallCycles"></param>
        /// <param name="nodes"></param>
        /// <param name="gp"></param>
        private static void MarkNodesToExcludeInSmallCycle(List<GraphPath> smallCycles, List<Node> nodes, GraphParams gp)
        {
            foreach (var node in nodes)
            {
                // Only nodes with exactly one cycle entry are considered; nodes with none, or
                // shared by two or more cycles, are never excluded here.
                if (node.CycleSides.Count == 1)
                {
                    //no edges in 2 cycles
                    foreach (var kv in node.CycleSides)
                    {
                        foreach (var p in smallCycles)
                        {
                            if (kv.Key == p.Index)
                            {
                                node.Exclude = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Uses the camera normal when one is set, otherwise the normal of the node's first 3D
        /// polygon. A null node gets a new default matrix.
        /// </summary>
        private static Mat4 GetFlopXYMatrix(Node n)
        {
            if (n == null)
                return new Mat4();
            if (n.CameraNormal.HasValue)
                return GetFlopXYMatrix(n.CameraNormal.Value);
           return GetFlopXYMatrix(n.Geometry3d);
        }
        /// <summary>
        /// A normal stored for this particular cycle takes precedence over the node-wide choices.
        /// </summary>
        private static Mat4 GetFlopXYMatrix(Node n, int cycle)
        {
            if (n == null)
                return new Mat4();
            if(n.CycleNormals.TryGetValue(cycle, out PointD norm))
                return GetFlopXYMatrix(norm);
            return GetFlopXYMatrix(n);
        }
        private static Mat4 GetFlopXYMatrix(Polygons polys)
        {
            if (Polygon.NullOrEmpty(polys))
                return new Mat4();
            var p0 = polys[0];
            // The count of 3 requires at least three points before a surface normal is taken from
            // the first polygon.
            if (Polygon.NullOrEmpty(p0, 3))
                return new Mat4();
            return GetFlopXYMatrix(p0.GetSurfaceNormal());
        }
        private static Mat4 GetFlopXYMatrix(PointD norm)
        {
            // x comes out perpendicular to both fixedZ and the surface normal; it forms the first
            // row, with fixedZ and fixedO as the other two.
            var x = PointD.CrossProduct(fixedZ, norm).Normalize();
            //I move and flip z to line up with 0,0,1
            //translate after this matrix use IDENTITY, no translation
            var use = new Mat4();
            use.Set3x3Row(x, fixedZ, fixedO);
            return use;
        }
        /// <summary>
        /// Null when the edge is null or both end transforms are set. Otherwise the first non-null
        /// of TransformBtoA, TransformBtoAOnBEnd0 and TransformBtoAOnBEnd1 is returned, in that
        /// order.
        /// </summary>
        private static Mat4 GetValidTransform(Edge edge)
        {
            if (edge == null)
                return null;
            //Can't fold up both sides of the outer edge.
            if (edge.TransformBtoAOnBEnd0 != null && edge.TransformBtoAOnBEnd1 != null)
                return null;

            //the opposite order will be derived once more perspective is known
            if (edge.TransformBtoA != null)
                return edge.TransformBtoA;
            if (edge.TransformBtoAOnBEnd0 != null)
                return edge.TransformBtoAOnBEnd0;
            if (edge.TransformBtoAOnBEnd1 != null)
                return edge.TransformBtoAOnBEnd1;

            return null;
        }
        private List<List<UnfoldElement>> GetAllUnfolding_v7(GraphParams gp)
        {
            var answer = new List<List<UnfoldElement>>();

            // Each unfolding marks at least its start node as visited, so the supply of start
            // nodes shrinks until GetBestNode_v7 finds none. Only then are the visited flags
            // reset.
            while (true)
            {
                var start = GetBestNode_v7();
                if (start == null)
                {
                    ResetVisitedFlags();
                    break;
                }

                var unfold = GetOneUnfolding_v7(start, gp);
                answer.Add(unfold);
            }

            return answer;
        }
        /// <summary>
        /// The start node is laid flat with the matrix for its lowest cycle. An index of
        /// int.MaxValue means no cycle, so the line carries no cycle and edges are filtered by the
        /// cycle-free rule. Every element added later inherits this same cycle.
        /// </summary>
        private List<UnfoldElement> GetOneUnfolding_v7(Node start, GraphParams gp)
        {
            var answer = new List<UnfoldElement>();
            if (start == null)
                return answer;

            start.Visited = true;
            var lowestCycleIndex = start.GetLowestCycleIndex();

            var tsofar = GetFlopXYMatrix(start, lowestCycleIndex);
            int? cycleIndex = null;
            if (lowestCycleIndex != int.MaxValue)
                cycleIndex = lowestCycleIndex;

            var first = new UnfoldElement(start, tsofar);
            if(cycleIndex.HasValue)
            {
                first.Cycle = cycleIndex.Value;
                if(CyclesData != null)
                {
                    var cycle = CyclesData[first.Cycle];
                    if (cycle != null)
                        first.SmallestCycleParent = cycle.SmallestIndexCycleParent;
                }
            }
            answer.Add(first);

            FollowEdges_v7(answer, start, tsofar, cycleIndex, IsSubCycle(lowestCycleIndex, gp), gp);
            return answer;
        }
        /// <summary>
        /// Depth first: collects the followable edges, sorts them, and for each target composes the
        /// parent transform with the edge transform. The target is placed only when the collision
        /// check passes, and is then recursed into before the next edge is tried. Side equality is
        /// enforced only when SubCycleCheckOn is set and the line did not start on a sub-cycle.
        /// </summary>
        private static void FollowEdges_v7(List<UnfoldElement> answer, Node me, Mat4 tsofar, int? cycle, bool subCycle, GraphParams gp)
        {
            if (answer == null || me == null)
                return;

            //sort by cycleNum then isend then by size
            //each cycle is own thing

            var order = new List<Edge>();
            foreach (var e in me.AllEdges)
            {
                if (ShouldTryToFollow(e, cycle, gp.SubCycleCheckOn && ! subCycle))
                {
                    order.Add(e);
                }
            }
            if(order.Count == 0)
            {
                return;
            }

            order.Sort(Edge.CompareByDeadEndThenCycleNumberThenEndToEndThenSize);

            foreach (var e in order)
            {
                var other = e.To;
                // Needs a fresh check, because recursion through an earlier edge in the order may
                // already have placed this node.
                if (other.Visited)
                    continue;
                var transform = GetValidTransform(e);
                if(transform != null)
                {
                    // The accumulated parent transform comes first, then this edge's transform.
                    var toUse = tsofar * transform;

                    if(!CheckForCollisionAfterTransform_v7
                        (answer, other, toUse, other.DeadEnd, gp, out double yOffset))
                    {
                        var next = new UnfoldElement(other, e, toUse);
                        if(cycle.HasValue)
                            next.Cycle = cycle.Value;
                        // The collision check may call Translate on toUse itself, so the stored
                        // transform can already include the shift recorded here.
                        next.OffsetY = yOffset;
                        answer.Add(next);
                        other.Visited = true;
                        FollowEdges_v7(answer, other, toUse, cycle, subCycle, gp);
                    }
                }
            }
        }
        /// <summary>
        /// Skips excluded nodes, nodes stacked on a parent, and visited nodes, keeping whichever
        /// ranks lowest by cycle index and then by largest area. Replacement needs a strictly
        /// smaller result, so on a full tie the earlier node in Nodes wins. A node on no cycle with
        /// zero area ties with the initial null and is never chosen while best is still null.
        /// </summary>
        private Node GetBestNode_v7()
        {
            Node best = null;
            foreach (var n in Nodes)
            {
                if (n.Exclude)
                    continue;
                if (n.StackParent != null)
                    continue;
                if (n.Visited)
                    continue;

                if (CompareCycleNumberThenSize(n, best) < 0)
                    best = n;
            }
            return best;
        }
        /// <summary>
        /// A negative result ranks a first. A null node counts as cycle int.MaxValue with area 0.
        /// The size comparison is reversed, so an area of 50 ranks ahead of an area of 20.
        /// </summary>
        private static int CompareCycleNumberThenSize(Node a, Node b)
        {
            var aci = a == null ? int.MaxValue : a.GetLowestCycleIndex();
            var bci = b == null ? int.MaxValue : b.GetLowestCycleIndex();
            var tryFirst = aci.CompareTo(bci);
            if (tryFirst != 0)
                return tryFirst;

            //closer to 0 the better - so flip outcome of CompareTo
            var asize = a == null ? 0 : a.MyChildrenAndIArea3D();
            var bsize = b == null ? 0 : b.MyChildrenAndIArea3D();
            var sizeAnswer = bsize.CompareTo(asize);
            return sizeAnswer;
        }
        /// <summary>
        /// A cycle whose Length2d is at most SubCycleUpToLength is a sub-cycle. So is one connected
        /// to a path with a lower key than its own Index. Missing cycle data, an unknown cycle, or
        /// no connected paths give false.
        /// </summary>
        private bool IsSubCycle(int cycleNum, GraphParams gp)
        {
            if (CyclesData == null)
                return false;
            var cycle = CyclesData[cycleNum];
            if (cycle == null)
                return false;
            if (cycle.Length2d <= gp.SubCycleUpToLength)
                return true;

            if (cycle.ConnectedPaths.Count == 0)
                return false;
            //not reliable.
            var min = int.MaxValue;
            foreach (var kv in cycle.ConnectedPaths)
            {
                if (kv.Key < min)
                    min = kv.Key;
            }
            return min < cycle.Index;
        }
        /// <summary>
        /// Used when the line has no cycle. After the exclusion, visited and transform checks, a
        /// source on no cycle can be followed freely. Otherwise the source's lowest cycle decides:
        /// a target not on that cycle is followed, and a target on it is followed only when both
        /// nodes lie on the same side.
        /// </summary>
        private static bool ShouldTryToFollow(Edge e)
        {
            if (e == null)
                return false;
            if (e.To.Exclude)
                return false;
            if (e.To.Visited)
                return false;
            var validT = GetValidTransform(e);
            if (validT == null)
                return false;

            //v7 only moves on edges in the same wall.
            if (e.From.CycleSides.Count == 0)
                return true;

            var cyc = e.From.GetLowestCycleIndex();
            if(!e.To.CycleSides.ContainsKey(cyc))
                //no restrictions
                return true;

            var fromSide = e.From.CycleSides[cyc];
            var toSide = e.To.CycleSides[cyc];

            return fromSide == toSide;
        }
        /// <summary>
        /// Dead-end targets are always followed. Other targets must lie on the line's cycle, and
        /// must share the source's side only when cycleSideCheck is true.
        /// </summary>
        private static bool ShouldTryToFollow(Edge e, int? cycle, bool cycleSideCheck)
        {
            if (cycle == null)
                return ShouldTryToFollow(e);

            if (e == null)
                return false;
            if (e.To.Exclude)
                return false;
            if (e.To.Visited)
                return false;
            var validT = GetValidTransform(e);
            if (validT == null)
                return false;
            if (e.To.DeadEnd != null)
                //always follow dead ends
                return true;
            //In a cycle, the eventual most ancestor cycle in that tree branch is the "cycle"
            //nodes between are retained because that is how you connect the branches, or the inside of a cycle across to the outside.
            if (!e.To.CycleSides.ContainsKey(cycle.Value))
                return false;

            if(cycleSideCheck)
            { 
                var fromSide = e.From.CycleSides[cycle.Value];
                var toSide = e.To.CycleSides[cycle.Value];

                return fromSide == toSide;
            }
            return true;
        }

        /// <summary>
        /// Gathers every polygon already placed on the line, children included, and tests it
        /// against the untransformed geometry of the candidate and its children.
        /// </summary>
        private static bool CheckForCollisionAfterTransform_v7(List<UnfoldElement> master, Node other, Mat4 useOnOther, int? deadEnd, GraphParams gp, out double offsetY)
        {
            if (master == null)
            {
                offsetY = 0;
                return false;
            }
            var cur = new Polygons();
            foreach (var el in master)
            {
                cur.AddRange(el.MyChildrenAndIPolygonsTransformed());
            }
            var sec = other.MyChildrenAndIGeometry3D();

            return CheckForCollisionAfterTransform_v7(cur, sec, useOnOther, deadEnd, gp, out offsetY);
        }
        /// <summary>
        /// Returns true for a collision. An overlap with an area of at most OverlapAreaEps is no
        /// collision. A larger overlap is final unless the candidate is a dead end no deeper than
        /// DeadEndDepthAllowedForOverlapRetry. In that case the candidate is shifted in Y by the
        /// overlap's height and tested once more. Example: overlap spanning y 2.0..2.3 gives dy
        /// 0.3; with CollisionOffsetAllowed 0.5 the transform moves by 0.3 and the area is measured
        /// again.
        /// </summary>
        private static bool CheckForCollisionAfterTransform_v7(IEnumerable<Polygon> testpolys, List<Polygon> otherbase, Mat4 useOnOther, int? deadEnd, GraphParams gp, out double offsetY)
        {
            offsetY = 0;
            //match up to parent, 

            if (useOnOther == null)
                return false;
            
            var othersTransformed = GetNewListTransformed(otherbase, useOnOther);

            var intersectPolys = GetIntersectionPieces(testpolys,
                othersTransformed);
            var intersectArea = 0.0;
            foreach (var poly in intersectPolys)
            {
                intersectArea += poly.Area();
            }
            if (intersectArea <= gp.OverlapAreaEps)
            {
                //does not intersect
                return false;
            }

            if (deadEnd == null || deadEnd.Value > gp.DeadEndDepthAllowedForOverlapRetry)
            {
                return true;
            }

            var bc = new BoundingCube(intersectPolys);
            var dy = bc.DeltaY;
            // offsetY keeps dy even when the shift is too large and a collision is reported.
            offsetY = dy;

            if (dy > gp.CollisionOffsetAllowed)
            {
                return true;
            }

            //move slightly down.
            useOnOther.Translate(new PointD(0, dy, 0));
            othersTransformed = GetNewListTransformed(otherbase, useOnOther);
            intersectPolys = GetIntersectionPieces(testpolys, othersTransformed);
            intersectArea = 0.0;
            foreach (var poly in intersectPolys)
            {
                intersectArea += poly.Area();
            }
            return intersectArea > gp.OverlapAreaEps;
        }
        #endregion

        #region PAGE STUFF
        private static void ReorderLeftToRight(List<List<UnfoldElement>> unfolds, GraphParams gp)
        {
            if (unfolds == null)
                return;
            foreach (var unfold in unfolds)
            {
                ReorderLeftToRight(unfold, gp);
            }
        }
        private static void ReorderLeftToRight(List<UnfoldElement> unfold, GraphParams gp)
        {
            if (unfold == null || unfold.Count < 2)
                return;
            VerifyLeftToRight(GetUnfoldStats(unfold), gp).Contains(false);
        }
        /// <summary>
        /// Yields one flag per consecutive pair, true when the next element's own Xmin is not left
        /// of the previous one's. Xmin values 0, 5, 3 give [true, false]; a null or empty list
        /// gives an empty result.
        /// </summary>
        private static List<bool> VerifyLeftToRight(List<UnfoldStats> stats, GraphParams gp)
        {
            var answer = new List<bool>();
            if (stats == null || stats.Count < 1)
                return answer;
            for (var i = 1; i < stats.Count; i++)
            {
                var cur = stats[i - 1];
                var next = stats[i];
                var leftToRight = next.SingleBounds.Xmin >= cur.SingleBounds.Xmin;
                answer.Add(leftToRight);
            }
            return answer;
        }
        private List<UnfoldElementPage> GetAllPages(GraphParams gp)
        {
            // The copy holds the same UnfoldElement objects, so the transforms applied while
            // building pages also show on the elements in Unfolds. Only the lists are new, which
            // lets page building remove lines without changing Unfolds; empty lines are dropped
            // here.
            var copyUnfolds = new List<List<UnfoldElement>>();
            foreach (var refUnfold in Unfolds)
            {
                var copy = new List<UnfoldElement>();
                foreach (var el in refUnfold)
                {
                    copy.Add(el);
                }
                if (copy.Count > 0)
                {
                    copyUnfolds.Add(copy);
                }
            }
            copyUnfolds.Sort(CompareByCycleparentCycleHeightSideArea);

            return GetAllPages(copyUnfolds, gp);
        }
        private static List<UnfoldElementPage> GetAllPages(List<List<UnfoldElement>> unfolds, GraphParams gp)
        {
            var answer = new List<UnfoldElementPage>();
            if (unfolds == null)
                return answer;
            // Each GetPages call consumes lines from the front of the list.
            while (unfolds.Count > 0)
            {
                GetPages(answer, unfolds, gp);
            }
            return answer;
        }
        /// <summary>
        /// Judges the first remaining line by its element count and its overall width, height and
        /// aspect ratio. A positive verdict combines several lines on one page, a negative one
        /// splits this line across pages. A zero verdict gives this line a page of its own when
        /// MakeOnePageOption is set, and otherwise combines.
        /// </summary>
        private static void GetPages(List<UnfoldElementPage> answer, List<List<UnfoldElement>> unfolds, GraphParams gp)
        {
            if (unfolds == null || unfolds.Count == 0)
                return;
            var unfold = unfolds[0];
            var wallCount = unfold.Count;
            var stats = GetUnfoldStats(unfold);
            var last = stats[stats.Count - 1];
            var ratio = last.XTotal / last.YTotal;
            var verdict = GetVerdict(gp, wallCount, ratio, last.XTotal, last.YTotal, 0);
            if (verdict > 0)
            {
                GetPageCombine(answer, unfolds, gp);
                return;
            }
            if (verdict < 0)
            {
                GetPageSplit(answer, unfolds, gp, stats, last.XTotal, wallCount, ratio);
                return;
            }
            if (gp.MakeOnePageOption)
            {
                GetPage1(answer, unfolds, stats, gp);
                return;
            }
            GetPageCombine(answer, unfolds, gp);
        }
        /// <summary>
        /// Places whole lines left to right on one page, each separated by
        /// SpacingBetweenUELineWithinUEPage, until GetVerdict on the running count, width and ratio
        /// turns negative. The line that tips it stays in the list for the next page. Example:
        /// widths 100 and 80 with spacing 10 start at x 0 and x 110.
        /// </summary>
        private static void GetPageCombine(List<UnfoldElementPage> answer, List<List<UnfoldElement>> unfolds, GraphParams gp)
        {
            var wallCount = 0;
            double startX = 0;
            double totalX = 0;
            double maxY = 0;
            var page = new UnfoldElementPage();
            while (unfolds.Count > 0)
            {
                var unfold = unfolds[0];
                if (unfold == null || unfold.Count == 0)
                {
                    unfolds.RemoveAt(0);
                    continue;
                }

                var count = unfold.Count;
                var stats = GetUnfoldStats(unfold);
                var last = stats[stats.Count - 1];
                var xmin = last.TotalBounds.Xmin;
                var ymin = last.TotalBounds.Ymin;
                totalX += last.XTotal;
                var prevMaxY = maxY;
                maxY = Math.Max(maxY, last.YTotal);
                wallCount += count;
                var ratio = totalX / maxY;
                if (GetVerdict(gp, wallCount, ratio, totalX, last.YTotal, prevMaxY) < 0)
                    break;

                //line up the next line to the right of the previous one
                var offset = new Mat4();
                // Moves the line's minimum x to startX and its minimum y to 0.
                offset.Translate(new PointD(startX - xmin, -ymin, 0));
                foreach (var el in unfold)
                {
                    el.MyChildrenAndITransformToTotalTransformAndApplyAndUpdatePagePolys(offset);
                }
                var line = new UnfoldElementLine();
                line.AddRange(unfold);
                page.Add(line);

                totalX += gp.SpacingBetweenUELineWithinUEPage;
                startX = totalX;
                unfolds.RemoveAt(0);
            }
            if (page.Count > 0)
                answer.Add(page);
        }
        /// <summary>
        /// The piece count is the largest of the count-based, ratio-based and width-based
        /// estimates, and never below 2. Each piece aims at an equal share of the width: a split
        /// falls where the running XTotal first exceeds each multiple of that share, with at most
        /// pieces - 1 splits. Example: width 300 in 3 pieces with XTotal 60, 130, 190, 260, 300
        /// splits at 1 and 3, giving lines [0], [1, 2], [3, 4].
        /// </summary>
        private static void GetPageSplit(List<UnfoldElementPage> answer, List<List<UnfoldElement>> unfolds, GraphParams gp,
            List<UnfoldStats> stats, double totalx, int wallcount, double ratio)
        {
            var unfold = unfolds[0];
            var byWalls = wallcount / gp.UpperWallCount + 1;
            var byRatio = (int)(ratio / gp.UpperRatio) + 1;
            var byWidth = (int)(totalx / gp.MaxPageWidth) + 1;
            var pieces = Math.Max(Math.Max(byWalls, byRatio), Math.Max(byWidth, 2));
            var pieceWidth = totalx / pieces;
            var nextLimit = pieceWidth;

            //find where to split
            var splits = new List<int>();
            for (var i = 0; i < stats.Count; i++)
            {
                if (stats[i].XTotal > nextLimit)
                {
                    splits.Add(i);
                    if (splits.Count >= pieces - 1)
                        break;
                    nextLimit += pieceWidth;
                }
            }
            // The final entry equals the element count, which the loop index never reaches, so the
            // split index always has a valid next entry.
            splits.Add(unfold.Count);

            var line = new UnfoldElementLine();
            var splitNdx = 0;
            var splitAt = splits[splitNdx];
            for (var i = 0; i < unfold.Count; i++)
            {
                if (i == splitAt)
                {
                    splitNdx++;
                    splitAt = splits[splitNdx];
                    // A split at index 0 would leave an empty first line, which is skipped rather
                    // than given a page.
                    if (line.Count > 0)
                        GetPageSplitTool(answer, line, gp);
                    line = new UnfoldElementLine();
                    line.Add(unfold[i]);
                }
                else
                    line.Add(unfold[i]);
            }
            if (line.Count > 0)
                GetPageSplitTool(answer, line, gp);

            unfolds.RemoveAt(0);
        }
        /// <summary>
        /// Each split piece is tidied by CleanupDeadSpaceAndAlignForPage and placed alone on a new
        /// page.
        /// </summary>
        private static void GetPageSplitTool(List<UnfoldElementPage> answer, UnfoldElementLine uel, GraphParams gp)
        {
            CleanupDeadSpaceAndAlignForPage(uel, gp);
            var page = new UnfoldElementPage();
            page.Add(uel);
            answer.Add(page);
        }
        #endregion
    }
}
