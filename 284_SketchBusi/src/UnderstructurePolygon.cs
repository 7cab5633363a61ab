/*
 * Turns a roof wire frame into overhang line segments in two ways. GetOverhangLineSegmentsByLinks
 * goes through GetShortestPaths. That method groups touching Edge lines into ordered chains
 * (GetAllEdgeGroups) and builds a polygon from each chain's points. When that polygon crosses
 * itself and the chain is not a closed loop, GetBestPathBreathFirst walks the remaining roof lines
 * to find a closing route. The polygon is then offset by each line's negated overhang, and the
 * sides of the result are returned. GetOverhangLineSegmentsPerLine instead takes each Edge line's
 * own overhang segment, clips it against a lone neighbouring edge at each end, and then merges
 * touching collinear pieces until none are left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using static Sketch.Utils.Utils;

namespace Sketch.Busi
{
    public class UnderstructurePolygon
    {
        /// <summary>
        /// The body is empty, so execution always continues past each call; the message only labels
        /// the condition.
        /// </summary>
        public static void DebugAssert(string msg) { }

		// ------------ OVERHANG GEOMETRY -----------------

		private static Dictionary<SktID, RoofWireLines> GetPointToLinesDictionary(IEnumerable<RoofWireLine> allRoofLines)
		{
			// Each line is added under both of its endpoint ids. A line from A to B therefore
			// appears in the lists for A and for B, and a line whose two ends share one id appears
			// twice in that id's list.
			Dictionary<SktID, RoofWireLines> answer = new Dictionary<SktID, RoofWireLines>();
			foreach (RoofWireLine eachLine in allRoofLines)
			{
				RoofWireLines lines;
				if (!answer.TryGetValue(eachLine.Pt0Id, out lines))
				{
					lines = new RoofWireLines();
					answer.Add(eachLine.Pt0Id, lines);
				}
				lines.Add(eachLine);
				if (!answer.TryGetValue(eachLine.Pt1Id, out lines))
				{
					lines = new RoofWireLines();
					answer.Add(eachLine.Pt1Id, lines);
				}
				lines.Add(eachLine);
			}
			return answer;
		}

        /// <summary>
        /// A wire line plus a direction flag: when Reversed is true, Pt1Id is treated as the start
        /// and Pt0Id as the end.
        /// </summary>
        private class RoofWirePathNode
        {
            public RoofWireLine RwLine;
            public bool Reversed;

			/// <summary>
			/// A node with no line yields id 0 from both getters instead of throwing.
			/// </summary>
			public SktID GetPt0()
            {
                if (this.RwLine == null)
                    return (SktID)0;
                if (!this.Reversed)
                    return this.RwLine.Pt0Id;
                return this.RwLine.Pt1Id;
            }
			public SktID GetPt1()
			{
				if (this.RwLine == null)
					return (SktID)0;
				if (!this.Reversed)
					return this.RwLine.Pt1Id;
				return this.RwLine.Pt0Id;
			}
		}

        /// <summary>
        /// Path nodes kept in walking order, so the end of one node is expected to be the start of
        /// the next.
        /// </summary>
        private class RoofWirePathNodes : List<RoofWirePathNode>
        {
            /// <summary>
            /// A path counts as closed when the first node's start id equals the last node's end
            /// id; the check uses the Reversed flags, which are false for nodes built by
            /// GetAllEdgeGroups.
            /// </summary>
            public bool IsCircularCase()
            {
                if (this.Count < 2)
                    return false;
				RoofWirePathNode first = this[0];
				RoofWirePathNode last = this[this.Count - 1];
				if (first.GetPt0() == last.GetPt1())
					return true;
				return false;
			}
			/// <summary>
			/// Orders the point ids by matching shared endpoints between neighbouring lines rather
			/// than by reading the Reversed flags. A closed path yields one id per line, with the
			/// start not repeated; an open path yields Count + 1 ids; a single line yields its two
			/// ends.
			/// </summary>
			public SktIDs GetPointIdsInOrder()
			{
				SktIDs answer = new SktIDs();
				if (!this.Any())
					return answer;
				if (this.Count == 1)
				{
					RoofWireLine lone = this[0].RwLine;
					answer.Add(lone.Pt0Id);
					answer.Add(lone.Pt1Id);
					return answer;
				}
				if (IsCircularCase())
				{
					RoofWireLine wfirst = this[this.Count - 1].RwLine;
					RoofWireLine wsecond = this[0].RwLine;
					bool reversed2;
					// Example: the loop L0=(A,B), L1=(B,C), L2=(C,A) gives wfirst=L2 and
					// wsecond=L0. L0.Pt0=A matches L2.Pt1, so A is added and psecond becomes B.
					// The loop then adds B from L1 and C from L2, giving A,B,C.
					if (wsecond.Pt0Id == wfirst.Pt0Id || wsecond.Pt0Id == wfirst.Pt1Id)
						reversed2 = false;
					else if (wsecond.Pt1Id == wfirst.Pt0Id || wsecond.Pt1Id == wfirst.Pt1Id)
						reversed2 = true;
					else
					{
						reversed2 = false;
						DebugAssert("unknown case");
					}
					answer.Add(reversed2 ? wsecond.Pt1Id : wsecond.Pt0Id);
					SktID psecond = reversed2 ? wsecond.Pt0Id : wsecond.Pt1Id;//the way the line goes through you second point
					for (int i = 1; i < this.Count; i++)
					{
						wsecond = this[i].RwLine;
						// Any line that does not start at the previous end point is taken to run
						// backwards, so its Pt1Id becomes the next point added.
						bool reversed = (psecond != wsecond.Pt0Id);
						answer.Add(reversed ? wsecond.Pt1Id : wsecond.Pt0Id);
						psecond = reversed ? wsecond.Pt0Id : wsecond.Pt1Id;
					}
				}
				else
				{
					//first = index 0  =>  second = index 1
					RoofWireLine wfirst = this[0].RwLine;
					RoofWireLine wsecond = this[1].RwLine;
					bool reversed1;
					// The first line's end that touches the second line becomes the "second"
					// point. Example: L0=(B,A), L1=(B,C): L0.Pt0=B is shared, so reversed1 is
					// true, and the points come out as A,B, then C from L1.
					if (wfirst.Pt0Id == wsecond.Pt0Id || wfirst.Pt0Id == wsecond.Pt1Id)
						reversed1 = true;
					else if (wfirst.Pt1Id == wsecond.Pt0Id || wfirst.Pt1Id == wsecond.Pt1Id)
						reversed1 = false;
					else
					{
						reversed1 = false;
						DebugAssert("unknown case(2)");
					}
					SktID first = reversed1 ? wfirst.Pt1Id : wfirst.Pt0Id;//the way the line goes through you first point
					SktID second = reversed1 ? wfirst.Pt0Id : wfirst.Pt1Id;//the way the line goes through you second point

					answer.Add(first);
					answer.Add(second);
					for (int i = 1; i < this.Count; i++)
					{
						wsecond = this[i].RwLine;
						// Steps to whichever end of the current line differs from the last point
						// reached.
						if (second == wsecond.Pt0Id)
						{
							second = wsecond.Pt1Id;
							answer.Add(second);
						}
						else
						{
							second = wsecond.Pt0Id;
							answer.Add(second);
						}
					}
				}
				return answer;
			}
		}

        /// <summary>
        /// https://en.wikipedia.org/wiki/Level_structure#Breadth-first_search
        /// breadth-first search.
        /// Basically, we are going to search along the lines
        /// until we hit a line that is connected to the first line,
        /// and then transform that pair of lines into a polygon,
        /// with an expected area of the path.
        /// </summary>
        private class WireBreathNode
        {
            /// <summary>
            /// Link back toward the search root; the root's parent is null, which ends GetPath's
            /// walk.
            /// </summary>
            public WireBreathNode ParentNode;
            /// <summary>
            /// queued lines will always be unvisited lines.
            /// </summary>
            public RoofWirePathNode WireLine;

			/// <summary>
			/// Creates a child that points back to this node. The caller decides whether to queue
			/// it.
			/// </summary>
			public WireBreathNode Link(RoofWireLine ln, bool isReversed)
			{
				if (ln == null)
				{
					UnderstructurePolygon.DebugAssert("Never assign WireLine as null.");
					return null;
				}
				RoofWirePathNode pnode = new RoofWirePathNode()
				{
					Reversed = isReversed,
					RwLine = ln,
				};
				WireBreathNode answer = new WireBreathNode()
				{
					ParentNode = this,
					WireLine = pnode
				};
				return answer;
			}
			/// <summary>
			/// Walks parent links up to the root and then reverses them, so the returned path
			/// starts with the root's line and ends with this node's line. A repeated node or a
			/// null WireLine stops the walk early.
			/// </summary>
			public RoofWirePathNodes GetPath()
            {
                List<WireBreathNode> path = new List<WireBreathNode>();
                WireBreathNode seg = this;
                while (seg != null)
                {
                    if (path.Contains(seg))
                    {
                        UnderstructurePolygon.DebugAssert("Found circular case.");
                        break;
                    }
					if (seg.WireLine == null)
					{
						UnderstructurePolygon.DebugAssert("Null wireline.");
						break;
					}
					path.Add(seg);
                    seg = seg.ParentNode;
                }
                RoofWirePathNodes final = new RoofWirePathNodes();
                for (int i = path.Count - 1; i >= 0; i--)
                {
                    WireBreathNode wb = path[i];
					final.Add(wb.WireLine);
                }
                return final;
            }
		}

        /// <summary>
        /// An Edge line with the ids of the edge lines joined at each of its ends. IndexRemap is
        /// its position in the ordered chain and stays -1 until ordering assigns it.
        /// </summary>
        private class ConnectedEdge
        {
            public RoofWireLine RwLine;
            public int RwLineId;
            public readonly List<int> LineIdsConnectedToPt0;
            public readonly List<int> LineIdsConnectedToPt1;
            public int IndexRemap = -1;

            public ConnectedEdge()
            {
				LineIdsConnectedToPt0 = new List<int>();
				LineIdsConnectedToPt1 = new List<int>();
            }

            /// <summary>
            /// One neighbour per end is expected. A second neighbour only triggers DebugAssert and
            /// is still added.
            /// </summary>
            public void ConnextPt0(int lid)
            {
                if (LineIdsConnectedToPt0.Any())
                    DebugAssert("Not designed for mulitple points(0)");
                LineIdsConnectedToPt0.Add(lid);
            }
            public void ConnextPt1(int lid)
            {
                if (LineIdsConnectedToPt1.Any())
                    DebugAssert("Not designed for mulitple points(1)");
                LineIdsConnectedToPt1.Add(lid);
            }
        }

        private class ConnectedEdges : List<ConnectedEdge>
        {
            /// <summary>
            /// True when any member that has a line carries an id found in lineIDs. A null
            /// collection gives false.
            /// </summary>
            public bool ContainsLine(ICollection<int> lineIDs)
            {
                if (lineIDs == null)
                    return false;
                for (int i = 0; i < this.Count; i++)
                {
                    ConnectedEdge ln = this[i];
                    if (ln.RwLine == null)
                        continue;
                    if (lineIDs.Contains(ln.RwLineId))
                        return true;
                }
                return false;
			}

			/// <summary>
			/// Checks that the sorted members form a chain: each member lists the next one at its
			/// Pt1 end, and the next lists it back at its Pt0 end. When both outer ends have
			/// neighbours, the group is a loop and the first and last members must point at each
			/// other. An empty group fails.
			/// </summary>
			public bool ValidConnectedPoints()
			{
				if (!this.Any())
					return false;
				for (int i = 0; i < (this.Count - 1); i++)
				{
					ConnectedEdge current = this[i];
					ConnectedEdge next = this[i + 1];
					if (!current.LineIdsConnectedToPt1.Contains(next.RwLineId))
					{
						DebugAssert("invalid connection a->b");
						return false;
					}
					if (!next.LineIdsConnectedToPt0.Contains(current.RwLineId))
					{
						DebugAssert("invalid connection a<-b");
						return false;
					}
				}
				ConnectedEdge first = this[0];
				ConnectedEdge last = this[this.Count - 1];
				if (first.LineIdsConnectedToPt0.Any() && last.LineIdsConnectedToPt1.Any())
				{
					if (!first.LineIdsConnectedToPt0.Contains(last.RwLine.LineID) || !last.LineIdsConnectedToPt1.Contains(first.RwLine.LineID))
					{
						DebugAssert("Unknown case");
						return false;
					}
				}
				return true;
			}

			/// <summary>
			/// Holds only when every member's IndexRemap equals its list position, meaning ordering
			/// assigned 0..Count-1 once each.
			/// </summary>
			public bool ValidIndexRemapping()
			{
				for (int i = 0; i < this.Count; i++)
				{
					if (this[i].IndexRemap != i)
					{
						DebugAssert("Bad Index Remap");
						return false;
					}
				}
				return true;
			}

            /// <summary>
            /// Sorts ascending by IndexRemap, so any member still at -1 ends up in front.
            /// </summary>
            public static void SortConnectedEdgeGroup(ConnectedEdges grp)
            {
                if (grp == null)
                    return;
                grp.Sort((a1, b1) => a1.IndexRemap.CompareTo(b1.IndexRemap));
            }
        }

		private static bool HasConnection(ICollection<int> lh, int lineID)
		{
			return lh != null && lh.Contains(lineID);
		}
		private static bool HasConnection(IEnumerable<int> lh)
		{
			return lh != null && lh.Any();
		}

		/// <summary>
		/// Breadth-first search that starts at the end point of the last base line and looks for a
		/// route of unused lines back to the first base point. The queue is a List read by index
		/// and never shrunk, so nodes are expanded in the order they were added. The first route
		/// whose closed polygon does not cross itself is returned. Every failure returns false with
		/// empty outputs.
		/// </summary>
		private static bool GetBestPathBreathFirst(RoofWireFrame rwf, Dictionary<SktID, RoofWireLines> linePtDict, RoofWirePathNodes basePathNodes, out RoofWirePathNodes connectingLines, out Polygon finalPolygon)
		{
			if (basePathNodes == null || basePathNodes.Count < 1 || rwf == null || linePtDict == null)
			{
				connectingLines = new RoofWirePathNodes();
				finalPolygon = new Polygon();
				return false;
			}
			RoofWirePathNode first = basePathNodes[0];
			RoofWirePathNode last = basePathNodes[basePathNodes.Count - 1];
			SktID firstPt = first.GetPt0();
			WireBreathNode root = new WireBreathNode() { ParentNode = null, WireLine = last };
			List<WireBreathNode> queue = new List<WireBreathNode> { root };
			// Base lines are marked visited up front so the walk never reuses the chain it is
			// trying to close.
			HashSet<RoofWireLine> visited = new HashSet<RoofWireLine>();
			{
				var c = basePathNodes.Count;
				for (int i = 0; i < c; i++)
				{
					RoofWirePathNode bnode = basePathNodes[i];
					visited.Add(bnode.RwLine);
				}
			}
			// The ordered base points begin every candidate polygon; the route's points are
			// appended after them.
			SktIDs allIds = basePathNodes.GetPointIdsInOrder();

			for (int i = 0; i < queue.Count; i++)
			{
				WireBreathNode node = queue[i];
				RoofWireLines lines;
				SktID curPt = node.WireLine.GetPt1();
				if (!linePtDict.TryGetValue(curPt, out lines))
				{
					DebugAssert("Point did not have lines.");
					continue;
				}
				int c = lines.Count;
				for (int j = 0; j < c; j++)
				{
					RoofWireLine rwl = lines[j];
					SktID nextPt;
					bool reversed;
					if (rwl.Pt0Id == curPt)
					{
						reversed = false;
						nextPt = rwl.Pt1Id;
					}
					else if (rwl.Pt1Id == curPt)
					{
						reversed = true;
						nextPt = rwl.Pt0Id;
					}
					else
					{
						DebugAssert("out of order");
						continue;
					}
					if (visited.Contains(rwl))
						continue;
					WireBreathNode next = node.Link(rwl, reversed);
					if (next == null)
						continue;
					// A line that reaches the first point closes the loop, and that closing line
					// itself is not included in pathNodes. It is also not marked visited, so if
					// the polygon is rejected the same line can still close a route from another
					// node.
					if (nextPt == firstPt)
					{
						RoofWirePathNodes pathNodes = node.GetPath();
						SktIDs pathPtIDs = pathNodes.GetPointIdsInOrder();
						if (pathPtIDs.Count < 2)
						{
							DebugAssert("2 is okay, just not less than 2.");
							continue;
						}
						// The first two ids belong to the root, which is the last base line, and
						// its points are already in allIds. Example: when node is the root, both
						// ids are removed and the polygon is just the base points joined directly
						// from the last point back to the first.
						pathPtIDs.RemoveAt(0);
						pathPtIDs.RemoveAt(0);
						SktIDs check = new SktIDs(allIds);
						check.AddRange(pathPtIDs);
						Polygon closed = RoofWireFrame.GetPolygon(rwf, check, true);
						if (!closed.SelfIntersect())
						{
							connectingLines = pathNodes;
							finalPolygon = closed;
							return true;
						}
						continue;
					}
					// A line is marked visited only when it is queued, so each non-closing line is
					// expanded at most once.
					queue.Add(next);
					visited.Add(rwl);
				}
			}
			connectingLines = new RoofWirePathNodes();
			finalPolygon = new Polygon();
			return false;
		}

		/// <summary>
		/// Treats two Edge lines as neighbours on one roof part when they share an endpoint. That
		/// holds when nothing else meets at the shared point, when one face contains both lines, or
		/// when a non-Edge line from the shared point ends at a point that lies in both lines'
		/// faces. When the lines share both ends, the first matching pair of ends is used.
		/// </summary>
		private static bool AreLinesKindaPartOfSameSubRoof(RoofWireLine lh, RoofWireLine rh, IEnumerable<RoofWireLine> allRoofLines, IEnumerable<RoofWireFace> rwfaces)
		{
			if (lh == null || rh == null)
				return false;
			if (lh.LineType != RoofWireLineType.Edge || rh.LineType != RoofWireLineType.Edge)
			{
				return false;
			}

			SktID std;
			if (lh.Pt0Id == rh.Pt0Id)
				std = lh.Pt0Id;
			else if (lh.Pt0Id == rh.Pt1Id)
				std = lh.Pt0Id;
			else if (lh.Pt1Id == rh.Pt0Id)
				std = lh.Pt1Id;
			else if (lh.Pt1Id == rh.Pt1Id)
				std = lh.Pt1Id;
			else
				return false;


			RoofWireLines connected = new RoofWireLines();
			foreach (RoofWireLine ln in allRoofLines)
			{
				if (std == ln.Pt0Id || std == ln.Pt1Id)
				{
					connected.Add(ln);
				}
			}
			// Only the two lines themselves meet at this point, so there is nothing to separate
			// them.
			if (connected.Count <= 2)
			{
				return true;
			}

			RoofWireFace lhFace, rhFace;
			{
				lhFace = null;
				rhFace = null;
				foreach (RoofWireFace face in rwfaces)
				{
					if (face.PointIDs.Contains(std))
					{
						// Looks for the line's far end: if the shared point is not Pt0, the far
						// end is Pt0, otherwise it is Pt1. A face holding both ends is taken as
						// the line's face.
						if (std != lh.Pt0Id)
						{
							if (face.PointIDs.Contains(lh.Pt0Id))
								lhFace = face;
						}
						else if (face.PointIDs.Contains(lh.Pt1Id))
							lhFace = face;
						if (std != rh.Pt0Id)
						{
							if (face.PointIDs.Contains(rh.Pt0Id))
								rhFace = face;
						}
						else if (face.PointIDs.Contains(rh.Pt1Id))
							rhFace = face;
						if (lhFace != null && rhFace != null)
							break;
					}
				}
			}
			if (lhFace == null || rhFace == null)
				return false;
			if (lhFace == rhFace)
				return true;


			// A non-Edge line from the shared point whose other end lies in both faces is a line
			// the two faces share.
			int c = connected.Count;
			for (int i = 0; i < c; i++)
			{
				RoofWireLine crln = connected[i];
				if (crln.LineType != RoofWireLineType.Edge)
				{
					SktID osd = (std == crln.Pt0Id) ? crln.Pt1Id : crln.Pt0Id;
					if (lhFace.PointIDs.Contains(osd) && rhFace.PointIDs.Contains(osd))
					{
						//then the edge is shared by the two faces.
						return true;
					}
				}

			}

			return false;
		}

        /// <summary>
        /// Collects Edge lines, links each pair that AreLinesKindaPartOfSameSubRoof accepts, and
        /// merges the linked lines into clusters. Each cluster is then ordered into a chain and
        /// returned as path nodes with Reversed left false.
        /// </summary>
        private static List<RoofWirePathNodes> GetAllEdgeGroups(RoofWireFrame rwf, IEnumerable<RoofWireLine> allRoofLines)
		{
			if (rwf == null)
				return new List<RoofWirePathNodes>();
			IEnumerable<RoofWireFace> faces = rwf.GetFaces();
			ConnectedEdges conerect = new ConnectedEdges();
			foreach (RoofWireLine ln in allRoofLines)
			{
				if (ln.LineType == RoofWireLineType.Edge)
				{
					ConnectedEdge ce = new ConnectedEdge()
					{
						RwLine = ln,
						RwLineId = ln.LineID,
					};
					conerect.Add(ce);
				}
			}
			List<ConnectedEdges> clusters = new List<ConnectedEdges>();
			for (int i = 0; i < conerect.Count; i++)
			{
				ConnectedEdge search = conerect[i];
				int searchID = search.RwLineId;
				// Since j starts past i, each pair is tested once, and both lines record the link.
				for (int j = i + 1; j < conerect.Count; j++)
				{
					ConnectedEdge eachOfInterest = conerect[j];
					int osd = eachOfInterest.RwLineId;
					if (!AreLinesKindaPartOfSameSubRoof(search.RwLine, eachOfInterest.RwLine, allRoofLines, faces))
					{
						continue;
					}

					if (search.RwLine.Pt0Id == eachOfInterest.RwLine.Pt0Id)
					{
						search.ConnextPt0(osd);
						eachOfInterest.ConnextPt0(searchID);
					}
					else if (search.RwLine.Pt0Id == eachOfInterest.RwLine.Pt1Id)
					{
						search.ConnextPt0(osd);
						eachOfInterest.ConnextPt1(searchID);
					}
					if (search.RwLine.Pt1Id == eachOfInterest.RwLine.Pt0Id)
					{
						search.ConnextPt1(osd);
						eachOfInterest.ConnextPt0(searchID);
					}
					else if (search.RwLine.Pt1Id == eachOfInterest.RwLine.Pt1Id)
					{
						search.ConnextPt1(osd);
						eachOfInterest.ConnextPt1(searchID);
					}
				}
				// A line with no neighbours at all becomes its own cluster.
				if (!HasConnection(search.LineIdsConnectedToPt0) && !HasConnection(search.LineIdsConnectedToPt1))
				{
					clusters.Add(new ConnectedEdges() { search });
					continue;
				}
				// A neighbour that comes later in the list is not in any cluster yet, so only
				// earlier lines can be found here.
				int indexOfConnected0 = -1;
				int indexOfConnected1 = -1;
				for (int j = 0; j < clusters.Count; j++)
				{
					ConnectedEdges ceg = clusters[j];
					if (indexOfConnected0 < 0 && ceg.ContainsLine(search.LineIdsConnectedToPt0))
						indexOfConnected0 = j;
					if (indexOfConnected1 < 0 && ceg.ContainsLine(search.LineIdsConnectedToPt1))
						indexOfConnected1 = j;
					if (indexOfConnected0 >= 0 && indexOfConnected1 >= 0)
						break;
				}
				// All of this line's neighbours come later; they will find this new cluster when
				// their turn comes.
				if (indexOfConnected0 < 0 && indexOfConnected1 < 0)
				{
					clusters.Add(new ConnectedEdges() { search });
					continue;
				}
				if (indexOfConnected0 == indexOfConnected1)
				{
					clusters[indexOfConnected0].Add(search);
					continue;
				}
				// This line joins two clusters. It goes into the cluster at its Pt0 end, and the
				// cluster at its Pt1 end is appended and removed. Example: [L0] and [L2] with L1
				// touching both become one cluster [L0, L1, L2].
				if (indexOfConnected0 >= 0 && indexOfConnected1 >= 0)
				{
					clusters[indexOfConnected0].Add(search);
					ConnectedEdges group1 = clusters[indexOfConnected0];
					ConnectedEdges group2 = clusters[indexOfConnected1];
					group1.AddRange(group2);
					clusters.RemoveAt(indexOfConnected1);
					continue;
				}
				if (indexOfConnected0 >= 0)
				{
					clusters[indexOfConnected0].Add(search);
					continue;
				}
				if (indexOfConnected1 >= 0)
				{
					clusters[indexOfConnected1].Add(search);
					continue;
				}
				DebugAssert("Invalid Case");
			}
			int d = clusters.Count;
			for (int i = 0; i < d; i++)
			{
				ConnectedEdges grp = clusters[i];
				int grpC = grp.Count;
				if (grpC == 0)
				{
					DebugAssert("empty");
					continue;
				}
				// A begin member has no neighbour at its Pt0 end and an end member has none at its
				// Pt1 end. An open chain has one of each; a loop has neither, and then grp[0] is
				// used as the start.
				int begin = -1;
				int end = -1;
				for (int j = 0; j < grpC; j++)
				{
					ConnectedEdge check = grp[j];
					if (!check.LineIdsConnectedToPt0.Any())
					{
						if (begin >= 0)
						{
							DebugAssert("Duplicate begin pt");
						}
						begin = j;
					}
					if (!check.LineIdsConnectedToPt1.Any())
					{
						if (end >= 0)
						{
							DebugAssert("Duplicate end pt");
						}
						end = j;
					}
				}
				if ((begin < 0 && end >= 0) || (begin >= 0 && end < 0))
				{
					DebugAssert("'Loop' either has 0 or 2 end points.");
				}
				ConnectedEdge current;
				if (begin == end && begin < 0)
				{
					current = grp[0];
				}
				else
				{
					current = (begin < 0) ? grp[0] : grp[begin];
				}
				current.IndexRemap = 0;
				// Each step picks the member that lists the current one at its Pt0 end and gives
				// it the next index. Example: L0(A,B), L1(B,C), L2(C,D) starting at L0 get 0, 1
				// and 2. Skipping IndexRemap 0 keeps the start from being picked again.
				for (int j = 1; j < grpC; j++)
				{
					bool found = false;
					for (int k = 0; k < grpC; k++)
					{
						ConnectedEdge each = grp[k];
						if (each.IndexRemap == 0)
							continue;
						if (!each.LineIdsConnectedToPt0.Contains(current.RwLineId))
							continue;
						each.IndexRemap = j;
						current = each;
						found = true;
						break;
					}
					if (!found && j + 1 < grpC)
					{
						DebugAssert("invalid termination case");
					}
				}
				// After sorting by IndexRemap, list order is chain order, which the checks below
				// and the path nodes rely on.
				ConnectedEdges.SortConnectedEdgeGroup(grp);
				if (!grp.ValidConnectedPoints() || !grp.ValidIndexRemapping())
					DebugAssert("invalid group");
			}
			List<RoofWirePathNodes> answer = new List<RoofWirePathNodes>();
			for (int i = 0; i < d; i++)
			{
				ConnectedEdges grp = clusters[i];
				RoofWirePathNodes ln = new RoofWirePathNodes();
				answer.Add(ln);
				int grpC = grp.Count;
				for (int j = 0; j < grpC; j++)
				{
					ConnectedEdge search = grp[j];
					if (search.RwLine == null)
					{
						DebugAssert("Never assign WireLine as null.");
						continue;
					}
					RoofWirePathNode wb = new RoofWirePathNode()
					{
						RwLine = search.RwLine,
					};
					ln.Add(wb);
				}
			}
			return answer;
		}

        /// <summary>
        /// Work record for one chain. BasePolygon is built from the chain's points and may be
        /// replaced by the polygon closed by the breadth-first search. PolyUs is the offset result,
        /// and IndexRemapFrom2DtoUs comes from the offset call.
        /// </summary>
        private class ShortestValidPath : IDumpableObject
        {
            public Polygon BasePolygon;
            public Polygon PolyUs;
			public List<int> IndexRemapFrom2DtoUs;
			public RoofWirePathNodes OriginalPathNodes;
			public RoofWirePathNodes AdditionalPathNodes;

			public string DumpPoints()
			{
				if (this.PolyUs == null)
					return string.Empty;
				return this.PolyUs.DumpPoints();
			}
		}

		private class ShortestValidPaths : List<ShortestValidPath>, IDumpableObject
		{
			/// <summary>
			/// With includeInjectedLines, returns every PolyUs side from 0 up to the highest
			/// remapped index. Otherwise it returns only the remapped sides. Example: remap [0,2,3]
			/// gives sides 0–3 in the first case and 0, 2 and 3 in the second. Paths without an
			/// offset result are skipped.
			/// </summary>
			public LineSegs GetLineSegs(bool includeInjectedLines)
			{
				LineSegs answer = new LineSegs();
				for (int i = 0; i < this.Count; i++)
				{
					ShortestValidPath path = this[i];
					if (path.PolyUs == null || path.IndexRemapFrom2DtoUs == null)
						continue;
					int lenA = path.IndexRemapFrom2DtoUs.Count;
					if (includeInjectedLines)
					{
						//We don't have any way right now to subdivdide the second clip polygons into overhang segs.
						int highestIdx = -1;
						for (int j = 0; j < lenA; j++)
						{
							int iQQQQ = path.IndexRemapFrom2DtoUs[j];
							if (iQQQQ > highestIdx)
								highestIdx = iQQQQ;
						}
						if (highestIdx >= 0)
						{
							int maxLen = highestIdx + 1;
							// A remapped index past the polygon's side count skips the whole path
							// rather than returning only part of it.
							if (maxLen > path.PolyUs.Count)
							{
								DebugAssert("Invalid range");
								continue;
							}
							for (int k = 0; k < maxLen; k++)
							{
								LineSeg ls = path.PolyUs.GetSide(k);
								answer.Add(ls);
							}
						}
					}
					else
					{
						//this for loop uses the index remap information to only display the original ss2dslns.
						for (int j = 0; j < lenA; j++)
						{
							int useSideThisIdx = path.IndexRemapFrom2DtoUs[j];
							if (useSideThisIdx >= 0 && useSideThisIdx < path.PolyUs.Count)
							{
								LineSeg ls = path.PolyUs.GetSide(useSideThisIdx);
								answer.Add(ls);
							}
						}
					}
				}
				return answer;
			}

			public string DumpPoints()
			{
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < this.Count; i++)
				{
					ShortestValidPath path = this[i];
					sb.AppendLine(path.DumpPoints());
				}
				return sb.ToString();
			}
		}

        /// <summary>
        /// Builds one ShortestValidPath per edge chain. The point-to-lines lookup is built only
        /// when a chain first needs the search, and it is then shared by the chains after it. Each
        /// result's overhang array has one entry per polygon side.
        /// </summary>
        private static ShortestValidPaths GetShortestPaths(RoofWireFrame2 rwf2, bool requireNonSelfIntersecting)
        {
            ShortestValidPaths answer = new ShortestValidPaths();
            IEnumerable<RoofWireLine> allRoofLines = rwf2.ChildrenOfType<RoofWireLine>();
			List<RoofWirePathNodes> groups = GetAllEdgeGroups(rwf2, allRoofLines);


            Dictionary<SktID, RoofWireLines> linePtDict = null;
            for (int i = 0, c = groups.Count; i < c; i++)
            {
				RoofWirePathNodes grp = groups[i];
                ShortestValidPath path = new ShortestValidPath()
                {
                    OriginalPathNodes = grp,
                };
                answer.Add(path);
				SktIDs grpPtIDs = path.OriginalPathNodes.GetPointIdsInOrder();
				path.BasePolygon = RoofWireFrame.GetPolygon(rwf2, grpPtIDs, true);
				bool isCircularCase = path.OriginalPathNodes.IsCircularCase();
                // Closed loops are offset as they are, even if they cross themselves; only open
                // chains get the search that closes them.
                if (requireNonSelfIntersecting && path.BasePolygon.SelfIntersect() && !isCircularCase)
                {
                    //If this path goes through other parts of the roof.
                    //Let's try to walk to the other side of the roof,
                    //until, eventually, we find ourselves back at the original point,
                    //where all the polygon points were chosen fromt he original points.

                    if (linePtDict == null)
                        linePtDict = GetPointToLinesDictionary(allRoofLines);
					// When the search fails, AdditionalPathNodes is left empty and the unclosed
					// polygon is offset anyway.
					if (GetBestPathBreathFirst(rwf2, linePtDict, path.OriginalPathNodes, out path.AdditionalPathNodes, out Polygon final))
					{
						path.BasePolygon = final;
					}
					else
					{
						DebugAssert("Failed to extend the path.");
                    }
                }
                if (path.BasePolygon.Count < path.OriginalPathNodes.Count)
                    DebugAssert("Fewer poly lines than overhanges.");
                // Example: three edge lines with overhang 12, closed by two added sides, give a
                // five-sided polygon and overhangs [-12,-12,-12,0,0]. This depends on the first
                // polygon sides matching the chain lines in order.
                double[] overhangs = new double[path.BasePolygon.Count];
				int j = 0;
                for (; j < path.OriginalPathNodes.Count; j++)
                {
					RoofWirePathNode wirePath = path.OriginalPathNodes[j];
					overhangs[j] = -wirePath.RwLine.Overhang;
                }
                for (; j < path.BasePolygon.Count; j++)//any polygon lines past the known lines should have 0 overhang.
                    overhangs[j] = 0;
                path.PolyUs = Polygon.CalcOffsetPolyRobust(path.BasePolygon, overhangs, isCircularCase, out path.IndexRemapFrom2DtoUs, 1d, 1d);
            }
            return answer;
		}

		public static LineSegs GetOverhangLineSegmentsByLinks(RoofWireFrame2 rwf2, bool requestingNoSelfIntersection)
		{
            // A null frame gives an empty list. Otherwise the linked result always requires a
            // polygon that does not cross itself and includes the sides added by the search.
            if (rwf2 == null) return new LineSegs();
            ShortestValidPaths shortestPath = GetShortestPaths(rwf2, true);
            return shortestPath.GetLineSegs(true);
        }

        public static LineSegs GetOverhangLineSegmentsPerLine(RoofWireFrame2 rwf2, bool requestingNoSelfIntersection)
        {
            // A null frame gives an empty list.
            if (rwf2 == null) return new LineSegs();
			return GetOverhangLineSegmentsPerWireLine(rwf2);
        }

		/// <summary>
		/// This version gives each line its own line segment
		/// without knowing anything about inference of a valid clip region.
		/// </summary>
		private static LineSegs GetOverhangLineSegmentsPerWireLine(RoofWireFrame2 roofWireFrame2)
		{
            // Each wire line contributes at most one clipped segment, and merging afterwards joins
            // pieces that continue one another.
            LineSegs answer = new LineSegs();
			List<RoofWireLine> wireLines = roofWireFrame2.ChildrenOfType<RoofWireLine>().ToList();
			foreach (RoofWireLine wline in wireLines)
			{
				if (wline == null) continue;
                GetOverhangLineSegment(roofWireFrame2, wireLines, wline, answer);
			}
            // Each pass merges at most one pair, so passes repeat until one merges nothing; n
            // segments allow at most n-1 merges.
            bool repeat = true;
            while (repeat)
            {
                repeat = MergeColinear2DEndToEnd3D(answer) > 0;
            }
            return answer;
        }

        /// <summary>
        /// At the first mergeable pair, both segments are replaced by one running between their far
        /// ends, with both ends set to the larger MaxZ. Index j is removed before i because j &gt;
        /// i, and removing i first would shift j.
        /// </summary>
        private static int MergeColinear2DEndToEnd3D(LineSegs data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                LineSeg a = data[i];
                for (int j = i + 1; j < data.Count; j++)
                {
                    LineSeg b = data[j];
                    if (ShouldMerge(a, b, out int aPoint, out int bPoint))
                    {
                        double newZ = Math.Max(a.MaxZ, b.MaxZ);
                        PointD c = a.GetPoint(aPoint).SetZ(newZ);
                        PointD d = b.GetPoint(bPoint).SetZ(newZ);
                        data.Add(new LineSeg(c, d));
                        data.RemoveAt(j);
                        data.RemoveAt(i);
                        return 1;
                    }
                }
            }
            return 0;
        }

        private static bool ShouldMerge(LineSeg a, LineSeg b, out int aPoint, out int bPoint)
        {
            // Endpoints within 1.0 of each other count as touching.
            const double eps = 1.0;
            aPoint = bPoint = -1;
            if (a.P0.IsEqualByDistance(b.P0, eps))
            {
                // aPoint and bPoint name the far ends, opposite the touching ones. Example: a.P1
                // touching b.P0 keeps a.P0 (0) and b.P1 (1). The first touching pair checked wins.
                aPoint = 1;
                bPoint = 1;
            }
            else if (a.P0.IsEqualByDistance(b.P1, eps))
            {
                aPoint = 1;
                bPoint = 0;
            }
            else if (a.P1.IsEqualByDistance(b.P0, eps))
            {
                aPoint = 0;
                bPoint = 1;
            }
            else if (a.P1.IsEqualByDistance(b.P1, eps))
            {
                aPoint = 0;
                bPoint = 0;
            }
            else
            {
                return false;
            }
            // Touching is not enough; the two segments must also be collinear in XY.
            return a.IsCollinearXY(b);
        }

        /// <summary>
        /// Only Edge lines produce a segment. An end is clipped only when exactly one other Edge
        /// line meets there, and that line's unclipped overhang segment is the clipper; with none
        /// or several, that end is left as it is.
        /// </summary>
        private static void GetOverhangLineSegment(RoofWireFrame2 roofWireFrame2, List<RoofWireLine> wireLines, RoofWireLine wireLine, LineSegs answer)
		{
			if (wireLine.LineType != RoofWireLineType.Edge)
			{
				return;
			}
			LineSeg wireOverhangSegment = wireLine.GetOverhangLineSegNonClipped();
			if (wireOverhangSegment == null)
				return;
			List<RoofWireLine> linesPt0 = roofWireFrame2.GetLinesByPoint(wireLine.Pt0Id).Where(l => l.LineType == RoofWireLineType.Edge && l.ID != wireLine.ID).ToList();
			List<RoofWireLine> linesPt1 = roofWireFrame2.GetLinesByPoint(wireLine.Pt1Id).Where(l => l.LineType == RoofWireLineType.Edge && l.ID != wireLine.ID).ToList();
			LineSeg clipper0 = (linesPt0.Count == 1) ? linesPt0[0].GetOverhangLineSegNonClipped() : null;
			LineSeg clipper1 = (linesPt1.Count == 1) ? linesPt1[0].GetOverhangLineSegNonClipped() : null;
			LineSeg clipped = ClipSegmentByOtherTwo(wireOverhangSegment, clipper0, clipper1);
			if (clipped != null)
				answer.Add(clipped);
		}

        /// <summary>
        /// You may clip away parts of a segment that are within the bounding box of the other two segments,
        /// even if parts of the segment are within the other segments but outside the bounding box of the other segments.
        /// </summary>
        private static LineSeg ClipSegmentByOtherTwo(LineSeg seg, LineSeg clipper0, LineSeg clipper1)
		{
			//Although for my use case, it makes sense to assume that if seg ends at the intersection, essentially perpendicular,
			//that, the seg may be clipped fully, so that we don't widen the eaves by the overhang, I don't want to assume that here.
			if (seg == null)
				return null;
			// With nothing to clip against, the segment is returned unchanged.
			if (clipper0 == null && clipper1 == null)
				return seg;
			// Clipping works on the parameter t along seg, from 0 at P0 to 1 at P1, in XY.
			// clipper0 can only move the start forward and clipper1 can only move the end back.
			// Example: hits at t=0.2 and t=0.9 keep the part from 0.2 to 0.9.
			PointD adjusteda = seg.P0;
			PointD adjustedb = seg.P1;

			double t0 = 0;//don't clip by default
			double t1 = 1;//don't clip by default

			if (clipper0 != null && seg.IntersectsXY(clipper0, out PointD pt))
			{
				double clipT = seg.SnapTXY(pt);
				// A start clip at t=1 would leave nothing, so it is ignored.
				if (clipT < 1)
				{
					t0 = clipT;
					adjusteda = seg.GetPointByT(clipT);
				}
			}
			if (clipper1 != null && seg.IntersectsXY(clipper1, out PointD pt2))
			{
				double clipT = seg.SnapTXY(pt2);
				// An end clip at t=0 would leave nothing, so it is ignored.
				if (clipT > 0)
				{
					t1 = clipT;
					adjustedb = seg.GetPointByT(clipT);
				}
			}
			// Example: a start clip at 0.6 and an end clip at 0.4 overlap, so no segment is left
			// and null is returned.
			if (t0 >= t1)
			{
				//I'm fairly sure you could have perpendicular walls clipped away, right in the corner.
				return null;
			}
			return new LineSeg(adjusteda, adjustedb);
		}
	}
}
