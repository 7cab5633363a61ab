/*
 * Places electrical items automatically for a list of rooms on one level and records each one as
 * an Electrical reference point on its room. PlaceItems clears the items from any earlier run,
 * then PlaceElectricalItems handles each room in turn. For each room it builds placement segments
 * from the room's ordered wall surfaces, places the lights, switches and fan, and then, for rooms
 * that are not child groups, adds the room-type outlets and the perimeter outlets. The segments
 * are shared and changed along the way: each switch adds to a segment's usedEnd1Length or
 * usedEnd2Length, and the room-type outlets start after that used length. PlaceOutlets cuts
 * segments short at each outlet it places, so it has to run last. Every item code is taken from a
 * tagged price list item if one exists, and otherwise from a fixed table chosen by whether the job
 * is metric.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch;

namespace Sketch.Busi
{
    public class AutoElectricPlacement : AutoPlacementBase
    {
        /// <summary>
        /// Fallback item codes that GetItemCodeFromTag returns when the price list has no usable
        /// tagged item. The first four belong to the metric table and the other six to the
        /// non-metric table.
        /// </summary>
        public const string Cooker_OutletUK = "ELEOSCK";
        public const string OutletUK = "ELEOSCM";
        public const string SwitchUK = "ELEOSWCM";
        public const string GFIUK = "ELEOSRCD";
        public const string Outlet = "ELE110";
        public const string Box = "ELE110BOX";
        public const string Outlet20Amp = "ELEOS+";
        public const string Switch = "ELE110S";
        public const string GFI = "ELEGFI";
        public const string Outlet220 = "ELE220";
        /// <summary>
        /// Gap between items placed in a row along a wall, and the length each switch reserves at a
        /// segment end. At the scale where 4572 is 15 ft, this is 45 in.
        /// </summary>
        public const double SWITCH_GFI_SPACING = 1143;
        /// <summary>
        /// X offset of the second ceiling light from the first one, which sits at the room's auto
        /// label position.
        /// </summary>
        public const double LIGHT_FIXTURE_SPACING = 4572; //15ft

        /// <summary>
        /// Fans are placed this far in the negative X direction from the room's auto label
        /// position.
        /// </summary>
        public const double BATHROOM_FAN_SPACING = 1524; //5ft
        public const double KITCHEN_FAN_SPACING = 1524; //5ft

        public const double LIGHT_BOX_OFFSET = 1524;

        public const string INCLUDE_BOX_AND_WIRE_PROP_NAME = "IncludeBoxAndWireRun";

        /// <summary>
        /// Holds the option values read during placement: item counts, fixture and fan choices,
        /// extra-item flags, outlet spacing and base height.
        /// </summary>
        private IElectricalOpts _opts;

        /// <summary>
        /// Copied from the options at the start of each room. PlaceOutlets uses it as the first
        /// outlet gap and twice its value for every gap after that.
        /// </summary>
        private double m_dOutletWidthBetween;
        /// <summary>
        /// Outlet base height for the current room, passed to GetPlacementSegs when the room's
        /// segments are built.
        /// </summary>
        private double m_dOutletBaseHeightOrig;
        public AutoElectricPlacement(Level pLevel, IElectricalOpts opts)
            : base(pLevel)
        {
            _opts = opts;
        }

        /// <summary>
        /// Only rooms and groups can receive auto-placed electrical items; null is rejected.
        /// </summary>
        public override bool IsValidGroup(Base grp)
        {
            return grp != null
                && (grp.IsA(TypeID.Room) || grp.IsA(TypeID.Group));
        }

        /// <summary>
        /// Entry point. Electrical items from an earlier run are removed first so that a rerun does
        /// not place them twice. After every room is placed, the level is cleaned up and the
        /// document's grouping is reprocessed.
        /// </summary>
        public void PlaceItems(List<Room> rooms)
        {
            // An empty list returns before the price list is fetched or the level is touched.
            if (rooms.Count < 1)
            {
                return;
            }

            foreach (Room pRoom in rooms)
            {
                // AutoELEDone marks a room that already has auto-placed electrical items. Removing
                // them resets the flag, and the next line sets it again for this run.
                if (pRoom.AutoELEDone)
                {
                    RemoveOldPlacementItems(pRoom);
                }
                pRoom.AutoELEDone = true;
            }

            // If this price list is null, each placement helper below skips its work, so nothing
            // is added, but the rooms stay marked as done.
            IPriceList pPl = _iHost.GetIPriceList(false);
            PlaceElectricalItems(rooms, pPl);

            _pLevel.Cleanup();
            Document pProjDoc = _pLevel.Document;
            var processor = new UpdateGroupingProcessor(null);
            processor.Process(pProjDoc);
        }

        /// <summary>
        /// Removes only items tagged AlgorithmType.Electrical, which is the tag AddRefPointToRoom
        /// gives to everything this class places.
        /// </summary>
        private void RemoveOldPlacementItems(Room pRoom)
        {
            pRoom.AutoELEDone = false;
            RemoveItems(pRoom, AlgorithmType.Electrical);
        }

        /// <summary>
        /// Places the fixed items for a kitchen, bathroom or laundry in a row along the longest
        /// GFI-placeable segment, moving SWITCH_GFI_SPACING along after each item. Other room types
        /// get nothing here.
        /// </summary>
        private void PlaceRoomSpecificOutlets(Room pRoom, List<PlacementSegment> placementSegs, IPriceList pl)
        {
            if (pl == null
                || pRoom == null)
            {
                return;
            }

            bool isMetric = IsMetric;

            //Step 1: If the room is a subgroup of the parent group type.  IE - dining room kitchen
            //then we don't want to put these items in this room.  
            if (pRoom.IsSubGroup()
                && pRoom.SketchType == pRoom.GetMainGroup().SketchType)
            {
                // A subgroup with the same sketch type as its main group gets no room-type items,
                // so the main group's set is not repeated.
                return;
            }

            //Step 2: find the longest wall, so we can place the GFI on that wall.
            PlacementSegment longestGFIPlaceableSeg = FindLongestGFIPlaceableWall(placementSegs);
            // Null only happens when the segment list is null or empty.
            if (longestGFIPlaceableSeg == null)
            {
                return;
            }

            // Needed only because the GetPoint overload takes a ref flag; its value is never read.
            bool retReducedSegLen = false;//don't care
            PointD placeAt;
            // The row starts at the segment's start. For a reversed arc that is EndPt, which
            // matches how PlaceWallItem measures from EndPt on reversed arcs.
            if (longestGFIPlaceableSeg.arc == null)
            {
                placeAt = longestGFIPlaceableSeg.lineSeg.P0;
            }
            else
            {
                placeAt = longestGFIPlaceableSeg.arcReversed ? longestGFIPlaceableSeg.arc.Value.EndPt : longestGFIPlaceableSeg.arc.Value.StartPt;
            }


            // A used start length comes from switches that PlaceSwitch already put at this end, so
            // the row starts after them; for example, with usedEnd1Length 1143 the first item goes
            // 1143 along the segment. Otherwise the row starts 571.5 in, which is half of
            // SWITCH_GFI_SPACING.
            if (longestGFIPlaceableSeg.usedEnd1Length > 0)
            {
                placeAt = longestGFIPlaceableSeg.GetPoint(placeAt, longestGFIPlaceableSeg.usedEnd1Length);
            }
            else
            {
                //move placeAt in from the start, because the used end length is not reset here
                //and the placement functions only know about the actually placed items
                placeAt = longestGFIPlaceableSeg.GetPoint(placeAt, 571.5);
            }

            SktGroupingType pGroupingType = pRoom.GroupType;
            // Kitchen items are placed in this order: dishwasher outlet, cooktop outlet,
            // dishwasher switch, optional 220 outlet, the GFIs, then the general outlets. Each
            // item moves placeAt one spacing further along.
            if (pGroupingType == SktGroupingType.Kitchen)
            {
                //KITCHEN:
                //Dishwasher outlet
                //Drop in Cooktop outlet (range)
                //Cooktop (dropped in cooker) GFI
                //Dishwasher (dropped in dishwasher) switch

                //dishwasher outlet
                string itemTag = "SKDDAC";
                string itemCode = GetItemCode(pl, itemTag, isMetric);
                // Passing true adds a box and wire run item along with the outlet.
                AddRefPointToRoom(pRoom, itemCode, placeAt, DEFAULT_GFI_HEIGHT, true, longestGFIPlaceableSeg.wallSurf, pl);
                placeAt = longestGFIPlaceableSeg.GetPoint(placeAt, SWITCH_GFI_SPACING, pRoom, ref retReducedSegLen);

                //Cooktop outlet
                itemTag = "SKDDFC ";
                // The lookup uses isMetric false, so when no tagged item exists the fallback is
                // Outlet20Amp from the non-metric table even on a metric job.
                itemCode = GetItemCode(pl, itemTag, false);//itemCode is not changing for US.  
                AddRefPointToRoom(pRoom, itemCode, placeAt, DEFAULT_GFI_HEIGHT, true, longestGFIPlaceableSeg.wallSurf, pl);
                placeAt = longestGFIPlaceableSeg.GetPoint(placeAt, SWITCH_GFI_SPACING, pRoom, ref retReducedSegLen);

                //Dishwasher switch
                itemTag = "SKDDAS"; //dishwasher switch for kitchen
                itemCode = GetItemCode(pl, itemTag, isMetric);
                // Passing false means the switch is placed without a box and wire run item.
                AddRefPointToRoom(pRoom, itemCode, placeAt, DEFAULT_GFI_HEIGHT, false, longestGFIPlaceableSeg.wallSurf, pl);
                placeAt = longestGFIPlaceableSeg.GetPoint(placeAt, SWITCH_GFI_SPACING, pRoom, ref retReducedSegLen);

                //cooker
                if (_opts.WantAddELE220Kitchen)
                {
                    itemTag = "SKDDK220";
                    itemCode = GetItemCode(pl, itemTag, isMetric);
                    AddRefPointToRoom(pRoom, itemCode, placeAt, DEFAULT_GFI_HEIGHT, false, longestGFIPlaceableSeg.wallSurf, pl);
                    placeAt = longestGFIPlaceableSeg.GetPoint(placeAt, SWITCH_GFI_SPACING, pRoom, ref retReducedSegLen);
                }

                //GFI for kitchen area, not cooktop
                int numGFIKitchen = _opts.NumGFIKitchen;
                itemTag = "SKDDKGFI";
                itemCode = GetItemCode(pl, itemTag, isMetric);
                for (int count = 0; count < numGFIKitchen; count++)
                {
                    AddRefPointToRoom(pRoom, itemCode, placeAt, DEFAULT_GFI_HEIGHT, true, longestGFIPlaceableSeg.wallSurf, pl);
                    placeAt = longestGFIPlaceableSeg.GetPoint(placeAt, SWITCH_GFI_SPACING, pRoom, ref retReducedSegLen);
                }

                //General Outlets not GFI
                int numAdditionalOutlets = _opts.NumAddOutletsKitchen;
                itemTag = "SKDDKAO";
                itemCode = GetItemCode(pl, itemTag, isMetric);
                for (int count = 0; count < numAdditionalOutlets; count++)
                {
                    AddRefPointToRoom(pRoom, itemCode, placeAt, DEFAULT_GFI_HEIGHT, false, longestGFIPlaceableSeg.wallSurf, pl);
                    placeAt = longestGFIPlaceableSeg.GetPoint(placeAt, SWITCH_GFI_SPACING, pRoom, ref retReducedSegLen);
                }
            }
            else if (pGroupingType == SktGroupingType.Bath_1_5
                || pGroupingType == SktGroupingType.BathHalf
                || pGroupingType == SktGroupingType.BathFull
                || pGroupingType == SktGroupingType.Bath3Q)
            {
                //Bathroom:
                //GFI(s)
                int numGFIBath = _opts.NumGFIBathroom;
                // Bathrooms get only GFIs, as many as NumGFIBathroom, in a row from the start
                // point.
                string itemTag = "SKDDBGFI";
                string itemCode = GetItemCode(pl, itemTag, isMetric);
                for (int count = 0; count < numGFIBath; count++)
                {
                    AddRefPointToRoom(pRoom, itemCode, placeAt, DEFAULT_GFI_HEIGHT, true, longestGFIPlaceableSeg.wallSurf, pl);
                    placeAt = longestGFIPlaceableSeg.GetPoint(placeAt, SWITCH_GFI_SPACING, pRoom, ref retReducedSegLen);
                }
            }
            else if (pGroupingType == SktGroupingType.Laundry)
            {
                //Laundry:
                //Receptacle for dryer
                //GFI(s)
                int numGFIUtil = _opts.NumGFIUtility;
                // The dryer receptacle is optional and comes before the laundry GFIs when it is
                // wanted.
                if (_opts.WantAddELE220Utility)
                {
                    string itemTag = "SKDDL220";
                    string itemCode = GetItemCode(pl, itemTag, isMetric);
                    AddRefPointToRoom(pRoom, itemCode, placeAt, DEFAULT_GFI_HEIGHT, false, longestGFIPlaceableSeg.wallSurf, pl);
                    placeAt = longestGFIPlaceableSeg.GetPoint(placeAt, SWITCH_GFI_SPACING, pRoom, ref retReducedSegLen);
                }

                //GFI
                {
                    string itemTag = "SKDDLGFI";
                    string itemCode = GetItemCode(pl, itemTag, isMetric);
                    for (int count = 0; count < numGFIUtil; count++)
                    {
                        AddRefPointToRoom(pRoom, itemCode, placeAt, DEFAULT_GFI_HEIGHT, true, longestGFIPlaceableSeg.wallSurf, pl);
                        placeAt = longestGFIPlaceableSeg.GetPoint(placeAt, SWITCH_GFI_SPACING, pRoom, ref retReducedSegLen);
                    }
                }
            }

        }

        /// <summary>
        /// Resolves a tag in two steps. It uses the price list's tagged item unless that item is
        /// missing or set to NONE_OPTION, and then falls back to GetItemCodeFromTag, which returns
        /// null for a tag that is not in its table.
        /// </summary>
        private string GetItemCode(IPriceList pl, string itemTag, bool isMetric)
        {
            SKDDItem retItem = pl.GetTaggedPLSingleItem(itemTag, ProfileCode.UNKNOWN, _iHost.Translator);
            if (retItem != null && retItem.ItemCode != "NONE_OPTION")
            {
                return retItem.ItemCode;
            }

            //IF there is no tagged item, or the tagged item is none, just place the first or last type based item
            return GetItemCodeFromTag(itemTag, isMetric);
        }

        /// <summary>
        /// A fixed mapping from tag to code, with one table for metric jobs and one for non-metric
        /// jobs. For example, "SKDDAC" gives SwitchUK when metric and Outlet20Amp when not. "SKDDFC
        /// " appears only in the non-metric table, so a metric lookup of it returns null.
        /// </summary>
        private string GetItemCodeFromTag(string itemTag, bool isMetric)
        {
            switch (isMetric)
            {
                case true: //based on UK numbers
                    switch (itemTag)
                    {
                        case "SKDDAC":
                        case "SKDDES":
                            return SwitchUK;
                        case "SKDDBWR":
                        case "SKDDEO":
                        case "SKDDKAO":
                            return OutletUK;
                        case "SKDDL220":
                        case "SKDDK220":
                        case "SKDDAS":
                            return Cooker_OutletUK;
                        case "SKDDKGFI":
                        case "SKDDLGFI":
                        case "SKDDBGFI":
                            return GFIUK;

                    }
                    // A tag that matches no case in the chosen table leaves the switch here and
                    // ends up returning null.
                    break;
                case false:
                    switch (itemTag)
                    {
                        case "SKDDAC":
                        case "SKDDFC ":
                            return Outlet20Amp;
                        case "SKDDBWR":
                            return Box;
                        case "SKDDEO":
                        case "SKDDKAO":
                            return Outlet;
                        case "SKDDES":
                        case "SKDDAS":
                            return Switch;
                        case "SKDDK220":
                        case "SKDDL220":
                            return Outlet220;
                        case "SKDDKGFI":
                        case "SKDDLGFI":
                        case "SKDDBGFI":
                            return GFI;
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// Handles the rooms one at a time. Lights and switches come first because they reserve
        /// segment end lengths that PlaceRoomSpecificOutlets reads. PlaceOutlets comes last because
        /// it shortens the segments as it places outlets.
        /// </summary>
        private void PlaceElectricalItems(List<Room> rooms, IPriceList pl)
        {
            foreach (Room pRoom in rooms)
            {
                m_dOutletWidthBetween = _opts.OutletWidthBetween;
                m_dOutletBaseHeightOrig = _opts.OutletBaseHeight;

                // The surfaces come back in wall order, and PlaceOutlets relies on that order to
                // add up distance around the perimeter.
                var surfs = GetOrderedWallSurfaces(pRoom);
                List<PlacementSegment> placementSegs = new List<PlacementSegment>();
                // Builds the placement segments, using the outlet base height, the switch and GFI
                // spacing, the outlet width and the default GFI and switch heights.
                GetPlacementSegs(surfs, placementSegs,
                    m_dOutletBaseHeightOrig, SWITCH_GFI_SPACING, OUTLET_WIDTH,
                    DEFAULT_GFI_HEIGHT, DEFAULT_SWITCH_HEIGHT, false);

                PlaceLightFixtures(pRoom, placementSegs, pl);

                //No outlets for child groups
                if (!pRoom.IsA(TypeID.Group, false))
                {
                    // Rooms for which IsA(TypeID.Group, false) holds, which PlaceLightFixtures
                    // calls child groups, get only lights and switches.
                    PlaceRoomSpecificOutlets(pRoom, placementSegs, pl);
                    PlaceOutlets(placementSegs, pl);
                }
            }
        }

        /// <summary>
        /// Walks the segments in order and adds up the distance since the last outlet. When that
        /// distance plus the current segment's length is greater than the gap, it places an outlet
        /// at the remaining distance and trims the segment to start at that outlet, then repeats.
        /// For example, with a width of 1800 and segments of 1000 and 3000, the 1000 is added to
        /// the running distance and the outlet goes 800 into the second segment. The gap then
        /// becomes 3600, and the 2200 left over is carried forward.
        /// </summary>
        private void PlaceOutlets(List<PlacementSegment> placementSegs, IPriceList pl)
        {
            if (pl == null)
            {
                return;
            }

            double distFromLastToCurOutlet = 0.0;
            // The first gap is one OutletWidthBetween; every gap after an outlet is placed is
            // twice that.
            double minDistanceFromLastPlaced = m_dOutletWidthBetween;
            int numSegs = placementSegs.Count;
            PlacementSegment curSeg;

            string itemCode = GetItemCode(pl, "SKDDEO", IsMetric);

            //Loop over placement list, with care because when we place a switch, we have to move start and end locations.
            //We can't add switch in this loop because it would invalidate the loop
            for (int placementIdx = 0; placementIdx < numSegs; placementIdx++)
            {
                curSeg = placementSegs[placementIdx];
                double segLength = curSeg.GetSegLength();
                if (distFromLastToCurOutlet + segLength <= minDistanceFromLastPlaced)
                {
                    //we're not over our max yet, 
                    distFromLastToCurOutlet += segLength;
                }
                else
                {
                    // This segment cannot hold an outlet at its start. The code looks back for the
                    // nearest earlier placeable segment and puts the outlet at that segment's end
                    // instead. The backward search compares against m_dOutletWidthBetween, not the
                    // current gap.
                    if (!curSeg.loc1Placeable)
                    {
                        int foundIdx;
                        bool foundBeforeEnd = FindSegBeforeOpening(distFromLastToCurOutlet, m_dOutletWidthBetween, placementIdx,
                            placementSegs, out foundIdx);

                        if (foundBeforeEnd)
                        {
                            //placementIdx is now moved back up to found idx.  
                            curSeg = placementSegs[foundIdx];
                            segLength = curSeg.GetSegLength();
                            // Asking for the full segment length puts the outlet at the far end,
                            // and PlaceWallItem then pulls it back to 254 from that end.
                            PlaceWallItem(itemCode, curSeg, segLength, curSeg.loc1PlacementHeight, pl);
                            minDistanceFromLastPlaced = m_dOutletWidthBetween * 2;
                            // The walk restarts from the segment after the one found, with the
                            // distance reset to zero.
                            placementIdx = foundIdx;
                            distFromLastToCurOutlet = 0.0;
                            continue;
                        }
                        else
                        {
                            // No earlier placeable segment was found, so this segment's length is
                            // added and the walk moves on.
                            distFromLastToCurOutlet += segLength;
                            continue;
                        }
                    }

                    while (distFromLastToCurOutlet + segLength > minDistanceFromLastPlaced)
                    {
                        //Place at the minDistFromLastPlaced within cur LineSedg
                        //if distFromLastToCurOutlet is 0, but cur seg is not plaecable, then the place at wilkl fail in
                        //place wall item, because it checks for legnth too
                        double dExtraSpace = minDistanceFromLastPlaced - distFromLastToCurOutlet;
                        // The distance can already be past the gap after segments were skipped.
                        // Clamping to 0 makes PlaceWallItem use its minimum of 254 from the start.
                        if (dExtraSpace < 0)
                        {
                            dExtraSpace = 0;
                        }

                        PointD placePos = PlaceWallItem(itemCode, curSeg, dExtraSpace, curSeg.loc1PlacementHeight, pl);

                        // Once the first outlet is placed, every later gap doubles.
                        minDistanceFromLastPlaced = m_dOutletWidthBetween * 2;

                        //Adjust current segment to reflect item placement
                        distFromLastToCurOutlet = 0.0;
                        // The segment is changed in place to run from the new outlet to its old
                        // far end. For arcs the far end is kept: it is StartPt when reversed and
                        // EndPt otherwise.
                        if (curSeg.arc == null)
                        {
                            PointD newStart = placePos;
                            PointD newEnd = curSeg.lineSeg.P1;
                            curSeg.lineSeg = new LineSeg(newStart, newEnd);
                        }
                        else
                        {
                            PointD endPt = curSeg.arcReversed ? curSeg.arc.Value.StartPt : curSeg.arc.Value.EndPt;
                            curSeg.arc = curSeg.arcReversed ? new Arc(curSeg.arc.Value.Center, endPt, placePos)
                                : new Arc(curSeg.arc.Value.Center, placePos, endPt);
                        }

                        //add set distance since prev placed object and check again for objs to be placed on modifed segment
                        segLength = curSeg.GetSegLength();
                    }

                    //we're done placing on wall
                    distFromLastToCurOutlet = segLength;
                }
            }
        }

        /// <summary>
        /// Prefers a placeable segment next to a door and returns at the first door found. A
        /// segment next to a missing wall is recorded and the search goes on, and after that the
        /// fallback below is no longer used. The fallback is the first segment, replaced by the
        /// first loc2Placeable segment if the first is not placeable. The segment given in
        /// pAlreadyUsedSeg is never picked. For example, with a wall, a door and a wall, the wall
        /// after the door is returned with placeAtStart true.
        /// </summary>
        private static PlacementSegment FindSwitchPlacement(List<PlacementSegment> placementSegs,
            PlacementSegment pAlreadyUsedSeg, out bool placeAtStart)
        {
            placeAtStart = false;
            PlacementSegment placeSeg = null;
            bool bIsDoorSeg = false;
            int numSegs = placementSegs.Count;

            for (int placementIdx = 0; placementIdx < numSegs; placementIdx++)
            {
                var curSeg = placementSegs[placementIdx];

                //Try placing at door first
                if (curSeg.wopType == WOPTypeID.SKT_WOP_DOOR || curSeg.isMissingWall)
                {
                    int adjSegIdx;
                    if (IsAdjacentSegPlaceable(placementSegs, placementIdx, out adjSegIdx))
                    {
                        PlacementSegment adjSeg = placementSegs[adjSegIdx];
                        // If the neighbour chosen for this opening is the segment already used,
                        // the opening is skipped and its other neighbour is not tried.
                        if (Object.ReferenceEquals(adjSeg, pAlreadyUsedSeg))
                        {
                            continue;
                        }

                        placeSeg = adjSeg;
                        // placeAtStart is true when the chosen segment follows the opening, which
                        // puts the switch at the end nearest the opening. A fallback choice leaves
                        // it false, so the switch goes at the far end.
                        placeAtStart = adjSegIdx > placementIdx;
                        if (curSeg.wopType == WOPTypeID.SKT_WOP_DOOR)
                        {
                            return placeSeg;
                        }

                        bIsDoorSeg = true;
                        continue;
                    }
                }

                //Keep searching over if not found yet
                if (!bIsDoorSeg
                    && !Object.ReferenceEquals(curSeg, pAlreadyUsedSeg))
                {
                    if (placeSeg == null
                        || curSeg.loc2Placeable
                        && !placeSeg.loc2Placeable)
                    {
                        placeSeg = curSeg;
                    }
                }
            }

            //Return the switch
            return placeSeg;
        }

        /// <summary>
        /// Checks the next segment first and then the previous one, and each must be loc2Placeable.
        /// The list does not wrap around, so the first and last segments are not treated as
        /// neighbours.
        /// </summary>
        private static bool IsAdjacentSegPlaceable(List<PlacementSegment> placementSegs, int segIdx,
            out int adjSegIdx)
        {
            adjSegIdx = -1;
            if (segIdx + 1 < placementSegs.Count && placementSegs[segIdx + 1].loc2Placeable)
            {
                adjSegIdx = segIdx + 1;
                return true;
            }
            if (segIdx > 0 && placementSegs[segIdx - 1].loc2Placeable)
            {
                adjSegIdx = segIdx - 1;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Keeps the item 254 from either end before computing its point, and the end rule wins.
        /// For example, on a 1000 segment a distance of 900 becomes 746 and a distance of 100
        /// becomes 254. The item is added without a box or wire run, and the point is returned so
        /// callers can trim the segment.
        /// </summary>
        private PointD PlaceWallItem(string item, PlacementSegment placeSeg, double distFromSegStart,
            double baseHeight, IPriceList pl)
        {
            PointD pt;
            double segLength = placeSeg.GetSegLength();
            double segLengthFromEnd = segLength - distFromSegStart;
            if (segLengthFromEnd < 254)
            {
                distFromSegStart -= (254 - segLengthFromEnd);
            }
            else if (distFromSegStart < 254)
            {
                distFromSegStart = 254;
            }

            if (placeSeg.arc == null)
            {
                // For straight segments, the segment's GetVector is scaled by the distance and
                // added to P0.
                PointD segVec = placeSeg.lineSeg.GetVector() * distFromSegStart;
                pt = placeSeg.lineSeg.P0 + segVec;
            }
            else
            {
                // Reversed arcs are measured from EndPt with a negative distance, so the walk runs
                // in the same direction along the wall.
                pt = placeSeg.arcReversed ? placeSeg.arc.Value.GetPointOnArc(placeSeg.arc.Value.EndPt, -distFromSegStart)
                    : placeSeg.arc.Value.GetPointOnArc(placeSeg.arc.Value.StartPt, distFromSegStart);
            }

            Room pRoom = placeSeg.wallSurf.GetRoom();
            AddRefPointToRoom(pRoom, item, pt, baseHeight, false, placeSeg.wallSurf, pl);
            return pt;
        }

        /// <summary>
        /// Walks backward from the segment before curSegIdx and subtracts the length of each
        /// unplaceable segment. It stops at the first loc1Placeable segment and returns true. It
        /// returns false if the distance no longer exceeds the limit or index 0 is passed.
        /// </summary>
        private static bool FindSegBeforeOpening(double distanceFromLastPlacedToCur, double minDistanceFromLastPlaced,
            int curSegIdx, List<PlacementSegment> placementSegs, out int foundIdx)
        {
            foundIdx = -1;
            //Step over end to find seg that's < minBeforEnd distance from last placed
            for (int i = curSegIdx - 1; i >= 0 && distanceFromLastPlacedToCur > minDistanceFromLastPlaced; i--)
            {
                PlacementSegment curSeg = placementSegs[i];
                double segLength = curSeg.GetSegLength();
                if (!curSeg.loc1Placeable)
                {
                    distanceFromLastPlacedToCur -= segLength;
                }
                else
                {
                    foundIdx = i;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Bath types are decided by the host, not by a local list.
        /// </summary>
        private bool IsBathType(SktGroupingType t)
        {
            return _iHost.IsBath(t);

        }

        /// <summary>
        /// Chooses a fixture and fan flags from the group type, places one or two ceiling lights,
        /// then one or two switches. It adds a fan and a fan switch beside the first switch only
        /// when a switch segment was found. A subgroup counts as matching when it has the same type
        /// as its main group or both are bath types; matching subgroups get the general fixture and
        /// no fan.
        /// </summary>
        private void PlaceLightFixtures(Room pRoom, List<PlacementSegment> placementSegs, IPriceList pl)
        {
            double ceilingHeight = pRoom.CeilingHeight;
            string lightFixture;

            bool wantAddFan = false;
            bool wantAddExhaustFan = false;

            bool isChildGroup = pRoom.IsA(TypeID.Group, false);
            SktGroupingType grpType = pRoom.GroupType;

            bool isSubGroup = pRoom.IsSubGroup()
                && (pRoom.GetMainGroup().GroupType == grpType
                    || IsBathType(pRoom.GetMainGroup().GroupType) && IsBathType(grpType));


            if (!isSubGroup)
            {
                // Laundries use the kitchen fixture and fan setting only on non-metric jobs.
                if (grpType == SktGroupingType.Kitchen
                    || !IsMetric && grpType == SktGroupingType.Laundry)
                {
                    lightFixture = _opts.KitchenLightFixture;
                    wantAddExhaustFan = _opts.WantAddFanKitchen;
                }
                else if (IsBathType(grpType))
                {
                    lightFixture = _opts.BathroomLightFixture;
                    wantAddFan = _opts.WantAddFanBathroom;
                }
                else
                {
                    lightFixture = _opts.GeneralLightFixture;
                }
            }
            else
            {
                //assume sub groups want general light fixtures, not fans for kitchen, laundry, bathroom.....
                lightFixture = _opts.GeneralLightFixture;
            }

            // NONE_OPTION means no light is placed, but the switches below are still placed.
            if (lightFixture != "NONE_OPTION")
            {
                PointD pt = pRoom.GetAutoLabelPosition();
                AddRefPointToRoom(pRoom, lightFixture, pt, ceilingHeight, true, null, pl);
                //Add second light fixture if necessary
                double dArea;
                // The second light depends on the room's "F" variable being greater than the
                // threshold. For example, a value of 200 on a non-metric job passes 168, and a
                // second fixture goes at the label position plus (4572, 0, 0).
                pRoom.GetVariable("F", out dArea, null, false);
                double dOneAndHalfTons = IsMetric ? 1548.0 / 100.0  //to meters and convert to sq. meters
                                            : 168.00; //sq.ft for 1.5 ton a/c
                if (SktMath.DoubleGT(dArea, dOneAndHalfTons))
                {
                    PointD ptDelta = new PointD(LIGHT_FIXTURE_SPACING, 0, 0);
                    pt += ptDelta;
                    AddRefPointToRoom(pRoom, lightFixture, pt, ceilingHeight, true, null, pl);
                }
            }

            //Place switch first, so we can use remaining length to place the fan, if 
            //there is still room
            PlacementSegment switchSeg;
            bool switchAtStart;
            PointD switchPoint;
            // The segment returned here is kept: the second switch must avoid it, and the fan
            // switch goes beside the first switch on it.
            switchSeg = PlaceSwitch(placementSegs, null, out switchPoint, out switchAtStart, pl);

            //Place a second switch for child groups, or for halls and kitchens when an extra switch is wanted
            bool wantAddHallSwitch = !isSubGroup && _opts.WantAddExtraSwitchHall;
            // A second switch is placed for child groups, or, when the extra hall switch option is
            // on and the room is not a subgroup, for halls, kitchens and unfinished rooms.
            if (isChildGroup
                || wantAddHallSwitch &&
                    (grpType == SktGroupingType.Hall
                    || grpType == SktGroupingType.Kitchen //consolidation leaves the original group around, but removes its labels
                    || grpType == SktGroupingType.UnfinishedRoom   //consolidation leaves the original group around, but removes its labels
                    ))
            {
                bool switchPlacedAtStart;
                PointD switchPlacedPt;
                PlaceSwitch(placementSegs, switchSeg, out switchPlacedPt, out switchPlacedAtStart, pl);
            }

            //Add fan next to a switch.  only place in rooms with switch
            string bathroomFanType = _opts.BathroomFanType;
            string kitchenFanType = _opts.KitchenFanType;
            string fanType = "NONE_OPTION";
            double offsetToFan = 0.0;
            if (wantAddExhaustFan && kitchenFanType != "NONE_OPTION")
            {
                fanType = kitchenFanType;
                offsetToFan = KITCHEN_FAN_SPACING;
            }
            if (wantAddFan && bathroomFanType != "NONE_OPTION")
            {
                fanType = bathroomFanType;
                offsetToFan = BATHROOM_FAN_SPACING;
            }

            // A fan is placed only together with a switch, so a room where no switch segment was
            // found gets no fan.
            if (fanType != "NONE_OPTION"
                && switchSeg != null)
            {
                PointD ptOffset = new PointD(0 - offsetToFan, 0, 0);
                PointD pt = pRoom.GetAutoLabelPosition() + ptOffset;
                AddRefPointToRoom(pRoom, fanType, pt, ceilingHeight, true, null, pl);

                double dSegLength = switchSeg.GetSegLength();
                double dOffsetFromSegStart;

                // The fan switch goes at the same end as the first switch, at that end's current
                // used length, and the end is then moved on by one more spacing. The offset is
                // kept within the segment's length.
                if (switchAtStart)
                {
                    dOffsetFromSegStart = switchSeg.usedEnd1Length;
                    switchSeg.usedEnd1Length += SWITCH_GFI_SPACING;
                }
                else
                {
                    dOffsetFromSegStart = dSegLength - switchSeg.usedEnd2Length;
                    switchSeg.usedEnd2Length += SWITCH_GFI_SPACING;
                }

                if (dOffsetFromSegStart < 0)
                {
                    dOffsetFromSegStart = 0;
                }
                else if (dOffsetFromSegStart > dSegLength)
                {
                    dOffsetFromSegStart = dSegLength;
                }

                // With no price list the fan call above added nothing, and the fan switch is
                // skipped here.
                if (pl == null)
                {
                    return;
                }

                string swItem = GetItemCode(pl, "SKDDES", IsMetric);
                pt = PlaceWallItem(swItem, switchSeg, dOffsetFromSegStart, DEFAULT_SWITCH_HEIGHT, pl);
            }
        }

        /// <summary>
        /// Finds a location for a switch and places it there
        /// </summary>
        private PlacementSegment PlaceSwitch(List<PlacementSegment> placementSegs,
            PlacementSegment pAlreadyUsedSeg, out PointD switchPlacedPoint, out bool switchPlaceAtStart, IPriceList pl)
        {
            // A start-end switch goes at usedEnd1Length from the start. An end-end switch goes at
            // segment length minus usedEnd2Length. The matching used length then grows by
            // SWITCH_GFI_SPACING, so the next switch or row of outlets at that end moves along
            // past it.
            PlacementSegment switchSeg = FindSwitchPlacement(placementSegs, pAlreadyUsedSeg,
                out switchPlaceAtStart);

            // The segment is still returned when nothing is placed, so callers can use or exclude
            // it; the point is then Origin.
            if (pl == null
                || switchSeg == null)
            {
                switchPlacedPoint = PointD.Origin;
                return switchSeg;
            }

            string swItem = GetItemCode(pl, "SKDDES", IsMetric);
            switchPlacedPoint = PlaceWallItem(swItem, switchSeg,
                switchPlaceAtStart ? switchSeg.usedEnd1Length : (switchSeg.GetSegLength() - switchSeg.usedEnd2Length),
                DEFAULT_SWITCH_HEIGHT, pl);

            if (switchPlaceAtStart)
            {
                switchSeg.usedEnd1Length += SWITCH_GFI_SPACING;
            }
            else
            {
                switchSeg.usedEnd2Length += SWITCH_GFI_SPACING;
            }
            return switchSeg;
        }

        /// <summary>
        /// Does nothing when there is no price list or the code is not in it. The item's own code
        /// is passed as the box code, and a wire run code resolved from "SKDDBWR" is added only
        /// when asked for. Items are tagged Electrical so a later run can remove them.
        /// </summary>
        private void AddRefPointToRoom(Room pRoom, string itemCode, PointD pt,
            double baseHeight, bool addBoxAndWireRun, WallSurface pSurf, IPriceList pl)
        {
            if (pl != null)
            {
                IPLItem pItem = pl.GetPLItem(itemCode);
                if (pItem == null)
                {
                    return;
                }

                string boxItemCode = itemCode;
                string wireRunItemCode = null;

                if (addBoxAndWireRun)
                {
                    wireRunItemCode = GetItemCode(pl, "SKDDBWR", IsMetric);
                }

                AddRefPoint(pRoom, pItem, boxItemCode, false, pt, baseHeight,
                    wireRunItemCode, AlgorithmType.Electrical, pSurf, false, null, false, pl);
            }
        }

        /// <summary>
        /// Returns the longest loc2Placeable segment, or the longest segment overall if none is
        /// placeable. A placeable segment replaces an unplaceable best whatever its length, and an
        /// unplaceable segment never replaces a placeable one. For example, lengths A3000 (not
        /// placeable), B1000, C2000 and D5000 (not placeable) give C.
        /// </summary>
        private static PlacementSegment FindLongestGFIPlaceableWall(List<PlacementSegment> placementSegs)
        {
            //See which wall is longest but can have a GFI placed (not over a door/window)
            if (placementSegs == null
                || placementSegs.Count == 0)
            {
                return null;
            }

            PlacementSegment gfiSeg = null;
            double maxLength = 0.0;

            for (int segIdx = 0, numSegs = placementSegs.Count; segIdx < numSegs; segIdx++)
            {
                PlacementSegment curSeg = placementSegs[segIdx];
                double segLength = curSeg.GetSegLength();
                if (gfiSeg == null
                    || !gfiSeg.loc2Placeable
                    && curSeg.loc2Placeable)
                {
                    gfiSeg = curSeg;
                    maxLength = segLength;
                }
                else if (!gfiSeg.loc2Placeable
                    || (gfiSeg.loc2Placeable && curSeg.loc2Placeable))
                {
                    if (segLength > maxLength)
                    {
                        gfiSeg = curSeg;
                        maxLength = segLength;
                    }
                }
            }

            return gfiSeg;
        }
    }
}
