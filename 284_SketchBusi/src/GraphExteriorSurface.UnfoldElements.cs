/*
 * Lays out unfolded exterior-surface elements on pages and works out each element's area, opening
 * area, opening perimeter and material figures. UnfoldElement wraps a graph Node. Its constructor
 * maps the node's geometry and opening holes through TotalTransform and builds a tree of stack
 * children. A later call to MyChildrenAndITransformToTotalTransformAndApplyAndUpdatePagePolys
 * fills PolygonsPage and HolesPage, and most area and perimeter methods read those, so page
 * placement must come first. The StructureGroups helpers build a first page, score candidate
 * sections, cluster elements by X overlap and order element lists. UnfoldElementLine,
 * UnfoldElementPage and UnfoldElements nest and index the elements, and the info classes hold
 * summary table text.
 */
using Sketch.Sys;
using System;
using System.Collections.Generic;
using PolygonsNS = Sketch.Sys;

namespace Sketch.Busi
{
    public partial class GraphExteriorSurface
    {
        public enum Advice { None, Abort }

        #region StructureGroups
        public partial class StructureGroups
        {
            /// <summary>
            /// Builds a one-line page from unfolds[0], adds it to answer, then removes that list,
            /// so repeated calls consume unfolds from the front. The translation comes from the
            /// last entry of stats, not from a stat for this list. Both lists must be non-empty or
            /// the indexing throws.
            /// </summary>
            private static void GetPage1_v2(List<UnfoldElementPage> answer, List<List<UnfoldElement>> unfolds, List<UnfoldStats> stats, GraphParams gp)
            {
                var partialList = unfolds[0];
                var finalStat = stats[stats.Count - 1];
                var tmpXMin = finalStat.TotalBounds.Xmin;
                var tmpYMin = finalStat.TotalBounds.Ymin;
                // Moves the minimum corner of the final total bounds to the origin. For example,
                // Xmin 120 and Ymin -40 give a translation of (-120, 40, 0).
                var mToOrigin = new Mat4();
                mToOrigin.Translate(new PointD(-tmpXMin, -tmpYMin, 0));
                var tmp = new UnfoldElementPage();
                var uel = new UnfoldElementLine();
                // Each element and its stack children take this one matrix, so the whole list
                // keeps its relative layout.
                foreach (var ue in partialList)
                    ue.MyChildrenAndITransformToTotalTransformAndApplyAndUpdatePagePolys(mToOrigin);
                uel.AddRange(partialList);

                tmp.Add(uel);
                answer.Add(tmp);
                unfolds.RemoveAt(0);
            }

            /// <summary>
            /// Returns a signed score: +1 each for too few walls and too low a ratio, -1 each for a
            /// height mismatch, too many walls, too high a ratio and too wide a total. The result
            /// therefore lies between -4 and +2. For example, walls below LowerWallCount (+1),
            /// ratio above UpperRatio (-1) and xTotal over MaxPageWidth (-1) give -1.
            /// </summary>
            private static int GetVerdict_v2(GraphParams gp, int wallCount, double ratio, double xTotal, double heightOfSectionToAdd, double heightSoFar)
            {
                var verdict = 0;
                // When heightSoFar is zero or negative, no height has been gathered yet, and the
                // height test is skipped.
                if (heightSoFar > 0)
                {
                    // Penalises a section whose height differs from the height so far by more than
                    // 7620 in either direction. For example, 10000 against 1000 differs by 9000
                    // and costs one point.
                    if (Math.Abs(heightOfSectionToAdd - heightSoFar) > 7620)
                        verdict--;
                }
                if (wallCount < gp.LowerWallCount)
                {
                    verdict++;
                }
                if (wallCount > gp.UpperWallCount)
                {
                    verdict--;
                }
                if (ratio < gp.LowerRatio)
                {
                    verdict++;
                }
                if (ratio > gp.UpperRatio)
                {
                    verdict--;
                }
                if (xTotal > gp.MaxPageWidth)
                {
                    verdict--;
                }
                return verdict;
            }

            /// <summary>
            /// Packs a line horizontally. Elements are clustered into X-overlapping groups, and the
            /// first group's bounds corner is moved to the origin. Each later group is pulled left
            /// so it starts one spacing after the previous group's Xmax. Every translation goes
            /// into the same matrix, which is applied to the group's elements right after that
            /// group's step.
            /// </summary>
            private static void CleanupDeadSpaceAndAlignForPage_v2(UnfoldElementLine uel, GraphParams gp)
            {
                // GetGroups reads stats[i] for uel[i], so these stats must line up one for one
                // with the line's elements.
                var ues = GetUnfoldStats(uel);
                var mToOrigin = new Mat4();
                var groups = GetGroups(uel, ues, gp);
                for (var i = 0; i < groups.Count; i++)
                {
                    var unfoldElementGroup = groups[i];
                    var b = unfoldElementGroup.Bounds;
                    if (i == 0)
                    {
                        var tmpXMin = b.Xmin;
                        var tmpYMin = b.Ymin;
                        mToOrigin.Translate(new PointD(-tmpXMin, -tmpYMin, 0));
                    }
                    else
                    {
                        var bPrev = groups[i - 1].Bounds;
                        // The gap is measured on the groups' stored bounds. For example, a
                        // previous Xmax of 150, this Xmin of 300 and a spacing of 20 give xIter
                        // 130, a further shift left by 130.
                        var xIter = b.Xmin - bPrev.Xmax - gp.SpacingBetweenUELineWithinUEPage;
                        mToOrigin.Translate(new PointD(-xIter, 0, 0));
                    }
                    foreach (var ue in unfoldElementGroup.List)
                        ue.MyChildrenAndITransformToTotalTransformAndApplyAndUpdatePagePolys(mToOrigin);
                }
            }

            /// <summary>
            /// Works in two phases. First, each element joins the first group it X-overlaps within
            /// the spacing tolerance, or else starts a new group. Then groups are merged until none
            /// overlap, and the result is sorted with CompareX.
            /// </summary>
            private static List<UnfoldElementGroup> GetGroups(UnfoldElementLine uel, List<UnfoldStats> stats, GraphParams gp)
            {
                var list = new List<UnfoldElementGroup>();
                for (var i = 0; i < uel.Count; i++)
                {
                    var bounds = stats[i].SingleBounds;
                    var added = false;
                    foreach (var uppup in list)
                    {
                        if (uppup.DoesOverlapXThisGroup(bounds, gp.SpacingBetweenUELineWithinUEPage))
                        {
                            uppup.Add(bounds, uel[i]);
                            added = true;
                            break;
                        }
                    }
                    if (!added)
                    {
                        list.Add(new UnfoldElementGroup(bounds, uel[i]));
                    }
                }

                // The first phase can widen a group after other groups already exist. For example,
                // if C overlaps both A and B, C joins only A, and the widened A may now overlap B.
                // The pass repeats until one full sweep makes no merge.
                var xoxo = true;
                while (xoxo)
                {
                    xoxo = false;
                    for (var i = 0; i < list.Count; i++)
                    {
                        // j counts down so that RemoveAt(j) shifts only indices this sweep has
                        // already visited.
                        for(var j = list.Count - 1; j > i; j--)
                        {
                            if(list[i].DoesOverlapXThisGroup(list[j], gp.SpacingBetweenUELineWithinUEPage))
                            {
                                xoxo = true;
                                list[i].Add(list[j]);
                                list.RemoveAt(j);

                            }
                        }
                    }
                }

                list.Sort(UnfoldElementGroup.CompareX);
                return list;
            }

            /// <summary>
            /// Orders element lists by their first element's SmallestCycleParent, then Cycle, both
            /// ascending. Ties go to height, taller first, then to the cycle side index, ascending,
            /// and last to total area, larger first. Either list being empty throws.
            /// </summary>
            private static int CompareByCycleparentCycleHeightSideArea_v2(List<UnfoldElement> a, List<UnfoldElement> b)
            {
                var cycleParentA = a[0].SmallestCycleParent;
                var cycleParentB = b[0].SmallestCycleParent;
                var answer = cycleParentA.CompareTo(cycleParentB);
                if (answer != 0)
                    return answer;

                var cycleA = a[0].Cycle;
                var cycleB = b[0].Cycle;
                var answer1 = cycleA.CompareTo(cycleB);
                if (answer1 != 0)
                    return answer1;

                // A list's height is the YTotal of the last stats entry produced for it.
                var unfoldStatsA = GetUnfoldStats_v2(a);
                var unfoldStatsB = GetUnfoldStats_v2(b);
                var heightA = unfoldStatsA[unfoldStatsA.Count - 1].YTotal;
                var heightB = unfoldStatsB[unfoldStatsB.Count - 1].YTotal;
                // Heights closer than 10 * 304.8 count as equal. For example, 5000 and 7000 differ
                // by 2000, so the comparison falls through to the side index.
                var answer2x = Math.Abs(heightA - heightB) < 10 * 304.8 ? 0 : heightB.CompareTo(heightA);
                if (answer2x != 0)
                    return answer2x;

                // A node with no side recorded for its cycle gets int.MaxValue, so it sorts after
                // every node that has one.
                if (!a[0].Node.CycleSides.TryGetValue(cycleA, out var sideIndexA))
                    sideIndexA = int.MaxValue;
                if (!b[0].Node.CycleSides.TryGetValue(cycleB, out var sideIndexB))
                    sideIndexB = int.MaxValue;
                
                var answer2 = sideIndexA.CompareTo(sideIndexB);
                if (answer2 != 0)
                    return answer2;
 
                var areaA = GetArea_v2(a);
                var areaB = GetArea_v2(b);
                var answer3 = areaB.CompareTo(areaA);
                return answer3;
            }

            /// <summary>
            /// Sums each node's area including its stack children. An empty list gives 0.
            /// </summary>
            private static double GetArea_v2(List<UnfoldElement> list)
            {
                var total = 0.0;
                foreach(var item in list)
                {
                    total += item.Node.MyChildrenAndIArea3D();
                }
                return total;
            }
        }
        #endregion StructureGroups

        #region UnfoldElement
        /// <summary>
        /// Holds one node's geometry in two spaces. The *Transformed polygons are fixed at
        /// construction in TotalTransform space, and the *Page polygons are replaced whenever a
        /// page matrix is applied. Material indices used by the area methods index PolygonsPage.
        /// </summary>
        public class UnfoldElement : IDumpableObject
        {
            public GraphExteriorSurface GES
            {
                get
                {
                    // Returns null when either the node or the node's GES is missing.
                    if (Node != null && Node.GES != null)
                        return Node.GES;
                    return null;
                }
            }
            public readonly GraphExteriorSurface.Node Node;
            public readonly WallOpenings Openings;
            public GraphExteriorSurface.Edge Edge;
            public Mat4 TotalTransform;
            public Mat4 PageTransform;
            public double OffsetY;
            public UnfoldElement StackParent = null;
            /// <summary>
            /// PolygonsPage and HolesPage stay empty until a page matrix is applied, so the
            /// page-based measurements read nothing before then.
            /// </summary>
            public PolygonsNS.Polygons PolygonsTransformed = new PolygonsNS.Polygons();
            public PolygonsNS.Polygons HolesTransformed = new PolygonsNS.Polygons();
            public PolygonsNS.Polygons PolygonsPage = new PolygonsNS.Polygons();
            public PolygonsNS.Polygons HolesPage = new PolygonsNS.Polygons();
            /// <summary>
            /// The defaults sort unset elements differently in the list comparator: Cycle -1 sorts
            /// first and SmallestCycleParent int.MaxValue sorts last.
            /// </summary>
            public int Cycle = -1;
            public int SmallestCycleParent = int.MaxValue;

            /// <summary>
            /// Keyed by the child node's Index. Add throws if two stack children share an index.
            /// </summary>
            public Dictionary<int, UnfoldElement> StackChildren = new Dictionary<int, UnfoldElement>();
            public UnfoldElement(Node n, Mat4 m) : this (n, null, null, m)
            {
            }

            public UnfoldElement(Node n, UnfoldElement stackParent, Mat4 m) : this(n, stackParent, null, m)
            {
            }

            public UnfoldElement(Node n, Edge e, Mat4 m) : this(n, null, e, m)
            {
            }

            /// <summary>
            /// The order matters. TotalTransform is set before the shape polygons are transformed,
            /// and Openings exists before PopulateOpenings reads it. Stack children come last and
            /// are built with this element's TotalTransform.
            /// </summary>
            private UnfoldElement(Node n, UnfoldElement stackParent, Edge e, Mat4 m)
            {
                Node = n;
                StackParent = stackParent;
                Edge = e;
                TotalTransform = m;
                PopulateShapePolys();
                Openings = new WallOpenings(Node.Surface.GetWallOpenings());
                PopulateOpenings();

                PopulateStackChildren();
            }

            private void PopulateStackChildren()
            {
                foreach (var stackChild in Node.StackChildren)
                {
                    // Recursion builds the whole stack tree, and each child records this element
                    // as its StackParent.
                    var ue = new UnfoldElement(stackChild.Value, this, this.TotalTransform);
                    StackChildren.Add(ue.Node.Index, ue);
                }
            }

            private void PopulateShapePolys()
            {
                var wallGeometry = Node.Geometry3d;
                var transformed = GetNewListTransformed(wallGeometry, TotalTransform);

                PolygonsTransformed.AddRange(transformed);
            }

            private void PopulateOpenings()
            {
                var opens1 = new PolygonsNS.Polygons();
                foreach (var openingInfo in Openings)
                {
                    // Every opening's surface polygons are collected at parameter 0, then
                    // transformed together by TotalTransform.
                    var surfaceList = openingInfo.GetSurfacePolys(Node.Surface, 0);
                    opens1.AddRange(surfaceList);
                }
                var opens = GetNewListTransformed(opens1, TotalTransform);

                HolesTransformed.AddRange(opens);
            }

            /// <summary>
            /// transforms each element from TotalTransform to Page
            /// </summary>
            public void MyChildrenAndITransformToTotalTransformAndApplyAndUpdatePagePolys(Mat4 t)
            {
                // The page matrix is applied to polygons already in TotalTransform space.
                // PageTransform records the combined matrix, and children receive the same t.
                PolygonsPage = GetNewListTransformed(PolygonsTransformed, t);
                HolesPage = GetNewListTransformed(HolesTransformed, t);
                PageTransform = t * TotalTransform;
                foreach (var sub in StackChildren)
                    sub.Value.MyChildrenAndITransformToTotalTransformAndApplyAndUpdatePagePolys(t);
            }

            public PolygonsNS.Polygons MyChildrenAndIPolygonsTransformed()
            {
                // Returns a new list in preorder, this element's polygons before its children's,
                // so callers can add to it freely.
                var answer = new PolygonsNS.Polygons(PolygonsTransformed);
                foreach (var sub in StackChildren)
                {
                    var sublist = sub.Value.MyChildrenAndIPolygonsTransformed();
                    answer.AddRange(sublist);
                }
                return answer;
            }

            public PolygonsNS.Polygons MyChildrenAndIPolygonsPage()
            {
                var answer = new PolygonsNS.Polygons(PolygonsPage);
                foreach (var sub in StackChildren)
                {
                    var sublist = sub.Value.MyChildrenAndIPolygonsPage();
                    answer.AddRange(sublist);
                }
                return answer;
            }

            public PolygonsNS.Polygons MyChildrenAndIHolesPage()
            {
                var answer = new PolygonsNS.Polygons(HolesPage);
                foreach (var sub in StackChildren)
                {
                    var sublist = sub.Value.MyChildrenAndIHolesPage();
                    answer.AddRange(sublist);
                }
                return answer;
            }

            /// <summary>
            /// Lazily yields this element first, then every descendant depth-first.
            /// </summary>
            public IEnumerable<UnfoldElement> MyChildrenAndI()
            {
                yield return this;
                foreach (var sub in StackChildren)
                {
                    foreach (var child in sub.Value.MyChildrenAndI())
                    {
                        yield return child;
                    }
                }
            }

            public int HowManyPolygons()
            {
                // Counts only this element's own polygons and holes, not its stack children's.
                return PolygonsTransformed.Count + HolesTransformed.Count;
            }

            public string DumpPoints()
            {
                string answer = PolygonsTransformed.DumpPoints();
                answer += HolesTransformed.DumpPoints();
                return answer;
            }

            public static string GetOpeningLabelSuffixText(int openingIndex)
            {
                // Suffixes are one-based: opening index 0 gives "1".
                return (openingIndex + 1).ToString();
            }

            public string GetOpeningFullLabelText(int openingIndex)
            {
                return GetLabelText() + GetOpeningLabelSuffixText(openingIndex);
            }

            public string GetLabelText()
            {
                return Base26.ConvertFrom(Node.Index);
            }

            /// <summary>
            /// Takes the first available of three sources. With material shapes, it sums "SF" over
            /// shapes that are neither foundation nor soffit, and shapes lacking the variable add
            /// nothing. Even an all-missing case returns 0 without falling back. Otherwise it uses
            /// the surface's "SF", and failing that the scaled Area3d minus the openings area.
            /// </summary>
            public double GetArea()
            {
                double answer = 0.0;
                if (Node.MaterialShapes.Count > 0)
                {
                    for (int i = 0; i < Node.MaterialShapes.Count; i++)
                    {
                        if (!IsMaterialFoundationOrSoffit(i) && Node.MaterialShapes[i].GetVariable("SF", out var d1, null, false))
                            answer += d1;
                    }
                    return answer;
                }
                else if (Node.Surface.GetVariable("SF", out answer, null, false))
                {
                    return answer;
                }
                // Reached only when there are no material shapes and the surface has no "SF". The
                // failed lookup's output is replaced by this computed value.
                return Node.Area3d * 0.00000043055641666838886 - GetOpeningsArea();
            }

            /// <summary>
            /// A single page polygon means the whole element, so GetArea is returned whatever
            /// materialIndex is. Otherwise the page holes are cut from the chosen material polygon
            /// in XY with tolerance 0.001. The areas left in atmp are subtracted, and the sum is
            /// scaled. An index outside PolygonsPage throws.
            /// </summary>
            public double GetMaterialAreaSquareFeet(int materialIndex)
            {
                if(PolygonsPage.Count == 1)
                {
                    return GetArea();
                }
                var singleList = new PolygonsNS.Polygons();
                singleList.Add(PolygonsPage[materialIndex]);
                var atmp = new PolygonsNS.Polygons();

                var flist = PolygonsNS.PolygonsEpsilon.AminusBXY(singleList, HolesPage, atmp, 0.001);
                var sum = 0.0;
                foreach (var p in flist)
                    sum += p.Area();
                foreach (var p in atmp)
                    sum -= p.Area();
                var answer = sum * 0.00000043055641666838886;
                return answer;
            }

            /// <summary>
            /// Out-of-range indices, including any index when there are no shapes, count as
            /// ordinary material rather than foundation or soffit.
            /// </summary>
            public bool IsMaterialFoundationOrSoffit(int i)
            {
                if (i == 0 && Node.MaterialShapes.Count == 0)
                    return false;
                if (i >= Node.MaterialShapes.Count || i < 0)
                    return false;
                return (Node.MaterialShapes[i].TypeOfMaterial == MaterialShape.MaterialType.Foundation || Node.MaterialShapes[i].TypeOfMaterial == MaterialShape.MaterialType.Soffit);
            }
            
            /// <summary>
            /// Uses the same three-tier order as GetArea, but with "WOSF". The computed fallback
            /// sums HolesPage, so it gives 0 until page polygons exist.
            /// </summary>
            public double GetOpeningsArea()
            {
                var answer = 0.0;
                if (Node.MaterialShapes.Count > 0)
                {
                    for (var i = 0; i < Node.MaterialShapes.Count; i++)
                    {
                        if (!IsMaterialFoundationOrSoffit(i))
                            answer += GetOpeningAreaForMaterialSquareFeet(i);
                    }
                    return answer;
                }
                else if (Node.Surface.GetVariable("WOSF", out answer, null, false))
                {
                    return answer;
                }
                else
                {
                    answer = 0.0;
                    foreach (var poly in HolesPage)
                        answer += poly.Area();
                    return answer * 0.00000043055641666838886;
                }
            }

            /// <summary>
            /// For a valid shape index, it uses that shape's "WOSF", or else the area where each
            /// page hole overlaps that material's page polygon. Any other index falls back to the
            /// whole element's openings area.
            /// </summary>
            public double GetOpeningAreaForMaterialSquareFeet(int materialIndex)
            {
                if (materialIndex < Node.MaterialShapes.Count && materialIndex >= 0)
                {
                    if (Node.MaterialShapes[materialIndex].GetVariable("WOSF", out var dGot, null, false))
                    {
                        return dGot;
                    }
                    else
                    {
                        var sum = 0.0;
                        var p = PolygonsPage[materialIndex];
                        foreach (var i in HolesPage)
                        {
                            var polys = PolygonsNS.PolygonsEpsilon.IntersectAllPolysXY(i, p, 1e-3);
                            foreach (var p1 in polys)
                                sum += p1.Area();
                        }
                        return sum * 0.00000043055641666838886;
                    }
                }
                else
                    return GetOpeningsArea();
            }

            /// <summary>
            /// Without a stored "WOP", it intersects each hole with the material polygon and adds a
            /// side of the intersection only when both its endpoints lie within 0.001 of that
            /// hole's outline. For example, a rectangular hole wholly inside the material yields
            /// the hole itself, so all four sides count.
            /// </summary>
            public double GetOpeningPerimeterForMaterialFeet(int materialIndex)
            {
                if (materialIndex < Node.MaterialShapes.Count && materialIndex >= 0)
                {
                    if (Node.MaterialShapes[materialIndex].GetVariable("WOP", out double dGot, null, false))
                        return dGot;
                    else
                    {
                        var p = PolygonsPage[materialIndex];
                        var sum = 0.0;
                        foreach (var i in HolesPage)
                        {
                            var interList = 
                                PolygonsNS.PolygonsEpsilon.IntersectAllPolysXY(i, p, 1e-3);
                            foreach (var inter in interList)
                            {
                                for (var j = 0; j < inter.Count; j++)
                                {
                                    inter.GetSide(j, out var pt1, out var pt2);
                                    if (IsPointOnPerimeter(i, pt1) && IsPointOnPerimeter(i, pt2))
                                        sum += pt1.Distance(pt2);
                                }
                            }
                        }                       
                        return sum * 0.0006561679790026247;
                    }
                }
                else
                    return GetOpeningsPerimeter();
            }

            /// <summary>
            /// Tests in XY against every side of the polygon and stops at the first side within
            /// 0.001 of the point.
            /// </summary>
            private bool IsPointOnPerimeter(PolygonsNS.Polygon poly, PointD pt)
            {
                for (var i = 0; i < poly.Count; i++)
                {
                    if (poly.GetSide(i).IsPtOnSegXY(pt, 0.001))
                        return true;
                }
                return false;
            }

            /// <summary>
            /// Uses the same three-tier order as GetOpeningsArea, with "WOP" and perimeters, and
            /// falls back to the full perimeter of every page hole.
            /// </summary>
            public double GetOpeningsPerimeter()
            {
                var answer = 0.0;
                if (Node.MaterialShapes.Count > 0)
                {
                    for (var i = 0; i < Node.MaterialShapes.Count; i++)
                    {
                        if (!IsMaterialFoundationOrSoffit(i))
                            answer += GetOpeningPerimeterForMaterialFeet(i);
                    }
                    return answer;
                }
                else if (Node.Surface.GetVariable("WOP", out answer, null, false))
                {
                    return answer;
                }
                else
                {
                    answer = 0.0;
                    foreach (var poly in HolesPage)
                        answer += poly.Perimeter();
                    return answer * 0.0006561679790026247;
                }
            }
            /// <summary>
            /// Any index without a matching shape, including every index when there are no shapes,
            /// falls back to the surface's material. GetItemCode below follows the same rule.
            /// </summary>
            public string GetMaterial(int materialIndex)
            {
                if (materialIndex < 0 || materialIndex >= Node.MaterialShapes.Count)
                    return Node.Surface.PIMaterial;
                return Node.MaterialShapes[materialIndex].PIMaterial;
            }
            public string GetItemCode(int materialIndex)
            {
                if (materialIndex < 0 || materialIndex >= Node.MaterialShapes.Count)
                    return Node.Surface.PIItemCode;
                return Node.MaterialShapes[materialIndex].PIItemCode;
            }
            /// <summary>
            /// Sorts by area including stack children, larger first. A null entry counts as area
            /// -1, so it comes after any element with non-negative area.
            /// </summary>
            public static int CompareByArea(UnfoldElement a, UnfoldElement b)
            {
                double areaA;
                if (a == null)
                    areaA = -1;
                else
                    areaA = a.Node.MyChildrenAndIArea3D();
                double areaB;
                if (b == null)
                    areaB = -1;
                else
                    areaB = b.Node.MyChildrenAndIArea3D();
                return areaB.CompareTo(areaA);
            }
        }
        #endregion UnfoldElement

        #region UnfoldElements
        /// <summary>
        /// Numbers materials across walls in list order, skipping page polygons that are foundation
        /// or soffit. GetMaterialCount, GetWallAndMaterialIndex and EnumerateMaterialUnfoldElements
        /// share this numbering. For example, wall A with three page polygons whose index 1 is
        /// soffit, then wall B with two, gives A0→0, A2→1, B0→2, B1→3, for a count of 4.
        /// </summary>
        public class UnfoldElements : List<UnfoldElement>, IDumpableObject
        {
            public GraphExteriorSurface GES
            {
                get
                {
                    // Returns the first non-null GES among the items, skipping null items.
                    foreach (var item in this)
                    {
                        if (item != null)
                        {
                            var ges = item.GES;
                            if (ges != null)
                                return ges;
                        }
                    }
                    return null;
                }
            }
            public int GetMaterialCount()
            {
                int answer = 0;
                foreach (var item in this)
                {
                    for (int i = 0; i < item.PolygonsPage.Count; i++)
                    {
                        if (!item.IsMaterialFoundationOrSoffit(i))
                            answer++;
                    }
                }
                return answer;
            }
            public string DumpPoints()
            {
                string answer = "";
                foreach (var item in this)
                {
                    answer += item.DumpPoints() + "\n";
                }
                return answer;
            }
            /// <summary>
            /// Walks the same numbering until it reaches totalIndex. An index past the last
            /// material gives a null element and material index -1.
            /// </summary>
            public void GetWallAndMaterialIndex(int totalIndex, out UnfoldElement element, out int materialIndex)
            {
                int soFarIndex = 0;
                foreach (var wall in this)
                {
                    for (int i = 0; i < wall.PolygonsPage.Count; i++)
                    {
                        if (!wall.IsMaterialFoundationOrSoffit(i))
                        {
                            if (soFarIndex == totalIndex)
                            {
                                element = wall;
                                materialIndex = i;
                                return;
                            }
                            soFarIndex++;
                        }
                    }
                }
                element = null;
                materialIndex = -1;
            }

            /// <summary>
            /// every eligible material in this set
            /// </summary>
            public IEnumerable<Tuple<int, UnfoldElement>> EnumerateMaterialUnfoldElements(int startIndex)
            {
                // Skips the first startIndex eligible materials but keeps counting them, so the
                // yielded positions match GetWallAndMaterialIndex. Each item pairs the material
                // index with its wall, and evaluation is lazy.
                int soFarIndex = 0;
                foreach (var wall in this)
                {
                    for (int i = 0; i < wall.PolygonsPage.Count; i++)
                    {
                        if (!wall.IsMaterialFoundationOrSoffit(i))
                        {
                            if (soFarIndex >= startIndex)
                                yield return Tuple.Create(i, wall);
                            soFarIndex++;
                        }
                    }
                }
            }

        }
        #endregion UnfoldElements

        #region UnfoldElementLine
        /// <summary>
        /// An ordered row of elements. The StructureGroups helpers place and align it on a page.
        /// </summary>
        public class UnfoldElementLine : List<UnfoldElement>, IDumpableObject
        {
            public GraphExteriorSurface GES
            {
                get
                {
                    foreach (var item in this)
                    {
                        if (item != null)
                        {
                            var ges = item.GES;
                            if (ges != null)
                                return ges;
                        }
                    }
                    return null;
                }
            }
            public string DumpPoints()
            {
                string answer = "";
                foreach (var item in this)
                {
                    answer += item.DumpPoints() + "\n";
                }
                return answer;
            }
        }
        #endregion UnfoldElementLine

        #region UnfoldElementPage
        /// <summary>
        /// A page made of lines. GES comes from the first line that has one.
        /// </summary>
        public class UnfoldElementPage : List<UnfoldElementLine>
        {
            public GraphExteriorSurface GES
            {
                get
                {
                    foreach (var item in this)
                    {
                        if (item != null)
                        {
                            var ges = item.GES;
                            if (ges != null)
                                return ges;
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Flattens every line and every element's stack tree in preorder, so the material
            /// numbering of the result includes stack children.
            /// </summary>
            public UnfoldElements GetListOfAllUnfoldElements()
            {
                var answer = new UnfoldElements();
                foreach (var row in this)
                    foreach (var item in row)
                        foreach (var item1 in item.MyChildrenAndI())
                            answer.Add(item1);
                return answer;
            }
        }
        #endregion UnfoldElementPage

        #region InfoClasses
        /// <summary>
        /// Holds the display text of one door row together with the numeric perimeter and area
        /// behind it.
        /// </summary>
        public class PISummaryDoorInfo
        {
            WallOpening OpeningRef;
            public string Item;
            public string Width;
            public string Height;
            public string Perimeter;
            public string Area;
            public string Label;
            public string ItemCode;
            public double PerimeterValue;
            public double AreaValue;
            public PISummaryDoorInfo(WallOpening openingRef, string item, string width, string height, string perimeter, string area, string label, string itemCode, double perimeterValue, double areaValue)
            {
                OpeningRef = openingRef;
                Item = item;
                Width = width;
                Height = height;
                Perimeter = perimeter;
                Area = area;
                Label = label;
                ItemCode = itemCode;
                PerimeterValue = perimeterValue;
                AreaValue = areaValue;
            }
        }
        /// <summary>
        /// Holds the display text of one window row, including its shape text, with numeric
        /// perimeter and area.
        /// </summary>
        public class PISummaryWindowInfo
        {
            WallOpening OpeningRef;
            public string Width;
            public string Height;
            public string Perimeter;
            public string Area;
            public string Shape;
            public string Label;
            public string ItemCode;
            public double PerimeterValue;
            public double AreaValue;
            public PISummaryWindowInfo(WallOpening openingRef, string width, string height, string perimeter, string area, string shape, string label, string itemCode, double perimeterValue, double areaValue)
            {
                OpeningRef = openingRef;
                Width = width;
                Height = height;
                Perimeter = perimeter;
                Area = area;
                Shape = shape;
                Label = label;
                ItemCode = itemCode;
                PerimeterValue = perimeterValue;
                AreaValue = areaValue;
            }
        }
        public class PISummaryInfo
        {
            /// <summary>
            /// Indexed as section, row, column, and each cell holds display text.
            /// </summary>
            public List<List<List<string>>> Data = new List<List<List<string>>>();
            /// <summary>
            /// Looks up one cell and returns false with empty text for any out-of-range index.
            /// isTotal marks the last row of every section except section 2. For example, in a
            /// four-row section 0, row 3 is a total, and nothing in section 2 is.
            /// </summary>
            public bool GetPISummaryInfo(int sectionID, int rowIndex, int colIndex, out string strValue, out bool isTotal)
            {
                if (sectionID < 0 || sectionID >= Data.Count)
                {
                    strValue = "";
                    isTotal = false;
                    return false;
                }
                var section = Data[sectionID];
                isTotal = (sectionID != 2) && rowIndex == section.Count - 1;
                if (rowIndex < 0 || rowIndex >= section.Count)
                {
                    strValue = "";
                    return false;
                }
                var row = section[rowIndex];
                if (colIndex < 0 || colIndex >= row.Count)
                {
                    strValue = "";
                    return false;
                }
                strValue = row[colIndex];
                return true;
            }
        }
        #endregion InfoClasses
    }
}
