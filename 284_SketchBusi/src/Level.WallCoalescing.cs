/*
 * Edits a level's wall graph, in which walls link to level vertices at their two ends and to up to
 * two rooms, and keeps those links matched as walls are split, merged or removed. BreakWall splits
 * one wall at a point. BreakWallNormal and BreakWallNormalVertex detach a wall from its end
 * vertices by inserting zero-length link walls, so the wall can slide along its normal. Cleanup
 * merges wall pairs at two-wall vertices, drops short walls, then refreshes surfaces, openings,
 * reference points and shapes. New walls and vertices are made in a temporary container and then
 * moved under the level, and room wall lists are patched by swapping one wall ID for an ordered
 * list of IDs.
 */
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
		/// Splits wall wallID at brkPoint into firstPart and lastPart, with an optional shortWall
		/// between two vertices that both sit at brkPoint. It then rewires vertices, rooms and the
		/// break primitive and deletes the original. Returns false only when the ID is invalid or
		/// no such wall exists here. The resulting chain is: start vertex, firstPart, breakVertex,
		/// [shortWall, secondVertex], lastPart, end vertex.
		/// </summary>
		public bool BreakWall(WallBreakPrim brkPrim, SktID wallID, PointD brkPoint, bool createShortWall, LevelVertex v0)
		{
			bool hasGivenVertex = v0 != null;
			if (!wallID.IsValid())
			{
				return false;
			}
			Wall origWall = GetByID<Wall>(wallID);
			if (origWall == null)
			{
				return false;
			}
			brkPrim.SetOrigWallType(origWall.SketchType);
			ObjectsContainer objectsContainer = Manager.CreateTempContainer();
			// A caller-supplied v0 becomes the break vertex and is not reparented below; otherwise
			// a fresh vertex is created in the temporary container.
			LevelVertex breakVertex = (hasGivenVertex ? v0 : objectsContainer.CreateObject<LevelVertex>());
			LevelVertex secondVertex = (createShortWall ? objectsContainer.CreateObject<LevelVertex>() : null);
			Wall shortWall = null;
			// Clones get new IDs, so they coexist with origWall until it is deleted at the end;
			// their IDs are captured for the vertex, room and primitive wiring that follows.
			Wall firstPart = origWall.CloneWithNewIDs<Wall>(null);
			if (createShortWall)
			{
				shortWall = origWall.CloneWithNewIDs<Wall>(null);
			}
			Wall lastPart = origWall.CloneWithNewIDs<Wall>(null);
			SktID shortWallID = SktID.None;
			SktID secondVertexID = SktID.None;
			SktID firstPartID = firstPart.ID;
			SktID lastPartID = lastPart.ID;
			if (createShortWall)
			{
				shortWallID = shortWall.ID;
			}
			SktID breakVertexID = breakVertex.ID;
			if (createShortWall)
			{
				secondVertexID = secondVertex.ID;
			}
			firstPart.MoveUnder(this);
			lastPart.MoveUnder(this);
			if (!hasGivenVertex)
			{
				breakVertex.MoveUnder(this);
			}
			if (createShortWall)
			{
				shortWall.MoveUnder(this);
				secondVertex.MoveUnder(this);
			}
			origWall.SingleBreak(brkPoint, firstPart, shortWall, lastPart);
			breakVertex.Point = brkPoint;
			// Without a short wall, breakVertex joins firstPart and lastPart. With one,
			// breakVertex joins firstPart and shortWall, and secondVertex joins shortWall and
			// lastPart; both sit at brkPoint, so shortWall starts at zero length.
			breakVertex.AddWallID(firstPartID);
			if (createShortWall)
			{
				breakVertex.AddWallID(shortWallID);
				secondVertex.AddWallID(shortWallID);
				secondVertex.AddWallID(lastPartID);
				secondVertex.Point = brkPoint;
			}
			else
			{
				breakVertex.AddWallID(lastPartID);
			}
			SktID startVertexID = origWall.V0;
			SktID endVertexID = origWall.V1;
			LevelVertex startVertex = GetByID<LevelVertex>(startVertexID);
			LevelVertex endVertex = GetByID<LevelVertex>(endVertexID);
			PointD startPoint = startVertex.Point;
			PointD endPoint = endVertex.Point;
			firstPart.SetVertexID(0, startVertexID);
			// Break IDs 1 and 4 re-apply the stored start or end point to that vertex and to the
			// matching end of the outer piece; other IDs skip this step.
			if (brkPrim.GetBreakID() == 1)
			{
				startVertex.Point = startPoint;
				firstPart.SetEnd(startVertexID, startPoint);
			}
			firstPart.SetVertexID(1, breakVertexID);
			lastPart.SetVertexID(1, endVertexID);
			if (brkPrim.GetBreakID() == 4)
			{
				endVertex.Point = endPoint;
				lastPart.SetEnd(endVertexID, endPoint);
			}
			if (createShortWall)
			{
				shortWall.SetVertexIDs(breakVertexID, secondVertexID);
				shortWall.SetEnd(secondVertexID, brkPoint);
				lastPart.SetVertexID(0, secondVertexID);
				lastPart.SetEnd(secondVertexID, brkPoint);
			}
			else
			{
				lastPart.SetVertexID(0, breakVertexID);
			}
			// The primitive receives firstPart in wall slot 0 and lastPart in slot 4; vertex slot
			// 0 is filled only when there is a single break vertex.
			brkPrim.SetWall(0, firstPart);
			brkPrim.SetWall(4, lastPart);
			if (!createShortWall)
			{
				brkPrim.SetVertex(0, breakVertex);
			}
			
			Sys.SktIDs sktIDs;
			// On each of the two room sides, origWall is replaced by the pieces in walking order:
			// first, short, last normally, and reversed when the room runs along origWall
			// backwards, so the room's wall loop stays continuous.
			for (int i = 0; i < 2; i++)
			{
				SktID roomID = origWall.GetRoomID(i);
				if (roomID.IsValid())
				{
					Room wallRoom = GetByID<Room>(roomID);
					if (wallRoom != null)
					{
						sktIDs = new SktIDs();
						if (!IsWallReversedInRoom(wallRoom, origWall))
						{
							sktIDs.Add(firstPartID);
							if (createShortWall)
							{
								sktIDs.Add(shortWallID);
							}
							sktIDs.Add(lastPartID);
						}
						else
						{
							sktIDs.Add(lastPartID);
							if (createShortWall)
							{
								sktIDs.Add(shortWallID);
							}
							sktIDs.Add(firstPartID);
						}
						wallRoom.ReplaceWallID(wallID, sktIDs);
					}
				}
			}
			// The original end vertices now point at the piece touching them; the break vertices
			// were already wired above.
			startVertex.ReplaceWallID(origWall.ID, firstPartID);
			endVertex.ReplaceWallID(origWall.ID, lastPartID);
			firstPart.CleanupOpenings();
			lastPart.CleanupOpenings();
			if (createShortWall)
			{
				shortWall.CleanupOpenings();
			}
			
			
						Walls walls = new Walls
			{
				firstPart,
				lastPart
			};
			UpdateWalls(walls);
			firstPart.UpdateRefPts();
			firstPart.CleanupAttachedObjects();
			lastPart.UpdateRefPts();
			lastPart.CleanupAttachedObjects();
			if (createShortWall)
			{
				shortWall.UpdateRefPts();
				shortWall.CleanupAttachedObjects();
			}
			// For arced walls, the rooms on both sides of the two outer pieces are collected
			// without duplicates and have their walls reordered.
			if (firstPart.IsArcedWall)
			{
				Rooms rooms = new Rooms();
				Room room = firstPart.GetRoom(0);
				if (room != null && !rooms.Contains(room))
				{
					rooms.Add(room);
				}
				room = firstPart.GetRoom(1);
				if (room != null && !rooms.Contains(room))
				{
					rooms.Add(room);
				}
				
				room = lastPart.GetRoom(0);
				if (room != null && !rooms.Contains(room))
				{
					rooms.Add(room);
				}
				
				room = lastPart.GetRoom(1);
				if (room != null && !rooms.Contains(room))
				{
					rooms.Add(room);
				}
				foreach (Room arcRoom in rooms)
				{
					arcRoom.OrderWalls();
				}
			}
			// The pieces take origWall's sectors, and its shared snap records are cleared before
			// the wall itself is deleted.
			firstPart.CopySectorsFrom(origWall);
			lastPart.CopySectorsFrom(origWall);
			origWall.ClearSharedSnapRecordIDs();
			DeleteByID(wallID);
			FixWalls();
			return true;
		}

		
		/// <summary>
		/// Detaches both ends of compWall so it can move along vec. For end i it finds the attached
		/// wall segment, lets InitBreak derive the side rooms and projected move, and lets
		/// BreakWallNormalVertex split that vertex, writing cInfo1 for end 0 and cInfo2 for end 1.
		/// If an end has no attached segment, the method returns at once and leaves the later
		/// outputs at their defaults; cInfoW holds the last segment's info.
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
				int wallCountBefore = 0;
				// In IsMsrMode the wall count is taken before and after the split, because
				// BreakWallNormalVertex can hand back an existing neighbour as pNewWall; only a
				// changed count means a wall was really created and belongs in newWalls.
				if (IsMsrMode)
				{
					wallCountBefore = ChildrenOfType<Wall>().Count();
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
				bool isMultiopVert = IsMultiopSelectedVert(vertexID);
				if (IsMsrMode && pNewWall != null && isMultiopVert)
				{
					int count = ChildrenOfType<Wall>().Count();
					if (wallCountBefore != count)
					{
						newWalls.Add(pNewWall);
					}
				}
			}
		}

		/// <summary>
		/// Projects vec onto the wall normal: d is the signed component and normVec becomes normal
		/// times d. rout is room side 1 when d is positive and side 0 otherwise, and rin is the
		/// other side. Example: normal (0,1) and vec (0,5) give d = 5, normVec (0,5), rout = side 1
		/// and rin = side 0; vec (0,-5) swaps the two rooms.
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
		/// Among the other walls on pVert, finds the neighbour sharing Rout (pWout) and the one
		/// sharing Rin (pWin). A single candidate is taken directly. With several candidates,
		/// GetAdjacentWallID chooses relative to pMoveWall, using ccw for the Rin side and !ccw for
		/// the Rout side. With the flag active, a null or zero-length pMoveWall yields two nulls.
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
			// A wall bounding both rooms goes into both lists, which is how pWin and pWout can
			// turn out to be the same wall.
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

		/// <summary>
		/// A vertex counts as selected when it equals MultiOpVertID or when MultiOpVertID is None.
		/// In IsMsrMode it also counts when it is a key in MultiOpWallVertexIds, which
		/// BreakWallNormalVertex extends with each old vertex it splits.
		/// </summary>
		private bool IsMultiopSelectedVert(SktID vertID)
		{
			bool isSelected = vertID == MultiOpVertID || MultiOpVertID == SktID.None;
			if (IsMsrMode && !isSelected && MultiOpWallVertexIds.Count > 0)
			{
				foreach (KeyValuePair<SktID, SktID> multiOpWallVertexId in MultiOpWallVertexIds)
				{
					if (multiOpWallVertexId.Key == vertID)
					{
						isSelected = true;
						break;
					}
				}
			}
			return isSelected;
		}

		
		/// <summary>
		/// Splits pMoveWall off vertex vertID. Unless a neighbour can be reused, a new vertex is
		/// made at the same point, pMoveWall moves onto it, and pNewWall becomes a zero-length link
		/// between the old and new vertex that can stretch as pMoveWall moves. cInfo comes from
		/// whichever wall governs the link. forceBreak skips the reuse shortcuts.
		/// </summary>
		public void BreakWallNormalVertex(out ConstraintInfo cInfo, out Wall pNewWall, SktID vertID, SktID Rout, SktID Rin, PointD moveVec, Wall pMoveWall, bool forceBreak)
		{
			pNewWall = null;
			LevelVertex oldVertex = GetByID<LevelVertex>(vertID);
			if (oldVertex == null)
			{
				cInfo = default(ConstraintInfo);
				return;
			}
			bool arcOnLeft = true;
			// arcOnLeft is true when pMoveWall's side at this end, as GetSideFromEnd reports it,
			// holds Rin; it is passed on as the ccw flag.
			int sideFromEnd = pMoveWall.GetSideFromEnd(oldVertex.ID, true);
			if (pMoveWall.GetRoomID(sideFromEnd) != Rin)
			{
				arcOnLeft = false;
			}
			// The out arguments land crosswise: the local pWin receives the neighbour found
			// through Rout, and the local pWout receives the one found through Rin. All code below
			// uses the local names.
			GetAffectedWalls(pMoveWall, oldVertex, Rout, Rin, out var pWin, out var pWout, arcOnLeft);
			if (pWout == null || pWin == null)
			{
				cInfo = default(ConstraintInfo);
				return;
			}
			// A single zero-length neighbour on both sides is reused as the link whether or not
			// forceBreak is set.
			if (pWin == pWout && pWin.IsZeroLength())
			{
				pNewWall = pWin;
				pWin.SetConstraintInfo(out cInfo);
				return;
			}
			
			ObjectsContainer objectsContainer;
			LevelVertex newVertex;
			PointD vertexPoint;
			PointD woutVector;
			PointD winVector;
			PointD moveWallVector;
			PointD moveDirection;
			double woutAlongMove;
			double vl;
			double neighbourCos;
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
				// At a vertex with exactly three walls whose two straight neighbours have equal or
				// opposite normals, the neighbours continue each other, so pWin is reused instead
				// of inserting a link.
				if (oldVertex.Count == 3 && normal.IsEqualOrOpposite(normal2) && !pWout.IsArcedWall && !pWin.IsArcedWall)
				{
					pNewWall = pWin;
					pWin.SetConstraintInfo(out cInfo);
					return;
				}
			}
			objectsContainer = Manager.CreateTempContainer();
			pNewWall = objectsContainer.CreateObject<Wall>(pMoveWall.SketchType);
			newVertex = objectsContainer.CreateObject<LevelVertex>();
			// The new vertex starts on the old vertex's point. The old vertex hands its slot for
			// pMoveWall to pNewWall, and the new vertex holds both pNewWall and pMoveWall.
			vertexPoint = (newVertex.Point = oldVertex.Point);
			newVertex.AddWallID(pNewWall.ID);
			newVertex.AddWallID(pMoveWall.ID);
			oldVertex.ReplaceWallID(pMoveWall.ID, pNewWall.ID);
			// Direction vectors are unit length and lead away from the old vertex. winAlongMove is
			// the negated projection of pWin on the move direction, vl is the negated cosine
			// between pMoveWall and pWout, and neighbourCos is the negated cosine between the two
			// neighbours.
			woutVector = pWout.GetNormalizedVectorFromEnd(oldVertex.ID);
			winVector = pWin.GetNormalizedVectorFromEnd(oldVertex.ID);
			moveWallVector = pMoveWall.GetNormalizedVectorFromEnd(oldVertex.ID);
			moveDirection = moveVec.Normalize();
			woutAlongMove = woutVector.DotProduct(moveDirection);
			double winAlongMove = 0.0 - winVector.DotProduct(moveDirection);
			vl = 0.0 - moveWallVector.DotProduct(woutVector);
			neighbourCos = 0.0 - winVector.DotProduct(woutVector);
			double n = 0.866;
			// The first branch runs when winAlongMove is below zero, or when pWout points along
			// the move and vl is below 0.866 or below neighbourCos. Example: move (0,1) and pWin
			// direction (0,1) give winAlongMove = -1, so the first branch runs. That branch hands
			// pWout to the new vertex and makes pNewWall copy pWout; the other branch makes
			// pNewWall copy pMoveWall.
			if (SktMathExt.LT0(winAlongMove) || (SktMathExt.GT0(woutAlongMove) && (SktMathExt.LT(vl, n) || SktMathExt.LT(vl, neighbourCos))))
			{
				pWout.SetConstraintInfo(out cInfo);
				newVertex.AddWallID(pWout.ID);
				oldVertex.RemoveWallID(pWout.ID);
				pNewWall.CopyFromWithNewIDs(pWout, null);
				// A railing neighbour does not give its thickness to a link made for a non-railing
				// wall, and a missing neighbour yields a present link with the preference
				// thickness.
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
				// When pWin and pWout are the same wall, the link's Rin side is cleared. With a
				// free-standing wall, both sides are set explicitly from the link's orientation at
				// the old vertex. Otherwise the copied Rin label becomes Rout.
				if (pWin == pWout)
				{
					pNewWall.ReplaceRoomID(Rin, SktID.None);
				}
				else if (pNewWall.IsFreeStanding() || pWin.IsFreeStanding())
				{
					int newWallSide = pNewWall.GetSideFromEnd(oldVertex.ID, arcOnLeft ? false : true);
					pNewWall.SetRoomID(newWallSide, Rout);
					pNewWall.SetRoomID(SktMathExt.Other(newWallSide), Rin);
				}
				else
				{
					pNewWall.ReplaceRoomID(Rin, Rout);
				}
				// Rout's wall list gets pNewWall beside pMoveWall, and the room on pWout's side
				// away from Rin gets it beside pWout.
				AddWallsToRoom(Rout, pMoveWall, pNewWall, vertID);
				if (pWin != pWout)
				{
					SktID roomId = pWout.GetRoomID(pWout.GetOtherSide(Rin));
					AddWallsToRoom(roomId, pWout, pNewWall, vertID);
				}
				pWout.ReplaceVertexID(vertID, newVertex.ID);
			}
			else
			{
				// Second branch: the link copies pMoveWall but is straight. It keeps no openings;
				// a missing source loses all children and the link becomes present. It is inserted
				// beside pMoveWall in Rout and beside pWout in Rin.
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
			// pMoveWall leaves the old vertex. In IsMsrMode the old-to-new vertex pair is
			// recorded, so later calls treat vertID as selected.
			pMoveWall.ReplaceVertexID(vertID, newVertex.ID);
			if (IsMsrMode && IsMultiopSelectedVert(vertID))
			{
				MultiOpWallVertexIds.Add(new KeyValuePair<SktID, SktID>(vertID, newVertex.ID));
			}
			// The link's far end is assigned to the new vertex while its vertID end stays. Both
			// ends get the same point, so the link starts at zero length, and it is marked dirty
			// for later cleanup.
			pNewWall.SetVertexID(pNewWall.GetOtherEnd(vertID), newVertex.ID);
			pNewWall.SetEnd(vertID, vertexPoint);
			pNewWall.SetEnd(newVertex.ID, vertexPoint);
			pNewWall.Dirty = true;
			pNewWall.MoveUnder(this);
			newVertex.MoveUnder(this);
		}

		/// <summary>
		/// Replaces pRefWall in the room's wall list with the pair pRefWall, pNewWall. The pair is
		/// reversed to pNewWall, pRefWall when the room's next wall (the first wall when there is
		/// no next) does not touch vertID. Rooms that are None or not found are ignored.
		/// </summary>
		private void AddWallsToRoom(SktID roomID, Wall pRefWall, Wall pNewWall, SktID vertID)
		{
			if (!roomID.IsNone())
			{
				Room room = GetByID<Room>(roomID);
				if (room != null)
				{
					SktIDs sktIDs = new SktIDs();
					sktIDs.SetID(0, pRefWall.ID);
					sktIDs.SetID(1, pNewWall.ID);
					room.ContainsWall(pRefWall.ID);
					SktID nextWallID = room.GetNextWallID();
					if (nextWallID == SktID.None)
					{
						nextWallID = room.GetFirstWallID();
					}
					Wall nextWall = GetByID<Wall>(nextWallID);
					if (!nextWall.HasVertexID(vertID))
					{
						sktIDs.Reverse();
					}
					room.ReplaceWallID(pRefWall.ID, sktIDs);
				}
			}
		}
		
		
		/// <summary>
		/// Turns each sector that is not a reference object and has no PIElementType into a
		/// RefShape child copied from it. The shape then gets a unique name and code, plus an
		/// abbreviation number from its containing group, or 1 when that group is not found.
		/// </summary>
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
					Group containGroup = GetByID<Group>(refShape.ContainGroupID);
					refShape.AbbrevNum = containGroup?.GetUniqueNumber(refShape.SketchType, refShape.ID) ?? 1;
				}
			}
		}

		/// <summary>
		/// Coalesces until a pass changes nothing, then deletes short walls. If anything changed,
		/// it coalesces to a fixed point again, because merging vertices during deletion can leave
		/// new two-wall vertices. Returns whether any step changed the level.
		/// </summary>
		public bool CoalesceAndDeleteWalls()
		{
			bool anyChanged = false;
			bool coalesced = true;
			while (coalesced)
			{
				coalesced = CoalesceWalls();
				anyChanged |= coalesced;
			}
			anyChanged |= DeleteZeroLengthWalls();
			if (anyChanged)
			{
				do
				{
				}
				while (CoalesceWalls());
			}
			return anyChanged;
		}

		/// <summary>
		/// The overloads default resetDirty and coalesceWalls to true.
		/// </summary>
		public void Cleanup()
		{
			Cleanup(resetDirty: true);
		}

		public void Cleanup(bool resetDirty)
		{
			Cleanup(resetDirty, coalesceWalls: true);
		}

		/// <summary>
		/// Walls are merged and short ones dropped first, and vertices are cleaned next. Surfaces
		/// are then rebuilt once if walls were merged or any wall is dirty. Only after that are
		/// openings, sectors, shapes and reference points of dirty walls refreshed, followed by
		/// rooms, dirty annotation lines, and level-wide sectors, reference lines and points.
		/// </summary>
		public void Cleanup(bool resetDirty, bool coalesceWalls)
		{
			bool surfacesNeedUpdate = false;
			if (coalesceWalls)
			{
				surfacesNeedUpdate = CoalesceAndDeleteWalls();
			}
			SktIDs sktIDs = new SktIDs();
			// If CleanupVerts reports a change, no wall re-derives its center polygon in this
			// pass; vertical sector walls are skipped in any case.
			bool vertsChanged = CleanupVerts(GetWalls(true));
			foreach (Wall wall in GetWalls(true))
			{
				if (!vertsChanged)
				{
					bool isVerticalSector = false;
					if (wall.IsA(TypeID.SectorWall))
					{
						bool? isVertical = (wall as SectorWall)?.GetSector()?.IsVertical;
						isVerticalSector = isVertical.GetValueOrDefault();
					}
					if (!isVerticalSector)
					{
						wall.DeriveCenterPolyFromVerts(FloorElev);
					}
				}
				// Dirty walls are kept by ID and fetched again after UpdateSurfaces; IDs that no
				// longer resolve, and walls viewed in elevation, are skipped.
				if (wall.Dirty)
				{
					sktIDs.Add(wall.ID);
					surfacesNeedUpdate = true;
				}
			}
			if (surfacesNeedUpdate)
			{
				UpdateSurfaces(resetDirty, false, true, false);
			}
			foreach (SktID dirtyWallID in sktIDs)
			{
				WallBase dirtyWall = GetByID<WallBase>(dirtyWallID);
				if (dirtyWall != null && !dirtyWall.ViewedInElevation)
				{
					dirtyWall.CleanupOpenings();
					dirtyWall.UpdateSectors();
					dirtyWall.UpdateShapes(out var shapes);
					if (dirtyWall.IsA(TypeID.Wall))
					{
						((Wall)dirtyWall).UpdateRefPts();
						((Wall)dirtyWall).CleanupAttachedObjects();
					}
				}
			}
			// Only the exact types Room, Deck and Staircase get their reference points and shapes
			// refreshed.
			TypeIDs typeIDs = new TypeIDs(TypeID.Room, TypeID.Deck, TypeID.Staircase);
			foreach (Room room in ChildrenOfExactTypes<Room>(typeIDs))
			{
				room.UpdateRefPts();
				room.CleanupAttachedRefPts();
				room.UpdateShapes();
				room.CleanupAttachedShapes();
			}
			foreach (AnnoLineNew annoLine in ChildrenOfType<AnnoLineNew>())
			{
				if (annoLine.Dirty)
				{
					annoLine.ShapeChanged();
				}
			}
			CleanupSectors();
			CleanupRefLines();
			CleanupRefPoints();
		}

		/// <summary>
		/// Collects walls that are zero length or shorter than 32, then deletes each one not
		/// already removed as a side effect of an earlier deletion, tracked in deletedWalls.
		/// Returns true whenever any short wall was found.
		/// </summary>
		private bool DeleteZeroLengthWalls()
		{
			List<Wall> shortWalls = new List<Wall>();
			foreach (Wall wall in ChildrenOfType<Wall>())
			{
				if (wall.IsZeroLength() || wall.GetLength() < 32.0)
				{
					shortWalls.Add(wall);
				}
			}
			HashSet<SktID> deletedWalls = new HashSet<SktID>();
			foreach (Wall shortWall in shortWalls)
			{
				if (!deletedWalls.Contains(shortWall.ID))
				{
					DeleteZeroLengthWall(shortWall, deletedWalls);
				}
			}
			return shortWalls.Count > 0;
		}

		/// <summary>
		/// Removes pZeroWall by merging its two vertices: oldVert's walls move onto newVert,
		/// oldVert is deleted, and the pair is recorded in ZeroLenWallVerts. A wall with an end
		/// vertex that is not found is simply unlinked and deleted.
		/// </summary>
		private void DeleteZeroLengthWall(Wall pZeroWall, HashSet<SktID> deletedWalls)
		{
			LevelVertex v0Vert = GetByID<LevelVertex>(pZeroWall.V0);
			LevelVertex v1Vert = GetByID<LevelVertex>(pZeroWall.V1);
			LevelVertex oldVert;
			LevelVertex newVert;
			if (v0Vert == null || v1Vert == null)
			{
				SktID zeroWallID = pZeroWall.ID;
				v0Vert?.RemoveWallID(zeroWallID);
				v1Vert?.RemoveWallID(zeroWallID);
				pZeroWall.ClearSharedSnapRecordIDs();
				DeleteByID(zeroWallID);
				deletedWalls.Add(zeroWallID);
				return;
			}
			for (int i = 0; i < 2; i++)
			{
				Room room = GetByID<Room>(pZeroWall.GetRoomID(i));
				if (room != null)
				{
					room.DeleteWallID(pZeroWall.ID);
				}
			}
			
			// For a short but non-zero wall, the bits record which ends already carry axis-aligned
			// walls, and the merge keeps the vertex anchoring such a wall. Example: v0 (0,0) and
			// v1 (20,1) form a mostly horizontal wall; if v0 holds a y-parallel wall (bit 1), v1
			// is removed and its walls move to v0.
			if (!pZeroWall.IsZeroLength())
			{
				uint axisBits = 0u;
				PointD yAxis = new PointD(0.0, 1.0, 0.0);
				PointD xAxis = new PointD(1.0, 0.0, 0.0);
				for (int j = 0; j < v0Vert.Count; j++)
				{
					SktID v0WallID = v0Vert.GetWallID(j);
					Wall v0Wall = GetByID<Wall>(v0WallID);
					PointD v0WallVector = v0Wall.GetVector();
					if (v0WallVector.IsEqualOrOpposite(yAxis))
					{
						axisBits |= 1u;
					}
					if (v0WallVector.IsEqualOrOpposite(xAxis))
					{
						axisBits |= 2u;
					}
				}
				for (int k = 0; k < v1Vert.Count; k++)
				{
					SktID v1WallID = v1Vert.GetWallID(k);
					Wall v1Wall = GetByID<Wall>(v1WallID);
					PointD v1WallVector = v1Wall.GetVector();
					if (v1WallVector.IsEqualOrOpposite(yAxis))
					{
						axisBits |= 4u;
					}
					if (v1WallVector.IsEqualOrOpposite(xAxis))
					{
						axisBits |= 8u;
					}
				}
				PointD v0Point = v0Vert.Point;
				PointD v1Point = v1Vert.Point;
				if (System.Math.Abs(v0Point.X - v1Point.X) > System.Math.Abs(v0Point.Y - v1Point.Y))
				{
					if (!SktMath.IsFlagOn(axisBits, 1u))
					{
						oldVert = v0Vert;
						newVert = v1Vert;
					}
					else
					{
						oldVert = v1Vert;
						newVert = v0Vert;
					}
				}
				else if (SktMath.IsFlagOn(axisBits, 8u))
				{
					oldVert = v0Vert;
					newVert = v1Vert;
				}
				else
				{
					oldVert = v1Vert;
					newVert = v0Vert;
				}
			}
			else if (IsMsrMode)
			{
				// For an exactly zero-length wall in IsMsrMode, v0 is merged away when it has
				// fewer than two walls; otherwise v1 is merged into v0.
				if (v0Vert.Count < 2)
				{
					oldVert = v0Vert;
					newVert = v1Vert;
				}
				else
				{
					oldVert = v1Vert;
					newVert = v0Vert;
				}
			}
			else
			{
				oldVert = v1Vert;
				newVert = v0Vert;
			}
			// The zero wall is unlinked from both vertices first, so it is not among the walls
			// moved to newVert.
			v0Vert.RemoveWallID(pZeroWall.ID);
			v1Vert.RemoveWallID(pZeroWall.ID);
			// Wall IDs are snapshotted because the loop below changes the vertex wall lists.
			SktIDs sktIDs = new SktIDs();
			int oldVertWallCount = oldVert.Count;
			for (int l = 0; l < oldVertWallCount; l++)
			{
				SktID oldVertWallID = oldVert.GetWallID(l);
				if (oldVertWallID.IsValid())
				{
					sktIDs.Add(oldVertWallID);
					if (oldVert.Count >= 20)
					{
						break;
					}
				}
			}
			
			foreach (SktID listedWallID in sktIDs)
			{
				SktID attachedWallID = listedWallID;
				Wall attachedWall = GetByID<Wall>(attachedWallID);
				if (attachedWall == null)
				{
					continue;
				}
				SktID oldVertID = oldVert.ID;
				SktID newVertID = newVert.ID;
				int end = attachedWall.GetEnd(oldVertID);
				// A wall running from oldVert directly to newVert would collapse to zero length
				// after the merge, so it is unlinked from both vertices and rooms and deleted
				// rather than moved.
				if (attachedWall.GetVertexID(end ^ 1) == newVertID)
				{
					LevelVertex endVertex = attachedWall.GetVertex(end);
					LevelVertex otherEndVertex = attachedWall.GetVertex(end ^ 1);
					endVertex.RemoveWallID(attachedWallID);
					otherEndVertex.RemoveWallID(attachedWallID);
					for (int m = 0; m < 2; m++)
					{
						Room attachedRoom = GetByID<Room>(attachedWall.GetRoomID(m));
						if (attachedRoom != null)
						{
							attachedRoom.DeleteWallID(attachedWallID);
						}
					}
					DeleteByID(attachedWallID);
					deletedWalls.Add(attachedWallID);
					continue;
				}
				attachedWall.ReplaceVertexID(oldVert.ID, newVert.ID);
				attachedWall.Dirty = true;
				newVert.AddWallID(attachedWallID);
			}
			DeleteByID(oldVert.ID);
			ZeroLenWallVerts.Add(new KeyValuePair<SktID, SktID>(oldVert.ID, newVert.ID));
			pZeroWall.ClearSharedSnapRecordIDs();
			DeleteByID(pZeroWall.ID);
			deletedWalls.Add(pZeroWall.ID);
		}

		/// <summary>
		/// At each vertex holding exactly two non-zero-length walls that IsCoalescable accepts,
		/// merges them. For two Wall objects the thicker one survives, or the longer one at equal
		/// thickness; thicknesses 6 and 4 keep the 6 whatever the lengths. The vertices are deleted
		/// only after the scan, so the set GetVerts yields stays unchanged while it is enumerated.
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
			foreach (SktID mergedVertID in sktIDs)
			{
				DeleteByID(mergedVertID);
			}
			return result;
		}

		
		/// <summary>
		/// Extends pSavWall across pVert to pDelWall's far vertex, then deletes pDelWall. Example:
		/// pSavWall A–V and pDelWall V–B give pSavWall A–B, and B's wall list now points at
		/// pSavWall. pVert itself is left for the caller to delete.
		/// </summary>
		public void CoalesceWall(LevelVertex pVert, Wall pSavWall, Wall pDelWall)
		{
			bool isMissing = pSavWall.IsMissing();
			bool isMissing2 = pDelWall.IsMissing();
			pSavWall.CleanupOpenings();
			pDelWall.CleanupOpenings();
			int otherEnd = pDelWall.GetOtherEnd(pVert.ID);
			SktID vertexID = pDelWall.GetVertexID(otherEnd);
			LevelVertex farVertex = GetByID<LevelVertex>(vertexID);
			if (farVertex == null)
			{
				return;
			}
			farVertex.ReplaceWallID(pDelWall.ID, pSavWall.ID);
			pSavWall.ReplaceVertexID(pVert.ID, vertexID);
			PointD farPoint = farVertex.Point;
			pSavWall.SetEnd(vertexID, farPoint);
			// The result is missing only when both walls were. Otherwise pSavWall's openings are
			// told the wall changed, and pDelWall's openings are added unless pDelWall was
			// missing.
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
			// The wall stays attached only if both were, and the new far end takes pDelWall's
			// end-attached flag for that vertex.
			pSavWall.SetAttached(pDelWall.IsAttached() && pSavWall.IsAttached());
			int end = pSavWall.GetEnd(vertexID);
			pSavWall.SetEndAttached(end, pDelWall.IsEndAttached(otherEnd));
			Room room0 = GetByID<Room>(pDelWall.Room0);
			Room room1 = GetByID<Room>(pDelWall.Room1);
			// Only owners of type Room drop pDelWall from their lists here.
			if (room0 != null && room0.IsA(TypeID.Room))
			{
				room0.DeleteWallID(pDelWall.ID);
			}
			if (room1 != null && room1.IsA(TypeID.Room))
			{
				room1.DeleteWallID(pDelWall.ID);
			}
			// Snapped exterior surfaces move their shared snap records from pDelWall to pSavWall;
			// ToList fixes the set before the records change.
			foreach (ExteriorSurface snappedSurface in pDelWall.GetAllSnappedExteriorSurfaces().ToList())
			{
				snappedSurface.RemoveWallFromSharedSnapRecords(pDelWall);
				snappedSurface.AddWallToSharedSnapRecords(pSavWall, 127.0);
			}
			DeleteByID(pDelWall.ID);
		}

		/// <summary>
		/// Each overload fills in the next default: resetDirty true, updateAll false,
		/// roundSlopeLength true, updateFraming true, and true for the last flag.
		/// </summary>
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
