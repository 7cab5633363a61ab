/*
 * Builds an adjacency graph over a level's exterior surfaces and drives it toward unfolded pages
 * and a summary. Each surface becomes a Node whose 2D segment and 3D polygons are compared
 * pairwise. Collinear segments at close heights are linked as stacks. Touching endpoints become
 * end-to-end edges, and an endpoint lying on another segment becomes a T edge, each carrying rigid
 * XY transforms between the two surfaces. Chains of single neighbours are flagged as dead ends,
 * then a time- and count-limited depth-first search collects simple cycles. DoAll runs these steps
 * in a fixed order, and the Nodes list with its per-node Visited, Flag and stack links is state
 * shared between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi {
	public partial class GraphExteriorSurface {
		
		public Level LevelSource;
		public List<ExteriorSurface> Surfaces;					// inputs
		public List<Node> Nodes;
		public Cycles CyclesData;
		public StructureGroups StructureGroupsData;
		public List<List<UnfoldElement>> Unfolds;				// can rearranged
		public List<UnfoldElementPage> Pages;					// combining from Unfolds
		public PISummaryInfo PISummary;

		/// <summary>
		/// XY distance tolerances: EQUAL_EPS_STACK for stacking and minimum segment length,
		/// EQUAL_EPS_STACK_V for vertical gaps between heights and edge vertical distance,
		/// EQUAL_EPS_EDGE for joining endpoints and T contacts.
		/// </summary>
		private const double EQUAL_EPS_STACK = 63.5;
		private const double EQUAL_EPS_STACK_V = 63.5;
		private const double EQUAL_EPS_EDGE = 63.5;

		/// <summary>
		/// Null input becomes an empty list, so every later pass simply finds no nodes.
		/// </summary>
		public GraphExteriorSurface(Level level, List<ExteriorSurface> input) {
			LevelSource = level;
			Surfaces = input ?? new List<ExteriorSurface>();
		}
		/// <summary>
		/// Runs the whole pipeline at construction only when doAll is true; otherwise the caller
		/// must invoke DoAll or the individual steps itself.
		/// </summary>
		public GraphExteriorSurface(Level level, List<ExteriorSurface> input, IHost host, bool doAll) {
			LevelSource = level;
			Surfaces = input ?? new List<ExteriorSurface>();
			if (doAll) {
				this.DoAll(host);
			}
		}
		/// <summary>
		/// Shares the front half of DoAll but skips the dead-end containment pass, and fills
		/// Unfolds and Pages through the unfolding and paging calls before the summary.
		/// </summary>
		public void DoAll_v7(IHost host) {

			Nodes = GetNodesFromSurfaces(Surfaces);
			PopulateEdgeDataStuffOfNodes();

			CyclesData = VisitForCycles2Pass();
			SideAssign();

			var gp2 = new GraphParams();
			Unfolds = GetAllUnfolding_v7(gp2);
			Pages = this.GetAllPages(gp2);
			PISummary = GetSummary(LevelSource, host, Pages, Surfaces, gp2);

		}
		/// <summary>
		/// Stops after cycle detection, leaving side assignment, unfolding, pages and summary
		/// unset.
		/// </summary>
		public void WorkUpToCycles() {//super special debug thing for shop
			Nodes = GetNodesFromSurfaces(Surfaces);
			PopulateEdgeDataStuffOfNodes();
			var gp2 = new GraphParams() {
				MaxElapsedMS = 3000,
			};
			CyclesData = VisitForCycles2Pass();
		}
		/// <summary>
		/// Order matters: nodes must exist before edges, edges and dead-end flags before the cycle
		/// search, and cycles before side assignment and the inside-cycle lookup. The lookup
		/// returns immediately if both cycle passes aborted.
		/// </summary>
		public void DoAll(IHost host) {
			Nodes = GetNodesFromSurfaces(Surfaces);
			PopulateEdgeDataStuffOfNodes();

			CyclesData = VisitForCycles2Pass();

			SideAssign();
			PopulateInsideCycleIfDeadEndAndContainedIn();

			var gp2 = new GraphParams();

			GetPageBreaks(gp2);
			PISummary = GetSummary(LevelSource, host, Pages, Surfaces, gp2);
			
		}


		/// <summary>
		/// Each node's Index equals its position in the input and in Nodes; VisitForCycles relies
		/// on this when it marks Nodes[index] visited.
		/// </summary>
		public List<Node> GetNodesFromSurfaces(List<ExteriorSurface> input) {
			var result = new List<Node>();
			for (int i = 0; i < input.Count; i++) {//a few things set based on 2d/3d squishyness
				result.Add(new Node(input[i], i, this));
			}
			return result;
		}

		/// <summary>
		/// Stacking runs before edge finding because FindEdges skips any pair where either node
		/// already has a StackParent. Stack heights need the StackChildren just filled, and
		/// dead-end flags need the finished neighbour lists.
		/// </summary>
		public void PopulateEdgeDataStuffOfNodes() {
			SetCameraNormalOnNodes();

			this.FindStacked();
			PopulateStackHeights();
			this.FindEdges();
			this.SetDeadEndFlags();
		}

		
		/// <summary>
		/// A null candidate transform counts as a collision, so callers treat it as unusable;
		/// otherwise the flop is composed with the candidate and applied to other before the
		/// overlap test.
		/// </summary>
		private static bool CheckForCollisionAfterTransform(List<Polygon> testpolys, List<Polygon> other, Mat4 flop, Mat4 t, GraphParams gp) {
			if (t == null) return true;
			var step = flop * t;//flop & test transform on new other
			return CheckForCollisionAfterTransform(testpolys, other, step, gp);
		}
		private static bool CheckForCollisionAfterTransform(List<Polygon> testpolys, List<Polygon> other, Mat4 t, GraphParams gp) {
			var newOther = GetNewListTransformed(other, t);
			return CheckForCollisionAfterTransform(testpolys, newOther, gp);
		}
		/// <summary>
		/// Collision means the summed XY area of all pairwise intersection pieces exceeds
		/// gp.OverlapAreaEps, so overlaps at or under that area pass.
		/// </summary>
		private static bool CheckForCollisionAfterTransform(IEnumerable<Polygon> testpolys, IEnumerable<Polygon> other, GraphParams gp) {
			var intersect = GetIntersectionPieces(testpolys, other);
			var intersectArea = (from p in intersect select p.Area()).Sum();
			return intersectArea > gp.OverlapAreaEps;
		}


		/// <summary>
		/// Intersects every polygon of one list with every polygon of the other, so the work grows
		/// with the product of the counts; a null list gives no pieces.
		/// </summary>
		private static Polygons GetIntersectionPieces(IEnumerable<Polygon> testpolys, IEnumerable<Polygon> other) {
			var result = new Polygons();
			if (testpolys == null || other == null) return result;
			var eps = 1e-3;
			foreach (var A in testpolys) {
				foreach (var B in other) {
					var intersectPieces = PolygonsEpsilon.IntersectAllPolysXY(A, B, eps);
					result.AddRange(intersectPieces);
				}
			}
			return result;
		}
		/// <summary>
		/// Transforms copies and leaves the input polygons untouched; a null list yields an empty
		/// result.
		/// </summary>
		public static Polygons GetNewListTransformed(List<Polygon> list, Mat4 t) {
			var result = new Polygons();
			if (list == null) return result;
			foreach (var p in list) {
				var p2 = new Polygon(p);
				p2.Transform(t);
				result.Add(p2);
			}
			return result;
		}

		/// <summary>
		/// Reports a problem when the lists differ in length or any pair at the same position
		/// differs; two empty or null lists agree.
		/// </summary>
		private static bool IsThereAProblemWithTransformResults(List<Polygon> a, List<Polygon> b, bool bIs2d) {
			var cA = a == null ? 0 : a.Count;
			var cB = b == null ? 0 : b.Count;
			if (cA != cB) return true;
			if (cA == 0) return false;
			for (int i = 0; i < cA; i++) {
				var pA = a[i];
				var pB = b[i];
				if (IsThereAProblemWithTransformResults(pA, pB, bIs2d)) return true;
			}
			return false;
		}
		/// <summary>
		/// Both areas must be positive, and B's area must match A's to a relative 1e-8; for 2D
		/// geometry B's XY area must match as well. Example: areaA 100 and areaB 100.0000001 give
		/// 1e-9, which is accepted.
		/// </summary>
		private static bool IsThereAProblemWithTransformResults(Polygon a, Polygon b, bool bIs2d) {
			var cA = a == null ? 0 : a.Count;
			var cB = b == null ? 0 : b.Count;
			if (cA != cB) return true;
			if (cA == 0) return false;

			var areaA = a.Area();
			var areaB = b.Area();
			if (areaA <= 0 || areaB <= 0) return true;
			var normalArea = SktMathExt.EQ0((areaB - areaA) / areaA, 1e-8);
			if (!normalArea) return true;
			if (bIs2d) {
				var normalAreaXY = SktMathExt.EQ0((b.AreaXY() - areaA) / areaA, 1e-8);
				if (!normalAreaXY) return true;
			}
			return false;
		}

		void ResetFlagInNodes() {
			foreach (var n in Nodes) {
				n.Flag = false;
			}
		}
		void ResetVisitedFlags() {
			foreach (var n in Nodes) {
				n.Visited = false;
			}
		}

		public const double identityEps = 1e-6;

		/// <summary>
		/// Tests whether the product a*b is close enough to the identity by the metric below.
		/// </summary>
		static bool AreInverses(Mat4 a, Mat4 b) {
			var prod = a * b;
			return IsIdentity(prod);
		}

		static bool IsIdentity(Mat4 a) {
			return GetIdentityMetric(a) <= identityEps;
		}

		/// <summary>
		/// Sums the distances of the first three 3x4 columns from fixedX, fixedY and fixedZ, plus
		/// the length of the translation column. A null matrix scores 0 and so counts as identity.
		/// </summary>
		static double GetIdentityMetric(Mat4 a) {
			if (a == null) return 0;
			PointD c0, c1, c2, c3;
			a.Get3x4Col(out c0, out c1, out c2, out c3);
			var m1 = (c0 - fixedX).Magnitude;
			var m2 = (c1 - fixedY).Magnitude;
			var m3 = (c2 - fixedZ).Magnitude;
			var m4 = c3.Magnitude;
			return m1 + m2 + m3 + m4;
		}


		/// <summary>
		/// Wraps negatives into 0..mod-1, e.g. Mod(-1, 4): -1 % 4 is -1, plus 4 gives 3.
		/// </summary>
		public static int Mod(int value, int mod) {
			var result = value % mod;
			return result >= 0 ? result : result + mod;
		}

		/// <summary>
		/// For each node, sums signed overlap scores from every other node's segment, and the sign
		/// picks which perpendicular becomes CameraNormal. A total of exactly zero, a missing
		/// segment, or one shorter than 1 leaves CameraNormal as it was.
		/// </summary>
		public void SetCameraNormalOnNodes() {//tells which way to unfold lines
			var gp = new GraphParams();
			for (int xi = 0; xi < Nodes.Count; xi++) {
				var x = Nodes[xi];
				var n = x.Geometry2d;
				if (n == null) continue;
				if (n.GetLength() < 1) continue;//for some reason some have zero length
				var score = 0.0;
				for (int yi = 0; yi < Nodes.Count; yi++) {
					if (xi == yi) continue;
					score += GetScore(n, Nodes[yi].Geometry2d, gp);
				}
				var v = n.GetVectorXY();
				var vp = v.RotateXY90();
				//lines are in local CCW coordinates, cameranormal is ... for a line in outer coords to exert a force upwards it is outside the cycle
				//outside is to the left, (if line goes to the left otherwise to the right)
				//since this is in node y is vertical, and we need to get around x which is horizontal shifted up by ninety to get our unit vector to cross with
				//if right is left then left is right, outer right is -...
				if (score < 0) {
					x.CameraNormal = -vp;
				} else if (score > 0) {
					x.CameraNormal = vp;
				}
			}
		}
		/// <summary>
		/// Projects test's endpoints onto current as parameters, and a segment lying wholly beyond
		/// one end contributes nothing. The clamped parameter span is weighted by side: both
		/// endpoints with positive XY cross give -1 per unit span, both negative give +1, and
		/// straddling gives 0.
		/// </summary>
		private double GetScore(LineSeg current, LineSeg test, GraphParams gp) {
			if (test == null) return 0;

			var v0 = current.P0;
			var v1 = current.P1;


			var v2 = test.P0;
			var v3 = test.P1;


			var s2 = current.SnapT(v2);
			var s3 = current.SnapT(v3);

			if (s2 >= 1 && s3 >= 1 || s2 <= 0 && s3 <= 0) return 0;

			s2 = Math.Min(s2, 1);
			s3 = Math.Min(s3, 1);
			s2 = Math.Max(s2, 0);
			s3 = Math.Max(s3, 0);

			// Example: parameters 0.2 and 1.4 clamp to 0.2 and 1, so len is 0.8; with both
			// endpoints on the positive side the result is -0.8.
			var len = Math.Abs(s3 - s2);

			var March = v1 - v0;
			var v0v2 = v2 - v0;
			var v0v3 = v3 - v0;
			var cross2 = PointD.CrossProductXY(March, v0v2);
			var cross3 = PointD.CrossProductXY(March, v0v3);
			var score = -(Math.Sign(cross2) + Math.Sign(cross3)) * 0.5;
			return len * score;
		}
		/// <summary>
		/// Tests each unordered pair once; StackCount records how many parent-child links were
		/// made.
		/// </summary>
		private void FindStacked() {
			var gp = new GraphParams();//using 'normal' parameters, not endpoint parameters as this is such a singular event
			var count = 0;
			for (int i = 0; i < Nodes.Count; i++) {
				for (int ii = i + 1; ii < Nodes.Count; ii++) {
					count += FindStacked(Nodes[i], Nodes[ii], gp);
				}
			}
			StackCount = count;
			PopulateStackDisowned();
		}
		/// <summary>
		/// A later pair can overwrite a node's StackParent while the earlier parent still lists it
		/// in StackChildren, so the two sides of a link may disagree. This pass counts children
		/// whose parent does not list them, and listed children that point elsewhere or nowhere.
		/// </summary>
		private void PopulateStackDisowned() {
			var deadParents = 0;
			var missingParent = 0;
			foreach (var x in Nodes) {
				if (x.StackParent != null) {
					if (x.StackParent.StackChildren.ContainsKey(x.Index)) {
						//all is well
					} else {
						missingParent++;//does not know it is a child
					}
				}
				foreach (var p in x.StackChildren) {
					if (p.Value.StackParent == null) {
						deadParents++;
					} else if (p.Value.StackParent.Index != x.Index) {
						deadParents++;//wrong parent
					} else {
						//things line up
					}
				}
			}
			StackDisownedParentCount = deadParents;
			StackDisownedChildCount = missingParent;
		}

		private void PopulateStackHeights() {
			foreach (var x in Nodes) {
				double min, max;
				GetStackHeights(x, out min, out max);
				x.MinHeightStack = min;
				x.MaxHeightStack = max;
			}
		}

		/// <summary>
		/// Widens the node's own height range by its direct stack children only; deeper descendants
		/// are not visited.
		/// </summary>
		private void GetStackHeights(Node n, out double min, out double max) {
			double a = n.Minheight, b = n.Maxheight;
			foreach (var p in n.StackChildren) {
				a = Math.Min(a, p.Value.Minheight);
				b = Math.Max(b, p.Value.Maxheight);
			}
			min = a;
			max = b;
		}
		/// <summary>
		/// A segment whose XY length is at or under the tolerance never stacks. A pair stacks when
		/// both ends of one segment lie near the other, their 3D faces do not overlap after the
		/// flop, and the vertical gap between their height ranges is within tolerance.
		/// </summary>
		private static int FindStacked(Node A, Node B, GraphParams gp) {
			if (A == null || B == null) return 0;
			var a0 = A.Geometry2d.P0;
			var a1 = A.Geometry2d.P1;
			var b0 = B.Geometry2d.P0;
			var b1 = B.Geometry2d.P1;
			var llA = (a0 - a1).MagnitudeXY;
			var llB = (b0 - b1).MagnitudeXY;
			if (llA <= EQUAL_EPS_STACK || llB <= EQUAL_EPS_STACK) return 0;

			var a0b = SegPointDistanceXY(B.Geometry2d, a0) <= EQUAL_EPS_STACK;
			var a1b = SegPointDistanceXY(B.Geometry2d, a1) <= EQUAL_EPS_STACK;
			var b0a = SegPointDistanceXY(A.Geometry2d, b0) <= EQUAL_EPS_STACK;
			var b1a = SegPointDistanceXY(A.Geometry2d, b1) <= EQUAL_EPS_STACK;

			// ab means A lies along B, ba means B lies along A, and both together mean the
			// segments coincide.
			var ab = a0b && a1b;
			var ba = b0a && b1a;
			var exact = ab && ba;
			if (!ab && !ba) return 0;
			//see if lower is stacked on top
			var crossA = A.Geometry3d;
			var crossAFirstPoly = crossA[0];
			var flip = new Mat4();
			var step = new Mat4();
			crossAFirstPoly.DeprecatedGetFlopXYMatrix(flip, step);

			var newCrossA = GetNewListTransformed(crossA, flip);

			var bad2d = CheckForCollisionAfterTransform(newCrossA, B.Geometry3d, flip, gp);
			if (bad2d) return 0;

			// Gap between the height ranges, zero when they overlap. Example: A spans 100..200 and
			// B spans 0..50, so the gap is 50, within 63.5.
			var deltaheight = A.Minheight > B.Maxheight ? A.Minheight - B.Maxheight :
				B.Minheight > A.Maxheight ? B.Minheight - A.Maxheight : 0;
			if (deltaheight > EQUAL_EPS_STACK_V) return 0;//points not on top of each other

			Node top, bottom;

			// When the segments coincide, the one whose range starts higher is the top; otherwise
			// the segment contained in the other is the top.
			if (exact) {
				if (A.Minheight > B.Minheight) {
					bottom = B;
					top = A;
				} else {
					bottom = A;
					top = B;
				}
			} else {
				if (ab) {
					bottom = B;
					top = A;
				} else {
					bottom = A;
					top = B;
				}
			}
			top.StackParent = bottom;
			bottom.StackChildren.Add(top.Index, top);
			return 1;
		}
		private static bool IsThereStackRelationship(Node A, Node B) {
			if (A == null || B == null) return false;
			return A.StackParent != null || B.StackParent != null;
		}
		/// <summary>
		/// Once all pairs are joined, T edges lose any transforms that collide, and each node
		/// prunes its own edges, with the total count kept in EdgeDeletionCount.
		/// </summary>
		private void FindEdges() {
			for (int i = 0; i < Nodes.Count; i++) {
				for (int ii = i + 1; ii < Nodes.Count; ii++) {
					FindEdges(Nodes[i], Nodes[ii]);
				}
			}
			TrimTConnections();
			EdgeDeletionCount = DeleteBadEdgesMarkForUnfold();
		}
		/// <summary>
		/// Skips the pair if either node is a stack child of any node. Each pair of ends within
		/// tolerance adds its own end-to-end edges, so one pair can gain several. T contacts are
		/// checked only when no ends meet, once for each end lying on the other segment.
		/// </summary>
		private static void FindEdges(Node A, Node B) {
			if (A == null || B == null) return;
			if (IsThereStackRelationship(A, B)) return;//if the two nodes are stacked, not adjacent - ignore

			var a0 = A.Geometry2d.P0;
			var a1 = A.Geometry2d.P1;
			var b0 = B.Geometry2d.P0;
			var b1 = B.Geometry2d.P1;
			var a0b0 = (a0 - b0).MagnitudeXY;
			var a0b1 = (a0 - b1).MagnitudeXY;
			var a1b0 = (a1 - b0).MagnitudeXY;
			var a1b1 = (a1 - b1).MagnitudeXY;


			var hasEndToEnd = false;
			if (a0b0 <= EQUAL_EPS_EDGE) {
				CreateEndToEndEdges(A, B, 0, 0);
				hasEndToEnd = true;
			}
			if (a0b1 <= EQUAL_EPS_EDGE) {
				CreateEndToEndEdges(A, B, 0, 1);
				hasEndToEnd = true;
			}
			if (a1b0 <= EQUAL_EPS_EDGE) {
				CreateEndToEndEdges(A, B, 1, 0);
				hasEndToEnd = true;
			}
			if (a1b1 <= EQUAL_EPS_EDGE) {
				CreateEndToEndEdges(A, B, 1, 1);
				hasEndToEnd = true;
			}
			if (hasEndToEnd) return;
			var distB0A = SegPointDistanceXY(B.Geometry2d, a0);
			var distB1A = SegPointDistanceXY(B.Geometry2d, a1);
			var distA0B = SegPointDistanceXY(A.Geometry2d, b0);
			var distA1B = SegPointDistanceXY(A.Geometry2d, b1);
			if (distB0A <= EQUAL_EPS_EDGE) {
				CreateTEdges(B, A, 0);
			}
			if (distB1A <= EQUAL_EPS_EDGE) {
				CreateTEdges(B, A, 1);
			}
			if (distA0B <= EQUAL_EPS_EDGE) {
				CreateTEdges(A, B, 0);
			}
			if (distA1B <= EQUAL_EPS_EDGE) {
				CreateTEdges(A, B, 1);
			}
		}
		/// <summary>
		/// vNode's end VEnd touches topNode away from its ends, shown by end value 2 on the top
		/// side. Each direction keeps two transforms, one for each sign of topNormal, and
		/// TrimTConnections later drops those that collide.
		/// </summary>
		private static void CreateTEdges(Node topNode, Node vNode, int VEnd) {
			if (topNode == null || vNode == null) return;
			var edgeTop = new Edge(topNode, vNode);
			var edgeV = new Edge(vNode, topNode);

			edgeTop.EndFrom = 2;
			edgeTop.EndTo = VEnd;
			edgeV.EndFrom = VEnd;
			edgeV.EndTo = 2;

			//true for both
			var vEnd = vNode.Geometry2d.GetPoint(VEnd);

			// The sample point lies midway between the touching end and its projection onto the
			// top segment.
			var snapped = topNode.Geometry2d.SnapPointXY(vEnd, 0);
			var sample = PointD.GetMidPoint(vEnd, snapped);

			var topNormal = PointD.NormalizedVectorXY(topNode.Geometry2d.P0, topNode.Geometry2d.P1);
			var vNormal = PointD.NormalizedVectorXY(
				vNode.Geometry2d.GetPoint((VEnd + 1) % 2),
				vNode.Geometry2d.GetPoint(VEnd));

			edgeTop.TransformBtoAOnBEnd0 = GetRigidTranformXY(-vNormal, -topNormal, vEnd, snapped);
			edgeTop.TransformBtoAOnBEnd1 = GetRigidTranformXY(-vNormal, topNormal, vEnd, snapped);
			edgeV.TransformBtoAOnBEnd0 = GetRigidTranformXY(topNormal, vNormal, snapped, vEnd);
			edgeV.TransformBtoAOnBEnd1 = GetRigidTranformXY(-topNormal, vNormal, snapped, vEnd);
			edgeTop.SamplePoint = sample;
			edgeV.SamplePoint = sample;

			AddEdgeRefsToNodes(topNode, vNode, edgeTop, edgeV);
		}


		private static void CreateEndToEndEdges(Node A, Node B, int AEnd, int BEnd) {
			if (A == null || B == null) return;
			var edgeA = CreateEndToEndEdge(A, B, AEnd, BEnd);
			var edgeB = CreateEndToEndEdge(B, A, BEnd, AEnd);
			AddEdgeRefsToNodes(A, B, edgeA, edgeB);
		}
		/// <summary>
		/// Builds a one-way edge whose TransformBtoA turns other's direction at its end onto main's
		/// and moves other's end onto main's end. TrimTConnection only processes edges whose
		/// TransformBtoA is null.
		/// </summary>
		private static Edge CreateEndToEndEdge(Node main, Node other, int EndMain, int EndOther) {

			var edgeA = new Edge(main, other);
			edgeA.EndFrom = EndMain;
			edgeA.EndTo = EndOther;

			if (main == null || other == null) return edgeA;//have to return something

			//do both;
			var mainNormal = PointD.NormalizedVectorXY(
				main.Geometry2d.GetPoint((EndMain + 1) % 2),
				main.Geometry2d.GetPoint(EndMain));
			var otherNormal = PointD.NormalizedVectorXY(
				other.Geometry2d.GetPoint(EndOther),
				other.Geometry2d.GetPoint((EndOther + 1) % 2));
			var otherEnd = other.Geometry2d.GetPoint(EndOther);
			var mainEnd = main.Geometry2d.GetPoint(EndMain);
			var sample = PointD.GetMidPoint(mainEnd, otherEnd);

			edgeA.TransformBtoA = GetRigidTranformXY(otherNormal, mainNormal, otherEnd, mainEnd);
			edgeA.SamplePoint = sample;
			return edgeA;
		}
		/// <summary>
		/// A pair whose edges exceed the vertical tolerance is dropped. If only one node accepts
		/// its edge, that edge is removed again, so edges exist in both directions or not at all,
		/// and accepted pairs become twins.
		/// </summary>
		private static void AddEdgeRefsToNodes(Node A, Node B, Edge AB, Edge BA) {
			if (A == null || B == null || AB == null || BA == null) return;
			if (AB.VerticalDistance > EQUAL_EPS_STACK_V || BA.VerticalDistance > EQUAL_EPS_STACK_V) return;
			var a = A.AddEdge(AB);
			var b = B.AddEdge(BA);
			switch ((a ? 1 : 0) + (b ? 2 : 0)) {
			case 0:
				break;
			case 1:
				A.RemoveEdge(AB);
				break;
			case 2:
				B.RemoveEdge(BA);
				break;
			case 3:
				AB.Twin = BA;
				BA.Twin = AB;
				break;
			}
		}


		/// <summary>
		/// Composes a move of frompivot to the origin, a rotation built from the dot (cosine) and
		/// XY cross (sine) of the two unit directions, and a move onto topivot.
		/// </summary>
		static Mat4 GetRigidTranformXY(PointD fromdir, PointD todir, PointD frompivot, PointD topivot) {
			var dot = PointD.DotProductXY(fromdir, todir);
			var cross = PointD.CrossProductXY(fromdir, todir);
			var from = new Mat4();
			from.TranslateXY(-frompivot);
			var rotate = new Mat4();
			rotate.RotateXY(dot, cross);
			var to = new Mat4();
			to.TranslateXY(topivot);
			return to * rotate * from;
		}
		/// <summary>
		/// XY distance from p to the nearest point of the segment, falling back to the endpoint
		/// when the projection lies outside it. A null segment measures from the origin, and a
		/// zero-length segment from P0.
		/// </summary>
		private static double SegPointDistanceXY(LineSeg seg, PointD p) {
			if (seg == null) return p.MagnitudeXY;
			var p1 = seg.P0;
			var p2 = seg.P1;
			var len = (p2 - p1).MagnitudeXY;
			if (len == 0) {
				return (p1 - p).MagnitudeXY;
			}
			var t = seg.SnapTXY(p, 0);
			if (t <= 0) {
				return (p1 - p).MagnitudeXY;
			}
			if (t >= 1) {
				return (p2 - p).MagnitudeXY;
			}
			var d = seg.DistanceXY(p);
			return d;
		}



		void TrimTConnections() {
			var gp = new GraphParams();
			foreach (var n in Nodes) {
				foreach (var ea in n.Neighbors) {
					foreach (var pair in ea) {
						var e = pair.Value;
						TrimTConnection(e, gp);
					}
				}
			}
		}
		/// <summary>
		/// Edges with an end-to-end transform are skipped. Each of the two candidate transforms is
		/// cleared when applying it to the target's 3D faces makes them overlap the flopped source
		/// faces.
		/// </summary>
		static void TrimTConnection(Edge e, GraphParams gp) {
			if (e == null) return;
			if (e.TransformBtoA != null) return;
			var crossA = e.From.Geometry3d;
			var crossAFirstPoly = crossA[0];
			var flip = new Mat4();
			var step = new Mat4();
			crossAFirstPoly.DeprecatedGetFlopXYMatrix(flip, step);
			var newCrossA = GetNewListTransformed(crossA, flip);
			var bad1 = CheckForCollisionAfterTransform(newCrossA, e.To.Geometry3d, flip, e.TransformBtoAOnBEnd0, gp);
			if (bad1) e.TransformBtoAOnBEnd0 = null;
			var bad2 = CheckForCollisionAfterTransform(newCrossA, e.To.Geometry3d, flip, e.TransformBtoAOnBEnd1, gp);
			if (bad2) e.TransformBtoAOnBEnd1 = null;
		}

		private int DeleteBadEdgesMarkForUnfold() {
			var result = 0;
			foreach (var n in Nodes) {
				result += n.DeleteBadEdgesMarkForUnfold();
			}
			return result;
		}
		void SetDeadEndFlags() {
			foreach (var n in Nodes) {
				SetDeadEndFlags(n);
			}
		}
		/// <summary>
		/// Walks a chain from theNode. A node with at most one unflagged neighbour gets a DeadEnd
		/// one more than its smallest flagged neighbour, or 0 if it has none, and the walk moves on
		/// to that unflagged neighbour. Example: a leaf gets 0, its neighbour with one other open
		/// neighbour gets 1, and the walk stops at a node with two or more open neighbours.
		/// </summary>
		static void SetDeadEndFlags(Node theNode) {
			Node nextNodeCloser = null;
			for (var node = theNode; node != null && node.DeadEnd == null; node = nextNodeCloser) {
				var countUndead = 0;
				nextNodeCloser = null;
				var minDead = -1;
				foreach (var n in node.AllNeighbors) {
					if (n.DeadEnd == null) {
						countUndead++;
						nextNodeCloser = n;
					} else {
						if (minDead == -1 || n.DeadEnd.Value < minDead) {
							minDead = n.DeadEnd.Value;
						}
					}
				}
				if (countUndead > 1) {
					break;
				}
				node.DeadEnd = minDead + 1;
			}
		}

		private Cycles VisitForCycles2Pass() {
			var gp = new GraphParams();
			return VisitForCycles2Pass(gp);
		}
		/// <summary>
		/// A null result means the first search aborted on time or cycle count. The retry excludes
		/// edges not marked UnfoldSafe, and a null from the retry still reaches CyclesData.
		/// </summary>
		private Cycles VisitForCycles2Pass(GraphParams cycleGP) {
			var result = VisitForCycles(cycleGP);
			if (result == null) {//second pass without the unfold unsafe edges
				cycleGP.UseUnfoldUnsafeEdgesInFindCycle = false;
				result = VisitForCycles(cycleGP);
			}
			return result;
		}
		/// <summary>
		/// Visited flags are cleared on both exits so later passes start clean. Indices are
		/// assigned after the pre-sort, so each cycle's Index matches its position in List before
		/// the populate steps run.
		/// </summary>
		private Cycles VisitForCycles(GraphParams gp) {
			var advice = Advice.None;
			var result = new Cycles();
			foreach (var n in Nodes) {
				advice = VisitForCycles(n, result, gp);
				if (advice == Advice.Abort) {
					ResetVisitedFlags();
					return null;
				}
			}
			ResetVisitedFlags();
			result.FindMainStructureAndPreSort();
			for (int i = 0; i < result.List.Count; i++) {
				result.List[i].Index = i;
			}
			result.PopulateCycleOutsideNormInNodes();
			result.PopulateConnectedPaths();
			result.PopulateCycleGroups();
			result.PopulateSmallestIndexParentUsingGroups();
			return result;
		}
		/// <summary>
		/// Dead-end and already-visited start nodes are skipped. The timer restarts for each start
		/// node, so MaxElapsedMS limits each search separately, and every node the search reached
		/// is then marked Visited so later starts skip it.
		/// </summary>
		private Advice VisitForCycles(Node thenode, Cycles answer, GraphParams gp) {
			if (thenode == null || thenode.DeadEnd != null || thenode.Visited || answer == null) return Advice.None;
			gp.EllapsedMark = Environment.TickCount;
			var involved = new HashSet<int>();
			var advice = VisitNodeForCycles(thenode, new CompositePath(), answer, involved, gp);
			foreach (var index in involved) {
				Nodes[index].Visited = true;
			}
			return advice;
		}
		/// <summary>
		/// Depth-first search that records a cycle whenever it reaches a node already on the
		/// current path.
		/// </summary>
		private static Advice VisitNodeForCycles(Node thenode, CompositePath path, Cycles answer, HashSet<int> involved, GraphParams gp) {
			if (thenode == null || thenode.DeadEnd != null) return Advice.None;
			if (Environment.TickCount - gp.EllapsedMark > gp.MaxElapsedMS) return Advice.Abort;
			var loopIndex = path.LoopIndex(thenode);
			if (loopIndex >= 0) {//back on the path, a loop is closed
				var loopNodes = path.GetCompositePathStartingFromSubPath(loopIndex);
				// Loops of one or two nodes are ignored, and duplicates or loops that are not
				// simple are rejected. Going over MaximumCycleCountBeforeGiveUp aborts the whole
				// pass.
				if (loopNodes.Count >= 3) {
					var cycle = new GraphPath(loopNodes);
					if (cycle.IsPathFullyConnectedSimpleCycle && !answer.AlreadyContains(cycle)) {
						answer.List.Add(cycle);
						if (answer.List.Count > gp.MaximumCycleCountBeforeGiveUp) return Advice.Abort;
					}
				}
				return Advice.None;
			}
			// Checked after the loop test because nodes on the current path are also Visited.
			if (thenode.Visited) return Advice.None;
			path.AddToLastSubPath(thenode);
			involved.Add(thenode.Index);
			thenode.Visited = true;
			var advice = Advice.None;
			foreach (var e in thenode.AllEdges) {
				if (e.Flag) continue;
				if (!e.UnfoldSafe && !gp.UseUnfoldUnsafeEdgesInFindCycle) continue;
				// The edge stays flagged while its subtree is searched, and flagged edges are
				// skipped, so the walk does not go back along an edge that is in use.
				e.FlagBoth = true;
				advice = VisitNodeForCycles(e.To, path, answer, involved, gp);
				e.FlagBoth = false;
				if (advice == Advice.Abort) break;
			}
			// Backtracking clears Visited, so another route can still pass through this node
			// within the same search.
			path.RemoveFromLastSubPath(thenode);
			thenode.Visited = false;
			return advice;
		}

		public void PopulateInsideCycleIfDeadEndAndContainedIn() {
			if (CyclesData == null) return;
			PopulateInsideCycleIfDeadEnd();
			PopulateContainedIn();
		}
		/// <summary>
		/// Each dead-end node first takes the first cycle, in List order, whose 2D polygon
		/// qualifies for its segment. Nodes left over are retried from their neighbours, pass after
		/// pass, until a whole pass changes nothing.
		/// </summary>
		public void PopulateInsideCycleIfDeadEnd() {
			var unresolved = new List<Node>();
			foreach (var n in Nodes) {
				if (n.DeadEnd != null && !PopulateInsideCycleBecauseDeadEnd(n)) {
					unresolved.Add(n);
				}
			}
			var changed = true;
			while (changed) {
				changed = false;
				foreach (var n in unresolved) {
					changed |= PopulateInsideCycleFromNeighbors(n);
				}
			}
		}
		/// <summary>
		/// Sets InsideCycle from the first qualifying cycle and returns true; returns false when no
		/// cycle qualifies.
		/// </summary>
		private bool PopulateInsideCycleBecauseDeadEnd(Node n) {
			foreach (var cycle in CyclesData.List) {
				var poly = cycle.GetPolygon2D();
				var seg = n.Geometry2d;
				if (IsInsideQualify(poly, seg)) {
					n.InsideCycle = cycle.Index;
					return true;
				}
			}
			return false;
		}
	}



}
