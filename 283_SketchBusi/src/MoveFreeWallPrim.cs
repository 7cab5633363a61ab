/*
 * Lets the user drag a single free wall to a new place. BeginDrag takes the picked wall, gives
 * each shared end its own vertex and detaches the wall from its rooms. DragTo is called
 * repeatedly: it moves the wall so its baseline midpoint follows the cursor, then snaps one end
 * onto a nearby wall, vertex or exterior surface. EndDrag joins each end to a vertex or wall found
 * at that spot, rebuilds rooms and refreshes the document. _wall is set in BeginDrag and read by
 * every later call, so the calls must run in that order, and EndDrag assumes BeginDrag accepted a
 * wall.
 */
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
	/// <summary>
	/// Measurable is satisfied trivially: GetMeasurements adds nothing and GetLinearMeasurement
	/// returns the origin twice, both reporting success.
	/// </summary>
	[Serializable]
	public class MoveFreeWallPrim : Measurable, IMoveFreeWallPrim
	{
		private readonly Document _doc;

		private readonly Level _level;

		/// <summary>
		/// Stays null until BeginDrag accepts a wall. DragTo and Display check for null; EndDrag
		/// and TransformWall do not.
		/// </summary>
		private Wall _wall;

		/// <summary>
		/// Helper shared by the whole drag. EndDrag records the start and end vertex or wall on it,
		/// and SetupCreateRooms and RoomBreakNeeded then read those choices.
		/// </summary>
		private readonly FreeWallPrim _wallPrim;

		public Wall Wall
		{
			get
			{
				return this._wall;
			}
			set
			{
				this._wall = value;
			}
		}

		public MoveFreeWallPrim(Document doc, SktID levelID, Action undo)
		{
			this._doc = doc;
			this._wall = null;
			this._level = this._doc.GetByID<Level>(levelID);
			this._wallPrim = new FreeWallPrim(this._doc, levelID, false, undo);
		}

		/// <summary>
		/// Does nothing unless pBase is a wall and the level was found. A vertex shared with other
		/// walls is split so that moving the wall leaves its neighbours in place. Both room sides
		/// of the wall are cleared, and every affected room has its walls reordered once at the
		/// end.
		/// </summary>
		public void BeginDrag(Base pBase, ref PointD click)
		{
			bool flag = pBase == null || !pBase.IsA(TypeID.Wall) || this._level == null;
			if (!flag)
			{
				this._wall = (Wall)pBase;
				this._wall.SetTempDisplay(true);
				SktIDs sktIDs = new SktIDs(new SktID[0]);
				for (int i = 0; i < 2; i++)
				{
					LevelVertex vertex = this._wall.GetVertex(i);
					bool hasVertex = vertex != null;
					if (hasVertex)
					{
						// A count above one means other walls still end at this vertex.
						bool vertexShared = vertex.Count > 1;
						if (vertexShared)
						{
							// The dragged wall moves onto a fresh vertex at the same point, so the
							// old vertex stays with the other walls.
							vertex.RemoveWallID(this._wall.ID);
							LevelVertex levelVertex = this._level.AddChildObject<LevelVertex>();
							PointD point = vertex.Point;
							levelVertex.Point = point;
							levelVertex.AddWallID(this._wall.ID);
							this._wall.SetVertexID(i, levelVertex.ID);
							this._wall.SetEnd(levelVertex.ID, point);
							// This is tested after our wall's ID was removed, so it counts only
							// the walls that remain. For example, a T-junction of three walls
							// leaves two, which may be merged into one straight wall.
							bool twoWallsRemain = vertex.Count == 2;
							if (twoWallsRemain)
							{
								Wall wall = (Wall)vertex.GetWall(0);
								Wall wall2 = (Wall)vertex.GetWall(1);
								bool canCoalesce = wall != null && wall2 != null && wall.IsCoalescable(wall2, true);
								if (canCoalesce)
								{
									// The longer wall is passed first. Its surfaces are refreshed
									// and its rooms reordered afterwards, so it is the one treated
									// as remaining.
									bool firstIsLonger = wall.GetLength() > wall2.GetLength();
									Wall wall3 = firstIsLonger ? wall : wall2;
									Wall wall4 = firstIsLonger ? wall2 : wall;
									this._level.CoalesceWall(vertex, wall3, wall4);
									this._level.DeleteByID(vertex.ID);
									this._wallPrim.UpdateSurfaces(wall3);
									for (int j = 0; j < 2; j++)
									{
										sktIDs.AppendUnique(wall3.GetRoomID(j));
									}
								}
							}
						}
						// The loop index also serves as the wall side, so side i's room is handled
						// only when vertex i exists. The side is then set to ID 0, meaning no
						// room.
						SktID roomID = this._wall.GetRoomID(i);
						Room byID = this._level.GetByID<Room>(roomID);
						bool hasRoom = byID != null;
						if (hasRoom)
						{
							byID.RemoveWallID(this._wall.ID);
							sktIDs.AppendUnique(roomID);
						}
						this._wall.SetRoomID(i, (SktID)0);
					}
				}
				foreach (SktID byID2 in sktIDs)
				{
					Room byID3 = this._level.GetByID<Room>(byID2);
					bool roomExists = byID3 != null;
					if (roomExists)
					{
						byID3.OrderWalls();
					}
				}
			}
		}

		/// <summary>
		/// Returns false when no wall is being dragged. The first translation maps the baseline
		/// midpoint onto the cursor: ends (0,0) and (10,0) give midpoint (5,0), and a cursor at
		/// (8,3) moves them to (3,3) and (13,3). Snap helpers then set origin (the end that moves)
		/// and pointD (its target), and bestSnapDist keeps the closest match. A second translation
		/// applies the snap before the move is validated against the current level's walls.
		/// </summary>
		public bool DragTo(View view, ref PointD currPoint, double snapDistance)
		{
			bool flag = this._wall == null;
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				Transform transform = new Transform();
				IEnumerable<Level> visibleLevels = view.GetVisibleLevels();
				PointD baseLineEndPoint = this._wall.GetBaseLineEndPoint(0);
				PointD baseLineEndPoint2 = this._wall.GetBaseLineEndPoint(1);
				PointD midPointXY = PointD.GetMidPointXY(baseLineEndPoint, baseLineEndPoint2);
				PointD point = currPoint - midPointXY;
				transform.Translate(point);
				this.TransformWall(transform);
				SktID sktID = (SktID)0;
				PointD pointD = PointD.Origin;
				PointD origin = PointD.Origin;
				double bestSnapDist = double.MaxValue;
				bool snappedToSurface = false;
				// Read after the first transform, so snapping tests the moved positions.
				PointD point2 = this._wall.GetVertex(0).Point;
				PointD point3 = this._wall.GetVertex(1).Point;
				foreach (Wall wall in MoveFreeWallPrim.EnumerateWalls(visibleLevels))
				{
					bool isOtherWall = wall.ID != this._wall.ID;
					if (isOtherWall)
					{
						bool isArcedWall = wall.IsArcedWall;
						if (isArcedWall)
						{
							Arc arcInfo = wall.GetArcInfo();
							// Arguments pass vertex 1 before vertex 0, matching the helpers'
							// parameter order.
							DragToLessThanSnapDistArc(wall, in arcInfo, snapDistance, point3, point2, ref origin, ref pointD, ref bestSnapDist, ref sktID);
						}
						else
						{
							LineSeg centerLine = wall.GetCenterLine();
							DragToLessThanSnapDist(wall, centerLine, snapDistance, point3, point2, ref origin, ref pointD, ref bestSnapDist, ref sktID);
						}
					}
				}
				foreach (Level level in visibleLevels)
				{
					bool isExteriorLevel = level.IsExteriorLevel;
					if (isExteriorLevel)
					{
						IEnumerable<ExteriorSurface> exteriorSurfaces = level.GetExteriorSurfaces();
						// When a wall snap exists, its distance becomes the limit, so a surface
						// wins only if it is closer. The copy is local, so the lowered value is
						// discarded.
						double surfaceSnapDist = (sktID != (SktID)0) ? bestSnapDist : snapDistance;
						snappedToSurface = this.DragToExteriorSurfaces(ref origin, ref currPoint, exteriorSurfaces, ref pointD, ref surfaceSnapDist);
						// Only the first exterior level among the visible ones is examined.
						break;
					}
				}
				bool hasSnap = sktID != (SktID)0 || snappedToSurface;
				if (hasSnap)
				{
					// The snap moves the wall by the vector from the chosen end to its target. For
					// example, an end at (3,3) with a target at (3,2.5) shifts the whole wall by
					// (0,-0.5).
					point = PointD.VectorXY(origin, pointD);
					transform.Identity();
					transform.Translate(point);
					this.TransformWall(transform);
				}
				IEnumerable<Wall> walls = view.GetCurrentLevel().GetWalls(true);
				result = EditPrimitive.ValidateFreeWallMove(this._wall, walls, sktID, this._doc);
			}
			return result;
		}

		/// <summary>
		/// Arced walls and an empty list never snap. Surfaces whose heights (their points 0 and 3)
		/// do not overlap the wall face's heights (P0 and P3) are skipped. Distance is measured
		/// from the cursor, not from a wall end. Only surfaces parallel within one degree qualify,
		/// and snapDist is lowered on each hit, so a later surface must be closer still to replace
		/// an earlier one.
		/// </summary>
		private bool DragToExteriorSurfaces(ref PointD origPoint, ref PointD curPoint, IEnumerable<ExteriorSurface> extSurfs, ref PointD snapPoint, ref double snapDist)
		{
			bool isArcedWall = ((WallBase)this._wall).IsArcedWall;
			bool result;
			if (isArcedWall || !extSurfs.Any<ExteriorSurface>())
			{
				result = false;
			}
			else
			{
				bool snapped = false;
				Polygon surfacePolyNoCopy = this._wall.GetSurface(0).GetSurfacePolyNoCopy();
				double z = surfacePolyNoCopy.P0.Z;
				double z2 = surfacePolyNoCopy.P3.Z;
				foreach (ExteriorSurface exteriorSurface in extSurfs)
				{
					bool surfaceAboveWall = z2 < exteriorSurface.GetPoint(0).Z;
					if (!surfaceAboveWall)
					{
						bool surfaceBelowWall = z > exteriorSurface.GetPoint(3).Z;
						if (!surfaceBelowWall)
						{
							PlaneEq planeEquation = exteriorSurface.GetPlaneEquation();
							PointD normal = planeEquation.GetNormal();
							double planeDistance = planeEquation.Distance(curPoint);
							bool withinSnapDist = planeDistance < snapDist;
							if (withinSnapDist)
							{
								bool isParallel = surfacePolyNoCopy.GetSurfaceNormal().IsParallelXY(normal, Angle.Turn.Deg1_0);
								if (isParallel)
								{
									Polygon polygon;
									// A jamb wall uses only face 0. Other walls use whichever face
									// has its P0 nearer the plane.
									bool hasTwoFaces = !_wall.IsA(TypeID.JambWall);
									if (hasTwoFaces)
									{
										Polygon surfacePolyNoCopy2 = _wall.GetSurface(1).GetSurfacePolyNoCopy();
										PointD p = surfacePolyNoCopy.P0;
										PointD p2 = surfacePolyNoCopy2.P0;
										polygon = ((planeEquation.Distance(p) < planeEquation.Distance(p2)) ? surfacePolyNoCopy : surfacePolyNoCopy2);
									}
									else
									{
										polygon = surfacePolyNoCopy;
									}
									snapDist = planeDistance;
									// The origin is the midpoint of the chosen face's P0-P1 edge
									// and the target is the cursor projected onto the plane. The
									// resulting move therefore lays that face onto the surface.
									origPoint = PointD.GetMidPoint(polygon.P0, polygon.P1);
									snapPoint = planeEquation.ProjectPointToPlane(curPoint);
									snapped = true;
								}
							}
						}
					}
				}
				result = snapped;
			}
			return result;
		}

		/// <summary>
		/// An end's projection counts only when its parameter lies in [0,1], meaning within the
		/// arc's span, and it must also beat bestDistance. Afterwards, any end within snapDistance
		/// of one of the arc wall's own vertices overrides earlier choices without comparing to
		/// bestDistance. Later vertex matches override earlier ones, so vertex 1 and end 1 take
		/// precedence.
		/// </summary>
		private static void DragToLessThanSnapDistArc(Wall pTmp, in Arc a, double snapDistance, PointD vertPt1, PointD vertPt0, ref PointD origPoint, ref PointD snapPoint, ref double bestDistance, ref SktID snap)
		{
			PointD arcPt0;
			PointD arcPt1;
			double d = a.SnapPoint(vertPt0, out arcPt0);
			double d2 = a.SnapPoint(vertPt1, out arcPt1);
			double dist0 = vertPt0.Distance2D(arcPt0);
			double dist1 = vertPt1.Distance2D(arcPt1);
			bool proj0OnArc = d.Range0_1();
			bool proj1OnArc = d2.Range0_1();
			bool eitherEndNear = (dist0 < snapDistance && proj0OnArc) || (dist1 < snapDistance && proj1OnArc);
			if (eitherEndNear)
			{
				bool end0Closer = proj0OnArc && dist0 < bestDistance;
				if (end0Closer)
				{
					origPoint = vertPt0;
					snapPoint = arcPt0;
					bestDistance = dist0;
					snap = pTmp.ID;
				}
				bool end1Closer = proj1OnArc && dist1 < bestDistance;
				if (end1Closer)
				{
					origPoint = vertPt1;
					snapPoint = arcPt1;
					bestDistance = dist1;
					snap = pTmp.ID;
				}
			}
			for (int i = 0; i < 2; i++)
			{
				PointD point = pTmp.GetVertex(i).Point;
				dist0 = vertPt0.Distance2D(point);
				dist1 = vertPt1.Distance2D(point);
				bool end0NearVertex = dist0 < snapDistance;
				if (end0NearVertex)
				{
					origPoint = vertPt0;
					snapPoint = point;
					bestDistance = dist0;
					snap = pTmp.ID;
				}
				bool end1NearVertex = dist1 < snapDistance;
				if (end1NearVertex)
				{
					origPoint = vertPt1;
					snapPoint = point;
					bestDistance = dist1;
					snap = pTmp.ID;
				}
			}
		}

		/// <summary>
		/// Null input does nothing. Nothing is tried unless an end lies within snapDistance of the
		/// centre line, and that includes the vertex checks, unlike the arc version. Projections
		/// use a tolerance of 1E-06.
		/// </summary>
		private static void DragToLessThanSnapDist(Wall pTmp, LineSeg line, double snapDistance, PointD vertPt1, PointD vertPt0, ref PointD origPoint, ref PointD snapPoint, ref double bestDistance, ref SktID snap)
		{
			bool missingInput = pTmp == null || line == null;
			if (!missingInput)
			{
				bool eitherEndNear = line.DistanceXY(vertPt0) < snapDistance || line.DistanceXY(vertPt1) < snapDistance;
				if (eitherEndNear)
				{
					PointD linePt0;
					PointD linePt1;
					double param0 = line.SnapPointXY(vertPt0, out linePt0, 1E-06);
					double param1 = line.SnapPointXY(vertPt1, out linePt1, 1E-06);
					bool end0OnLine = param0.Range0_1() && line.DistanceXY(vertPt0) < snapDistance;
					bool end1OnLine = param1.Range0_1() && line.DistanceXY(vertPt1) < snapDistance;
					// True when the two ends project beyond opposite ends of the line, so the
					// dragged wall spans it. In that case only end 0 is snapped, onto its
					// projection.
					bool spansLine = (param0.LT0() && param1.GT1()) || (param1.LT0() && param0.GT1());
					bool anySnap = end0OnLine || end1OnLine || spansLine;
					if (anySnap)
					{
						double dist0 = vertPt0.Distance2D(linePt0);
						double dist1 = vertPt1.Distance2D(linePt1);
						bool snapEnd0 = (end0OnLine || spansLine) && dist0 < bestDistance;
						if (snapEnd0)
						{
							origPoint = vertPt0;
							snapPoint = linePt0;
							bestDistance = dist0;
							snap = pTmp.ID;
						}
						bool snapEnd1 = end1OnLine && dist1 < bestDistance;
						if (snapEnd1)
						{
							origPoint = vertPt1;
							snapPoint = linePt1;
							bestDistance = dist1;
							snap = pTmp.ID;
						}
					}
					// As with arcs, a vertex of the other wall within snapDistance overrides any
					// line snap whatever bestDistance holds.
					for (int i = 0; i < 2; i++)
					{
						PointD point = pTmp.GetVertex(i).Point;
						double vertexDist0 = vertPt0.Distance2D(point);
						double vertexDist1 = vertPt1.Distance2D(point);
						bool end0NearVertex = vertexDist0 < snapDistance;
						if (end0NearVertex)
						{
							origPoint = vertPt0;
							snapPoint = point;
							bestDistance = vertexDist0;
							snap = pTmp.ID;
						}
						bool end1NearVertex = vertexDist1 < snapDistance;
						if (end1NearVertex)
						{
							origPoint = vertPt1;
							snapPoint = point;
							bestDistance = vertexDist1;
							snap = pTmp.ID;
						}
					}
				}
			}
		}

		/// <summary>
		/// For each end, collects wall and vertex candidates at the end's point. The wall itself
		/// and its own vertices are skipped, since they always sit there. Only the first usable
		/// candidate per end is applied. Returns false when an arced wall does not pass through the
		/// end, when a wall break fails while FreeWallsActive is set, or when room creation reports
		/// RC_NO_CREATE.
		/// </summary>
		public bool EndDrag(DisplayParams dp, ref PointD endPoint, double vertexSnapDist)
		{
			TypeIDs sktTypeIDs = new TypeIDs(new TypeID[]
			{
				TypeID.Wall,
				TypeID.LevelVertex
			});
			Sel sel = new Sel(this._doc, dp);
			for (int i = 0; i < 2; i++)
			{
				LevelVertex vertex = this._wall.GetVertex(i);
				PointD point = vertex.Point;
				UnProjectData unProjectData = new UnProjectData(false, point);
				((SelBase)sel).Select(dp, ref unProjectData, sktTypeIDs);
				Level level = this._wall.GetLevel();
				Bases bases = new Bases();
				((SelBase)sel).GetAllCandidates(bases);
				foreach (Base b in bases)
				{
					bool isOwnPart = b.ID == this._wall.ID || this._wall.HasVertexID(b.ID);
					if (!isOwnPart)
					{
						bool isVertex = b.IsA(TypeID.LevelVertex);
						if (isVertex)
						{
							LevelVertex levelVertex = (LevelVertex)b;
							// A vertex on a sector wall stops the scan, leaving this end on its
							// own vertex.
							bool onSectorWall = level.IsConnectedToSectorWall(levelVertex);
							if (onSectorWall)
							{
								break;
							}
							if (i == 0)
							{
								this._wallPrim.StartVertID = b.ID;
							}
							else
							{
								this._wallPrim.EndVertID = b.ID;
							}
							PointD point2 = levelVertex.Point;
							levelVertex.AddWallID(this._wall.ID);
							this._wall.SetVertexID(i, levelVertex.ID);
							this._wall.SetEnd(levelVertex.ID, point2);
							// The end's detached vertex is deleted now that the wall uses the
							// found one.
							this._level.DeleteByID(vertex.ID);
							break;
						}
						bool isWall = b.IsA(TypeID.Wall);
						if (isWall)
						{
							Wall wall = (Wall)b;
							bool pArced = wall.IsArcedWall;
							if (pArced)
							{
								Arc arcInfo = wall.GetArcInfo();
								// The end must lie on the arc's circle within SktMathExt.EQ's
								// tolerance, otherwise the whole drop fails.
								bool offArc = !SktMathExt.EQ(point.Distance2D(arcInfo.Center), arcInfo.Radius);
								if (offArc)
								{
									return false;
								}
							}
							if (i == 0)
							{
								this._wallPrim.SetStartWall((Wall)b);
							}
							else
							{
								this._wallPrim.SetEndWall((Wall)b);
							}
							PointD point3;
							((WallBase)wall).GetSnap(point, out point3);
							// A failed break is fatal only while FreeWallsActive is set. Either
							// way the end then moves to the snapped point.
							bool breakFailed = !this._wallPrim.BreakWall((Wall)b, vertex, point3) && WallIssuesFlags.FreeWallsActive;
							if (breakFailed)
							{
								return false;
							}
							vertex.Point = point3;
							this._wall.SetEnd(vertex.ID, point3);
							break;
						}
					}
				}
			}
			// Rooms are built only when setup succeeds. Otherwise resultCodes keeps setup's code
			// for the checks below.
			ResultCodes resultCodes = this._wallPrim.SetupCreateRooms(this._wall);
			bool setupOk = resultCodes == ResultCodes.RC_OK;
			if (setupOk)
			{
				SktID pStartBreak = this._wallPrim.RoomBreakNeeded(this._wall);
				SktIDs sktIDs;
				resultCodes = FreeWallPrim.CreateRooms(this._doc, this._level, this._wall, pStartBreak, this._wall.V1, out sktIDs);
			}
			bool noCreate = resultCodes == ResultCodes.RC_NO_CREATE;
			bool result;
			if (noCreate)
			{
				result = false;
			}
			else
			{
				// RC_ERROR still counts as success, after UpdateWall reworks the wall.
				bool hadError = resultCodes == ResultCodes.RC_ERROR;
				if (hadError)
				{
					this._wallPrim.UpdateWall(this._wall);
				}
				this._level.FixWalls();
				// Surfaces, then algorithm, then grouping are reprocessed over the whole document.
				new UpdateWallSurfacesProcessor(true, (SktID)0, true).Process(this._doc);
				new UpdateAlgorithmProcessor().Process(this._doc);
				new UpdateGroupingProcessor(null).Process(this._doc);
				this._wall.SetTempDisplay(false);
				this._doc.SetModified(true);
				result = true;
			}
			return result;
		}

		public void Display(DisplayParams dp)
		{
			this.Display(dp, false);
		}

		/// <summary>
		/// Sets flag bits 1 and 2 for the plan drawing, then restores the saved flags so the
		/// caller's DisplayParams is unchanged.
		/// </summary>
		public void Display(DisplayParams dp, bool vertex)
		{
			bool flag = this._wall != null;
			if (flag)
			{
				uint dispFlags = dp.dispFlags;
				SktMath.SetFlag(ref dp.dispFlags, 2U);
				SktMath.SetFlag(ref dp.dispFlags, 1U);
				this._wall.PlanDisplay(dp);
				dp.dispFlags = dispFlags;
			}
		}

		public void Erase(DisplayParams dp)
		{
			this.Display(dp);
		}

		public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			return true;
		}

		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt1 = (pt0 = PointD.Origin);
			return true;
		}

		/// <summary>
		/// Also moves every sector whose ContainWallID is this wall, together with its walls.
		/// Vertex IDs are collected uniquely, so a vertex shared by two moved walls is transformed
		/// once rather than twice. Only the dragged wall's surfaces are refreshed afterwards.
		/// </summary>
		public void TransformWall(Transform trans)
		{
			SktIDs sktIDs = new SktIDs(new SktID[0]);
			this._wall.Transform(trans);
			sktIDs.AppendUnique(this._wall.V0);
			sktIDs.AppendUnique(this._wall.V1);
			foreach (Sector sector in this._level.GetSectors())
			{
				bool containsWall = this._wall.ID == sector.ContainWallID;
				if (containsWall)
				{
					sector.Transform(trans, null);
					foreach (Wall wall in sector.GetWalls())
					{
						wall.Transform(trans);
						sktIDs.AppendUnique(wall.V0);
						sktIDs.AppendUnique(wall.V1);
					}
				}
			}
			foreach (SktID pID in sktIDs)
			{
				LevelVertex byID = this._level.GetByID<LevelVertex>(pID);
				bool vertexExists = byID != null;
				if (vertexExists)
				{
					byID.Transform(trans);
				}
			}
			this._wallPrim.UpdateSurfaces(this._wall);
		}

		/// <summary>
		/// Yields lazily, level by level, skipping sector walls, so they are never snap targets in
		/// DragTo.
		/// </summary>
		internal static IEnumerable<Wall> EnumerateWalls(IEnumerable<Level> levels)
		{
			foreach (Level level in levels)
			{
				foreach (Wall wall in level.GetWallsExceptSector())
				{
					yield return wall;
				}
			}
			yield break;
		}
	}
}
