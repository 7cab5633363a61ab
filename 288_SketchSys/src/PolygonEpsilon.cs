/*
 * Splits polygons along an infinite cut line into pieces on its left and right, comparing
 * coordinates with an epsilon tolerance. A polygon with no vertices on opposite sides passes
 * through whole. Otherwise the steps run in order: classify the On vertices, build the boundary
 * ring of index edges, split crossed edges at new appended points, and add edges along the cut
 * line where it runs inside the polygon. Every step refers to points by index into one shared list
 * that only grows. Each side then walks its own copy of the tags and edges to collect closed
 * loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Sys
{
    /// <summary>
    /// Pairs a point with its position in the caller's point list, so sorting these keeps the link
    /// back to the original index.
    /// </summary>
    public class PointWithIndex
    {
        public Vec2Eps pt;
        public int index;

        public PointWithIndex(Vec2Eps p, int i)
        {
            pt = p;
            index = i;
        }
        /// <summary>
        /// Orders by the central X value only, ignoring the epsilon. It is used as a List.Sort
        /// comparison.
        /// </summary>
        public static int ComparisonPointWithIndexX(PointWithIndex arg1, PointWithIndex arg2)
        {
            return arg1.pt.X.v.CompareTo(arg2.pt.X.v);
        }

        public static int ComparisonPointWithIndexY(PointWithIndex arg1, PointWithIndex arg2)
        {
            return arg1.pt.Y.v.CompareTo(arg2.pt.Y.v);
        }
    }

    /// <summary>
    /// Mutable per-vertex state for one split. stat is the side of the cut line and cutstat is how
    /// the boundary behaves at an On vertex. extendstat is the side found just beyond a run of On
    /// vertices, and linkEdges counts the edges still attached during the walk.
    /// </summary>
    public class PointTags
    {
        public pointEnum stat;      // Left, Right, On, (used)
        public pointEnum2 cutstat;  // Other,PassThrough, PassBy
        public pointEnum extendstat;  // (on,*) (*,on)
        public int linkEdges;       // number of links to edges...   < 2  Free and < 4?  dangerous.

        public PointTags()
        {
            stat = pointEnum.Null;
            cutstat = pointEnum2.Null;
            extendstat = pointEnum.Null;
            linkEdges = 0;
        }

        public PointTags(pointEnum Stat, pointEnum2 Cut, pointEnum extendedstat)
        {
            stat = Stat;
            cutstat = Cut;
            extendstat = extendedstat;
            linkEdges = 0;
        }
        public PointTags(pointEnum Stat, pointEnum2 Cut)
        {
            stat = Stat;
            cutstat = Cut;
            extendstat = pointEnum.Null;
            linkEdges = 0;
        }

        /// <summary>
        /// Called as an attached edge is removed. An On vertex falling to two links becomes
        /// PassThrough. Any vertex left with one link or none is marked Used, which lets
        /// RemoveEdgesWithUsedPoints strip its remaining edge on the next pass.
        /// </summary>
        public void DecrementLinkEdges()
        {
            linkEdges--;
            if (linkEdges == 2 && stat == pointEnum.On)
            {
                cutstat = pointEnum2.PassThrough;
            }
            if (linkEdges <= 1)
            {
                stat = pointEnum.Used;
            }
        }
        /// <summary>
        /// The copy keeps the three status fields, but linkEdges restarts at zero from the
        /// constructor; PreparePointsAndEdgesForWalkAround recounts it before the copy is walked.
        /// </summary>
        public PointTags GetDeepCopy()
        {
            PointTags ret = new PointTags(this.stat, this.cutstat, this.extendstat);
            return ret;
        }

        public override string ToString()
        {
            return stat.ToString() + " " + cutstat.ToString() + " " + extendstat.ToString();
        }
    }

    /// <summary>
    /// A vertex in the working list. Original vertices sit in polygon order, and crossing points
    /// made by AddIntersectionsWithTaging are appended after them.
    /// </summary>
    class PointEpsWithTag
    {
        public Vec2Eps pt;
        public PointTags tags;

        public PointEpsWithTag(Vec2Eps p, pointEnum Stat, pointEnum2 Cut)
        {
            pt = p;
            tags = new PointTags(Stat, Cut);
        }
        public PointEpsWithTag(Vec2Eps p)
        {
            pt = p;
            tags = new PointTags();
        }


        public PointTags GetDeepCopyOfTags()
        {
            return tags.GetDeepCopy();
        }
        public override string ToString()
        {
            return pt.ToString() + " " + tags.stat.ToString() + " " + tags.cutstat.ToString() + " " + tags.extendstat.ToString();
        }

        /// <summary>
        /// The side comes from the cross product of the cut direction with the vertex's offset from
        /// the cut point. The epsilon-aware zero test runs first, so a near-zero cross is On even
        /// when its central value has a sign.
        /// </summary>
        public static void TagPointsLeftRightOnWithCutline(List<PointEpsWithTag> polypoints, Vec2Eps vecpoint, Vec2Eps vecdirection)
        {
            foreach (PointEpsWithTag p in polypoints)
            {
                Vec2Eps t = p.pt - vecpoint;

                DoubleEps cross = vecdirection % t;

                if (cross.CouldBeZero())
                {
                    p.tags.stat = pointEnum.On;
                    continue;
                }

                if (cross.v > 0)
                {
                    p.tags.stat = pointEnum.Left;
                }
                else
                {
                    p.tags.stat = pointEnum.Right;
                }
            }
        }

        /// <summary>
        /// Classifies each On vertex from its cyclic neighbours. A Null or Used neighbour gives
        /// Error, an On neighbour gives Other (part of a run along the line), equal sides give
        /// PassBy and opposite sides give PassThrough. Example: Left, On, Right gives PassThrough;
        /// Left, On, Left gives PassBy. Side tags must be set first.
        /// </summary>
        public static void MarkThroughOrByForOns(List<PointEpsWithTag> polypoints)
        {
            for (int i = 0; i < polypoints.Count; i++)
            {
                PointEpsWithTag pti = polypoints[i];

                if (pti.tags.stat == pointEnum.On)
                {
                    // Neighbour indexes wrap, so vertex 0 looks at the last vertex and the last
                    // vertex looks at vertex 0.
                    int prei = i - 1;
                    int pstj = (i + 1) % polypoints.Count;
                    if (prei < 0)
                    {
                        prei = polypoints.Count - 1;
                    }
                    pointEnum pre = polypoints[prei].tags.stat;
                    pointEnum pst = polypoints[pstj].tags.stat;

                    pointEnum2 v = (pre == pointEnum.Null || pre == pointEnum.Used || pst == pointEnum.Null || pst == pointEnum.Used) ? pointEnum2.Error :
                                    (pre == pointEnum.On         || pst == pointEnum.On        ) ? pointEnum2.Other :
                                    (pre == pst) ? pointEnum2.PassBy :
                                   pointEnum2.PassThrough;

                    pti.tags.cutstat = v;
                }
            }
        }
    }

    /// <summary>
    /// A boundary or cut-line edge between two vertex indexes. Equality ignores direction, but
    /// CreateNewEdgesOnCutlineAndTag reads p1 and p2 as start and end.
    /// </summary>
    class EdgeIndexPair
    {
        public int p1;
        public int p2;
        public edgeEnum stat;

        public EdgeIndexPair(int P1, int P2, edgeEnum Stat)
        {
            p1 = P1;
            p2 = P2;
            stat = Stat;
        }

        public EdgeIndexPair(int P1, int P2)
        {
            p1 = P1;
            p2 = P2;
            stat = edgeEnum.None;
        }

        public EdgeIndexPair GetDeepCopy()
        {
            return new EdgeIndexPair(this.p1, this.p2, this.stat);
        }

        public override string ToString()
        {
            return string.Format("({0},{1}) {2}", p1, p2, stat);
        }
        public bool IsSameEdgeOrderDoesNOTMatter(EdgeIndexPair other)
        {
            if (p1 == other.p1 && p2 == other.p2)
            {
                return true;
            }

            if (p1 == other.p2 && p2 == other.p1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Linear search that returns the first index whose edge joins the same two vertices in
        /// either order, or -1.
        /// </summary>
        public int WhereIsEdgeInList(List<EdgeIndexPair> others)
        {
            for (int i = 0; i < others.Count; i++)
            {
                EdgeIndexPair p = others[i];
                if (this.IsSameEdgeOrderDoesNOTMatter(p))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds the closed ring (0,1),(1,2),...,(n-1,0) and tags each edge. Both ends On gives
        /// Colin, only the start On gives Int1 and only the end On gives Int2. Left to Right in
        /// either direction gives Divided, and anything else gives None.
        /// </summary>
        public static List<EdgeIndexPair> MakeListOfEdgesWithTags(List<PointEpsWithTag> polypoints)
        {
            List<EdgeIndexPair> pipEdges = new List<EdgeIndexPair>();

            // this might cause the colinear to be in two or more edges..

            for (int i = 0; i < polypoints.Count; i++)
            {
                int iplus1 = i + 1;
                if (iplus1 >= polypoints.Count)
                {
                    iplus1 = 0;
                }

                EdgeIndexPair Edge = new EdgeIndexPair(i, iplus1);

                pipEdges.Add(Edge);

            }
            for (int j = 0; j < pipEdges.Count; j++)
            {
                EdgeIndexPair Edge = pipEdges[j];
                PointEpsWithTag p0 = polypoints[Edge.p1];
                PointEpsWithTag p1 = polypoints[Edge.p2];

                bool o0 = p0.tags.stat == pointEnum.On;
                bool o1 = p1.tags.stat == pointEnum.On;

                if (o0 && o1)
                {
                    Edge.stat = edgeEnum.Colin;
                    int index0 = Edge.p1;
                    int index1 = Edge.p2;

                    int indexLeft = index0 - 1;
                    int indexRight = index1 + 1;
                    if (indexLeft < 0)
                    {
                        indexLeft = polypoints.Count - 1;
                    }
                    if (indexRight >= polypoints.Count)
                    {
                        indexRight = 0;
                    }
                    // Stores the side of the vertex beyond each end of an On-On edge. For a run of
                    // three On vertices a, b, c, both edges write to b and both see an On
                    // neighbour. So interior vertices of a run end with On, and only the ends of
                    // the run keep a real side.
                    p0.tags.extendstat = polypoints[indexLeft].tags.stat;
                    p1.tags.extendstat = polypoints[indexRight].tags.stat;
                    continue;
                }

                if (o0)
                {
                    Edge.stat = edgeEnum.Int1;
                    continue;
                }

                if (o1)
                {
                    Edge.stat = edgeEnum.Int2;
                    continue;
                }

                if ( ( p0.tags.stat == pointEnum.Left && p1.tags.stat == pointEnum.Right ) ||
                     ( p0.tags.stat == pointEnum.Right && p1.tags.stat == pointEnum.Left))
                {
                    Edge.stat = edgeEnum.Divided;
                    continue;
                }

                Edge.stat = edgeEnum.None;

            }
            return pipEdges;
        }

        /// <summary>
        /// Splits every Divided edge at its crossing with the cut line. Crossings are found in a
        /// first pass so the edge list is not changed while it is scanned. A Divided edge whose
        /// intersection test fails stays unchanged.
        /// </summary>
        public static void AddIntersectionsWithTaging(List<PointEpsWithTag> polypoints, List<EdgeIndexPair> edges, Vec2Eps vecpoint, Vec2Eps vecdirection)
        {
            List<PointEpsWithTag> cutPTs = new List<PointEpsWithTag>();
            List<int> cutPTsOldIndex = new List<int>();

            for (int i = 0; i < edges.Count; i++)
            {
                EdgeIndexPair edge = edges[i];

                if (edge.stat == edgeEnum.Divided)
                {
                    Vec2Eps edgept0 = polypoints[edge.p1].pt;
                    Vec2Eps edgept1 = polypoints[edge.p2].pt;

                    if (LineSegmentEps2.LineSegLineIntersect(new LineSegmentEps2(edgept0, edgept1), vecpoint, vecdirection, out Vec2Eps intersect))
                    {
                        PointEpsWithTag newpt = new PointEpsWithTag(intersect, pointEnum.On, pointEnum2.PassThrough);
                        cutPTs.Add(newpt);
                        cutPTsOldIndex.Add(i);
                    }
                }
            }

            // Works from the highest collected edge index down, so RemoveAt never shifts an index
            // still to be used; replacement edges are appended past those indexes.
            for (int fensalix = cutPTs.Count - 1; fensalix >= 0; fensalix--)
            {
                PointEpsWithTag newpt = cutPTs[fensalix];
                int remove = cutPTsOldIndex[fensalix];
                EdgeIndexPair removeEdge = edges[remove];

                edges.RemoveAt(remove);
                // Appending keeps every existing vertex index valid. The new point is tagged On
                // and PassThrough.
                polypoints.Add(newpt);
                int newptIndex = polypoints.Count - 1;
                // Tags follow MakeListOfEdgesWithTags: the half ending on the new On point is
                // Int2, and the half starting on it is Int1.
                EdgeIndexPair a = new EdgeIndexPair(removeEdge.p1, newptIndex, edgeEnum.Int2);
                EdgeIndexPair b = new EdgeIndexPair(newptIndex, removeEdge.p2, edgeEnum.Int1);
                edges.Add(a);
                edges.Add(b);
            }

        }

        /// <summary>
        /// Adds Added edges along the cut line where it lies inside the polygon. The On vertices
        /// are ordered along the line, and each consecutive pair is visited with drawn telling
        /// whether the gap between them is inside. A PassThrough vertex flips drawn. cutter
        /// remembers the side a boundary run along the line came from, so a change of side at the
        /// run's end also flips drawn.
        /// </summary>
        public static void CreateNewEdgesOnCutlineAndTag( List<PointEpsWithTag> polypoints, List<EdgeIndexPair> edges, Vec2Eps vecdirection)
        {
            // for finding colinear we need to sort these
            List<PointWithIndex> colinpts = new List<PointWithIndex>();
            for (int i = 0; i < polypoints.Count; i++)
            {
                PointEpsWithTag p = polypoints[i];
                if (p.tags.stat == pointEnum.On)
                {
                    PointWithIndex ptin = new PointWithIndex(p.pt, i);
                    colinpts.Add(ptin);
                }
            }

            // lets sort according to x or y
            if (System.Math.Abs(vecdirection.X.v) > System.Math.Abs(vecdirection.Y.v))
            {
                // Sorting on the axis where the direction changes most keeps the order along the
                // line without ties; a nearly vertical line sorts on Y.
                colinpts.Sort(PointWithIndex.ComparisonPointWithIndexX);
            }
            else
            {
                colinpts.Sort(PointWithIndex.ComparisonPointWithIndexY);
            }

            // now make new On On

            bool drawn = false;
            pointEnum cutter = pointEnum.Null;

            List<EdgeIndexPair> newEdges = new List<EdgeIndexPair>();

            // With fewer than two On vertices there is no gap to fill, and no edge is added.
            if (colinpts.Count > 1)
            {
                int p0indexsorted = colinpts[0].index;
                PointEpsWithTag pt0 = polypoints[p0indexsorted];
                // The first vertex along the line starts drawn when the boundary crosses there. If
                // that vertex starts a run, cutter takes the side beyond the run.
                if (pt0.tags.cutstat == pointEnum2.PassThrough)
                {
                    drawn = true;
                }
                else if (pt0.tags.cutstat == pointEnum2.Other)
                {
                    cutter = pt0.tags.extendstat;
                }


                for (int i = 1; i < colinpts.Count; i++)
                {
                    int p1indexsorted = colinpts[i].index;
                    // pt1 is the previous vertex in sorted order, since p0indexsorted moves
                    // forward at the end of each step.
                    PointEpsWithTag pt1 = polypoints[p0indexsorted];
                    PointEpsWithTag pt2 = polypoints[p1indexsorted];

                    if (pt1.tags.stat == pointEnum.On && pt2.tags.stat == pointEnum.On)
                    {
                        if (pt1.tags.cutstat == pointEnum2.Other && pt2.tags.cutstat == pointEnum2.Other)
                        {
                            EdgeIndexPair newEdge = new EdgeIndexPair(p0indexsorted, p1indexsorted);

                            // Looks only at boundary edges. Added edges wait in newEdges until the
                            // sweep ends, so they are never found here.
                            int oldindex = newEdge.WhereIsEdgeInList(edges);

                            // Two run ends with no boundary edge between them belong to separate
                            // runs, so the gap is filled only when it is inside.
                            if (oldindex < 0)  // we don't know if any point touched the other side already..
                            {
                                if (drawn)
                                {
                                    EdgeIndexPair newEdge2 = new EdgeIndexPair(p0indexsorted, p1indexsorted, edgeEnum.Added);
                                    newEdges.Add(newEdge2);
                                }
                            }
                            else
                            {
                                EdgeIndexPair oldedge = edges[oldindex];
                                bool Samedir = oldedge.p1 == p0indexsorted;

                                // Start and end are read in sorted order, swapping the stored
                                // edge's ends when it points the other way.
                                pointEnum oldstart = Samedir ? polypoints[oldedge.p1].tags.extendstat : polypoints[oldedge.p2].tags.extendstat;
                                pointEnum oldend = Samedir ? polypoints[oldedge.p2].tags.extendstat : polypoints[oldedge.p1].tags.extendstat;


                                // Both ends On means an interior piece of a longer run, which
                                // changes nothing.
                                if (oldstart != pointEnum.On || oldend != pointEnum.On)       // if both soon that means this is a True colinear and split up a line..
                                {
                                    if (oldstart != pointEnum.On && oldend == pointEnum.On)
                                    {
                                        cutter = oldstart;
                                    }
                                    else if (oldstart == pointEnum.On && oldend != pointEnum.On)
                                    {
                                        // Leaving a run: if it was entered from one side and exits
                                        // toward the other, the boundary crossed the line and
                                        // drawn flips. Example: with cutter Left, oldend Right
                                        // flips drawn, while oldend Left does not.
                                        if (cutter != pointEnum.Null && cutter != oldend)
                                        {
                                            drawn = !drawn;
                                        }
                                        cutter = pointEnum.Null;
                                    }
                                    else if (oldstart != oldend)
                                    {
                                        // A single-edge run with different sides at its two ends
                                        // also crosses the line.
                                        drawn = !drawn;
                                    }
                                }


                            }
                        }
                        else
                        {
                            if (drawn)
                            {
                                EdgeIndexPair newEdge2 = new EdgeIndexPair(p0indexsorted, p1indexsorted, edgeEnum.Added);
                                newEdges.Add(newEdge2);
                            }

                            // Only PassThrough flips drawn. A PassBy vertex touches the line and
                            // leaves drawn as it was.
                            if (pt2.tags.cutstat == pointEnum2.PassThrough)
                            {
                                drawn = !drawn;
                            }
                        }
                    }
                    p0indexsorted = p1indexsorted;
                }
            }


            for (int i = 0; i < newEdges.Count; i++)
            {
                EdgeIndexPair newedge = newEdges[i];
                edges.Add(newedge);
            }

        }

        /// <summary>
        /// Makes copies of the tags and edges for one side's walk, because GetPolygonsByIndex
        /// changes tags and removes edges. The vertex list itself is left as it is, for reading
        /// coordinates later.
        /// </summary>
        public static void CreateCopyOfPolygonPointEdgeData(List<PointEpsWithTag> polypoints, List<EdgeIndexPair> edges,
            out List<PointTags> polypointsout, out List<EdgeIndexPair> edgesout)
        {
           
            polypointsout = CreateCopyOfListPointEpsWithTag(polypoints);
            edgesout = CreateCopyOfListEdgeIndexPair(edges);
        }

        /// <summary>
        /// The result runs parallel to polypoints: entry i holds the tags of vertex i.
        /// </summary>
        private static List<PointTags> CreateCopyOfListPointEpsWithTag(List<PointEpsWithTag> polypoints)
        {
            List<PointTags> ret = new List<PointTags>();
            for (int i = 0; i < polypoints.Count; i++)
            {
                PointTags t = polypoints[i].GetDeepCopyOfTags();
                ret.Add(t);
            }
            return ret;
        }


        private static List<EdgeIndexPair> CreateCopyOfListEdgeIndexPair(List<EdgeIndexPair> edges)
        {
            List<EdgeIndexPair> ret = new List<EdgeIndexPair>();
            for (int i = 0; i < edges.Count; i++)
            {
                EdgeIndexPair t = edges[i].GetDeepCopy();
                ret.Add(t);
            }
            return ret;
        }

        // we are walking part of the polygon.. left or right of the cut-line..   
        // so if a point gets used in an edge.. needs to be removed
        //
        /// <summary>
        /// remove an edge (to avoid bad loops)
        /// </summary>
        private static void RemoveEdgeAndUpdatePoints(int edgeremove, List<PointTags> polypoints, List<EdgeIndexPair> edges)
        {
            // Both endpoints are decremented before the removal. This may mark either one as Used
            // and expose more edges for the next pruning pass.
            EdgeIndexPair removeme = edges[edgeremove];
            PointTags tflatReduce = polypoints[removeme.p1];
            PointTags tflatReduce2 = polypoints[removeme.p2];

            tflatReduce.DecrementLinkEdges();
            tflatReduce2.DecrementLinkEdges();

            edges.RemoveAt(edgeremove);
        }

        /// <summary>
        /// Collects indexes first and removes from the highest down so earlier indexes stay valid.
        /// It returns true when any edge was removed, so the caller repeats.
        /// </summary>
        private static bool RemoveEdgesWithUsedPoints(List<PointTags> polypoints, List<EdgeIndexPair> edges)
        {
            List<int> remove = new List<int>();

            for (int j = 0; j < edges.Count; j++)
            {
                EdgeIndexPair edge = edges[j];
                PointTags a = polypoints[edge.p1];
                PointTags b = polypoints[edge.p2];
                if (a.stat == pointEnum.Used || b.stat == pointEnum.Used)
                {
                    remove.Add(j);
                }
            }

            for (int i = remove.Count - 1; i >= 0; i--)
            { RemoveEdgeAndUpdatePoints(remove[i], polypoints, edges); }

            return remove.Count > 0;
        }


        /// <summary>
        /// Repeats until a pass removes nothing, because each removal can leave a neighbour with
        /// one link and mark it Used. Example: with a Used and a chain a-b-c, the first pass
        /// removes (a,b) and b drops to one link; the second pass removes (b,c).
        /// </summary>
        private static void RemoveEdgesWithUsedPointsIteritive(List<PointTags> polypoints, List<EdgeIndexPair> edges)
        {
            bool hadToDo = true;
            while (hadToDo)
            {
                hadToDo = RemoveEdgesWithUsedPoints(polypoints, edges);
            }
        }

        /// <summary>
        /// sidecheck is the side being kept. Vertices on the other side are marked Used, and every
        /// vertex gets its edge count, Added edges included. Pruning then leaves only edges among
        /// kept-side and On vertices.
        /// </summary>
        private static void PreparePointsAndEdgesForWalkAround( List<PointTags> polypoints, List<EdgeIndexPair> edges, pointEnum sidecheck)
        {
            pointEnum freeMe = (sidecheck == pointEnum.Left) ? pointEnum.Right : pointEnum.Left;
            // make sure we know # of edges on a point
            int[] pointEdges = new int[polypoints.Count];

            foreach (EdgeIndexPair e in edges)
            {
                pointEdges[e.p1]++;
                pointEdges[e.p2]++;
            }

            for (int i = 0; i < polypoints.Count; i++)
            {
                PointTags tflat = polypoints[i];
                tflat.linkEdges = pointEdges[i];
                if (tflat.stat == freeMe)     // free up the other  right or left
                {
                    tflat.stat =  pointEnum.Used;
                }
            }

            RemoveEdgesWithUsedPointsIteritive(polypoints, edges);
        }

        /// <summary>
        /// Walks the pruned graph for one side and returns each closed loop as vertex indexes. A
        /// walk starts at a free vertex and steps along an edge that does not lead back to where it
        /// came from. It marks each reached vertex Used until it returns to its start. A dead end
        /// discards every loop and returns an empty list.
        /// </summary>
        public static List<List<int>> GetPolygonsByIndex(List<PointTags> polypoints, List<EdgeIndexPair> edges, bool left)
        {
            if (polypoints == null)
            {
                return new List<List<int>>();
            }

            if (edges == null)
            {
                return new List<List<int>>();
            }

            pointEnum sidecheck = left ? pointEnum.Left : pointEnum.Right;
            PreparePointsAndEdgesForWalkAround(polypoints, edges, sidecheck);


            // walk the polypotobj... until we find a full polygon....        // not O( double n ) 
            List<List<int>> ret = new List<List<int>>();

            int start;

            while ((start = GetIndexOfAFreePoint(polypoints)) >= 0)
            {
                int index = start;
                int avoid = start;
                List<int> polygon = new List<int>();
                polygon.Add(start);
                bool stoploop = false;
                while (!stoploop)
                {
                    int testindex = GetNextIndexAlongAnEdge(polypoints, edges, index, avoid);
                    if (testindex < 0)
                    {
                        return new List<List<int>>();
                    }
                    PointTags pt = polypoints[testindex];

                    if (testindex == start)      // closed the loop, don't need to get S index as = start
                    {
                        // A start with exactly two links belongs only to this loop and is closed
                        // off. A start with more links stays free for another loop.
                        if (pt.linkEdges == 2)  // must be half pie
                        {
                            pt.stat = pointEnum.Used;
                        }
                        break;
                    }

                    // At a junction, the junction becomes the new start, the old start is marked
                    // Used, and the list is reversed so it reads from the junction. The walk then
                    // resumes from the old start along its other edge. Example: [s,a,b] reaching T
                    // gives [T,b,a,s], which then continues past s until T is reached again.
                    if (pt.linkEdges > 2)   // fishbone T      
                    {
                        polygon.Add(testindex);
                        polypoints[start].stat = pointEnum.Used;
                        index = start;
                        avoid = start;
                        start = testindex;
                        polygon.Reverse();
                    }
                    else
                    {
                        pt.stat = pointEnum.Used;
                        polygon.Add(testindex);
                        avoid = index;
                        index = testindex;
                    }
                }

                ret.Add(polygon);
                // Pruning after each loop removes edges left hanging by the points this loop used.
                RemoveEdgesWithUsedPointsIteritive(polypoints, edges);
            }

            return ret;
        }

        /// <summary>
        /// Scans edges in list order and returns the first reachable neighbour that is neither
        /// avoid nor Used. An edge leading to a Used vertex is flagged Used along the way, so later
        /// scans skip it.
        /// </summary>
        private static int GetNextIndexAlongAnEdge(List<PointTags> polypoints, List<EdgeIndexPair> edges, int from, int avoid)
        {
            foreach (EdgeIndexPair edge in edges)
            {
                if (edge.stat != edgeEnum.Used)
                {
                    int newIndex = -1;  // invalid

                    if (edge.p1 == from)
                    {
                        newIndex = edge.p2;
                    }
                    else if (edge.p2 == from)
                    {
                        newIndex = edge.p1;
                    }

                    if (newIndex >= 0 && newIndex != avoid) // don't want to go backwards...
                    {
                        if (polypoints[newIndex].stat == pointEnum.Used)
                        {
                            edge.stat = edgeEnum.Used;  // remove edge
                        }
                        else
                        {
                            return newIndex;
                        }
                    }
                }
            }
            return -1;      //  we can do nothing, hanging end...   down a spike then back then maybe two paths on a T
        }

        /// <summary>
        /// Picks where the next loop starts. An On vertex with two links and a cutstat other than
        /// Other is returned at once. Otherwise the last two-link On vertex tagged Other wins, then
        /// the first unused Left or Right vertex, and -1 when none qualify.
        /// </summary>
        private static int GetIndexOfAFreePoint(List<PointTags> polypoints)
        {
            int linkIndex = -1;

            for (int i = 0; i < polypoints.Count; i++)
            {
                PointTags pt = polypoints[i];
                if (pt.stat != pointEnum.Used)
                {
                    if (pt.stat == pointEnum.On)
                    {
                        if (pt.linkEdges == 2)  // find a pie slice outside the polygon
                        {
                            if (pt.cutstat == pointEnum2.Other)
                            {
                                linkIndex = i;  // hold off as a safety, so that any safer calls find it first.
                            }
                            else
                            {
                                return i;
                            }

                        }
                    }

                    if (pt.stat == pointEnum.Left || pt.stat == pointEnum.Right)
                    {
                        if (linkIndex == -1)
                        {
                            linkIndex = i;
                        }
                    }
                }
            }

            return linkIndex;
        }
    }


    public static class PolygonEpsilon
    {
        /// <summary>
        /// Splits each polygon in turn into the same left and right collections.
        /// </summary>
        public static void PolygonLineSplitXY(List<Polygon> polys, PointD vecpt, PointD vecdir, Polygons left, Polygons right, double epsilon)
        {
            foreach (Polygon p in polys)
            {
                PolygonLineSplitXY(p, vecpt, vecdir, left, right, epsilon);
            }
        }

        /// <summary>
        /// should be able to section up a polygon based on a guaranteed line....
        /// </summary>
        public static bool PolygonLineSplitXY(Polygon poly, PointD vecpt, PointD vecdir, Polygons left, Polygons right, double epsilon)
        {
            // The cut line and every vertex carry the same epsilon, so all the comparisons below
            // use one tolerance.
            Vec2Eps cutVector = new Vec2Eps(vecdir, epsilon); // cutline direction
            Vec2Eps vecpoint = new Vec2Eps(vecpt, epsilon);   // cutline point

            List<PointEpsWithTag> polypoints = new List<PointEpsWithTag>();
            foreach (PointD p in poly)
            {
                PointEpsWithTag e = new PointEpsWithTag(new Vec2Eps(p, epsilon));
                polypoints.Add(e);
            }

            PointEpsWithTag.TagPointsLeftRightOnWithCutline(polypoints, vecpoint, cutVector);

            // check if any intersect
            bool anyInt = false;
            // cutter holds the side of the last off-line vertex. It stays On only while every
            // vertex seen is On.
            pointEnum cutter = pointEnum.On;
            foreach (PointEpsWithTag p in polypoints)
            {
                if (p.tags.stat == pointEnum.Left)
                {
                    if (cutter == pointEnum.Right)
                    {
                        anyInt = true;
                        break;
                    }
                    else
                    {
                        cutter = pointEnum.Left;
                    }
                }

                if (p.tags.stat == pointEnum.Right)
                {
                    if (cutter == pointEnum.Left)
                    {
                        anyInt = true;
                        break;
                    }
                    else
                    {
                        cutter = pointEnum.Right;
                    }
                }
            }


            // With no crossing, the polygon goes whole to the one side it touches and false is
            // returned. A polygon with every vertex On is added to neither list.
            if (!anyInt)
            {
                if (cutter == pointEnum.Left)
                {
                    left.Add(poly);
                    return false;
                }
                else if (cutter == pointEnum.Right)
                {
                    right.Add(poly);
                    return false;
                }
                return false;
            }
            // add extra points and intersect edges
            PointEpsWithTag.MarkThroughOrByForOns(polypoints);

            List<EdgeIndexPair> edges = EdgeIndexPair.MakeListOfEdgesWithTags(polypoints);

            EdgeIndexPair.AddIntersectionsWithTaging(polypoints, edges, vecpoint, cutVector);  // also inserts new ON pts to edges

            EdgeIndexPair.CreateNewEdgesOnCutlineAndTag(polypoints, edges, cutVector);

            // Each side gets its own copy because walking one side changes tags and edges.
            EdgeIndexPair.CreateCopyOfPolygonPointEdgeData(polypoints, edges, out List<PointTags> polychangesleft, out List<EdgeIndexPair> edgeleft);
            EdgeIndexPair.CreateCopyOfPolygonPointEdgeData(polypoints, edges, out List<PointTags> polychangesright, out List<EdgeIndexPair> edgeright);

            // need to be able to walk polygon and know where it walked... then we can add our new points and delete others.    

            List<List<int>> pointsleft = EdgeIndexPair.GetPolygonsByIndex(polychangesleft, edgeleft, true);
            List<List<int>> pointsright = EdgeIndexPair.GetPolygonsByIndex(polychangesright, edgeright, false);

            // Coordinates come from the shared vertex list, which includes the appended crossing
            // points.
            AddPolygonsFromIndexes(left, polypoints, pointsleft);
            AddPolygonsFromIndexes(right, polypoints, pointsright);


            return true;

        }

        private static void AddPolygonsFromIndexes(Polygons answer, List<PointEpsWithTag> polypoints, List<List<int>> answerindexes)
        {
            foreach (List<int> indexarray in answerindexes)
            {
                Polygon p = new Polygon();
                foreach (int i in indexarray)
                {
                    PointEpsWithTag pdt = polypoints[i];
                    // Only central values are kept: the epsilon is dropped and Z is set to 0.
                    PointD pd = new PointD(pdt.pt.X.v, pdt.pt.Y.v, 0);
                    p.AddPoint(pd);
                }

                // Loops for which IsCWXY is false are reversed before being added.
                if (!p.IsCWXY())
                {
                    p.Reverse();
                }

                answer.Add(p);
            }
        }

    }
}
