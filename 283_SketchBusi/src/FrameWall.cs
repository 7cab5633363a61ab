/*
 * Generates wall framing for one level: studs, king studs, trimmers, cripples, headers, sill, top
 * and bottom plates, plus sheathing and labor quantities, and passes them to the estimate. Execute
 * clones the level's document, collects the framed walls and gives each wall end a frame-end type,
 * then for each wall loads its catalog items, sets a framing bounding cube (_wallBC) and wall
 * polygon (_wallPoly), and sends the wall to a straight, arced, staircase or roof-wall routine
 * before framing its openings. These routines share per-wall state in fields (_pWall, _wallBC,
 * _wallPoly, the item fields and _markedCripples). Studs must therefore be generated before
 * openings, because openings turn the marked cripple positions into cripples. Every member goes
 * through an Add* method into a list for its kind; after all walls, overlapping sticks are pruned
 * with quad trees and the lists are cut into take-off items together with sheathing and labor.
 */
using System;
using static System.Math;
using Sketch.Sys;
using Sketch.Data;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Utils;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    /// <summary>
    /// Keeps the framing result of the last Execute in public lists that callers read through the
    /// Get* accessors; each Execute clears them first, so they never mix results from two runs.
    /// </summary>
    [Serializable]
    public class FrameWall : FrameBase, IWallFramer
    {
        /// <summary>
        /// Starts with no current wall, both default end types set to EDGE_TO_COLINEAR_WALLS, empty
        /// labor and sheathing maps, an empty polygon and an empty bounding cube; the member lists
        /// themselves come from their field initializers.
        /// </summary>
        public FrameWall(IHost host, bool isMetric)
            : base(host, isMetric)
        {
            _pWall = null;

            _hasMissingUpperSection = false;
            _pWopUpperSection = null;

            _isRoofWall = false;

            _ends = new List<END_TYPE>(2);
            _ends.Add(END_TYPE.EDGE_TO_COLINEAR_WALLS);
            _ends.Add(END_TYPE.EDGE_TO_COLINEAR_WALLS);
            _labor = new Dictionary<string, double>();
            _laborDesc = new Dictionary<string, string>();
            _sheathing = new Dictionary<SktID, Dictionary<string, double>>();
            _wallPoly = new Polygon();
            _walls = new WallBases();
            _lines = new RefLines();
            _wallBC = BoundingCube.Empty;
        }

        //Call this function to frame a level.
        //Function is responsible for taking out missing walls and such.
        public override bool Execute(Level pLevel, bool generateItems)
        {
            // All member lists and _materials are emptied before any early return, so a run that
            // frames nothing never reports members from an earlier call.
            _headers.Clear();
            _studs.Clear();
            _trimmers.Clear();
            _cripples.Clear();
            _kingStuds.Clear();
            _sillPlates.Clear();
            _topPlates.Clear();
            _bottomPlates.Clear();
            _markedCripples.Clear();
            _materials.Clear();

            _generateItems = generateItems;

            // A null level, or a level whose walls and roof walls include no framed or metal-stud
            // construction, returns false; with generateItems the estimate is still called for the
            // level's group, using the lists just cleared.
            if (pLevel == null || !FramedWallsExist(pLevel))
            {
                if (pLevel != null && generateItems)
                    AddItemsToEstimate(AlgorithmType.WallFraming, pLevel.GrpID);

                return false;//Just exit if we don't have any framed walls.
            }

            //We clear the drawing cache to ensure proper studs are generated.
            ClearFramingDrawingCache(pLevel);
            // Framing works on a copy that keeps object IDs: frame-end flags, elevation transforms
            // and surface updates touch walls of the clone, and _pLevel is the clone's level with
            // the same ID. The caller's level only has its drawing cache cleared and is read for
            // reference lines.
            Document doc = pLevel.Document.CloneKeepIDs<Document>();
            _pLevel = doc.GetByID<Level>(pLevel.ID);
            // AddWalls fills _walls from the clone and sets frame-end types at shared vertices; a
            // level whose framed-looking walls are all demo or shear walls ends here with false.
            AddWalls(_pLevel, generateItems);
            int wallCount = _walls.Count;
            if (wallCount == 0)
                return false;

            _sheathing.Clear();
            _labor.Clear();
            _laborDesc.Clear();

            //This function is expensive and is the same for each wall, thus we cache it
            //to improve performance
            GetRefLines(pLevel);
            // CreatedVersion decides below how the framing bottom Z is taken from the room floors.
            int ver = doc.CreatedVersion;

            for (int index = 0; index < wallCount; index++)
            {
                // Marked cripple positions belong to one wall only: CheckAddStud and FramePolyFunc
                // fill them, and FrameWindow and AddUpperCripples read them for the same wall.
                _markedCripples.Clear();
                _pWall = _walls[index];

                //We must be able to frame all walls or none at all
                //We must be able to get the rooms on both sides of the wall
                bool noWall = false;
                // For a Wall, a side whose room ID is valid but cannot be resolved stops framing;
                // for a RoofWall, a side without a group does.
                for (int side = 0; side < 2; side++)
                {
                    if (_pWall.IsA(TypeID.Wall) && IDMethods.IsValid(_pWall.GetRoomID(side)) && _pWall.GetRoom(side) == null
                        || _pWall.IsA(TypeID.RoofWall) && _pWall.GetGroup(side) == null)
                    {
                        noWall = true;
                        break;
                    }
                }

                // break leaves the whole wall loop: this wall and every later one get no members,
                // while members already added for earlier walls still go through overlap removal
                // and take-off.
                if (noWall)
                    break;

                // The upper-section flags are reset for each wall before CheckMissingUpperSection
                // sets them, so a wide opening on one wall never caps studs on the next.
                _hasMissingUpperSection = false;
                _pWopUpperSection = null;
                CheckMissingUpperSection();
                _isRoofWall = _pWall.IsA(TypeID.RoofWall);
                // Ordinary walls missing over their full height are skipped entirely; roof walls
                // never take this exit.
                if (!_isRoofWall && _pWall.IsMissing() && _pWall.IsMissingTopToBottom())
                    continue;

                // Objects on a wall viewed in elevation are moved with ElevationRevTrans and
                // ViewedSurface before any framing geometry is read from the wall.
                if (_pWall.ViewedInElevation)
                {
                    _pWall.TransformElevationObjects(_pWall.ElevationRevTrans, _pWall.ViewedSurface, true);
                }
        
                // A straight or arced wall whose polygon cannot be built with at least three
                // points is skipped; roof walls are framed from their own polygons and do not
                // build _wallPoly here.
                if (!_isRoofWall && !CreateWallPoly(false))
                    continue;

                SktID pWallID = _pWall.ID;
                string pWallName = _pWall.Name;

                // Metal-stud walls load stud, head-track and floor-track items; other walls load
                // stud, wall-lumber and header items. Only the fields named in the chosen branch
                // are reloaded for this wall.
                if (_pWall.WallConstruction == WallConstructionID.WC_METAL_STUD)
                {
                    _studItem = _iHost.LoadDDItemFromPersistName("SKDDMS", _pWall.MetalStudSize, (long)pWallID, pWallName);
                    _lumberItem = _iHost.LoadDDItemFromPersistName("SKDDMSHT", _pWall.HeadTrack, (long)pWallID, pWallName);
                    _floorTrackItem = _iHost.LoadDDItemFromPersistName("SKDDMSFT", _pWall.FloorTrack, (long)pWallID, pWallName);
                }
                else
                {
                    _studItem = _iHost.LoadDDItemFromPersistName("SKDDWS", _pWall.StudSize, (long)pWallID, pWallName);
                    _lumberItem = _iHost.LoadDDItemFromPersistName("SKDDWS_WL", _pWall.StudSize, (long)pWallID, pWallName);
                    _headerItem = _iHost.LoadDDItemFromPersistName("SKDDWH", _pWall.HeaderSize, (long)pWallID, pWallName);
                }

                // Must run after the items are loaded, since the depth comes from _studItem (190.5
                // when there is none); it drives almost every offset that follows.
                double studDepth = GetStudDepthInSKU();

                var wallBoundingCube = _pWall.GetBoundingCube(null);//We want the center's bounding cube
                
                // _wallBC starts as the wall's center bounding cube with its top lowered by one
                // stud depth; its bottom, and for double top plates its top, are adjusted again
                // further down.
                _wallBC = new BoundingCube(wallBoundingCube.Lo, wallBoundingCube.Hi.AddZ(-studDepth));

                Dictionary<string, double> sheathSQFTCount = new Dictionary<string, double>();
                // A null placeholder is stored first and replaced by this wall's sheathing map
                // once the sides are summed.
                if (!_sheathing.ContainsKey(_pWall.ID))
                    _sheathing.Add(_pWall.ID, null);

                double floorElev = _pLevel.FloorElev;
                double minFloorElev = floorElev;
                bool hasRoom = false;

                // For ordinary walls, a side with no room or a demo room is an outside face: its
                // area variable "W" is added under that side's sheathing name unless it is
                // NONE_OPTION. A side with a real room instead lowers minFloorElev to that room's
                // floor.
                if (!_isRoofWall)
                {
                    for (int side = 0; side < 2; side++)
                    {
                        Room room = _pWall.GetRoom(side);
                        if (room == null || room.IsA(TypeID.DEMOROOM))
                        {
                            ((Wall)_pWall).GetVariable("W", (room != null) ? room.ID : (SktID)0L, out double wallSQFT, false);
                            if (_pWall.GetSheathing(side) != "NONE_OPTION")
                            {
                                if (!sheathSQFTCount.ContainsKey(_pWall.GetSheathing(side)))
                                    sheathSQFTCount.Add(_pWall.GetSheathing(side), 0);
                                sheathSQFTCount[_pWall.GetSheathing(side)] += wallSQFT;
                            }
                            //Don't double count walls for free standing room
                            if (_pWall.IsFreeStanding())
                                break;

                            continue;
                        }
                        // Room floor is the level floor plus FloorLevelOffset; the first room sets
                        // minFloorElev and later ones can only lower it. Example: level floor 0
                        // with room offsets -100 and 50 gives -100.
                        double roomElev = floorElev + room.FloorLevelOffset;
                        if (!hasRoom)
                        {
                            minFloorElev = roomElev;
                            hasRoom = true;
                        }
                        else
                        {
                            minFloorElev = Min(minFloorElev, roomElev);
                        }
                    }
                }
                else
                {
                    // Roof walls add the whole "SF" area once per polygon from GetPolys, filed
                    // under the sheathing name for that polygon's index.
                    Polygons polys = new Polygons();
                    polys.AddRange((_pWall as RoofWall).GetPolys());
                    for (int i = 0; i < polys.Count; i++)
                    {
                        _pWall.GetVariable("SF", out double wallSQFT, (ISketchTransferItemDoc)null, false);//sheathing supports both sides
                        if (_pWall.GetSheathing(0) != "NONE_OPTION")
                        {
                            if (!sheathSQFTCount.TryGetValue(_pWall.GetSheathing(i), out double existingSQFT))
                                sheathSQFTCount.Add(_pWall.GetSheathing(i), 0);
                            sheathSQFTCount[_pWall.GetSheathing(i)] += wallSQFT;//sheathing supports both sides
                        }
                    }
                }

                // ProduceSheathing later sums these per-wall maps across all walls.
                _sheathing[_pWall.ID] = sheathSQFTCount;


                PointD minZlo = _wallBC.Lo;
                PointD maxHi = _wallBC.Hi;
                if (!_isRoofWall)
                {
                    // For straight and arced walls the framing bottom becomes the lowest room
                    // floor. Documents created at version 117 or later use it directly; older ones
                    // lift it by one stud depth unless the wall is metal stud. Example:
                    // minFloorElev 0 and studDepth 38 give a bottom of 0 at 117, 38 before it.
                    if (ver >= 117)
                    {
                        minZlo = minZlo.SetZ(minFloorElev);
                    }
                    else
                    {
                        double floor = (_pWall.WallConstruction == WallConstructionID.WC_METAL_STUD) ? 0 : studDepth;
                        minZlo = minZlo.SetZ(minFloorElev + floor);
                    }
                }
                // With two wood top plates the framing top drops one more stud depth, so studs end
                // under both plates.
                if (!_isRoofWall && IsDoubleTopPlates)
                {
                    maxHi = maxHi.AddZ(-studDepth);
                }

                _wallBC = new BoundingCube(minZlo, maxHi);
                // framed decides whether labor is added; full straight staircase walls and
                // partial-missing staircase walls are framed but leave it false, so they add no
                // labor.
                bool framed = false;
                // Each branch generates studs and plates first and calls FrameOpenings last,
                // because opening framing uses the cripple positions marked while studs were
                // generated.
                if (_isRoofWall)
                {
                    framed = true;
                    FrameRoofWalls(studDepth);
                    FrameOpenings(studDepth);
                }
                else if (_pWall.IsA(TypeID.StaircaseWall) && (_pWall as StaircaseWall).WallType == StaircaseWallType.FULL)
                {
                    if (_pWall.IsArcedWall)
                    {
                        framed = true;
                        FrameOpenStaircaseWall(studDepth);
                        FrameOpenings(studDepth);
                    }
                    else
                    {
                        FrameStaircaseWalls(studDepth);
                        FrameOpenings(studDepth);
                    }
                }
                else if (_pWall.IsA(TypeID.StaircaseWall) && (_pWall as StaircaseWall).WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS)
                {
                    FrameStaircasePartialMissingWalls(studDepth);
                    FrameOpenings(studDepth);
                }
                else if (_pWall.IsArcedWall)
                {
                    framed = true;
                    FrameArcedSections(studDepth, false, new PlaneEq());
                    FrameOpenings(studDepth);
                }
                else if (FrameWallFunc(studDepth))
                {
                    framed = true;
                    FrameOpenings(studDepth);
                }

                if (framed)
                {
                    // Labor needs the stud item: its additional labor item is looked up by the
                    // item's labor tag, the stud spacing in SKU and the bearing flag, and arced
                    // walls also look up a separate arc labor item.
                    SKDDItem studsItem = _studItem;
                    if (studsItem != null)
                    {
                        FramingCenterID centerID = _pWall.WallConstruction == WallConstructionID.WC_METAL_STUD ? _pWall.MetalStudCenter : _pWall.StudCenter;
                        SKDDItem additionalLaborItem = studsItem.GetAdditionalLaborItem(SKDDTags.GetLaborTag(studsItem.TagName), FramingItem.FRMC_GetInSKU(centerID, _isMetric), _pWall.Bearing);
                        SKDDItem arcLaborItem = studsItem.GetAdditionalLaborItem("SKDDWS_ARC_LBR", 0, false);
                        if (additionalLaborItem != null)
                        {
                            // Labor totals are keyed by item code; a code seen for the first time
                            // gets a zero total and its display name, and later walls add into the
                            // same total.
                            if (!_labor.ContainsKey(additionalLaborItem.ItemCode))
                            {
                                _labor.Add(additionalLaborItem.ItemCode, 0);
                                _laborDesc.Add(additionalLaborItem.ItemCode, additionalLaborItem.DisplayName);
                            }
                            if (_pWall.IsArcedWall && (arcLaborItem != null) && !_labor.ContainsKey(arcLaborItem.ItemCode))
                            {
                                _labor.Add(arcLaborItem.ItemCode, 0);
                                _laborDesc.Add(arcLaborItem.ItemCode, arcLaborItem.DisplayName);
                            }
                            //we don't support sloped roof wall framing as of yet, labor is simply wall sq ft area and not sloped sqft area
                            if (_isRoofWall)
                            {
                                Polygons polys = new Polygons();
                                polys.AddRange((_pWall as RoofWall).GetPolys());

                                // Get area of each poly & use this for labor code.
                                for (int i = 0; i < polys.Count; i++)
                                {
                                    // Get total area
                                    double area = (polys[i].Area() / (_isMetric ? 2.5e+07 : 2.322576e+06));

                                    // Each polygon's area is divided by the divisor chosen by
                                    // _isMetric (2.5e+07 or 2.322576e+06). Example: a metric
                                    // polygon of area 5e+07 adds 2 to the code's total, and the
                                    // same to the arc code on arced walls.
                                    _labor[additionalLaborItem.ItemCode] += area;
                                    if (_pWall.IsArcedWall && (arcLaborItem != null))
                                    {
                                        _labor[arcLaborItem.ItemCode] += area;
                                    }
                                }
                            }
                            else
                            {
                                double area;
                                if (!_pWall.IsArcedWall)
                                {
                                    // Labor for straight walls uses a forced union of both surface
                                    // polygons and falls back to the copy of the framing polygon
                                    // when that union yields fewer than three points; _wallPoly is
                                    // no longer needed for this wall at this point.
                                    var labourPoly = new Polygon(_wallPoly);
                                    if (CreateWallPoly(true))
                                        labourPoly.Set(_wallPoly);

                                    // When the exterior surface extends down, every vertex at the
                                    // polygon's lowest Z gets ExtendExtSurfaceDownLength added to
                                    // its Z before the area is taken.
                                    if (_pWall.ExtendExtSurfaceDown)
                                    {
                                        var minZ = labourPoly.GetMinZ();
                                        for (var i = 0; i < labourPoly.Count; i++)
                                        {
                                            var point = labourPoly[i];
                                            if (SktMathExt.EQ(point.Z, minZ))
                                            {
                                                point = point.AddZ(_pWall.ExtendExtSurfaceDownLength);
                                                labourPoly.SetPoint(i, point);
                                            }
                                        }
                                    }
                                    area = labourPoly.Area();
                                }
                                else
                                {
                                    // Arced walls take their area from the wall's own arc area
                                    // calculation instead of a polygon.
                                    area = ((Wall)_pWall).CalculateArcAreaQty(-1);
                                }

                                // Same divisor as for roof walls, so all labor totals share one
                                // unit.
                                area /= (_isMetric ? 2.5e+07 : 2.322576e+06);

                                _labor[additionalLaborItem.ItemCode] += area;
                                if (_pWall.IsArcedWall && (arcLaborItem != null))
                                {
                                    _labor[arcLaborItem.ItemCode] += area;
                                }
                            }
                        }
                    }
                }
            }

            // Runs once after every wall, so studs of different walls are compared with each other
            // as well as within a wall.
            RemoveOverlapingStuds();

            // Must follow overlap removal so that removed sticks are not turned into take-off
            // items.
            ProduceTakeOffItems();

            if (generateItems)
                AddItemsToEstimate(AlgorithmType.WallFraming, _pLevel.GrpID);

            // Only the current wall and the wall list are dropped; the member lists stay filled
            // for the Get* accessors.
            _pWall = null;
            _walls.Clear();

            return true;
        }

        /// <summary>
        /// True only for a Wall (never a roof wall) set to two top plates and not metal stud; it
        /// reads the current _pWall, so its answer changes with the wall being framed.
        /// </summary>
        bool IsDoubleTopPlates
        {
            get
            {
                var od = _pWall as Wall;
                 return od != null && od.TopPlates == TopPlateID.TWO && od.WallConstruction != WallConstructionID.WC_METAL_STUD;
            }
        }

        /// <summary>
        /// Walks the walls returned by GetWalls(true) on the level passed in and clears each one's
        /// framing drawing cache; roof walls are not touched.
        /// </summary>
        void ClearFramingDrawingCache(Level pLevel)
        {
            foreach (Wall wall in pLevel.GetWalls(true))
            {
                wall.ClearFramingDrawingCache();
            }
        }

        //returns false if not able to create complenete cubes
        bool FrameOpenings(double studDepth)
        {
            // Windows, and any opening that does not reach the wall bottom, go through FrameWindow
            // (door framing plus sill and lower cripples); the rest go through FrameDoor. Both
            // return true in every path, so the loop never stops early.
            foreach (WallOpening wo in _pWall.GetAllOverlappingWallOpenings())
            {
                if (wo.OpeningType == WOPTypeID.SKT_WOP_WINDOW || !wo.GetGoesToBottomOfWall(_pWall, true))
                {
                    //windows are specified by top and bottom points not left and right points
                    //frameDoor frames to the bottom of the opening
                    if (!(FrameWindow(wo, studDepth)))
                        return false;
                }
                else
                {
                    if (!(FrameDoor(wo, studDepth)))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For a wall marked missing, finds the first overlapping opening whose span reaches the
        /// wall length: its own width when the wall is its parent, otherwise its ceiling perimeter
        /// on this wall. That opening's BaseHeight later caps king studs and trimmers. Example:
        /// wall length 3000 and a span of 3000 set the flag; 2990 does not.
        /// </summary>
        void CheckMissingUpperSection()
        {
            if (_pWall.IsMissing())
            {
                double length = 0;
                double wallLength = _pWall.GetLength();
                foreach (WallOpening wo in _pWall.GetAllOverlappingWallOpenings())
                {
                    length = _pWall == wo.Parent ? wo.Width : wo.CalcPerimCeilingInSU(_pWall, true);
                    if (length >= wallLength)
                    {
                        _hasMissingUpperSection = true;
                        _pWopUpperSection = wo;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Frames a window as a door first (trimmers, king studs, header or plate, upper cripples)
        /// and then adds what lies below it: a sill plate, double trimmers down to the wall bottom
        /// when the style asks for them, and lower cripples at the stud positions marked inside
        /// this window.
        /// </summary>
        bool FrameWindow(WallOpening window, double studDepth)
        {
            if (!(FrameDoor(window, studDepth)))
                return false;

            PointD vecOut = new PointD(0, 0, studDepth);
            PointD wallLo = _wallBC.Lo + vecOut;

            var bcWin = window.GetBoundingCube(null);//center bounding cube

            LineSeg windowLine = window.GetCenterLine();

            PointD ptWinOrigStart = windowLine.P0;
            PointD ptWinOrigEnd = windowLine.P1;
            LineSeg winLineSKU = new LineSeg(ptWinOrigStart, ptWinOrigEnd);
            double winLineSkuLoZ = bcWin.Lo.Z;
            // The sill line is placed 1.5 stud depths below the window bottom and then raised by
            // one stud depth, ending half a stud depth below the window. Example: window bottom
            // 900 and studDepth 38 give 843, then 881.
            winLineSKU = winLineSKU.SetZs(winLineSkuLoZ - 1.5 * studDepth);

            // With single trimmers the sill reaches half a stud width further at End1.
            if (_pWall.TrimmerStyle == FrameWallTrimmerStyleID.FWTS_SINGLE_TRIMMER)
                winLineSKU = winLineSKU.Extend(0.5 * GetStudWidthInSKU(), LineSeg.ExtendDirection.End1);

            //take window line on wall out by the trimmer amount
            winLineSKU = winLineSKU.Translate(vecOut);

            if (_pWall.IsArcedWall)
            {
                AddOpeningArcPlate(window, true, false);//here we add sill plate on arced wall
            }
            else
            {
                AddSillPlate(winLineSKU);
            }

            // Double trimmers start half a stud depth lower again, one stud depth below the window
            // bottom, and run down to one stud depth above the framing bottom; on roof walls
            // GetZVal gives the lower end. CutOutOpenings shortens them where another opening lies
            // below.
            if (_pWall.TrimmerStyle == FrameWallTrimmerStyleID.FWTS_DOUBLE_TRIMMER)
            {
                LineSegs trimmerSegs = new LineSegs();
                PointD vecOutTrimmerOut = new PointD(0, 0, -studDepth / 2);
                winLineSKU = winLineSKU.Translate(vecOutTrimmerOut);
                ptWinOrigStart = winLineSKU.P0;
                ptWinOrigEnd = winLineSKU.P1;

                PointD ptSide = ptWinOrigStart;
                ptWinOrigStart = ptWinOrigStart.SetZ(wallLo.Z);
                PointD planeNorm = ptWinOrigStart;
                if (_isRoofWall)
                {
                    double zVal = GetZVal(ptSide, planeNorm, true, studDepth);
                    planeNorm = planeNorm.SetZ(zVal);
                }
                CutOutOpenings(window, ptSide, planeNorm, trimmerSegs, CUT_TYPE.STUD, studDepth);

                //draw opposite side
                ptSide = ptWinOrigEnd;
                ptWinOrigEnd = ptWinOrigEnd.SetZ(wallLo.Z);
                planeNorm = ptWinOrigEnd;
                if (_isRoofWall)
                {
                    double zVal = GetZVal(ptSide, planeNorm, true, studDepth);
                    planeNorm = planeNorm.SetZ(zVal);
                }
                CutOutOpenings(window, ptSide, planeNorm, trimmerSegs, CUT_TYPE.STUD, studDepth);

                for (int i = 0; i < trimmerSegs.Count; i++)
                {
                    LineSeg seg = trimmerSegs[i];
                    AddTrimmer(seg);
                }
            }

            //originals not moved
            vecOut = new PointD(0, 0, -studDepth);
            // Lower cripples take their top height from the unmoved window line, one stud depth
            // below its start point.
            PointD ptCripOut = windowLine.P0 + vecOut;

            LineSegs cripples = new LineSegs();

            //add upper cripples
            int count = _markedCripples.Count;
            // Only marked positions falling within this window's span (strict test) get a lower
            // cripple, each from below the sill down to one stud depth above the framing bottom
            // and stopped above any other opening.
            for (int i = 0; i < count; i++)
            {
                LineSeg markedCripple = _markedCripples[i];
                if (OverlapsOpening(markedCripple, window, true, studDepth))
                {
                    PointD ptSide = markedCripple.P0;
                    PointD ptMarked = markedCripple.P0;
                    ptSide = ptSide.SetZ(ptCripOut.Z);
                    //planeNorm is the opening
                    //we create a LineSeg and then hope to extend it
                    //cannot create at this stage because we may overextend the cripple
                    //also we don't want cripple to go completely away when we mark one
                    //we want to see it
                    ptMarked = ptMarked.SetZ(wallLo.Z);
                    if (_isRoofWall)
                    {
                        double zVal = GetZVal(ptSide, ptMarked, true, studDepth);
                        ptMarked = ptMarked.SetZ(zVal);
                    }
                    CutOutOpenings(window, ptSide, ptMarked, cripples, CUT_TYPE.LOWER_CRIPPLE, studDepth);
                }
            }

            // AddCripple drops pieces shorter than MIN_CRIPPLE_LENGTH or not pointing straight
            // down.
            for (int i = 0; i < cripples.Count; i++)
            {
                LineSeg cripple = cripples[i];
                AddCripple(cripple);
            }

            return true;
        }

        /// <summary>
        /// Builds one stick from top to bottom and clips it against every other opening on the
        /// wall, appending the result to pOutput. If both ends lie inside another opening's center
        /// polygon and inside its Z range, nothing is added (except for upper cripples). An upper
        /// cripple that crosses any side of another opening is dropped; studs and lower cripples
        /// are cut at the crossing nearest top.
        /// </summary>
        void CutOutOpenings(WallOpening wOpen, PointD top, PointD bottom, LineSegs pOutput, CUT_TYPE cutType, double studDepth)
        {
            LineSeg cutLine = new LineSeg(top, bottom);

            List<double> intersections = new List<double>();

            //Iterate through windows, adding the bounding rectangle of each to buffer
            foreach (WallOpening wo in _pWall.GetAllOverlappingWallOpenings())
            {
                if (wo.ID == wOpen.ID)  //exclude the current window from buffer
                    continue;

                Polygon poly = wo.GetCenterPoly();

                //for each side of the polygon (wall opening bounding rectangle)
                for (int iSide = 0, iSideCount = poly.Count; iSide < iSideCount; iSide++)
                {
                    LineSeg side = poly.GetSide(iSide);

                    //If the cuttingplane rests inside of the wall
                    //( and the openings lintel is above the top of the cuttingplane)
                    //This is done so that cultiple straight cutPlanes will be produced
                    //for each column given that there's an opening immediately below
                    //or above.
                    PointD intersect;
                    if (poly.IsPtInside(top) && poly.IsPtInside(bottom) 
                        && cutType != CUT_TYPE.UPPER_CRIPPLE)
                    {
                        double planeMinZ = poly.GetMinZ();
                        double planeMaxZ = poly.GetMaxZ();
                        if (top.Z.LE(planeMaxZ) && top.Z.GE(planeMinZ)
                            && bottom.Z.LE(planeMaxZ) && bottom.Z.GE(planeMinZ))
                        {
                            return;
                        }
                    }
                    if (cutLine.Intersects(side, out intersect, true))
                    {
                        if (cutType == CUT_TYPE.UPPER_CRIPPLE)
                        {
                            return;
                        }
                        else if (cutType == CUT_TYPE.LOWER_CRIPPLE)
                        {
                            double t = cutLine.SnapT(intersect);
                            intersections.Add(t);
                        }
                        else if (cutType == CUT_TYPE.STUD)
                        {
                            double t = cutLine.SnapT(intersect);
                            intersections.Add(t);
                        }
                    }
                }
            }

            // maxT starts at the bottom's parameter and takes the smallest crossing. Example:
            // crossings at t 0.6 and 0.3 on a line whose bottom lies at t 1 give maxT 0.3.
            double maxT = cutLine.SnapT(bottom);

            foreach (double t in intersections)
            {
                if (t < maxT)
                {
                    maxT = t;
                }
            }

            double tStud = cutLine.SnapT(bottom);
            // When the stick was cut, its new end is backed off toward top: by the header item's
            // width on bearing walls (1016 when the item is missing or its width is 0), otherwise
            // by studDepth; the offset is the line's non-normalized vector passed through
            // ScaledVector and subtracted from the cut point.
            if (!maxT.EQ(tStud))
            {
                PointD ptAlter = cutLine.GetPointByT(maxT);
                //Take off corner at left
                double studActualDepth = 0;
                if (_pWall.Bearing)
                {
                    var hItem = _iHost.LoadDDItemFromPersistName("SKDDWH", _pWall.HeaderSize);
                    if (hItem != null)
                        studActualDepth = hItem.Width;

                    if (studActualDepth == 0)
                        studActualDepth = 1016;
                }
                else
                    studActualDepth = studDepth;

                if (SktMath.DoubleGT(studActualDepth, 0.0))
                {
                    PointD normVec = cutLine.GetNonNormalizedVector();
                    normVec = normVec.ScaledVector(studActualDepth);
                    ptAlter -= normVec;
                }

                cutLine = new LineSeg(cutLine.P0, ptAlter);
            }

            // pOutput receives at most one segment per call, and it always starts at top.
            pOutput.Add(cutLine);
        }

        /// <summary>
        /// Frames the sides and top of one opening: on each side trimmers from FrameTrimmers and a
        /// king stud half a stud width further along the door line, then a header (bearing walls)
        /// or a flat plate (other walls) with upper cripples above it. A missing wall without an
        /// upper section gets no side framing, and an opening spanning the whole missing wall gets
        /// nothing; it always returns true.
        /// </summary>
        bool FrameDoor(WallOpening pOpening, double studDepth)
        {
            BoundingCube wopBC = pOpening.GetBoundingCube(null);//center bounding cube
            LineSeg doorLine = pOpening.GetCenterLine();
            PointD ptSide = doorLine.P0;
            PointD ptOrigin = doorLine.P1;

            // doorTop is the opening top plus the header width; both side points start at that
            // height.
            double doorTop = wopBC.Hi.Z + GetHeaderWidthInSKU();

            ptSide = ptSide.SetZ(doorTop);
            ptOrigin = ptOrigin.SetZ(doorTop);

            // ptStud is half a stud width along the door line and ptTrimmer its opposite, so the
            // P0 side moves one way and the P1 side the other.
            PointD ptStud = doorLine.GetVector() * (GetStudWidthInSKU() / 2);
            PointD ptTrimmer = ptStud.RotateXY180();
            PointD planeNorm = PointD.Origin;

            bool isMissing = _pWall.IsMissing();

            if (!isMissing || _hasMissingUpperSection)
            {
                if (isMissing)
                {
                    double length = 0;
                    if (_pWall == pOpening.Parent)
                    {
                        length = pOpening.Width;
                    }
                    else
                        length = pOpening.CalcPerimCeilingInSU(_pWall, true);
                    if (length >= _pWall.GetLength())
                    {
                        return true;
                    }
                }

                //draw trimmer on left
                LineSegs trimmers = new LineSegs();

                PointD ptKing = ptSide;
                FrameTrimmers(pOpening, ref ptKing, ref planeNorm, ptTrimmer, wopBC, studDepth);

                ptKing += ptTrimmer;
                planeNorm -= ptTrimmer;

                // King stud top comes from GetTopZ on ordinary walls, from the upper section's
                // base less a stud depth above the framing bottom when the wall has one, or from
                // GetZVal on roof walls; its bottom is one stud depth above the framing bottom, or
                // GetZVal's lower value on roof walls.
                if (!_isRoofWall && !_hasMissingUpperSection)
                {
                    double zVal1 = GetTopZ(ptKing.X, ptKing.Y, studDepth);
                    ptKing = ptKing.SetZ(zVal1);
                    planeNorm = planeNorm.SetZ(_wallBC.Lo.Z + studDepth);
                }
                else if (_hasMissingUpperSection)
                {
                    ptKing = ptKing.SetZ(_pWopUpperSection.BaseHeight - studDepth + _wallBC.Lo.Z);
                    planeNorm = planeNorm.SetZ(_wallBC.Lo.Z + studDepth);
                }
                else
                {
                    double zVal1 = GetZVal(ptKing, planeNorm, false, studDepth);
                    ptKing = ptKing.SetZ(zVal1);
                    double zVal2 = GetZVal(ptKing, planeNorm, true, studDepth);
                    planeNorm = planeNorm.SetZ(zVal2);
                }

                // CutOutOpenings stops the king stud above any other opening below it; the pieces
                // become king studs after both sides are done.
                CutOutOpenings(pOpening, ptKing, planeNorm, trimmers, CUT_TYPE.STUD, studDepth);

                //draw trimmer on right
                ptKing = ptOrigin;

                FrameTrimmers(pOpening, ref ptKing, ref planeNorm, ptStud, wopBC, studDepth);

                //clear out area below a pOpening
                ptKing += ptStud;
                planeNorm += ptStud;

                // Same height rules as for the P0 side, applied after moving both points by
                // ptStud.
                if (!_isRoofWall && !_hasMissingUpperSection)
                {
                    double zVal1 = GetTopZ(ptKing.X, ptKing.Y, studDepth);
                    ptKing = ptKing.SetZ(zVal1);
                    planeNorm = planeNorm.SetZ(_wallBC.Lo.Z + studDepth);
                }
                else if (_hasMissingUpperSection)
                {
                    ptKing = ptKing.SetZ(_pWopUpperSection.BaseHeight - studDepth + _wallBC.Lo.Z);
                    planeNorm = planeNorm.SetZ(_wallBC.Lo.Z + studDepth);
                }
                else
                {
                    double zVal1 = GetZVal(ptKing, planeNorm, false, studDepth);
                    ptKing = ptKing.SetZ(zVal1);
                    double zVal2 = GetZVal(ptKing, planeNorm, true, studDepth);
                    planeNorm = planeNorm.SetZ(zVal2);
                }

                CutOutOpenings(pOpening, ptKing, planeNorm, trimmers, CUT_TYPE.STUD, studDepth);

                for (int i = 0; i < trimmers.Count; i++)
                {
                    LineSeg seg = trimmers[i];
                    AddKingStud(seg);
                }
            }

            //now frame the header
            //back up half header width

            PointD backupVec = new PointD(0, 0, - GetHeaderWidthInSKU() / 2);
            LineSeg headerLine;

            // Bearing walls not missing top to bottom get a header: the door line at doorTop,
            // extended at End1 (by studDepth for single-trimmer windows, else 2 stud depths),
            // lowered by half the header width and shifted by half a stud depth across the wall
            // via the cross product of the wall direction with up.
            if (_pWall.Bearing && !_pWall.IsMissingTopToBottom())
            {
                headerLine = new LineSeg(ptSide, ptOrigin);

                //We need to extend beyond windows in case they overlap to draw trimmers

                if (pOpening.OpeningType == WOPTypeID.SKT_WOP_WINDOW && _pWall.TrimmerStyle == FrameWallTrimmerStyleID.FWTS_SINGLE_TRIMMER)
                {
                    headerLine = headerLine.Extend(studDepth, LineSeg.ExtendDirection.End1);
                }
                else
                {
                    headerLine = headerLine.Extend(2 * studDepth, LineSeg.ExtendDirection.End1);
                }

                headerLine = headerLine.Translate(backupVec);

                LineSeg wallLine = _pWall.GetCenterLine();
                PointD up = new PointD(0, 0, 1);
                PointD wall = wallLine.GetVector();
                wall = PointD.CrossProduct(wall, up);
                wall = wall.ScaledVector(studDepth / 2);
                headerLine = headerLine.Translate(wall);

                if (!_pWall.IsArcedWall)
                    AddHeader(headerLine);
                else
                    AddOpeningArcPlate(pOpening, false, true);//here we add header on arced wall

                // A second header is added when the header item's depth is at most 3048, shifted
                // by twice the sideways offset to the other side; arced walls add arc header
                // pieces instead.
                SKDDItem wh = _iHost.LoadDDItemFromPersistName("SKDDWH", _pWall.HeaderSize);
                if (wh != null && wh.Depth <= 3048)
                {
                    headerLine = headerLine.Translate(wall * -2);
                    if (!_pWall.IsArcedWall)
                        AddHeader(headerLine);
                    else
                        AddOpeningArcPlate(pOpening, false, true);//here we add header on arced wall
                }

                // Upper cripples start half a header width above the opening top, using the header
                // item's Width or the price-list width when the item is missing; openings reaching
                // the wall top get none, except on roof walls.
                if (!pOpening.GetGoesToTopOfWall(_pWall, true) || _isRoofWall)
                {
                    double h = (wh != null) ? wh.Width : GetHeaderWidthInSKU();
                    AddUpperCripples(pOpening, wopBC.Hi.Z + h * 0.5, studDepth);
                }
            }
            else
            {
                // Non-bearing walls, and bearing walls missing top to bottom, get no header: a
                // flat plate half a stud depth above the opening top is stored as a sill plate,
                // and upper cripples start one stud depth above the opening top.
                PointD vec = new PointD(0, 0, studDepth / 2);
                LineSeg orgh1 = doorLine.SetZs(wopBC.Hi.Z);
                LineSeg sillPlateLine = orgh1.Translate(vec);

                if (pOpening.OpeningType == WOPTypeID.SKT_WOP_WINDOW && _pWall.TrimmerStyle == FrameWallTrimmerStyleID.FWTS_SINGLE_TRIMMER)
                {
                    sillPlateLine = sillPlateLine.Extend(studDepth, LineSeg.ExtendDirection.End1);
                }
                else
                {
                    sillPlateLine = sillPlateLine.Extend(2 * studDepth, LineSeg.ExtendDirection.End1);
                }

                if (!pOpening.GetGoesToTopOfWall(_pWall, true) || _isRoofWall)
                {
                    if (_pWall.IsArcedWall)
                        AddOpeningArcPlate(pOpening, false, false);
                    else
                        AddSillPlate(sillPlateLine);

                    AddUpperCripples(pOpening, wopBC.Hi.Z + studDepth, studDepth);
                }
            }

            return true;
        }

        /// <summary>
        /// Used only for roof walls, since it casts _pWall to RoofWall. A stick through the two
        /// points is moved into 3D with the wall's elevation transform and intersected in XY with
        /// every side of every roof-wall polygon; hits are mapped back to 2D.
        /// </summary>
        double GetZVal(PointD ptTop, PointD ptBottom, bool findMin, double studDepth)
        {
            //The purpose is to translate the wall chopped at top by the cut, while transforming
            //it to 3D space. Then it calculates a 2D line at this cut, and then transforms the
            //stud data back to 2D space at the end, to prevent the top of the wall stud
            //intersecting the roof surface, but rather the wall framing intersecting the wall framing

            BoundingCube wllBC = _pWall.GetBoundingCube(null);
            Transform toThreeSpace = new Transform();
            Transform toTwoSpace = new Transform();
            _pWall.GetElevationTransforms(toThreeSpace, toTwoSpace, 0);//for one slope walls

            //we set the top to the height of the wall so it will absolutely interset at top and
            //we set the bottom of the intersect stick to the very bottom of the wall
            //if we must find the min
            ptTop = ptTop.SetZ(wllBC.Hi.Z);

            // For a minimum the stick runs down to the wall's bottom so it meets every side below;
            // for a maximum it ends at ptBottom.
            LineSeg intLine = findMin ? new LineSeg(ptTop, ptBottom.SetZ(wllBC.Lo.Z)) : new LineSeg(ptTop, ptBottom);
                
            double minZ = ptBottom.Z;
            double maxZ = wllBC.Hi.Z;
                
            intLine = intLine.Transform(toThreeSpace);
                
            Polygons polys = new Polygons();
            polys.AddRange((_pWall as RoofWall).GetPolys());

            for (int i = 0; i < polys.Count; i++)
            {
                Polygon poly = polys[i];

                // Each polygon is transformed in place and transformed back after its sides are
                // tested.
                poly.Transform(toThreeSpace);

                for (int i1 = 0; i1 < poly.Count; i1++)
                {
                    if (poly.GetSide(i1).IntersectsXY(intLine, out uint type, out bool inPoly, out PointD intPt))
                    {
                        intPt = toTwoSpace.Matrix.Transform(intPt);

                        // Without findMin the highest hit wins, starting from ptBottom.Z; with
                        // findMin the lowest wins, starting from the wall top.
                        if (!findMin && intPt.Z > minZ)
                            minZ = intPt.Z;
                        else if (findMin && intPt.Z < maxZ)
                            maxZ = intPt.Z;
                    }
                }
                poly.Transform(toTwoSpace);
            }
                
            double floor = (_pWall.WallConstruction == WallConstructionID.WC_METAL_STUD) ? 0 : studDepth;

            // Non-metal walls then add studDepth to a minimum or subtract it from a maximum.
            // Example: findMin with hits at 1200 and 1500 and studDepth 38 returns 1238.
            if (findMin)
            {
                maxZ += floor;
                return maxZ;
            }

            minZ -= floor;

            return minZ;
        }
        /// <summary>
        /// Turns marked stud positions within this opening's span into cripples running from the
        /// marked stick's P1 on roof and arced walls, or P0 otherwise, down to hiZ above the
        /// opening. UPPER_CRIPPLE drops a cripple that crosses or sits inside another opening
        /// instead of shortening it.
        /// </summary>
        void AddUpperCripples(WallOpening pOpening, double hiZ, double studDepth)
        {
            LineSegs extended = new LineSegs();

            //iterate over marked cripples, seeing if they intersect this opening at the plate
            int count = _markedCripples.Count;
            for (int i = 0; i < count; i++)
            {
                LineSeg markedCripple = _markedCripples[i];
                if (OverlapsOpening(markedCripple, pOpening, true, studDepth))
                {
                    PointD ptCripOut, ptMarked;
                    if (_isRoofWall || _pWall.IsArcedWall)
                    {
                        ptCripOut = markedCripple.P1;
                        ptMarked = markedCripple.P1;
                    }
                    else
                    {
                        ptCripOut = markedCripple.P0;
                        ptMarked = markedCripple.P0;
                    }

                    //planeNorm is the opening, we create a LineSeg and then hope to extend it
                    //cannot create at this stage because we may overextend the cripple
                    //also we don't want cripple to go completely away when we mark one
                    //we want to see it
                    ptMarked = ptMarked.SetZ(hiZ);
                    CutOutOpenings(pOpening, ptCripOut, ptMarked,
                         extended, CUT_TYPE.UPPER_CRIPPLE, studDepth);
                }
            }

            for (int i = 0; i < extended.Count; i++)
            {
                LineSeg cripple = extended[i];
                AddCripple(cripple);
            }
        }

        /// <summary>
        /// Adds trimmers for one side of an opening and leaves ptTop and ptBottom at the final XY
        /// position, whose Zs FrameDoor replaces. The lower trimmer runs from the opening top down
        /// to one stud depth above the framing bottom; a span above the opening can get trimmers
        /// too.
        /// </summary>
        void FrameTrimmers(WallOpening pOpening, ref PointD ptTop, ref PointD ptBottom,
            PointD vec, in BoundingCube bc, double studDepth)
        {
            // Overhead doors and double-trimmer walls push the trimmer half a stud width further
            // along vec.
            if (pOpening.DoorType == DoorTypeID.SKT_DT_OVERHEAD || _pWall.TrimmerStyle == FrameWallTrimmerStyleID.FWTS_DOUBLE_TRIMMER)
                ptTop = ptTop + vec;
            // Openings at least 12192 wide get a second identical lower trimmer when the wall is
            // non-bearing and the opening does not reach the wall top.
            bool openingGET8 = pOpening.Width.GE(12192);
            ptTop = ptTop.SetZ(bc.Hi.Z);
            ptBottom = ptTop;

            if (_isRoofWall)
            {
                double zVal = GetZVal(ptTop, ptBottom, true, studDepth);
                ptBottom = ptBottom.SetZ(zVal);
            }
            else
                ptBottom = ptBottom.SetZ(_wallBC.Lo.Z + studDepth);

            bool bearing = _pWall.Bearing;
            // The lower trimmer is added for bearing walls, for openings not reaching the bottom,
            // or for non-bearing walls whose opening does not reach the top; a full-height opening
            // in a non-bearing wall gets none.
            if (bearing || !pOpening.GetGoesToBottomOfWall(_pWall, true) ||
                 !pOpening.GetGoesToTopOfWall(_pWall, true) && !bearing)
            {
                LineSegs tlines = new LineSegs();
                CutOutOpenings(pOpening, ptTop, ptBottom, tlines, CUT_TYPE.STUD, studDepth);
                for (int i = 0; i < tlines.Count; i++)
                {
                    LineSeg iseg = tlines[i];
                    AddTrimmer(iseg);
                }
            }

            if (openingGET8 && (!(pOpening.GetGoesToTopOfWall(_pWall, true))) && !bearing)
            {
                LineSegs lines2 = new LineSegs();
                CutOutOpenings(pOpening, ptTop, ptBottom, lines2, CUT_TYPE.STUD, studDepth);
                for (int i = 0; i < lines2.Count; i++)
                {
                    LineSeg iseg = lines2[i];
                    AddTrimmer(iseg);
                }
            }

            // The upper span starts above the header (header width above the opening top) on
            // bearing walls, or one stud depth above the opening top otherwise, and ends at the
            // roof Z, the upper section's base or the wall top from GetTopZ.
            if (bearing)
            {
                ptBottom = ptBottom.SetZ((ptTop.Z + GetHeaderWidthInSKU()));
            }
            else
                ptBottom = ptBottom.SetZ(ptTop.Z + studDepth);

            if (_isRoofWall)
            {
                double zVal = GetZVal(ptTop, ptBottom, false, studDepth); 
                ptTop = ptTop.SetZ(zVal);
            }
            else if (_hasMissingUpperSection)
            {
                ptTop = ptTop.SetZ(_pWopUpperSection.BaseHeight + _wallBC.Lo.Z);
            }
            else
            {
                ptTop = ptTop.SetZ(GetTopZ(ptTop.X, ptTop.Y, studDepth));
            }

            // Spans of 63.5 or less get no upper trimmer. Example: wall top 2400, opening top 2032
            // and header width 235 leave 133, which is framed.
            if (new LineSeg(ptTop, ptBottom).GetLength() > 63.5)
            {
                if (bearing || !pOpening.GetGoesToBottomOfWall(_pWall, true) ||
                    !pOpening.GetGoesToTopOfWall(_pWall, true) && !bearing)
                {
                    LineSegs tlines1 = new LineSegs();
                    CutOutOpenings(pOpening, ptTop, ptBottom, tlines1, CUT_TYPE.STUD, studDepth);
                    for (int i = 0; i < tlines1.Count; i++)
                    {
                        LineSeg iseg = tlines1[i];
                        AddTrimmer(iseg);
                    }
                }

                if (openingGET8)
                {
                    // Wide openings repeat the test with the top check's second argument set to
                    // !bearing and add another upper trimmer when it passes.
                    if (bearing || !pOpening.GetGoesToBottomOfWall(_pWall, true) ||
                        !pOpening.GetGoesToTopOfWall(_pWall, !bearing))
                    {
                        LineSegs tlines1 = new LineSegs();
                        CutOutOpenings(pOpening, ptTop, ptBottom, tlines1, CUT_TYPE.STUD, studDepth);
                        for (int i = 0; i < tlines1.Count; i++)
                        {
                            LineSeg iseg = tlines1[i];
                            AddTrimmer(iseg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Frames a straight wall: field studs at the stud spacing starting from end 0's offset,
        /// end studs through FrameEnd, top plates along the upper sides of _wallPoly split around
        /// openings that reach the top, and bottom plates split around openings that reach the
        /// bottom.
        /// </summary>
        bool FrameWallFunc(double studDepth)
        {
            //Walk along the wall creating plates and studs

            WallOpenings ret = new WallOpenings(_pWall.GetAllOverlappingWallOpenings());

            PointD endPt0, endPt1, nextPt0;
            // FrameEnd returns both plate end points and, for end 0, the first field stud origin;
            // it also adds the end studs itself.
            FrameEnd(0, out endPt0, out nextPt0, studDepth);
            FrameEnd(1, out endPt1, out _, studDepth);
            LineSeg top = new LineSeg(endPt0, endPt1);
            
            double wallLength = top.GetLengthXY();
            double studCenter = FramingItem.FRMC_GetInSKU(_pWall.WallConstruction == WallConstructionID.WC_METAL_STUD ? _pWall.MetalStudCenter : _pWall.StudCenter, _isMetric);
            // Example: 3000 between the plate ends in XY and a spacing of 400 give Ceiling(7.5) =
            // 8 field studs from nextPt0, 400 apart.
            int studInterval = (int)Ceiling(wallLength / studCenter);

            var floor = (_pWall.WallConstruction == WallConstructionID.WC_METAL_STUD) ? 0 : studDepth;
            PointD planeFloor = new PointD(0, 0, floor);

            PointD step;
            // Build 1800 and later step along the XY vector of the plate line; older builds use
            // its 3D vector.
            if ((int)_pWall.BuildNumber >= 1800)
            {
                step = top.GetVectorXY();
            }
            else
                step = top.GetVector();
            step *= studCenter;

            PointD studOrigin = nextPt0;
            for (int i = 0; i < studInterval; i++)
            {
                // Each candidate runs from GetTopZ at its XY position, which receives the floor
                // offset as its depth, down to the framing bottom plus that offset (one stud
                // depth, or 0 for metal studs); CheckAddStud decides whether it becomes a stud, a
                // beam pair or a marked cripple.
                PointD p0 = studOrigin.SetZ(GetTopZ(studOrigin.X, studOrigin.Y, floor));
                PointD p1 = studOrigin.SetZ(_wallBC.Lo.Z);
                p1 = p1 + planeFloor;

                LineSeg iStudLine = new LineSeg(p0, p1);

                CheckAddStud(iStudLine, studDepth);

                studOrigin += step;
            }

            // Top plates are skipped for a missing wall only when some overlapping opening covers
            // it completely; bottom plates below are added either way.
            bool doBottomAndTopPlates = !_pWall.IsMissing();
            if (!doBottomAndTopPlates)
            {
                bool isMissing = false;
                foreach (WallOpening wo in ret)
                {
                    isMissing = wo.IsCompletelyCoveringWall(_pWall);
                    if (isMissing)
                        break;
                }
                doBottomAndTopPlates = !isMissing;
            }

            if (doBottomAndTopPlates)
            {
                //top plate and bottom plate
                for (int i1 = (int)_wallPoly.Count - 1, i = 2; i < i1; i++)
                {
                    // Sides 2 up to Count-2 of the polygon, which CreateWallPoly starts at a
                    // lowest edge, are examined; vertical ones become studs from their higher end
                    // down to the framing bottom, the others carry top plates.
                    LineSeg side = _wallPoly.GetSide(i);
                    PointD planeAble = new PointD(0, 0, 1);
                    PointD wSideVec = side.GetVector();
                    if (wSideVec.IsEqualOrOpposite(planeAble))
                    {
                        // this side is a side stud so we create a stud there:
                        PointD pt0Side = side.P0;
                        PointD pt1Side = side.P1;
                        if (pt0Side.Z <= pt1Side.Z)
                            pt0Side = pt0Side.SetZ(pt1Side.Z);
                        pt1Side = pt1Side.SetZ(_wallBC.Lo.Z);
                        pt1Side = pt1Side + planeFloor;
                        {
                            LineSeg backUp = new LineSeg(pt0Side, pt1Side);
                            AddStud(backUp);
                        }
                    }
                    else
                    {
                        // For a four-point polygon (i1 == 3) the one top side's ends are moved in
                        // XY to whichever plate end, endPt0 or endPt1, is nearer, keeping their Z.
                        if (i1 == 3)
                        {
                            //This side needs to help produce the double top plates
                            PointD pt0Side = side.P0;
                            if (pt0Side.Distance2D(endPt1) < pt0Side.Distance2D(endPt0))
                            {
                                pt0Side = endPt1.SetZ(pt0Side.Z);
                            }
                            else
                            {
                                pt0Side = endPt0.SetZ(pt0Side.Z);
                            }
                            PointD pt1Side = side.P1;
                            if (pt1Side.Distance2D(endPt1) < pt1Side.Distance2D(endPt0))
                            {
                                pt1Side = endPt1.SetZ(pt1Side.Z);
                            }
                            else
                            {
                                pt1Side = endPt0.SetZ(pt1Side.Z);
                            }
                            side = new LineSeg(pt0Side, pt1Side);
                        }

                        LineSegs openingSides = new LineSegs();

                        //a top plate on each side check for goes to top
                        bool onlyOne = true;
                        // Openings reaching the wall top whose center line, at this side's height,
                        // lies on the side in XY are collected, each extended by a stud width at
                        // End1; any top-reaching opening not parallel to the side marks the side
                        // as sloped (onlyOne false).
                        foreach (WallOpening wo in _pWall.GetAllOverlappingWallOpenings())
                        {
                            if (wo.GetGoesToTopOfWall(_pWall, true))
                            {
                                PointD pt = side.P0;

                                LineSeg test = wo.GetCenterLine().SetZs(pt.Z);

                                if (test.IsSegOnSegXY(side))
                                {
                                    LineSeg backUpTop = test;
                                    if (wo.GetGoesToTopOfWall(_pWall, true))
                                    {
                                        double horseToBackup = GetStudWidthInSKU();
                                        backUpTop = backUpTop.Extend(horseToBackup, LineSeg.ExtendDirection.End1);
                                    }
                                    openingSides.Add(backUpTop);
                                }
                                PointD vecEqOrOpp = test.GetVector();
                                if (!(wSideVec.IsEqualOrOpposite(vecEqOrOpp)))
                                    onlyOne = false;
                            }
                        }

                        LineSegs nonOpeningSides = new LineSegs();
                        bool doubleTopPlated = true;

                        // Sloped sides are split with GetSlopedLineSegs and level sides with
                        // InverseSegsOnLineXY; a side with nothing to split out keeps one full
                        // plate.
                        if (!onlyOne)
                        {
                            if (openingSides.Count == 0)
                            {
                                //give this opening to the only possible slot
                                AddTopPlate(side);
                            }
                            else
                            {
                                GetSlopedLineSegs(side, openingSides, nonOpeningSides);
                                for (int k = 0; k < nonOpeningSides.Count; k++)
                                {
                                    LineSeg backUp = nonOpeningSides[k];
                                    AddTopPlate(backUp);
                                    // With double top plates each piece gets a second plate one
                                    // stud depth lower, and doubleTopPlated is cleared so the full
                                    // side is not doubled as well.
                                    if (IsDoubleTopPlates)
                                    {
                                        AddAdditionalTopPlate(studDepth, backUp);
                                        doubleTopPlated = false;
                                    }
                                }
                            }
                        }
                        else if (!(side.InverseSegsOnLineXY(openingSides, nonOpeningSides)))
                        {
                            AddTopPlate(side);
                        }
                        else
                        {
                            for (int k = 0; k < nonOpeningSides.Count; k++)
                            {
                                LineSeg backUp = nonOpeningSides[k];
                                AddTopPlate(backUp);
                                if (IsDoubleTopPlates)
                                {
                                    AddAdditionalTopPlate(studDepth, backUp);
                                    doubleTopPlated = false;
                                }
                            }
                        }

                        // Still true only when no piece was doubled, so the whole side gets the
                        // second plate.
                        if (IsDoubleTopPlates & doubleTopPlated)
                        {
                            AddAdditionalTopPlate(studDepth, side);
                        }
                    }
                }
            }


            //bottom plate

            top = new LineSeg(endPt0, endPt1);
            // The bottom plate line joins the two plate ends at the framing bottom Z.
            top = top.SetZs(_wallBC.Lo.Z);
            LineSegs interiorSegs = new LineSegs();
            int ioCount = ret.Count;
            for (int i = 0; i < ioCount; i++)
            {
                WallOpening getsToBottom = ret[i];
                if (getsToBottom.GetGoesToBottomOfWall(_pWall, true))
                {
                    // Overhead doors narrower than DimDefs.OverheadDoorWidth keep the plate
                    // running under them; every other opening reaching the bottom whose center
                    // lies on the plate line in XY becomes a gap, widened by a stud width at End1
                    // when a non-bearing wall's opening also reaches the top.
                    if (getsToBottom.DoorType != DoorTypeID.SKT_DT_OVERHEAD || !(getsToBottom.Width < DimDefs.OverheadDoorWidth))
                    {
                        LineSeg center = getsToBottom.GetCenterLine();
                        if (center.IsSegOnSegXY(top))
                        {
                            LineSeg backUp = center.SetZs(_wallBC.Lo.Z);
                            if (getsToBottom.GetGoesToTopOfWall(_pWall, true) && !_pWall.Bearing && getsToBottom.GetGoesToBottomOfWall(_pWall, true))
                            {
                                double horseToBackup = GetStudWidthInSKU();
                                backUp = backUp.Extend(horseToBackup, LineSeg.ExtendDirection.End1);
                            }
                            interiorSegs.Add(backUp);
                        }
                    }
                }
            }

            LineSegs bottomSegs = new LineSegs();
            // InverseSegsOnLineXY yields the pieces outside the gaps; when it returns false the
            // whole line is one plate, and AddBottomPlate drops pieces under
            // MIN_BOTTOMPLATE_LENGTH.
            if (!top.InverseSegsOnLineXY(interiorSegs, bottomSegs))
            {
                AddBottomPlate(top);
            }
            else
            {
                int voidCount = bottomSegs.Count;
                for (int i = 0; i < voidCount; i++)
                {
                    AddBottomPlate(bottomSegs[i]);
                }
            }
            return true;
        }

        void CheckAddStud(LineSeg stick, double studDepth)
        {
            CheckAddStud(stick, studDepth, false);
        }
        /// <summary>
        /// Classifies a candidate by its P0. Off the wall it is dropped; under a dropped beam and
        /// not over an opening it becomes two studs; over an opening it is marked as a cripple
        /// position, or added anyway when ignoreOpeningOverlap is set; otherwise it becomes one
        /// stud.
        /// </summary>
        void CheckAddStud(LineSeg stick, double studDepth, bool ignoreOpeningOverlap)
        {
            LineSeg missingStudCheck = _pWall.GetCenterLine();
            IEnumerable<WallOpening> ioVec = _pWall.GetAllOverlappingWallOpenings();

            bool overlayBeam = OverlapsBeam(stick, out double beamDepth);
            bool overlayingOpen = OverlapsOpening(ioVec, stick, studDepth);
            bool studOnWall = IsStudOnWall(stick);
            if (!studOnWall)
                return;
            else if (overlayBeam && !overlayingOpen)
            {
                // The second beam stud is moved along the wall center line's vector, taken after
                // lowering that line's start by the beam height, multiplied by studDepth.
                PointD ptOut = new PointD(0, 0, -beamDepth);
                missingStudCheck = new LineSeg(missingStudCheck.P0 + ptOut, missingStudCheck.P1);
                ptOut = missingStudCheck.GetVector();
                ptOut = ptOut * studDepth;

                LineSeg BPop = stick.Translate(ptOut);

                AddStud(BPop);

                AddStud(stick);
                return;
            }
            else if (!overlayingOpen)
            {
                AddStud(stick);
            }
            else if (!ignoreOpeningOverlap)
            {
                MarkCripple(stick);
            }
            else
                AddStud(stick);
        }

        /// <summary>
        /// The second top plate is the given plate moved down by one stud depth.
        /// </summary>
        void AddAdditionalTopPlate(double studDepth, LineSeg side)
        {
            PointD backUpVec = new PointD(0, 0, -studDepth);
            LineSeg backUp = side.Translate(backUpVec);
            AddTopPlate(backUp);
        }

        /// <summary>
        /// Non-strict test against each opening; true at the first hit, false for an empty set.
        /// </summary>
        bool OverlapsOpening(IEnumerable<WallOpening> pOpenings, LineSeg pLine, double studDepth)
        {
            foreach (WallOpening iop in pOpenings)
            {
                if (OverlapsOpening(pLine, iop, false, studDepth))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests only the line's P0. Arced walls accept a parameter in [0,1] on the opening's arc;
        /// straight walls snap P0 in XY onto the opening center line (with 8 as the snap argument)
        /// and accept a parameter in [0,1].
        /// </summary>
        bool OverlapsOpening(LineSeg pline, WallOpening pWop, bool strict, double studDepth)
        {
            //strict means that the middle of the line exactly overlaps the betweeness of the window
            if (_pWall.IsArcedWall)
            {
                Arc wopArc = pWop.GetOpeningArc(_pWall);
                PointD ptCripOut = pline.P0;
                double t = wopArc.T(ptCripOut);
                if (t.Range0_1())
                {
                    return true;
                }
                return false;
            }

            PointD ptToCheck = pline.P0;
            LineSeg bc = pWop.GetCenterLine();
            // Non-strict tests first extend the center line at End1 by 1.5 stud depths plus 127.
            // Example: studDepth 38 extends it by 184.
            if (!strict)
            {
                //if not strict, then we extend a little bit to catch cripples that get close also
                bc = bc.Extend(studDepth * 1.5 + 127, LineSeg.ExtendDirection.End1);
            }
            double t2 = bc.SnapTXY(ptToCheck, 8);
            return t2.Range0_1();
        }

        /// <summary>
        /// Arced walls accept P0 at arc parameters from -0.01 to 1.01; straight walls require P0 to
        /// lie on the center line in XY.
        /// </summary>
        bool IsStudOnWall(LineSeg studLine)
        {
            if (_pWall.IsArcedWall)
            {
                Arc arcInfo = _pWall.GetArcInfo();
                PointD p = studLine.P0;
                double t = arcInfo.T(p);
                if ((t + 0.01).GE0() && (t - 0.01).LE1())
                {
                    return true;
                }
            }
            else
            {
                PointD p = studLine.P0;
                LineSeg centerLine = _pWall.GetCenterLine();
                return centerLine.IsPtOnSegXY(p);
            }
            return false;
        }

        /// <summary>
        /// Scans the reference lines of the level above; a dropped beam counts when its control
        /// point for this wall (index 0 when the line's first wall is this wall, else 1) lies
        /// within 254 of P0 in XY, and its Height is returned. With no level above the list is
        /// empty, giving false and depth 0.
        /// </summary>
        bool OverlapsBeam(LineSeg pLine, out double beamDepth)
        {
            PointD ptCripOut = pLine.P0;
            int refCount = _lines.Count;
            for (int i = 0; i < refCount; i++)
            {
                RefLine rf = _lines[i];
                if (rf.BeamPosition == BEAM_POSITION.DROPPED)
                {
                    GeomD cp = rf.GetControlPoints();
                    int index = _pWall.ID == rf.GetWall(0) ? 0 : 1;
                    if (cp.GetPoint(index).IsEqualByDistanceXY(ptCripOut, 254))
                    {
                        beamDepth = rf.Height;
                        return true;
                    }
                }
            }
            beamDepth = 0;
            return false;
        }

        /// <summary>
        /// Works out for one wall end endPt, where top and bottom plates stop, and nextPt, the
        /// first field stud's origin, and adds the end studs. End 1 uses the reversed center line
        /// and direction so the same steps serve both ends.
        /// </summary>
        void FrameEnd(int end, out PointD endPt, out PointD nextPt, double studDepth)
        {
            LineSeg wallLine = _pWall.GetCenterLine();
            PointD wallVector = _pWall.GetVector();
            PointD firstLeftVector = _wallPoly.GetSide(0).GetVector();
            if (end == 1)
            {
                wallLine = wallLine.Reverse();
                wallVector = -wallVector;
            }

            endPt = wallLine.P0;
            nextPt = wallLine.P0;

            // spacer is the stud spacing less 95.25. Example: a spacing of 400 gives 304.75
            // between the end stud's position and nextPt.
            double spacer = FramingItem.FRMC_GetInSKU(_pWall.WallConstruction == WallConstructionID.WC_METAL_STUD ? _pWall.MetalStudCenter : _pWall.StudCenter, _isMetric) - 95.25;

            END_TYPE frameEnd = ((Wall)_pWall).GetFrameEnd(end);
            switch (frameEnd)
            {
                case END_TYPE.SIDE:
                case END_TYPE.END:
                case END_TYPE.INTERSECT:
                    // The end stud's top is the polygon's last point or its P2, chosen by whether
                    // the wall direction equals the first polygon side's direction, lowered by the
                    // floor offset and once more for double top plates; its bottom is the framing
                    // bottom plus the floor offset.
                    PointD pt = (wallVector == firstLeftVector) ? _wallPoly.LastPoint : _wallPoly.P2;
                    double floor = (_pWall.WallConstruction == WallConstructionID.WC_METAL_STUD) ? 0 : studDepth;
                    PointD ptUpLeft = endPt.SetZ(pt.Z - floor);
                    if (IsDoubleTopPlates)
                        ptUpLeft = ptUpLeft.AddZ(-floor);
                    PointD ptLoLeft = endPt.SetZ(_wallBC.Lo.Z + floor);
                    // The stud line is shifted by half a stud depth against the wall direction as
                    // taken for this end.
                    wallVector *= -studDepth / 2;
                    LineSeg studVert = new LineSeg(ptUpLeft, ptLoLeft);
                    studVert = studVert.Translate(wallVector);

                    IEnumerable<WallOpening> pvIO = _pWall.GetAllOverlappingWallOpenings();
                    bool missing = _pWall.IsMissing();
                    // A SIDE end on a present wall gets this stud unless it overlaps an opening,
                    // and the plate end moves to its bottom point.
                    if ((frameEnd == END_TYPE.SIDE) && (!missing) && (!OverlapsOpening(pvIO, studVert, studDepth)))
                    {
                        AddStud(studVert);
                        endPt = studVert.P1;
                    }
                    // A SIDE end also gets a stud turned sideways, moved half a stud width
                    // perpendicular to the wall (rotated one way at end 0 and the other at end 1)
                    // and along the wall; a probe next to it is tested against openings with the
                    // stud width as depth.
                    if ((frameEnd == END_TYPE.SIDE) && (!missing))
                    {
                        LineSeg studVertSTUD = studVert;
                        double horseback = GetStudWidthInSKU();
                        wallVector = wallVector.Normalize();
                        PointD horsePath = wallVector.RotateXY((end == 0) ? Angle.Turn.Deg90_0 : Angle.Turn.Neg90_0);
                        horsePath = horsePath * (horseback * 0.5);
                        studVertSTUD = studVertSTUD.Translate(horsePath);
                        wallVector *= -studDepth * 0.5;
                        studVertSTUD = studVertSTUD.Translate(wallVector);
                        wallVector = wallVector.ScaledVector(horseback * 0.5);
                        studVertSTUD = studVertSTUD.Translate(wallVector);
                        LineSeg studVertProbeSTUD = studVertSTUD;

                        horsePath = -horsePath;
                        horsePath = horsePath.ScaledVector(studDepth * 0.5);
                        studVertSTUD = studVertSTUD.Translate(horsePath);

                        horsePath = horsePath.ScaledVector(horseback * 0.5);
                        studVertProbeSTUD = studVertProbeSTUD.Translate(horsePath);

                        //We don't want to draw anything overlapping the trimmer on the opening

                        if (!OverlapsOpening(pvIO, studVertProbeSTUD, horseback))
                        {
                            AddStud(studVertSTUD, true);
                        }

                        wallVector = -wallVector;
                    }

                    double setBackRight;
                    // The set-back for the remaining studs is the joining wall's thickness
                    // estimate from GetOtherWallThickness.
                    setBackRight = GetOtherWallThickness(end);

                    nextPt = studVert.P0;
                    wallVector = -wallVector;
                    wallVector = wallVector.ScaledVector(setBackRight);
                    studVert = studVert.Translate(wallVector);

                    //if we intersect then we must frame in a stud in the coming direction

                    if ((frameEnd == END_TYPE.INTERSECT) && (!missing))
                    {
                        wallVector = -wallVector;
                        wallVector = wallVector.ScaledVector(studDepth);
                        LineSeg studVertOther = studVert.Translate(wallVector);
                        if (!OverlapsOpening(pvIO, studVertOther, studDepth))
                        {
                            AddStud(studVertOther);
                        }
                        wallVector = -wallVector;
                    }

                    // nextPt is the end stud's top point moved by spacer along the current
                    // wallVector.
                    wallVector = wallVector.ScaledVector(spacer);
                    nextPt = nextPt + wallVector;

                    // END and INTERSECT ends on a present wall add the set-back stud unless it
                    // overlaps an opening, and the plate end moves to its bottom point.
                    if (((frameEnd == END_TYPE.END) || (frameEnd == END_TYPE.INTERSECT)) && (!missing))
                    {
                        if (!OverlapsOpening(pvIO, studVert, studDepth))
                        {
                            AddStud(studVert);
                            endPt = studVert.P1;
                        }
                    }
                    break;

                case END_TYPE.EDGE_TO_COLINEAR_WALLS:

                    // Colinear ends add no stud; only nextPt moves, by half a stud depth along the
                    // wall.
                    wallVector *= studDepth * 0.5;
                    nextPt = nextPt + wallVector;
                    break;
            }
            // Finally endPt moves half a stud depth against the current wallVector, whose
            // direction depends on the case taken above.
            wallVector = -wallVector;
            wallVector = wallVector.ScaledVector(studDepth * 0.5);
            endPt = endPt + wallVector;
        }

        /// <summary>
        /// Returns the stud width when exactly two walls meet at the vertex and the other one is
        /// present, otherwise the fixed 444.5; FrameEnd is its only caller.
        /// </summary>
        double GetOtherWallThickness(int end)
        {
            LevelVertex corner = _pWall.GetVertex(end);
            if (corner.Count == 2)
            {
                int index = corner.GetWallIndex(_pWall.ID) == 0 ? 1 : 0;
                if (corner.GetWall(index) != null)
                    return GetStudWidthInSKU();
            }
            return 444.5;
        }

        /// <summary>
        /// Scans polygon sides from index 1, each reversed, for a point at the given X (or failing
        /// that the given Y) that lies within the side's span in XY and within the wall's Z range.
        /// The hit is lowered by studDepth, twice with double top plates. Example: a hit at Z 2438,
        /// studDepth 38 and two top plates return 2362.
        /// </summary>
        double GetTopZ(double x, double y, double studDepth)
        {
            var wllBC = _pWall.GetBoundingCube(null);
            int cornerVerts = _wallPoly.Count;
            for (int i = 1; i < cornerVerts; i++)
            {
                //Get top coordinates from opposing wall
                //In backwards order so that we get the sloped side
                LineSeg opposite = _wallPoly.GetSide(i);
                opposite = opposite.Reverse();
                PointD pointByX;
                if (opposite.GetPointByX(x, out pointByX) || opposite.GetPointByY(y, out pointByX))
                {
                    double tX = opposite.SnapTXY(pointByX);
                    if (tX < 0 || tX > 1)
                    {
                        continue;
                    }
                    if (pointByX.Z < wllBC.Lo.Z || pointByX.Z > wllBC.Hi.Z)
                    {
                        continue;
                    }

                    double floor2 = (_pWall.WallConstruction == WallConstructionID.WC_METAL_STUD) ? 0 : studDepth;
                    
                    var floor = new PointD(0, 0, -floor2);

                    if (IsDoubleTopPlates)
                        pointByX += floor;
                    return (pointByX += floor).Z;
                }
            }

            //Don't put studs up over holes in wall
            PointD ptInt = new PointD(x, y, wllBC.Hi.Z);
            double minDist = double.MaxValue;
            {
                for (int i = 2; i < cornerVerts; i++)
                {
                    var poly_at = _wallPoly[i];
                    double tDist = ptInt.Distance(poly_at);
                    if (tDist < minDist)
                    {
                        minDist = tDist;
                        ptInt = ptInt.SetZ(poly_at.Z);
                    }
                }
            }

            return (ptInt).Z;
        }

        /// <summary>
        /// 0 without a current wall, 190.5 without a stud item, otherwise the stud item's actual
        /// depth.
        /// </summary>
        double GetStudDepthInSKU()
        {
            if (_pWall == null)
                return 0;

            FramingItem sticks = new FramingItem();
            sticks.Material = _studItem;
            if (sticks.Material == null)
                return 190.5;
            double studDepth = sticks.GetActualDepth();
            return studDepth;
        }

        /// <summary>
        /// 444.5 without a stud item, otherwise the stud item's actual width.
        /// </summary>
        double GetStudWidthInSKU()
        {
            FramingItem sticks = new FramingItem();

            sticks.Material = _studItem;
            if (sticks.Material == null)
                return 444.5;

            var studDepth = sticks.GetActualWidth();
            return studDepth;
        }

        /// <summary>
        /// Header width from the price list for the wall's header size; 0 when no price list is
        /// available.
        /// </summary>
        double GetHeaderWidthInSKU()
        {
            IPriceList loader = _iHost.GetIPriceList(false);
            if (loader != null)
                return (SKDDTags.GetItemWidth(loader, "SKDDWH", _pWall.HeaderSize, ProfileCode, Translator));

            return 0;
        }

        /// <summary>
        /// Headers carry the current wall's ID and _headerItem; with no header item nothing is
        /// stored, and the returned value is Count - 1 either way.
        /// </summary>
        int AddHeader(LineSeg pLine)
        {
            FramingItem pItem = new FramingItem();
            pItem.ObjectID = _pWall.ID;
            pItem.CenterLine = pLine;
            pItem.Material = _headerItem;
            if (pItem.Material != null)
                _headers.Add(pItem);
            return _headers.Count - 1;
        }

        /// <summary>
        /// Prunes duplicates within studs and within king studs first, then removes king studs near
        /// studs, and trimmers and cripples near king studs; in each RemoveOverlapSmallSticks call
        /// only the second list loses items.
        /// </summary>
        void RemoveOverlapingStuds()
        {
            SketchRect boundingRect = GetBoundingRect();

            RemoveOverlapingStuds(_studs, boundingRect);
            RemoveOverlapingStuds(_kingStuds, boundingRect);

            RemoveOverlapSmallSticks(_studs, _kingStuds, boundingRect);
            RemoveOverlapSmallSticks(_kingStuds, _trimmers, boundingRect);
            RemoveOverlapSmallSticks(_kingStuds, _cripples, boundingRect);
        }

        /// <summary>
        /// The level's XY bounds padded by BOUNDING_RECT_PADDING on every side; SketchRect takes
        /// left, bottom, width and height.
        /// </summary>
        SketchRect GetBoundingRect()
        {
            BoundingCube bc = _pLevel.GetBoundingCube(null);
            double bcLeft = bc.Lo.X - BOUNDING_RECT_PADDING;
            double bcBottom = bc.Lo.Y - BOUNDING_RECT_PADDING;
            double bcRight = bc.Hi.X + BOUNDING_RECT_PADDING;
            double bcTop = bc.Hi.Y + BOUNDING_RECT_PADDING;

            return new SketchRect(bcLeft, bcBottom, bcRight - bcLeft, bcTop - bcBottom);
        }

        /// <summary>
        /// Walks the sticks in order, comparing each with earlier kept sticks found near it in the
        /// quad tree; kept sticks are then added to the tree, so each stick is only tested against
        /// those before it.
        /// </summary>
        void RemoveOverlapingStuds(FramingItems pSticks, SketchRect boundingRect)
        {
            // To reduce the number of checks made, a quad tree is built up containing the stud 
            // framing items, then stud framing items are tested only against nearby framing items.
            SketchQuadTree<FramingItem> qt = new SketchQuadTree<FramingItem>(boundingRect, MIN_QUAD_AREA);

            FramingItems framingItemsRemoved = new FramingItems();
            for (int i = 0, count = pSticks.Count; i < count; ++i)
            {
                FramingItem curStick = pSticks[i];
                PointD curP0 = curStick.CenterLine.P0;

                List<FramingItem> testItems = qt.GetItems(curStick.QuadTreeRectangle);

                bool curStickShouldBeRemoved = false;
                foreach (FramingItem testItem in testItems)
                {
                    // Don't check a stud against itself, and don't check against
                    // items that have already been marked for removal. 
                    if (testItem == curStick || framingItemsRemoved.Contains(testItem))
                        continue;

                    // _pWall is switched to the wall that owns the test item before the size
                    // lookup; Execute sets it back to null after this pass.
                    foreach (WallBase wall in _walls)
                    {
                        if (wall.ID == testItem.ObjectID)
                        {
                            _pWall = wall;
                            break;
                        }
                    }

                    double thickness = GetStudDepthInSKU();

                    // A sideways stud's reach is half its width plus half the depth (depth 38 and
                    // width 89 give 63.5). Sticks overlap when their P0 points are closer than
                    // reach minus 1 in XY and their Z spans overlap or touch, e.g. 0–2400 and
                    // 100–2500.
                    if (testItem.TurnedSideways)
                        thickness = GetStudWidthInSKU() * 0.5 + thickness * 0.5;

                    LineSeg curLine = testItem.CenterLine;
                    PointD ptTestP0 = curLine.P0;
                    PointD ptTestP1 = curLine.P1;
                    double curZLo = Min(ptTestP0.Z, ptTestP1.Z);
                    double curZHi = Max(ptTestP0.Z, ptTestP1.Z);

                    if (ptTestP0.IsEqualByDistanceXY(curP0, thickness - 1))
                    {
                        PointD ptTestP1b = testItem.CenterLine.P1;
                        double testZLo = Min(curP0.Z, ptTestP1b.Z);
                        double testZHi = Max(curP0.Z, ptTestP1b.Z);

                        if (
                             (testZLo.LE(curZLo) && testZHi.GE(curZLo)) ||
                             (curZLo.LE(testZLo) && curZHi.GE(testZLo))
                             )
                        {
                            // The current stick is removed; the matched earlier stick stays in the
                            // list but is skipped as a match for later sticks.
                            framingItemsRemoved.Add(testItem);
                            curStickShouldBeRemoved = true;

                            break;
                        }
                    }
                }

                if (curStickShouldBeRemoved)
                {
                    // Remove the stud from the items. 
                    pSticks.RemoveAt(i);
                    // count and i step back so the stick that moved into index i is not skipped.
                    --count;
                    --i;
                }
                else
                {
                    qt.Add(curStick);
                }
            }
        }

        /// <summary>
        /// Indexes every big stick, then removes each small stick whose P0 is near a big stick's P0
        /// in XY and whose Z span overlaps it. Within one wall the reach is the stud depth
        /// (truncated half width plus half depth for a sideways big stick); across walls it is the
        /// stud depth for a sideways big stick and half width plus half depth otherwise.
        /// </summary>
        void RemoveOverlapSmallSticks(FramingItems pBigSticks, FramingItems pSmallSticks, SketchRect boundingRect)
        {
            SketchQuadTree<FramingItem> qt = new SketchQuadTree<FramingItem>(boundingRect, MIN_QUAD_AREA);

            foreach (FramingItem curStick in pBigSticks)
            {
                qt.Add(curStick);
            }

            for (int iK = 0, count = pSmallSticks.Count; iK < count; ++iK)
            {
                FramingItem curSmall = pSmallSticks[iK];

                List<FramingItem> testItems = qt.GetItems(curSmall.QuadTreeRectangle);
                foreach (FramingItem pBig in testItems)
                {
                    LineSeg curLine = pBig.CenterLine;
                    foreach (WallBase wall in _walls)
                    {
                        if (wall.ID == pBig.ObjectID)
                        {
                            _pWall = wall;
                            break;
                        }
                    }
                    double thick1 = GetStudDepthInSKU();
                    if (pBig.TurnedSideways)
                        thick1 = (int)(GetStudWidthInSKU() * 0.5 + thick1 * 0.5);

                    PointD curP0 = curSmall.CenterLine.P0;
                    PointD ptTestP0 = curLine.P0;
                    PointD ptTestP1 = curLine.P1;
                    double curZLo = Min(ptTestP0.Z, ptTestP1.Z);
                    double curZHi = Max(ptTestP0.Z, ptTestP1.Z);

                    double thickness = thick1;
                    if (pBig.ObjectID != curSmall.ObjectID)
                    {
                        if (pBig.TurnedSideways)
                            thickness = GetStudDepthInSKU();
                        else
                            thickness = GetStudWidthInSKU() * 0.5 + thick1 * 0.5;
                    }
                    if (ptTestP0.IsEqualByDistanceXY(curP0, thickness - 1))
                    {
                        PointD ptTestP1b = curSmall.CenterLine.P1;
                        double testZLo = Min(curP0.Z, ptTestP1b.Z);
                        double testZHi = Max(curP0.Z, ptTestP1b.Z);

                        if (
                             (testZLo.LE(curZLo) && testZHi.GE(curZLo)) ||
                             (curZLo.LE(testZLo) && curZHi.GE(testZLo))
                             )
                        {
                            // After a removal the index steps back and break moves on to the next
                            // small stick.
                            pSmallSticks.RemoveAt(iK);
                            --count;
                            --iK;

                            break;
                        }
                    }
                }
            }
        }

        int AddStud(LineSeg pLine)
        {
            return AddStud(pLine, false);
        }
        /// <summary>
        /// Each stud carries the wall ID, the sideways flag and precut flags from HandlePrecut;
        /// without a stud item it is not stored, and Count - 1 is returned either way.
        /// </summary>
        int AddStud(LineSeg pLine, bool turned)
        {
            FramingItem pItem = new FramingItem();
            pItem.ObjectID = _pWall.ID;
            pItem.TurnedSideways = turned;
            pItem.CenterLine = pLine;

            HandlePrecut(pItem);
            
            pItem.Material = _studItem;

            if (pItem.Material != null)
                _studs.Add(pItem);

            return _studs.Count - 1;
        }

        /// <summary>
        /// Reads the wall's surface height on side 0 when Room0 is a valid ID, else side 1, and
        /// flags the item for each BusiCore precut length that height equals; with no current wall
        /// the height is 0 and usually matches none.
        /// </summary>
        void HandlePrecut(FramingItem pItem)
        {
            double precut = 0;
            if (_pWall != null)
            {
                int roomIndex = IDMethods.IsValid(_pWall.Room0) ? 0 : 1;
                precut = _pWall.GetSurfaceHeight(roomIndex);
            }
            pItem.Allow8Precut = precut.EQ(BusiCore.PRE_CUT_8_LENGTH);
            pItem.Allow9Precut = precut.EQ(BusiCore.PRE_CUT_9_LENGTH);
            pItem.Allow10Precut = precut.EQ(BusiCore.PRE_CUT_10_LENGTH);
        }

        /// <summary>
        /// King studs carry the same wall ID, precut flags and stud item as ordinary studs but go
        /// to their own list.
        /// </summary>
        int AddKingStud(LineSeg pLine)
        {
            FramingItem pItem = new FramingItem();
            pItem.ObjectID = _pWall.ID;
            pItem.CenterLine = pLine;
            HandlePrecut(pItem);
            pItem.Material = _studItem;
            if (pItem.Material != null)
                _kingStuds.Add(pItem);
            return _kingStuds.Count - 1;
        }

        /// <summary>
        /// No trimmers for metal-stud walls or without a current wall; lines shorter than
        /// MIN_TRIMMER_LENGTH or whose vector is not exactly (0,0,-1) return -1, so every trimmer
        /// must be drawn from top to bottom. The material falls back from the lumber item to the
        /// stud item.
        /// </summary>
        int AddTrimmer(LineSeg pLine)
        {
            if (_pWall == null || _pWall.WallConstruction == WallConstructionID.WC_METAL_STUD)
            {
                return -1;
            }
            if (pLine.GetLength().LT(MIN_TRIMMER_LENGTH))
            {
                return -1;
            }
            PointD orientation = new PointD(0, 0, -1);
            if (pLine.GetVector() != orientation)
            {
                return -1;
            }

            FramingItem pItem = new FramingItem();
            pItem.ObjectID = _pWall.ID;
            pItem.CenterLine = pLine;
            pItem.Material = (_lumberItem != null) ? _lumberItem : _studItem;
            if (pItem.Material != null)
                _trimmers.Add(pItem);

            return _trimmers.Count - 1;
        }

        /// <summary>
        /// Same rules as trimmers with MIN_CRIPPLE_LENGTH; upper and lower cripples from
        /// CutOutOpenings start at their upper point, so a vertical one passes the direction test.
        /// </summary>
        int AddCripple(LineSeg pLine)
        {

            if (_pWall == null || _pWall.WallConstruction == WallConstructionID.WC_METAL_STUD)
            {
                return -1;
            }
            if (pLine.GetLength().LT(MIN_CRIPPLE_LENGTH))
            {
                return -1;
            }
            PointD orientation = new PointD(0, 0, -1);
            if (pLine.GetVector() != orientation)
            {
                return -1;
            }

            FramingItem pItem = new FramingItem();
            pItem.ObjectID = _pWall.ID;
            pItem.CenterLine = pLine;
            pItem.Material = (_lumberItem != null) ? _lumberItem : _studItem;
            if (pItem.Material != null)
                _cripples.Add(pItem);

            return _cripples.Count - 1;
        }

        /// <summary>
        /// Plates shorter than MIN_TOPPLATE_LENGTH return -1 without being stored.
        /// </summary>
        int AddTopPlate(LineSeg pLine)
        {
            FramingItem pItem = new FramingItem();
            pItem.ObjectID = _pWall.ID;

            if (pLine.GetLength().LT(MIN_TOPPLATE_LENGTH))
                return -1;

            pItem.CenterLine = pLine;
            pItem.Material = (_lumberItem != null) ? _lumberItem : _studItem;
            if (pItem.Material != null)
                _topPlates.Add(pItem);

            return _topPlates.Count - 1;
        }

        /// <summary>
        /// Metal-stud walls use the floor track item and fall back to the stud item; wood walls use
        /// the lumber item, then the stud item.
        /// </summary>
        int AddBottomPlate(LineSeg pLine)
        {
            if (pLine.GetLength() < MIN_BOTTOMPLATE_LENGTH)
                return -1;

            FramingItem pItem = new FramingItem();
            pItem.ObjectID = _pWall.ID;
            pItem.CenterLine = pLine;

            if (_pWall.WallConstruction == WallConstructionID.WC_METAL_STUD)
            {
                pItem.Material = _floorTrackItem ?? _studItem;
            }
            else
            {
                pItem.Material = (_lumberItem != null) ? _lumberItem : _studItem;
            }

            if (pItem.Material != null)
                _bottomPlates.Add(pItem);

            return _bottomPlates.Count - 1;
        }
        /// <summary>
        /// Sill plates and the flat plates over openings in non-bearing walls both land here;
        /// pieces under MIN_SILLPLATE_LENGTH are refused.
        /// </summary>
        int AddSillPlate(LineSeg pLine)
        {
            if (pLine.GetLength().LT(MIN_SILLPLATE_LENGTH))
                return -1;

            FramingItem pItem = new FramingItem();
            pItem.ObjectID = _pWall.ID;
            pItem.CenterLine = pLine;
            pItem.Material = (_lumberItem != null) ? _lumberItem : _studItem;
            if (pItem.Material != null)
                _sillPlates.Add(pItem);

            return _sillPlates.Count - 1;
        }

        /// <summary>
        /// Cuts each member list into take-off items with FramingItemCutter, adds them in a fixed
        /// order, appends sheathing, then one labor item per code with a positive total (unit EA,
        /// empty LinIDs, description when one was recorded), and finally collates _materials.
        /// </summary>
        void ProduceTakeOffItems()
        {
            FramingItemCutter cutter = new FramingItemCutter();
            TakeOffItemCollection topPlates = cutter.GetTakeOffItems(_topPlates, _iHost, false);
            TakeOffItemCollection bottomPlates = cutter.GetTakeOffItems(_bottomPlates, _iHost, false);
            TakeOffItemCollection studs = cutter.GetTakeOffItems(_studs, _iHost, false);
            TakeOffItemCollection trimmers = cutter.GetTakeOffItems(_trimmers, _iHost, false);
            TakeOffItemCollection cripples = cutter.GetTakeOffItems(_cripples, _iHost, false);
            TakeOffItemCollection kingStuds = cutter.GetTakeOffItems(_kingStuds, _iHost, false);
            TakeOffItemCollection sillPlates = cutter.GetTakeOffItems(_sillPlates, _iHost, false);
            TakeOffItemCollection headers = cutter.GetTakeOffItems(_headers, _iHost, false);

            _materials.AddRange(topPlates);
            _materials.AddRange(bottomPlates);
            _materials.AddRange(studs);
            _materials.AddRange(trimmers);
            _materials.AddRange(cripples);
            _materials.AddRange(kingStuds);
            _materials.AddRange(sillPlates);
            _materials.AddRange(headers);

            ProduceSheathing();

            foreach (KeyValuePair<string, double> keyValuePair in _labor)
            {
                if (SktMath.DoubleGT(keyValuePair.Value, 0.0))
                {
                    var laborItem = new TakeOffItem(_isMetric)
                    {
                        Code = keyValuePair.Key,
                        Qty = keyValuePair.Value,
                        Unit = TakeOffItemUnit.EA,
                        IsLabor = true
                    };
                    if (_laborDesc.TryGetValue(keyValuePair.Key, out string name))
                    {
                        laborItem.LaborDesc = name;
                    }
                    laborItem.LinIDs = string.Empty;
                    _materials.Add(laborItem);
                }
            }

            _materials.Collate();
        }

        /// <summary>
        /// Sums the per-wall sheathing areas by name over all walls except metal-stud ones, keeping
        /// only names the price list resolves; without a price list nothing is kept. Example: two
        /// walls with 20 and 35 under the same name give 55.
        /// </summary>
        void ProduceSheathing()
        {
            Dictionary<string, double> sheath = new Dictionary<string, double>();

            IPriceList loader = _iHost.GetIPriceList(false);

            foreach (WallBase wall in _walls)
            {
                if (wall.WallConstruction == WallConstructionID.WC_METAL_STUD)
                {
                    continue;
                }

                // Walls skipped before their sheathing was summed have no entry and add nothing.
                if (_sheathing.ContainsKey(wall.ID))
                {
                    Dictionary<string, double> dSheath = _sheathing[wall.ID];
                    foreach (KeyValuePair<string, double> keyValuePair in dSheath)
                    {
                        IPLItem sktSheath = null;
                        if (loader != null)
                        {
                            sktSheath = loader.GetPLItem(keyValuePair.Key);
                        }
                        if (sktSheath != null)
                        {
                            if (!sheath.ContainsKey(keyValuePair.Key))
                            {
                                sheath.Add(keyValuePair.Key, 0);
                            }
                            sheath[keyValuePair.Key] += keyValuePair.Value;
                        }
                    }
                }
            }

            AddSheathingItems(sheath);
        }

        /// <summary>
        /// Builds _wallPoly for the current wall from its two surface polygons and returns true
        /// when it has at least three points. Full staircase walls use the open-wall framing
        /// polygon for both sides and fail when there is none.
        /// </summary>
        bool CreateWallPoly(bool forceUnion)
        {
            _wallPoly.Clear();

            var sidePoly = _pWall.GetSurfacePoly(0);
            var otherSidePoly = _pWall.GetSurfacePoly(1);
            bool scwall = _pWall.IsA(TypeID.StaircaseWall) && (_pWall as StaircaseWall).WallType == StaircaseWallType.FULL;
            if (scwall)
            {
                sidePoly = (_pWall as StaircaseWall).GetOpenWallFramingPoly();
                otherSidePoly = sidePoly;
                if (sidePoly == null)
                    return false;
            }


            Room leftRoom = _pWall.GetRoom(0);
            Room rightRoom = _pWall.GetRoom(1);

            // When only one side has a room and its floor is concrete, points 0 and 1 of the other
            // side's polygon are raised by 1524.
            if (leftRoom != null && rightRoom == null)
            {
                if (leftRoom.FloorConstruction == FloorConstructionID.FLC_CONCRETE)
                {
                    otherSidePoly.AddZToPoint(0, 1524);
                    otherSidePoly.AddZToPoint(1, 1524);
                }
            }
            else if (rightRoom != null && leftRoom == null)
            {
                if (rightRoom.FloorConstruction == FloorConstructionID.FLC_CONCRETE)
                {
                    sidePoly.AddZToPoint(0, 1524);
                    sidePoly.AddZToPoint(1, 1524);
                }
            }

            if (scwall)
            {
                _wallPoly.Set(sidePoly);
                return true;
            }

            bool insideContainsOutside = false;
            bool outsideContainsInside = false;
            // Unless a union is forced, every pair of points from index 2 on of both sides is
            // compared: if all of side 0 is at least as high as all of side 1, side 0 is used; if
            // all is at most as high, side 1; equal heights pick side 0.
            if (!forceUnion)
            {
                insideContainsOutside = true;
                outsideContainsInside = true;

                for (int i = 2, sidePolyCount = sidePoly.Count; i < sidePolyCount; i++)
                {
                    var iPointD = sidePoly[i];

                    for (int i2 = 2, otherSidePolyCount = otherSidePoly.Count; i2 < otherSidePolyCount; i2++)
                    {
                        var iPointD2 = otherSidePoly[i2];

                        insideContainsOutside &= (iPointD.Z >= iPointD2.Z);
                        outsideContainsInside &= (iPointD.Z <= iPointD2.Z);
                    }
                }
            }
            Transform toXY = null;
            Transform fromXY = null;

            if (insideContainsOutside)
            {
                _wallPoly.Set(sidePoly);
            }
            else if (outsideContainsInside)
            {
                _wallPoly.Set(otherSidePoly);
            }
            else
            {
                // Otherwise both sides are flattened into the plane of side 0, cleared of
                // duplicate points, given Z 0, united in XY, and moved back into 3D.
                PointD normal = sidePoly.GetSurfaceNormal();
                var bc = sidePoly.GetBoundingCube();
                Transform.DeprecatedGetXYTransforms(normal, ref bc, out toXY, out fromXY);

                sidePoly.Transform(toXY);
                otherSidePoly.Transform(toXY);

                sidePoly.RemoveDuplicatePointsXY();
                otherSidePoly.RemoveDuplicatePointsXY();

                sidePoly.SetZs(0);
                otherSidePoly.SetZs(0);

                sidePoly.UnionXY(otherSidePoly, _wallPoly, null, out var pir);
                // From build 2000 the containing polygon is used whole when the union reports one
                // polygon inside the other.
                if ((int)_pWall.Document.BuildNumber >= 2000)
                {
                    if (pir == PolygonIntersect.PolyIntFlag.PIF_B_INSIDE_A)
                        _wallPoly = otherSidePoly;
                    else if (pir == PolygonIntersect.PolyIntFlag.PIF_A_INSIDE_B)
                        _wallPoly = sidePoly;
                }

                _wallPoly.RemoveDuplicatePointsXY();
                _wallPoly.CoalesceColinearSidesXY();

                _wallPoly.Transform(fromXY);

                //Start circular array at the lowest surface
                double minZ = _wallPoly.GetMinZ();
                int indexParse = 0;
                int maxIndex = _wallPoly.Count * 3;
                while (_wallPoly.Count != 0)
                {
                    if (_wallPoly.CircGetPoint(indexParse).Z.EQ(minZ) && _wallPoly.CircGetPoint(indexParse + 1).Z.EQ(minZ))
                    {
                        _wallPoly.ShiftStartTo(indexParse);
                        break;
                    }
                    if (++indexParse > maxIndex)
                        break;
                }
            }

            return _wallPoly.Count >= 3;
        }

        // Frame the wall polygons
        void FramePolyFunc(FramePoly polyFramer, double studDepth, bool roofWall)
        {
            // Determine the plate position
            FramePoly.PlatePos pPos = FramePoly.PlatePos.ROOFWALL;

            // Plate position defaults to ROOFWALL; staircase walls use SCWALL and arced walls
            // ARCWALL.
            if (_pWall.IsA(TypeID.StaircaseWall))
            {
                pPos = FramePoly.PlatePos.SCWALL;
            }
            else if (_pWall.IsArcedWall)
            {
                pPos = FramePoly.PlatePos.ARCWALL;
            }

            // Get studs and plates
            LineSegs studs = new LineSegs();
            LineSegs studPlates = new LineSegs();
            polyFramer.GenerateWallStuds(studs, studPlates, pPos);
            // Exclude overlapping studs.
            WallOpenings ret = new WallOpenings(_pWall.GetAllOverlappingWallOpenings());

            // Studs over any opening become marked cripple positions for FrameOpenings; every
            // plate from the framer is stored as a top plate.
            foreach (LineSeg stud in studs)
            {
                if (OverlapsOpening(ret, stud, studDepth))
                {
                    MarkCripple(stud);
                }
                else
                {
                    AddStud(stud);
                }
            }
            foreach (LineSeg studPlate in studPlates)
                AddTopPlate(studPlate);
        }

        /// <summary>
        /// Frames all roof-wall polygons with FrameRoofPoly, which receives the wall's parent cast
        /// to StdRoof2; always returns true.
        /// </summary>
        bool FrameRoofWalls(double studDepth)
        {
            Polygons polys = new Polygons();
            polys.AddRange((_pWall as RoofWall).GetPolys());

            FrameRoofPoly roofFramer = new FrameRoofPoly(polys, _pWall, studDepth, (StdRoof2)_pWall.Parent);
            FramePolyFunc(roofFramer, studDepth, true);

            return true;
        }
        /// <summary>
        /// Full straight staircase walls are framed from the open-wall framing polygon; with none,
        /// nothing is framed and false is returned, which Execute does not check.
        /// </summary>
        bool FrameStaircaseWalls(double studDepth)
        {
            Polygon openPoly = (_pWall as StaircaseWall).GetOpenWallFramingPoly();
            if (openPoly == null)
                return false;
            Polygons polys = new Polygons();
            polys.Add(openPoly);
            FramePoly scFramer = new FramePoly(polys, _pWall, studDepth);
            FramePolyFunc(scFramer, studDepth, false);

            return true;
        }

        /// <summary>
        /// Straight walls take the first side (0, then 1) with a staircase and intersect that
        /// staircase with the side's surface line at the wall thickness and
        /// PartialMissingWallHeight, framing the resulting polygon; nothing is framed without one.
        /// Arced walls take that staircase's angled-treads plane and frame arced sections whose
        /// tops follow it, using a default PlaneEq when no staircase exists.
        /// </summary>
        void FrameStaircasePartialMissingWalls(double studDepth)
        {
            var pSCWall = _pWall as StaircaseWall;
            if (!_pWall.IsArcedWall)
            {
                Polygon scPoly = null;
                for (int i = 0; i < 2; i++)
                {
                    Staircase svStaircase = pSCWall.GetStaircase(i, false);
                    if (svStaircase != null)
                    {
                        var surface = pSCWall.GetSurface(i);
                        LineSeg surfaceLine = surface.GetSurfaceLine();
                        scPoly = svStaircase.IntersectStairs(surfaceLine, pSCWall.Thickness, true, true, pSCWall.PartialMissingWallHeight);
                        break;
                    }
                }
                if (scPoly == null)
                    return;

                Polygons polys = new Polygons();
                polys.Add(scPoly);
                FramePoly scFramer = new FramePoly(polys, _pWall, studDepth);

                FramePolyFunc(scFramer, studDepth, false);
            }
            else
            {
                PlaneEq treadPlaneEq = new PlaneEq();
                for (int i = 0; i < 2; i++)
                {
                    Staircase pStaircase = pSCWall.GetStaircase(i, false);
                    if (pStaircase != null)
                    {
                        treadPlaneEq = pStaircase.GetAngledTreadsPlaneEq(pSCWall.PartialMissingWallHeight);
                        break;
                    }
                }
                FrameArcedSections(studDepth, true, treadPlaneEq);
            }
        }

        /// <summary>
        /// Arced full staircase walls add sticks per stair for each side that has a staircase.
        /// </summary>
        void FrameOpenStaircaseWall(double studDepth)
        {
            if (_pWall.IsA(TypeID.StaircaseWall) && (_pWall as StaircaseWall).WallType == StaircaseWallType.FULL)
            {
                StaircaseWall pSCWall = _pWall as StaircaseWall;
                for (int i = 0; i < 2; i++)
                {
                    Staircase pStaircase = pSCWall.GetStaircase(i, false);
                    if (pStaircase != null)
                    {
                        FrameMissingAboveStairCase(pStaircase, studDepth);
                    }
                }
            }
        }

        /// <summary>
        /// Each stair is paired with the next one as its back stair, and every stair after the
        /// first has its start shifted.
        /// </summary>
        void FrameMissingAboveStairCase(Staircase staircase, double studDepth)
        {
            List<Staircase.Stair> allStairs = staircase.AllStairs;
            if (allStairs != null)
            {
                for (int i = 0; i < allStairs.Count; i++)
                {
                    Staircase.Stair iStair = allStairs[i];
                    bool shiftStart = i != 0;
                    Staircase.Stair iBackStair = null;
                    if (i < allStairs.Count - 1)
                    {
                        iBackStair = allStairs[i + 1];
                    }

                    AddMissingAboveVerticalStick(iStair, iBackStair, studDepth, shiftStart);
                }
            }
        }

        /// <summary>
        /// Intersects the stair's line with the wall arc (ONARC); on a hit, a stick from the
        /// framing bottom up to the stair height goes through CheckAddStud. A shifted stair with a
        /// back stair first moves that point 95.25 back along the arc.
        /// </summary>
        void AddMissingAboveVerticalStick(Staircase.Stair stair, Staircase.Stair backstair, double studDepth, bool shiftStart)
        {
            Arc wallArc = _pWall.GetArcInfo();

            LineSeg stairInterLine = stair.IntersectLine;
            PointD stairInterLineP1 = stairInterLine.P0;
            PointD pt1P1 = stairInterLine.P1;

            int streamerResult = wallArc.IntersectLine(stairInterLineP1, pt1P1, out PointD streamerPt1, out _, Arc.IntersectFlag.ONARC);
            PointD ptStrPt1 = streamerPt1;
            if (shiftStart && backstair != null)
            {
                streamerPt1 = wallArc.GetPointOnArc(streamerPt1, -95.25);
            }
            var stairTreadGeom = stair.Tread;
            PointD ptSister = PointD.Origin;
            // The height is the tread's first point, or the stair line's start when the tread is
            // empty and the arc was hit; otherwise it stays at Z 0.
            if (stairTreadGeom.Count > 0)
            {
                ptSister = stairTreadGeom.P0;
            }
            else if (streamerResult == 1)
            {
                ptSister = streamerPt1.SetZ(stairInterLineP1.Z);
            }
            if (streamerResult == 1)
            {
                var aPtStair = streamerPt1.SetZ(ptSister.Z);
                PointD betterBelieveIt = aPtStair.SetZ(_wallBC.Lo.Z);
                LineSeg aLineStair = new LineSeg(betterBelieveIt, aPtStair);
                CheckAddStud(aLineStair, studDepth);
            }

            //the backstair will arrive at a wall extension that is the same height
            if (backstair != null)
            {
                LineSeg backStairInterLine = backstair.IntersectLine;
                PointD pt0 = backStairInterLine.P0;
                PointD pt1 = backStairInterLine.P1;
                int streamerResult2 = wallArc.IntersectLine(pt0, pt1, out PointD streamerPt2, out _, Arc.IntersectFlag.ONARC);
                PointD ptStrPt2 = streamerPt2;

                // When the back stair's line also hits the arc, another upright stick is checked.
                if (streamerResult2 == 1)
                {
                    var aPtStair2 = streamerPt1.SetZ(ptSister.Z);
                    PointD betterBelieveIt = aPtStair2.SetZ(_wallBC.Lo.Z);
                    LineSeg aLineStair = new LineSeg(betterBelieveIt, aPtStair2);
                    CheckAddStud(aLineStair, studDepth);
                }

                //They both intersect the wall, so we can do a 2d LineSeg at this height
                if (streamerResult == 1 && streamerResult2 == 1)
                {
                    ptSister = stairTreadGeom.P0;
                    ptStrPt1 = ptStrPt1.SetZ(ptSister.Z);
                    ptStrPt2 = ptStrPt2.SetZ(ptSister.Z);
                    LineSeg bouyantStickStir = new LineSeg(ptStrPt1, ptStrPt2);
                    CheckAddStud(bouyantStickStir, studDepth, true);

                    //Now we move it down to the bottom of the wall
                    ptStrPt1 = ptStrPt1.SetZ(_wallBC.Lo.Z);
                    ptStrPt2 = ptStrPt2.SetZ(_wallBC.Lo.Z);
                    LineSeg bouyantStickStir2 = new LineSeg(ptStrPt1, ptStrPt2);
                    CheckAddStud(bouyantStickStir2, studDepth, true);
                }
            }
        }

        /// <summary>
        /// Divides the arc into studPairs intervals, the arc length over the spacing rounded to
        /// nearest, and places studs at studPairs + 1 positions. Example: arc 3000 and spacing 400
        /// give 8 intervals of 375 and 9 studs.
        /// </summary>
        void FrameArcedSections(double studDepth, bool isPartialMissing, PlaneEq eq)
        {
            //We are given an interval to generate studs at, then we get the length of the arc, and
            //find the interval at which we need to generate studs.

            PointD origin = _pWall.GetCenterLine().P0;

            Arc arcInfo = _pWall.GetArcInfo();
            //We get the length of the arc in SKU
            double lengthOfArc = arcInfo.Length;
            bool concave = _pWall.IsArcConcave();
            //We get the number of intervals
            double studCenter = FramingItem.FRMC_GetInSKU(_pWall.WallConstruction == WallConstructionID.WC_METAL_STUD ? _pWall.MetalStudCenter : _pWall.StudCenter, _isMetric);

            double offset = DimDefs.WindowGridBarWidth * 0.5;

            double bottomPlateZ = _wallBC.Lo.Z;

            double studPairs = (int)(lengthOfArc / studCenter + 0.5);

            PointD wall = new PointD(lengthOfArc / studPairs, 0, 0);

            for (int i = 0; i < studPairs + 1; i++)
            {
                double toGet = wall.X * i;
                //Get a point at the center of the arc.
                PointD left = arcInfo.GetPointOnArc(origin, concave ? -(toGet - offset) : toGet - offset);
                PointD right = arcInfo.GetPointOnArc(origin, concave ? -(toGet + offset) : toGet + offset);

                PointD leftHalf = left;
                left = left.SetZ(bottomPlateZ);
                if (!isPartialMissing)
                {
                    // The top is the higher ceiling Z of the two points, or the top point
                    // projected onto eq for partial-missing walls.
                    double ceilingLeft = SnapZtoCeiling(right);
                    double ceilingRight = SnapZtoCeiling(leftHalf);
                    double maxCeilingHeight = ceilingLeft > ceilingRight ? ceilingLeft : ceilingRight;
                    right = right.SetZ(maxCeilingHeight);
                }
                else
                {
                    right = right.ProjectZToPlane(ref eq);
                }

                LineSeg studLine = new LineSeg(left, right);

                CheckAddStud(studLine, studDepth);
            }

            // Then a bottom plate, a top plate and, with two top plates, a second top plate 190.5
            // lower.
            double offsetBottomPlate = 0;
            AddArcPlate(offsetBottomPlate, true, false, eq);//bottom plate
            AddArcPlate(offsetBottomPlate, false, isPartialMissing, eq);//top plate
            if (IsDoubleTopPlates)
            {
                offsetBottomPlate = 190.5;
                AddArcPlate(offsetBottomPlate, false, isPartialMissing, eq);//top plate
            }
        }

        /// <summary>
        /// Returns the highest ceiling Z of the two sides at pt. Sides passing IsPeakedOrSlopedWall
        /// ask GetZValue, and a failed call returns 0 at once; when nothing is found, the deck
        /// height is the level floor plus the room's floor and ceiling heights, or the floor plus
        /// the wall height without a room. found carries over from side 0 to side 1.
        /// </summary>
        double SnapZtoCeiling(PointD pt)
        {
            double ptZ = 0;
            bool found = false;
            for (int i = 0; i < 2; i++)
            {
                if (IsPeakedOrSlopedWall(i))
                {
                    Room room = _pWall.GetRoom(i);
                    if (!_pWall.GetZValue(room, ref pt, ref ptZ, out found))
                    {
                        return 0;
                    }
                }
                if (!found)
                {
                    Room room = _pWall.GetRoom(i);
                    double floor = _pWall.GetLevel().FloorElev;
                    double deckHeight = (room != null) ? floor + room.FloorHeight + room.CeilingHeight : floor + _pWall.WallHeight;
                    if (deckHeight > ptZ)
                    {
                        ptZ = deckHeight;
                    }
                }
            }
            return ptZ;
        }

        /// <summary>
        /// True when the room on that side has a peaked or flat ceiling type; false when the side
        /// has no room.
        /// </summary>
        bool IsPeakedOrSlopedWall(int side)
        {
            Room pRm = _pWall.GetRoom(side);
            if (pRm != null)
            {
                if (pRm.CeilingType == CeilingTypeID.PEAKED_CEILING || pRm.CeilingType == CeilingTypeID.FLAT_CEILING || pRm.CeilingType == CeilingTypeID.PEAKED_CEILING)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Splits an unrolled X range as long as the opening's arc with GetPointsOnLine(762), bends
        /// each piece back onto the arc between the opening's start and end points, and sets it at
        /// the opening polygon's lowest Z (bottomPlate) or highest Z. Pieces are stored as headers
        /// when addHeader is set, otherwise as sill plates.
        /// </summary>
        void AddOpeningArcPlate(WallOpening pWop, bool bottomPlate, bool addHeader)
        {
            Arc arcInfo = pWop.GetOpeningArc(_pWall);

            double lengthOfArc = arcInfo.Length;

            Polygon arc = pWop.GetCenterPoly();
            PointD ptWopArcStart = arcInfo.StartPt;
            PointD ptWopArcEnd = arcInfo.EndPt;
            BoundingCube wopArcPolyBC = arc.GetBoundingCube();
            double wopArcZ = bottomPlate ? wopArcPolyBC.LoZ : wopArcPolyBC.HiZ;

            //create the PtsOnLine
            GeomD pointsOnLine = new GeomD();
            double ptWopArcX = ptWopArcStart.X;
            double ptWopArcXlen = ptWopArcStart.X + lengthOfArc;
            PointD pt0 = new PointD(ptWopArcX, 0, 0);
            PointD pt1 = new PointD(ptWopArcXlen, 0, 0);
            new LineSeg(pt0, pt1).GetPointsOnLine(762, pointsOnLine);

            //We need to backup the arc to the start and end points of it
            Arc backArc = arcInfo.GetArcSplitOnPoints(ptWopArcStart, ptWopArcEnd);

            for (int i = 0; i < pointsOnLine.Count - 1; i++)
            {
                pointsOnLine.GetSide(i, out PointD leftHalf, out PointD rightHalf);
                leftHalf = backArc.GetPointOnArc(ptWopArcStart, leftHalf.X - ptWopArcStart.X);
                rightHalf = backArc.GetPointOnArc(ptWopArcStart, rightHalf.X - ptWopArcStart.X);
                leftHalf = leftHalf.SetZ(wopArcZ);
                rightHalf = rightHalf.SetZ(wopArcZ);
                var wop_ss = new LineSeg(leftHalf, rightHalf);

                if (!addHeader)
                    AddSillPlate(wop_ss);
                else
                    AddHeader(wop_ss);
            }
        }

        /// <summary>
        /// Splits an unrolled X range as long as the wall arc with GetPointsOnLine(762) and bends
        /// each piece onto the arc from the center line's start, negating distances for concave
        /// arcs.
        /// </summary>
        void AddArcPlate(double offset, bool bottomPlate, bool isPartialMissing, PlaneEq planeEq)
        {
            PointD origin = _pWall.GetCenterLine().P0;

            Arc arcInfo = _pWall.GetArcInfo();

            //We get the length of the arc in SKU
            double lengthOfArc = arcInfo.Length;
            bool concave = _pWall.IsArcConcave();

            double bottomPlateZ = _wallBC.Lo.Z;

            GeomD ptVsc = new GeomD();
            PointD ptVs1 = new PointD(origin.X, 0, 0);
            PointD ptVs2 = new PointD(origin.X + lengthOfArc, 0, 0);
            new LineSeg(ptVs1, ptVs2).GetPointsOnLine(762, ptVsc);

            for (int i = 0; i < ptVsc.Count - 1; i++)
            {
                ptVsc.GetSide(i, out PointD left, out PointD right);
                PointD ptLeft = arcInfo.GetPointOnArc(origin, concave ? -(left.X - origin.X) : left.X - origin.X);
                PointD ptRight = arcInfo.GetPointOnArc(origin, concave ? -(right.X - origin.X) : right.X - origin.X);
                ptLeft = ptLeft.SetZ(bottomPlateZ);
                ptRight = ptRight.SetZ(bottomPlateZ);
                LineSeg pSpecial = new LineSeg(ptLeft, ptRight);

                // Bottom pieces stay at the framing bottom Z; top pieces take the ceiling Z at
                // each end, or the plane projection for partial-missing walls, minus offset.
                if (bottomPlate)
                {
                    AddBottomPlate(pSpecial);
                }
                else
                {
                    PointD ptIS = pSpecial.P0;
                    PointD ptOS = pSpecial.P1;

                    if (!isPartialMissing)
                    {
                        ptIS = ptIS.SetZ(SnapZtoCeiling(ptIS) - offset);
                        ptOS = ptOS.SetZ(SnapZtoCeiling(ptOS) - offset);
                    }
                    else
                    {
                        ptIS = ptIS.ProjectZToPlane(ref planeEq);
                        ptIS = ptIS.AddZ(-offset);
                        ptOS = ptOS.ProjectZToPlane(ref planeEq);
                        ptOS = ptOS.AddZ(-offset);
                    }

                    pSpecial = new LineSeg(ptIS, ptOS);

                    AddTopPlate(pSpecial);
                }
            }
        }

        /// <summary>
        /// Loads the reference lines of the level directly above pLevel in its Structure parent;
        /// the list stays empty when pLevel is null or has no level above.
        /// </summary>
        void GetRefLines(Level pLevel)
        {
            _lines.Clear();
            if (pLevel == null)
                return;
            Structure pStruct = (Structure)pLevel.Parent;
            Level pLevelUp = pStruct.GetLevelAbove(pLevel);
            if (pLevelUp == null)
                return;

            _lines.AddRange(pLevelUp.GetRefLines());
        }

        /// <summary>
        /// Starts with the whole plate as the only piece and lets DivideSegs cut each missing
        /// section out of the pieces; returns false, leaving the full plate, when there are no
        /// sections.
        /// </summary>
        bool GetSlopedLineSegs(LineSeg plate, LineSegs missingSections, LineSegs realPlates)
        {
            realPlates.Clear();

            //start with a fill_segs vector that contains the whole plate
            LineSeg fill_segs = plate;
            realPlates.Add(fill_segs);

            if (missingSections.Count == 0)
                return false;

            for (int i = 0, missingSectionsCount = missingSections.Count; i < missingSectionsCount; i++)
            {
                LineSeg missingSeg = missingSections[i];
                DivideSegs(realPlates, missingSeg);
            }
            return true;
        }

        /// <summary>
        /// Works in the wall's elevation space: from each end of the missing section a cutter line
        /// is cast, and the first piece it crosses is replaced by the part or parts outside the
        /// section, mapped back to 3D. Only one piece is changed per call.
        /// </summary>
        bool DivideSegs(LineSegs newSegs, LineSeg missingSeg)
        {
            Transform toXY = new Transform();
            Transform fromXY = new Transform();
            this._pWall.GetElevationTransforms(toXY, fromXY, 0);

            LineSeg ret_temp = missingSeg.Transform(toXY);

            for (int i = 0; i < newSegs.Count; i++)
            {
                LineSeg segNew = newSegs[i];

                segNew = segNew.Transform(toXY);

                PointD a1 = ret_temp.P0;
                PointD a2 = ret_temp.P1;

                PointD b1 = segNew.P0;
                PointD b2 = segNew.P1;

                double dist1 = a1.Distance2D(b1);
                double dist2 = a1.Distance2D(b2);

                double dist3 = a2.Distance2D(b1);
                double dist4 = a2.Distance2D(b2);

                // eq1 reverses the piece when needed so that its P0 pairs with the cut from a1 and
                // its P1 with the cut from a2.
                bool eq1 = false;

                if ((dist4 > dist2) || (dist1 > dist3))
                    eq1 = true;

                // c and d sit 100 above a1 and a2 in elevation Y; lines through them, extended by
                // DimDefs.MaxCeilingHeight, act as the cutters.
                PointD c = new PointD(a1.X, a1.Y + 100, a1.Z);
                PointD d = new PointD(a2.X, a2.Y + 100, a2.Z);
                LineSeg ret = LineSeg.CreateExtended(a1, c, DimDefs.MaxCeilingHeight, LineSeg.ExtendDirection.End1);
                LineSeg ret2 = LineSeg.CreateExtended(a2, d, DimDefs.MaxCeilingHeight, LineSeg.ExtendDirection.End1);

                bool retbool1, retbool2;

                retbool1 = (ret).IntersectsXY(segNew, out uint j, out bool k, out PointD resultPD);
                retbool2 = (ret2).IntersectsXY(segNew, out j, out k, out PointD resultPD2);


                // Both cutters hit: the piece becomes two, one from each end to its cut point.
                // Only one hit leaves a single piece from the matching end.
                if (retbool1 && retbool2)
                {
                    newSegs.RemoveAt(i);
                    if (eq1)
                    {
                        segNew = segNew.Reverse();
                    }
                    // Check the sense of the missing section
                    LineSeg extended = new LineSeg(segNew.P0, resultPD);
                    extended = extended.Transform(fromXY);
                    newSegs.Add(extended);

                    extended = new LineSeg(segNew.P1, resultPD2);
                    extended = extended.Transform(fromXY);
                    newSegs.Add(extended);
                    return true;
                }
                if (retbool1)
                {
                    newSegs.RemoveAt(i);
                    if (eq1)
                    {
                        segNew = segNew.Reverse();
                    }
                    LineSeg backUP = new LineSeg(segNew.P0, resultPD);
                    backUP = backUP.Transform(fromXY);
                    newSegs.Add(backUP);
                    return true;
                }
                if (retbool2)
                {
                    newSegs.RemoveAt(i);
                    if (eq1)
                    {
                        segNew = segNew.Reverse();
                    }
                    LineSeg backUP = new LineSeg(segNew.P1, resultPD2);
                    backUP = backUP.Transform(fromXY);
                    newSegs.Add(backUP);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any wall (GetWalls(true)) or roof wall on the level is framed or metal stud.
        /// </summary>
        static bool FramedWallsExist(Level pLevel)
        {
            foreach (Wall wall in pLevel.GetWalls(true))
            {
                if (wall.WallConstruction == WallConstructionID.WC_FRAMED || wall.WallConstruction == WallConstructionID.WC_METAL_STUD)
                    return true;
            }
            foreach (RoofWall roofWall in pLevel.GetRoofWalls())
            {
                if (roofWall.WallConstruction == WallConstructionID.WC_FRAMED || roofWall.WallConstruction == WallConstructionID.WC_METAL_STUD)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Collects the level's framed and metal-stud walls, except demo and shear walls, and its
        /// framed roof walls into _walls, then assigns a frame-end type to each wall end from the
        /// walls meeting at each vertex.
        /// </summary>
        void AddWalls(Level pLevel, bool generateItems)
        {
            LevelVerts pVertexContainer = new LevelVerts();
            //Add walls
            foreach (Wall pWall in pLevel.GetWalls(true))
            {
                if (pWall.IsA(TypeID.DEMOWALL) || pWall.IsA(TypeID.SHEARWALL))
                {
                    continue;
                }
                if (!(pWall.WallConstruction == WallConstructionID.WC_FRAMED || pWall.WallConstruction == WallConstructionID.WC_METAL_STUD))
                {
                    continue;
                }
                LevelVertex v1 = pWall.GetVertex(0);
                LevelVertex v2 = pWall.GetVertex(1);
                // A qualifying wall lacking either vertex ends the method at once: frame ends are
                // not assigned and the level's surfaces are not updated.
                if (v1 == null || v2 == null)
                {
                    return;
                }
                // Both ends are reset to INVALID_END so that the two-wall case below only sets
                // ends not yet assigned in this run.
                pWall.SetFrameEnd(0, END_TYPE.INVALID_END);
                pWall.SetFrameEnd(1, END_TYPE.INVALID_END);

                if (!pVertexContainer.Contains(v1))
                {
                    pVertexContainer.Add(v1);
                }
                if (!pVertexContainer.Contains(v2))
                {
                    pVertexContainer.Add(v2);
                }
                _walls.Add(pWall);
            }
            foreach (RoofWall roofWall in pLevel.GetRoofWalls())
            {
                if (roofWall.WallConstruction == WallConstructionID.WC_FRAMED || roofWall.WallConstruction == WallConstructionID.WC_METAL_STUD)
                {
                    _walls.Add(roofWall);
                }
            }

            //Set Frame ends
            int containerSize = pVertexContainer.Count;
            for (int i1 = 0; i1 < containerSize; i1++)
            {
                LevelVertex vertexList = pVertexContainer[i1];
                Walls pVerts = new Walls(vertexList.GetWalls());

                //keep only wood or metal framed walls at the vertex
                for (int i = 0; i < pVerts.Count; i++)
                {
                    Wall pWall = pVerts[i];

                    int index0or1 = pWall.GetVertex(0) == vertexList ? 0 : 1;
                    // Walls that are missing, missing at this vertex, or not framed are dropped
                    // from the vertex's list, so they never affect end types there.
                    bool anyClipWall = pWall.IsMissing() || pWall.IsMissingAtEnd(index0or1) ||
                                       !(pWall.WallConstruction == WallConstructionID.WC_FRAMED ||
                                         pWall.WallConstruction == WallConstructionID.WC_METAL_STUD);
                    if (anyClipWall)
                    {
                        pVerts.RemoveAt(i);
                        i--;
                    }
                }

                int countWalls = pVerts.Count;
                // Two walls: colinear ones both get EDGE_TO_COLINEAR_WALLS; otherwise the first
                // gets END and the second SIDE at a right angle or END at any other angle.
                // Example: an L corner at 90 degrees gives END and SIDE.
                if (countWalls == 2)
                {
                    Wall pWall = pVerts[0];
                    Wall pWall2 = pVerts[1];
                    PointD pVec = pWall.GetVector();
                    PointD pWall2Vec = pWall2.GetVector();
                    int in0or1 = pWall.GetVertex(0) == vertexList ? 0 : 1;
                    int second0or1 = pWall2.GetVertex(0) == vertexList ? 0 : 1;
                    if (pVec.IsEqualOrOpposite(pWall2Vec))
                    {
                        if (pWall.GetFrameEnd(in0or1) == END_TYPE.INVALID_END)
                            pWall.SetFrameEnd(in0or1, END_TYPE.EDGE_TO_COLINEAR_WALLS);
                        if (pWall2.GetFrameEnd(second0or1) == END_TYPE.INVALID_END)
                            pWall2.SetFrameEnd(second0or1, END_TYPE.EDGE_TO_COLINEAR_WALLS);
                    }
                    else
                    {
                        if (pWall.GetFrameEnd(in0or1) == END_TYPE.INVALID_END)
                            pWall.SetFrameEnd(in0or1, END_TYPE.END);
                        if (pWall2.GetFrameEnd(second0or1) == END_TYPE.INVALID_END)
                        {
                            if (pVec.IsRightAngleTo(pWall2Vec))
                                pWall2.SetFrameEnd(second0or1, END_TYPE.SIDE);
                            else
                                pWall2.SetFrameEnd(second0or1, END_TYPE.END);
                        }
                    }
                }
                else
                {
                    // Any other count: the first colinear pair found is tracked, those walls get
                    // END and all others INTERSECT; with no colinear pair every wall gets END.
                    // Example: a T junction gives END, END and INTERSECT, and a lone wall gets
                    // END.
                    SktIDs pTracker = new SktIDs();
                    for (int i2 = 0; i2 < countWalls; i2++)
                    {
                        Wall pWall = pVerts[i2];
                        if (!(pTracker.Contains(pWall.ID)))
                        {
                            for (int i3 = 0; i3 < countWalls; i3++)
                            {
                                Wall pWall2 = pVerts[i3];
                                if (pWall.ID != pWall2.ID)
                                {
                                    PointD pVec = pWall.GetVector();
                                    PointD pWall2Vec = pWall2.GetVector();
                                    if (pVec.IsEqualOrOpposite(pWall2Vec))
                                    {
                                        pTracker.Add(pWall.ID);
                                        pTracker.Add(pWall2.ID);
                                        break;
                                    }
                                }
                            }
                            if (pTracker.Count >= 2)
                                break;
                        }
                    }

                    bool foundStraightAwall = pTracker.Count == 0 ? true : false;

                    for (int i2 = 0; i2 < countWalls; i2++)
                    {
                        Wall pWall = pVerts[i2];
                        int index0To1 = pWall.GetVertex(0) == vertexList ? 0 : 1;
                        if (foundStraightAwall || pTracker.Contains(pWall.ID))
                        {
                            pWall.SetFrameEnd(index0To1, END_TYPE.END);
                        }
                        else
                        {
                            pWall.SetFrameEnd(index0To1, END_TYPE.INTERSECT);
                        }
                    }
                }
            }

            // this ensures the wall poly will be re-created for all walls
            if (_walls.Count != 0)
                _pLevel.UpdateSurfaces(true, false, true, generateItems, false);
        }
        #region Mark Items

        // Marks a studs that is supposed to overlap an opening, so that
        // King stud framing is not created for it.
        int MarkCripple(LineSeg line)
        {
            // Positions are kept as plain lines, not framing items, and serve FrameWindow and
            // AddUpperCripples for the same wall until the next wall clears them.
            _markedCripples.Add(line);

            return _markedCripples.Count - 1;
        }

        #endregion Mark Items

        #region Sketch Life

        /// <summary>
        /// The accessors return the live lists, which the next Execute clears and refills.
        /// </summary>
        public FramingItems GetStuds()
        {
            return _studs;
        }
        public FramingItems GetKingStuds()
        {
            return _kingStuds;
        }
        public FramingItems GetTrimmers()
        {
            return _trimmers;
        }
        public FramingItems GetCripples()
        {
            return _cripples;
        }
        public FramingItems GetHeaders()
        {
            return _headers;
        }
        //Top plates
        public FramingItems GetTopPlates()
        {
            return _topPlates;
        }
        //Sole plates, base plates, base plate
        public FramingItems GetBottomPlates()
        {
            return _bottomPlates;
        }
        public FramingItems GetSillPlates()
        {
            return _sillPlates;
        }

        #endregion Sketch Life

        #region Constant Life
        /// <summary>
        /// Minimum member lengths in the same units as the wall geometry; the matching Add* method
        /// refuses shorter pieces.
        /// </summary>
        public const double MIN_TRIMMER_LENGTH = 254;
        public const double MIN_CRIPPLE_LENGTH = 254;
        public const double MIN_TOPPLATE_LENGTH = 508;
        public const double MIN_BOTTOMPLATE_LENGTH = 508;
        public const double MIN_SILLPLATE_LENGTH = 254;
        public const double STUD_ERR_EPS = 8;

        #endregion Constant Life
        #region Class level Variables

        /// <summary>
        /// Framed walls and roof walls of the cloned level, filled by AddWalls and cleared at the
        /// end of Execute.
        /// </summary>
        public WallBases _walls;
        /// <summary>
        /// Reference lines of the level above, read by OverlapsBeam.
        /// </summary>
        public RefLines _lines;
        /// <summary>
        /// The wall being framed; almost every helper reads it, and RemoveOverlapingStuds reassigns
        /// it while comparing sticks.
        /// </summary>
        public WallBase _pWall;
        public List<END_TYPE> _ends;
        /// <summary>
        /// Framing polygon of the current straight wall, started at a lowest edge by
        /// CreateWallPoly.
        /// </summary>
        public Polygon _wallPoly;
        /// <summary>
        /// Framing bounds of the current wall: Lo.Z is the framing bottom and Hi.Z sits below the
        /// top plates.
        /// </summary>
        public BoundingCube _wallBC;
        public bool _isRoofWall;
        /// <summary>
        /// Set by CheckMissingUpperSection together with _pWopUpperSection, whose BaseHeight then
        /// caps trimmers and king studs.
        /// </summary>
        public bool _hasMissingUpperSection;
        public WallOpening _pWopUpperSection;

        public LineSegs _markedCripples = new LineSegs();

        public FramingItems _headers = new FramingItems();
        public FramingItems _studs = new FramingItems();
        public FramingItems _trimmers = new FramingItems();
        public FramingItems _cripples = new FramingItems();
        public FramingItems _kingStuds = new FramingItems();
        public FramingItems _sillPlates = new FramingItems();
        public FramingItems _topPlates = new FramingItems();
        public FramingItems _bottomPlates = new FramingItems();

        //These are class level because we need to get the catalog numbers back later to figure out labor

        SKDDItem _studItem;
        /// <summary>
        /// Catalog items loaded per wall in Execute; only the fields set by that wall's branch are
        /// refreshed.
        /// </summary>
        SKDDItem _headerItem;
        SKDDItem _lumberItem;
        SKDDItem _floorTrackItem;
        /// <summary>
        /// Labor total per item code, summed across walls and turned into labor take-off items.
        /// </summary>
        public Dictionary<string, double> _labor;
        public Dictionary<string, string> _laborDesc;
        /// <summary>
        /// Sheathing area per sheathing name for each wall ID, summed across walls by
        /// ProduceSheathing.
        /// </summary>
        public Dictionary<SktID, Dictionary<string, double>> _sheathing;

        /// <summary>
        /// Padding around the level's bounds for the quad trees, and the minimum-area argument
        /// passed to SketchQuadTree.
        /// </summary>
        private const double BOUNDING_RECT_PADDING = 1524;
        private const double MIN_QUAD_AREA = 38100;

        #endregion Class level Variables
    }
}
