using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;



namespace Sketch.Busi {
    public partial class ExteriorSurface : Dimensioned, IDumpableObject, ICanHostShape, IHasPolygon, IHasGroup, IImageInspectable {

        /// <summary>
        /// Returns the editing handle type that will be used to edit, as normal or dotted by context
        /// </summary>
        public static SKT_EH_TYPE_ID GetEditHandleType(ExtSurfEditOpType opType) {
            switch (opType) {
                case ExtSurfEditOpType.PlaceOntoSketch:
                    return SKT_EH_TYPE_ID.SKT_EHT_INVALID;
                case ExtSurfEditOpType.MoveFullSurface:
                    return SKT_EH_TYPE_ID.SKT_EHT_MOVE;
                case ExtSurfEditOpType.MoveVertex:
                    return SKT_EH_TYPE_ID.SKT_EHT_SURFACE_EDGE_DRAG;
                case ExtSurfEditOpType.ExtentsMoveSingleEdgeWidth:
                    return SKT_EH_TYPE_ID.SKT_EHT_EXTENTS_WIDTH;
                case ExtSurfEditOpType.ExtentsMoveSingleEdgeHeight:
                    return SKT_EH_TYPE_ID.SKT_EHT_EXTENTS_HEIGHT;
                case ExtSurfEditOpType.Break:
                    return SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE;
                case ExtSurfEditOpType.ManualEditingPreBreak:
                    return SKT_EH_TYPE_ID.SKT_EHT_PREBREAK;
                case ExtSurfEditOpType.ManualEditingPreVertexBreak:
                    return SKT_EH_TYPE_ID.SKT_EHT_PREBREAK_VERTEX;
                case ExtSurfEditOpType.ManualEditingBreak:
                    return SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_LINE;
                case ExtSurfEditOpType.ManualEditingVertex:
                    return SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX;
                case ExtSurfEditOpType.BaseHeightChange:
                    return SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE;
            }
            return SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE;
        }

        /// <summary>
        /// Splits the manually edited polygon along the extents, projected by the surface angle, at the given t value.
        /// 
        /// This uses the ManualEditPolygon which should exist.
        /// </summary>
        public void SplitEditedPolygon(double splitTval, out Polygons left, out Polygons right) {
            double angle = GetAngle();
            PointD origion = _extentsPoly.P0;
            // The wall polygon is vertical, so it is turned flat into XY about P0, using the wall
            // angle; the cut then becomes a plain line split in 2D.
            Polygon poly = ProjectVerticalPolygonToXY(ManualEditPoly.EditedPoly, origion, angle);
            
            PointD point = _extentsPoly.GetSide(0).GetPointByT(splitTval);
            point = ProjectVerticalPolygonToXY(point, origion, angle);
            // With the polygon laid flat, a line through the split point with normal (0,1,0) is
            // the flattened form of the vertical cut at t.
            PointD normal = new PointD(0, 1, 0);
            Polygons polys0 = new Polygons();
            Polygons polys1 = new Polygons();
            PolygonEpsilon.PolygonLineSplitXY(poly, point, normal, polys0, polys1, EpsilonSamePoint);
            left = UnProjectVerticalPolygonToXy(polys0, origion, angle);
            right = UnProjectVerticalPolygonToXy(polys1, origion, angle);
        }

        public bool SplitEditedPolygon(double splitTval, out Polygon left, out Polygon right) {
            Polygons polys0;
            Polygons polys1;
            SplitEditedPolygon(splitTval, out polys0, out polys1);

            // A cut that misses the polygon leaves one list empty; both outputs are then set to
            // null and false is returned. When a side splits into several pieces, only the first
            // piece of each side is kept.
            if (!polys0.Any() || !polys1.Any()) {
                left = null;
                right = null;
                return false;
            }

            left = polys0[0];
            right = polys1[0];
            return true;
        }

        /// <summary>
        /// Breaks an exterior surface into 3, making the 2 ends into their own objects and
        /// modifying the current one into the middle section.
        /// </summary>
        /// <param name="splitTval0">lower t value at which the first break is made.</param>
        /// <param name="splitTval1">higher t value at which the second break is made.</param>
        /// <param name="newSurfaceT0ToT1">new exterior surface from the start to the first t value</param>
        /// <param name="newSurfaceT0To1">new exterior surface from the second t value to the end</param>
        /// <param name="buildSnapRecordsNow">builds snap records and updates opening parents at the end</param>
        /// <param name="clipable">clips all three surfaces when given</param>
        public bool BreakSurface(double splitTval0, double splitTval1, out ExteriorSurface newSurfaceT0ToT1, out ExteriorSurface newSurfaceT0To1, bool buildSnapRecordsNow, ExteriorSurfaceClip.ClippableCollector clipable) {
            newSurfaceT0ToT1 = null;
            newSurfaceT0To1 = null;

            if (!splitTval0.Range0_1() || !splitTval1.Range0_1())
                return false;

            // Order swaps the two values when the first is not lower, so the caller may pass the
            // break points in either order; after it splitTval0 is strictly lower unless both are
            // equal.
            Order(ref splitTval0, ref splitTval1);

            //first break
            if (!this.BreakSurface(splitTval0, out newSurfaceT0ToT1, false, false, null)) {
                return false;
            }

            //second break
            //adjust default higher t value by amount of new linesegment made by first break
            double restT1 = (splitTval1 - splitTval0) / (1 - splitTval0);
            // The second break hands the high part to the new surface, which leaves this surface
            // as the middle section between the two break points.
            if (!this.BreakSurface(restT1, out newSurfaceT0To1, true, false, null)) {
                return false;
            }

            //2 new surfaces, + 1 surface in the middle
            if (clipable != null) {
                this.Clip(clipable);
                newSurfaceT0ToT1.Clip(clipable);
                newSurfaceT0To1.Clip(clipable);
            }

            //after everything is done, fall through and fix snapping
            if (buildSnapRecordsNow) {
                //for ALL 3 surfaces
                BuildSharedSnapRecordIDs();
                newSurfaceT0ToT1.BuildSharedSnapRecordIDs();
                newSurfaceT0To1.BuildSharedSnapRecordIDs();

                //catch openings needing to reparent
                ExteriorSurfaces surfaces = new ExteriorSurfaces() { newSurfaceT0ToT1, newSurfaceT0To1 };
                UpdateOpeningParents(surfaces);
            }
            return true;
        }

        /// <summary>
        /// When clipping is used, the extents are split. Otherwise, 
        /// the manual edited polygon exists and must be split as well.
        /// </summary>
        /// <param name="newIsFromHighT">the new surface takes the part above the t value</param>
        public bool BreakSurface(double splitTval, out ExteriorSurface newSurface, bool newIsFromHighT, bool buildSnapRecordsNow, ExteriorSurfaceClip.ClippableCollector clipable) {
            newSurface = null;

            if (!splitTval.Range0_1())
                return false;

            if (!HasValidExtents() || !IsValidSize())
                return false;

            if (!CreateNewSurface(out newSurface, Document)) {
                return false;
            }

            //Split at t. - Vertical.
            PointD splitPt = _extentsPoly.GetSide(0).GetPointByT(splitTval);
            
            PointD point0 = _extentsPoly.P0;
            PointD point1 = _extentsPoly.P1;
            double minHeight;
            double maxHeight;
            GetHeights(out minHeight, out maxHeight);

            // Clipped surfaces are described by their extents alone, so cutting the extents is
            // enough; an unclipped surface keeps its shape in the manually edited polygon, which
            // has to be cut as well.
            if (ClippingAny()) {
                if (newIsFromHighT == true) {
                    // The new surface and this one share splitPt as a common end, so both keep
                    // touching after the break and the full height range is copied to each.
                    newSurface.Construct(splitPt, point1, minHeight, maxHeight);
                    SetExtents(point0, splitPt, minHeight, maxHeight, false);
                } else {
                    newSurface.Construct(point0, splitPt, minHeight, maxHeight);
                    SetExtents(splitPt, point1, minHeight, maxHeight, false);
                }
                
                // Properties are copied after Construct, so they override anything Construct sets
                // up while the new geometry stays in place.
                newSurface.CopyProperties(this);

                if (clipable != null) {
                    Clip(clipable);
                    newSurface.Clip(clipable);
                }
            }
            else {
                Polygon poly;
                Polygon newPoly;
                // If the cut at this t leaves one side empty, the break fails; the new surface has
                // been created by this point and is not removed.
                if (!SplitEditedPolygon(splitTval, out poly, out newPoly)) {
                    return false;
                }
                if (newIsFromHighT == true) {
                    newSurface.Construct(splitPt, point1, minHeight, maxHeight, newPoly);
                    SetManualEditingPolygon(poly);
                } else {
                    newSurface.Construct(point0, splitPt, minHeight, maxHeight, poly);
                    SetManualEditingPolygon(newPoly);
                }
                newSurface.CopyProperties(this);
                // The extents are rebuilt from the piece just assigned, so that they follow the
                // split polygon and not the span given to Construct.
                newSurface.SetExtentsFromManualEditing();
            }

            //after everything is done, fall through and fix snapping
            if (buildSnapRecordsNow) {
                //for both surfaces
                BuildSharedSnapRecordIDs();
                newSurface.BuildSharedSnapRecordIDs();

                //catch openings needing to reparent
                ExteriorSurfaces surfaces = new ExteriorSurfaces();
                surfaces.Add(newSurface);
                UpdateOpeningParents(surfaces);
            }

            return true;
        }

        /// <summary>
        /// Given a surface with a given side, make a new one which connects to the destination surface, using the heights of this surface.
        /// The caller can ignore the new one if it's not valid.
        /// </summary>
        public bool CreateConnectingSurface(ExteriorSurface destinationSurface, int sideIndex, out ExteriorSurface newSurface, bool buildSnapRecordsNow, ExteriorSurfaceClip.ClippableCollector clipable) {
            newSurface = null;

            // Only sides 1 and 3 are the wall's vertical ends and can connect to another surface;
            // any other index returns false with no surface made.
            switch (sideIndex) {
                case 1:
                case 3:
                    if (! CreateNewSurface(out newSurface, Document)) {
                        return false;
                    }

                    //First initialize by copying all properties from this one
                    newSurface.CopyProperties(this);
                    newSurface.TrimmToRoofTurnOn();

                    //Get the points involved
                    PointD activeSidePoint = GetPoint(sideIndex == 1 ? 1 : 0);
                    PointD closestSidePoint = destinationSurface.GetPoint(sideIndex == 1 ? 0 : 1);
                    double minHeight;
                    double maxHeight;
                    GetHeights(out minHeight, out maxHeight);

                    //Cross-connect and set the extents
                    newSurface.SetExtents(activeSidePoint, closestSidePoint, minHeight, maxHeight, false);
                    // An undersized bridge is still returned with true, without clipping or snap
                    // records; checking its size is left to the caller.
                    if (newSurface.IsValidSize()) {
                        if (clipable != null) {
                            newSurface.Clip(clipable);
                        }

                        if (buildSnapRecordsNow) {
                            newSurface.BuildSharedSnapRecordIDs();
                        }
                    }

                    return true;
            }
            return false;
        }

        /// <summary>
        /// Collects the end sides of other surfaces that meet the given end side of this surface.
        /// Optionally filters out those whose height range does not overlap.
        /// </summary>
        public static Snapping.LineRecords CollectConnectedSurfaces(ExteriorSurface extSurface, int sideIndex, ExteriorSurfaces surfaces, bool considerHeightDifferences) {
            Snapping.LineRecords lines = new Snapping.LineRecords();

            // Empty, errored or undersized input, or a side other than the two vertical ends,
            // gives an empty list and not null.
            if(extSurface == null || sideIndex != 1 && sideIndex != 3 || (surfaces == null || !surfaces.Any() || 
                extSurface.ErrorState || !extSurface.HasValidExtents() || !extSurface.IsValidSize())){
                return lines;
            }
            
            //gather this surface's two ends 
            LineSeg ptSide = extSurface.GetSide(sideIndex);
            PointD pt0 = ptSide.P0;
            PointD pt1 = ptSide.P1;
            PointD pt0xy = pt0.ProjectXY();
            double minH = pt0.Z;
            double maxH = pt1.Z;
            // The side may run downward, so the two Z values are put in order to form the height
            // range of this end.
            if (minH > maxH) {
                maxH = minH;
                minH = pt1.Z;
            }

            //for each existing surface
            int count = surfaces.Count;
            for (int i = 0; i < count; i++) {
                ExteriorSurface extSurf2 = surfaces[i];
                if (extSurf2 == extSurface || extSurf2.ErrorState || !extSurf2.HasValidExtents() || !extSurf2.IsValidSize())
                    continue;

                //check both end sides for matching endpoints
                for (int j = 0; j < 2; j++) {
                    int extSide2 = j==0 ? 1 : 3;

                    LineSeg ptSide2 = extSurf2.GetSide(extSide2);
                    PointD pt02 = ptSide2.P0;
                    PointD pt12 = ptSide2.P1;

                    // Only the P0 of the other side is compared, in XY and within the
                    // shared-vertex epsilon; for a vertical side, P1 sits at the same XY position.
                    if (pt0xy.IsEqualByDistanceXY(pt02, EpsilonSharedVertex)) {
                        bool intheclear = true;

                        if (considerHeightDifferences) {
                            double minH2 = pt02.Z;
                            double maxH2 = pt12.Z;
                            if (minH2 > maxH2) {
                                maxH2 = minH2;
                                minH2 = pt12.Z;
                            }

                            // Height ranges that only touch, within epsilon, do not count as
                            // overlapping. Example: 0..3 and 3..6 are left out.
                            intheclear = !(minH2.GE(maxH, EpsilonSharedVertex) || maxH2.LE(minH, EpsilonSharedVertex));
                        }

                        if (intheclear) {
                            Snapping.LineRecord item = new Snapping.LineRecord();
                            item.Edge = ptSide2;
                            item.ObjPtr = extSurf2;
                            item.SideID = extSide2;

                            lines.Add(item);
                            // At most one end of each other surface is recorded; once a match is
                            // found, its second end is not checked.
                            break;
                        }
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Checks whether an end of the mover lies on an end of the stationary surface, in 2D,
        /// and returns the record of the mover's connecting side.
        /// </summary>
        public static bool IsConnectedSurface2D(ExteriorSurface stationary, ExteriorSurface mover, out Snapping.LineRecord newRecordFromMover) {
            newRecordFromMover = null;
            LineSeg segStation = stationary.Get2DSegment();
            PointD pseW = segStation.P0;
            PointD pseE = segStation.P1;

            LineSeg segMover = mover.Get2DSegment();
            PointD pmeW = segMover.P0;
            PointD pmeE = segMover.P1;

            //WEST snapping
            double distSqr = EpsilonSharedVertex * EpsilonSharedVertex;
            double distPmWsW = pseW.DistanceSquared2D(pmeW);
            double distPmWsE = pseE.DistanceSquared2D(pmeW);
            if (distPmWsW.EQ0(distSqr) || distPmWsE.EQ0(distSqr)) {
                //west side of mover == station ends
                newRecordFromMover = new Snapping.LineRecord {
                                                    Edge = mover.GetSide(3),
                                                    ObjPtr = mover,
                                                    SideID = 3
                                                };
                return true;
            }

            //EAST snapping
            double distPmEsW = pseW.DistanceSquared2D(pmeE);
            double distPmEsE = pseE.DistanceSquared2D(pmeE);
            if (distPmEsW.EQ0(distSqr) || distPmEsE.EQ0(distSqr)) {
                //east side of mover == station ends
                newRecordFromMover = new Snapping.LineRecord {
                                                    Edge = mover.GetSide(1),
                                                    ObjPtr = mover,
                                                    SideID = 1
                                                };
                return true;
            }

            return false;
        }

        /// <summary>
        /// Basic 2d distance snapping but no height check or snaprecords
        /// </summary>
        public static ExteriorSurfaces CollectConnectedSurfaces(PointD pt2D, ExteriorSurfaces surfaces) {
            ExteriorSurfaces collected = new ExteriorSurfaces();

            //for each existing surface
            foreach (ExteriorSurface extSurf in surfaces) {
                LineSeg surfSeg = extSurf.Get2DSegment();
                PointD pt0 = surfSeg.P0;
                PointD pt1 = surfSeg.P1;

                if (pt0.IsEqualByDistanceXY(pt2D, EpsilonSharedVertex)) {
                    collected.Add(extSurf);
                }
                else if (pt1.IsEqualByDistanceXY(pt2D, EpsilonSharedVertex)) {
                    collected.Add(extSurf);
                }
            }

            return collected;
        }

        /// <summary>
        /// Builds closed polygons, as lists of point ids, from the given lines.
        /// The lines are split where they intersect, and the points are returned by id.
        /// </summary>
        public static Dictionary<long, ExSurfPoint> CreatePolysFromLines(out List<List<int>> polys, List<LineSeg> givenLines) {
            Dictionary<long, ExSurfPoint> pointsById = new Dictionary<long, ExSurfPoint>();
            polys = new List<List<int>>();
            List<ExSurfLine> surfLines = new List<ExSurfLine>();

            PointDs pts = new PointDs();
            List<ExSurfPoint> collected = new List<ExSurfPoint>();
            int count = 0;
            Dictionary<int, PointD> idsToLine = new Dictionary<int,PointD>();

            Dictionary<long, List<ExSurfLine>> connections = new Dictionary<long, List<ExSurfLine>>();

            //grab the lines and create EXSurfLines which hash their connections to others
            List<LineSeg> lines = LineSeg.SplitIntersectingLines(givenLines);

            foreach (LineSeg line in lines) {
                ExSurfLine surfLine = new ExSurfLine();
                surfLine.Line = line;

                surfLines.Add(surfLine);

                int id = -1;
                for (int i = 0; i < 2; i++) {
                    PointD pt = i==0 ? line.P0 : line.P1;
                    if (!pts.Contains(pt)) {
                        ExSurfPoint newPoint = new ExSurfPoint(pt, count);

                        id = count;
                        pts.Add(pt);
                        pointsById.Add(count, newPoint);
                        idsToLine.Add(count++, pt);
                        collected.Add(newPoint);
                    }
                    else {
                        // This linear scan finds the id already given to an equal point; Contains
                        // and this scan have to treat equal points the same way, or id stays at
                        // -1.
                        foreach(ExSurfPoint exsurface in collected) {
                            if (exsurface.Point == pt) {
                                id = exsurface.Id;
                                break;
                            }
                        }
                    }


                    if (i == 0) {
                        surfLine.Pt0Id = id;
                    }
                    else {
                        surfLine.Pt1Id = id;
                    }
                }
            }

            //fill connection list up
            //for each line
            foreach (ExSurfLine outerLine in surfLines) {
                //for each point to 'knit'
                for (int i = 0; i < 2; i++) {
                    //filter to the id
                    long id = i == 0 ? outerLine.Pt0Id : outerLine.Pt1Id;
                    List<ExSurfLine> maps;
                    //didn't find? create and hash to the point id
                    if (!connections.TryGetValue(id, out maps)) {
                        maps = new List<ExSurfLine>();
                        connections.Add(id, maps);
                    }
                    //add this line to a point to line index for coalescing.
                    maps.Add(outerLine);
                }
            }

            //for each point with knit lines more than one (odd cases have more than two)
            foreach (KeyValuePair<int, PointD> outerpt in idsToLine) {
                List<long> traveled = new List<long>();
                //for each line in the knit
                List<ExSurfLine> inaLine;
                if (connections.TryGetValue(outerpt.Key, out inaLine) && inaLine.Count > 1) {
                    foreach (ExSurfLine line in inaLine) {
                        //start walking, come back to this point
                        List<int> poly = new List<int>() { outerpt.Key };
                        if(WalkTheLine(outerpt.Key, line, connections, poly, pointsById, traveled)) {
                            polys.Add(poly);
                        }
                    }
                }
            }
            return pointsById;
        }
        
        private bool HasImage(string name) {
            // An image id of zero is taken to mean that no image is loaded for that texture name.
            return Host.GetImageIDByTextureID(name) != 0;
         }

        /// <summary>
        /// To help snapping and editing, 
        /// done by intersecting along the vertical side of the provided poly.
        /// </summary>
        /// <param name="ptIndex">the index of the point to move, in the poly given in global coordinates.</param>
        /// <param name="ptIndexFar">the index of the other point of the side.</param>
        public static bool GetPointByVector(Polygon poly, int ptIndex, int ptIndexFar, PointD pointToReach, out PointD newPoint) {
            if (ptIndex < 0 || ptIndex >= poly.Count || ptIndexFar < 0 || ptIndexFar >= poly.Count) {
                newPoint = PointD.Origin;
                return false;
            }

            PointD surface = poly.GetPoint(ptIndexFar);
            PointD oldPoint = poly.GetPoint(ptIndex);

            // When the two ends coincide the side has no direction to move along, so false is
            // returned and newPoint is set to the origin.
            if (surface.DistanceSquared(oldPoint).EQ0()) {
                newPoint = PointD.Origin;
                return false;
            }

            LineSeg seg = new LineSeg(surface, oldPoint);
            // The target is projected onto the line through the two points, and t may fall outside
            // 0..1, so the point can move past either end.
            double tval = seg.SnapT(pointToReach);
            PointD point = seg.GetPointByT(tval);
            newPoint = point;
            return true;
        }

        /// <summary>
        /// The side at the index is projected along its two neighbouring sides toward the new point.
        /// If succesful, it returns the projected side.
        /// </summary>
        public static bool ProjectSide(Polygon poly, int index, PointD newPoint, out LineSeg newSide) {
            int count = poly.Count;
            if (index < 0 || index >= count) {
                newSide = LineSeg.Empty;
                return false;
            }

            int ptIndex = index;
            // The side starting at point index is moved by sliding its first point along the
            // previous side and its second point along the next side, with indices wrapping around
            // the polygon.
            int ptIndexFar = ptIndex - 1;
            if (ptIndexFar < 0) {
                ptIndexFar = count - 1;
            }

            PointD projectedPoint0;
            if (! GetPointByVector(poly, ptIndex, ptIndexFar, newPoint, out projectedPoint0)) {
                newSide = LineSeg.Empty;
                return false;
            }

            ptIndex = index + 1;
            if (ptIndex >= count) {
                ptIndex = 0;
            }

            ptIndexFar = ptIndex + 1;
            if (ptIndexFar >= count) {
                ptIndexFar = 0;
            }

            PointD projectedPoint1;
            if (!GetPointByVector(poly, ptIndex, ptIndexFar, newPoint, out projectedPoint1)) {
                newSide = LineSeg.Empty;
                return false;
            }

            newSide = new LineSeg(projectedPoint0, projectedPoint1);
            return true;
        }

        /// <summary>
        /// Little routine to catch bugs on exterior surfaces where the tvalues are flipped.
        /// Returns true if the values were swapped.
        /// </summary>
        public static bool Order(ref double t0, ref double t1) {
            // Equal values fall through and are "swapped" as well, so the result is true when t0
            // equals t1.
            if (t0 < t1)
                return false;

            double t = t0;
            t0 = t1;
            t1 = t;
            return true;
        }


        /// <summary>
        /// A simple 1d overlap check.
        /// </summary>
        public static bool AnyOverlap(double min, double max, double otherMin, double otherMax, double epsilon) {
            // When min lies below otherMin, only max is checked against otherMin, and the case
            // where the ranges merely touch within epsilon counts as overlap.
            if (min.GE(otherMin, epsilon)) {
                if (min.LE(otherMax, epsilon)) {
                    return true;
                }
            }
            else if (max.GE(otherMin, epsilon)) {
                return true;
            }

            return false;
        }


        /// <summary>
        /// This routine creates exterior surfaces under all roof wireframes of the exterior level, 
        /// then clips them and deletes those of invalid size.
        /// </summary>
        /// <summary>
        /// The base and the height the surfaces under the roof wire frames are made with: they
        /// stand on the exterior level's floor and reach the highest overhang line of the wire
        /// frames. Assumed, as no version holds it; with no overhang line above the floor the
        /// tallness is 0. doc is not needed for this.
        /// </summary>
        private static void GetElevationAndTallness(Document doc, Level exteriorLevel, List<RoofWireFrame2> rw2s, out double elevation, out double tallness) {
            elevation = exteriorLevel.FloorElev;
            double maxZ = elevation;
            foreach (RoofWireFrame2 rw2 in rw2s) {
                foreach (LineSeg line in UnderstructurePolygon.GetOverhangLineSegmentsPerLine(rw2, true)) {
                    maxZ = Math.Max(maxZ, Math.Max(line.P0.Z, line.P1.Z));
                }
            }
            tallness = maxZ - elevation;
        }

        public static bool CreateExteriorsFromRwf2(Document doc) {
            Level exteriorLevel = doc?.GetExteriorLevel();
            if(exteriorLevel == null) { 
                return false;
            }

            List<RoofWireFrame2> rw2s;
            double elevation;
            double tallness;
            {
                StdRoof2s sr2s;
                RoofWireFrames rw2s2_pointless;
                doc.GetAllRoofTypes(out sr2s, out rw2s2_pointless, out rw2s);
            
                // Having no roof wireframes is not treated as a failure: it returns true and no
                // undo step is added.
                if(! rw2s.Any()) {
                    return true;
                }
            
                GetElevationAndTallness(doc, exteriorLevel, rw2s, out elevation, out tallness);
            }

            // One undo step is added before any surface is created, so the whole generation can be
            // undone together.
            doc.Host.AddUndo();
            ExteriorSurfaces surfs = new ExteriorSurfaces();
            {
                int count = rw2s.Count;
                for (int i = 0; i < count; i++) {
                    LineSegs lines = UnderstructurePolygon.GetOverhangLineSegmentsPerLine(rw2s[i], true);
                    CreateExteriorSurfaces(doc, lines, elevation, tallness, false, false, surfs);
                }
            }

            //after all has succeeded, clip in whole exterior vertically
            ExteriorSurfaceClip.ClipAllExteriorSurfaces(doc, surfs);

            ExteriorSurfaces deletedSurfaces = new ExteriorSurfaces(surfs.Count);
            DeleteIfInvalidSize(surfs, true, deletedSurfaces);
            return true;
        }

        /// <summary>
        /// Joins colinear surfaces pairwise until nothing changes.
        /// </summary>
        public static bool CoalesceColinearExteriorSurfaces(ExteriorSurfaces extSurfs) {
            bool returned = false;
            // The count caps the passes at about one more than the number of surfaces, so the loop
            // always ends even if merges keep being reported.
            int count = extSurfs.Count + 1;
            while (true) {
                if (count-- < 0)
                    break;

                bool done = true;
                for (int i = extSurfs.Count, j=0; j<i; j++) {
                    //search rest from current position
                    if (CoalesceColinearExteriorSurfaces(extSurfs[j], extSurfs)) {
                        done = false;
                        returned = true;
                        break;
                    }
                }

                if (done)
                    break;
            }
            return returned;            
        }

        /// <summary>
        /// Surface parses itself and glues colinear members in place
        /// </summary>
        /// <param name="exSurf"></param>
        /// <param name="extSurfSubset">the joined surfaces are removed from it</param>
        public static bool CoalesceColinearExteriorSurfaces(ExteriorSurface exSurf, ExteriorSurfaces extSurfSubset) {
            if (exSurf == null || extSurfSubset == null) {
                return false;
            }

            bool returned = false;
            ExteriorSurfaces joined = new ExteriorSurfaces();
            // Each pass merges at least one surface into exSurf and grows its extents, which can
            // bring further walls into reach; the counter caps the number of passes.
            int current = extSurfSubset.Count + 1;
            while (true) {
                if (current-- < 0) {
                    break;
                }

                ExteriorSurfaces subset = new ExteriorSurfaces();
                if (!CoalesceColinearExteriorSurfaces(exSurf, extSurfSubset, subset)) {
                    break;
                }

                returned = true;
                int c = subset.Count;
                for (int i = 0; i < c; i++) {
                    extSurfSubset.Remove(subset[i]);
                }

                joined.AddRange(subset);
            }

            // The absorbed surfaces are deleted only after all passes are done, so none is deleted
            // while it is still being compared.
            foreach (ExteriorSurface item in joined) {
                item.DeleteSelf();
            }
            return returned;
        }

        private static bool CoalesceColinearExteriorSurfaces(ExteriorSurface exSurf, ExteriorSurfaces extSurfs, ExteriorSurfaces extSurfsToDelete) {
            // Only clipped surfaces are merged, because merging rewrites just the extents, and a
            // manually edited polygon would fall out of step with them.
            if (extSurfs == null || exSurf == null || ! exSurf.ClippingAny()) {
                return false;
            }

            LineSeg exSeg = exSurf.Get2DSegment();
            PointD p0 = exSeg.P0;
            PointD p1 = exSeg.P1;
            PointD normv = exSeg.GetVectorXY();
            double minH1 = exSurf.GetMinHeight();
            double maxH1 = exSurf.GetMaxHeight();

            int count = 0;
            //for each extsurface
            for (int i = extSurfs.Count, j = 0; j < i; j++) {
                ExteriorSurface extSurf2 = extSurfs[j];
                if (exSurf.ID == extSurf2.ID || ! extSurf2.ClippingAny()) {  //filter self
                    continue;
                }

                //calculate parallel
                LineSeg exSeg2 = extSurf2.Get2DSegment();
                PointD normv2 = exSeg2.GetVectorXY();
                // Walls within one degree of parallel count as parallel, whichever way they run.
                if (normv.IsParallelXY(normv2, Angle.Turn.Deg1_0)) {
                    //caclulate overlap of (1D) same
                    double minH2 = extSurf2.GetMinHeight();
                    double maxH2 = extSurf2.GetMaxHeight();

                    if (AnyOverlap(minH1, maxH1, minH2, maxH2, ExteriorSurface.EpsilonSharedVertex)) {

                        //they're overlapping vertices, calculate to include both(min-max + segment)
                        PointD p02 = extSurf2.GetPoint(0);
                        PointD p12 = extSurf2.GetPoint(1);

                        //2 snapping points that modify the extents
                        if (p02.IsEqualByDistanceXY(p0, EpsilonSharedVertex)
                            || p02.IsEqualByDistanceXY(p1, EpsilonSharedVertex)
                            || p12.IsEqualByDistanceXY(p0, EpsilonSharedVertex)
                            || p12.IsEqualByDistanceXY(p1, EpsilonSharedVertex)) {

                            double minH = Math.Min(minH1, minH2);
                            double maxH = Math.Max(maxH1, maxH2);

                            {
                                double t0 = exSeg.SnapTXY(p02);
                                // The merged span keeps this surface's 0..1 range and stretches it
                                // to take in the other wall's end points. Example: t0 = -0.5 with
                                // t1 = 1 gives 0 to 1 extended back by half its length to -0.5 to
                                // 1.
                                double tmin = Math.Min(0, t0);
                                double t1 = exSeg.SnapTXY(p12);
                                double tmax = Math.Max(1, t1);                                
                                PointD x0 = exSeg.GetPointByT(tmin);
                                PointD x1 = exSeg.GetPointByT(tmax);
                                // Unlike the other SetExtents calls here, this one passes a height
                                // span, maxH - minH, as its fourth value.
                                exSurf.SetExtents(x0, x1, minH, maxH - minH, false);
                                
                                if (extSurfsToDelete != null) {
                                    extSurfsToDelete.Add(extSurf2);
                                    ++count;
                                }

                                // After a merge, this surface's own segment values are not reread,
                                // so later candidates in the same pass are still compared against
                                // the old span.
                                continue;
                            }
                        }
                    }
                }
            }
            return count > 0;
        }

        /// <summary>
        /// Collects the surfaces from the index offset onward that lie within this surface's height range and are parallel to it.
        /// </summary>
        public static bool ParallelSubset(ExteriorSurface extSurf, ExteriorSurfaces surfaces, int indexoffset, double epsilonHeightOverlap, 
                                                    Angle.Turn epsilonSameAngle, 
                                                    out ExteriorSurfaces parallelSurfaces) {
            parallelSurfaces = new ExteriorSurfaces();
            if(surfaces == null || ! surfaces.Any() || extSurf == null){
                return false;
            }
           
            LineSeg v = extSurf.Get2DSegment();
            PointD normv = v.GetVectorXY();

            int count = surfaces.Count;
            double minheight = extSurf.GetMinHeight();
            double maxheight = extSurf.GetMaxHeight();

            for (int i = indexoffset; i < count; i++) {
                ExteriorSurface exsurf = surfaces[i];

                //for a parallel and height matching alone/full epsilon clip
                if (ExteriorSurfaceOperator.IsLineWithinZ(exsurf.GetSide(1), minheight, maxheight, epsilonHeightOverlap)) {
                    PointD vector = exsurf.Get2DSegment().GetVectorXY();
                    if (normv.IsParallelXY(vector, epsilonSameAngle)) { 
                        parallelSurfaces.Add(exsurf);       //preps for overlap remove
                    }
                }
            }

            return parallelSurfaces.Any();
        }

#region PolygonFillLists

        public static bool FillRenderList(RenderList rndList, Polygon sourcePoly, PointD normal, long setID, 
                                        int textureId, IHost host, PointD origionPt, PointD baseVectorxy, PointD upVector) {
            if (Polygon.NullOrEmpty(sourcePoly)) {
                return false;
            }

            // A texture id of zero means no texture, and the plain tessellated polygon is drawn.
            if (textureId == 0) {
                return FillRenderList(rndList, sourcePoly, normal, setID);
            }

            TessInfo tessInfo = new TessInfo();
            tessInfo.Tesselate(sourcePoly, normal);

	        Texture texture = new Texture(textureId, host);
            GeomD geomD = new GeomD();
    
            texture.CalculateCoords(tessInfo, origionPt, baseVectorxy, upVector, geomD);
            rndList.TexturedPolygon(tessInfo, geomD.GetPoints(), texture.GetID(), setID);
    
            return true;
        }

        public static bool FillRenderList(RenderList rndList, Polygon sourcePoly, PointD normal, long setID, int textureId, IHost host, PointD origionPt, PointD baseVectorxy) {
            return FillRenderList(rndList, sourcePoly, normal, setID, textureId, host, origionPt, baseVectorxy, new PointD(0, 0, 1));
        }

        public static bool FillRenderList(RenderList rndList, Polygons sourcePolys, PointD normal, long setID, 
                                        int textureId, IHost host, PointD origionPt, PointD baseVectorxy, RenderBase3d.CustomTexStuff customtexstuff = null) {
            if(sourcePolys == null || ! sourcePolys.Any()) {
                return false;
            }

            if(textureId == 0) {
                return FillRenderList(rndList, sourcePolys, normal, setID, customtexstuff);
            }

            TessInfo tessInfo = new TessInfo();
            tessInfo.Tesselate(sourcePolys, normal);

            // Valid custom texture data replaces the Texture-based mapping and takes its image
            // from customtexstuff, not from textureId.
            if (customtexstuff != null && customtexstuff.IsSelfValid()) {
                double[] xys = customtexstuff.GenerateTextureCoordinatesPlease(tessInfo);
		rndList.TexturedPolygonNew(tessInfo, xys, customtexstuff.ImageID, setID);
		return true;
            }

	        Texture texture = new Texture(textureId, host);
            GeomD geomD = new GeomD();
            // The up vector is fixed to +Z here, the same default that the shorter single-polygon
            // overload passes.
            texture.CalculateCoords(tessInfo, origionPt, baseVectorxy, new PointD(0,0,1), geomD);
            rndList.TexturedPolygon(tessInfo, geomD.GetPoints(), texture.GetID(), setID);

            return true;
        }

        public static bool FillRenderList(RenderList rndList, Polygon sourcePoly, PointD normal, long setID) {
            if (Polygon.NullOrEmpty(sourcePoly)) {
                return false;
            }

            TessInfo tessInfo = new TessInfo();
            tessInfo.Tesselate(sourcePoly, normal);

            rndList.Polygon(tessInfo, setID);
            return true;
        }

        public static bool FillRenderList(RenderList rndList, Polygons sourcePolys, PointD normal, long setID, RenderBase3d.CustomTexStuff customtexstuff = null) {
            if(sourcePolys == null || ! sourcePolys.Any()) {
                return false;
            }

            TessInfo tessInfo = new TessInfo();
            tessInfo.Tesselate(sourcePolys, normal);

            if (customtexstuff != null && customtexstuff.IsSelfValid()) {
                double[] xys = customtexstuff.GenerateTextureCoordinatesPlease(tessInfo);
                rndList.TexturedPolygonNew(tessInfo, xys, customtexstuff.ImageID, setID);
                return true;
            }

            rndList.Polygon(tessInfo, setID);
            return true;
        }

#endregion
    }
}
