using System.Collections.Generic;

namespace Sketch.Sys
{
	//======================================================================
	// Union, intersection and subtraction of polygons, with epsilon tolerant arithmetic.
	public static class PolygonsEpsilon
	{
		//----------------------------------------------------------
		// The only information is in A:
		private static Polygons IsNoWorkToDoForMinus(List<Polygon> A, List<Polygon> B)
		{
			// == {} - anything = {}
			if ((A == null) || (A.Count == 0))
				return new Polygons();

			// >= 2 geons?
			int found = 0;
			// Scanning stops at the second real polygon, because from then on the answer is null
			// whatever the rest of A holds.
			Polygon geon = null;
			for (int i = A.Count - 1; i >= 0; i--)
			{
				if ((A[i] != null) && (A[i].Count >= 3))
				{
					found++;
					if (found == 1)
						geon = A[i];
					else if (found > 1)
						break;
				}
			}
			// {} - anything = {}
			if (found == 0)
				return new Polygons();
			// A could be a union of multiple pieces - we don't solve that here
			if (found > 1)
				return null;

			// 1 geon in A:
			// A - {empty} = A
			if ((B == null) || (B.Count == 0))
				return new Polygons(1) { new Polygon(geon) };
			// check for >=3 point polygons, indicating a real union
			for (int i = B.Count - 1; i >= 0; i--)
				if ((B[i] != null) && (B[i].Count >= 3))
					return null;
			// A - {empty, or < 3 point polygons} = A
			return new Polygons(1) { new Polygon(geon) };
		}

		//----------------------------------------------------------
		// create the output lists we use - one tagged polyref per polygon, A tagged +1, B tagged -1
		private static void Step0_1_CreateLists(List<Polygon> A, List<Polygon> B,
			out List<Vec2Eps> points, out List<List<int>> polyrefs)
		{
			// Points are shared between all polygons; each polyref holds indexes into this one
			// list, so an index change must be applied to every polyref.
			points = new List<Vec2Eps>();

			int Asize = A.Count;
			int Bsize = (B == null) ? 0 : B.Count;

			// There is one polyref per input slot, including null or short polygons, so polyref i
			// keeps lining up with polygon i of CombineLists(A, B) and with its tag.
			polyrefs = new List<List<int>>();
			// Create all the List<int>'s - needed later
			for (int i = 0; i < Asize; i++)
				polyrefs.Add(new ListIntTaged { Tag = 1 });
			for (int i = 0; i < Bsize; i++)
				polyrefs.Add(new ListIntTaged { Tag = -1 });
		}

		//----------------------------------------------------------
		private static void Step5_DeleteNotNeededEdgesForSubtract(List<ListIntTaged> polyrefs, EdgesMapIntArray edges, out EdgesMapInt useEdges)
		{
			useEdges = new EdgesMapInt(edges.size);

			// Delete edges that are not needed for the Remove Algorithm
			// Sift through all edges, and just keep the ones we need
			var keys = edges.GetKeys(); // big sift, so make sure we don't keep creating this array each loop
			for (int i = keys.Length - 1; i >= 0; i--)
			{
				IntPair pair = keys[i];
				int ans = Step5AssignEdgeSubtract(edges[pair], polyrefs);
				if (ans != 0)
					useEdges[pair] = ans;
			}

			// After the sift, dead-end edges are pruned so the trace in Step 6 only meets closed
			// loops.
			RemoveDeadEndsRepeat(useEdges);
		}
		//-----------------------------------------------------
		// Classify each edge as to what happens if it were in our shape.
		// Return 0 if it isn't part of A minus B, else the wind it keeps
		private static int Step5AssignEdgeSubtract(int[] edgeinsides, List<ListIntTaged> polyrefs)
		{
			if ((edgeinsides == null) || (polyrefs == null))
				return 0;

			// Over the edge's per-polygon tags, A polygons (tag > 0) fold into from and B polygons
			// (tag < 0) into facetss: 0 means no B polygon touched it, a single wind means every
			// touching polygon agreed, and 10 means inside one or winds that disagree.
			int from = 0;
			int facetss = 0;

			for (int i = edgeinsides.Length - 1; i >= 0; i--)
			{
				int tag = polyrefs[i].Tag;
				int e = edgeinsides[i];

				if (tag < 0)
				{
					if ((facetss != 10) && (e != 0))
					{
						if (facetss == 0)
							facetss = e;
						else if (facetss != e)
							facetss = 10;
					}
				}
				else
				{
					if ((from != 10) && (e != 0))
					{
						if (from == 0)
							from = e;
						else if (from != e)
							from = 10;
					}
				}
			}

			// An edge inside some B polygon, or where B's winds disagree, is removed by B and
			// never survives the subtraction.
			if (facetss == 10)
				return 0;

			if (from == 0)
				return 0; // outside the A-shape

			// An edge inside A survives only where it lies on B's boundary; it is kept with B's
			// wind flipped, so the hole's rim is traced the opposite way to B.
			if (from == 10)
			{
				if (facetss == 0)
					return 0;
				return -facetss;
			}

			// An edge shared by A and B with the same wind is cut out by B; A's wind is kept only
			// where B has no say or winds the other way.
			if (from == facetss)
				return 0;

			return from;
		}

		//----------------------------------------------------------
		// Main function: A minus B, one Polygon minus another one
		public static Polygons AminusBXY(Polygon A, Polygon B, List<Polygon> returnHoles, double epsilon)
		{
            // A single polygon is wrapped in one-element lists so the list overload does all the
            // work.
            List<Polygon> AA = new List<Polygon>(1);
            AA.Add(A);
            List<Polygon> BB = new List<Polygon>(1);
            BB.Add(B);
            return AminusBXY(AA, BB, returnHoles, epsilon);
        }

        public static Polygons AminusBXY(List<Polygon> A, List<Polygon> B, List<Polygon> returnHoles, double epsilon)
		{
			// Check to make sure we have something real to subtract
			Polygons ismt = IsNoWorkToDoForMinus(A, B);
			// A non-null result means the answer is already known (an empty set, or a copy of A's
			// only polygon) and no edges are built.
			if (ismt != null)
				return ismt;

			// Step:0
			List<Vec2Eps> points;
			List<List<int>> polyrefs;
			Step0_1_CreateLists(A, B, out points, out polyrefs);
			Step0_2_PopulateLists(CombineLists(A, B), epsilon, points, polyrefs);

			// Step:1 combine points that are too close together
			Step1_CombinePointsTooClose(points, polyrefs); // ignore returns

			// Step:2  Find intersections & Fix polys, points, edges, etc
			if (Step2_FindIntersections(points, polyrefs)) // should speed up
				Step1_CombinePointsTooClose(points, polyrefs); // ignore returns

			// Step:3 & 4 Combined for speed, using General Case
			EdgesMapIntArray edges;
			Step3_AddEdgesTagInsideOfParentPolyGeneral(points, polyrefs, out edges);
			Step4_TagInsidesOfPolysGeneral(points, polyrefs, edges);

			// Step:5 Keep, delete, other edges - Path Choose Special
			EdgesMapInt useEdges;
			// Step 5 reads the Tag, so every polyref must still be a ListIntTaged; a plain
			// List<int> would turn into null in Convert.
			Step5_DeleteNotNeededEdgesForSubtract(Convert(polyrefs), edges, out useEdges);

			// Step:6 Trace, make new shapes
			EdgesMapInt edgesWind = new EdgesMapInt(useEdges);
			// The argument order differs from the union call on purpose: useEdges goes as the wind
			// map and the copy is the one used up.
			return Step6_TraceNewPolygonsForUnion(returnHoles, points, edgesWind, useEdges);
		}

		//----------------------------------------------
		private static List<ListIntTaged> Convert(List<List<int>> input)
		{
			List<ListIntTaged> ans = new List<ListIntTaged>();
			for (int i = 0, imax = input.Count; i < imax; i++)
				ans.Add(input[i] as ListIntTaged);
			return ans;
		}

		//----------------------------------------------
		private static List<Polygon> CombineLists(List<Polygon> a, List<Polygon> b)
		{
			List<Polygon> ans = new List<Polygon>();
			int amax = (a == null) ? 0 : a.Count;
			for (int i = 0; i < amax; i++)
				ans.Add(a[i]);
			int bmax = (b == null) ? 0 : b.Count;
			for (int i = 0; i < bmax; i++)
				ans.Add(b[i]);
			return ans;
		}

		//----------------------------------------------------------
		// Determine the winding of every polygon
		private static int[] ClassifyWindOfPolygons(List<Vec2Eps> points, List<List<int>> polyrefs)
		{
			int[] ans = new int[polyrefs.Count];
			for (int i = 0; i < polyrefs.Count; i++)
				ans[i] = ClassifyWindOfPolygon(points, polyrefs[i]);
			return ans;
		}

		// Determine the winding of a single polygon
		private static int ClassifyWindOfPolygon(List<Vec2Eps> points, List<int> polyref)
		{
			int count = polyref.Count;
			if (count < 3)
				return 0;

			// This sums the cross products of consecutive vertices, closing edge included, which
			// gives twice the signed area; the shoelace rule on (0,0),(1,0),(0,1) gives +1.
			DoubleEps area = points[polyref[count - 1]] % points[polyref[0]];
			for (int i = 0; i < count - 1; i++)
				area += points[polyref[i]] % points[polyref[i + 1]];

			// The sign is taken with no epsilon, so a tiny but non-zero area still gets a wind of
			// +1 or -1; only an exact zero gives 0.
			return area.Sign_NoEps;
		}

		//----------------------------------------------------------
		private static bool IsHole(List<int> polyref, int wind, EdgesMapInt edgesWind)
		{
			// See if any of the edges are not filled according to wind
			for (int i = 0; i < polyref.Count; i++)
			{
				int p1 = polyref[i];
				int p2 = polyref[(i + 1) % polyref.Count];
				// Edges are stored with one key per unordered pair, signed for the low-to-high
				// direction, so the sign is flipped when the loop walks high-to-low.
				if ((edgesWind[p1, p2] * ((p1 < p2) ? +1 : -1)) == wind)
					return false; // Found a straight wind edge
			}

			// A loop with no edge that agrees with its own wind is said to be a hole.
			return true;
		}

		//----------------------------------------------------------
		private static bool IsEdgeInside(List<Vec2Eps> points, List<int> polyref, int ref1, int ref2, Vec2Eps pt)
		{
			// An edge that is one of the polygon's own sides is on it, not inside it.
			if (DoesPolyContainEdge(polyref, ref1, ref2))
				return false;
			return IsPointInside(points, polyref, pt);
		}

		//----------------------------------------------------------
		private static bool IsPointInside(List<Vec2Eps> points, List<int> polyref, int pindex, Vec2Eps pt)
		{
			// A vertex of the polygon itself counts as not inside it.
			if (polyref.Contains(pindex))
				return false;
			return IsPointInside(points, polyref, pt);
		}

		//----------------------------------------------------------
		// Using points that are colinear w/ our ray throws off the -1, 0, +1
		// determinate routines. So we use a bounded check: first the bounding box,
		// then a ray that passes through no vertex - one of 8 fixed directions,
		// else one through the middle of an edge - and see if it crosses the
		// sides an odd number of times.
		private static bool IsPointInside(List<Vec2Eps> points, List<int> polyref, Vec2Eps pt)
		{
			BoundsEps2 bounds = new BoundsEps2();
			foreach (int index in polyref)
				bounds.Add(points[index]);
			// The cheap bounding-box test comes first and rejects most points before any ray is
			// cast.
			if (!bounds.IsInside(pt))
				return false;

			// If no good direction is found, dir is the default vector and the crossing count that
			// follows has no clear meaning.
			Vec2Eps dir = GetGoodDir(points, polyref, pt);
			int crossings = 0;
			for (int i = 0; i < polyref.Count; i++)
			{
				int next = (i + 1) % polyref.Count;
				Vec2Eps p1 = points[polyref[i]];
				Vec2Eps p2 = points[polyref[next]];
				if (LineSegmentEps2.LineSegRayCrossIntersect(p1, p2, pt, dir))
					crossings++;
			}
			// An odd number of crossings means the point is inside, e.g. 1 crossing = inside, 2 =
			// outside.
			return (crossings % 2) != 0;
		}

		//----------------------------------------------------------
		// Find a ray direction from pt that doesn't go through any vertex of the polygon
		public static Vec2Eps GetGoodDir(List<Vec2Eps> points, List<int> polyref, Vec2Eps pt)
		{
			for (int i = raydir8.Length - 1; i >= 0; i--)
			{
				Vec2Eps dir = raydir8[i];
				if (IsGoodRay(points, polyref, pt, dir))
					return dir;
			}

			// Try the middle of every edge
			for (int i = 0; i < polyref.Count; i++)
			{
				int next = (i + 1) % polyref.Count;
				// The middle of an edge gives a direction towards that edge; it is tried only once
				// all eight fixed directions hit a vertex.
				Vec2Eps mid = (points[polyref[i]] + points[polyref[next]]) / 2 - pt;
				Vec2Eps dir = new Vec2Eps(mid.X.v, mid.Y.v);
				if (IsGoodRay(points, polyref, pt, dir))
					return dir;
			}

			return default(Vec2Eps);
		}

		//----------------------------------------------------------
		// A ray is good if no vertex lies on it (in front of pt)
		public static bool IsGoodRay(List<Vec2Eps> points, List<int> polyref, Vec2Eps pt, Vec2Eps dir)
		{
			for (int i = 0; i < polyref.Count; i++)
			{
				Vec2Eps toPoint = points[polyref[i]] - pt;
				DoubleEps cross = dir % toPoint;
				// A vertex lies on the ray when the cross product is zero and the dot product is
				// positive, so it is in front of pt; vertices behind pt do not matter.
				if ((cross.Sign == 0) && ((dir ^ toPoint).Sign == 1))
					return false;
			}
			return true;
		}

		private static readonly Vec2Eps[] raydir8 = new Vec2Eps[]
		{
			new Vec2Eps(1, 0), new Vec2Eps(1, 1), new Vec2Eps(0, 1), new Vec2Eps(-1, 1),
			new Vec2Eps(-1, 0), new Vec2Eps(-1, -1), new Vec2Eps(0, -1), new Vec2Eps(1, -1)
		};

		//----------------------------------------------------------
		// Translate every hit Polygons to use Polllyrefs
		private static void Step0_2_PopulateLists(List<Polygon> polygons, double epsilon,
			List<Vec2Eps> points, List<List<int>> polyrefs)
		{
			int counter = 0;
			for (int i = 0, imax = polygons.Count; i < imax; i++)
			{
				Polygon poly = polygons[i];
				if ((poly == null) || (poly.Count < 3))
					continue;

				// polyrefs[i] matches polygons[i] because both come from the same combined order,
				// and skipped polygons leave their polyref empty.
				List<int> polyref = polyrefs[i];

				foreach (var point in poly)
				{
					// Each input point is a new entry even when it repeats an earlier one; Step 1
					// merges the duplicates later.
					Vec2Eps v = new Vec2Eps(point, epsilon);
					points.Add(v);
					polyref.Add(counter);
					counter++;
				}
			}
		}

		//----------------------------------------------------------
		// Combine points that are so close together they could be equal
		private static bool Step1_CombinePointsTooClose(List<Vec2Eps> points, List<List<int>> polyrefs)
		{
			bool found = false;
			List<List<int>> combinings = new List<List<int>>();
			for (int i = 0; i < points.Count; i++)
			{
				for (int j = i + 1; j < points.Count; j++)
				{
					Vec2Eps mid = (points[i] + points[j]) / 2;
					// Two points are merged when their midpoint could equal either of them, i.e.
					// they lie within the epsilon tolerance.
					if (mid.CouldBeEqual(points[i]) || mid.CouldBeEqual(points[j]))
					{
						AddUnique(combinings, i, j);
						found = true;
					}
				}
			}

			// This is O(n^2) in the point count; merged groups become one new point and the old
			// indexes are deleted.
			CombinePointsUpdatePolysDeleteUnused(combinings, points, polyrefs);
			Cleanup(points, polyrefs);
			return found;
		}

		//----------------------------------------------------------
		// Find all intersections between the polygons, and insert them as points
		private static bool Step2_FindIntersections(List<Vec2Eps> points, List<List<int>> polyrefs)
		{
			bool found = false;
			List<InsertPoint>[] pointinserts = new List<InsertPoint>[polyrefs.Count];
			for (int i = 0; i < pointinserts.Length; i++)
				pointinserts[i] = new List<InsertPoint>();

			for (int i = 0; i < polyrefs.Count; i++)
				for (int j = i + 1; j < polyrefs.Count; j++)
					found |= FindIntersectionsPolyPoly(i, j, points, polyrefs, pointinserts);

			// Insert from the back, so the earlier insert positions stay valid
			for (int i = 0; i < pointinserts.Length; i++)
			{
				List<InsertPoint> inserts = pointinserts[i];
				// Sorting by position in the polygon, then along the edge, means inserting from
				// the back leaves the earlier "where" values valid.
				inserts.Sort(CompareInsertPoints);
				for (int j = inserts.Count - 1; j >= 0; j--)
				{
					InsertPoint insert = inserts[j];
					polyrefs[i].Insert(insert.where, insert.what);
				}
			}
			return found;
		}

		//----------------------------------------------------------
		private static bool FindIntersectionsPolyPoly(int poly1, int poly2, List<Vec2Eps> points, List<List<int>> polyrefs, List<InsertPoint>[] pointinserts)
		{
			bool found = false;
			List<int> polyref1 = polyrefs[poly1];
			List<int> polyref2 = polyrefs[poly2];
			for (int i = 0; i < polyref1.Count; i++)
			{
				int ref1a = polyref1[i];
				int ref1b = polyref1[(i + 1) % polyref1.Count];
				Vec2Eps p1a = points[ref1a];
				Vec2Eps p1b = points[ref1b];
				for (int j = 0; j < polyref2.Count; j++)
				{
					int ref2a = polyref2[j];
					int ref2b = polyref2[(j + 1) % polyref2.Count];
					Vec2Eps p2a = points[ref2a];
					Vec2Eps p2b = points[ref2b];

					LineSegLineSegInfo info = LineSegmentEps2.LineSegLineSegIntersectSmallestEpsilon(p1a, p1b, p2a, p2b);
					if (info.intersect != null)
					{
						IntersectInfo intersect = info.intersect;
						bool inside1 = !intersect.L1P0 && !intersect.L1P1;
						bool inside2 = !intersect.L2P0 && !intersect.L2P1;
						// A crossing at an end of both edges is already a vertex; only edges with
						// the crossing strictly inside get the new point.
						if (inside1 || inside2)
						{
							// a new point, inserted in the edge(s) it isn't an end of
							points.Add(intersect.intersectPt);
							int newIndex = points.Count - 1;
							if (inside1)
								pointinserts[poly1].Add(new InsertPoint(i + 1, newIndex, intersect.L1t));
							if (inside2)
								pointinserts[poly2].Add(new InsertPoint(j + 1, newIndex, intersect.L2t));
							found = true;
						}
					}
					else if (info.colinear != null)
					{
						// overlapping edges: insert the end points lying on the other edge
						ColinearInfo colinear = info.colinear;
						if (colinear.L1P0)
						{
							// A colinear end point of one edge that lies on the other edge is
							// reused by its own index rather than copied.
							pointinserts[poly2].Add(new InsertPoint(j + 1, ref1a, colinear.L1P0t));
							found = true;
						}
						if (colinear.L1P1)
						{
							pointinserts[poly2].Add(new InsertPoint(j + 1, ref1b, colinear.L1P1t));
							found = true;
						}
						if (colinear.L2P0)
						{
							pointinserts[poly1].Add(new InsertPoint(i + 1, ref2a, colinear.L2P0t));
							found = true;
						}
						if (colinear.L2P1)
						{
							pointinserts[poly1].Add(new InsertPoint(i + 1, ref2b, colinear.L2P1t));
							found = true;
						}
					}
				}
			}
			return found;
		}

		//----------------------------------------------------------
		// Tag every edge with the wind it has in each polygon that uses it
		private static void Step3_AddEdgesTagInsideOfParentPolyGeneral(List<Vec2Eps> points, List<List<int>> polyrefs, out EdgesMapIntArray edges)
		{
			int pointCount = points.Count;
			int polyCount = polyrefs.Count;
			int[] winds = ClassifyWindOfPolygons(points, polyrefs);
			EdgesMapIntArray ans = new EdgesMapIntArray(pointCount, polyCount);
			for (int h = 0; h < polyCount; h++)
			{
				int wind = winds[h];
				List<int> polyref = polyrefs[h];
				for (int i = 0, imax = polyref.Count; i < imax; i++)
				{
					int from = polyref[i];
					int to = polyref[(i + 1) % imax];
					// The value stored is the polygon's wind signed by edge direction: polygon h
					// gives +wind if it goes low-to-high index, else -wind.
					ans[from, to, h] = wind * ((from < to) ? +1 : -1);
				}
			}
			edges = ans;
		}

		//----------------------------------------------------------
		// Tag every edge that lies inside a polygon with 10 for that polygon
		private static void Step4_TagInsidesOfPolysGeneral(List<Vec2Eps> points, List<List<int>> polyrefs, EdgesMapIntArray edges)
		{
			int pointCount = points.Count;
			int polyCount = polyrefs.Count;
			bool[,] pointInside = new bool[pointCount, polyCount];
			for (int i = 0; i < pointCount; i++)
			{
				Vec2Eps pt = points[i];
				for (int h = 0; h < polyCount; h++)
					pointInside[i, h] = IsPointInside(points, polyrefs[h], i, pt);
			}

			var keys = edges.GetKeys();
			for (int i = keys.Length - 1; i >= 0; i--)
			{
				IntPair pair = keys[i];
				Vec2Eps mid = (points[pair.a] + points[pair.b]) / 2;
				for (int h = 0; h < polyCount; h++)
				{
					// 10 replaces the wind tag, so an edge inside polygon h loses any boundary
					// meaning it had for h.
					if (pointInside[pair.a, h] || pointInside[pair.b, h] || IsEdgeInside(points, polyrefs[h], pair.a, pair.b, mid))
						edges[pair, h] = 10;
				}
			}
		}

		//***
		// UNION, returns the outside of this shape, and the holes if asked for
		//***

		//----------------------------------------------------------
		private static void Step0_1_CreateLists(List<Polygon> polys, out List<Vec2Eps> points, out List<List<int>> polyrefs)
		{
			points = new List<Vec2Eps>();

			int size = polys.Count;
			polyrefs = new List<List<int>>(size);
			for (int i = 0; i < size; i++)
				polyrefs.Add(new List<int>());
		}

		//-----------------------------------------------------
		// Degenerate cases:
		// 1. No polygons
		// 2. No polygon with 3 or more points
		// 3. Only one polygon with 3 or more points
		private static Polygons IsNoWorkToDo(List<Polygon> polys)
		{
			// UnionAll({}) == {}
			if (polys == null)
				return new Polygons();
			if (polys.Count == 0)
				return new Polygons();

			// UnionAll( {},{},{},{},{},{},{}, ... , {} ) == {}
			int found = 0;
			Polygon polyfound = null;
			for (int i = polys.Count - 1; i >= 0; i--)
			{
				if ((polys[i] != null) && (polys[i].Count >= 3))
				{
					// Unlike the minus check this does not stop at two, it only counts; any count
					// above one needs the full algorithm.
					found++;
					if (found == 1)
						polyfound = polys[i];
				}
			}
			if (found == 0)
				return new Polygons();

			// could union everything into 1 poly, but that's
			//  not the job of this function - needs more analysis
			if (found > 1)
				return null;

			// UnionAll( ANYTHING ) == ANYTHING
			return new Polygons(1) { new Polygon(polyfound) };
		}

		//***************
		// This function handles self-intersecting or wrongly wound polygons
		public static Polygons UnionAllPolysXY(List<Polygon> polys, double epsilon)
		{
			return UnionAllPolysXY(polys, null, epsilon);
		}

		//***************
		public static Polygons UnionAllPolysXY(List<Polygon> polys, List<Polygon> returnHoles, double epsilon)
		{
			// Check for a degenerate case
			Polygons ismt = IsNoWorkToDo(polys);
			if (ismt != null)
				return ismt; // exit if done

			// Make the output lists, points and polyrefs, about to fill them all in
			List<Vec2Eps> points;
			List<List<int>> polyrefs;
			Step0_1_CreateLists(polys, out points, out polyrefs);

			// Go thru all polygons, translate Polygons to polyrefs
			//  Combine points that are too close, remove dup points
			Step0_2_PopulateLists(polys, epsilon, points, polyrefs);
			Step1_CombinePointsTooClose(points, polyrefs); //** returns safe to ignore

			// Step:2  Find intersections & Fix polys, points, edges, etc
			if (Step2_FindIntersections(points, polyrefs)) // should speed up
				Step1_CombinePointsTooClose(points, polyrefs); // combine any points that are now too close

			// Step:3 Count how often each edge is used
			EdgesMapInt edges;
			Step3_MarkEdgesForUnion(points, polyrefs, out edges);

			// Step:4 Mark edges inside
			// Now figure out which ones are inside the union of all polygons,
			// edges that are inside we wont even consider for the union alg.
			EdgesMapInt edgesWind; // we're ok to return this b/c we make a copy of it for Step5
			EdgesMapBool edgesIn;
			// Edges with a point inside some polygon are marked for removal, which leaves the
			// outer boundary of the union.
			Step4_MarkInsidesForUnion(points, polyrefs, edges, out edgesWind, out edgesIn);

			// edges is pruned in place; edgesWind is a separate map that still holds the wind of
			// every edge.
			Step5_DeleteNotNeededEdgesForUnion(edges, edgesIn);

			return Step6_TraceNewPolygonsForUnion(returnHoles, points, edges, edgesWind);
		} //***************

		//----------------------------------------------------------
		// Count how often each edge is used by the polygons
		private static void Step3_MarkEdgesForUnion(List<Vec2Eps> points, List<List<int>> polyrefs, out EdgesMapInt edges)
		{
			EdgesMapInt ans = new EdgesMapInt(points.Count);
			// Add up all those edges
			foreach (var polyref in polyrefs)
			{
				for (int i = 0, imax = polyref.Count; i < imax; i++)
				{
					int from = polyref[i];
					int to = polyref[(i + 1) % imax];

					ans.IncrementElement(from, to);
				}
			}
			edges = ans;
		}

		//-----------------------------------------------------
		// Mark INSIDE edges for deletion for Union only!
		// For Union - all edges that are inside shouldn't ever be used
		//  when forming a new poly
		// edgesWind tells which way each edge winds, 10 == both ways
		private static void Step4_MarkInsidesForUnion(List<Vec2Eps> points, List<List<int>> polyrefs,
			EdgesMapInt edges, out EdgesMapInt edgesWind, out EdgesMapBool edgesIn)
		{
			// Get edgesWind that tells us what winding all the edges go, if all positive = filled
			EdgesMapInt ans = MarkEdgesSides(points, polyrefs);

			bool[] pointInside = new bool[points.Count];
			for (int i = 0; i < pointInside.Length; i++)
				pointInside[i] = IsPointInside(points, polyrefs, i);

			// Then use that info to determine if this edge is in the union inside the polys (which will never be used to make the Union)
			// Then we can just delete that edge now. If we have edges_wind == 10, we want to say it's inside. There is no other reason
			// for it to be ten.
			EdgesMapBool edgesinside = new EdgesMapBool(points.Count);
			var keys = edges.GetKeys(); // big sift, so make sure we don't keep creating this array each loop
			for (int i = keys.Length - 1; i >= 0; i--)
			{
				IntPair pair = keys[i];
				// if either point is inside, the edge shouldn't be used
				// if the edge is marked as inside, the edge shouldn't be used
				if (pointInside[pair.a] || pointInside[pair.b] || (ans[pair] == 10) || IsEdgeInside(points, polyrefs, pair.a, pair.b))
					edgesinside[pair.a, pair.b] = true;
			}
			edgesWind = ans;
			edgesIn = edgesinside;
		}

		//-----------------------------------------------------
		// Basically Classify_Sides_Only(2d) in general case
		private static EdgesMapInt MarkEdgesSides(List<Vec2Eps> points, List<List<int>> polyrefs)
		{
			EdgesMapInt edges = new EdgesMapInt(points.Count);
			int[] windPolygons = ClassifyWindOfPolygons(points, polyrefs);

			for (int h = 0; h < polyrefs.Count; h++)
			{
				int wind = windPolygons[h];
				if (wind == 0)
					continue; // skip no area polygons
				List<int> polyref = polyrefs[h];
				for (int i = 0; i < polyref.Count; i++)
				{
					int from = polyref[i];
					int to = polyref[(i + 1) % polyref.Count];

					IntPair pair = new IntPair(from, to);
					int eq = edges[pair];

					// 10 is final; once winds have clashed, later polygons cannot change it back.
					if (eq == 10)
						continue; // Can't change this edge anymore

					int set = wind * (from < to ? +1 : -1);
					if (eq == set)
						continue;

					if (eq == 0)
						edges[pair] = set;
					else
						edges[pair] = 10;
				}
			}
			return edges;
		}

		//----------------------------------------------------------
		// Determine if a single point is truly inside ANY of the polygons or not
		private static bool IsPointInside(List<Vec2Eps> points, List<List<int>> polyrefs, int pindex)
		{
			Vec2Eps pt = points[pindex];
			foreach (List<int> polyref in polyrefs)
				if (IsPointInside(points, polyref, pindex, pt))
					return true;

			return false;
		}

		//----------------------------------------------------------
		// Determine if an edge (its midpoint) is truly inside ANY of the polygons or not
		private static bool IsEdgeInside(List<Vec2Eps> points, List<List<int>> polyrefs, int ref1, int ref2)
		{
			Vec2Eps p1 = points[ref1];
			Vec2Eps p2 = points[ref2];
			Vec2Eps avg = (p1 + p2) / 2;
			foreach (List<int> polyref in polyrefs)
				if (IsEdgeInside(points, polyref, ref1, ref2, avg))
					return true;

			return false;
		}

		//----------------------------------------------------------
		// Delete edges in the union of all polygons, and then also delete dead ends
		private static void Step5_DeleteNotNeededEdgesForUnion(EdgesMapInt edges, EdgesMapBool edgesIn)
		{
			DeleteInsideEdges(edges, edgesIn);
			RemoveDeadEndsRepeat(edges);
		}

		//-----------------------------------------------------
		// This deletes ALL INSIDE edges for the union polys
		private static void DeleteInsideEdges(EdgesMapInt edges, EdgesMapBool edgesin)
		{
			var keys = edgesin.GetKeys(); // big sift, so make sure we don't keep creating this array each loop
			for (int i = keys.Length - 1; i >= 0; i--)
				edges.Remove(keys[i]);
		}

		//**************
		// Build Union, and the holes if returnHoles is given
		private static Polygons Step6_TraceNewPolygonsForUnion(List<Polygon> returnHoles, List<Vec2Eps> points, EdgesMapInt edges, EdgesMapInt edgesWind)
		{
			// Work our way thru all polygons we can form with the remaining edges
			List<List<int>> answerindexes = Step6_GetPolygonsByIndex(edges, edgesWind, points);

			// Finish off by classifying polys and converting from indexes (ListInt's) to
			// array of Vec2 (points), then Vec2's to real (PointD)'s
			int[] winds = ClassifyWindOfPolygons(points, answerindexes);
			List<List<int>> polyHoleRef = (returnHoles == null) ? null : new List<List<int>>();
			List<List<int>> polyAnswerRef = new List<List<int>>();

			for (int i = 0; i < answerindexes.Count; i++)
			{
				List<int> answerindex = answerindexes[i];
				// The same map can be used for the hole test after tracing because edgesWind is
				// never changed by the trace.
				if (IsHole(answerindex, winds[i], edgesWind))  // edges won't change, so we can use the modified edgesWind
				{
					if (polyHoleRef != null)
						polyHoleRef.Add(answerindex);
				}
				else
					polyAnswerRef.Add(answerindex);
			}

			if (polyHoleRef != null) // are we returning holes?
			{
				Polygons holes = AddPolygonsFromIndexes(points, polyHoleRef);
				returnHoles.AddRange(holes);
			}

			return AddPolygonsFromIndexes(points, polyAnswerRef);
		}

		//**************
		private static List<List<int>> Step6_GetPolygonsByIndex(EdgesMapInt edges, EdgesMapInt edgesWind, List<Vec2Eps> points)
		{
			List<List<int>> polys_by_index = new List<List<int>>();

			// Start a new polygon until we are out of places to go
			int startPoint;
			while ((startPoint = Step6_GetAStartIndex(edges)) >= 0)
			{
				int current = startPoint;
				int old = -1;

				List<int> segment = new List<int>();
				segment.Add(startPoint);

				for (; ; )
				{
					// Find forward index
					int forward = Step6_GetNextIndexAlongAnEdge(edges, edgesWind, points, current, old); // one way

					// Handle no forward
					if (forward < 0)
						return polys_by_index;

					// Handle return to beginning sucessfully
					if (forward == startPoint)
						break;

					// Found a segment that contains itself, cut out the loop and repeat
					int backsearch;
					// Coming back to a point other than the start means a smaller loop; the
					// lead-in before it is cut off and only the loop is kept.
					if ((backsearch = segment.IndexOf(forward)) >= 0)
					{
						segment.RemoveRange(0, backsearch);
						break;
					}

					// Add to this segment list, keep marching
					segment.Add(forward);

					old = current;
					current = forward;
				}

				// Remove all edges we used
				for (int i = 0; i < segment.Count; i++)
				{
					int from = segment[i];
					int to = segment[(i + 1) % segment.Count];
					// The edge closing the loop is removed too, because of the wrap-around at the
					// last index.
					edges.Remove(from, to);
				}

				polys_by_index.Add(segment);

				// Taking out a loop can leave dangling edges, which are cleared before the next
				// start is chosen.
				RemoveDeadEndsRepeat(edges);
			}
			return polys_by_index;
		}

		//----------------------------------------------------------
		private static int Step6_GetAStartIndex(EdgesMapInt edges)
		{
			// Find a good starting point - as good as any
			int imax = edges.size;
			for (int i = 0; i < imax; i++)
				if (edges.GetTotalHitsInRow(i) >= 2)
					return i;
			return -1;
		}

		//----------------------------------------------------------
		private static int Step6_GetNextIndexAlongAnEdge(EdgesMapInt edges, EdgesMapInt edgesWind, List<Vec2Eps> points, int from, int beforefrom)
		{
			// Spring start, just return anything
			if (beforefrom == -1)
			{
				List<int> first = edges.GetCorrespondingPointOnEdges(from);
				if (first.Count == 0)
					return -1;
				// The first step has no incoming edge to judge by, so any neighbour will do.
				return first[0];
			}

			// Get all the list of edges we can possibly use
			List<int> possibles = edges.GetCorrespondingPointOnEdges(from, beforefrom);
			if (possibles.Count == 0)
				return -1;

			// Go straight, if you can
			if (possibles.Count == 1)
				return possibles[0];

			//-------------------------------------------
			// Keep only the edges whose wind matches the side we came from
			int winddir = edgesWind[beforefrom, from] * ((beforefrom < from) ? +1 : -1);
			Step6_EliminateWrongSidesInside(possibles, from, winddir, edgesWind);

			if (possibles.Count == 0)
				return -1;

			if (possibles.Count == 1)
				return possibles[0];

			//-------------------------------------------
			// Step through all possible paths, and return best choice
			return Step6_PickTightestTurn(possibles, from, beforefrom, winddir, points);
		}
		//----------------------------------------------------------
		private static void Step6_EliminateWrongSidesInside(List<int> possibles, int from, int insideSideOfPreEdge, EdgesMapInt edgesWind)
		{
			// Eliminate ones we can't use, based on which side of the edge wind we're on
			for (int i = possibles.Count - 1; i >= 0; i--)
			{
				int to = possibles[i];
				if ((edgesWind[from, to] * ((from < to) ? +1 : -1)) != insideSideOfPreEdge)
					possibles.RemoveAt(i);
			}
		}
		//-----------------------------------------
		// Looking for a route from the direction from edge, that has the tightest turn
		// towards the inside side of the previous edge.
		private static int Step6_PickTightestTurn(List<int> possibles, int from, int beforefrom, int insideSideOfPreEdge, List<Vec2Eps> points)
		{
			Vec2Eps f1 = points[from];
			// Both directions are unit vectors, so the dot product lies in [-1, 1].
			Vec2Eps b1 = (f1 - points[beforefrom]).Normal(); // so we can span a full 180+ degree range, if necc
			int answer = -1;
			// 10 is above any possible score, so the first candidate always sets answer.
			double smallestturn = 10;
			for (int i = possibles.Count - 1; i >= 0; i--)
			{
				int possible = possibles[i];
				Vec2Eps newdir = (points[possible] - f1).Normal();

				// sidesinlr runs from -2 (straight back) to 0 (straight on); together with the
				// side sign below, turns towards the inside score lowest.
				double sidesinlr = (b1 ^ newdir).v - 1;
				int dblec = ((b1 % newdir).IsGreaterOrEqualZero()) ? 1 : -1;
				double turnin = insideSideOfPreEdge * dblec;
				double correctedturnin = (turnin >= 0) ? sidesinlr : -sidesinlr;
				if (correctedturnin < smallestturn)
				{
					smallestturn = correctedturnin;
					answer = possible;
				}
			}

			return answer;
		}

		//**************
		public static Polygons IntersectAllPolysXY(Polygon A, Polygon B, double epsilon)
		{
			return IntersectAllPolysXY(new List<Polygon>(2) { A, B }, epsilon);
		}

		// This function handles self-intersecting or wrongly wound polygons
		public static Polygons IntersectAllPolysXY(List<Polygon> polys, double epsilon)
		{
			// Check for a degenerate case
			Polygons ismt = IsNoWorkToDo(polys);
			if (ismt != null)
				return ((polys != null) && (polys.Count > 1)) ? new Polygons() : ismt; // exit if done

			// make the output lists, points and polyrefs, about to fill them all in
			List<Vec2Eps> points;
			List<List<int>> polyrefs;
			Step0_1_CreateLists(polys, out points, out polyrefs);

			// Go thru all polygons, translate Polygons to polyrefs
			//  Combine points that are too close, remove dup points
			Step0_2_PopulateLists(polys, epsilon, points, polyrefs);
			Step1_CombinePointsTooClose(points, polyrefs); //** returns safe to ignore

			// Step:2  Find intersections & Fix polys, points, edges, etc
			if (Step2_FindIntersections(points, polyrefs)) // should speed up
				Step1_CombinePointsTooClose(points, polyrefs); // combine any points that are now too close

			// Tag every edge with its wind and insideness for each polygon
			EdgesMapIntArray edges;
			Step3_AddEdgesTagInsideOfParentPolyGeneral(points, polyrefs, out edges);
			Step4_TagInsidesOfPolysGeneral(points, polyrefs, edges);

			// Delete the edges we don't need for the intersection
			EdgesMapInt useEdges;
			Step5_DeleteNotNeededEdgesForIntersect(edges, out useEdges);

			// Walk around, tracing all the new polygons
			return Step6_TraceNewPolygonsForIntersect(points, useEdges);
		}

		//----------------------------------------------------------
		// Keep only the edges that are on or inside every polygon with a consistent wind
		private static void Step5_DeleteNotNeededEdgesForIntersect(EdgesMapIntArray edges, out EdgesMapInt useEdges)
		{
			useEdges = new EdgesMapInt(edges.size);

			// Sift through all edges, and just keep the ones we need
			var keys = edges.GetKeys(); // big sift, so make sure we don't keep creating this array each loop
			for (int i = keys.Length - 1; i >= 0; i--)
			{
				// Classify each edge as to what happens if it were in our shape.
				IntPair pair = keys[i];
				int ans = Step5AssignEdgeIntersect(edges[pair]);
				if (ans != 0)
					useEdges[pair] = ans;
			}

			RemoveDeadEndsRepeat(useEdges); // remove dead ends
		}
		//-----------------------------------------------------
		// 0: the edge is outside some polygon or the winds conflict - not used
		// else the common wind (10 if inside every polygon)
		private static int Step5AssignEdgeIntersect(int[] edgeinsides)
		{
			if ((edgeinsides == null) || (edgeinsides.Length == 0))
				return 10;

			int keep = 10;
			for (int i = edgeinsides.Length - 1; i >= 0; i--)
			{
				int e = edgeinsides[i]; // 10 (inside), 0 (outside), or a wind
				if (e != 10)
				{
					if (e == 0)
					{
						// Being outside any single polygon rules the edge out of the intersection.
						keep = 0; // def. outside, no see
						break;
					}
					if (keep == 10)
						keep = e;
					else if (keep != e)
					{
						keep = 0; // conflicting winds, so delete
						break;
					}
				}
			}

			return keep;

		}

		//----------------------------------------------------------
		private static Polygons Step6_TraceNewPolygonsForIntersect(List<Vec2Eps> points, EdgesMapInt edgesWind)
		{
			// Work our way thru all polygons we can form with the remaining edges
			List<List<int>> answerindexes = Step6_GetPolygonsByIndex(edgesWind, edgesWind, points);

			return AddPolygonsFromIndexes(points, answerindexes);
		}

		//----------------------------------------------------------
		// Order insert points by position in the polygon, then along the edge
		public static int CompareInsertPoints(InsertPoint x, InsertPoint y)
		{
			int diff = x.where - y.where;
			if (diff != 0)
				return (diff < 0) ? -1 : 1;

			DoubleEps order = x.order - y.order;
			// Points on an edge that are equal within epsilon compare as equal, and their order
			// after sorting is not fixed.
			if (order.IsZero())
				return 0;
			if (order.IsLessOrEqualZero())
				return -1;
			return 1;
		}

		//----------------------------------------------------------
		// Replace each group of close points by one point, and delete the old ones
		private static void CombinePointsUpdatePolysDeleteUnused(List<List<int>> combinings, List<Vec2Eps> points, List<List<int>> polyrefs)
		{
			foreach (List<int> combining in combinings)
			{
				if (combining.Count > 1)
				{
					// The group is merged with EpsilonUnion from the first point on; the new point
					// is added at the end so the old indexes still hold until the deletions.
					Vec2Eps combined = points[combining[0]];
					for (int i = 1; i < combining.Count; i++)
						combined = combined.EpsilonUnion(points[combining[i]]);
					points.Add(combined);
					int newIndex = points.Count - 1;
					foreach (int index in combining)
						ChangePointRef(polyrefs, index, newIndex);
				}
			}

			List<int> unused = new List<int>();
			foreach (List<int> combining in combinings)
				if (combining.Count > 1)
					unused.AddRange(combining);
			// Deleting in order from highest to lowest index keeps the lower indexes still to be
			// deleted valid, as each delete only shifts higher ones.
			unused.Sort();
			for (int i = unused.Count - 1; i >= 0; i--)
				DeletePointAt_UpdatePolys(points, polyrefs, unused[i]);
		}

		//----------------------------------------------------------
		public static bool Cleanup(List<Vec2Eps> points, List<List<int>> polyrefs)
		{
			bool changed = CleanupRepeats(points, polyrefs);
			changed |= CleanupTails(points, polyrefs);
			if (!changed)
				return false;

			// Taking out repeats can shrink polygons below three points, so the passes repeat
			// until nothing changes.
			while (changed)
			{
				changed = CleanupRepeats(points, polyrefs);
				changed |= CleanupTails(points, polyrefs);
			}
			return true;
		}

		//----------------------------------------------------------
		// Remove repeated points, and polygons with less than 3 points
		public static bool CleanupRepeats(List<Vec2Eps> points, List<List<int>> polyrefs)
		{
			bool changed = false;
			List<int> removes = new List<int>();
			for (int i = 0; i < polyrefs.Count; i++)
			{
				List<int> polyref = polyrefs[i];
				if (polyref.Count < 3)
				{
					changed = true;
					removes.Add(i);
					continue;
				}

				for (int j = 0; j < polyref.Count; j++)
				{
					// The wrap-around compare also catches the last point repeating the first.
					if (polyref[j] == polyref[(j + 1) % polyref.Count])
					{
						changed = true;
						polyref.RemoveAt(j);
						// j is stepped back so the point that moved into slot j is checked too.
						j--;
					}
				}
				if (polyref.Count < 3)
				{
					changed = true;
					removes.Add(i);
				}
			}

			// removes was built in rising order, so removing from the back keeps the earlier
			// indexes right.
			for (int i = removes.Count - 1; i >= 0; i--)
				polyrefs.RemoveAt(removes[i]);
			return changed;
		}

		//----------------------------------------------------------
		public static bool CleanupTails(List<Vec2Eps> points, List<List<int>> polyrefs)
		{
			return false;
		}

		//----------------------------------------------------------
		// Add the pair a, b to the groups of points to combine, merging groups where needed
		private static void AddUnique(List<List<int>> combinings, int a, int b)
		{
			List<int> founds = new List<int>();
			for (int i = 0; i < combinings.Count; i++)
			{
				List<int> combining = combinings[i];
				bool hasA = combining.Contains(a);
				bool hasB = combining.Contains(b);
				// A group with only one of the two points takes the other, so any point close to a
				// group member joins it.
				if (hasA && hasB)
					founds.Add(i);
				else if (hasA)
				{
					founds.Add(i);
					combining.Add(b);
				}
				else if (hasB)
				{
					founds.Add(i);
					combining.Add(a);
				}
			}

			if (founds.Count == 0)
			{
				List<int> combining = new List<int>();
				combining.Add(a);
				combining.Add(b);
				combinings.Add(combining);
				return;
			}

			if (founds.Count == 1)
				return;

			// When the pair links two or more groups, those groups merge into one.
			CombineLists(combinings, founds);
		}

		//----------------------------------------------------------
		// Merge the found groups into one
		public static void CombineLists(List<List<int>> combinings, List<int> founds)
		{
			List<int> merged = new List<int>();
			foreach (int found in founds)
				foreach (int index in combinings[found])
					if (!merged.Contains(index))
						merged.Add(index);

			// founds is in rising order, so removing from the back keeps the rest valid; the
			// merged group goes to the end.
			for (int i = founds.Count - 1; i >= 0; i--)
				combinings.RemoveAt(founds[i]);
			combinings.Add(merged);
		}

		//----------------------------------------------------------
		private static void ChangePointRef(List<List<int>> polyrefs, int from, int to)
		{
			foreach (List<int> polyref in polyrefs)
				for (int i = 0; i < polyref.Count; i++)
					if (polyref[i] == from)
						polyref[i] = to;
		}

		//----------------------------------------------------------
		private static void DeletePointAt_UpdatePolys(List<Vec2Eps> points, List<List<int>> polyrefs, int delindex)
		{
			points.RemoveAt(delindex);
			foreach (List<int> polyref in polyrefs)
				for (int i = 0; i < polyref.Count; i++)
					if (polyref[i] > delindex)
						polyref[i]--;
		}

		//----------------------------------------------------------
		// Convert the indexes to real polygons, all wound clockwise
		private static Polygons AddPolygonsFromIndexes(List<Vec2Eps> points, List<List<int>> answerindexes)
		{
			Polygons ans = new Polygons();
			foreach (List<int> answerindex in answerindexes)
			{
				Polygon poly = new Polygon(answerindex.Count);
				foreach (int index in answerindex)
					poly.AddPoint(new PointD(points[index].X.v, points[index].Y.v, 0));
				// Output is always clockwise, whatever order the trace walked in.
				if (!poly.IsCWXY())
					poly.Reverse();
				ans.Add(poly);
			}
			return ans;
		}

		//----------------------------------------------------------
		// Remove edges that end in a point with no other edge, until none are left
		private static void RemoveDeadEndsRepeat(EdgesMapInt edges)
		{
			for (int i = 0, imax = edges.size; i < imax; i++)
			{
				int to = edges.IsRowHitsOneGetColumn(i);
				if (to >= 0)
				{
					edges.Remove(i, to);
					// the other end may be a dead end now, go back to it
					if (to <= i)
						i = to - 1;
				}
			}
		}

		//----------------------------------------------------------
		private static bool DoesPolyContainEdge(List<int> polyref, int ref1, int ref2)
		{
			for (int i = 0; i < polyref.Count; i++)
			{
				int p1 = polyref[i];
				int p2 = polyref[(i + 1) % polyref.Count];
				if (((p1 == ref1) && (p2 == ref2)) || ((p1 == ref2) && (p2 == ref1)))
					return true;
			}
			return false;
		}
    }
}
