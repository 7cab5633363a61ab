/*
 * Builds the floor outline of one or more rooms on a level by walking the boundary walls around
 * them, cutting out sectors flagged as flooring holes, and widening the outline where wall
 * openings reach the bottom of a wall. GetInteriorPolys drives the work: for each boundary wall
 * not yet visited it calls GetFloorPoly to trace a loop of wall surface points, SubtractHoles to
 * cut the holes, and GetPolyWithWallOpeningsAdded, which passes each wall's openings to
 * InsertWallOpenings and UnionFloorAndOpening. The usedWallIds list is filled while tracing and
 * then read as the wall set for openings, so tracing must come first. The object also holds a room
 * ID, an angle and a second polygon for the roll.
 */
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Utils;

namespace Sketch.Busi
{
    using Sketch.Interface.Extras;
    using Sketch.Sys;
    using System;
    using System.Collections.Generic;

    /** AreaPolygon contains a polygon from room floorings,covering cuts*/
    public class AreaPolygon
    {
        /** @type  {Polygon}*/
        public Polygon _polyInRoom;
        /** @type {SktID} */
        public SktID _roomID;
        /** @type  {Polygon}*/
        public Polygon _polyOnRoll;
        /** @type {double} */
        public double _angle;
        public double _cachedPolyOnRollArea;

        /// <summary>
        /// Starts with room ID 0, angle 0 and two empty polygons. The setters below call Set on
        /// these instances and never assign new ones, so objects returned by PolyInRoom and
        /// PolyOnRoll stay the same instances.
        /// </summary>
        public AreaPolygon()
        {
            _roomID = 0;
            _angle = 0.0;
            _polyInRoom = new Polygon();
            _polyOnRoll = new Polygon();
        }

        public double Angle()
        {
            return _angle;
        }

        public void SetAngle(double angle)
        {
            _angle = angle;
        }

        /** copy from other to this polygon
         * @param {AreaPolygon}  other */
        public void CopyFrom(AreaPolygon other)
        {
            _roomID = other._roomID;
            // Both polygons are filled through Set, so the fields are not reassigned to the other
            // object's polygon instances.
            _polyInRoom.Set(other._polyInRoom);
            _polyOnRoll.Set(other._polyOnRoll);
            _angle = other._angle;
        }

        public SktID RoomID()
		{
            return _roomID;
		}
        
        public void SetRoomID(SktID id)
        {
            _roomID = id;
        }

        /** @return {Polygon}*/
        public Polygon PolyOnRoll()
        {
            return _polyOnRoll;
        }

        /** @return {Polygon}*/
        public Polygon PolyInRoom()
        {
            return _polyInRoom;
        }

        /** set the on roll polygon
         * @param {Polygon}  copyFrom - the input polygon */
        public void SetOnRollPoly(Polygon copyFrom)
        {
            _polyOnRoll.Clear();
            _polyOnRoll.Set(copyFrom);
        }

        /** set the in room polygon
         * @param {Polygon}  copyFrom - the input polygon */
        public void SetInRoomPoly(Polygon copyFrom)
        {
            _polyInRoom.Clear();
            _polyInRoom.Set(copyFrom);
        }

        /** set the in room polygon from the input room
         * @param {Room}  pRoom - the room object */
        public void SetInRoomPolyFromRoom(Room pRoom)
        {
            /** @type {Polygons}*/
            var wOpenPolys = new Polygons();
            /** @type {Polygons}*/
            var woOpenPolys = new Polygons();
            /** @type {SktIDs}*/
            var roomIds = new SktIDs();
            // Runs the multi-room trace with a one-element room list, so only this room's walls,
            // holes and openings shape the outline.
            var pLev = pRoom.GetLevel();
            this._roomID = pRoom.ID;
            roomIds.Add(this._roomID);

            // Requires at least one boundary loop, because the first with-openings outline is read
            // on the next line.
            GetInteriorPolys(pLev, roomIds, wOpenPolys, woOpenPolys);
            this._polyInRoom.Set(wOpenPolys[0]);
            // Applies the same fixed tail tolerance that GetInteriorPolys uses on each
            // with-openings outline.
            _polyInRoom.TrimTails(16129.0, true);
        }

        /** From Office/AreaPolygon.cpp:SubtractHolesFromPolygon
        @param {Level} pLev
        @param {SktIDs} roomIDs
        @param {Polygon} tempPoly
        return {void}
        */
        public void SubtractHoles(Level pLev, SktIDs roomIDs, Polygon tempPoly)
        {
            /** @type {Sector} */
            Sector pSector = null;
            /** @type {Polygon} */
            Polygon holePoly = null;
            /** @type {Polygons} */
            Polygons polyInXSecFirst = null;
            /** @type {Polygons} */
            Polygons polyInXSecSecond = null;
            // Every sector flagged as a flooring hole, in every listed room, is cut in turn. Each
            // cut uses the outline left by the previous one, so with two holes the second is
            // intersected against the outline already reduced by the first.
            for (var j = 0; j < roomIDs.Count; j++)
            {
                var roomId = roomIDs[j];
                var rm = pLev.GetByID<Room>(roomId);
                // Copied into a list so the sectors can be read by index.
                var sectors = rm.GetSectors().ToList();
                for (var k = 0; k < sectors.Count; k++)
                {
                    pSector = sectors[k];
                    if (pSector.FlooringHole)
                    {
                        holePoly = pSector.InteriorPolygon;
                        holePoly.InflateCarpetPolyUniformXY(3.0);
                        // Fresh containers for each hole keep polylines from an earlier hole out
                        // of the single-result check below.
                        polyInXSecFirst = new Polygons();
                        polyInXSecSecond = new Polygons();
                        var polysResultBoolean = new Polygons();

                        /* tempPoly:         The source polygon (starting room polygon)
                        * holePoly:          The second polygon that is being used in the
                        *                    intersect operation.
                        * polyResultBoolean: Empty polygon that is filled with the polygon
                        *                    from the intersect operation.
                        * polyInXSecFirst:   Empty polyline slot used to store the polylines
                        *                    of the first input polygon.
                        * polyInXSecSecond:  Empty polyline slot used to store the polylines
                        *                    of the second polygon that is being used in
                        *                    the intersect operation*/
                        tempPoly.IntersectXY(holePoly, polyInXSecFirst,
                          polysResultBoolean, polyInXSecSecond);

                        // Set tempPoly to be START_ROOM_POLYGON - HOLE_POLYGON.
                        if (polyInXSecFirst.Count == 1)
                        {
                            // When the intersection yields any count other than one, tempPoly
                            // keeps its previous outline.
                            tempPoly.Set(polyInXSecFirst[0]);
                        }
                    }// endif (pSector->m_lFlooringHole == SF_TRUE)
                } // for all sectors
            } // for all room ids
        }

        /** @param {Level}  pLev the level object
         *   @param {SktIDs}  roomIDs the room IDs object
         *   @param {Polygons}  wOpenings - output polylines
         *   @param {Polygons}  wOpenings - output polylines to the opening
        * @return {boolean} */
        public bool GetInteriorPolys( Level pLev, SktIDs roomIDs, Polygons wOpenings, Polygons woOpenings)
        {
            /** @type {SktIDs} */
            var usedWallIds = new SktIDs();
            /** @type {SktIDs} */
            var allwallIds = new SktIDs();
            var wallIds = new SktIDs();
            var localRoomIds = roomIDs;
            // First pass: gathers each room's wall IDs into one list without duplicates. IDs that
            // don't resolve to a Wall, and free-standing walls, are left out, so a wall shared by
            // two listed rooms appears once.
            for (var i = 0; i < localRoomIds.Count; i++)
            {
                var roomId = localRoomIds[i];
                // walls
                var rm = pLev.GetByID<Room>(roomId);
                rm.GetWallIDs(wallIds);
                for (var x = 0; x < wallIds.Count; x++)
                {
                    var wallId = wallIds[x];
                    var wall = pLev.GetByID<Wall>(wallId);

                    if (wall != null && !wall.IsFreeStanding())
                    {
                        allwallIds.AppendUnique(wallId);
                    }
                }
            }

            // Second pass: each gathered wall not already used by an earlier trace starts a new
            // loop, giving one pair of outlines per closed boundary.
            for (var j = 0; j < allwallIds.Count; j++)
            {
                var wallId = allwallIds[j];
                var wall = pLev.GetByID<Wall>(wallId);

                // A wall with both sides in the listed rooms lies inside the combined area, such
                // as the partition between two rooms cut together, so it never starts a loop.
                if (localRoomIds.Contains(wall.Room0) &&
                    localRoomIds.Contains(wall.Room1))
                {
                    continue;
                }
                // Walls visited by an earlier GetFloorPoly call already belong to a traced loop.
                if (usedWallIds.Contains(wall.ID))
                {
                    continue;
                }
                
                /** @type {Polygon} */
                var wOpeningPoly = new Polygon();
                /** @type {Polygon} */
                var woOpeningPoly = new Polygon();
                // Both outlines are added before they are filled, which keeps the two output lists
                // index-aligned. On a false return the current pair stays in the lists, partly
                // filled.
                wOpenings.Add(wOpeningPoly);
                woOpenings.Add(woOpeningPoly);

                // Appends the traced loop to woOpeningPoly and adds every wall it walks to
                // usedWallIds.
                if (!GetFloorPoly(wall, localRoomIds, woOpeningPoly, usedWallIds, pLev, allwallIds))
                {
                    return (false);
                }
                // A traced loop can cross itself. It is repaired in place with the fixed parameter
                // 10 before holes are cut.
                if (woOpeningPoly.SelfIntersect())
                {
                    woOpeningPoly.FixSelfIntersectFlatPoly(10);
                }
                // Snapshot of the loop before holes are cut, passed to the openings step as its
                // reference polygon.
                var nowHolesPoly = new Polygon(woOpeningPoly);
                // Holes are cut from woOpeningPoly itself, so the without-openings outline also
                // lacks the hole areas, and the with-openings outline starts from that result.
                SubtractHoles(pLev, localRoomIds, woOpeningPoly);
                wOpeningPoly.Set(woOpeningPoly);
                wOpeningPoly.TrimTails(16129.0, true);

                // usedWallIds is passed as the wall list, so openings are considered on every wall
                // traced so far, including walls of loops traced earlier.
                if (!GetPolyWithWallOpeningsAdded(pLev, localRoomIds, usedWallIds,
                    nowHolesPoly, wOpeningPoly))
                {
                    return (false);
                }
                
                // Both outlines are reversed where needed so each ends up counter-clockwise in XY.
                if (!wOpeningPoly.IsCCWXY())
                {
                    wOpeningPoly.Reverse();
                }

                if (!woOpeningPoly.IsCCWXY())
                {
                    woOpeningPoly.Reverse();
                }
            }

            return (true);
        }

        /** @param {Level}  level - level object 
      @param {SktIDs} roomIDs - room Ids  
      @param {SktIDs} wallIDs - wall Ids 
      @param {Polygon} refPolyBeforeHolesRemoved - a refPolyBeforeHolesRemoved
      @param {Polygon} pwOpeningPoly - The output polygon
      @return {boolean}*/
        private bool GetPolyWithWallOpeningsAdded(Level level,
            SktIDs roomIDs,
            SktIDs wallIDs,
            Polygon refPolyBeforeHolesRemoved,
            Polygon pwOpeningPoly)
        {
            // roomIDs is not part of this guard. The method returns true whenever the guard
            // passes.
            if (level == null || wallIDs == null ||
                refPolyBeforeHolesRemoved == null || pwOpeningPoly == null)
            {
                return false;
            }

            /** @type {WallBase} */
            WallBase wall = null;
            // Walls that don't resolve are skipped, and so are arced walls; InsertWallOpenings
            // handles straight walls only.
            for (var j = 0; j < wallIDs.Count; j++)
            {
                var wallId = wallIDs[j];
                wall = level.GetByID<WallBase>(wallId);
                if (wall == null)
                {
                    continue;
                }
                if (wall.IsArcedWall)
                {
                    continue;
                }

                // Only walls with at least one overlapping opening change the polygon.
                var overlappers = wall.GetAllOverlappingWallOpenings();
                if (overlappers.Any())
                {
                    InsertWallOpenings(wall, roomIDs, overlappers, refPolyBeforeHolesRemoved, pwOpeningPoly);
                }
            }

            return true;

        }


        /** @param {Wall}  pWall - the input wall object
        * @param {SktIDs} roomIDs - the room ids object
        * @param {Polygon}  pwoOpeningPoly - The output polygon
        * @param {SktIDs} usedWallIDs - used to identify the  room IDs
        * @param {Level}  pLev  - level where the wall is defined
        * @param {SktIDs} allWallIDs - all wall Ids 
        * @return {boolean}*/
        private bool GetFloorPoly(Wall pWall,
            SktIDs roomIDs,
            Polygon pwoOpeningPoly,
            SktIDs usedWallIDs,
            Level pLev,
            SktIDs allWallIDs)

        {
            if (pWall == null || pwoOpeningPoly == null ||
                roomIDs == null ||
                usedWallIDs == null || pLev == null ||
                allWallIDs == null)
            {
                return false;
            }
            /** @type {Polygon} */
            Polygon surfPoly = null;
            // Picks the side facing the listed rooms: Room0 if it is listed, otherwise Room1. The
            // caller has already excluded walls with both sides listed.
            var roomId = pWall.Room0;
            if (!roomIDs.Contains(roomId))
            {
                roomId = pWall.Room1;
            }

            // The walk starts at vertex 0 of the first wall. Each pass adds the current wall's
            // surface edge, moves to that wall's far vertex, and steps to the adjacent wall there.
            var currVertex = pWall.GetVertex(0);

            do
            {
                surfPoly = new Polygon();
                var side = pWall.GetSide(roomId);
                // The loop stops as soon as it reaches any wall in usedWallIDs. That list also
                // holds walls from earlier loops, not only the starting wall.
                usedWallIDs.Add(pWall.ID);
                // Direction in which the wall leaves currVertex. Below it orients the surface edge
                // of a straight wall.
                var vectorOfWallOut = pWall.GetNonNormVectorFromEnd(currVertex.ID);
                vectorOfWallOut = vectorOfWallOut.NormalizeXY();

                if (pWall.IsArcedWall)
                {
                    var surfPolys = pWall.GetSurfacePolys(side);
                    var lastPoly = new Polygon();
                    var firstPoly = new Polygon();
                    var isArcReversed = false;
                    // With several arc segments, finds which of the four ends of the first and
                    // last segments is nearest the current vertex. If it is an end of the last
                    // segment, the list is reversed so points start at the current vertex. The
                    // flag stays set once a later end beats every earlier one, so it ends up true
                    // exactly when the last segment is closer than the first.
                    if (surfPolys.Count > 1)
                    {
                        /** @type {Polygon}*/
                        firstPoly.Set(surfPolys[0]);
                        lastPoly.Set(surfPolys[surfPolys.Count - 1]);
                        /** @type {PointD[]}*/
                        var pts = new List<PointD>(4) { firstPoly.P0, firstPoly.P1, lastPoly.P0, lastPoly.P1 };
                        var currPt = currVertex.Point;
                        var nearest = double.MaxValue;
                        for (var q = 0; q < 4; q++)
                        {
                            if (pts[q].Distance(currPt) < nearest)
                            {
                                nearest = pts[q].Distance(currPt);
                                if (q > 1)
                                {
                                    isArcReversed = true;
                                }
                            }
                        }
                        if (isArcReversed)
                        {
                            surfPolys.Reverse();
                        }

                    }
                    /** @type {Polygon}*/
                    for (var i = 0; i < surfPolys.Count; i++)
                    {
                        surfPoly.Set(surfPolys[i]);
                        var pt0 = surfPoly.P0;
                        var pt1 = surfPoly.P1;

                        // When reversed, each segment's ends are also swapped, so the whole arc
                        // runs backwards from the current vertex.
                        if (!isArcReversed)
                        {
                            pwoOpeningPoly.AddPoint(pt0);
                            pwoOpeningPoly.AddPoint(pt1);
                        }
                        else
                        {
                            pwoOpeningPoly.AddPoint(pt1);
                            pwoOpeningPoly.AddPoint(pt0);

                        }
                    }
                }
                else
                {
                    surfPoly = pWall.GetSurfacePoly(side);
                    var pt0 = surfPoly.P0;
                    var pt1 = surfPoly.P1;
                    // A straight wall's surface edge is added in the direction the wall leaves
                    // currVertex. For example, leaving toward +X with P0=(10,0) and P1=(0,0), the
                    // edge vector is -X, which does not match, so P1 is added before P0.
                    var surfPtvector = PointD.NormalizedVectorXY(pt0, pt1);

                    if (vectorOfWallOut.IsEqualByDistanceXY(surfPtvector))
                    {
                        pwoOpeningPoly.AddPoint(pt0);
                        pwoOpeningPoly.AddPoint(pt1);
                    }
                    else
                    {
                        pwoOpeningPoly.AddPoint(pt1);
                        pwoOpeningPoly.AddPoint(pt0);

                    }
                }

                // Moves to the vertex of this wall that the walk did not arrive from.
                if (currVertex.ID == pWall.GetVertexID(0))
                {
                    currVertex = pWall.GetVertex(1);
                }
                else
                {
                    currVertex = pWall.GetVertex(0);
                }

                var firstWallId = pWall.ID;
                // Searches allWallIDs for the next wall at that vertex. If the result has both or
                // neither side in the listed rooms, it is not a boundary wall, and the search is
                // repeated with the flag set to true.
                currVertex.GetAdjacentWallID(firstWallId, out var adjWallId, out var adjVertexId, false, allWallIDs);
                // currVertex is replaced only by a valid adjacent vertex. An invalid adjacent wall
                // ends the trace with false and leaves a partial loop in pwoOpeningPoly.
                if (IDMethods.IsValid(adjVertexId))
                {
                    currVertex = pLev.GetByID<LevelVertex>(adjVertexId);
                }
                if (!IDMethods.IsValid(adjWallId))
                {
                    return false;
                }
                pWall = pLev.GetByID<Wall>(adjWallId);
                if (roomIDs.Contains(pWall.Room0) == roomIDs.Contains(pWall.Room1))
                {
                    currVertex.GetAdjacentWallID(firstWallId, out adjWallId, out adjVertexId, true, allWallIDs);
                    if (IDMethods.IsValid(adjVertexId))
                    {
                        currVertex = pLev.GetByID<LevelVertex>(adjVertexId);
                    }
                    if (!IDMethods.IsValid(adjWallId))
                    {
                        return false;
                    }
                    pWall = pLev.GetByID<Wall>(adjWallId);
                }

                // Recomputes the side facing the listed rooms for the wall visited next.
                roomId = pWall.Room0;
                if (!roomIDs.Contains(roomId))
                {
                    roomId = pWall.Room1;
                }
            } while (!usedWallIDs.Contains(pWall.ID));
            // Merges repeated points within 0.001 that remain where one surface edge ends and the
            // next begins.
            pwoOpeningPoly.RemoveDuplicatePoints(0.001);
            return true;

        }

        /** @param {WallBase}  wallBase - a wall
      * @param {SktIDs}  roomIDs - room IDs
      * @param {IEnumerable<WallOpening>}  openings - wall opennings
      * @param {Polygon}  polyBeforeHolesRemoved - the polygon before holes removed
      * @param {Polygon}  poly - the polygon
      * @returns {void} */
        private static void InsertWallOpenings(WallBase wall, SktIDs roomIDs, IEnumerable<WallOpening> openings, Polygon polyBeforeHolesRemoved, Polygon poly)
        {
            if (wall.IsArcedWall)
                return; // Non-arc version only.

            // onLeft is 0 when Room0 is among the listed rooms, otherwise 1. It selects the wall
            // side facing the area, and Other() gives the opposite side.
            var onLeft = 1; // == right
            var room = wall.Room0;
            foreach (var id in roomIDs)
			{
                if (id == room)
				{
					onLeft = 0;
					break;
				}
            }

            var width = wall.Thickness;
            // When the wall is missing top to bottom (or has zero thickness) and is missing at
            // both ends, opening points are not pushed out along the surface normal.
            var fullStackWall =
                ((wall.IsMissingTopToBottom() || width == 0) &&
                 wall.IsMissingAtEnd(0) &&
                 wall.IsMissingAtEnd(1));
            // Null openings are ignored, as are standard-type openings and openings that don't
            // reach the bottom of the wall.
            foreach (var wo in openings)
            {
                if (wo == null)
                    continue;
                if (wo.OpeningType == WOPTypeID.SKT_WOP_STANDARD)
                {
                    continue; // No static openings here.
                }
                if (!wo.GetGoesToBottomOfWall(wall, true))
                {
                    continue;
                }
                var workWithOtherSurfSide = wo.OpensToSide() == onLeft;
                /** @type {Polygon} */
                Polygon surfacePoly;
                // The opposite side's surface is used when the opening opens toward onLeft or is
                // reversed on the wall. Only the normal of that surface is used.
                if (workWithOtherSurfSide || wo.IsReversedOnWall())
				{
					surfacePoly = wall.GetSurfacePolyNoCopy(onLeft.Other());
				}
				else
				{
					surfacePoly = wall.GetSurfacePolyNoCopy(onLeft);
				}
                var surfaceNormal = surfacePoly.GetSurfaceNormal();
                var surfPt0 = wo.GetSurfaceEndPoint(wall, onLeft, 0);
                var surfPt1 = wo.GetSurfaceEndPoint(wall, onLeft, 1);
                var ptOnPoly = -1; // Is first pt on polygon? (0 == on interior, 1 == on edge, 2 == on pt)
                var firstIsOnIt = false; // Was surfPt0 on poly?
                // Classifies how the opening's end points touch poly. The result is 2 if one side
                // holds both points, 1 if a side holds exactly one (firstIsOnIt records whether
                // that first hit is surfPt0), 0 if no side holds either, and -1 for an empty
                // polygon. For example, with surfPt0 on the third side of a square and surfPt1
                // inside, the first two sides give 0, then the third gives 1 with firstIsOnIt
                // true.
                for (var i = 0; i < poly.Count; i++)
                {
                    var iSeg = poly.GetSide(i);
                    var surfPt0OnSide = iSeg.IsPtOnSegXY(surfPt0, 0.001);
                    var surfPt1OnSide = iSeg.IsPtOnSegXY(surfPt1, 0.001);
                    if (surfPt0OnSide && surfPt1OnSide)
                    {
                        ptOnPoly = 2;
                        break;
                    }
                    if (!surfPt0OnSide && !surfPt1OnSide)
                    {
                        if (ptOnPoly == -1)
                        {
                            ptOnPoly = 0;
                        }
                        continue;
                    }
                    if (ptOnPoly < 1)
                    {
                        ptOnPoly = 1;
                        firstIsOnIt = surfPt0OnSide;
                    }
                }
                // The offset end points come from the side opposite the one chosen for
                // workWithOtherSurfSide.
                var usePt0 = wo.GetSurfaceEndPoint(wall, workWithOtherSurfSide ? onLeft : onLeft.Other(), 0);
                var usePt1 = wo.GetSurfaceEndPoint(wall, workWithOtherSurfSide ? onLeft : onLeft.Other(), 1);
                if (!fullStackWall)
                {
                    // The offset is half the wall thickness when the opening is wider than 9144,
                    // otherwise 127.0. For example, a thickness of 200 and a width of 10000 give
                    // an offset of 100.
                    surfaceNormal = surfaceNormal * (wo.Width > 9144 ? width / 2.0 : 127.0);
                    usePt0 = usePt0 + surfaceNormal;
                    usePt1 = usePt1 + surfaceNormal;
                }
                // For values 0 and -1 the polygon is left unchanged.
                if (ptOnPoly == 2)
                {
                    // Whole opening is on polygon... just lop it off with the ray.
                    UnionFloorAndOpening(poly, surfPt0, surfPt1, usePt0, usePt1);
                }
                else if (ptOnPoly == 1)
                {
                    /** @type {PointD} */
                    var pt = PointD.Origin;
                    var surfPtBSeg = new LineSeg(surfPt0, surfPt1);
                    var usePtBSeg = new LineSeg(usePt0, usePt1);
                    var surfPtBSegT = 0.0;
                    // Finds the first polygon vertex lying on the opening's surface segment and
                    // keeps its parameter along that segment. If no vertex lies on it, pt stays as
                    // the last vertex checked.
                    for (var i = 0; i < poly.Count; i++)
                    {
                        pt = poly[i];
                        if (surfPtBSeg.IsPtOnSegXY(pt, 0.001, out surfPtBSegT))
                        {
                            break;
                        }
                    }

                    // The point at the same parameter along the offset segment pairs with pt.
                    var otherUsePt = usePtBSeg.GetPointByT(surfPtBSegT);

                    /** @type {PointD} */
                    PointD savedSPt;
                    /** @type {PointD} */
                    PointD savedUPt;
                    // The merged quad runs from the on-polygon end to the vertex found: from
                    // surfPt0 to pt when surfPt0 touches the polygon, otherwise from pt to
                    // surfPt1, each with its matching offset points.
                    if (firstIsOnIt)
                    {
                        savedSPt = surfPt0;
                        savedUPt = usePt0;
                    }
                    else
                    {
                        savedSPt = pt;
                        savedUPt = otherUsePt;

                        pt = surfPt1;
                        otherUsePt = usePt1;
                    }

                    UnionFloorAndOpening(poly, savedSPt, pt, savedUPt, otherUsePt);
                }
            }
        }
	    /** @param {AreaPolygon}  a - polygon A
            * @param {AreaPolygon}  b - polygon
            * @returns {number}*/
	    public static int CompareRoomID(AreaPolygon a, AreaPolygon b)
	    {
		    // Orders areas by ascending room ID, for use as a sort comparison.
		    return a._roomID.CompareTo(b._roomID);
	    }


        /** @param{Polygon}  floor  - floor polygon
    *@param {PointD}  surfPt0 - first surface point
    *@param {PointD}  surfPt1 - second surface point
    *@param {PointD}  offsetPt0 - first offset point
    *@param {PointD}  offsetPt1 - second offset point
    * @returns {void} */
        private static void UnionFloorAndOpening(Polygon floor, PointD surfPt0, PointD surfPt1, PointD offsetPt0, PointD offsetPt1)
        {
            /** @type { Polygon}*/
            var union = new Polygon();
            // Builds the quad surfPt0, offsetPt0, offsetPt1, surfPt1, leaving out each offset
            // point equal to its surface point. If both are equal, only two points remain and the
            // method returns without merging.
            union.AddPoint(surfPt0);
            if (surfPt0 != offsetPt0)
            {
                union.AddPoint(offsetPt0);
            }
            union.AddPoint(offsetPt1);
            if (offsetPt1 != surfPt1)
            {
                union.AddPoint(surfPt1);
            }
            if (union.Count < 3)
            {
                return;
            }
            /** @type {Polygon}*/
            var floorAndOpening = new Polygon();
            // Try union first - if it works, use it.
            if (floor.UnionXY(union, floorAndOpening))
            {
                // The union result replaces the floor's points only when the union succeeds.
                floor.Set(floorAndOpening);
                return;
            }

            /** @type { LineSeg} */
            LineSeg closestSeg;
            /** @type { LineSeg} */
            LineSeg union10 = new LineSeg(surfPt0, surfPt1);
            // If the direct union fails, the nearest floor side within one degree of parallel to
            // the opening's base is found. The base's ends are snapped onto that side and the
            // union is tried once more; if that also fails, the floor is left unchanged.
            if (FindClosestSemiColinearSide(floor, union10, out closestSeg, Sketch.Sys.Angle.ToTurnDegrees(1)))
            {
                /** @type {PointD}*/
                PointD pt;
                /** @type {PointD}*/
                PointD ptSnap;
                for (var k = 0; k < 2; k++)
                {
                    pt = union10.GetPoint(k);
                    ptSnap = closestSeg.SnapPointXY(pt, 0.000001);
                    for (var y = 0; y < union.Count; y++)
                    {
                        // Exact match (tolerance 0) of the end point in the quad; only the first
                        // match is replaced by its snapped position.
                        if (union[y].IsEqual(pt, 0))
                        {
                            union.SetPoint(y, ptSnap);
                            break;
                        }
                    }
                }
            }
            // Clears the output of the failed first attempt before the retry.
            floorAndOpening.Clear();
            if (floor.UnionXY(union, floorAndOpening))
            {
                floor.Set(floorAndOpening);
            }
        }

        /** @param {Polygon}  poly - the poly is the polygon
        * @param {LineSeg}  line - the line segment
        * @param {LineSeg}  turnAngle - the angle
        * @returns {boolean}*/
        private static bool FindClosestSemiColinearSide(Polygon poly, LineSeg line, out LineSeg closestSeg, Angle.Turn maxAngleDiff)
        {
            closestSeg = null;
            // Returns false with closestSeg null for a null line or for a polygon that NullOrEmpty
            // rejects with the argument 2.
            if (line == null || Polygon.NullOrEmpty(poly, 2))
            {
                return false;
            }

            var minDist2D = double.MaxValue;
            var lineVect = line.GetVectorXY();
            var linePt0 = line.P0;
            var linePt1 = line.P1;
            var count = poly.Count;
            // For each side parallel to line within maxAngleDiff, the distance is the smallest
            // squared XY distance between any end of the side and any end of line. For example,
            // side ends (0,0),(10,0) and line ends (2,1),(8,1) give 5, 65, 65 and 5, so 5. The
            // strict comparison keeps the earlier side on ties.
            for (var i = 0; i < count; i++)
            {
                var poSeg = poly.GetSide(i);
                var polyPt0 = poSeg.P0;
                var polyPt1 = poSeg.P1;

                // filter polyVect(poly0-poly1) and line (point0-point1)
                if (poSeg.GetVectorXY().IsParallelXY(lineVect,maxAngleDiff))
                {
                    var poly0dist0 = polyPt0.DistanceSquared2D(linePt0);
                    var poly0dist1 = polyPt0.DistanceSquared2D(linePt1);
                    var poly1dist0 = polyPt1.DistanceSquared2D(linePt0);
                    var poly1dist1 = polyPt1.DistanceSquared2D(linePt1);
                    var myDist2D = Math.Min(Math.Min(poly0dist0, poly0dist1), Math.Min(poly1dist0, poly1dist1));
                    if (myDist2D < minDist2D)
                    {
                        minDist2D = myDist2D;
                        closestSeg = poSeg;
                    }
                }
            }
            return closestSeg != null;
        }
    }
}
