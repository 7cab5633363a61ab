/*
 * Prepares rooms for automatic placement of line items such as outlets, switches and fixtures, and
 * adds those items to the host. GetOrderedWallSurfaces picks a start wall at one extreme vertex of
 * the room and asks the level for the loop of surfaces that follows it. GetPlacementSegs walks
 * that loop, orients each surface toward the next one, and hands any openings to
 * AddWallOpeningSegs, which splits the surface into wall and opening segments with placement
 * heights and flags. AddRefPoint then creates a reference point or a fitted sector at a chosen
 * point and records its line items through AddItem. The level, host and name/code namespaces
 * captured by the constructor are shared by every call, and sector failures collect in _errorList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// Base for room-level placement tools; subclasses use its protected helpers and may narrow
    /// IsValidGroup.
    /// </summary>
    public class AutoPlacementBase
    {
        #region Constants

        /// <summary>
        /// AddWallOpeningSegs breaks a wall at any opening whose span crosses this height. An
        /// opening taller than this value whose base is below DEFAULT_GFI_HEIGHT also blocks
        /// location 2 placement on its segment.
        /// </summary>
        public const double DEFAULT_SWITCH_HEIGHT = 6096;
        public const double DEFAULT_GFI_HEIGHT = 5334; // 48 inches
        /// <summary>
        /// Used both as the minimum gap before an opening that gets its own wall segment and as the
        /// minimum length a segment needs for location 2 items.
        /// </summary>
        public const double OUTLET_WIDTH = 508;        // 20 inches
        /// <summary>
        /// Subtracted from an opening's base height to get the location 1 height of the segment
        /// under that opening.
        /// </summary>
        public const double OUTLET_SYMBOL_HEIGHT = 1143.0; //45 inches
        #endregion

        #region Member Variables
        /// <summary>
        /// A stretch of one wall surface to place items on, either straight (lineSeg) or arced
        /// (arc). For arcs built in GetPlacementSegs, lineSeg holds the chord in walking direction.
        /// The flags and heights say whether, and at what height, location 1 and location 2 items
        /// may go on it.
        /// </summary>
        public class PlacementSegment
        {
            #region Properties

            /// <summary>
            /// Arc length for arced segments, otherwise the straight XY length of lineSeg.
            /// </summary>
            public double GetSegLength()
            {
                if (arc != null)
                    return arc.Value.Length;
                else
                    return lineSeg.GetLengthXY();
            }

            /// <summary>
            /// Steps offset from initialPt along the segment. Once loopBack is true, steps go
            /// backward. On a forward pass that leaves the segment, it flips to a backward step and
            /// sets loopBack for the caller. After a switch, or on any backward step on an arc, the
            /// point is pushed 2 * offset sideways to the side inside the room. For example, with
            /// offset 100 on a line, a forward point off the segment becomes initialPt minus 100
            /// along the segment and is then moved 200 along the surface normal.
            /// </summary>
            public PointD GetPoint(PointD initialPt, double offset, Room pRoom, ref bool loopBack)
            {
                // A negative offset walks against the segment direction.
                PointD pt = GetPoint(initialPt, loopBack ? -offset : offset);
                bool switchDir = false;

                // The test for running off the end is only made on a forward pass; once looping
                // back, the caller keeps the backward direction.
                if (!loopBack)
                {
                    if (arc == null)
                        loopBack = !lineSeg.IsPtOnSegXY(pt);
                    else
                        loopBack = !arc.Value.IsPointOnArc(pt);

                    if (loopBack)
                    {
                        pt = GetPoint(initialPt, -offset);
                        switchDir = true;
                    }
                }

                // On a line the sideways direction is the wall surface normal; on an arc it is the
                // radial direction from the arc center through the point.
                if( switchDir || 
                    (loopBack && arc != null))
                {
                    PointD tmpVec;

                    if(arc == null)
                        tmpVec = wallSurf.GetSurfaceNormal();
                    else
                        tmpVec = arc.Value.GetVecFromCenter(pt);

                    tmpVec = tmpVec.ScaledVectorXY(2.0 * offset);
                    PointD tmpPt = pt + tmpVec;
                    // The polygon test picks the side. If the shifted point is outside the room,
                    // the point is moved by the same amount the other way instead.
                    if (pRoom.GetRoomPolygon(true,true).IsPtInside(tmpPt))
                        pt = tmpPt;
                    else
                        pt -= tmpVec;
                }

                return pt;
            }

            /// <summary>
            /// Straight segments scale the segment vector by offset. Arcs delegate to GetPointOnArc
            /// and negate the offset when arcReversed, so a positive offset follows the walking
            /// direction in both cases.
            /// </summary>
            public PointD GetPoint(PointD initialPt, double offset)
            {
                PointD pt;
                if (arc == null)
                {
                    PointD v = lineSeg.GetVector() * offset;
                    pt = (initialPt + v);
                }
                else
                    pt = arcReversed ? arc.Value.GetPointOnArc(initialPt, -offset) : arc.Value.GetPointOnArc(initialPt, offset);

                return pt;
            }

            #endregion
            #region Member Variables

            /// <summary>
            /// Straight geometry of the segment. For arcs this is only the chord and does not drive
            /// GetPoint.
            /// </summary>
            public LineSeg lineSeg;
            /// <summary>
            /// Non-null marks an arced segment; every geometry branch checks this first.
            /// </summary>
            public Arc? arc;
            /// <summary>
            /// True when walking runs from the arc's EndPt to its StartPt; GetPoint and the
            /// splitting code swap ends and offsets accordingly.
            /// </summary>
            public bool arcReversed;
            /// <summary>
            /// Both placement flags start true and are only cleared by the height and length checks
            /// in GetPlacementSegs and AddWallOpeningSegs.
            /// </summary>
            public bool loc1Placeable = true;
            public bool loc2Placeable = true;
            /// <summary>
            /// Height for location 1 items. It is set from the preferred height and lowered under
            /// openings.
            /// </summary>
            public double loc1PlacementHeight;
            /// <summary>
            /// Opening type of the opening this segment spans; it is only set for opening segments
            /// and whole missing-wall segments.
            /// </summary>
            public WOPTypeID wopType;
            /// <summary>
            /// True when the spanned opening starts at the floor and is at least the default door
            /// height for the level's unit system.
            /// </summary>
            public bool isMissingWall;

            public double usedEnd1Length;
            public double usedEnd2Length;
            /// <summary>
            /// Surface the segment came from; GetPoint uses its normal for sideways moves.
            /// </summary>
            public WallSurface wallSurf;

            #endregion
        }

        /// <summary>
        /// Left null when the constructor receives a null level; IsMetric then returns false.
        /// </summary>
        protected Level             _pLevel; // this should be a passed Backdrop level
        /// <summary>
        /// Host interface taken from the level. It is used to read, add, modify and delete line
        /// items.
        /// </summary>
        [NonSerialized]
        protected IHost _iHost;

        /// <summary>
        /// Filled with the level's existing dimensioned names and codes in the constructor. Both
        /// are passed to MakeNamesUnique for every new reference point and sector, so names created
        /// earlier in a run count as taken.
        /// </summary>
        protected Namespace         names = new Namespace();
        protected Namespace         codes = new Namespace();
        /// <summary>
        /// Collects one "roomCode : itemCode" line for each sector that could not be set up.
        /// </summary>
        protected string            _errorList;
        #endregion


        #region Constructor

        /// <summary>
        /// Constructor stores the level on which autowiring will occur.
        /// </summary>
        /// <param name="pLevel">Level reference</param>
        protected AutoPlacementBase( Level pLevel)
        {
            // With a null level the constructor stops here, so the level, host and namespaces stay
            // unset.
            if (pLevel == null)
                return;

            _pLevel = pLevel;
            // Validation on the names namespace is turned off before the level fills both
            // namespaces.
            names.SetValidation(false);
            _pLevel.GetDimensionedNamesAndCodes(names, codes);

            _iHost = _pLevel.Host;
        }
        #endregion

        #region IAutoWire Member Functions

        /// <summary>
        /// Gets a list of rooms from objs that are valid groups for this autowire tool
        /// </summary>
        /// <param name="objs"></param>
        /// <returns>Room objects that are valid for AutoWiring</returns>
        public Rooms GetValidGroups(Bases objs)
        {
            // Capacity is sized to the input count. Each object passes through the virtual
            // IsValidGroup, so subclasses decide which groups qualify.
            Rooms  objsOut = new Rooms(objs.Count);
            foreach (Base grp in objs)
            {
                if( IsValidGroup(grp))
                    objsOut.Add(grp as Room);
            }

            return objsOut;
        }

        #endregion

        #region protected methods

        public bool IsMetric
        {
            // Also guards against the null level left by the constructor.
            get { return _pLevel != null && _pLevel.GetIsMetric(); }
        }

        /// <summary>
        /// Generic checking for a group, checks for null
        /// </summary>
        /// <param name="grp">group to check for validity</param>
        /// <returns>true if group is valid for autowiring</returns>
        public virtual bool IsValidGroup(Base grp)
        {
            // The base rule accepts any non-null object.
            return grp != null;
        }

        /// <summary>
        /// Removes all items of the given type, and all sub-objects
        /// </summary>
        /// <param name="pRoom">Room that items are owned by.</param>
        /// <param name="itemType">type of items to remove.</param>
        protected void RemoveItems( Room pRoom, AlgorithmType itemType)
        {
            // Host line items of itemType are deleted for the room's group first. The group's
            // dimensioned objects of the same algorithm type are then removed. Sectors and
            // reference lines are batched for CopyGroupsAndSectors.Delete, and everything else is
            // deleted from the level one ID at a time.
            Group pGroup = pRoom.GetGroup();
            // cache items for removal in ValidateDelete
            List<uint> removeIDs = new List<uint>();
            _iHost.GetAllLinItemIDs((uint)pGroup.GrpID, removeIDs);
            // remove the items
            _iHost.DeleteGroupItems(pGroup.GrpID, (int)itemType);

            Dimensioneds dimList = new Dimensioneds();
            pGroup.GetAllDimensioned(dimList);
            SktIDs delIDs = new SktIDs();
            for (int i = 0; i < dimList.Count; ++i)
            {
                if (dimList[i].AlgorithmType == itemType)
                {
                    if (dimList[i].IsA(TypeID.Sector) || 
                        dimList[i].IsA(TypeID.RefLine))
                    {
                        delIDs.Add(dimList[i].ID);
                    }
                    else
                    {
                        _pLevel.DeleteByID(dimList[i].ID);
                    }
                }
            }
            
            // delete all sectors
            CopyGroupsAndSectors copyUtil = new CopyGroupsAndSectors(_pLevel);
            copyUtil.Delete(delIDs, false,false);
        }

        /// <summary>
        /// The start vertex is the endpoint with the largest Y among non-freestanding walls, with a
        /// tie going to the smaller X. The start wall is the room wall at that vertex whose
        /// direction vector has the largest positive SortValue. The level then walks the adjacent
        /// surfaces from that wall's room-side surface.
        /// </summary>
        public WallSurfaces GetOrderedWallSurfaces(Room pRoom)
        {
            SktID roomID = pRoom.ID;
            // use bottom & right wall as basis
            // initialize with top and left surfaces
            LevelVertex pBottomRightVertex = null;
            SktIDs wallIDs = new SktIDs();

            foreach(Wall pWall in pRoom.GetWalls())
            {
                // Wall IDs are recorded before the freestanding check, so freestanding walls are
                // still in the set passed to FindAdjacentWallSurfaces.
                wallIDs.Add(pWall.ID);
                // ignore free standing walls / items
                if (!pWall.IsFreeStanding())
                {
                    LevelVertex v0 = pWall.GetVertex(0);
                    LevelVertex v1 = pWall.GetVertex(1);

                    LevelVertex pCurVertex;
                    // is one of these the bottom-most or s the bottom most the same
                    if (v0.Y == v1.Y)
                        // choose the right
                        // if same - choose the left
                        pCurVertex = v0.X < v1.X ? v0 : v1;
                    else
                        pCurVertex = v0.Y > v1.Y ? v0 : v1;
                    
                    if( pBottomRightVertex == null)
                        pBottomRightVertex = pCurVertex;
                    else
                    {
                        // The same rule is applied across walls: a larger Y wins, and on equal Y
                        // the smaller X wins.
                        double yDiff = (pCurVertex.Y - pBottomRightVertex.Y);
                        if( yDiff > 0)
                            pBottomRightVertex = pCurVertex;
                        else if( yDiff == 0 && 
                            pCurVertex.X < pBottomRightVertex.X)
                            pBottomRightVertex = pCurVertex;
                    }
                }
            }

            // Reached when every wall is freestanding or the room has no walls.
            if (pBottomRightVertex == null)
                return new WallSurfaces();

            WallBase pStartWall = null;
            double maxWallLength = 0;
            // walk through all walls touching the right most vertex
            int vWallCnt = pBottomRightVertex.Count;
            // Only walls at the start vertex that border this room are candidates.
            for( int x = 0; x < vWallCnt; ++x)
            {
                WallBase pTestWall = pBottomRightVertex.GetWall(x);
                if(pTestWall != null && 
                    pTestWall.ContainsRoomID(roomID))
                {
                    // When the active flag is set, zero-length walls are skipped so they cannot
                    // become the start wall.
                    if (WallIssuesFlags.GetAdjacentWallIDActive &&
                        pTestWall.IsZeroLength())
                        continue;
                    // we want the wall "tallest" to the right of the starting vertex
                    // rotate in map space so the vertex is below the wall and perpendicular to the surface
                    PointD vec = pTestWall.GetVector(pTestWall.GetVertexID(0) == pBottomRightVertex.ID);
                    double sortVal = vec.SortValue();

                    // maxWallLength starts at 0 and the test is strict, so a wall whose SortValue
                    // is 0 or negative is never chosen.
                    if( sortVal > maxWallLength)
                    {
                        maxWallLength = sortVal;
                        pStartWall = pTestWall;
                    }
                }
            }

            if (pStartWall == null)
                return new WallSurfaces();

            // The start wall surface is taken on the side facing this room.
            int surfaceSide = pStartWall.GetSide(pRoom.ID);
            // we should have the right most bottom wall
            // we will attempt to project it through the door openings on the wall
            // get opening surfaces from that point around to the points we end up at.
            return _pLevel.FindAdjacentWallSurfaces(pStartWall.GetSurface(surfaceSide),wallIDs);
        }

        /// <summary>
        /// convert our wall data into a variety of sections on which to place our items
        /// </summary>
        /// <param name="wallSurfaces">the loop of walls around the room with the items removed</param>
        /// <param name="placementSegs">converted segment data</param>
        /// <param name="preferredLoc1Height"></param>
        /// <param name="objectSymbolHeight"></param>
        /// <param name="minRequiredHeight">used to detect and avoid issues with small openings</param>
        /// <param name="loc2MinHeight">used to detect and avoid issues with small openings</param>
        /// <param name="loc2MaxHeight">used to detect and avoid issues with small openings</param>
        /// <param name="breakAtAllOpenings">break at all openings or just ones that would require drastic height changes.</param>
        protected void GetPlacementSegs(WallSurfaces wallSurfaces,
                                        List<PlacementSegment> placementSegs,
                                        double preferredLoc1Height,
                                        double objectSymbolHeight,
                                        double minRequiredHeight,
                                        double loc2MinHeight,
                                        double loc2MaxHeight,
                                        bool breakAtAllOpenings)
        {
            // The surface after the last one is index 0, treating the list as a closed loop.
            int surfCount = wallSurfaces.Count;
            for (int i = 0; i < surfCount; ++i)
            {
                WallSurface wallSurf = wallSurfaces[i];
                WallBase pWall = wallSurf.GetWall();

                PlacementSegment wallSegment;
                bool reversed;
                // Arced walls get an arc plus a chord. The arc's direction comes from
                // GetDirectionalArc combined with concavity.
                if (pWall.IsArcedWall)
                {
                    Arc arc;
                    GetDirectionalArc(out arc,
                                      out reversed,
                                      wallSurf,
                                      i + 1 < surfCount ? wallSurfaces[i + 1] : wallSurfaces[0]);

                    wallSegment = new PlacementSegment();
                    wallSegment.arc = arc;
                    // XOR with concavity undoes the concavity term inside GetDirectionalArc. If
                    // the next surface meets the arc start, arcReversed ends up true. If it meets
                    // the arc end, it ends up false. With no intersection, it equals IsArcConcave.
                    wallSegment.arcReversed = reversed ^ pWall.IsArcConcave();

                    PointD startPt = wallSegment.arcReversed ? arc.EndPt : arc.StartPt;
                    PointD endPt = wallSegment.arcReversed ? arc.StartPt : arc.EndPt;
                    wallSegment.lineSeg = new LineSeg(startPt, endPt);
                }
                else
                {
                    LineSeg lineSeg;
                    // Straight walls get a line segment flipped, if needed, so it ends where the
                    // next surface begins.
                    GetDirectionalLineSeg(out lineSeg,
                                          out reversed,
                                          wallSurf,
                                          i + 1 < surfCount ? wallSurfaces[i + 1] : wallSurfaces[0]);

                    wallSegment = new PlacementSegment();
                    wallSegment.lineSeg = lineSeg;
                }

                wallSegment.wallSurf = wallSurf;
                // Every segment starts at the preferred location 1 height; opening checks may
                // lower it or clear the flag.
                wallSegment.loc1PlacementHeight = preferredLoc1Height;

                WallOpeningInfos WallOpeningInfos = new WallOpeningInfos(pWall);
                int wopCnt = WallOpeningInfos.Count;
                // A wall with no openings becomes one whole segment.
                if (wopCnt == 0)
                {
                    placementSegs.Add(wallSegment);
                    continue;
                }

                // For a missing wall, the first opening info is the missing wall itself, and its
                // base height sets the whole segment's location 1 height. For example, with a
                // preferred height of 1000, a symbol height of 300 and a base of 800, the height
                // becomes 500. A base of 200 gives 0.
                if (pWall.IsMissing())
                {
                    WallOpening pWop = ((Base)pWall).GetByID<WallOpening>(WallOpeningInfos[0].id);
                    double baseHeight = pWop.BaseHeight;
                    if (baseHeight < minRequiredHeight)
                        wallSegment.loc1Placeable = false;
                    else
                        if (baseHeight < preferredLoc1Height)
                            wallSegment.loc1PlacementHeight = baseHeight > objectSymbolHeight ?
                                                              baseHeight - objectSymbolHeight :
                                                              0.0;

                    // Location 2 is blocked when the opening starts below loc2MinHeight and is
                    // taller than loc2MaxHeight.
                    if (baseHeight < loc2MinHeight && pWop.Height > loc2MaxHeight)
                        wallSegment.loc2Placeable = false;

                    // With no other openings, the whole missing-wall segment is added with the
                    // opening's type and missing-wall flag.
                    if (wopCnt == 1)
                    {
                        wallSegment.wopType = pWop.OpeningType;
                        wallSegment.isMissingWall = baseHeight == 0 && pWop.Height >= DimDefs.GetDimDef(IsMetric).DefaultDoorHeight;
                        placementSegs.Add(wallSegment);
                        continue;
                    }

                    // if a segment type, ignore the first object as it is the missing wall
                    // get surface segments from the remaining openings
                    WallOpeningInfos.RemoveAt(0);
                }

                // The opening list is reversed together with the segment so the openings follow
                // the walking direction.
                if (reversed)
                    WallOpeningInfos.Reverse();

                // OUTLET_WIDTH serves as both the minimum gap width and the minimum opening base
                // height for location 1.
                AddWallOpeningSegs(placementSegs,
                                   WallOpeningInfos,
                                   wallSurf,
                                   wallSegment,
                                   OUTLET_WIDTH,
                                   OUTLET_WIDTH,
                                   breakAtAllOpenings);
            }
        }

        // creates 3 segments out of a wall, one bracketing the opening, and one after the opening.
        // if the segment is < outletSegWidth, the opening height is < objectSymbolHeight and the opening height is < wallHeight
        //  use makes sure no switches go across openings
        // if there is only one opening and the opening is less than static width segments the only segment is loc 2
        private void AddWallOpeningSegs(List<PlacementSegment> placementSegs,
                                        WallOpeningInfos WallOpeningInfos,
                                        WallSurface pSurf,
                                        PlacementSegment wallSegment,
                                        double loc1MinWidth,
                                        double loc1MinHeight,
                                        bool breakAtAllOpenings)
        {
            // curSeg begins as the caller's wallSegment object and is trimmed so it starts just
            // past each opening that causes a break. Each break adds an optional wall piece before
            // the opening, then the opening itself. What is left of curSeg is added at the end.
            WallBase wall = pSurf.GetWall();
            int side = pSurf.Side;

            PlacementSegment curSeg = wallSegment;
            PointD startPt;
            PointD endPt;
            // startPt and endPt are the full surface ends in walking direction and do not move as
            // curSeg is trimmed.
            if (wallSegment.arc == null)
            {
                startPt = wallSegment.lineSeg.P0;
                endPt = wallSegment.lineSeg.P1;
            }
            else
            {
                Arc arc = wallSegment.arc.Value;
                startPt = wallSegment.arcReversed ? arc.EndPt : arc.StartPt;
                endPt = wallSegment.arcReversed ? arc.StartPt : arc.EndPt;
            }
            PointD endOfLastSeg;

            int wopCnt = WallOpeningInfos.Count;
            for (int i = 0; i < wopCnt; ++i)
            {
                WallOpening pOpening = WallOpeningInfos[i].opening;

                double bottom = pOpening.BaseHeight;

                // break if the base height is below the preferred height or the opening spans DEFAULT_SWITCH_HEIGHT
                if (breakAtAllOpenings ||
                    !(bottom >= wallSegment.loc1PlacementHeight) ||
                    bottom < DEFAULT_SWITCH_HEIGHT && bottom + pOpening.Height > DEFAULT_SWITCH_HEIGHT)
                {
                    // The opening's end points on this surface side are in unknown order; they are
                    // ordered below by distance from the surface start.
                    PointD a = pOpening.GetSurfaceEndPoint(wall, side, 0);
                    PointD b = pOpening.GetSurfaceEndPoint(wall, side, 1);

                    double dist0, dist1;
                    // Arced walls measure along the arc about its center, swapping arguments when
                    // reversed so distance follows walking direction.
                    if (wallSegment.arc == null)
                    {
                        dist0 = startPt.Distance2D(a);
                        dist1 = startPt.Distance2D(b);
                    }
                    else
                    {
                        Arc arc = wallSegment.arc.Value;
                        dist0 = wallSegment.arcReversed ? a.DistanceAlongArc2D(startPt, arc.Center) : startPt.DistanceAlongArc2D(a, arc.Center);
                        dist1 = wallSegment.arcReversed ? b.DistanceAlongArc2D(startPt, arc.Center) : startPt.DistanceAlongArc2D(b, arc.Center);
                    }

                    // is a < b, move on, otherwise swap start & end
                    if (dist1 < dist0)
                    {
                        PointD tmp = a;
                        a = b;
                        b = tmp;
                    }

                    // dist1 is reused as the gap from the current segment's start to the opening.
                    if (wallSegment.arc == null)
                        dist1 = curSeg.lineSeg.P0.Distance2D(a);
                    else
                    {
                        Arc arc = wallSegment.arc.Value;
                        PointD segStart = wallSegment.arcReversed ? curSeg.arc.Value.EndPt : curSeg.arc.Value.StartPt;
                        dist1 = wallSegment.arcReversed ? a.DistanceAlongArc2D(segStart, arc.Center) : segStart.DistanceAlongArc2D(a, arc.Center);
                    }

                    bool addWallSeg = true;
                    // store the position opening we are going to remove via labels
                    if (dist1 < loc1MinWidth)
                    {
                        // no sufficient dist between start and opening
                        // adjust stop of current seg
                        a = startPt;
                        curSeg = wallSegment;
                        if (wallSegment.arc == null)
                            curSeg.lineSeg = new LineSeg(b, endPt);
                        else
                            // if there is an arc object - fixup
                            if (curSeg.arc != null)
                            curSeg.arc = wallSegment.arcReversed ?
                                new Arc(curSeg.arc.Value.Center, endPt, b) :
                                new Arc(curSeg.arc.Value.Center, b, endPt);

                        // don't add a light switch segment
                        addWallSeg = false;
                    }
                    else
                    {
                        // For the last opening only, a tail shorter than OUTLET_WIDTH is absorbed
                        // into the opening segment. This leaves curSeg zero length, so it is not
                        // added at the end.
                        if (i == wopCnt - 1)
                        {
                            double endSegLength;
                            if (wallSegment.arc == null)
                                endSegLength = endPt.Distance2D(b);
                            else
                            {
                                Arc arc = wallSegment.arc.Value;
                                endSegLength = wallSegment.arcReversed ? endPt.DistanceAlongArc2D(b, arc.Center) : b.DistanceAlongArc2D(endPt, arc.Center);
                            }

                            if (endSegLength < OUTLET_WIDTH)
                                // no room for outlet, just use zero lengh segment for the switch
                                b = endPt;
                        }
                    }
                    // always add the first one if we are using a switch
                    // only the last one if we are using outlets
                    if (addWallSeg)
                    {
                        PlacementSegment openingSeg = new PlacementSegment();
                        if (wallSegment.arc == null)
                        {
                            endOfLastSeg = curSeg.lineSeg.P0;
                            openingSeg.lineSeg = new LineSeg(endOfLastSeg, a);
                        }
                        else
                        {
                            // if there is an arc object - fixup
                            if (curSeg.arc != null)
                            {
                                endOfLastSeg = wallSegment.arcReversed ? curSeg.arc.Value.EndPt : curSeg.arc.Value.StartPt;
                                openingSeg.arc = wallSegment.arcReversed ? new Arc(curSeg.arc.Value.Center, a, endOfLastSeg) : new Arc(curSeg.arc.Value.Center, endOfLastSeg, a);
                                openingSeg.arcReversed = wallSegment.arcReversed;
                            }
                        }
                        openingSeg.wallSurf = pSurf;
                        openingSeg.loc1PlacementHeight = curSeg.loc1PlacementHeight;
                        placementSegs.Add(openingSeg);
                    }

                    // The opening segment spans a to b, with the same arc orientation as the wall.
                    PlacementSegment pOpeningSeg = new PlacementSegment();
                    if (wallSegment.arc == null)
                        pOpeningSeg.lineSeg = new LineSeg(a, b);
                    else
                        // if there is an arc object - fixup
                        if (curSeg.arc != null)
                        {
                            pOpeningSeg.arc = wallSegment.arcReversed ?
                                              new Arc(curSeg.arc.Value.Center, b, a) :
                                              new Arc(curSeg.arc.Value.Center, a, b);
                            pOpeningSeg.arcReversed = wallSegment.arcReversed;
                        }
                    pOpeningSeg.wallSurf = pSurf;

                    // if the height is not high enough remove the segment
                    if (bottom < loc1MinHeight)
                    {
                        pOpeningSeg.loc1Placeable = false;
                        pOpeningSeg.loc1PlacementHeight = 0.0;
                    }
                    else
                    {
                        double symbolOffset = bottom > OUTLET_SYMBOL_HEIGHT ? bottom - OUTLET_SYMBOL_HEIGHT : 0.0;
                        symbolOffset = symbolOffset > wallSegment.loc1PlacementHeight ? wallSegment.loc1PlacementHeight : symbolOffset;
                        pOpeningSeg.loc1PlacementHeight = symbolOffset;
                    }

                    // A tall opening that starts below DEFAULT_GFI_HEIGHT blocks location 2 on its
                    // segment.
                    if (bottom < DEFAULT_GFI_HEIGHT &&
                        pOpening.Height > DEFAULT_SWITCH_HEIGHT)
                    {
                        pOpeningSeg.loc2Placeable = false;
                    }

                    pOpeningSeg.wopType = pOpening.OpeningType;
                    pOpeningSeg.isMissingWall = pOpening.BaseHeight == 0.0 && pOpening.Height >= DimDefs.GetDimDef(IsMetric).DefaultDoorHeight;
                    placementSegs.Add(pOpeningSeg);

                    // The remaining wall now starts at the far end of the opening.
                    if (wallSegment.arc == null)
                        curSeg.lineSeg = new LineSeg(b, endPt);
                    else
                        // if there is an arc object - fixup
                        if (curSeg.arc != null)
                        curSeg.arc = wallSegment.arcReversed ?
                            new Arc(curSeg.arc.Value.Center, endPt, b) :
                            new Arc(curSeg.arc.Value.Center, b, endPt);
                }
            }

            // The remainder is only added when it has length. A short remainder loses location 1
            // below loc1MinWidth and location 2 below OUTLET_WIDTH.
            double curSegLength = curSeg.GetSegLength();
            if (curSegLength > 0)
            {
                if (curSegLength < loc1MinWidth)
                {
                    curSeg.loc1Placeable = false;
                    curSeg.loc1PlacementHeight = 0;
                }
                if (curSegLength < OUTLET_WIDTH)
                    curSeg.loc2Placeable = false;

                placementSegs.Add(curSeg);
            }
        }

        // sets reversed depending on which end of the arc of pWallSurf pNextWallSurf is connected to
        protected void GetDirectionalArc(out Arc arc, out bool reversed, WallSurface pWallSurf, WallSurface pNextWallSurf)
        {
            // The arc comes from the wall on the surface side. The first intersection point with
            // the next surface, arc or line, decides the orientation. A meeting point nearer the
            // arc start gives the negation of concavity. A meeting point nearer the end gives
            // concavity itself. No intersection leaves reversed false.
            WallBase wall = pWallSurf.GetWall();

            reversed = false;
            arc = wall.GetArcInfo(pWallSurf.Side);

            PointD? pt = null;

            if (pNextWallSurf.GetWall().IsArcedWall)
            {
                Arc nextArc = pNextWallSurf.GetWall().GetArcInfo(pNextWallSurf.Side);

                PointD ptA, ptB;
                if (arc.IntersectArc(nextArc, out ptA, out ptB) > 0)
                    pt = ptA;
            }
            else
            {
                LineSeg lineSeg = pNextWallSurf.GetSurfaceLine();

                PointD ptA, ptB;
                if (arc.IntersectLine(lineSeg, out ptA, out ptB) > 0)
                    pt = ptA;
            }

            if (pt != null)
            {
                if (arc.StartPt.Distance2D(pt.Value) < arc.EndPt.Distance2D(pt.Value))
                    reversed = !wall.IsArcConcave();
                else
                    reversed = wall.IsArcConcave();
            }
        }

        // reverses the lineSeg of pWallSurf if pNextWallSurf is connected to its start
        protected void GetDirectionalLineSeg(out LineSeg lineSeg, out bool reversed, WallSurface pWallSurf, WallSurface pNextWallSurf)
        {
            // The segment is flipped when the next surface meets it nearer its start, so the
            // returned segment ends where the next surface begins. With no intersection it is
            // returned unchanged.
            reversed = false;
            lineSeg = pWallSurf.GetSurfaceLine();

            PointD startPt = lineSeg.P0;
            PointD endPt = lineSeg.P1;

            PointD? pt = null;

            if (pNextWallSurf.GetWall().IsArcedWall)
            {
                Arc arc = pNextWallSurf.GetWall().GetArcInfo(pNextWallSurf.Side);

                PointD ptA, ptB;
                // Against an arced next surface, the first of the arc-line intersection points is
                // used.
                if (arc.IntersectLine(startPt, endPt, out ptA, out ptB) > 0)
                    pt = ptA;
            }
            else
            {
                LineSeg nextLineSeg = pNextWallSurf.GetSurfaceLine();

                PointD pntSeg;
                uint pIndex;
                bool tOverOneOrNeg;
                // Only the intersection point is used; the index and parameter flags are ignored.
                if (lineSeg.IntersectsXY(nextLineSeg, out pIndex, out tOverOneOrNeg, out pntSeg))
                    pt = pntSeg;
            }

            if (pt != null && startPt.Distance2D(pt.Value) < endPt.Distance2D(pt.Value))
            {
                lineSeg = lineSeg.Reverse();
                reversed = true;
            }
        }

        // returns false if the surface is outside the room
        protected bool SurfInsideRoom(Room pRoom, WallSurface pWorkingSurf)
        {
            // A surface with no room counts as outside. Otherwise the room IDs must match.
            if (pWorkingSurf.GetRoom() == null)
                return false;
            Room pTestRoom = pWorkingSurf.GetRoom();
            return pTestRoom.ID == pRoom.ID;
        }
        // returns false if we aren't inside
        protected bool IsCornerConcave( PlacementSegment pSeg1, 
                                        PlacementSegment pSeg2, 
                                        Polygon pRoomPoly,
                                        bool CheckObtuse)
        {
            // ptA is the corner point
            PointD ptA;
            // ptA is the start of the first segment, and ptB and ptC are the start and end of the
            // second, each in walking direction for arcs.
            if(pSeg1.arc == null)
                ptA = pSeg1.lineSeg.P0;
            else
                ptA = pSeg1.arcReversed ? pSeg1.arc.Value.EndPt : pSeg1.arc.Value.StartPt;

            // ptB is the middle point between the startPt1 of pSeg2 and endPt2 of pSeg2
            PointD ptB,ptC;
            if (pSeg2.arc == null)
            {
                ptB = pSeg2.lineSeg.P0;
                ptC = pSeg2.lineSeg.P1;
            }
            else
            {
                ptB = pSeg2.arcReversed ? pSeg2.arc.Value.EndPt : pSeg2.arc.Value.StartPt;
                ptC = pSeg2.arcReversed ? pSeg2.arc.Value.StartPt : pSeg2.arc.Value.EndPt;
            }

            // The test point is offset from ptB toward the midpoint of ptA and ptC, with the
            // vector scaled by 762.0. If it falls outside the room polygon, the corner is reported
            // as not concave.
            PointD midPoint = PointD.GetMidPoint(ptA, ptC);
            PointD thicknessVec = PointD.ScaledVector(ptB, midPoint, 762.0);
            PointD testPt = ptB + thicknessVec;
            
            // if the test point isn't in the room, obviously this isn't an inner corner
            if (!pRoomPoly.IsPtInside(testPt))
                return false;

            // With CheckObtuse, the result is whether the angle at ptB between ptA and ptC is at
            // least a right angle. For example, perpendicular legs give a dot product of 0, an
            // angle of π/2, and true.
            if( CheckObtuse)
            {
                // check that the corner at 'B' is not an obtuse angle
                PointD pEndNorm = PointD.NormalizedVector(ptB, ptA);
                PointD pStartNorm = PointD.NormalizedVector(ptB, ptC);
                double dotProd = pEndNorm.DotProduct(pStartNorm);
                double angle = Math.Acos(dotProd);

                return angle.GE(Math.PI / 2.0);
            }
            return true;
        }
        /// <summary>
        /// Adds an algorithm based line item + sibling item to the given location
        /// </summary>
        /// <param name="pRoom">Room that owns the item</param>
        /// <param name="plItem">priceList item found</param>
        /// <param name="code">item code to add</param>
        /// <param name="dontUseRemoveAct">if REMOVE_REPLACE, replace with REPLACE</param>
        /// <param name="pt">location to add the item</param>
        /// <param name="addlItemCode">addl item code to add</param>
        /// <param name="itemType">algorithm type</param>
        protected void AddRefPoint( Room pRoom, 
                                    IPLItem plItem, 
                                    string code, 
                                    bool dontUseRemoveAct, 
                                    PointD pt, 
                                    double baseHeight, 
                                    string addlItemCode,
                                    AlgorithmType itemType,
                                    WallSurface pSurf,
                                    bool preRotate90,
                                    PointD? lineVector,
                                    bool placeAtMidPoint,
                                    IPriceList pl)
        {
            // plItem is only null-checked. The item definition is looked up in pl by code and the
            // overload below is called with no dimension override.
            if (plItem == null)
                return;

            IItemDef2 pDefEle = pl.GetItemDef(code);
            AddRefPoint(pRoom, pDefEle, code, dontUseRemoveAct, pt, baseHeight, addlItemCode, itemType, pSurf, preRotate90, lineVector, placeAtMidPoint, null);
        }

        protected void AddRefPoint( Room pRoom,
                                    IItemDef2 pDefEle,
                                    string code,
                                    bool dontUseRemoveAct,
                                    PointD pt,
                                    double baseHeight,
                                    string addlItemCode,
                                    AlgorithmType itemType,
                                    WallSurface pSurf,
                                    bool preRotate90,
                                    PointD? lineVector,
                                    bool placeAtMidPoint,
                                    PointD? dimOverride)
        {
            // An empty code or null room adds nothing. Ceiling, wall-surface and floor attach
            // types become sectors built from a default object chosen by attach type. Every other
            // attach type becomes a temporary reference point. Either way the new object's long
            // variable name becomes the calc text for the line items.
            if (string.IsNullOrEmpty(code) || pRoom == null)
                return;

            // The "_0" name is only a starting point; GetValidCodeFromName and MakeNamesUnique
            // adjust it.
            string newName = code + "_0";

            Group pGroup;
            string tempVarName;

            SKT_ATTACH_TYPE attachType = pDefEle.AttachType;
            // sector items
            if (attachType == SKT_ATTACH_TYPE.SKT_CEILINGATTCH ||
                attachType == SKT_ATTACH_TYPE.SKT_WALLSURFATTCH ||
                attachType == SKT_ATTACH_TYPE.SKT_FLOORATTCH)
            {
                MESSAGE_ID objID;
                switch (attachType)
                {
                    case SKT_ATTACH_TYPE.SKT_FLOORATTCH:
                        objID = MESSAGE_ID.DEFAULT_OBJECTS_FLOOR_DRAIN; break;
                    case SKT_ATTACH_TYPE.SKT_WALLSURFATTCH:
                        objID = MESSAGE_ID.DEFAULT_OBJECTS_PORTO_POT; break;
                    default:
                        objID = MESSAGE_ID.DEFAULT_OBJECTS_BATHTUB; break;
                }
                Sector pSector = SetupSector(
                       (int)objID,
                       newName,
                       pDefEle, 
                       pt,
                       pRoom,
                       pSurf,
                       preRotate90,
                       lineVector,
                       placeAtMidPoint,
                       dimOverride);

                // A sector that cannot be built or fitted records an error and adds no line items.
                if (pSector == null)
                {
                    AddErrorItem(code, pRoom);
                    return;
                }

                pSector.IsLineItem = true;
                pSector.AlgorithmType = itemType;
                pGroup = pSector.GetGroup();
                tempVarName = pSector.FormatLongVarName("EA");
            }
            else
            {
                Transform pT = new Transform();
                RefPoint pRef = _pLevel.Manager.CreateTempObject<RefPoint>();
                pRef.IsLineItem = true;
                // With a surface, the point is parented to it and snapped onto it. Without one, it
                // is parented to the room at pt.
                if (pSurf != null)
                {
                    pRef.MoveUnder(pSurf);
                    pRef.Position = pt;
                    // no movement if this returns false!
                    if (!pRef.SnapToWallSurface(pSurf, pT, false))
                    { }
                }
                else
                {
                    pRef.MoveUnder(pRoom);
                    pRef.Position = pt;
                }

                // The label starts at pt with auto positioning on. The code and name come from the
                // adjusted new name, then are made unique against the shared namespaces.
                pRef.ContainGroupID = pRoom.ID;
                pRef.GetLabel().Position = pt;
                pRef.GetLabel().IsAutoPosition = true;
                pRef.InitializeFromItemDef(pDefEle, null);
                string validCode = Dimensioned.GetValidCodeFromName(pRef.Host, newName);
                pRef.Code = validCode;
                pRef.Name = validCode;
                _pLevel.MakeNamesUnique(names, codes, pRef);
                pRef.SetBaseHeight(baseHeight, false);

                pGroup = pRef.GetGroup();
                pRef.AlgorithmType = itemType;
                tempVarName = pRef.FormatLongVarName("EA");
            }

            // The main item and the optional additional item go to the same group with the same
            // calc text.
            AddItem(code, tempVarName, pGroup, itemType, dontUseRemoveAct);
            if (addlItemCode != null)
                AddItem(addlItemCode, tempVarName, pGroup, itemType, dontUseRemoveAct);
        }

        public void AddItem(string code, string calc, Group pGroup, AlgorithmType itemType, bool dontUseRemoveAct)
        {
            // Existing algorithm items of this type in the group are fetched first. The first one
            // with the same code gets calc prepended with "+", so "B" plus "A" becomes "A+B".
            // Otherwise a new line item is added with the item's default activity.
            // ItemModificationInProgress is set around these host calls.
            List<ISketchTransferItemDoc> items = new List<ISketchTransferItemDoc>();
            // does the item already exist
            _iHost.GetAlgorithmItems(pGroup.GrpID, (int)itemType, items);
            _iHost.ItemModificationInProgress = true;

            bool addedItem = false;
            foreach (ISketchTransferItemDoc document in items)
            {
                if (document.Code != code) continue;
                document.Calc = document.Calc.Insert(0, calc + "+");
                _iHost.ModifyLineItem(document);
                addedItem = true;
                break;
            }

            if (!addedItem)
            {
                string replaceVerb = _iHost.GetPlItemDefaultAct(code);
                // REMOVE_REPLACE is turned into REPLACE only when dontUseRemoveAct is set; other
                // activities pass through.
                replaceVerb = dontUseRemoveAct && replaceVerb == SktActivity.REMOVE_REPLACE ? SktActivity.REPLACE : replaceVerb;
                _iHost.AddLineItem(code, replaceVerb, calc, (uint)pGroup.GrpID, (int)itemType);
            }

            _iHost.ItemModificationInProgress = false;
        }

        private Sector SetupSector( int objID,
                                    string objectName, 
                                    IItemDef2 pDefEle,
                                    PointD pt,
                                    Room pRoom,
                                    WallSurface pSurf,
                                    bool preRotate90,
                                    PointD? lineVector,
                                    bool placeAtMidPoint,
                                    PointD? dimOverride)
        {
            // The sector comes from a default object document loaded for objID. A failed load
            // returns null. The sector is the first Sector child of the document's paste
            // container.
            Document pDoc = DocLoader.LoadDefaultObject(
                (uint)objID,
                _pLevel.Document);
            if (pDoc == null)
                return null;

            Base pContainer = pDoc.GetByID<Base>(pDoc.GetPasteInfo().ContainerID);
            Sector pSector = pContainer.GetFirstChildOfType<Sector>();
                        
            // The abbreviation number is unique within the room for sectors.
            int sectorNum = pRoom.GetUniqueNumber(TypeID.Sector, pSector.ID);
            pSector.AbbrevNum = sectorNum;
            
            pSector.ShowLabel = false;
            pSector.InitializeFromItemDef(pDefEle, objID == (int)MESSAGE_ID.DEFAULT_OBJECTS_BATHTUB, pDoc.GetPasteInfo().AnchorPoint, null);
            double height;
            // With an override, the sector is re-initialized to the override footprint while
            // keeping the definition's height.
            if (dimOverride != null)
            {
                pDefEle.GetDefDimensions(out height);
                pSector.ReInit(dimOverride.Value, height, pDefEle.SymbolID, objID == (int)MESSAGE_ID.DEFAULT_OBJECTS_BATHTUB, pDoc.GetPasteInfo().AnchorPoint);
            }
            string validCode = Dimensioned.GetValidCodeFromName(pDoc.Host, objectName);
            pSector.Name = validCode;
            pSector.Code = validCode;
            _pLevel.MakeNamesUnique(names, codes, pSector);

            // rotate 90 degrees before placement and pt calcs
            if (preRotate90)
            {
                Transform preT = new Transform();
                PointD anchorPt = pDoc.GetPasteInfo().AnchorPoint;
                preT.TranslateXY(-anchorPt);
                preT.RotateXY(Angle.Turn.Deg90_0);
                preT.TranslateXY(anchorPt);
                pDoc.Transform(preT);
            }

            Transform pT = new Transform();
            // The anchor is moved to the item's bottom middle: down by the absolute Y size unless
            // pre-rotated, then right by half the X size. It is then translated to the origin.
            PointD inPt = pDoc.GetPasteInfo().AnchorPoint;
            PointD pSize = new PointD(pDefEle.GetDefDimensions(out height));
            // if rotating the item, put bottom of item on passed point
            if (!preRotate90)
            {
                PointD pVec = new PointD(0, -Math.Abs(pSize.Y), 0);
                inPt += pVec;
            }
            // move to the bottom - middle of the item
            PointD halfVec = new PointD(pSize.X / 2.0, 0.0, 0.0);
            inPt += halfVec;
            inPt = inPt.NoZ();
            pT.Translate(-inPt);
            if (pSurf != null && lineVector != null)
            {
                // rotate
                PointD pSurfNorm = pSurf.GetSurfaceNormal();
                pSurfNorm = pSurfNorm.Normalize();
                // this is a vector pointing into the room as this is a right hand coordintate system, and the normal
                // and the vector to the room are perpendicular
                if (!PointD.IsCW(pSurfNorm, lineVector.Value) && !placeAtMidPoint)
                {
                    // mirror in y
                    pT.ReflectY();
                }
                // this is the direction we are rotating the object to
                PointD pDestVec = new PointD(0, 1, 0);
                // The angle is measured from +Y to the surface normal and negated when the normal
                // points toward +X. For example, a normal of (1,0,0) gives 90, which becomes -90.
                double angle = Angle.RadToDeg(Math.Acos(pSurfNorm.DotProduct(pDestVec)));
                if (pSurfNorm.X > 0)
                    angle = -angle;

                pT.RotateXY(Angle.ToTurnDegrees(angle), Angle.Turn.Zero);
            }

            // translate - bottom of SCT to 0 reference plane
            double floorElev = _pLevel.FloorElev - pRoom.FloorHeight;
            inPt = pt;
            // move the point into the wall by half the depth of the object
            if (!placeAtMidPoint && lineVector != null)
            {
                halfVec = lineVector.Value * (pSize.X / 2.0);
                inPt += halfVec;
            }
            inPt = inPt.SetZ(floorElev);
            pT.Translate(inPt);

            pDoc.Transform(pT);

            // Each round in which a validator returns true shrinks the sector to 90% in X and Y
            // about pt. The first round where both return false sets fits. After 13 shrinks
            // without such a round, the loop ends and null is returned.
            double times = 0;
            bool fits = false;
            Level pLevel = pSector.GetLevel();
            do
            {
                ValidateInfo info = new ValidateInfo();

                SktIDs dimsToFix = new SktIDs();
                ValidateTempSectorInRoom v = new ValidateTempSectorInRoom(info, pLevel, _pLevel, false, dimsToFix);
                SktIDs exclude1 = new SktIDs();
                SktIDs exclude2 = new SktIDs();
                bool removedAlgorithmItems = false;
                bool valid = v.Validate(exclude1, exclude2, null, removedAlgorithmItems);

                if (!valid)
                {
                    ValidateWallIntersection v2 = new ValidateWallIntersection(info, pLevel, _pLevel, false);
                    valid = v2.Validate(pLevel.GetWallsBoundingCubes(true), _pLevel.GetWallsBoundingCubes(true), _pLevel.Document);
                }

                if (valid)
                {
                    ++times;
                    PointD sc = new PointD(0.9, 0.9, 1.0);
                    Transform scA = new Transform();
                    inPt = pt;
                    scA.Translate(-inPt);
                    scA.Scale(sc);
                    scA.Translate(inPt);
                    pSector.TransformSector(scA);
                }
                else
                {
                    fits = true;
                    break;
                }
            } while (times < 13);

            if (!fits)
                return null;

            // The container's children are cloned with fresh IDs under the level, and pSector is
            // switched to the cloned sector. IDs are fixed up, then the room containment is set
            // and surfaces are refreshed.
            Fixup<SktID> idFix = new Fixup<SktID>();
            foreach (Base pBase in pContainer.AllChildren())
            {
                Base pNewBase = pBase.CloneWithNewIDs<Base>(idFix);
                pNewBase.MoveUnder(_pLevel);
                // if this is the sector, store it
                if (pNewBase.IsA(TypeID.Sector))
                    pSector = pNewBase as Sector;
            }
            _pLevel.FixupIDs(idFix);

            pSector.ContainGroupID = pRoom.ID;
            _pLevel.UpdateSurfaces();
            
            return pSector;
        }

        private void AddErrorItem(string code, Room pRoom)
        {
            // One line per failure, room code first, then the item code.
            _errorList += string.Format("{0} : {1}\n", pRoom.Code, code);
        }
        #endregion

    }
}
