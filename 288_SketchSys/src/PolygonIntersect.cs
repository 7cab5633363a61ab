/*
 * Computes Boolean pieces of two polygons in the XY plane: their overlap, each one minus the
 * other, an outer union with holes, and a split by a line. IntersectXYInit loads A and B into the
 * reused fields _poly0 and _poly1 and makes both clockwise. It then inserts crossing and touching
 * points into both outlines, pairs coincident vertices in _vNums and labels every edge in _labels.
 * StaticCheckIntersection judges from those labels whether anything can be traced. Only after that
 * may a Find method walk the edges, switching outlines at paired vertices through NextEdge,
 * marking _done and adding loops to the lists held in the _p fields.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface.Extras;

namespace Sketch.Sys {
	public class PolygonIntersect {
		/// <summary>
		/// Each label is its own bit so StaticCheckIntersection can OR the labels of a whole
		/// outline into one set. SHARED marks an edge whose two ends pair with consecutive vertices
		/// of the other outline in the same order, SHARED_REV in the opposite order; INSIDE and
		/// OUTSIDE come from a point test against the other outline.
		/// </summary>
		enum EdgeLabel :uint { SHARED = 1, SHARED_REV = 2, INSIDE = 4, OUTSIDE = 8 };

		/// <summary>
		/// Reported through the out flags overloads; the PT_ON_SIDE values come from the label
		/// sets, the plain INSIDE values from the vertex point test in StaticSetInsideFlags.
		/// </summary>
		public enum PolyIntFlag {
			PIF_INTERSECT_OK,
			PIF_NO_INTERSECT,
			PIF_A_INSIDE_B,   //only for Union and Difference of A from B - when no intersection, and A and B not disjoint
			PIF_B_INSIDE_A,
			PIF_A_INSIDE_B_PT_ON_SIDE, //pt of one poly is properly inside edge of the other poly
			PIF_B_INSIDE_A_PT_ON_SIDE
		}

		Polygon _poly0;
		Polygon _poly1;
		/// <summary>
		/// _vNums[p][i] is the index of the vertex on the other outline lying within 0.001 of
		/// vertex i of outline p, or -1 when none does; it is the only link between the two
		/// outlines during a walk.
		/// </summary>
		int[][] _vNums;
		/// <summary>
		/// _labels[p][i] labels the edge from vertex i to vertex i + 1 of outline p.
		/// </summary>
		EdgeLabel[][] _labels;
		/// <summary>
		/// Per-edge bit flags: bit 1 means walked with increasing index, bit 2 with decreasing
		/// index, and only FindPolygon uses bit 2. They stop a loop from being traced twice.
		/// </summary>
		char[][] _done;
		/// <summary>
		/// These lists are replaced only by non-null arguments to IntersectXYInit, so a null
		/// argument leaves the list from an earlier call in the field.
		/// </summary>
		Polygons _pAminB;
		Polygons _pAandB;
		Polygons _pBminA;
		Polygons _pAunionB;
		Polygons _pHoles;
		/// <summary>
		/// Distance tolerance; the constructor default is replaced by every IntersectXYInit call.
		/// </summary>
		double _epsilon;

		public PolygonIntersect() {
			_epsilon = 1e-06;
		}

		/// <summary>
		/// Uses a tolerance of 1e-06 and no union list.
		/// </summary>
		public bool IntersectXY(Polygon A, Polygon B,
			Polygons AminB, Polygons AandB, Polygons BminA) {
			return IntersectXY(A, B, AminB, AandB, BminA, null, 1e-06);
		}

		public bool IntersectXY(Polygon A, Polygon B,
			Polygons AminB, Polygons AandB, Polygons BminA,
			Polygons AunionB) {
			return IntersectXY(A, B, AminB, AandB, BminA, AunionB, 1e-06);
		}

		/// <summary>
		/// Fills all three lists in one walk. When the walk gives no overlap piece, both difference
		/// lists are cleared too, so the caller gets either a full split or nothing, and flags
		/// becomes PIF_INTERSECT_OK only when an overlap exists. If IntersectXYInit fails, flags
		/// keeps the value set there. The return value only reports whether AandB holds any polygon
		/// afterwards, including any it held before the call, so AandB must not be null.
		/// </summary>
		public bool IntersectXY(Polygon A, Polygon B,
			Polygons AminB, Polygons AandB, Polygons BminA,
			Polygons AunionB, out PolyIntFlag flags, double epsilon) {
			if (IntersectXYInit(A, B, AminB, AandB, BminA, AunionB, null, out flags, epsilon)) {
				FindPolygons();
				if (AandB.Count == 0) {
					AminB.Clear();
					BminA.Clear();
				}
				else {
					flags = PolyIntFlag.PIF_INTERSECT_OK;
				}
			}

			return AandB.Count != 0;
		}

		/// <summary>
		/// Same as the flags overload, but this IntersectXYInit skips the bounding-cube pre-check
		/// and the containment flags.
		/// </summary>
		public bool IntersectXY(Polygon A, Polygon B,
			Polygons AminB, Polygons AandB, Polygons BminA,
			Polygons AunionB, double epsilon) {

			if (IntersectXYInit(A, B, AminB, AandB, BminA, AunionB, null, epsilon)) {
				FindPolygons();
				if (AandB.Count == 0) {
					AminB.Clear();
					BminA.Clear();
				}
			}

			return AandB.Count != 0;
		}

		/// <summary>
		/// Calls the many-B overload with no union list, no error list and no containment fallback.
		/// </summary>
		public bool IntersectXY(Polygon A, Polygons Bs,
			Polygons AminB, Polygons AandB, Polygons BminA) {
			return IntersectXY(A, Bs, AminB, AandB, BminA, null, null, false);
		}

		//this allows for an A==B call case;but it does not allow an A.Count==2 && B.Count==2 case
		public bool IntersectXY(Polygon A, Polygons Bs,
			Polygons AminB, Polygons AandB, Polygons BminA,
			Polygons AunionB, Polygons erroredPolys, bool findPolyInPoly) {
			// Falls to false for any B with no overlap piece, unless findPolyInPoly recovers it by
			// containment.
			bool ok = true;
			Polygons AminBp = new Polygons();
			Polygons AandBp = new Polygons();
			Polygons BminAp = new Polygons();
			Polygons AunionBp = new Polygons();

			// When the caller wants a union, the per-B list is passed down and its contents are
			// copied out; otherwise null is passed and no union is computed.
			Polygons AunionBcp = AunionB != null ? AunionBp : null;

			int count = Bs.Count;
			for (int i = 0; i < count; i++) {
				AminBp.Clear();
				AandBp.Clear();
				BminAp.Clear();
				AunionBp.Clear();
				Polygon B = Bs[i];

				// A false result means no overlap piece for this B, whether the outlines are apart
				// or one contains the other.
				if (IntersectXY(A, B,
					AminBp, AandBp, BminAp, AunionBcp) == false) {
					// Containment is judged from one vertex: if B's first vertex is inside A, a
					// new Polygon built from B is the overlap; else if A's first vertex is inside
					// B, one built from A. Neither case marks an error. An empty A ends the whole
					// call with false, keeping pieces already appended.
					if (findPolyInPoly) {
						if (A.Count == 0) {
							return false;
						}
						else {
							PointD pt0 = A.P0;

							// A B without vertices cannot be tested, so it is reported as an
							// error.
							if (B.Count == 0) {
								if (erroredPolys != null) {
									erroredPolys.Add(B);
								}

								ok = false;
							}
							else {
								PointD pt1 = B.P0;

								if (A.IsPtInside(pt1, true)) {
									Polygon newPolygon = new Polygon(B);
									AandB.Add(newPolygon);
								}
								else if (B.IsPtInside(pt0, true)) {
									Polygon newPolygon = new Polygon(A);
									AandB.Add(newPolygon);
								}
							}
						}
					}
					else {
						if (erroredPolys != null) {
							erroredPolys.Add(B);
						}

						ok = false;
					}
				}

				AminB.AddRange(AminBp);
				AandB.AddRange(AandBp);
				BminA.AddRange(BminAp);

				if (AunionB != null) {
					AunionB.AddRange(AunionBp);
				}
			}

			// True only when no B was an error and at least one B was given; an empty Bs gives
			// false.
			return ok && count > 0;
		}

		/// <summary>
		/// Prepares one intersection and reports whether tracing is worthwhile. The steps run in a
		/// fixed order: outputs and tolerance are stored, boxes are compared, the outlines are
		/// loaded and made clockwise, intersection points are inserted, then arrays are sized and
		/// edges labeled. On a false return flags tells why: no overlap, or one outline inside the
		/// other.
		/// </summary>
		public bool IntersectXYInit(Polygon A, Polygon B,
			Polygons AminB, Polygons AandB, Polygons BminA,
			Polygons AunionB, Polygons pHoles, out PolyIntFlag flags, double epsilon) {
			bool bUnion = AunionB != null;
			flags = PolyIntFlag.PIF_NO_INTERSECT;

			if (AminB != null) {
				_pAminB = AminB;
			}

			if (AandB != null) {
				_pAandB = AandB;
			}

			if (BminA != null) {
				_pBminA = BminA;
			}

			if (AunionB != null) {
				_pAunionB = AunionB;
				_pHoles = pHoles;
			}

			_epsilon = epsilon;
			// A cheap XY bounding-cube test rejects far-apart pairs before any outline work; the
			// last argument depends on whether a union was asked for.
			BoundingCube bcA = A.GetBoundingCube();
			BoundingCube bcB = B.GetBoundingCube();
			if (BoundingCube.OverlapsXY(bcA, bcB, epsilon, !bUnion) == false) {
				return false;
			}

			// The outline fields are reused from one call to the next.
			if (_poly0 == null) {
				_poly0 = new Polygon(A);
			}
			else {
				_poly0.Set(A);
			}

			if (_poly1 == null) {
				_poly1 = new Polygon(B);
			}
			else {
				_poly1.Set(B);
			}

			// Labeling and the walks assume clockwise outlines, so both are turned clockwise here.
			if (!_poly0.IsCWXY()) {
				_poly0.Reverse();
			}
			if (!_poly1.IsCWXY()) {
				_poly1.Reverse();
			}

			// No crossing or touching point means the outlines are apart or nested; SetInsideFlags
			// tells these apart for the caller.
			if (!AddIntersectPoints()) {
				SetInsideFlags(ref flags);
				return false;
			}

			// Sized only now because AddIntersectPoints inserts vertices; counts taken before it
			// would be too small.
			_vNums = new int[2][];
			_labels = new EdgeLabel[2][];
			_done = new char[2][];
			for (int p = 0; p < 2; p++) {
				int cnt = p == 0 ? _poly0.Count : _poly1.Count;
				_vNums[p] = new int[cnt];
				_labels[p] = new EdgeLabel[cnt];
				_done[p] = new char[cnt];
			}

			LabelEdges();

			bool ok = CheckIntersection(bUnion, out flags);
			if (!ok) {
				// The label-based flag may be replaced by PIF_A_INSIDE_B or PIF_B_INSIDE_A when
				// the sampled vertices lie inside.
				SetInsideFlags(ref flags);
			}

			return ok;
		}

		/// <summary>
		/// Same steps as the flags overload, except there is no bounding-cube pre-check and no
		/// containment flags on failure.
		/// </summary>
		public bool IntersectXYInit(Polygon A, Polygon B,
			Polygons AminB, Polygons AandB, Polygons BminA,
			Polygons AunionB, Polygons pHoles, double epsilon) {
			bool bUnion = AunionB != null;

			if (AminB != null) {
				_pAminB = AminB;
			}

			if (AandB != null) {
				_pAandB = AandB;
			}

			if (BminA != null) {
				_pBminA = BminA;
			}

			if (AunionB != null) {
				_pAunionB = AunionB;
				_pHoles = pHoles;
			}

			_epsilon = epsilon;
			if (_poly0 == null) {
				_poly0 = new Polygon(A);
			}
			else {
				_poly0.Set(A);
			}

			if (_poly1 == null) {
				_poly1 = new Polygon(B);
			}
			else {
				_poly1.Set(B);
			}

			if (!_poly0.IsCWXY()) {
				_poly0.Reverse();
			}
			if (!_poly1.IsCWXY()) {
				_poly1.Reverse();
			}

			if (!AddIntersectPoints()) {
				return false;
			}

			_vNums = new int[2][];
			_labels = new EdgeLabel[2][];
			_done = new char[2][];
			int cnt;
			for (int p = 0; p < 2; p++) {
				cnt = p == 0 ? _poly0.Count : _poly1.Count;
				_vNums[p] = new int[cnt];
				_labels[p] = new EdgeLabel[cnt];
				_done[p] = new char[cnt];
			}

			LabelEdges();

			PolyIntFlag flags;

			return CheckIntersection(bUnion, out flags);
		}

		void SetInsideFlags(ref PolyIntFlag flags) {
			StaticSetInsideFlags(_poly0, _poly1, _epsilon, ref flags);
		}

		/// <summary>
		/// Keeps just the largest-area outer loop of the union. The search starts at area 0, so
		/// when no loop has positive area it returns false and AunionB is left as it was.
		/// </summary>
		public bool UnionXY(Polygon A, Polygon B, Polygon AunionB, Polygons holePolys, out PolyIntFlag flags, double epsilon) {
			Polygons AunionBPolys;
			UnionXY(A, B, out AunionBPolys, holePolys, out flags, epsilon);
			if (AunionBPolys.Count > 0) {
				double maxArea = 0;
				Polygon maxPolyArea = null;
				for (int i = 0; i < AunionBPolys.Count; ++i) {
					double a = AunionBPolys[i].AreaXY();
					if (a > maxArea) {
						maxArea = a;
						maxPolyArea = AunionBPolys[i];
					}
				}

				if (maxPolyArea != null) {
					AunionB.Set(maxPolyArea);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Same largest-area selection as the flags overload.
		/// </summary>
		public bool UnionXY(Polygon A, Polygon B, Polygon AunionB, Polygons holePolys, double epsilon) {
			Polygons AunionBPolys;
			UnionXY(A, B, out AunionBPolys, holePolys, epsilon);
			if (AunionBPolys.Count > 0) {
				double maxArea = 0;
				Polygon maxPolyArea = null;
				for (int i = 0; i < AunionBPolys.Count; ++i) {
					double a = AunionBPolys[i].AreaXY();
					if (a > maxArea) {
						maxArea = a;
						maxPolyArea = AunionBPolys[i];
					}
				}

				if (maxPolyArea != null) {
					AunionB.Set(maxPolyArea);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The union list is a fresh Polygons; holePolys, if given, receives hole loops from
		/// FindPolygonAunionB.
		/// </summary>
		void UnionXY(Polygon A, Polygon B, out Polygons AunionBPolys,
			Polygons holePolys, out PolyIntFlag flags, double epsilon) {
			AunionBPolys = new Polygons();
			if (IntersectXYInit(A, B, null, null, null, AunionBPolys, holePolys, out flags, epsilon)) {
				FindPolygonsAunionB(epsilon);
			}
		}

		public void UnionXY(Polygon A, Polygon B, out Polygons AunionBPolys,
			Polygons holePolys, double epsilon) {
			AunionBPolys = new Polygons();
			if (IntersectXYInit(A, B, null, null, null, AunionBPolys, holePolys, epsilon)) {
				FindPolygonsAunionB(epsilon);
			}
		}

		//returns false if have identical polygons or if insufficient vertices to define polygons;or if A and B are identical polygons
		//this does not set the group names on polygons
		public bool IntersectXY(Polygon A, Polygon B, Polygons AandB, out PolyIntFlag flags, double epsilon) {
			if (IntersectXYInit(A, B, null, AandB, null, null, null, out flags, epsilon)) {
				FindPolygonsAandB();
			}

			return AandB.Count != 0;
		}

		//returns false if have identical polygons or if insufficient vertices to define polygons;or if A and B are identical polygons
		//this does not set the group names on polygons
		public bool IntersectXY(Polygon A, Polygon B, Polygons AandB, double epsilon) {
			if (IntersectXYInit(A, B, null, AandB, null, null, null, epsilon)) {
				FindPolygonsAandB();
			}

			return AandB.Count != 0;
		}

		/// <summary>
		/// Returns the IntersectXYInit result, so true means the outlines cross, not that any piece
		/// was added to AminB.
		/// </summary>
		public bool SubtractXY(Polygon A, Polygon B, Polygons AminB, out PolyIntFlag flags, double epsilon) {
			bool bRet = IntersectXYInit(A, B, AminB, null, null, null, null, out flags, epsilon);
			if (bRet) {
				FindPolygonsAminB();
			}

			return bRet;
		}

		//this is first called to see if two polygons intersect
		bool CheckIntersection(bool bUnion, out PolyIntFlag flags) {
			return StaticCheckIntersection(_poly0, _poly1, _labels, bUnion, out flags);
		}

		/// <summary>
		/// Splits poly along the infinite line through pt with direction vec. A quad covering one
		/// side of the line, inside poly's bounding cube grown by 100 in X and Y, is intersected
		/// with poly. The overlap and the remainder go to left and right by the direction of vec:
		/// for vec = (1, 0) the part with larger Y goes to left and the part with smaller Y to
		/// right. Returns false unless both sides get a piece.
		/// </summary>
		public bool LineIntersectXY(Polygon poly, PointD pt, PointD vec,
			Polygons left, Polygons right, double epsilon) {
			Polygons scratch = new Polygons();
			Polygon quad = new Polygon();

			PointD maxDist = new PointD(100.0, 100, 0);
			PointD pt1 = vec + pt;
			LineSeg seg = LineSeg.CreateNoZ(pt, pt1);
			BoundingCube bc = poly.GetBoundingCube();
			bc = bc.Expand(maxDist);
			PointD lo = bc.Lo, hi = bc.Hi;
			bool isLeftRight;

			// A line closer to horizontal is clipped at x = lo.X and x = hi.X; if both clip points
			// lie at or below lo.Y, or both at or above hi.Y, the line misses the box.
			if (Math.Abs(vec.X) > Math.Abs(vec.Y)) {
				isLeftRight = vec.X < 0;
				seg.IntersectVert(lo.X, out PointD pt00);
				seg.IntersectVert(hi.X, out PointD pt11);
				double y0 = pt00.Y, y1 = pt11.Y;
				if (y0.LE(lo.Y, epsilon) && y1.LE(lo.Y, epsilon)) {
					return false;
				}
				else if (y0.GE(hi.Y, epsilon) && y1.GE(hi.Y, epsilon)) {
					return false;
				}
				else {
					pt00 = pt00.SetZ(lo.Z);
					pt11 = pt11.SetZ(lo.Z);
					// The quad runs along the line and drops straight down to lo.Y; a corner is
					// skipped when its line point is already at lo.Y, giving a triangle. With lo =
					// (-100, -100) and hi = (110, 110), the line y = 5 gives (-100, 5), (110, 5),
					// (110, -100), (-100, -100).
					quad.AddPoint(pt00);
					quad.AddPoint(pt11);
					if (SktMath.DoubleGT(y1, lo.Y, epsilon)) {
						PointD t = new PointD(pt11.X, lo.Y, pt11.Z);
						quad.AddPoint(t);
					}

					if (SktMath.DoubleGT(y0, lo.Y, epsilon)) {
						PointD t = new PointD(pt00.X, lo.Y, pt00.Z);
						quad.AddPoint(t);
					}
				}
			}
			else {
				// A steeper line is clipped at y = lo.Y and y = hi.Y, and the quad reaches left to
				// x = lo.X instead.
				isLeftRight = vec.Y > 0;
				seg.IntersectHorz(lo.Y, out PointD pti0);
				seg.IntersectHorz(hi.Y, out PointD pti1);
				double x0 = pti0.X, x1 = pti1.X;
				if (x0.LE(lo.X, epsilon) && x1.LE(lo.X, epsilon)) {
					return false;
				}
				else if (x0.GE(hi.X, epsilon) && x1.GE(hi.X, epsilon)) {
					return false;
				}
				else {
					pti0 = pti0.SetZ(lo.Z);
					pti1 = pti1.SetZ(lo.Z);
					quad.AddPoint(pti0);
					quad.AddPoint(pti1);

					if (SktMath.DoubleGT(x1, lo.X, epsilon)) {
						PointD t = new PointD(lo.X, pti1.Y, pti1.Z);
						quad.AddPoint(t);
					}

					if (SktMath.DoubleGT(x0, lo.X, epsilon)) {
						PointD t = new PointD(lo.X, pti0.Y, pti0.Z);
						quad.AddPoint(t);
					}
				}
			}

			bool bRet;
			// The quad always lies below or left of the line, so which output gets the overlap
			// depends on where vec points.
			if (isLeftRight) {
				bRet = IntersectXY(poly, quad, right, left, scratch, null, out PolyIntFlag flags, epsilon);
			}
			else {
				bRet = IntersectXY(poly, quad, left, right, scratch, null, out PolyIntFlag flags, epsilon);
			}

			if (bRet) {
				// A one-sided result is not a split, so both lists are emptied.
				if (left.Count == 0 || right.Count == 0) {
					bRet = false;
					left.Clear();
					right.Clear();
				}
			}

			return bRet;
		}

		bool AddIntersectPoints() {
			return StaticAddIntersectPoints(_poly0, _poly1, _epsilon);
		}

		void FindIntersectPairs() {
			StaticFindIntersectPairs(_poly0, _poly1, _vNums);
		}

		/// <summary>
		/// Pairing must come first because labeling reads _vNums.
		/// </summary>
		void LabelEdges() {
			FindIntersectPairs();
			LabelEdgesInt(0);
			LabelEdgesInt(1);
		}

		void LabelEdgesInt(int p) {
			StaticLabelEdgesInt(_poly0, _poly1, _vNums, _labels, p);
		}

		/// <summary>
		/// Tries every vertex of both outlines as a start, walking each way. _done keeps an edge
		/// from being walked twice in one direction, and FindPolygon drops counter-clockwise or
		/// tiny loops.
		/// </summary>
		void FindPolygons() {
			InitDoneFlags();

			for (int pNum = 0; pNum < _poly0.Count; pNum++) {
				FindPolygon(0, pNum, true);
				FindPolygon(0, pNum, false);
			}

			for (int pNum = 0; pNum < _poly1.Count; pNum++) {
				FindPolygon(1, pNum, true);
				FindPolygon(1, pNum, false);
			}
		}

		void InitDoneFlags() {
			for (int i = 0; i < _poly0.Count; i++) {
				_done[0][i] = (char)0;
			}

			for (int i = 0; i < _poly1.Count; i++) {
				_done[1][i] = (char)0;
			}
		}

		/// <summary>
		/// Starts walks only from vertices of A.
		/// </summary>
		void FindPolygonsAandB() {
			InitDoneFlags();

			for (int pNum = 0; pNum < _poly0.Count; pNum++) {
				FindPolygonAandB(pNum);
			}
		}

		/// <summary>
		/// Unlike InitDoneFlags, this clears only A's flags.
		/// </summary>
		void FindPolygonsAminB() {
			for (int i = 0; i < _poly0.Count; i++) {
				_done[0][i] = (char)0;
			}

			for (int pNum = 0; pNum < _poly0.Count; pNum++) {
				FindPolygon_Subtract(pNum);
			}
		}

		void FindPolygonsAunionB(double epsilon) {
			InitDoneFlags();

			for (int pNum = 0; pNum < _poly0.Count; pNum++) {
				FindPolygonAunionB(pNum, epsilon);
			}
		}

		/// <summary>
		/// Traces from an unwalked edge of A that is shared with B or lies inside B. A loop equal
		/// within 1e-06 to any polygon already in _pAandB is dropped, including ones the caller put
		/// there.
		/// </summary>
		void FindPolygonAandB(int vertNum) {
			if (SktMath.IsFlagOn(_done[0][vertNum], 1u) == false) {
				if (_labels[0][vertNum] == EdgeLabel.SHARED || _labels[0][vertNum] == EdgeLabel.INSIDE) {
					Polygon poly = FindPolygon_Int(vertNum);
					if (poly != null) {
						bool alreadyExists = false;
						foreach (Polygon p in _pAandB) {
							if (p.EqualsXY(poly, 1e-06)) {
								alreadyExists = true;
								break;
							}
						}

						if (!alreadyExists) {
							_pAandB.Add(poly);
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks A forward along shared or outside edges. At an edge inside B it hands over to
		/// FindOtherPolygonPointsAunionB, which follows B and returns the A vertex to resume from.
		/// The walk stops back at the start, at a negative vertex index, or past 1000 points.
		/// </summary>
		void FindPolygonAunionB(int vertNum, double epsilon) {
			if (SktMath.IsFlagOn(_done[0][vertNum], 1u) == false) {
				if (_labels[0][vertNum] == EdgeLabel.SHARED || _labels[0][vertNum] == EdgeLabel.OUTSIDE) {
					int startPoint = vertNum;
					PointD pt = _poly0.GetPoint(vertNum);
					Polygon pNew = new Polygon(_poly0.Count + _poly1.Count);
					pNew.AddPoint(pt);
					uint doneFlags = _done[0][vertNum];
					SktMath.SetFlag(ref doneFlags, 1u);
					_done[0][vertNum] = (char)doneFlags;
					vertNum = _poly0.CircIndex(vertNum + 1);

					do {
						if (_labels[0][vertNum] == EdgeLabel.SHARED || _labels[0][vertNum] == EdgeLabel.OUTSIDE) {
							pt = _poly0.GetPoint(vertNum);
							pNew.AddPoint(pt);
							doneFlags = _done[0][vertNum];
							SktMath.SetFlag(ref doneFlags, 1u);
							_done[0][vertNum] = (char)doneFlags;
							vertNum = _poly0.CircIndex(vertNum + 1);
						}
						else {
							FindOtherPolygonPointsAunionB(ref vertNum, pNew, startPoint);
						}
					} while (pNew.Count <= 1000 && vertNum >= 0 && vertNum != startPoint);

					// A kept loop needs 3 to 999 points, area above 100 and no self-crossing. A
					// clockwise loop is an outer union boundary; a counter-clockwise one is a
					// hole, turned clockwise and stored only when a hole list was given.
					if (pNew.Count >= 3 && pNew.Count < 1000 && pNew.AreaXY() > 100 && !pNew.SelfIntersect(epsilon)) {
						if (pNew.IsCWXY()) {
							_pAunionB.Add(pNew);
						}
						else {
							if (_pHoles != null) {
								pNew.Reverse();
								_pHoles.Add(pNew);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Starts at unwalked A edges lying outside B or running against a B edge.
		/// </summary>
		void FindPolygon_Subtract(int vertNum) {
			if (SktMath.IsFlagOn(_done[0][vertNum], 1u) == false) {
				if (_labels[0][vertNum] == EdgeLabel.SHARED_REV || _labels[0][vertNum] == EdgeLabel.OUTSIDE) {
					Polygon poly = FindPolygon_Int(vertNum);
					if (poly != null) {
						_pAminB.Add(poly);
					}
				}
			}
		}

		/// <summary>
		/// Traces one loop from A's vertex vertNum, moving forward and setting bit 1 in _done for
		/// each vertex it leaves. NextEdge may switch to B at a paired vertex and reverse
		/// direction. It stops when back at vertNum on A, on B at a vertex paired with vertNum, or
		/// past 1000 points. Colinear sides are merged with tolerance 0.001. Null is returned for
		/// fewer than 3 points, area under 100, a self-crossing or over 1000 points; otherwise
		/// every Z becomes that of the last point visited.
		/// </summary>
		Polygon FindPolygon_Int(int vertNum) {
			int curPoly = 0;           // body of polygon is always poly[0] - poly[1]'s polygon gets merged into poly[0] as needed
			int p1 = vertNum;
			int dir = 1;                //all polygons are CW; not visited

			Polygon pOut = new Polygon();
            PointD follPt;

            do {
				//left label refers to left poly.  replacing a left poly segment with a non-contiguous sequence from right poly 
				//	does not work here since [curpoly][v1] only references left poly
				Polygon poly = curPoly == 0 ? _poly0 : _poly1;
				follPt = poly.GetPoint(p1);
				pOut.AddPoint(follPt);
				if (pOut.Count > 1000) {
					break;
				}

				uint doneFlags = _done[curPoly][p1];
				SktMath.SetFlag(ref doneFlags, 1u);
				_done[curPoly][p1] = (char)doneFlags;
				p1 = poly.CircIndex(p1 + dir);
				int p0 = dir > 0 ? p1 : poly.CircIndex(p1 - 1);

				NextEdge(ref curPoly, ref p1, ref p0, ref dir);

				if (curPoly == 0 && p1 == vertNum) {
					break;
				}
			} while (curPoly != 1 || _vNums[curPoly][p1] != vertNum);

			pOut.CoalesceColinearSidesXY(true, 0.001);
			if (pOut.Count < 3 || pOut.AreaXY() < 100 || pOut.SelfIntersect(1e-06) || pOut.Count > 1000) {
				pOut = null;
			}
			else {
                pOut.SetZs(follPt.Z);
			}

			return pOut;
		}

		/// <summary>
		/// Follows B forward from the vertex paired with A's vertNum, adding each point, while B's
		/// edges are shared or outside A and the next vertex is not paired with the loop start
		/// lastPt. vertNum then becomes the A vertex paired with where B was left, or -1 when it
		/// has no pair, which ends the caller's loop. The range check skips adding a point for an
		/// unpaired start index of -1.
		/// </summary>
		void FindOtherPolygonPointsAunionB(ref int vertNum, Polygon unionPoly, int lastPt) {
			int nextVert = _vNums[0][vertNum];
			int cnt = 0;

			do {
				if (nextVert >= 0 && nextVert < _poly1.Count) {
					PointD pt = _poly1[nextVert];
					unionPoly.AddPoint(pt);
				}

				// Past 1000 points or steps the search gives up and sets vertNum to 0.
				if (unionPoly.Count > 1000 || cnt > 1000) {
					vertNum = 0;
					return;
				}

				cnt++;
				nextVert = _poly1.CircIndex(nextVert + 1);
			} while (_vNums[1][nextVert] != lastPt &&
				(_labels[1][nextVert] == EdgeLabel.SHARED || _labels[1][nextVert] == EdgeLabel.OUTSIDE));

			vertNum = _vNums[1][nextVert];
		}

		/// <summary>
		/// General walker used by FindPolygons, starting at vertex vertNum of outline polyNum and
		/// going forward or backward. Each loop goes to one list: if it walked a B edge outside A
		/// it is B minus A; else if it walked an A edge outside B it is A minus B; else it is the
		/// overlap. A backward walk that meets an outside edge is abandoned. Points take the Z of
		/// the first point.
		/// </summary>
		void FindPolygon(int polyNum, int vertNum, bool forward) {
			Polygon poly = null;
			PointD pt;
			bool[] bs = new bool[2] { true, true };   //when true poly is right
			int curPoly = polyNum;        // body of polygon is always poly[0] - poly[1]'s polygon gets merged into poly[0] as needed
			Polygon poly0 = curPoly == 0 ? _poly0 : _poly1;
			//also, work on left labels - i.e. labels of poly[0]
			int v1 = vertNum;
			int dir = forward ? 1 : -1;                //all polygons are CW
			int v0 = forward ? v1 : poly0.CircIndex(v1 - 1);
			double lastZ = 0.0;

			while (true) {
				// Meeting an edge already walked in this direction ends the walk without output.
				char doneDir = (char)(dir > 0 ? 1 : 2);     //1 = CW, 2 = CCW
				if (SktMath.IsFlagOn(_done[curPoly][v0], (uint)doneDir)) {
					return;
				}

				uint doneFlags = _done[curPoly][v0];
				SktMath.SetFlag(ref doneFlags, (uint)doneDir);
				_done[curPoly][v0] = (char)doneFlags;

				int otherPoly = curPoly.Other();

				switch (_labels[curPoly][v0]) {
					// The matching edge of the other outline is marked in the same direction,
					// since the walk covers it too.
					case EdgeLabel.SHARED:              //this assumes that all polys are CW
						// Going forward the edge is v1 to v1 + 1 and is keyed by v1; going back it
						// is v1 - 1 to v1 and is keyed by v1 - 1.
						int otherV0 = dir > 0 ? _vNums[curPoly][v1] : _vNums[curPoly][poly0.CircIndex(v1 - 1)];
						doneFlags = _done[otherPoly][otherV0];
						SktMath.SetFlag(ref doneFlags, (uint)doneDir);
						_done[otherPoly][otherV0] = (char)doneFlags;
						break;

					// Here the other outline runs the opposite way, so its edge gets the opposite
					// direction bit.
					case EdgeLabel.SHARED_REV:          //this assumes that all polys are CW 
						uint sense = (uint)(dir > 0 ? 2 : 1);
						otherV0 = dir > 0 ? _vNums[curPoly][poly0.CircIndex(v1 + 1)] : _vNums[curPoly][v1];
						doneFlags = _done[otherPoly][otherV0];
						SktMath.SetFlag(ref doneFlags, sense);
						_done[otherPoly][otherV0] = (char)doneFlags;
						break;

					case EdgeLabel.OUTSIDE:
						if (dir < 0) {
							return;
						}

						bs[otherPoly] = false;
						break;

					case EdgeLabel.INSIDE:              //not used for intersect
					default:
						break;
				}



				//here v0 and v1 may refer to points on poly1, but we use poly0.GetPoint for the point in any case
				pt = poly0.GetPoint(v1);
				if (poly == null) {
					poly = new Polygon(Math.Max(_poly0.Count, _poly1.Count));
					lastZ = pt.Z;
                }
				pt = pt.SetZ(lastZ);
				poly.AddPoint(pt);

				v1 = poly0.CircIndex(v1 + dir);
				v0 = dir > 0 ? v1 : poly0.CircIndex(v1 - 1);

				//the next conditional works for curPoly == 0 - poly0 is curPoly, which consumes _vNums[0], only works for TestPartition
				//for curPoly == 1, we need to follow _vNums[0][_vNums[1][v1]] and not _vNums[0][v1]
				if ((curPoly == polyNum && v1 == vertNum) || (curPoly != polyNum && _vNums[curPoly][v1] == vertNum)) {
					break;
				}

				NextEdge(ref curPoly, ref v1, ref v0, ref dir);
				poly0 = curPoly == 0 ? _poly0 : _poly1;
			}

			// Counter-clockwise loops, loops under 3 points and loops with area under 100 produce
			// no output.
			if (poly.IsCCWXY() || poly.Count < 3 || poly.AreaXY() < 100) {
				return;
			}

			if (bs[0] == false) {
				_pBminA.Add(poly);
			}
			else if (bs[1] == false) {
				_pAminB.Add(poly);
			}
			else {
				_pAandB.Add(poly);
			}
		}

		/// <summary>
		/// At vertex v of outline p, decides whether the walk goes on along p or switches to the
		/// other outline at the paired vertex v0, going forward or backward there. Each candidate
		/// leaving edge gets a SortVal measured from the edge just arrived on, and the smallest
		/// wins. Returns at once when v has no pair. On a switch p, v, e and dir are all rewritten;
		/// otherwise they are left as they were.
		/// </summary>
		void NextEdge(ref int p, ref int v, ref int e, ref int dir) {
			int v0 = _vNums[p][v];               //this is vertex of right poly

			if (v0 == -1) {
				return;
			}
			int v9;
			if (p != 0) {
				v9 = 0;
			}
			else {
				v9 = 1;
			}

			int otherPolyNum = v9;
			Polygon poly = p == 0 ? _poly0 : _poly1;
			Polygon otherPoly = p == 0 ? _poly1 : _poly0;
			int v00 = otherPoly.CircIndex(v0 - 1);
			int v11 = poly.CircIndex(v - 1);
			// After arriving over a shared edge, the other outline's candidate that would go back
			// along that same edge is excluded by setting its value to int.MaxValue below.
			bool sharedReversed = dir == 1 && _labels[p][v11] == EdgeLabel.SHARED_REV ||
				dir == -1 && _labels[p][v] == EdgeLabel.SHARED;

			bool sharedForward = dir == 1 && _labels[p][v11] == EdgeLabel.SHARED ||
				dir == -1 && _labels[p][v] == EdgeLabel.SHARED_REV;

			PointD pt0 = poly.CircGetPoint(v - dir);    //point preceeding intersection
			PointD pt1 = poly.GetPoint(v);               //intersection point
			PointD pt2 = poly.CircGetPoint(v + dir);    //point following intersection on new polygon
			PointD pt0o = otherPoly.CircGetPoint(v0 + 1);   //point following _vNums[v] on otherPoly
			PointD pt1o = otherPoly.GetPoint(v00);          //point preceding _vNums[v] on otherPoly

			PointD ptv0 = pt0 - pt1;
			double offsetAngle = ptv0.SortValue();

			double sort0 = SortVal(pt1, pt2, offsetAngle, _epsilon);     //new poly, forward
			double sort1 = sharedReversed ? int.MaxValue : SortVal(pt1, pt0o, offsetAngle, _epsilon);     //otherPoly, forward
			double sort2 = sharedForward ? int.MaxValue : SortVal(pt1, pt1o, offsetAngle, _epsilon);     //otherPoly, backward

			// Values equal within 1e-11 mean colinear leaving edges; the CCW orientation of pt1,
			// pt2 and the other point decides which value is nudged by 0.001, so the tie has a
			// winner.
			if (SktMath.DoubleEQ(sort0, sort1, 1e-11)) {
				if (Polygon.CCW(pt1, pt2, pt0o) < 0) {    //if next poly pt 2 is colinear with pt0o
					sort1 += .001;
				}
				else {
					sort0 += .001;
				}
			}

			if (SktMath.DoubleEQ(sort0, sort2, 1e-11)) {
				if (Polygon.CCW(pt1, pt2, pt1o) < 0) {     //if next poly pt 2 is colinear with pt1o
					sort2 += .001;
				}
				else {
					sort0 += .001;
				}
			}

			if (sharedReversed || sort0.LT(sort1, _epsilon)) {
				if (sharedForward || sort0.LT(sort2, _epsilon)) {
					return;
				}
			}

			// On a switch, a shared arrival forces the direction that does not retrace it;
			// otherwise forward on the other outline wins when its value is smaller.
			dir = sharedReversed ? -1 : sharedForward ? 1 : sort1.LT(sort2, _epsilon) ? 1 : -1;
			p = otherPolyNum;             //switch to the other polygon

			v = v0;
			// e is the edge index for the new direction: v itself going forward, v - 1 going back.
			e = dir > 0 ? v : otherPoly.CircIndex(v - 1);
		}

		/// <summary>
		/// Gives the direction from p0 to p1 measured from offset; a negative difference has 4
		/// added once, so 1 - 3 = -2 becomes 2.
		/// </summary>
		static double SortVal(PointD p0, PointD p1, double offset, double epsilon) {
			PointD pt0 = p1 - p0;
			double ret = pt0.SortValue(epsilon) - offset;
			if (ret < 0) {
				ret += 4;
			}

			return ret;
		}

		/// <summary>
		/// Reports whether A and B overlap using the same steps as IntersectXYInit, but on local
		/// Polygon objects and arrays, so no instance field is touched and no piece is built.
		/// </summary>
		public static bool StaticIntersectXY(Polygon A, Polygon B, out PolyIntFlag flags, double epsilon) {
			flags = PolyIntFlag.PIF_NO_INTERSECT;
			BoundingCube bcA = A.GetBoundingCube();
			BoundingCube bcB = B.GetBoundingCube();
			if (BoundingCube.OverlapsXY(bcA, bcB, epsilon, false) == false) {
				return false;
			}

			Polygon poly0 = new Polygon(A);
			Polygon poly1 = new Polygon(B);

			if (!poly0.IsCWXY()) {
				poly0.Reverse();
			}
			if (!poly1.IsCWXY()) {
				poly1.Reverse();
			}

			if (!StaticAddIntersectPoints(poly0, poly1, epsilon)) {
				StaticSetInsideFlags(poly0, poly1, epsilon, ref flags);
				return false;
			}

			int[][] vNums = new int[2][];
			EdgeLabel[][] labels = new EdgeLabel[2][];
			for (int i0 = 0; i0 < 2; i0++) {
				Polygon p = i0 == 0 ? poly0 : poly1;
				int cnt = p.Count;
				vNums[i0] = new int[cnt];
				labels[i0] = new EdgeLabel[cnt];
				for (int j = 0; j < cnt; j++) {
					vNums[i0][j] = 0;
					labels[i0][j] = (EdgeLabel)0;
				}
			}

			StaticLabelEdges(poly0, poly1, vNums, labels);

			bool ret = StaticCheckIntersection(poly0, poly1, labels, false, out flags);
			if (!ret) {
				StaticSetInsideFlags(poly0, poly1, epsilon, ref flags);
			}

			return ret;
		}

		/// <summary>
		/// Makes both outlines share exact vertices wherever they touch or cross, within epsilon
		/// plus 1e-06. Each A edge is tested against each B edge after a box reject. A crossing
		/// inside a B edge is inserted into B at once; one at a B end moves that B vertex onto it;
		/// one inside the A edge is queued in temp and inserted after the B scan. Returns true if
		/// any crossing was found or any colinear point was queued; an empty outline gives false.
		/// </summary>
		static bool StaticAddIntersectPoints(Polygon poly0, Polygon poly1, double epsilon) {
			if (poly0.Count == 0 || poly1.Count == 0) {
				return false;
			}

			double epsDist = epsilon + 1e-06;
			GeomD temp = new GeomD(poly1.Count * 2);
			bool ret = false;
			PointD p0 = poly0.P0;

			for (int i = 0; i < poly0.Count; i++) {
				PointD pt0 = p0;
				p0 = poly0.CircGetPoint(i + 1);
				LineSeg seg = new LineSeg(pt0, p0);

				temp.Clear();
				// The edge's longer axis is used to order points along it and to test colinear
				// overlap.
				bool cmpX = Math.Abs(pt0.X - p0.X) > Math.Abs(pt0.Y - p0.Y);
				double max0 = Math.Max(pt0.X, p0.X) + epsDist;
				double min0 = Math.Min(pt0.X, p0.X) - epsDist;
				double max1 = Math.Max(pt0.Y, p0.Y) + epsDist;
				double min1 = Math.Min(pt0.Y, p0.Y) - epsDist;

				PointD p1 = poly1.P0;
                PointD intPt;
				for (int j = 0; j < poly1.Count; j++) {
					PointD qt0 = p1;
					p1 = poly1.CircGetPoint(j + 1);
					if (max0 < qt0.X && max0 < p1.X) {
						continue;
					}

					if (min0 > qt0.X && min0 > p1.X) {
						continue;
					}

					if (max1 < qt0.Y && max1 < p1.Y) {
						continue;
					}

					if (min1 > qt0.Y && min1 > p1.Y) {
						continue;
					}

					LineSeg seg1 = new LineSeg(qt0, p1);
					if (seg.IntersectsXY(seg1, out uint atEndPts, out bool colinear, out intPt, epsDist)) {
						// The crossing takes the Z of the A edge's start.
						intPt = intPt.SetZ(pt0.Z);
						StaticVerifyEndPoints(poly0, poly1, ref intPt, ref pt0, ref p0, 
							ref qt0, ref p1, ref seg, ref atEndPts, epsDist);
						bool aEnd0 = SktMath.IsFlagOn(atEndPts, (uint)IntAtEndPoints.A0);
						bool aEnd1 = SktMath.IsFlagOn(atEndPts, (uint)IntAtEndPoints.A1);
						bool bEnd0 = SktMath.IsFlagOn(atEndPts, (uint)IntAtEndPoints.B0);
						bool bEnd1 = SktMath.IsFlagOn(atEndPts, (uint)IntAtEndPoints.B1);
						if (!aEnd0 && !aEnd1) {
							temp.AddPoint(intPt);
						}

						if (bEnd0 && !bEnd1) {
							PointD nearPt = poly1[j];
							if (!intPt.IsEqualByDistanceXY(nearPt, 0)) {
								poly1.ReplacePointXY(nearPt, intPt);
							}
						}

						if (bEnd1 && !bEnd0) {
							PointD nearPt = poly1.CircGetPoint(j + 1);
							if (!intPt.IsEqualByDistanceXY(nearPt, 0)) {
								poly1.ReplacePointXY(nearPt, intPt);
							}
						}

						if (!bEnd0 && !bEnd1) {
							// The pre-increment skips the inserted point, so the next test starts
							// from the original edge end and the new half edge is not tested again
							// against this A edge.
							poly1.InsertPoint(++j, intPt);
						}

						ret = true;
					}
					else if (colinear) {
						double v0 = cmpX ? pt0.X : pt0.Y;
						double v1 = cmpX ? p0.X : p0.Y;
						double va = cmpX ? qt0.X : qt0.Y;
						double vb = cmpX ? p1.X : p1.Y;

						if (pt0.IsEqualByDistanceXY(qt0, epsDist)) {
							poly1.ReplacePointXY(qt0, pt0);
						}
						else if (pt0.IsEqualByDistanceXY(p1, epsDist)) {
							poly1.ReplacePointXY(p1, pt0);
						}
						else if (v0.GT(Math.Min(va, vb), epsilon) && v0.LT(Math.Max(va, vb), epsilon)) {
							poly1.InsertPoint(++j, pt0);
						}

						if (qt0.IsEqualByDistanceXY(pt0, epsDist)) {
							poly0.ReplacePointXY(pt0, qt0);
						}
						else if (qt0.IsEqualByDistanceXY(p0, epsDist)) {
							poly0.ReplacePointXY(p0, qt0);
							// p0 starts the next A edge, so it follows the snap.
							p0 = qt0;
						}
						else if (va.GT(Math.Min(v0, v1), epsilon) && va.LT(Math.Max(v0, v1), epsilon)) {
							temp.AddPoint(qt0);
						}
					}
				}

				if (!temp.IsEmpty()) {
					// The queue is sorted on the long axis, with the flag set when the edge runs
					// toward smaller values, so points go in edge order.
					bool dir = cmpX ? pt0.X > p0.X : pt0.Y > p0.Y;
					temp.Sort(cmpX ? PointDIndex.X : PointDIndex.Y, dir);
					int j;
					for (j = 0; j < temp.Count; j++) {
						intPt = temp[j];
						// A queued point within epsilon of the vertex before its slot, or of the
						// one after it, is dropped rather than inserted.
						PointD nearPt = poly0.CircGetPoint(i + j);
						if (intPt.IsEqualByDistanceXY(nearPt, epsilon)) {
							temp.RemovePoint(j--);
							continue;
						}

						nearPt = poly0.CircGetPoint(i + j + 1);
						if (intPt.IsEqualByDistanceXY(nearPt, epsilon)) {
							temp.RemovePoint(j--);
							continue;
						}

						// Each point goes right after the previous insertion; two kept points on
						// edge 3 become vertices 4 and 5, i becomes 5 below, and the next pass
						// starts at vertex 6, the old vertex 4.
						poly0.InsertPoint(i + j + 1, intPt);
					}

					i += j;       //after this loop i++ is executed anyway;so this just skips the points we've added!
					ret = true;
				}
			}

			return ret;
		}

		/// <summary>
		/// Turns near-end crossings into exact shared vertices. If the crossing is flagged at an
		/// end of one segment and the other segment has an end within epsilon of it, that vertex is
		/// moved onto the first and its flag set, checked in the order A0, A1, B0, B1. With no flag
		/// set, a crossing within epsilon of any end is flagged, snapped to it and checked once
		/// more through the first branches. The ref points and seg0 are updated so the caller's
		/// loop sees the moved vertices.
		/// </summary>
		static void StaticVerifyEndPoints(Polygon poly0, Polygon poly1, ref PointD intPt, ref PointD p0, ref PointD p1,
			ref PointD q0, ref PointD q1, ref LineSeg seg0, ref uint atEndPts, double epsilon) {
			if (SktMath.IsFlagOn(atEndPts, (uint)IntAtEndPoints.A0)) {
				if (q0.IsEqualByDistanceXY(p0, epsilon)) {
					poly1.ReplacePointXY(q0, p0);
					SktMath.SetFlag(ref atEndPts, (uint)IntAtEndPoints.B0);
					return;
				}

				if (q1.IsEqualByDistanceXY(p0, epsilon)) {
					poly1.ReplacePointXY(q1, p0);
					q1 = p0;
					SktMath.SetFlag(ref atEndPts, (uint)IntAtEndPoints.B1);
					return;
				}

				return;
			}

			if (SktMath.IsFlagOn(atEndPts, (uint)IntAtEndPoints.A1)) {
				if (q0.IsEqualByDistanceXY(p1, epsilon)) {
					poly1.ReplacePointXY(q0, p1);
					SktMath.SetFlag(ref atEndPts, (uint)IntAtEndPoints.B0);
					return;
				}

				if (q1.IsEqualByDistanceXY(p1, epsilon)) {
					poly1.ReplacePointXY(q1, p1);
					q1 = p1;
					SktMath.SetFlag(ref atEndPts, (uint)IntAtEndPoints.B1);
					return;
				}

				return;
			}

			if (SktMath.IsFlagOn(atEndPts, (uint)IntAtEndPoints.B0)) {
				if (p0.IsEqualByDistanceXY(q0, epsilon)) {
					poly0.ReplacePointXY(p0, q0);
					p0 = q0;
					seg0 = new LineSeg(p0, p1);
					SktMath.SetFlag(ref atEndPts, (uint)IntAtEndPoints.A0);
					return;
				}

				if (p1.IsEqualByDistanceXY(q0, epsilon)) {
					poly0.ReplacePointXY(p1, q0);
					p1 = q0;
					seg0 = new LineSeg(p0, p1);
					SktMath.SetFlag(ref atEndPts, (uint)IntAtEndPoints.A1);
					return;
				}

				return;
			}

			if (SktMath.IsFlagOn(atEndPts, (uint)IntAtEndPoints.B1)) {
				if (p0.IsEqualByDistanceXY(q1, epsilon)) {
					poly0.ReplacePointXY(p0, q1);
					p0 = q1;
					seg0 = new LineSeg(p0, p1);
					SktMath.SetFlag(ref atEndPts, (uint)IntAtEndPoints.A0);
					return;
				}

				if (p1.IsEqualByDistanceXY(q1, epsilon)) {
					poly0.ReplacePointXY(p1, q1);
					p1 = q1;
					seg0 = new LineSeg(p0, p1);
					SktMath.SetFlag(ref atEndPts, (uint)IntAtEndPoints.A1);
					return;
				}

				return;
			}

			if (intPt.IsEqualByDistanceXY(p0, epsilon)) {
				SktMath.SetFlag(ref atEndPts, (uint)IntAtEndPoints.A0);
				intPt = p0;
				StaticVerifyEndPoints(poly0, poly1, ref intPt, ref p0, ref p1, ref q0, ref q1, ref seg0, ref atEndPts, epsilon);
				return;
			}

			if (intPt.IsEqualByDistanceXY(p1, epsilon)) {
				SktMath.SetFlag(ref atEndPts, (uint)IntAtEndPoints.A1);
				intPt = p1;
				StaticVerifyEndPoints(poly0, poly1, ref intPt, ref p0, ref p1, ref q0, ref q1, ref seg0, ref atEndPts, epsilon);
				return;
			}

			if (intPt.IsEqualByDistanceXY(q0, epsilon)) {
				SktMath.SetFlag(ref atEndPts, (uint)IntAtEndPoints.B0);
				intPt = q0;
				StaticVerifyEndPoints(poly0, poly1, ref intPt, ref p0, ref p1, ref q0, ref q1, ref seg0, ref atEndPts, epsilon);
				return;
			}

			if (intPt.IsEqualByDistanceXY(q1, epsilon)) {
				SktMath.SetFlag(ref atEndPts, (uint)IntAtEndPoints.B1);
				intPt = q1;
				StaticVerifyEndPoints(poly0, poly1, ref intPt, ref p0, ref p1, ref q0, ref q1, ref seg0, ref atEndPts, epsilon);
				return;
			}
		}

		/// <summary>
		/// Tests A inside B first; B inside A is tried only if that fails. flags is left unchanged
		/// when neither holds.
		/// </summary>
		static void StaticSetInsideFlags(Polygon poly0, Polygon poly1, double epsilon, ref PolyIntFlag flags) {
			if (!StaticSetInsideFlags(0, poly0, poly1, epsilon, ref flags)) {
				StaticSetInsideFlags(1, poly1, poly0, epsilon, ref flags);
			}
		}

		/// <summary>
		/// Samples two vertices, the first and the one at index Count / 2 (0 and 4 for 8 vertices);
		/// both must be inside otherPoly within epsilon. An empty outline never counts as inside.
		/// </summary>
		static bool StaticSetInsideFlags(int pos, Polygon poly, Polygon otherPoly, double epsilon, ref PolyIntFlag flags) {
			if (poly.Count == 0) {
				return false;
			}

			PointD pt0 = poly.P0;
			PointD pt1 = poly.GetPoint(poly.Count / 2);

			if (otherPoly.IsPtInside(pt0, true, out int sideNum, epsilon) &&
				otherPoly.IsPtInside(pt1, true, out sideNum, epsilon)) {

				flags = pos == 0 ? PolyIntFlag.PIF_A_INSIDE_B : PolyIntFlag.PIF_B_INSIDE_A;
				return true;
			}

			return false;
		}

		static void StaticLabelEdges(Polygon poly0, Polygon poly1, int[][] vNums, EdgeLabel[][] labels) {
			StaticFindIntersectPairs(poly0, poly1, vNums);
			StaticLabelEdgesInt(poly0, poly1, vNums, labels, 0);
			StaticLabelEdgesInt(poly0, poly1, vNums, labels, 1);
		}

		/// <summary>
		/// Pairs each A vertex with the first B vertex within 0.001 of it; B's entry keeps the last
		/// A vertex that matched. Unmatched entries on both sides stay -1.
		/// </summary>
		static void StaticFindIntersectPairs(Polygon poly0, Polygon poly1, int[][] vNums) {
			int i;
			for (i = 0; i < poly1.Count; i++) {
				vNums[1][i] = -1;
			}

			for (i = 0; i < poly0.Count; i++) {
				vNums[0][i] = -1;
				PointD p1 = poly0[i];

				for (int j = 0; j < poly1.Count; j++) {
					if (poly1[j].IsEqualByDistanceXY(p1, 0.001)) {
						vNums[0][i] = j;
						vNums[1][j] = i;
                        break;
					}
				}
			}
		}

        /// <summary>
        /// Labels each edge of outline p against the other outline B. An edge whose two ends pair
        /// with consecutive B vertices gets SHARED or SHARED_REV by their order. Otherwise one
        /// point is tested: an unpaired start, else an unpaired end, else the edge midpoint.
        /// </summary>
        static void StaticLabelEdgesInt(Polygon poly0, Polygon poly1, int[][] vNums, EdgeLabel[][] labels, int p) {
            Polygon A, B;
			if (p == 0) {
                A = poly0;
                B = poly1;
            }
            else {
                A = poly1;
                B = poly0;
			}

            // max lets B's last and first vertices count as consecutive: with 5 B vertices max is
            // 4, so pairs 4 then 0 read as SHARED and 0 then 4 as SHARED_REV.
            int max = B.Count - 1;
            for (int i = 0; i < A.Count; i++) {
				int v0 = vNums[p][i];
				int ni = A.CircIndex(i + 1);
				int v1 = vNums[p][ni];

				PointD midPt;
				if (v0 == -1) {
					midPt = A[i];
				}
				else if (v1 == -1) {
					midPt = A[ni];
				}
				else if (v1 == v0 + 1 || (v1 == 0 && v0 == max)) {      //order of vertices are the same
					labels[p][i] = EdgeLabel.SHARED;
					continue;
				}
                else if (v0 == v1 + 1 || (v0 == 0 && v1 == max)) {      //order of vertices are opposite
					labels[p][i] = EdgeLabel.SHARED_REV;
					continue;
				} 
				else {
					midPt = PointD.GetMidPoint(A[i], A[ni]);
				}

				// A point not inside with sideNum -1 is outside; any other sideNum names a B side,
				// and the CCW orientation of the point against that side settles it: 1 gives
				// OUTSIDE, anything else INSIDE.
				if (B.IsPtInside(midPt, true, out int sideNum, 0)) {
					labels[p][i] = EdgeLabel.INSIDE;
				}
				else if (sideNum == -1) {
					labels[p][i] = EdgeLabel.OUTSIDE;
				}
				else {
					B.GetSide(sideNum, out PointD sp, out PointD ep);
					labels[p][i] = Polygon.CCW(sp, ep, midPt) == 1 ? EdgeLabel.OUTSIDE : EdgeLabel.INSIDE;
				}
			}
		}

		//possible states
		//	each is [0] and [1] poly labels
		//	shared/shared,shared_rev,neither_inside, neither_outside, outside/inside,inside,on_border
		//	outside/outside, inside/inside - only CheckIntersection
		static bool StaticCheckIntersection(Polygon poly0, Polygon poly1, EdgeLabel[][] labels, 
			bool bUnion, out PolyIntFlag flags) {

			// ORs every label of each outline into one bit set. Only three exact sets fail: all of
			// A inside with all of B outside, the reverse, and both all outside; anything else,
			// such as A with INSIDE and SHARED, counts as an intersection. Without a union,
			// SHARED_REV bits are ignored, so outlines touching only along reversed shared edges
			// and otherwise outside report no intersection. A labels 4, 4, 4 with B labels 8, 8
			// give c0 = 4, c1 = 8 and PIF_A_INSIDE_B_PT_ON_SIDE.
			uint c0 = 0;
			uint c1 = 0;

			for (int p = 0; p < poly0.Count; p++) {
				SktMath.SetFlag(ref c0, (uint)labels[0][p]);
			}

			for (int p = 0; p < poly1.Count; p++) {
				SktMath.SetFlag(ref c1, (uint)labels[1][p]);
			}

			if (!bUnion) {
				SktMath.ClearFlag(ref c0, (uint)EdgeLabel.SHARED_REV);
				SktMath.ClearFlag(ref c1, (uint)EdgeLabel.SHARED_REV);
			}

			if (c0 == ((uint)EdgeLabel.INSIDE) && c1 == ((uint)EdgeLabel.OUTSIDE)) {
				flags = PolyIntFlag.PIF_A_INSIDE_B_PT_ON_SIDE;
				return false;
			}

			if (c0 == ((uint)EdgeLabel.OUTSIDE) && c1 == ((uint)EdgeLabel.INSIDE)) {
				flags = PolyIntFlag.PIF_B_INSIDE_A_PT_ON_SIDE;
				return false;
			}

			if (c0 == ((uint)EdgeLabel.OUTSIDE) && c1 == ((uint)EdgeLabel.OUTSIDE)) {
				flags = PolyIntFlag.PIF_NO_INTERSECT;
				return false;
			}

			flags = PolyIntFlag.PIF_INTERSECT_OK;
			return true;
		}
	}
}
