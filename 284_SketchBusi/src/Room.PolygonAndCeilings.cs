using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;


namespace Sketch.Busi
{
    /// <summary>
    /// This business logic class represents an area that is physically separated from other 
    /// Rooms by Walls.  Rooms contain self-contained geometry and have a locality of context, e.g. 
    /// the walls of a Room may have different DefaultWallSpecID's from the walls of another Room. 
    /// Rooms share Walls; in other words, a Wall will have a Room with side[0] and/or a Room with
    /// side[1].  This wall has a unique ID but the Room shares that ID.  As Rooms break walls, the 
    /// wall or portion of wall left with only one Room will have nothing on the other side.  This
    /// takes care of Rooms with "holes" in them.  You only need to directly address the interface
    /// of a Room in regards to its Side[0] geometry, the Side[1] geometry is handled by the Wall
    /// which provides a standard means to access the Side[1] geometry which is typically 
    /// references its "other" side.  A Room has a defined local coordinate system that is consisten with
    /// that of it's embedded arcs.  The X-axis of the local coordinate system that is anchored at the
    /// Level's coordinate origin and in the plane of it's polygon makes an angle with the horizontal, 
    /// with atan2(RoomNormal.Y, RoomNormal.X) = ArcAngle.  The Y-axis of the local coordinate system 
    /// is in the plane of the polygon and perpendicular to the X-axis.  The sign of the Y-axis is such
    /// that the positive side of the Y-axis has an angle 90 degrees greater than the X-axis.  Also the
    /// y-axis points "up".  The local coordinate system can be easily obtained through a call to
    /// GetNextCoordTransform(WorldCoordType.ROOM, WorldCoordType.LEVEL, Level) which returns a transform
    /// with the origin on the Level's origin.  There are also convenience functions to get the ArcAngle,
    /// vertical plane, and horizontal vector and rotation directly.
    /// </summary>
    public partial class Room : Group, ICanHostShape, IHasPolygon, IHasGroup, IDumpableObject
    {
        #region Image Resources

        public string GetImageResID(PropID id)
        {
            switch (id)
            {
                case PropID.RISER_COUNT:
                    return "illus.propsnr.jpg";
                case PropID.RISER_HEIGHT:
                    return "illus.propsrh.png";
                case PropID.TOTAL_RISE:
                    return "illus.propstr.jpg";
                case PropID.TREAD_BASE_HEIGHT:
                    return "illus.propstbh.jpg";
                case PropID.TREAD_DEPTH:
                    return "illus.propstd.png";
                case PropID.TREAD_OVERHANG:
                    return "illus.propsto.png";
                default:
                    switch (CeilingType)
                    {
                        case CeilingTypeID.FLAT_CEILING:
                            switch (id)
                            {
                                case PropID.CeilingType:
                                    return IsA(TypeID.Staircase) ? "illus.propcfst.png" : "illus.propcf.jpg";
                                case PropID.CeilingHeight:
                                case PropID.HEIGHT_TOP:
                                    return IsA(TypeID.Staircase) ? "illus.propcf1.jpg" : "illus.propcf0.jpg";
                                case PropID.HEIGHT_BASE:
                                    return IsA(TypeID.Staircase) ? "illus.propcf2.jpg" : null;
                                case PropID.HEIGHT_LEVEL:
                                    return IsA(TypeID.Staircase) ? "illus.propsclt.jpg" : null;
                                default:
                                    return null;
                            }

                        case CeilingTypeID.STEPPED_CEILING:
                            switch (id)
                            {
                                case PropID.CeilingType:
                                    return "illus.propcst.jpg";
                                case PropID.HEIGHT_TOP:
                                    return "illus.propcst1.jpg";
                                case PropID.HEIGHT_BASE:
                                    return "illus.propcst2.jpg";
                                case PropID.STEP_LENGTH:
                                    return "illus.propcst3.jpg";
                                default:
                                    return null;
                            }

                        case CeilingTypeID.SLOPED_CEILING:
                            switch (id)
                            {
                                case PropID.CeilingType:
                                    return IsA(TypeID.Staircase) ? "illus.propcsls.jpg" : "illus.propcsl.jpg";
                                case PropID.CeilingHeight:
                                case PropID.HEIGHT_TOP:
                                    return IsA(TypeID.Staircase) ? "illus.propcsl1.jpg" : "illus.propcsl3.jpg";
                                case PropID.TallWall:
                                    return "illus.propcsl4.jpg";
                                case PropID.HEIGHT_BASE:
                                    return IsA(TypeID.Staircase) ? "illus.propcsl2.jpg" : null;
                                default:
                                    return null;
                            }

                        case CeilingTypeID.PEAKED_CEILING:
                            switch (id)
                            {
                                case PropID.CeilingType:
                                    return "illus.propcpk.jpg";
                                case PropID.CeilingHeight:
                                    return "illus.propcpk1.jpg";
                                case PropID.DistanceToPeak:
                                    return "illus.propcpk4.jpg";
                                case PropID.PeakHeight:
                                    return "illus.propcpk3.jpg";
                                case PropID.TallWall:
                                    return "illus.propcpk2.jpg";
                                default:
                                    return null;
                            }

                        case CeilingTypeID.TRAY_CEILING:
                            switch (id)
                            {
                                case PropID.CeilingType:
                                    return "illus.propctray.jpg";
                                case PropID.CeilingHeight:
                                    return "illus.propctray_height.jpg";
                                case PropID.TrayHeight:
                                    return "illus.propctray_open_height.jpg";
                                case PropID.TrayDistance:
                                    return "illus.propctray_opening.png";
                                case PropID.TrayRecessDistance:
                                    return "illus.propctray_recess.png";
                                default:
                                    return null;
                            }
                        case CeilingTypeID.ATTIC_CEILING:
                            switch (id)
                            {
                                case PropID.CeilingType:
                                    return "illus.propcat.jpg";
                                case PropID.CeilingHeight:
                                    return "illus.propcat1.jpg";
                                case PropID.DistanceToAttic:
                                    return "illus.propcat2.jpg";
                                case PropID.AtticHeight:
                                    return "illus.propcat4.jpg";
                                case PropID.AtticWidth:
                                    return "illus.propcat3.jpg";
                                case PropID.TallWall:
                                    return "illus.propcat7.jpg";
                                default:
                                    return null;
                            }
                        case CeilingTypeID.NON_STANDARD_CEILING:  // formerly known as client control
                            return null;
                        default:
                            return null;
                    }
            }
        }

        #endregion

        public bool ValidateTrayValues(double height, double openingDist, double recessedDist)
        {
            if (height == 0d) return false;
            TRAY tray = new TRAY
            {
                height = height,
                openingDistance = openingDist,
                recessedDistance = recessedDist
            };
            Polygon rmPoly = new Polygon();
            Polygon trayPoly = new Polygon();
            Polygons walls = new Polygons();
            return GetTrayCeilingPolys(tray, rmPoly, trayPoly, walls);
        }

        #region Geometry
        /// <param name="exterior"> If true the exterior line of the walls is returned.  If
        /// false the center line of the walls is returned.
        /// </param>
        public Polygon GetRoomPolygon(bool exterior, bool removeMissing)
        {
            return GetRoomPolygon(exterior, removeMissing, true);
        }

        /// <param name="exterior"> If true the exterior line of the walls is returned.  If
        /// false the center line of the walls is returned.
        /// </param>
        public Polygon GetRoomPolygon(bool exterior, bool removeMissing, bool coalesceSides)
        {
            return GetRoomPolygon(exterior, removeMissing, coalesceSides, false, null);
        }

        public Polygon GetRoomPolygon(bool exterior, bool removeMissing, bool coalesceSides, List<Wall> correspondingWalls)
        {
            return GetRoomPolygon(exterior, removeMissing, coalesceSides, false, correspondingWalls);
        }

        /// <summary>
        /// Builds the room outline by walking the wall surfaces adjacent to this room and placing
        /// one or more vertices at each junction between consecutive surfaces. Returns an empty
        /// polygon when the room has no attached walls, or when a surface has no geometry or no
        /// junction point can be found.
        /// </summary>
        public Polygon GetRoomPolygon(bool exterior, bool removeMissing, bool coalesceSides, bool forStairPoly, List<Wall> correspondingWalls)
        {
            var poly = new Polygon();
            Level level = GetLevel();
            Wall wall = null;
            SktIDs wallIDs = new SktIDs();


            // Build up connected wall chain
            foreach (Wall w in GetWalls())
            {
                if (w.IsFreeStanding() == false)
                {
                    // With the adjacent-wall option active, zero-length walls are never chosen as
                    // the starting wall, but their IDs still go into wallIDs. The adjacency search
                    // can therefore pass through them.
                    if (WallIssuesFlags.GetAdjacentWallIDActive)
                    {
                        if (!w.IsZeroLength())
                            wall = w;
                    }
                    else
                    {
                        wall = w;
                    }

                    // Every attached wall is added to wallIDs, while wall keeps only the last one
                    // accepted. If every attached wall is zero-length under the flag, wall stays
                    // null and an empty polygon is returned.
                    wallIDs.Add(w.ID);
                }

            }

            if (wall == null)
            {
                return poly;
            }


            int side = wall.GetSide(ID);
            // The surface on this room's side is the inside face. The other side gives the
            // exterior line.
            side = exterior ? side.Other() : side;


            var startSurface = wall.GetSurface(side);
            var adjSurfaces = level.FindAdjacentWallSurfaces(startSurface, wallIDs);

            if (forStairPoly)
            {
                // For the stair outline, missing staircase walls and walls missing above the
                // stairs are traced along their opposite surface instead of the surface facing
                // this room.
                for (int i = 0; i < adjSurfaces.Count; i++)
                {
                    WallBase wb = adjSurfaces[i].GetWall();
                    if (wb.IsA(TypeID.StaircaseWall))
                    {
                        if (wb.IsMissing() || (wb as StaircaseWall).WallType == StaircaseWallType.MISSING_ABOVE_STAIRS)
                        {
                            adjSurfaces[i] = wb.GetSurface(adjSurfaces[i].Side.Other());
                        }
                    }
                }
            }

            bool singleArcRoom = false;
            // Consecutive surface pairs wrap around: the last surface is paired with the first,
            // which closes the polygon.
            for (int index = 0, len = adjSurfaces.Count; index < len; index++)
            {
                WallSurface ws1 = adjSurfaces[index];
                WallSurface ws2 = adjSurfaces[index + 1 == len ? 0 : index + 1];

                bool[] isArc = new bool[2];
                LineSeg[] line = new LineSeg[2];

                for (int j = 0; j < 2; j++)
                {
                    WallSurface ws = (j == 0) ? ws1 : ws2;
                    var w = (Wall)ws.GetWall();
                    if (w.IsArcedWall)
                    {
                        isArc[j] = true;
                        continue;
                    }

                    // A missing wall is traced through a detached clone that keeps the original
                    // IDs and is reset to DefaultWallThickness. The live wall in the model is left
                    // untouched.
                    if (removeMissing && w.IsMissing())
                    {
                        Wall newW = w.CloneKeepIDs<Wall>();
                        newW.DeleteAttachedObjects();
                        newW.MakeThisAndAllAttachedWallsDirty();

                        newW.SetThickness(DefaultWallThickness, false);
                        newW.InitRawSurfaces();

                        ws = newW.GetSurface(ws.Side);
                    }

                    if (ws.GetSurfacePolyNoCopy().Count == 0)
                    {
                        // Something about this wall geom is bad since the surface geom is bad.
                        // Returning gives us a better fail with a better stack trace.
                        poly.Clear();
                        return poly;
                    }

                    line[j] = ws.GetSurfaceLine();
                }

                bool bothArcs = true;
                for (int k = 0; k < isArc.Length; k++)
                {
                    if (isArc[k] == false)
                    {
                        bothArcs = false;
                        break;
                    }
                }

                // When both surfaces are arcs, the arc surface is ws2 and add is true, so the
                // arc's own points are appended. When only ws1 is an arc, add is false: only the
                // connection to ws2 is placed, because ws1's points were appended when it was ws2
                // of the previous pair.
                if (bothArcs)
                {
                    bool allArcConcave = AddArcLineToPoly(poly, ws2, ws1, true);
                    // The concave flag is kept only for the first pair. It decides whether, at the
                    // last pair, trailing points that overlap the start need to be trimmed.
                    if (index == 0)
                        singleArcRoom = allArcConcave;
                }
                else if (isArc[0])
                {
                    bool anyArcConcave = AddArcLineToPoly(poly, ws1, ws2, false);
                    if (index == 0)
                        singleArcRoom = anyArcConcave;
                }
                else if (isArc[1])
                {
                    AddArcLineToPoly(poly, ws2, ws1, true);
                }
                else
                {
                    // check for singleArcWall when ends to be iterated
                    if (index == len - 1 && singleArcRoom)
                    {
                        // In a room with an extended arc at the start, the last straight junction
                        // can loop back over the first vertex. Points are removed from the end
                        // back to the first side that contains P0, which keeps the outline from
                        // folding over itself.
                        PointD p = poly.P0;
                        int i;
                        for (i = poly.Count - 2; i >= 0; i--)
                        {
                            if (poly.GetSide(i).SnapTXY(p).Range0_1())
                                break;
                        }
                        for (int j = 0, n = i >= 0 ? poly.Count - 1 - i : 0; j < n; j++)
                            poly.RemovePoint(poly.Count - 1);
                    }
                    if (line[0] == null || line[1] == null)
                    {
                        return new Polygon();
                    }

                    // Both surface lines are extended by twice the maximum wall thickness, so
                    // walls that stop short of each other at a corner still meet.
                    LineSeg l1 = line[0].Extend(DimDefs.MaxWallThickness * 2.0, LineSeg.ExtendDirection.Both);
                    LineSeg l2 = line[1].Extend(DimDefs.MaxWallThickness * 2.0, LineSeg.ExtendDirection.Both);

                    // Find where to put next vertex...
                    PointD v1 = l1.GetVector();
                    PointD v2 = l2.GetVector();
                    uint inter;
                    PointD ptXY;

                    // The normal case: one vertex at the corner where the two extended surface
                    // lines cross. correspondingWalls gets ws2's wall for that vertex.
                    if (l1.IntersectsXY(l2, out inter, out bool overlap, out ptXY))
                    {
                        poly.AddPoint(ptXY);
                        if (correspondingWalls != null)
                            correspondingWalls.Add((Wall)ws2.GetWall());
                    }
                    // If the walls overlap there is no intersection point, so we go with the centerline wall end points.
                    else if (overlap)
                    {
                        // Here each vertex is paired with its wall in correspondingWalls, so the
                        // list stays the same length as the added points.
                        PointD p0 = line[0].P0.NoZ();
                        PointD p1 = line[1].P0.NoZ();

                        poly.AddPoint(p0);
                        poly.AddPoint(p1);

                        if (correspondingWalls != null)
                        {
                            correspondingWalls.Add((Wall)ws1.GetWall());
                            correspondingWalls.Add((Wall)ws2.GetWall());
                        }
                    }
                    // If the walls are parallel they don't have an intersection point either, so in that case we
                    // need to determine which end points of the centerline walls to use as the rectangle vertices.
                    else if (v1.IsEqualOrOpposite(v2))
                    {
                        WallBase w1 = ws1.GetWall();
                        WallBase w2 = ws2.GetWall();

                        // Parallel neighbours only form a junction if they share an end. When they
                        // don't (-1), no vertex can be placed and an empty polygon is returned.
                        int e1 = w1.GetSharedEnd(w2);
                        int e2 = w2.GetSharedEnd(w1);

                        if (e1 == -1 || e2 == -1) return new Polygon(); // < Fixes Crash

                        PointD pl1 = line[0].GetPoint(e1).NoZ();
                        PointD pl2 = line[1].GetPoint(e2).NoZ();
                        // A perpendicular line through the midpoint of the two shared ends is
                        // dropped onto both surface lines. For example, with ends 0.2 apart, the
                        // line is 0.4 long and centred on the midpoint, which gives one square
                        // step across the thickness change.
                        PointD cvPt = PointD.GetMidPoint(pl1, pl2);
                        PointD cvPt2 = v1.RotateXY90() + cvPt;
                        double maxCVLen = (pl1 - cvPt).Magnitude;
                        LineSeg ls1 = LineSeg.CreateExtended(cvPt, cvPt2, maxCVLen * 2, LineSeg.ExtendDirection.Both);
                        PointD outP1, outP2;

                        var i1 = ls1.IntersectsXY(line[0], out inter, out overlap, out PointD intPt1);
                        var i2 = ls1.IntersectsXY(line[1], out inter, out overlap, out PointD intPt2);

                        if (i1 && i2)
                        {
                            outP1 = intPt1;
                            outP2 = intPt2;
                            poly.AddPoint(outP1);
                            poly.AddPoint(outP2);
                        }
                        else
                        {
                            poly.AddPoint(pl1);
                            poly.AddPoint(pl2);
                        }

                        if (correspondingWalls != null)
                        {
                            correspondingWalls.Add((Wall)ws1.GetWall());
                            correspondingWalls.Add((Wall)ws2.GetWall());
                        }
                    }
                    // If one of the walls has a length of 0, no intersection point can be found.
                    // For this case, just use the point of the non-zero wall.
                    // Zero-length walls may occur as a result of moving their endpoints via python interface.
                    else if (l1.GetLengthXY() == 0.0)
                    {
                        PointD p1 = line[0].P0.NoZ();
                        poly.AddPoint(p1);

                        if (correspondingWalls != null)
                            correspondingWalls.Add((Wall)ws1.GetWall());
                    }
                    // And here, l2 is the zero-length wall.
                    else if (l2.GetLengthXY() == 0.0)
                    {
                        PointD p2 = line[1].P0.NoZ();
                        poly.AddPoint(p2);

                        if (correspondingWalls != null)
                            correspondingWalls.Add((Wall)ws2.GetWall());
                    }
                }

            }
            // Cleanup is skipped when correspondingWalls is filled. Removing or merging points
            // would break the one-to-one link between vertices and walls.
            if (correspondingWalls == null)
            {
                poly.RemoveDuplicatePointsXY();
                if (coalesceSides)
                {
                    poly.CoalesceColinearSides();
                    // Tails shorter than the squared minimum wall thickness are trimmed. This
                    // value is an area-like tolerance, not a length.
                    poly.TrimTails(DimDefs.MinWallThickness * DimDefs.MinWallThickness, true);
                }
            }
            return poly;
        }

        private PointD ForcePointOnFloor(PointD pt, Level level)
        {
            return pt.SetZ(level.FloorElev + this.FloorLevelOffset);
        }

        /// <summary>
        /// Adds the junction between an arced wall and its neighbour. When add is true, it also
        /// appends the arc's surface points, oriented from the shared end. Returns true when an
        /// extended-arc intersection replaced earlier points, and the caller treats that as the
        /// concave case.
        /// </summary>
        private bool AddArcLineToPoly(Polygon poly, WallSurface arcSurf, WallSurface otherSurf, bool add)
        {
            bool allArcsConcave = false;

            WallBase arcWall = arcSurf.GetWall();
            bool isConcave = arcWall.IsArcConcave();
            WallBase otherWall = otherSurf.GetWall();
            var o1 = arcWall.GetSharedEnd(otherWall);

            PointD? point1 = null, point2 = null;

            // Establish on which end of otherWall the arcWall is connected
            // to and which side of arcWall is on the interior of the room.
            var arcSide = arcSurf.Side;
            Arc arcInfo = arcWall.GetArcInfo(arcSide);
            // Which arc end meets the neighbour depends on both the shared-end index and
            // concavity. Concavity flips the arc's start/end orientation relative to the room.
            var useEndPt = ((o1 != 0) != isConcave);

            // Get the pt just on the arcSide of arcWall
            PointD arcPt = useEndPt ? arcInfo.EndPt : arcInfo.StartPt;
            var otherPt = otherWall.GetSharedEnd(arcWall);
            bool extendedArc = false;

            PointD intPt0 = PointD.Origin;

            // Set up for all reasonable cases of otherWall an arcWall
            PointD intPt1 = PointD.Origin;
            int ptsFound = 0;
            if (otherWall.IsArcedWall == false)
            {
                // A straight neighbour only gets an arc intersection for a staircase wall pairing:
                // a full or partly missing arc stair wall meeting a missing stair wall. The
                // missing wall's surface is then extended to meet the arc.
                if (arcWall.IsA(TypeID.StaircaseWall) && otherWall.IsA(TypeID.StaircaseWall))
                {
                    StaircaseWall arcStair = (StaircaseWall)arcWall;
                    StaircaseWall otherStair = (StaircaseWall)otherWall;
                    if ((arcStair.WallType == StaircaseWallType.FULL || arcStair.WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS) &&
                        (otherStair.WallType == StaircaseWallType.MISSING || otherStair.WallType == StaircaseWallType.MISSING_ABOVE_STAIRS))
                    {
                        intPt0 = ExtendAndCheckForIntersections(otherSurf, arcSurf);
                        ptsFound++;
                    }
                }
            }
            else
            {
                Arc arc2 = otherWall.GetArcInfo(otherSurf.Side);
                ptsFound = arcInfo.IntersectArc(arc2, out intPt0, out intPt1);
            }

            if (ptsFound > 0)
            {
                // With two arc-arc intersections, the second point is taken.
                point1 = (ptsFound == 1) ? intPt0 : intPt1;
                extendedArc = true;
            }
            else
            {
                point2 = otherSurf.GetSurfaceLine().GetPoint(otherPt);
            }

            var missingStairs = false;
            if (otherWall.IsA(TypeID.StaircaseWall))
            {
                missingStairs = (otherWall as StaircaseWall).WallType == StaircaseWallType.MISSING_ABOVE_STAIRS;
            }

            // This runs when exactly one of the two walls is missing, counting
            // missing-above-stairs as missing. The missing wall's faces don't line up with the
            // other wall, so the vertex comes from the arc end's cross-thickness line meeting the
            // neighbour's extended surface. It is used only if that point is nearer the
            // neighbour's far end than any arc intersection.
            if (arcWall.IsMissing() ^ (otherWall.IsMissing() || missingStairs))
            {
                PointD p11 = arcWall.GetArcSurfacePt(arcSide.Other(), o1);
                LineSeg l2 = new LineSeg(arcPt, p11);
                LineSeg l1 = otherSurf.GetSurfaceLine();
                PointD regPt = l1.GetPoint(otherPt.Other());
                l1 = l1.Extend(DimDefs.MaxWallThickness * 2.0, LineSeg.ExtendDirection.Both);

                // !!! This used to just use the arcSurf.surfPts, but if the arc is extended
                // the line segments for the arc wall don't match up with the surface points.
                // In this case we need extended line segs.
                // New version checks for intersection before checking alternative intersection !!!

                if (!DoAnyArcSegsIntersectWithLineSeg(l1, arcSurf) &&
                    l1.IntersectsXY(l2, out uint inter, out bool overlap, out PointD intPt))
                {
                    if (!point1.HasValue || intPt.Distance2D(regPt) < point1.Value.Distance2D(regPt))
                    {
                        point2 = intPt;
                        point1 = arcPt;
                        extendedArc = false;
                    }
                }
            }

            if (!point1.HasValue)
                point1 = arcPt;
            if (add && point2.HasValue)
                poly.AddPoint(point2.Value);
            // Add correct connection point
            var p23 = point1.Value;
            // An extended arc can overlap points already placed. Points are removed back to the
            // first side that contains the new connection point, but only up to 4 of them, so the
            // outline is never gutted when the match lies far back.
            if ((!add || otherWall.IsArcedWall) && extendedArc)
            {
                allArcsConcave = true;
                // This means we need to remove points up to extended position
                int i;
                int rCount = 1;
                for (i = poly.Count - 2; i >= 0; i--, rCount++)
                {
                    if (poly.GetSide(i).SnapTXY(p23).Range0_1())
                        break;
                }
                if (poly.Count > 0 && rCount <= 4)
                {
                    for (int j = 0; j < rCount; j++)
                        poly.RemovePoint(poly.Count - 1);
                }
            }

            poly.AddPoint(p23);
            if (!add && point2.HasValue)  // This is the other option if we don't need to add the first point
                poly.AddPoint(point2.Value);

            // Add all the points of the arc
            // Decide if last point is added (start of the new wall)

            if (add)
            {
                // The first arc point is skipped because it is the connection point already added.
                GeomD arc = arcWall.GetArcedSurfacePoints(arcSide);
                if (arc != null)
                {
                    if (useEndPt)
                    {
                        arc.Reverse();
                    }

                    for (int i = 1; i < arc.Count; i++)
                    {
                        PointD p24 = arc[i];
                        poly.AddPoint(p24);
                    }
                }

            }
            return allArcsConcave;
        }

        // Checks if any surface sections of an arc wall intersect with a line segment.
        private static bool DoAnyArcSegsIntersectWithLineSeg(LineSeg otherSurfSeg, WallSurface arcSurf)
        {
            List<Polygon> arcList = arcSurf.GetArcedSurfacePolys();
            foreach (var poly in arcList)
            {
                LineSeg arcSeg = poly.GetSide(0);
                if (otherSurfSeg.IntersectsXY(arcSeg))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Extends both end segments of the arc and the neighbour's surface line, and intersects
        /// them. When both ends hit, it returns the hit whose parameter along the unextended line
        /// lies nearer the line's midpoint (t = 0.5). For example, t values of 0.9 and 0.4 give
        /// 0.4.
        /// </summary>
        private PointD ExtendAndCheckForIntersections(WallSurface otherSurf, WallSurface arcSurf)
        {
            double extension = DimDefs.MaxWallThickness * 2.0;

            // Extends 2x maxWallThickness to make sure intersections will be found
            LineSeg l1 = otherSurf.GetSurfaceLine();
            l1 = l1.Extend(DimDefs.MaxWallThickness * 2.0, LineSeg.ExtendDirection.Both);

            List<Polygon> arcList = arcSurf.GetArcedSurfacePolys();
            LineSeg arcStart = arcList[0].GetSide(0);
            LineSeg arcEnd = arcList[arcList.Count - 1].GetSide(0);
            arcStart = arcStart.Extend(extension, LineSeg.ExtendDirection.Both);
            arcEnd = arcEnd.Extend(extension, LineSeg.ExtendDirection.Both);
            var r1 = arcStart.IntersectsXY(l1, out uint inter, out bool overlap, out PointD intPt1);
            var r2 = arcEnd.IntersectsXY(l1, out inter, out overlap, out PointD intPt2);

            // Check both intersection points
            if (r1 && r2)
            {
                LineSeg l2 = otherSurf.GetSurfaceLine();

                var t1 = l2.SnapT(intPt1);
                var t2 = l2.SnapT(intPt2);

                var d1 = t1 - 0.5;
                var d2 = t2 - 0.5;

                if (Math.Abs(d1).LT(Math.Abs(d2)))
                {
                    return intPt1;
                }
                return intPt2;
            }
            if (!r1)
            {
                return intPt2;
            }
            return intPt1;
        }

        public Polygon GetStaircasePolygon()
        {
            // !!! This is used by the Schematic Generator specifically for staircase geometry !!!
            // !!! If touching this function try not to mess up what it is supposed to do !!!
            // !!! Try not to add any basic building wall support to it !!!

            Polygon stairPoly = new Polygon();
            // A rectangular interior polygon is copied as it is. Otherwise the centre-line outline
            // is rebuilt without coalescing sides and placed at the floor elevation.
            if (_interiorPoly.IsRectangle(false))
            {
                stairPoly.Set(_interiorPoly);
                return stairPoly;
            }

            Level lev = GetLevel();
            stairPoly = GetRoomPolygon(false, false, false);
            stairPoly.SetZs(FloorLevelOffset + lev.FloorElev);
            return stairPoly;
        }
        #endregion

        #region AutoRoom Framing Opts
        public void InitializeFromOpts(IFloorConstrOpts opts)
        {
            // A null opts leaves every floor setting unchanged. Null cast-beam strings are stored
            // as empty strings.
            if (opts == null) return;
            // Floor Const
            FloorConstruction = opts.FloorConst;
            SetFloorCenters(opts.FramingFloorCenter);
            SetFloorJoists(opts.FramingFloorJoists);
            SetRimBoard(opts.RimBoard);
            FloorSheathing = opts.FramingFloorSheathing;

            SetFloorBeams(opts.FramingFloorBeams);
            SetFloorDoBeams(opts.FramingFloorDoBeams);

            // Slab
            SlabThickness = opts.SlabFloorThickness;
            SlabIsReinforced = opts.SlabFloorIsReinforced;
            SlabRebarSize = opts.SlabFloorRebarSize;
            SlabVertSpacing = opts.SlabFloorVertSpacing;
            SlabHorzSpacing = opts.SlabFloorHorzSpacing;

            // Cast Beam
            _castBeamBeamBlock = opts.CastBeamBeamBlock ?? string.Empty;
            _castBeamInsulation = opts.CastBeamInsulation ?? string.Empty;
            _castBeamSlab = opts.CastBeamSlab ?? string.Empty;
            _castBeamReinforce = opts.CastBeamReinforce ?? string.Empty;
            _castBeamReinforceMesh = opts.CastBeamReinforceMesh ?? string.Empty;
            _castBeamFloorScreed = opts.CastBeamFloorScreed ?? string.Empty;
        }
        #endregion

        #region Wall Updates
        /// <summary>
        /// Opens the surfaces of partly or fully missing-above-stairs walls against their highest
        /// valid staircase. The far side is opened too when its ID is in bothIDs or no room lies on
        /// that side.
        /// </summary>
        public void UpdateStaircaseWalls(HashSet<SktID> bothIDs)
        {
            foreach (Wall w in GetWalls())
            {
                if (w.IsA(TypeID.StaircaseWall))
                {
                    StaircaseWall swall = (StaircaseWall)w;
                    if (swall.WallType == StaircaseWallType.MISSING_ABOVE_STAIRS
                        || swall.WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS)
                    {
                        Staircase stair = swall.GetHighestStaircase();
                        if (stair != null && stair.IsValidShape())
                        {
                            int side = swall.GetSide(ID);
                            swall.MakeSurfaceOpen(stair, side, false);
                            if (bothIDs.Contains(swall.ID) || swall.GetRoomID(side.Other()).IsNone())
                                swall.MakeSurfaceOpen(stair, side.Other(), false);
                        }
                    }
                }
            }
        }

        public void UpdateRoomUnderStaircaseWalls(Staircase stair)
        {
            foreach (Wall w in GetWalls())
            {
                if (w.IsA(TypeID.StaircaseWall))
                {
                    StaircaseWall swall = (StaircaseWall)w;
                    int side = swall.GetSide(ID);
                    swall.UpdateUnderStairSurfaces(stair, side);
                }
            }
        }
        #endregion

        /// <summary>
        /// Looks for a wall whose normal, flipped to face out of this room, equals the given normal
        /// exactly. When none matches, it falls back to the first wall, and it throws if the room
        /// has no walls.
        /// </summary>
        public Wall GetWall(PointD normal)
        {
            foreach (Wall w in GetWalls())
            {
                if (w.HasSurfaces() == false)
                    continue;

                PointD n = w.GetNormal();
                if (w.Room0 != ID)
                    n = -n;

                if (n == normal)
                    return w;
            }
            return GetWalls().First();
        }


        /// <summary>
        /// For sloped ceilings, rise is added only for rooms that are not staircases.
        /// </summary>
        public double GetMaxCeilingHeight()
        {
            double height = CeilingHeight;

            // Check for variable ceiling
            switch (CeilingType)
            {
                case CeilingTypeID.PEAKED_CEILING:
                    height += GetPeakedCeiling().PeakRise;
                    break;
                case CeilingTypeID.ATTIC_CEILING:
                    height += GetAtticCeiling().AtticRise;
                    break;
                case CeilingTypeID.SLOPED_CEILING:
                    if (!IsA(TypeID.Staircase))
                    {
                        height += GetSlopedCeiling().Rise;
                    }
                    break;
            }

            return height;
        }

        public Room GetOtherRoom(Wall wallref)
        {
            if (wallref == null) return null;
            int mySide = wallref.GetSide(ID);
            // Wall sides are 0 and 1, so (side + 1) % 2 picks the opposite side.
            int otherSide = (mySide + 1) % 2;
            return wallref.GetRoom(otherSide);
        }

        public PointD GetOrientationFromWallIntoRoom(Wall wall)
        {
            if (wall.Room0 == this.ID)
                return wall.GetNormal();
            if (wall.Room1 == this.ID)
                return -wall.GetNormal();
            // Returns the zero vector when this room is on neither side of the wall.
            return PointD.Origin;
        }

        #region Roof Methods

        /// <summary>
        /// Adds a shed roof to the level for this room. If auto-creation fails, the roof is deleted
        /// and null is returned. Names and codes are captured before the roof is added, so the new
        /// roof's name can be made unique against the existing ones.
        /// </summary>
        public StdRoof2 CreateRoof()
        {
            Level level = this.GetLevel();
            Namespace names = new Namespace();
            Namespace codes = new Namespace();

            // Make Namespaces of current dimensioned names and codes for later name comparison
            level.GetDimensionedNamesAndCodes(names, codes, null);

            StdRoof2 stdroof = level.AddChildObject<StdRoof2>();
            stdroof.SetRoofType(RoofType.Shed, true, false);
            stdroof.CustomRoomAttach = ID;
            bool success = stdroof.CreateAutoRoof(this);
            if (!success)
            {
                level.DeleteByID(stdroof.ID);
                return null;
            }

            // Ensure unique name/code
            level.MakeNamesUnique(names, codes, stdroof, true, true);

            level.InsertGroupingElement(stdroof);

            _attachedRoof = stdroof.ID;

            return stdroof;
        }

        #endregion

        #region Walls
        /// <summary>
        /// Duplicate wall IDs are ignored.
        /// </summary>
        public void AddWallID(SktID newID)
        {
            if (!ContainsWall(newID))
            {
                _walls.Add(newID);
            }
        }

        public void RemoveWallID(SktID id)
        {
            _walls.RemoveID(id);
        }

        public bool ReplaceWallID(SktID oldID, SktID newID)
        {
            return _walls.ReplaceID(oldID, newID);
        }

        public void ClearWallIDs()
        {
            _walls.Clear();
        }

        public bool ReplaceWallID(SktID oldID, SktIDs newIDs)
        {
            return _walls.ReplaceID(oldID, newIDs);
        }

        public void SetWallIDs(SktIDs ids)
        {
            _walls.Clear();
            _walls.AddRange(ids);
        }
        #endregion

        #region Floor Properties
        /// <summary>
        /// The old floor offset is captured before the new height and above flag are stored. Wall
        /// bases, reference points and shapes are then shifted by the difference.
        /// </summary>
        public void SetFloorProps(double height, bool above)
        {
            double oldValue = this.FloorLevelOffset;
            _above = above;
            _floorHeight = height;

            this.UpdateWallBases(oldValue);
            this.UpdateRefPtsHeight(oldValue);
            ShapeVisitor.UpdateHeights(this, FloorLevelOffset - oldValue);
        }

        public void SetFloorProps(double height, bool above, ref UpdateType updateFlags)
        {
            updateFlags |= UpdateType.Room | UpdateType.Room | UpdateType.Room;
            SetFloorProps(height, above);
        }
        #endregion

        #region Ceiling Methods
        /// <summary>
        /// These getters create the ceiling child only when the current ceiling type matches.
        /// Otherwise they may return null.
        /// </summary>
        public SlopedCeiling GetSlopedCeiling()
        {
            SlopedCeiling ceiling = GetFirstChildOfType<SlopedCeiling>();
            if (ceiling == null && _ceilingType == CeilingTypeID.SLOPED_CEILING)
                ceiling = AddChildObject<SlopedCeiling>();
            return ceiling;
        }

        public PeakedCeiling GetPeakedCeiling()
        {
            PeakedCeiling ceiling = GetFirstChildOfType<PeakedCeiling>();
            if (ceiling == null && _ceilingType == CeilingTypeID.PEAKED_CEILING)
                ceiling = AddChildObject<PeakedCeiling>();
            return ceiling;
        }

        public AtticCeiling GetAtticCeiling()
        {
            AtticCeiling ceiling = GetFirstChildOfType<AtticCeiling>();
            if (ceiling == null && _ceilingType == CeilingTypeID.ATTIC_CEILING)
                ceiling = AddChildObject<AtticCeiling>();
            return ceiling;
        }

        /// <summary>
        /// Callers need the matching ceiling object to exist, since the ceiling is dereferenced
        /// without a null check.
        /// </summary>
        public void GetCeilingRidges(LineSegs ridges)
        {
            if (ridges == null)
                return;
            switch (_ceilingType)
            {
                case CeilingTypeID.PEAKED_CEILING:
                    PeakedCeiling p = GetPeakedCeiling();
                    LineSeg ls = new LineSeg(p.Ridge.P0, p.Ridge.P1);
                    ridges.Add(ls);
                    break;
                case CeilingTypeID.ATTIC_CEILING:
                    AtticCeiling ac = GetAtticCeiling();
                    LineSeg ls0 = new LineSeg(ac.NearRidge.P0, ac.NearRidge.P1);
                    LineSeg ls1 = new LineSeg(ac.FarRidge.P0, ac.FarRidge.P1);
                    ridges.Add(ls0);
                    ridges.Add(ls1);
                    break;
            }
        }
        #endregion

        public Polygon InteriorPolygon => new Polygon(_interiorPoly);

        public bool IsDimensionedInClient()
        {
            return _ceilingType == CeilingTypeID.NON_STANDARD_CEILING;
        }
    }
}
