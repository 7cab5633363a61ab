/*
 * Gives a room its expression-evaluator variables, dimension export and volume figures, and reads
 * and writes properties shared by its walls and interior wall surfaces. Variable macros are built
 * per room and for the room plus its subgroups, and breakdowns resolve a variable name back to the
 * room and wall-surface variables behind it. Dimension export lists the room and each subroom with
 * ceiling height, filtered variables and openings as missing walls. Volume is the ceiling faces
 * closed off by a floor and vertical side faces, plus a tray ceiling when the ceiling is flat.
 * Many members walk the `_walls` ID list, and the wall-ID cursor methods share the `_currID`
 * position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    public partial class Room : Group, ICanHostShape, IHasPolygon, IHasGroup, IDumpableObject
    {
        #region Overrides of SktObject

        /// <summary>
        /// Registers macros in three layers. Each room's wall-area, paint-finish and paint-colour
        /// macros sum that room's interior wall surfaces. Each room's WC joins its W and C.
        /// Unprefixed totals then sum the matching per-room variables over this room and all its
        /// subgroups.
        /// </summary>
        public override void GetVariableRules(ExpressionEvaluator evaluator)
        {
            Groups allRooms = new Groups();
            // Subgroups are gathered before this room is appended, so the room itself is the last
            // entry in every macro built below.
            GetSubGroups(allRooms); allRooms.Add(this);
            bool metric = GetIsMetric();
            //wall area
            foreach (Room room in allRooms)
            {
                List<string> wallInteriorLongVarNames = new List<string>();
                List<string> wallPaintColoLongVarNames = new List<string>();
                List<string> wallPaintFinshLongVarNames = new List<string>();
                foreach (WallSurface wall in room.GetAllInteriorWallSurfaces())
                {
                    // Wall area is SF in imperial sketches and M2 in metric ones, so a room's W
                    // macro always points at the unit its surfaces actually report.
                    wallInteriorLongVarNames.Add(wall.FormatLongVarName(metric ? "M2" : "SF"));
                    wallPaintColoLongVarNames.Add(wall.FormatLongVarName("PC"));
                    wallPaintFinshLongVarNames.Add(wall.FormatLongVarName("PF"));
                }
                // WT is reused for the three per-room macros; each CreateMacro call returns a new
                // macro to fill, so reassigning loses nothing.
                Macro WT = evaluator.CreateMacro(room.FormatLongVarName("W"));
                WT.AddVariables(wallInteriorLongVarNames);

                WT = evaluator.CreateMacro(room.FormatLongVarName("PF"));
                WT.AddVariables(wallPaintFinshLongVarNames);

                WT = evaluator.CreateMacro(room.FormatLongVarName("PC"));
                WT.AddVariables(wallPaintColoLongVarNames);
            }
            // All Rooms
            foreach (Room room in allRooms)
            {
                // Per-room WC depends on that room's W macro built in the loop above, so this loop
                // must stay after it.
                Macro WCM = evaluator.CreateMacro(room.FormatLongVarName("WC"));
                WCM.AddVariable(room.FormatLongVarName("W"));
                WCM.AddVariable(room.FormatLongVarName("C"));
            }
            Macro mac = evaluator.CreateMacro("WC");
            foreach (Room room in allRooms)
            {
                mac.AddVariable(room.FormatLongVarName("WC"));
            }
            mac = evaluator.CreateMacro("W");
            foreach (Room room in allRooms)
            {
                mac.AddVariable(room.FormatLongVarName("W"));
            }
            mac = evaluator.CreateMacro("C");
            foreach (Room room in allRooms)
            {
                mac.AddVariable(room.FormatLongVarName("C"));
            }

            // this room
            mac = evaluator.CreateMacro("WC");
            // This WC is built from the unprefixed W and C totals rather than from per-room names.
            mac.AddVariable("W");
            mac.AddVariable("C");
            mac = evaluator.CreateMacro("PF");
            foreach (Room room in allRooms)
            {
                mac.AddVariable(room.FormatLongVarName("PF"));
            }
            mac = evaluator.CreateMacro("PC");
            foreach (Room room in allRooms)
            {
                mac.AddVariable(room.FormatLongVarName("PC"));
            }

            // F, SY, V and the two floor totals have no per-room macro here; they reference
            // per-room variables supplied by each room itself.
            mac = evaluator.CreateMacro("F");
            foreach (Room room in allRooms)
            {
                mac.AddVariable(room.FormatLongVarName("F"));
            }
            mac = evaluator.CreateMacro("SY");
            foreach (Room room in allRooms)
            {
                mac.AddVariable(room.FormatLongVarName("SY"));
            }
            mac = evaluator.CreateMacro("V");
            foreach (Room room in allRooms)
            {
                mac.AddVariable(room.FormatLongVarName("V"));
            }
            mac = evaluator.CreateMacro("FLR_RPL");
            foreach (Room room in allRooms)
            {
                mac.AddVariable(room.FormatLongVarName("FLR_RPL"));
            }
            mac = evaluator.CreateMacro("FLR_RMV");
            foreach (Room room in allRooms)
            {
                mac.AddVariable(room.FormatLongVarName("FLR_RMV"));
            }
        }
        /// <summary>
        /// Expands one variable name into the concrete variable references behind it, appending to
        /// `vars`. Unknown names add nothing. An accumulated name (RC_ACCUM_VARS) expands over this
        /// room and every subgroup; otherwise only this room is used.
        /// </summary>
        public override void GetVariableBreakdown(string variable, List<VariableRef> vars)
        {
            // UnformatVarName rewrites `variable` in place, so every later comparison sees the
            // unprefixed short name.
            var res = UnformatVarName(ref variable);
            if (res.Code == ResultCodes.RC_UNKNOWN_VAR) return;
            Groups allRooms = new Groups { this };
            if (res.Code == ResultCodes.RC_ACCUM_VARS)
            {
                Groups subGrps = new Groups();
                GetSubGroups(subGrps);
                allRooms.AddRange(subGrps);
            }
            bool metric = GetIsMetric();
            foreach (Room room in allRooms)
            {
                // Any name other than W, WC, F+WC, PC and PF maps directly to the room's own long
                // variable. For example, V yields one reference per room.
                if (variable != "W" && variable != "WC" && variable != "F+WC" && variable != "PC" && variable != "PF")
                {
                    vars.Add(room.CreateVariableRef(room.FormatLongVarName(variable)));
                    continue;
                }

                // Composite names add room-level parts first. For F+WC with two interior walls,
                // one room yields C, F, then two wall-area refs: four references.
                if (variable == "WC" || variable == "F+WC")
                {
                    vars.Add(room.CreateVariableRef(room.FormatLongVarName("C")));
                    if (variable == "F+WC")
                        vars.Add(room.CreateVariableRef(room.FormatLongVarName("F")));
                }

                string varSize = metric ? "M2" : "SF";
                // W-based names use the wall area unit (SF or M2) on each surface. PC and PF pass
                // through unchanged, so each surface contributes its own paint variable.
                string surfaceVarName = variable == "W" || variable == "WC" || variable == "F+WC" ? varSize : variable;
                foreach (WallSurface surface in room.GetAllInteriorWallSurfaces())
                {
                    vars.Add(surface.CreateVariableRef(surface.FormatLongVarName(surfaceVarName)));
                }
            }
        }
        #region Allow Legacy Overloads for IsValidGroupType
        /// <summary>
        /// Rejects sectors, chutes and trays as group types a room can accept; every other type
        /// defers to the base rule.
        /// </summary>
        public override bool IsValidGrpType(int type)
        {
            var eType = (SktGroupingType)type;
            switch (eType)
            {
                case SktGroupingType.Sector:
                case SktGroupingType.Chute:
                case SktGroupingType.Tray:
                    return false;
            }
            return base.IsValidGrpType(type);
        }
        #endregion
        /// <summary>
        /// Adds each variable of `vars` into the matching entry of `accumVars`. Names not already
        /// present in `accumVars` are ignored rather than inserted. SH and HH are skipped whatever
        /// their case. Example: accumVars F=100 and vars F=20, V=300 gives F=120, and V is not
        /// added.
        /// </summary>
        public override void AccumulateVars(SketchVars vars, SketchVars accumVars)
        {
            int count = vars.Count;
            for (int i = 0; i < count; i++)
            {
                // The two height-like names are excluded because summing them across rooms would
                // not give a meaningful total.
                if (string.Compare("SH", vars.GetVar(i), StringComparison.CurrentCultureIgnoreCase) == 0) continue;
                if (string.Compare("HH", vars.GetVar(i), StringComparison.CurrentCultureIgnoreCase) == 0) continue;
                var ix = accumVars.FindIndexOfVar(vars.GetVar(i));
                if (ix >= 0)
                {
                    double vTotal = accumVars.GetValue(ix) + vars.GetValue(i);
                    accumVars[accumVars.GetVar(ix)] = vTotal;
                }
            }
        }
        /// <summary>
        /// Fills `dimObjs` with every dimensioned object that belongs to this room. The list holds
        /// base-class items, then sectors, shapes on the floor, interior wall surfaces with their
        /// shapes, and wall openings on this room's side. Each item is followed by all its
        /// Dimensioned descendants.
        /// </summary>
        public override void GetAllDimensioned(Dimensioneds dimObjs)
        {
            Dimensioneds dims = new Dimensioneds();
            // Base results go straight into the output and are not expanded recursively like the
            // items collected in `dims`.
            base.GetAllDimensioned(dimObjs);
            dims.AddRange(GetSectors());
            foreach (Shape shape in ShapeIterator.GetShapesOnSurface(this))
            {
                dims.Add(shape);
            }

            foreach (WallSurface wallSurface in GetAllInteriorWallSurfaces())
            {
                dims.Add(wallSurface);
                foreach (Shape shape in ShapeIterator.GetShapesOnSurface(wallSurface)) 
                    dims.Add(shape);
            }
            
            foreach (Wall wall in GetWalls())
            {
                // A wall is shared by two rooms, so an opening is kept only when its group side
                // matches the side this room occupies on that wall.
                int side = wall.GetSide(ID);
                var openings = wall.GetAllOverlappingWallOpenings();
                foreach (WallOpening wo in openings)
                {
                    int openingSide = wo.GetGroupSide(false);
                    if (openingSide != side) continue;
                    dims.Add(wo);
                }
            }
            foreach (Dimensioned dim in dims)
            {
                dimObjs.Add(dim);
                dimObjs.AddRange(dim.AllRecursive<Dimensioned>());
            }
        }
        #region Send To Rend2D
        /// <summary>
        /// Builds the Rend2D dimensions block. It holds the room's variables, then a parent entry
        /// with ID 0, then one entry per subroom keyed by its AbbrevNum. Every entry gets a
        /// printable ceiling height, its own variable subset and its missing walls.
        /// </summary>
        public override void GetDimensions(GroupingElement element) 
        {
            DimensionsElement dimEle = new DimensionsElement();
            LoadCeilingHeight(dimEle);
            SketchVars vars; GetVariables(out vars, true);
            dimEle.Variables = vars;
            // Sub rooms to element
            Groups subRooms = new Groups();
            GetSubGroups(subRooms);

            // Parent Room Specific Variables
            SketchVars allVars = new SketchVars();
            // A single variable collection for the whole room tree is gathered once, and each
            // entry then filters its own variables out of it with GetGroupSpecificVars.
            GetAllVariables(allVars, true, null, false, false);

            GroupingElement parentRoomEle = new GroupingElement
            {
                IsRoom = true,
                Code = Code,
                Description = Name,
                GroupType = (int)GroupType,
                Dimensions = new DimensionsElement()
            };
            LoadCeilingHeight(parentRoomEle.Dimensions);
            parentRoomEle.ID = 0;
            parentRoomEle.Dimensions.Variables = GetGroupSpecificVars(allVars);
            // Passing the subroom list stops openings between the parent and its subrooms from
            // being reported as missing walls of the parent.
            LoadMissingWalls(parentRoomEle.Dimensions, subRooms);
            dimEle.Subrooms.Add(parentRoomEle);

            for (int i = 0, c = subRooms.Count; i < c; i++)
            {
                Room subRoom = (Room)subRooms[i];
                GroupingElement subRoomEle = new GroupingElement
                {
                    IsRoom = true,
                    Code = subRoom.Code,
                    Description = subRoom.Name,
                    GroupType = (int)subRoom.GroupType,
                    Dimensions = new DimensionsElement()
                };
                subRoom.LoadCeilingHeight(subRoomEle.Dimensions);
                subRoomEle.ID = subRoom.AbbrevNum;
                // Subrooms pass null, so their openings into any neighbour, including the parent,
                // are all listed.
                subRoom.LoadMissingWalls(subRoomEle.Dimensions, null);
                subRoomEle.Dimensions.Variables = subRoom.GetGroupSpecificVars(allVars);
                dimEle.Subrooms.Add(subRoomEle);
            }

            element.Dimensions = dimEle;
        }
        #endregion
        /// <summary>
        /// Resolves only dotted names, for example a name qualified by an object, by asking each
        /// dimensioned object of the room in turn. The first object that returns true supplies the
        /// value. Undotted or unresolved names give 0 and false. The dimensioned list is rebuilt on
        /// every call.
        /// </summary>
        protected bool CheckDimensionedVariable(string name, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
        {
            if (name.IndexOf('.') >= 0)
            {
                Dimensioneds dims = new Dimensioneds();
                GetAllDimensioned(dims);
                foreach (Dimensioned dim in dims)
                {
                    if (dim.GetVariable(name, out value, item, includeNonLineItemVariables)) return true;
                }
            }
            value = 0;
            return false;
        }
        /// <summary>
        /// Must run after FloorLevelOffset has changed. It sets each wall's base on this room's
        /// side to the new offset, and shifts the wall's objects by the change. Example: old offset
        /// 0, new 12 moves objects by 12.
        /// </summary>
        protected void UpdateWallBases(double oldFloorLevelOffset)
        {
            double offset = FloorLevelOffset;
            double deltaOffsetDistance = FloorLevelOffset - oldFloorLevelOffset;
            foreach (Wall wall in GetWalls())
            {
                int wallSide = wall.GetSide(ID);
                wall.SetSurfaceBase((int)wallSide, offset);
                wall.UpdateObjectsWB(deltaOffsetDistance);
            }
        }
        /// <summary>
        /// Re-bases reference points after a floor offset change by keeping their distance from the
        /// floor. Example: old offset 10, point Z 40 and new offset 20 give distance 30 and a new Z
        /// of 50.
        /// </summary>
        protected void UpdateRefPtsHeight(double oldFloorLevelOffset)
        {
            foreach (RefPoint refPt in this.ChildrenOfType<RefPoint>())
            {
                PointD pos = refPt.Position;
                double floorOffset = FloorLevelOffset;
                double distFromFloor = Math.Abs(oldFloorLevelOffset - pos.Z);
                pos = pos.SetZ(distFromFloor + floorOffset);
                refPt.Position = pos;
            }
        }
        /// <summary>
        /// Only a non-standard ceiling prints a measured height, rounded to a sixteenth and written
        /// in meters or inches to match the sketch units. If formatting yields an empty string, the
        /// ceiling type's UI name is used instead, as it is for every other ceiling type.
        /// </summary>
        protected void LoadCeilingHeight(DimensionsElement dimEle)
        {
            if (CeilingType == CeilingTypeID.NON_STANDARD_CEILING)
            {
                bool metric = GetIsMetric();
                string height =
                    new SktUnitConvert(metric)
                    {
                        Rounding = SktInchRoundingEnum.Sixteenth
                    }.MakeString(CeilingHeight,
                        metric ? SktConvertFormat.Meters : SktConvertFormat.Inches);

                dimEle.PrintableCeilingHeight = height.Length > 0 ? height : GetCeilingTypeUIName(CeilingType);
            }
            else { dimEle.PrintableCeilingHeight = GetCeilingTypeUIName(CeilingType); }
        }
        /// <summary>
        /// Reports each wall opening of this room as a missing-wall entry with its size and the
        /// room or level it opens into. When `pSubRooms` is given, walls shared with one of those
        /// subrooms are skipped entirely.
        /// </summary>
        protected void LoadMissingWalls(DimensionsElement dimEle, Groups pSubRooms)
        {
            SktIDs wallIDs = new SktIDs();
            Level level = GetLevel();
            foreach (Wall wall in GetWalls())
            {
                SktID otherRoomID = wall.Room0;
                // When this room is the wall's Room0 it sits on alias 0, so the neighbour is alias
                // 1. Otherwise the neighbour is Room0 and this room reads its side through alias
                // 1.
                int thisRoomSideAlias = 1;  //which alias the wall must use to get its thickness for Rend2D
                int otherRoomIDAlias = 0;
                if (otherRoomID == ID) //the other alias was specified
                {
                    otherRoomIDAlias = 1;
                    thisRoomSideAlias = 0;
                }
                Room otherRoom = wall.GetRoom(otherRoomIDAlias);
                // No room on the other side means an exterior wall, and the level's code is then
                // recorded as what the opening leads into.
                bool exterior = otherRoom == null;
                string otherRoomCode = exterior ? level.Code : otherRoom.Code;
                if (pSubRooms != null && otherRoom != null)
                {
                    bool otherIsSubroom = false;
                    for (int i = 0, c = pSubRooms.Count; i < c; i++)
                        if (pSubRooms[i].ID == otherRoom.ID)
                        {
                            otherIsSubroom = true;
                            break;
                        }
                    if (otherIsSubroom) continue;
                }
                // The opening IDs arrive through `wallIDs` in the order the wall sorts them, and
                // each ID is looked up in the returned info list. Unknown IDs and openings that do
                // not compute dimension variables are skipped.
                WallOpeningInfos oInfos = wall.GetSortedOpeningList(wallIDs);

                for (int i = 0, c = wallIDs.Count; i < c; i++)
                {
                    WallOpening opening = oInfos.GetOpening(wallIDs[i]);
                    if (opening == null) continue;
                    if (!opening.GetCalcDimVars()) continue;
                    MissingWallElement missingWallEle = new MissingWallElement
                    {
                        Length = opening.GetSurfaceWidth(wall, thisRoomSideAlias)
                    };
                    // An opening that runs to the top of the wall gets its height as the room's
                    // ceiling height less its base. Example: ceiling 96 and base 80 give 16.
                    if(opening.GoesToTopOfWall)
                        missingWallEle.Height = (CeilingHeight - opening.BaseHeight);
                    else
                        missingWallEle.Height = opening.Height;

                    missingWallEle.OpensToCeil = opening.GoesToTopOfWall;
                    missingWallEle.OpensToFloor = opening.GetGoesToBottomOfWall(wall, true);
                    missingWallEle.OpensInto = otherRoomCode;
                    missingWallEle.OpensIntoExterior = exterior;
                    missingWallEle.UIName = WallOpening.GeneratbrimeRelOpeningString(missingWallEle);
                    missingWallEle.Type = (int)opening.OpeningType;
                    dimEle.AddMissingWall(missingWallEle);
                }
            }
        }
        #endregion
        #region  Labels
        /// <summary>
        /// Total volume is the tray-ceiling volume, which is nonzero only for flat ceilings, plus
        /// the solid enclosed under the ceiling faces.
        /// </summary>
        public double CalculateRoomVolume() // in TUs
        {
            double roomVol = 0;
            Polygons ceilingPolys = GetCeilingPolysForVolume(out double trayVol);
            roomVol += trayVol;
            roomVol += CalculateVolume(ceilingPolys, null, false);
            return roomVol;
        }
        /// <summary>
        /// Marks the code of every opening overlapping any wall of this room as dirty, so dependent
        /// values get recomputed.
        /// </summary>
        void UpdateConnectedWallSurfaces()
        {
            IEnumerable<Wall> walls = GetWalls();
            foreach (Wall wall in walls)
            {
                IEnumerable<WallOpening> wallOpenings = wall.GetAllOverlappingWallOpenings();
                foreach (WallOpening wo in wallOpenings)
                {
                    wo.MarkDirtyCode();
                }
            }
        }
        // this is in TUs
        protected double CalculateVolume(Polygons ceilingPolys, PlaneEq? midPlane, bool roomIsAboveMidPlane)
        {
            // Sums, for each ceiling face, the volume of a closed solid. The solid is the face, a
            // floor copy of it at the level elevation plus FloorLevelOffset, and one vertical quad
            // per edge joining them. When `midPlane` is set and the room lies above it, the floor
            // and the quads' lower edges follow that plane instead.
            Level level = GetLevel();
            double roomElev = level.FloorElev;
            double roomVol = 0;
            foreach (Polygon ceilingPoly in ceilingPolys)
            {
                // Ceiling faces are turned so their normal has no upward Z component, keeping face
                // orientation consistent for Volume.
                ReverseCeilingPolyIfNotPointedPointedTowardCenterOfPolyhedron(ceilingPoly);
                // Degenerate faces with fewer than 3 points, or whose XY area is below the 16129.0
                // threshold, are left out of the total.
                if (ceilingPoly.Count < 3 || ceilingPoly.AreaXY() < 16129.0)
                    continue;

                Polygons allPolys = new Polygons();
                double bottomZ = roomElev + FloorLevelOffset;
                Polygon bottomPoly = GetBottomPolyForVolume(ceilingPoly, bottomZ);
                // The non-short-circuit `&` gives the same result as `&&` here, because both
                // operands are plain booleans.
                if (midPlane.HasValue & roomIsAboveMidPlane)
                {
                    PlaneEq plane = midPlane.GetValueOrDefault();
                    bottomPoly.ProjectZToPlane(plane);
                }

                ReverseFloorPolyIfNotPointedPointedTowardCenterOfPolyhedron(bottomPoly);

                var wallPolys = GetWallPolysForVolume(ceilingPoly, bottomZ, midPlane, roomIsAboveMidPlane);
                foreach (Polygon wallPoly in wallPolys)
                {
                    // Each side quad is oriented against the floor polygon: a point nudged 0.01
                    // along its normal must land inside the floor, or the quad is reversed.
                    ReverseWallPolyIfNotPointedTowardCenterOfPolyhedron(wallPoly, bottomPoly);
                }

                allPolys.Add(ceilingPoly);
                allPolys.AddRange(wallPolys);
                allPolys.Add(bottomPoly);

                BoundingCube cube = ceilingPoly.GetBoundingCube();
                if (bottomPoly.Count < 1) continue;
                double bottomz = bottomPoly.P0.Z;
                // A face whose highest point is below the floor would enclose no volume above it,
                // so it is skipped.
                if (cube.Hi.Z < bottomz) continue;
                double vol = Volume(allPolys);
                roomVol += vol;
            }
            return roomVol;
        }
        /// <summary>
        /// The floor face is a copy of the ceiling face with every vertex dropped to `bottomZ`, so
        /// it has the same point count and XY outline.
        /// </summary>
        static Polygon GetBottomPolyForVolume(Polygon ceilingPoly, double bottomZ)
        {
            Polygon posPoly = new Polygon(ceilingPoly);
            posPoly.SetZs(bottomZ);
            return posPoly;
        }
        /// <summary>
        /// Builds one quad per ceiling edge: `curr`, `next`, `next` lowered, then `curr` lowered. A
        /// four-sided ceiling gives four quads. Lowered Zs come from `midPlane` only when it is set
        /// and `projectZsToPlane` is true, otherwise from `bottomZ`.
        /// </summary>
        static Polygons GetWallPolysForVolume(Polygon ceilingPoly, double bottomZ, PlaneEq? midPlane, bool projectZsToPlane)
        {
            Polygons polys = new Polygons();
            projectZsToPlane = (midPlane.HasValue & projectZsToPlane);
            for (int j = 0; j < ceilingPoly.Count; j++)
            {
                ceilingPoly.GetSide(j, out PointD curr, out PointD next);
                double currZ = projectZsToPlane ? ((PlaneEq)midPlane).GetZ(next.X, next.Y) : bottomZ;
                PointD p0 = next.SetZ(currZ);
                currZ = projectZsToPlane ? ((PlaneEq)midPlane).GetZ(curr.X, curr.Y) : bottomZ;
                PointD p1 = curr.SetZ(currZ);
                Polygon poly = new Polygon(curr, next, p0, p1);
                polys.Add(poly);
            }
            return polys;
        }
        /// <summary>
        /// Returns the ceiling faces used for volume, oriented clockwise in XY. Flat and
        /// non-standard ceilings lift the room outline by CeilingHeight plus FloorLevelOffset. A
        /// sloped ceiling projects the outline onto its plane. Peaked ceilings add faces for 2
        /// sides and attic ceilings for 3. Any other type returns an empty list, so only the tray
        /// volume counts.
        /// </summary>
        Polygons GetCeilingPolysForVolume(out double trayVolume)
        {
            trayVolume = 0;
            CeilingTypeID ceilingType = CeilingType;
            Polygons polys = new Polygons();
            Polygon roomPoly = GetRoomPolygon(false, false, true, false, null);
            // The outline is placed at the level floor elevation, so that the offsets added below
            // are measured from it.
            roomPoly.SetZs(GetLevel().FloorElev);
            if (ceilingType == CeilingTypeID.FLAT_CEILING || ceilingType == CeilingTypeID.NON_STANDARD_CEILING)
            {
                if (ceilingType == CeilingTypeID.FLAT_CEILING)
                {
                    //Plane ceiling has special tray ceiling expectations, which needs to be added into the room volume
                    //as well. 
                    Polygon basePlane = new Polygon(); Polygon trayPlane = new Polygon(); Polygons wallPlanes = new Polygons();
                    GetTrayCeilingPolys(basePlane, trayPlane, wallPlanes);
                    //make sure the orientation of these guys are in the correct direction so the normals all point in
                    //the correct direction. (out of the polyhedron)
                    if (!trayPlane.IsCWXY()) trayPlane.Reverse();
                    if (!basePlane.IsCCWXY()) basePlane.Reverse();
                    foreach (Polygon wallPoly in wallPlanes) if (!wallPoly.IsCWXY()) wallPoly.Reverse();
                    polys.Add(basePlane);
                    polys.Add(trayPlane);
                    polys.AddRange(wallPlanes);
                    // The tray solid's volume is taken here and the list is cleared, so tray faces
                    // never reach the returned ceiling faces.
                    trayVolume += Volume(polys);
                    polys.Clear();
                }

                Polygon ceilingPoly = new Polygon(roomPoly);
                PointD maxHeightVector = new PointD(0, 0, CeilingHeight + FloorLevelOffset);
                ceilingPoly.Translate(maxHeightVector);
                polys.Add(ceilingPoly);
            }
            else if (ceilingType == CeilingTypeID.SLOPED_CEILING)
            {
                Polygon ceilingPoly = new Polygon(roomPoly);
                PlaneEq planeEq = GetSlopedCeiling().Eq;
                ceilingPoly.ProjectZToPlane(planeEq);
                polys.Add(ceilingPoly);
            }
            else if (ceilingType == CeilingTypeID.PEAKED_CEILING)
            {
                Polygons faces = new Polygons();
                for (int s = 0; s < 2; s++)
                {
                    GetPeakedCeiling().GetFacePolys(s, faces);
                    polys.AddRange(faces);
                }
            }
            else if (ceilingType == CeilingTypeID.ATTIC_CEILING)
            {
                AtticCeiling ceiling = GetAtticCeiling();
                Polygons faces = new Polygons();
                for (uint s = 0; s < 3; s++)
                {
                    ceiling.GetFacePolys(s, faces);
                    polys.AddRange(faces);
                }
            }
            else { return polys; }
            // Every returned face is made clockwise in XY before CalculateVolume applies its own
            // normal checks.
            foreach (Polygon poly in polys) if (!poly.IsCWXY()) poly.Reverse();
            return polys;
        }
        static void ReverseWallPolyIfNotPointedTowardCenterOfPolyhedron(Polygon polyInQuestion, Polygon roomPoly)
        {
            PointD northNormal = polyInQuestion.GetSurfaceNormal();
            PointD pt = polyInQuestion.GetCenterPoint();
            pt = pt.Translate(northNormal, 0.01);
            if (!roomPoly.IsPtInside(pt))
                polyInQuestion.Reverse();
        }
        /// <summary>
        /// Floor faces are reversed when their normal points down, so they end with an upward or
        /// flat normal.
        /// </summary>
        static void ReverseFloorPolyIfNotPointedPointedTowardCenterOfPolyhedron(Polygon poly)
        {
            PointD normal = poly.GetSurfaceNormal();
            if (SktMathExt.LT0(normal.Z))
                poly.Reverse();
        }
        static void ReverseCeilingPolyIfNotPointedPointedTowardCenterOfPolyhedron(Polygon poly)
        {
            PointD normal = poly.GetSurfaceNormal();
            if (SktMathExt.GT0(normal.Z))
                poly.Reverse();
        }
        /// <summary>
        /// Sets the label's icons: the dimension icon only for a top-level room that is dimensioned
        /// in the client, and at most one cube icon if any reference point carries a MIL item. An
        /// empty list is still passed, which leaves no icons.
        /// </summary>
        public void UpdateLabelBitmap()
        {
            Lbl lbl = GetLabel();
            if (lbl == null) return;

            List<string> bitmapIDs = new List<string>();
            if (!IsSubGroup() && IsDimensionedInClient()) bitmapIDs.Add("Rend2D.dim.png");
            foreach (RefPoint refPoint in this.ChildrenOfType<RefPoint>())
            {
                if (refPoint.HasMILItem)
                {
                    bitmapIDs.Add("Rend2D.cube.png");
                    break;
                }
            }
            lbl.SetBitmapIDs(bitmapIDs);
        }
        #endregion
        /// <summary>
        /// Asks each child reference point to check its position against the room's current
        /// geometry.
        /// </summary>
        public void UpdateRefPts()
        {
            foreach (RefPoint refPt in this.ChildrenOfType<RefPoint>())
            {
                refPt.ValidatePosition();
            }
        }
        public void UpdateShapes()
        {
            foreach (Shape shape in ShapeIterator.GetShapesOnSurface(this))
                shape.ValidatePosition();
        }

        /// <summary>
        /// Deletes every child reference point that reports itself invalid, through a copy
        /// primitive. The count written to `unused` is ignored.
        /// </summary>
        public void CleanupAttachedRefPts()
        {
            foreach (RefPoint refPt in this.ChildrenOfType<RefPoint>())
            {
                if (!refPt.IsValid)
                {
                    uint unused = 0;
                    AlgorithmFactory.NewCopyPrim(refPt).Delete(ref unused);
                }
            }
        }
        /// <summary>
        /// Same cleanup as for reference points, applied to shapes lying on the room's floor
        /// surface.
        /// </summary>
        public void CleanupAttachedShapes()
        {
            foreach (Shape shape in ShapeIterator.GetShapesOnSurface(this))
            {
                if (!shape.IsValid)
                {
                    uint unused = 0;
                    AlgorithmFactory.NewCopyPrim(shape).Delete(ref unused);
                }
            }
        }
        #region Here for shirk wrap, need to move, or hook up to Rend2D
        // Wall interface
        public double GetWallThickness(out bool isMultiple)
        {
            // Returns the largest thickness among resolvable walls and sets `isMultiple` once a
            // thickness different from the running maximum appears. Example: 4, 4, 6 returns 6
            // with isMultiple true. A room with no wall IDs returns 0.
            isMultiple = false;
            double maxThickness = double.MinValue;
            bool first = true;
            if (_walls.Count == 0) return 0;
            foreach (SktID wID in _walls)
            {
                Wall wall = GetByID<Wall>(wID);
                if (wall == null) continue;
                double thickness = wall.Thickness;
                if (thickness != maxThickness)
                {
                    if (thickness > maxThickness) maxThickness = thickness;
                    if (!first) isMultiple = true;
                    first = false;
                }
            }
            return maxThickness;
        }
        public void SetWallThickness(double thick)
        {
            SetWallThickness(thick, true);
        }
        /// <summary>
        /// Missing walls are skipped when `doMissingWalls` is false. Missing staircase walls are
        /// skipped in every case. Each changed wall and its overlapping openings are marked dirty
        /// so they redraw.
        /// </summary>
        public void SetWallThickness(double thick, bool doMissingWalls)
        {
            foreach (Wall wall in GetWalls())
            {
                if (wall.IsMissing() && (!doMissingWalls || wall.IsA(TypeID.StaircaseWall))) continue;

                wall.SetThickness(thick, true);
                wall.Dirty = true;
                var openings = wall.GetAllOverlappingWallOpenings();
                foreach (WallOpening wo in openings)
                    wo.Dirty = true;
            }
        }
        /// <summary>
        /// Returns the footing of the first wall, or -1 cast to the enum when any other resolvable
        /// wall differs. Concrete is returned when there are no walls or the first wall ID does not
        /// resolve.
        /// </summary>
        public FootingConstructionID GetFootingConstruction()
        {
            //return first found
            FootingConstructionID footConst = FootingConstructionID.FC_CONCRETE; //in case room doesn't have any walls
            if (_walls.Count > 0)
            {
                Wall wall0 = GetByID<Wall>(_walls[0]);
                if (wall0 == null) return FootingConstructionID.FC_CONCRETE;
                footConst = wall0.FootingConstruction;
            }

            //check if multiple
            for (int i = 1; i < _walls.Count; i++)
            {
                Wall wall = GetByID<Wall>(_walls[i]);
                if (wall == null) continue;
                if (wall.FootingConstruction != footConst)
                    return (FootingConstructionID)(-1);
            }
            return footConst;
        }
        public void SetFootingConstruction(FootingConstructionID constr)
        {
            foreach (Wall wall in GetWalls())
            {
                wall.FootingConstruction = constr;
                wall.Dirty = true;
            }
        }
        /// <summary>
        /// Returns None when the room has no interior surfaces. It returns the shared lining ID
        /// when all surfaces agree, or -1 with `isMultiple` set at the first surface that differs.
        /// </summary>
        LiningConstructionID GetWallLiningID(out bool isMultiple)
        {
            LiningConstructionID liningID = LiningConstructionID.None;
            isMultiple = false;
            bool first = true;
            foreach (WallSurface wallSurface in GetAllInteriorWallSurfaces())
            {
                if (first)
                {
                    first = false;
                    liningID = wallSurface.LiningConstID;
                }
                else if (liningID != wallSurface.LiningConstID)
                {
                    liningID = (LiningConstructionID)(-1);
                    isMultiple = true;
                    break;
                }
            }
            return liningID;
        }
        void SetWallLiningID(LiningConstructionID id)
        {
            foreach (WallSurface wallSurface in GetAllInteriorWallSurfaces())
            {
                wallSurface.LiningConstID = id;
            }
        }


        /// <summary>
        /// An `itemTag` of SKDDWLB compares lining boards and any other tag compares lining
        /// finishes. When there are no surfaces, the values differ, or no option of `prop` has that
        /// PersistName, a new empty item is returned.
        /// </summary>
        SKDDItem GetWallLiningItem(string itemTag, out bool isMultiple, Property prop)
        {

            string persistName = string.Empty;
            isMultiple = false;
            WallSurfaces wallInteriors = new WallSurfaces(this.GetAllInteriorWallSurfaces());
            if (wallInteriors.Count == 0) return new SKDDItem(Host.Translator);

            persistName = itemTag == "SKDDWLB" ? wallInteriors[0].LiningBoard : wallInteriors[0].LiningFinish;

            for (int i = 1; i < wallInteriors.Count; i++)
            {
                string persistName2 = itemTag == "SKDDWLB" ? wallInteriors[i].LiningBoard : wallInteriors[i].LiningFinish;

                if (persistName != persistName2)
                {
                    isMultiple = true;
                    return new SKDDItem(Host.Translator);
                }
            }

            //all of the wallinteriors have the same skddid
            SktListItem[] options = prop.GetOptions(); //available options to search
            if (options != null)
            {
                foreach (SktListItem op in options)
                {
                    SKDDItem skddItem = op.Item as SKDDItem;
                    if (skddItem != null && skddItem.PersistName == persistName)
                    {
                        return skddItem;
                    }
                }
            }
            return new SKDDItem(Host.Translator);
        }
        /// <summary>
        /// Only the tags SKDDWLB and SKDDWLF change anything; any other tag leaves every surface as
        /// it was.
        /// </summary>
        void SetWallLiningItem(string itemTag, string value)
        {
            foreach (WallSurface wallSurface in this.GetAllInteriorWallSurfaces())
            {
                if (itemTag == "SKDDWLB")
                {
                    wallSurface.LiningBoard = value;
                }
                else if (itemTag == "SKDDWLF")
                {
                    wallSurface.LiningFinish = value;
                }
            }
        }
        /// <summary>
        /// Returns NONE when there are no interior surfaces. When surfaces differ, the first
        /// surface's layers are still returned, with `isMultiple` set to tell the caller.
        /// </summary>
        LiningLayerID GetWallLiningLayers(out bool isMultiple)
        {
            isMultiple = false;

            WallSurfaces wallInteriors = new WallSurfaces(this.GetAllInteriorWallSurfaces());
            if (wallInteriors.Count == 0) return LiningLayerID.NONE;
            //first get the first thing encountered
            LiningLayerID layers = wallInteriors[0].LiningLayer;

            for (int i = 1; i < wallInteriors.Count; i++)
            {
                LiningLayerID layers2 = wallInteriors[i].LiningLayer;

                if (layers != layers2)
                {
                    isMultiple = true;
                    return layers;
                }
            }
            //all of the wallinteriors have the same lining layers
            return layers;
        }
        void SetWallLiningLayers(LiningLayerID layer)
        {
            foreach (WallSurface wallSurface in this.GetAllInteriorWallSurfaces())
            {
                wallSurface.LiningLayer = layer;
            }
        }
        #endregion
        #region Wall List Interface
        /// <summary>
        /// The wall-ID navigation methods share the `_currID` cursor. A match here moves the cursor
        /// to the found wall, so GetNextWallID and GetPrevWallID continue from it.
        /// </summary>
        public bool ContainsWall(SktID srchID)
        {
            int ix = _walls.IndexOf(srchID);
            if (ix != -1)
            {
                _currID = ix; // really lame, could use an iterator class
                return true;
            }
            return false;
        }
        /// <summary>
        /// Starts a walk at index 0. Callers should use this or GetLastWallID before stepping, and
        /// the value 0 means there are no walls.
        /// </summary>
        public SktID GetFirstWallID()
        {
            if (_walls.Count > 0)
            {
                _currID = 0;
                return _walls[_currID];
            }
            return 0;
        }
        public SktID GetLastWallID()
        {
            int count = _walls.Count;
            if (count > 0)
            {
                _currID = count - 1;
                return _walls[_currID];
            }
            return 0;
        }
        /// <summary>
        /// At the last index the cursor stays put and 0 is returned, which callers treat as the end
        /// of the list.
        /// </summary>
        public SktID GetNextWallID()
        {
            if (_currID < _walls.Count - 1)
            {
                _currID += 1;
                return _walls[_currID];
            }
            return 0;
        }
        /// <summary>
        /// Returns 0 without moving when the cursor is at the start or beyond the current list
        /// length.
        /// </summary>
        public SktID GetPrevWallID()
        {
            if (_currID > 0 && _currID < _walls.Count)
            {
                _currID -= 1;
                return _walls[_currID];
            }
            return 0;
        }
        public void GetWallIDs(SktIDs wallsOut)
        {
            wallsOut.CopyFrom(_walls);
        }
        public void DeleteWallID(SktID oldID)
        {
            _walls.RemoveID(oldID);
        }
        #endregion
        /// <summary>
        /// Yields walls lazily in `_walls` order and silently skips IDs that no longer resolve to a
        /// Wall, so callers never see null.
        /// </summary>
        public IEnumerable<Wall> GetWalls()
        {
            foreach (SktID sktID in _walls)
            {
                Wall wall = GetByID<Wall>(sktID);
                if (wall != null)
                    yield return wall;
            }
        }
        /// <summary>
        /// Marks every resolvable wall dirty without touching its openings, unlike
        /// SetWallThickness.
        /// </summary>
        public void SetWallsDirty()
        {
            foreach (Wall wall in GetWalls())
                wall.Dirty = true;
        }
    }
}
