/*
 * Part of RoofWireFrame that caches face slope states and drawable edge lines, traces the frame's
 * outer boundary polygon, and persists the roof underlay alongside the base data. CacheSlopeState
 * and CacheLines rebuild _cachedSlopeState and _cachedLines from a face list; CacheLines walks
 * every face boundary and hole, pairs each edge with its wire line and correspondence points, then
 * merges same-type pieces. GetBoundingPolygon starts from the leftmost unvisited point, leaves
 * along its most upward line, and searches depth-first through angle-sorted neighbour lines until
 * a path closes, keeping the largest-area loop. Read only stores the underlay in a load cache;
 * ReadComplete builds it afterwards, so ReadComplete must follow Read.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
	public partial class RoofWireFrame : Base
	{
		#region Member Classes

		/// <summary>
		/// One drawable edge of a face: its segment, type, color, visible intervals, and the
		/// correspondence point at each end.
		/// </summary>
		[Serializable]
		private class LineCache
		{
			public LineSeg Line = LineSeg.Empty;
			public int Color;
			public int WireAreaID;
			public RoofWireLineType LineType;
			public TIntervals piecewiseVisible;
			public SktID faceid;
			public SktID lineid;
			public RoofWireCorrespondencePoint corrPt0;
			public RoofWireCorrespondencePoint corrPt1;
		}

		/// <summary>
		/// Equality compares the face and line by reference.
		/// </summary>
		[Serializable]
		private class ProjectedFace : IEquatable<ProjectedFace>
		{
			public RoofWireFace Face;
			public RoofWireLine ProjectLine;

			public ProjectedFace(RoofWireFace face, RoofWireLine line)
			{
				Face = face;
				ProjectLine = line;
			}

			public bool Equals(ProjectedFace other)
			{
				return Face == other.Face && ProjectLine == other.ProjectLine;
			}
		}

		[Serializable]
		private class OverhangEdge
		{
			public Polygon LowerPolygon;
			public Polygon UpperPolygon;
			public PlaneEq LowerPlaneEq;
			public PlaneEq UpperPlaneEq;
		}

		[Serializable]
		private class Overhang
		{
			public Polygon OriginalPolygon;
			public PlaneEq LowerPlaneEq;
			public Polygon OverhangPolygon;
			public Dictionary<int, OverhangEdge> OverhangEdges = new Dictionary<int, OverhangEdge>();
		}

		/// <summary>
		/// Nodes link back through Previous, so each node represents the whole path from the start
		/// point to its vertex.
		/// </summary>
		[Serializable]
		private class BoundingPolygonNode
		{
			public RoofWirePoint Vertex;
			public BoundingPolygonNode Previous;
			public RoofWireLine Line;

			public BoundingPolygonNode(RoofWirePoint vertex, BoundingPolygonNode previous, RoofWireLine line)
			{
				Vertex = vertex;
				Previous = previous;
				Line = line;
			}

			/// <summary>
			/// Walks back from Previous counting steps until a vertex with the same XY as other's
			/// is found, returning that count or -1; called on itself it detects a closed loop,
			/// e.g. path F, A, B, F gives B=1, A=2, F=3, so the loop has 3 points.
			/// </summary>
			public int LoopLength(BoundingPolygonNode other)
			{
				if (other == null)
				{
					return -1;
				}
				BoundingPolygonNode node = Previous;
				int ct = 0;
				while (node?.Vertex != null && other.Vertex != null)
				{
					ct++;
					if (node.Vertex.PointXY == other.Vertex.PointXY)
					{
						return ct;
					}
					node = node.Previous;
				}

				return -1;
			}
		}

		/// <summary>
		/// Orders lines meeting at a point by their angle from the original line, with null lines
		/// sorted last.
		/// </summary>
		[Serializable]
		private class SortByAngle : Comparer<RoofWireLine>
		{
			private RoofWireLine _original;
			private SktID _pointID;
			private PointD _vector;

			public SortByAngle(RoofWireLine original, SktID pointID)
			{
				_original = original;
				_vector = _original.GetLine().GetVectorXY();
				_pointID = pointID;
				// Reversed when the point is the line's Pt1 end so every vector is oriented the
				// same way relative to the shared point.
				if (_original.Pt1Id == _pointID)
				{
					_vector = -_vector;
				}
			}

			public override int Compare(RoofWireLine rwl0, RoofWireLine rwl1)
			{
				if (rwl0 == null && rwl1 == null)
				{
					return 0;
				}
				else if (rwl0 == null)
				{
					return 1;
				}
				else if (rwl1 == null)
				{
					return -1;
				}

				PointD pd = rwl0.GetLine().GetVectorXY();
				if (rwl0.Pt1Id == _pointID)
				{
					pd = -pd;
				}

				double a0 = _vector.AngleBetweenXY(pd, false);

				pd = rwl1.GetLine().GetVectorXY();
				if (rwl1.Pt1Id == _pointID)
				{
					pd = -pd;
				}

				double a1 = _vector.AngleBetweenXY(pd, false);

				if (a0.LT(a1))
				{
					return -1;
				}

				if (a1.LT(a0))
				{
					return 1;
				}

				// When checking for collinear intersection, we might need to have some asymmetry
				//// To support colinear edges; but even if we did, it wouldn't matter because we start with a point and effectively
				// choose the outside most. So..  no issue with equal conditions.

				return 0;
			}
		}

		#endregion

		#region Enums

		private enum SlopeState
		{
			None = 0,
			UserLock = 1,
			UserLockConnected = 2,
			AlgorithmLock = 3,
			AlgorithmLockConnected = 4,
		}

		#endregion

		private static readonly TypeIDs _typeIDs = InitTypeIDs();

		private static double IsDisconnectedEpsilon = 63.5;

		#region Logic

		/// <summary>
		/// Picks the face whose heights at the edge's two endpoints are highest (upper) or lowest,
		/// judged by IsHighest or IsLowest with the snap distance; returns null for an empty face
		/// list.
		/// </summary>
		private RoofWireFace FindFace(RoofWireFaces faces, RoofWireLine edge, bool upper)
		{
			RoofWireFace result = null;
			double lowZ = upper ? double.MinValue : double.MaxValue;
			double highZ = upper ? double.MinValue : double.MaxValue;
			double snapDistance = SNAP_DISTANCE;

			foreach (RoofWireFace face in faces)
			{
				// Heights come from each face's own version of the endpoint, so the same edge can
				// have different Z values per face.
				GetPoint(edge.Pt0Id, face, out PointD pt0);
				GetPoint(edge.Pt1Id, face, out PointD pt1);

				if (upper)
				{
					if (IsHighest(pt0.Z, pt1.Z, highZ, lowZ, snapDistance))
					{
						lowZ = pt0.Z.LT(pt1.Z) ? pt0.Z : pt1.Z;
						highZ = pt0.Z.GT(pt1.Z) ? pt0.Z : pt1.Z;
						result = face;
					}

					continue;
				}
				if (IsLowest(pt0.Z, pt1.Z, highZ, lowZ, snapDistance))
				{
					lowZ = pt0.Z.LT(pt1.Z) ? pt0.Z : pt1.Z;
					highZ = pt0.Z.GT(pt1.Z) ? pt0.Z : pt1.Z;
					result = face;
				}
			}

			return result;
		}

		/// <summary>
		/// A null list returns early and leaves the earlier cache in place; faces that are neither
		/// slope-locked nor algorithm start faces get no entry.
		/// </summary>
		private void CacheSlopeState(RoofWireFaces faces)
		{
			if (faces == null)
			{
				return;
			}

			_cachedSlopeState = new Dictionary<SktID, SlopeState>();

			// Works on a copy so removals do not change the caller's list.
			RoofWireFaces fs = new RoofWireFaces();
			fs.AddRange(faces);

			for (int i = 0; i < fs.Count; i++)
			{
				bool removedSomething = false;

				RoofWireFace face = fs[i];
				if (face.IsSlopeLocked(this, out List<RoofWireFace> slopeLockedFaces, out SktID userLockedFaceID))
				{
					foreach (RoofWireFace slopeLockedFace in slopeLockedFaces)
					{
						// Every face in a locked group is marked, and only the face that was
						// locked directly gets UserLock.
						_cachedSlopeState[slopeLockedFace.ID] = slopeLockedFace.ID == userLockedFaceID ? SlopeState.UserLock : SlopeState.UserLockConnected;
						fs.Remove(slopeLockedFace);
						removedSomething = true;
					}
				}
				else if (face.IsAlgorithmStartFace)
				{
					_cachedSlopeState[face.ID] = SlopeState.AlgorithmLock;
				}

				if (removedSomething)
				{
					// Steps the index back after removals so the loop continues near the current
					// position in the shrunken list.
					i--;
				}
			}
		}

		private void CacheLines(RoofWireFaces faces, RoofWireLines roofWireLines)
		{
			CacheLines(faces, roofWireLines, 0);
		}

		/// <summary>
		/// Returns without clearing when either input is null, so the previous cache stays.
		/// </summary>
		private void CacheLines(RoofWireFaces faces, RoofWireLines roofWireLines, SktID corrid)
		{
			if (faces == null || roofWireLines == null)
			{
				return;
			}

			_cachedLines.Clear();

			// Tracks line IDs already cached, so an edge shared by two faces is stored only under
			// the first face that reaches it.
			HashSet<SktID> hash = new HashSet<SktID>();

			foreach (RoofWireFace face in faces)
			{
				SktID faceID = face.ID;

				List<LineCache> lines = new List<LineCache>();

				List<SktIDs> allpoints = new List<SktIDs>();

				allpoints.Add(face.PointIDs);
				foreach (RoofWireHole hole in face.ChildrenOfType<RoofWireHole>())
				{
					allpoints.Add(hole.PointIDs);
				}

				foreach (SktIDs points in allpoints)
				{
					var pointsCount = points.Count;
					for (int i = 0; i < pointsCount; i++)
					{
						var id0 = points[i];
						// The modulo closes the ring: with four points, index 3 pairs with index
						// 0.
						var id1 = points[(i + 1) % pointsCount];

						GetPoint(id0, face, out PointD roofPt0);
						GetPoint(id1, face, out PointD roofPt1);

						var rwc0 = GetCorrespondencePoint(id0, corrid);
						var rwc1 = GetCorrespondencePoint(id1, corrid);

						// Boundary pairs with no matching wire line are skipped.
						RoofWireLine rwl = roofWireLines.GetLinesBy2Pt(id0, id1);
						if (rwl != null && !hash.Contains(rwl.ID))
						{
							int clr = GetLineColorFromType(rwl.LineType);

							lines.Add(new LineCache { Line = new LineSeg(roofPt0, roofPt1), Color = clr, LineType = rwl.LineType, faceid = faceID, lineid = rwl.ID, corrPt0 = rwc0, corrPt1 = rwc1, piecewiseVisible = rwl.GetLineIntervals() });
							hash.Add(rwl.ID);
						}
					}
				}

				_cachedLines[faceID] = lines;
			}

			// After we've cached the lines, go through and coalesce lines of the same type.
			// Otherwise, we get a broken line being drawn when we stretch our RoofWire.
			foreach (List<LineCache> lineCache in _cachedLines.Values)
			{
				CoalesceLineCache(lineCache);
			}
		}

		/// <summary>
		/// Merges every pair of same-type cached lines that CoalesceExactSegments joins; the merged
		/// segment replaces the earlier entry, whose end named by pt0IndexReference takes the
		/// correspondence point from the later entry's end named by pt1IndexReference.
		/// </summary>
		private static void CoalesceLineCache(List<LineCache> lineCache)
		{
			// Example scenario: two ridges, org ridge, and projected ridge.
			// Project into direction of overhang/underlay.  Result: 
			// Org ridge : endpoints on exposed case.
			// Projected ridge: contained within org ridge.
			// Can't test for overlap!  They can be used for computing other things.
			int l0, l1;
			int pt0IndexReference = 0, pt1IndexReference = 0;
			LineSeg newOne = default(LineSeg);

			LineCache lc0, lc1;
			for (l0 = 0; l0 < lineCache.Count; l0++)
			{
				lc0 = lineCache[l0];

				for (l1 = l0 + 1; l1 < lineCache.Count; l1++)
				{
					lc1 = lineCache[l1];

					if (lc0.LineType != lc1.LineType)
					{
						continue;
					}

					if (lc0.Line.CoalesceExactSegments(lc1.Line, true, out pt0IndexReference, out pt1IndexReference, out newOne))
					{
						lineCache[l0].Line = newOne;
						if (pt0IndexReference == 0)
						{
							if (pt1IndexReference == 0)
							{
								lineCache[l0].corrPt0 = lineCache[l1].corrPt0;
							}
							else if (pt1IndexReference == 1)
							{
								lineCache[l0].corrPt0 = lineCache[l1].corrPt1;
							}
						}
						else if (pt0IndexReference == 1)
						{
							if (pt1IndexReference == 0)
							{
								lineCache[l0].corrPt1 = lineCache[l1].corrPt0;
							}
							else if (pt1IndexReference == 1)
							{
								lineCache[l0].corrPt1 = lineCache[l1].corrPt1;
							}
						}
						lineCache.RemoveAt(l1);
						// Steps back after removal so the entry that moved into this slot is still
						// compared.
						l1--;
					}
				}
			}
		}

		/// <summary>
		/// Runs the interior line finder on this frame and copies the type of each fixed edge onto
		/// the wire line with the same ID, skipping null edges and IDs with no line.
		/// </summary>
		public void UpdateUnknownLineTypes()
		{
			IASV2InteriorLineFinder lineFinder = AlgorithmFactory.NewASV2InteriorLineFinder(null);
			lineFinder.Reset(this);
			foreach (IASV2Edge edge in lineFinder.GetFixedEdges())
			{
				if (edge == null)
				{
					continue;
				}
				RoofWireLine line = GetRoofWireLine(edge.ID);

				if (line == null)
				{
					continue;
				}
				line.LineType = edge.LineType;
			}
		}

		// Check to see if all the lines are bounded by the polygon
		public bool? BoundingPolyContainsAllLines()
		{
			// Null when no polygon could be traced; otherwise compares the polygon's point count
			// with the number of lines, which match when every line lies on the closed outline.
			Polygon boundingPoly = GetBoundingPolygon();
			if (boundingPoly == null)
			{
				return null;
			}

			return boundingPoly.Count == GetRoofWireLines(0).Count();
		}

		// Goal:  get a polygon from the points that outline this roof wire frame without going inside it.
		public Polygon GetBoundingPolygon()
		{
			RoofWirePoints remainingRWP = new RoofWirePoints(GetPoints(-1));
			// XY positions already visited; they stop points from being picked as starts again or
			// expanded twice.
			HashSet<PointD> hash = new HashSet<PointD>();
			double greatestArea = double.MinValue;
			Polygon greatestAreaPolygon = null;
			int k_andAgain = 0;
			while (remainingRWP.Count > 0)
			{
				++k_andAgain;
				// Caps the outer loop so malformed data cannot loop forever; the search below has
				// the same cap.
				if (k_andAgain > 100000)
				{
					break;
				}
				double lowestX = double.MaxValue;
				RoofWirePoint first = null;
				for (int i = 0; i < remainingRWP.Count; i++)
				{
					//use X for all
					RoofWirePoint point = remainingRWP[i];
					PointD pt = point.PointXY;
					if (hash.Contains(pt))
					{
						remainingRWP.RemoveAt(i);
						i--;
					}
					else if (pt.X < lowestX)
					{
						lowestX = pt.X;
						first = point;
					}
				}

				if (first != null)
				{
					hash.Add(first.PointXY);

					IEnumerable<RoofWireLine> lines = GetLinesByPoint(first.ID);
					double greatestAngle = double.MinValue;
					RoofWireLine greatestAngleLine = null;
					PointD up = new PointD(0, 1, 0);
					foreach (RoofWireLine line in lines)
					{
						var vec = line.GetLine().GetVectorXY();
						if (line.Pt1Id == first.ID)
						{
							vec = -vec;
						}

						// The dot product is divided by the XY length, so only how upward the line
						// points counts, not how long it is.
						double vecLength = Math.Sqrt(vec.X * vec.X + vec.Y * vec.Y);
						double angle = up.DotProduct(vec) / vecLength;
						// A line pointing straight up scores 1, a horizontal one 0, so the line
						// closest to the +Y direction is chosen.
						if (angle > greatestAngle)
						{
							greatestAngle = angle;
							greatestAngleLine = line;
						}
					}

					if (greatestAngleLine != null)
					{
						Stack<BoundingPolygonNode> tree = new Stack<BoundingPolygonNode>();

						SktID otherEndpointID = greatestAngleLine.Pt0Id == first.ID ? greatestAngleLine.Pt1Id : greatestAngleLine.Pt0Id;
						RoofWirePoint otherEndpoint = GetByID<RoofWirePoint>(otherEndpointID);
						if (otherEndpoint == null)
						{
							return null;
						}

						// The seed path is the start point followed by the far end of the chosen
						// line.
						tree.Push(new BoundingPolygonNode(otherEndpoint, new BoundingPolygonNode(first, null, null), greatestAngleLine));

						int k = 0;
						while (tree.Count > 0)
						{
							++k;
							if (k > 100000)
							{
								break;
							}
							BoundingPolygonNode bn = tree.Pop();
							if (bn?.Vertex != null)
							{
								// Checked before the visited test, so reaching the start point
								// again closes the loop even though its XY is already in the
								// visited set.
								int loopLength = bn.LoopLength(bn);
								if (loopLength != -1)
								{
									Polygon poly = new Polygon();
									// Collects the loop by walking back from the closing vertex;
									// the repeat is not added twice because the count stops at the
									// first match.
									for (int l = 0; l < loopLength; l++)
									{
										if (bn?.Vertex != null)
										{
											PointD pt = bn.Vertex.PointXY;
											poly.AddPoint(pt);
											bn = bn.Previous;
										}
									}

									// remove all points in poly from remainingRWPList
									for (int i = 0; i < remainingRWP.Count; i++)
									{
										PointD pt = remainingRWP[i].PointXY;
										if (poly.IsPtInside(pt))
										{
											remainingRWP.RemoveAt(i);
											i--;
										}
									}
									double area = poly.AreaXY();
									if (area > greatestArea)
									{
										greatestArea = area;
										greatestAreaPolygon = poly;
									}
								}
								else
								{
									if (bn.Vertex != null && bn.Line != null && !hash.Contains(bn.Vertex.PointXY))
									{
										hash.Add(bn.Vertex.PointXY);

										RoofWireLines leftMost = GetLeftMostLines(bn.Vertex.ID, bn.Line.ID);
										// Reversed so the smallest-angle line is pushed last and,
										// because the stack is last in first out, explored first.
										leftMost.Reverse();
										foreach (RoofWireLine rwl in leftMost)
										{
											if (rwl != null)
											{
												SktID rwpID = bn.Vertex.ID == rwl.Pt0Id ? rwl.Pt1Id : rwl.Pt0Id;
												RoofWirePoint roofWirePoint = GetByID<RoofWirePoint>(rwpID);
												if (roofWirePoint != null)
												{
													BoundingPolygonNode node = new BoundingPolygonNode(roofWirePoint, bn, rwl);
													tree.Push(node);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return greatestAreaPolygon;
		}

		/// <summary>
		/// Lines at the point other than the one arrived on, sorted by angle from that line; empty
		/// when the source line cannot be found.
		/// </summary>
		private RoofWireLines GetLeftMostLines(SktID pointID, SktID sourceLineID)
		{
			RoofWireLines lines = new RoofWireLines(GetLinesByPoint(pointID));
			for (int i = 0; i < lines.Count; i++)
			{
				if (lines[i].ID == sourceLineID)
				{
					lines.RemoveAt(i);
					i--;
				}
			}

			RoofWireLine ogLine = GetByID<RoofWireLine>(sourceLineID);
			if (ogLine == null)
			{
				return new RoofWireLines();
			}
			lines.Sort(new SortByAngle(ogLine, pointID));
			return lines;
		}

		/// <summary>
		/// Lazy filter, so each enumeration scans the current lines again.
		/// </summary>
		public IEnumerable<RoofWireLine> GetLinesByPoint(SktID roofWirePointID)
		{
			IEnumerable<RoofWireLine> lines = GetRoofWireLines(0);

			foreach (RoofWireLine rfl in lines)
			{
				if (rfl.Pt0Id == roofWirePointID || rfl.Pt1Id == roofWirePointID)
				{
					yield return rfl;
				}
			}
		}

		public void SetRoofUnderlayOptions()
		{
			RoofUnderlayBuilder.UpdateUnderlayOptions(new RoofUnderlayBuilder.UnderlayOptions(GetIsMetric()), this);
		}

		#endregion

		#region Overrides

		/// <summary>
		/// The underlay is only read into the load cache here; ReadComplete builds it.
		/// </summary>
		public override bool Read(InStream stream)
		{
			if (!base.Read(stream))
			{
				return false;
			}

			_roofUnderlayLoadCache = RoofUnderlay.Read(stream);

			return true;
		}

		public override void Write(OutStream stream)
		{
			base.Write(stream);

			_roofUnderlay?.Write(stream);
		}

		public override bool ReadComplete()
		{
			// The cache is cleared after use, so a second ReadComplete does not rebuild the
			// underlay.
			if (_roofUnderlayLoadCache is object)
			{
				RoofUnderlay.CreateRoofUnderlayUsingLoadCache(_roofUnderlayLoadCache, this);
				_roofUnderlayLoadCache = null;
			}

			return true;
		}

		#endregion

		#region Cleanup
		/// <summary>
		/// Both the live underlay and any unbuilt load cache are remapped, so IDs stay consistent
		/// whichever one is present.
		/// </summary>
		public override void FixupIDs(Fixup<SktID> fixup)
		{
			_roofUnderlay?.FixupIDs(fixup);
			_roofUnderlayLoadCache?.FixupIDs(fixup);
			base.FixupIDs(fixup);
		}
		#endregion
	}
}
