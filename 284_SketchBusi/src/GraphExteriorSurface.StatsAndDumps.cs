/*
 * Reporting and dump helpers over the exterior-surface graph and its unfold results. The wall-info
 * functions build one table cell at a time, indexed by column and rounded to two decimals, for a
 * total row, a combined-material row or a single wall material. Node counters and geometry are
 * summed or collected by walking Nodes, CyclesData, Unfolds, Pages and StructureGroupsData.
 * Connected groups are found by marking each node's Flag during a recursive walk. The dump methods
 * append into lists the caller supplies, and UnfoldBounds and UnfoldElementGroup track 2D extents
 * and X overlap for laying unfold elements side by side.
 */
using System;
using System.Collections.Generic;
using Sketch.Sys;

namespace Sketch.Busi
{
	public partial class GraphExteriorSurface 
	{
		
		#region Exterior Wall Info Methods

		/// <summary>
		/// Fills one cell of the total row. Column 0 is the label, 1 the wall area, 2 the opening
		/// area and 3 the opening perimeter. Columns 4 and 5 are blank, and any other column
		/// returns false with an empty string.
		/// </summary>
		private static bool GetExtWallInfoTotal(GraphExteriorSurface.UnfoldElements wallList, int colIndex, out string strValue, out bool isTotal)
		{
			isTotal = true;
			switch (colIndex)
			{
				case 0:
					strValue = "Total";
					return true;
				case 1:
				{
					double areaSum = 0;
					foreach (GraphExteriorSurface.UnfoldElement ue in wallList)
					{
						// Each term is rounded before it is added, so the total matches the sum of
						// the displayed rows: 1.004 + 1.004 gives 1.00 + 1.00 = 2.00, where the
						// unrounded 2.008 would show 2.01.
						areaSum += Round2Dec(ue.GetArea());
					}
					strValue = Round2DecString2Dec(areaSum);
					return true;
				}
				case 2:
				{
					double openingAreaSum = 0;
					foreach (GraphExteriorSurface.UnfoldElement ue in wallList)
					{
						openingAreaSum += Round2Dec(ue.GetOpeningsArea());
					}
					strValue = Round2DecString2Dec(openingAreaSum);
					return true;
				}
				case 3:
				{
					double openingPerimeterSum = 0;
					foreach (GraphExteriorSurface.UnfoldElement ue in wallList)
					{
						openingPerimeterSum += Round2Dec(ue.GetOpeningsPerimeter());
					}
					strValue = Round2DecString2Dec(openingPerimeterSum);
					return true;
				}
				case 4:
					strValue = "";
					return true;
				case 5:
					strValue = "";
					return true;
				default:
					strValue = "";
					return false;
			}
		}

		/// <summary>
		/// Fills one cell of a row that merges every material element yielded from startIndex
		/// onward, each as a (material index, element) tuple. With nothing enumerated, the label is
		/// empty and the sums are "0.00".
		/// </summary>
		private static bool GetExtWallInfoCombined(GraphExteriorSurface.UnfoldElements wallList, int startIndex, int colIndex, out string strValue, out bool isTotal)
		{
			isTotal = false;
			switch (colIndex)
			{
				case 0:
				{
					strValue = "";
					// The flag puts commas only between labels, so two items give "A,B" with no
					// leading comma.
					bool first = true;
					foreach (Tuple<int, GraphExteriorSurface.UnfoldElement> item in wallList.EnumerateMaterialUnfoldElements(startIndex))
					{
						// The label is the element label followed by the lowercase Base26 form of
						// the material index, the same form GetExtWallInfo uses for a single row.
						string label = item.Item2.GetLabelText() + Base26.ConvertFrom(item.Item1).ToLower();
						if (first)
						{
							strValue = strValue + label;
							first = false;
						}
						else
						{
							strValue = strValue + "," + label;
						}
					}
					return true;
				}
				case 1:
				{
					double areaSum = 0;
					foreach (Tuple<int, GraphExteriorSurface.UnfoldElement> item in wallList.EnumerateMaterialUnfoldElements(startIndex))
					{
						areaSum += Round2Dec(item.Item2.GetMaterialAreaSquareFeet(item.Item1));
					}
					strValue = Round2DecString2Dec(areaSum);
					return true;
				}
				case 2:
				{
					double openingAreaSum = 0;
					foreach (Tuple<int, GraphExteriorSurface.UnfoldElement> item in wallList.EnumerateMaterialUnfoldElements(startIndex))
					{
						openingAreaSum += Round2Dec(item.Item2.GetOpeningAreaForMaterialSquareFeet(item.Item1));
					}
					strValue = Round2DecString2Dec(openingAreaSum);
					return true;
				}
				case 3:
				{
					double openingPerimeterSum = 0;
					foreach (Tuple<int, GraphExteriorSurface.UnfoldElement> item in wallList.EnumerateMaterialUnfoldElements(startIndex))
					{
						openingPerimeterSum += Round2Dec(item.Item2.GetOpeningPerimeterForMaterialFeet(item.Item1));
					}
					strValue = Round2DecString2Dec(openingPerimeterSum);
					return true;
				}
				// Material name and item code stay blank here because a combined row spans several
				// materials.
				case 4:
					strValue = "";
					return true;
				case 5:
					strValue = "";
					return true;
				default:
					strValue = "";
					return false;
			}
		}

		/// <summary>
		/// Fills one cell for one material of one wall, using the same column layout as the total
		/// and combined rows plus the material name in column 4 and the item code in column 5. A
		/// null wall gives false and an empty string.
		/// </summary>
		private static bool GetExtWallInfo(GraphExteriorSurface.UnfoldElement wall, int colIndex, int materialIndex, out string strValue, out bool isTotal)
		{
			isTotal = false;
			if (wall == null)
			{
				strValue = "";
				return false;
			}
			// the material index must refer to an existing page polygon
			_ = wall.PolygonsPage[materialIndex];
			// Unlike the total and combined rows, these values are rounded once and not summed.
			switch (colIndex)
			{
				case 0:
					strValue = wall.GetLabelText() + Base26.ConvertFrom(materialIndex).ToLower();
					return true;
				case 1:
					strValue = Round2DecString2Dec(wall.GetMaterialAreaSquareFeet(materialIndex));
					return true;
				case 2:
					strValue = Round2DecString2Dec(wall.GetOpeningAreaForMaterialSquareFeet(materialIndex));
					return true;
				case 3:
					strValue = Round2DecString2Dec(wall.GetOpeningPerimeterForMaterialFeet(materialIndex));
					return true;
				case 4:
					strValue = wall.GetMaterial(materialIndex);
					return true;
				case 5:
					strValue = wall.GetItemCode(materialIndex);
					return true;
				default:
					strValue = "";
					return false;
			}
		}

		/// <summary>
		/// Rounds and then formats with "F2": 3.14159 becomes "3.14" and 2 becomes "2.00". The
		/// separator follows the current culture.
		/// </summary>
		public static string Round2DecString2Dec(double value)
		{
			return GetString2Dec(Round2Dec(value));
		}
		/// <summary>
		/// Math.Round with no mode rounds midpoints to even, so 0.125, which is exact in binary,
		/// gives 0.12 rather than 0.13.
		/// </summary>
		public static double Round2Dec(double value)
		{
			return Math.Round(value, 2);
		}
		private static string GetString2Dec(double value)
		{
			return value.ToString("F2");
		}

		#endregion

		/// <summary>
		/// Tuning values for the graph and unfold steps. With the 16-feet note, 3048 units make a
		/// foot: MaxPageWidth 304800 is 100 feet, the 4572 offsets are 1.5 feet and
		/// ExcludeCycleAreaSize is 37.5 square feet.
		/// </summary>
		public class GraphParams
		{
			/// <summary>
			/// 60000 ms is one minute.
			/// </summary>
			public int MaxElapsedMS = 60000;
			public int EllapsedMark = 0;

			public double OverlapAreaEps;
			public int DeadEndDepthAllowedForOverlapRetry;
			public double CollisionOffsetAllowed;
			public double SubCycleUpToLength; //set to 0 for none
			public int MaximumCycleCountBeforeGiveUp;
			public bool UseUnfoldUnsafeEdgesInFindCycle;
			public double RatioOptimum;
			public double LowerRatio;
			public double UpperRatio;
			public int LowerWallCount;
			public int UpperWallCount;
			public double MaxPageWidth;
			public double SpacingBetweenUELineWithinUEPage;
			public double ExcludeCycleAreaSize;
			public double OverlapCycleAreaEps;
			public bool SubCycleCheckOn;
			public bool MakeOnePageOption;

			public GraphParams()
			{
				OverlapAreaEps = 16129;
				DeadEndDepthAllowedForOverlapRetry = 1;
				CollisionOffsetAllowed = 4572;
				SubCycleUpToLength = 48768; // 16 feet
				MaximumCycleCountBeforeGiveUp = 1000; // just a safeguard
				UseUnfoldUnsafeEdgesInFindCycle = true;
				RatioOptimum = 3.88;
				// With RatioOptimum at 3.88, the accepted ratio range is 1.94 to 7.76.
				LowerRatio = RatioOptimum * 0.5;
				UpperRatio = RatioOptimum * 2.0;
				LowerWallCount = 4;
				UpperWallCount = 20;
				MaxPageWidth = 304800;
				SpacingBetweenUELineWithinUEPage = 4572;
					
				ExcludeCycleAreaSize = 3.483864e+08; 
				OverlapCycleAreaEps = 0;
				SubCycleCheckOn = false;
				MakeOnePageOption = true; 
			}
		} // SUBCLASS

		#region Props  

		public int EdgeDeletionCount { get; private set; }
		public int StackCount { get; private set; }
		public int StackDisownedParentCount { get; private set; }
		public int StackDisownedChildCount { get; private set; }


		/// <summary>
		/// Totals the edge counts each node reports, walking every node on each call.
		/// </summary>
		public int HowManyEdges()
		{
			int count = 0;
			foreach (GraphExteriorSurface.Node node in this.Nodes)
			{
				count += node.HowManyEdges();
			}
			return count;
		}
		/// <summary>
		/// Per-node counts are collected into a list first and then summed, giving the same total
		/// as a direct sum.
		/// </summary>
		public int HowManyEdgeProblems()
		{
			List<int> binList = new List<int>();

			foreach (GraphExteriorSurface.Node node in this.Nodes)
			{
				binList.Add(node.HowManyEdgeProblems());
			}
			int sum = 0;
			foreach (int val in binList)
			{
				sum += val;
			}
			return sum;
			
		}

		public int HowManyTConnectionDoubleTransforms()
		{
			int sum = 0;
			foreach (GraphExteriorSurface.Node node in this.Nodes)
			{
				sum += node.HowManyTConnectionDoubleTransforms();
			}
			return sum;
		}
		public int HowManyTwinProblems()
		{
			int sum = 0;

			foreach (GraphExteriorSurface.Node node in this.Nodes)
			{
				sum += node.HowManyTwinProblems();
			}
			return sum;
		}
		/// <summary>
		/// Recomputed on every read by walking all nodes, so the cost grows with node count.
		/// </summary>
		public int AddEdgeFailsBadFromIndex
		{
			get
			{
				int bad = 0;
				foreach (GraphExteriorSurface.Node node in this.Nodes)
				{
					bad += node.AddEdgeFailsBadFromIndex;
				}
				return bad;
			}
		}
		public int EdgeInsertionDuplicateCount
		{
			get
			{
				int sum = 0;
				foreach (GraphExteriorSurface.Node node in this.Nodes)
				{
					sum += node.EdgeInsertionDuplicateCount;
				}
				return sum;
			}
		}

		#endregion

		#region Methods



		#region Group Methods


		/// <summary>
		/// Same groups and order as GetGroupsByNode, with each node replaced by its Index.
		/// </summary>
		public List<List<int>> GetGroupsByIndex() 
		{
			List<List<GraphExteriorSurface.Node>> retGroupsNode = GetGroupsByNode();
			List<List<int>> retGroupInt = new List<List<int>>();
			foreach (List<GraphExteriorSurface.Node> group in retGroupsNode)
			{
				List<int> listInt = new List<int>();
				foreach (GraphExteriorSurface.Node node in group)
				{
					listInt.Add(node.Index);
				}
				retGroupInt.Add(listInt);
			}
			return retGroupInt;
		}



		/// <summary>
		/// Each node whose Flag is still false seeds a new group and pulls in everything reachable
		/// from it. Nodes already claimed yield an empty list, which is not added. This relies on
		/// every Flag being false on entry, since a node flagged beforehand would land in no group.
		/// ResetFlagInNodes is called before returning.
		/// </summary>
		public List<List<GraphExteriorSurface.Node>> GetGroupsByNode()
		{
			List<List<GraphExteriorSurface.Node>> groups = new List<List<GraphExteriorSurface.Node>>();

		

			foreach (GraphExteriorSurface.Node me in this.Nodes)
			{
				List<GraphExteriorSurface.Node> toadd = new List<GraphExteriorSurface.Node>();

				// a node not flagged yet starts a new group
				if (!me.Flag)
				{
					me.Flag = true;
					toadd.Add(me);
					GetAllNeighborNodes(me, toadd);
				}
				if (toadd.Count>0) groups.Add(toadd);
			}
			ResetFlagInNodes();
			return groups;
		}
		/// <summary>
		/// Depth-first recursion over every neighbor dictionary, following only each edge's To
		/// node. A node is flagged before it is recursed into, so cycles in the graph end the walk
		/// instead of looping.
		/// </summary>
		private static void GetAllNeighborNodes(GraphExteriorSurface.Node me, List<GraphExteriorSurface.Node> toadd)
		{
			if ((me == null)||(toadd == null)) return;
			foreach (Dictionary<int, GraphExteriorSurface.Edge> ht in me.Neighbors)
			{
				foreach (KeyValuePair<int, GraphExteriorSurface.Edge> kvp in ht)
				{
					GraphExteriorSurface.Node n = kvp.Value.To;
					if (n.Flag) continue; // avoid circular loops
					n.Flag = true; 
					toadd.Add(n);
					GetAllNeighborNodes(n, toadd);
				}
			}
		}
		#endregion

		#region Geometry Methods





		/// <summary>
		/// One 2D segment per node, in Nodes order.
		/// </summary>
		public GraphExteriorSurface.LineSegs GetGeometry2ds()
		{
			GraphExteriorSurface.LineSegs lineSegGroup = new GraphExteriorSurface.LineSegs();
			foreach (GraphExteriorSurface.Node n in this.Nodes)
			{
				lineSegGroup.Add(n.Geometry2d);
			}
			return lineSegGroup;
		}
		/// <summary>
		/// Returns an empty list when no cycles exist. A node that lies on several cycles is added
		/// once per cycle.
		/// </summary>
		public GraphExteriorSurface.LineSegs GetGeometry2dsOfCycles()
		{
			GraphExteriorSurface.LineSegs ret = new GraphExteriorSurface.LineSegs();
			if (this.CyclesData == null) return ret;

			foreach (GraphExteriorSurface.GraphPath path in this.CyclesData.List)
			{
				foreach (GraphExteriorSurface.Node n in path.NodeList)
				{
					ret.Add(n.Geometry2d);
				}
			}
			return ret;			
		}

		/// <summary>
		/// Nodes that are null or have no 3D geometry are skipped.
		/// </summary>
		public Polygons GetGeometry3ds()
		{
			Polygons ret = new Polygons();
			foreach (GraphExteriorSurface.Node n in this.Nodes)
			{
				if (n!=null && n.Geometry3d != null)
				{
					ret.AddRange(n.Geometry3d);
				}
			}
			return ret;
		}

		public Polygons GetGeometry3dsOfCycles()
		{
			Polygons ret = new Polygons();
			if (this.CyclesData == null) return ret;

			foreach (GraphExteriorSurface.GraphPath path in this.CyclesData.List)
			{
				foreach (GraphExteriorSurface.Node n in path.NodeList)
				{
					ret.AddRange(n.Geometry3d);
				}
			}
			return ret;
		}

		/// <summary>
		/// Each node's side is looked up in CycleSides under the cycle's Index and used directly as
		/// an index into the four lists, so it must be 0 to 3. Nodes with no entry for that cycle
		/// are left out.
		/// </summary>
		public List<List<Polygons>> GetGeometry3dsOfSidesOfCycles()
		{
			// for each cycle, return four polygon lists indexed by the side of each node in that cycle
			List<List<Polygons>> ret = new List<List<Polygons>>();
			if (this.CyclesData == null) return ret;

			foreach (GraphExteriorSurface.GraphPath path in this.CyclesData.List)
			{
				List<Polygons> retPath = new List<Polygons>();
				Polygons p0 = new Polygons();
				Polygons p1 = new Polygons();
				Polygons p2 = new Polygons();
				Polygons p3 = new Polygons();
				retPath.Add(p0);
				retPath.Add(p1);
				retPath.Add(p2);
				retPath.Add(p3);

				foreach (GraphExteriorSurface.Node n in path.NodeList)
				{
					int side;
					if (n.CycleSides.TryGetValue(path.Index, out side))
					{
						retPath[side].AddRange(n.Geometry3d);
					}
				}
				ret.Add(retPath);
			}
			return ret;
		}

		#endregion 


		#region Unfold Methods


		/// <summary>
		/// With all parts present this gives a string like
		/// "Nodes=5,E=8,Cycles=2,Unfolds={Groups=1,Elements=4,Polygons=6}". With Nodes null, only
		/// the surface count or "Empty Graph" is returned.
		/// </summary>
		public override string ToString()
		{
			if (this.Nodes == null)
			{
				return (this.Surfaces == null) ? "Empty Graph" : "Surfaces=" + this.Surfaces.Count.ToString();
			}
			string retNode = "Nodes=" + this.Nodes.Count.ToString() + ",E=" + this.HowManyEdges().ToString();
			string retCyc = ",Cycles=" + ((CyclesData==null)?"NA":CyclesData.List.Count.ToString());
			string retUnf = ",Unfolds={" + ((Unfolds == null) ? "NA" : "Groups=" + Unfolds.Count.ToString()
				+ ",Elements=" + HowManyUnfoldElements().ToString()
				+ ",Polygons=" + HowManyUnfoldElementsPolygons().ToString() + "}");

			return retNode + retCyc + retUnf;
		}

		public List<GraphExteriorSurface.UnfoldElement> GetDuplicateUnfoldElement()
		{
			return GetDuplicateUnfoldElement(this.Unfolds);
		}
		/// <summary>
		/// All groups are flattened first, so a node repeated across different groups is caught as
		/// well.
		/// </summary>
		public static List<GraphExteriorSurface.UnfoldElement> GetDuplicateUnfoldElement(List<List<GraphExteriorSurface.UnfoldElement>> toCheck)
		{
			// return a list of unfolds where the node has been repeated
			List<GraphExteriorSurface.UnfoldElement> aggregate = new List<GraphExteriorSurface.UnfoldElement>();
			if (toCheck == null) return aggregate;

			foreach (List<GraphExteriorSurface.UnfoldElement> group in toCheck)
			{
                // ReSharper disable once InconsistentNaming
                foreach (GraphExteriorSurface.UnfoldElement ue in group)
				{
					aggregate.Add(ue);
				}
			}
			List<GraphExteriorSurface.UnfoldElement> ret = new List<GraphExteriorSurface.UnfoldElement>();
			// Scanning from the end, an element is reported and removed when an earlier element
			// has the same Node.Index. Removing at countermax leaves lower indexes unchanged. For
			// one node at positions 0, 2 and 5, the scan reports 5 and then 2, so the first
			// occurrence is kept and results come out in reverse order.
			for (int countermax=aggregate.Count-1;countermax>=0;countermax--)
			{
				// ReSharper disable once InconsistentNaming
                for (int counter=countermax-1;counter>=0;counter--)
				{
					if (aggregate[countermax].Node.Index == aggregate[counter].Node.Index)
					{
						ret.Add(aggregate[countermax]);
						aggregate.RemoveAt(countermax);
						break;
					}
				}
			}
			return ret;
		}

		public Polygons GetDumpPointsOfUnfolds()
		{
            return GetDumpPointsOfUnfolds(this.Unfolds);
		}
		/// <summary>
		/// Stacks unfold groups vertically without aligning them horizontally.
		/// </summary>
		public static Polygons GetDumpPointsOfUnfolds( List<List<GraphExteriorSurface.UnfoldElement>> unfolds )
		{
			// return list<list<points>> of unfolds
			// structure these into one complete group(space) in the render method
			Polygons retGroups = new Polygons();
			if (unfolds == null) return retGroups;

			// Group k is moved down by k times 45720, which is 15 feet at the GraphParams scale.
			// Group 2, for example, sits at Y minus 91440.
			const double gap = -45720.0;

			int unfoldIndex = 0;
			foreach (List<GraphExteriorSurface.UnfoldElement> group in unfolds)
			{
				foreach (GraphExteriorSurface.UnfoldElement ue in group)
				{
					Mat4 xfUp = new Mat4();
					xfUp.Translate(new PointD(0,gap*unfoldIndex, 0));

					Polygons lp = GetNewListTransformed(ue.PolygonsTransformed, xfUp);
					Polygons lh = GetNewListTransformed(ue.HolesTransformed, xfUp);
					retGroups.AddRange(lp);
					retGroups.AddRange(lh);
				}
				unfoldIndex++;
			}
			return retGroups;
		}



		public Polygons GetDumpPointsOfUnfoldsNiceAlignment(double top, double vertSpacing, int horizAlignment)
		{
			//horizAlignment -1,0,1
			return GetDumpPointsOfUnfoldsNiceAlignment(this.Unfolds,top,vertSpacing, horizAlignment);
		}
		/// <summary>
		/// horizAlignment is reduced to its sign. Negative puts each group's right edge at x = 0,
		/// zero centers it on x = 0, and positive puts its left edge at x = 0. Groups are stacked
		/// downward from top. With top 0, spacing 10 and heights 100 then 50, the first group spans
		/// -100 to 0, ypos becomes -110, and the second spans -160 to -110.
		/// </summary>
		public static Polygons GetDumpPointsOfUnfoldsNiceAlignment(List<List<GraphExteriorSurface.UnfoldElement>> unfolds,double top, double vertSpacing, int horizAlignment)
		{
			//horizAlignment -1,0,1

			// return list<list<points>> of unfolds
			// structure these into one complete group(space) in the render method
			Polygons retGroups = new Polygons();
			if (unfolds == null) return retGroups;
			int whichAlignmentSide = horizAlignment.CompareTo(0);
			double ypos = top;

			foreach (List<GraphExteriorSurface.UnfoldElement> group in unfolds)
			{
				Polygons listUE = new Polygons();
				foreach (GraphExteriorSurface.UnfoldElement ue in group)
				{
					listUE.AddRange(ue.PolygonsTransformed);
					listUE.AddRange(ue.HolesTransformed);
				}
				BoundingCube bb = new BoundingCube(listUE);
				// A group with no geometry is skipped and uses no vertical space.
				if (bb.IsEmpty()) continue;

				double setxpos = 0;
				switch (whichAlignmentSide)
				{
					case -1:
						setxpos = -bb.HiX;
						break;
					case 0:
						setxpos = -bb.CenterX;
						break;
					case 1:
						setxpos = -bb.LoX;
						break;
				}

				// This shift moves the group's top edge, HiY, onto the current ypos.
				double gap = ypos - bb.HiY;
				Mat4 xfUp = new Mat4();
				xfUp.Translate(new PointD(setxpos, gap, 0));


				Polygons tmp = GetNewListTransformed(listUE, xfUp);
				retGroups.AddRange(tmp);

				ypos = ypos - bb.DeltaY - vertSpacing;
			}
			return retGroups;
		}


		/// <summary>
		/// Returns false when there are no unfolds, the index is past the end, or the group is null
		/// or empty. Otherwise the group's elements are appended to unfoldlist and their geometry
		/// to walls and openings.
		/// </summary>
		public bool GetDumpPointsOfUnfold(int unfoldGroup, Polygons walls, Polygons openings, List<UnfoldElement> unfoldlist)
		{
			// return an unfold group's windows and walls
			//returns false if any problem with unfolding
			if (this.Unfolds == null || unfoldGroup >= this.Unfolds.Count) return false;
			List<GraphExteriorSurface.UnfoldElement> group = this.Unfolds[unfoldGroup];
			if (group == null || group.Count == 0) return false;
			unfoldlist.AddRange(group);

			// The segment list is built only to satisfy the helper and is dropped.
			List<LineSeg> linesegs = new List<LineSeg>();//debug only
			GetDumpPointsOfUnfold(group, walls, openings, linesegs);
			return true;
		}
		/// <summary>
		/// This overload dumps the whole of unfoldlist after appending the group, so anything it
		/// held before the call is dumped again into the outputs.
		/// </summary>
		public bool GetDumpPointsOfUnfold(int unfoldGroup, Polygons walls, Polygons openings, List<LineSeg> segList, List<UnfoldElement> unfoldlist)
		{
			// return an unfold group's windows and walls
			//returns false if any problem with unfolding
			if (this.Unfolds == null || unfoldGroup >= this.Unfolds.Count) return false;
			List<GraphExteriorSurface.UnfoldElement> group = this.Unfolds[unfoldGroup];
			if (group == null || group.Count == 0) return false;
			unfoldlist.AddRange(group);

			GetDumpPointsOfUnfold(unfoldlist, walls, openings, segList);
			return true;
		}

		/// <summary>
		/// Appends each element's transformed polygons to walls, its transformed holes to openings
		/// and its node's 2D segment to segList. All three lists must already exist.
		/// </summary>
		public static void GetDumpPointsOfUnfold(List<GraphExteriorSurface.UnfoldElement> list, Polygons walls, Polygons openings, List<LineSeg> segList)
		{
			if (list == null) return;
			// return an unfold group's windows and walls

			// ReSharper disable once InconsistentNaming
            foreach (GraphExteriorSurface.UnfoldElement ue in list)
			{
				walls.AddRange(ue.PolygonsTransformed);
				openings.AddRange(ue.HolesTransformed);
				segList.Add(ue.Node.Geometry2d);
			}
		}



		#region Page Methods


		/// <summary>
		/// Walks pages, then lines, then elements, including each element's children, and flattens
		/// every 3D node polygon into one list of model points.
		/// </summary>
		public List<PointD> GetModelPointsOfAllPages()
		{
			List<PointD> ret = new List<PointD>();
			// return the model points of every element on every page
			if (this.Pages != null)
			{
				foreach (GraphExteriorSurface.UnfoldElementPage uep in this.Pages)
				{
					foreach (GraphExteriorSurface.UnfoldElementLine uel in uep)
					{
						foreach (GraphExteriorSurface.UnfoldElement ue in uel)
						{
							foreach (UnfoldElement iue in ue.MyChildrenAndI())
							{
								foreach (Polygon iueg3 in iue.Node.Geometry3d)
								{
									ret.AddRange(iueg3);
								}
							}
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// The page is appended to uePage and uePage is then dumped, so elements already in uePage
		/// are dumped too. Returns false for missing pages, an out-of-range index or an empty page.
		/// </summary>
		public bool GetDumpPointsOfPage(int pagenum, Polygons walls, Polygons openings, List<LineSeg> segList, GraphExteriorSurface.UnfoldElementPage uePage)
		{
			// return an unfold's windows and walls
			if (this.Pages == null || pagenum >= this.Pages.Count) return false;
			GraphExteriorSurface.UnfoldElementPage group = this.Pages[pagenum];
			if (group == null || group.Count == 0) return false;
			uePage.AddRange(group);
			GetDumpPointsOfPage(uePage, walls, openings, segList);
			return true;
		}

		/// <summary>
		/// Unlike the unfold dump, this uses page-space polygons and holes and includes each
		/// element's children.
		/// </summary>
		public static void GetDumpPointsOfPage(GraphExteriorSurface.UnfoldElementPage uep, Polygons walls, Polygons openings, List<LineSeg> segList)
		{
			// return an unfold's windows and walls
			if (uep == null || uep.Count == 0) return;

			foreach (GraphExteriorSurface.UnfoldElementLine uel in uep)
			{
                // ReSharper disable once InconsistentNaming
                foreach (GraphExteriorSurface.UnfoldElement ue in uel)
				{
					walls.AddRange(ue.MyChildrenAndIPolygonsPage());
					openings.AddRange(ue.MyChildrenAndIHolesPage());
					segList.Add(ue.Node.Geometry2d);
				}
			}
		}

		/// <summary>
		/// Collects the distinct cycle-group ids of the page's elements, then gathers the 3D
		/// vertices of every node, and its children, in those structures. Ids with no structure
		/// entry are skipped, and an empty or missing structure table gives an empty list.
		/// </summary>
		public List<PointD> GetVertsOfStructureGroupsOfPage(GraphExteriorSurface.UnfoldElementPage uep)
		{
			if (this.StructureGroupsData == null || this.StructureGroupsData.Structures == null || this.StructureGroupsData.Structures.Count == 0) return new List<PointD>();
			List<int> sidlist = new List<int>();

			foreach (GraphExteriorSurface.UnfoldElementLine uel in uep)
			{
                // ReSharper disable once InconsistentNaming
                foreach (GraphExteriorSurface.UnfoldElement ue in uel)
				{
					int? sid = ue.Node.GetCycleGroup();
 					if (sid != null && sidlist.Contains(sid.Value)==false)
					{
						sidlist.Add(sid.Value);
					}
				}
			}
			List<PointD> ret = new List<PointD>();

			foreach (int sid in sidlist)
			{
				List < GraphExteriorSurface.Node > lpn;
				if (this.StructureGroupsData.Structures.TryGetValue(sid, out lpn))
				{
					foreach (GraphExteriorSurface.Node pn in lpn)
					{
						foreach (Polygon poly in pn.MyChildrenAndIGeometry3D())
						{
							ret.AddRange(poly);
						}
					}
				}
			}
			return ret;
		}

		#endregion

		public int HowManyUnfoldElements()
		{
			int sum = 0;
			if (Unfolds == null) return sum;

			foreach (List<GraphExteriorSurface.UnfoldElement> group in Unfolds)
			{
				sum += group.Count;
			}
			return sum;
		}
		/// <summary>
		/// Counts polygons as reported by each element, so this can differ from the element count.
		/// </summary>
		public int HowManyUnfoldElementsPolygons()
		{	int sum = 0;
			if (Unfolds == null) return sum;

			foreach (List<GraphExteriorSurface.UnfoldElement> group in Unfolds)
			{
                // ReSharper disable once InconsistentNaming
                foreach (GraphExteriorSurface.UnfoldElement ue in group)
				{
					sum += ue.HowManyPolygons();
				}
			}
			return sum;
		}
		#endregion

		#endregion

		
		/// <summary>
		/// DumpPoints joins each segment's dump with two spaces, leaving two trailing spaces after
		/// the last one.
		/// </summary>
		public class LineSegs : List<LineSeg>, IDumpableObject
		{
			public String DumpPoints()
			{
				String ret = "";
				foreach (LineSeg ls in this)
				{
					ret += ls.DumpPoints() + "  ";
				}
				return ret;
			}
		}

		// ReSharper disable once InconsistentNaming
		private static readonly PointD fixedO = PointD.Origin;
		// ReSharper disable once InconsistentNaming
		private static readonly PointD fixedX = new PointD(1,0,0);
		// ReSharper disable once InconsistentNaming
		private static readonly PointD fixedY = new PointD(0, 1, 0);
		// ReSharper disable once InconsistentNaming
		private static readonly PointD fixedZ = new PointD(0, 0, 1);


		/// <summary>
		/// Keeps only the X and Y extent of a BoundingCube, dropping Z.
		/// </summary>
		private struct UnfoldBounds
		{
			public double Xmin, Xmax, Ymin, Ymax;
			public UnfoldBounds(in BoundingCube bc)
			{
				Xmin = bc.LoX;
				Xmax = bc.HiX;
				Ymin = bc.LoY;
				Ymax = bc.HiY;
			}
			public UnfoldBounds(double xmin, double xmax, double ymin, double ymax)
			{
				this.Xmin = xmin; this.Xmax = xmax; this.Ymin = ymin; this.Ymax = ymax;
			}
			public override string ToString()
			{
				return "X{ " + Xmin.ToString() + " , " + Xmax.ToString() + "} Y{ " + Ymin.ToString() + " , " + Ymax.ToString() + " }";
			}
		}
		/// <summary>
		/// Holds the bounds and X/Y differences and totals passed in; ToString prints only the
		/// totals and differences.
		/// </summary>
		private class UnfoldStats
		{
			public UnfoldBounds SingleBounds, TotalBounds;
			public double XDiff, YDiff;
			public double XTotal, YTotal;
			public UnfoldStats(UnfoldBounds singleBounds, UnfoldBounds totalBounds, double XD, double YD, double XT, double YT)
			{
				this.SingleBounds = singleBounds;
				this.TotalBounds = totalBounds;
				this.XDiff = XD; this.YDiff = YD;
				this.XTotal = XT; this.YTotal = YT;
				
			}
			public override string ToString()
			{
				return "Total{X= " + XTotal.ToString() + " ,Y=" + YTotal.ToString() + "} Diff{X= " + XDiff.ToString() + " ,Y=" + YDiff.ToString() + " }";
			}
		}
		private class UnfoldElementGroup
		{
			/// <summary>
			/// Starts inverted, with min at MaxValue and max at MinValue, so the first Add sets the
			/// bounds exactly to that element's extent.
			/// </summary>
			public UnfoldBounds Bounds = new UnfoldBounds(double.MaxValue, double.MinValue, double.MaxValue, double.MinValue);
			public List<UnfoldElement> List = new List<UnfoldElement>();
			public UnfoldElementGroup(UnfoldBounds bounds, UnfoldElement ue)
			{
				Add(bounds, ue);
			}


			/// <summary>
			/// Widens the group bounds to include the new element and appends it.
			/// </summary>
			public void Add(UnfoldBounds bounds, UnfoldElement ue)
			{
				Bounds.Xmin = Math.Min(Bounds.Xmin, bounds.Xmin);
				Bounds.Xmax = Math.Max(Bounds.Xmax, bounds.Xmax);
				Bounds.Ymin = Math.Min(Bounds.Ymin, bounds.Ymin);
				Bounds.Ymax = Math.Max(Bounds.Ymax, bounds.Ymax);

				List.Add(ue);
			}
			/// <summary>
			/// Merges another group's bounds and elements. The other group is left unchanged.
			/// </summary>
			public void Add(UnfoldElementGroup ueg)
			{
				Bounds.Xmin = Math.Min(Bounds.Xmin, ueg.Bounds.Xmin);
				Bounds.Xmax = Math.Max(Bounds.Xmax, ueg.Bounds.Xmax);
				Bounds.Ymin = Math.Min(Bounds.Ymin, ueg.Bounds.Ymin);
				Bounds.Ymax = Math.Max(Bounds.Ymax, ueg.Bounds.Ymax);

				List.AddRange(ueg.List);
			}

			/// <summary>
			/// True when the group's X range, widened by gapAllowed on both sides, meets the given
			/// range, touching included. A group spanning 0 to 10 with gap 2 overlaps 11 to 20 but
			/// not 13 to 20.
			/// </summary>
			public bool DoesOverlapXThisGroup(UnfoldBounds bounds, double gapAllowed)
			{
				double checkLoX = Bounds.Xmin - gapAllowed;
				return !((Bounds.Xmax + gapAllowed < bounds.Xmin) || (checkLoX > bounds.Xmax));

			}
			public bool DoesOverlapXThisGroup(UnfoldElementGroup ueg, double gapAllowed)
			{
				double checkLoX = Bounds.Xmin - gapAllowed;
				return !((Bounds.Xmax + gapAllowed < ueg.Bounds.Xmin) || (checkLoX > ueg.Bounds.Xmax));

			}

			/// <summary>
			/// Orders groups by left edge, as needed by List.Sort.
			/// </summary>
			public static int CompareX(UnfoldElementGroup a, UnfoldElementGroup b)
			{
				return a.Bounds.Xmin.CompareTo(b.Bounds.Xmin);
			}

		}



	
	}
}
