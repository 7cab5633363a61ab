/*
 * Builds roof framing geometry for display, copies a level's own settings from another level,
 * offers wall and room adjacency helpers for wall editing, and turns named takeoff variables into
 * totals for the level. GetVariable is the central path: it normalizes the name, matches it
 * against fixed codes and sums values from rooms, walls, exterior surfaces, roofs and wireframe
 * groups. Unmatched names fall through to GetRoofVarTotal, then to dotted names on child
 * dimensioned objects, then to the level's sectors and shapes from GetAreas. Several totals branch
 * on the document's build number, so the same geometry can give different results depending on
 * that stored value.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
    public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon
	{
		/// <summary>
		/// Clears _roofCubePts and refills it in two passes. Pass 0 gathers stick framing from both
		/// stick framers, drawing ridge items dropped by 5% of their width before the regular
		/// items. Pass 1 gathers truss items. New FramingItems are made on each pass so stick items
		/// are not drawn again with the trusses.
		/// </summary>
		private void CacheRoofFramingPoints(DisplayParams dp)
		{
			_roofCubePts.Clear();
			for (int i = 0; i < 2; i++)
			{
				FramingItems framingItems = new FramingItems();
				FramingItems ridgeFramingItems = new FramingItems();
				if (i == 0)
				{
					GetFramingItems(StickFramer, framingItems, ridgeFramingItems);
					GetFramingItems(StickFramer_RoofWireframe2, framingItems, ridgeFramingItems);
					DrawRoofFramingItems(dp, ridgeFramingItems, 0.05, _roofCubePts);
				}
				else
				{
					TrussFramer.GetTrussFramingItems(this, framingItems);
				}
				DrawRoofFramingItems(dp, framingItems, 0.0, _roofCubePts);
			}
		}

		/// <summary>
		/// Batched variant of CacheRoofFramingPoints: it fills local vertex, normal and
		/// texture-coordinate lists in the same two passes, then wraps them in one quad
		/// RenderPrimitiveBatch. _roofFramingQuads holds null until the new batch is built.
		/// </summary>
		private void CacheRoofFramingPointsBatch(DisplayParams dp)
		{
			_roofFramingQuads = null;
			List<double> roofCubePts = new List<double>();
			List<float> roofNormals = new List<float>();
			List<float> roofTexCoords = new List<float>();
			// Width and height are read once and passed to every cube so that all framing members
			// share the same texture scaling.
			Texture texture = new Texture(5, Host);
			double width = texture.GetWidth();
			double height = texture.GetHeight();
			for (int i = 0; i < 2; i++)
			{
				FramingItems framingItems = new FramingItems();
				FramingItems ridgeFramingItems = new FramingItems();
				if (i == 0)
				{
					GetFramingItems(StickFramer, framingItems, ridgeFramingItems);
					GetFramingItems(StickFramer_RoofWireframe2, framingItems, ridgeFramingItems);
					DrawRoofFramingItemsBatch(dp, ridgeFramingItems, 0.05, roofCubePts, roofNormals, roofTexCoords, width, height);
				}
				else
				{
					TrussFramer.GetTrussFramingItems(this, framingItems);
				}
				DrawRoofFramingItemsBatch(dp, framingItems, 0.0, roofCubePts, roofNormals, roofTexCoords, width, height);
			}
			_roofFramingQuads = new RenderPrimitiveBatch(RenderPrimitiveBatch.PrimType.Quads, texture.GetID(), roofCubePts, roofNormals, roofTexCoords);
		}

		/// <summary>
		/// Each item becomes an oriented box centred on its centre-line midpoint. The centre-line
		/// vector is the right axis and cross(right, up) is the front axis. The centre is pushed
		/// along -UpVector by width × dropPercent; e.g. midpoint z 100, up (0,0,1), width 40, drop
		/// 0.05 gives centre z 98.
		/// </summary>
		private static void DrawRoofFramingItems(DisplayParams dp, FramingItems items, double dropPercent, List<PointD> roofCubePts)
		{
			int count = items.Count;
			for (int i = 0; i < count; i++)
			{
				FramingItem framingItem = items[i];
				double length = framingItem.CenterLine.GetLength();
				double actualWidth = framingItem.GetActualWidth();
				double actualDepth = framingItem.GetActualDepth();
				PointD left = framingItem.CenterLine.GetMidPoint();
				PointD right = framingItem.CenterLine.GetVector();
				PointD up = framingItem.UpVector;
				PointD pointD = left;
				// left held the midpoint, and from here it is reused as the downward offset
				// vector.
				left = -up;
				left *= actualWidth * dropPercent;
				pointD += left;
				PointD front = PointD.CrossProduct(right, up);
				dp.engine.Cube(pointD, right, front, up, length, actualDepth, actualWidth, roofCubePts);
			}
		}

		/// <summary>
		/// Same box construction as DrawRoofFramingItems, but the cubes also append normals and
		/// texture coordinates scaled by texWidth and texHeight.
		/// </summary>
		private static void DrawRoofFramingItemsBatch(DisplayParams dp, FramingItems items, double dropPercent, List<double> roofCubePts, List<float> roofNormals, List<float> roofTexCoords, double texWidth, double texHeight)
		{
			int count = items.Count;
			for (int i = 0; i < count; i++)
			{
				FramingItem framingItem = items[i];
				double length = framingItem.CenterLine.GetLength();
				double actualWidth = framingItem.GetActualWidth();
				double actualDepth = framingItem.GetActualDepth();
				PointD left = framingItem.CenterLine.GetMidPoint();
				PointD right = framingItem.CenterLine.GetVector();
				PointD up = framingItem.UpVector;
				PointD pointD = left;
				left = -up;
				left *= actualWidth * dropPercent;
				pointD += left;
				PointD front = PointD.CrossProduct(right, up);
				dp.engine.Cube(pointD, right, front, up, length, actualDepth, actualWidth, roofCubePts, roofNormals, roofTexCoords, texWidth, texHeight);
			}
		}

		/// <summary>
		/// Treats a wall as reversed when its V0 is not a vertex of the wall that
		/// room.GetPrevWallID returns, falling back to the room's last wall when that ID is
		/// invalid. Returns false if the room lacks the wall or the neighbouring wall cannot be
		/// found.
		/// </summary>
		private bool IsWallReversedInRoom(Room room, Wall wall)
		{
			if (!room.ContainsWall(wall.ID))
			{
				return false;
			}
			SktID v = wall.V0;
			SktID prevWallID = room.GetPrevWallID();
			if (!IDMethods.IsValid(prevWallID))
			{
				prevWallID = room.GetLastWallID();
			}
			Wall byID = GetByID<Wall>(prevWallID);
			if (byID == null)
			{
				return false;
			}
			if (byID.HasVertexID(v))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Base data is copied first; a source that is not a Level makes the copy fail after the
		/// base copy has already run. GroupType is set to Level instead of being taken from the
		/// source, and the replace list is a new SktIDs instance built from the source's list.
		/// </summary>
		protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
		{
			if (!base.CopyFrom(srcObj, fixup, pPath))
			{
				return false;
			}
			if (!srcObj.IsA(TypeID.Level))
			{
				return false;
			}
			Level level = (Level)srcObj;
			_floorElev = level._floorElev;
			_levNum = level._levNum;
			_copyExisting = level._copyExisting;
			_isExteriorLevel = level._isExteriorLevel;
			_hideLevelMeasurements = level._hideLevelMeasurements;
			_isWireFaceGroupMode = level._isWireFaceGroupMode;
			GroupType = SktGroupingType.Level;
			_aerialRoofsCreated = level._aerialRoofsCreated;
			_PIImported = level._PIImported;
			_RIImported = level._RIImported;
			_allObjsMarkedForReplace = new SktIDs(level._allObjsMarkedForReplace);
			return true;
		}

		/// <summary>
		/// Counts the other walls at a vertex whose room lists include roomID, excluding pWall
		/// itself by reference. It returns -1 when either argument is null, and RemoveSameRoomWalls
		/// reads that as "not greater than zero".
		/// </summary>
		private int CountWallsByRoom(LevelVertex pVert, Wall pWall, SktID roomID)
		{
			int otherWallCount = 0;
			if (pVert == null || pWall == null)
			{
				return -1;
			}
			foreach (Wall wall in pVert.GetWalls())
			{
				if ((object)wall != pWall && wall.ContainsRoomID(roomID))
				{
					otherWallCount++;
				}
			}
			return otherWallCount;
		}

		/// <summary>
		/// Returns true only when the vertex keeps more than two walls once free-standing walls are
		/// set aside, and at least one non-ignored, attached wall has roomID on one side and no
		/// valid room on the other.
		/// </summary>
		private bool IsKittyKorner(LevelVertex vert, SktID roomID, SktID ignoreWall)
		{
			int count = vert.Count;
			if (count <= 2)
			{
				return false;
			}
			bool bordersRoomOnOneSide = false;
			int freeStandingCount = 0;
			foreach (Wall wall in vert.GetWalls())
			{
				if (wall.ID != ignoreWall)
				{
					SktID room0 = wall.Room0;
					SktID room1 = wall.Room1;
					if (wall.IsFreeStanding())
					{
						freeStandingCount++;
					}
					else if ((room0 == roomID && !IDMethods.IsValid(room1)) || (!IDMethods.IsValid(room0) && room1 == roomID))
					{
						bordersRoomOnOneSide = true;
					}
				}
			}
			// count still includes ignoreWall, while freeStandingCount never counts it. For
			// example, 4 walls with 1 free-standing gives 3, which passes this check.
			if (count - freeStandingCount <= 2)
			{
				return false;
			}
			return bordersRoomOnOneSide;
		}

		/// <summary>
		/// Drops from wallIDs every wall that is not in the room but has both end vertices touching
		/// other walls of that room. The IDs are collected first and removed afterwards so that the
		/// indexed loop over wallIDs is not shifted during the scan.
		/// </summary>
		public void RemoveSameRoomWalls(SktIDs wallIDs, SktID roomID)
		{
			SktIDs sktIDs = new SktIDs();
			for (int i = 0; i < wallIDs.Count; i++)
			{
				SktID item = wallIDs[i];
				Wall candidateWall = GetByID<Wall>(item);
				if (candidateWall != null && !candidateWall.ContainsRoomID(roomID))
				{
					LevelVertex startVertex = GetByID<LevelVertex>(candidateWall.V0);
					LevelVertex endVertex = GetByID<LevelVertex>(candidateWall.V1);
					if (CountWallsByRoom(startVertex, candidateWall, roomID) > 0 && CountWallsByRoom(endVertex, candidateWall, roomID) > 0)
					{
						sktIDs.Add(item);
					}
				}
			}
			foreach (SktID removedID in sktIDs)
			{
				wallIDs.RemoveID(removedID);
			}
		}

		/// <summary>
		/// Works only for rooms with exactly four walls. For each pair that shares no end, the
		/// vectors are compared: if they are not equal or opposite the scan moves to the next i,
		/// and if they are parallel the other two wall IDs of the room are removed from wallIDs.
		/// </summary>
		public void RemoveRectRoomWalls(SktIDs wallIDs, SktID roomID)
		{
			Room room = GetByID<Room>(roomID);
			if (room == null)
			{
				return;
			}
			SktIDs sktIDs = new SktIDs();
			room.GetWallIDs(sktIDs);
			if (sktIDs.Count != 4)
			{
				return;
			}
			// i stops at 2 because each i is paired only with later indices j.
			for (int i = 0; i < 3; i++)
			{
				Wall wallI = GetByID<Wall>(sktIDs[i]);
				if (wallI == null)
				{
					continue;
				}
				for (int j = i + 1; j < 4; j++)
				{
					Wall wallJ = GetByID<Wall>(sktIDs[j]);
					if (wallJ != null && wallI.GetSharedEnd(wallJ) == -1)
					{
						PointD vectorI = wallI.GetVector();
						PointD vectorJ = wallJ.GetVector();
						if (!vectorI.IsEqualOrOpposite(vectorJ))
						{
							// A non-parallel unshared pair ends the search for this i only; the
							// outer loop still continues.
							break;
						}
						for (int k = 0; k < 4; k++)
						{
							if (k != i && k != j)
							{
								wallIDs.RemoveID(sktIDs[k]);
							}
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns without effect when the validation info or the algorithm is null. Otherwise it
		/// hands the moving wall, the validation info's disposable walls, distRange and posMove to
		/// SetDistanceConstraints.
		/// </summary>
		public void SetDistRange(SktID moveWallID, WallDistanceConstraints constraintAlgorithm, ValidateInfo pValInfo, DistanceRange distRange, bool posMove)
		{
			if (pValInfo == null || constraintAlgorithm == null)
			{
				return;
			}
			SktID sktID = moveWallID;
			Wall byID = GetByID<Wall>(sktID);
			constraintAlgorithm.SetDistanceConstraints(distRange, byID, pValInfo.GetDisposableWalls(), posMove);
		}

		/// <summary>
		/// Clones the opening's owner with its IDs kept, parents the clone under this level, marks
		/// it for temporary display and inhibits surface calculation on sides 0 and 1. pTempOpening
		/// is the clone's opening with the same ID, or the original if the clone lacks it. On early
		/// exits refLine is Empty and arcInfo is left as passed in.
		/// </summary>
		public void WOMCopyAffected(WallOpening opening, out WallOpening pTempOpening, out LineSeg refLine, ref Arc arcInfo)
		{
			refLine = LineSeg.Empty;
			if (opening == null)
			{
				pTempOpening = null;
				return;
			}
			Dimensioned owner = opening.GetOwner();
			if (owner == null)
			{
				pTempOpening = null;
				return;
			}
			Dimensioned dimensioned = owner.CloneKeepIDs<Dimensioned>();
			dimensioned.MoveUnder(this);
			WallOpening.HelperSetTempDisplay(dimensioned, true);
			WallOpening.HelperInhibitSurfCalc(dimensioned, 0);
			WallOpening.HelperInhibitSurfCalc(dimensioned, 1);
			pTempOpening = dimensioned.GetByID<WallOpening>(opening.ID);
			if (pTempOpening == null)
			{
				pTempOpening = opening;
			}
			// For wall owners, the rooms on both sides are cloned under the level as well, so the
			// temporary copy has its adjacent rooms.
			if (owner is WallBase wallBase)
			{
				for (int i = 0; i < 2; i++)
				{
					Room room = wallBase.GetRoom(i);
					if (room != null)
					{
						room.CloneKeepIDs<Room>().MoveUnder(this);
					}
				}
			}
			PointD baseLineEndPoint = WallOpening.HelperGetBaseLineEndPoint(owner, 0);
			PointD baseLineEndPoint2 = WallOpening.HelperGetBaseLineEndPoint(owner, 1);
			refLine = new LineSeg(baseLineEndPoint, baseLineEndPoint2);
			// arcInfo is written only for arced walls; for straight walls the caller's value
			// passes through unchanged.
			if (WallOpening.HelperIsArcedWall(owner))
			{
				arcInfo = WallOpening.HelperGetArcInfo(owner);
			}
		}

		/// <summary>
		/// The delta uses the old FloorElev, so it must be computed before FloorElev is assigned.
		/// For example, moving from 0 to 3000 translates the whole level by z 3000.
		/// </summary>
		public void Move(double newElev)
		{
			PointD delta = new PointD(0.0, 0.0, newElev - FloorElev);
			Transform transform = new Transform();
			transform.Translate(delta);
			Transform(transform);
			FloorElev = newElev;
		}

		/// <summary>
		/// Rebuilds one wall surface from its two neighbours at that surface's ends. Surface 0
		/// reads adjacent ends 0 then 1, and surface 1 reads 1 then 0. Nothing changes unless both
		/// adjacent IDs are valid and both neighbours share an end with this wall.
		/// </summary>
		private void RemoveInvalidWallSurface(Wall wall, int badSurface)
		{
			SktID adjacentID = wall.GetAdjacentID(badSurface, (badSurface == 0) ? 0 : 1);
			SktID adjacentID2 = wall.GetAdjacentID(badSurface, (badSurface == 0) ? 1 : 0);
			if (!IDMethods.IsValid(adjacentID) || !IDMethods.IsValid(adjacentID2))
			{
				return;
			}
			Wall adjacentWall = GetByID<Wall>(adjacentID);
			Wall adjacentWall2 = GetByID<Wall>(adjacentID2);
			int sharedEnd = adjacentWall.GetSharedEnd(wall);
			int sharedEnd2 = adjacentWall2.GetSharedEnd(wall);
			if (sharedEnd != -1 && sharedEnd2 != -1)
			{
				WallVert surface = new WallVert(adjacentWall, sharedEnd);
				WallVert surface2 = new WallVert(adjacentWall2, sharedEnd2);
				WallBases walls = new WallBases();
				UpdateWallSurfaces updateWallSurfaces = new UpdateWallSurfaces((SktID)0L, walls);
				PointD X = PointD.Origin;
				PointD point = PointD.Origin;
				// When the neighbour surfaces are not parallel, their surface points are updated
				// toward the intersection. Both ends of the bad surface are then set to X.
				if (updateWallSurfaces.SurfaceIntersection(surface, surface2, ref X, ref point) != LineStatus.PARALLEL)
				{
					surface.UpdateSurfacePt(X, point, 0);
					surface2.UpdateSurfacePt(point, X, 1);
				}
				PointD p = X;
				wall.UpdateSurfacePt(badSurface, 0, p);
				wall.UpdateSurfacePt(badSurface, 1, p);
			}
		}

		/// <summary>
		/// Loops until newName is in neither namespace collected for the group. On each clash it
		/// strips trailing digits from baseName (keeping at least two characters as the loop
		/// condition requires) and appends the counter, which starts at _nextRoomBegin. It then
		/// trims baseName until the result fits 12 characters. E.g. "Room3" taken with counter 5
		/// gives "Room5", then "Room6" if that is taken as well.
		/// </summary>
		private void GetNextGroupingName(Group group, ref string baseName, ref string newName)
		{
			Status status = Status.ErrorUnknown;
			int suffixNumber = _nextRoomBegin;
			Namespace spaceWall = new Namespace();
			Namespace spaceUI = new Namespace();
			GetDimensionedNamesAndCodes(spaceWall, spaceUI, group.ID);
			do
			{
				status = Status.ErrorUnknown;
				if (spaceWall.Contains(newName) || spaceUI.Contains(newName))
				{
					for (char c = baseName[baseName.Length - 1]; char.IsDigit(c) && baseName.Length >= 2; c = baseName[baseName.Length - 1])
					{
						baseName = baseName.Remove(baseName.Length - 1, 1);
					}
					status = Status.NameExists;
					newName = baseName + suffixNumber.ToString();
					suffixNumber++;
					// suffixNumber was already incremented, so the current suffix is suffixNumber
					// - 1. For example, "Bedroom Suite" with suffix 10 trims to "Bedroom Su10",
					// which is 12 characters.
					while (newName.Length > 12)
					{
						baseName = baseName.Remove(baseName.Length - 1, 1);
						newName = baseName + (suffixNumber - 1).ToString();
					}
				}
			}
			while (status == Status.NameExists);
			// The counter is saved so that the next call continues numbering past the suffixes
			// already tried.
			_nextRoomBegin = suffixNumber;
		}

		public override Group GetGroup()
		{
			return this;
		}

		/// <summary>
		/// Overload used through the base signature; it always passes forEV as false.
		/// </summary>
		public override bool GetVariable(string variable, out double val, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
		{
			return GetVariable(variable, out val, item, forEV: false, includeNonLineItemVariables);
		}

		public bool GetVariable(string variable, out double val, ISketchTransferItemDoc item, bool forEV, bool includeNonLineItemVariables)
		{
			val = 0.0;
			// These two names are rejected by their raw form, before UnformatVarName runs.
			if (variable.Equals("PC") || variable.Equals("PF"))
			{
				return false;
			}
			string dimVar = variable;
			UnformatVarName(ref dimVar);
			bool metric = GetIsMetric();
			// Code matching below is on the unformatted, upper-cased name. The dotted-name check
			// later uses the raw variable, and the final fallback uses dimVar without
			// upper-casing.
			string nameStr = dimVar.ToUpper();
			if (nameStr.Equals("F"))
			{
				val = GetVal(item, val, nameStr, includeNonLineItemVariables);
				return true;
			}
			if (nameStr.Equals("C"))
			{
				val = GetVal(item, val, nameStr, includeNonLineItemVariables);
				return true;
			}
			if (nameStr.Equals("IW") || nameStr.Equals("EW"))
			{
				// On an exterior level, EW is the sum of exterior surface areas, read as M2 or SF
				// depending on metric.
				if (nameStr.Equals("EW") && IsExteriorLevel)
				{
					val = 0.0;
					foreach (ExteriorSurface exteriorSurface in GetExteriorSurfaces())
					{
						double surfaceArea;
						if (metric)
						{
							exteriorSurface.GetVariable("M2", out surfaceArea, item, includeNonLineItemVariables);
						}
						else
						{
							exteriorSurface.GetVariable("SF", out surfaceArea, item, includeNonLineItemVariables);
						}
						val += surfaceArea;
					}
					return true;
				}
				foreach (WallBase wallBase in GetAllWallBases())
				{
					// Staircase, railing and sector walls never count toward IW or EW.
					if (wallBase.IsA(TypeID.StaircaseWall) || wallBase.IsA(TypeID.RailingWall) || wallBase.IsA(TypeID.SectorWall))
					{
						continue;
					}
					double wallValue = 0.0;
					if (nameStr.Equals("IW"))
					{
						// IW adds the wall's W value once for each side whose room is not a deck,
						// so a wall between two rooms contributes twice.
						if (!wallBase.IsA(TypeID.Wall))
						{
							continue;
						}
						Room room0 = wallBase.GetRoom(0);
						if (room0 != null && !room0.IsA(TypeID.Deck))
						{
							((Wall)(object)wallBase).GetVariable("W", room0.ID, out wallValue, includeNonLineItemVariables);
							val += wallValue;
						}
						Room room1 = wallBase.GetRoom(1);
						if (room1 != null && !room1.IsA(TypeID.Deck))
						{
							((Wall)(object)wallBase).GetVariable("W", room1.ID, out wallValue, includeNonLineItemVariables);
							val += wallValue;
						}
						continue;
					}
					Room side0Room = wallBase.GetRoom(0);
					Room side1Room = wallBase.GetRoom(1);
					bool hasExteriorSide = false;
					int exteriorSide = -1;
					SktID sktID = (SktID)0L;
					// The exterior side is the first side with no room or with a deck, and side 0
					// wins when both qualify. sktID carries the deck's ID, or 0 when the side has
					// no room.
					if (side0Room == null || side0Room.IsA(TypeID.Deck))
					{
						hasExteriorSide = true;
						exteriorSide = 0;
						sktID = ((side0Room != null) ? side0Room.ID : 0);
					}
					else if (side1Room == null || side1Room.IsA(TypeID.Deck))
					{
						hasExteriorSide = true;
						exteriorSide = 1;
						sktID = ((side1Room != null) ? side1Room.ID : 0);
					}
					if (!hasExteriorSide)
					{
						continue;
					}
					if (wallBase.IsA(TypeID.Wall))
					{
						// Documents converted before version 114 use the absolute area of the
						// exterior surface polygon divided by a unit constant. Newer ones use the
						// wall's W value, and fence walls are evaluated but left out of the sum.
						if (Document.ConvertedVersion < 114)
						{
							Polygon surfacePoly = wallBase.GetSurfacePoly(exteriorSide);
							val += Math.Abs(surfacePoly.Area()) / (metric ? 2.5E+07 : 2322576.0);
						}
						else
						{
							((Wall)(object)wallBase).GetVariable("W", sktID, out wallValue, includeNonLineItemVariables);
							if (!wallBase.IsA(TypeID.Fence))
							{
								val += wallValue;
							}
						}
					}
					else if (wallBase.IsA(TypeID.RoofWall))
					{
						wallBase.GetVariable("SF", out wallValue, item, includeNonLineItemVariables);
						val += wallValue;
					}
				}
				return true;
			}
			if (nameStr.Equals("WLF") || nameStr.Equals("WLM"))
			{
				foreach (Wall wall in GetWalls(true))
				{
					if (!wall.IsA(TypeID.RailingWall) && !wall.IsA(TypeID.SectorWall))
					{
						double wallLength = 0.0;
						if (nameStr.Equals("WLF"))
						{
							wall.GetVariable("LF", out wallLength, item, includeNonLineItemVariables);
						}
						else if (nameStr.Equals("WLM"))
						{
							wall.GetVariable("LM", out wallLength, item, includeNonLineItemVariables);
						}
						val += wallLength;
					}
				}
				return true;
			}
			if (nameStr.Equals("EWOSF") || nameStr.Equals("EWOSFD") || nameStr.Equals("EWOLF") || nameStr.Equals("EWOP"))
			{
				if (IsExteriorLevel)
				{
					using IEnumerator<ExteriorSurface> surfaceEnumerator = GetExteriorSurfaces().GetEnumerator();
					while (surfaceEnumerator.MoveNext())
					{
						ExteriorSurface current = surfaceEnumerator.Current;
						val += current.GetOpeningVars(nameStr, metric);
					}
				}
				else
				{
					foreach (Wall wall2 in GetWalls(false))
					{
						val += wall2.GetOpeningVars(nameStr, (SktID)0L, metric, false, true);
					}
					foreach (RoofWall roofWall in GetRoofWalls())
					{
						val += roofWall.GetOpeningVars(nameStr, metric);
					}
				}
				return true;
			}
			if (nameStr.Equals("W") || nameStr.Equals("WC"))
			{
				val = GetVal(item, val, nameStr, includeNonLineItemVariables);
				return true;
			}
			if (nameStr.Equals("EPW"))
			{
				// Older build numbers treat a side as exterior only when its room ID is invalid.
				// Newer ones also count a deck side as exterior.
				bool isOldBuild = BuildNumber < SketchBuildNumberEnum.BUILD_2018_FEB_XO;
				foreach (Wall candidateWall in this.ChildrenOfExactType<Wall>())
				{
					for (int j = 0; j < 2; j++)
					{
						bool sideIsExterior;
						if (isOldBuild)
						{
							sideIsExterior = !IDMethods.IsValid(candidateWall.GetRoomID(j));
						}
						else
						{
							Room sideRoom = candidateWall.GetRoom(j);
							sideIsExterior = (sideRoom == null || sideRoom.IsA(TypeID.Deck));
						}
						if (sideIsExterior)
						{
							// Arced sides add the straight P0–P1 distance of each surface polygon
							// instead of the arc length.
							if (candidateWall.IsArcedWall)
							{
								foreach (Polygon surfacePolygon in candidateWall.GetSurfacePolys(j))
								{
									GeomD geomD = (GeomD)surfacePolygon;
									PointD p = geomD.P0;
									PointD p2 = geomD.P1;
									double chordLength = p.Distance2D(p2) / (metric ? 5000.0 : 1524.0);
									val += chordLength;
								}
								continue;
							}
							// E.g. a non-metric side 3048 long adds 3048 / 1524 = 2.0.
							double sideLength = candidateWall.GetSurfaceLine(j).GetLength() / (metric ? 5000.0 : 1524.0);
							val += sideLength;
						}
					}
				}
				foreach (ExteriorSurface exteriorSurface2 in GetExteriorSurfaces())
				{
					double width = exteriorSurface2.GetWidth();
					val += width / (metric ? 5000.0 : 1524.0);
				}
				return true;
			}
			if (nameStr.Equals("TSF") || nameStr.Equals("TSM"))
			{
				SketchBuildNumberEnum buildNumber = BuildNumber;
				Polygons polygons = new Polygons();
				if (buildNumber < SketchBuildNumberEnum.BUILD_2019_NOV_XO)
				{
					GetTSFPolys(polygons);
				}
				else
				{
					GetTSFPolysV2(polygons);
				}
				Polygons polygons2 = new Polygons();
				for (int k = 0; k < polygons.Count; k++)
				{
					Polygon polygon = polygons[k];
					bool isHole = false;
					// A polygon that lies inside any other polygon in the set is treated as a
					// hole.
					for (int l = 0; l < polygons.Count; l++)
					{
						if (l != k && polygons[l].IsPolyInsidePoly(polygon))
						{
							isHole = true;
							break;
						}
					}
					// The oldest builds subtract each hole separately, so overlapping holes are
					// subtracted twice. Newer builds union the holes first. For example, an outer
					// area of 10 with two holes of 2 that overlap by 1 gives 6 with the old rule
					// and 7 with the new one.
					if (buildNumber < SketchBuildNumberEnum.BUILD_2016_SEP_SU23)
					{
						double polygonArea = polygon.AreaXY() / (metric ? 2.5E+07 : 2322576.0);
						if (isHole)
						{
							val -= polygonArea;
						}
						else
						{
							val += polygonArea;
						}
					}
					else if (isHole)
					{
						polygons2.Add(polygon);
					}
					else
					{
						double polygonArea = polygon.AreaXY() / (metric ? 2.5E+07 : 2322576.0);
						val += polygonArea;
					}
				}
				if (buildNumber >= SketchBuildNumberEnum.BUILD_2016_SEP_SU23 && polygons2.Count > 0)
				{
					Polygon.UnionPolysXY(ref polygons2);
					foreach (Polygon holePolygon in polygons2)
					{
						double holeArea = holePolygon.AreaXY() / (metric ? 2.5E+07 : 2322576.0);
						val -= holeArea;
					}
				}
				return true;
			}
			if (nameStr.Equals("RSQ") || nameStr.Equals("RSF") || nameStr.Equals("RSM"))
			{
				// Top-level roofs contribute SF or M2 based on the level's metric setting, not on
				// which of the three names was asked.
				foreach (StdRoof2 stdRoof in this.ChildrenOfType<StdRoof2>())
				{
					if (!stdRoof.IsSubGroup())
					{
						double roofArea;
						if (!GetIsMetric())
						{
							stdRoof.GetVariable("SF", out roofArea, item, includeNonLineItemVariables);
						}
						else
						{
							stdRoof.GetVariable("M2", out roofArea, item, includeNonLineItemVariables);
						}
						val += roofArea;
					}
				}
				if (nameStr.Equals("RSQ"))
				{
					// RSQ divides by 100 before the wireframe groups are added. Those groups are
					// asked for "SQ", so their values are not divided again; e.g. 2500 SF of roofs
					// plus a group SQ of 3 gives 28.
					val /= 100.0;
				}
				string unitName = "";
				if (nameStr.Equals("RSQ"))
				{
					unitName = "SQ";
				}
				else if (nameStr.Equals("RSF"))
				{
					unitName = "SF";
				}
				else if (nameStr.Equals("RSM"))
				{
					unitName = "M2";
				}
				IEnumerable<Group> enumerable;
				if (IsWireFaceGroupMode)
				{
					enumerable = GetAllWireFaceMainGroups();
				}
				else
				{
					IEnumerable<Group> collection = GetRoofWireFrameGroups();
					enumerable = collection;
				}
				foreach (Group roofGroup in enumerable)
				{
					double groupValue;
					roofGroup.GetVariable(unitName, out groupValue, null, includeNonLineItemVariables);
					val += groupValue;
				}
				return true;
			}
			if (nameStr.Equals("FLF") || nameStr.Equals("FLM"))
			{
				foreach (Wall footingWall in GetWalls(false))
				{
					// Only walls whose FootingConstruction is non-zero count, measured as the 3D
					// distance between the base-line end points divided by the unit constant.
					if (footingWall.FootingConstruction != 0)
					{
						PointD baseLineEndPoint = footingWall.GetBaseLineEndPoint(0);
						PointD baseLineEndPoint2 = footingWall.GetBaseLineEndPoint(1);
						double footingLength = baseLineEndPoint.Distance(baseLineEndPoint2);
						val += footingLength / (metric ? 5000.0 : 1524.0);
					}
				}
				return true;
			}
			if (nameStr.Equals("V"))
			{
				double totalVolume = 0.0;
				// Older builds include sub-group rooms in the volume total; newer builds skip
				// them.
				bool includeSubGroups = BuildNumber < SketchBuildNumberEnum.BUILD_2021_FEB;
				foreach (Room volumeRoom in GetRooms(true))
				{
					if (includeSubGroups || !volumeRoom.IsSubGroup())
					{
						double roomVolume;
						if (volumeRoom.GetVariable(nameStr, out roomVolume, item, includeNonLineItemVariables))
						{
							totalVolume += roomVolume;
						}
					}
				}
				val = totalVolume;
				return true;
			}
			// Roof edge codes end the search here; GetRoofVarTotal returns false only for names it
			// does not know.
			if (GetRoofVarTotal(nameStr, out val, forEV, metric))
			{
				return true;
			}
			// A dotted name is offered to each dimensioned object in turn, and the first one that
			// resolves it supplies the value.
			if (variable.IndexOf('.') >= 0)
			{
				Dimensioneds dimensioneds = new Dimensioneds();
				GetAllDimensioned(dimensioneds);
				foreach (Dimensioned dimensionedItem in dimensioneds)
				{
					if (dimensionedItem.GetVariable(variable, out val, item, includeNonLineItemVariables))
					{
						return true;
					}
				}
			}
			// Last fallback: sectors and shapes whose group is this level are checked for the
			// unformatted name.
			if (Dimensioned.CheckDimensionedVariable(GetAreas(ID), dimVar, out val, item, includeNonLineItemVariables))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Lazily yields sectors first and then shapes whose GetGroup() ID equals groupID, skipping
		/// null entries.
		/// </summary>
		public IEnumerable<Group> GetAreas(SktID groupID)
		{
			foreach (Group sector in GetSectors())
			{
				if (sector != null && sector.GetGroup().ID == groupID)
				{
					yield return sector;
				}
			}
			foreach (Group shape in GetShapes())
			{
				if (shape != null && shape.GetGroup().ID == groupID)
				{
					yield return shape;
				}
			}
		}

		private bool GetRoofVarTotal(string dimVar, out double val, bool forEV, bool isMetric)
		{
			IEnumerable<StdRoof2> enumerable = this.ChildrenOfType<StdRoof2>();
			// On newer builds, a roof flagged bad for this variable forces a total of 0 and a true
			// result, so wireframe groups are not added either.
			if (BuildNumber >= SketchBuildNumberEnum.BUILD_2020_AUG && AnyRoofsHaveBadVar(enumerable, dimVar))
			{
				val = 0.0;
				return true;
			}
			switch (dimVar)
			{
			case "VAL":
				// VAL and R switch between old and new calculations on the
				// UsbrimeRelRoofTransitionVars spec. The new forms ignore forEV.
				val = ((!IsOn(Spec.UsbrimeRelRoofTransitionVars)) ? StdRoof2.GetValleyVariableOld(enumerable, forEV, null) : StdRoof2.GetValleyVariableNew(enumerable, false, null));
				break;
			case "R":
				val = ((!IsOn(Spec.UsbrimeRelRoofTransitionVars)) ? StdRoof2.GetRidgeLengthOld(false, forEV, enumerable, null) : StdRoof2.GetRidgeLengthNew(false, false, enumerable, null));
				break;
			case "HIP":
				val = StdRoof2.GetRidgeLengthOld(true, forEV, enumerable, null);
				break;
			case "P":
				val = StdRoof2.GetEdgeLength(false, true, true, enumerable, null);
				break;
			case "EAVE":
				val = StdRoof2.GetEdgeLength(false, true, false, enumerable, null);
				break;
			case "RAKE":
				val = StdRoof2.GetEdgeLength(false, false, true, enumerable, null);
				break;
			case "FLASH":
				val = StdRoof2.GetEdgeLength(true, false, false, enumerable, null);
				break;
			case "STEPFLASH":
				val = StdRoof2.GetEdgeLength(false, true, false, false, enumerable, null);
				break;
			case "TRID":
				val = StdRoof2.GetRidgeLengthNew(false, true, enumerable, null);
				break;
			case "TVAL":
				val = StdRoof2.GetValleyVariableNew(enumerable, true, null);
				break;
			default:
				val = 0.0;
				return false;
			}
			// Only the StdRoof2 total is divided by the unit constant. Wireframe group values are
			// added afterwards as they come.
			val /= (isMetric ? 5000.0 : 1524.0);
			foreach (RoofWireFrameGroup roofWireFrameGroup in GetRoofWireFrameGroups())
			{
				roofWireFrameGroup.GetVariable(dimVar, out var groupValue, null, includeNonLineItemVariables: false);
				val += groupValue;
			}
			return true;
		}

		/// <summary>
		/// Only P, R, HIP and VAL have bad-value flags. The method returns true at the first roof
		/// flagged for the requested one.
		/// </summary>
		private bool AnyRoofsHaveBadVar(IEnumerable<StdRoof2> roofs, string dimVar)
		{
			if (dimVar != "P" && dimVar != "R" && dimVar != "HIP" && dimVar != "VAL")
			{
				return false;
			}
			foreach (StdRoof2 roof in roofs)
			{
				switch (dimVar)
				{
				case "P":
					if (roof.Bad3rdPartyPerim)
					{
						return true;
					}
					break;
				case "R":
					if (roof.Bad3rdPartyRidge)
					{
						return true;
					}
					break;
				case "HIP":
					if (roof.Bad3rdPartyHip)
					{
						return true;
					}
					break;
				case "VAL":
					if (roof.Bad3rdPartyVal)
					{
						return true;
					}
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds each non-sub-group room's value to the val passed in. Callers pass the 0 that
		/// GetVariable set, so the result is a plain sum.
		/// </summary>
		private double GetVal(ISketchTransferItemDoc item, double val, string nameStr, bool includeNonLineItemVariables)
		{
			foreach (Room room in GetRoomsNoSectors())
			{
				if (!room.IsSubGroup())
				{
					room.GetVariable(nameStr, out var val2, item, includeNonLineItemVariables);
					val += val2;
				}
			}
			return val;
		}
	}
}
