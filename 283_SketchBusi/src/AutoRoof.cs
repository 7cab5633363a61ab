/*
 * Turns a drawn roof outline, held as bounding edges plus interior edges joined at shared
 * vertices, into solved roof candidates through a state machine: Solve dispatches on State, and
 * each step returns the roofs to continue with, each carrying its next State (SeparateVisors,
 * PullOutTieIns, CreateSections, SolveSections, SolveChildren, Cleanup, MergeChildren, Complete).
 * Steps that face choices return one copy of the roof per alternative, such as each combination of
 * tie-in options, split lines or section types, while an empty list drops a candidate. Visors,
 * tie-ins and bay windows are cut out as child roofs, solved on their own in SolveChildren and
 * stitched back into the parent's edges in MergeChildren. Whenever BoundingEdges changes,
 * BoundingPoly and Edges are rebuilt from it, then Vertices from Edges.
 */
using Sketch.CoreInterface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi {
	/// <summary>
	/// Two roofs count as equal when their bounding polygons match in XY within 0.001, which
	/// SolveChildren relies on to swap a solved child into a clone of its parent.
	/// </summary>
	public class AutoRoof : IEquatable<AutoRoof> {
		public AutoRoofType Type { get; set; }
		public AutoRoofState State { get; set; }

		/// <summary>
		/// All edges of the roof: after construction and after each outline rebuild it is
		/// BoundingEdges followed by InteriorEdges, but CleanupRoof and MergeChildren replace it
		/// with merged and split edges that no longer follow that layout.
		/// </summary>
		public List<ASV2Edge> Edges { get; private set; }
		public List<ASV2Edge> BoundingEdges { get; private set; }
		public List<ASV2Edge> InteriorEdges { get; private set; }
		/// <summary>
		/// Keyed with AutoRoofPointDComparer, so edges whose endpoints compare equal share one
		/// ASV2Vertex; a vertex's Edges count is what the dangling-line checks and the tie-in
		/// search read.
		/// </summary>
		public SortedDictionary<PointD, ASV2Vertex> Vertices { get; private set; }
		public Polygon BoundingPoly { get; private set; }

		public AutoRoof Parent { get; set; }
		/// <summary>
		/// Each entry is a list of child roofs; every list added in this class holds one roof, a
		/// visor from FindRoofOrdering or a tie-in from RemoveTieIn.
		/// </summary>
		public List<List<AutoRoof>> Children { get; private set; }
		public List<AutoRoofSection> Sections { get; private set; }

		/// <summary>
		/// Set by InitializeSplitRoofs; every roof produced by one call receives the same
		/// dictionary instance, so it maps each section-polygon vertex to polygons gathered from
		/// all sibling candidates.
		/// </summary>
		public SortedDictionary<PointD, List<Polygon>> PointToSectionPolys { get; private set; }

		/// <summary>
		/// A null outline is treated as an empty polygon. BoundingEdges must exist before
		/// InitializeInteriorEdges runs, because that step drops or folds interior edges that lie
		/// on the outline; Edges and Vertices are then built from both lists. Every new roof starts
		/// in SeparateVisors with no parent, children or sections, and with the white-pixel cache
		/// at its -1 not-computed marker.
		/// </summary>
		public AutoRoof(Polygon boundingPoly, List<ASV2Edge> interiorEdges, AutoRoofType autoRoofType) {
			if (boundingPoly == null) { boundingPoly = new Polygon(); }

			Type = autoRoofType;
			BoundingPoly = new Polygon(boundingPoly);
			BoundingEdges = AutoRoofHelper.EdgesFromPoly(BoundingPoly);
			InteriorEdges = InitializeInteriorEdges(interiorEdges);
			Edges = InitializeEdges();
			Vertices = InitializeVertices();

			State = AutoRoofState.SeparateVisors;
			Children = new List<List<AutoRoof>>();
			Parent = null;
			Sections = new List<AutoRoofSection>();
			_whitePixelPercentage = -1;
		}

		#region DATA STRUCTURES

		/// <summary>
		/// Sorts input edges against the outline using ASV2Edge equality: a Fascia edge equal to a
		/// bounding edge is dropped as already present; an edge of any other type equal to a
		/// bounding edge hands its line type to that bounding edge (so a TieIn drawn on the outline
		/// turns that side into a TieIn) and is dropped; every remaining edge is kept as a new
		/// ASV2Edge built from the input. A null list yields an empty one.
		/// </summary>
		private List<ASV2Edge> InitializeInteriorEdges(List<ASV2Edge> interiorEdges) {
			if (interiorEdges == null) { return new List<ASV2Edge>(); }

			List<ASV2Edge> finalInteriorEdges = new List<ASV2Edge>(interiorEdges.Count);
			foreach (ASV2Edge ie in interiorEdges) {
				if (ie.LineType == RoofWireLineType.Fascia) {
					if (!BoundingEdges.Contains(ie)) { finalInteriorEdges.Add(new ASV2Edge(ie)); }
				} else {
					int beIndex = BoundingEdges.IndexOf(ie);
					if (beIndex != -1) {
						BoundingEdges[beIndex].LineType = ie.LineType;
					} else {
						finalInteriorEdges.Add(new ASV2Edge(ie));
					}
				}
			}
			return finalInteriorEdges;
		}

		/// <summary>
		/// Concatenates the two lists, bounding edges first; no duplicate check is made here.
		/// </summary>
		private List<ASV2Edge> InitializeEdges() {
			List<ASV2Edge> edges = new List<ASV2Edge>(BoundingEdges.Count + InteriorEdges.Count);
			edges.AddRange(BoundingEdges);
			edges.AddRange(InteriorEdges);
			return edges;
		}

		/// <summary>
		/// Registers each edge at both endpoints, creating a vertex the first time a point is seen.
		/// A closed square of four edges yields four vertices with two edges each, while an
		/// interior line ending in open space leaves a vertex with one edge, which
		/// GetStraightTieInEdges and the cleanup checks look for.
		/// </summary>
		private SortedDictionary<PointD, ASV2Vertex> InitializeVertices() {
			SortedDictionary<PointD, ASV2Vertex> vertices = new SortedDictionary<PointD, ASV2Vertex>(AutoRoofPointDComparer.Instance);
			foreach (ASV2Edge e in Edges) {
				PointD startPoint = e.StartPoint;
				PointD endPoint = e.EndPoint;
				if (!vertices.TryGetValue(startPoint, out ASV2Vertex startVertex)) {
					startVertex = new ASV2Vertex(startPoint);
					vertices.Add(startPoint, startVertex);
				}
				startVertex.Add(e);

				if (!vertices.TryGetValue(endPoint, out ASV2Vertex endVertex)) {
					endVertex = new ASV2Vertex(endPoint);
					vertices.Add(endPoint, endVertex);
				}
				endVertex.Add(e);
			}
			return vertices;
		}

		#endregion

		#region COPY

		/// <summary>
		/// Copies by rebuilding from the source's outline with its full Edges list as interior
		/// edges; InitializeInteriorEdges then drops the outline's own Fascia sides and moves other
		/// line types, such as TieIn marks, onto the new bounding edges. Children are copied
		/// recursively with Parent pointing at the new copy, sections are copied, and Parent is set
		/// to the source's parent object rather than a copy.
		/// </summary>
		public AutoRoof(AutoRoof autoRoof) : this(autoRoof.BoundingPoly, autoRoof.Edges, autoRoof.Type) {
			State = autoRoof.State;
			foreach (List<AutoRoof> list in autoRoof.Children) {
				List<AutoRoof> cList = new List<AutoRoof>(list.Count);
				foreach (AutoRoof item in list) { cList.Add(new AutoRoof(item) { Parent = this }); }
				Children.Add(cList);
			}
			foreach (AutoRoofSection section in autoRoof.Sections) { Sections.Add(new AutoRoofSection(section)); }
			Parent = autoRoof.Parent;
		}

		#endregion

		#region BAY WINDOWS

		/// <summary>
		/// Builds bay-window roof options for two diagonal outline edges joined by commonEdge, each
		/// flanked by a neighbor edge. The bay quad runs from the far end of diagonal0, across the
		/// common edge, to the far end of diagonal1, and is closed by a Fascia side where it meets
		/// the main roof. Slope comparisons choose the shape: neighbors parallel to each other but
		/// not to commonEdge give a long bay, neighbors with different slopes give none, and the
		/// rest give square-bay options.
		/// </summary>
		public static List<AutoRoof> Bays(ASV2Edge neighbor0, ASV2Edge diagonal0, ASV2Edge commonEdge, ASV2Edge diagonal1, ASV2Edge neighbor1) {
			ASV2Vertex bayVertex0 = AutoRoofHelper.CommonVertex(diagonal0, commonEdge);
			ASV2Vertex middle0 = AutoRoofHelper.OtherVertex(diagonal0, bayVertex0);
			ASV2Vertex bayVertex1 = AutoRoofHelper.CommonVertex(diagonal1, commonEdge);
			ASV2Vertex middle1 = AutoRoofHelper.OtherVertex(diagonal1, bayVertex1);

			#region Set up bay points and polys

			// Order matters below: indices 1 and 2 are the bay corners on the common edge, 0 and 3
			// the inner ends, and the side from 3 back to 0 is the neighbor edge.
			PointD[] bayPoints = { middle0.Point, bayVertex0.Point, bayVertex1.Point, middle1.Point };
			bool polySlopesMatch = neighbor0.Slope == neighbor1.Slope;
			bool polyMatchesCommonEdgeSlope = neighbor0.Slope == commonEdge.Slope;

			#endregion

			#region Long Bays
			if (polySlopesMatch && !polyMatchesCommonEdgeSlope) {
				return LongBays(bayPoints);
			}
			#endregion
			#region Invalid Bays
			if (!polySlopesMatch) { return new List<AutoRoof>(); }
			#endregion
			#region Square Bays

			#region Drag neighborPts
			LineSeg[] bayPolySegs = {
				new LineSeg(bayPoints[0], bayPoints[1]),
				new LineSeg(bayPoints[1], bayPoints[2]),
				new LineSeg(bayPoints[2], bayPoints[3]),
				new LineSeg(bayPoints[3], bayPoints[0])
			};
			// The closing side from bayPoints[3] back to bayPoints[0]; it starts as the only line
			// the corner rays can hit, and every square option lists it as an unfinished edge.
			ASV2Edge neighborEdge = new ASV2Edge(bayPolySegs[3], RoofWireLineType.Fascia);

			List<ASV2Edge> roofLines = new List<ASV2Edge>() { neighborEdge };
			Polygon bayPoly = new Polygon(bayPoints);
			PointD middleVector;

			#region Middle 0

			// Direction halving the corner at bayPoints[1]: the sum of the unit vectors toward its
			// two neighbors, normalized. With unit vectors (1,0) and (0,1) the sum (1,1)
			// normalizes to about (0.707,0.707).
			PointD middlePoint0 = bayPoints[1];
			middleVector = (bayPoints[0] - bayPoints[1]).NormalizeXY();
			middleVector += (bayPoints[2] - bayPoints[1]).NormalizeXY();
			middleVector = middleVector.NormalizeXY();

			// Find how long the line can be before it intersects another line in the bay poly
			ASV2Edge midIntersectEdge0;
			// Only neighborEdge is in roofLines at this point, so the ray stops on the closing
			// side; .Value assumes the ray hits it.
			PointD? draggedPt0 = AutoRoofHelper.GetClosestEdgeIntersection(middlePoint0, middleVector, roofLines, out midIntersectEdge0);
			PointD midIntersect0 = draggedPt0.Value;

			#endregion
			#region Middle 1

			PointD middlePoint1 = bayPoints[2];
			middleVector = (bayPoints[1] - bayPoints[2]).NormalizeXY();
			middleVector += (bayPoints[3] - bayPoints[2]).NormalizeXY();
			middleVector = middleVector.NormalizeXY();

			// Find how long the line can be before it intersects another line in the bay poly
			ASV2Edge midIntersectEdge1;
			PointD? draggedPt1 = AutoRoofHelper.GetClosestEdgeIntersection(middlePoint1, middleVector, roofLines, out midIntersectEdge1);
			PointD midIntersect1 = draggedPt1.Value;

			#endregion
			// These lines run from the bay corners to the neighbor edge
			LineSeg neighborSeg0 = new LineSeg(middlePoint0, midIntersect0);
			ASV2Edge neighborExtended0 = new ASV2Edge(neighborSeg0, RoofWireLineType.HipRidge);
			LineSeg neighborSeg1 = new LineSeg(middlePoint1, midIntersect1);
			ASV2Edge neighborExtended1 = new ASV2Edge(neighborSeg1, RoofWireLineType.HipRidge);
			roofLines.Add(neighborExtended0);
			roofLines.Add(neighborExtended1);

			#endregion

			#region Sections
			// Option one: a hip roof over the bay quad alone, already in Cleanup so Solve skips
			// visor, tie-in and section work for it. Its single Hip section keeps the closing side
			// unfinished and records that side and the two corner hip lines as finished.
			AutoRoof hipRoof = new AutoRoof(bayPoly, new List<ASV2Edge>(), AutoRoofType.Bay) { State = AutoRoofState.Cleanup };
			AutoRoofSection hipSection = new AutoRoofSection(hipRoof, bayPoly, AutoRoofSectionType.Hip);
			hipSection.UnfinishedEdges.Add(neighborEdge);
			hipSection.FinishedEdges.AddRange(roofLines);
			hipRoof.Sections.Add(hipSection);

			// When one edge flanks both diagonals only the hip option is produced;
			// IdentifyBayNeighbors sets both neighbors to the same edge when the diagonals share
			// both of their neighbors.
			if (neighbor0.Equals(neighbor1)) { return new List<AutoRoof>() { hipRoof }; }

			#region Extended lines
			// Each inner end point gets a line at right angles to its adjacent bay side, made very
			// long so the two lines meet; their meeting point becomes the fifth vertex of the
			// base-shed polygon.
			PointD point0 = bayPoints[0];
			PointD v0 = bayPoints[0] - bayPoints[1];
			v0 = v0.RotateXY90();
			PointD lsPtEnd0 = bayPoints[0] + v0;
			PointD lsPtStart0 = point0;
			LineSeg extended = LineSeg.CreateExtended(lsPtStart0, lsPtEnd0, 1.524e6, LineSeg.ExtendDirection.End1);

			PointD point1 = bayPoints[3];
			PointD v1 = bayPoints[3] - bayPoints[2];
			v1 = v1.RotateXY90();
			PointD lsPtEnd1 = bayPoints[3] + v1;
			PointD lsPtStart1 = point1;
			LineSeg extended1 = LineSeg.CreateExtended(lsPtStart1, lsPtEnd1, 1.524e6, LineSeg.ExtendDirection.End1);

			extended.IntersectsXY(extended1, out _, out bool _, out PointD intersection);
			#endregion
			// The ridge line is sometimes inside the poly, this extends it if possible to outside the polygon
			LineSeg ridgeExtended0 = neighborSeg0.ExtendLarge();
			LineSeg ridgeExtended1 = neighborSeg1.ExtendLarge();
			// The lengthened corner hip lines are intersected to give the point where the
			// base-shed hips meet the ridge.
			ridgeExtended0.IntersectsXY(ridgeExtended1, out _, out bool _, out PointD ridgeExtendedIntersect);

			Polygon baseShedPoly = new Polygon(bayPoly);
			baseShedPoly.AddPoint(intersection);

			// Two valleys run from the inner ends to the far point, four hips run from the bay
			// points to the hip meeting point, and one ridge joins the two new points.
			List<ASV2Edge> baseShedRoofLines = new List<ASV2Edge>(5) {
				new ASV2Edge(bayPoints[0],intersection,RoofWireLineType.Valley),
				new ASV2Edge(bayPoints[3],intersection,RoofWireLineType.Valley),
				new ASV2Edge(bayPoints[0],ridgeExtendedIntersect,RoofWireLineType.HipRidge),
				new ASV2Edge(bayPoints[1],ridgeExtendedIntersect,RoofWireLineType.HipRidge),
				new ASV2Edge(bayPoints[2],ridgeExtendedIntersect,RoofWireLineType.HipRidge),
				new ASV2Edge(bayPoints[3],ridgeExtendedIntersect,RoofWireLineType.HipRidge),
				new ASV2Edge(ridgeExtendedIntersect,intersection,RoofWireLineType.Ridge)
			};

			AutoRoof baseShedRoof = new AutoRoof(baseShedPoly, new List<ASV2Edge>(), AutoRoofType.Bay) { State = AutoRoofState.Cleanup };
			AutoRoofSection baseShedSection = new AutoRoofSection(baseShedRoof, baseShedPoly, AutoRoofSectionType.Hip);
			baseShedSection.UnfinishedEdges.Add(neighborEdge);
			baseShedSection.FinishedEdges.AddRange(baseShedRoofLines);
			baseShedRoof.Sections.Add(baseShedSection);

			// Option three: a shed whose only finished line is the closing side retyped as Ridge.
			// CleanupRoof runs now, so this option's Edges are already merged and, when no
			// dangling vertex turns up, its State is already MergeChildren; the list CleanupRoof
			// returns is not used.
			AutoRoof shedRoof = new AutoRoof(bayPoly, new List<ASV2Edge>(), AutoRoofType.Bay) { State = AutoRoofState.Cleanup };
			AutoRoofSection shedSection = new AutoRoofSection(shedRoof, bayPoly, AutoRoofSectionType.Shed);
			shedSection.UnfinishedEdges.Add(neighborEdge);
			shedSection.FinishedEdges.Add(new ASV2Edge(neighborEdge.LineSeg, RoofWireLineType.Ridge));
			shedRoof.Sections.Add(shedSection);
			shedRoof.CleanupRoof();

			// Returned in the order hip, base shed, shed; GetBayWindowSections keeps those that
			// agree with the parent's interior edges.
			return new List<AutoRoof>() { hipRoof, baseShedRoof, shedRoof };
			#endregion
			#endregion
		}

		/// <summary>
		/// Long-bay option: the corner bisectors at bayPoints[1] and bayPoints[2] are drawn very
		/// long and intersected within 0.001, and the meeting point becomes the apex of a
		/// five-point polygon. Anything other than four points, or bisectors that do not meet,
		/// yields an empty list.
		/// </summary>
		private static List<AutoRoof> LongBays(PointD[] bayPoints) {
			if (bayPoints == null || bayPoints.Length != 4) { return new List<AutoRoof>(); }

			PointD midPt0 = bayPoints[1];
			PointD mid0 = (bayPoints[0] - bayPoints[1]).NormalizeXY() + (bayPoints[2] - bayPoints[1]).NormalizeXY();
			PointD mid1 = mid0.NormalizeXY();
			LineSeg midSeg0 = new LineSeg(midPt0, mid1, 1.524e6);

			PointD midPt1 = bayPoints[2];
			PointD mid2 = (bayPoints[1] - bayPoints[2]).NormalizeXY() + (bayPoints[3] - bayPoints[2]).NormalizeXY();
			PointD mid3 = mid2.NormalizeXY();
			LineSeg midSeg1 = new LineSeg(midPt1, mid3, 1.524e6);
			// If the short lines somehow fail to intersect, just return an empty list
			if (!midSeg0.IntersectsXY(midSeg1, out _, out bool _, out PointD midIntersection, 0.001)) { return new List<AutoRoof>(); }

			#region Top Shed

			// Polygon order is the four bay points then the apex, and each bay point gets a hip
			// line to the apex.
			Polygon poly = new Polygon(5);
			poly.AddPoints(bayPoints);
			poly.AddPoint(midIntersection);
			List<ASV2Edge> roofLines = new List<ASV2Edge>() {
				new ASV2Edge(bayPoints[0],midIntersection,RoofWireLineType.HipRidge),
				new ASV2Edge(bayPoints[1],midIntersection,RoofWireLineType.HipRidge),
				new ASV2Edge(bayPoints[2],midIntersection,RoofWireLineType.HipRidge),
				new ASV2Edge(bayPoints[3],midIntersection,RoofWireLineType.HipRidge)
			};

			// Normalized sum of the unit vectors from the two inner ends toward the apex, so it
			// points the way those two hip lines run as they reach the apex; the short Ridge edge
			// below starts at the apex along it.
			PointD vec = (midIntersection - bayPoints[0]).NormalizeXY();
			vec += (midIntersection - bayPoints[3]).NormalizeXY();
			PointD normVec = vec.NormalizeXY();

			AutoRoof roofOne = new AutoRoof(poly, new List<ASV2Edge>(), AutoRoofType.Bay) { State = AutoRoofState.Cleanup };
			AutoRoofSection shedSection = new AutoRoofSection(roofOne, poly, AutoRoofSectionType.Hip);
			// Both the closing side and the short ridge stay unfinished; RemoveTieIn later takes
			// the first unfinished edge, the closing side, to patch the parent outline.
			shedSection.UnfinishedEdges.Add(new ASV2Edge(bayPoints[0], bayPoints[3], RoofWireLineType.Fascia));
			shedSection.UnfinishedEdges.Add(new ASV2Edge(new LineSeg(midIntersection, normVec, 6), RoofWireLineType.Ridge));
			shedSection.FinishedEdges.AddRange(roofLines);
			roofOne.Sections.Add(shedSection);

			#endregion

			return new List<AutoRoof>() { roofOne };
		}

		#endregion

		#region SOLVE

		/// <summary>
		/// Runs one stage per call. Callers feed the returned roofs back into Solve until they
		/// reach Complete, as SolveChildren does; Complete returns the roof itself and an unlisted
		/// state returns an empty list.
		/// </summary>
		public List<AutoRoof> Solve() {
			switch (State) {
				case AutoRoofState.SeparateVisors:
					return SeparateVisors();

				case AutoRoofState.PullOutTieIns:
					return PullOutTieIns();

				case AutoRoofState.CreateSections:
					return CreateSections();

				case AutoRoofState.SolveSections:
					return SolveSections();

				case AutoRoofState.SolveChildren:
					return SolveChildren();

				case AutoRoofState.Cleanup:
					return CleanupRoof();

				case AutoRoofState.MergeChildren:
					return MergeChildren();

				case AutoRoofState.Complete:
					return new List<AutoRoof>() { this };
			}
			return new List<AutoRoof>();
		}

		/// <summary>
		/// Returns a list of AutoRoofSections that are connected to the specified edge
		/// </summary>
		public List<AutoRoofSection> GetSectionsByEdge(ASV2Edge edge) {
			List<AutoRoofSection> sections = new List<AutoRoofSection>();
			// Exact edge equality is tried on every section first; only when no section matches
			// does the overlap test with tolerance 0.001 run, and a section is added at most once
			// in either pass.
			if (edge == null) { return sections; }

			// Find AutoRoofSections with edge as a bounding edge
			foreach (AutoRoofSection section in Sections) {
				foreach (ASV2Edge boundingEdge in section.BoundingEdges) {
					if (edge.Equals(boundingEdge)) {
						sections.Add(section);
						break;
					}
				}
			}

			// If none found, find AutoRoofSections with a bounding edge overlapping the edge
			if (sections.Count == 0) {
				foreach (AutoRoofSection section in Sections) {
					List<LineSeg> edgeSeg = new List<LineSeg>() { edge.LineSeg };
					List<LineSeg> boundingSegs = new List<LineSeg>();
					List<LineSeg> overlappingSegs = new List<LineSeg>();
					foreach (ASV2Edge boundingEdge in section.BoundingEdges) {
						boundingSegs.Clear();
						boundingSegs.Add(boundingEdge.LineSeg);
						overlappingSegs.Clear();
						LineSeg.GetOverlappingSegments(edgeSeg, boundingSegs, overlappingSegs, 0.001);
						if (overlappingSegs.Count > 0) {
							sections.Add(section);
							break;
						}
					}
				}
			}

			return sections;
		}

		#endregion

		#region CONTAINMENT

		#region PropSketchMap

		/// <summary>
		/// Cached average white-pixel percentage of the edges; -1 means not yet computed.
		/// </summary>
		private double _whitePixelPercentage;

		/// <summary>
		/// Averages ASV2Edge.GetWhitePixelPercentage over Edges on the first call and caches it, so
		/// later calls return the cached value whatever annoRect they pass, and the cache is not
		/// reset when Edges changes. With no edges the division is 0.0/0.0, which gives NaN in C#.
		/// </summary>
		public double GetWhitePixelPercentage(AnnoRectNew annoRect) {
			if (SktMathExt.EQ(_whitePixelPercentage, -1)) {
				double sumWhitePixelPercentages = 0;
				int numEdges = Edges.Count;
				foreach (ASV2Edge e in Edges) {
					sumWhitePixelPercentages += e.GetWhitePixelPercentage(annoRect);
				}
				_whitePixelPercentage = sumWhitePixelPercentages / numEdges;
			}
			return _whitePixelPercentage;
		}


		#endregion

		/// <summary>
		/// Follows Parent links until a roof with no parent is reached and returns it; a roof
		/// without a parent returns itself.
		/// </summary>
		protected AutoRoof GetTopParent() {
			AutoRoof recurse = this;
			while (recurse.Parent != null) { recurse = recurse.Parent; }
			return recurse;
		}

		#endregion

		#region VISORS

		/// <summary>
		/// One step of the depth-first perimeter walk in GetPerimeters; Previous links back toward
		/// the start, so each node carries its whole path.
		/// </summary>
		private class BoundingPolygonNode {
			public ASV2Vertex Vertex;
			public BoundingPolygonNode Previous;
			public BoundingPolygonNode(ASV2Vertex vertex, BoundingPolygonNode previous) {
				this.Vertex = vertex;
				this.Previous = previous;
			}

			/// <summary>
			/// Walks back from Previous, counting steps, until it meets a node on the same vertex
			/// as other, and returns that count, or -1 on reaching the start or a null vertex.
			/// Called with the node itself it measures a closed loop: for the path A, B, C, A the
			/// last node finds A three steps back and returns 3.
			/// </summary>
			public int LoopLength(BoundingPolygonNode other) {
				if (other == null || other.Vertex == null) { return -1; }
				BoundingPolygonNode loop = Previous;
				int loopLength = 0;
				while (loop != null) {
					loopLength++;
					if (loop.Vertex == null) { return -1; }
					if (loop.Vertex.Equals(other.Vertex)) { return loopLength; }
					loop = loop.Previous;
				}
				return -1;
			}
		}

		/// <summary>
		/// Node in the parent/child graph that FindRoofOrdering builds among the roofs split out of
		/// the perimeters; GetParentChildRelationship fills the two lists in matching pairs.
		/// </summary>
		private class RoofOrdering {
			public List<RoofOrdering> Parents;
			public List<RoofOrdering> Children;
			public AutoRoof Roof;
			public RoofOrdering(AutoRoof roof) {
				Roof = roof;
				Parents = new List<RoofOrdering>();
				Children = new List<RoofOrdering>();
			}
		}

		/// <summary>
		/// Splits the drawing into perimeter roofs, orders them, and returns the top roof carrying
		/// the others as visor children, or an empty list when no roof is left without a parent.
		/// </summary>
		private List<AutoRoof> SeparateVisors() {
			List<Polygon> visorPolys = GetPerimeters();
			List<AutoRoof> roofs = GetRoofsFromPerimeters(visorPolys);
			AutoRoof visorParent = FindRoofOrdering(roofs);
			List<AutoRoof> parList = new List<AutoRoof>();
			if (visorParent != null) { parList.Add(visorParent); }
			return parList;
		}

		/// <summary>
		/// Returns a list of the closed perimeter polygons of this roof
		/// </summary>
		/// <returns>A newly initialized list of polygons</returns>
		private List<Polygon> GetPerimeters() {
			// Depth-first search over Fascia edges only. Each unvisited Fascia edge seeds a walk
			// from its start vertex; a node whose vertex already occurs on its own path closes a
			// loop that becomes a polygon and is not walked further. edgesPassedThrough marks
			// every Fascia edge met while expanding, so edges already reached from an earlier seed
			// start no new walk.
			HashSet<ASV2Edge> edgesPassedThrough = new HashSet<ASV2Edge>();
			Stack<BoundingPolygonNode> stack = new Stack<BoundingPolygonNode>();
			List<Polygon> perimeters = new List<Polygon>();
			foreach (ASV2Edge boundingEdge in Edges) {
				if (boundingEdge == null || boundingEdge.LineType != RoofWireLineType.Fascia || edgesPassedThrough.Contains(boundingEdge)) { continue; }
				stack.Push(new BoundingPolygonNode(boundingEdge.StartVertex, null));
				while (stack.Count > 0) {
					BoundingPolygonNode current = stack.Pop();
					int polyLength = current.LoopLength(current);
					if (polyLength != -1) {
						Polygon currentPoly = new Polygon(polyLength);
						// Points are taken walking back along Previous, so the polygon lists the
						// loop in the reverse of the walk order.
						for (int i = 0; i < polyLength; i++) {
							PointD pt = current.Vertex.Point;
							currentPoly.AddPoint(pt);
							current = current.Previous;
						}
						// A loop is kept only if it is not XY-equal within 0.001 to a kept one and
						// currentPoly.IsPolyInsidePoly is false against all kept ones; kept
						// polygons for which IsPolyInsidePoly(currentPoly) holds are removed
						// first, so no kept pair is related by that test.
						if (!perimeters.Any(poly => poly.EqualsXY(currentPoly, 0.001)) && !perimeters.Any(currentPoly.IsPolyInsidePoly)) {
							perimeters.RemoveAll(poly => poly.IsPolyInsidePoly(currentPoly));
							perimeters.Add(currentPoly);
						}
					} else if (current.Vertex != null && current.Vertex.Edges != null) {
						foreach (ASV2Edge b in current.Vertex.Edges) {
							if (b == null || b.LineType != RoofWireLineType.Fascia) { continue; }
							edgesPassedThrough.Add(b);
							ASV2Vertex next = AutoRoofHelper.OtherVertex(b, current.Vertex);
							if (next == null) { continue; }
							BoundingPolygonNode nextNode = new BoundingPolygonNode(next, current);
							// Stepping straight back to the previous vertex is skipped; otherwise
							// it would close a two-point loop over the same edge.
							if (current.Previous != null && nextNode.Vertex.Equals(current.Previous.Vertex)) { continue; }
							stack.Push(nextNode);
						}
					}
				}
			}
			return perimeters;
		}

		/// <summary>
		/// Merges visor quads into the polygon they lean on, then makes one roof per remaining
		/// polygon; the list passed in is edited in place. A candidate is a four-sided polygon with
		/// a NW_SE side whose opposite side is SW_NE, and its longer remaining side is the one
		/// tested against other polygons.
		/// </summary>
		private List<AutoRoof> GetRoofsFromPerimeters(List<Polygon> polys) {
			for (int i = 0; i < polys.Count; i++) {
				Polygon poly = polys[i];
				// Ignore polys that are not quads
				if (poly.Count != 4) { continue; }
				List<ASV2Edge> edges = AutoRoofHelper.EdgesFromPoly(poly);
				int nwseIndex = PredicateHelper.FindIndexSketch(edges, e => e.Slope == ASV2Slope.NW_SE);
				// Ignore polys without any edges with the NW_SE slope
				if (nwseIndex == -1) { continue; }
				// In a quad, side i faces side (i + 2) % 4 and touches sides (i + 1) % 4 and (i +
				// 3) % 4; with nwseIndex 3 the opposite is side 1 and the neighbors are sides 0
				// and 2.
				int nwseOpInd = (nwseIndex + 2) % 4;
				// Ignore polys whose opposite side does not have the SW_NE slope
				if (edges[nwseOpInd].Slope != ASV2Slope.SW_NE) { continue; }
				#region Merge visors
				ASV2Edge n0 = edges[(nwseIndex + 1) % 4];
				ASV2Edge n1 = edges[(nwseIndex + 3) % 4];
				// On equal lengths n1 is chosen.
				ASV2Edge neighbor = n0.LineSeg.GetLengthXY() > n1.LineSeg.GetLengthXY() ? n0 : n1;
				// Try to merge with another poly that overlaps the longer neighbor side
				for (int neighborCheckIndex = 0; neighborCheckIndex < polys.Count; neighborCheckIndex++) {
					if (neighborCheckIndex == i) { continue; }
					List<LineSeg> neighborLineSegs = new List<LineSeg>();
					neighborLineSegs.Add(neighbor.LineSeg);
					List<LineSeg> neighborCheckLineSegs = polys[neighborCheckIndex].GetSides();
					List<LineSeg> overlapLineSegs = new List<LineSeg>();
					LineSeg.GetOverlappingSegments(neighborLineSegs, neighborCheckLineSegs, overlapLineSegs, 0.001);
					if (overlapLineSegs.Count > 0) {
						// Merge and update to remove old polys, add the merged one
						Polygon neighborCheckPoly = polys[neighborCheckIndex];
						Polygon mergedPoly = new Polygon();
						neighborCheckPoly.UnionXY(poly, mergedPoly);
						polys.RemoveAt(Math.Max(i, neighborCheckIndex)); // remove the larger index first or it will shift
						polys.RemoveAt(Math.Min(i, neighborCheckIndex)); // then remove the smaller index
						polys.Add(mergedPoly);
						i = -1; // restart the scan from the first poly
						break; // break out of for-loop so we'll check every other poly plus the new merged poly
					}
				}
				#endregion
			}
			// Each surviving polygon becomes a Normal roof in PullOutTieIns state, fed with this
			// roof's edges that lie in or touch it; its constructor then drops the ones on its own
			// outline.
			List<AutoRoof> roofs = new List<AutoRoof>(polys.Count);
			foreach (Polygon poly in polys) {
				// Find the edges that lie within or touch the poly
				List<ASV2Edge> polyInteriorEdges = SeparateVisors_GetInteriorEdges(poly, Edges);
				AutoRoof nr = new AutoRoof(poly, polyInteriorEdges, AutoRoofType.Normal) { State = AutoRoofState.PullOutTieIns };
				roofs.Add(nr);
			}
			return roofs;
		}

		/// <summary>
		/// An edge counts when its midpoint passes IsPtInside, or when either endpoint passes
		/// IsPtInside called with true. Null arguments give an empty list.
		/// </summary>
		private List<ASV2Edge> SeparateVisors_GetInteriorEdges(Polygon polygon, List<ASV2Edge> edges) {
			List<ASV2Edge> interiorEdges = new List<ASV2Edge>();
			if (polygon is null || edges is null) { return interiorEdges; }

			foreach (ASV2Edge edge in edges) {
				PointD startPt = edge.StartPoint;
				PointD endPt = edge.EndPoint;
				PointD midPt = PointD.GetMidPoint(startPt, endPt);
				// Check if the mid-pt is inside, if it is add it to the list and continue
				if (polygon.IsPtInside(midPt)) {
					interiorEdges.Add(edge);
					continue;
				}
				// Check if the start or end pt is inside, if so add and continue
				if (polygon.IsPtInside(startPt, true) || polygon.IsPtInside(endPt, true)) {
					interiorEdges.Add(edge);
				}
			}
			return interiorEdges;
		}

		/// <summary>
		/// Relates every unordered pair of roofs once, then copies the first roof with no parents
		/// as the top roof in PullOutTieIns state; other parentless roofs are not kept. Every roof
		/// with at least one parent is copied as a Visor child of that top roof, reshaped by
		/// SetupVisor and added as its own child list. Returns null for a null list or when every
		/// roof has a parent.
		/// </summary>
		private AutoRoof FindRoofOrdering(List<AutoRoof> roofs) {
			if (roofs is null) { return null; }
			List<RoofOrdering> ordering = new List<RoofOrdering>(roofs.Count);
			foreach (AutoRoof roof in roofs) { ordering.Add(new RoofOrdering(roof)); }
			for (int i = 0; i < ordering.Count; i++) {
				RoofOrdering currentRoof = ordering[i];
				for (int j = i + 1; j < ordering.Count; j++) {
					RoofOrdering otherRoof = ordering[j];
					GetParentChildRelationship(currentRoof, otherRoof);
				}
			}
			AutoRoof parent = null;
			foreach (RoofOrdering o in ordering) {
				if (o.Parents.Count == 0) {
					// Copying happens after the ordering loop, so TieIn line types written onto
					// shared sides by GetParentChildRelationship reach the copies through the copy
					// constructor.
					AutoRoof oRoof = new AutoRoof(o.Roof) { State = AutoRoofState.PullOutTieIns };
					parent = oRoof;
					break;
				}
			}
			if (parent != null) {
				// Every roof that has a parent becomes a visor child of the top roof
				foreach (RoofOrdering o in ordering) {
					if (o.Parents.Count > 0) {
						AutoRoof oRoof = new AutoRoof(o.Roof) { Parent = parent, Type = AutoRoofType.Visor };
						oRoof.SetupVisor();
						parent.Children.Add(new List<AutoRoof>() { oRoof });
					}
				}
			}
			return parent;
		}

		/// <summary>
		/// Either moves the tie ins outside of the bounding poly (like a visor), or conforms to +/- 45 slopes
		/// </summary>
		private void SetupVisor() {
			#region tieIns

			// Finds the free ends of the TieIn chain, meaning endpoints of a TieIn edge that no
			// other TieIn edge shares, and pairs each with the other bounding edge at that point,
			// its neighbor. The loop stops once two ends are found, and at least two are needed,
			// since both are read right after the loop.
			List<PointD> tieIns = new List<PointD>(2);
			List<ASV2Edge> tieInNeighbors = new List<ASV2Edge>(2);

			List<ASV2Edge> tieInEdges = Edges.Where(e => e.LineType == RoofWireLineType.TieIn).ToList();
			for (int i = 0; i < tieInEdges.Count; i++) {
				bool firstPtMatch = false;
				bool secondPtMatch = false;
				for (int j = 0; j < tieInEdges.Count; j++) {
					if (i != j) {
						if (!firstPtMatch) {
							if (tieInEdges[i].StartPoint == tieInEdges[j].StartPoint || tieInEdges[i].StartPoint == tieInEdges[j].EndPoint) { firstPtMatch = true; }
						}
						if (!secondPtMatch) {
							if (tieInEdges[i].EndPoint == tieInEdges[j].StartPoint || tieInEdges[i].EndPoint == tieInEdges[j].EndPoint) { secondPtMatch = true; }
						}
						if (firstPtMatch && secondPtMatch) { break; }
					}
				}
				if (!firstPtMatch) {
					tieIns.Add(tieInEdges[i].StartPoint);
					ASV2Edge neighbor = AutoRoofHelper.OtherEdge(tieInEdges[i], BoundingEdges, tieInEdges[i].StartPoint);
					tieInNeighbors.Add(neighbor);
				}
				if (!secondPtMatch) {
					tieIns.Add(tieInEdges[i].EndPoint);
					ASV2Edge neighbor = AutoRoofHelper.OtherEdge(tieInEdges[i], BoundingEdges, tieInEdges[i].EndPoint);
					tieInNeighbors.Add(neighbor);
				}
				if (tieIns.Count == 2) { break; } // this should be the final way to break
			}

			PointD tieInPoint0 = tieIns[0];
			PointD tieInPoint1 = tieIns[1];
			ASV2Edge tieInNeighbor0 = tieInNeighbors[0];
			ASV2Edge tieInNeighbor1 = tieInNeighbors[1];

			// normVec0 and normVec1 are unit directions from each neighbor's far end toward its
			// tie-in end, the way the visor opens.
			PointD? otherPt0 = AutoRoofHelper.OtherPoint(tieInNeighbor0, tieInPoint0);
			PointD tiePointOther0 = otherPt0.Value;
			PointD normVec0 = PointD.NormalizedVectorXY(tiePointOther0, tieInPoint0);
			PointD? otherPt1 = AutoRoofHelper.OtherPoint(tieInNeighbor1, tieInPoint1);
			PointD tiePointOther1 = otherPt1.Value;
			PointD normVec1 = PointD.NormalizedVectorXY(tiePointOther1, tieInPoint1);

			#endregion
			#region parallel, do a simple move

			// Parallel neighbors: both ends move out past the bounding box in the open direction
			// by the box's full height (vertical case) or width. For a box spanning Y 0 to 10 with
			// neighbors pointing up, the ends move to Y 20; the neighbors are lengthened to the
			// new ends and a Fascia edge joins them.
			if (normVec0 == normVec1) {
				bool xEqual = normVec0.X.EQ0();
				BoundingCube bbox = BoundingPoly.GetBoundingCube();
				double dist = xEqual ? bbox.DeltaY : bbox.DeltaX;
				double visorFuture;
				if (xEqual) {
					visorFuture = normVec0.Y > 0 ? bbox.Hi.Y + dist : bbox.Lo.Y - dist;
					PointD p0 = new PointD(tieInPoint0.X, visorFuture);
					PointD p1 = new PointD(tieInPoint1.X, visorFuture);
					ASV2Edge outEdge0 = new ASV2Edge(tiePointOther0, p0, tieInNeighbor0.LineType);
					ASV2Edge outEdge1 = new ASV2Edge(tiePointOther1, p1, tieInNeighbor1.LineType);
					BoundingEdges.RemoveAll(e => e.LineType == RoofWireLineType.TieIn);
					int indS = BoundingEdges.IndexOf(tieInNeighbor0);
					BoundingEdges[indS] = outEdge0;
					int indE = BoundingEdges.IndexOf(tieInNeighbor1);
					BoundingEdges[indE] = outEdge1;
					ASV2Edge insertEdge = new ASV2Edge(outEdge0.EndPoint, outEdge1.EndPoint, RoofWireLineType.Fascia);
					// When the two neighbors sit at consecutive indices the joining edge goes
					// between them at the larger index; otherwise it is placed at the larger index
					// plus one, so indices 0 and 5 of six edges give 6, the end of the list, which
					// lies between them across the wrap.
					int insertInd = Math.Abs(indS - indE) == 1 ? Math.Max(indS, indE) : Math.Max(indS, indE) + 1;
					BoundingEdges.Insert(insertInd, insertEdge);
				} else {
					visorFuture = normVec0.X > 0 ? bbox.Hi.X + dist : bbox.Lo.X - dist;
					PointD p0 = new PointD(visorFuture, tieInPoint0.Y);
					PointD p1 = new PointD(visorFuture, tieInPoint1.Y);
					ASV2Edge outEdge0 = new ASV2Edge(tiePointOther0, p0, tieInNeighbor0.LineType);
					ASV2Edge outEdge1 = new ASV2Edge(tiePointOther1, p1, tieInNeighbor1.LineType);
					BoundingEdges.RemoveAll(e => e.LineType == RoofWireLineType.TieIn);
					int indS = BoundingEdges.IndexOf(tieInNeighbor0);
					BoundingEdges[indS] = outEdge0;
					int indE = BoundingEdges.IndexOf(tieInNeighbor1);
					BoundingEdges[indE] = outEdge1;
					ASV2Edge insertEdge = new ASV2Edge(outEdge0.EndPoint, outEdge1.EndPoint, RoofWireLineType.Fascia);
					int insertInd = Math.Abs(indS - indE) == 1 ? Math.Max(indS, indE) : Math.Max(indS, indE) + 1;
					BoundingEdges.Insert(insertInd, insertEdge);
				}
				BoundingPoly = AutoRoofHelper.PolyFromEdges(BoundingEdges);
				Edges = InitializeEdges();
				Vertices = InitializeVertices();
				return;
			}
			#endregion
			#region diagonal neighbors point to co-formant vertex

			// Non-parallel neighbors: both are run as very long rays from the tie-in ends, and if
			// they meet within 0.001 each neighbor is replaced by an edge from its far end to that
			// meeting point, closing the visor with a corner where the tie-in was.
			LineSeg seg0 = new LineSeg(tieInPoint0, normVec0, 1.524e6);
			LineSeg seg1 = new LineSeg(tieInPoint1, normVec1, 1.524e6);

			if (seg0.IntersectsXY(seg1, out _, out bool _, out PointD coformIntPt, 0.001)) {
				BoundingEdges.RemoveAll(e => e.LineType == RoofWireLineType.TieIn);

				int insertAt0 = BoundingEdges.IndexOf(tieInNeighbor0);
				ASV2Edge toInsert0 = new ASV2Edge(tiePointOther0, coformIntPt, tieInNeighbor0.LineType);
				BoundingEdges[insertAt0] = toInsert0;

				int insertAt1 = BoundingEdges.IndexOf(tieInNeighbor1);
				ASV2Edge toInsert1 = new ASV2Edge(tiePointOther1, coformIntPt, tieInNeighbor1.LineType);
				BoundingEdges[insertAt1] = toInsert1;

				BoundingPoly = AutoRoofHelper.PolyFromEdges(BoundingEdges);
				Edges = InitializeEdges();
				Vertices = InitializeVertices();
				return;
			}
			#endregion
			#region diagonal neighbors do not intersect, extend both with right-angled legs
			BoundingCube bCube = BoundingPoly.GetBoundingCube();
			double xLen = bCube.DeltaX;
			double yLen = bCube.DeltaY;
			// Used when the rays do not meet: the sum of the two directions picks which side of
			// the bounding box to go past on each axis, by the box's full width or height. Four
			// edges keep the neighbors' line types: two replace the neighbors and two more meet at
			// the corner (xAdd, yAdd); which axis each leg follows depends on whether neighbor0 is
			// N_S.
			PointD med = normVec0 + normVec1;
			double xAdd = med.X > 0 ? bCube.Hi.X + xLen : bCube.Lo.X - xLen;
			double yAdd = med.Y > 0 ? bCube.Hi.Y + yLen : bCube.Lo.Y - yLen;
			ASV2Edge doOut0, doOut1, doOut2, doOut3;
			if (tieInNeighbor0.Slope == ASV2Slope.N_S) {
				doOut0 = new ASV2Edge(tiePointOther0, new PointD(xAdd, tieInPoint0.Y), tieInNeighbor0.LineType);
				doOut2 = new ASV2Edge(new PointD(xAdd, tieInPoint0.Y), new PointD(xAdd, yAdd), tieInNeighbor0.LineType);
				doOut1 = new ASV2Edge(tiePointOther1, new PointD(tieInPoint1.X, yAdd), tieInNeighbor1.LineType);
				doOut3 = new ASV2Edge(new PointD(tieInPoint1.X, yAdd), new PointD(xAdd, yAdd), tieInNeighbor1.LineType);
			} else {
				doOut0 = new ASV2Edge(tiePointOther0, new PointD(tieInPoint0.X, yAdd), tieInNeighbor0.LineType);
				doOut2 = new ASV2Edge(new PointD(tieInPoint0.X, yAdd), new PointD(xAdd, yAdd), tieInNeighbor0.LineType);
				doOut1 = new ASV2Edge(tiePointOther1, new PointD(xAdd, tieInPoint1.Y), tieInNeighbor1.LineType);
				doOut3 = new ASV2Edge(new PointD(xAdd, tieInPoint1.Y), new PointD(xAdd, yAdd), tieInNeighbor1.LineType);
			}
			BoundingEdges.RemoveAll(e => e.LineType == RoofWireLineType.TieIn);
			int ind0 = BoundingEdges.IndexOf(tieInNeighbor0);
			BoundingEdges[ind0] = doOut0;
			int ind1 = BoundingEdges.IndexOf(tieInNeighbor1);
			BoundingEdges[ind1] = doOut1;
			// The inserts place the two corner edges between the replaced neighbors in cyclic
			// order, with doOut2 beside doOut0 and doOut3 beside doOut1. With ind0 2 and ind1 3
			// the list reads doOut0, doOut2, doOut3, doOut1; when the neighbors are the first and
			// last edges the corner edges go at the front so the sequence runs across the wrap.
			if (Math.Abs(ind0 - ind1) == 1) {
				if (ind0 < ind1) {
					BoundingEdges.Insert(ind1, doOut3);
					BoundingEdges.Insert(ind1, doOut2);
				} else {
					BoundingEdges.Insert(ind0, doOut2);
					BoundingEdges.Insert(ind0, doOut3);
				}
			} else {
				if (ind0 < ind1) {
					BoundingEdges.Insert(ind0, doOut2);
					BoundingEdges.Insert(ind0, doOut3);
				} else {
					BoundingEdges.Insert(ind1, doOut3);
					BoundingEdges.Insert(ind1, doOut2);
				}
			}
			BoundingPoly = AutoRoofHelper.PolyFromEdges(BoundingEdges);
			Edges = InitializeEdges();
			Vertices = InitializeVertices();
			#endregion
		}

		/// <summary>
		/// Sets the inputted roof's relationship to the rest of the ordering
		/// </summary>
		/// <param name="roofOrdering0">The RoofOrdering containing the roof to check</param>
		/// <param name="roofOrdering1">The RoofOrdering containing the roof to check against</param>
		private void GetParentChildRelationship(RoofOrdering roofOrdering0, RoofOrdering roofOrdering1) {
			if (roofOrdering0 is null || roofOrdering1 == null) { return; }
			// Roofs are related only when their shared outline sides leave exactly two end points;
			// otherwise nothing is recorded. Those points are looked up in this roof's Vertices,
			// built from all of its edges, so each vertex lists every edge there before
			// GetRoofEdgesAtVertex narrows them to one roof.
			if (!GetSharedVertices(roofOrdering0.Roof, roofOrdering1.Roof, out PointD point0, out PointD point1, out List<ASV2Edge> commonEdges0, out List<ASV2Edge> commonEdges1)) { return; }

			ASV2Vertex v0 = Vertices[point0];
			ASV2Vertex v1 = Vertices[point1];
			bool? p0_1 = IsRoof0ParentAtVertex(roofOrdering0.Roof, roofOrdering1.Roof, v0);
			bool? p1_1 = IsRoof0ParentAtVertex(roofOrdering0.Roof, roofOrdering1.Roof, v1);
			bool? r0_1 = IsRoof0Larger(roofOrdering0.Roof, roofOrdering1.Roof);

			bool listIncludesRoofOrdering0;
			// Decision order: both vertex tests agree, or only one gives an answer; then the
			// larger area; then fewer existing parents; then more existing children; otherwise
			// roofOrdering0. Vertex answers that disagree fall through to the area test.
			if (p0_1.HasValue && p1_1.HasValue && p0_1.Value == p1_1.Value) {
				listIncludesRoofOrdering0 = p0_1.Value;
			} else if (p0_1.HasValue && !p1_1.HasValue) {
				listIncludesRoofOrdering0 = p0_1.Value;
			} else if (!p0_1.HasValue && p1_1.HasValue) {
				listIncludesRoofOrdering0 = p1_1.Value;
			} else if (r0_1.HasValue) {
				listIncludesRoofOrdering0 = r0_1.Value;
			} else if (roofOrdering0.Parents.Count < roofOrdering1.Parents.Count) {
				listIncludesRoofOrdering0 = true;
			} else if (roofOrdering0.Parents.Count > roofOrdering1.Parents.Count) {
				listIncludesRoofOrdering0 = false;
			} else if (roofOrdering0.Children.Count > roofOrdering1.Children.Count) {
				listIncludesRoofOrdering0 = true;
			} else if (roofOrdering0.Children.Count < roofOrdering1.Children.Count) {
				listIncludesRoofOrdering0 = false;
			} else {
				// Nothing else discriminates, so roofOrdering0 becomes the parent
				listIncludesRoofOrdering0 = true;
			}

			// The child's copies of the shared sides become TieIn, which SetupVisor later uses to
			// find where the visor attaches.
			if (listIncludesRoofOrdering0) {
				roofOrdering0.Children.Add(roofOrdering1);
				roofOrdering1.Parents.Add(roofOrdering0);
				commonEdges1.ForEach(e => { e.LineType = RoofWireLineType.TieIn; });
			} else {
				roofOrdering0.Parents.Add(roofOrdering1);
				roofOrdering1.Children.Add(roofOrdering0);
				commonEdges0.ForEach(e => { e.LineType = RoofWireLineType.TieIn; });
			}
		}

		/// <summary>
		/// Finds up to 2 common vertices between roof0 and roof1 and returns whether or not they were both found
		/// </summary>
		private bool GetSharedVertices(AutoRoof roof0, AutoRoof roof1, out PointD point0, out PointD point1, out List<ASV2Edge> commonEdges0, out List<ASV2Edge> commonEdges1) {
			// Each shared side toggles its two endpoints in tieInPts, so a point common to two
			// shared sides cancels out and only the ends of the shared run remain: sides A-B and
			// B-C leave A and C. Success needs exactly two points; on failure the outputs are
			// Origin and null lists.
			commonEdges0 = new List<ASV2Edge>();
			commonEdges1 = new List<ASV2Edge>();
			List<PointD> tieInPts = new List<PointD>();
			foreach (ASV2Edge tEdge0 in roof0.BoundingEdges) {
				foreach (ASV2Edge tEdge1 in roof1.BoundingEdges) {
					if (tEdge0.Equals(tEdge1)) {
						PointD start = tEdge0.StartPoint;
						PointD end = tEdge0.EndPoint;
						if (!tieInPts.Remove(start)) { tieInPts.Add(start); }
						if (!tieInPts.Remove(end)) { tieInPts.Add(end); }
						commonEdges0.Add(tEdge0);
						commonEdges1.Add(tEdge1);
					}
				}
			}
			if (tieInPts.Count == 2) {
				point0 = tieInPts[0];
				point1 = tieInPts[1];
				return true;
			}
			point0 = PointD.Origin;
			point1 = PointD.Origin;
			commonEdges0 = null;
			commonEdges1 = null;
			return false;
		}

		/// <summary>
		/// Needs each roof to have exactly two bounding edges at the vertex, otherwise null. A roof
		/// whose outline runs straight through the vertex (OneEighty) is the parent of one that
		/// turns there (Ninety); any other pair of angles gives null.
		/// </summary>
		private bool? IsRoof0ParentAtVertex(AutoRoof roof0, AutoRoof roof1, ASV2Vertex vertex) {
			if (roof0 is null || roof1 is null || vertex is null) { return null; }

			#region Initialize variables
			List<ASV2Edge> roof0Edges = GetRoofEdgesAtVertex(roof0, vertex);
			List<ASV2Edge> roof1Edges = GetRoofEdgesAtVertex(roof1, vertex);
			if (roof0Edges.Count != 2 || roof1Edges.Count != 2) { return null; }
			#endregion

			// Both roof0 and roof1 have 2 bounding edges at the current vertex
			// If one of them has a 90 degree angle and the other a straight one, the straight one is parent
			// roof0 180, roof1 90 => roof0 parent
			if (roof0Edges[0].AngleBetween(roof0Edges[1]) == ASV2Angle.OneEighty && roof1Edges[0].AngleBetween(roof1Edges[1]) == ASV2Angle.Ninety) { return true; }

			// roof0 90, roof1 180 => roof1 parent
			if (roof0Edges[0].AngleBetween(roof0Edges[1]) == ASV2Angle.Ninety && roof1Edges[0].AngleBetween(roof1Edges[1]) == ASV2Angle.OneEighty) { return false; }

			return null;
		}

		/// <summary>
		/// Keeps those edges at the vertex that appear, by ASV2Edge equality, in the roof's
		/// BoundingEdges; null inputs give an empty list.
		/// </summary>
		private static List<ASV2Edge> GetRoofEdgesAtVertex(AutoRoof roof, ASV2Vertex vertex) {
			List<ASV2Edge> boundingEdges = new List<ASV2Edge>(2);
			if (roof == null || vertex == null || vertex.Edges == null) { return boundingEdges; }
			List<ASV2Edge> roofBoundingEdges = roof.BoundingEdges;
			if (roofBoundingEdges == null) { return boundingEdges; }

			foreach (ASV2Edge vertexEdge in vertex.Edges) {
				if (roofBoundingEdges.Contains(vertexEdge)) { boundingEdges.Add(vertexEdge); }
			}
			return boundingEdges;
		}

		/// <summary>
		/// Compares XY areas with SktMath.DoubleGT in both directions, so areas equal within its
		/// tolerance, or a null input, give null.
		/// </summary>
		private bool? IsRoof0Larger(AutoRoof roof0, AutoRoof roof1) {
			if (roof0 is null || roof1 is null) { return null; }

			Polygon poly0 = roof0.BoundingPoly;
			Polygon poly1 = roof1.BoundingPoly;
			if (poly0 is null || poly1 is null) { return null; }

			double poly0Area = poly0.AreaXY();
			double poly1Area = poly1.AreaXY();
			if (SktMath.DoubleGT(poly0Area, poly1Area)) { return true; }
			if (SktMath.DoubleGT(poly1Area, poly0Area)) { return false; }
			return null;
		}

		/// <summary>
		/// Pull out all tie-ins and list them out as their own roofs - if possible
		/// </summary>
		private List<AutoRoof> PullOutTieIns() {
			// Collects groups of alternatives: each bay pair gives a group of its valid options,
			// and each lone diagonal and each edge tie-in a group of one. Each combination picks
			// one option per group and yields a copy of this roof, in CreateSections state, with
			// those tie-ins cut out and kept as children.
			List<List<AutoRoof>> diagonalTieIns = GetDiagonalTieIns();
			List<List<AutoRoof>> tieInEdges = GetEdgeTieIns();

			List<List<AutoRoof>> tieInPossibilities = new List<List<AutoRoof>>();
			tieInPossibilities.AddRange(diagonalTieIns);
			tieInPossibilities.AddRange(tieInEdges);

			List<AutoRoof> roofsToSolve = new List<AutoRoof>();

			int[] limits = new int[tieInPossibilities.Count];
			for (int i = 0; i < tieInPossibilities.Count; i++) { limits[i] = tieInPossibilities[i].Count; }
			AutoRoofIncrementer inc = new AutoRoofIncrementer(limits);
			// AutoRoofIncrementer holds one index per group, each below that group's count; the
			// do-while runs at least once and stops when the incrementer reads zero again.
			do {
				AutoRoof roofMinusTieIns = new AutoRoof(this) { State = AutoRoofState.CreateSections };

				for (int i = 0; i < inc.Length; i++) {
					AutoRoof tieIn = tieInPossibilities[i][inc[i]];
					roofMinusTieIns.RemoveTieIn(tieIn);
				}
				roofsToSolve.Add(roofMinusTieIns);
				inc.Increment();
			} while (!inc.IsZero());
			return roofsToSolve;
		}

		/// <summary>
		/// Records tieIn as a child, removes every tie-in bounding edge found in this outline, and
		/// inserts the tie-in's first unfinished edge at the lowest removed index to close the gap.
		/// It then tries to merge that edge with the edges before and after it via Combine, takes
		/// the used unfinished edge off the tie-in's section, and rebuilds BoundingPoly, Edges and
		/// Vertices. The tie-in needs a first section with an unfinished edge.
		/// </summary>
		private void RemoveTieIn(AutoRoof tieIn) {
			Children.Add(new List<AutoRoof>() { tieIn });
			if (!object.Equals(tieIn, this)) { tieIn.Parent = this; }

			int indMin = int.MaxValue;

			foreach (ASV2Edge tieInEdge in tieIn.BoundingEdges) {
				int ind = BoundingEdges.IndexOf(tieInEdge);
				if (ind != -1) {
					if (ind < indMin) { indMin = ind; }
					BoundingEdges.RemoveAt(ind);
				}
			}

			ASV2Edge unfinished = tieIn.Sections[0].UnfinishedEdges[0];
			BoundingEdges.Insert(indMin, unfinished);

			// The larger index is removed first so the smaller stays valid: with indPrev 4 and
			// indMin 0, index 4 goes, then index 0, and the combined edge is inserted at 0.
			int indPrev = indMin.Prev(BoundingEdges.Count);
			ASV2Edge combPrev = BoundingEdges[indPrev].Combine(BoundingEdges[indMin]);
			if (combPrev != null) {
				BoundingEdges.RemoveAt(Math.Max(indPrev, indMin));
				indMin = Math.Min(indPrev, indMin);
				BoundingEdges.RemoveAt(indMin);
				BoundingEdges.Insert(indMin, combPrev);
			}

			int indNext = indMin.Next(BoundingEdges.Count);
			ASV2Edge combNext = BoundingEdges[indNext].Combine(BoundingEdges[indMin]);
			if (combNext != null) {
				BoundingEdges.RemoveAt(Math.Max(indNext, indMin));
				indMin = Math.Min(indNext, indMin);
				BoundingEdges.RemoveAt(indMin);
				BoundingEdges.Insert(indMin, combNext);
			}

			tieIn.Sections[0].UnfinishedEdges.RemoveAt(0);
			BoundingPoly = AutoRoofHelper.PolyFromEdges(BoundingEdges);
			Edges = InitializeEdges();
			Vertices = InitializeVertices();
		}

		#endregion

		#region TIE IN OVERHANGS

		#region TIE IN ROOFS

		private List<List<AutoRoof>> GetDiagonalTieIns() {
			List<List<AutoRoof>> allBayRoofs = new List<List<AutoRoof>>();
			List<ASV2Edge> boundingDiagonals = BoundingEdges.Where(e => AutoRoofHelper.IsDiagonal(e.Slope)).ToList();
			// Pairs diagonals greedily: after each accepted pair both are removed (j before i,
			// since j > i keeps i valid) and the scan restarts, until no pair produces a bay.
			// Diagonals left over become single-diagonal tie-ins.
			bool removedDiagonalPair = true;
			while (removedDiagonalPair) {
				removedDiagonalPair = false;
				for (int i = 0; i < boundingDiagonals.Count; i++) {
					ASV2Edge diagonal0 = boundingDiagonals[i];
					for (int j = i + 1; j < boundingDiagonals.Count; j++) {
						ASV2Edge diagonal1 = boundingDiagonals[j];
						List<AutoRoof> bayWindows = GetBayWindowSections(diagonal0, diagonal1);
						if (bayWindows.Count > 0) {
							allBayRoofs.Add(bayWindows);
							boundingDiagonals.RemoveAt(j);
							boundingDiagonals.RemoveAt(i);
							removedDiagonalPair = true;
							break;
						}
					}
					if (removedDiagonalPair) { break; }
				}
			}
			foreach (ASV2Edge diagonal in boundingDiagonals) {
				AutoRoofTieIn singleDiagonal = GetSingleDiagonalSection(diagonal);
				allBayRoofs.Add(new List<AutoRoof>() { singleDiagonal });
			}
			return allBayRoofs;
		}

		/// <summary>
		/// A pair qualifies only with different slopes and a shared adjacent outline edge; then
		/// only the Bays options that pass the interior-edge check against this roof are returned.
		/// </summary>
		private List<AutoRoof> GetBayWindowSections(ASV2Edge diagonal0, ASV2Edge diagonal1) {
			if (diagonal0 == null || diagonal1 == null) { return new List<AutoRoof>(); }
			if (diagonal0.Slope == diagonal1.Slope) { return new List<AutoRoof>(); }
			if (!IdentifyBayNeighbors(diagonal0, diagonal1, out ASV2Edge commonEdge, out ASV2Edge neighbor0Unique, out ASV2Edge neighbor1Unique)) { return new List<AutoRoof>(); }
			List<AutoRoof> bays = Bays(neighbor0Unique, diagonal0, commonEdge, diagonal1, neighbor1Unique);
			List<AutoRoof> validBays = new List<AutoRoof>(bays.Count);
			foreach (AutoRoof bay in bays) {
				if (bay.GetBayWindowSections_ValidateWithInteriorEdges(InteriorEdges)) { validBays.Add(bay); }
			}
			return validBays;
		}

		/// <summary>
		/// Runs on a bay option with the parent's interior edges: every one must be covered in full
		/// by an edge of this option with the same line type. The first same-type edge that
		/// overlaps at all decides, and a partial first overlap rejects the option. An empty list
		/// passes.
		/// </summary>
		private bool GetBayWindowSections_ValidateWithInteriorEdges(List<ASV2Edge> interiorEdges) {
			List<LineSeg> interiorLineSegs = new List<LineSeg>();
			foreach (ASV2Edge interiorEdge in interiorEdges) {
				bool fullyOverlapped = false;
				foreach (ASV2Edge edge in Edges) {
					if (edge.LineType == interiorEdge.LineType) {
						LineSeg seg = interiorEdge.LineSeg;
						List<LineSeg> segs = new List<LineSeg>() { seg };
						List<LineSeg> others = new List<LineSeg>() { edge.LineSeg };
						interiorLineSegs.Clear();
						LineSeg.GetOverlappingSegments(segs, others, interiorLineSegs, 0.001);
						if (interiorLineSegs.Count > 0) {
							// Only valid if this interior edge is fully overlapped
							if (!interiorLineSegs[0].Equals(seg)) { return false; }
							fullyOverlapped = true;
							break;
						}
					}
				}
				// If we got all the way through without line type matches, break and false
				if (!fullyOverlapped) { return false; }
			}
			return true;
		}

		/// <summary>
		/// Returns true if both diagonals are adjacent to a common bounding edge and form a valid bay with it
		/// </summary>
		private bool IdentifyBayNeighbors(ASV2Edge diagonal0, ASV2Edge diagonal1, out ASV2Edge commonEdge, out ASV2Edge neighbor0Unique, out ASV2Edge neighbor1Unique) {
			List<ASV2Edge> adjacents0 = GetAdjacentBoundingEdges(diagonal0);
			List<ASV2Edge> adjacents1 = GetAdjacentBoundingEdges(diagonal1);
			// Each list holds the previous and next outline edges of a diagonal, and the four
			// comparisons find which one the diagonals share. Both diagonals are expected to be
			// bounding edges, so each list has two entries.
			if (adjacents0[0].Equals(adjacents1[0])) {
				commonEdge = adjacents0[0];
				neighbor0Unique = adjacents0[1];
				neighbor1Unique = adjacents1[1];
			} else if (adjacents0[0].Equals(adjacents1[1])) {
				commonEdge = adjacents0[0];
				neighbor0Unique = adjacents0[1];
				neighbor1Unique = adjacents1[0];
			} else if (adjacents0[1].Equals(adjacents1[0])) {
				commonEdge = adjacents0[1];
				neighbor0Unique = adjacents0[0];
				neighbor1Unique = adjacents1[1];
			} else if (adjacents0[1].Equals(adjacents1[1])) {
				commonEdge = adjacents0[1];
				neighbor0Unique = adjacents0[0];
				neighbor1Unique = adjacents1[0];
			} else {
				commonEdge = new ASV2Edge();
				neighbor0Unique = new ASV2Edge();
				neighbor1Unique = new ASV2Edge();
				return false;
			}
			if (neighbor0Unique.Equals(neighbor1Unique)) {
				// Both diagonals share both neighbors, prefer the shorter edge as the common edge
				if (commonEdge.LineSeg.GetLengthXY() > neighbor0Unique.LineSeg.GetLengthXY()) {
					// Switch common edge with unique edge
					neighbor1Unique = commonEdge;
					// Swap example: a common edge 10 long and a shared neighbor 4 long make the
					// 4-long edge the common edge, with both neighbor outputs set to the 10-long
					// one, so both neighbor outputs point at the same edge.
					commonEdge = neighbor0Unique;
					neighbor0Unique = neighbor1Unique;
				}
				return true;
			}
			// With distinct neighbors, each diagonal must meet the common edge at a convex corner
			// of BoundingPoly; a null convexity answer counts as failure.
			bool? validOut0 = AutoRoofHelper.IsEdgeSetConvex(diagonal0, commonEdge, BoundingPoly);
			if (!validOut0.HasValue || validOut0 == false) { return false; }
			bool? validOut1 = AutoRoofHelper.IsEdgeSetConvex(diagonal1, commonEdge, BoundingPoly);
			if (!validOut1.HasValue || validOut1 == false) { return false; }
			return true;
		}

		/// <summary>
		/// Gets the 2 bounding edges adjacent to edge
		/// </summary>
		private List<ASV2Edge> GetAdjacentBoundingEdges(ASV2Edge edge) {
			List<ASV2Edge> ret = new List<ASV2Edge>(2);
			if (edge is null) { return ret; }
			int count = BoundingEdges.Count;
			for (int i = 0; i < count; i++) {
				if (edge.Equals(BoundingEdges[i])) {
					// Cyclic neighbors: with five edges and a match at index 0, the previous edge
					// is index 4 and the next is index 1. An edge not in BoundingEdges gives an
					// empty list.
					int indOne = (i + count - 1) % count;
					ASV2Edge one = BoundingEdges[indOne];
					ret.Add(one);
					int indTwo = (i + 1) % count;
					ASV2Edge two = BoundingEdges[indTwo];
					ret.Add(two);
					return ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns null when the diagonal lacks two outline neighbors; otherwise
		/// AutoRoofTieIn.SingleDiagonal builds the option from the diagonal and its two neighbors.
		/// </summary>
		private AutoRoofTieIn GetSingleDiagonalSection(ASV2Edge diagonal) {
			List<ASV2Edge> testPts = GetAdjacentBoundingEdges(diagonal);
			if (testPts.Count != 2) { return null; }

			return AutoRoofTieIn.SingleDiagonal(this, testPts[0], diagonal, testPts[1]);
		}

		/// <summary>
		/// Finds interior Fascia lines that stop in open space and turns each into an edge tie-in.
		/// From the free end a perpendicular ray finds an edge to hit; the stretch from the free
		/// end to that point becomes a new TieIn edge, and CreateEdgeTieIn closes the line, the new
		/// edge and a path through the drawing into a tie-in polygon. Each tie-in is returned as a
		/// group of one.
		/// </summary>
		private List<List<AutoRoof>> GetEdgeTieIns() {
			// This copy holds all of Edges, interior lines included, so rays and loop searches can
			// use any drawn edge.
			List<ASV2Edge> boundingEdges = new List<ASV2Edge>(Edges);
			List<ASV2Edge> tieInSecondHalves = GetStraightTieInEdges(boundingEdges);
			List<AutoRoofTieIn> opinions = new List<AutoRoofTieIn>();
			for (int ind = 0; ind < tieInSecondHalves.Count; ind++) {
				ASV2Edge star = tieInSecondHalves[ind];
				int secondHalfInd;
				PointD secondHalfIntersectPt;
				// The free end is the endpoint whose vertex has a single edge;
				// GetStraightTieInEdges kept only lines with exactly one such end.
				bool firstPt = star.StartVertex.Edges.Count == 1;
				FindPerpendicularNeighbor(star, firstPt, boundingEdges, tieInSecondHalves, out secondHalfInd, out secondHalfIntersectPt);

				// Built as Fascia and then retyped TieIn by the initializer; it runs from the free
				// end to the ray's hit point.
				ASV2Edge firstHalf = new ASV2Edge(firstPt ? star.StartVertex.Point : star.EndVertex.Point, secondHalfIntersectPt, RoofWireLineType.Fascia) { LineType = RoofWireLineType.TieIn };
				List<ASV2Edge> startEdges = new List<ASV2Edge>() { star, firstHalf };
				// When the perpendicular ray lands on the end of another candidate tie-in edge,
				// that edge is used up as this tie-in's other half and removed so it will not seed
				// a second tie-in. When the removed edge sits at or before the current index, the
				// index is moved back so no later candidate is skipped.
				if (secondHalfInd != -1) {
					tieInSecondHalves.RemoveAt(secondHalfInd);
					if (secondHalfInd <= ind) { ind--; }
				}
				AutoRoofTieIn opinion = CreateEdgeTieIn(startEdges, boundingEdges);
				opinions.Add(opinion);
			}

			List<List<AutoRoof>> allTieIns = new List<List<AutoRoof>>(opinions.Count);
			foreach (AutoRoofTieIn opinion in opinions) { allTieIns.Add(new List<AutoRoof>() { opinion }); }
			return allTieIns;
		}

		/// <summary>
		/// Keeps interior Fascia edges with exactly one endpoint touching nothing else (vertex edge
		/// count 1), then drops those whose free end IsEdgeHalfwayBetweenBoundingEdges reports as
		/// midway between Fascia edges.
		/// </summary>
		private List<ASV2Edge> GetStraightTieInEdges(List<ASV2Edge> possibleIntersectionEdges) {
			List<ASV2Edge> validTieInEdges = new List<ASV2Edge>();
			foreach (ASV2Edge tieInEdge in InteriorEdges.Where(e => e.LineType == RoofWireLineType.Fascia)) {
				int startPtEdgeCount = tieInEdge.StartVertex.Edges.Count;
				int endPtEdgeCount = tieInEdge.EndVertex.Edges.Count;
				// Neither point is attached to another edge, not valid
				if (startPtEdgeCount == 1 && endPtEdgeCount == 1) { continue; }
				// Both points are attached to other edges, not valid
				if (startPtEdgeCount != 1 && endPtEdgeCount != 1) { continue; }

				bool useStartPt = startPtEdgeCount == 1;
				// Check if it's somewhere near the midpoint, otherwise, add it to the list
				if (!IsEdgeHalfwayBetweenBoundingEdges(tieInEdge, useStartPt, possibleIntersectionEdges)) {
					validTieInEdges.Add(tieInEdge);
				}
			}
			return validTieInEdges;
		}

		/// <summary>
		/// Tests whether the free end sits midway, along the edge's own direction, between two
		/// Fascia edges. From a point one unit to each side of the free end, rays are cast forward
		/// and back along the edge; if both rays from either side point hit Fascia edges at
		/// distances equal by EQ, the result is true. For a free end at (5,2) on an edge toward
		/// (5,8), with horizontal Fascia lines at y 0 and y 4 spanning x 4 to 6, each side point is
		/// 2 from both, so it returns true.
		/// </summary>
		private static bool IsEdgeHalfwayBetweenBoundingEdges(ASV2Edge edge, bool useStartPt, List<ASV2Edge> edges) {
			if (edge == null) { return false; }

			// Get the normalized vector from the free endpoint to the other endpoint and the two vectors perpendicular to it
			PointD startPt = useStartPt ? edge.StartPoint : edge.EndPoint;
			PointD endPt = useStartPt ? edge.EndPoint : edge.StartPoint;
			PointD normVector = PointD.NormalizedVectorXY(startPt, endPt);
			PointD rot90 = normVector.RotateXY90();
			PointD rotMinus90 = normVector.RotateXYMinus90();
			// Create 2 new points offset to either side of the free endpoint, then cast rays from them along the edge direction both ways
			PointD point0 = startPt + rot90;
			PointD point1 = startPt + rotMinus90;
			// First Check: The point is halfway between edges if both rays hit fascia edges at equal distances
			PointD? norm90Intersection = AutoRoofHelper.GetClosestEdgeIntersection(point0, normVector, edges, out ASV2Edge edge0);
			if (norm90Intersection.HasValue && edge0.LineType == RoofWireLineType.Fascia) {
				double dist90 = point0.Distance2D(norm90Intersection.Value);
				PointD? normMinus90Intersection = AutoRoofHelper.GetClosestEdgeIntersection(point0, -normVector, edges, out edge0);
				if (normMinus90Intersection.HasValue && edge0.LineType == RoofWireLineType.Fascia) {
					double distMinus90 = point0.Distance2D(normMinus90Intersection.Value);
					if (dist90.EQ(distMinus90)) { return true; }
				}
			}

			// Second Check: the same test from the other side
			PointD? norm90Intersection1 = AutoRoofHelper.GetClosestEdgeIntersection(point1, normVector, edges, out edge0);
			if (norm90Intersection1.HasValue && edge0.LineType == RoofWireLineType.Fascia) {
				double dist90_1 = point1.Distance2D(norm90Intersection1.Value);
				PointD? normMinus90Intersection1 = AutoRoofHelper.GetClosestEdgeIntersection(point1, -normVector, edges, out edge0);
				if (normMinus90Intersection1.HasValue && edge0.LineType == RoofWireLineType.Fascia) {
					double distMinus90_1 = point1.Distance2D(normMinus90Intersection1.Value);
					if (dist90_1.EQ(distMinus90_1)) { return true; }
				}
			}

			return false;
		}

		/// <summary>
		/// Finds the closest edge along the specified direction. If a line within tieInEdges is intersected, the index is pass along. This is for finding the closest edge preferably within tieInEdges.
		/// </summary>
		/// <param name="edge">Edge whose endpoint we are testing</param>
		/// <param name="useStartPt">If true then we test the startpoint for a perpendicular neighbor, otherwise we use the endpoint</param>
		/// <param name="possibleIntersectEdges">Edges which can be intersected</param>
		/// <param name="tieInEdges">Edges which, if intersected, will be passed along with the tieInIndex</param>
		/// <param name="tieInIndex">Index of a tieInEdge if intersected, otherwise -1</param>
		private void FindPerpendicularNeighbor(ASV2Edge edge, bool useStartPt, List<ASV2Edge> possibleIntersectEdges, List<ASV2Edge> tieInEdges, out int tieInIndex, out PointD intersectPt) {
			if (edge == null || tieInEdges == null) { tieInIndex = 0; intersectPt = PointD.Origin; return; }

			PointD startPt = useStartPt ? edge.StartPoint : edge.EndPoint;
			PointD endPt = useStartPt ? edge.EndPoint : edge.StartPoint;
			PointD normVector = PointD.NormalizedVectorXY(startPt, endPt);
			PointD rot90 = normVector.RotateXY90();
			PointD rotMinus90 = normVector.RotateXYMinus90();
			// Rays go both ways at right angles to the edge from its free end. A hit landing
			// exactly on an endpoint of another candidate in tieInEdges wins, the nearer one if
			// both sides qualify, and its index is returned so that candidate can be used up as
			// the other half.
			PointD? norm90Intersection = AutoRoofHelper.GetClosestEdgeIntersection(startPt, rot90, possibleIntersectEdges, out ASV2Edge ignore0);
			PointD? normMinus90Intersection = AutoRoofHelper.GetClosestEdgeIntersection(startPt, rotMinus90, possibleIntersectEdges, out ASV2Edge ignore1);

			bool rot90IsVisorIntersect = false;
			bool rotMinus90IsVisorIntersect = false;

			double rot90Distance = double.MaxValue;
			double rotMinus90Distance = double.MaxValue;

			if (norm90Intersection.HasValue) {
				PointD norm90 = norm90Intersection.Value;
				rot90Distance = startPt.Distance2D(norm90);
				if (tieInEdges.Contains(ignore0)) {
					if (ignore0.StartPoint == norm90 || ignore0.EndPoint == norm90) { rot90IsVisorIntersect = true; }
				}
			}

			if (normMinus90Intersection.HasValue) {
				PointD normMinus90 = normMinus90Intersection.Value;
				rotMinus90Distance = startPt.Distance2D(normMinus90);
				if (tieInEdges.Contains(ignore1)) {
					if (ignore1.StartPoint == normMinus90 || ignore1.EndPoint == normMinus90) { rotMinus90IsVisorIntersect = true; }
				}
			}

			if (rot90IsVisorIntersect && rotMinus90IsVisorIntersect) {
				if (rot90Distance < rotMinus90Distance) {
					tieInIndex = tieInEdges.IndexOf(ignore0);
					intersectPt = norm90Intersection.Value;
					return;
				} else {
					tieInIndex = tieInEdges.IndexOf(ignore1);
					intersectPt = normMinus90Intersection.Value;
					return;
				}
			} else if (rot90IsVisorIntersect) {
				tieInIndex = tieInEdges.IndexOf(ignore0);
				intersectPt = norm90Intersection.Value;
				return;
			} else if (rotMinus90IsVisorIntersect) {
				tieInIndex = tieInEdges.IndexOf(ignore1);
				intersectPt = normMinus90Intersection.Value;
				return;
			}

			// Without such a hit the index is -1 and the point is the only hit, or the nearer of
			// two (the minus-90 hit on a tie), or Origin when neither ray hits anything.
			tieInIndex = -1;

			if (norm90Intersection.HasValue && !normMinus90Intersection.HasValue) {
				intersectPt = norm90Intersection.Value;
				return;
			}
			if (!norm90Intersection.HasValue && normMinus90Intersection.HasValue) {
				intersectPt = normMinus90Intersection.Value;
				return;
			}
			if (!norm90Intersection.HasValue) {
				intersectPt = PointD.Origin;
				return;
			}

			if (rot90Distance < rotMinus90Distance) {
				intersectPt = norm90Intersection.Value;
				return;
			}
			intersectPt = normMinus90Intersection.Value;
		}

		/// <summary>
		/// Finds a valid loop of edges for the section given from the allEdges endpoints only.  No user defined interior tie-ins that aren't included in the start edges will be included.
		/// </summary>
		/// <param name="startEdges">Edges not yet included in a section. Hawkins edges that need to be closed into a loop</param>
		/// <param name="allEdges">An un-modified list of all edges in the original roof.</param>
		private AutoRoofTieIn CreateEdgeTieIn(List<ASV2Edge> startEdges, List<ASV2Edge> allEdges) {
			if (startEdges is null || allEdges is null) { return null; }
			// startEdges are the tie-in line and its new TieIn half, which share the free end;
			// their other ends are where the closed loop must start and finish.
			PointD? common = AutoRoofHelper.CommonPoint(startEdges[0], startEdges[1]);
			PointD commonPt = common.Value;
			PointD? outer0 = AutoRoofHelper.OtherPoint(startEdges[0], commonPt);
			PointD? outer1 = AutoRoofHelper.OtherPoint(startEdges[1], commonPt);
			if (!outer0.HasValue || !outer1.HasValue) { return null; }
			PointD seg0Pt = outer0.Value;
			PointD seg1Pt = outer1.Value;

			PointD norm0 = PointD.NormalizedVectorXY(commonPt, seg0Pt);
			PointD norm1 = PointD.NormalizedVectorXY(commonPt, seg1Pt);

			// searchCCW is true when angleCW, computed with true, is the smaller of the two angles
			// between the edge directions; for example 90 against 270 sets it true.
			double angleCCW = norm0.AngleBetweenXY(norm1, false);
			double angleCW = norm0.AngleBetweenXY(norm1, true);
			bool searchCCW = angleCW < angleCCW;

			List<ASV2Edge> tieInEdges = FindClosedLoop(startEdges[0], startEdges[1], searchCCW, allEdges);

			return GetTieInFromBoundingEdges(tieInEdges, allEdges);
		}

		/// <summary>
		/// Creates a new AutoRoofTieIn that is a member of the current AutoRoof from a list of edges that want to become a polygon.
		/// </summary>
		/// <param name="boundingEdges">Bounding edges that will be separated from the current AutoRoof</param>
		/// <param name="allEdges">An un-modified list of all edges in the original roof</param>
		/// <returns>A newly initialized AutoRoofTieIn</returns>
		private AutoRoofTieIn GetTieInFromBoundingEdges(List<ASV2Edge> boundingEdges, List<ASV2Edge> allEdges) {
			if (boundingEdges is null || allEdges is null) { return null; }

			List<ASV2Edge> internalEdges = new List<ASV2Edge>();
			List<ASV2Edge> externalEdges = new List<ASV2Edge>();
			Polygon poly = AutoRoofHelper.PolyFromEdges(boundingEdges);
			// FindClosedLoop lists its path from the last node back to the root, so the final
			// entry is the root's edge, the new TieIn half, which is recorded as the only finished
			// edge.
			List<ASV2Edge> finishedEdges = new List<ASV2Edge>() { boundingEdges[boundingEdges.Count - 1] };
			foreach (ASV2Edge edge in allEdges) {
				PointD startPt = edge.StartPoint;
				PointD endPt = edge.EndPoint;
				bool startIn = poly.IsPtInside(startPt);
				bool endIn = poly.IsPtInside(endPt);
				// Edges with both ends inside the tie-in polygon go in as internal edges, Fascia
				// edges with exactly one end inside go in as external edges, and all others are
				// left out; inside is decided by IsPtInside on the endpoints alone.
				if (startIn && endIn) {
					// Necessarily all edges with both pts in will be edges we will need
					internalEdges.Add(edge);
				} else if (startIn || endIn) {
					if (edge.LineType == RoofWireLineType.Fascia) {
						// Only need to check potential interiors because bounding lines are already closed
						externalEdges.Add(edge);
					}
				}
			}
			return new AutoRoofTieIn(this, poly, finishedEdges, internalEdges, externalEdges, new List<ASV2Edge>(), AutoRoofType.EdgeTieIn);
		}

		/// <summary>
		/// Finds a closed loop of edges that starts with startEdge and ends with endEdge, searching through the endpoints of allEdges.
		/// </summary>
		/// <param name="startEdge">Edge the search starts from</param>
		/// <param name="endEdge">Edge that closes the loop</param>
		/// <param name="searchCCW">If CCW, the search will cycle through edges in CCW order</param>
		/// <param name="allEdges">An un-modified list of every visible edge in the original roof footprint</param>
		private static List<ASV2Edge> FindClosedLoop(ASV2Edge startEdge, ASV2Edge endEdge, bool searchCCW, List<ASV2Edge> allEdges) {
			if (startEdge is null || endEdge is null || allEdges is null) { return null; }		// Incorrect input

			#region Initialize edge dictionary
			// Adjacency map from each endpoint to the edges touching it, keyed with the same
			// tolerant point comparer as Vertices.
			SortedDictionary<PointD, List<ASV2Edge>> sortedEdges = new SortedDictionary<PointD, List<ASV2Edge>>(AutoRoofPointDComparer.Instance);

			foreach (ASV2Edge e in allEdges) {
				if (!sortedEdges.ContainsKey(e.StartPoint)) { sortedEdges.Add(e.StartPoint, new List<ASV2Edge>()); }
				sortedEdges[e.StartPoint].Add(e);
				if (!sortedEdges.ContainsKey(e.EndPoint)) { sortedEdges.Add(e.EndPoint, new List<ASV2Edge>()); }
				sortedEdges[e.EndPoint].Add(e);
			}
			#endregion
			// Using the start and end edges, get the common point and the two outer points
			PointD? start0 = AutoRoofHelper.CommonPoint(startEdge, endEdge);
			if (!start0.HasValue) { return null; }
			PointD point0 = start0.Value;
			PointD? other0 = AutoRoofHelper.OtherPoint(startEdge, point0);
			PointD? other1 = AutoRoofHelper.OtherPoint(endEdge, point0);
			if (!other0.HasValue || !other1.HasValue) { return null; }
			PointD firstPt = other0.Value;
			PointD lastPt = other1.Value;

			// The search starts from a root node at the shared point carrying endEdge, with a
			// child at startEdge's far end, so the root's Point gives the parent direction for the
			// first expansion and every returned path ends with startEdge then endEdge.
			SearchNode start0Node = new SearchNode(new SearchNode(null, point0, endEdge), firstPt, startEdge);

			Stack<SearchNode> search = new Stack<SearchNode>();
			HashSet<SearchNode> passed = new HashSet<SearchNode>();
			search.Push(start0Node);
			// Depth-first: children are pushed in sorted angle order, so the last pushed, the
			// largest angle in the chosen rotation, is popped first. Each point is expanded once,
			// since SearchNode equality uses the point alone; the search ends at lastPt, the far
			// end of endEdge, or returns null when the stack empties.
			while (search.Count > 0) {
				SearchNode cur = search.Pop(); // We call this thisNode
				if (!passed.Add(cur)) { continue; } // We haven't seen this node before, the hash uses the .point as hash criteria
				if (cur.Point == lastPt) { return GetSearchNodePath(cur); } // Since we haven't seen this yet, we should be able to get here
				// We next need to test the edge from child to parent to see if we pass through the last point
				if (cur.Parent != null) {
					PointD curParPoint = cur.Parent.Point;
					PointD curPoint = cur.Point;
					LineSeg curParCurSeg = new LineSeg(curParPoint, curPoint);
					// When lastPt lies on the edge just walked, the loop is closed early: that
					// edge, first in the returned path, is replaced by one from lastPt to the
					// parent point with the same line type, so the loop ends exactly at lastPt.
					if (curParCurSeg.IsPtOnSegXY(lastPt)) {
						// Replace last vertex with point along line segment and return (note the interchanging of edges EndPoints)
						List<ASV2Edge> ret = GetSearchNodePath(cur);
						ASV2Edge toAdd = new ASV2Edge(lastPt, cur.Parent.Point, ret[0].LineType);
						ret.RemoveAt(0);
						ret.Insert(0, toAdd);
						return ret;
					}
				}
				foreach (SearchNode child in GetSearchNodeChildren(cur, searchCCW, sortedEdges)) {
					search.Push(child);
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a list of edges closed by the specified search node which is basically a linked list of SearchNodes referenced via parent
		/// </summary>
		private static List<ASV2Edge> GetSearchNodePath(SearchNode searchNode) {
			List<ASV2Edge> path = new List<ASV2Edge>();
			// Order runs from the given node back to the root, each entry being the edge that led
			// into that node.
			while (searchNode != null) {
				path.Add(searchNode.ParentToVertexEdge);
				searchNode = searchNode.Parent;
			}
			return path;
		}

		/// <summary>
		/// Returns the children of searchNode, sorted by their angle from the parent direction
		/// </summary>
		private static List<SearchNode> GetSearchNodeChildren(SearchNode searchNode, bool ccw, SortedDictionary<PointD, List<ASV2Edge>> allEdges) {
			// Expects searchNode.Parent to be set, since both the sort and the back-step check
			// read the parent's point; FindClosedLoop only expands nodes that have one. Edges are
			// sorted on a copy so the shared adjacency lists keep their order.
			List<ASV2Edge> edgeListMasterList = allEdges[searchNode.Point];
			List<ASV2Edge> edgeListMasterClone = new List<ASV2Edge>(edgeListMasterList);
			edgeListMasterClone.Sort(new SortByAngle(searchNode, ccw));
			List<SearchNode> retVal = new List<SearchNode>(edgeListMasterClone.Count - 1);
			foreach (ASV2Edge item in edgeListMasterClone) {
				PointD? otherPoint = AutoRoofHelper.OtherPoint(item, searchNode.Point);
				if (!otherPoint.HasValue) { continue; }
				PointD otherPt = otherPoint.Value;
				if (otherPt == searchNode.Parent.Point) { continue; } // Never step back to parent right away
				SearchNode nextNode = new SearchNode(searchNode, otherPt, item);
				retVal.Add(nextNode);
			}
			return retVal;
		}

		/// <summary>
		/// Equality and hash use only Point, so two paths reaching the same point count as one node
		/// in the passed set.
		/// </summary>
		private class SearchNode : IEquatable<SearchNode> {
			public readonly ASV2Edge ParentToVertexEdge;
			public readonly PointD Point;
			public readonly SearchNode Parent;
			public SearchNode(SearchNode parent, PointD point, ASV2Edge parentToVertexEdge) {
				Parent = parent;
				Point = point;
				ParentToVertexEdge = parentToVertexEdge;
			}
			#region IEquatable

			public bool Equals(SearchNode other) {
				if (other == null) { return false; }
				return Point == other.Point;
			}

			public override bool Equals(object obj) { return Equals(obj as SearchNode); }

			public override int GetHashCode() { return Point.GetHashCode(); }

			#endregion
		}

		/// <summary>
		/// Orders edges at the current node by the angle from the direction back toward the parent,
		/// measured in the rotation given by ccw; angles equal within the LT/GT tolerance compare
		/// as 0.
		/// </summary>
		private class SortByAngle : Comparer<ASV2Edge> {
			private SearchNode _searchNode;
			private bool _ccw;
			private PointD _vector;

			public SortByAngle(SearchNode searchNode, bool ccw) {
				_searchNode = searchNode;
				_ccw = ccw;
				PointD pointA = _searchNode.Parent.Point;
				PointD pointB = _searchNode.Point;
				_vector = PointD.NormalizedVectorXY(pointB, pointA);
			}

			/// <summary>
			/// Both edges touch the node's point, so CommonVertex returns it as pC and each edge's
			/// other end as o0 and o1; the angles of the directions toward o0 and o1 are compared.
			/// </summary>
			public override int Compare(ASV2Edge edge0, ASV2Edge edge1) {
				AutoRoofHelper.CommonVertex(edge0, edge1, out ASV2Vertex o0, out ASV2Vertex pC, out ASV2Vertex o1); // pC is the point in common
				PointD o0_Vec = PointD.NormalizedVectorXY(pC.Point, o0.Point);
				PointD o1_Vec = PointD.NormalizedVectorXY(pC.Point, o1.Point);

				double angle0 = _vector.AngleBetweenXY(o0_Vec, _ccw);
				double angle1 = _vector.AngleBetweenXY(o1_Vec, _ccw);
				if (angle0.LT(angle1)) {
					return -1;
				} else if (angle0.GT(angle1)) {
					return 1;
				}
				return 0;
			}
		}

		#endregion

		#region SECTION ROOFS

		/// <summary>
		/// Finds two candidate split lines at each concave outline corner and returns one roof per
		/// valid combination of split lines and section types.
		/// </summary>
		private List<AutoRoof> CreateSections() {
			Dictionary<ASV2Vertex, LineSeg[]> allSplitLines = FindSplitLines();
			return InitializeSplitRoofs(allSplitLines.Values.ToList());
		}

		/// <summary>
		/// Puts together visible concave vertex splitting lines
		/// </summary>
		private Dictionary<ASV2Vertex, LineSeg[]> FindSplitLines() {
			Dictionary<ASV2Vertex, ASV2Edge[]> concaveVertices = GetConcaveVertices();
			Dictionary<ASV2Vertex, LineSeg[]> allSplitLines = GetAllSplitLines(concaveVertices);

			return allSplitLines;
		}

		/// <summary>
		/// Puts together a dictionary of concave vertices and their respective edges
		/// </summary>
		private Dictionary<ASV2Vertex, ASV2Edge[]> GetConcaveVertices() {
			// Checks each pair of consecutive outline edges, last with first included; corners
			// that are convex or whose convexity is unknown are skipped, and each concave corner
			// maps to its two edges.
			int edgeCount = BoundingEdges.Count;
			Dictionary<ASV2Vertex, ASV2Edge[]> concaveVertices = new Dictionary<ASV2Vertex, ASV2Edge[]>(edgeCount);
			for (int i = 0; i < edgeCount; i++) {
				ASV2Edge edge0 = BoundingEdges[i];
				ASV2Edge edge1 = BoundingEdges[(i + 1) % edgeCount];
				bool? isConvex = AutoRoofHelper.IsEdgeSetConvex(edge0, edge1, BoundingPoly);
				if (!isConvex.HasValue) { continue; }
				if (isConvex.Value) { continue; }
				ASV2Vertex common = AutoRoofHelper.CommonVertex(edge0, edge1);
				concaveVertices.Add(common, new ASV2Edge[] { edge0, edge1 });
			}
			return concaveVertices;
		}

		/// <summary>
		/// Returns the 2 potential split lines of all concave vertices
		/// </summary>
		private Dictionary<ASV2Vertex, LineSeg[]> GetAllSplitLines(Dictionary<ASV2Vertex, ASV2Edge[]> concaveVertices) {
			// Each concave vertex gets two candidates, one along the line of each of its two
			// edges, ending at the nearest outline edge; a candidate is null when its ray hits
			// nothing.
			Dictionary<ASV2Vertex, LineSeg[]> allSplitLines = new Dictionary<ASV2Vertex, LineSeg[]>();
			if (concaveVertices is null) { return allSplitLines; }
			#region Setup
			foreach (KeyValuePair<ASV2Vertex, ASV2Edge[]> vertEdges in concaveVertices) {
				ASV2Vertex vertex = vertEdges.Key;
				ASV2Edge[] edges = vertEdges.Value;
				LineSeg split0 = Get1SplitLine(vertex, edges[0]);
				LineSeg split1 = Get1SplitLine(vertex, edges[1]);
				LineSeg[] splits = new LineSeg[2];
				splits[0] = split0;
				splits[1] = split1;
				allSplitLines.Add(vertex, splits);
			}
			#endregion

			return allSplitLines;
		}

		/// <summary>
		/// Gets the split line from vertex to its intersection with the closest bounding edge
		/// </summary>
		private LineSeg Get1SplitLine(ASV2Vertex vertex, ASV2Edge oppositeEdge) {
			if (vertex is null || oppositeEdge is null) { return null; }
			ASV2Edge opposite = oppositeEdge;
			PointD p = vertex.Point;
			// The ray starts at the vertex along the edge's line; negating the vector when the
			// vertex is the edge's start makes the direction independent of which end the vertex
			// is. The segment runs from the vertex to the nearest hit on BoundingEdges, or is null
			// without one.
			PointD v = opposite.LineSeg.GetVector();
			// reverse the vector if we're checking the start point of the edge
			// this gives us direction of ray
			if (opposite.StartVertex.Equals(vertex)) {
				v = -v;
			}
			PointD? intPoint = AutoRoofHelper.GetClosestEdgeIntersection(p, v, BoundingEdges, out ASV2Edge _);
			if (!intPoint.HasValue) { return null; }
			PointD intersect = intPoint.Value;
			return new LineSeg(p, intersect);
		}

		/// <summary>
		/// Returns an initialized list of AutoRoofs whose BoundingPoly properties are assigned to the given section.
		/// </summary>
		private List<AutoRoof> InitializeSplitRoofs(List<LineSeg[]> allSplitLines) {
			List<AutoRoof> roofs = new List<AutoRoof>();
			if (allSplitLines is null) { return roofs; }

			#region Create bit array and get all possible split line combinations
			// One bit per concave vertex picks which of its two candidates is used; starting from
			// all false, the do-while visits bit patterns until Increment returns the array to all
			// false, and three vertices allow at most eight distinct patterns. Patterns whose
			// lines or polygons fail validation add nothing.
			BitArray bitArray = new BitArray(allSplitLines.Count);
			List<List<Polygon>> allPossibilities = new List<List<Polygon>>();
			do {
				List<Polygon> polys = CreateSplitPolys(bitArray, allSplitLines);
				if (polys.Count != 0) { allPossibilities.Add(polys); }
				AutoRoofHelper.Increment(bitArray);
			} while (!AutoRoofHelper.IsZero(bitArray));


			#endregion
			#region Remove duplicate possibilities
			// Later duplicates are removed, and j is stepped back after each removal so the
			// element that moves into slot j is still compared.
			for (int i = 0; i < allPossibilities.Count; i++) {
				for (int j = i + 1; j < allPossibilities.Count; j++) {
					if (IsDuplicateSectionPolys(allPossibilities[i], allPossibilities[j])) {
						allPossibilities.RemoveAt(j--);
					}
				}
			}
			#endregion
			#region Create a split roof for each possibility
			foreach (List<Polygon> possibility in allPossibilities) {
				List<AutoRoof> splitRoofs = CreateSplitRoofs(possibility);
				roofs.AddRange(splitRoofs);
			}

			// All candidate roofs from every possibility share one point-to-polygon map.
			InitializePointToSectionPolys(roofs);
			#endregion

			return roofs;
		}

		/// <summary>
		/// Equal counts, and each polygon of the first list XY-equal within 0.001 to some polygon
		/// of the second.
		/// </summary>
		private bool IsDuplicateSectionPolys(List<Polygon> polys0, List<Polygon> polys1) {
			if (polys0.Count != polys1.Count) { return false; }
			foreach (Polygon p0 in polys0) {
				bool contains = false;
				foreach (Polygon p1 in polys1) {
					if (p0.EqualsXY(p1, 0.001)) {
						contains = true;
						break;
					}
				}
				if (!contains) { return false; }
			}
			return true;
		}

		private List<Polygon> CreateSplitPolys(BitArray bitArray, List<LineSeg[]> allSplitLines) {
			if (bitArray is null || allSplitLines is null) { return new List<Polygon>(); }

			List<LineSeg> splitLines = new List<LineSeg>(allSplitLines.Count);
			for (int i = 0; i < bitArray.Count; i++) {
				// A set bit picks the candidate along edges[0] of the concave vertex, a clear bit
				// the one along edges[1].
				splitLines.Add(allSplitLines[i][bitArray[i] ? 0 : 1]);
			}

			// ValidateSplitLines may remove duplicate lines from splitLines in place before the
			// list is used for splitting.
			if (!ValidateSplitLines(splitLines)) { return new List<Polygon>(); }

			// where the magic happens
			List<Polygon> ret = SplitBoundingPoly(BoundingPoly, splitLines);

			if (!ValidateSectionPolys(ret)) { return new List<Polygon>(); }

			return ret;
		}

		/// <summary>
		/// Splits the bounding poly with each split line in turn, replacing the first polygon that a split line cuts with its parts
		/// </summary>
		/// <returns>A newly initialized list of the split polygons</returns>
		private static List<Polygon> SplitBoundingPoly(Polygon boundingPoly, List<LineSeg> splitLines) {
			if (boundingPoly is null || splitLines is null) { return new List<Polygon>(); }

			List<Polygon> finalSplits = new List<Polygon>() { boundingPoly }; // Init with bounding poly, which we split as needed
			foreach (LineSeg splitLine in splitLines) {
				for (int i = 0; i < finalSplits.Count; i++) {
					Polygons tempSplits0 = new Polygons();
					Polygons tempSplits1 = new Polygons();
					// Each split line cuts only the first polygon that LineSegIntersectXY reports
					// it crossing; that polygon is removed and both returned groups of pieces are
					// appended at the end. A line that cuts nothing leaves the list as it is.
					if (finalSplits[i].LineSegIntersectXY(splitLine, tempSplits0, tempSplits1, true)) {
						finalSplits.RemoveAt(i);
						finalSplits.AddRange(tempSplits0);
						finalSplits.AddRange(tempSplits1);
						break;
					}
				}
			}
			return finalSplits;
		}

		/// <summary>
		/// Removes exact duplicates in place, stepping j and count back after each removal, and
		/// rejects the set when IntersectsXY reports true for two lines with an intersection count
		/// of 0.
		/// </summary>
		private static bool ValidateSplitLines(List<LineSeg> splitLines) {
			if (splitLines is null) { return false; }
			int count = splitLines.Count;

			for (int i = 0; i < count; i++) {
				LineSeg i_lineSeg = splitLines[i];
				for (int j = i + 1; j < count; j++) {
					LineSeg j_lineSeg = splitLines[j];
					if (i_lineSeg.Equals(j_lineSeg)) {
						splitLines.RemoveAt(j--);
						count--;
					} else if (splitLines[i].IntersectsXY(splitLines[j], out uint iIntersectCount, out bool _, out PointD _)) {
						if (iIntersectCount == 0) { return false; }
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Rejects the set when any two pieces return true from IntersectXY.
		/// </summary>
		private static bool ValidateSectionPolys(List<Polygon> polys) {
			if (polys is null) { return false; }
			int count = polys.Count;
			for (int i = 0; i < count; i++) {
				Polygon p0 = polys[i];
				for (int j = i + 1; j < count; j++) {
					Polygon p1 = polys[j];
					if (p0.IntersectXY(p1)) { return false; }
				}
			}
			return true;
		}

		/// <summary>
		/// Creates a list of AutoRoofs from a list of SectionPolys where each poly can have one of each type of slope
		/// </summary>
		private List<AutoRoof> CreateSplitRoofs(List<Polygon> sectionPolys) {
			if (sectionPolys is null) { return new List<AutoRoof>(); }
			List<AutoRoof> roofs = new List<AutoRoof>();
			// Each polygon gets one AutoRoofSectionType value, chosen by the incrementer's digit
			// for that polygon, with as many digit values as there are enum values; 2 polygons and
			// 3 types allow 9 assignments. Each assignment is built on a fresh copy of this roof
			// in SolveSections state.
			Array sectionTypeArr = Enum.GetValues(typeof(AutoRoofSectionType));
			AutoRoofIncrementer inc = new AutoRoofIncrementer(sectionPolys.Count, sectionTypeArr.Length);
			bool firstTime = false;
			do {
				AutoRoof roof = new AutoRoof(this) { State = AutoRoofState.SolveSections };
				for (int i = 0; i < inc.Length; i++) {
					AutoRoofSectionType sectionType = (AutoRoofSectionType)sectionTypeArr.GetValue(inc[i]);
					AutoRoofSection section = new AutoRoofSection(roof, sectionPolys[i], sectionType);
					roof.Sections.Add(section);
				}
				// ValidateRoofSections runs on the first assignment only; if it fails, the whole
				// polygon set yields no roofs. The flag turns true after the first pass.
				if (!firstTime && !roof.ValidateRoofSections()) { return new List<AutoRoof>(); }
				firstTime = true;
				bool allShedsValid = true;
				// An assignment is kept only if every Shed section has no previous-neighbor sides
				// and at most one subsequent-neighbor side.
				foreach (AutoRoofSection section in roof.Sections.Where(s => s.SectionType == AutoRoofSectionType.Shed)) {
					if (section.PreviousNeighborSides.Count > 0) { allShedsValid = false; break; }
					if (section.SubsequentNeighborSides.Count > 1) { allShedsValid = false; break; }
				}

				if (allShedsValid) { roofs.Add(roof); }
				inc.Increment();
			} while (!inc.IsZero());
			return roofs;
		}

		/// <summary>
		/// Requires the neighbor links to agree both ways: every non-null subsequent neighbor of a
		/// section must list that section among its previous neighbors.
		/// </summary>
		private bool ValidateRoofSections() {
			foreach (AutoRoofSection section in Sections) {
				List<AutoRoofSection> subsequentNeighbors = section.GetSubsequentNeighbors();
				foreach (AutoRoofSection neighbor in subsequentNeighbors) {
					if (neighbor == null) { continue; }
					if (!neighbor.GetPreviousNeighbors().Any(s => s.Equals(section))) { return false; }
				}
			}
			return true;
		}

		/// <summary>
		/// Initializes the properties on the AutoRoof objects passed to this function.
		/// The PointToSectionPolys dictionary allows us to find all the polygons in every other roof at every vertex.
		/// </summary>
		private void InitializePointToSectionPolys(List<AutoRoof> roofs) {
			if (roofs is null) { return; }

			#region Find every polygon and every vertex they touch in every roof
			// For each vertex of each section polygon, across all candidate roofs, keeps a list of
			// polygons. A new polygon is skipped when IsBoundingBoxInsideBoundingBox(existing,
			// new) holds for a listed one; otherwise listed polygons with
			// IsBoundingBoxInsideBoundingBox(new, existing) are removed and the new one is added.
			SortedDictionary<PointD, List<Polygon>> pointToSectionPolys = new SortedDictionary<PointD, List<Polygon>>(AutoRoofPointDComparer.Instance);
			foreach (AutoRoof roof in roofs) {
				foreach (AutoRoofSection roofSection in roof.Sections) {
					Polygon currentPoly = roofSection.BoundingPoly;
					foreach (PointD p in currentPoly) {
						if (!pointToSectionPolys.ContainsKey(p)) {
							pointToSectionPolys.Add(p, new List<Polygon>());
						}
						List<Polygon> pointToSectionPoly = pointToSectionPolys[p];
						// Make sure there's not a section already in with a bounding box that is inside this one.
						if (!pointToSectionPoly.Any(poly => AutoRoofHelper.IsBoundingBoxInsideBoundingBox(poly, currentPoly))) {
							// Remove possible lesser subset
							pointToSectionPoly.RemoveAll(poly => AutoRoofHelper.IsBoundingBoxInsideBoundingBox(currentPoly, poly));
							pointToSectionPoly.Add(currentPoly);
						}
					}
				}
			}
			#endregion

			#region Apply to all roofs
			// The same dictionary object is assigned to every roof, so a change made through one
			// roof is seen by all.
			foreach (AutoRoof roof in roofs) {
				roof.PointToSectionPolys = pointToSectionPolys;
			}
			#endregion
		}

		#endregion

		#endregion

		#region SOLVE SECTIONS

		/// <summary>
		/// Repeats Solve on every section until a full pass changes nothing; a null from any
		/// section rejects the roof with an empty list. If sections remain unsolved,
		/// SeparateSections splits mutually linked pairs and the passes start again. On success the
		/// roof moves to SolveChildren.
		/// </summary>
		private List<AutoRoof> SolveSections() {
			bool checkedAllSections = false;
			while (!checkedAllSections) {
				bool checkSolved = true;
				while (checkSolved) {
					checkSolved = false;
					foreach (AutoRoofSection section in Sections) {
						bool? checkChange = section.Solve();
						if (!checkChange.HasValue) { return new List<AutoRoof>(); }
						if (checkChange == true) { checkSolved = true; }
					}
				} // Some neighbor or interior edges may have changed
				checkedAllSections = Sections.All(section => section.IsSolved());
				if (!checkedAllSections) { SeparateSections(); }
			}
			State = AutoRoofState.SolveChildren;
			return new List<AutoRoof>() { this };
		}

		/// <summary>
		/// Takes the not isSolved sections of this roof and separates sections along edges that already have sections on either side of them.
		/// </summary>
		private void SeparateSections() {
			List<ASV2Edge> separations = new List<ASV2Edge>();
			for (int i = 0; i < Sections.Count; i++) {
				AutoRoofSection section = Sections[i];
				if (section.IsSolved()) { continue; }
				List<ASV2Edge> edges;
				// A pair is separated when the section's previous neighbor also lists the section
				// as its own previous neighbor; the shared edge comes from the neighbor's parallel
				// edge list at the same index. Both sections are replaced in place by copies made
				// with that edge, and the edge joins InteriorEdges.
				foreach (AutoRoofSection prevNeighbor in section.GetPreviousNeighbors(out edges)) {
					List<ASV2Edge> neighborEdges;
					List<AutoRoofSection> neighborSections = prevNeighbor.GetPreviousNeighbors(out neighborEdges);
					for (int j = 0; j < neighborSections.Count; j++) {
						AutoRoofSection neighborOfNeighbor = neighborSections[j];
						ASV2Edge interiorEdge = neighborEdges[j];
						if (!separations.Contains(interiorEdge) && neighborOfNeighbor.Equals(section)) {
							AutoRoofSection cloneA = new AutoRoofSection(section, interiorEdge);
							AutoRoofSection cloneB = new AutoRoofSection(prevNeighbor, interiorEdge);
							int sectionInd = Sections.IndexOf(section);
							Sections.RemoveAt(sectionInd);
							Sections.Insert(sectionInd, cloneA);
							int prevNeighborInd = Sections.IndexOf(prevNeighbor);
							Sections.RemoveAt(prevNeighborInd);
							Sections.Insert(prevNeighborInd, cloneB);
							// Add edge to interiors, for tieInRoof searches
							InteriorEdges.Add(interiorEdge);
							// Remember what has already been separated, if the neighbor's links to section come up again, they won't be separated
							separations.Add(interiorEdge);
						}
					}
				}
			}
		}

		#endregion

		#region SOLVE CHILDREN

		/// <summary>
		/// With no children the roof goes straight to Cleanup. Otherwise each child is driven
		/// through Solve until its results reach Complete; results back in SeparateVisors are
		/// dropped and all others are queued again.
		/// </summary>
		private List<AutoRoof> SolveChildren() {
			if (Children.Count == 0) {
				State = AutoRoofState.Cleanup;
				return new List<AutoRoof>() { this };
			}
			Queue<AutoRoof> queue = new Queue<AutoRoof>();
			foreach (List<AutoRoof> list in Children) {
				foreach (AutoRoof child in list) { queue.Enqueue(child); }
			}
			List<AutoRoof> completedRoofs = new List<AutoRoof>();

			while (queue.Count > 0) {
				AutoRoof current = queue.Dequeue();
				List<AutoRoof> currentRoofs = current.Solve();
				foreach (AutoRoof roof in currentRoofs) {
					switch (roof.State) {
						case AutoRoofState.SeparateVisors:
							break;
						case AutoRoofState.Complete:
							completedRoofs.Add(roof);
							break;
						default:
							queue.Enqueue(roof);
							break;
					}
				}
			}
			// One clone of this roof is returned per completed child roof, with the child that
			// equals it (same outline within 0.001) swapped for the completed version; the other
			// children in that clone keep their unsolved copies. No completed children means an
			// empty list.
			List<AutoRoof> returnRoofs = new List<AutoRoof>();
			foreach (AutoRoof cRoof in completedRoofs) {
				AutoRoof clone = new AutoRoof(this) { State = AutoRoofState.Cleanup };
				foreach (List<AutoRoof> list in clone.Children) {
					for (int i = 0; i < list.Count; i++) {
						if (list[i].Equals(cRoof)) { list[i] = cRoof; }
					}
				}
				returnRoofs.Add(clone);
			}

			return returnRoofs;
		}

		#endregion

		#region CLEANUP

		private List<AutoRoof> CleanupRoof() {
			// Edges becomes the merged and split edge set; BoundingEdges and InteriorEdges are
			// left as they were, so Edges no longer equals their concatenation.
			Edges = CleanupEdges();
			// The dangling-vertex check runs only for a roof without a parent; child roofs keep
			// their old Vertices.
			if (Parent == null) {
				// Valleys can denote empty space between polys, which matters at the topmost level
				SortedDictionary<PointD, ASV2Vertex> vertices = InitializeVertices();
				// At the top level, any vertex with at most one edge means a dangling line.
				// Vertices is then emptied and the roof is dropped.
				bool hasDanglingVertex = vertices.Values.Any(vertex => vertex.Edges.Count <= 1);
				Vertices = hasDanglingVertex ? new SortedDictionary<PointD, ASV2Vertex>() : vertices;
				if (hasDanglingVertex) { return new List<AutoRoof>(); }
			}
			State = AutoRoofState.MergeChildren;
			return new List<AutoRoof>() { this };
		}

		/// <summary>
		/// Merges section results into one edge list, splits edges where another edge ends on them,
		/// then replaces each edge that has a vertex attached with a new ASV2Edge built from it.
		/// </summary>
		private List<ASV2Edge> CleanupEdges() {
			List<ASV2Edge> edges = GetMergedEdges();
			BreakEdges(edges);
			// Reinitialize the edges because breaking edges could add edges to vertices
			for (int i = 0; i < edges.Count; i++) {
				if (edges[i].StartVertex != null || edges[i].EndVertex != null) {
					edges[i] = new ASV2Edge(edges[i]);
				}
			}
			return edges;
		}

		private List<ASV2Edge> GetMergedEdges() {
			// Starts from the Fascia outline edges only, so TieIn and other typed outline sides
			// are left out, plus all interior edges.
			List<ASV2Edge> edges = new List<ASV2Edge>(BoundingEdges.Where(e => e.LineType == RoofWireLineType.Fascia));
			edges.AddRange(InteriorEdges);

			#region Merge shed sections, when cut out by another roof on both sides

			// A section with exactly two subsequent-neighbor side lists whose first edges share a
			// slope, and with one unfinished edge, has that edge grown by Combine with each
			// finished edge of its subsequent neighbors, in list order. The grown edge is added,
			// and each piece absorbed is remembered so it is not added again below.
			List<ASV2Edge> shedMergeFirstEdges = new List<ASV2Edge>();
			foreach (AutoRoofSection section in Sections) {
				List<List<ASV2Edge>> subEdgeLists = section.SubsequentNeighborSides;
				if (subEdgeLists.Count == 2) {
					List<ASV2Edge> sub0 = subEdgeLists[0];
					List<ASV2Edge> sub1 = subEdgeLists[1];
					ASV2Slope slope0 = sub0[0].Slope;
					ASV2Slope slope1 = sub1[0].Slope;
					if (slope0.Equals(slope1) && section.UnfinishedEdges.Count == 1) {
						// All cut-out line edges of the subsequent neighbors that will become a continuous line
						List<ASV2Edge> finVisible = new List<ASV2Edge>();
						foreach (AutoRoofSection sub in section.GetSubsequentNeighbors()) {
							finVisible.AddRange(sub.FinishedEdges);
						}
						ASV2Edge shed = section.UnfinishedEdges[0];
						foreach (ASV2Edge visEdge in finVisible) {
							ASV2Edge newShed = shed.Combine(visEdge);
							if (newShed != null) {
								shedMergeFirstEdges.Add(visEdge);
								shed = newShed;
							}
						}
						edges.Add(shed);
					}
				}
			}
			#endregion

			foreach (AutoRoofSection section in Sections) {
				foreach (ASV2Edge eFin in section.FinishedEdges) {
					int matchInd = edges.IndexOf(eFin);
					// Finished edges not yet present are appended unless absorbed into a shed; for
					// Bay roofs an edge already present takes the finished edge's line type, such
					// as Valley.
					if (matchInd == -1 && !shedMergeFirstEdges.Contains(eFin)) {
						edges.Add(eFin);
					} else if (matchInd != -1 && Type == AutoRoofType.Bay) {
						// Update bounding edges if they've changed to valley types
						edges[matchInd].LineType = eFin.LineType;
					}
				}
			}
			return edges;
		}

		/// <summary>
		/// Splits any edge that another edge's endpoint touches away from its ends, within 0.001.
		/// For edges (0,0)-(10,0) and (5,0)-(5,5), the second's start lies on the first, which
		/// becomes (0,0)-(5,0) and (5,0)-(10,0). Both loops read Count on each step, so new halves
		/// are themselves tested.
		/// </summary>
		private void BreakEdges(List<ASV2Edge> edges) {
			for (int i = 0; i < edges.Count; i++) {
				PointD startPt = edges[i].StartPoint;
				PointD endPt = edges[i].EndPoint;
				for (int j = 0; j < edges.Count; j++) {
					if (i != j) {
						LineSeg iSeg = edges[j].LineSeg;
						bool ptInMidOfEdge = false;
						PointD common = PointD.Origin;
						// The start point is tested before the end point, and an edge is split at
						// most once per pairing; the EQ0_1 test on the placement keeps points at
						// the edge's own ends from splitting it.
						if (iSeg.IsPtOnSegXY(startPt, 0.001, out double startPlacement) && !startPlacement.EQ0_1()) {
							ptInMidOfEdge = true;
							common = startPt;
						} else if (iSeg.IsPtOnSegXY(endPt, 0.001, out double endPlacement) && !endPlacement.EQ0_1()) {
							ptInMidOfEdge = true;
							common = endPt;
						}
						if (ptInMidOfEdge) {
							BreakEdge(edges[j], common, out ASV2Edge eOne, out ASV2Edge eTwo);
							ReplaceEdgeVertices(edges[j], eOne, eTwo);
							// Since we break the edge into two parts, we ditch the original, potentially already added in an earlier run, and let the unbroken edges be broken by i
							edges[j] = eOne;
							edges.Insert(j + 1, eTwo);
							// The second half, now at j + 1, is skipped for this i.
							j++; // Don't want to test inner of new findings as they are already unbroken
						}
					}
				}
			}
		}

		/// <summary>
		/// Both halves keep the original line type and run in the original direction.
		/// </summary>
		private void BreakEdge(ASV2Edge edge, PointD dividePoint, out ASV2Edge one, out ASV2Edge two) {
			one = new ASV2Edge(edge.StartPoint, dividePoint, edge.LineType);
			two = new ASV2Edge(dividePoint, edge.EndPoint, edge.LineType);
		}

		/// <summary>
		/// Moves the original edge's entry at each end vertex to the half touching that end; the
		/// new middle point is not registered with any vertex here.
		/// </summary>
		private void ReplaceEdgeVertices(ASV2Edge toRemove, ASV2Edge toAddStart, ASV2Edge toAddEnd) {
			ASV2Vertex startVertex = toRemove.StartVertex;
			if (startVertex != null) {
				startVertex.Remove(toRemove);
				startVertex.Add(toAddStart);
			}
			ASV2Vertex endVertex = toRemove.EndVertex;
			if (endVertex != null) {
				endVertex.Remove(toRemove);
				endVertex.Add(toAddEnd);
			}
		}

		#endregion

		#region MERGE CHILDREN

		/// <summary>
		/// Folds children back into this roof's edges. A Visor child contributes its edges lying
		/// outside this roof's outline. Any other child replaces this roof's edges with their parts
		/// outside the child's outline, then adds all of the child's edges. A failed check returns
		/// an empty list and drops the candidate.
		/// </summary>
		private List<AutoRoof> MergeChildren() {
			#region State setup for end merge
			if (Children.Count == 0) {
				State = AutoRoofState.Complete;
				return new List<AutoRoof>() { this };
			}
			#endregion

			foreach (List<AutoRoof> list in Children) {
				foreach (AutoRoof child in list) {
					if (child.Type == AutoRoofType.Visor) {
						List<ASV2Edge> setDifference = MergeChildren_Difference(child, this, false);
						Edges.AddRange(setDifference); continue;
					}
					bool allowRidgeIntersect = true;
					// A bay with one section and one unfinished edge must have that edge overlap
					// one of this roof's edges within 0.001, or the candidate is dropped; for such
					// bays the ridge-crossing check is turned off.
					if (child.Type == AutoRoofType.Bay) {
						if (child.Sections.Count == 1 && child.Sections[0].UnfinishedEdges.Count == 1) {
							List<LineSeg> child0 = new List<LineSeg>() { child.Sections[0].UnfinishedEdges[0].LineSeg };
							List<LineSeg> edges = Edges.Select(e => e.LineSeg).ToList();
							List<LineSeg> over = new List<LineSeg>();
							LineSeg.GetOverlappingSegments(child0, edges, over, 0.001);
							if (over.Count == 0) { return new List<AutoRoof>(); }
							allowRidgeIntersect = false;
						}
					}

					// Null means a Ridge of this roof crossed one of the child's outline edges
					// that is neither Fascia nor TieIn.
					List<ASV2Edge> finalEdges = MergeChildren_Difference(this, child, allowRidgeIntersect);
					if (finalEdges == null) { return new List<AutoRoof>(); }
					Edges = finalEdges;
					Edges.AddRange(child.Edges);
				}
			}
			// Reform bounding edges from newly added interior edges
			BreakEdges(Edges);
			// Reinitialize the edges because breaking edges could add edges to vertices
			for (int i = 0; i < Edges.Count; i++) {
				if (Edges[i].StartVertex != null || Edges[i].EndVertex != null) {
					Edges[i] = new ASV2Edge(Edges[i]);
				}
			}
			// Same top-level dangling-vertex check as CleanupRoof, now over the merged edges.
			if (Parent == null) {
				// Valleys can denote empty space between polys, which matters at the topmost level
				SortedDictionary<PointD, ASV2Vertex> vertices = InitializeVertices();
				bool hasDanglingVertex = vertices.Values.Any(vertex => vertex.Edges.Count <= 1);
				Vertices = hasDanglingVertex ? new SortedDictionary<PointD, ASV2Vertex>() : vertices;
				if (hasDanglingVertex) { return new List<AutoRoof>(); }
			}

			State = AutoRoofState.Complete;
			return new List<AutoRoof>() { this };
		}

		/// <summary>
		/// Returns minuend's edges with the parts inside subtrahend's outline removed, each kept
		/// part carrying its edge's line type; an edge with no part inside is kept as it is. With
		/// failOnRidge set, a Ridge edge partly inside that crosses any subtrahend outline edge
		/// other than Fascia or TieIn returns null.
		/// </summary>
		private static List<ASV2Edge> MergeChildren_Difference(AutoRoof minuend, AutoRoof subtrahend, bool failOnRidge) {
			List<ASV2Edge> diff = new List<ASV2Edge>();
			Polygon subPoly = subtrahend.BoundingPoly;
			foreach (ASV2Edge minuendEdge in minuend.Edges) {
				bool isLineSegInPoly = MergeChildren_IsLineSegInPoly(subPoly, minuendEdge.LineSeg, out List<LineSeg> separatedLineSegs, out List<bool> separatedIsLineSegInPoly);
				if (!isLineSegInPoly) {
					diff.Add(minuendEdge);
				} else {
					// This needs to be done to avoid blocking off the top and bottom of the polygon, doesn't necessarily need testing each edge
					if (failOnRidge && minuendEdge.LineType == RoofWireLineType.Ridge) {
						foreach (ASV2Edge be in subtrahend.BoundingEdges.Where(be => be.LineType != RoofWireLineType.Fascia && be.LineType != RoofWireLineType.TieIn)) {
							if (be.LineSeg.IntersectsXY(minuendEdge.LineSeg)) { return null; }
						}
					}
					// Keeps the pieces whose midpoint tested outside.
					for (int i = 0; i < separatedLineSegs.Count; i++) {
						if (!separatedIsLineSegInPoly[i]) {
							ASV2Edge outsideEdge = new ASV2Edge(separatedLineSegs[i], minuendEdge.LineType);
							diff.Add(outsideEdge);
						}
					}
				}
			}
			return diff;
		}

		/// <summary>
		/// Returns whether or not at least some of lineSeg is inside poly
		/// </summary>
		public static bool MergeChildren_IsLineSegInPoly(Polygon poly, LineSeg lineSeg, out List<LineSeg> separatedLineSegs, out List<bool> isLineSegInPoly) {
			bool split = false;
			PointD startPt0 = lineSeg.P0;
			PointD endPt1 = lineSeg.P1;
			// Both ends inside counts as fully inside, as one piece, without testing the sides.
			if (poly.IsPtInside(startPt0) && poly.IsPtInside(endPt1)) {
				separatedLineSegs = new List<LineSeg>() { lineSeg };
				isLineSegInPoly = new List<bool> { true };
				return true;
			}

			List<PointD> intersectionPts = new List<PointD>();
			foreach (LineSeg polySeg in poly.GetSides()) {
				if (polySeg.IntersectsXY(lineSeg, out _, out bool _, out PointD intersection, 0.001)) {
					split = true;
					intersectionPts.Add(intersection);
				}
			}
			// Split points are the segment's ends plus every side crossing within 0.001, sorted
			// with AutoRoofPointDComparer; exact duplicates are removed, stepping i back so a run
			// of equal points collapses to one.
			intersectionPts.Insert(0, startPt0);
			intersectionPts.Add(endPt1);
			intersectionPts.Sort(AutoRoofPointDComparer.Instance);
			for (int i = 0; i < intersectionPts.Count - 1; i++) {
				int ip1 = i + 1;
				if (intersectionPts[i] == intersectionPts[ip1]) { intersectionPts.RemoveAt(ip1); i--; }
			}
			PointD[] separatedPts = intersectionPts.ToArray();
			separatedLineSegs = new List<LineSeg>(intersectionPts.Count - 1);
			isLineSegInPoly = new List<bool>(intersectionPts.Count - 1);
			// Consecutive points form pieces, each marked inside when its midpoint is inside. For
			// (0,5)-(20,5) against the square from 5 to 15, sorted along the line, the pieces are
			// 0-5, 5-15 and 15-20, with only the middle one inside. The result is false when no
			// side was crossed, though the pieces are still listed.
			for (int i = 0; i < intersectionPts.Count - 1; i++) {
				LineSeg toAdd = new LineSeg(separatedPts[i], separatedPts[i + 1]);
				PointD mid = toAdd.GetMidPoint();
				bool isMidPtInPoly = poly.IsPtInside(mid);
				separatedLineSegs.Add(toAdd);
				isLineSegInPoly.Add(isMidPtInPoly);
			}

			return split;
		}

		#endregion

		#region IEquatable

		/// <summary>
		/// Equality by outline only: roofs with different edges, sections or children compare equal
		/// when their bounding polygons match in XY within 0.001.
		/// </summary>
		public bool Equals(AutoRoof roof) {
			if (roof is null) { return false; }
			return this.BoundingPoly.EqualsXY(roof.BoundingPoly, 0.001);
		}


		public override bool Equals(object obj) {
			return Equals(obj as AutoRoof);
		}

		/// <summary>
		/// A constant hash keeps roofs that Equals treats as equal hashing alike, whatever small
		/// coordinate differences the tolerance allows; every roof falls into one bucket of a
		/// hashed collection.
		/// </summary>
		public override int GetHashCode() {
			return 0;
		}

		#endregion
	}
}
