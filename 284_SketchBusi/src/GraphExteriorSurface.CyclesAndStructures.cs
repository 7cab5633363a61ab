/*
 * Groups the node cycles (GraphPath) of a surface graph and lays the connected surfaces out as
 * flat unfoldings that are packed into printable pages. Cycles compares cycles, links those that
 * share a node, merges linked cycles into CycleGroups, and marks as main structure every cycle
 * reachable from the first cycle whose nodes carry a main door. StructureGroups is then run in
 * order: it collects roots (nodes with no StackParent), buckets them by cycle group, unfolds each
 * bucket by depth-first walks over edges that build up transforms, and splits or packs the
 * unfoldings into pages. Node Visited flags are shared by these walks and are cleared once a
 * bucket is finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Sketch.Utils;
using Sketch.CoreEnumerations;
using Newtonsoft.Json;

namespace Sketch.Busi
{

    /// AKA: Version_K_THE_NEW_ROOF_MAKER
    public partial class GraphExteriorSurface
    {
        // Path - A node can belong to multiple cycles.  Lets call each cycle a path (and it contains the list of nodes).

        /// A cycle of Nodes (NodeList) and the data used with it.
        public partial class GraphPath
        {
            /// true if 'other' holds the same nodes in the same cyclic order (either direction).
            public bool IsEquivalent(GraphPath other)
            {
                if (other == null)
                    return false;

                // Cycles of different lengths can never match, so later steps can assume both
                // lists have the same Count.
                if (NodeList.Count != other.NodeList.Count)
                    return false;

                // A single-node cycle has no second node to fix the direction, so it is settled by
                // comparing the one Index.
                if (NodeList.Count == 1)
                    return NodeList[0].Index == other.NodeList[0].Index;

                // Nodes are matched by Index, not by reference, so two cycles built from different
                // Node objects with the same indices are treated as equal.
                int start = FindIndexOfMatch(other.NodeList, NodeList[0]);
                if (start < 0)
                    return false;

                // Example: this = [1,2,3], other = [3,2,1]. start = 2, next = 0 and other[0] is 3,
                // not 2, so the backward test runs: previous = 1 and other[1] is 2, so step = -1.
                // The loop then compares this[2] = 3 with other[0] = 3 and returns true.
                int step;
                int next = Mod(start + 1, NodeList.Count);
                if (NodeList[1].Index == other.NodeList[next].Index)
                    step = 1;
                else
                {
                    // For a two-node cycle next and previous are the same position, so the forward
                    // test already decides the match.
                    int previous = Mod(start - 1, NodeList.Count);
                    if (NodeList[1].Index == other.NodeList[previous].Index)
                        step = -1;
                    else
                        return false;
                }

                // Positions 0 and 1 were matched above, so the walk in 'other' starts two steps
                // from start in the chosen direction.
                int otherIndex = Mod(start + 2 * step, NodeList.Count);
                for (int i = 2; i < NodeList.Count; i++)
                {
                    if (NodeList[i].Index != other.NodeList[otherIndex].Index)
                        return false;

                    otherIndex = Mod(otherIndex + step, NodeList.Count);
                }

                return true;
            }

            /// Position in 'list' of the Node with the same Index as 'node', else -1.
            public static int FindIndexOfMatch(List<Node> list, Node node)
            {
                // A null list or null node gives -1 instead of throwing, and null entries inside
                // the list are skipped.
                if ((list != null) && (node != null))
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        Node candidate = list[i];
                        if ((candidate != null) && (candidate.Index == node.Index))
                            return i;
                    }
                }

                return -1;
            }

            /// Nulls last, then main structure first, then largest area first.
            public static int CompareByNullThenMainStructureThenPolygon2DArea(GraphPath a, GraphPath b)
            {
                // Each comparison runs only when the one before it returns 0, so area decides only
                // between two non-null paths with the same MainStructure flag.
                int byNull = CompareByNull(a, b);
                if (byNull != 0)
                    return byNull;

                int byMain = CompareByMainStructure(a, b);
                if (byMain != 0)
                    return byMain;

                return CompareByPolygon2DArea(a, b);
            }

            /// Nulls last, then largest area first.
            public static int CompareByNullThenPolygon2DArea(GraphPath a, GraphPath b)
            {
                int byNull = CompareByNull(a, b);
                if (byNull != 0)
                    return byNull;

                return CompareByPolygon2DArea(a, b);
            }

            /// Largest perimeter first.
            public static int CompareByPolygon2DPerimeter(GraphPath a, GraphPath b)
            {
                // b is compared with a, not a with b, so a larger perimeter sorts earlier.
                return b.GetPolygon2D().Perimeter().CompareTo(a.GetPolygon2D().Perimeter());
            }

            /// Largest area first.
            public static int CompareByPolygon2DArea(GraphPath a, GraphPath b)
            {
                // Operands are swapped in the same way, so a larger AreaXY sorts earlier.
                return b.GetPolygon2D().AreaXY().CompareTo(a.GetPolygon2D().AreaXY());
            }

            /// Main structure first.
            public static int CompareByMainStructure(GraphPath a, GraphPath b)
            {
                // Example: a.MainStructure true and b false gives -1, so a sorts first; the
                // reverse gives 1.
                if (a.MainStructure == b.MainStructure)
                    return 0;

                return (!a.MainStructure) ? 1 : -1;
            }

            /// Nulls last.
            public static int CompareByNull(GraphPath a, GraphPath b)
            {
                // A null b always gives -1, whether or not a is null; otherwise a null a gives 1
                // and a non-null a gives 0.
                if (b == null)
                    return -1;

                return (a != null) ? 0 : 1;
            }
        }

        /// List of a NodeList which compose a cycle and some other stuff used in that NodeList (/ cycle/ GraphPath).
        public class Cycles
        {
            /// A Grouping of Paths which should be match (not a hard rule).
            public readonly Dictionary<int, List<int>> CycleGroups = new Dictionary<int, List<int>>();

            /// The main data in this class
            public readonly List<GraphPath> List = new List<GraphPath>();


            /// GraphExteriorSurface
            public GraphExteriorSurface GES
            {
                // Uses the GES of the first path that has one, skipping null paths; an empty list
                // or one with no GES set gives null.
                get
                {
                    foreach (GraphPath graphPath in List)
                    {
                        if (graphPath != null)
                        {
                            if (graphPath.GES != null)
                                return graphPath.GES;
                        }
                    }

                    return null;
                }
            }

            /// GraphPath for a given cycleIndex or null if index out of range.
            public GraphPath this[int cycleIndex] => (cycleIndex < 0 || cycleIndex >= List.Count) ? null : List[cycleIndex];

            /// Populate PopulateCycleOutsideNormInNodes for each Path
            public void PopulateCycleOutsideNormInNodes()
            {
                // Each path fills its own data; this only drives the loop over List.
                foreach (GraphPath path in List)
                    path.PopulateCycleOutsideNormInNodes();
            }

            /// Populate ConnectedPaths for each Path
            public void PopulateConnectedPaths()
            {
                // Each unordered pair is tested once (j starts after i) and the link is written on
                // both sides. Entries are keyed by path Index, so running this again overwrites
                // entries instead of adding more.
                for (int i = 0; i < List.Count; i++)
                {
                    for (int j = i + 1; j < List.Count; j++)
                    {
                        GraphPath one = List[i];
                        GraphPath two = List[j];

                        if (AnyInCommon(one.NodeList, two.NodeList))
                        {
                            one.ConnectedPaths[two.Index] = two;
                            two.ConnectedPaths[one.Index] = one;
                        }
                    }
                }
            }

            /// Populate ConnectedPathsList for each Path
            public void PopulateConnectedPathsList()
            {
                // Builds the same links as PopulateConnectedPaths, but as lists. Entries are
                // appended and never reset, so each call adds another copy of every link.
                for (int i = 0; i < List.Count; i++)
                {
                    for (int j = i + 1; j < List.Count; j++)
                    {
                        GraphPath one = List[i];
                        GraphPath two = List[j];

                        if (AnyInCommon(one.NodeList, two.NodeList))
                        {
                            one.ConnectedPathsList.Add(two);
                            two.ConnectedPathsList.Add(one);
                        }
                    }
                }
            }

            /// Populate SmalleyIndexParent for each Path
            public void PopulateSmallestIndexParent()
            {
                // Each path works out its own smallest connected index; CycleGroups is not used
                // here.
                foreach (GraphPath path in List)
                    path.PopulateSmallestConnectedCycleIndexIncludingMe();
            }

            /// Populate SmalleyIndexParent for each Path using CycleGroups
            public void PopulateSmallestIndexParentUsingGroups()
            {
                foreach (KeyValuePair<int, List<int>> kvp in CycleGroups)
                {
                    // The lowest path Index in a group becomes the shared parent of every member.
                    // The group values are used as positions in List, so this relies on each
                    // path's Index equalling its position.
                    int smallest = kvp.Value.Min();
                    foreach (int nodeIndex in kvp.Value)
                        List[nodeIndex].SmallestIndexCycleParent = smallest;
                }
            }

            /// Populate CycleGroups using ConnectedPaths
            public void PopulateCycleGroups()
            {
                // Needs ConnectedPaths filled first. Example: paths 0, 1 and 2, where 2 is linked
                // to both 0 and 1. Path 0 starts [0]; path 1 matches nothing and starts [1]; path
                // 2 joins both, giving [0,2] and [1,2]. Phase II merges these into [0,2,1], which
                // is stored as CycleGroups[0].
                List<List<int>> groups = new List<List<int>>();

                // Phase I
                foreach (GraphPath path in List)
                {
                    bool hit = false;
                    // A path joins every group that holds one of its neighbours, not only the
                    // first, so the same path can sit in several groups until Phase II merges
                    // them.
                    foreach (List<int> g in groups)
                    {
                        if (AnyInCommon(g, path.ConnectedPaths.Keys))
                        {
                            hit = true;
                            g.Add(path.Index);
                        }
                    }

                    // A path with no linked path already grouped starts its own group, so every
                    // path ends up in at least one group.
                    if (!hit)
                        groups.Add(new List<int> { path.Index });
                }

                // Phase II
                CombineGroupsWithIntersection(groups);

                // Load and Return
                CycleGroups.Clear();
                // Group keys are renumbered 0..n-1 in merged order; earlier contents are discarded
                // by the Clear above.
                for (int i = 0; i < groups.Count; i++)
                    CycleGroups[i] = groups[i];
            }

            private static void CombineGroupsWithIntersection(List<List<int>> input)
            {
                // Merging two groups can create an overlap with a group that was already checked,
                // so passes repeat until one full pass makes no merge.
                bool change = true;
                while (change)
                {
                    change = false;
                    for (int ii = 0; ii < input.Count; ii++)
                    {
                        // jj counts down so that RemoveAt(jj) only shifts entries that were
                        // already visited in this pass.
                        for (int jj = input.Count - 1; jj > ii; jj--)
                        {
                            if (AnyInCommon(input[ii], input[jj]))
                            {
                                change = true;
                                AddUniqueValuesOfJIntoI(input[ii], input[jj]);
                                input.RemoveAt(jj);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends values of j that i lacks, so duplicates already in j are not repeated and i
            /// keeps its order.
            /// </summary>
            private static void AddUniqueValuesOfJIntoI(List<int> i, List<int> j)
            {
                foreach (int jj in j)
                    if (!i.Contains(jj))
                        i.Add(jj);
            }

            /// <summary>
            /// A nested scan, quadratic in the list sizes; true on the first shared value.
            /// </summary>
            private static bool AnyInCommon(IEnumerable<int> a, IEnumerable<int> b)
            {
                foreach (int aa in a)
                    foreach (int bb in b)
                        if (aa == bb)
                            return true;

                return false;
            }


            /// true if 'tocheck 'NodeList matches any in 'this'
            /// (Created to let me check for duplicate cycles).
            public bool AlreadyContains(GraphPath tocheck)
            {
                // A null candidate counts as already contained.
                if (tocheck == null)
                    return true;

                // Equivalence ignores rotation and direction, so the same loop found from another
                // start node or in reverse counts as a duplicate.
                foreach (GraphPath list in List)
                    if (tocheck.IsEquivalent(list))
                        return true;

                return false;
            }

            /// true if any Node Index is in both lists.
            private static bool AnyInCommon(List<Node> a, List<Node> b)
            {
                // A null list shares nothing, so the pair is not linked.
                if ((a == null) || (b == null))
                    return false;

                foreach (Node aa in a)
                    foreach (Node bb in b)
                        if (aa.Index == bb.Index)
                            return true;

                return false;
            }

            /// -> (Pass,  Fail) 
            /// GraphExteriorSurface.UnfoldSafe.
            public Tuple<int, int> GetUnfoldSafeUnsafeCount()
            {
                // Item1 counts paths with UnfoldSafe set and Item2 counts the rest, so the two
                // always add up to List.Count.
                int passed = 0;
                int failed = 0;
                foreach (GraphPath path in List)
                {
                    if (path.UnfoldSafe)
                        ++passed;
                    else
                        ++failed;
                }

                return new Tuple<int, int>(passed, failed);
            }

            /// FindAndLabelMainStructureNodesAndPaths()
            public void FindMainStructureAndPreSort()
            {
                // The order matters: marking recurses through ConnectedPathsList, so the links
                // must exist first, and the sort uses the MainStructure flags the marking sets.
                PopulateConnectedPathsList();
                FindAndLabelMainStructureNodesAndPaths();
                List.Sort(GraphPath.CompareByNullThenMainStructureThenPolygon2DArea);
            }

            /// FindMainStructureRootNode
            public void FindAndLabelMainStructureNodesAndPaths()
            {
                // When no cycle has a main door, FindMainStructureCycle returns null and nothing
                // is marked.
                MarkMainStructureInCyclesAndNodes(FindMainStructureCycle());
            }


            /// MyRoot().
            public GraphPath FindMainStructureCycle()
            {
                // Returns the first cycle in List order that has any node, or child of a node,
                // whose surface has an opening with IsMainDoor; null if none does.
                foreach (GraphPath cycle in List)
                {
                    foreach (Node node in cycle.NodeList)
                    {
                        foreach (Node tocheck in node.MyChildrenAndI())
                        {
                            var opens = tocheck.Surface.GetWallOpenings();
                            foreach (WallOpening opening in opens)
                            {
                                if (opening.IsMainDoor)
                                    return cycle;
                            }
                        }
                    }
                }

                return null;
            }

            /// Source List and Referenced List
            public void MarkMainStructureInCyclesAndNodes(GraphPath cycle)
            {
                // Skipping cycles that are already marked stops the recursion, because linked
                // cycles refer back to each other.
                if ((cycle == null) || cycle.MainStructure)
                    return;

                // The flag is set before the recursion so a cycle reached again through a
                // neighbour returns at once.
                cycle.MainStructure = true;

                // Nodes and their children are marked too, so later page ordering can find the
                // main structure from single elements.
                foreach (Node node in cycle.NodeList)
                    foreach (Node toMark in node.MyChildrenAndI())
                        toMark.MainStructure = true;

                // Marking spreads to every cycle reachable through shared nodes, so the whole
                // linked component becomes main structure.
                foreach (GraphPath connected in cycle.ConnectedPathsList)
                    MarkMainStructureInCyclesAndNodes(connected);
            }

            /// Count = 0  FoldSafe = 0  FoldUnsafe = 0
            public override string ToString()
            {
                // Gives text such as "Count = 4  FoldSafe = 3  FoldUnsafe = 1".
                Tuple<int, int> pf = GetUnfoldSafeUnsafeCount();
                return "Count = " + List.Count.ToString() + "  FoldSafe = " + pf.Item1.ToString() + "  FoldUnsafe = " + pf.Item2.ToString();
            }
        }



        ////////////////////////////////////////////////////////////////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////////////////////////////////

        /// Structure is a set of connected surfaces.  '5 Connected Polygons Together'
        public partial class StructureGroups
        {
            /// Owning surface graph.
            public readonly GraphExteriorSurface GES;

            /// List of 'Node Parent == null'
            public List<Node> Roots;

            /// Group Index -> List of Nodes
            public Dictionary<int, List<Node>> Structures;

            /// Group Index -> UnfoldElement (this.Pages = ...._)
            public Dictionary<int, List<List<UnfoldElement>>> Unfolds;

            /// All Pages to be printed.
            public List<UnfoldElementPage> Pages ;

            /// <summary>
            /// Only the owner is set; Roots, Structures, Unfolds and Pages stay null until the
            /// Populate methods run in order.
            /// </summary>
            public StructureGroups(GraphExteriorSurface ges)
            {
                GES = ges;
            }

            /// Populate Roots
            public void PopulateRoots(List<Node> mainList)
            {
                // A new list is made on each call, so roots from an earlier call are not kept.
                Roots = new List<Node>();
                foreach (Node node in mainList)
                {
                    // Only nodes with no StackParent become roots; stacked nodes are reached later
                    // by following edges.
                    if (node.StackParent == null)
                        Roots.Add(node);
                }
            }

            /// Populate Structures from Roots
            public void PopulateStructuresFromRoots()
            {
                // Structures is keyed by cycle group; roots with no group all share key -1.
                Structures = new Dictionary<int, List<Node>>();
                foreach (Node root in Roots)
                {
                    // All on the root will have the same cycleGroup.
                    Add(Structures, GetGroup(root), root); // Takes 3 to make 2
                }
            }

            /// <summary>
            /// Turns a missing cycle group into -1 so it can serve as a dictionary key.
            /// </summary>
            private int GetGroup(Node n)
            {
                int? answer = n.GetCycleGroup();
                return (!answer.HasValue) ? -1 : answer.Value;
            }

            /// <summary>
            /// Creates the bucket the first time a key is seen and appends to it after that.
            /// </summary>
            private void Add(Dictionary<int, List<Node>> answer, int where, Node toAdd)
            {
                List<Node> list;
                if (!answer.TryGetValue(where, out list))
                {
                    list = new List<Node>();
                    answer.Add(where, list);
                }

                list.Add(toAdd);
            }



            /// Populate Unfolds from Structures (takes x many to make y many).
            public void PopulateUnfoldsFromStructures(GraphParams gp)
            {
                // Structures whose unfolding comes back null are left out, so Unfolds can have
                // fewer keys than Structures.
                Unfolds = new Dictionary<int, List<List<UnfoldElement>>>();

                foreach (KeyValuePair<int, List<Node>> kvp in Structures)
                {
                    List<List<UnfoldElement>> unfolded = GetUnfoldForStructure(kvp.Value, gp);
                    if (unfolded != null)
                        Unfolds.Add(kvp.Key, unfolded);
                }
            }

            private List<List<UnfoldElement>> GetUnfoldForStructure(List<Node> nodesInStructure, GraphParams gp)
            {
                // Each pass picks the best unvisited root and unfolds from it. Nodes visited in
                // one pass are skipped by the next, so each node goes into at most one unfolding
                // of this structure.
                List<List<UnfoldElement>> answer = new List<List<UnfoldElement>>();
                while (true)
                {
                    Node mostSignificantRoot = GetBestNode(nodesInStructure);
                    // Once no eligible root is left, the flags are cleared so a later structure or
                    // run starts clean.
                    if (mostSignificantRoot == null)
                    {
                        ResetVisitedFlags(nodesInStructure);
                        return answer;
                    }

                    // GetOneUnfolding always marks its start node visited, so each pass takes away
                    // at least one candidate and the loop ends.
                    List<UnfoldElement> unfoldedStructure = GetOneUnfolding(mostSignificantRoot, nodesInStructure, gp);
                    answer.Add(unfoldedStructure);
                }
            }

            private List<UnfoldElement> GetOneUnfolding(Node start, List<Node> nodesInStructure, GraphParams gp)
            {
                List<UnfoldElement> answer = new List<UnfoldElement>();
                // The start node is marked visited before any edge is followed, so the walk cannot
                // come back to it.
                if (start == null)
                    return answer;
                start.Visited = true;

                // Assumption: We want to take the Validtransform with lowest cycleindex (and then let the opengl camera take care of the rest).
                int lowestCycleIndex = start.GetLowestCycleIndex();
                // int.MaxValue from GetLowestCycleIndex stands for a node with no cycle;
                // cycleParent is then null, and edges are filtered by the cycle-free rule.
                Mat4 flopMat = GetFlopXYMatrix(start, lowestCycleIndex);
                int? cycleParent = (lowestCycleIndex == int.MaxValue) ? (int?)null : lowestCycleIndex;

                // The first element of an unfolding carries only the flop transform and no edge.
                UnfoldElement ueStart = new UnfoldElement(start, flopMat);
                if (cycleParent.HasValue)
                {
                    ueStart.Cycle = cycleParent.Value;
                    // CyclesData lookups give null for an index out of range, so a missing cycle
                    // leaves SmallestCycleParent unset instead of throwing.
                    if (GES.CyclesData != null)
                    {
                        GraphPath gp2 = GES.CyclesData[ueStart.Cycle];
                        if (gp2 != null)
                            ueStart.SmallestCycleParent = gp2.SmallestIndexCycleParent;
                    }
                }

                answer.Add(ueStart);
                // The walk keeps the start's lowest cycle for every element it reaches, so all of
                // them get that Cycle value.
                FollowEdges(answer, nodesInStructure, start, flopMat, cycleParent, IsSubCycle(lowestCycleIndex, gp), gp);

                return answer;
            }

            private static void FollowEdges(List<UnfoldElement> answer, List<Node> nodesInStructure, Node me, Mat4 tsofar, int? cycle, bool subCycle, GraphParams gp)
            {
                // break infinite recursion
                if ((answer == null) || (me == null))
                    return;

                // The cycle-side check runs only when the parameters enable it and the starting
                // cycle is not a sub-cycle.
                bool subCycleCheckOn = (gp.SubCycleCheckOn && (!subCycle));
                List<Edge> toTry = new List<Edge>();
                {
                    // Edges are filtered before sorting, so the sort only orders edges that can be
                    // followed.
                    foreach (Edge edge in me.AllEdges)
                        if (ShouldTryToFollow(edge, nodesInStructure, cycle, subCycleCheckOn))
                            toTry.Add(edge);
                }
                if (toTry.Count == 0)
                    return;

                // The order sets which neighbour is placed first, and so which of two conflicting
                // neighbours survives the collision check.
                toTry.Sort(Edge.CompareByDeadEndThenCycleNumberThenEndToEndThenSize);
                foreach (Edge edge in toTry)
                {
                    // Visited is checked again because a deeper call from an earlier sibling edge
                    // may have placed this node already.
                    Node child = edge.To;
                    if (child.Visited)
                        continue;

                    // The edge transform is looked up again here; edges without one are skipped.
                    Mat4 t = GetValidTransform(edge);

                    if (t is null)
                        continue;

                    double offsetY;
                    // Transforms build up along the path from the start: a child two edges deep
                    // gets tsofar * t1 * t2.
                    Mat4 cTrans = tsofar * t;
                    // A child that would overlap elements already placed is skipped and stays
                    // unvisited, so a later pass in GetUnfoldForStructure can start a separate
                    // unfolding from it if it is an eligible root.
                    if (CheckForCollisionAfterTransform_v7(answer, child, cTrans, child.DeadEnd, gp, out offsetY))
                        continue;

                    UnfoldElement ue = new UnfoldElement(child, edge, cTrans);
                    if (cycle.HasValue)
                        ue.Cycle = cycle.Value;
                    // The vertical offset reported by the collision check is kept on the element.
                    ue.OffsetY = offsetY;
                    answer.Add(ue);
                    // The node is marked before recursing so the deeper walk cannot add it a
                    // second time.
                    child.Visited = true;
                    FollowEdges(answer, nodesInStructure, child, cTrans, cycle, subCycle, gp);
                }
            }

            private static Node GetBestNode(List<Node> nodesInStructure)
            {
                // Eligible nodes are not excluded, have no StackParent and are not yet visited;
                // the one that sorts first under CompareCycleNumberThenSize wins, and found starts
                // as null for the first comparison.
                Node found = null;
                foreach (Node node in nodesInStructure)
                {
                    if ((!node.Exclude) && (node.StackParent == null) && (!node.Visited) && (CompareCycleNumberThenSize(node, found) < 0))
                        found = node;
                }

                return found;
            }

            private static void ResetVisitedFlags(List<Node> nodesInStructure)
            {
                // Clears the flags only for nodes of this structure.
                foreach (Node node in nodesInStructure)
                    node.Visited = false;
            }


            /// -> true if small (maybe not).  The params control it.
            private bool IsSubCycle(int cycleNum, GraphParams gp)
            {
                // Without cycle data, or for an index with no path (such as int.MaxValue), the
                // cycle is not a sub-cycle.
                if (GES.CyclesData == null)
                    return false;
                GraphPath gp1 = GES.CyclesData[cycleNum];
                if (gp1 == null)
                    return false;

                // A cycle whose Length2d is at or under SubCycleUpToLength is a sub-cycle whatever
                // its links.
                if (gp1.Length2d <= gp.SubCycleUpToLength)
                {
                    return true;
                }

                // Otherwise a cycle linked to a lower-indexed cycle is a sub-cycle. Example: cycle
                // 3 linked to cycles 1 and 5 has smallest 1 < 3, so true; cycle 1 linked only to 3
                // gives false.
                if (gp1.ConnectedPaths.Count == 0)
                    return false;
                int smallest = int.MaxValue;
                foreach (KeyValuePair<int, GraphPath> kvp in gp1.ConnectedPaths)
                    if (kvp.Key < smallest)
                        smallest = kvp.Key;

                return (smallest < gp1.Index);
            }



            /// Considerations.  Not Visited.  Exists with a Cycle.  Inside Structure.
            private static bool ShouldTryToFollow(Edge e, List<Node> nodesInStructure, int? cycle, bool cycleSideCheck)
            {
                // Without a cycle the walk uses the cycle-free rule in the other overload.
                if (!cycle.HasValue)
                    return ShouldTryToFollow(e, nodesInStructure);

                if (e == null)
                    return false;

                if (e.To.Exclude)
                    return false;

                if (e.To.Visited)
                    return false;

                if (!nodesInStructure.Contains(e.To))
                    return false;

                if (GetValidTransform(e) is null)
                    return false;

                // Dead-end nodes are accepted without being on the cycle, after the basic checks
                // above.
                if (e.To.DeadEnd.HasValue)
                    return true;

                // Other nodes must lie on the same cycle as the walk.
                if (!e.To.CycleSides.ContainsKey(cycle.Value))
                    return false;

                // With the side check on, both ends must have the same side value for this cycle,
                // so the unfolding stays on one side of the cycle.
                if (cycleSideCheck)
                {
                    int from = e.From.CycleSides[cycle.Value];
                    int to = e.To.CycleSides[cycle.Value];
                    return (from == to);
                }
                return true;
            }

            /// Considerations 2.  Not Visited.  Exists with or without Cycle(s).  Inside Structure.
            private static bool ShouldTryToFollow(Edge e, List<Node> nodesInStructure)
            {
                if (e == null)
                    return false;

                if (e.To.Exclude)
                    return false;

                if (e.To.Visited)
                    return false;

                if (!nodesInStructure.Contains(e.To))
                    return false;

                if (GetValidTransform(e) is null)
                    return false;

                // A node with no cycle sides can go to any valid neighbour.
                if (e.From.CycleSides.Count != 0)
                {
                    // Otherwise only the from-node's lowest cycle counts; a neighbour not on that
                    // cycle is accepted, and one on it must have the same side value.
                    int lowestCycleIndex = e.From.GetLowestCycleIndex();
                    if (!e.To.CycleSides.ContainsKey(lowestCycleIndex))
                        return true;

                    int from = e.From.CycleSides[lowestCycleIndex];
                    int to = e.To.CycleSides[lowestCycleIndex];
                    return (from == to);
                }
                return true;
            }



            /// ->Pages
            public void PopulatePagesFromUnfolds(GraphParams gp)
            {
                // Structures whose page result is null are dropped.
                Dictionary<int, List<UnfoldElementPage>> temp = new Dictionary<int, List<UnfoldElementPage>>();

                foreach (KeyValuePair<int, List<List<UnfoldElement>>> kvp in Unfolds)
                {
                    List<UnfoldElementPage> pages = GetPagesFromUnfold(kvp.Value, gp);
                    if (pages != null)
                        temp.Add(kvp.Key, pages);
                }

                List<UnfoldElementPage> temp2 = new List<UnfoldElementPage>();
                foreach (KeyValuePair<int, List<UnfoldElementPage>> kvp in temp)
                {
                    List<UnfoldElementPage> pages = kvp.Value;
                    // Pages of a structure holding any main-structure node go to the front and
                    // others go to the end. InsertRange(0) puts each such structure before those
                    // already placed, so the last one met comes first.
                    if (IsMainStructure(pages))
                        temp2.InsertRange(0, pages);
                    else
                        temp2.AddRange(kvp.Value);
                }

                Pages = temp2;
            }

            private bool IsMainStructure(List<UnfoldElementPage> pages)
            {
                // Scans every element of every line; the first main-structure node settles the
                // answer.
                foreach (UnfoldElementPage uep in pages)
                    foreach (UnfoldElementLine uel in uep)
                        foreach (UnfoldElement ue in uel)
                            if (ue.Node.MainStructure)
                                return true;

                return false;
            }

            private List<UnfoldElementPage> GetPagesFromUnfold(List<List<UnfoldElement>> unfold, GraphParams gp)
            {
                // New outer and inner lists are built with the same elements, so GetAllPages_v2
                // can remove entries from combo while Unfolds keeps its lists. Empty unfoldings
                // are dropped here.
                List<List<UnfoldElement>> combo = new List<List<UnfoldElement>>();
                foreach (List<UnfoldElement> nodeList in unfold)
                {
                    List<UnfoldElement> sublist = new List<UnfoldElement>();
                    foreach (UnfoldElement ue in nodeList)
                        sublist.Add(ue);
                    if (sublist.Count > 0)
                        combo.Add(sublist);
                }

                // Start with Main Cycle Root(s) (wall with back door).
                combo.Sort(CompareByCycleparentCycleHeightSideArea_v2);

                return GetAllPages_v2(combo, gp);
            }




            // The new stuff:
            private static List<UnfoldElementPage> GetAllPages_v2(List<List<UnfoldElement>> unfolds, GraphParams gp)
            {
                // Keeps building pages while unfoldings are left; each GetPages_v2 call takes
                // entries off the front of the list.
                List<UnfoldElementPage> answer = new List<UnfoldElementPage>();

                while ((unfolds != null) && (unfolds.Count > 0))
                    GetPages_v2(answer, unfolds, gp);

                return answer;
            }

            private static void GetPages_v2(List<UnfoldElementPage> answer, List<List<UnfoldElement>> unfolds, GraphParams gp)
            {
                if ((unfolds == null) || (unfolds.Count == 0))
                    return;

                // Only the first unfolding decides whether to split, make one page or pack.
                List<UnfoldElement> unfold = unfolds[0];

                // Collect Parameters
                int wallcount = unfold.Count;
                // The last stats entry holds the totals for the whole unfolding, so ratio is its
                // total width over total height.
                List<UnfoldStats> stats = GetUnfoldStats_v2(unfold);
                UnfoldStats ueus = stats[stats.Count - 1];
                double totalx = ueus.XTotal;
                double ratio = totalx / ueus.YTotal;

                // Make a verdict
                int verdict = GetVerdict_v2(gp, wallcount, ratio, ueus.XTotal, ueus.YTotal, 0);

                // Act
                if (verdict < 0)                        // Split
                    GetPageSplit_v2(answer, unfolds, gp, stats, ueus.XTotal, wallcount, ratio);
                else if (verdict == 0)
                {
                    if (gp.MakeOnePageOption)      // Make it one page
                        GetPage1_v2(answer, unfolds, stats, gp);
                    else                         // Do not make it one page
                        GetPageCombine_v2(answer, unfolds, gp);
                }
                else                                    // Combine
                    GetPageCombine_v2(answer, unfolds, gp);
            }

            private static void GetPageCombine_v2(List<UnfoldElementPage> answer, List<List<UnfoldElement>> unfolds, GraphParams gp)
            {
                // Unfoldings are placed left to right on one page: each is shifted so its left
                // bound lands on lineY and its bottom on y = 0.
                int walls = 0;
                double totalx = 0;
                double runningy = 0;
                double lineY = 0;

                UnfoldElementPage uep = new UnfoldElementPage();
                while (unfolds.Count > 0)
                {
                    List<UnfoldElement> unfold = unfolds[0];
                    // Null or empty unfoldings are removed and add nothing to the totals.
                    if ((unfold == null) || (unfold.Count == 0))
                    {
                        unfolds.RemoveAt(0);
                        continue;
                    }


                    // Adjust locally
                    int wallcount = unfold.Count;
                    List<UnfoldStats> stats = GetUnfoldStats_v2(unfold);
                    UnfoldStats ueus = stats[stats.Count - 1];
                    double xleft = ueus.TotalBounds.Xmin;
                    double ybottom = ueus.TotalBounds.Ymin;

                    // Adjust totals                                     
                    totalx += ueus.XTotal;
                    double oldMaxY = runningy;
                    runningy = Math.Max(runningy, ueus.YTotal);
                    walls += wallcount;

                    double ratio = totalx / runningy;

                    int verdict = GetVerdict_v2(gp, walls, ratio, totalx, ueus.YTotal, oldMaxY);

                    // An unfolding that would push the page over the limits is left at the front
                    // of the list for the next page.
                    if (verdict < 0)
                        break;

                    Mat4 tmat = new Mat4();
                    // Example: with SpacingBetweenUELineWithinUEPage = 1, a first unfolding with
                    // Xmin 2 and XTotal 10 is shifted by -2 to start at 0; lineY becomes 11, so a
                    // second one with Xmin 5 is shifted by 6.
                    tmat.Translate(new PointD(lineY - xleft, -ybottom, 0));

                    foreach (UnfoldElement ue in unfold)
                        ue.MyChildrenAndITransformToTotalTransformAndApplyAndUpdatePagePolys(tmat);

                    UnfoldElementLine uel = new UnfoldElementLine();
                    uel.AddRange(unfold);
                    uep.Add(uel);
                    // The spacing is added after each placed unfolding, so the next one starts one
                    // gap to the right.
                    totalx += gp.SpacingBetweenUELineWithinUEPage;
                    lineY = totalx;
                    unfolds.RemoveAt(0);
                }

                // A page is added only if at least one unfolding was placed.
                if (uep.Count > 0)
                    answer.Add(uep);
            }

            private static void GetPageSplit_v2(List<UnfoldElementPage> answer, List<List<UnfoldElement>> unfolds, GraphParams gp, List<UnfoldStats> stats, double totalx, int wallcount, double ratio)
            {
                List<UnfoldElement> unfold = unfolds[0];

                // Each measure gives floor(value / limit) + 1 pages and the largest is used, with
                // at least 2. Example: 7 walls with UpperWallCount 5 gives 2, ratio 5 with
                // UpperRatio 2 gives 3, width 30 with MaxPageWidth 20 gives 2, so 3 pages of width
                // 10.
                int pagesByWalls = wallcount / gp.UpperWallCount + 1;
                int pagesByRatio = (int)(ratio / gp.UpperRatio) + 1;
                int pagesByWidth = (int)(totalx / gp.MaxPageWidth) + 1;
                int newPageCount = Math.Max(Math.Max(pagesByWalls, pagesByRatio), Math.Max(pagesByWidth, 2));

                double widthPer = totalx / newPageCount; // 'Width' per new page.
                double runningTotal = widthPer;          // Count Up this total.  When given width, do split.

                List<int> splits = new List<int>();      // Index Ranges
                // A split is placed at the first element whose running XTotal passes the next
                // multiple of widthPer (10, then 20 in the example), and no more than newPageCount
                // - 1 splits are made.
                for (int i = 0; i < stats.Count; i++)    // If try new page
                {
                    if (stats[i].XTotal > runningTotal)
                    {
                        // split.
                        splits.Add(i);
                        if (splits.Count >= newPageCount - 1)
                            break;

                        // The threshold rises by one widthPer per split, so a very wide element
                        // passing several thresholds still makes only one split.
                        runningTotal += widthPer;
                    }
                }
                // unfold.Count closes the list, so after the last real split currentRange is never
                // reached again and the remaining elements stay in the last piece.
                splits.Add(unfold.Count);

                UnfoldElementLine temp = new UnfoldElementLine();

                int splitCountUp = 0;
                int currentRange = splits[splitCountUp];
                for (int i = 0; i < unfold.Count; i++)
                {
                    // At a split index the piece collected so far becomes its own page and a new
                    // piece starts with this element; a split at index 0 makes no page because the
                    // piece is still empty.
                    if (i == currentRange)
                    {
                        ++splitCountUp;
                        currentRange = splits[splitCountUp];

                        if (temp.Count > 0)
                            GetPageSplitTool_v2(answer, temp, gp);

                        temp = new UnfoldElementLine();
                        temp.Add(unfold[i]);
                    }
                    else
                        temp.Add(unfold[i]);
                }

                // The last piece is written after the loop, since no split index follows it.
                if (temp.Count > 0)
                    GetPageSplitTool_v2(answer, temp, gp);

                // The whole split unfolding has been placed on pages, so it is removed from the
                // list.
                unfolds.RemoveAt(0);
            }

            private static void GetPageSplitTool_v2(List<UnfoldElementPage> answer, UnfoldElementLine uel, GraphParams gp)
            {
                // The line is cleaned up and aligned before being wrapped as a page that holds
                // only this one line.
                CleanupDeadSpaceAndAlignForPage_v2(uel, gp);
                UnfoldElementPage toAdd = new UnfoldElementPage();
                toAdd.Add(uel);
                answer.Add(toAdd);
            }
        }   // Structure group              
    }       // GES.
}
