namespace Sketch.Busi
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Sketch.Sys;
	using Interface.Extras;
	using CoreInterface;

	/// <summary>
	/// A section is one gable, hip or shed part of the roof outline. Equality is the bounding
	/// polygon compared in XY within TOLERANCE, so two sections built from the same polygon are the
	/// same key in AutoRoofFinder.SectionMap.
	/// </summary>
	public class AutoRoofSection: IComparable<AutoRoofSection>, IEquatable<AutoRoofSection>
	{
		#region Private Fields
		/// <summary>
		/// Shared tolerance for point-on-segment, overlap and polygon equality tests, and the base
		/// unit scaled by edge count in CompareTo.
		/// </summary>
		private const double TOLERANCE = 0.001;

		private bool _isSolved;
		/// <summary>
		/// Latches to true once every previous neighbour is solved and never resets, so the
		/// dependency check runs only until it first passes.
		/// </summary>
		private bool _canSolve;
		/// <summary>
		/// Computed once from the polygon points, so the polygon must not change after construction
		/// or the hash and Equals would disagree.
		/// </summary>
		private readonly int _hash;

		// used to speed up the solve step
		private static List<ASV2Edge> _previouslyAddedEdges;
		#endregion

		#region Constructors
		public AutoRoofSection(AutoRoof parent, Polygon boundingPoly, AutoRoofSectionType sectionType)
		{
			Parent = parent;
			BoundingPoly = boundingPoly;
			SectionType = sectionType;
			BoundingEdges = InitializeBoundingEdges();
			EdgeSides = InitializeEdgeSides();
			NeighborSides = InitializeNeighborSides();
			PreviousNeighborSides = InitializePreviousNeighborSides();
			SubsequentNeighborSides = InitializeSubsequentNeighborSides();
			InteriorEdges = InitializeInteriorEdges();
			Vertices = InitializeVertices();
			// XOR of point hashes ignores point order, so the same polygon listed from a different
			// start point gets the same hash, which Equals also needs.
			_hash = BoundingPoly.Aggregate(0, (current, point) => current ^ point.GetHashCode());
			// Visor edges are matched against BoundingEdges, so this must come after BoundingEdges
			// is built.
			VisorEdges = InitializeVisorEdges();

			FinishedEdges = new List<ASV2Edge>();
			UnfinishedEdges = new List<ASV2Edge>();
		}

		/// <summary>
		/// Copy constructor: shares the bounding, interior, unfinished and finished edge lists with
		/// the source section, but rebuilds sides and vertices from them.
		/// </summary>
		public AutoRoofSection(AutoRoofSection section)
		{
			Parent = section.Parent;
			BoundingPoly = section.BoundingPoly;
			SectionType = section.SectionType;
			BoundingEdges = section.BoundingEdges;
			InteriorEdges = section.InteriorEdges;
			// BoundingEdges must be set before EdgeSides is derived from it; the neighbour side
			// lists depend on EdgeSides in turn.
			EdgeSides = InitializeEdgeSides();
			NeighborSides = InitializeNeighborSides();
			PreviousNeighborSides = InitializePreviousNeighborSides();
			SubsequentNeighborSides = InitializeSubsequentNeighborSides();
			Vertices = InitializeVertices();
			_hash = BoundingPoly.Aggregate(0, (current, point) => current ^ point.GetHashCode());
			VisorEdges = InitializeVisorEdges();
			UnfinishedEdges = section.UnfinishedEdges;
			FinishedEdges = section.FinishedEdges;
		}

		/// <summary>
		/// Builds a section in which one edge's line type changes and runs of NoLine edges around
		/// it are merged. A null edge returns at once and leaves every property null, so the result
		/// must not be used.
		/// </summary>
		public AutoRoofSection(AutoRoofSection section, ASV2Edge sectionEdgeToReplace)
		{
			if (sectionEdgeToReplace == null)
			{
				return;
			}

			Parent = section.Parent;
			BoundingPoly = section.BoundingPoly;
			SectionType = section.SectionType;
			BoundingEdges = section.BoundingEdges;
			InteriorEdges = section.InteriorEdges;
			EdgeSides = InitializeEdgeSides();
			var sectionEdgeToReplaceStart = sectionEdgeToReplace.StartPoint;
			var sectionEdgeToReplaceEnd = sectionEdgeToReplace.EndPoint;

			// ReplaceEdgeSides writes the new line type into the shared edge object and merges the
			// side list in place. Both the shared edges and this section's list are changed before
			// BoundingEdges is rewritten.
			var replacedEdgeSide = ReplaceEdgeSides(sectionEdgeToReplace);
			ReplaceBoundingEdges(replacedEdgeSide);
			// Neighbour sides are rebuilt after the replacement, because the changed line type can
			// add or remove an AdjacentSectionEdge side.
			NeighborSides = InitializeNeighborSides();
			PreviousNeighborSides = InitializePreviousNeighborSides();
			SubsequentNeighborSides = InitializeSubsequentNeighborSides();
			Vertices = InitializeVertices();
			// A replaced endpoint that already had a vertex is dropped. One that did not gets a
			// fresh vertex joined to every bounding edge that touches it. The toggle is
			// deliberate: the endpoint either stops being a corner or becomes one.
			if (!Vertices.Remove(sectionEdgeToReplaceStart))
			{
				var adjacentEdges = BoundingEdges.Where(e => e.StartPoint == sectionEdgeToReplaceStart || e.EndPoint == sectionEdgeToReplaceStart);
				var newVertex = new ASV2Vertex(sectionEdgeToReplaceStart);
				foreach (var adjacentEdge in adjacentEdges)
				{
					newVertex.Add(adjacentEdge);
				}
				Vertices.Add(sectionEdgeToReplaceStart, newVertex);
			}

			if (!Vertices.Remove(sectionEdgeToReplaceEnd))
			{
				var adjacentEdges = BoundingEdges.Where(e => e.StartPoint == sectionEdgeToReplaceEnd || e.EndPoint == sectionEdgeToReplaceEnd);
				var newVertex = new ASV2Vertex(sectionEdgeToReplaceEnd);
				foreach (var adjacentEdge in adjacentEdges)
				{
					newVertex.Add(adjacentEdge);
				}
				Vertices.Add(sectionEdgeToReplaceEnd, newVertex);
			}

			_hash = BoundingPoly.Aggregate(0, (current, point) => current ^ point.GetHashCode());
			VisorEdges = InitializeVisorEdges();
			UnfinishedEdges = section.UnfinishedEdges;
			FinishedEdges = section.FinishedEdges;
		}
		#endregion

		#region Initialization Helpers
		/// <summary>
		/// Finds the side that holds the edge and copies its line type onto the stored copy. Then,
		/// moving outward from it, it merges neighbours that already have NoLine into one edge.
		/// Returns the last merged edge, or null if nothing was merged.
		/// </summary>
		private ASV2Edge ReplaceEdgeSides(ASV2Edge sectionEdgeToReplace)
		{
			ASV2Edge replacedEdge = null;
			foreach (var edgeSide in EdgeSides)
			{
				var sideIndex = -1;
				for (var i = 0; i < edgeSide.Count; i++)
				{
					var edge = edgeSide[i];

					if (edge.Equals(sectionEdgeToReplace))
					{
						edge.LineType = sectionEdgeToReplace.LineType;
						sideIndex = i;
						break;
					}
				}
				if (sideIndex != -1)
				{
					// There's an old edge side that contains the edgeToReplace
					for (var i = sideIndex + 1; i < edgeSide.Count; i++)
					{
						// Stops at the first edge that does not have NoLine, so only an unbroken
						// run around the replaced edge is merged.
						if (edgeSide[i].LineType != RoofWireLineType.None)
						{
							break;
						}
						edgeSide[i].LineType = RoofWireLineType.None;
						edgeSide[i - 1].LineType = RoofWireLineType.None;
						// Removing at i and then at i - 1 keeps the lower index valid; the merged
						// edge goes back at i - 1, so the loop index now points one past it.
						var combined = edgeSide[i].Combine(edgeSide[i - 1])!;
						edgeSide.RemoveAt(i);
						edgeSide.RemoveAt(i - 1);
						edgeSide.Insert(i - 1, combined);
						replacedEdge = combined;
					}

					// sideIndex is not shifted by the forward merges above, because those only
					// touch entries after it.
					for (var i = sideIndex - 1; i >= 0; i--)
					{
						if (edgeSide[i].LineType != RoofWireLineType.None)
						{
							break;
						}
						edgeSide[i].LineType = RoofWireLineType.None;
						edgeSide[i + 1].LineType = RoofWireLineType.None;
						var combined = edgeSide[i].Combine(edgeSide[i + 1])!;
						edgeSide.RemoveAt(i + 1);
						edgeSide.RemoveAt(i);
						edgeSide.Insert(i, combined);
						replacedEdge = combined;
					}

					// Only the first side that holds the edge is processed.
					break;
				}
			}

			return replacedEdge;
		}

		/// <summary>
		/// Replaces the run of bounding edges that lie fully on the merged edge with that one
		/// merged edge. A null merged edge leaves BoundingEdges unchanged.
		/// </summary>
		private void ReplaceBoundingEdges(ASV2Edge replacedEdgeSide)
		{
			if (replacedEdgeSide == null)
			{
				return;
			}

			var indexToInsert = -1;
			// This will remove all the bounding edges in the current section
			// that are also encompassed by the replaced edge side.
			for (var i = 0; i < BoundingEdges.Count; i++)
			{
				var start = BoundingEdges[i].StartPoint;
				var end = BoundingEdges[i].EndPoint;
				// Both endpoints must lie on the merged segment. An edge that only touches it at
				// one end is kept.
				if (replacedEdgeSide.LineSeg.IsPtOnSegXY(start) && replacedEdgeSide.LineSeg.IsPtOnSegXY(end))
				{
					indexToInsert = i;
					BoundingEdges.RemoveAt(i);
					i--;
				}
				else
				{
					// we have removed bounding edges and moved on
					// to edges not in the replaced edge side
					if (indexToInsert != -1)
					{
						// The removed edges are one contiguous run, so the first edge kept after a
						// removal ends the scan.
						break;
					}
				}
			}

			// rare scenario but sometimes replacedEdgeSide extends
			// to the beginning edge, so we have to merge if they're the same slope
			if (indexToInsert == 0)
			{
				// The list is a closed loop: when the run began at index 0, the last edge may be
				// its collinear continuation, and it is dropped too.
				if (BoundingEdges[BoundingEdges.Count - 1].Slope.Equals(replacedEdgeSide.Slope))
				{
					BoundingEdges.RemoveAt(BoundingEdges.Count - 1);
				}
			}

			// Insert at the index of the last removal, which after the i-- shifts is where the run
			// began.
			BoundingEdges.Insert(indexToInsert, replacedEdgeSide);
		}

		/// <summary>
		/// One edge per polygon side, reusing the roof's own edge where one exists. Sides with no
		/// roof edge are treated as joins to another section.
		/// </summary>
		private List<ASV2Edge> InitializeBoundingEdges()
		{
			var numPoints = BoundingPoly.Count;
			var edges = new List<ASV2Edge>(numPoints);

			for (var i = 0; i < numPoints; i++)
			{
				BoundingPoly.GetSide(i, out var p0, out var p1);
				var edge = AutoRoofHelper.EdgeAtPoints(Parent.BoundingEdges, p0, p1);
				edge ??= new ASV2Edge(new LineSeg(p0, p1), RoofWireLineType.Section);

				edges.Add(edge);
			}

			// simplifying edges
			for (var i = 0; i < edges.Count; i++)
			{
				// Wraps around, so the last side is also tried against the first.
				var index1 = (i + 1) % edges.Count;
				var edge0 = edges[i];
				var edge1 = edges[index1];
				var combinedEdge = edge0.Combine(edge1);
				if (combinedEdge == null)
				{
					continue;
				}

				// Remove the higher index first so the lower one stays valid; when index1 wraps to
				// 0 the merged edge is inserted at 0.
				edges.RemoveAt(Math.Max(i, index1));
				edges.RemoveAt(Math.Min(i, index1));
				edges.Insert(Math.Min(i, index1), combinedEdge);
				// decrement counter in case edge leads into a combinable edge
				i--;
			}

			return edges;
		}

		/// <summary>
		/// Picks the roof's interior edges that belong to this section: edges with an endpoint
		/// stepped inside, edges crossing the polygon, or edges lying on its boundary over a
		/// previous neighbour side.
		/// </summary>
		private List<ASV2Edge> InitializeInteriorEdges()
		{
			var roofEdges = Parent.InteriorEdges;
			var interiorEdges = new List<ASV2Edge>();
			if (roofEdges == null)
			{
				return interiorEdges;
			}

			foreach (var edge in roofEdges)
			{
				var p0 = edge.StartPoint;
				var p1 = edge.EndPoint;
				// span is small because precision loss can cause PixelEdge to be cancel out
				var normalVect = PointD.NormalizedVectorXY(p0, p1);
				var innerP0 = p0 + normalVect;
				var innerP1 = p1 - normalVect;
				// if the edge is inside some portion
				if (BoundingPoly.IsPtInside(innerP0, true) || BoundingPoly.IsPtInside(innerP1, true))
				{
					var newEdge = new ASV2Edge(edge)
					{
						StartVertex = edge.StartVertex,
						EndVertex = edge.EndVertex
					};
					interiorEdges.Add(newEdge);
				}
				else
				{
					var inter = new Polygons();
					var overlap = new Polygons();
					// span is big to counter precision loss
					if (BoundingPoly.LineSegIntersectXY(edge.LineSeg, inter, overlap, true, TOLERANCE))
					{
						var newEdge = new ASV2Edge(edge)
						{
							StartVertex = edge.StartVertex,
							EndVertex = edge.EndVertex
						};
						interiorEdges.Add(newEdge);
					}
					// in case the edge is directly on the section's bounds
					else if (BoundingPoly.IsPtInside(p0) && BoundingPoly.IsPtInside(p1))
					{
						var pixelEdgeList = new List<LineSeg> {edge.LineSeg};
						var neighborEdges = GetPreviousEdges().Select(e => e.LineSeg).ToList();
						var overlappedSegs = new List<LineSeg>();
						LineSeg.GetOverlappingSegments(pixelEdgeList, neighborEdges, overlappedSegs, TOLERANCE);
						if (overlappedSegs.Count > 0)
						{
							var newEdge = new ASV2Edge(edge)
							{
								StartVertex = edge.StartVertex,
								EndVertex = edge.EndVertex
							};
							interiorEdges.Add(newEdge);
						}
					}
				}
			}

			return interiorEdges;
		}

		/// <summary>
		/// Groups consecutive bounding edges by equal slope into sides, starting a new side at
		/// every change in slope.
		/// </summary>
		private List<List<ASV2Edge>> InitializeEdgeSides()
		{
			var edgeSides = new List<List<ASV2Edge>>();
			if (BoundingEdges == null || BoundingEdges.Count <= 0)
			{
				return edgeSides;
			}

			var edge = BoundingEdges[0];
			var tmpSlope = edge.Slope;
			edgeSides.Add(new List<ASV2Edge>());
			foreach (var boundingEdge in BoundingEdges)
			{
				// Slope is compared with != here and with Equals below, so the two checks may not
				// agree for the same values.
				if (boundingEdge.Slope != tmpSlope)
				{
					edgeSides.Add(new List<ASV2Edge>());
					tmpSlope = boundingEdge.Slope;
				}
				edgeSides.Last().Add(boundingEdge);
			}

			// Five groups on a four-sided section means the run that wraps past index 0 was split
			// in two. The last group is put in front of the first so the side stays in order.
			if (edgeSides.Count == 5)
			{
				// Combine first side and last sides if slopes are the same
				// this can occur if a PixelEdge is passed over the AutoRoof where they combine
				if (edgeSides[0][0].Slope.Equals(edgeSides[4][0].Slope))
				{
					edgeSides[0].InsertRange(0, edgeSides[4]);
					edgeSides.RemoveAt(4);
				}
			}

			return edgeSides;
		}

		/// <summary>
		/// Finds all sides that connect to another section.
		/// Connections will have an AdjacentSectionEdge type.
		/// </summary>
		/// <returns></returns>
		private List<List<ASV2Edge>> InitializeNeighborSides()
		{
			var neighborSides = new List<List<ASV2Edge>>();

			foreach (var side in EdgeSides)
			{
				foreach (var edge in side)
				{
					if (edge.LineType != RoofWireLineType.Section)
					{
						continue;
					}

					neighborSides.Add(side);
					break;
				}
			}

			return neighborSides;
		}

		/// <summary>
		/// A neighbour side made of more than one edge is treated as previous, meaning its section
		/// must be solved first. A single-edge side is subsequent (see below). Every neighbour side
		/// falls into exactly one of the two lists.
		/// </summary>
		private List<List<ASV2Edge>> InitializePreviousNeighborSides()
		{
			var previousNeighborSides = new List<List<ASV2Edge>>();
			foreach (var neighborSide in NeighborSides)
			{
				if (neighborSide.Count > 1)
				{
					previousNeighborSides.Add(neighborSide);
				}
			}

			return previousNeighborSides;
		}

		private List<List<ASV2Edge>> InitializeSubsequentNeighborSides()
		{
			var subsequentNeighborSides = new List<List<ASV2Edge>>();
			foreach (var neighborSide in NeighborSides)
			{
				if (neighborSide.Count == 1)
				{
					subsequentNeighborSides.Add(neighborSide);
				}
			}

			return subsequentNeighborSides;
		}

		/// <summary>
		/// Takes the parent's vertices that lie in this polygon. Concave vertices are kept only if
		/// the direction away from their NoLine edges also points into this polygon.
		/// </summary>
		private SortedDictionary<PointD, ASV2Vertex> InitializeVertices()
		{
			var vertices = new SortedDictionary<PointD, ASV2Vertex>(AutoRoofPointDComparer.Instance);
			foreach (var vertex in Parent.Vertices.Values)
			{
				var p = vertex.Point;
				// if this test fails, then we have derived a vertex from gutter edge
				// that is outside of the section bounds
				if (!BoundingPoly.IsPtInside(p))
				{
					continue;
				}

				// traverses through all vertices connected to the passed in vertex
				// checks if all hips or hips and valleys connect to this vertex
				var convex = AutoRoofHelper.IsVertexConvex(vertex, Parent.BoundingPoly);
				// Vertices whose convexity cannot be decided are left out.
				if (convex == null)
				{
					continue;
				}
				if (!convex.Value)
				{
					var peakEdges = vertex.Edges.WherbrimeRel(e => e.LineType == RoofWireLineType.None);
					var centerPt = PointD.Origin;
					foreach (var peakEdge in peakEdges)
					{
						var otherPoint = AutoRoofHelper.OtherPoint(peakEdge, vertex);
						// Assumes OtherPoint returns a value for each edge at the vertex; a null
						// would throw here.
						var normalizedVect = PointD.NormalizedVectorXY(vertex.Point, otherPoint.Value);
						centerPt += normalizedVect;
					}

					// The negated sum of unit vectors points away from the NoLine edges. Example:
					// unit vectors (1,0) and (0,1) sum to (1,1), giving about (-0.707,-0.707). One
					// unit along it is tested for being inside.
					centerPt = -centerPt.NormalizeXY();
					var startPt = centerPt + vertex.Point;
					if (!BoundingPoly.IsPtInside(startPt))
					{
						continue;
					}
				}
				// SortedDictionary.Add throws on a duplicate key, so two parent vertices the
				// comparer treats as equal would throw here.
				vertices.Add(p, vertex);
			}

			return vertices;
		}

		private List<ASV2Edge> InitializeVisorEdges()
		{
			// Keeps the parent's visor edges that equal one of this section's bounding edges; each
			// visor edge is added at most once.
			var parentVisorEdges = Parent.Edges.Where(e => e.LineType == RoofWireLineType.Visor).ToList();
			var adjVisorEdges = new List<ASV2Edge>();
			for (int i = 0, count = parentVisorEdges.Count; i < count; i++)
			{
				foreach (var edge in BoundingEdges)
				{
					if (!parentVisorEdges[i].Equals(edge))
					{
						continue;
					}

					adjVisorEdges.Add(parentVisorEdges[i]);
					break;
				}
			}
			return adjVisorEdges;
		}
		#endregion

		#region Public Properties
		public AutoRoof Parent { get; private set; }

		public Polygon BoundingPoly { get; private set; }

		// each section is composed of 0, 1, or 2 sets of JoinedEdges
		// the collection is null if there are no joined edges

		//   _ _         _ _ _
		// _J     _ _ _ _|     _J
		// 0 1  1 2 2 3 4     1 0 SectionEdge layer
		//       J       J
		//       0       0        JoinedEdge layer

		//   _ _  heavyside     _ _ _ _
		// _ 0    ___________ _        J
		// 0 1       1 J      1        0
		//              0

		public List<ASV2Edge> BoundingEdges { get; private set; }

		public List<ASV2Edge> InteriorEdges { get; private set; }

		// lists of edges that follow a slope
		public List<List<ASV2Edge>> EdgeSides { get; private set; }

		// contains all edge side lists where a side is adjacent to another section side
		// the collection does not contain the number of adjacentSections, but rather
		// the number of edge sides that contain the word "Joined"
		public List<List<ASV2Edge>> NeighborSides { get; private set; }

		// contains only neighbor sides that have a size bigger than 1
		// this is used where a neighbor edge and its corresponding previous edges lead
		// to a child edge that can bound another section
		public List<List<ASV2Edge>> PreviousNeighborSides { get; private set; }

		/// <summary>
		/// Neighbour sides made of exactly one edge; see InitializePreviousNeighborSides.
		/// </summary>
		public List<List<ASV2Edge>> SubsequentNeighborSides { get; private set; }

		public SortedDictionary<PointD, ASV2Vertex> Vertices { get; private set; }

		public AutoRoofSectionType SectionType { get; private set; }

		public List<ASV2Edge> FinishedEdges { get; private set; }

		public List<ASV2Edge> UnfinishedEdges { get; private set; }

		/// <summary>
		/// Unlike the other properties, this setter is public.
		/// </summary>
		public List<ASV2Edge> VisorEdges { get; set; }
		#endregion

		#region Solving
		/// <summary>
		/// Checks if the section has been solved.
		/// AutoRoofSection can still be solved if false is returned.
		/// </summary>
		/// <returns></returns>
		public bool IsSolved()
		{
			return _isSolved;
		}

		/// <summary>
		/// The neighbors of the current section will be changed if this method returns true.
		/// neighbors of the section may not change if AutoRoof is not created.
		/// <br></br>
		/// Call GetInvalidated() from AutoRoofFinder class
		/// to get the sections to be disposed of if the function returns false.
		/// </summary>
		/// <returns></returns>
		public bool? Solve()
		{
			// if it's already been solved, don't solve again
			if (IsSolved())
			{
				return false;
			}

			// dependency check
			if (!CanSolveSection())
			{
				return false;
			}

			// if it has already been solved or is invalid
			if (AutoRoofFinder.SectionMap.TryGetValue(this, out var solvedSection))
			{
				// This shouldn't happen
				if (solvedSection == null)
				{
					// A null entry marks a section found unsolvable earlier. It stays unsolved and
					// returns null again.
					return null;
				}

				UnfinishedEdges = solvedSection.UnfinishedEdges;
				FinishedEdges = solvedSection.FinishedEdges;
				_isSolved = true;
				return IsSolved();
			}

			List<ASV2Edge> missingEdges = null;
			switch (SectionType)
			{
				case AutoRoofSectionType.Gable0:
					missingEdges = SolveGable(0);
					break;
				case AutoRoofSectionType.Gable1:
					missingEdges = SolveGable(1);
					break;
				case AutoRoofSectionType.Hip:
					missingEdges = SolveHip();
					break;
				case AutoRoofSectionType.Shed:
					// if a is shed section, then we don't have to solve it
					missingEdges = new List<ASV2Edge>();
					break;
			}

			if (missingEdges == null)
			{
				UnfinishedEdges = new List<ASV2Edge>();
				FinishedEdges = new List<ASV2Edge>();
				// Storing null records the failure, so later equal sections fail at the lookup
				// above without running the solver again.
				AutoRoofFinder.SectionMap.Add(this, null);
				return null;
			}

			InitializeFoundEdges(missingEdges);
			// Every interior edge must be covered by some found edge; otherwise the solution is
			// rejected even though edges were produced.
			if (!ValidateFoundEdges(missingEdges))
			{
				AutoRoofFinder.SectionMap.Add(this, null);
				return null;
			}

			AutoRoofFinder.SectionMap.Add(this, this);
			_isSolved = true;
			return IsSolved();
		}

		/// <summary>
		/// Sorts found edges into unfinished (they reach a subsequent neighbour side, to be carried
		/// on by that section) and finished (everything else).
		/// </summary>
		private void InitializeFoundEdges(List<ASV2Edge> edges)
		{
			if (edges == null)
			{
				return;
			}

			UnfinishedEdges = new List<ASV2Edge>();
			FinishedEdges = new List<ASV2Edge>();
			foreach (var edge in edges)
			{
				var startPt = edge.StartPoint;
				var endPt = edge.EndPoint;
				var isFinished = false;
				foreach (var boundingLine in GetSubsequentEdges().Select(e => e.LineSeg))
				{
					var intersectsStart = boundingLine.IsPtOnSegXY(startPt, TOLERANCE, out var pos0);
					if (!intersectsStart)
					{
						pos0 = -1;
					}
					var intersectsEnd = boundingLine.IsPtOnSegXY(endPt, TOLERANCE, out var pos1);
					if (!intersectsEnd)
					{
						pos1 = -1;
					}
					// pos0 and pos1 appear to be positions along the side segment. An edge is
					// unfinished only when neither endpoint lies at the segment ends as EQ0_1
					// judges them, so an edge that only meets a side corner stays finished.
					if (intersectsStart | intersectsEnd)
					{
						if (!pos0.EQ0_1() && !pos1.EQ0_1())
						{
							UnfinishedEdges.Add(edge);
							// The flag really means "sorted as unfinished". It stops the edge
							// being added to FinishedEdges too.
							isFinished = true;
							break;
						}
					}
				}

				if (!isFinished)
				{
					FinishedEdges.Add(edge);
				}
			}
		}

		/// <summary>
		/// A null list is a failure. With no interior edges it passes at once.
		/// </summary>
		private bool ValidateFoundEdges(List<ASV2Edge> edges)
		{
			if (edges == null)
			{
				return false;
			}

			var edgeSegList = new List<LineSeg>();
			var existingEdgeSegs = edges.Select(e => e.LineSeg).ToList();
			var overlappedSegs = new List<LineSeg>();
			foreach (var edge in InteriorEdges)
			{
				edgeSegList.Clear();
				overlappedSegs.Clear();
				edgeSegList.Add(edge.LineSeg);
				LineSeg.GetOverlappingSegments(edgeSegList, existingEdgeSegs, overlappedSegs, TOLERANCE);
				if (overlappedSegs.Count <= 0)
				{
					return false;
				}
			}
			return true;
		}

		private bool CanSolveSection()
		{
			if (!_canSolve && ArePreviousNeighborsSolved())
			{
				_canSolve = true;
			}
			return _canSolve;
		}

		private bool ArePreviousNeighborsSolved()
		{
			foreach (var neighbor in GetPreviousNeighbors())
			{
				if (!neighbor.IsSolved())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// method will modify the AutoRoof.
		/// <br>caller must keep track of vertices and edges to remove from the parent AutoRoof passed in</br>
		/// </summary>
		/// <param name="sideIndex"></param>
		private List<ASV2Edge> SolveGable(int sideIndex)
		{
			// find ridge
			var neighborSideIndex = (sideIndex + 2) % 4;
			// Named the other way round: neighborSide is EdgeSides[sideIndex], and weatherSide is
			// the opposite side.
			var neighborSide = EdgeSides[sideIndex];
			var weatherSide = EdgeSides[neighborSideIndex];
			var ridge = GetRidgeLine(neighborSide);

			if (ridge == null)
			{
				return null;
			}

			var definedEdges = new List<ASV2Edge> { ridge };
			// Two subsequent sides with different slopes meet at a corner, so hips are added where
			// they meet.
			if (SubsequentNeighborSides.Count == 2 &&
				!SubsequentNeighborSides[0][0].Slope.Equals(SubsequentNeighborSides[1][0].Slope))
			{
				var hips = SolveGable_AdjacentSubsequentNeighborSides(ridge);
				definedEdges.AddRange(hips);
			}
			else if (SubsequentNeighborSides.Count > 0)
			{
				List<ASV2Edge> cornerSide;
				// A single subsequent side must match either the ridge-start side or its opposite
				// edge for edge in slope, otherwise the gable fails. Only
				// SubsequentNeighborSides[0] is checked.
				if (SubsequentNeighborSides[0].Count == neighborSide.Count)
				{
					cornerSide = neighborSide;
				}
				else if (SubsequentNeighborSides[0].Count == weatherSide.Count)
				{
					cornerSide = weatherSide;
				}
				else
				{
					return null;
				}

				for (var i = 0; i < cornerSide.Count; i++)
				{
					if (SubsequentNeighborSides[0][i].Slope.Equals(cornerSide[i].Slope)) continue;
					return null;
				}
			}

			var previousNeighbors = GetPreviousNeighbors(out var commonEdges);
			// previousNeighbors and commonEdges are filled in step, so index i pairs each
			// neighbour with the edge it shares with this section.
			for (var i = 0; i < previousNeighbors.Count; i++)
			{
				var edgesToAdd = AddGableTieIn(commonEdges[i], previousNeighbors[i], ridge);
				if (edgesToAdd == null)
				{
					return null;
				}
				definedEdges.AddRange(edgesToAdd);
			}

			return definedEdges;
		}

		/// <summary>
		/// The ridge joins the midpoint of a side to the midpoint of the opposite side. A null or
		/// empty side gives null.
		/// </summary>
		private ASV2Edge GetRidgeLine(List<ASV2Edge> side)
		{
			if (side == null || side.Count == 0)
			{
				return null;
			}

			var oppSide = GetOppositeSide(side);
			var midPt0 = GetSideMidPoint(side);
			var midPt1 = GetSideMidPoint(oppSide);
			var ridgeEdge = new ASV2Edge(midPt0, midPt1, RoofWireLineType.Ridge);
			return ridgeEdge;
		}

		private List<ASV2Edge> GetOppositeSide(List<ASV2Edge> side)
		{
			if (side == null)
			{
				return null;
			}

			for (var i = 0; i < EdgeSides.Count; i++)
			{
				// if element is found in the same spot
				if (!side.SequenceEqual(EdgeSides[i]))
				{
					continue;
				}

				// Opposite means two sides on in a closed loop, which only fits a four-sided
				// section.
				var i2 = (i + 2) % EdgeSides.Count;
				return EdgeSides[i2];
			}

			return null;
		}

		private static PointD GetSideMidPoint(List<ASV2Edge> side)
		{
			// assuming sides aren't malformed/lines are continuous
			if (side == null || side.Count == 0)
			{
				return PointD.Origin;
			}

			var pt00 = side[0].StartPoint;
			var pt01 = side[0].EndPoint;

			var pt10 = side[side.Count - 1].StartPoint;
			var pt11 = side[side.Count - 1].EndPoint;

			// Picks the side's outer ends: the end of the first edge farther from the last edge's
			// start, then the end of the last edge farther from that. Example: (0,0)-(2,0) then
			// (2,0)-(4,0) gives (0,0) and (4,0), midpoint (2,0).
			var pt0 = pt10.Distance2D(pt00) > pt10.Distance2D(pt01) ? pt00 : pt01;
			var pt1 = pt0.Distance2D(pt10) > pt0.Distance2D(pt11) ? pt10 : pt11;
			var midPt = PointD.GetMidPoint(pt0, pt1);
			return midPt;
		}

		/// <summary>
		/// Could possibly throw exception
		/// </summary>
		/// <param name="ridge"></param>
		/// <returns></returns>
		private List<ASV2Edge> SolveGable_AdjacentSubsequentNeighborSides(ASV2Edge ridge)
		{
			// checks to see if the 2 subsequent neighbors have the same angle/slope
			// if they do, then the gable has a certain shed shape and does nothing to the ridge
			// the ridge will be the same length

			// if they don't, then we need to find hips or valleys
			// assuming 2 subsequent are non-gable connection, as they should always be

			// if sides don't connect to a gable section, they automatically are same slope/angle
			var subNeighbors = GetSubsequentEdges();
			// something went wrong
			if (subNeighbors.Count != 2)
			{
				return new List<ASV2Edge>();
			}

			// if neighbors don't connect with gable, return
			ASV2Edge corner = null;
			// The corner side is the first subsequent edge the ridge does not cross.
			foreach (var neighbor in subNeighbors)
			{
				if (ridge.LineSeg.IntersectsXY(neighbor.LineSeg))
				{
					continue;
				}

				corner = neighbor;
				break;
			}
			// neighbors connect with gable, return
			if (corner == null)
			{
				return new List<ASV2Edge>();
			}

			var commonPt = AutoRoofHelper.CommonPoint(subNeighbors[0], subNeighbors[1]);
			if (commonPt == null)
			{
				return new List<ASV2Edge>();
			}

			var commonPtVal = commonPt.Value;
			var otherPt = AutoRoofHelper.OtherPoint(corner, commonPtVal);
			if (otherPt == null)
			{
				return new List<ASV2Edge>();
			}

			var otherPtVal = otherPt.Value;
			var ridgeMidPt = ridge.LineSeg.GetMidPoint();
			var cornerMidPt = corner.LineSeg.GetMidPoint();
			var cornerVect = PointD.NormalizedVectorXY(cornerMidPt, ridgeMidPt);
			// Each hip direction is the average of the corner edge's direction, one way or the
			// other, with the direction toward the ridge. For a right angle this bisects the
			// corner at 45 degrees.
			var newVect = PointD.NormalizedVectorXY(commonPtVal, otherPtVal);
			var mirroredNewVect = -newVect;
			newVect = (newVect + cornerVect).NormalizeXY();
			mirroredNewVect = (mirroredNewVect + cornerVect).NormalizeXY();
			var endPt0 = AutoRoofHelper.GetClosestEdgeIntersection(commonPtVal, newVect, BoundingEdges);
			var endPt1 = AutoRoofHelper.GetClosestEdgeIntersection(otherPtVal, mirroredNewVect, BoundingEdges);
			if (endPt0 == null || endPt1 == null)
			{
				return new List<ASV2Edge>();
			}

			var endPt0Val = endPt0.Value;
			var endPt1Val = endPt1.Value;
			var ln0 = new LineSeg(commonPtVal, endPt0Val);
			var ln1 = new LineSeg(otherPtVal, endPt1Val);
			if (!ln0.IntersectsXY(ln1, out _, out _, out var intersectPt))
			{
				return new List<ASV2Edge>();
			}

			// in case intersectPt is outside the ridge
			var intersectLn = new LineSeg(cornerMidPt, intersectPt);
			// The hip meeting point is pulled back onto the ridge when the line from the corner
			// midpoint to it crosses the ridge.
			if (intersectLn.IntersectsXY(ridge.LineSeg, out _, out _, out var ridgeIntersectPt))
			{
				intersectPt = ridgeIntersectPt;
			}

			// create edges based on info
			var hip0 = new ASV2Edge(commonPtVal, intersectPt, RoofWireLineType.ValleyOrHip);
			var hip1 = new ASV2Edge(otherPtVal, intersectPt, RoofWireLineType.ValleyOrHip);
			var newRidge = new ASV2Edge(cornerMidPt, intersectPt, RoofWireLineType.Ridge);
			return new List<ASV2Edge> { hip0, hip1, newRidge };
		}

		/// <param name="commonEdge"></param>
		/// <param name="section"></param>
		/// <param name="ridge">The main ridge of the section</param>
		/// <returns></returns>
		private List<ASV2Edge> AddGableTieIn(ASV2Edge commonEdge, AutoRoofSection section, ASV2Edge ridge)
		{
			List<ASV2Edge> missingEdges;

			// Read from the neighbour, which must already be solved; CanSolveSection ensures this.
			var unfinishedEdges = section.GetUnfinishedEdgesAtEdge(commonEdge);
			if (section.SectionType == AutoRoofSectionType.Shed)
			{
				missingEdges = AddGableTieIn_Shed(commonEdge, ridge);
			}
			else if (commonEdge.Slope.Equals(ridge.Slope))
			{
				missingEdges = AddGableTieIn_PerpendicularRidges(commonEdge, unfinishedEdges, ridge);
			}
			else
			{
				missingEdges = AddGableTieIn_ParallelRidges(commonEdge, unfinishedEdges, ridge);
			}

			return missingEdges;
		}

		private List<ASV2Edge> AddGableTieIn_Shed(ASV2Edge neighborEdge, ASV2Edge ridge)
		{
			RoofWireLineType newEdgeType;
			// A shared edge parallel to the ridge becomes a peak; any other slope gives a NoLine
			// edge.
			if (neighborEdge.Slope.Equals(ridge.Slope))
			{
				newEdgeType = RoofWireLineType.Ridge;
			}
			else
			{
				newEdgeType = RoofWireLineType.None;
			}

			var tieInEdge = new ASV2Edge(neighborEdge.StartPoint, neighborEdge.EndPoint, newEdgeType);
			return new List<ASV2Edge> { tieInEdge };
		}

		/// <summary>
		/// Used when child and neighbor edges have different slopes.
		/// When main ridge is Peak, and the other direction leads to valleys on both sides.
		/// It returns the peak and 2 valleys.
		/// Assumption: point the 2 valleys meet are on the same point as the ridge
		/// </summary>
		/// <param name="neighborEdge"></param>
		/// <param name="unfinishedEdges"></param>
		/// <param name="mainRidge"></param>
		/// <returns></returns>
		private List<ASV2Edge> AddGableTieIn_PerpendicularRidges(ASV2Edge neighborEdge, List<ASV2Edge> unfinishedEdges, ASV2Edge mainRidge)
		{
			// this is assuming that the linked section is a hip
			// if it's not a hip there's a problem...

			if (unfinishedEdges.Count == 1 && unfinishedEdges[0].LineType == RoofWireLineType.Ridge)
			{
				// in case we have a child edge that separates ridges in some way
				// 3 edges - child ridge and 2 valley edges
				var ridge = unfinishedEdges[0];
				var start = ridge.StartPoint;
				// untouchedPt is the ridge end lying on the shared edge, and the new ridge starts
				// there. The direction below is flipped so it points away from the shared edge.
				var untouchedPt = neighborEdge.LineSeg.IsPtOnSegXY(start) ? start : ridge.EndPoint;
				var neighborPt0 = neighborEdge.StartPoint;
				var neighborPt1 = neighborEdge.EndPoint;
				// The extension is as long as the distance from that end to the shared edge's
				// start. For a peak at the middle of the shared edge that is half its length.
				var length = untouchedPt.Distance2D(neighborPt0);
				var existingRidgeV = ridge.LineSeg.GetVectorXY();
				if (neighborEdge.LineSeg.IsPtOnSegXY(start))
				{
					existingRidgeV = -existingRidgeV;
				}
				var newRidgeLineSeg = new LineSeg(untouchedPt, existingRidgeV, length);
				LineSeg valley0;
				LineSeg valley1;
				if (newRidgeLineSeg.IntersectsXY(mainRidge.LineSeg, out _, out _, out var mainIntersection))
				{
					var endPt = mainIntersection;
					newRidgeLineSeg = new LineSeg(untouchedPt, endPt);
					valley0 = new LineSeg(neighborPt0, endPt);
					valley1 = new LineSeg(neighborPt1, endPt);
				}
				else
				{
					var endPt = newRidgeLineSeg.P1;
					valley0 = new LineSeg(neighborPt0, endPt);
					valley1 = new LineSeg(neighborPt1, endPt);
				}

				var ridgeEdge = new ASV2Edge(newRidgeLineSeg, RoofWireLineType.Ridge);
				var valleyEdge0 = new ASV2Edge(valley0, RoofWireLineType.ValleyOrHip);
				var valleyEdge1 = new ASV2Edge(valley1, RoofWireLineType.ValleyOrHip);

				// The result is the neighbour's peak and the extension joined into one edge.
				// Passed on without a null check.
				ridgeEdge = ASV2Edge.Combine(ridgeEdge, ridge);
				return new List<ASV2Edge> { ridgeEdge, valleyEdge0, valleyEdge1 };
			}

			// this method assumes there's a neighbor hip section that exists on the other ridge's adjacent side
			return AddHipTieIn_PerpendicularRidges(neighborEdge, mainRidge, unfinishedEdges);
		}

		/// <summary>
		/// Used when the neighbour left anything other than one peak. The result starts with the
		/// shared edge as NoLine plus the neighbour's hanging edges. It becomes the neighbour-side
		/// hip solution only if no hip crosses this section's ridge.
		/// </summary>
		private List<ASV2Edge> AddHipTieIn_PerpendicularRidges(ASV2Edge neighborEdge, ASV2Edge sectionRidge,
			List<ASV2Edge> neighborUnfinishedEdges)
		{
			// solve neighbor hip's missing edge:
			// defining solved edges is based on the length of the opposite side we have to fill and its slope
			var edgesToAdd = new List<ASV2Edge> { new ASV2Edge(neighborEdge.LineSeg, RoofWireLineType.None) };
			if (neighborUnfinishedEdges == null || neighborUnfinishedEdges.Count < 2)
			{
				return edgesToAdd;
			}
			edgesToAdd.AddRange(neighborUnfinishedEdges);
			// Runs the hip solver with only the shared edge as seed. This adds new edges and
			// vertices to this section's Vertices as it goes, even when its result is then thrown
			// away.
			var hips = SolveHip(neighborEdge);
			if (hips == null)
			{
				return edgesToAdd;
			}
			// check to see whether the new solved family of edges intersects the missing main ridge's lineseg
			var sectionRidgeLine = sectionRidge.LineSeg;
			foreach (var hip in hips)
			{
				if (!hip.LineSeg.IntersectsXY(sectionRidgeLine))
				{
					continue;
				}

				return edgesToAdd;
			}

			return hips;
		}

		/// <summary>
		/// Used when child and neighbor edges have same slopes.
		/// When main ridge is a PixelEdge, it returns the PixelEdge and 2 hips.
		/// If main ridge is a Peak, then AutoRoof cannot be created.
		/// </summary>
		/// <param name="neighborEdge"></param>
		/// <param name="unfinishedEdges"></param>
		/// <param name="ridge"></param>
		/// <returns></returns>
		private List<ASV2Edge> AddGableTieIn_ParallelRidges(ASV2Edge neighborEdge, List<ASV2Edge> unfinishedEdges, ASV2Edge ridge)
		{
			if (ridge == null)
			{
				return null;
			}

			var edgesToAdd = new List<ASV2Edge> { new ASV2Edge(neighborEdge.LineSeg, RoofWireLineType.None) };
			edgesToAdd.AddRange(unfinishedEdges);
			// in case neighborEdge and closest section edge are the same
			// and there are hips that lead to a spot, but do not end with a PixelEdge
			var start = neighborEdge.StartPoint;
			var end = neighborEdge.EndPoint;
			// When both ends of the shared edge are already vertices here, the hanging edges are
			// returned as they stand.
			var startInMap = Vertices.ContainsKey(start);
			var endInMap = Vertices.ContainsKey(end);

			if (startInMap & endInMap)
			{
				return edgesToAdd;
			}
			// if the ridge is not connected to a hip,
			// then that means there are no other edges a PixelEdge would fit to
			if (unfinishedEdges.Count != 1 || unfinishedEdges[0].LineType != RoofWireLineType.Ridge)
			{
				return edgesToAdd;
			}
			var mid = neighborEdge.LineSeg.GetMidPoint();
			// Otherwise the neighbour's peak is kept along with a NoLine from the midpoint of the
			// shared edge to whichever end is missing. Unlike the other branch, the shared edge
			// itself is left out.
			return new List<ASV2Edge>(unfinishedEdges)
			{
				startInMap
					? new ASV2Edge(start, mid, RoofWireLineType.None)
					: new ASV2Edge(mid, end, RoofWireLineType.None)
			};
		}

		/// <summary>
		/// Solving hip sections can return multiple edges. Sometimes,
		/// we encounter a pattern that doesn't contain a pair of hips that connected with a ridge,
		/// but rather a valley or hip at a corner.
		/// Another notable pattern is a hip and a valley connect at the same vertex.
		/// </summary>
		/// <param name="neighborEdge"></param>
		/// <returns></returns>
		private List<ASV2Edge> SolveHip(ASV2Edge neighborEdge = null)
		{
			// edge, adjacency edges
			var unfinishedEdgeMap = new Dictionary<ASV2Edge, List<ASV2Edge>>();

			// Each previous neighbour's hanging edges are grouped under the edge it shares with
			// this section. Dictionary.Add throws if two shared edges are equal.
			var unfinishedNeighbors = GetPreviousNeighbors(out var commonEdges);
			for (var i = 0; i < commonEdges.Count; i++)
			{
				var commonEdge = commonEdges[i];
				var neighbor = unfinishedNeighbors[i];
				unfinishedEdgeMap.Add(commonEdge, neighbor.GetUnfinishedEdgesAtEdge(commonEdge));
			}

			var definedEdges = new List<ASV2Edge>();
			var subsequentEdges = GetSubsequentEdges();
			// can't be just any sections, a hip corner has a different slope at its corner
			if (subsequentEdges.Count == 2 && subsequentEdges[0].Slope != subsequentEdges[1].Slope)
			{
				// find corners and add it to the defined edges
				var corners = SolveCornerHip();
				AddUniqueEdges(definedEdges, corners);
				UpdateCurrentSection(corners);
			}

			List<ASV2Edge> newEdges;
			// Generates edges until a round adds none. Each round re-reads the unfinished
			// vertices, because the round before has joined new edges to them.
			do
			{
				var unfinishedVertices = FindUnfinishedVertices(neighborEdge);
				newEdges = GenerateNewEdges(definedEdges, unfinishedVertices, unfinishedEdgeMap, neighborEdge);
				// in case we generate an invalid solution
				if (newEdges.Any(newEdge => newEdge == null))
				{
					return null;
				}

				// When vertices remain but nothing was generated, the slower passes are tried
				// next, first with quality and then without. This widens which edges are extended.
				if (unfinishedVertices.Count > 0 && newEdges.Count == 0)
				{
					// in case there's missing new edges propagating from edges with neighboring unfinished edges
					// ex. hip edge will be able to propagate because neighbor edge lead into a different vertex
					newEdges = GenerateNewEdges(definedEdges, unfinishedVertices, unfinishedEdgeMap, neighborEdge, false);
					if (newEdges.Count == 0)
					{
						newEdges = GenerateNewEdges(definedEdges, unfinishedVertices, unfinishedEdgeMap, neighborEdge, false, false);
					}
				}
				// Edges that overlap ones already defined are removed from newEdges first, so the
				// loop stops once only duplicates are found.
				AddUniqueEdges(definedEdges, newEdges);
				UpdateCurrentSection(newEdges);
			} while (newEdges.Count > 0);

			if (definedEdges.Count == 0)
			{
				return null;
			}

			if (neighborEdge == null)
			{
				// In the case of shed sections that create peaks adjacent to other sections
				// where those joined edges are unfinished
				var countOfShedSegments = unfinishedNeighbors.Count(s => s.SectionType == AutoRoofSectionType.Shed);
				if (countOfShedSegments > 0)
				{
					newEdges = new List<ASV2Edge>(countOfShedSegments);
					for (var i = 0; i < unfinishedNeighbors.Count; i++)
					{
						if (unfinishedNeighbors[i].SectionType != AutoRoofSectionType.Shed)
						{
							continue;
						}
						var peakEdge = new ASV2Edge(commonEdges[i].StartPoint, commonEdges[i].EndPoint, RoofWireLineType.Ridge);
						newEdges.Add(peakEdge);
					}
					AddUniqueEdges(definedEdges, newEdges);
					UpdateCurrentSection(newEdges);
				}
			}

			return definedEdges;
		}

		/// <summary>
		/// Joins each new edge to the vertex at its start (if one exists) and its end. An end lying
		/// on a subsequent side gets no vertex, so that point is left for the next section.
		/// </summary>
		private void UpdateCurrentSection(List<ASV2Edge> newEdges)
		{
			foreach (var newEdge in newEdges)
			{
				var start = newEdge.StartPoint;
				var end = newEdge.EndPoint;
				var checkVertex = Vertices.TryGetValue(start, out var vertex);
				if (checkVertex)
				{
					vertex.Add(newEdge);
				}

				checkVertex = Vertices.TryGetValue(end, out vertex);
				if (!checkVertex)
				{
					var createVertex = true;
					// test if end point falls on bounding edges
					foreach (var boundingEdge in GetSubsequentEdges().Select(e => e.LineSeg))
					{
						if (!boundingEdge.IsPtOnSegXY(end))
						{
							continue;
						}

						createVertex = false;
						break;
					}
					// generate vertex if it doesn't exist already
					if(createVertex)
					{
						vertex = new ASV2Vertex(end);
						Vertices.Add(end, vertex);
						checkVertex = true;
					}
				}

				if (checkVertex)
				{
					vertex.Add(newEdge);
				}
			}
		}

		/// <summary>
		/// Changes edgesToAdd in place. Entries that overlap an existing edge, or have no segment,
		/// are dropped. Equal entries are then cut to one, and the rest are added. Callers then use
		/// the same trimmed list.
		/// </summary>
		private static void AddUniqueEdges(List<ASV2Edge> existingEdges, List<ASV2Edge> edgesToAdd)
		{
			// Avoid duplicates of the same edges
			var existingEdgeSegs = new List<LineSeg>(existingEdges.Select(e => e.LineSeg));

			var overlappedSegs = new List<LineSeg>();
			for (var i = 0; i < edgesToAdd.Count; i++)
			{
				var edgeSeg = new List<LineSeg> { edgesToAdd[i].LineSeg };
				// shouldn't occur, but just in case
				if (edgeSeg[0] is null)
				{
					edgesToAdd.RemoveAt(i);
					i--;
					// overlappedSegs is cleared after each removal, so a later edge is not dropped
					// by earlier results. An edge that does not overlap leaves it empty anyway.
					overlappedSegs.Clear();
					continue;
				}

				LineSeg.GetOverlappingSegments(existingEdgeSegs, edgeSeg, overlappedSegs, TOLERANCE);
				if (overlappedSegs.Count > 0)
				{
					edgesToAdd.RemoveAt(i);
					i--;
					overlappedSegs.Clear();
				}
			}

			// Avoid duplicates of edges in the edgesToAdd list
			for (var i = 0; i < edgesToAdd.Count; i++)
			{
				for (var j = i + 1; j < edgesToAdd.Count; j++)
				{
					if (!edgesToAdd[i].Equals(edgesToAdd[j]))
					{
						continue;
					}
					edgesToAdd.RemoveAt(j);
					j--;
				}
			}
			existingEdges.AddRange(edgesToAdd);
		}

		/// <summary>
		/// One round of edge growth: collect candidate edges at unfinished vertices and hanging
		/// neighbour edges, extend them, then keep those that meet in pairs. faster extends every
		/// candidate to the nearest boundary. The slow pass keeps edges by vertex type, and quality
		/// false keeps more of them.
		/// </summary>
		private List<ASV2Edge> GenerateNewEdges(List<ASV2Edge> previouslyAddedEdges, List<ASV2Vertex> unfinishedVertices, Dictionary<ASV2Edge, List<ASV2Edge>> sectionEdgeToHangingEdges, ASV2Edge neighborEdge, bool faster = true, bool quality = true)
		{
			var possibleEdges = FindPossibleEdges(previouslyAddedEdges, sectionEdgeToHangingEdges, unfinishedVertices, neighborEdge, out var unfinishedVertexSectionEdgeCount);
			var extendedEdges = ExtendEdges(previouslyAddedEdges, possibleEdges, faster, quality);
			// neighbor edge can be null

			var edgesToAdd = new List<ASV2Edge>();
			// in case we are solving a neighbor hip singlehandedly
			// as there are no other neighbors to create a hip with
			if (GetSubsequentNeighbors().Count == 0 && unfinishedVertexSectionEdgeCount == 2 && neighborEdge == null)
			{
				var foundEdge = FindEdgesToAdd(extendedEdges);
				edgesToAdd.Add(foundEdge);
				return edgesToAdd;
			}

			var closestIntersections = FindClosestIntersections(extendedEdges);
			// check which edges create a closed loop with each other
			edgesToAdd = FindEdgesToAdd(closestIntersections);
			// if no closed loop exists, then try solving as like an open loop
			if (edgesToAdd.Count == 0)
			{
				// With no closed loop, extended edges are kept only when no edge meets any other.
				if (closestIntersections.Values.All(edges => edges.Count <= 0))
				{
					edgesToAdd.AddRange(closestIntersections.Keys);
				}
			}

			return edgesToAdd;
		}

		/// <summary>
		/// At the corner where two subsequent sides of different slope meet, builds a hip along the
		/// bisector into the section. It adds the ridge from the nearer crossed side ridge cut at
		/// the hip. Any failure gives an empty list.
		/// </summary>
		private List<ASV2Edge> SolveCornerHip()
		{
			var subsequentEdges = GetSubsequentEdges();
			if ( subsequentEdges.Count != 2 || subsequentEdges[0].Slope == subsequentEdges[1].Slope)
			{
				return new List<ASV2Edge>();
			}

			var cornerValueNullable = AutoRoofHelper.CommonPoint(subsequentEdges[0], subsequentEdges[1]);
			if (cornerValueNullable == null)
			{
				// something went wrong
				return new List<ASV2Edge>();
			}
			var cornerValue = cornerValueNullable.Value;
			var otherPoint0Nullable = AutoRoofHelper.OtherPoint(subsequentEdges[0], cornerValue);
			var otherPoint1Nullable = AutoRoofHelper.OtherPoint(subsequentEdges[1], cornerValue);
			if (otherPoint0Nullable == null || otherPoint1Nullable == null)
			{
				return new List<ASV2Edge>();
			}

			// find new perpendicular vector from there
			var otherPoint0 = otherPoint0Nullable.Value;
			var otherPoint1 = otherPoint1Nullable.Value;
			var vector0 = otherPoint0 - cornerValue;
			var vector1 = otherPoint1 - cornerValue;
			// The sum of the two edge vectors points into the corner between them. For
			// equal-length sides at a right angle that is 45 degrees.
			var newPerpendicularVector = (vector0 + vector1).NormalizeXY();
			// find intersection pt inside section
			var intersectionPointNullable = AutoRoofHelper.GetClosestEdgeIntersection(cornerValue, newPerpendicularVector, BoundingEdges);
			if (intersectionPointNullable == null)
			{
				// something went wrong
				return new List<ASV2Edge>();
			}
			// new hip is created based on intersection pt
			var newHip = new ASV2Edge(cornerValue, intersectionPointNullable.Value, RoofWireLineType.ValleyOrHip);
			// after we find the new hip, find its Peak components
			// (it represents where the hip and ridge intersect on the main ridges)
			// see if there's 2 ridges that intersect the hip
			var ridge0 = GetRidgeLine(new List<ASV2Edge>{subsequentEdges[0]});
			var ridge1 = GetRidgeLine(new List<ASV2Edge>{subsequentEdges[1]});
			if (ridge0 == null || ridge1 == null)
			{
				return new List<ASV2Edge>();
			}
			var r0Intersects = newHip.LineSeg.IntersectsXY(ridge0.LineSeg, out _, out _, out var ridge0Intersection);
			var r1Intersects = newHip.LineSeg.IntersectsXY(ridge1.LineSeg, out _, out _, out var ridge1Intersection);
			if (!r0Intersects && !r1Intersects)
			{
				return new List<ASV2Edge>();
			}

			var smallestDist0 = double.MaxValue;
			var smallestDist1 = double.MaxValue;
			if (r0Intersects)
			{
				// vector0 is reused here as a point; it is the hip start, and the distances below
				// are measured from it.
				vector0 = newHip.StartPoint;
				smallestDist0 = vector0.Distance2D(ridge0Intersection);
			}

			if (r1Intersects)
			{
				vector0 = newHip.StartPoint;
				smallestDist1 = vector0.Distance2D(ridge1Intersection);
			}

			PointD start, end;
			if (r0Intersects & r1Intersects)
			{
				if (smallestDist0 < smallestDist1)
				{
					start = ridge0.StartPoint;
					end = ridge0Intersection;
				}
				else if (smallestDist0 > smallestDist1)
				{
					start = ridge1.StartPoint;
					end = ridge1Intersection;
				}
				else
				{
					// When both ridges are crossed at the same distance, both are kept, cut at the
					// first ridge's crossing, and the hip ends there.
					ridge0 = new ASV2Edge(ridge0.StartPoint, ridge0Intersection, 
						ridge0.LineType);
					ridge1 = new ASV2Edge(ridge1.StartPoint, ridge1Intersection, 
						ridge1.LineType);
					newHip = new ASV2Edge(newHip.StartPoint, ridge0Intersection, RoofWireLineType.ValleyOrHip);
					return new List<ASV2Edge>{ridge0, ridge1, newHip};
				}
			}
			else if (r0Intersects)
			{
				start = ridge0.StartPoint;
				end = ridge0Intersection;
			}
			else
			{
				start = ridge1.StartPoint;
				end = ridge1Intersection;
			}

			var newRidge = new ASV2Edge(start, end, RoofWireLineType.Ridge);
			newHip = new ASV2Edge(newHip.StartPoint, end, RoofWireLineType.ValleyOrHip);
			return new List<ASV2Edge>{newRidge, newHip};
		}

		/// <summary>
		/// Collects the disconnected and gable corner vertices of the section
		/// that don't lie on a subsequent neighbor side or on a shed neighbor's common edge.
		/// </summary>
		/// <returns></returns>
		private List<ASV2Vertex> FindUnfinishedVertices(ASV2Edge neighborEdge)
		{
			var unfinishedVertices = new List<ASV2Vertex>();
			var neighborSides = SubsequentNeighborSides;
			// Only disconnected and gable-corner vertices count. Ones on a subsequent side, or at
			// an end of an edge shared with a shed neighbour, are skipped.
			foreach (var vertex in Vertices.Values)
			{
				if (vertex.VertexType != ASV2VertexType.Unknown && vertex.VertexType != ASV2VertexType.GableCorner)
				{
					continue;
				}

				// handles edge case in which 2 corners meet but are acting as 1 hip
				bool continueCheck = false;
				// Re-queried for each vertex; the result does not depend on the vertex.
				var shedNeighbors = GetPreviousNeighbors(out var neighborEdges);
				for (int i = 0; i < shedNeighbors.Count; i++)
				{
					if (shedNeighbors[i].SectionType == AutoRoofSectionType.Shed)
					{
						var edge = neighborEdges[i];
						if (edge.StartPoint == vertex.Point || edge.EndPoint == vertex.Point)
						{
							continueCheck = true;
							break;
						}
					}
				}
				if (continueCheck)
				{
					continue;
				}

				// identify corners not of its own section
				var vertexPt = vertex.Point;

				var remove = false;
				foreach (var side in neighborSides)
				{
					if (!IsPointOnSide(vertexPt, side))
					{
						continue;
					}

					remove = true;
					break;
				}

				if (!remove)
				{
					// A shallow copy, so changes in later steps to the list of unfinished vertices
					// do not reach Vertices. Whether the edge lists are shared is not shown.
					unfinishedVertices.Add(vertex.ShallowCopy());
				}
			}

			// With a neighbour edge given, only vertices for that edge are kept (see below).
			var foundUnfinishedVertices = neighborEdge == null ? unfinishedVertices : RemoveInvalidUnfinishedVertices(unfinishedVertices, neighborEdge);

			return foundUnfinishedVertices;
		}

		private static bool IsPointOnSide(PointD point, List<ASV2Edge> side)
		{
			foreach (var edge in side)
			{
				if (edge.LineSeg.IsPtOnSegXY(point))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Drops vertices lying on any bounding edge other than the neighbour edge, but keeps the
		/// neighbour edge's own ends. Ends not in Vertices get a made-up vertex.
		/// </summary>
		private List<ASV2Vertex> RemoveInvalidUnfinishedVertices(List<ASV2Vertex> unfinishedVertices,
			ASV2Edge neighborEdge)
		{
			var vertices = new List<ASV2Vertex>(unfinishedVertices.Count);
			var boundingEdges = new LineSegs();
			// adding bounding edges other than the neighbor edge
			foreach (var side in EdgeSides)
			{
				foreach (var edge in side)
				{
					if (edge.Equals(neighborEdge))
					{
						continue;
					}
					boundingEdges.Add(edge.LineSeg);
				}
			}
			var neighborPt0 = neighborEdge.StartPoint;
			var neighborPt1 = neighborEdge.EndPoint;

			foreach (var vertex in unfinishedVertices)
			{
				var point = vertex.Point;

				// If the vertex is on any BoundingEdges, then remove the unfinished vertex
				var valid = true;
				// EdgeSides is read rather than BoundingEdges, so edges merged by ReplaceEdgeSides
				// are the ones tested.
				foreach (var edge in boundingEdges)
				{
					if (!edge.IsPtOnSegXY(point) || point == neighborPt0 || point == neighborPt1)
					{
						continue;
					}

					valid = false;
					break;
				}

				if (valid)
				{
					vertices.Add(vertex);
				}
			}

			if (!Vertices.ContainsKey(neighborPt0))
			{
				var neighborVertex = GetNeighborEdgeVertex(neighborEdge, true);
				vertices.Add(neighborVertex);
			}
			if (!Vertices.ContainsKey(neighborPt1))
			{
				var neighborVertex = GetNeighborEdgeVertex(neighborEdge, false);
				vertices.Add(neighborVertex);
			}

			return vertices;
		}

		private ASV2Vertex GetNeighborEdgeVertex(ASV2Edge neighborEdge, bool isStart)
		{
			var vertex = new ASV2Vertex(isStart ? neighborEdge.StartPoint : neighborEdge.EndPoint);
			var point = vertex.Point;
			foreach (var edge in BoundingEdges)
			{
				if (edge.StartPoint != point && edge.EndPoint != point)
				{
					continue;
				}

				var otherPointNullable = AutoRoofHelper.OtherPoint(edge, point);
				if (otherPointNullable == null)
				{
					continue;
				}

				var lineLength = edge.LineSeg.GetLengthXY();
				var direction = PointD.NormalizedVectorXY(point, otherPointNullable.Value);
				var newEdge = new ASV2Edge(new LineSeg(point, -direction, lineLength),
					RoofWireLineType.None);
				vertex.Add(newEdge);
			}

			return vertex;
		}

		//        //_----_
		//        //|   };
		//        //-_--_| example of where hips don't cut in the corners

		//        // return List of lineSegs to add
		private List<ASV2Edge> FindPossibleEdges(List<ASV2Edge> previouslyAddedEdges, Dictionary<ASV2Edge, List<ASV2Edge>> sectionEdgeToUnfinishedNeighborEdges, List<ASV2Vertex> unfinishedVertices, ASV2Edge neighborEdge, out int unfinishedVertexSectionEdgeCount)
		{
			unfinishedVertexSectionEdgeCount = 0;
			var addedEdges = previouslyAddedEdges != null ? previouslyAddedEdges.Select(e => e.LineSeg).ToList() : new List<LineSeg>();
			var missingEdges = new List<ASV2Edge>();
			if (sectionEdgeToUnfinishedNeighborEdges == null)
			{
				sectionEdgeToUnfinishedNeighborEdges = new Dictionary<ASV2Edge, List<ASV2Edge>>();
			}
			foreach (var kvp in sectionEdgeToUnfinishedNeighborEdges)
			{
				// With a neighbour edge given, only the hanging edges on that shared edge are
				// used.
				if (neighborEdge != null && !kvp.Key.Equals(neighborEdge))
				{
					continue;
				}

				// neighbors could be sideways shed sections
				// theres's no edges to specify a key, so I have to generate them manually
				if (kvp.Value.Count == 0)
				{
					var neighbor = GetNeighbor(kvp.Key);
					if (neighbor != null && neighbor.SectionType == AutoRoofSectionType.Shed)
					{
						// shed corner neighbors will always have 2 edges
						var segs = neighbor.GetUnfinishedShedEdges(kvp.Key);
						if (previouslyAddedEdges == null)
						{
							missingEdges.AddRange(segs);
							unfinishedVertexSectionEdgeCount += segs.Count;
						}
						else
						{
							var uniqueSegs = new List<ASV2Edge>(segs.Count);
							foreach (var newSeg in segs)
							{
								var newSegVector = newSeg.LineSeg.GetVectorXY();
								var isUnique = true;
								foreach (var addedSeg in previouslyAddedEdges)
								{
									if (newSeg.StartPoint != addedSeg.StartPoint || addedSeg.LineSeg.GetVectorXY() != newSegVector)
									{
										continue;
									}

									isUnique = false;
									break;
								}
								if (!isUnique)
								{
									continue;
								}
								uniqueSegs.Add(newSeg);
							}
							missingEdges.AddRange(uniqueSegs);
							unfinishedVertexSectionEdgeCount += uniqueSegs.Count;
						}
						continue;
					}
				}

				// checking if the ridge that the hip should extend to has already been covered by previously found segments
				foreach (var segment in kvp.Value)
				{
					var existingEdgeSeg = new List<LineSeg>();
					existingEdgeSeg.Add(segment.LineSeg);
					var overlappedSegs = new List<LineSeg>();
					LineSeg.GetOverlappingSegments(existingEdgeSeg, addedEdges, overlappedSegs, TOLERANCE);
					// A hanging edge already covered by an added edge is skipped, so it is not
					// extended twice.
					if (overlappedSegs.Count > 0)
					{
						continue;
					}
					// adding remainder of hip to extend until it's blocked
					if (segment.StartVertex != null)
					{
						missingEdges.Add(segment);
						unfinishedVertexSectionEdgeCount++;
					}
					else
					{
						var edgeStart = segment.StartPoint;
						if (!kvp.Key.LineSeg.IsPtOnSegXY(edgeStart))
						{
							var newEdge = new ASV2Edge(new LineSeg(edgeStart, segment.LineSeg.GetVectorXY(), 1), segment.LineType);
							missingEdges.Add(newEdge);
							unfinishedVertexSectionEdgeCount++;
						}
						else
						{
							var edgeEnd = segment.EndPoint;
							var newEdge = new ASV2Edge(new LineSeg(edgeEnd, -(segment.LineSeg.GetVectorXY()), 1), segment.LineType);
							missingEdges.Add(newEdge);
							unfinishedVertexSectionEdgeCount++;
						}
					}
				}
			}

			foreach (var vertex in unfinishedVertices)
			{
				// corners and valleyHipTops and valleyTopHipBottoms for functions that address
				// multiple edges at the same vertex
				if (vertex.PossibleVertexTypes.Contains(ASV2VertexType.HipCorner) || vertex.PossibleVertexTypes.Contains(ASV2VertexType.ValleyCorner))
				{
					if (HandleHipOrValleyCorner(vertex, out var edge))
					{
						missingEdges.Add(edge);
					}
				}
				else
				{
					var hipTop = vertex.PossibleVertexTypes.Contains(ASV2VertexType.HipTop);
					var valleyTop = vertex.PossibleVertexTypes.Contains(ASV2VertexType.ValleyTopHipBottom);

					if (hipTop && valleyTop)
					{
						if (HandleHipValley(vertex, out var hipTopEdge, out var valleyTopEdge))
						{
							missingEdges.Add(hipTopEdge);
							missingEdges.Add(valleyTopEdge);
						}
					}
					else if (hipTop)
					{
						if (HandleHipTop(vertex, out var edge))
						{
							missingEdges.Add(edge);
						}
					}
					else if (valleyTop)
					{
						if (HandleValleyTopHipBottom(vertex, out var edge))
						{
							missingEdges.Add(edge);
						}
					}
					else if (vertex.PossibleVertexTypes.Contains(ASV2VertexType.ValleyHipTop))
					{
						if (HandleValleyHipTop(vertex, out var edges))
						{
							missingEdges.AddRange(edges);
						}
					}

				}
			}

			unfinishedVertexSectionEdgeCount += unfinishedVertices.Count;
			return missingEdges;
		}

		/// <summary>
		/// Needs a Peak and a Rake at the vertex. It then picks a possible Rake and a ValleyOrHip
		/// at 45 degrees to the Peak and 90 to the Rake. Both must be found.
		/// </summary>
		private static bool HandleHipValley(ASV2Vertex vertex, out ASV2Edge hipTopEdge, out ASV2Edge valleyTopEdge)
		{
			// Outputs start as edges with no segment. On success they are always replaced.
			hipTopEdge = new ASV2Edge(null, RoofWireLineType.None);
			valleyTopEdge = new ASV2Edge(null, RoofWireLineType.None);
			if (vertex == null)
			{
				return false;
			}

			// this should make sense because a valley and a hip isn't possible without these edges existing

			ASV2Edge hipBottomEdge = null;
			ASV2Edge valleyBottomEdge = null;

			foreach (var edge in vertex.Edges)
			{
				if (edge.LineType == RoofWireLineType.Ridge)
				{
					hipBottomEdge = edge;
				}
				else if (edge.LineType == RoofWireLineType.Rake)
				{
					valleyBottomEdge = edge;
				}
			}

			if (hipBottomEdge == null || valleyBottomEdge == null)
			{
				return false;
			}

			var possEdges = ASV2PossibleVertexTypeTree.GetPossibleEdges(vertex);
			var hipTopFound = false;
			var valleyTopFound = false;
			foreach (var edge in possEdges)
			{
				var lineType = edge.LineType;
				if (lineType == RoofWireLineType.Rake)
				{
					hipTopEdge = edge;
					hipTopFound = true;
				}
				else if (lineType == RoofWireLineType.ValleyOrHip &&
					edge.AngleBetween(hipBottomEdge) == ASV2Angle.FortyFive &&
					edge.AngleBetween(valleyBottomEdge) == ASV2Angle.Ninety)
				{
					valleyTopEdge = edge;
					valleyTopFound = true;
				}
			}

			return hipTopFound && valleyTopFound;
		}

		private static bool HandleHipTop(ASV2Vertex vertex, out ASV2Edge hipTopEdge)
		{
			hipTopEdge = new ASV2Edge(null, RoofWireLineType.None);
			if (vertex == null)
			{
				return false;
			}

			var possEdges = ASV2PossibleVertexTypeTree.GetPossibleEdges(vertex);
			// this shouldn't return null
			if (possEdges.Count == 0)
			{
				return false;
			}

			hipTopEdge = possEdges[0];
			return true;
		}

		/// <summary>
		/// With no Peak edge at the vertex, the first possible edge is used. Otherwise it needs a
		/// ValleyOrHip and no Rake, and picks a possible Rake at 90 degrees to the valley and 135
		/// to the peak.
		/// </summary>
		private static bool HandleValleyTopHipBottom(ASV2Vertex vertex, out ASV2Edge valleyTopEdge)
		{
			valleyTopEdge = new ASV2Edge(null, RoofWireLineType.None);
			if (vertex == null)
			{
				return false;
			}

			ASV2Edge hipEdge = null;
			ASV2Edge valley135Edge = null;
			ASV2Edge valley90Edge = null;

			foreach (var edge in vertex.Edges)
			{
				if (edge.LineType == RoofWireLineType.Ridge)
				{
					hipEdge = edge;
				}
				else if (edge.LineType == RoofWireLineType.Rake)
				{
					valley135Edge = edge;
				}
				else if (edge.LineType == RoofWireLineType.ValleyOrHip)
				{
					valley90Edge = edge;
				}
			}

			var possEdges = ASV2PossibleVertexTypeTree.GetPossibleEdges(vertex);

			if (hipEdge == null)
			{
				// this shouldn't return null
				if (possEdges.Count == 0)
				{
					return false;
				}

				valleyTopEdge = possEdges[0];
				return true;
			}

			if (valley90Edge == null || valley135Edge != null)
			{
				return false;
			}

			foreach (var edge in possEdges)
			{
				if (edge.LineType == RoofWireLineType.Rake &&
					edge.AngleBetween(valley90Edge) == ASV2Angle.Ninety &&
					edge.AngleBetween(hipEdge) == ASV2Angle.OneThirtyFive)
				{
					valleyTopEdge = edge;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// A convex corner takes the first possible Rake, a concave one the first possible
		/// ValleyOrHip. Unknown convexity gives an empty edge. A corner with no match gives null
		/// for the edge.
		/// </summary>
		private bool HandleHipOrValleyCorner(ASV2Vertex vertex, out ASV2Edge edge)
		{
			var convex = AutoRoofHelper.IsVertexConvex(vertex, BoundingPoly);
			if (convex == null)
			{
				edge = new ASV2Edge(null, RoofWireLineType.None);
				return false;
			}

			var possEdges = ASV2PossibleVertexTypeTree.GetPossibleEdges(vertex);

			if (convex.Value)
			{
				// if corner is convex, we need a hip to make it
				foreach (var possEdge in possEdges)
				{
					if (possEdge.LineType != RoofWireLineType.Rake)
					{
						continue;
					}

					edge = possEdge;
					return true;
				}
			}
			else
			{
				// otherwise we need a valley
				foreach (var possEdge in possEdges)
				{
					if (possEdge.LineType != RoofWireLineType.ValleyOrHip)
					{
						continue;
					}

					edge = possEdge;
					return true;
				}
			}

			edge = null;
			return false;
		}

		/// <summary>
		/// Any non-null vertex counts as success, even with an empty list of possible edges.
		/// </summary>
		private static bool HandleValleyHipTop(ASV2Vertex vertex, out List<ASV2Edge> valleyHipTopEdges)
		{
			if (vertex != null)
			{
				var possEdges = ASV2PossibleVertexTypeTree.GetPossibleEdges(vertex);
				valleyHipTopEdges = possEdges;
				return true;
			}

			valleyHipTopEdges = new List<ASV2Edge>();
			return false;
		}

		/// <summary>
		/// Extends each candidate to where it stops. _previouslyAddedEdges is static, so ExtendEdge
		/// also stops at edges already added this round. It is not safe to call at the same time
		/// from two sections.
		/// </summary>
		private List<ASV2Edge> ExtendEdges(List<ASV2Edge> previouslyAddedEdges, List<ASV2Edge> edges, bool isFaster, bool quality)
		{
			_previouslyAddedEdges = previouslyAddedEdges;
			var modifiedEdges = new List<ASV2Edge>(edges.Count);
			if (isFaster)
			{
				// Fast mode extends every edge, and ExtendEdge can give null for some of them,
				// which fails the hip solve.
				modifiedEdges = edges.Select(ExtendEdge).ToList();
				_previouslyAddedEdges = null;
				return modifiedEdges;
			}
			else
			{
				foreach (var edge in edges)
				{
					ASV2Edge modifiedEdge;
					var vertex = edge.StartVertex;
					if (vertex == null)
					{
						if (!quality)
						{
							modifiedEdge = ExtendEdge(edge);
							modifiedEdges.Add(modifiedEdge);
						}

						continue;
					}

					var possVertexTypes = vertex.PossibleVertexTypes;
					// it may not necessarily be found first
					if (possVertexTypes.Count == 0)
					{
						possVertexTypes = new List<ASV2VertexType> {vertex.VertexType};
					}

					// Convexity is measured against the whole roof outline, not this section.
					var convex = AutoRoofHelper.IsVertexConvex(vertex, Parent.BoundingPoly);
					// Edge extension rules
					// least to most important
					if (possVertexTypes.Contains(ASV2VertexType.HipTop))
					{
						// On a hip top only peaks are extended. Other edges are dropped in quality
						// mode and extended freely otherwise.
						modifiedEdge = edge.LineType == RoofWireLineType.Ridge
							? ExtendEdge_HipTop(edge)
							: quality
								// if the fast option isn't chosen, then there's no point creating these stand alone hips as they
								// don't combine into any unique formations / get ignored in the SolveNeighborBoundingEdges()
								// step that the fast option takes
								? null
								: ExtendEdge(edge);

						if (modifiedEdge != null)
						{
							modifiedEdges.Add(modifiedEdge);
						}
					}
					else if (possVertexTypes.Contains(ASV2VertexType.HipCorner) && convex is true)
					{
						modifiedEdge = ExtendEdge_HipCorner(edge);
						modifiedEdges.Add(modifiedEdge);
					}
					else if (possVertexTypes.Contains(ASV2VertexType.ValleyCorner) && convex is false)
					{
						modifiedEdge = ExtendEdge_ValleyCorner(edge);
						modifiedEdges.Add(modifiedEdge);
					}
					else if (possVertexTypes.Contains(ASV2VertexType.ValleyTopHipBottom) ||
					         possVertexTypes.Contains(ASV2VertexType.ValleyHipTop) ||
					         possVertexTypes.Contains(ASV2VertexType.ValleyInsetTop))
					{
						// quality false is for extremely rough draft guides -
						// a line that extends into the roof is to guide the user to lead to
						// an accurate roof formation
						if (!quality)
						{
							modifiedEdge = ExtendEdge(edge);
							modifiedEdges.Add(modifiedEdge);
						}
					}
				}

				_previouslyAddedEdges = null;
				return modifiedEdges;
			}
		}

		/// <summary>
		/// Extends from the start along the edge direction to the closest crossing with the roof
		/// outline, subsequent sides or added edges. No crossing gives null.
		/// </summary>
		private ASV2Edge ExtendEdge(ASV2Edge edge)
		{
			var boundingEdges = new List<ASV2Edge>();
			boundingEdges.AddRange(Parent.BoundingEdges);
			boundingEdges.AddRange(GetSubsequentEdges());
			if (_previouslyAddedEdges != null)
			{
				boundingEdges.AddRange(_previouslyAddedEdges);
			}

			var maxPt = AutoRoofHelper.GetClosestEdgeIntersection(edge.StartPoint, edge.EndPoint - edge.StartPoint, boundingEdges);
			if (maxPt == null)
			{
				// in this scenario, the edge extended into the section already
				return null;
			}

			var extendedEdge = new ASV2Edge(edge.StartPoint, maxPt.Value, edge.LineType);
			return extendedEdge;
		}

		/// <summary>
		/// Cuts a peak at the nearest of several stops. These are the boundary rake or valley of
		/// vertices reached through the rakes at its start, and the plain extension.
		/// </summary>
		private ASV2Edge ExtendEdge_HipTop(ASV2Edge ridge)
		{
			// handle hip top similar to hip corners
			var otherPoints = ridge.StartVertex.Edges.Where(e => e.LineType == RoofWireLineType.Rake).Select(hip => AutoRoofHelper.OtherPoint(hip, ridge.StartPoint)).ToList();
			var relevantParentVertices = new List<ASV2Vertex>();
			foreach (var otherPoint in otherPoints)
			{
				if (otherPoint == null || !Parent.Vertices.ContainsKey(otherPoint.Value))
				{
					continue;
				}
				relevantParentVertices.Add(Parent.Vertices[otherPoint.Value]);
			}

			var otherVertices = new List<ASV2Vertex>();
			foreach (var vertex in relevantParentVertices)
			{
				// check every outer vertex and find relevant edges
				var alignedEdge = vertex.Edges.First(e => e.Slope == ridge.Slope);
				var otherVertex = AutoRoofHelper.OtherVertex(alignedEdge, vertex);
				otherVertices.Add(otherVertex);
			}

			var endPointCandidates = new List<PointD>();
			foreach (var otherVertex in otherVertices)
			{
				var convex = AutoRoofHelper.IsVertexConvex(otherVertex, Parent.BoundingPoly) ??
					AutoRoofHelper.IsVertexConvex(otherVertex, BoundingPoly);
				if (convex == null)
				{
					continue;
				}
				var boundingLineType = convex.Value ? RoofWireLineType.Rake : RoofWireLineType.ValleyOrHip;
				// find bounding edge related to the vertex
				var boundingEdge = otherVertex.Edges.FirstOrDefault(e => e.LineType == boundingLineType);
				// the vertex will have an incomplete hip/valley corner so we can't connect the vertex to a bounding edge in its section
				if (boundingEdge != null && !(boundingEdge.LineSeg is null))
				{
					var tmpEndpt = AutoRoofHelper.GetClosestEdgeIntersection(ridge.StartPoint, ridge.EndPoint - ridge.StartPoint, new List<ASV2Edge> {boundingEdge});
					if (tmpEndpt != null)
					{
						endPointCandidates.Add(tmpEndpt.Value);
					}
				}
				else
				{
					// some of the vertices don't have a bounding edge, so the possible edges of the other vertex are used instead
					var edge = ASV2PossibleVertexTypeTree.GetPossibleEdges(otherVertex).FirstOrDefault(e => e.LineType == boundingLineType);
					if (edge != null && !(edge.LineSeg is null))
					{
						var perpendicularEndPointNullable = AutoRoofHelper.GetClosestEdgeIntersection(otherVertex.Point, edge.EndPoint - edge.StartPoint, BoundingEdges);
						if (perpendicularEndPointNullable != null)
						{
							var perpendicularEndPoint = perpendicularEndPointNullable.Value;
							var closestEdgeIntersectionNullable = AutoRoofHelper.GetClosestEdgeIntersection(ridge.StartPoint, 
								ridge.EndPoint - ridge.StartPoint, new List<ASV2Edge>
								{
									new ASV2Edge(otherVertex.Point, perpendicularEndPoint, RoofWireLineType.Rake)
								});
							if (closestEdgeIntersectionNullable != null)
							{
								endPointCandidates.Add(closestEdgeIntersectionNullable.Value);
							}
						}
					}
				}
			}

			var boundedEdge = ExtendEdge(ridge);
			// ExtendEdge can return null, which would throw here.
			endPointCandidates.Add(boundedEdge.EndPoint);

			// get the point that has the shortest distance based on start point
			var shortestDistance = double.MaxValue;
			// If every candidate is at least double.MaxValue away, the end stays at the origin.
			var endPointValue = PointD.Origin;
			foreach (var endPoint in endPointCandidates)
			{
				var temp = endPoint.Distance2D(ridge.StartPoint);
				if (!(temp < shortestDistance))
				{
					continue;
				}

				shortestDistance = temp;
				endPointValue = endPoint;
			}

			var newRidge = new ASV2Edge(ridge.StartPoint, endPointValue, ridge.LineType);
			return newRidge;
		}

		/// <summary>
		/// Extends a corner hip by the shorter of two lengths: a 45 degree length worked out from
		/// the centres of the polygons at the corner, and the plain extension.
		/// </summary>
		private ASV2Edge ExtendEdge_HipCorner(ASV2Edge hip)
		{
			// measures the shortest distance between the hip at its corner and the center
			// of every section poly that shares the corner point, and picks the shorter
			// of that extension and the bounded extension

			// getting the sections of relevant polys
			var startPt = hip.StartPoint;
			// The indexer throws if the start point has no entry in PointToSectionPolys.
			var relevantPolys = Parent.PointToSectionPolys[startPt];
			var midPts = ExtendEdge_GetMidPoints(relevantPolys);
			var extendLength = ExtendEdge_GetExtendLength(startPt, midPts);

			var newHip0 = new ASV2Edge(new LineSeg(startPt, hip.LineSeg.GetVectorXY(), extendLength), hip.LineType);

			var newHip1 = ExtendEdge(hip);
			// The plain extension may be null, which would throw here.
			return newHip0.LineSeg.GetLengthXY() < newHip1.LineSeg.GetLengthXY() ? newHip0 : newHip1;
		}

		private ASV2Edge ExtendEdge_ValleyCorner(ASV2Edge valley)
		{
			var startPt = valley.StartPoint;
			var relevantPolys = Parent.PointToSectionPolys[startPt];
			var midPts = ExtendEdge_GetMidPoints(relevantPolys);
			// Unlike the hip case, this measures from each polygon's P0, not from the corner
			// point.
			var extendLength = ExtendEdge_GetExtendLength(relevantPolys, midPts);

			var newValley0 = new ASV2Edge(new LineSeg(startPt, valley.LineSeg.GetVectorXY(), extendLength), valley.LineType);

			var newValley1 = ExtendEdge(valley);
			return newValley0.LineSeg.GetLengthXY() < newValley1.LineSeg.GetLengthXY() ? newValley0 : newValley1;
		}

		private List<PointD> ExtendEdge_GetMidPoints(List<Polygon> polys)
		{
			var result = new List<PointD>(polys.Count);
			foreach (var poly in polys)
			{
				var pt = poly.GetBoundingCubeCenter();
				result.Add(pt);
			}
			return result;
		}
		  
		private double ExtendEdge_GetExtendLength(PointD startPt, List<PointD> midPoints)
		{
			var length = double.MinValue;
			foreach (var midPt in midPoints)
			{
				length = Math.Max(ExtendEdge_GetCurrentExtendLength(startPt, midPt), length);
			}

			// Turns the largest axis offset into a 45 degree diagonal: an offset of 3 gives
			// sqrt(18), about 4.24. With no midpoints length stays double.MinValue and the result
			// is infinite.
			return Math.Sqrt(2.0 * length * length);
		}

		// maxLength
		private double ExtendEdge_GetExtendLength(List<Polygon> polys, List<PointD> midPoints)
		{
			var maxLength = double.MinValue;
			for (var i = 0; i < polys.Count; i++)
			{
				var start = polys[i].P0;
				maxLength = Math.Max(ExtendEdge_GetCurrentExtendLength(start, midPoints[i]), maxLength);
			}

			return Math.Sqrt(2.0 * maxLength * maxLength);
		}

		/// <summary>
		/// use to find shortest distance between a point on a bounding poly in the XY plane and a midpoint in an infinite direction
		/// </summary>
		/// <param name="startPt"></param>
		/// <param name="midPt"></param>
		/// <returns></returns>
		private double ExtendEdge_GetCurrentExtendLength(PointD startPt, PointD midPt)
		{
			// Takes the smaller of the X and Y offsets. From (0,0) to (3,5) that gives 3.
			var length0 = Math.Abs(midPt.X - startPt.X);
			var length1 = Math.Abs(midPt.Y - startPt.Y);
			return Math.Min(length0, length1);
		}

		/// <summary>
		/// Returns the first overlap between two extended edges, or failing that the first pair
		/// that combine, or null.
		/// </summary>
		private static ASV2Edge FindEdgesToAdd(List<ASV2Edge> edges)
		{
			// take the newly added edges and find which are overlapping with each other and returns one of them.
			var edgeSegs = edges.Select(e => e.LineSeg).ToList();
			var edgeSegCount = edgeSegs.Count;
			for (var i = 0; i < edgeSegCount; i++)
			{
				var seg0 = new List<LineSeg> { edgeSegs[i] };
				for (var j = i + 1; j < edgeSegCount; j++)
				{
					var seg1 = new List<LineSeg> { edgeSegs[j] };
					var overlapping = new List<LineSeg>();
					LineSeg.GetOverlappingSegments(seg0, seg1, overlapping, TOLERANCE);
					if (overlapping.Count > 0)
					{
						return new ASV2Edge(overlapping[0], edges[i].LineType);
					}
				}
			}

			// if no overlapping edges exist, then this test will determine if any will be a neighbor edge
			for (var i = 0; i < edgeSegCount; i++)
			{
				var edgei = edges[i];
				for (var j = i + 1; j < edgeSegCount; j++)
				{
					var edgej = edges[j];
					var combined = ASV2Edge.Combine(edgei, edgej);
					if (combined != null)
					{
						return combined;
					}
				}
			}

			return null;
		}

		private static Dictionary<ASV2Edge, List<ASV2Edge>> FindClosestIntersections(List<ASV2Edge> edges)
		{
			// Keyed by endpoints only, so two edges with the same ends share one entry and the
			// first one wins.
			var map = new Dictionary<ASV2Edge, List<ASV2Edge>>(edges.Count, new ClosestIntersectionsComparer());
			foreach (var edge in edges)
			{
				var result = FindClosestIntersections(edge, edges);
				// can't EQ the add since that will ignore different edges with the same start points
				if (!map.ContainsKey(edge))
				{
					map.Add(edge, result);
				}
			}
			return map;
		}

		/// <summary>
		/// Returns the other edges this edge meets nearest its start. Ties count as equal within
		/// the EQ/LT precision of 127, and a meeting right at the start is ignored.
		/// </summary>
		private static List<ASV2Edge> FindClosestIntersections(ASV2Edge edge, IEnumerable<ASV2Edge> edges)
		{
			var smallestLength = double.MaxValue;
			var result = new List<ASV2Edge>();
			var lineA = edge.LineSeg;
			foreach (var otherEdge in edges)
			{
				if (edge.Equals(otherEdge))
				{
					continue;
				}

				if (!lineA.IntersectsXY(otherEdge.LineSeg, out _, out _,
					    out var pt))
				{
					continue;
				}

				// determine if connection point is completely representative of an edge's angle
				// in the case of edge cancellation, edges whole length aren't used to extend
				var overlapLength = edge.StartPoint.Distance2D(pt);
				if (!overlapLength.EQ0() && overlapLength.LT(smallestLength, 127))
				{
					smallestLength = overlapLength;
					result.Clear();
					result.Add(otherEdge);
				}
				else if (overlapLength.EQ(smallestLength, 127))
				{
					result.Add(otherEdge);
				}
			}
			return result;
		}

		/// <summary>
		/// Keeps pairs that are each other's nearest meeting, cut at the meeting point. Edges
		/// meeting nothing are kept if they end on a subsequent side. Several-way meetings are kept
		/// only if their end matches a kept edge. Failing that, all the several-way ones are
		/// returned.
		/// </summary>
		private List<ASV2Edge> FindEdgesToAdd(Dictionary<ASV2Edge, List<ASV2Edge>> closestIntersections)
		{

			var vertices = new HashSet<PointD>();
			var edgesToAdd = new List<ASV2Edge>();
			var possibleEdgesToAdd = new List<ASV2Edge>();
			foreach (var kvp in closestIntersections)
			{
				var edge0 = kvp.Key;
				// A start point already used by a kept edge is skipped, so each start point gives
				// one edge.
				if (vertices.Contains(edge0.StartPoint) || edgesToAdd.Contains(edge0) ||
				    possibleEdgesToAdd.Contains(edge0))
				{
					continue;
				}

				var closestEdge0 = kvp.Value;
				// check for edges in bounding edges
				if (closestEdge0.Count == 0)
				{
					// in case I can't find the correct edge in all the corners, I'll just use brute force and treat the other unfiltered edges as edges to add in the end
					var endPoint = edge0.EndPoint;
					foreach (var bEdge in GetSubsequentEdges())
					{
						if (!bEdge.LineSeg.IsPtOnSegXY(endPoint))
						{
							continue;
						}
						edgesToAdd.Add(edge0);
						break;
					}
				}
				else if (closestEdge0.Count == 1)
				{
					// The edge added may be null, which later fails the hip solve.
					if (FindEdgesToAdd_HandleIntersections(edge0, closestIntersections, out var edgeToAdd0))
					{
						edgesToAdd.Add(edgeToAdd0);
						vertices.Add(edgeToAdd0.StartPoint);
					}
				}
				else if (closestEdge0.Count > 1)
				{
					// tricky part here since edges could be a shed on all sides
					var possEdgesToAdd = FindEdgesToAdd_HandleMultipleIntersections(edge0, closestIntersections);
					possibleEdgesToAdd.AddRange(possEdgesToAdd);
					foreach (var edge in possEdgesToAdd)
					{
						vertices.Add(edge.StartPoint);
					}
				}
			}

			foreach (var edge in possibleEdgesToAdd)
			{
				if (edgesToAdd.Any(e => e.EndPoint == edge.EndPoint))
				{
					edgesToAdd.Add(edge);
				}
			}

			// if we have edges to add based on neighboring sections, return neighboring edges. Otherwise if all else fails, return possible edges.
			return edgesToAdd.Count > 0 ? edgesToAdd : possibleEdgesToAdd;
		}

		private static bool FindEdgesToAdd_HandleIntersections(ASV2Edge edge, Dictionary<ASV2Edge, List<ASV2Edge>> closestIntersections, out ASV2Edge edgeToAdd)
		{
			if (edge == null || closestIntersections == null)
			{
				edgeToAdd = null;
				return false;
			}

			if (!closestIntersections.TryGetValue(edge, out var closestEdges) || closestEdges.Count != 1)
			{
				edgeToAdd = null;
				return false;
			}

			var closestEdge = closestEdges[0];
			if (closestEdge == null)
			{
				edgeToAdd = null;
				return false;
			}

			if (!closestIntersections.TryGetValue(closestEdge, out var otherClosestEdges))
			{
				edgeToAdd = null;
				return false;
			}

			// in the event that the properties of the closestedge get changed (CopyTo all of them)
			// the hashed key of closestedges will be a content change,
			// leading to the complications of the below if statement
			if (!otherClosestEdges.Contains(edge))
			{
				edgeToAdd = null;
				return false;
			}

			// This can return null 
			edgeToAdd = FindEdgeToAdd(edge, closestEdges[0]);
			return true;
		}

		// this is for scenarios where border edges get cancelled, leading to creation of more than 1 edge (unlikely)
		private static List<ASV2Edge> FindEdgesToAdd_HandleMultipleIntersections(ASV2Edge edge, Dictionary<ASV2Edge, List<ASV2Edge>> closestIntersections)
		{
			var edgesToAdd = new List<ASV2Edge>();
			if (!closestIntersections.TryGetValue(edge, out var intersections))
			{
				return edgesToAdd;
			}

			// currently accounted for:
			// 1. neighbor sections
			// 2. inset edges, which can't use edgesToAdd since they create a split

			var problemAccounted = true;
			foreach (var intersection in intersections)
			{
				// if edges I decide to add are not connected to each other or adjacent to each other 
				if (!closestIntersections[intersection].Contains(edge))
				{
					problemAccounted = false;
					break;
				}
			}

			// When every nearest edge lists this edge back, this edge and each of them are cut at
			// their meeting.
			if (problemAccounted)
			{
				// return first intersection - rest are addressed (edges generated from first intersection)
				edgesToAdd.Add(FindEdgeToAdd(edge, intersections[0]));
				foreach (var intersection in intersections)
				{
					edgesToAdd.Add(FindEdgeToAdd(intersection, edge));
				}
				return edgesToAdd;
			}

			// test for inset edge
			var newVertex = new ASV2Vertex(edge.EndPoint);
			newVertex.Add(edge);
			foreach (var intersection in intersections)
			{
				newVertex.Add(intersection);
			}
			// address inset edge middle case
			if (newVertex.VertexType == ASV2VertexType.ValleyInsetTop)
			{
				edgesToAdd.Add(FindEdgeToAdd(edge, intersections[0]));
				foreach (var intersection in intersections)
				{
					edgesToAdd.Add(FindEdgeToAdd(intersection, edge));
				}
				return edgesToAdd;
			}

			// Failing that, two overlapping nearest edges where one lists this edge back give just
			// this edge, cut at the first of them.
			if (intersections.Count == 2)
			{
				var sameLine = new List<LineSeg> { intersections[0].LineSeg };
				var intersectsLn = new List<LineSeg> { intersections[1].LineSeg };
				var result = new List<LineSeg>();
				LineSeg.GetOverlappingSegments(sameLine, intersectsLn, result, TOLERANCE);
				if (result.Count > 0)
				{
					// there are edges to add
					if (closestIntersections[intersections[0]].Contains(edge) ||
						closestIntersections[intersections[1]].Contains(edge))
					{
						if (edge.LineSeg.IntersectsXY(intersections[0].LineSeg, out _, out _, out var intersectionPt))
						{
							var newEdge = new ASV2Edge(edge.StartPoint, intersectionPt, edge.LineType);
							edgesToAdd.Add(newEdge);
							return edgesToAdd;
						}
					}
				}
			}

			return edgesToAdd;
		}

		private static ASV2Edge FindEdgeToAdd(ASV2Edge edge, ASV2Edge closestEdge)
		{
			if (edge == null || closestEdge == null)
			{
				return null;
			}

			if (!edge.LineSeg.IntersectsXY(closestEdge.LineSeg, out _, out _, out var intersectionPt))
			{
				return null;
			}

			var newEdge = new ASV2Edge(new LineSeg(edge.StartPoint, intersectionPt), edge.LineType);
			return newEdge;
		}

		/// <summary>
		/// Called on a shed neighbour. It makes rakes for ends of the shared edge that are not
		/// vertices in the solving section, which is given by GetNeighbor. The list holds at most
		/// two entries, one per end.
		/// </summary>
		public List<ASV2Edge> GetUnfinishedShedEdges(ASV2Edge neighborEdge)
		{
			var section = GetNeighbor(neighborEdge);
			if (section == null)
			{
				return new List<ASV2Edge>();
			}
			var unfinishedEdges = new List<ASV2Edge>(2);

			if (!section.Vertices.ContainsKey(neighborEdge.StartPoint))
			{
				var edgeToAdd = GetSubsequentSectionUnfinishedEdge(neighborEdge, neighborEdge.StartPoint);
				if (edgeToAdd != null)
				{
					unfinishedEdges.Add(edgeToAdd);
				}
			}

			if (!section.Vertices.ContainsKey(neighborEdge.EndPoint))
			{
				var edgeToAdd = GetSubsequentSectionUnfinishedEdge(neighborEdge, neighborEdge.EndPoint);
				if (edgeToAdd != null)
				{
					unfinishedEdges.Add(edgeToAdd);
				}
			}

			return unfinishedEdges;
		}

		private ASV2Edge GetSubsequentSectionUnfinishedEdge(ASV2Edge commonEdge, PointD startPt)
		{
			var otherPtNullable = AutoRoofHelper.OtherPoint(commonEdge, startPt);
			if (otherPtNullable == null)
			{
				return null;
			}
			var vect0 = PointD.NormalizedVectorXY(startPt, otherPtNullable.Value);

			foreach (var edge in BoundingEdges)
			{
				if (edge.Equals(commonEdge))
				{
					continue;
				}

				var otherPointNullable = AutoRoofHelper.OtherPoint(edge, startPt);
				if (otherPointNullable == null)
				{
					continue;
				}
				var vect1 = PointD.NormalizedVectorXY(otherPointNullable.Value, startPt);
				// The rake bisects the corner between the shared edge and the first other bounding
				// edge at that point, and is one unit long.
				var newVector = (vect0 + vect1).NormalizeXY();
				return new ASV2Edge(new LineSeg(startPt, newVector, 1), RoofWireLineType.Rake);
			}


			// If neighbor corner isn't being used at that subsequent section,
			// then we are sure that it doesn't have any other possible edges
			return null;
		}

		/// <summary>
		/// Unfinished edges with either end on the given shared edge; valid only after this section
		/// is solved.
		/// </summary>
		public List<ASV2Edge> GetUnfinishedEdgesAtEdge(ASV2Edge neighborEdge)
		{
			var neighborEdgeLine = neighborEdge.LineSeg;
			var edges = new List<ASV2Edge>();
			var unfinishedEdges = UnfinishedEdges;
			foreach (var edge in unfinishedEdges)
			{
				var edgeStart = edge.StartPoint;
				var edgeEnd = edge.EndPoint;

				if (!neighborEdgeLine.IsPtOnSegXY(edgeStart) && !neighborEdgeLine.IsPtOnSegXY(edgeEnd))
				{
					continue;
				}

				edges.Add(edge);
			}

			return edges;
		}

		/// <summary>
		/// Shared edges with previous neighbours that list this section as a previous neighbour
		/// too. Two sections waiting on each other like this would never solve. Null when already
		/// solved.
		/// </summary>
		public List<ASV2Edge> GetCorrespondingUnsolvedNeighborEdges()
		{
			if (IsSolved())
			{
				return null;
			}

			var cornerEdges = new List<ASV2Edge>();
			var previousNeighbors = GetPreviousNeighbors(out var prevEdges);
			for (var i = 0; i < previousNeighbors.Count; i++)
			{
				var prevNeighbors = previousNeighbors[i].GetPreviousNeighbors();
				foreach (var neighbor in prevNeighbors)
				{
					if (!Equals(neighbor))
					{
						continue;
					}
					cornerEdges.Add(prevEdges[i]);
					break;
				}
			}
			return cornerEdges;
		}

		/// <summary>
		/// Gives the first section on the edge that is not this one, or null.
		/// </summary>
		public AutoRoofSection GetNeighbor(ASV2Edge edge)
		{
			if (edge == null)
			{
				return null;
			}

			var sectionsByEdge = Parent.GetSectionsByEdge(edge);
			foreach (var section in sectionsByEdge)
			{
				if (section.Equals(this))
				{
					continue;
				}
				return section;
			}

			return null;
		}

		// useful for generating edges to get corner edges
		public List<ASV2Edge> GetSubsequentEdges()
		{
			return GetSectionEdges(SubsequentNeighborSides);
		}

		public List<ASV2Edge> GetPreviousEdges()
		{
			return GetSectionEdges(PreviousNeighborSides);
		}

		public List<ASV2Edge> GetSectionEdges()
		{
			return GetSectionEdges(EdgeSides);
		}

		/// <summary>
		/// Only AdjacentSectionEdge edges are returned; other edges on the same sides are left out.
		/// </summary>
		private static List<ASV2Edge> GetSectionEdges(List<List<ASV2Edge>> source)
		{
			var directEdges = new List<ASV2Edge>();
			foreach (var side in source)
			{
				directEdges.AddRange(side.Where(edge => edge.LineType == RoofWireLineType.Section));
			}
			return directEdges;
		}

		public List<AutoRoofSection> GetSubsequentNeighbors()
		{
			return GetSubsequentNeighbors(out _);
		}
		public List<AutoRoofSection> GetSubsequentNeighbors(out List<ASV2Edge> commonEdges)
		{
			return GetNeighborSections(SubsequentNeighborSides, out commonEdges);
		}

		public List<AutoRoofSection> GetPreviousNeighbors()
		{
			return GetPreviousNeighbors(out _);
		}
		public List<AutoRoofSection> GetPreviousNeighbors(out List<ASV2Edge> commonEdges)
		{
			return GetNeighborSections(PreviousNeighborSides, out commonEdges);
		}

		public List<AutoRoofSection> GetNeighbors()
		{
			return GetNeighbors(out _);
		}
		public List<AutoRoofSection> GetNeighbors(out List<ASV2Edge> commonEdges)
		{
			return GetNeighborSections(NeighborSides, out commonEdges);
		}

		private List<AutoRoofSection> GetNeighborSections(List<List<ASV2Edge>> source,
			out List<ASV2Edge> commonEdges)
		{
			commonEdges = new List<ASV2Edge>();
			var neighbors = new List<AutoRoofSection>();
			foreach (var side in source)
			{
				foreach (var edge in side)
				{
					if (edge.LineType != RoofWireLineType.Section)
					{
						continue;
					}

					commonEdges.Add(edge);
					// Neighbours may be null where no other section holds the edge, yet indexes
					// still match commonEdges.
					neighbors.Add(GetNeighbor(edge));
				}
			}

			return neighbors;
		}

		/// <summary>
		/// A method to help index the sections based on which one should be solved first.
		/// This is important for preventing the underlying AutoRoof from not being able to be created.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public int CompareTo(AutoRoofSection other)
		{
			var thisSection = this;
			var otherSection = other;
			if (otherSection == null)
			{
				return -1;
			}
			// check if other section has connection to this section
			// based on shed and gable
			var sectionTypeComparison = thisSection.SectionType.CompareTo(otherSection.SectionType);
			if (sectionTypeComparison != 0)
			{
				return sectionTypeComparison;
			}

			var thisBoundingBox = thisSection.BoundingPoly.GetBoundingCube();
			var otherBoundingBox = otherSection.BoundingPoly.GetBoundingCube();

			var comparison = AutoRoofPointDComparer.Instance.Compare(thisBoundingBox.Lo, otherBoundingBox.Lo);
			if (comparison != 0)
			{
				return comparison;
			}

			comparison = AutoRoofPointDComparer.Instance.Compare(thisBoundingBox.Hi, otherBoundingBox.Hi);
			if (comparison != 0)
			{
				return comparison;
			}

			// equal bounds but different polys
			var thisNeighborUnfinishedEdges = thisSection.GetPreviousNeighborUnfinishedEdges();
			var otherNeighborUnfinishedEdges = otherSection.GetPreviousNeighborUnfinishedEdges();
			// check if one has no NeighborUnfinishedEdges
			var thisCount = thisNeighborUnfinishedEdges.Count;
			var otherCount = otherNeighborUnfinishedEdges.Count;
			comparison = thisCount.CompareTo(otherCount);
			if (comparison != 0)
			{
				return comparison;
			}

			// edges are probably not equal if sections don't have neighbor unfinished edges
			var thisTotalLength = thisNeighborUnfinishedEdges.Sum(e => e.LineSeg.GetLengthXY());
			var otherTotalLength = otherNeighborUnfinishedEdges.Sum(e => e.LineSeg.GetLengthXY());
			// we are working within 0.001 precision for the AutoRoof
			var tolerance = TOLERANCE * thisCount;
			if (thisTotalLength.LT(otherTotalLength, tolerance))
			{
				return -1;
			}

			if (otherTotalLength.LT(thisTotalLength, tolerance))
			{
				return 1;
			}

			// if the lengths are the same, then it's possible that the edges are identical/close enough
			// we can't know for sure which has priority to solve first but this could be possible in very weird scenarios
			// we'll just compare the edges one-by-one
			var thisMissingEdges = new List<ASV2Edge>();
			var otherMissingEdges = new List<ASV2Edge>();
			// Sized by this count but indexed up to otherCount. That is fine only because the
			// counts are equal by this point.
			var matchingOtherEdges = new bool[thisCount];
			foreach (var thisEdge in thisNeighborUnfinishedEdges)
			{
				var matchingEdgeFound = false;
				for (var j = 0; j < otherCount; j++)
				{
					if (matchingOtherEdges[j])
					{
						continue;
					}

					var otherEdge = otherNeighborUnfinishedEdges[j];
					// This should be sufficient to determine equality as different sections can't have
					// the same bounds, and thus they can't have NeighborUnfinishedEdges that are the _exact_ same
					if (!thisEdge.Equals(otherEdge))
					{
						continue;
					}

					matchingOtherEdges[j] = true;
					matchingEdgeFound = true;
					break;
				}

				if (!matchingEdgeFound)
				{
					thisMissingEdges.Add(thisEdge);
				}
			}
			for (var i = 0; i < matchingOtherEdges.Length; i++)
			{
				if (matchingOtherEdges[i])
				{
					continue;
				}
				otherMissingEdges.Add(otherNeighborUnfinishedEdges[i]);
			}
			var thisMissingEdgesCount = thisMissingEdges.Count;
			var otherMissingEdgesCount = otherMissingEdges.Count;
			if (thisMissingEdgesCount == 0 && otherMissingEdgesCount == 0)
			{
				// all edges matched, so they are identical
				return 0;
			}

			comparison = thisMissingEdgesCount.CompareTo(otherMissingEdgesCount);
			if (comparison != 0)
			{
				return comparison;
			}

			thisMissingEdges.Sort(AutoRoofEdgeComparer.Instance);
			otherMissingEdges.Sort(AutoRoofEdgeComparer.Instance);
			for (var i = 0; i < thisMissingEdgesCount; i++)
			{
				var status = AutoRoofEdgeComparer.Instance.Compare(thisMissingEdges[i], otherMissingEdges[i]);
				if (status != 0)
				{
					return status;
				}
			}

			return 0;
		}

		private List<ASV2Edge> GetPreviousNeighborUnfinishedEdges()
		{
			var sections = GetPreviousNeighbors(out var edges);
			var result = new List<ASV2Edge>();
			for (var i = 0; i < edges.Count; i++)
			{
				var edge = edges[i];
				var neighbor = sections[i];
				result.AddRange(neighbor.GetUnfinishedEdgesAtEdge(edge));
			}
			return result;
		}

		public bool Equals(AutoRoofSection section)
		{
			// Polygon equality in XY within TOLERANCE. Near-equal polygons can hash differently,
			// since _hash uses exact point hashes.
			return section != null && BoundingPoly.EqualsXY(section.BoundingPoly, TOLERANCE);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as AutoRoofSection);
		}

		public override int GetHashCode()
		{
			return _hash;
		}
		#endregion

		#region Nested Classes
		/// <summary>
		/// Compares by endpoints only, in order, but hashes with the edge's own GetHashCode. The
		/// two must agree for edges with equal endpoints.
		/// </summary>
		private class ClosestIntersectionsComparer: IEqualityComparer<ASV2Edge>
		{
			public bool Equals(ASV2Edge x, ASV2Edge y)
			{
				return x.StartPoint == y.StartPoint && x.EndPoint == y.EndPoint;
			}

			public int GetHashCode(ASV2Edge obj)
			{
				return obj.GetHashCode();
			}
		}
		#endregion
	}
}
