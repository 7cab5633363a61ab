/*
 * Builds a graph over exterior surfaces and walks paths through it. Each Node wraps one surface
 * with its height range, 2D footprint segment, 3D polygons and area, and keeps its outgoing Edges
 * in three dictionaries, one per end slot, keyed by destination node index. Edges pair with a Twin
 * running the other way; consistency checks compare indices, end slots and transforms between
 * twins, and DeleteBadEdgesMarkForUnfold drops inconsistent edges while marking the rest
 * UnfoldSafe or not. Nodes can form stacks whose geometry and area are summed recursively.
 * CompositePath records a walk split into branches, and GraphPath evaluates a node list as a
 * possible closed cycle, deriving flags, a bounding rectangle, a 2D polygon and per-node outside
 * normals.
 */
using Sketch.Sys;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Sketch.Busi
{
    [Serializable]
    public partial class GraphExteriorSurface
    {
        /// <summary>
        /// A graph vertex built from one ExteriorSurface. Its Index is the key other nodes use for
        /// it in their Neighbors dictionaries and the value compared wherever node identity is
        /// checked, so two nodes sharing an Index are treated as the same node.
        /// </summary>
        public class Node : IDumpableObject
        {
            //************************************************START OF INNER CLASS NODE************************************************
            public Node(ExteriorSurface surf, Int32 i, GraphExteriorSurface ges)
            {
                GES = ges;
                Index = i;
                Surface = surf;
                // With a null surface only GES and Index are set; the geometry fields stay null
                // and Area3d stays 0.0, so only surface-backed nodes can be used where geometry is
                // read.
                if (Surface != null)
                {
                    Maxheight = Surface.GetMaxHeight();
                    Minheight = Surface.GetMinHeight();
                    Geometry2d = Surface.Get2DSegment();
                    Geometry3d = new Polygons();
                    MaterialShapes = new List<MaterialShape>();
                    // The material shapes' polygons become the 3D geometry, one polygon per shape,
                    // and the same shapes are kept in MaterialShapes in the same order.
                    IEnumerable<MaterialShape> msshapes = Surface.GetMaterialShapesOnMe();
                    Boolean added = false;
                    foreach (MaterialShape ms in msshapes)
                    {
                        Geometry3d.Add(ms.Poly);
                        MaterialShapes.Add(ms);
                        added = true;
                    }
                    // A surface with no material shapes still gets one polygon, its merged polygon
                    // copy, so Geometry3d is never empty for a surface-backed node; MaterialShapes
                    // stays empty in that case.
                    if (!added)
                    {
                        Geometry3d.Add(Surface.GetMergedPolyCopy());
                    }
                    Normal3d = surf.GetFaceNormal();
                    // Area3d is the sum of the polygon areas; for example shapes of area 3.0 and
                    // 5.0 give 8.0. It is fixed here and does not follow later changes to
                    // Geometry3d.
                    Double tempArea = 0.0;
                    foreach (Polygon p in Geometry3d)
                    {
                        tempArea += p.Area();
                    }
                    Area3d = tempArea;
                }
            }

            /// <summary>
            /// Counts entries across all three end slots, so an edge to the same destination stored
            /// in two slots counts twice.
            /// </summary>
            public Int32 HowManyEdges()
            {
                Int32 result = 0;
                for (Int32 i = 0; i < Neighbors.Count; i++)
                {
                    Dictionary<Int32, Edge> dict = Neighbors[i];
                    result += dict.Count;
                }
                return result;
            }

            /// <summary>
            /// Counts stored entries that IndexProblem rejects, checked slot by slot with the slot
            /// number passed as the type.
            /// </summary>
            public Int32 HowManyEdgeProblems()
            {
                Int32 result = 0;
                for (Int32 i = 0; i < Neighbors.Count; i++)
                {
                    foreach (KeyValuePair<Int32, Edge> kvp in Neighbors[i])
                    {
                        if (IndexProblem(i, kvp.Key, kvp.Value))
                        {
                            result++;
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// An entry is consistent only when its edge is not null, starts at this node, sits in
            /// the slot equal to its EndFrom and is keyed by its destination index. For example an
            /// edge from node 4 to node 9 with EndFrom 1 must be stored in node 4's Neighbors[1]
            /// under key 9; any other placement returns true.
            /// </summary>
            public Boolean IndexProblem(Int32 type, Int32 key, Edge edge)
            {
                if (edge == null) return true;
                if (edge.From.Index != this.Index) return true;
                if (edge.EndFrom != type) return true;
                if (key != edge.To.Index) return true;
                return false;
            }

            /// <summary>
            /// Sums, over every stored edge, whether it carries both per-end transforms; each such
            /// edge adds 1.
            /// </summary>
            public Int32 HowManyTConnectionDoubleTransforms()
            {
                Int32 result = 0;
                foreach (Dictionary<Int32, Edge> dict in Neighbors)
                {
                    foreach (KeyValuePair<Int32, Edge> kvp in dict)
                    {
                        result += kvp.Value.HowManyTConnectionDoubleTransforms();
                    }
                }
                return result;
            }

            /// <summary>
            /// Sums Edge.HowManyTwinProblems over every stored edge, so a node with three edges
            /// reports between 0 and 3.
            /// </summary>
            public Int32 HowManyTwinProblems()
            {
                Int32 result = 0;
                foreach (Dictionary<Int32, Edge> dict in Neighbors)
                {
                    foreach (KeyValuePair<Int32, Edge> kvp in dict)
                    {
                        result += kvp.Value.HowManyTwinProblems();
                    }
                }
                return result;
            }

            /// <summary>
            /// The slot is chosen by EndFrom, so EndFrom must be 0, 1 or 2 or the list indexer
            /// throws. A null edge or one starting at another node is refused and counted; a second
            /// edge to the same destination in the same slot is refused and counted, keeping the
            /// first, though the same destination may still appear in a different slot.
            /// </summary>
            public Boolean AddEdge(Edge toadd)
            {
                if ((toadd == null) || (toadd.From.Index != this.Index))
                {
                    AddEdgeFailsBadFromIndex++;
                    return false;
                }
                Dictionary<Int32, Edge> dict = Neighbors[toadd.EndFrom];
                if (dict.ContainsKey(toadd.To.Index))
                {
                    EdgeInsertionDuplicateCount++;
                    return false;
                }
                dict[toadd.To.Index] = toadd;
                return true;
            }

            /// <summary>
            /// Removal goes by slot and destination index only, so whatever edge is stored under
            /// that key is removed even if it is a different instance.
            /// </summary>
            public void RemoveEdge(Edge toRemove)
            {
                if (toRemove == null) return;
                Neighbors[toRemove.EndFrom].Remove(toRemove.To.Index);
            }

            public readonly GraphExteriorSurface GES;

            public readonly Int32 Index;

            public readonly ExteriorSurface Surface;

            public readonly Double Maxheight;

            public readonly Double Minheight;

            public readonly LineSeg Geometry2d;

            public readonly Polygons Geometry3d;
            public readonly List<MaterialShape> MaterialShapes;   //  This duplicates Geometry3d and would need to be changed if we use non-planar exterior polygons

            public readonly PointD Normal3d;

            public readonly Double Area3d;

            public Boolean Flag;   //  General purpose flag

            /// <summary>
            /// GetCycleGroup treats the node as a dead end only when both DeadEnd and InsideCycle
            /// are set; the edge comparers read DeadEnd alone, treating null as -1.
            /// </summary>
            public Int32? DeadEnd;

            public Int32? InsideCycle;

            public Boolean Visited;

            public Boolean Exclude;

            public Boolean MainStructure;

            /// <summary>
            /// Counters of AddEdge refusals, kept per node for diagnostics; nothing here resets
            /// them.
            /// </summary>
            public Int32 AddEdgeFailsBadFromIndex { get; private set; }
            public Int32 EdgeInsertionDuplicateCount { get; private set; }

            /// <summary>
            /// Assumes exactly three slots. CompositePath.AddToLastSubPath uses this total to
            /// decide where a new branch begins.
            /// </summary>
            public Int32 NeighborTotal
            {
                get
                {
                    return Neighbors[0].Count + Neighbors[1].Count + Neighbors[2].Count;
                }
            }

            public Boolean DoesEdgeExistTo(Node to)
            {
                Edge result = GetEdgeTo(to);
                return result != null;
            }

            /// <summary>
            /// Slots are searched in order 0, 1, 2 and the first match is returned, so when a
            /// destination appears in several slots the END_0 edge wins over END_1 and NO_END. A
            /// null target gives null.
            /// </summary>
            public Edge GetEdgeTo(Node to)
            {
                if (to == null) return null;
                for (Int32 i = 0; i < Neighbors.Count; i++)
                {
                    Edge result;
                    if (Neighbors[i].TryGetValue(to.Index, out result))
                    {
                        return result;
                    }
                }
                return null;
            }

            /// <summary>
            /// Indexed by END_0, END_1 and NO_END; each dictionary maps the destination node's
            /// Index to the edge going there from this node.
            /// </summary>
            public List<Dictionary<Int32, Edge>> Neighbors = new List<Dictionary<Int32, Edge>>()
            {
                new Dictionary<Int32, Edge>(),
                new Dictionary<Int32, Edge>(),
                new Dictionary<Int32, Edge>()
            };

            /// <summary>
            /// These values index Neighbors and are the values EndFrom and EndTo take on edges.
            /// </summary>
            public const Int32 END_0 = 0;

            public const Int32 END_1 = 1;

            public const Int32 NO_END = 2;

            /// <summary>
            /// Works in two phases because removing from a dictionary while enumerating it throws.
            /// The first phase records keys of bad edges per slot, detaching each one's Twin, and
            /// recomputes UnfoldSafe on every edge that stays; the second removes the recorded
            /// keys. The return value counts only removals that actually happened.
            /// </summary>
            public Int32 DeleteBadEdgesMarkForUnfold()
            {
                Int32 result = 0;
                List<List<Int32>> delete = new List<List<Int32>>();
                for (Int32 i = 0; i < Neighbors.Count; i++)
                {
                    List<Int32> goes = new List<Int32>();
                    delete.Add(goes);
                    foreach (KeyValuePair<Int32, Edge> kvp2 in Neighbors[i])
                    {
                        if (IsBadEdge(i, kvp2.Key, kvp2.Value))
                        {
                            // Only this edge's Twin reference is cleared here; nothing is done to
                            // the twin itself.
                            PrepareForDelete(kvp2.Value);
                            goes.Add(kvp2.Key);
                        }
                        else
                        {
                            Edge edge = kvp2.Value;
                            edge.UnfoldSafe = IsUnfoldWorthy(i, kvp2.Key, edge);
                        }
                    }
                }
                for (Int32 i = 0; i < delete.Count; i++)
                {
                    List<Int32> removers = delete[i];
                    foreach (Int32 ijj in removers)
                    {
                        if (Neighbors[i].Remove(ijj)) result++;   //  The 2nd phase may have gotten rid of this already.
                    }
                }
                return result;
            }

            /// <summary>
            /// A null edge, an entry misplaced in the dictionaries, or an inconsistent twin pairing
            /// each make the edge bad.
            /// </summary>
            private Boolean IsBadEdge(Int32 type, Int32 key, Edge edge)
            {
                if (edge == null) return true;
                if (IndexProblem(type, key, edge)) return true;
                if (edge.IsBadEdge()) return true;
                return false;
            }

            /// <summary>
            /// The decision depends only on the edge itself.
            /// </summary>
            private Boolean IsUnfoldWorthy(Int32 type, Int32 key, Edge edge)
            {
                return edge.IsUnfoldWorthy();
            }

            private static void PrepareForDelete(Edge edge)
            {
                if (edge == null) return;
                edge.Twin = null;
            }

            /// <summary>
            /// Yields lazily in slot order, so the Neighbors dictionaries must not be changed while
            /// the sequence is being enumerated.
            /// </summary>
            public IEnumerable<Edge> AllEdges
            {
                get
                {
                    for (Int32 i = 0; i < Neighbors.Count; i++)
                    {
                        foreach (KeyValuePair<Int32, Edge> kvp in Neighbors[i])
                        {
                            yield return kvp.Value;
                        }
                    }
                }
            }

            /// <summary>
            /// Yields the destination of each stored edge, so a node reached through two slots is
            /// returned twice.
            /// </summary>
            public IEnumerable<Node> AllNeighbors
            {
                get
                {
                    for (Int32 i = 0; i < Neighbors.Count; i++)
                    {
                        foreach (KeyValuePair<Int32, Edge> kvp in Neighbors[i])
                        {
                            yield return kvp.Value.To;
                        }
                    }
                }
            }

            /// <summary>
            /// The Edge constructor reads these to fix VerticalDistance, so their values at the
            /// moment an edge is created are the ones that count; nothing here fills them from
            /// Maxheight or Minheight.
            /// </summary>
            public Double MaxHeightStack;
            public Double MinHeightStack;

            /// <summary>
            /// Parent and children of a stack; the recursive members below walk StackChildren
            /// without tracking visited nodes, so the links must form a tree.
            /// </summary>
            public Node StackParent;
            public Dictionary<Int32, Node> StackChildren = new Dictionary<Int32, Node>();

            /// <summary>
            /// Pre-order walk: this node first, then each child's subtree in dictionary order.
            /// </summary>
            public IEnumerable<Node> MyChildrenAndI()
            {
                yield return this;
                foreach (KeyValuePair<Int32, Node> kvp in StackChildren)
                {
                    foreach (Node n in kvp.Value.MyChildrenAndI())
                    {
                        yield return n;
                    }
                }
            }

            /// <summary>
            /// Keys are cycle indices; GetLowestCycleIndex reads only the keys.
            /// </summary>
            public Dictionary<Int32, Int32> CycleSides = new Dictionary<Int32, Int32>();

            /// <summary>
            /// Keyed by GraphPath.Index and filled by PopulateCycleOutsideNormInNodes with this
            /// node's horizontal normal turned to face the cycle's outside.
            /// </summary>
            public Dictionary<Int32, PointD> CycleNormals = new Dictionary<Int32, PointD>();

            public Nullable<PointD> CameraNormal;

            /// <summary>
            /// Stacked nodes all report the normal of their root's first polygon; a node without
            /// polygons returns the origin point.
            /// </summary>
            public PointD GetGeometry3dNormal()
            {
                if (StackParent != null)
                {
                    return StackParent.GetGeometry3dNormal();
                }
                if (Geometry3d.Count == 0)
                {
                    return PointD.Origin;
                }
                return Geometry3d[0].GetSurfaceNormal();
            }

            /// <summary>
            /// Returns a new collection holding this node's polygons followed by every
            /// descendant's, in the same pre-order as MyChildrenAndI.
            /// </summary>
            public Polygons MyChildrenAndIGeometry3D()
            {
                Polygons result = new Polygons(Geometry3d);
                foreach (KeyValuePair<Int32, Node> kvp in StackChildren)
                {
                    Polygons kids = kvp.Value.MyChildrenAndIGeometry3D();
                    result.AddRange(kids);
                }
                return result;
            }

            /// <summary>
            /// Sums Area3d over the whole subtree; for example a root of 10 with a child of 4 that
            /// has a child of 1 gives 15.
            /// </summary>
            public Double MyChildrenAndIArea3D()
            {
                Double result = Area3d;
                foreach (KeyValuePair<Int32, Node> kvp in StackChildren)
                {
                    result += kvp.Value.MyChildrenAndIArea3D();
                }
                return result;
            }

            /// <summary>
            /// Returns Int32.MaxValue when CycleSides is empty, which makes nodes outside any cycle
            /// sort after cycle nodes in CompareByDeadEndThenCycleNumberThenEndToEndThenSize.
            /// </summary>
            public Int32 GetLowestCycleIndex()
            {
                Int32 lowest = Int32.MaxValue;
                foreach (KeyValuePair<Int32, Int32> kvp in CycleSides)
                {
                    if (kvp.Key < lowest)
                    {
                        lowest = kvp.Key;
                    }
                }
                return lowest;
            }

            /// <summary>
            /// Returns null without a graph or cycle data. A node with both DeadEnd and InsideCycle
            /// set is placed by the cycle it sits inside; otherwise it is placed by finding a cycle
            /// whose node list contains its Index. In both cases the first group found in
            /// dictionary enumeration order wins, and null means no group matched.
            /// </summary>
            public Nullable<Int32> GetCycleGroup()
            {
                if (GES == null) return null;
                if (GES.CyclesData == null) return null;
                if ((DeadEnd != null) && (InsideCycle != null))
                {
                    return GetCycleGroupAsDeadEnd();
                }
                else
                {
                    return GetCycleGroupAsCycle();
                }
            }

            private Nullable<Int32> GetCycleGroupAsDeadEnd()
            {
                Int32 inside = InsideCycle.Value;
                foreach (KeyValuePair<Int32, List<Int32>> kvp in GES.CyclesData.CycleGroups)
                {
                    List<Int32> cycles = kvp.Value;
                    if (cycles == null) continue;
                    foreach (Int32 c in cycles)
                    {
                        if (inside == c)
                        {
                            return (Nullable<Int32>)(kvp.Key);
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Cycle numbers stored in a group are used as indices into CyclesData.List, and
            /// membership is matched by node Index.
            /// </summary>
            private Nullable<Int32> GetCycleGroupAsCycle()
            {
                foreach (KeyValuePair<Int32, List<Int32>> kvp in GES.CyclesData.CycleGroups)
                {
                    List<Int32> cycles = kvp.Value;
                    if (cycles == null) continue;
                    foreach (Int32 cycle in cycles)
                    {
                        foreach (Node check in GES.CyclesData.List[cycle].NodeList)
                        {
                            if (check.Index == this.Index)
                            {
                                return (Nullable<Int32>)(kvp.Key);
                            }
                        }
                    }
                }
                return null;
            }

            //*************************************************************************  DEBUG  DEBUG  DEBUG

            public String DumpPoints()
            {
                return Geometry3d.DumpPoints();
            }

            /// <summary>
            /// For example node 3 with edges to 5 and 7 and no stack parent prints "3, EdgesTo {5
            /// 7}, Stack Children {}".
            /// </summary>
            public override String ToString()
            {
                return Index.ToString() + ", " + GetNeighborString() + ", " + GetStackString();
            }

            /// <summary>
            /// Lists destination keys from all three slots in slot order, separated by single
            /// spaces.
            /// </summary>
            private String GetNeighborString()
            {
                String result = "EdgesTo {";
                Boolean first = true;
                foreach (Dictionary<Int32, Edge> dict in Neighbors)
                {
                    foreach (KeyValuePair<Int32, Edge> kvp in dict)
                    {
                        if (first)
                        {
                            result += kvp.Key.ToString();
                        }
                        else
                        {
                            result += " " + kvp.Key.ToString();
                        }
                        first = false;
                    }
                }
                return result + "}";
            }

            private String GetStackString()
            {
                String result;
                if (StackParent != null)
                {
                    result = "Stack Parent: " + StackParent.Index.ToString() + ", Stack Children {";
                }
                else
                {
                    result = "Stack Children {";
                }
                Boolean first = true;
                foreach (KeyValuePair<Int32, Node> kvp in StackChildren)
                {
                    if (first)
                    {
                        result += kvp.Key.ToString();
                    }
                    else
                    {
                        result += " " + kvp.Key.ToString();
                    }
                    first = false;
                }
                return result + "}";
            }

            //**************************************************************END OF INNER CLASS NODE***************************
        }

        //********************************************START OF INNER CLASS EDGE***********************
        public class Edge : IDumpableObject
        {
            /// <summary>
            /// VerticalDistance is computed once here from the nodes' stack heights; EndFrom and
            /// EndTo start at END_0 until set, which decides the slot Node.AddEdge will use.
            /// </summary>
            public Edge(Node from, Node to)
            {
                From = from;
                To = to;
                VerticalDistance = GetVerticalDistance(From, To);
            }

            public readonly Node From;

            public readonly Node To;

            /// <summary>
            /// Gap between the two nodes' stack height ranges, 0.0 when they overlap or touch, and
            /// -1.0 when either node is null.
            /// </summary>
            public readonly Double VerticalDistance;

            /// <summary>
            /// Slot of this edge in From's Neighbors. EndTo must equal the twin's EndFrom for
            /// HowManyTwinProblems to accept the pair.
            /// </summary>
            public Int32 EndFrom;

            public Int32 EndTo;

            public Boolean Flag;

            /// <summary>
            /// Write-only: sets this edge's Flag and copies the same value to the twin when one
            /// exists.
            /// </summary>
            public Boolean FlagBoth
            {
                set
                {
                    Flag = value;
                    if (Twin != null)
                    {
                        Twin.Flag = Flag;
                    }
                }
            }

            public Nullable<Int32> Corner;

            /// <summary>
            /// Write-only: sets Corner here and on the twin when one exists, including setting both
            /// to null.
            /// </summary>
            public Nullable<Int32> CornerBoth
            {
                set
                {
                    Corner = value;
                    if (Twin != null)
                    {
                        Twin.Corner = Corner;
                    }
                }
            }

            /// <summary>
            /// Null means the transform is absent; IsUnfoldWorthy and IsTwinUnfoldWorthy both
            /// depend on which of these three are present.
            /// </summary>
            public Mat4 TransformBtoA;

            public Mat4 TransformBtoAOnBEnd0;

            public Mat4 TransformBtoAOnBEnd1;

            /// <summary>
            /// GraphPath.GetPolygon2D uses this point, with Z dropped, as the polygon vertex
            /// contributed by this edge.
            /// </summary>
            public PointD SamplePoint;

            /// <summary>
            /// Recomputed by Node.DeleteBadEdgesMarkForUnfold for edges it keeps, and combined over
            /// every edge of a path by GraphPath.PathCreateEvaluation.
            /// </summary>
            public Boolean UnfoldSafe;

            /// <summary>
            /// Takes the graph from the first of From, To, the twin's From or the twin's To that
            /// has one, and null if none does.
            /// </summary>
            public GraphExteriorSurface GES
            {
                get
                {
                    if ((From != null) && (From.GES != null))
                    {
                        return From.GES;
                    }
                    if ((To != null) && (To.GES != null))
                    {
                        return To.GES;
                    }
                    if ((Twin != null) && (Twin.From != null) && (Twin.From.GES != null))
                    {
                        return Twin.From.GES;
                    }
                    if ((Twin != null) && (Twin.To != null) && (Twin.To.GES != null))
                    {
                        return Twin.To.GES;
                    }
                    return null;
                }
            }

            /// <summary>
            /// For example A stacked over 5..8 and B over 1..3 gives 5 − 3 = 2; ranges 1..4 and
            /// 3..6 overlap and give 0.0.
            /// </summary>
            private static Double GetVerticalDistance(Node A, Node B)
            {
                if ((A == null) || (B == null))
                {
                    return -1.0;
                }
                if (A.MinHeightStack > B.MaxHeightStack)
                {
                    return A.MinHeightStack - B.MaxHeightStack;
                }
                if (B.MinHeightStack > A.MaxHeightStack)
                {
                    return B.MinHeightStack - A.MaxHeightStack;
                }
                return 0.0;
            }

            /// <summary>
            /// Returns 1 only when both per-end transforms are present, so Node totals count edges
            /// in that state.
            /// </summary>
            public Int32 HowManyTConnectionDoubleTransforms()
            {
                if ((TransformBtoAOnBEnd0 == null) || (TransformBtoAOnBEnd1 == null))
                {
                    return 0;
                }
                return 1;
            }

            /// <summary>
            /// The twin must run back between the same two nodes with swapped ends. For example an
            /// edge 4→9 with EndFrom 1 and EndTo 0 needs a twin 9→4 with EndFrom 0 and EndTo 1; any
            /// mismatch, or no twin, returns 1.
            /// </summary>
            public Int32 HowManyTwinProblems()
            {
                if (Twin == null) return 1;
                if ((From.Index != Twin.To.Index) || (To.Index != Twin.From.Index)) return 1;
                if ((EndFrom != Twin.EndTo) || (EndTo != Twin.EndFrom)) return 1;
                return 0;
            }

            /// <summary>
            /// Requires a twin, which is dereferenced directly. Each of the three transforms must
            /// be present on both edges or absent on both, and wherever present the pair must be
            /// inverses by AreInverses; a transform absent on both sides counts as matching.
            /// </summary>
            public Boolean IsTwinUnfoldWorthy()
            {
                if ((TransformBtoA == null) ^ (Twin.TransformBtoA == null)) // one is null and the other is not
                {
                    return false;
                }
                if ((TransformBtoA != null) && (Twin.TransformBtoA != null))
                {
                    if (!AreInverses(TransformBtoA, Twin.TransformBtoA)) return false;
                }   // else they're both null, therefore inverses
                Mat4 OnEnd0 = TransformBtoAOnBEnd0;
                Mat4 OnEnd1 = TransformBtoAOnBEnd1;
                Mat4 OnEnd0Twin = Twin.TransformBtoAOnBEnd0;
                Mat4 OnEnd1Twin = Twin.TransformBtoAOnBEnd1;
                if ((OnEnd0 == null) ^ (OnEnd0Twin == null))  // one is null and the other is not
                {
                    return false;
                }
                if ((OnEnd1 == null) ^ (OnEnd1Twin == null))  // one is null and the other is not
                {
                    return false;
                }
                if (OnEnd0 != null)
                {
                    if (!AreInverses(OnEnd0, OnEnd0Twin)) return false;
                }   // else they're both null, therefore inverses
                if (OnEnd1 != null)
                {
                    if (!AreInverses(OnEnd1, OnEnd1Twin)) return false;
                }   // else they're both null, therefore inverses
                return true;
            }

            /// <summary>
            /// Only twin consistency is checked here; dictionary placement is checked by the owning
            /// Node.
            /// </summary>
            public Boolean IsBadEdge()
            {
                if (HowManyTwinProblems() > 0)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// An edge carrying both per-end transforms, or none of the three transforms, is not
            /// unfold-worthy. For example TransformBtoA alone gives true, while both per-end
            /// transforms give false even if TransformBtoA is also set.
            /// </summary>
            public Boolean IsUnfoldWorthy()
            {
                if (HowManyTConnectionDoubleTransforms() > 0)
                {
                    return false;
                }
                if ((TransformBtoA == null) && (TransformBtoAOnBEnd0 == null) && (TransformBtoAOnBEnd1 == null))
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Reverse edge of this one; cleared by Node.PrepareForDelete when this edge is
            /// dropped.
            /// </summary>
            public Edge Twin;

            //***********************************************************DEBUG DEBUG DEBUG

            public String DumpPoints()
            {
                if (From != null)
                {
                    return From.DumpPoints() + " " + (To == null ? "" : To.DumpPoints());
                }
                return "";
            }

            /// <summary>
            /// For example an edge from node 4 to node 9 marked UnfoldSafe prints "4 -&gt; 9  True
            /// Unfold".
            /// </summary>
            public override String ToString()
            {
                return From.Index.ToString() + " -> " + To.Index.ToString() + "  " + UnfoldSafe.ToString() + " Unfold";
            }

            /// <summary>
            /// Nulls sort last and edges with TransformBtoA come first; ties are broken by the
            /// destination's whole stack area, largest first. For example stack areas 15 and 8 put
            /// the 15 edge first. Areas are recomputed recursively on every comparison.
            /// </summary>
            public static Int32 CompareByEndToEndThenSize(Edge a, Edge b)
            {
                if (a == null) return 1;
                if (b == null) return -1;
                if ((a.TransformBtoA != null) && (b.TransformBtoA == null)) return -1;
                if ((a.TransformBtoA == null) && (b.TransformBtoA != null)) return 1;
                return b.To.MyChildrenAndIArea3D().CompareTo(a.To.MyChildrenAndIArea3D());   //  sort in reverse order of size
            }

            /// <summary>
            /// Dead-end numbers sort ascending with null treated as -1, so edges to non-dead-end
            /// nodes come first; then the TransformBtoA and area rules apply.
            /// </summary>
            public static Int32 CompareByDeadEndThenEndToEndThenSize(Edge a, Edge b)
            {
                if (a == null) return 1;
                if (b == null) return -1;
                Int32 myila = a.To.DeadEnd.HasValue ? a.To.DeadEnd.Value : -1;
                Int32 otheria = b.To.DeadEnd.HasValue ? b.To.DeadEnd.Value : -1;
                Int32 compareDeadEnds = myila.CompareTo(otheria);
                if (compareDeadEnds != 0) return compareDeadEnds;
                if ((a.TransformBtoA != null) && (b.TransformBtoA == null)) return -1;
                if ((a.TransformBtoA == null) && (b.TransformBtoA != null)) return 1;
                return b.To.MyChildrenAndIArea3D().CompareTo(a.To.MyChildrenAndIArea3D());   //  sort in reverse order of size
            }

            /// <summary>
            /// Here dead-end numbers sort descending, so higher DeadEnd values come first and null
            /// (-1) last; then the lowest cycle index ascending, which puts nodes outside any cycle
            /// (Int32.MaxValue) last, then the TransformBtoA and area rules.
            /// </summary>
            public static Int32 CompareByDeadEndThenCycleNumberThenEndToEndThenSize(Edge a, Edge b)
            {
                if (a == null) return 1;
                if (b == null) return -1;
                Int32 myila = a.To.DeadEnd.HasValue ? a.To.DeadEnd.Value : -1;
                Int32 otheria = b.To.DeadEnd.HasValue ? b.To.DeadEnd.Value : -1;
                Int32 compareDeadEnds = otheria.CompareTo(myila);
                if (compareDeadEnds != 0) return compareDeadEnds;
                Int32 myCycle = a.To.GetLowestCycleIndex();
                Int32 otherCycle = b.To.GetLowestCycleIndex();
                Int32 compareCycles = myCycle.CompareTo(otherCycle);
                if (compareCycles != 0) return compareCycles;
                if ((a.TransformBtoA != null) && (b.TransformBtoA == null)) return -1;
                if ((a.TransformBtoA == null) && (b.TransformBtoA != null)) return 1;
                return b.To.MyChildrenAndIArea3D().CompareTo(a.To.MyChildrenAndIArea3D());   //  sort in reverse order of size
            }
            //******************************************END OF INNER CLASS EDGE************************************
        }

        //********************************************START OF INNER CLASS COMPOSITE PATH***********************
        public class CompositePath
        {
            /// <summary>
            /// Takes the graph from the first node in the walk that has one, or null.
            /// </summary>
            public GraphExteriorSurface GES
            {
                get
                {
                    foreach (Node n in All)
                    {
                        if (n != null)
                        {
                            if (n.GES != null)
                            {
                                return n.GES;
                            }
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Returns a new list of All from the start of branch loopIndex to the end, which
            /// includes every later branch. A value of -1, as LoopIndex returns for no match, gives
            /// an empty list; any other value outside SubBegins throws.
            /// </summary>
            public List<Node> GetCompositePathStartingFromSubPath(Int32 loopIndex)
            {
                if (loopIndex == -1)
                {
                    return new List<Node>();
                }
                Int32 offset = SubBegins[loopIndex];
                List<Node> result = new List<Node>();
                for (Int32 i = offset; i < All.Count; i++)
                {
                    result.Add(All[i]);
                }
                return result;
            }

            /// <summary>
            /// Finds the branch whose first node has the same Index as the given node, matching by
            /// Index rather than by reference; -1 when none or for a null node.
            /// </summary>
            public Int32 LoopIndex(Node thenode)
            {
                if (thenode == null) return -1;
                for (Int32 i = 0; i < SubBegins.Count; i++)
                {
                    Int32 loopBegin = SubBegins[i];
                    Int32 index = All[loopBegin].Index;
                    if (thenode.Index == index)
                    {
                        return i;
                    }
                }
                return -1;
            }

            public void AddNewSubPathWithNode(Node node)
            {
                All.Add(node);
                SubBegins.Add(All.Count - 1);   //  still can do this one, even though beginnings are being totally controlled by AddToLastSubPath
            }

            /// <summary>
            /// The first node, and any node with more than two neighbor entries, starts a new
            /// branch; other nodes extend the current one. For example adding nodes with totals 2,
            /// 3, 2 gives All [A, B, C] and SubBegins [0, 1].
            /// </summary>
            public void AddToLastSubPath(Node node)
            {
                if (node == null) return;
                if (All.Count == 0)
                {
                    AddNewSubPathWithNode(node); // To make a corner that began at a joint the start of a cycle
                    return;
                }
                if (node.NeighborTotal > 2)
                {
                    AddNewSubPathWithNode(node);
                    return;
                }
                All.Add(node);
            }

            /// <summary>
            /// The last node is removed only when its Index matches; then a branch start left
            /// pointing past the end is dropped. For example All [A, B], SubBegins [0, 1], removing
            /// B leaves All [A] and, since 1 &gt;= 1, SubBegins [0].
            /// </summary>
            public void RemoveFromLastSubPath(Node node)
            {
                if ((node == null) || (All.Count == 0)) return;
                if (All[All.Count - 1].Index == node.Index)
                {
                    All.RemoveAt(All.Count - 1);
                }
                if (SubBegins.Count == 0) return;
                if (SubBegins[SubBegins.Count - 1] >= All.Count)
                {
                    SubBegins.RemoveAt(SubBegins.Count - 1);
                }

            }

            public Int32 TotalNodes()
            {
                return All.Count;
            }

            /// <summary>
            /// All is the flat walk; SubBegins holds ascending offsets into All, one per branch.
            /// </summary>
            public readonly List<Node> All = new List<Node>();

            public readonly List<Int32> SubBegins = new List<Int32>();

            /// <summary>
            /// For example nodes 1, 4, 6 with SubBegins [0, 1] print "Branches = 2, Nodes = 3
            /// {1}{4,6}"; here first means a node has already been written in the current branch.
            /// </summary>
            public override String ToString()
            {
                String result = "Branches = " + SubBegins.Count.ToString() + ", Nodes = " + TotalNodes().ToString() + " ";
                if (All.Count < 1) return result;
                Boolean first = false;
                result += "{";
                for (Int32 i = 0; i < All.Count; i++)
                {
                    if (i != 0)
                    {
                        if (SubBegins.Contains(i))
                        {
                            result += "}{";
                            first = false;
                        }
                    }
                    if (first)
                    {
                        result += ",";
                    }
                    else
                    {
                        first = true;
                    }
                    result += All[i].Index;
                }
                result += "}";
                return result;
            }
        }

        //*************************PART TWO OF GRAPH EXTERIOR SURFACE ************************
        //**********************************START OF INNER CLASS GRAPH PATH************************************

        public partial class GraphPath
        {
            /// <summary>
            /// Order matters: consecutive nodes must be linked, and the path closes from the last
            /// node back to the first.
            /// </summary>
            public readonly List<Node> NodeList = new List<Node>();

            public Int32 Index;

            public Boolean MainStructure;

            public Nullable<Int32> ContainedInGroup;

            /// <summary>
            /// Filled by PopulateSmallestConnectedCycleIndexIncludingMe.
            /// </summary>
            public Int32 SmallestIndexCycleParent;

            public Boolean UnfoldSafe;

            /// <summary>
            /// These four flags are set only by PathCreateEvaluation.
            /// </summary>
            public Boolean IsPathForwardCycled { get; private set; }

            public Boolean IsPathBackwardCycled { get; private set; }

            public Boolean IsPathForwardConnected { get; private set; }

            public Boolean IsPathBackwardConnected { get; private set; }

            public Boolean IsPathBiCycled
            {
                get
                {
                    return IsPathForwardCycled && IsPathBackwardCycled;
                }
            }

            public Boolean IsPathBiConnected
            {
                get
                {
                    return IsPathForwardConnected && IsPathBackwardConnected;
                }
            }

            /// <summary>
            /// True when every consecutive pair, including last to first, is linked in both
            /// directions and no node Index repeats.
            /// </summary>
            public Boolean IsPathFullyConnectedSimpleCycle
            {
                get
                {
                    return (IsPathBiCycled && IsPathBiConnected && (!HasDuplicates()));
                }
            }

            /// <summary>
            /// Walked by GetSmallestConnectedCycleIndexIncludingMe, with values' Index used to
            /// avoid revisiting.
            /// </summary>
            public Dictionary<Int32, GraphPath> ConnectedPaths = new Dictionary<Int32, GraphPath>();

            public List<GraphPath> ConnectedPathsList = new List<GraphPath>();

            /// <summary>
            /// Both caches are filled on first read and never cleared, so they do not follow later
            /// changes to NodeList; _rect stays null for an empty path.
            /// </summary>
            private PointD[] _rect;

            private Nullable<Double> _length2d;

            public PointD[] Rect
            {
                get
                {
                    if (_rect == null)
                    {
                        PathFindRect();
                    }
                    return _rect;
                }
            }

            /// <summary>
            /// Perimeter of GetPolygon2D, which is empty when any link is missing.
            /// </summary>
            public Double Length2d
            {
                get
                {
                    if (_length2d != null)
                    {
                        return (Double)_length2d;
                    }
                    Double result = GetPolygon2D().Perimeter();
                    _length2d = (Nullable<Double>)result;
                    return result;
                }
            }

            public GraphExteriorSurface GES
            {
                get
                {
                    foreach (Node n in NodeList)
                    {
                        if (n != null)
                        {
                            if (n.GES != null)
                            {
                                return n.GES;
                            }
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// The list is copied and evaluated at once; later changes to NodeList need
            /// PathCreateEvaluation to be called again.
            /// </summary>
            public GraphPath(List<Node> subanswer)
            {
                if (subanswer != null)
                {
                    NodeList.AddRange(subanswer);
                }
                PathCreateEvaluation();
            }

            /// <summary>
            /// With fewer than two nodes every flag is false and UnfoldSafe is left unchanged.
            /// Otherwise the flags start true and are cleared by any missing link: a missing
            /// consecutive link clears both connected and cycled in that direction, a missing
            /// closing link only cycled. UnfoldSafe is the AND over every present edge in both
            /// directions and false if any is missing. For example [A, B, C] linked both ways A–B
            /// and B–C but not C–A is bi-connected but not cycled.
            /// </summary>
            public void PathCreateEvaluation()
            {
                if (NodeList.Count < 2)
                {
                    this.IsPathForwardCycled = false;
                    this.IsPathBackwardCycled = false;
                    this.IsPathForwardConnected = false;
                    this.IsPathBackwardConnected = false;
                }
                else
                {
                    this.IsPathForwardCycled = true;
                    this.IsPathBackwardCycled = true;
                    this.IsPathForwardConnected = true;
                    this.IsPathBackwardConnected = true;
                    this.UnfoldSafe = true;
                    for (Int32 i = 1; i < NodeList.Count; i++)
                    {
                        Node from = NodeList[i - 1];
                        Node to = NodeList[i];
                        Edge forEdge = from.GetEdgeTo(to);
                        Edge backEdge = to.GetEdgeTo(from);
                        if (forEdge == null)
                        {
                            this.IsPathForwardCycled = false;
                            this.IsPathForwardConnected = false;
                            this.UnfoldSafe = false;
                        }
                        else
                        {
                            this.UnfoldSafe &= forEdge.UnfoldSafe;
                        }
                        if (backEdge == null)
                        {
                            this.IsPathBackwardCycled = false;
                            this.IsPathBackwardConnected = false;
                            this.UnfoldSafe = false;
                        }
                        else
                        {
                            this.UnfoldSafe &= backEdge.UnfoldSafe;
                        }
                    }
                    // For two nodes the closing links are the same pair already checked, so a
                    // two-node path linked both ways counts as bi-cycled.
                    Node last = NodeList[NodeList.Count - 1];
                    Node first = NodeList[0];
                    Edge forEdge2 = last.GetEdgeTo(first);
                    Edge backEdge2 = first.GetEdgeTo(last);
                    if (forEdge2 == null)
                    {
                        this.IsPathForwardCycled = false;
                        this.UnfoldSafe = false;
                    }
                    else
                    {
                        this.UnfoldSafe &= forEdge2.UnfoldSafe;
                    }
                    if (backEdge2 == null)
                    {
                        this.IsPathBackwardCycled = false;
                        this.UnfoldSafe = false;
                    }
                    else
                    {
                        this.UnfoldSafe &= backEdge2.UnfoldSafe;
                    }
                }
            }

            /// <summary>
            /// Compares every pair by Index, quadratic in path length.
            /// </summary>
            public Boolean HasDuplicates()
            {
                for (Int32 i = NodeList.Count - 1; i >= 0; i--)
                {
                    for (Int32 j = i - 1; j >= 0; j--)
                    {
                        if (NodeList[i].Index == NodeList[j].Index)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }


            /// <summary>
            /// Depth-first search over ConnectedPaths with one shared visited set; the result is
            /// the smallest Index reachable, including this path's own. For example path 5
            /// connected to 7, which connects to 2, gives 2.
            /// </summary>
            public void PopulateSmallestConnectedCycleIndexIncludingMe()
            {
                Int32 answer = GetSmallestConnectedCycleIndexIncludingMe(new HashSet<Int32>());
                this.SmallestIndexCycleParent = answer;
            }

            private Int32 GetSmallestConnectedCycleIndexIncludingMe(HashSet<Int32> visited)
            {
                Int32 result = this.Index;
                visited.Add(result);

                foreach (KeyValuePair<Int32, GraphPath> kvp in this.ConnectedPaths)
                {
                    if (visited.Contains(kvp.Value.Index)) continue;
                    Int32 temp = kvp.Value.GetSmallestConnectedCycleIndexIncludingMe(visited);
                    result = Math.Min(result, temp);
                }
                return result;
            }

            /// <summary>
            /// The node with the longest 2D segment, the first one on ties, gives the main axis and
            /// its 90° rotation the second axis. Both endpoints of every node's segment are
            /// projected on both axes, and the four corners are built from the extreme projections
            /// in order min/min, max/min, max/max, min/max.
            /// </summary>
            public void PathFindRect()
            {
                Node longest = null;
                foreach (Node n in NodeList)
                {
                    if (longest == null)
                    {
                        longest = n;
                    }
                    else
                        if (n.Geometry2d.GetLength() > longest.Geometry2d.GetLength())
                    {
                        longest = n;
                    }
                }
                if (longest == null)
                {
                    return;
                }
                PointD rectDirection = longest.Geometry2d.GetVectorXY();
                PointD rectSecondary = rectDirection.RotateXY90();
                Double minDot = Double.MaxValue;
                Double minSec = Double.MaxValue;
                Double maxDot = Double.MinValue;
                Double maxSec = Double.MinValue;
                PointD[] aLine = new PointD[2];
                foreach (Node n in NodeList)
                {
                    aLine[0] = n.Geometry2d.P0;
                    aLine[1] = n.Geometry2d.P1;
                    foreach (PointD p0 in aLine)
                    {
                        Double dot = PointD.DotProductXY(rectDirection, p0);
                        Double sec = PointD.DotProductXY(rectSecondary, p0);
                        minDot = Math.Min(minDot, dot);
                        maxDot = Math.Max(maxDot, dot);
                        minSec = Math.Min(minSec, sec);
                        maxSec = Math.Max(maxSec, sec);
                    }
                }
                _rect = new PointD[4];
                _rect[0] = (rectDirection * minDot) + (rectSecondary * minSec);
                _rect[1] = (rectDirection * maxDot) + (rectSecondary * minSec);
                _rect[2] = (rectDirection * maxDot) + (rectSecondary * maxSec);
                _rect[3] = (rectDirection * minDot) + (rectSecondary * maxSec);
            }

            /// <summary>
            /// Needs one polygon vertex per node, so a broken path, whose polygon is empty, is
            /// skipped, as is one whose polygon normal has no Z part. For each node the cross
            /// product of polygon side i with the polygon's own normal gives a horizontal
            /// perpendicular on the same side for every side, and the node's horizontal normal is
            /// flipped to agree with it and stored under this path's Index.
            /// </summary>
            public void PopulateCycleOutsideNormInNodes()
            {
                Polygon cyclePoly = GetPolygon2D();
                if (cyclePoly.Count != NodeList.Count)
                {
                    return;
                }
                PointD CycleNorm = cyclePoly.GetSurfaceNormal();
                if (CycleNorm.Z == 0)
                {
                    return;
                }
                for (Int32 i = 0; i < NodeList.Count; i++)
                {
                    Node n = NodeList[i];
                    PointD n3norm = n.Normal3d.NormalizeXY();
                    PointD cand = PointD.CrossProduct(cyclePoly.GetSideNonNormalizedVector(i), CycleNorm).NormalizeXY();
                    Double dot = PointD.DotProductXY(n3norm, cand);
                    if (dot == 0)
                    {
                        continue;
                        // will be assigned at a larger cycle level. Some atomic cycles are untrustworthy because a join wasn't ready yet.
                    }
                    if (dot > 0)
                    {
                        n.CycleNormals[this.Index] = n3norm;
                    }
                    else
                    {
                        n.CycleNormals[this.Index] = -n3norm;
                    }
                }
            }


            /// <summary>
            /// Vertex k is the sample point, Z dropped, of the edge into node k from the node
            /// before it, wrapping so the first vertex comes from the edge last→first. For example
            /// [A, B, C] uses edges C→A, A→B, B→C. Fewer than two nodes or any missing edge gives
            /// an empty polygon.
            /// </summary>
            public Polygon GetPolygon2D()
            {
                Polygon result = new Polygon();
                if (NodeList.Count < 2) return result;
                Node prev = NodeList[NodeList.Count - 1];
                foreach (Node n in NodeList)
                {
                    Node last = prev;
                    prev = n;
                    Edge via = last.GetEdgeTo(prev);
                    if (via == null)
                    {
                        return new Polygon();
                    }
                    PointD aPoint = via.SamplePoint.NoZ();
                    result.AddPoint(aPoint);
                }
                return result;
            }

            //************************************************************END OF INNER CLASS GRAPH PATH**********************


        }
    }
}
