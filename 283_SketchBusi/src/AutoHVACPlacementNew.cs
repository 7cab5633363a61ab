/*
 * Places HVAC items into each room of a level according to an option set. Heating and cooling
 * units go into a concave corner where their footprint fits. Ducts become either a room-level item
 * tied to the room's "F" variable or reference points spaced along a wall. The thermostat goes on
 * a wall midpoint, and the dryer vent and additional item go near the room's label position.
 * PlaceItems drives the whole run: it clears each room's earlier HVAC items, fetches one price
 * list that every placement shares, places items room by room, then cleans up the level and reruns
 * grouping on the document. Each room's wall surfaces are turned into one list of placement
 * segments, and every placement for that room reads the same list.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Utils;
using Sketch.Interface.Extras;
using System.Linq;

namespace Sketch.Busi
{
    /// <summary>
    /// Item codes come from the options object; a code equal to "NONE_OPTION" turns that item off
    /// even when its Do flag is set.
    /// </summary>
    public class AutoHVACPlacementNew : AutoPlacementBase
    {
        public const double FURNACE_WIDTH = 3048;
        public const double DUCT_WIDTH = 1524;
        /// <summary>
        /// Floor area one duct covers: the duct count is the room's "F" value divided by this,
        /// rounded, with a minimum of one.
        /// </summary>
        public const double DUCT_SQFT_COVERAGE = 140;
        /// <summary>
        /// Rooms whose "F" value is below this get no duct, except patio, balcony, porch and deck
        /// rooms.
        /// </summary>
        public const double DUCT_MIN_ROOM_SQFT = 30;

        /// <summary>
        /// A wall segment must be strictly longer than this to be picked by FindLongestWall for the
        /// thermostat or for spaced ducts.
        /// </summary>
        public const double MIN_PLACE_WALL_LEN = 4572;
        /// <summary>
        /// Base height passed for thermostat reference points; the other placements in this class
        /// pass zero.
        /// </summary>
        public const double TSTAT_HEIGHT = 7620;

        IHVACOpts _opts;

        public AutoHVACPlacementNew(Level pLevel, IHVACOpts opts)
            : base(pLevel)
        {
            _opts = opts;
        }
       
        /// <summary>
        /// Only non-null groups that pass the Room type check are eligible.
        /// </summary>
        public override bool IsValidGroup(Base grp)
        {
            return grp != null && grp.IsA(TypeID.Room, false);
        }

        /// <summary>
        /// An empty collection returns before anything is removed, cleaned up or regrouped.
        /// </summary>
        public void PlaceItems(Rooms rooms)
        {
            if (rooms.Count < 1)
                return;

            // All rooms are cleared before any placement starts, so no old HVAC item remains next
            // to a new one.
            foreach (Room pRoom in rooms)
            {
                RemoveOldItems(pRoom);
            }

            // We will use the same pricelist throughout the lifetime of this function.
            IPriceList pl = _iHost.GetIPriceList(false) as IPriceList; //0031172: Improve performance of Auto Placement feature

            PlaceHVACItems(rooms, pl);

            // Cleanup self-intersecting walls IN the entire level
            _pLevel.Cleanup();

            // Update Level for any added components
            Document pDoc = _pLevel.Document;
            // Regrouping runs last, after every room has been placed and the level cleaned up.
            UpdateGroupingProcessor grp = new UpdateGroupingProcessor();
            grp.Process(pDoc);
        }

        private void RemoveOldItems(Room pRoom)
        {
            // Clears only items tagged with the HVAC algorithm type for this room.
            RemoveItems(pRoom, AlgorithmType.HVAC);
        }

        private void PlaceHVACItems(Rooms rooms, IPriceList pl)
        {
            foreach (Room pRoom in rooms)
            {
                // Later code treats neighbouring indices in the segment list, with wrap-around, as
                // adjacent walls.
                WallSurfaces wallSurfaces = GetOrderedWallSurfaces(pRoom);
                List<PlacementSegment> placementSegs = new List<PlacementSegment>();
                GetPlacementSegs(wallSurfaces, placementSegs, 0, 0, 0, 0, 0, false);

                // The room type as an integer, compared against the room number each option
                // targets.
                int iRoom = (int)pRoom.GroupType;

                // Heat and cool may target the same room; each call runs its own corner search on
                // the same segments.
                if (_opts.DoHeat && iRoom == _opts.HeatRoom && _opts.Heat != "NONE_OPTION")
                {
                    PlaceHVACItemInCorner(pRoom, placementSegs, _opts.Heat, pl);
                }
                if (_opts.DoCool && iRoom == _opts.CoolRoom && _opts.Cool != "NONE_OPTION")
                {
                    PlaceHVACItemInCorner(pRoom, placementSegs, _opts.Cool, pl);
                }

                // Ducts go into every room that is not a sub-group, unlike the other items, which
                // match a single room type.
                if (_opts.DoDuct && !pRoom.IsSubGroup() && _opts.Duct != "NONE_OPTION")
                {
                    PlaceDuctItems(pRoom, placementSegs, pl);
                }

                string tstat = _opts.Tstat;
                if (_opts.DoTstat && iRoom == _opts.TstatRoom && tstat != "NONE_OPTION")
                {
                    int segIdx;

                    // Exterior walls are preferred, and the longest interior wall is used only if
                    // no exterior wall qualifies; -1 means no wall is longer than
                    // MIN_PLACE_WALL_LEN.
                    FindLongestWall(placementSegs, out segIdx, MIN_PLACE_WALL_LEN, true, null);
                    if (segIdx > -1)
                    {
                        PlacementSegment placeSeg = placementSegs[segIdx];
                        PointD pt;
                        if (!placeSeg.arc.HasValue)
                            pt = placeSeg.lineSeg.GetMidPoint();
                        else
                            pt = placeSeg.arc.Value.GetCenterPointOnArc();

                        // The thermostat sits at the wall's midpoint, raised by TSTAT_HEIGHT and
                        // tied to that wall surface.
                        AddRefPointToRoom(pRoom, tstat, pt, TSTAT_HEIGHT,  placeSeg.wallSurf, null, false, pl); 
                    }
                    else
                        PlaceHVACItemAtCenter(pRoom, tstat, 0, false, false, TSTAT_HEIGHT, 1, pl);
                }

                if (_opts.DoDryerVent && iRoom == _opts.DryerVentRoom && _opts.DryerVent != "NONE_OPTION")
                {
                    // The dryer vent goes at the label position with no offset.
                    PlaceHVACItemAtCenter(pRoom, _opts.DryerVent, 0, false, false, 0, 1, pl);
                }
                if (_opts.DoAddlItem && iRoom == _opts.AddlItemRoom && _opts.AddlItem != "NONE_OPTION")
                {
                    // The additional item is shifted DUCT_WIDTH both right and up from the label
                    // position.
                    PlaceHVACItemAtCenter(pRoom, _opts.AddlItem, DUCT_WIDTH, true, true, 0, 1, pl);
                }
            }
        }

        private void PlaceDuctItems(Room pRoom, List<PlacementSegment> placementSegs, IPriceList pl)
        {
            double roomSqFt;
            // The duct rules below treat the room's "F" variable as its floor area in square feet.
            pRoom.GetVariable("F", out roomSqFt, null, false);

            // For rooms not Patio/Balcony/Porch/Deck, do not place Duct if Room sqFt < 30 sq ft
            if (roomSqFt < DUCT_MIN_ROOM_SQFT)
            {
                // Small rooms are skipped unless they are one of these outdoor room types.
                SktGroupingType rt = pRoom.GroupType;
                if (rt != SktGroupingType.ftPATIO && rt != SktGroupingType.ftBALCONY &&
                    rt != SktGroupingType.Porch && rt != SktGroupingType.Deck)
                    return;
            }
            
            // If no line item is found, the raw option string becomes the item code and no unit is
            // known, so only the literal codes below can pick a branch.
            ISketchTransferItemDoc stid = _iHost.LoadLineItemFromPriceList(_opts.Duct) as ISketchTransferItemDoc;
            string itemCode = (stid != null)?  stid.Code : _opts.Duct;

            // If duct is specified in Feet (typicallly Residential), bubble it to the Group's chase, instead of placing refpoint
            if ((stid != null && stid.Unit == "F") || itemCode == "HVCRADF")
            {
                string itemID = itemCode;
                string refVar = pRoom.FormatLongVarName("F");
                // Adds one item to the room's group that references the room's "F" variable
                // instead of placing a point.
                AddItem(itemID, refVar, pRoom.GetGroup(), AlgorithmType.HVAC, true);
            }
            else // If duct is specified in Each (typicallly Commercial), place refpoint(s) in the middle(s) of the wall(s)
            {
                // Stays 1 for codes that are neither "EA" nor HVCDCTR, which go straight to a
                // single placement at the center.
                int numItems = 1;

                // && binds before ||, so the code HVCDCTR selects per-count placement even when no
                // line item was found.
                if (stid != null && stid.Unit == "EA" || itemCode == "HVCDCTR")
                {
                    // Example: 300 / 140 is about 2.14, which rounds to 2 ducts; a room of 50
                    // gives about 0.36, which rounds to 0 and is raised to 1.
                    numItems = SktMath.RoundDoubleToInt(roomSqFt / DUCT_SQFT_COVERAGE);
                    // Ensure at least 1 duct.
                    if (numItems < 1)
                        numItems = 1;

                    int segIdx;
                    FindLongestWall(placementSegs, out segIdx, MIN_PLACE_WALL_LEN, true, null);
                    // Only a straight wall is split into ducts; otherwise all ducts go near the
                    // label position.
                    if (segIdx > -1 && !placementSegs[segIdx].arc.HasValue)
                    {
                        PlacementSegment seg = placementSegs[segIdx];
                        // Each duct gets an equal share of the wall. Example: a 6000-long wall
                        // with 2 ducts gives shares of 3000, so the ducts sit 1500 and 4500 from
                        // the wall start.
                        double segPlaceLen = seg.GetSegLength() / numItems;
                        // Use the wall start, the X vector and the surface normal.
                        PointD xVec = seg.lineSeg.GetVector();
                        // Every duct point is pushed DUCT_WIDTH off the wall along the surface
                        // normal.
                        PointD normOffset = seg.wallSurf.GetSurfaceNormal() * DUCT_WIDTH;
                        PointD pt = seg.lineSeg.P0 + normOffset;
                        pt += xVec * (segPlaceLen / 2); // Move pt by half the segment length so boxes aren't on corners.
                        AddRefPointToRoom(pRoom, itemCode, pt, 0, null, null, false, pl);

                        xVec = seg.lineSeg.GetVector() * segPlaceLen;

                        // Starts at 1 because the first duct was already added above.
                        for (int i = 1; i < numItems; i++)
                        {
                            pt += xVec;
                            AddRefPointToRoom(pRoom, itemCode, pt, 0, null, null, false, pl);
                        }
                        // Returning here skips the center fallback once the wall placement is
                        // done.
                        return;
                    }
                }
                // The fallback offsets upward only, and the offset adds up per item, so numItems
                // ducts stack DUCT_WIDTH / 2 apart above the label position.
                PlaceHVACItemAtCenter(pRoom, itemCode, DUCT_WIDTH / 2, false, true, 0, numItems, pl);
            }
        }
        #region For PlaceHVACItemInCorner()
        /// <summary>
        /// Returns the chosen index through segIdx, or -1 when nothing qualifies. A segment
        /// qualifies when it is not a missing wall, not a standard opening, not an arc, and
        /// strictly longer than minLength; indices in skipList are ignored. With getExterior, the
        /// first qualifying exterior wall beats any interior wall found before it, and after that
        /// only longer exterior walls replace it. Example: an interior wall of 8000 followed by an
        /// exterior wall of 5000 returns the exterior one. Equal lengths keep the earlier index.
        /// </summary>
        private static void FindLongestWall(List<PlacementSegment> placementSegs, out int segIdx, double minLength, bool getExterior, ICollection<int> skipList)
        {
            segIdx = -1;
            double segLengthMax = 0.0;
            int count = placementSegs.Count;
            bool foundExterior = false;
            for (int i = 0; i < count; i++)
            {
                if (skipList != null && skipList.Contains(i))
                    continue;

                PlacementSegment placeSeg = placementSegs[i];
                double segLength = placeSeg.GetSegLength();
                // Exclude cases #3, #4, #5.
                // wall opening, missing wall, arc wall
                if (!placeSeg.isMissingWall && placeSeg.wopType != WOPTypeID.SKT_WOP_STANDARD && !placeSeg.arc.HasValue &&
                    segLength > minLength)
                {
                    bool pass = false;
                    if (getExterior && placeSeg.wallSurf.GetWall().IsExterior())
                    {
                        pass = foundExterior ? segLength > segLengthMax : true;
                        foundExterior = true;
                    }
                    else if (!getExterior || !foundExterior)
                    {
                        // get longest interior wall
                        pass = segLength > segLengthMax;
                    }
                    if (pass)
                    {
                        segLengthMax = segLength;
                        segIdx = i;
                    }
                }
            }
        }
        #endregion
            
        /// <summary>Given item code, offset, and up, place the item in count at the center of pRoom. offset must be negative when moving towards the left wall
        ///  or the top wall.</summary>
        private void PlaceHVACItemAtCenter(Room pRoom, string itemCode, double offset, bool right, bool up, double baseHeight, int count, IPriceList pl)
        {
            // The offset is added again on each pass, so items land at offset, 2×offset and so on
            // from the label position; a zero offset puts them all on one point.
            PointD pt = pRoom.GetAutoLabelPosition();
            while (count > 0)
            {
                if (!offset.EQ0()) // adjust for offset requested
                {
                    PointD moveOffset = new PointD(right ? offset : 0, up ? offset : 0, 0);
                    pt = pt + moveOffset;
                }
                AddRefPointToRoom(pRoom, itemCode, pt, baseHeight, null, null, false, pl);
                count--;
            }
        }

        /// <summary>
        /// Places one item whose footprint comes from its price list definition. The corner scan
        /// starts with prevSeg set to the last segment, so the corner before the first segment is
        /// checked too. The first concave corner wins when the wall after it is at least the item
        /// width and the footprint rectangle fits inside the room. Without such a corner, it looks
        /// for a concave corner next to the longest walls and finally uses the longest wall's
        /// midpoint.
        /// </summary>
        private void PlaceHVACItemInCorner(Room pRoom, List<PlacementSegment> placementSegs, string itemCode, IPriceList pl)
        {
            if (pl == null) return;
            Polygon roomPoly = pRoom.InteriorPolygon;

            // Returns without placing if there is no price list or the code isn't in it.
            if (pl.GetPLItem(itemCode) == null) return;

            IItemDef2 iItemDef = pl.GetItemDef(itemCode);
            // X is the item width along the wall and Y its depth out from the wall, as CanPlace
            // uses them.
            PointD itemDims = new PointD(iItemDef.GetDefDimensions(out double val));

            int firstConcaveIdx = -1;
            int count = placementSegs.Count;
            // Needs at least one segment; the last segment serves as the predecessor of the first.
            PlacementSegment prevSeg = placementSegs[count - 1];
            for (int i = 0; i < count; i++)
            {
                PlacementSegment currSeg = placementSegs[i];
                double segLength = currSeg.GetSegLength();
                // Exclude cases #3 through #6.
                if (!currSeg.isMissingWall && currSeg.wopType != WOPTypeID.SKT_WOP_STANDARD && !currSeg.arc.HasValue &&
                    !prevSeg.arc.HasValue && IsCornerConcave(prevSeg, currSeg, roomPoly, true))
                {
                    if (segLength >= itemDims.X && CanPlace(roomPoly, currSeg, itemDims))
                    {
                        firstConcaveIdx = i;
                        break;
                    }
                    // Else: continue executing, because IsCornerConcave() depends on prevSeg.
                }
                prevSeg = currSeg;
            }

            PlacementSegment segToUse = null;
            bool doPlaceAtMidpoint = false;

            bool adjustPlaceLengths = false;
            PointD adjustedPlaceLengths = PointD.Origin;

            if (firstConcaveIdx == -1)
            {
                int longestSegIdx = -1;

                // None of the items fit in concave corners, so add to the wall segment midpoints.
                // Since we are here, no items fit.  Get the longest interior wall
                List<int> skipWalls = new List<int>();
                PlacementSegment preSeg = null;
                // Tries at most count - 1 walls, each time the longest one not yet skipped, with
                // OUTLET_WIDTH as the minimum length and no preference for exterior walls.
                while (skipWalls.Count < count - 1)
                {
                    FindLongestWall(placementSegs, out firstConcaveIdx, OUTLET_WIDTH, false, skipWalls);
                    // Keeps the first wall found, the longest, for the midpoint fallback.
                    if (longestSegIdx == -1)
                        longestSegIdx = firstConcaveIdx;

                    if (firstConcaveIdx == -1)
                        break;

                    PlacementSegment midSeg = placementSegs[firstConcaveIdx];
                    // Neighbours wrap around: the prior of index 0 is the last segment, and the
                    // segment after the last one is index 0.
                    PlacementSegment priorSeg = placementSegs[firstConcaveIdx == 0 ? count - 1 : firstConcaveIdx - 1];
                    PlacementSegment postSeg = placementSegs[firstConcaveIdx == count - 1 ? 0 : firstConcaveIdx + 1];

                    // Since we are here, midSeg is shorter than priorSeg and postSeg, both of which are not an arc.  Getting "farther" from the longest interior wall.
                    if (!priorSeg.arc.HasValue && priorSeg.GetSegLength() > postSeg.GetSegLength() && IsCornerConcave(priorSeg, midSeg, roomPoly, true))
                    {
                        // When the prior neighbour is the longer one and its corner is concave,
                        // the item starts at midSeg's start, in that corner.
                        segToUse = midSeg;
                        preSeg = priorSeg;
                        break;
                    }
                    if (!postSeg.arc.HasValue && IsCornerConcave(midSeg, postSeg, roomPoly, true))
                    {
                        // Otherwise the corner after midSeg is tried, and the item is placed at
                        // the start of postSeg.
                        segToUse = postSeg;
                        preSeg = midSeg;
                        break;
                    }
                    // Neither corner worked, so this wall is excluded and the next longest is
                    // tried.
                    skipWalls.Add(firstConcaveIdx);
                }
                if (segToUse == null)
                {
                    // No corner was found: the longest wall, or segment 0 when none qualified,
                    // takes the item at its midpoint.
                    segToUse = placementSegs[longestSegIdx != -1? longestSegIdx : 0];
                    doPlaceAtMidpoint = true;
                }
                else // segToUse, preSeg fit a condition that keeps all bubble items in the interior part of a corner
                {
                    // if item type is longer than preSeg, use midway instead of at edge
                    if (itemDims.Y > preSeg.GetSegLength())
                    {
                        // Depth is cut to preSeg's length. Example: an item depth of 900 against a
                        // preSeg 600 long gives Y = 600.
                        adjustPlaceLengths = true;
                        adjustedPlaceLengths = new PointD(itemDims.X, preSeg.GetSegLength(), itemDims.Z);
                    }
                    // if widht is greater than seg to use, need to adjust as well.
                    if (itemDims.X > segToUse.GetSegLength())
                    {
                        // If both checks hold, this value replaces the earlier one, so Y returns
                        // to the full item depth while X is cut to segToUse's length.
                        adjustPlaceLengths = true;
                        // use itemDims.Y to keep width in preSeg, rather than try other wall, we are tryig hard to have items in at least 1 recess
                        adjustedPlaceLengths = new PointD(segToUse.GetSegLength(), itemDims.Y, itemDims.Z);
                    }
                }
            }
            else
            {
                // A fitting concave corner was found, and the item goes at that segment's start.
                segToUse = placementSegs[firstConcaveIdx];
            }

            PointD pt;
            PointD lineVector;
            if (!segToUse.arc.HasValue)
            {
                if (doPlaceAtMidpoint)
                    pt = segToUse.lineSeg.GetMidPoint();
                else // place at node for concave corner
                    pt = segToUse.lineSeg.P0;

                lineVector = segToUse.lineSeg.GetVector();
            }
            else
            {
                if (doPlaceAtMidpoint)
                    pt = segToUse.arc.Value.GetCenterPointOnArc();
                else // place at node for concave corner
                    pt = segToUse.arcReversed ? segToUse.arc.Value.EndPt : segToUse.arc.Value.StartPt;

                // For arcs the direction is the chord from start to end, flipped when the arc runs
                // reversed, so it matches the chosen start point.
                lineVector = PointD.NormalizedVector(segToUse.arc.Value.StartPt, segToUse.arc.Value.EndPt);
                if (segToUse.arcReversed)
                    lineVector = -lineVector;
            }

            // Passes the item definition and, only when a width or depth was cut, the adjusted
            // dimensions.
            base.AddRefPoint(pRoom, iItemDef, itemCode, false, pt, 0, (string)null, AlgorithmType.HVAC, segToUse.wallSurf, false, lineVector,
                doPlaceAtMidpoint, adjustPlaceLengths ? adjustedPlaceLengths : (PointD?)null);
        }

        /// <summary>
        /// Builds the item's footprint as a rectangle. It starts at the segment's start point, runs
        /// width X along the wall, then depth Y along the surface normal, then back. The item fits
        /// only if this rectangle lies inside the room's interior polygon.
        /// </summary>
        static bool CanPlace(Polygon roomPoly, PlacementSegment segToUse, PointD itemDims)
        {
            // Get the linear vector *along* the wall.
            PointD ixnCoord, xVec;
            if (!segToUse.arc.HasValue)
            {
                ixnCoord = segToUse.lineSeg.P0;
                xVec = segToUse.lineSeg.GetVector();
            }
            else
            {
                // Assuming counter-clockwise direction
                PointD ixnV0 = segToUse.arcReversed ? segToUse.arc.Value.EndPt : segToUse.arc.Value.StartPt;
                PointD ixnV1 = segToUse.arcReversed ? segToUse.arc.Value.StartPt : segToUse.arc.Value.EndPt;
                ixnCoord = ixnV0;
                // For arcs the rectangle follows the straight chord between the arc's ends, not
                // the curve.
                xVec = PointD.NormalizedVector(ixnV0, ixnV1);
            }
            PointD yVec = segToUse.wallSurf.GetSurfaceNormal();
            Polygon ixnOrigin = new Polygon();

            // Use Itemn placement dimensions
            xVec = xVec.ScaledVector(itemDims.X);  // Width
            yVec = yVec.ScaledVector(itemDims.Y);  // Depth

            ixnOrigin.AddPoint(ixnCoord);
            ixnCoord += xVec;
            ixnOrigin.AddPoint(ixnCoord);
            ixnCoord += yVec;
            ixnOrigin.AddPoint(ixnCoord);
            ixnCoord -= xVec;
            ixnOrigin.AddPoint(ixnCoord);

            return roomPoly.IsPolyInsidePoly(ixnOrigin);
        }


        /// <summary>
        /// Does nothing when there is no price list or the code isn't in it, so a missing code
        /// places no item and raises no error.
        /// </summary>
        private void AddRefPointToRoom(Room pRoom, string itemCode, PointD pt, double baseHeight, WallSurface pSurf, PointD? lineVector, bool placeAtMidpoint, IPriceList pl)
        {
            if (pl == null) return;
            IPLItem iplItem = pl.GetPLItem(itemCode);
            if (iplItem == null) return;
            base.AddRefPoint(pRoom, iplItem, itemCode, false, pt, baseHeight, (string)null, AlgorithmType.HVAC, pSurf, false, lineVector, placeAtMidpoint, pl);
        }
    }
}
