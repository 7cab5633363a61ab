/*
 * Proposes candidate roof lines for a sketch. Reset loads a roof wire frame into a dictionary of
 * vertices keyed by location and a list of edges, and the query methods then probe that graph from
 * a point. GetPossibleEdges gathers two kinds of segment: segments from the point to each
 * reachable vertex and, optionally, rays in eight directions to the nearest edge. It types each
 * segment by previewing it at both end vertices and reconciling the two answers in PickLineType,
 * then filters, sorts and groups the segments into edge sets. GetAllPossibleEdgesAtPoint runs that
 * pipeline several times under different flag settings, puts special-case sets at the front and
 * removes near-duplicate sets. The five public flags are shared state read throughout the
 * pipeline; methods that override them save and restore them, and GetFixedEdges types the loaded
 * edges in place.
 */
namespace Sketch.Busi
{
    /// <summary>
    /// The constructor leaves Edges and Vertices empty, so queries find nothing until Reset has
    /// loaded a wire frame.
    /// </summary>
    public class ASV2InteriorLineFinder : IASV2InteriorLineFinder
    {
        /// <summary>
        /// Optional annotation rectangle. When it is null, the pixel-quality checks are skipped,
        /// the snap-grid and vertex comparer is used for sorting, and GetAllPossibleEdgesAtPoint
        /// keeps every first-pass set.
        /// </summary>
        private AnnoRectNew _annoRect;
        /// <summary>
        /// Either the bounding-cube diagonal of the annotation rectangle or the large default.
        /// GetClosestEdgeIntersection passes it as the length argument of every probe segment it
        /// builds.
        /// </summary>
        private readonly double _annoRectLength;
        /// <summary>
        /// Outline of the loaded wire frame, set by Reset. It is null until then, and while it is
        /// null the inside-polygon checks in GetPossibleEdges and RemoveInvalidEdges are skipped.
        /// </summary>
        private Sys.Polygon _boundingPoly;

        public ASV2InteriorLineFinder(AnnoRectNew annoRect)
        {
            _annoRect = annoRect;
            Edges = new System.Collections.Generic.List<ASV2Edge>();
            Vertices = new System.Collections.Generic.Dictionary<Sys.PointD, ASV2Vertex>();

            if (!(_annoRect is null))
            {
                // GetBoundingCube is called with null, and only the cube's diagonal length is kept
                // from it.
                Sys.BoundingCube cube = _annoRect.GetBoundingCube(null);
                _annoRectLength = cube.DiagonalLength;
            }
            else
            {
                // arbitrarily set to some extremely large number: 5000 feet
                _annoRectLength = 1524000d;
            }

            // Default flags: unknown types are kept, ortho rays are on, multi-segment sets are on,
            // edges are sorted by quality rather than length, and only the standard type previews
            // run, without the all-line-types fallback.
            RemoveUnknowns = false;
            IncludeOrthoLines = true;
            UseMultipleLineSegs = true;
            SortByLength = false;
            UseAllLineTypes = false;
        }

        /// <summary>
        /// Replaces the whole graph with the given wire frame. A null frame returns at once and
        /// leaves the previous Edges, Vertices and bounding polygon in place. Points are loaded
        /// before lines so that each line can be linked to the vertices at its end points.
        /// </summary>
        public void Reset(RoofWireFrame roofWireFrame)
        {
            if (roofWireFrame is null)
                return;

            System.Collections.Generic.IEnumerable<RoofWirePoint> points = roofWireFrame.GetPoints(-1);
            Vertices = new System.Collections.Generic.Dictionary<Sys.PointD, ASV2Vertex>();
            foreach (RoofWirePoint p in points)
            {
                ASV2Vertex v = new ASV2Vertex(p.PointXY);
                // Points with an equal PointXY collapse into one vertex, and the first such point
                // is the one kept.
                if (!Vertices.ContainsKey(v.Point)) // we can and will duplicate vertices
                    Vertices.Add(v.Point, v);
            }

            System.Collections.Generic.IEnumerable<RoofWireLine> lines = roofWireFrame.GetRoofWireLines(-1);
            Edges = new System.Collections.Generic.List<ASV2Edge>();
            foreach (RoofWireLine l in lines)
            {
                // A line whose end does not exactly match a vertex key is still added to Edges,
                // but it is not linked to any vertex at that end.
                ASV2Edge ev = new ASV2Edge(l);
                if (Vertices.ContainsKey(ev.StartPoint))
                    Vertices[ev.StartPoint].Add(ev);
                if (Vertices.ContainsKey(ev.EndPoint))
                    Vertices[ev.EndPoint].Add(ev);

                Edges.Add(ev);
            }

            // From here on, GetPossibleEdges returns nothing for a point outside this polygon.
            _boundingPoly = roofWireFrame.GetBoundingPolygon();
        }

        #region Miscellaneous

        /// <summary>
        /// Indicates whether unknown lines should be removed
        /// </summary>
        public bool RemoveUnknowns { get; set; }

        /// <summary>
        /// Indicates whether to include horizontal and vertical lines
        /// </summary>
        public bool IncludeOrthoLines { get; set; }

        /// <summary>
        /// Indicates whether to allow multiple line segments
        /// Multiple line segments will be determined linearly or the top element in the list
        /// </summary>
        public bool UseMultipleLineSegs { get; set; }

        /// <summary>
        /// Indicates whether to sort edges solely by length
        /// Otherwise, edges will be sorted by their determined quality
        /// This must be false for roof details
        /// </summary>
        public bool SortByLength { get; set; }

        /// <summary>
        /// Indicates whether all defined edge and vertex combination types are to be used
        /// </summary>
        public bool UseAllLineTypes { get; set; }
        #endregion

        #region Grid
        /// <summary>
        /// Optional. When it is null, AddRidges returns nothing, PushSnapEdgesToFront does nothing,
        /// and the no-annotation comparer skips its snap-line test.
        /// </summary>
        private ASV2InteriorLineSnapGrid _snapGrid;

        /// <summary>
        /// An <see cref="ASV2InteriorLineSnapGrid"/> that will be used to help determine edges
        /// </summary>
        public ASV2InteriorLineSnapGrid SnapGrid
        {
            set
            {
                _snapGrid = value;
            }
            
            get
            {
                return _snapGrid;
            }
        }
        #endregion

        #region Edges
        /// <summary>
        /// A list of all edges in the room geometry
        /// </summary>
        public System.Collections.Generic.List<ASV2Edge> Edges { get; private set; }
        #endregion

        #region Vertices
        /// <summary>
        /// A dictionary of all vertices in the room geometry where Key is the location and Value is the vertex itself
        /// </summary>
        public System.Collections.Generic.Dictionary<Sys.PointD, ASV2Vertex> Vertices { get; private set; }
        #endregion

        #region Generating an Edge

        /// <summary>
        /// Determines the line type of an edge given the mouse down point and the current mouse position
        /// </summary>
        /// <param name="mouseDownPt">The point that the mouse was initially pressed</param>
        /// <param name="currentMousePt">The current position of the mouse</param>
        /// <returns>The line type of the edge between the given points</returns>
        public RoofWireLineType GetEdgeType(Sys.PointD mouseDownPt, Sys.PointD currentMousePt)
        {
            // Builds a temporary edge between the two points and types it against the vertices
            // that GetVertexAtPoint finds at each end. The edge is never added to Edges.
            var edge = new ASV2Edge(new Sys.LineSeg(mouseDownPt, currentMousePt), RoofWireLineType.None);
            InitializeEdgeVerticesAndEdgeType(edge);

            // Only a None or Invalid result triggers the all-line-types retry; any other type is
            // returned as it is.
            if (edge.LineType == RoofWireLineType.Invalid || edge.LineType == RoofWireLineType.None)
                InitializeEdgeTypeUseAllLines(edge);

            return edge.LineType;
        }
        #endregion

        /// <summary>
        /// Gets all possible edges at a point while resetting and restoring AutoSketch settings
        /// </summary>
        /// <param name="mousePt">A point where a line might be trying to be created</param>
        /// <returns>All possible edge sets at a point</returns>
        public System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> GetAllPossibleEdgesAtPoint(Sys.PointD mousePt)
        {
            // Saves the caller's flags so they can be restored after the passes below, since each
            // pass sets its own combination.
            bool removeUnknowns = RemoveUnknowns;
            bool includeOrthoLines = IncludeOrthoLines;
            bool useMultipleLineSegs = UseMultipleLineSegs;
            bool sortByLength = SortByLength;
            bool useAllLineTypes = UseAllLineTypes;

            var all = new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            // First pass: vertex segments and ortho rays, one edge per set, sorted by quality, or
            // by the snap-grid and vertex comparer when there is no annotation rectangle.
            RemoveUnknowns = false;
            IncludeOrthoLines = true;
            UseMultipleLineSegs = false;
            SortByLength = false;
            UseAllLineTypes = false;
            System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> possibly1 = GetPossibleEdges(mousePt);

            if (_annoRect is null)
            {
                // if we do not check for snap lines then we must use all edge sets
                all.AddRange(possibly1);
            }
            else
            {
                // otherwise, we push the greatest 12 foot+ segments up

                // first pass for sets made up only of segments longer than 12 feet
                foreach (System.Collections.Generic.List<ASV2Edge> set in possibly1)
                {
                    // A set qualifies only if every edge in it is longer than 12192 units, which
                    // is 12 feet at the scale of the constructor's 5000-foot default. A single
                    // short edge drops the whole set.
                    bool add = true;
                    foreach (ASV2Edge e in set)
                    {
                        if (e.LineSeg.GetLengthXY() <= 12192)
                        {
                            add = false;
                            break;
                        }
                    }

                    if (add)
                    {
                        all.Add(set);
                    }
                }

                // Second pass: no ortho rays and shortest edges first. Its sets are appended after
                // the long first-pass sets, so they rank below those sets.
                RemoveUnknowns = false;
                IncludeOrthoLines = false;
                UseMultipleLineSegs = false;
                SortByLength = true;
                UseAllLineTypes = false;
                System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> possibly2 = GetPossibleEdges(mousePt);
                all.AddRange(possibly2);

                // Deduplicating here also removes null and empty sets, which PushSnapEdgesToFront
                // relies on when it reads set.Count and set[0].
                RemoveDuplicateEdgeSets(all);
                PushSnapEdgesToFront(all);
            }

            // exceptions for specific vertices where we want to precalculate what the next possible line is to auto-find it
            // these lines go to the top of the list
            AddExceptions(mousePt, all);
            // The exception sets now sit at the front, and the dedupe keeps the earlier set when
            // the two tie. So an exception set beats a later near-duplicate unless that duplicate
            // ends on more known vertices.
            RemoveDuplicateEdgeSets(all);

            // always check for all possible vertices after checking all other types
            all.AddRange(AddAllVertexTypes(mousePt));
            // These sets come last, so they rank below all earlier sets unless the dedupe swaps
            // one of them into an earlier slot.
            RemoveDuplicateEdgeSets(all);

            // The caller's flags are restored here, just before the method's single return.
            RemoveUnknowns = removeUnknowns;
            IncludeOrthoLines = includeOrthoLines;
            UseMultipleLineSegs = useMultipleLineSegs;
            SortByLength = sortByLength;
            UseAllLineTypes = useAllLineTypes;

            return all;
        }

        #region Remove Invalid Edges
        /// <summary>
        /// Runs through all of the edges while for each one that has failed some algorithm (ie, does not line up properly)
        /// This continues until no edges fail the algorithm, in where the fixed line types are then returned PRIOR to being committed
        /// </summary>
        /// <returns>Any edges that line up properly with a line type indicated</returns>
        public System.Collections.Generic.List<IASV2Edge> GetFixedEdges()
        {
            // Repeats full passes over Edges until a pass types nothing new. An edge typed in one
            // pass gives its neighbours a typed edge, which can let them resolve in the next pass.
            // Edges are typed in place, and each edge is returned at most once because a typed
            // edge is skipped afterwards.
            var fixedEdges = new System.Collections.Generic.List<IASV2Edge>();
            bool checkAgain = true;
            while (checkAgain)
            {
                checkAgain = false;
                foreach (ASV2Edge startEdge in Edges)
                {
                    if (startEdge is null)
                        continue;

                    // Edges that already have a type are skipped, and this is what lets the loop
                    // end.
                    if (startEdge.LineType == RoofWireLineType.None || startEdge.LineType == RoofWireLineType.Invalid)
                    {
                        if (startEdge.LineType == RoofWireLineType.Invalid)
                        {
                            // Resets Invalid to None first. startLineType and endLineType fall
                            // back to the edge's own type when an end has no vertex, and a
                            // leftover Invalid there would make PickLineType return Invalid.
                            startEdge.LineType = RoofWireLineType.None;
                        }

                        RoofWireLineType startLineType = startEdge.LineType;
                        ASV2Vertex startVertex = startEdge.StartVertex;
                        if (!(startVertex is null) && !(startVertex.Edges is null))
                        {
                            // The edge is removed from a copy of its vertex's edge list, so the
                            // type tree sees only the neighbouring edges while the vertex's own
                            // list stays unchanged.
                            System.Collections.Generic.List<ASV2Edge> startBordering = new System.Collections.Generic.List<ASV2Edge>(startVertex.Edges);
                            startBordering.Remove(startEdge);
                            startLineType = ASV2EdgeTypeTree.GetLineType_UseAllLineTypes(startBordering, startEdge);
                        }

                        RoofWireLineType endLineType = startEdge.LineType;
                        ASV2Vertex endVertex = startEdge.EndVertex;
                        if (!(endVertex is null) && !(endVertex.Edges is null))
                        {
                            System.Collections.Generic.List<ASV2Edge> endBordering = new System.Collections.Generic.List<ASV2Edge>(endVertex.Edges);
                            endBordering.Remove(startEdge);
                            endLineType = ASV2EdgeTypeTree.GetLineType_UseAllLineTypes(endBordering, startEdge);
                        }

                        // Example: the start end gives Valley and the end end gives None, so the
                        // edge becomes Valley, is returned, and forces another pass.
                        startEdge.LineType = PickLineType(startLineType, endLineType, startVertex, endVertex);

                        if (startEdge.LineType != RoofWireLineType.None && startEdge.LineType != RoofWireLineType.Invalid)
                        {
                            checkAgain = true;
                            fixedEdges.Add(startEdge);
                        }
                    }
                }
            }

            return fixedEdges;
        }
        #endregion

        #region Add Exceptions

        /// <summary>
        /// Collects special-case sets in a fixed order and inserts them all, in that order, at the
        /// front of edgeSets, ahead of every normal candidate. The order is: hip-top pairs, a
        /// valley with its top ridge, ridges off walls, and then tie-in valleys.
        /// </summary>
        private void AddExceptions(Sys.PointD mousePt, System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> edgeSets)
        {
            if (edgeSets is null)
                return;

            var exceptions = new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            // hip tops
            exceptions.AddRange(AddHipTops(edgeSets));

            // ridge insets
            foreach (System.Collections.Generic.List<ASV2Edge> set in edgeSets)
            {
                // Only sets made of a single valley are extended, and the top ridge is searched
                // for from both ends of that valley.
                if (set.Count == 1)
                {
                    ASV2Edge valley = set[0];
                    if (!(valley is null) && valley.LineType == RoofWireLineType.Valley)
                    {
                        System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> vertexExceptions = AddValleyInsetTopRidge(valley.StartVertex, valley);
                        exceptions.AddRange(vertexExceptions);

                        vertexExceptions = AddValleyInsetTopRidge(valley.EndVertex, valley);
                        exceptions.AddRange(vertexExceptions);
                    }
                }
            }

            // possible next ridges
            exceptions.AddRange(AddRidges(mousePt));

            // possible valleys at tie-ins
            // ONLY if no currently defined edge was found
            if (exceptions.Count == 0 && edgeSets.Count == 0)
                exceptions.AddRange(AddValleysToTieIns(mousePt));

            edgeSets.InsertRange(0, exceptions);
        }

        /// <summary>
        /// Collects every HipRidge edge found across all sets, leaving out edges whose
        /// GetLongestBlackLength(null) is -1. It then pairs each two of them that meet at ninety
        /// degrees. Each pair is tested once because stop starts just after start.
        /// </summary>
        private static System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> AddHipTops(System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> edgeSets)
        {
            var exceptions = new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            if (edgeSets is null)
                return exceptions;

            var hips = new System.Collections.Generic.List<ASV2Edge>();
            foreach (System.Collections.Generic.List<ASV2Edge> edgeSet in edgeSets)
            {
                foreach (ASV2Edge edge in edgeSet)
                {
                    if (edge.LineType == RoofWireLineType.HipRidge && edge.GetLongestBlackLength(null) != -1)
                    {
                        hips.Add(edge);
                    }
                }
            }

            for (int start = 0; start < hips.Count; start++)
            {
                ASV2Edge s = hips[start];
                if (s is null)
                    continue;

                for (int stop = start + 1; stop < hips.Count; stop++)
                {
                    ASV2Edge e = hips[stop];
                    if (e is null)
                        continue;

                    if (s.AngleBetween(e) == ASV2Angle.Ninety)
                    {
                        exceptions.Add(new System.Collections.Generic.List<ASV2Edge> { s, e });
                    }
                }
            }

            return exceptions;
        }

        /// <summary>
        /// Runs GetPossibleEdges with the all-line-types fallback on, no ortho rays, and
        /// single-edge sets sorted by length, keeping unknown types. It then restores the caller's
        /// flags.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> AddAllVertexTypes(Sys.PointD mousePt)
        {
            // store previous preferences for later reset
            bool removeUnknowns = RemoveUnknowns;
            bool includeOrthoLines = IncludeOrthoLines;
            bool useMultipleLineSegs = UseMultipleLineSegs;
            bool sortByLength = SortByLength;
            bool useAllLineTypes = UseAllLineTypes;

            RemoveUnknowns = false;
            IncludeOrthoLines = false;
            UseMultipleLineSegs = false;
            SortByLength = true;
            UseAllLineTypes = true;
            System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> all = GetPossibleEdges(mousePt);

            // reset
            RemoveUnknowns = removeUnknowns;
            IncludeOrthoLines = includeOrthoLines;
            UseMultipleLineSegs = useMultipleLineSegs;
            SortByLength = sortByLength;
            UseAllLineTypes = useAllLineTypes;

            return all;
        }

        /// <summary>
        /// Applies only when mousePt is exactly a vertex key. Every edge at that vertex must be
        /// Ridge or Valley, and there must be three or four Ridge edges; any other type there
        /// returns nothing. The Ridge edges are gathered in the list named valleys.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> AddValleysToTieIns(Sys.PointD mousePt)
        {
            if (!Vertices.ContainsKey(mousePt))
                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            System.Collections.Generic.List<ASV2Edge> vertexEdges = Vertices[mousePt].Edges;

            if (vertexEdges is null)
                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            var valleys = new System.Collections.Generic.List<ASV2Edge>();
            foreach (ASV2Edge edge in vertexEdges)
            {
                if (edge.LineType == RoofWireLineType.Ridge)
                {
                    valleys.Add(edge);
                }
                else if (edge.LineType != RoofWireLineType.Valley)
                {
                    return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();
                }
            }

            // Example: two Ridge edges and one Valley edge give a count of 2, so nothing is
            // returned.
            if (valleys.Count != 3 && valleys.Count != 4)
                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            // store previous preferences for later reset
            bool removeUnknowns = RemoveUnknowns;
            bool includeOrthoLines = IncludeOrthoLines;
            bool useMultipleLineSegs = UseMultipleLineSegs;
            bool sortByLength = SortByLength;
            bool useAllLineTypes = UseAllLineTypes;

            // Strict pass: unknown types are dropped, the all-line-types fallback is on, and sets
            // hold one edge each, sorted by length.
            RemoveUnknowns = true;
            IncludeOrthoLines = false;
            UseMultipleLineSegs = false;
            SortByLength = true;
            UseAllLineTypes = true;
            System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> all = GetPossibleEdges(mousePt);

            // reset
            RemoveUnknowns = removeUnknowns;
            IncludeOrthoLines = includeOrthoLines;
            UseMultipleLineSegs = useMultipleLineSegs;
            SortByLength = sortByLength;
            UseAllLineTypes = useAllLineTypes;

            // With four Ridge edges every candidate is kept. With three, the edge at ninety
            // degrees to the other two sets a direction, and candidates pointing away from it are
            // removed.
            if (valleys.Count == 3)
            {
                ASV2Edge valley0 = valleys[0];
                ASV2Edge valley1 = valleys[1];
                ASV2Edge valley2 = valleys[2];

                if (valley0 is null || valley1 is null || valley2 is null)
                    return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

                Sys.PointD dir;
                ASV2Angle angle01 = valley0.AngleBetween(valley1);
                ASV2Angle angle02 = valley0.AngleBetween(valley2);
                ASV2Angle angle12 = valley1.AngleBetween(valley2);
                // If no Ridge edge is at ninety degrees to both of the others, nothing is
                // returned.
                if (angle01 == ASV2Angle.Ninety && angle02 == ASV2Angle.Ninety)
                {
                    // dir is reversed when the edge ends at mousePt, so that it runs outward from
                    // the mouse point along that edge.
                    dir = valley0.LineSeg.GetVectorXY();
                    if (valley0.EndPoint == mousePt)
                        dir = -dir;
                }
                else if (angle01 == ASV2Angle.Ninety && angle12 == ASV2Angle.Ninety)
                {
                    dir = valley1.LineSeg.GetVectorXY();
                    if (valley1.EndPoint == mousePt)
                        dir = -dir;
                }
                else if (angle02 == ASV2Angle.Ninety && angle12 == ASV2Angle.Ninety)
                {
                    dir = valley2.LineSeg.GetVectorXY();
                    if (valley2.EndPoint == mousePt)
                        dir = -dir;
                }
                else
                {
                    return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();
                }

                for (int i = 0; i < all.Count; i++)
                {
                    // UseMultipleLineSegs was false for the pass above, so each set holds one
                    // edge.
                    ASV2Edge edge = all[i][0];

                    Sys.PointD drr = edge.LineSeg.GetVectorXY();

                    if (edge.EndPoint == mousePt)
                        drr = -drr;

                    // A negative dot product means the candidate leaves mousePt more than ninety
                    // degrees away from dir. The index steps back after RemoveAt so that no set is
                    // skipped. Example: dir (1,0) with candidate direction (-1,1) gives -1, so
                    // that candidate is removed; (0,1) gives 0, so it stays.
                    double dotProd = drr.DotProduct(dir);
                    if (dotProd < 0)
                    {
                        all.RemoveAt(i);
                        i--;
                    }
                }
            }

            return all;
        }

        /// <summary>
        /// Offers ridges that start on a wall at mousePt and run perpendicular to it in both
        /// directions, each ending at the nearest edge hit, but only when that edge is also a Wall.
        /// It needs a snap grid, a RidgeAndEdge snap line at the point, and a Wall edge through the
        /// point; otherwise it returns nothing.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> AddRidges(Sys.PointD mousePt)
        {
            if (SnapGrid is null)
                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            System.Collections.Generic.List<AerialSnapLine> snapLines;
            // A false return from GetSnapLinesAtPoint ends the search, and so does a null list.
            if (!SnapGrid.GetSnapLinesAtPoint(mousePt, out snapLines))
                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            if (snapLines is null)
                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            bool filterIsWall = false;
            foreach (AerialSnapLine snapLine in snapLines)
            {
                if (snapLine.SnapLineType == Interface.SnapLineType.RidgeAndEdge || snapLine.SnapLineType == Interface.SnapLineType.RidgeAndEdge)
                {
                    filterIsWall = true;
                    break;
                }
            }

            if (!filterIsWall)
                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            #region PinPoint Wall Filter
            bool filterPinPointsNotLined = false;
            Sys.LineSeg edgeLine = null;
            // The first Wall edge that contains mousePt is used, and any others are ignored.
            foreach (ASV2Edge e in Edges)
            {
                if (e is null || e.LineType != RoofWireLineType.Wall)
                    continue;

                Sys.LineSeg l = e.LineSeg;
                if (l is null || !l.IsPtOnSegXY(mousePt))
                    continue;

                edgeLine = l;
                filterPinPointsNotLined = true;
                break;
            }

            if (!filterPinPointsNotLined)
                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            Sys.PointD edgeVector = edgeLine.GetNonNormalizedVector();
            // The perpendicular is the normalized wall direction turned ninety degrees in XY. Both
            // it and its negation are probed.
            Sys.PointD wallVector = edgeVector.NormalizeXY().RotateXY90();

            // get all possible ridges regardless of razor snap lines
            Sys.PointD wallVector0 = wallVector;
            Sys.PointD wallVector1 = -wallVector;
            var exceptions = new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            // wall vector
            ASV2Edge edgeA;
            // The probe returns null when a collinear edge overlaps it, and then no ridge is
            // proposed in that direction.
            Sys.PointD? penPointA = GetClosestEdgeIntersection(mousePt, wallVector0, out edgeA);
            if (penPointA.HasValue)
            {
                if (!(edgeA is null) && edgeA.LineType == RoofWireLineType.Wall)
                {
                    Sys.PointD end = penPointA.Value;
                    exceptions.Add(new System.Collections.Generic.List<ASV2Edge> { new ASV2Edge(new Sys.LineSeg(mousePt, end), RoofWireLineType.Ridge) });
                }
            }

            // -wall vector
            ASV2Edge edgeB;
            Sys.PointD? penPointB = GetClosestEdgeIntersection(mousePt, wallVector1, out edgeB);
            if (penPointB.HasValue)
            {
                if (!(edgeB is null) && edgeB.LineType == RoofWireLineType.Wall)
                {
                    Sys.PointD end = penPointB.Value;
                    exceptions.Add(new System.Collections.Generic.List<ASV2Edge> { new ASV2Edge(new Sys.LineSeg(mousePt, end), RoofWireLineType.Ridge) });
                }
            }
            #endregion

            return exceptions;
        }

        /// <summary>
        /// Applies only to a vertex with exactly two edges that DoValleysMakeUpDormer accepts. It
        /// pairs the given valley with a Ridge leaving the vertex at forty-five degrees to both of
        /// those edges. Existing vertices are tried first as the far end of the ridge; if none
        /// yields a Ridge, an axis-aligned ray to a Wall is used instead.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> AddValleyInsetTopRidge(ASV2Vertex vertex, ASV2Edge valley)
        {
            if (vertex is null)
                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            System.Collections.Generic.List<ASV2Edge> vertexEdges = vertex.Edges;
            if (vertexEdges is null || vertexEdges.Count != 2)
                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            ASV2Edge a = vertexEdges[0];
            ASV2Edge b = vertexEdges[1];
            if (a is null || b is null || !DoValleysMakeUpDormer(a, b))
                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            var candidateTopRidges = new System.Collections.Generic.List<ASV2Edge>();
            foreach (ASV2Vertex v in Vertices.Values)
            {
                Sys.PointD pt = v.Point;
                // Each candidate runs from the vertex to another vertex in the graph, so its
                // EndPoint is that other vertex. Only candidates at forty-five degrees to both
                // edges are typed.
                var line = new ASV2Edge(new Sys.LineSeg(vertex.Point, pt), RoofWireLineType.None);
                if (line.AngleBetween(a) == ASV2Angle.FortyFive && line.AngleBetween(b) == ASV2Angle.FortyFive)
                {
                    InitializeEdgeVerticesAndEdgeType(line);
                    if (line.LineType == RoofWireLineType.Ridge)
                        candidateTopRidges.Add(line);
                }
            }

            // special case where there are no other ridges
            if (candidateTopRidges.Count == 0)
            {
                // Fallback: the four axis directions are tested in order, and only the first one
                // at forty-five degrees to both edges is probed. Whether or not that probe hits a
                // Wall, the method returns without trying the remaining directions.
                Sys.PointD center = vertex.Point;
                Sys.PointD[] searchUnitDirs = new Sys.PointD[4]{
                    new Sys.PointD(1, 0, 0),
                    new Sys.PointD(0, 1, 0),
                    new Sys.PointD(-1, 0, 0),
                    new Sys.PointD(0, -1, 0)
                };

                for (int i = 0; i < searchUnitDirs.Length; i++)
                {
                    // The point one unit along the direction only serves to build a line for the
                    // angle test; the probe below uses the unit direction itself.
                    Sys.PointD off = center + searchUnitDirs[i];
                    var line = new ASV2Edge(new Sys.LineSeg(center, off), RoofWireLineType.None);
                    if (line.AngleBetween(a) == ASV2Angle.FortyFive && line.AngleBetween(b) == ASV2Angle.FortyFive)
                    {
                        ASV2Edge e;
                        Sys.PointD? pt = GetClosestEdgeIntersection(vertex.Point, searchUnitDirs[i], out e);
                        if (pt.HasValue)
                        {
                            if (!(e is null) && e.LineType == RoofWireLineType.Wall)
                            {
                                off = pt.Value;
                                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>
                                {
                                    new System.Collections.Generic.List<ASV2Edge> { valley, new ASV2Edge(new Sys.LineSeg(center, off), RoofWireLineType.Ridge) }
                                };
                            }
                        }

                        return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();
                    }
                }

                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();
            }

            // With several candidates, the winner is the one whose far end lies nearest to the
            // point where the bisector of the two edges first meets an edge. If the bisector probe
            // finds nothing, no set is returned.
            Sys.PointD mid = GetMidLine(vertex.Point, a, b);
            ASV2Edge midEdge;
            Sys.PointD? midPt = GetClosestEdgeIntersection(vertex.Point, mid, out midEdge);
            if (!midPt.HasValue)
                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            ASV2Edge closest = null;
            double dist = double.MaxValue;
            foreach (ASV2Edge ridge in candidateTopRidges)
            {
                // Because the comparison is strict, a tie in XY distance keeps the earlier
                // candidate.
                double d = ridge.EndPoint.Distance2D(midPt.Value);
                if (d < dist)
                {
                    dist = d;
                    closest = ridge;
                }
            }

            if (closest is null)
                return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();

            return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> {
                new System.Collections.Generic.List<ASV2Edge>{ valley, closest} };
        }

        /// <summary>
        /// Returns true when both edges are Valleys at ninety degrees that share one end point, and
        /// a path closes from the far ends. That path runs from each valley's far end through a
        /// Wall edge at 135 degrees to that valley, and the vertices reached must share a Wall
        /// edge. Any other layout returns false, including valleys that share no end point.
        /// </summary>
        private static bool DoValleysMakeUpDormer(ASV2Edge valley0, ASV2Edge valley1)
        {
            if (valley0 is null || valley1 is null)
                return false;

            if (valley0.LineType != RoofWireLineType.Valley || valley1.LineType != RoofWireLineType.Valley)
                return false;

            if (valley0.AngleBetween(valley1) != ASV2Angle.Ninety)
                return false;

            ASV2Vertex commonVertex0, commonVertex1;
            // Each branch picks the two vertices at the ends opposite the shared point.
            if (valley0.StartPoint == valley1.StartPoint)
            {
                commonVertex0 = valley0.EndVertex;
                commonVertex1 = valley1.EndVertex;
            }
            else if (valley0.StartPoint == valley1.EndPoint)
            {
                commonVertex0 = valley0.EndVertex;
                commonVertex1 = valley1.StartVertex;
            }
            else if (valley0.EndPoint == valley1.StartPoint)
            {
                commonVertex0 = valley0.StartVertex;
                commonVertex1 = valley1.EndVertex;
            }
            else if (valley0.EndPoint == valley1.EndPoint)
            {
                commonVertex0 = valley0.StartVertex;
                commonVertex1 = valley1.StartVertex;
            }
            else
            {
                return false;
            }

            var across0 = new System.Collections.Generic.List<ASV2Vertex>();
            // across0 collects the vertex at the other end of each such Wall edge; which end that
            // is gets decided by comparing the edge's StartVertex with commonVertex0.
            foreach (ASV2Edge e in commonVertex0.Edges)
            {
                if (e.LineType == RoofWireLineType.Wall && e.AngleBetween(valley0) == ASV2Angle.OneThirtyFive)
                {
                    across0.Add(e.StartVertex.Equals(commonVertex0) ? e.EndVertex : e.StartVertex);
                }
            }

            var across1 = new System.Collections.Generic.List<ASV2Vertex>();
            foreach (ASV2Edge e in commonVertex1.Edges)
            {
                if (e.LineType == RoofWireLineType.Wall && e.AngleBetween(valley1) == ASV2Angle.OneThirtyFive)
                {
                    across1.Add(e.StartVertex.Equals(commonVertex1) ? e.EndVertex : e.StartVertex);
                }
            }

            // ridges0 and ridges1 gather every Wall edge at those vertices. A Wall edge found in
            // both lists closes the shape.
            var ridges0 = new System.Collections.Generic.List<ASV2Edge>();
            foreach (ASV2Vertex v in across0)
            {
                foreach (ASV2Edge e in v.Edges)
                {
                    if (e.LineType == RoofWireLineType.Wall)
                        ridges0.Add(e);
                }
            }

            var ridges1 = new System.Collections.Generic.List<ASV2Edge>();
            foreach (ASV2Vertex v in across1)
            {
                foreach (ASV2Edge e in v.Edges)
                {
                    if (e.LineType == RoofWireLineType.Wall)
                        ridges1.Add(e);
                }
            }

            foreach (ASV2Edge e0 in ridges0)
            {
                foreach (ASV2Edge e1 in ridges1)
                {
                    if (e0.Equals(e1))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the XY unit bisector of the two edges as seen from commonPoint. Each vector is
        /// reversed when its edge ends at commonPoint so that both run outward. Example: outward
        /// vectors (4,0) and (0,4) have midpoint (2,2), which normalizes to about (0.707,0.707).
        /// </summary>
        private static Sys.PointD GetMidLine(Sys.PointD commonPoint, ASV2Edge edge0, ASV2Edge edge1)
        {
            Sys.PointD vector0 = edge0.LineSeg.GetVector();
            Sys.PointD vector1 = edge1.LineSeg.GetVector();

            if (edge0.EndPoint == commonPoint)
                vector0 = -vector0;

            if (edge1.EndPoint == commonPoint)
                vector1 = -vector1;

            return (Sys.PointD.GetMidPoint(vector0, vector1)).NormalizeXY();
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// The core candidate pipeline under the current flags: it gathers, types, filters, sorts,
        /// groups and deduplicates. A point outside the bounding polygon gets an empty result
        /// before any other work is done.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> GetPossibleEdges(Sys.PointD mousePt)
        {
            if (!(_boundingPoly is null))
            {
                if (!_boundingPoly.IsPtInside(mousePt, false))
                    return new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();
            }

            // these edging types are nearly garunteed to exist at the point
            // so list them above all other options and if they are found
            // at the point then continue to look for edges, otherwise return immediately
            System.Collections.Generic.List<ASV2Edge> possible = GetVertexEdges(mousePt);

            // Ortho rays are appended after the vertex segments; the sort below decides where they
            // finally land.
            if (IncludeOrthoLines)
            {
                System.Collections.Generic.List<ASV2Edge> orthoEdges = GetOrthoEdges(mousePt);
                possible.AddRange(orthoEdges);
            }

            foreach (ASV2Edge e in possible)
            {
                // Typing happens before RemoveInvalidEdges so that Invalid and None results can be
                // filtered out there.
                InitializeEdgeVerticesAndEdgeType(e);

                if (UseAllLineTypes)
                {
                    if (e.LineType == RoofWireLineType.None || e.LineType == RoofWireLineType.Invalid)
                        InitializeEdgeTypeUseAllLines(e);
                }
            }
            RemoveInvalidEdges(possible);

            // Chooses the sort: by length when SortByLength is set. Otherwise it sorts by pixel
            // quality when there is an annotation rectangle, or by the snap-grid and vertex
            // comparer when there is not.
            if (SortByLength)
            {
                possible.Sort(new SortEdgeByLength());
            }
            else
            {
                if (!(_annoRect is null))
                {
                    possible.Sort(new SortEdgeByQuality(_annoRect));
                }
                else
                {
                    possible.Sort(new SortEdgeAnnoRectNull(SnapGrid, Vertices));
                }
            }

            System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> edgeSets;
            // Multiple sets grow one set per candidate, starting from that candidate's start
            // vertex; single sets wrap each candidate on its own.
            if (UseMultipleLineSegs)
            {
                edgeSets = GetMultipleEdgeSets(possible);
            }
            else
            {
                edgeSets = GetSingleEdgeSets(possible);
            }
            RemoveDuplicateEdgeSets(edgeSets);

            return edgeSets;
        }

        /// <summary>
        /// Moves to the front every single-edge set whose edge lies on a snap line and is shorter
        /// than max. max starts at double.MaxValue, becomes the shortest edge length across all
        /// sets, and is then doubled.
        /// </summary>
        private void PushSnapEdgesToFront(System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> edgeSets)
        {
            if (edgeSets is null || SnapGrid is null)
                return;

            double max = double.MaxValue;
            foreach (System.Collections.Generic.List<ASV2Edge> set in edgeSets)
            {
                if (set is null)
                    continue;

                foreach (ASV2Edge e in set)
                {
                    if (e is null)
                        continue;

                    double len = e.LineSeg.GetLengthXY();
                    if (len < max)
                        max = len;
                }
            }

            max *= 2;

            int moved = 0;
            // Scanning backwards and reinserting at index 0 keeps the moved sets in their original
            // relative order. moved stops the scan before it reaches sets already placed at the
            // front. Example: [A,B,C] with B and C qualifying becomes [C,A,B], then [B,C,A], and
            // the scan ends at A.
            for (int i = edgeSets.Count - 1; i >= moved; i--)
            {
                System.Collections.Generic.List<ASV2Edge> set = edgeSets[i];
                // Only single-edge sets are ever moved.
                if (set.Count == 1 && set[0].IsOnSnapLine(SnapGrid) && set[0].LineSeg.GetLengthXY() < max)
                {
                    edgeSets.RemoveAt(i);
                    edgeSets.Insert(0, set);

                    // index starts at one less
                    i++;
                    moved++;
                }
            }
        }

        /// <summary>
        /// Removes all edges of type Invalid or edges with the type Unknown when it is not allowed
        /// </summary>
        /// <param name="edges">The edges to be evaluated</param>
        private void RemoveInvalidEdges(System.Collections.Generic.List<ASV2Edge> edges)
        {
            if (edges is null)
                return;

            // Checks run in order, and the first one that fails removes the edge and steps the
            // index back. They are: Invalid type; None while RemoveUnknowns is on and
            // UseAllLineTypes is off; length under 1524 units, which is 5 feet at the
            // constructor's scale; poor pixel quality; midpoint outside the bounding polygon.
            for (int i = 0; i < edges.Count; i++)
            {
                RoofWireLineType type = edges[i].LineType;
                Sys.LineSeg seg = edges[i].LineSeg;
                if (type == RoofWireLineType.Invalid)
                {
                    edges.RemoveAt(i);
                    i--;
                }
                else if (RemoveUnknowns && !UseAllLineTypes && type == RoofWireLineType.None)
                {
                    edges.RemoveAt(i);
                    i--;
                }
                else if (seg.GetLengthXY() < 1524)
                {
                    edges.RemoveAt(i);
                    i--;
                }
                else
                {
                    // Pixel checks apply only to quality-sorted passes that have an annotation
                    // rectangle. They use the same 0.6 and 10 limits as SortEdgeByQuality.
                    if (!SortByLength && !(_annoRect is null))
                    {
                        if (edges[i].GetWhitePixelPercentage(_annoRect) < 0.6 ||
                            edges[i].GetLongestBlackLength(_annoRect) > 10)
                        {
                            edges.RemoveAt(i);
                            i--;
                            continue;
                        }
                    }

                    Sys.PointD midPt = seg.GetMidPoint();
                    if (!(_boundingPoly is null) && !_boundingPoly.IsPtInside(midPt))
                    {
                        edges.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Given an edge, initializes its bordering vertices and its line type
        /// </summary>
        /// <param name="edge">The edge on which to perform initialization</param>
        private void InitializeEdgeVerticesAndEdgeType(ASV2Edge edge)
        {
            if (edge is null)
                return;

            // Vertices come from GetVertexAtPoint. So an end that lies on an existing edge, rather
            // than at a vertex, is previewed as a vertex that splits that edge.
            ASV2Vertex startVertex = GetVertexAtPoint(edge.StartPoint);
            ASV2Vertex endVertex = GetVertexAtPoint(edge.EndPoint);

            RoofWireLineType startLineType = startVertex.PreviewLineType(edge);
            RoofWireLineType endLineType = endVertex.PreviewLineType(edge);

            // The type is picked before the edge is added to either vertex, so each preview sees
            // only that vertex's existing edges.
            edge.LineType = PickLineType(startLineType, endLineType, startVertex, endVertex);

            startVertex.Add(edge);
            endVertex.Add(edge);
        }

        /// <summary>
        /// Reads edge.StartVertex and edge.EndVertex. At both of its call sites it runs only after
        /// InitializeEdgeVerticesAndEdgeType has run on the same edge.
        /// </summary>
        private static void InitializeEdgeTypeUseAllLines(ASV2Edge edge)
        {
            if (edge is null)
                return;

            ASV2Vertex startVertex = edge.StartVertex;
            ASV2Vertex endVertex = edge.EndVertex;

            RoofWireLineType startLineType = startVertex.PreviewLineType_UseAllLineTypes(edge);
            RoofWireLineType endLineType = endVertex.PreviewLineType_UseAllLineTypes(edge);

            edge.LineType = PickLineType(startLineType, endLineType, startVertex, endVertex);
        }

        /// <summary>
        /// Reconciles the types previewed at the two ends, and the first rule that applies decides.
        /// The rules in order: agreement wins; any Invalid gives Invalid; a None side defers to the
        /// other side; a missing vertex defers to the side that has one; then
        /// PickLineTypeExceptions; then the end with more edges; then the end with fewer Wall
        /// edges; otherwise None.
        /// </summary>
        private static RoofWireLineType PickLineType(RoofWireLineType startLineType, RoofWireLineType endLineType,
            ASV2Vertex startVertex, ASV2Vertex endVertex)
        {
            if (startLineType == endLineType)
                return startLineType;

            if (startLineType == RoofWireLineType.Invalid || endLineType == RoofWireLineType.Invalid)
                return RoofWireLineType.Invalid;

            if (startLineType == RoofWireLineType.None || startLineType == RoofWireLineType.Invalid)
                return endLineType;

            if (endLineType == RoofWireLineType.None || endLineType == RoofWireLineType.Invalid)
                return startLineType;

            // Example: start Ridge and end Wall, with startVertex null and endVertex present,
            // gives Wall.
            if (startVertex is null && !(endVertex is null))
                return endLineType;

            if (endVertex is null && !(startVertex is null))
                return startLineType;

            // Both vertices are null here.
            if (startVertex is null)
                return RoofWireLineType.None;

            RoofWireLineType lineType = PickLineTypeExceptions(startLineType, endLineType, startVertex, endVertex);
            if (lineType != RoofWireLineType.None)
                return lineType;

            // Example: the start vertex has 3 edges and says Ridge, the end vertex has 2 and says
            // Wall, and no exception applies, so the result is Ridge.
            if (startVertex.Edges.Count > endVertex.Edges.Count)
                return startLineType;

            if (endVertex.Edges.Count > startVertex.Edges.Count)
                return endLineType;

            // On a tie in edge count, Wall edges are counted at each end into startRidges and
            // endRidges, and the end with fewer of them decides.
            int startRidges = 0;
            foreach (ASV2Edge e in startVertex.Edges)
            {
                if (e.LineType == RoofWireLineType.Wall)
                    startRidges++;
            }

            int endRidges = 0;
            foreach (ASV2Edge e in endVertex.Edges)
            {
                if (e.LineType == RoofWireLineType.Wall)
                    endRidges++;
            }

            if (startRidges < endRidges)
                return startLineType;

            if (endRidges < startRidges)
                return endLineType;

            return RoofWireLineType.None;
        }

        /// <summary>
        /// Resolves known Ridge-versus-Wall conflicts from the vertices' possible types, checked in
        /// order. A GableTop end gives Wall and a HipTop end gives Ridge. A BayHip end whose only
        /// two edges are Walls gives HipRidge whatever the two types are. None means no exception
        /// applied. Both vertices must be non-null, which PickLineType ensures before calling.
        /// </summary>
        private static RoofWireLineType PickLineTypeExceptions(RoofWireLineType startLineType, RoofWireLineType endLineType, ASV2Vertex startVertex, ASV2Vertex endVertex)
        {
            // gable top/ridge
            if (startVertex.PossibleVertexTypes.Contains(ASV2VertexType.GableTop) && startLineType == RoofWireLineType.Ridge && endLineType == RoofWireLineType.Wall)
                return RoofWireLineType.Wall;
            if (endVertex.PossibleVertexTypes.Contains(ASV2VertexType.GableTop) && startLineType == RoofWireLineType.Wall && endLineType == RoofWireLineType.Ridge)
                return RoofWireLineType.Wall;

            // hip top
            if (startVertex.PossibleVertexTypes.Contains(ASV2VertexType.HipTop) && startLineType == RoofWireLineType.Ridge && endLineType == RoofWireLineType.Wall)
                return RoofWireLineType.Ridge;
            if (endVertex.PossibleVertexTypes.Contains(ASV2VertexType.HipTop) && startLineType == RoofWireLineType.Wall && endLineType == RoofWireLineType.Ridge)
                return RoofWireLineType.Ridge;

            // bay hip
            if ((startVertex.PossibleVertexTypes.Contains(ASV2VertexType.BayHip) && startVertex.Edges.Count == 2 && startVertex.Edges[0].LineType == RoofWireLineType.Wall && startVertex.Edges[1].LineType == RoofWireLineType.Wall) ||
                endVertex.PossibleVertexTypes.Contains(ASV2VertexType.BayHip) && endVertex.Edges.Count == 2 && endVertex.Edges[0].LineType == RoofWireLineType.Wall && endVertex.Edges[1].LineType == RoofWireLineType.Wall)
                return RoofWireLineType.HipRidge;

            return RoofWireLineType.None;
        }

        /// <summary>
        /// Gets the existing vertex by the given key point, or the shallow copy of the vertex or if none exists, a new vertice is created and returned
        /// </summary>
        /// <param name="startPt">A location in which the vertex is to be retrieved</param>
        /// <returns>The existing vertex, the new vertex, or a shallow copy of one that has the given key</returns>
        private ASV2Vertex GetVertexAtPoint(Sys.PointD startPt)
        {
            if (Vertices.ContainsKey(startPt))
            {
                ASV2Vertex v = Vertices[startPt].ShallowCopy();
                if (v is null)
                    return new ASV2Vertex(startPt);

                return v;
            }

            // if there is no vertex at the given point
            // then an edge has already have been created on the line
            // and a vertex MUST be at the requested point
            foreach (ASV2Edge e in Edges)
            {
                // The first edge that contains the point is split into two new edges of its type
                // that meet at the point. Edges itself is not changed.
                if (e.LineSeg.IsPtOnSegXY(startPt))
                {
                    Sys.PointD sp = e.StartPoint;
                    Sys.PointD ep = e.EndPoint;

                    var edgeStar = new ASV2Edge(new Sys.LineSeg(sp, startPt), e.LineType);
                    var edgeEnd = new ASV2Edge(new Sys.LineSeg(startPt, ep), e.LineType);

                    var vert = new ASV2Vertex(startPt);
                    vert.Add(edgeStar);
                    vert.Add(edgeEnd);

                    return vert;
                }
            }

            // A point that lies on no edge gets a vertex with no edges.
            return new ASV2Vertex(startPt);
        }

        /// <summary>
        /// Proposes a straight segment from mousePt to every vertex, as long as the segment neither
        /// crosses nor runs along an existing edge. Segments shorter than 0.001, such as one to a
        /// vertex at mousePt itself, are skipped.
        /// </summary>
        private System.Collections.Generic.List<ASV2Edge> GetVertexEdges(Sys.PointD mousePt)
        {
            var edges = new System.Collections.Generic.List<ASV2Edge>();

            foreach (Sys.PointD location in Vertices.Keys)
            {
                var edge = new Sys.LineSeg(mousePt, location);

                if (edge.GetLengthXY() < 0.001)
                    continue;

                bool possible = true;
                for (int i = 0; i < Edges.Count; i++)
                {
                    Sys.LineSeg seg = Edges[i].LineSeg;

                    bool isCoLinear;
                    Sys.PointD intPt;
                    uint ptSegState;
                    if (edge.IntersectsXY(seg, out ptSegState, out isCoLinear, out intPt))
                    {
                        // Meeting an edge exactly at mousePt does not block the segment.
                        if (intPt == mousePt)
                            continue;

                        // A crossing is also tolerated when ptSegState has bit 1 or bit 2 set and
                        // also bit 4 or bit 8 set; any other crossing rules the vertex out.
                        if (((ptSegState & 1u) != 0 || (ptSegState & 2u) != 0) &&
                            ((ptSegState & 4u) != 0 || (ptSegState & 8u) != 0))
                            continue;

                        possible = false;
                        break;
                    }
                    else if (isCoLinear)
                    {
                        // A collinear edge blocks the segment only when the two overlap beyond the
                        // 0.001 tolerance.
                        var seg0 = new System.Collections.Generic.List<Sys.LineSeg>();
                        seg0.Add(edge);

                        var seg1 = new System.Collections.Generic.List<Sys.LineSeg>();
                        seg1.Add(seg);

                        var overlappingSegments = new System.Collections.Generic.List<Sys.LineSeg>();
                        Sys.LineSeg.GetOverlappingSegments(seg0, seg1, overlappingSegments, 0.001);

                        if (overlappingSegments.Count != 0)
                        {
                            possible = false;
                            break;
                        }
                    }
                }

                if (possible)
                {
                    // The type is left as None here; GetPossibleEdges types it afterwards.
                    var el = new ASV2Edge(edge, RoofWireLineType.None);
                    edges.Add(el);
                }
            }

            return edges;
        }

        private System.Collections.Generic.List<ASV2Edge> GetOrthoEdges(Sys.PointD mousePt)
        {
            // Probes eight directions from mousePt, starting at +X and turning 45 degrees each
            // time. A hit yields an untyped edge to the nearest edge. A direction with no hit, or
            // one blocked by a collinear overlap, yields nothing.
            Sys.PointD[] orthoDirections = new Sys.PointD[8];

            orthoDirections[0] = new Sys.PointD(1, 0, 0);
            for (int i = 1; i < orthoDirections.Length; i++)
            {
                orthoDirections[i] = orthoDirections[i - 1].RotateXY(Sys.Angle.Turn.Deg45_0);
            }

            var rslt = new System.Collections.Generic.List<ASV2Edge>();

            // 8 Ortho directions for searching
            // right, top-right, top, top-left, left, bottom-left, bottom, and bottom-right
            for (int i = 0; i < orthoDirections.Length; i++)
            {
                ASV2Edge intersectEdge;
                Sys.PointD? pt = GetClosestEdgeIntersection(mousePt, orthoDirections[i], out intersectEdge);
                if (pt.HasValue)
                {
                    Sys.PointD end = pt.Value;

                    var el = new ASV2Edge(new Sys.LineSeg(mousePt, end), RoofWireLineType.None);

                    rslt.Add(el);
                }
            }

            return rslt;
        }

        /// <summary>
        /// Returns the nearest point where a probe from point along direction meets an edge, and
        /// puts that edge in intersectEdge. A hit exactly at point is ignored, so a probe leaving a
        /// vertex does not stop at the vertex itself.
        /// </summary>
        private Sys.PointD? GetClosestEdgeIntersection(Sys.PointD point, Sys.PointD direction, out ASV2Edge intersectEdge)
        {
            var currentLine = new Sys.LineSeg(point, direction, _annoRectLength);

            Sys.PointD? closest = null;
            intersectEdge = null;
            double cDist = double.MaxValue, tDist;
            for (int i = 0; i < Edges.Count; i++)
            {
                ASV2Edge edge = Edges[i];
                Sys.LineSeg lineSeg = edge.LineSeg;

                bool isCoLinear;
                Sys.PointD ptx;
                uint ptSegState;
                if (lineSeg.IntersectsXY(currentLine, out ptSegState, out isCoLinear, out ptx))
                {
                    if (ptx == point)
                        continue;

                    tDist = ptx.Distance2D(point);
                    if (tDist < cDist)
                    {
                        cDist = tDist;
                        closest = ptx;
                        intersectEdge = edge;
                    }
                }
                else if (isCoLinear)
                {
                    var seg0 = new System.Collections.Generic.List<Sys.LineSeg>();
                    seg0.Add(currentLine);

                    var seg1 = new System.Collections.Generic.List<Sys.LineSeg>();
                    seg1.Add(lineSeg);

                    var overlappingSegments = new System.Collections.Generic.List<Sys.LineSeg>();
                    // Any collinear overlap returns null at once, discarding any hits already
                    // found, even closer ones.
                    Sys.LineSeg.GetOverlappingSegments(seg0, seg1, overlappingSegments, 0.001);

                    if (overlappingSegments.Count != 0)
                    {
                        intersectEdge = null;
                        return null;
                    }
                }
            }

            return closest;
        }

        /// <summary>
        /// Wraps each edge in its own one-element set, keeping the order. Null input gives an empty
        /// list.
        /// </summary>
        private static System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> GetSingleEdgeSets(System.Collections.Generic.List<ASV2Edge> edges)
        {
            var edgeSets = new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();
            if (edges is null)
                return edgeSets;

            foreach (ASV2Edge edge in edges)
            {
                var set = new System.Collections.Generic.List<ASV2Edge> { edge };
                edgeSets.Add(set);
            }

            return edgeSets;
        }

        /// <summary>
        /// Builds one set per candidate, in candidate order. The sets can overlap, because each one
        /// considers the whole list.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> GetMultipleEdgeSets(System.Collections.Generic.List<ASV2Edge> edges)
        {
            var edgeSets = new System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>>();
            if (edges is null)
                return edgeSets;

            foreach (ASV2Edge edge in edges)
            {
                System.Collections.Generic.List<ASV2Edge> set = GetMultipleEdgeSet(edge, edges);
                edgeSets.Add(set);
            }

            return edgeSets;
        }

        /// <summary>
        /// Starts a set with startEdge, then walks all candidates in their sorted order. It adds
        /// each candidate whose typed copy leaves startEdge's start vertex with a vertex type other
        /// than Invalid. Each accepted edge is added to that vertex before the next test, so
        /// earlier candidates constrain later ones.
        /// </summary>
        private System.Collections.Generic.List<ASV2Edge> GetMultipleEdgeSet(ASV2Edge startEdge, System.Collections.Generic.List<ASV2Edge> edges)
        {
            var set = new System.Collections.Generic.List<ASV2Edge>();

            if (startEdge is null || edges is null)
                return set;

            ASV2Vertex startVertex = startEdge.StartVertex;
            set.Add(startEdge);
            foreach (ASV2Edge edge in edges)
            {
                if (edge is null)
                    continue;

                // The copy receives the reconciled type and is used only for the test; the
                // original candidate is what gets added.
                var newEdge = new ASV2Edge(edge);
                // The far-end vertex comes from GetVertexAtPoint, so a point on an existing edge
                // counts as a vertex that splits that edge.
                ASV2Vertex vertex = GetVertexAtPoint(newEdge.EndPoint).ShallowCopy();

                RoofWireLineType tempType0 = startVertex.PreviewLineType(newEdge);
                RoofWireLineType tempType1 = vertex.PreviewLineType(newEdge);

                newEdge.LineType = PickLineType(tempType0, tempType1, startVertex, vertex);

                System.Collections.Generic.List<ASV2VertexType> possible;
                if (startVertex.PreviewVertexType(newEdge, out possible) != ASV2VertexType.Invalid)
                {
                    startVertex.Add(edge);
                    set.Add(edge);
                }
            }

            return set;
        }

        /// <summary>
        /// Removes null and empty sets and collapses near-duplicate sets, keeping the earlier
        /// position. For each set i, the first later set j that the pairwise check calls a
        /// duplicate is resolved. Either j is dropped, or j replaces i and position i is checked
        /// again.
        /// </summary>
        private void RemoveDuplicateEdgeSets(System.Collections.Generic.List<System.Collections.Generic.List<ASV2Edge>> edgeSets)
        {
            if (edgeSets is null)
                return;

            for (int i = 0; i < edgeSets.Count; i++)
            {
                System.Collections.Generic.List<ASV2Edge> edges0 = edgeSets[i];

                if (edges0 is null || edges0.Count == 0)
                {
                    edgeSets.RemoveAt(i);
                    i--;
                    continue;
                }

                for (int j = i + 1; j < edgeSets.Count; j++)
                {
                    System.Collections.Generic.List<ASV2Edge> edges1 = edgeSets[j];
                    if (edges1 is null || edges1.Count == 0)
                    {
                        edgeSets.RemoveAt(j);
                        j--;
                        continue;
                    }

                    int remaining = RemoveDuplicateEdgeSets(edges0, edges1);
                    if (remaining == 0)
                    {
                        // j still points at the right set after RemoveAt(i) and Insert(i), because
                        // the count is unchanged and j is greater than i.
                        edgeSets.RemoveAt(i);
                        edgeSets.Insert(i, edges1);
                        edgeSets.RemoveAt(j);
                        i--;
                        break;
                    }

                    if (remaining == 1)
                    {
                        edgeSets.RemoveAt(j);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 unless every edge of edges0 ends within 1524 units of some end point in
        /// edges1; this check runs in one direction only. Otherwise it compares how many end points
        /// of each set are not vertex keys: 1 means drop edges1, 0 means keep edges1 instead.
        /// Example: edges0 ends at a vertex, and edges1 ends 1000 units away, off any vertex. The
        /// counts are 0 and 1, so 1 is returned.
        /// </summary>
        private int RemoveDuplicateEdgeSets(System.Collections.Generic.List<ASV2Edge> edges0, System.Collections.Generic.List<ASV2Edge> edges1)
        {
            for (int i = 0; i < edges0.Count; i++)
            {
                bool nextSharedPoint = false;

                var end0 = edges0[i].EndPoint;
                for (int j = 0; j < edges1.Count; j++)
                {
                    var end1 = edges1[j].EndPoint;

                    // 1524 units is 5 feet at the scale of the constructor's 5000-foot default.
                    if (end0.Distance2D(end1) < 1524)
                    {
                        nextSharedPoint = true;
                        break;
                    }
                }

                if (!nextSharedPoint)
                {
                    return -1;
                }
            }

            int cnt0 = 0;
            foreach (ASV2Edge e in edges0)
            {
                // An end point that is not a vertex key means the set ends somewhere new, and the
                // set with no more such ends is preferred.
                if (!Vertices.ContainsKey(e.EndPoint))
                    cnt0++;
            }

            int cnt1 = 0;
            foreach (ASV2Edge e in edges1)
            {
                if (!Vertices.ContainsKey(e.EndPoint))
                    cnt1++;
            }

            if (cnt0 <= cnt1)
                return 1;

            return 0;
        }

        /// <summary>
        /// Ordering used when there is no annotation rectangle, applied in turn: nulls last,
        /// Invalid last, typed before None, on a snap line before off it. Next, for edges that
        /// share an end point, the one whose other end is a vertex key comes first. Edges that
        /// share no end point compare equal at that step, so the final shorter-first test is never
        /// reached for them.
        /// </summary>
        private class SortEdgeAnnoRectNull : System.Collections.Generic.Comparer<ASV2Edge>
        {
            private readonly ASV2InteriorLineSnapGrid _snapGrid;
            private readonly System.Collections.Generic.Dictionary<Sys.PointD, ASV2Vertex> _vertices;
            private readonly SortEdgeByLength _sortByLength;
            private readonly SortEdgeByValidity _sortByValidity;

            public SortEdgeAnnoRectNull(ASV2InteriorLineSnapGrid snapGrid,
                System.Collections.Generic.Dictionary<Sys.PointD, ASV2Vertex> vertices)
            {
                _snapGrid = snapGrid;
                _vertices = vertices;
                _sortByLength = new SortEdgeByLength();
                _sortByValidity = new SortEdgeByValidity();
            }

            public override int Compare(ASV2Edge e0, ASV2Edge e1)
            {
                if (e0 is null && e1 is null)
                    return 0;

                if (e0 is null)
                    return 1;

                if (e1 is null)
                    return -1;

                int rslt = _sortByValidity.Compare(e0, e1);
                if (rslt != 0)
                    return rslt;

                if (e0.LineType == RoofWireLineType.None && e1.LineType != RoofWireLineType.None)
                    return 1;

                if (e0.LineType != RoofWireLineType.None && e1.LineType == RoofWireLineType.None)
                    return -1;

                if (!(_snapGrid is null))
                {
                    bool h0 = e0.IsOnSnapLine(_snapGrid);
                    bool h1 = e1.IsOnSnapLine(_snapGrid);

                    if (!h0 && h1)
                        return 1;

                    if (h0 && !h1)
                        return -1;
                }

                if (!(_vertices is null))
                {
                    Sys.PointD up0, up1;
                    // The four branches find the shared end point and take each edge's opposite
                    // end.
                    if (e0.StartPoint == e1.StartPoint)
                    {
                        up0 = e0.EndPoint;
                        up1 = e1.EndPoint;
                    }
                    else if (e0.StartPoint == e1.EndPoint)
                    {
                        up0 = e0.EndPoint;
                        up1 = e1.StartPoint;
                    }
                    else if (e0.EndPoint == e1.StartPoint)
                    {
                        up0 = e0.StartPoint;
                        up1 = e1.EndPoint;
                    }
                    else if (e0.EndPoint == e1.EndPoint)
                    {
                        up0 = e0.StartPoint;
                        up1 = e1.StartPoint;
                    }
                    else
                    {
                        return 0;
                    }

                    bool f0 = _vertices.ContainsKey(up0);
                    bool f1 = _vertices.ContainsKey(up1);

                    if (!f0 && f1)
                        return 1;

                    if (f0 && !f1)
                        return -1;
                }

                return _sortByLength.Compare(e0, e1);
            }
        }

        /// <summary>
        /// Puts nulls and Invalid edges last, then shorter edges first. SktMathExt.LT is applied in
        /// both directions, so lengths it does not call less-than either way compare equal.
        /// </summary>
        private class SortEdgeByLength : System.Collections.Generic.Comparer<ASV2Edge>
        {
            private readonly SortEdgeByValidity _sortByValidity;

            public SortEdgeByLength()
            {
                _sortByValidity = new SortEdgeByValidity();
            }

            public override int Compare(ASV2Edge e0, ASV2Edge e1)
            {
                if (e0 is null && e1 is null)
                    return 0;

                if (e0 is null)
                    return 1;

                if (e1 is null)
                    return -1;

                int rslt = _sortByValidity.Compare(e0, e1);
                if (rslt != 0)
                    return rslt;

                Sys.LineSeg seg0 = e0.LineSeg;
                Sys.LineSeg seg1 = e1.LineSeg;

                if (seg0 is null && seg1 is null)
                    return 0;

                if (seg0 is null)
                    return 1;

                if (seg1 is null)
                    return -1;

                double l0 = seg0.GetLengthXY();
                double l1 = seg1.GetLengthXY();

                // shorter = better = smaller in the list
                if (Interface.Extras.SktMathExt.LT(l0, l1))
                    return -1;

                if (Interface.Extras.SktMathExt.LT(l1, l0))
                    return 1;

                return 0;
            }
        }

        /// <summary>
        /// Edges below 0.6 white pixels sort after the rest, and then edges whose longest black run
        /// exceeds 10 sort after the rest. Among acceptable edges, lower white percentage comes
        /// first, then the larger black run. Example: white 0.7 against 0.9, with both black runs
        /// at 4, puts the 0.7 edge first.
        /// </summary>
        private class SortEdgeByQuality : System.Collections.Generic.Comparer<ASV2Edge>
        {
            public const double MinimumWhitePixelPercentage = 0.6;
            public const int MaximumLongestBlackLength = 10;

            private readonly AnnoRectNew _annoRect;
            private readonly SortEdgeByValidity _sortByValidity;

            public SortEdgeByQuality(AnnoRectNew annoRect)
            {
                _annoRect = annoRect;
                _sortByValidity = new SortEdgeByValidity();
            }

            public override int Compare(ASV2Edge e0, ASV2Edge e1)
            {
                if (e0 is null && e1 is null)
                    return 0;

                if (e0 is null)
                    return 1;

                if (e1 is null)
                    return -1;

                int rslt = _sortByValidity.Compare(e0, e1);
                if (rslt != 0)
                    return rslt;

                double wp0 = e0.GetWhitePixelPercentage(_annoRect);
                double wp1 = e1.GetWhitePixelPercentage(_annoRect);

                int bl0 = e0.GetLongestBlackLength(_annoRect);
                int bl1 = e1.GetLongestBlackLength(_annoRect);

                if (Interface.Extras.SktMathExt.LT(wp0, MinimumWhitePixelPercentage))
                {
                    // e0 is garbage
                    if (Interface.Extras.SktMathExt.LT(wp1, MinimumWhitePixelPercentage))
                    {
                        // e1 is garbage too
                        return 0;
                    }

                    // e1 is not garbage but e0 is
                    return 1;
                }

                // e0 is not garbage
                if (Interface.Extras.SktMathExt.LT(wp1, MinimumWhitePixelPercentage))
                {
                    // e1 is complete garbage
                    return -1;
                }

                // e0 and e1 are both acceptably white pixel percentages

                // check black lengths now
                if (bl0 > MaximumLongestBlackLength)
                {
                    // e0 is garbage
                    if (bl1 > MaximumLongestBlackLength)
                    {
                        // e1 is garbage too
                        return 0;
                    }

                    // e1 is not garbage but e0 is
                    return 1;
                }

                // e0 is not garbage
                if (bl1 > MaximumLongestBlackLength)
                {
                    // e1 is complete garbage
                    return -1;
                }

                // we determined that both were non-garbage 
                // find the higher quality one

                if (Interface.Extras.SktMathExt.LT(wp0, wp1))
                    return -1;

                if (Interface.Extras.SktMathExt.LT(wp1, wp0))
                    return 1;

                if (bl0 > bl1)
                    return -1;

                if (bl1 > bl0)
                    return 1;

                // both are identical in quality
                return 0;
            }
        }

        /// <summary>
        /// Only separates Invalid edges from the rest, placing them later. Every other pair
        /// compares equal, including two different valid types, so the calling comparer decides.
        /// </summary>
        private class SortEdgeByValidity : System.Collections.Generic.Comparer<ASV2Edge>
        {
            public override int Compare(ASV2Edge e0, ASV2Edge e1)
            {
                if (e0 is null && e1 is null)
                    return 0;

                if (e0 is null)
                    return 1;

                if (e1 is null)
                    return -1;

                RoofWireLineType t0 = e0.LineType, t1 = e1.LineType;

                if (t0 == t1)
                    return 0;

                if (t0 == RoofWireLineType.Invalid)
                    return 1;

                if (t1 == RoofWireLineType.Invalid)
                    return -1;

                return 0;
            }
        }
        #endregion
    }
}
