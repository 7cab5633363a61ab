using System;
using System.Collections.Generic;
using System.Linq;
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.Data;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
	public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon
	{
		
		/// <summary>
		/// Splits a wall at brkPoint into a first part (V0 to break) and a last part (break to V1),
		/// with an optional short middle wall between two vertices placed at the same point. When
		/// v0 is given it becomes the break vertex and is assumed to already be under this level.
		/// Returns false only when the wall ID is invalid or not found; otherwise the original wall
		/// is deleted.
		/// </summary>
		public bool BreakWall(WallBreakPrim brkPrim, SktID wallID, PointD brkPoint, bool createShortWall, LevelVertex v0)
		{
			bool flag = v0 != null;
			if (!wallID.IsValid())
			{
				return false;
			}
			Wall byID = GetByID<Wall>(wallID);
			if (byID == null)
			{
				return false;
			}
			brkPrim.SetOrigWallType(byID.SketchType);
			ObjectsContainer objectsContainer = Manager.CreateTempContainer();
			// The break vertex is built in a temporary container and moved under the level further
			// down, so every new object is fully created before it joins the level.
			LevelVertex levelVertex = (flag ? v0 : objectsContainer.CreateObject<LevelVertex>());
			LevelVertex levelVertex2 = (createShortWall ? objectsContainer.CreateObject<LevelVertex>() : null);
			Wall wall = null;
			Wall wall2 = byID.CloneWithNewIDs<Wall>(null);
			if (createShortWall)
			{
				wall = byID.CloneWithNewIDs<Wall>(null);
			}
			Wall wall3 = byID.CloneWithNewIDs<Wall>(null);
			SktID sktID = SktID.None;
			SktID sktID2 = SktID.None;
			SktID iD = wall2.ID;
			SktID iD2 = wall3.ID;
			if (createShortWall)
			{
				sktID = wall.ID;
			}
			SktID vertID = levelVertex.ID;
			if (createShortWall)
			{
				sktID2 = levelVertex2.ID;
			}
			wall2.MoveUnder(this);
			wall3.MoveUnder(this);
			if (!flag)
			{
				levelVertex.MoveUnder(this);
			}
			if (createShortWall)
			{
				wall.MoveUnder(this);
				levelVertex2.MoveUnder(this);
			}
			// SingleBreak fills the clones with the geometry; vertex and room links are rewired
			// below, so this must run before any SetEnd call.
			byID.SingleBreak(brkPoint, wall2, wall, wall3);
			levelVertex.Point = brkPoint;
			levelVertex.AddWallID(iD);
			if (createShortWall)
			{
				// With a short wall, the break vertex joins the first part and the short wall, and
				// the second vertex joins the short wall and the last part. Both vertices start at
				// the same point, so the short wall has zero length.
				levelVertex.AddWallID(sktID);
				levelVertex2.AddWallID(sktID);
				levelVertex2.AddWallID(iD2);
				levelVertex2.Point = brkPoint;
			}
			else
			{
				levelVertex.AddWallID(iD2);
			}
			SktID v = byID.V0;
			SktID v2 = byID.V1;
			LevelVertex byID2 = GetByID<LevelVertex>(v);
			LevelVertex byID3 = GetByID<LevelVertex>(v2);
			PointD point = byID2.Point;
			PointD point2 = byID3.Point;
			wall2.SetVertexID(0, v);
			// Break IDs 1 and 4 name the outer ends. Writing the stored point back pins that end
			// so the break does not move it.
			if (brkPrim.GetBreakID() == 1)
			{
				byID2.Point = point;
				wall2.SetEnd(v, point);
			}
			wall2.SetVertexID(1, vertID);
			wall3.SetVertexID(1, v2);
			if (brkPrim.GetBreakID() == 4)
			{
				byID3.Point = point2;
				wall3.SetEnd(v2, point2);
			}
			if (createShortWall)
			{
				// The short wall runs from the break vertex to the second vertex, and the last
				// part then starts at the second vertex instead of the break vertex.
				wall.SetVertexIDs(vertID, sktID2);
				wall.SetEnd(sktID2, brkPoint);
				wall3.SetVertexID(0, sktID2);
				wall3.SetEnd(sktID2, brkPoint);
			}
			else
			{
				wall3.SetVertexID(0, vertID);
			}
			brkPrim.SetWall(0, wall2);
			brkPrim.SetWall(4, wall3);
			if (!createShortWall)
			{
				brkPrim.SetVertex(0, levelVertex);
			}
			
			// Each room bordering the wall gets the new walls in place of the old ID, in the same
			// direction the room walks the wall. Example: if the room walks it reversed, the order
			// is last, short, first.
			Sys.SktIDs sktIDs;
			for (int i = 0; i < 2; i++)
			{
				SktID roomID = byID.GetRoomID(i);
				if (roomID.IsValid())
				{
					Room byID4 = GetByID<Room>(roomID);
					if (byID4 != null)
					{
						sktIDs = new SktIDs();
						if (!IsWallReversedInRoom(byID4, byID))
						{
							sktIDs.Add(iD);
							if (createShortWall)
							{
								sktIDs.Add(sktID);
							}
							sktIDs.Add(iD2);
						}
						else
						{
							sktIDs.Add(iD2);
							if (createShortWall)
							{
								sktIDs.Add(sktID);
							}
							sktIDs.Add(iD);
						}
						byID4.ReplaceWallID(wallID, sktIDs);
					}
				}
			}
			// The end vertices keep one wall each. V0 now points to the first part and V1 to the
			// last part; the short wall touches only the new vertices.
			byID2.ReplaceWallID(byID.ID, iD);
			byID3.ReplaceWallID(byID.ID, iD2);
			wall2.CleanupOpenings();
			wall3.CleanupOpenings();
			if (createShortWall)
			{
				wall.CleanupOpenings();
			}
			
			
						Walls walls = new Walls
			{
				wall2,
				wall3
			};
			UpdateWalls(walls);
			wall2.UpdateRefPts();
			wall2.CleanupAttachedObjects();
			wall3.UpdateRefPts();
			wall3.CleanupAttachedObjects();
			if (createShortWall)
			{
				wall.UpdateRefPts();
				wall.CleanupAttachedObjects();
			}
			// Arced parts change the boundary order of their rooms, so each bordering room is
			// re-ordered once. The rooms list stops a room shared by both parts from being ordered
			// twice.
			if (wall2.IsArcedWall)
			{
				Rooms rooms = new Rooms();
				Room room = wall2.GetRoom(0);
				if (room != null && !rooms.Contains(room))
				{
					rooms.Add(room);
				}
				room = wall2.GetRoom(1);
				if (room != null && !rooms.Contains(room))
				{
					rooms.Add(room);
				}
				
				room = wall3.GetRoom(0);
				if (room != null && !rooms.Contains(room))
				{
					rooms.Add(room);
				}
				
				room = wall3.GetRoom(1);
				if (room != null && !rooms.Contains(room))
				{
					rooms.Add(room);
				}
				foreach (Room item in rooms)
				{
					item.OrderWalls();
				}
			}
			// Sectors are copied before the original is deleted, because CopySectorsFrom reads
			// from it. FixWalls runs last, once the original is gone.
			wall2.CopySectorsFrom(byID);
			wall3.CopySectorsFrom(byID);
			byID.ClearSharedSnapRecordIDs();
			DeleteByID(wallID);
			FixWalls();
			return true;
		}

		
		/// <summary>
		/// Moves a composite wall sideways by breaking at each of its two end vertices. Stops
		/// early, leaving the out values at their defaults, if either end has no attached segment.
		/// In measure mode, newWalls collects only the walls that truly added a wall at a
		/// multi-op-selected vertex, which is found by comparing the wall count before and after.
		/// </summary>
		public void BreakWallNormal(WallBreakPrim brkPrim, out Walls newWalls, CompositeWall compWall, PointD vec, out ConstraintInfo cInfo1, out ConstraintInfo cInfoW, out ConstraintInfo cInfo2, Document doc)
		{
			cInfo1 = default(ConstraintInfo);
			
			cInfo2 = default(ConstraintInfo);
			
			cInfoW = default(ConstraintInfo);
			newWalls = new Walls();
			for (int i = 0; i < 2; i++)
			{
				SktID vertexID = compWall.GetVertexID(i, doc);
				Wall attachedWallSegRef = compWall.GetAttachedWallSegRef(vertexID, doc);
				if (attachedWallSegRef == null)
				{
					return;
				}
				brkPrim.SetOrigWallType(attachedWallSegRef.SketchType);
				InitBreak(attachedWallSegRef, out cInfoW, out var rout, out var rin, vec, out var normVec);
				int num = 0;
				if (IsMsrMode)
				{
					num = ChildrenOfType<Wall>().Count();
				}
				Wall pNewWall;
				if (i == 0)
				{
					BreakWallNormalVertex(out cInfo1, out pNewWall, vertexID, rout, rin, normVec, attachedWallSegRef, false);
				}
				else
				{
					BreakWallNormalVertex(out cInfo2, out pNewWall, vertexID, rout, rin, normVec, attachedWallSegRef, false);
				}
				bool flag = IsMultiopSelectedVert(vertexID);
				if (IsMsrMode && pNewWall != null && flag)
				{
					int count = ChildrenOfType<Wall>().Count();
					if (num != count)
					{
						newWalls.Add(pNewWall);
					}
				}
			}
		}

		/// <summary>
		/// Projects vec onto the wall normal, so normVec is the part of the move across the wall.
		/// The sign of the dot product picks the side the wall moves toward (rout) and the side it
		/// moves away from (rin). Example: if d &gt; 0, rout is room 1 and rin is room 0.
		/// </summary>
		public void InitBreak(Wall pMoveWall, out ConstraintInfo cInfoW, out SktID rout, out SktID rin, PointD vec, out PointD normVec)
		{
			pMoveWall.SetConstraintInfo(out cInfoW);
			normVec = pMoveWall.GetNormal();
			double d = normVec.DotProduct(vec);
			normVec *= d;
			rout = pMoveWall.GetRoomID((d > 0.0) ? 1 : 0);
			rin = pMoveWall.GetRoomID((d > 0.0) ? 0 : 1);
		}

		
		/// <summary>
		/// At pVert, finds the neighbouring wall that borders Rout and the one that borders Rin,
		/// leaving out the moving wall. When there are several candidates, the nearest is taken by
		/// turning ccw for the Rin wall and the other way for the Rout wall.
		/// </summary>
		private void GetAffectedWalls(Wall pMoveWall, LevelVertex pVert, SktID Rout, SktID Rin, out Wall pWout, out Wall pWin, bool ccw)
		{
			if (WallIssuesFlags.GetAdjacentWallIDActive && (pMoveWall == null || pMoveWall.IsZeroLength()))
			{
				pWout = null;
				pWin = null;
				return;
			}
			SktIDs sktIDs = new SktIDs();
			SktIDs sktIDs2 = new SktIDs();
			foreach (Wall wall in pVert.GetWalls())
			{
				if (ReferenceEquals(wall, pMoveWall))
				{
					continue;
				}
				if (wall.ContainsRoomID(Rout))
				{
					sktIDs.AppendUnique(wall.ID);
				}
				if (wall.ContainsRoomID(Rin))
				{
					sktIDs2.AppendUnique(wall.ID);
				}
			}
			SktID wallID;
			SktID next;
			if (sktIDs2.Count == 1)
			{
				pWin = GetByID<Wall>(sktIDs2[0]);
			}
			else
			{
				pVert.GetAdjacentWallID(pMoveWall.ID, out wallID, out next, ccw, sktIDs2);
				pWin = GetByID<Wall>(wallID);
			}
			if (sktIDs.Count == 1)
			{
				pWout = GetByID<Wall>(sktIDs[0]);
				return;
			}
			
			pVert.GetAdjacentWallID(pMoveWall.ID, out var wallID2, out next, !ccw, sktIDs);
			pWout = GetByID<Wall>(wallID2);
		}

		private bool IsMultiopSelectedVert(SktID vertID)
		{
			// A zero MultiOpVertID means no single vertex is chosen, so every vertex counts as
			// selected.
			bool flag = vertID == MultiOpVertID || MultiOpVertID == SktID.None;
			if (IsMsrMode && !flag && MultiOpWallVertexIds.Count > 0)
			{
				foreach (KeyValuePair<SktID, SktID> multiOpWallVertexId in MultiOpWallVertexIds)
				{
					if (multiOpWallVertexId.Key == vertID)
					{
						flag = true;
						break;
					}
				}
			}
			return flag;
		}

		
		/// <summary>
		/// At one end of the moving wall, either reuses a neighbouring wall or adds a new
		/// zero-length wall that joins the old vertex to a new one at the same point. After that,
		/// moving the wall stretches the new wall instead of dragging its neighbours. forceBreak
		/// skips the reuse checks.
		/// </summary>
		public void BreakWallNormalVertex(out ConstraintInfo cInfo, out Wall pNewWall, SktID vertID, SktID Rout, SktID Rin, PointD moveVec, Wall pMoveWall, bool forceBreak)
		{
			pNewWall = null;
			LevelVertex byID = GetByID<LevelVertex>(vertID);
			if (byID == null)
			{
				cInfo = default(ConstraintInfo);
				return;
			}
			bool arcOnLeft = true;
			int sideFromEnd = pMoveWall.GetSideFromEnd(byID.ID, true);
			if (pMoveWall.GetRoomID(sideFromEnd) != Rin)
			{
				arcOnLeft = false;
			}
			// The out names are swapped by position here: pWin receives GetAffectedWalls' pWout
			// and pWout receives its pWin. The code below relies on this order.
			GetAffectedWalls(pMoveWall, byID, Rout, Rin, out var pWin, out var pWout, arcOnLeft);
			if (pWout == null || pWin == null)
			{
				cInfo = default(ConstraintInfo);
				return;
			}
			if (pWin == pWout && pWin.IsZeroLength())
			{
				pNewWall = pWin;
				pWin.SetConstraintInfo(out cInfo);
				return;
			}
			
			ObjectsContainer objectsContainer;
			LevelVertex levelVertex;
			PointD point;
			PointD vectorFromEnd;
			PointD vectorFromEnd2;
			PointD normalizedVectorFromEnd;
			PointD normalizedVectorFromEnd2;
			double num;
			double vl;
			double num2;
			if (!forceBreak)
			{
				if (pWin == pWout)
				{
					pNewWall = pWin;
					pWin.SetConstraintInfo(out cInfo);
					cInfo.MaintainArcCenter = false;
					return;
				}
				PointD normal = pWout.GetNormal();
				PointD normal2 = pWin.GetNormal();
				// At a three-wall vertex whose two straight neighbours are in line, the moving
				// wall can slide along them, so no new wall is needed.
				if (byID.Count == 3 && normal.IsEqualOrOpposite(normal2) && !pWout.IsArcedWall && !pWin.IsArcedWall)
				{
					pNewWall = pWin;
					pWin.SetConstraintInfo(out cInfo);
					return;
				}
			}
			objectsContainer = Manager.CreateTempContainer();
			pNewWall = objectsContainer.CreateObject<Wall>(pMoveWall.SketchType);
			levelVertex = objectsContainer.CreateObject<LevelVertex>();
			point = (levelVertex.Point = byID.Point);
			levelVertex.AddWallID(pNewWall.ID);
			levelVertex.AddWallID(pMoveWall.ID);
			byID.ReplaceWallID(pMoveWall.ID, pNewWall.ID);
			vectorFromEnd = pWout.GetNormalizedVectorFromEnd(byID.ID);
			vectorFromEnd2 = pWin.GetNormalizedVectorFromEnd(byID.ID);
			normalizedVectorFromEnd = pMoveWall.GetNormalizedVectorFromEnd(byID.ID);
			normalizedVectorFromEnd2 = moveVec.Normalize();
			num = vectorFromEnd.DotProduct(normalizedVectorFromEnd2);
			double num4 = 0.0 - vectorFromEnd2.DotProduct(normalizedVectorFromEnd2);
			vl = 0.0 - normalizedVectorFromEnd.DotProduct(vectorFromEnd);
			num2 = 0.0 - vectorFromEnd2.DotProduct(vectorFromEnd);
			// 0.866 is about cos 30°. The new wall takes over the Rout neighbour when the Rin
			// neighbour points back along the move, or when the Rout neighbour lies ahead of the
			// move and meets the moving wall at more than about 30° or more sharply than the two
			// neighbours meet. Otherwise it copies the moving wall and sits between it and the Rin
			// side.
			double n = 0.866;
			if (SktMathExt.LT0(num4) || (SktMathExt.GT0(num) && (SktMathExt.LT(vl, n) || SktMathExt.LT(vl, num2))))
			{
				pWout.SetConstraintInfo(out cInfo);
				levelVertex.AddWallID(pWout.ID);
				byID.RemoveWallID(pWout.ID);
				pNewWall.CopyFromWithNewIDs(pWout, null);
				if (pWout.SketchType == TypeID.RailingWall && pMoveWall.SketchType != TypeID.RailingWall)
				{
					pNewWall.SetThickness(pMoveWall.Thickness, false);
				}
				if (pWout.IsMissing())
				{
					pNewWall.SetIsMissing(false);
					pNewWall.SetThickness(DocPrefs.WallThickness, true);
				}
				pNewWall.ResetSurfaces();
				if (pWin == pWout)
				{
					// When there is only one neighbour, the new wall borders Rout alone, so the
					// Rin side is emptied.
					pNewWall.ReplaceRoomID(Rin, SktID.None);
				}
				else if (pNewWall.IsFreeStanding() || pWin.IsFreeStanding())
				{
					int num5 = pNewWall.GetSideFromEnd(byID.ID, arcOnLeft ? false : true);
					pNewWall.SetRoomID(num5, Rout);
					pNewWall.SetRoomID(SktMathExt.Other(num5), Rin);
				}
				else
				{
					pNewWall.ReplaceRoomID(Rin, Rout);
				}
				AddWallsToRoom(Rout, pMoveWall, pNewWall, vertID);
				if (pWin != pWout)
				{
					SktID roomId = pWout.GetRoomID(pWout.GetOtherSide(Rin));
					AddWallsToRoom(roomId, pWout, pNewWall, vertID);
				}
				pWout.ReplaceVertexID(vertID, levelVertex.ID);
			}
			else
			{
				pWin.SetConstraintInfo(out cInfo);
				cInfo.IsArc = false;
				cInfo.MaintainArcCenter = false;
				pNewWall.CopyFromWithNewIDs(pMoveWall, null);
				if (pNewWall.IsMissing())
				{
					pNewWall.DeleteAllChildren();
					pNewWall.SetIsMissing(false);
				}
				else
				{
					pNewWall.DeleteOpenings();
				}
				if (pMoveWall.IsMissing())
				{
					pNewWall.SetThickness(DocPrefs.WallThickness, true);
				}
				AddWallsToRoom(Rout, pMoveWall, pNewWall, vertID);
				AddWallsToRoom(Rin, pWout, pNewWall, vertID);
			}
			// Rewiring the moving wall to the new vertex comes after room and neighbour updates,
			// because AddWallsToRoom tests walls against the old vertID.
			pMoveWall.ReplaceVertexID(vertID, levelVertex.ID);
			if (IsMsrMode && IsMultiopSelectedVert(vertID))
			{
				MultiOpWallVertexIds.Add(new KeyValuePair<SktID, SktID>(vertID, levelVertex.ID));
			}
			pNewWall.SetVertexID(pNewWall.GetOtherEnd(vertID), levelVertex.ID);
			// Both ends sit at the old point, so the new wall starts with zero length until the
			// move stretches it.
			pNewWall.SetEnd(vertID, point);
			pNewWall.SetEnd(levelVertex.ID, point);
			pNewWall.Dirty = true;
			pNewWall.MoveUnder(this);
			levelVertex.MoveUnder(this);
		}

		/// <summary>
		/// Replaces pRefWall in the room with the pair pRefWall and pNewWall, reversing the pair
		/// when the room's next wall does not touch vertID, so the room stays a connected chain. An
		/// empty roomID or a missing room changes nothing.
		/// </summary>
		private void AddWallsToRoom(SktID roomID, Wall pRefWall, Wall pNewWall, SktID vertID)
		{
			if (!roomID.IsNone())
			{
				Room byID = GetByID<Room>(roomID);
				if (byID != null)
				{
					SktIDs sktIDs = new SktIDs();
					sktIDs.SetID(0, pRefWall.ID);
					sktIDs.SetID(1, pNewWall.ID);
					byID.ContainsWall(pRefWall.ID);
					SktID nextWallID = byID.GetNextWallID();
					if (nextWallID == SktID.None)
					{
						nextWallID = byID.GetFirstWallID();
					}
					Wall byID2 = GetByID<Wall>(nextWallID);
					if (!byID2.HasVertexID(vertID))
					{
						sktIDs.Reverse();
					}
					byID.ReplaceWallID(pRefWall.ID, sktIDs);
				}
			}
		}
		
		
		public void ConvertSectorsToShapes()
		{
			Sectors sectors = new Sectors(GetSectors());
			foreach (Sector sector in sectors)
			{
				if (!sector.IsRefObject && string.IsNullOrEmpty(sector.PIElementType))
				{
					RefShape refShape = AddChildObject<RefShape>();
					refShape.CopyFromSector(sector, this);
					sector.TestSquareDelete();
					refShape.UniquifyNameAndCode(this);
					Group byID = GetByID<Group>(refShape.ContainGroupID);
					refShape.AbbrevNum = byID?.GetUniqueNumber(refShape.SketchType, refShape.ID) ?? 1;
				}
			}
		}

		/// <summary>
		/// Merges walls until nothing is left to merge, then removes short walls. Removing them can
		/// leave in-line pairs, so merging runs again. Returns true if anything changed.
		/// </summary>
		public bool CoalesceAndDeleteWalls()
		{
			bool num = false;
			bool flag = true;
			while (flag)
			{
				flag = CoalesceWalls();
				num |= flag;
			}
			num |= DeleteZeroLengthWalls();
			if (num)
			{
				do
				{
				}
				while (CoalesceWalls());
			}
			return num;
		}

		public void Cleanup()
		{
			Cleanup(resetDirty: true);
		}

		public void Cleanup(bool resetDirty)
		{
			Cleanup(resetDirty, coalesceWalls: true);
		}

		public void Cleanup(bool resetDirty, bool coalesceWalls)
		{
			bool flag = false;
			if (coalesceWalls)
			{
				flag = CoalesceAndDeleteWalls();
			}
			SktIDs sktIDs = new SktIDs();
			// When CleanupVerts reports a change, centre polygons are not re-derived here.
			// Vertical sector walls are never re-derived.
			bool flag2 = CleanupVerts(GetWalls(true));
			foreach (Wall wall in GetWalls(true))
			{
				if (!flag2)
				{
					bool flag3 = false;
					if (wall.IsA(TypeID.SectorWall))
					{
						bool? isVertical = (wall as SectorWall)?.GetSector()?.IsVertical;
						flag3 = isVertical.GetValueOrDefault();
					}
					if (!flag3)
					{
						wall.DeriveCenterPolyFromVerts(FloorElev);
					}
				}
				if (wall.Dirty)
				{
					sktIDs.Add(wall.ID);
					flag = true;
				}
			}
			if (flag)
			{
				UpdateSurfaces(resetDirty, false, true, false);
			}
			foreach (SktID item in sktIDs)
			{
				WallBase byID = GetByID<WallBase>(item);
				if (byID != null && !byID.ViewedInElevation)
				{
					byID.CleanupOpenings();
					byID.UpdateSectors();
					byID.UpdateShapes(out var shapes);
					if (byID.IsA(TypeID.Wall))
					{
						((Wall)byID).UpdateRefPts();
						((Wall)byID).CleanupAttachedObjects();
					}
				}
			}
			TypeIDs typeIDs = new TypeIDs(TypeID.Room, TypeID.Deck, TypeID.Staircase);
			foreach (Room item2 in ChildrenOfExactTypes<Room>(typeIDs))
			{
				item2.UpdateRefPts();
				item2.CleanupAttachedRefPts();
				item2.UpdateShapes();
				item2.CleanupAttachedShapes();
			}
			foreach (AnnoLineNew item3 in ChildrenOfType<AnnoLineNew>())
			{
				if (item3.Dirty)
				{
					item3.ShapeChanged();
				}
			}
			CleanupSectors();
			CleanupRefLines();
			CleanupRefPoints();
		}

		private bool DeleteZeroLengthWalls()
		{
			List<Wall> list = new List<Wall>();
			foreach (Wall item in ChildrenOfType<Wall>())
			{
				// Walls under 32 units count as zero length. The deletedWalls set skips walls
				// already removed as a side effect of an earlier deletion.
				if (item.IsZeroLength() || item.GetLength() < 32.0)
				{
					list.Add(item);
				}
			}
			HashSet<SktID> deletedWalls = new HashSet<SktID>();
			foreach (Wall item2 in list)
			{
				if (!deletedWalls.Contains(item2.ID))
				{
					DeleteZeroLengthWall(item2, deletedWalls);
				}
			}
			return list.Count > 0;
		}

		/// <summary>
		/// Folds a short wall into one of its end vertices: walls on the old vertex move to the new
		/// one and the old vertex is deleted. If either vertex is missing, only the wall is
		/// removed.
		/// </summary>
		private void DeleteZeroLengthWall(Wall pZeroWall, HashSet<SktID> deletedWalls)
		{
			LevelVertex byID = GetByID<LevelVertex>(pZeroWall.V0);
			LevelVertex byID2 = GetByID<LevelVertex>(pZeroWall.V1);
			LevelVertex oldVert;
			LevelVertex newVert;
			if (byID == null || byID2 == null)
			{
				SktID iD = pZeroWall.ID;
				byID?.RemoveWallID(iD);
				byID2?.RemoveWallID(iD);
				pZeroWall.ClearSharedSnapRecordIDs();
				DeleteByID(iD);
				deletedWalls.Add(iD);
				return;
			}
			for (int i = 0; i < 2; i++)
			{
				Room byID3 = GetByID<Room>(pZeroWall.GetRoomID(i));
				if (byID3 != null)
				{
					byID3.DeleteWallID(pZeroWall.ID);
				}
			}
			
			if (!pZeroWall.IsZeroLength())
			{
				// Bits 1 and 2 mark a vertical or horizontal wall at V0; bits 4 and 8 mark the
				// same at V1. For a mostly horizontal short wall, V0 is kept when it has a
				// vertical wall; for a mostly vertical one, V1 is kept when it has a horizontal
				// wall. Either way, the kept vertex anchors perpendicular walls.
				uint num = 0u;
				PointD pointD5 = new PointD(0.0, 1.0, 0.0);
				PointD pointD6 = new PointD(1.0, 0.0, 0.0);
				for (int j = 0; j < byID.Count; j++)
				{
					SktID wallID = byID.GetWallID(j);
					Wall byID4 = GetByID<Wall>(wallID);
					PointD vector = byID4.GetVector();
					if (vector.IsEqualOrOpposite(pointD5))
					{
						num |= 1u;
					}
					if (vector.IsEqualOrOpposite(pointD6))
					{
						num |= 2u;
					}
				}
				for (int k = 0; k < byID2.Count; k++)
				{
					SktID wallID2 = byID2.GetWallID(k);
					Wall byID5 = GetByID<Wall>(wallID2);
					PointD vector2 = byID5.GetVector();
					if (vector2.IsEqualOrOpposite(pointD5))
					{
						num |= 4u;
					}
					if (vector2.IsEqualOrOpposite(pointD6))
					{
						num |= 8u;
					}
				}
				PointD point = byID.Point;
				PointD point2 = byID2.Point;
				if (System.Math.Abs(point.X - point2.X) > System.Math.Abs(point.Y - point2.Y))
				{
					if (!SktMath.IsFlagOn(num, 1u))
					{
						oldVert = byID;
						newVert = byID2;
					}
					else
					{
						oldVert = byID2;
						newVert = byID;
					}
				}
				else if (SktMath.IsFlagOn(num, 8u))
				{
					oldVert = byID;
					newVert = byID2;
				}
				else
				{
					oldVert = byID2;
					newVert = byID;
				}
			}
			else if (IsMsrMode)
			{
				if (byID.Count < 2)
				{
					oldVert = byID;
					newVert = byID2;
				}
				else
				{
					oldVert = byID2;
					newVert = byID;
				}
			}
			else
			{
				oldVert = byID2;
				newVert = byID;
			}
			byID.RemoveWallID(pZeroWall.ID);
			byID2.RemoveWallID(pZeroWall.ID);
			SktIDs sktIDs = new SktIDs();
			int num2 = oldVert.Count;
			for (int l = 0; l < num2; l++)
			{
				SktID wallID3 = oldVert.GetWallID(l);
				if (wallID3.IsValid())
				{
					sktIDs.Add(wallID3);
					// The wall list is capped at 20 entries.
					if (oldVert.Count >= 20)
					{
						break;
					}
				}
			}
			
			foreach (SktID item in sktIDs)
			{
				SktID wallID4 = item;
				Wall byID6 = GetByID<Wall>(wallID4);
				if (byID6 == null)
				{
					continue;
				}
				SktID objID = oldVert.ID;
				SktID objID2 = newVert.ID;
				int end = byID6.GetEnd(objID);
				// A wall that already joins both vertices would collapse to a point, so it is
				// deleted instead of being moved.
				if (byID6.GetVertexID(end ^ 1) == objID2)
				{
					LevelVertex vertex = byID6.GetVertex(end);
					LevelVertex vertex2 = byID6.GetVertex(end ^ 1);
					vertex.RemoveWallID(wallID4);
					vertex2.RemoveWallID(wallID4);
					for (int m = 0; m < 2; m++)
					{
						Room byID7 = GetByID<Room>(byID6.GetRoomID(m));
						if (byID7 != null)
						{
							byID7.DeleteWallID(wallID4);
						}
					}
					DeleteByID(wallID4);
					deletedWalls.Add(wallID4);
					continue;
				}
				byID6.ReplaceVertexID(oldVert.ID, newVert.ID);
				byID6.Dirty = true;
				newVert.AddWallID(wallID4);
			}
			DeleteByID(oldVert.ID);
			// Records the old-to-new vertex mapping so references to the removed vertex can be
			// redirected.
			ZeroLenWallVerts.Add(new KeyValuePair<SktID, SktID>(oldVert.ID, newVert.ID));
			pZeroWall.ClearSharedSnapRecordIDs();
			DeleteByID(pZeroWall.ID);
			deletedWalls.Add(pZeroWall.ID);
		}

		/// <summary>
		/// Merges the two walls at each two-wall vertex when they can be merged. The thicker wall
		/// is kept, or the longer one when thicknesses are equal. Vertices are deleted after the
		/// loop so the collection is not changed while it is being read. The vertex is still marked
		/// merged even when the pair are not both Wall types.
		/// </summary>
		public bool CoalesceWalls()
		{
			bool result = false;
			SktIDs sktIDs = new SktIDs();
			foreach (LevelVertex vert in GetVerts())
			{
				if (vert.Count != 2)
				{
					continue;
				}
				WallBase wall = vert.GetWall(0);
				WallBase wall2 = vert.GetWall(1);
				if (wall != null && wall2 != null && !wall.IsZeroLength() && !wall2.IsZeroLength() && wall.IsCoalescable(wall2, true))
				{
					if (wall.IsA(TypeID.Wall) && wall2.IsA(TypeID.Wall))
					{
						if (SktMathExt.EQ(wall.Thickness, wall2.Thickness))
						{
							if (wall.GetLength() > wall2.GetLength())
							{
								CoalesceWall(vert, (Wall)wall, (Wall)wall2);
							}
							else
							{
								CoalesceWall(vert, (Wall)wall2, (Wall)wall);
							}
						}
						else if (wall.Thickness > wall2.Thickness)
						{
							CoalesceWall(vert, (Wall)wall, (Wall)wall2);
						}
						else
						{
							CoalesceWall(vert, (Wall)wall2, (Wall)wall);
						}
					}
					result = true;
					sktIDs.Add(vert.ID);
				}
			}
			foreach (SktID item in sktIDs)
			{
				DeleteByID(item);
			}
			return result;
		}

		
		/// <summary>
		/// pSavWall is stretched across pVert to pDelWall's far vertex, and takes over its
		/// openings, sectors, objects, room slots and snap records. Returns early if that far
		/// vertex is missing. The merged wall is marked missing only when both walls were.
		/// </summary>
		public void CoalesceWall(LevelVertex pVert, Wall pSavWall, Wall pDelWall)
		{
			bool isMissing = pSavWall.IsMissing();
			bool isMissing2 = pDelWall.IsMissing();
			pSavWall.CleanupOpenings();
			pDelWall.CleanupOpenings();
			int otherEnd = pDelWall.GetOtherEnd(pVert.ID);
			SktID vertexID = pDelWall.GetVertexID(otherEnd);
			LevelVertex byID = GetByID<LevelVertex>(vertexID);
			if (byID == null)
			{
				return;
			}
			byID.ReplaceWallID(pDelWall.ID, pSavWall.ID);
			pSavWall.ReplaceVertexID(pVert.ID, vertexID);
			PointD point = byID.Point;
			pSavWall.SetEnd(vertexID, point);
			// Non-short-circuit & is used here. Both values are plain locals, so the result is the
			// same as &&.
			if (isMissing & isMissing2)
			{
				pSavWall.SetIsMissing(true);
			}
			else
			{
				foreach (WallOpening wallOpening in pSavWall.GetWallOpenings())
				{
					wallOpening.WallChanged();
				}
				if (!isMissing2)
				{
					pSavWall.CopyOpeningsFrom(pDelWall);
				}
			}
			pSavWall.CopySectorsFrom(pDelWall);
			pSavWall.CopyObjectsFrom(pDelWall);
			pSavWall.SetAttached(pDelWall.IsAttached() && pSavWall.IsAttached());
			int end = pSavWall.GetEnd(vertexID);
			pSavWall.SetEndAttached(end, pDelWall.IsEndAttached(otherEnd));
			Room byID2 = GetByID<Room>(pDelWall.Room0);
			Room byID3 = GetByID<Room>(pDelWall.Room1);
			if (byID2 != null && byID2.IsA(TypeID.Room))
			{
				byID2.DeleteWallID(pDelWall.ID);
			}
			if (byID3 != null && byID3.IsA(TypeID.Room))
			{
				byID3.DeleteWallID(pDelWall.ID);
			}
			foreach (ExteriorSurface item in pDelWall.GetAllSnappedExteriorSurfaces().ToList())
			{
				item.RemoveWallFromSharedSnapRecords(pDelWall);
				item.AddWallToSharedSnapRecords(pSavWall, 127.0);
			}
			DeleteByID(pDelWall.ID);
		}

		public void UpdateSurfaces()
		{
			UpdateSurfaces(resetDirty: true);
		}

		public void UpdateSurfaces(bool resetDirty)
		{
			UpdateSurfaces(resetDirty, updateAll: false);
		}

		public void UpdateSurfaces(bool resetDirty, bool updateAll)
		{
			UpdateSurfaces(resetDirty, updateAll, roundSlopeLength: true);
		}

		public void UpdateSurfaces(bool resetDirty, bool updateAll, bool roundSlopeLength)
		{
			UpdateSurfaces(resetDirty, updateAll, roundSlopeLength, updateFraming: true);
		}

		public void UpdateSurfaces(bool resetDirty, bool updateAll, bool roundSlopeLength, bool updateFraming)
		{
			UpdateSurfaces(resetDirty, updateAll, roundSlopeLength, updateFraming, true);
		}
	}
}
