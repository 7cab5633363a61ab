/*
 * Extends Wall with ways to bring another wall's contents into this one, keep attached items in
 * step when the wall changes, and compute area quantities. The copy methods clone openings and
 * surface children with new IDs, move them under this wall, validate them and delete any clone
 * left invalid. Sectors and shapes are re-pointed through WallMergeInfo and put back if they no
 * longer intersect their new surface. Area work rotates polygons into the XY plane with a flop
 * transform, combines them with PolygonIntersect and sums the pieces; arced walls are matched
 * segment by segment against their center polygons, and opening contributions are subtracted at
 * the end.
 */
namespace Sketch.Busi;

using System;
using System.Collections;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sys;

public partial class Wall : WallBase
{
	/// <summary>
	/// Copies the other wall's openings under this wall. Nothing is copied when this wall is
	/// missing from top to bottom.
	/// </summary>
	public void CopyOpeningsFrom(Wall otherWall)
	{
		if (IsMissingTopToBottom())
		{
			return;
		}

		// Works on a list snapshot of the source wall's openings.
		List<WallOpening> openList = otherWall.GetWallOpenings().ToList();
		foreach (WallOpening fromOpening in openList)
		{
			WallOpening toOpening = fromOpening.CloneWithNewIDs<WallOpening>(null);
			toOpening.MoveUnder(this);
			bool doThick = false;
			// When both ends of the clone sit on vertices of its new owner, each end is re-snapped
			// to its own index (0 to 0, 1 to 1), and the source wall's thickness is taken over
			// afterwards.
			if (toOpening.IsEndAttachedToVertex(toOpening.GetOwner(), 0) && toOpening.IsEndAttachedToVertex(toOpening.GetOwner(), 1))
			{
				toOpening.MoveEndPoint(0, 0, false, false, false);
				toOpening.MoveEndPoint(1, 1, false, false, false);
				doThick = true;
			}
			else
			{
				// Otherwise the owner's raw surfaces are rebuilt before WallChanged, so the
				// opening is re-placed against current geometry.
				Dimensioned owner = toOpening.GetOwner();
				if (owner.IsA(TypeID.Wall))
				{
					((Wall)owner).InitRawSurfaces();
				}

				toOpening.WallChanged();
			}

			// An invalid clone is deleted and its pending thickness change is cancelled; the
			// thickness is set again for each opening that qualifies.
			if (!toOpening.IsValid)
			{
				DeleteByID(toOpening.ID);
				doThick = false;
			}

			if (doThick)
			{
				SetThickness(otherWall.Thickness, true);
			}
		}

		Dirty = true;
	}

	/// <summary>
	/// Pushes a floor height change by offset to overlapping openings, then to each surface's
	/// reference points and the heights of its shapes.
	/// </summary>
	public void UpdateObjectsWB(double offset)
	{
		List<WallOpening> woList = GetAllOverlappingWallOpenings().ToList();
		foreach (WallOpening wb in woList)
		{
			wb.FloorHeightChanged();
		}

		List<WallSurface> wallSurfaceList = GetWallSurfaces().ToList();
		foreach (WallSurface ws in wallSurfaceList)
		{
			ws.UpdateRefPtsWB(offset);
			ShapeVisitor.UpdateHeights(ws, offset);
		}
	}

	/// <summary>
	/// For each surface of the other wall, WallMergeInfo maps its room ID and side to a room ID and
	/// surface on this wall. Every Dimensioned child is cloned under that surface, and clones that
	/// fail validation are removed.
	/// </summary>
	public void CopyObjectsFrom(Wall otherWall)
	{
		List<WallSurface> wallSurfaceList = otherWall.GetWallSurfaces().ToList();
		foreach (WallSurface fromWS in wallSurfaceList)
		{
			int fromSide = fromWS.Side;

			SktID fromGroupID = otherWall.GetRoomID(fromSide);
			WallMergeInfo(otherWall, fromGroupID, fromSide, out var toGroupID, out var toWallSurfaceID);

			WallSurface toWS = GetSurface(toWallSurfaceID);
			foreach (Dimensioned dToCopy in fromWS.ChildrenOfType<Dimensioned>())
			{
				Dimensioned dCopy = dToCopy.CloneWithNewIDs<Dimensioned>(null);
				dCopy.MoveUnder(toWS);
				dCopy.ValidatePosition();
				if (!dCopy.IsValid)
				{
					toWS.DeleteByID(dCopy.ID);
				}
			}

			// Rail properties are copied only when the room ID is the same on both walls.
			if (fromGroupID == toGroupID)
			{
				toWS.RailProps.CopyFromKeepIDs(fromWS.RailProps);
			}
		}
	}

	public void CopyItemsFrom(Wall otherWall)
	{
		List<WallSurface> wallSurfaceList = otherWall.GetWallSurfaces().ToList();
		foreach (WallSurface fromWS in wallSurfaceList)
		{
			int fromSide = fromWS.Side;
			Room fromRoom = otherWall.GetRoom(fromSide);
		}
	}

	/// <summary>
	/// Refreshes objects attached to each surface, then moves the end of every level reference line
	/// tied to this wall so it stays on the wall's center line.
	/// </summary>
	public void UpdateRefPts()
	{
		List<WallSurface> wallSurfaceList = GetWallSurfaces().ToList();
		foreach (WallSurface ws in wallSurfaceList)
		{
			ws.UpdateAttachedObjects();
		}

		Level level = GetLevel();
		SktID changedWallID = ID;
		IEnumerable<RefLine> refLineList = level.GetRefLines();
		foreach (RefLine rl in refLineList)
		{
			// A reference line can be tied to this wall at either end, so both ends 0 and 1 are
			// checked.
			for (int wallEnd = 0; wallEnd <= 1; wallEnd++)
			{
				if (rl.GetWall(wallEnd) != changedWallID)
				{
					continue;
				}

				PointD endPtAttachedToWall;
				LineSeg ls = GetCenterLine();
				PointD wallVector = ls.GetVector();
				RefLineGeom line = (RefLineGeom)rl.GetLine();
				PointD lineVector = line.GetEdgeVector(0);
				lineVector = lineVector.Normalize();
				// For a line at a right angle to the wall, the end is snapped onto the center
				// line. It is kept only if the snap parameter lies within the segment, between 0
				// and 1.
				if (wallVector.IsRightAngleTo(lineVector))
				{
					endPtAttachedToWall = line.GetControlPoint(wallEnd);
					double t = ls.SnapPointXY(endPtAttachedToWall, out endPtAttachedToWall);
					if (t is >= 0 and <= 1)
					{
						line.SetControlPoint(wallEnd, endPtAttachedToWall);
						continue;
					}
				}

				// Otherwise the end goes back to its stored distance from the wall end it was
				// measured from. Example: length 10 and distance 3 from end 1 gives t = 1 - 0.3 =
				// 0.7. A distance of the full length or more places it at the midpoint, t = 0.5.
				double wallDist = rl.GetWallDist(wallEnd, out var wallDistEnd);
				double lenLS = ls.GetLengthXY();
				double newT = 0.5;
				if (wallDist < lenLS)
				{
					if (wallDistEnd == 1)
					{
						newT = 1 - (wallDist / lenLS);
					}
					else
					{
						newT = wallDist / lenLS;
					}
				}

				endPtAttachedToWall = ls.GetPointByT(newT);
				line.SetControlPoint(wallEnd, endPtAttachedToWall);
			}
		}
	}

	/// <summary>
	/// Re-points sectors and shapes held by the other wall onto this wall through WallMergeInfo. A
	/// new assignment is kept only if the item still intersects the surface when projected along
	/// the reversed normal of the first surface polygon.
	/// </summary>
	public void CopySectorsFrom(Wall otherWall)
	{
		IEnumerable<Sector> sectorChildren = GetLevel().GetSectors();
		foreach (Sector s in sectorChildren)
		{
			if (s.ContainWallID != otherWall.ID)
			{
				continue;
			}

			SktID oldGroupID = s.ContainGroupID;
			SktID oldWallID = s.ContainWallID;
			int oldSurfaceID = s.ContainWallSurface;
			WallMergeInfo(otherWall, oldGroupID, oldSurfaceID, out var newGroupID, out var newSurfaceID);
			s.ContainGroupID = newGroupID;
			s.ContainWallSurface = newSurfaceID;
			s.ContainWallID = ID;
			PointD projectionPlaneNormal = -s.GetWallSurfacePolys(this, false)[0].GetSurfaceNormal();
			bool verifySectorDoesIsect = s.DoesIntersect(projectionPlaneNormal, true);
			// The sector's previous group, wall and surface are restored when it does not
			// intersect.
			if (!verifySectorDoesIsect)
			{
				s.ContainGroupID = oldGroupID;
				s.ContainWallID = oldWallID;
				s.ContainWallSurface = oldSurfaceID;
			}
		}

		IEnumerable<Shape> shapeChildren = GetLevel().GetShapes();
		foreach (Shape sh in shapeChildren)
		{
			if (sh.ContainWallID != otherWall.ID)
			{
				continue;
			}

			SktID oldGroupID = sh.ContainGroupID;
			SktID oldWallID = sh.ContainWallID;
			int oldSurfaceID = sh.ContainWallSurface;
			WallMergeInfo(otherWall, oldGroupID, oldSurfaceID, out var newGroupID, out var newSurfaceID);
			// Shapes change only their group and SurfaceID here, not ContainWallID. A mapped
			// surface that does not exist leaves SurfaceID as None, and the check is skipped.
			sh.ContainGroupID = newGroupID;
			WallSurface ws = GetSurface(newSurfaceID);
			sh.SurfaceID = ws?.ID ?? SktID.None;
			if (sh.SurfaceID == SktID.None)
			{
				continue;
			}

			PointD projectionPlaneNormal = -sh.GetWallSurfacePolys(this, false)[0].GetSurfaceNormal();
			bool verifyShapeDoesIsect = sh.DoesIntersect(projectionPlaneNormal, true);
			// On failure the old surface is looked up again through the old wall ID; if either
			// lookup yields nothing, SurfaceID becomes None.
			if (!verifyShapeDoesIsect)
			{
				sh.ContainGroupID = oldGroupID;
				WallBase wb = this.GetByID<WallBase>(oldWallID);
				sh.SurfaceID = wb?.GetSurface(oldSurfaceID)?.ID ?? SktID.None;
			}
		}

		Dirty = true;
	}

	public void CleanupAttachedObjects()
	{
		List<WallSurface> wallSurfaceList = GetWallSurfaces().ToList();
		foreach (WallSurface ws in wallSurfaceList)
		{
			ws.CleanupAttachedObjects();
		}
	}

	/// <summary>
	/// Deletes objects attached to each surface, then, when the wall has a parent, each level
	/// sector held by this wall. Each sector is deleted on its own through the
	/// copy-groups-and-sectors algorithm.
	/// </summary>
	public void DeleteAttachedObjects()
	{
		List<WallSurface> wallSurfaceList = GetWallSurfaces().ToList();
		foreach (WallSurface ws in wallSurfaceList)
		{
			ws.DeleteAttachedObjects();
		}

		if (Parent == null)
		{
			return;
		}

		Level level = GetLevel();
		IEnumerable<Sector> secIE = level.GetSectors();
		foreach (Sector sec in secIE)
		{
			if (sec.ContainWallID != ID)
			{
				continue;
			}

			SktIDs sectorIDs = new SktIDs(Array.Empty<SktID>()) { sec.ID };
			AlgorithmFactory.NewCopyGroupsAndSectors(level).Delete(sectorIDs, false);
		}
	}

	public void DeleteOpenings()
	{
		DeleteChildrenByType(TypeID.WallOpening);
	}

	/// <summary>
	/// Clears ids and refills it with the opening IDs in the order WallOpeningInfos lists them,
	/// returning that same info list.
	/// </summary>
	public WallOpeningInfos GetSortedOpeningList(SktIDs ids)
	{
		WallOpeningInfos woInfos = new WallOpeningInfos(this);
		ids.Clear();
		for (int i = 0; i < woInfos.Count; i++)
		{
			WallOpeningInfo woFound = woInfos[i];
			ids.Add(woFound.id);
		}

		return woInfos;
	}

	/// <summary>
	/// Returns the interior baseline point at the given end for the room on the given side, or the
	/// origin when there is no room.
	/// </summary>
	public PointD GetRoomPolygonPoint(int side, int end)
	{
		Room room = this.GetByID<Room>(GetRoomID(side));
		if (room == null)
		{
			return PointD.Origin;
		}

		SktIDs wallIDs = new SktIDs(Array.Empty<SktID>());
		room.GetWallIDs(wallIDs);
		int myIndex = wallIDs.IndexOf(ID);

		// The neighbouring wall is the previous one in the room's circular wall list. If it does
		// not share this end's vertex, the next one is used instead.
		Wall prevWall = this.GetByID<Wall>(wallIDs.CircGetID(myIndex - 1));
		SktID myVertexID = GetVertexID(end);
		if (!prevWall.HasVertexID(myVertexID))
		{
			prevWall = this.GetByID<Wall>(wallIDs.CircGetID(myIndex + 1));
		}

		// The neighbour's end is 1 when its V1 is the shared vertex, otherwise 0.
		int prevWallEnd = prevWall.V1 == myVertexID ? 1 : 0;
		PointD ptRoom;
		// When this wall is present at the end but the neighbour is missing at its end, the room
		// corner is taken from the neighbour's baseline.
		if (!IsMissingAtEnd(end) && prevWall.IsMissingAtEnd(prevWallEnd))
		{
			ptRoom = prevWall.GetInteriorBaseLinePoint(prevWallEnd, room.ID);
		}
		else
		{
			ptRoom = GetInteriorBaseLinePoint(end, room.ID);
		}

		return ptRoom;
	}

	/// <summary>
	/// Refreshes the elevation transforms of a wall shown in elevation from its current geometry
	/// and viewed surface, as WrapDocument sets them when an elevation view is restored; a wall
	/// not shown in elevation is left as it is. Assumed, as no version holds it.
	/// </summary>
	public void UpdateElevationInfo()
	{
		if (!ViewedInElevation)
		{
			return;
		}
		Transform elevTrans = new Transform();
		Transform elevRevTrans = new Transform();
		GetElevationTransforms(elevTrans, elevRevTrans, ViewedSurface);
		ElevationTrans = elevTrans;
		ElevationRevTrans = elevRevTrans;
	}

	/// <summary>
	/// Replaces the top of the side's surface polygon with contour. The first two points of the
	/// surface polygon are kept as the base and contour is appended after them.
	/// </summary>
	public void SetCeilingContour(int side, GeomD contour)
	{
		UpdateElevationInfo();
		Transform elevXForm = new Transform();
		GetElevationTransforms(elevXForm, null, side);
		Polygon contourWpContour = GetSurfacePoly(side);
		// The first trial reverses side 0's polygon before trimming; the second trial does not.
		if (side == 0)
		{
			contourWpContour.Reverse();
		}

		for (int i = contourWpContour.Count - 1; i > 1; i--)
		{
			contourWpContour.RemovePoint(i);
		}

		contourWpContour.AddPoints(contour);
		Polygon elevContour = new Polygon(contourWpContour);
		elevContour.Transform(elevXForm);
		// A trial that self-intersects in the elevation view reverses contour itself, which also
		// changes the caller's object.
		bool isSelfIsecting = elevContour.SelfIntersect();
		if (isSelfIsecting)
		{
			contour.Reverse();
		}

		contourWpContour = GetSurfacePoly(side);
		for (int i = contourWpContour.Count - 1; i > 1; i--)
		{
			contourWpContour.RemovePoint(i);
		}

		contourWpContour.AddPoints(contour);
		elevContour = new Polygon(contourWpContour);
		elevContour.Transform(elevXForm);
		// If the rebuilt polygon still self-intersects, the surface is left unchanged.
		isSelfIsecting = elevContour.SelfIntersect();
		if (isSelfIsecting)
		{
			return;
		}

		GetSurface(side).SetSurfacePoly(contourWpContour);
	}

	/// <summary>
	/// Projects every point from index 2 onward onto the plane along Z, leaving the two base
	/// points, then writes the polygons back.
	/// </summary>
	public void SetCeilingContour(int side, PlaneEq eq)
	{
		Polygons floorPolys = GetSurfacePolys(side);
		foreach (Polygon poly in floorPolys)
		{
			for (int i = 2; i < poly.Count; i++)
			{
				PointD pt = poly[i];
				pt = pt.ProjectZToPlane(ref eq);
				poly[i] = pt;
			}
		}

		SetSurfacePolys(side, floorPolys);
	}

	/// <summary>
	/// Returns two rows of indices into polys0, polys1 and centerPolys: row 0 is the first and row
	/// 1 the last polygon of a run whose first points snap to the same spot on the arc. Each run
	/// starts from the polygon whose first point snaps to the arc midpoint; a set with no such
	/// polygon leaves -1 in both rows.
	/// </summary>
	private static int[][] GetMatchingIndices(in Arc a, Polygons polys0, Polygons polys1, Polygons centerPolys)
	{
		int[][] bad = new[] { new[] { -1, -1, -1 }, new[] { -1, -1, -1 } };
		PointD mid = a.GetCenterPointOnArc();
		Polygons[] polyList = { polys0, polys1, centerPolys };
		for (int i = 0; i < polyList.Length; i++)
		{
			Polygons polys = polyList[i];
			for (int j = 0; j < polys.Count; j++)
			{
				PointD snappedPt = polys[j].P0;
				a.SnapPoint(snappedPt, out var fixedPt);
				if (fixedPt.IsEqualByDistanceXY(mid))
				{
					bad[0][i] = j;
					bad[1][i] = j;
					break;
				}
			}
		}

		if (bad[0].ExistsSketch(bad1 => bad1 == -1))
		{
			return bad;
		}

		// check maching prevs
		while (bad[0].TrueForAllSketch(index => index > 0))
		{
			PointD[] pts = new PointD[3];
			for (int j = 0; j < polyList.Length; j++)
			{
				int prev = --bad[0][j];
				PointD pp = polyList[j][prev].P0;
				pts[j] = a.SnapPoint(pp);
			}

			if (!pts[0].IsEqualByDistanceXY(pts[1]) || !pts[0].IsEqualByDistanceXY(pts[2]))
			{
				for (int j = 0; j < polyList.Length; j++)
				{
					bad[0][j]++;
				}

				break;
			}
		}

		// check maching nexts
		while (bad[1][0] < polyList[0].Count - 1 && bad[1][1] < polyList[1].Count - 1 && bad[1][2] < polyList[2].Count - 1)
		{
			PointD[] pts = new PointD[3];
			for (int j = 0; j < polyList.Length; j++)
			{
				int next = ++bad[1][j];
				PointD pp = polyList[j][next].P0;
				pts[j] = a.SnapPoint(pp);
			}

			if (!pts[0].IsEqualByDistanceXY(pts[1]) || !pts[0].IsEqualByDistanceXY(pts[2]))
			{
				for (int j = 0; j < polyList.Length; j++)
				{
					bad[1][j]--;
				}

				break;
			}
		}

		return bad;
	}

	/// <summary>
	/// Works on flopped copies. Without an intersection, an empty polygon yields the other one, a
	/// polygon whose first point lies inside the other yields the outer one, and otherwise both are
	/// added. With an intersection, the intersection and both outside sets are added.
	/// </summary>
	private static void FlopAndIntersectPolys(Polygon p0, Polygon p1, Transform flop, Polygons resultPolys)
	{
		Polygon a = new Polygon(p0);
		Polygon b = new Polygon(p1);
		a.Transform(flop);
		b.Transform(flop);
		Polygons iSectPolys = new Polygons();
		Polygons outAPolys = new Polygons();
		Polygons outBPolys = new Polygons();
		PolygonIntersect pi = new PolygonIntersect();
		bool interstOcurred = pi.IntersectXY(a, b, iSectPolys, outAPolys, outBPolys);
		if (!interstOcurred)
		{
			if (a.Count == 0)
			{
				resultPolys.Add(b);
			}
			else if (b.Count == 0)
			{
				resultPolys.Add(a);
			}
			else
			{
				PointD testPtA = a.P0;
				PointD testPtB = b.P0;
				if (b.IsPtInside(testPtA))
				{
					resultPolys.Add(b);
				}
				else if (a.IsPtInside(testPtB))
				{
					resultPolys.Add(a);
				}
				else
				{
					resultPolys.Add(a);
					resultPolys.Add(b);
				}
			}
		}
		else
		{
			resultPolys.AddRange(iSectPolys);
			resultPolys.AddRange(outAPolys);
			resultPolys.AddRange(outBPolys);
		}
	}

	/// <summary>
	/// Computes flop from the polygon's own normal and bounding cube and applies it to the polygon
	/// in place; unflop is returned but not applied.
	/// </summary>
	private static void FlopPoly(Polygon poly, out Transform flop, out Transform unflop)
	{
		flop = default;
		unflop = default;
		PointD planeNormal = poly.GetSurfaceNormal();
		BoundingCube bc = poly.GetBoundingCube();
		Sketch.Sys.Transform.DeprecatedGetXYTransforms(planeNormal, ref bc, out flop, out unflop);
		poly.Transform(flop);
	}

	/// <summary>
	/// Raises the clip polygon's points from index 2 to the center polygon's base Z plus
	/// clipHeight. It then flops the clip and the one or two intersect polygons into its plane and
	/// keeps only the pieces returned in the clip's outside output.
	/// </summary>
	private void FlopIntersectAndClipPolys(Polygons intersectPolys, Polygon clipP, double clipHeight, Polygons resultPolys)
	{
		Polygon clipLocalP = new Polygon(clipP);
		PointD rectPoint = CenterPoly.P0;
		for (int i = 2; i < clipP.Count; i++)
		{
			clipLocalP.SetZOnPoint(i, rectPoint.Z + clipHeight);
		}

		FlopPoly(clipLocalP, out var flop, out var unflop);
		Polygons isectPolys = new Polygons();
		if (intersectPolys.Count > 1)
		{
			FlopAndIntersectPolys(intersectPolys[0], intersectPolys[1], flop, isectPolys);
		}
		else
		{
			Polygon tmp = new Polygon(intersectPolys[0]);
			tmp.Transform(flop);
			isectPolys.Add(tmp);
		}

		Polygons wsInPolys = new Polygons();
		Polygons wsOutPolys = new Polygons();
		Polygons wsShearPolys = new Polygons();
		PolygonIntersect pi = new PolygonIntersect();
		bool _ = pi.IntersectXY(clipLocalP, isectPolys, wsInPolys, wsOutPolys, wsShearPolys);
		resultPolys.AddRange(wsOutPolys);
	}

	/// <summary>
	/// Gives 0 for a straight wall or when either surface has no arced polygons.
	/// </summary>
	private double CalcArcAreaBothSurfs()
	{
		if (!IsArcedWall)
		{
			return 0;
		}

		Polygons centerPolys = GetArcCenterPolys();
		Polygons polys0 = GetSurface(0).GetArcedSurfacePolys();
		Polygons polys1 = GetSurface(1).GetArcedSurfacePolys();
		int polys0Count = polys0.Count;
		int polys1Count = polys1.Count;
		if (polys0Count == 0 || polys1Count == 0)
		{
			return 0;
		}

		double maxHeight = GetMaxSurfaceHeight();
		double areaRv = 0;
		Polygons bigPolys = new Polygons();
		Arc arcInfo = GetArcInfo();
		int[][] matchingIndices = GetMatchingIndices(arcInfo, polys0, polys1, centerPolys);
		// With no matched run, the sum of Area over the surface with more polygons is returned,
		// using side 1 on a tie.
		if (matchingIndices[0].ExistsSketch(bad => bad == -1) || matchingIndices[1].ExistsSketch(bad => bad == -1))
		{
			Polygons largestPolySet = polys0Count > polys1Count ? polys0 : polys1;
			foreach (Polygon p in largestPolySet)
			{
				areaRv += p.Area();
			}

			return areaRv;
		}
		// All three sets must cover the same number of polygons in the matched run; otherwise the
		// result is 0.
		if (matchingIndices[1][0] - matchingIndices[0][0] != matchingIndices[1][1] - matchingIndices[0][1]
			|| matchingIndices[1][0] - matchingIndices[0][0] != matchingIndices[1][2] - matchingIndices[0][2])
		{
			return 0;
		}

		int bigI = Math.Max(matchingIndices[0][0], matchingIndices[0][1]);
		int smallI = Math.Min(matchingIndices[0][0], matchingIndices[0][1]);
		// Leading polygons before the run exist only in the set that starts later. Example: start
		// indices 2, 1, 1 give bigBegin 1 and centerBegin 0, so polys0[1] is clipped against
		// centerPolys[0].
		if (bigI != smallI)
		{
			int bigBegin = Math.Max(bigI - matchingIndices[0][2], 0);
			int centerBegin = Math.Max(matchingIndices[0][2] - bigI, 0);
			Polygons bigPolysList = bigI == matchingIndices[0][0] ? polys0 : polys1;
			for (int bigIter = bigBegin, cntrIter = centerBegin; bigIter < bigI; bigIter++, cntrIter++)
			{
				Polygons parms = new Polygons { bigPolysList[bigIter] };
				FlopIntersectAndClipPolys(parms, centerPolys[cntrIter], maxHeight, bigPolys);
			}
		}

		// Each matched step pairs both surfaces with the center polygon at the same offset.
		// numIter + 1 steps cover both ends of the run.
		int numIter = matchingIndices[1][0] - matchingIndices[0][0];
		for (int polys0BeginLoop = matchingIndices[0][0],
			     polys1BeginLoop = matchingIndices[0][1],
			     cpBegin = matchingIndices[0][2],
			     i = 0; i <= numIter; i++)
		{
			Polygons parms = new Polygons { polys0[polys0BeginLoop], polys1[polys1BeginLoop] };
			FlopIntersectAndClipPolys(parms, centerPolys[cpBegin], maxHeight, bigPolys);
			polys0BeginLoop++;
			polys1BeginLoop++;
			cpBegin++;
		}

		// Trailing polygons after the run are clipped from the set with more left over, limited by
		// how many center polygons remain after the run.
		bigI = Math.Max(polys0.Count - 1 - matchingIndices[1][0], polys1.Count - 1 - matchingIndices[1][1]);
		smallI = Math.Min(polys0.Count - 1 - matchingIndices[1][0], polys1.Count - 1 - matchingIndices[1][1]);
		if (bigI != smallI)
		{
			int bigI2 = bigI == polys0.Count - 1 - matchingIndices[1][0] ? matchingIndices[1][0] : matchingIndices[1][1];
			int centerBegin = matchingIndices[1][2];
			Polygons bigPolysList = bigI == polys0.Count - 1 - matchingIndices[1][0] ? polys0 : polys1;
			int loopPasses = Math.Min(bigI, centerPolys.Count - 1 - matchingIndices[1][2]);
			for (int cntrIter = 1; cntrIter <= loopPasses; cntrIter++)
			{
				Polygons parms = new Polygons { bigPolysList[cntrIter + bigI2] };
				FlopIntersectAndClipPolys(parms, centerPolys[cntrIter + centerBegin], maxHeight, bigPolys);
			}
		}

		foreach (Polygon bigPoly in bigPolys)
		{
			areaRv += bigPoly.AreaXY();
		}

		return areaRv;
	}

	/// <summary>
	/// Side -1 selects both surfaces together; any other side sums Area over that surface's arced
	/// polygons.
	/// </summary>
	public double CalculateArcAreaQty(int side)
	{
		double areaRv = 0;
		if (side == -1)
		{
			return CalcArcAreaBothSurfs();
		}

		Polygons polys = GetSurface(side).GetArcedSurfacePolys();
		foreach (Polygon polyToArea in polys)
		{
			areaRv += polyToArea.Area();
		}

		return areaRv;
	}

	public double CalculateAreaQty()
	{
		return CalculateAreaQty(-1); //calcs all surfaces
	}

	/// <summary>
	/// A wall missing from top to bottom that also reports IsMissing gives 0. Straight walls ignore
	/// side and always combine both surfaces.
	/// </summary>
	public double CalculateAreaQty(int side)
	{
		if (IsMissingTopToBottom() && IsMissing())
		{
			return 0;
		}

		double rv = IsArcedWall ? CalculateArcAreaQty(side) : CalculateAreaNonArcQty();
		// The opening properties passed depend on BuildNumber, with a shorter string below 400.
		// The result is clamped so subtracting openings never goes below 0.
		string openingProps = (int)BuildNumber < 400 ? "W" : "WOSFD";
		rv -= GetWallOpeningContributions(openingProps, true, false, 0);
		if (rv < 0)
		{
			rv = 0;
		}

		return rv;
	}

	private double CalculateAreaNonArcQty()
	{
		Polygon p0 = GetSurfacePoly(0);
		Polygon p1 = GetSurfacePoly(1);
		return CalcArea2Poly(p0, p1);
	}

	/// <summary>
	/// Combines both surface polygons in the plane of p0. It then measures the part of a rectangle,
	/// built from CenterPoly, that the combined polygons report as outside.
	/// </summary>
	private double CalcArea2Poly(Polygon p0, Polygon p1)
	{
		Transform flop = default;
		Transform unflop = default;
		double areaRv = 0;
		Polygon testP0 = new Polygon(p0);
		Polygon testP1 = new Polygon(p1);
		PointD planeNormal = testP0.GetSurfaceNormal();
		BoundingCube bc = testP0.GetBoundingCube();
		Sketch.Sys.Transform.DeprecatedGetXYTransforms(planeNormal, ref bc, out flop, out unflop);
		testP0.Transform(flop);
		testP1.Transform(flop);
		Polygons iPolys = new Polygons();
		Polygons outPolysA = new Polygons();
		Polygons outPolysB = new Polygons();
		PolygonIntersect polygonIntersect = new PolygonIntersect();
		Polygons allCutPolys = new Polygons();
		bool interstOcurred = polygonIntersect.IntersectXY(testP0, testP1, iPolys, outPolysA, outPolysB);
		if (!interstOcurred)
		{
			if (testP0.Count == 0)
			{
				allCutPolys.Add(testP1);
			}
			else if (testP1.Count == 0)
			{
				allCutPolys.Add(testP0);
			}
			else
			{
				PointD testPtA = testP0.P0;
				PointD testPtB = testP1.P0;
				if (testP1.IsPtInside(testPtA))
				{
					allCutPolys.Add(testP1);
				}
				else if (testP0.IsPtInside(testPtB))
				{
					allCutPolys.Add(testP0);
				}
				else
				{
					allCutPolys.Add(testP0);
					allCutPolys.Add(testP1);
				}
			}
		}
		else
		{
			allCutPolys.AddRange(iPolys);
			allCutPolys.AddRange(outPolysA);
			allCutPolys.AddRange(outPolysB);
		}

		double maxHeight = GetMaxSurfaceHeight();
		Polygon polyToArea = new Polygon(CenterPoly);
		PointD rectPoint = polyToArea.P0;
		Room room0 = GetRoom(0);
		Room room1 = GetRoom(1);
		// The base uses the lower floor level offset of the two rooms, or the only room's.
		// Example: offsets 0.5 and 0.2 give 0.2.
		double offset = 0;
		if (room0 != null)
		{
			offset = room0.FloorLevelOffset;
		}

		if (room1 != null)
		{
			double roomFLO = room1.FloorLevelOffset;
			if (room0 == null || roomFLO < offset)
			{
				offset = roomFLO;
			}
		}

		// Points 0 and 1 form the base; every later point is raised by the maximum surface height.
		for (int j = 0; j < polyToArea.Count; j++)
		{
			double height;
			if (j < 2)
			{
				height = rectPoint.Z + offset;
			}
			else
			{
				height = rectPoint.Z + offset + maxHeight;
			}

			polyToArea.SetZOnPoint(j, height);
		}

		// When both rooms have flat ceilings, the full rectangle's area is returned without
		// intersecting.
		if (room0 != null &&
		    room1 != null &&
		    (room0.CeilingType == CeilingTypeID.FLAT_CEILING &&
		     room1.CeilingType == CeilingTypeID.FLAT_CEILING))
		{
			return polyToArea.Area();
		}

		polyToArea.Transform(flop);
		Polygons iPolys2 = new Polygons();
		Polygons outPolysA2 = new Polygons();
		Polygons outPolysB2 = new Polygons();
		polygonIntersect.IntersectXY(polyToArea, allCutPolys, iPolys2, outPolysA2, outPolysB2, null, null, true);
		foreach (Polygon poly in outPolysA2)
		{
			areaRv += poly.AreaXY();
		}

		return areaRv;
	}
}
