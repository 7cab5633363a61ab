/*
 * Detects walls on a temporary level that cross other walls. In self mode the other walls are on
 * the same temporary level; otherwise they are on a destination level. ValidateSelf and Validate
 * set _selfMode and then run ValidateTempWalls, which passes each temp wall to ValidateWall and
 * stops at the first wall with too many hits. ValidateWall first screens each pair through
 * IntersectTestRequired, which weighs bounding cubes, ValidateInfo ignore lists, shared or
 * coincident vertices, short connecting walls and colinear overlap. Only pairs that pass get the
 * geometric test IntersectTest picks by wall kind: sector, arced or straight. A true result from
 * the public methods means an intersection was found.
 */
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    using System;

    /// <summary>
    /// The mode and hit set live in fields between calls, so one instance runs one validation at a
    /// time. _selfMode is rewritten on every public call, and _intersectIDs is cleared at the start
    /// of each run.
    /// </summary>
    public class ValidateWallIntersection : IValidateWallIntersection
    {
        // The atEndPoint bits LineSeg.IntersectsXY gives: 1 this segment's P0, 2 its P1, 4 the
        // other's P0, 8 the other's P1. Vertex and AtIntersection mean any end; Colinear is a bit
        // IntersectsXY never sets (it reports collinear lines through its own out value).
        [Flags]
        private enum SegEndFlags : uint
        {
            Seg0End0 = 0x1,
            Seg0End1 = 0x2,
            Seg1End0 = 0x4,
            Seg1End1 = 0x8,
            Vertex = Seg0End0 | Seg0End1 | Seg1End0 | Seg1End1,
            AtIntersection = Vertex,
            Colinear = 0x10,
        }

        #region Construction
        /// <summary>
        /// multiWallMove enables the colinear overlap path in IntersectTestRequired. Every ignore,
        /// coincidence and flag query goes through valInfo.
        /// </summary>
        public ValidateWallIntersection(ValidateInfo valInfo, Level tempLevel, Level destLevel, bool multiWallMove = false)
        {
            _valInfo = valInfo;
            _pTempLevel = tempLevel;
            _pDestLevel = destLevel;
            _multiWallMove = multiWallMove;
            _intersectIDs = new HashSet<SktID>();
            _bc = Sketch.Sys.BoundingCube.Empty;
        }
        #endregion

        #region Interface
        /// <summary>
        /// Checks the temp level's walls against each other; _bc is left as it was.
        /// </summary>
        public bool ValidateSelf(Dictionary<SktID, Sketch.Sys.BoundingCube> tempCachedBoundingCubes, Dictionary<SktID, Sketch.Sys.BoundingCube> destCachedBoundingCubes, Document validationDoc)
        {
            _selfMode = true;
            return ValidateTempWalls(tempCachedBoundingCubes, destCachedBoundingCubes, validationDoc);
        }

        /// <summary>
        /// Stores the temp level's bounding cube in _bc before checking temp walls against the
        /// destination level.
        /// </summary>
        public bool Validate(Dictionary<SktID, Sketch.Sys.BoundingCube> tempCachedBoundingCubes, Dictionary<SktID, Sketch.Sys.BoundingCube> destCachedBoundingCubes, Document validationDoc)
        {
            _bc = _pTempLevel.GetBoundingCube();
            _selfMode = false;
            return ValidateTempWalls(tempCachedBoundingCubes, destCachedBoundingCubes, validationDoc);
        }
        #endregion

        #region Implementation
        private bool ValidateTempWalls(Dictionary<SktID, Sketch.Sys.BoundingCube> tempCachedBoundingCubes, Dictionary<SktID, Sketch.Sys.BoundingCube> destCachedBoundingCubes, Document validationDoc)
        {
            // Hits from an earlier run are dropped, so the set holds only walls found in this run.
            _intersectIDs.Clear();
            var tempWalls = _pTempLevel.GetWalls(true);
            foreach (Wall tempWall in tempWalls)
            {
                // Skipping happens only in self mode (see CanSkipTempWall).
                if (CanSkipTempWall(tempWall)) { continue; }
                // Returns on the first failing wall, so later temp walls are not tested and
                // _intersectIDs holds only the hits found up to that wall.
                if (ValidateWall(tempWall, tempCachedBoundingCubes, destCachedBoundingCubes, validationDoc)) { return true; }
            }
            // No temp wall exceeded its allowed hits; this is also the result when the level has
            // no walls.
            return false;
        }

        /// <summary>
        /// Tests one temp wall against the walls it could cross: the temp level's own walls in self
        /// mode, the destination level's otherwise. A required pair counts as a hit when the walls
        /// overlap colinearly or IntersectTest finds them crossing; a sector wall that may meet one
        /// wall at an attached end (CanHaveOneIntersection) passes with a single hit. Hit walls are
        /// kept in _intersectIDs.
        /// </summary>
        private bool ValidateWall(Wall tempWall, Dictionary<SktID, Sketch.Sys.BoundingCube> tempCachedBoundingCubes, Dictionary<SktID, Sketch.Sys.BoundingCube> destCachedBoundingCubes, Document validationDoc)
        {
            // A missing cache or a missing entry falls back to computing the cube from the wall
            // itself.
            if (tempCachedBoundingCubes == null || !tempCachedBoundingCubes.TryGetValue(tempWall.ID, out Sketch.Sys.BoundingCube tempBounds))
            {
                tempBounds = tempWall.GetBoundingCube();
            }
            Level otherLevel = _selfMode ? _pTempLevel : _pDestLevel;
            // A null cache becomes an empty one, so each lookup in IntersectTestRequired falls
            // back to computing the other wall's cube.
            Dictionary<SktID, Sketch.Sys.BoundingCube> otherCache = (_selfMode ? tempCachedBoundingCubes : destCachedBoundingCubes) ?? new Dictionary<SktID, Sketch.Sys.BoundingCube>();
            // Without a level to compare against, nothing is tested and the wall counts as
            // passing.
            if (otherLevel == null) { return false; }

            int hits = 0;
            foreach (Wall pOtherWall in otherLevel.GetWalls(true))
            {
                // In self mode both loops walk the same level, so the wall would otherwise be
                // tested against itself.
                if (pOtherWall.ID == tempWall.ID) { continue; }
                if (!IntersectTestRequired(tempWall, tempBounds, pOtherWall, otherCache, out bool colinearOverlap)) { continue; }
                if (colinearOverlap || IntersectTest(tempWall, pOtherWall, out bool _, out uint _))
                {
                    _intersectIDs.Add(pOtherWall.ID);
                    hits++;
                }
            }
            // Example: an unattached sector wall with one attached end and one hit gives 1 > 1,
            // which is false, so it passes; a second hit fails it. Any other wall fails on its
            // first hit.
            return hits > (CanHaveOneIntersection(tempWall) ? 1 : 0);
        }

        /// <summary>
        /// The test is chosen by wall kind in a fixed order. Sector checks come first, so a sector
        /// wall against an arced wall goes to SectorRoomIntersectTest with the sector as first
        /// argument. Arc tests run only when neither wall is a sector. colinear and atEnd are
        /// filled only by the sector-sector and straight paths, and ValidateWall discards both.
        /// </summary>
        private bool IntersectTest(Wall tempWall, Wall pOtherWall, out bool colinear, out UInt32 atEnd)
        {
            colinear = false;
            atEnd = 0;

            bool tempIsSector = tempWall.IsA(TypeID.SectorWall);
            bool destIsSector = pOtherWall.IsA(TypeID.SectorWall);
            if (tempIsSector && !destIsSector)
            {
                return SectorRoomIntersectTest(tempWall, pOtherWall, out colinear);
            }
            else if (!tempIsSector && destIsSector)
            {
                return SectorRoomIntersectTest(pOtherWall, tempWall, out colinear);
            }
            else if (tempIsSector)  // both sectors
            {
                // Two sector walls are compared only by their base center lines, and
                // IntersectsXY's result is returned with no end filtering.
                PointD tempBase0 = tempWall.GetBaseLineEndPoint(0);
                PointD tempBase1 = tempWall.GetBaseLineEndPoint(1);
                LineSeg tempCenterLine = new LineSeg(tempBase0, tempBase1);
                PointD destBase0 = pOtherWall.GetBaseLineEndPoint(0);
                PointD destBase1 = pOtherWall.GetBaseLineEndPoint(1);
                LineSeg destCenterLine = new LineSeg(destBase0, destBase1);
                PointD ptIntersection;
                return tempCenterLine.IntersectsXY(destCenterLine, out atEnd, out colinear, out ptIntersection);
            }
            else if (tempWall.IsArcedWall && !pOtherWall.IsArcedWall)
            {
                return ArcWallIntersectTest(tempWall, pOtherWall);
            }
            else if (!tempWall.IsArcedWall && pOtherWall.IsArcedWall)
            {
                return ArcWallIntersectTest(pOtherWall, tempWall);
            }
            else if (tempWall.IsArcedWall && pOtherWall.IsArcedWall && tempWall.ID != pOtherWall.ID)
            {
                return ArcArcIntersectTest(tempWall, pOtherWall);
            }

            // The surface line pairs are tried as (0,0), (0,1), (1,1), (1,0), changing one side at
            // a time so all four pairs are covered; the first hit stops the search.
            LineSeg tempLine = tempWall.GetSurfaceLine(0);
            LineSeg destLine = pOtherWall.GetSurfaceLine(0);
            if (WallSegIntersectTest(tempWall, pOtherWall, tempLine, destLine, out colinear, out atEnd)) { return true; }

            destLine = pOtherWall.GetSurfaceLine(1);
            if (WallSegIntersectTest(tempWall, pOtherWall, tempLine, destLine, out colinear, out atEnd)) { return true; }

            tempLine = tempWall.GetSurfaceLine(1);
            if (WallSegIntersectTest(tempWall, pOtherWall, tempLine, destLine, out colinear, out atEnd)) { return true; }

            destLine = pOtherWall.GetSurfaceLine(0);
            if (WallSegIntersectTest(tempWall, pOtherWall, tempLine, destLine, out colinear, out atEnd)) { return true; }

            return false;
        }

        /// <summary>
        /// A crossing away from every segment end is a hit. Other end contacts become hits only
        /// when the at-end flag is on, the walls share no vertex point, and the touching segment
        /// cuts the other wall's plan polygons.
        /// </summary>
        private bool WallSegIntersectTest(Wall tempWall, Wall pOtherWall, LineSeg segTemp, LineSeg segOther, out bool colinear, out UInt32 atEnd)
        {
            // When both walls have zero thickness, any intersection IntersectsXY reports is a hit,
            // ends included.
            bool ignoreRayIntersection = (pOtherWall.Thickness == 0.0 && tempWall.Thickness == 0.0);
            if (segTemp.IntersectsXY(segOther, out atEnd, out colinear))
            {
                if (ignoreRayIntersection || atEnd == 0) { return true; }
            }

            // If the ray is intersecting an end, and we want to check those cases.
            if (atEnd != 0 && ((uint)_valInfo.GetValidateFlags()).IsFlagOn((uint)ValidateInfo.VALIDATE_FLAGS.VAL_DO_WALL_INTERSECT_AT_END_TEST))
            {
                PointD basePtOtherV0 = pOtherWall.GetVertex(0).Point;
                PointD basePtOtherV1 = pOtherWall.GetVertex(1).Point;
                PointD basePtTempV0 = tempWall.GetVertex(0).Point;
                PointD basePtTempV1 = tempWall.GetVertex(1).Point;
                // Walls with exactly equal vertex points are joined rather than crossing, so the
                // end test stops here.
                if (basePtOtherV0 == basePtTempV0 || basePtOtherV0 == basePtTempV1 || basePtOtherV1 == basePtTempV0 || basePtOtherV1 == basePtTempV1) { return false; }

                Wall rayWall = null;
                LineSeg lineSeg = null;
                // Only a single end bit picks a wall. With 1 or 2, the temp segment's end touches,
                // so the temp segment is checked against the other wall's area; 4 or 8 is the
                // reverse. Combinations such as 5 (one end of each) leave rayWall null and give no
                // hit.
                if (atEnd == 1 || atEnd == 2)
                {
                    rayWall = pOtherWall;
                    lineSeg = segTemp;
                }
                else if (atEnd == 4 || atEnd == 8)
                {
                    rayWall = tempWall;
                    lineSeg = segOther;
                }
                if (rayWall != null)
                {
                    Polygons rayArea = new Polygons();
                    Polygons lineArea = new Polygons();
                    Polygons isected = new Polygons();
                    rayWall.GetPlanPolys(rayArea);
                    for (int i = 0; i < rayArea.Count; i++)
                    {
                        // Any plan polygon of the ray wall that the segment cuts is a hit;
                        // lineArea and isected are not read afterwards.
                        if (rayArea[i].LineIntersectXY(lineSeg, lineArea, isected)) { return true; }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Tests a sector wall's base line against the two surfaces of a room wall, using the
        /// chords of its surface polygons when the room wall is arced. A crossing at the sector
        /// line's own end is dropped when a dot product shows the sector normal pointing against
        /// the room surface's direction. A remaining crossing is a hit if the sector is not found
        /// on the destination level. It is also a hit if one of the sector's walls has an adjusted
        /// normal different from the room wall's, or a matching normal but is unattached.
        /// </summary>
        private bool SectorRoomIntersectTest(Wall pSectorWall, Wall pRoomWall, out bool colinear)
        {
            colinear = false;
            LineSeg[] roomSegs = new LineSeg[2];
            PointD intersectionTestVector;
            double oneSector;
            UInt32 atEnd;
            
            // The sector comes from Room1 when Room0 is not valid, else from Room0. It is looked
            // up on the destination level even in self mode.
            int isect = (!pSectorWall.Room0.IsValid()) ? (1) : (0);
            SktID sectorID = pSectorWall.GetRoomID(isect);
            Sector sectorMeBabe = _pDestLevel.GetByID<Sector>(sectorID);

            PointD roomNormal = pRoomWall.GetNormal();

            PointD startPt = pSectorWall.GetBaseLineEndPoint(0);
            PointD endPt = pSectorWall.GetBaseLineEndPoint(1);
            LineSeg sectorLine = new LineSeg(startPt, endPt);
            for (int i = 0; i < 2; i++)
            {
                startPt = pRoomWall.GetSurfacePt(i, 0);
                endPt = pRoomWall.GetSurfacePt(i, 1);
                roomSegs[i] = new LineSeg(startPt, endPt);
            }
            PointD sectorNormal = pSectorWall.GetNormal();
            bool RoomIsUsedFlag = pSectorWall.Room0.IsNone();
            // The sector normal is negated when Room0 is none, the same rule later applied to each
            // wall of the sector before comparing normals.
            if (RoomIsUsedFlag) { sectorNormal = -sectorNormal; }
            if (pRoomWall.IsArcedWall)
            {
                for (int i = 0; i < 2; i++)
                {
                    Polygons roomPolys = pRoomWall.GetSurfacePolys(i);
                    for (int j = 0; j < roomPolys.Count; j++)
                    {
                        // Each surface polygon is reduced to its P0–P1 chord, and roomSegs[i] is
                        // overwritten for each chord.
                        startPt = roomPolys[j].P0;
                        endPt = roomPolys[j].P1;
                        roomSegs[i] = new LineSeg(startPt, endPt);
                        intersectionTestVector = PointD.NormalizedVector(startPt, endPt);
                        if (sectorLine.IntersectsXY(roomSegs[i], out atEnd, out colinear, out PointD ptIntersection))
                        {
                            if (!atEnd.IsFlagOn((uint)SegEndFlags.Colinear))
                            {
                                // The end filter applies only to the first chord for the sector
                                // line's P0 and to the second chord for its P1.
                                if ((j == 0 && atEnd.IsFlagOn((uint)SegEndFlags.Seg0End0)) || (j == 1 && atEnd.IsFlagOn((uint)SegEndFlags.Seg0End1)))
                                {
                                    oneSector = sectorNormal.DotProduct(intersectionTestVector);
                                    // Example: with the sector line's P0 on the chord and a dot
                                    // product of -0.5, the contact is skipped. A dot of +0.5 at P0
                                    // falls through and may count.
                                    if ((atEnd.IsFlagOn((uint)SegEndFlags.Seg0End0) && oneSector < 0.0) ||
                                        (atEnd.IsFlagOn((uint)SegEndFlags.Seg0End1) && oneSector > 0.0))
                                    { continue; }
                                }
                                if (sectorMeBabe != null)
                                {
                                    
                                    // Returns on the first sector wall whose adjusted normal
                                    // differs from the room wall's, or matches but is unattached.
                                    // If every wall matches and is attached, this crossing is
                                    // passed over and the search continues.
                                    foreach (Wall roomWall in sectorMeBabe.GetWalls())
                                    {
                                        bool RoomIsUsedFlag2 = roomWall.Room0.IsNone();
                                        PointD sectorNor = roomWall.GetNormal();
                                        if (RoomIsUsedFlag2) { sectorNor = -sectorNor; }
                                        if (sectorNor != roomNormal || (sectorNor == roomNormal && !roomWall.IsAttached()))
                                        { 
                                            return true; 
                                        }
                                    }
                                }
                                else
                                {
                                    // With no sector found, any crossing that survives the end
                                    // filter is a hit.
                                    return true;
                                }
                            }
                        }
                    }   
                }
            }
            else
            {
                // For a straight room wall, the wall's own direction vector is used for both
                // surface lines.
                intersectionTestVector = pRoomWall.GetVector();
                for (int i = 0; i < 2; i++)
                {
                    LineSeg roomSeg = roomSegs[i];
                    DataIsSegOnSeg2D onSeg = DataCalculators.SegOnSeg2D(sectorLine, roomSeg);
                    // If any of the four projection distances SegOnSeg2D reports is below
                    // epsilonVWI, this surface line is skipped entirely.
                    if (onSeg.A0ProjDistSq < SysCore.epsilonVWI ||
                        onSeg.A1ProjDistSq < SysCore.epsilonVWI ||
                        onSeg.B0ProjDistSq < SysCore.epsilonVWI ||
                        onSeg.B1ProjDistSq < SysCore.epsilonVWI) { continue; }

                    if (sectorLine.IntersectsXY(roomSeg, out atEnd, out colinear, out PointD ptIntersection))
                    {
                        if (!atEnd.IsFlagOn((uint)SegEndFlags.Colinear))
                        {
                            // Unlike the arced branch, any end bit from either segment enters the
                            // dot product test, though only the sector line's end bits can cause a
                            // skip.
                            if (atEnd.IsFlagOn((uint)SegEndFlags.Vertex))
                            {
                                oneSector = sectorNormal.DotProduct(intersectionTestVector);
                                if ((atEnd.IsFlagOn((uint)SegEndFlags.Seg0End0) && oneSector < 0.0) ||
                                    (atEnd.IsFlagOn((uint)SegEndFlags.Seg0End1) && oneSector > 0.0))
                                { continue; }
                            }
                            if (sectorMeBabe != null)
                            {
                                
                                // Same rule as the arced branch: the first differing or unattached
                                // sector wall makes the crossing a hit.
                                foreach (Wall roomWall in sectorMeBabe.GetWalls())
                                {
                                    bool RoomIsUsedFlag3 = roomWall.Room0.IsNone();
                                    PointD sectorNor = roomWall.GetNormal();
                                    if(RoomIsUsedFlag3) { sectorNor = -sectorNor; }
                                    if (sectorNor != roomNormal || (sectorNor == roomNormal && !roomWall.IsAttached()) )
                                    {
                                        return true; 
                                    }
                                }
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Ends within 10.0 of each other count as connected. A straight wall joined to the arc at
        /// both ends is a hit at once. An unconnected wall hits when any arc face meets any of its
        /// surface lines, except for a single crossing at a surface line's end when a short wall
        /// links the two. A wall joined at one end hits only when the whole arc meets its base line
        /// more than 1.0 from both arc ends.
        /// </summary>
        private bool ArcWallIntersectTest(Wall pArc, Wall pWall)
        {
            bool wallConnected = false;
            PointD wallStart = pWall.GetBaseLineEndPoint(0);
            PointD wallEnd = pWall.GetBaseLineEndPoint(1);
            PointD arcStart = pArc.GetBaseLineEndPoint(0);
            PointD arcEnd = pArc.GetBaseLineEndPoint(1);
            if (wallStart.IsEqualByDistanceXY(arcStart, 10.0) ||
                wallStart.IsEqualByDistanceXY(arcEnd, 10.0))
            {
                wallConnected = true;
            }
            if (wallEnd.IsEqualByDistanceXY(arcStart, 10.0) ||
                wallEnd.IsEqualByDistanceXY(arcEnd, 10.0))
            {
                // Both ends of the wall meet arc ends, so the pair is reported as intersecting
                // straight away.
                if (wallConnected) { return true; }
                wallConnected = true;
            }
            if (!wallConnected)
            {
                // Computed once before the loops because it depends on neither the face nor the
                // surface line.
                bool shortWallConnected = ConnectedByShortWall(pArc, pWall);
                for (int i = 0; i < 2; i++)
                {
                    Arc sectorArc = pArc.GetArcInfo(i);
                    for (int j = 0; j < 2; j++)
                    {
                        PointD startPt = pWall.GetSurfacePt(j, 0);
                        PointD endPt = pWall.GetSurfacePt(j, 1);
                        int hitNum = sectorArc.IntersectLine(startPt, endPt, out PointD intersectPt1, out PointD intersectPt2);
                        if (hitNum > 0)
                        {
                            // More than one crossing, or any crossing when no short wall links the
                            // two, is a hit.
                            if (!shortWallConnected || hitNum > 1) { return true; }
                            if (!intersectPt1.IsEqualByDistanceXY(startPt) && !intersectPt1.IsEqualByDistanceXY(endPt)) { return true; }
                        }
                    }
                }
            }
            else
            {
                Arc sectorArc = pArc.GetArcInfo();
                int hitNum = sectorArc.IntersectLine(wallStart, wallEnd, out PointD intersectPt1, out PointD intersectPt2);
                if (hitNum > 0)
                {
                    // The tolerance here is 1.0, far tighter than the 10.0 used to decide the
                    // connection.
                    if (!intersectPt1.IsEqualByDistanceXY(arcStart, 1.0) &&
                        !intersectPt1.IsEqualByDistanceXY(arcEnd, 1.0))
                    { return true; }

                    if (hitNum == 2 && 
                        !intersectPt2.IsEqualByDistanceXY(arcStart, 1.0) &&
                        !intersectPt2.IsEqualByDistanceXY(arcEnd, 1.0))
                    { return true; }
                }
            }

            return false;
        }

        /// <summary>
        /// Arcs are joined when an end of arc0 is within 100.0 of an end of arc1. samePt keeps
        /// arc0's end at the joint and stays at Origin when the arcs are not joined. Unjoined arcs
        /// hit on any face crossing or on overlapping radius bands around a shared center. Joined
        /// arcs hit on crossings away from the joint, or when the path from the joint to a face
        /// crossing cuts an opposite face.
        /// </summary>
        private static bool ArcArcIntersectTest(Wall pArc0, Wall pArc1)
        {
            PointD arc0Start = pArc0.GetBaseLineEndPoint(0);
            PointD arc0End = pArc0.GetBaseLineEndPoint(1);
            PointD arc1Start = pArc1.GetBaseLineEndPoint(0);
            PointD arc1End = pArc1.GetBaseLineEndPoint(1);

            PointD samePt = PointD.Origin;
            bool connected = false;
            if (arc0Start.IsEqual(arc1Start, 100.0) || arc0Start.IsEqual(arc1End, 100.0))
            {
                samePt = arc0Start;
                connected = true;
            }
            else if (arc0End.IsEqual(arc1Start, 100.0) || arc0End.IsEqual(arc1End, 100.0))
            {
                samePt = arc0End;
                connected = true;
            }
            if (!connected)
            {
                // For unjoined arcs, any crossing between any pair of faces is a hit. The face
                // radii are kept for the concentric test below.
                double[] rads0 = new double[2];
                double[] rads1 = new double[2];
                for (int seg0 = 0; seg0 < 2; seg0++)
                {
                    Arc arc0Info = pArc0.GetArcInfo(seg0);
                    rads0[seg0] = arc0Info.Radius;
                    for (int seg1 = 0; seg1 < 2; seg1++)
                    {
                        Arc arc1Info = pArc1.GetArcInfo(seg1);
                        rads1[seg1] = arc1Info.Radius;
                        if (arc0Info.IntersectArc(arc1Info, out PointD intersectPt1, out PointD intersectPt2) > 0)
                        { return true; }
                    }
                }
                PointD arc0Center = pArc0.GetArcCenter();
                PointD arc1Center = pArc1.GetArcCenter();
                // Centers closer than half the summed thickness count as the same center; for
                // example, thicknesses 6 and 8 give 7.
                double centerEps = (pArc0.Thickness + pArc1.Thickness) * 0.5f;
                if (arc0Center.IsEqual(arc1Center, centerEps))
                {
                    Arc arc0Info = pArc0.GetArcInfo();
                    Arc arc1Info = pArc1.GetArcInfo();
                    if (arc0Info.IsPointOnArc(arc1Info.StartPt) ||
                        arc0Info.IsPointOnArc(arc1Info.EndPt) ||
                        arc1Info.IsPointOnArc(arc0Info.StartPt) ||
                        arc1Info.IsPointOnArc(arc0Info.EndPt))
                    {
                        // Example: arc0 faces at radii 100 and 110, and arc1 faces at 105 and 115.
                        // Since 105 lies strictly inside (100, 110), the bands overlap and the
                        // pair is a hit. A radius equal to a bound does not count.
                        double rad0min = Math.Min(rads0[0], rads0[1]);
                        double rad0max = Math.Max(rads0[0], rads0[1]);
                        if ((rads1[0] > rad0min && rads1[0] < rad0max) ||
                            (rads1[1] > rad0min && rads1[1] < rad0max))
                        { return true; }
                        double rad1min = Math.Min(rads1[0], rads1[1]);
                        double rad1max = Math.Max(rads1[0], rads1[1]);
                        if ((rads0[0] > rad1min && rads0[0] < rad1max) ||
                            (rads0[1] > rad1min && rads0[1] < rad1max))
                        { return true; }
                    }
                }
            }
            else
            {
                Arc arc0Info = pArc0.GetArcInfo();
                Arc arc1Info = pArc1.GetArcInfo();
                int hitNum = arc0Info.IntersectArc(arc1Info, out PointD intersectPt1, out PointD intersectPt2);
                if (hitNum > 0)
                {
                    // Example: thicknesses 6 and 8 give 8, which is raised to 100; a wall 150
                    // thick gives 150. Crossings within that distance of the joint are not hits.
                    double thresh = pArc0.Thickness > pArc1.Thickness ? pArc0.Thickness : pArc1.Thickness;
                    thresh = Math.Max(thresh, 100.0);
                    if (!intersectPt1.IsEqualByDistanceXY(samePt, thresh))
                    { return true; }
                    if (hitNum == 2 && !intersectPt2.IsEqualByDistanceXY(samePt, thresh))
                    { return true; }
                }

                // For each crossing between faces, a line from the joint to the first crossing
                // point that cuts the opposite face of either arc is a hit. intersectPt2 and
                // intersectPt3 are overwritten here.
                for (int seg0 = 0; seg0 < 2; seg0++)
                {
                    Arc arc0Info0 = pArc0.GetArcInfo(seg0);
                    for (int seg1 = 0; seg1 < 2; seg1++)
                    {
                        Arc arc1Info1 = pArc1.GetArcInfo(seg1);
                        hitNum = arc0Info0.IntersectArc(arc1Info1, out intersectPt1, out intersectPt2);
                        if (hitNum > 0)
                        {
                            Arc arc0Info1 = pArc0.GetArcInfo(seg0.Other());
                            if (arc0Info1.IntersectLine(samePt, intersectPt1, out intersectPt2, out PointD intersectPt3) != 0)
                            {
                                return true;
                            }
                            Arc arc1Info0 = pArc1.GetArcInfo(seg1.Other());
                            if (arc1Info0.IntersectLine(samePt, intersectPt1, out intersectPt3, out intersectPt2) != 0)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when the pair must go through IntersectTest, and false to skip it.
        /// colinearOverlap is set only on the multi-wall-move colinear path. The checks run in a
        /// fixed order and the first decisive one wins. So the arc shared-vertex check, bounding
        /// cubes, the extra arc flag and center line crossings come before the shared vertex, short
        /// wall, sector room and ignore rules that would otherwise skip the pair.
        /// </summary>
        private bool IntersectTestRequired(Wall tempWall, Sketch.Sys.BoundingCube tempBounds, Wall pOtherWall, Dictionary<SktID, Sketch.Sys.BoundingCube> cachedBoundingCubes, out bool colinearOverlap)
        {
            colinearOverlap = false;
            
            SktID sharedVert = pOtherWall.GetSharedVert(tempWall);
            // An arced temp wall sharing a vertex with the other wall is still tested when the
            // other wall's base line cuts the whole arc twice, before any bounding or ignore
            // filter.
            if (tempWall.IsArcedWall && tempWall.ID != pOtherWall.ID && sharedVert.IsValid())
            {
                PointD wallStart = pOtherWall.GetBaseLineEndPoint(0);
                PointD wallEnd = pOtherWall.GetBaseLineEndPoint(1);
                Arc arcInfo = tempWall.GetArcInfo();
                // get sector if line is on the arc
                if (arcInfo.IntersectLine(wallStart, wallEnd, out PointD sect1, out PointD sect2) == 2) { return true; }
            }
            // Bounding and ignore filters apply only against the destination level. The cache here
            // is never null because ValidateWall replaces a null one. The cubes must overlap in XY
            // with tolerance 1.0.
            if (!_selfMode)
            {
                if (!cachedBoundingCubes.TryGetValue(pOtherWall.ID, out Sketch.Sys.BoundingCube testBounds))
                {
                    testBounds = pOtherWall.GetBoundingCube();
                }
                if (!testBounds.OverlapsXY(ref tempBounds, 1.0, true)) 
                {   return false; }
                if (_valInfo.IsIgnore(pOtherWall.ID)) { return false; }
            }
            // With this flag on, any pair involving an arced wall is tested, bypassing every later
            // filter.
            if (((uint)_valInfo.GetValidateFlags()).IsFlagOn((uint)ValidateInfo.VALIDATE_FLAGS.VAL_DO_EXTRA_ARCWALL_TEST))
            {
                if (tempWall.IsArcedWall || pOtherWall.IsArcedWall)
                {
                    if (tempWall.ID != pOtherWall.ID)
                    {
                        return true;
                    }
                    return false;
                }
            }

            if (!tempWall.IsA(TypeID.SectorWall) && !pOtherWall.IsA(TypeID.SectorWall))
            {
                LineSeg centerLine = tempWall.GetCenterLine();
                LineSeg otherCline = pOtherWall.GetCenterLine();
                if (centerLine.IntersectsXY(otherCline, out uint atEnd, out bool colinear, out PointD ptIntersect))
                {
                    // Center lines crossing away from every end require the test, regardless of
                    // the shared vertex or ignore rules below.
                    if (!atEnd.IsFlagOn((uint)SegEndFlags.Colinear) && !atEnd.IsFlagOn((uint)SegEndFlags.AtIntersection)) { return true; }
                }
                // colinear comes from the IntersectsXY call above, even when that call returned
                // false.
                if (colinear && tempWall.ID != pOtherWall.ID && _multiWallMove)
                {
                    if (!EditPrimitive.ValidateWallsColinear(centerLine, otherCline) ||
                        !EditPrimitive.ValidateWallsColinear(otherCline, centerLine))
                    {
                        // The overlap is reported through colinearOverlap, so ValidateWall counts
                        // a hit without calling IntersectTest.
                        colinearOverlap = true;
                        return true;
                    }                    
                }
            }

            // With CheckConnectedWalls off, walls that share a vertex are skipped unless that
            // vertex is marked for the arc test.
            if (!((uint)_valInfo.GetValidateFlags()).IsFlagOn((uint)ValidateInfo.VALIDATE_FLAGS.CheckConnectedWalls) && sharedVert.IsValid())
            {
                if (_valInfo.IsArcTestVert(sharedVert)) { return true; }
                return false;
            }
            // Look for small wall(s) connecting the two (soon to be non-overlapping) walls being tested
            // would otherwise put them too close for WALK_QL.
            if (!tempWall.IsArcedWall)
            {
                if (ConnectedByShortWall(tempWall, pOtherWall)) { return false; }
            }
            
            // Two sector walls are tested only when they share an interior room.
            if (tempWall.IsA(TypeID.SectorWall) && pOtherWall.IsA(TypeID.SectorWall))
            {
                if (!tempWall.SharesInteriorRoomWith(pOtherWall))
                {
                    return false;
                }
            }

            // Walls on the ValidateInfo ignore lists are skipped. In non-self mode, a mod-ignored
            // temp wall also skips other walls that touch an ignored vertex.
            if (_valInfo.IsModIgnore(pOtherWall.ID)) { return false; }
            if (_selfMode && _valInfo.IsMergeIgnore(pOtherWall.ID)) { return false; }
            if (!_selfMode && _valInfo.IsModIgnore(tempWall.ID))
            {
                if (_valInfo.IsIgnoreVert(pOtherWall.V0) || _valInfo.IsIgnoreVert(pOtherWall.V1))
                { return false; }
            }

            if (!_selfMode)
            {
                // Any of the four vertex pairs that ValidateInfo reports as coincident skips the
                // pair.
                SktID pOtherWallV0 = pOtherWall.V0, pOtherWallV1 = pOtherWall.V1, tempWallV0 = tempWall.V0, tempWallV1 = tempWall.V1;
                if (_valInfo.IsCoincidentVert(pOtherWallV0, tempWallV0) ||
                    _valInfo.IsCoincidentVert(pOtherWallV0, tempWallV1) ||
                    _valInfo.IsCoincidentVert(pOtherWallV1, tempWallV0) ||
                    _valInfo.IsCoincidentVert(pOtherWallV1, tempWallV1))
                { return false; }
            }

            return true;
        }

        private bool CanSkipTempWall(Wall tempWall)
        {
            // Temp walls are skipped only in self mode, and only when ValidateInfo lists them as
            // merge- or mod-ignored.
            if (!_selfMode) { return false; }
            return (_valInfo.IsMergeIgnore(tempWall.ID) || _valInfo.IsModIgnore(tempWall.ID));
        }

        private static bool CanHaveOneIntersection(Wall pWall)
        {
            // An unattached sector wall with at least one attached end may meet the wall at that
            // end, so ValidateWall allows it one hit.
            return (pWall.IsA(TypeID.SectorWall) && !pWall.IsAttached() && (pWall.IsEndAttached(0) || pWall.IsEndAttached(1)));
        }
        
        /// <summary>
        /// Looks for a wall at one of tempWall's vertices that also touches one of pOtherWall's
        /// vertices and is short. Short means IsReallyShort, allowed zero length, or a center line
        /// no longer than twice the thicker of the two walls; for example, thicknesses 4 and 6 give
        /// a limit of 12. Each vertex and wall is looked up on the temp level first, then on the
        /// destination level. Any that cannot be found ends the search with false.
        /// </summary>
        private bool ConnectedByShortWall(Wall tempWall, Wall pOtherWall)
        {
            LevelVertex pOtherV0 = _pTempLevel.GetByID<LevelVertex>(pOtherWall.V0);
            if (pOtherV0 == null) { pOtherV0 = _pDestLevel.GetByID<LevelVertex>(pOtherWall.V0); }
            if (pOtherV0 == null) { return false; }
            LevelVertex pOtherV1 = _pTempLevel.GetByID<LevelVertex>(pOtherWall.V1);
            if (pOtherV1 == null) { pOtherV1 = _pDestLevel.GetByID<LevelVertex>(pOtherWall.V1); }
            if (pOtherV1 == null) { return false; }

            for (int i = 0; i < 2; i++)
            {
                LevelVertex pTempVert = _pTempLevel.GetByID<LevelVertex>(tempWall.GetVertexID(i));
                if (pTempVert == null) { pTempVert = _pDestLevel.GetByID<LevelVertex>(tempWall.GetVertexID(i)); }
                if (pTempVert == null) { return false; }
                for (int j = 0; j < pTempVert.Count; j++)
                { 
                    SktID wallId = pTempVert.GetWallID(j);
                    if (pOtherV0.ContainsWall(wallId) || pOtherV1.ContainsWall(wallId))
                    {
                        Wall pWall = _pTempLevel.GetByID<Wall>(wallId);
                        if (pWall == null) { pWall = _pDestLevel.GetByID<Wall>(wallId); }
                        if (pWall == null) { return false; }
                        if (pWall.IsReallyShort() || _valInfo.CanBeZeroLength(pWall.ID))
                        { return true; }
                        if (pWall.GetCenterLine().GetLength().LE(2.0 * Math.Max(tempWall.Thickness, pOtherWall.Thickness)))
                        { return true; }
                    }
                }
            }
            return false;
        }
        #endregion

        #region Data
        private ValidateInfo _valInfo;
        private Level _pTempLevel;
        private Level _pDestLevel;
        /// <summary>
        /// Set by each public call. True makes the temp level the other side and enables the
        /// self-mode ignore rules; false uses the destination level with bounding and coincidence
        /// filters.
        /// </summary>
        bool _selfMode;
        /// <summary>
        /// Empty from construction until Validate stores the temp level's cube.
        /// </summary>
        private Sketch.Sys.BoundingCube _bc;
        /// <summary>
        /// IDs of walls counted as hits in the current run, across all temp walls tested so far.
        /// </summary>
        private HashSet<SktID> _intersectIDs;
        /// <summary>
        /// Fixed at construction; enables the colinear overlap hit in IntersectTestRequired.
        /// </summary>
        bool _multiWallMove;
        #endregion
    }
}
