/*
 * Builds a room's outline, wall order and floor areas from the walls that bound it.
 * GetPolyFromVerticies chains the attached walls through shared vertex IDs into a rough polygon,
 * and OrderWallsRoomIDs uses that polygon to decide which side of each wall carries this room's
 * ID. OrderWalls walks the wall loop through LevelVertex.GetAdjacentWallID, re-marks room IDs on
 * every wall it passes, and rebuilds _walls, _interiorPoly, _interiorPolyPath and _vertIDMap.
 * GetGeometry and the area methods read that state, so it should run after the walls change.
 * GetRoomSF picks a base area by room type, then subtracts holes and free walls and adds pony
 * walls.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Sketch.Busi
{
    public partial class Room : Group, ICanHostShape, IHasPolygon, IHasGroup, IDumpableObject
    {
        /// <summary>
        /// Walks a greedy chain from the first attached wall's V0. Each step scans for a wall not
        /// yet used that shares nextVert, adds nextVert's point and moves to the wall's other
        /// vertex. The chain stops when that other vertex is the first vertex. For square walls
        /// A(1-2), B(2-3), C(3-4), D(4-1), the points are v1 (from A), v2 (B), v3 (C) and v4 (D),
        /// and then D closes back on v1, so v1 is not repeated.
        /// </summary>
        private Polygon GetPolyFromVerticies()
        {
            Polygon poly = new Polygon();

            // Get standard walls.
            Walls walls = new Walls();
            // Free-standing walls are left out because they do not form part of the closed
            // boundary the chain has to follow.
            foreach (Wall wall in GetWalls())
            {
                if (!wall.IsFreeStanding())
                {
                    walls.Add(wall);
                }
            }
            // With no attached walls the empty polygon is returned, and OrderWallsRoomIDs then
            // returns without touching any wall.
            if (walls.Count == 0)
            {
                return poly;
            }

            // Walk from wall to wall building poly from vertices.
            Wall tmpWall = walls[0];
            HashSet<SktID> processedWalls = new HashSet<SktID>();
            SktID firstVert = tmpWall.V0;
            // A vertex ID that does not resolve adds no point, but the walk still follows the ID,
            // so the polygon can end up with fewer points than walls.
            LevelVertex vert = this.GetByID<LevelVertex>(firstVert);
            if (vert != null)
            {
                PointD tmpPt = vert.Point;
                poly.AddPoint(tmpPt);
            }
            SktID nextVert = tmpWall.V1;
            processedWalls.Add(tmpWall.ID);
            // The outer loop runs at most Count - 1 passes, one for each wall after the first.
            // That is enough for a loop that uses every attached wall exactly once.
            for (int j = walls.Count - 1; j > 0; j--)
            {
                for (int i = 0; i < walls.Count; i++)
                {
                    tmpWall = walls[i];

                    if (!processedWalls.Contains(tmpWall.ID))
                    {
                        SktID v0 = tmpWall.V0;
                        SktID v1 = tmpWall.V1;
                        SktID otherVert;
                        if (v0 == nextVert)
                        {
                            otherVert = v1;
                        }
                        else if (v1 == nextVert)
                        {
                            otherVert = v0;
                        }
                        else
                        {
                            continue; // Wall does not involve nextVert, move onto next wall
                        }

                        // We have found a wall that connects to nextVert
                        LevelVertex nVert = this.GetByID<LevelVertex>(nextVert);
                        if (nVert != null)
                        {
                            PointD tmpPt = nVert.Point;
                            poly.AddPoint(tmpPt);
                        }
                        // Check to see if poly is closed
                        if (firstVert == otherVert)
                        {
                            break;
                        }
                        // Otherwise, keep searching for next wall
                        processedWalls.Add(tmpWall.ID);
                        nextVert = otherVert;
                        break;
                    }
                }
                if (nextVert == firstVert)
                {
                    break; // Closed poly
                }
            }
            return poly;
        }
        /// <summary>
        /// Sets each attached wall's Room0 and Room1 so that Room0 is this room exactly when a
        /// probe point beside the wall falls outside the chained polygon. Walls whose vertices
        /// cannot be resolved are left as they are.
        /// </summary>
        public void OrderWallsRoomIDs()
        {
            Polygon poly = GetPolyFromVerticies();
            if (Polygon.NullOrEmpty(poly))
            {
                return;
            }

            foreach (Wall wall in GetWalls())
            {
                if (!wall.IsFreeStanding())
                {
                    LevelVertex startVert = wall.GetVertex(0);
                    LevelVertex endVert = wall.GetVertex(1);
                    if (startVert != null && endVert != null)
                    {
                        PointD pt = PointD.GetMidPoint(startVert.Point, endVert.Point);
                        // The probe is the wall midpoint moved along the start-to-end direction
                        // turned by RotateXY90. It therefore always lies on the same side of the
                        // wall relative to its V0→V1 direction.
                        PointD vector = PointD.ScaledVectorXY(startVert.Point, endVert.Point, 127.0);
                        PointD vect90 = vector.RotateXY90();
                        PointD testPt = pt + vect90;
                        bool isPtOutsidePoly = !poly.IsPtInside(testPt);
                        bool rIDIsThis = wall.Room0 == ID;
                        // Only Room0 is checked. For example, probe inside and Room0 == ID gives
                        // false != true, so the IDs are flipped. Probe outside and Room0 == ID
                        // gives true == true, so nothing changes.
                        if (isPtOutsidePoly != rIDIsThis)
                        {
                            // Need to flip room0/room1
                            wall.FlipRoomIDs();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Passing null limits every wall and vertex lookup to this room's own level.
        /// </summary>
        public bool OrderWalls()
        {
            return OrderWalls(pOtherLevel: null);
        }

        // Builds _interiorPoly by walking the loop of walls around this room and
        // establishes the order of _walls in this Room.
        public bool OrderWalls(Level pOtherLevel)
        {
            // Every lookup passes pOtherLevel, so walls and vertices from a second level can join
            // the loop. Early returns before the clearing step below leave the room's state
            // unchanged.
            Level level = GetLevel();
            SktID startWallID = GetOrderedWallStartID(pOtherLevel);
            Wall startWall = level.GetSafeChildByID<Wall>(startWallID, pOtherLevel);
            if (startWall == null)
            {
                return false;
            }
            SktID startVertID = startWall.V0;
            LevelVertex currVert = level.GetSafeChildByID<LevelVertex>(startVertID, pOtherLevel);
            if (currVert == null)
            {
                return false;
            }
            // V0 is kept as the start only when its vertex reports a Count of exactly 1. Otherwise
            // the walk is anchored at V1.
            if (currVert.Count != 1)
            {
                // The start vertex needs to be a valid wall end point!
                startVertID = startWall.V1;
            }
            SktID thisRoomID = ID;
            int currWallSide = startWall.GetSide(thisRoomID); // currWallSide is wall side we are processing, which is same room ID as this room
            // The side of startWall seen from the start vertex, compared with this room's side,
            // fixes the turning direction for the whole walk. The flag goes to GetSideFromEnd as
            // is and to GetAdjacentWallID negated at every step.
            bool sortingHeightIncreases = (startWall.GetSideFromEnd(startVertID, true) == currWallSide);
            // Find next wall/vertex to process
            // nextVertexID is the start vertex for the next wall we'll be processing.
            SktID nextVertexID = startWall.GetVertexID(startWall.GetOtherEnd(startVertID));
            currVert = level.GetSafeChildByID<LevelVertex>(nextVertexID, pOtherLevel);
            SktID nextWallID = SktID.None;      // nextWallID is the next wall in the loop.
            SktIDs processedVertIDs = null;
            if (currVert != null)
            {
                // The first wall the loop processes is startWall's neighbour at its far end, not
                // startWall itself.
                currVert.GetAdjacentWallID(startWall.ID, out nextWallID, out nextVertexID, !sortingHeightIncreases, processedVertIDs);
            }
            Wall currWall = level.GetSafeChildByID<Wall>(nextWallID, pOtherLevel);
            if (currWall == null)
            {
                return false;
            }
            int currSide = currWall.GetSideFromEnd(nextVertexID, sortingHeightIncreases);
            int currEnd = currWall.GetOtherEnd(nextVertexID);
            SktID currVertID = currWall.GetVertexID(currEnd);
            // let startWallSide equal same side for startWall so we can terminate.
            int startWallSide = currSide;
            SktID startWallID2 = currWall.ID;
            // Clear this room from the walls of the current level and, if specified, the other level.
            IEnumerable<Wall> allWalls = level.GetWallsExceptSector();
            if (pOtherLevel != null)
            {
                allWalls = allWalls.Concat(pOtherLevel.GetWallsExceptSector());
            }
            foreach (Wall w in allWalls)
            {
                if (w.Room0 == thisRoomID)
                {
                    w.SetRoomID(0, SktID.None);
                }
                if (w.Room1 == thisRoomID)
                {
                    w.SetRoomID(1, SktID.None);
                }
            }

            // From this point a failed return leaves the room cleared and only partly rebuilt.
            _walls.Clear();
            _interiorPoly.Clear();
            _interiorPolyPath.Clear();
            _interiorPolyPath.StartFigure();
            // vertIDList is meant to run parallel to the raw points added to _interiorPoly, so
            // that the mapping step after cleanup can pair points with vertex IDs.
            List<SktID> vertIDList = new List<SktID>(); // vertIDList is the main list of vertex ids from wall processing
            _vertIDMap = new List<SktID>();
            // Each pass marks the current wall side with this room and records the wall. It then
            // appends that surface to the points, the vertex IDs and the path, and advances to the
            // wall adjacent at the far vertex.
            do
            {
                currWall.SetRoomID(currSide, thisRoomID); // This wall is adjacent to this room
                AddWallID(nextWallID);
                // A curved wall adds one point for each arc segment plus a closing point, but only
                // one vertex ID. With any curved wall in the loop, vertIDList and the raw points
                // differ in count, and _vertIDMap stays empty.
                if (currWall.IsArcedWall && currWall.ArcHeight != 0.0)
                {
                    int surfaceSide = currSide;
                    bool isArcConcave = currWall.IsArcConcave();
                    // The branch picks the order in which the arc segments are read. With segments
                    // s0, s1, s2, this branch adds s0.P0, s1.P0, s2.P0 and then s2.P1. The other
                    // branch adds s2.P1, s1.P1, s0.P1 and then s0.P0.
                    if ((isArcConcave && currEnd == 0) || (!isArcConcave && currEnd == 1))
                    {
                        Polygons wallCurvePolys = currWall.GetSurface(surfaceSide).GetArcedSurfacePolys();
                        Polygon wallCurvePoly = new Polygon();
                        foreach (Polygon polygon in wallCurvePolys)
                        {
                            wallCurvePoly = polygon;
                            PointD arcPt = wallCurvePoly.P0;
                            // Every point stored in _interiorPoly passes through ForcePointOnFloor
                            // first.
                            arcPt = ForcePointOnFloor(arcPt, level);
                            _interiorPoly.AddPoint(arcPt);
                        }
                        PointD vertPt = wallCurvePoly.P1;
                        vertPt = ForcePointOnFloor(vertPt, level);
                        _interiorPoly.AddPoint(vertPt);
                        vertIDList.Add(currWall.GetVertexID(currEnd)); // vertIDList is the main list of vertex ids from wall processing
                        Arc arcInfo = currWall.GetArcInfo(surfaceSide);
                        _interiorPolyPath.AddArc(ref arcInfo, false);
                    }
                    else
                    {
                        Polygons wallCurvePolys = currWall.GetSurface(surfaceSide).GetArcedSurfacePolys();
                        int wallCurvePolyCount = wallCurvePolys.Count;
                        Polygon wallCurvePoly = new Polygon();
                        for (int i = wallCurvePolyCount - 1; i >= 0; i--)
                        {
                            wallCurvePoly = wallCurvePolys[i];
                            PointD arcPt = wallCurvePoly.P1;
                            arcPt = ForcePointOnFloor(arcPt, level);
                            _interiorPoly.AddPoint(arcPt);
                        }
                        PointD vertPt = wallCurvePoly.P0;
                        vertPt = ForcePointOnFloor(vertPt, level);
                        _interiorPoly.AddPoint(vertPt);
                        vertIDList.Add(currWall.GetVertexID(currEnd)); // vertIDList is the main list of vertex ids from wall processing
                        Arc arcInfo = currWall.GetArcInfo(surfaceSide);
                        _interiorPolyPath.AddArc(ref arcInfo, true);
                    }
                }
                else
                {
                    // Append the surface line of currWall
                    int currStart = currEnd.Other();
                    PointD currPt = currWall.GetSurfacePt(currSide, currStart);
                    currPt = ForcePointOnFloor(currPt, level);
                    _interiorPoly.AddPoint(currPt);
                    PointD currPt1 = currWall.GetSurfacePt(currSide, currEnd);
                    currPt1 = ForcePointOnFloor(currPt1, level);
                    _interiorPoly.AddPoint(currPt1);
                    vertIDList.Add(currWall.GetVertexID(currStart)); // vertIDList is the main list of vertex ids from wall processing
                    vertIDList.Add(currWall.GetVertexID(currEnd));
                    _interiorPolyPath.AddLine(new PointD[] { currPt, currPt1 });
                }
                // Limits a walk that never returns to its start. The room is left with the walls
                // and room IDs it had reached when the walk stopped.
                if (_interiorPoly.Count > TOO_MANY_POINTS)
                {
                    Debug.WriteLine("Too many points while calculating interiorPoly in Room.");
                    Debug.WriteLine("Current ID: " + nextWallID + " StartID: " + startWallID);
                    return false;
                }
                // Get next vertex from a Wall+End.
                LevelVertex tmpVertex = level.GetSafeChildByID<LevelVertex>(currVertID, pOtherLevel);
                if (tmpVertex == null)
                {
                    return false;
                }
                // A vertex with Count 1 is a free wall end. The walk caps across the end to the
                // other side and follows that side back, adding three points and three IDs so the
                // two lists stay the same length.
                if (tmpVertex.Count == 1)
                {
                    // The vertex is a free end of the wall: go around it onto the other side.
                    PointD currPt = currWall.GetSurfacePt(currSide, currEnd);
                    currPt = ForcePointOnFloor(currPt, level);
                    _interiorPoly.AddPoint(currPt);
                    PointD pt2 = currWall.GetSurfacePt(currSide.Other(), currEnd);
                    pt2 = ForcePointOnFloor(pt2, level);
                    _interiorPoly.AddPoint(pt2);
                    vertIDList.Add(currWall.GetVertexID(currEnd)); // vertIDList is the main list of vertex ids from wall processing
                    vertIDList.Add(currWall.GetVertexID(currEnd.Other()));
                    _interiorPolyPath.AddLine(new PointD[] { currPt, pt2 });

                    currSide = currSide.Other();
                    currEnd = currEnd.Other();
                    currVertID = currWall.GetVertexID(currEnd);
                    currPt = currWall.GetSurfacePt(currSide, currEnd);
                    currPt = ForcePointOnFloor(currPt, level);
                    _interiorPoly.AddPoint(currPt);
                    vertIDList.Add(currWall.GetVertexID(currEnd)); // vertIDList is the main list of vertex ids from wall processing
                    _interiorPolyPath.AddLine(new PointD[] { pt2, currPt });
                    // The far side also faces this room, so both sides of the stub carry this
                    // room's ID.
                    currWall.SetRoomID(currSide, thisRoomID); // Mark wall so that room mapping is kept up to date
                    tmpVertex = level.GetSafeChildByID<LevelVertex>(currVertID, pOtherLevel);
                }
                // Finds the wall that continues from the current vertex, other than currWall. When
                // none is found, the loop ends and the outline is left open.
                tmpVertex.GetAdjacentWallID(currWall.ID, out nextWallID, out nextVertexID, !sortingHeightIncreases, processedVertIDs);
                if (nextWallID.IsNone())
                {   // we didn't find an adjacent wall
                    break;
                }
                // Set up to process nextVertexID and nextWallID
                Wall tmpWall = level.GetSafeChildByID<Wall>(nextWallID, pOtherLevel);
                // Each following wall gets its side and its far end from the vertex it is entered
                // at, using the same direction flag as the first step.
                currSide = tmpWall.GetSideFromEnd(nextVertexID, sortingHeightIncreases);
                currEnd = tmpWall.GetOtherEnd(nextVertexID);
                currVertID = tmpWall.GetVertexID(currEnd);
                currWall = tmpWall;
            } while (nextWallID != startWallID2 || currSide != startWallSide);    // If we've closed the loop, then stop.
            // A copy of the raw points is kept before cleanup, because cleanup can drop or merge
            // points and the mapping below needs the original positions.
            Polygon unmodifiedInteriorPoly = new Polygon(_interiorPoly);
            _interiorPoly.CoalesceColinearSides();    // Remove unnecessary colinear points
            _interiorPoly.RemoveDuplicatePointsXY(true, 1e-6);
            _interiorPoly.RemoveIntersections();
            _interiorPoly.TrimTails(127.0 * 127.0, true);
            // Counter-clockwise order is enforced after cleanup, so later users can rely on the
            // outline's winding.
            if (!_interiorPoly.IsCCWXY())
            {
                _interiorPoly.Reverse();
            }
            // Only fill in _vertIDMap if _interiorPoly has same vertices as polygon from vertices shared by interior surfaces of walls.
            if (vertIDList.Count == unmodifiedInteriorPoly.Count)
            {
                for (int i = 0; i < _interiorPoly.Count; i++)
                {
                    PointD pt = _interiorPoly[i];
                    _vertIDMap.Add(SktID.None);
                    for (int j = 0; j < unmodifiedInteriorPoly.Count; j++)
                    {
                        PointD otherPt = unmodifiedInteriorPoly[j];
                        // Cleanup can drop or merge points, so each kept point is matched back by
                        // position, not index; unmatched points stay SktID.None.
                        if (pt.IsEqualByDistanceXY(otherPt))
                        {
                            _vertIDMap[i] = vertIDList[j];
                            break;
                        }
                    }
                }
            }
            // Now that polygon is built, make sure all walls are accounted for.  We can do this quickly because we know walls that have been found must be inside interior poly.
            allWalls = level.GetWallsExceptSector();
            if (pOtherLevel != null)
            {
                allWalls = allWalls.Concat(pOtherLevel.GetWallsExceptSector());
            }
            // Only walls not already in _walls are tested. Such a wall is taken in only when both
            // of its baseline ends lie inside the outline, and then both of its sides are set to
            // this room.
            foreach (Wall wall in allWalls)
            {
                if (_walls.Contains(wall.ID) == false)
                {
                    PointD baseLineEndPoint = wall.GetBaseLineEndPoint(0);
                    if (_interiorPoly.IsPtInside(baseLineEndPoint, false))
                    {
                        baseLineEndPoint = wall.GetBaseLineEndPoint(1);
                        if (_interiorPoly.IsPtInside(baseLineEndPoint, false))
                        {
                            wall.SetRoomID(0, ID);
                            wall.SetRoomID(1, ID);
                            _walls.Add(wall.ID);
                        }
                    }
                }
            }
            // Move the last wall to the front of _walls
            SktID tmpWallID = _walls.GetLast();
            _walls.RemoveLast();
            _walls.InsertBeforePos(tmpWallID, 0);

            return (true);
        }

        /// <summary>
        /// Returns the first of this room's walls that is connected, non-zero length and not
        /// free-standing, or SktID.None if none qualifies.
        /// </summary>
        public SktID GetOrderedWallStartID(Level pOtherLevel)
        {
            Level level = GetLevel();
            SktID currentID = ID;
            SktIDs wallList = new SktIDs();
            GetWallIDs(wallList);
            // Candidates are checked in the order GetWallIDs returns them, and the first wall that
            // passes every test is used.
            foreach (SktID tmpID in wallList)
            {
                Wall tmpWall = level.GetSafeChildByID<Wall>(tmpID, pOtherLevel);
                if (tmpWall != null
                        && tmpWall.ContainsRoomID(currentID)
                        && !tmpWall.IsNonConnected()
                        && !tmpWall.IsZeroLength()
                        && !tmpWall.IsFreeStanding())
                {
                    return tmpID;
                }
            }
            return SktID.None;
        }

        /// <summary>
        /// Yields the surface on each side whose room ID is this room. A wall with this room on
        /// both sides, such as one OrderWalls found standing inside the outline, yields both of its
        /// surfaces.
        /// </summary>
        public IEnumerable<WallSurface> GetAllInteriorWallSurfaces()
        {
            IEnumerable<Wall> walls = GetWalls();
            foreach (Wall wall in walls)
            {
                if (wall.Room0 == ID)
                {
                    yield return wall.GetSurface(0);
                }
                if (wall.Room1 == ID)
                {
                    yield return wall.GetSurface(1);
                }
            }
        }

        /// <summary>
        /// Yields both surfaces of every wall returned by GetWalls, whichever rooms they face.
        /// </summary>
        public IEnumerable<WallSurface> GetAllWallSurfaces()
        {
            IEnumerable<Wall> walls = GetWalls();
            foreach (Wall wall in walls)
            {
                yield return wall.GetSurface(0);
                yield return wall.GetSurface(1);
            }
        }

        /// <summary>
        /// Collects each wall's V0 and then V1 in order of first appearance, skipping IDs that do
        /// not resolve and vertices already collected.
        /// </summary>
        public LevelVerts GetVerts()
        {
            LevelVerts verts = new LevelVerts();
            IEnumerable<Wall> walls = GetWalls();
            foreach (Wall wall in walls)
            {
                LevelVertex vert = this.GetByID<LevelVertex>(wall.V0);
                if (vert != null && !verts.Contains(vert))
                {
                    verts.Add(vert);
                }
                vert = this.GetByID<LevelVertex>(wall.V1);
                if (vert != null && !verts.Contains(vert))
                {
                    verts.Add(vert);
                }
            }
            return verts;
        }
        /// <summary>
        /// Fills the caller's collection with the sectors whose ContainGroupID is this room. The
        /// collection is cleared first, so a sector room gets an empty result.
        /// </summary>
        public void GetSectorsForDisplay(Sectors sectors)
        {
            sectors.Clear();
            if (IsA(TypeID.Sector))
            {
                return;
            }
            Sectors tmpSectors = new Sectors(GetLevel().GetSectors());
            foreach (Sector tmpSector in tmpSectors)
            {
                if (tmpSector.ContainGroupID == ID)
                {
                    sectors.Add(tmpSector);
                }
            }
            return;
        }
        /// <summary>
        /// Yields lazily the sectors whose GetGroup() has this room's ID. The level is read before
        /// the sector check, even when the sequence ends at once.
        /// </summary>
        public IEnumerable<Sector> GetSectors()
        {
            Level level = GetLevel();
            if (IsA(TypeID.Sector))
            {
                yield break;
            }
            Sectors tmpSectors = new Sectors(level.GetSectors());
            foreach (Sector tmpSector in tmpSectors)
            {
                Group containerGroup = tmpSector.GetGroup();
                if (containerGroup.ID == ID)
                {
                    yield return tmpSector;
                }
            }
        }
        /// <summary>
        /// Returns the Poly of each shape on this room's surface that has Hole set. Flooring holes
        /// are not considered here.
        /// </summary>
        public List<Polygon> GetRefShapeHolePolys()
        {
            List<Polygon> holes = new List<Polygon>();
            foreach (Shape shape in ShapeIterator.GetShapesOnSurface(this))
            {
                if (shape.Hole)
                {
                    holes.Add(shape.Poly);
                }
            }
            return holes;
        }

        /// <summary>
        /// Sets the interior surface Polygon of a Room.
        /// </summary>
        public virtual void SetInteriorPolygon(Polygon poly)
        {
            _interiorPoly.Set(poly);
            // The label position and the render list are refreshed after the outline changes, so
            // neither keeps working from the old polygon.
            UpdateLabelPosition();
            RenderListClear();
        }

        /// <summary>
        /// The type of pRoom decides the base area. Sectors use their sloped polygon, staircases
        /// use a variable, and everything else uses the interior polygon's XY area. Decks and rooms
        /// then get their adjustments, and the free-wall and pony-wall steps use this room's walls.
        /// </summary>
        public double GetRoomSF(Room pRoom, string variable, string nameStr, bool isMetric, bool subtractFlooringHole)
        {
            double area = 0.0;

            // calculate base area
            TypeID tmpType = pRoom.SketchType;
            if (tmpType == TypeID.Sector)
            {
                Sector tmpSector = (Sector)pRoom;
                Group containerGroup = tmpSector.GetContainGroup();
                // For a non-vertical sector inside a roof, the sloped polygon is projected onto
                // the plane of the containing face, so Area() measures the sloped surface rather
                // than its footprint. A face ID that does not resolve skips the projection.
                Polygon slopedPoly = tmpSector.GetSlopedPoly();
                if (containerGroup != null && !tmpSector.IsVertical)
                {
                    if (containerGroup.IsA(TypeID.Roof2))
                    {
                        Roof2 tmpRoof = (Roof2)containerGroup;
                        Polygon originalPoly = new Polygon();
                        // The face is read from this object cast to Sector, while the sloped
                        // polygon comes from pRoom.
                        tmpRoof.GetFacePolygon(((Sector)this).ContainRoofFace, originalPoly);
                        PlaneEq planeEq = originalPoly.CalcPlaneEquation();
                        slopedPoly.ProjectZToPlane(planeEq);
                    }
                    else if (containerGroup.IsA(TypeID.RoofWireFrameGroup))
                    {
                        RoofWireFrameGroup tmpRoof = (RoofWireFrameGroup)containerGroup;
                        RoofWireFace tmpFace = tmpRoof.RWF2.GetFaceByFaceID(((Sector)this).ContainWireFace);
                        if (tmpFace != null)
                        {
                            PlaneEq planeEq = tmpFace.FacePlaneEq;
                            slopedPoly.ProjectZToPlane(planeEq);
                        }
                    }
                    else if (containerGroup.IsA(TypeID.RoofWireFace))
                    {
                        RoofWireFace tmpParentFace = (RoofWireFace)containerGroup;
                        RoofWireFace tmpFace = tmpParentFace.GetFaceByIDInFaceGroup(((Sector)this).ContainWireFace);
                        if (tmpFace != null)
                        {
                            PlaneEq planeEq = tmpFace.FacePlaneEq;
                            slopedPoly.ProjectZToPlane(planeEq);
                        }
                    }
                }
                area = area + slopedPoly.Area();
            }
            else if (tmpType == TypeID.Staircase && nameStr != "FLR_RMV_BS")
            {
                double variableValue;
                pRoom.GetVariable(variable, out variableValue, null, false);
                if (nameStr.Equals("SY"))    // if squares
                    variableValue = variableValue * 9.0;

                // Worked example: a variable of 2 with nameStr "SY" becomes 18. That gives 18 ×
                // 2.322576e+06 = 41,806,368, or 18 × 2.5e+07 = 4.5e+08 when metric. A staircase
                // with "FLR_RMV_BS" skips this branch and uses its interior polygon area instead.
                variableValue = variableValue * (isMetric ? 2.5e+07 : 2.322576e+06);
                area = area + variableValue;
            }
            else
            {
                double tmpArea = pRoom.InteriorPolygon.AreaXY();
                area = area + tmpArea;
            }
            if (tmpType == TypeID.Deck)
            {
                // A deck with "F" always subtracts flooring holes, whatever subtractFlooringHole
                // was passed.
                if (nameStr.Equals("F"))
                {
                    pRoom.SubtractHoleArea(nameStr, ref area, subtractFlooringHole: true, isCeiling: false);
                }
            }
            if (tmpType == TypeID.Room)
            {
                if (nameStr.Equals("F") || nameStr.Equals("SY") || nameStr.Equals("FLR_RMV"))
                {
                    pRoom.SubtractHoleArea(nameStr, ref area, subtractFlooringHole, isCeiling: false);
                    SubtractFreeWallArea(nameStr, ref area, ceilingNotFloor: false);
                    // Pony wall area is added only when BuildNumber is 400 or higher. Lower builds
                    // keep only the hole and free-wall subtractions.
                    if ((int)BuildNumber >= 400)
                    {
                        AddPonyWallArea(ref area, ceilingNotFloor: false);
                    }
                }
            }
            return area;
        }
        public void GetGeometry(GEOMETRY outGeom)
        {
            // Without the exterior flag, no wall list is collected, so missingWall stays empty.
            GetGeometry(outGeom, exteriorPoly: false);
        }

        // Oddity: Interior walls have two identical SktIDs in the lineIDs list: one from from the 
        // digression to remove colinear points AND one from followup basic render to render the "joins"
        // between surfaces.
        public void GetGeometry(GEOMETRY outGeom, bool exteriorPoly)
        {
            // A wall list is collected only for the exterior outline, where GetRoomPolygon fills
            // it alongside the polygon.
            List<Wall> wallList = exteriorPoly ? new List<Wall> { } : null;    // Added for exteriorPoly, where we need a wall list to get heights!

            outGeom.fp = GetRoomPolygon(exteriorPoly, !exteriorPoly, true, wallList);
            if (outGeom.fp.Count == 0)
            {
                // Falls back to the stored interior polygon. The wall list is dropped so that
                // missing-wall flags are not built against a polygon they were not collected for.
                outGeom.fp.Set(_interiorPoly);
                wallList = null;
            }
            if (outGeom.fp.Count == 0)
            {
                return;
            }
            // The record of trimmed points is then applied to missingWall, which keeps the flags
            // aligned with the trimmed polygon.
            PolygonPointsTrimmed outTrimmed = outGeom.fp.TrimTails(127.0 * 127.0, true);

            SktIDs voidedVertIDs = new SktIDs();  // List of IDs that are in the polygon, but shouldn't be drawn.
            outGeom.missingWall = new List<bool>();     // List the same size as the polygon - true if the wall isn't to be drawn.
            int wallCount = _walls.Count;
            int startIndex = -1;
            PointD polyStart = outGeom.fp.P0;
            if (wallList != null)
            {
                int count = wallList.Count;
                for (int i = 0; i < count; i++)
                {
                    Wall tmpW = wallList[i];
                    // A side is flagged missing when the wall has no roof face, or when it is
                    // missing and has valid rooms on both sides.
                    if (tmpW.NoRoofFace || (tmpW.IsMissing() && tmpW.Room0.IsValid() && tmpW.Room1.IsValid()))
                    {
                        outGeom.missingWall.Add(true);    // Room information will be stored in wall being erased!
                    }
                    else
                    {
                        outGeom.missingWall.Add(false);
                    }
                }
                outTrimmed.ApplyChangesToWallListOR(outGeom.missingWall);
            }
            // Fewer than two walls cannot form the three-wall window below, so the polygon is
            // cleared to signal there is no geometry.
            if (wallCount < 2)
            {
                outGeom.fp.Clear();
                return;
            }
            // A window of previous, current and next walls starts with the last wall as previous.
            // Every branch shifts it by one, wrapping through CircGetID, so wall1 matches
            // _walls[i] on each pass. Any wall that does not resolve clears the polygon and ends
            // the method.
            Wall wall0 = GetByID<Wall>(_walls[wallCount - 1]);
            Wall wall1 = GetByID<Wall>(_walls[0]);
            Wall wall2 = GetByID<Wall>(_walls[1]);
            if (wall0 == null || wall1 == null || wall2 == null)
            {
                outGeom.fp.Clear();
                return;
            }
            for (int i = 0; i < wallCount; i++)
            {
                SktID id = _walls[i];
                SktID vert0 = wall1.V0;
                SktID vert1 = wall1.V1;
                if (!wall1.IsFreeStanding())
                {
                    outGeom.lineIDs.AppendUnique(id);           // Append to wall IDs to vertex IDs, if they are not already there
                    outGeom.vertIDs.AppendUnique(vert0);
                    outGeom.vertIDs.AppendUnique(vert1);
                    // startIndex records the first attached wall whose surface line, on the side
                    // returned by GetOtherSide(ID), ends at the polygon's first point.
                    if (startIndex == -1)
                    {
                        if (wall1.GetSurfacePoly(wall1.GetOtherSide(ID)).P1.IsEqualByDistanceXY(polyStart))
                        {
                            startIndex = i;
                        }
                    }
                    PointD vect = wall1.GetVector();
                    PointD vect0 = wall0.GetVector();
                    PointD vect2 = wall2.GetVector();
                    // Walls are treated as parallel to a neighbour when EQ1 holds for the absolute
                    // dot product of their vectors.
                    if (Math.Abs(vect.DotProduct(vect2)).EQ1())
                    {
                        wall0 = wall1;       // parallel -- remove the wall
                        wall1 = wall2;
                        wall2 = GetByID<Wall>(_walls.CircGetID(i + 2));
                        if (wall2 == null)
                        {
                            outGeom.fp.Clear();
                            return;
                        }
                        continue;
                    }
                    else if (Math.Abs(vect.DotProduct(vect0)).EQ1())
                    {
                        wall0 = wall1;       // parallel -- remove the wall
                        wall1 = wall2;
                        wall2 = GetByID<Wall>(_walls.CircGetID(i + 2));
                        if (wall2 == null)
                        {
                            outGeom.fp.Clear();
                            return;
                        }
                        continue;
                    }
                }
                else
                {
                    // Vertices of free-standing walls are removed from vertIDs after the loop. A
                    // vertex shared with an attached wall is removed as well.
                    voidedVertIDs.AppendUnique(vert0);
                    voidedVertIDs.AppendUnique(vert1);
                }
                wall0 = wall1;
                wall1 = wall2;
                wall2 = GetByID<Wall>(_walls.CircGetID(i + 2));
                if (wall2 == null)
                {
                    outGeom.fp.Clear();
                    return;
                }
            }   // end for(i...)
            foreach (SktID id in voidedVertIDs)
            {
                outGeom.vertIDs.RemoveID(id);
            }
            outGeom.fpID = (long)ID;
            // A clockwise outline is turned counter-clockwise. Point-indexed vertIDs are reversed
            // plainly, while the side-indexed lineIDs and missingWall flags use
            // ReverseCorrespondingSideList.
            if (outGeom.fp.SignedAreaXY().LT0()
                    && outGeom.lineIDs.Count > 0)
            {
                Polygon reversePoly = new Polygon();
                outGeom.fp.Reverse(reversePoly);
                outGeom.fp.Set(reversePoly);
                outGeom.vertIDs.Reverse();
                Polygon.ReverseCorrespondingSideList<SktID>(outGeom.lineIDs);
                Polygon.ReverseCorrespondingSideList<bool>(outGeom.missingWall);
            }
        }
        /// <summary>
        /// Only sloped, peaked and attic ceilings store an orientation. For any other ceiling type
        /// the value is ignored, but Dirty is still set.
        /// </summary>
        public void SetCeilingOrientation(PointD orientation)
        {
            if (_ceilingType == CeilingTypeID.SLOPED_CEILING)
            {
                GetSlopedCeiling().Orientation = orientation;
            }
            else if (_ceilingType == CeilingTypeID.PEAKED_CEILING)
            {
                GetPeakedCeiling().Orientation = orientation;
            }
            else if (_ceilingType == CeilingTypeID.ATTIC_CEILING)
            {
                GetAtticCeiling().Orientation = orientation;
            }
            Dirty = true;
        }

        /// <summary>
        /// Ceiling types without an orientation report PointD.Origin.
        /// </summary>
        public PointD GetCeilingOrientation()
        {
            switch (_ceilingType)
            {
                case CeilingTypeID.SLOPED_CEILING:
                    return GetSlopedCeiling().Orientation;
                case CeilingTypeID.PEAKED_CEILING:
                    return GetPeakedCeiling().Orientation;
                case CeilingTypeID.ATTIC_CEILING:
                    return GetAtticCeiling().Orientation;
                default:
                    break;
            }
            return PointD.Origin;
        }

        /// <summary>
        /// Collects hole polygons lying inside the interior polygon, from sectors of the same
        /// container group and from shapes on this room. It unions them before subtracting, so
        /// overlap is counted once. For example, two 10-unit holes that overlap by 4 subtract 16,
        /// not 20.
        /// </summary>
        public void SubtractHoleArea(string nameStr, ref double area, bool subtractFlooringHole, bool isCeiling)
        {
            Polygons holes = new Polygons();
            Polygon interiorPoly = InteriorPolygon;
            SktID containerGroupID = GetGroup().ID;
            Sectors tmpSectors = new Sectors(GetLevel().GetSectorsForGroup(containerGroupID));
            foreach (Sector tmpSector in tmpSectors)
            {
                Polygon sectorPoly = tmpSector.InteriorPolygon;
                if (interiorPoly.IsPolyInsidePoly(sectorPoly))
                {
                    bool addIt = false;
                    // A plain sector counts only for floors, using FlooringHole or Hole depending
                    // on the flag. A reference sector counts for floors when it spans height zero,
                    // and for ceilings when it spans CeilingHeight.
                    if (!tmpSector.IsRefObject)
                    {
                        if (!isCeiling)
                        {
                            addIt = subtractFlooringHole ? tmpSector.FlooringHole : tmpSector.Hole;
                        }
                    }
                    else
                    {
                        bool excludeFloor = tmpSector.FlooringHole && subtractFlooringHole;
                        // For example, base -1 and height 3 give a top of 2. The sector straddles
                        // the floor, so it counts for a floor when it excludes the floor behind it
                        // or is a flooring hole being subtracted.
                        bool part1 = (tmpSector.ExcludeFloorBehind || excludeFloor)
                            && !isCeiling && tmpSector.BaseHeight.LE0() && (tmpSector.BaseHeight + tmpSector.Height).GT0();
                        bool part2 = tmpSector.ExcludeCeilingAbove
                            && isCeiling && (tmpSector.BaseHeight.LT(CeilingHeight)) && (tmpSector.BaseHeight + tmpSector.Height).GE(CeilingHeight);
                        addIt = part1 || part2;
                    }
                    if (addIt)
                    {
                        holes.Add(sectorPoly);
                    }
                }
            }
            foreach (Shape shape in ShapeIterator.GetShapesOnSurface(this))
            {
                if (!isCeiling)
                {
                    // Shapes are checked for floors only. Ceiling calls subtract sector holes
                    // alone.
                    if ((subtractFlooringHole ? shape.FlooringHole : shape.Hole) && interiorPoly.IsPolyInsidePoly(shape.Poly))
                    {
                        holes.Add(shape.GetPolygon());
                    }
                }
            }
            Polygon.UnionPolysXY(ref holes);
            foreach (Polygon poly in holes)
            {
                area = area - poly.AreaXY();
            }
        }

        /// <summary>
        /// Subtracts, for every wall that IsNonConnected, either its ceiling area or its base area,
        /// chosen by the flag.
        /// </summary>
        public void SubtractFreeWallArea(string nameStr, ref double area, bool ceilingNotFloor)
        {
            IEnumerable<Wall> walls = GetWalls();
            double freeWallArea = 0.0;
            foreach (Wall freeWall in walls)
            {
                if (freeWall.IsNonConnected())
                {
                    if (ceilingNotFloor)
                    {
                        freeWallArea = freeWallArea + freeWall.GetCeilingArea();
                    }
                    else
                    {
                        freeWallArea = freeWallArea + freeWall.GetBaseArea();
                    }
                }
            }
            area = area - freeWallArea;
        }

        /// <summary>
        /// Adds each attached free-standing wall's footprint: the average length of its first two
        /// surface lines times thickness, minus its base or ceiling area. For example, lengths 100
        /// and 110 with thickness 6 give 105 × 6 = 630 before the subtraction.
        /// </summary>
        public void AddPonyWallArea_pre2016_04(ref double area, bool ceilingNotFloor)
        {
            IEnumerable<Wall> walls = GetWalls();
            double ponyWallArea = 0;
            foreach (Wall ponyWall in walls)
            {
                if (ponyWall.IsFreeStanding() && !ponyWall.IsNonConnected())
                {
                    List<WallSurface> surfaces = new List<WallSurface>(ponyWall.GetWallSurfaces());
                    double surfaceOneLength = surfaces[0].GetSurfaceLine().GetLength();
                    double surfaceTwoLength = surfaces[1].GetSurfaceLine().GetLength();
                    double averageLength = (surfaceOneLength + surfaceTwoLength) / 2.0;
                    if (ceilingNotFloor)
                    {
                        ponyWallArea = ponyWallArea + (averageLength * ponyWall.Thickness) - ponyWall.GetCeilingArea();
                    }
                    else
                    {
                        ponyWallArea = ponyWallArea + (averageLength * ponyWall.Thickness) - ponyWall.GetBaseArea();
                    }
                }
            }
            area = area + ponyWallArea;
        }
        /// <summary>
        /// Unlike the older variant, this also counts non-connected free-standing walls. It skips
        /// walls missing at both top and bottom, and it subtracts base or ceiling area only when
        /// the wall is present at that end.
        /// </summary>
        public void AddPonyWallArea(ref double area, bool ceilingNotFloor)
        {
            IEnumerable<Wall> walls = GetWalls();
            double ponyWallArea = 0;
            foreach (Wall ponyWall in walls)
            {
                if (ponyWall.IsFreeStanding())
                {
                    List<WallSurface> surfaces = new List<WallSurface>(ponyWall.GetWallSurfaces());
                    double surfaceOneLength = surfaces[0].GetSurfaceLine().GetLength();
                    double surfaceTwoLength = surfaces[1].GetSurfaceLine().GetLength();
                    double averageLength = (surfaceOneLength + surfaceTwoLength) / 2.0;
                    if (ponyWall.IsMissingAtTop(false) && ponyWall.isMissingAtBottom(false))
                    {
                        continue;
                    }
                    if (ceilingNotFloor && !ponyWall.IsMissingAtTop(true))
                    {
                        ponyWallArea = ponyWallArea + (averageLength * ponyWall.Thickness) - ponyWall.GetCeilingArea();
                    }
                    else if (!ceilingNotFloor && !ponyWall.isMissingAtBottom(false))
                    {
                        ponyWallArea = ponyWallArea + (averageLength * ponyWall.Thickness) - ponyWall.GetBaseArea();
                    }
                    else
                    {
                        // Reached when the end being measured is missing. The full footprint is
                        // added: for example, 630 with nothing subtracted.
                        ponyWallArea = ponyWallArea + (averageLength * ponyWall.Thickness);
                    }
                }
            }
            area = area + ponyWallArea;
        }
    }
}
