/*
 * Builds rooms, staircases and roofs on a level from a chosen shape and the dimension values held
 * in Values. AddPrim dispatches on Shape. Rooms get a footprint (built from lengths or taken from
 * FootPrintPoly), walls and vertices on the level, ceiling and height properties, then a unique
 * name and code. Staircases are assembled from rectangles chained through a shared point and
 * direction, then handed to the level's stair builder; roofs get a rectangular footprint, a slope
 * and a name. Each path calls Initialize first and records the new group's ID in AddedGrpID, and
 * with AutoPosition set the result is moved to the next open spot.
 */
using System;
using System.Collections.Generic;
using System.Linq; 
using Sketch.Sys;
using S = Sketch.Sys;
using Sketch.Utils;
using Sketch.Interface;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;

using SktID = Sketch.CoreEnumerations.SktID;

using Rooms = Sketch.Sys.SktThreadSafeList<Sketch.Busi.Room>;
using LevelVerts = Sketch.Sys.SktThreadSafeList<Sketch.Busi.LevelVertex>;
using Walls = Sketch.Sys.SktThreadSafeList<Sketch.Busi.Wall>;

namespace Sketch.Busi
{
    /// <summary>
    /// Adds one primitive per AddPrim call; Shape and Values must already hold the requested shape
    /// and its dimensions, since every path reads them.
    /// </summary>
    public class AutoAddPrimitive : AutoAddPrimBase
    {
        public AutoAddPrimitive(Document doc, Level level) : base(doc, level) { }
        /// <summary>
        /// Five stair shapes go to AddStaircase, Hip and Gable go to AddRoof, and every other shape
        /// goes to AddRoom. A shape that CreateRoom has no case for comes back there as a null room
        /// and the ONE_OR_MORE_LENGTHS_INVALID error.
        /// </summary>
        public S.Result AddPrim()
        {
            switch (this.Shape)
            {
                case AutoAddShape.TShapeStair:
                case AutoAddShape.LShapeStair:
                case AutoAddShape.UShapeStair:
                case AutoAddShape.Stair:
                case AutoAddShape.StairWithLanding:
                    return AddStaircase();
                case AutoAddShape.Hip:
                case AutoAddShape.Gable:
                    return AddRoof();
                default:
                    return AddRoom();
            }
        }

        /// <summary>
        /// Rejects non-roof shapes with RC_BAD_ARGUMENT before Initialize runs; on the roof path
        /// the group ID comes from CreateRoof and the returned Result carries no error.
        /// </summary>
        private S.Result AddRoof()
        {
            if (this.Shape != AutoAddShape.Gable && this.Shape != AutoAddShape.Hip)
            {
                return new Result((ResultCodes)ResultCodes.RC_BAD_ARGUMENT, RC.GetStr("NOT_ROOF_TYPE"));
            }
            Initialize();
            this.AddedGrpID = CreateRoof();
            return new S.Result();
        }

        /// <summary>
        /// AddedGrpID is set only when at least one stair room was made, and then from the first
        /// room in the list; the Result returned here is the default one whether or not rooms were
        /// made.
        /// </summary>
        private S.Result AddStaircase()
        {
            if (this.Shape != AutoAddShape.Stair && this.Shape != AutoAddShape.StairWithLanding && this.Shape != AutoAddShape.LShapeStair && this.Shape != AutoAddShape.TShapeStair && this.Shape != AutoAddShape.UShapeStair)
            {
                return new Result((ResultCodes)ResultCodes.RC_BAD_ARGUMENT, RC.GetStr("NOT_STAIRWAY_TYPE"));
            }
            else
            {
                Initialize();
                Rooms newRooms;
                CreateStaircase(out newRooms);
                if (newRooms != null && newRooms.Count > 0)
                {
                    AddedGrpID = newRooms[0].GrpID;
                }
                return new Result();
            }
        }
        private S.Result AddRoom()
        {
            // Names and codes are gathered before the room exists, so the sets hold only what is
            // already on the level and MakeNamesUnique can later test the new room against them.
            Initialize();
            Namespace existingNames = new Namespace();
            Namespace existingCodes = new Namespace();
            _level.GetDimensionedNamesAndCodes(existingNames, existingCodes, null);

            // CreateRoom returns null when the shape has no room case, when the angled lengths
            // fail the early check, or when a generated angled or L outline self-intersects.
            var pNewRoom = CreateRoom();
            if (pNewRoom == null) { return new Result((ResultCodes)ResultCodes.RC_BAD_ARGUMENT, RC.GetStr("ONE_OR_MORE_LENGTHS_INVALID")); }
            bool isMetric = _doc.GetIsMetric();
            UpdateType updateType = UpdateType.NONE;
            // CreateRoom has already set CeilingType from the shape (Flat, Angled and LShaped give
            // a flat ceiling), so this writes that ceiling type onto the room before the
            // ceiling-specific lookups below.
            var uiCeilingType = new Property(PropID.CeilingType, (int)this.CeilingType, isMetric);
            pNewRoom.SetProperty(uiCeilingType, ref updateType, null);

            // The ceiling orientation is the first interior side turned a quarter turn and reduced
            // to its XY vector.
            var prOrientation = pNewRoom.InteriorPolygon.GetSide(0).RotateXY(Angle.Turn.Neg90_0).GetVectorXY();

            // Only sloped, peaked and attic ceilings receive this orientation; flat and tray
            // ceilings are left as the room has them.
            if (this.CeilingType == CeilingTypeID.SLOPED_CEILING)
                pNewRoom.GetSlopedCeiling().Orientation = prOrientation;
            else if (this.CeilingType == CeilingTypeID.PEAKED_CEILING)
                pNewRoom.GetPeakedCeiling().Orientation = prOrientation;
            else if (this.CeilingType == CeilingTypeID.ATTIC_CEILING)
                pNewRoom.GetAtticCeiling().Orientation = prOrientation;

            // All ten values are added whatever the ceiling type, so the same set is validated and
            // later passed as context to each SetProperty call.
            Properties uiProps = new Properties();

            uiProps.Add(new Property(PropID.TallWall, Values[AutoAddValue.TallWallHeight], isMetric));
            uiProps.Add(new Property(PropID.PeakHeight, Values[AutoAddValue.PeakHeight], isMetric));
            uiProps.Add(new Property(PropID.Height, Values[AutoAddValue.Height], isMetric));
            uiProps.Add(new Property(PropID.DistanceToPeak, Values[AutoAddValue.DistanceToPeak], isMetric));
            uiProps.Add(new Property(PropID.TrayHeight, Values[AutoAddValue.OpeningHeight], isMetric));
            uiProps.Add(new Property(PropID.TrayDistance, Values[AutoAddValue.DistanceToOpening], isMetric));
            uiProps.Add(new Property(PropID.TrayRecessDistance, Values[AutoAddValue.DistanceToRecess], isMetric));
            uiProps.Add(new Property(PropID.AtticHeight, Values[AutoAddValue.AtticHeight], isMetric));
            uiProps.Add(new Property(PropID.AtticWidth, Values[AutoAddValue.AtticWidth], isMetric));
            uiProps.Add(new Property(PropID.DistanceToAttic, Values[AutoAddValue.DistanceToAttic], isMetric));

            // Validation runs on the whole batch; the first property flagged Invalid stops the add
            // and removes the room with its walls and vertices. If the batch fails but no property
            // is flagged, the loop finds nothing and the add continues.
            if (pNewRoom.ArePropertyValuesValid(uiProps).Code != ResultCodes.RC_OK)
            {
                foreach (Property p in uiProps)
                {
                    if (p.State == PropState.Invalid)
                    {
                        S.Result result = new Result((ResultCodes)ResultCodes.RC_BAD_ARGUMENT, p.ErrorMessage);
                        return Cleanup(p.ID, result, pNewRoom);
                    }
                }
            }

            // Tray ceilings get a further joint check of opening height, distance to opening and
            // distance to recess; a failure is reported with the DISTANCE_INVALID message and goes
            // through the same cleanup.
            if (this.CeilingType == CeilingTypeID.TRAY_CEILING)
            {
                if(pNewRoom.ValidateTrayValues(Values[AutoAddValue.OpeningHeight], Values[AutoAddValue.DistanceToOpening], Values[AutoAddValue.DistanceToRecess]) == false)
                {
                    S.Result result = new Result((ResultCodes)ResultCodes.RC_BAD_ARGUMENT, RC.GetStr("DISTANCE_INVALID"));
                    return Cleanup(PropID.TrayHeight, result, pNewRoom);
                }

            }

            // Each property is applied with the whole batch as context, and updateType accumulates
            // the updates they ask for until UpdateAfterSetProperty runs at the end.
            foreach (Property uiProp in uiProps)
            {
                pNewRoom.SetProperty(uiProp, ref updateType, uiProps);
            }
            // An empty display name falls back to ROOM; the code is derived from the display name,
            // while the stored name is the host's translation of it.
            if(string.IsNullOrEmpty(this.DispName))
            {
                this.DispName = "ROOM";
            }
            string translatedName = _doc.Host.TranslateGroupNameFromDisplay(this.DispName);
            string anticipatedCode = Dimensioned.GetValidCodeFromName(this._doc.Host, this.DispName);
            pNewRoom.Code = anticipatedCode;
            pNewRoom.Name = translatedName;
            // Only a room whose IsA reports Room is renamed against the names and codes collected
            // at the start.
            if (pNewRoom.IsA(TypeID.Room))
                this._level.MakeNamesUnique(existingNames, existingCodes, pNewRoom, true, false, false);
            // The room is inserted as a Room grouping element before its GrpID is recorded in
            // AddedGrpID.
            this.GroupingType = SktGroupingType.Room;
            pNewRoom.GroupType = this.GroupingType;
            this._level.InsertGroupingElement(pNewRoom);
            this.AddedGrpID = pNewRoom.GrpID;
            pNewRoom.Latitude = this.Latitude;
            pNewRoom.Longitude = this.Longitude;
            // Runs the level updates collected in updateType once, after every property and the
            // insertion are done.
            Property.UpdateAfterSetProperty(pNewRoom.Document, this._level, updateType);
            return new Result();
        }

        /// <summary>
        /// Returns the stored Transform only when AutoCaptured is set and one exists; every other
        /// combination gets a newly constructed Transform.
        /// </summary>
        private Transform getPositioningTransform()
        {
            if (this.AutoCaptured && this.Transform == null) { return new Transform(); }
            if (this.AutoCaptured && this.Transform != null) { return this.Transform; }
            else return new Transform();
        }
        /// <summary>
        /// Builds a temporary Room and fills its footprint, walls and vertices through the shape's
        /// Create method, then places it under the level. Each shape fixes CeilingType here,
        /// overriding any earlier value; an unlisted shape leaves result false and returns null.
        /// </summary>
        Room CreateRoom()
        {
            Room pNewRoom = _level.Manager.CreateTempObject<Room>(TypeID.Room);
            pNewRoom.ShowLabel = true;
            pNewRoom.CreatedByDimDialog = true;
            bool result = false;
            switch (this.Shape)
            {
                case AutoAddShape.Angled:
                    {
                        this.CeilingType = CeilingTypeID.FLAT_CEILING;
                        result = this.CreateAngledRoom(pNewRoom);
                        break;
                    }
                case AutoAddShape.Flat:
                    {
                        this.CeilingType = CeilingTypeID.FLAT_CEILING;
                        result = this.CreateSquareRoom(pNewRoom);
                        break;
                    }
                case AutoAddShape.LShaped:
                    {
                        this.CeilingType = CeilingTypeID.FLAT_CEILING;
                        result = this.CreateLRoom(pNewRoom);
                        break;
                    }
                case AutoAddShape.Sloped:
                    {
                        this.CeilingType = CeilingTypeID.SLOPED_CEILING;
                        result = this.CreateSquareRoom(pNewRoom);
                        break;
                    }
                case AutoAddShape.Peaked:
                    {
                        this.CeilingType = CeilingTypeID.PEAKED_CEILING;
                        result = this.CreateSquareRoom(pNewRoom);
                        break;
                    }
                case AutoAddShape.Tray:
                    {
                        this.CeilingType = CeilingTypeID.TRAY_CEILING;
                        result = this.CreateSquareRoom(pNewRoom);
                        break;
                    }
                case AutoAddShape.Attic:
                    {
                        this.CeilingType = CeilingTypeID.ATTIC_CEILING;
                        result = this.CreateSquareRoom(pNewRoom);
                        break;
                    }
            }
            // The steps after creation run in order: attach to the level and apply user
            // preferences, build wall surfaces and ceiling, optionally move to an open spot, and
            // finally order the walls, so OrderWalls sees the final positions.
            if (result)
            {
                pNewRoom.MoveUnder(_level);
                pNewRoom.InitializeFromUserPrefs(_level.Document, false);
                this.UpdateSurfaces(pNewRoom);
                if (this.AutoPosition)
                {           
                    Rooms newRooms = new Rooms();
                    newRooms.Add(pNewRoom);
                    this.PositionAddedRooms(newRooms);
                }
                pNewRoom.OrderWalls();
                return pNewRoom;
            }
            else { return null; }
        }
        /// <summary>
        /// Without a FootPrintPoly, draws a Length by Width rectangle from the origin. Each pass
        /// records the current corner, turns the direction a quarter turn, and steps Length on even
        /// passes and Width on odd ones. With Length 12 and Width 10 the sides run 12, 10, 12, 10;
        /// the fourth step lands back on the origin and is not added, leaving four corners.
        /// </summary>
        private bool CreateSquareRoom(Room pNewRoom)
        {
            if (this.FootPrintPoly == null)
            {
                double length = this.Values[AutoAddValue.Length];
                double width = this.Values[AutoAddValue.Width];
                Polygon total = new Polygon();
                PointD yaxis = PointD.Origin;
                PointD xaxis = new PointD(0, -1, 0);
                for (int i = 0; i < 4; i++)
                {
                    total.AddPoint(yaxis);
                    xaxis = xaxis.RotateXYMinus90();
                    PointD addedpt = xaxis * (i % 2 == 0 ? length : width);
                    yaxis = yaxis + addedpt;
                }
                total.SetZs(_level.FloorElev);
                pNewRoom.SetInteriorPolygon(total);
                // The generated rectangle is stored in FootPrintPoly, so a later call on this
                // object takes the else branch and reuses it instead of rebuilding it from Values.
                this.FootPrintPoly = total;
                this.SetThicknessAndVerts(4, total, pNewRoom);
            }
            else
            {
                // A supplied footprint is used as is at floor elevation, and its point count, not
                // a fixed four, decides how many vertices and walls are made.
                this.FootPrintPoly.SetZs(_level.FloorElev);
                pNewRoom.SetInteriorPolygon(this.FootPrintPoly);
                this.SetThicknessAndVerts(this.FootPrintPoly.Count, this.FootPrintPoly, pNewRoom);
            }
            return true;
        }
        /// <summary>
        /// With AutoPosition on, the rooms just added move together to the next open spot on the
        /// level, each room, wall and vertex once (as DesignTools' FinalRepositioning moves one).
        /// </summary>
        private void PositionAddedRooms(Rooms rooms)
        {
            // The open-position search treats the rooms as one group, so the whole batch gets a
            // single translation; a failed search or a zero vector leaves everything in place.
            Bases bases = new Bases();
            foreach (Room room in rooms)
                bases.Add(room);
            if (!AutoPositionObjects.GetNextOpenPositionTranslationXY(bases, out PointD vectorXY) || vectorXY.IsZero())
                return;

            Transform xForm = new Transform();
            xForm.Translate(vectorXY);
            Walls movedWalls = new Walls();
            LevelVerts movedVerts = new LevelVerts();
            foreach (Room room in rooms)
            {
                // A wall or vertex reached from two rooms in the batch would otherwise take the
                // translation twice and end up twice the vector away. Walls are marked Dirty after
                // moving; vertices are not.
                room.Transform(xForm);
                foreach (Wall wall in room.GetWalls())
                {
                    if (!movedWalls.Contains(wall))
                    {
                        wall.Transform(xForm);
                        movedWalls.Add(wall);
                        wall.Dirty = true;
                    }
                }
                foreach (LevelVertex vert in room.GetVerts())
                {
                    if (!movedVerts.Contains(vert))
                    {
                        vert.Transform(xForm);
                        movedVerts.Add(vert);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the angled outline from lengths A to D through AddPointsToPoly and rejects it
        /// when it self-intersects; a valid generated outline is given five wall vertices.
        /// </summary>
        private bool CreateAngledRoom(Room pNewRoom)
        {
            if (this.FootPrintPoly == null)
            {
                Polygon total = new Polygon();
                PointD yaxis = PointD.Origin;
                PointD xaxis = new PointD(0, -1, 0);
                double a = Values[AutoAddValue.LengthA];
                double b = Values[AutoAddValue.LengthB];
                double c = Values[AutoAddValue.LengthC];
                double d = Values[AutoAddValue.LengthD];
                if (c.LE(a) || b.LE(d)) { return false; } //return early, the given values are impossible to create a non-convex quadrilateral at.
                AddPointsToPoly(c, a, b, d, total , ref yaxis, ref xaxis, true);
                total.SetZs(_level.FloorElev);
                pNewRoom.SetInteriorPolygon(total);
                this.FootPrintPoly = total;
                if(total.SelfIntersect()) { return false; }
                this.SetThicknessAndVerts(5, total, pNewRoom);
            }
            else
            {
                this.FootPrintPoly.SetZs(_level.FloorElev);
                pNewRoom.SetInteriorPolygon(this.FootPrintPoly);
                this.SetThicknessAndVerts(this.FootPrintPoly.Count, this.FootPrintPoly, pNewRoom);
            }
            return true;
        }
        /// <summary>
        /// Builds the L outline: after AddPointsToPoly, one more quarter turn and a step of A minus
        /// C add the final corner. With A 20 and C 12 the last step is 8. Six vertices are
        /// requested for the generated outline.
        /// </summary>
        private bool CreateLRoom(Room pNewRoom)
        {
            if (this.FootPrintPoly == null)
            {
                Polygon total = new Polygon();
                PointD yaxis = PointD.Origin;
                PointD addedpt;
                PointD xaxis = new PointD(0, -1, 0);
                double a = Values[AutoAddValue.LengthA];
                double b = Values[AutoAddValue.LengthB];
                double c = Values[AutoAddValue.LengthC];
                double d = Values[AutoAddValue.LengthD];
                double warg = a - c;
                AddPointsToPoly(c, a, b, d, total, ref yaxis, ref xaxis, false);
                xaxis = xaxis.RotateXYMinus90();
                addedpt = xaxis * warg;
                yaxis = yaxis + addedpt;
                total.AddPoint(yaxis);
                total.SetZs(_level.FloorElev);
                pNewRoom.SetInteriorPolygon(total);
                this.FootPrintPoly = total;
                if(total.SelfIntersect()) { return false; }
                this.SetThicknessAndVerts(6, total, pNewRoom);
            }
            else
            {
                this.FootPrintPoly.SetZs(_level.FloorElev);
                pNewRoom.SetInteriorPolygon(this.FootPrintPoly);
                this.SetThicknessAndVerts(this.FootPrintPoly.Count, this.FootPrintPoly, pNewRoom);
            }
            return true;
        }
        /// <summary>
        /// Creates numPoints vertices on the level and a closed loop of walls between them. Wall i
        /// runs from vertex i to vertex (i+1) % numPoints, so with 4 points wall 3 joins vertex 3
        /// back to vertex 0.
        /// </summary>
        private void SetThicknessAndVerts(int numPoints, Polygon poly, Room pNewRoom)
        {
            double wallThickness = _doc.DocPrefs.WallThickness;
            // InflateUniformXY is given half the wall thickness, and the vertex positions are read
            // from poly afterwards, so the wall ends follow that outline rather than the interior
            // one.
            poly.InflateUniformXY(wallThickness / 2);
            LevelVerts verts = new LevelVerts();

            for (int i = 0; i < numPoints; i++)
            {

                var vert = _level.AddChildObject<LevelVertex>();
                PointD point = poly.GetPoint(i).SetZ(_level.FloorElev);
                vert.Point = point;
                verts.Add(vert);
            }
            // Codes already on the level are collected once. Each new wall code and both of its
            // surface codes are uniquified against them and then added, so a later wall in this
            // loop cannot reuse a code given earlier in it.
            Namespace existingCodes = new Namespace();
            _level.GetDimensionedNamesAndCodes(null, existingCodes, null);


            //containers
            var tempCont = pNewRoom.Manager.CreateTempContainer();
            for (int i = 0; i < numPoints; i++)
            {
                // Walls are created in a temporary container and moved under the level only at the
                // end of each pass, after their ends, thickness, room link and codes are set.
                var wall = tempCont.CreateObject<Wall>();
                wall.SetThickness(wallThickness, true);
                wall.SetRoomID(0, pNewRoom.ID);
                InitWall(wall, verts[i], verts[(i + 1) % numPoints], _doc.GetIsMetric());
                string anticipatedCode = wall.Code;
                existingCodes.Uniquify(ref anticipatedCode);
                wall.Code = anticipatedCode;
                existingCodes.Add(anticipatedCode);
                for (int wsidx = 0; wsidx < 2; wsidx++)
                {
                    var surf = wall.GetSurface(wsidx);
                    anticipatedCode = surf.Code;
                    existingCodes.Uniquify(ref anticipatedCode);
                    surf.Code = anticipatedCode;
                    existingCodes.Add(anticipatedCode);
                }
                // ScopeWallIndex records the wall's position in the loop, which is also the index
                // of the vertex it starts from.
                wall.ScopeWallIndex = i;
                pNewRoom.AddWallID(wall.ID);
                wall.MoveUnder(_level);
            }
        }
        
        
        /// <summary>
        /// Links both vertices and the wall to each other and sets the wall's ends from the vertex
        /// points. It then gives the centre polygon floor-level Zs, with points 2 and 3 raised by
        /// the default ceiling height for the unit system. Those heights are applied after
        /// InitializeFromUserPrefs, so they are what the centre polygon holds when this method
        /// returns.
        /// </summary>
        private void InitWall(Wall pWall, LevelVertex pVert0, LevelVertex pVert1, bool isMetric)
        {

            pVert0.AddWallID(pWall.ID);
            pVert1.AddWallID(pWall.ID);
            pWall.SetVertexIDs(pVert0.ID, pVert1.ID);

            PointD vPoint = pVert0.Point;
            pWall.SetEnd(pVert0.ID, vPoint);

            vPoint = pVert1.Point;
            pWall.SetEnd(pVert1.ID, vPoint);
            pWall.InitializeFromUserPrefs(_level.Document, false);

            GeomD pCenterPoly = pWall.CenterPoly;
            pCenterPoly.SetZs(_level.FloorElev);

            double height = DimDefs.GetDimDef(isMetric).DefaultCeilingHeight;
            pCenterPoly.AddZToPoint(2,height);
            pCenterPoly.AddZToPoint(3, height);
            pWall.SetTempDisplay(false);
        }

        /// <summary>
        /// Rebuilds raw surfaces on every wall, then runs UpdateWallSurfaces once per distinct end
        /// vertex with all of the room's walls as context, and finally updates the ceiling. In a
        /// four-wall loop the eight wall ends share four vertices, so AppendUnique leaves four
        /// updates.
        /// </summary>
        private void UpdateSurfaces(Room pRoom)
        {
            SktIDs surfIDsToUpdate = new SktIDs();

            Walls walls = new Walls(pRoom.GetWalls());
            foreach (Wall wall in walls)
            {
                wall.InitRawSurfaces();
                surfIDsToUpdate.AppendUnique(wall.V0);
                surfIDsToUpdate.AppendUnique(wall.V1);
            }

            for (int i = 0; i < surfIDsToUpdate.Count; i++)
            {
                UpdateWallSurfaces updateWallSurfaces = new UpdateWallSurfaces(surfIDsToUpdate[i], walls);
                updateWallSurfaces.UpdateSurfaces();
            }
            pRoom.UpdateCeiling();

        }
        /// <summary>
        /// Undoes a failed room add. Each wall is deleted, then each end vertex once (the HashSet
        /// drops IDs shared by neighbouring walls), then the room itself. The returned Result keeps
        /// only the description of the given one and carries RC_BAD_ARGUMENT.
        /// </summary>
        private Result Cleanup(PropID propID, Result result, Room pRoom)
        {
            HashSet<SktID> vertexIDs = new HashSet<SktID>();
            foreach (Wall wall in pRoom.GetWalls())
            {
                vertexIDs.Add(wall.V0);
                vertexIDs.Add(wall.V1);
                _level.DeleteByID(wall.ID);
            }
            foreach (SktID vertID in vertexIDs)
            {
                _level.DeleteByID(vertID);
            }

            _level.DeleteByID(pRoom.ID);
            return new Result((ResultCodes)ResultCodes.RC_BAD_ARGUMENT, result.Desc);
        }



        /// <summary>
        /// Derives run lengths and counts into fields first, because the Create*Stair methods read
        /// only those fields. A run length is the net tread depth times one less than the riser
        /// count: tread 11, overhang 1 and 8 risers give 10 × 7 = 70. The upper run loses half a
        /// wall thickness (70 − 3 with walls 6 thick), while the width gains a whole one (36 + 6 =
        /// 42).
        /// </summary>
        bool CreateStaircase(out Rooms rooms)
        {
            rooms = new Rooms();
            _lowerLength = (Values[AutoAddValue.TreadDepth] - Values[AutoAddValue.TreadOverhang]) * (Values[AutoAddValue.LowerRiserCount] - 1) ;
            _upperLength = ((Values[AutoAddValue.TreadDepth] - Values[AutoAddValue.TreadOverhang]) * (Values[AutoAddValue.UpperRiserCount] - 1)) - _doc.DocPrefs.WallThickness / 2;
            _stairWidth = Values[AutoAddValue.Width] + _doc.DocPrefs.WallThickness;
            _landingLength = Values[AutoAddValue.LandingLength];
            _riserHeight = Values[AutoAddValue.RiserHeight];
            _lowerRiserCount = Values[AutoAddValue.LowerRiserCount];
            _upperRiserCount = Values[AutoAddValue.UpperRiserCount];
            _treadDepth = Values[AutoAddValue.TreadDepth];
            _lowerTreadCount = _lowerRiserCount - 1;
            _upperTreadCount = _upperRiserCount - 1;
            // Tread base heights are riser height times riser count, for example 7 × 8 = 56 for
            // the lower flight; they set each flight's base and height below.
            double lowerTreadBase = Values[AutoAddValue.RiserHeight] * Values[AutoAddValue.LowerRiserCount];
            double upperTreadBase = Values[AutoAddValue.RiserHeight] * Values[AutoAddValue.UpperRiserCount];
            bool result = false;
            switch (this.Shape)
            {
                case AutoAddShape.Stair:
                     result = CreateRegularStair(out rooms);
                    break;
                case AutoAddShape.StairWithLanding:
                     result = CreateRegularStairWithLanding(out rooms);
                    break;
                case AutoAddShape.LShapeStair:
                     result = CreateLShapedStair(out rooms);
                    break;
                case AutoAddShape.TShapeStair:
                    {
                         result = CreateTShapedStair(out rooms);
                        // Only a four-room T result is adjusted. Upper and landing take the lower
                        // room's original base before that value is overwritten; swapping those
                        // lines would copy the new value instead. Lower and next then sit at the
                        // upper room's floor height plus the lower flight's base.
                        if (result && rooms != null && rooms.Count == 4)
                        {
                            if(rooms[0] is Staircase lStairLower)
                            {
                               if(rooms[1] is Staircase lStairNext)
                                {
                                    if (rooms[2] is Staircase lStairLanding)
                                    {
                                        if (rooms[3] is Staircase lStairUpper)
                                        {
                                            lStairUpper.TreadBaseHeight = lStairLower.TreadBaseHeight;
                                            lStairLanding.TreadBaseHeight = lStairLower.TreadBaseHeight;
                                            lStairNext.TreadBaseHeight = lStairUpper.FloorHeight + lowerTreadBase;
                                            lStairLower.TreadBaseHeight = lStairUpper.FloorHeight + lowerTreadBase;
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    }
                case AutoAddShape.UShapeStair:
                    {
                        // The U shape recomputes the upper run without subtracting half a wall
                        // thickness, so both of its runs use the same formula.
                        _upperLength = (Values[AutoAddValue.TreadDepth] - Values[AutoAddValue.TreadOverhang]) * (Values[AutoAddValue.UpperRiserCount] - 1);
                         result = CreateUShapedStair(out rooms);
                        break;
                    }
            }
            // Picks the room that gets the upper-flight values: index 3 of a four-room T, the only
            // room of a single run, or index 2 of three rooms. Any other count marks no room as
            // upper.
            foreach(Room room in rooms)
            {
                bool isUpper = false;
                if(this.Shape == AutoAddShape.TShapeStair)
                {
                    isUpper = (rooms.Count == 4 && room.Equals(rooms[3]));
                }
                else if(rooms.Count == 1)
                {
                    isUpper = (room.Equals(rooms[0]));
                }
                else if(rooms.Count == 3)
                {
                    isUpper = (room.Equals(rooms[2]));
                }
                if(room is Staircase stair)
                {
                    var updateType = UpdateType.NONE;
                    bool isMetric = _doc.GetIsMetric();
                    Properties props;
                    // A landing's base is its next flight's floor height plus the lower tread
                    // base, with that flight taken from index 2 for a T and index 0 otherwise. Its
                    // height adds the ceiling height to the upper tread base.
                    if (stair.IsALanding())
                    {
                        Staircase nextStair;
                        if (this.Shape == AutoAddShape.TShapeStair)
                        {
                            nextStair = rooms[2] as Staircase;
                        }
                        else
                        {
                            nextStair = rooms[0] as Staircase;
                        }
                        props = new Properties();
                        props.Add(new Property(PropID.TREAD_BASE_HEIGHT, nextStair.FloorHeight + lowerTreadBase, isMetric));
                        props.Add(new Property(PropID.Height, upperTreadBase + _doc.DocPrefs.CeilingHeight, isMetric));
                    }
                    else
                    {
                        // Flights get tread, overhang and riser values plus a base and height
                        // chosen by isUpper. The upper flight's height is its base plus the
                        // ceiling height; a lower flight's height adds both bases and the ceiling
                        // height.
                        props = new Properties();
                        props.Add(new Property(PropID.TREAD_DEPTH, Values[AutoAddValue.TreadDepth], isMetric));
                        props.Add(new Property(PropID.TREAD_OVERHANG, Values[AutoAddValue.TreadOverhang], isMetric));
                        props.Add(new Property(PropID.RISER_COUNT, isUpper ? Values[AutoAddValue.UpperRiserCount] : Values[AutoAddValue.LowerRiserCount], isMetric));
                        props.Add(new Property(PropID.RISER_HEIGHT, Values[AutoAddValue.RiserHeight], isMetric));
                        props.Add(new Property(PropID.TREAD_BASE_HEIGHT, isUpper ? upperTreadBase : lowerTreadBase, isMetric));
                        props.Add(new Property(PropID.Height, isUpper ? upperTreadBase + _doc.DocPrefs.CeilingHeight : lowerTreadBase + upperTreadBase + _doc.DocPrefs.CeilingHeight, isMetric));
                    }
                    // Properties are applied only when the whole set validates; otherwise none of
                    // them are set on this room.
                    if(stair.ArePropertyValuesValid(props).Code == ResultCodes.RC_OK)
                    {
                        foreach (Property p in props)
                        {
                            stair.SetProperty(p, ref updateType, props);
                        }
                        Property.UpdateAfterSetProperty(stair.Document, _level, updateType);
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Builds a lower run, a square landing one stair width on each side, then an upper run.
        /// Each AddPoly call continues from the point and direction the previous one left. Between
        /// the landing and the upper run, the direction turns a quarter turn, the point steps one
        /// stair width, and the direction turns a half turn, so the upper run starts from a
        /// different landing corner than where the landing polygon ended.
        /// </summary>
        bool CreateLShapedStair(out Rooms addedRooms)
        {
            Polygons polys = new Polygons();
            PointD lastPt = PointD.Origin;                          
            PointD origYAxis = new PointD(0, -1, 0);
            AddPolyRotateCW(polys, ref origYAxis, ref lastPt, _stairWidth, _lowerLength);
            AddPolyRotateCCW(polys, ref origYAxis, ref lastPt, _stairWidth, _stairWidth);
            origYAxis = origYAxis.RotateXY90();
            lastPt = lastPt + origYAxis * _stairWidth;
            origYAxis = origYAxis.RotateXY180();
            AddPolyRotateCW(polys, ref origYAxis, ref lastPt, _stairWidth, _upperLength);
            PointD startPt = PointD.Origin;
            return CreateStairsFromPolys(polys,startPt, out addedRooms);
        }

        /// <summary>
        /// A single straight run of _upperLength; since it produces one room, the isUpper test in
        /// CreateStaircase gives it the upper-flight values.
        /// </summary>
        bool CreateRegularStair(out Rooms addedRooms)
        {         
            Polygons polys = new Polygons();
            PointD lastPt = PointD.Origin;
            PointD origYAxis = new PointD(0, -1, 0);
            AddPolyRotateCW(polys, ref origYAxis, ref lastPt, _stairWidth, _upperLength);
            PointD startPt = PointD.Origin;
            return CreateStairsFromPolys(polys, startPt, out addedRooms);
        }

        /// <summary>
        /// A lower run, a landing of _landingLength by stair width, then an upper run. Each of the
        /// last two gets an extra quarter turn on top of the direction AddPolyRotateCW leaves.
        /// </summary>
        bool CreateRegularStairWithLanding(out Rooms addedRooms)
        {
            Polygons polys = new Polygons();
            PointD lastPt = PointD.Origin;
            PointD origYAxis = new PointD(0, -1, 0);

            AddPolyRotateCW(polys, ref origYAxis, ref lastPt, _stairWidth, _lowerLength);
            origYAxis = origYAxis.RotateXYMinus90();
            AddPolyRotateCW(polys, ref origYAxis, ref lastPt, _stairWidth, _landingLength);
            origYAxis = origYAxis.RotateXYMinus90();
            AddPolyRotateCW(polys, ref origYAxis, ref lastPt, _stairWidth, _upperLength);
            PointD startPt = PointD.Origin;
            return CreateStairsFromPolys(polys, startPt, out addedRooms);
        }

        /// <summary>
        /// Builds four rectangles that start from the origin instead of chaining. They are an upper
        /// run, a square of stair width drawn from the opposite start direction, and two lower runs
        /// whose start points are moved off the origin by lower-length and stair-width steps before
        /// each is drawn.
        /// </summary>
        bool CreateTShapedStair(out Rooms addedRooms)
        {
            Polygons polys = new Polygons();
            PointD lastPt = PointD.Origin;
            PointD origYAxis = new PointD(0, -1, 0);
            PointD addedPt;
            AddPolyRotateCW(polys, ref origYAxis, ref lastPt, _stairWidth, _upperLength);
            lastPt = PointD.Origin;
            origYAxis = new PointD(0, 1, 0);
            AddPolyRotateCCW(polys, ref origYAxis, ref lastPt, _stairWidth, _stairWidth);

            //back to the center
            lastPt = PointD.Origin;
            origYAxis = new PointD(0, -1, 0);

            origYAxis = origYAxis.RotateXY90();
            addedPt = origYAxis * (_lowerLength);
            lastPt = lastPt + addedPt;
            AddPolyRotateCW(polys, ref origYAxis, ref lastPt, _stairWidth, _lowerLength);
            origYAxis = origYAxis.RotateXY180();
            addedPt = origYAxis * (_stairWidth);
            lastPt = lastPt + addedPt;
            origYAxis = origYAxis.RotateXYMinus90();

            addedPt = origYAxis * (_stairWidth + _lowerLength);
            lastPt = lastPt + addedPt;
            AddPolyRotateCW(polys, ref origYAxis, ref lastPt, _stairWidth, _lowerLength);

            PointD startPt = PointD.Origin;
            return CreateStairsFromPolys(polys, startPt, out addedRooms);
        }

        /// <summary>
        /// Both runs are joined by one landing of landingWidth, which includes a wall thickness.
        /// The landing length is raised to at least two stair widths, so a stair width of 42 lifts
        /// a length of 60 to 84, and the raised value stays in _landingLength. The upper run turns
        /// the opposite way from the lower one.
        /// </summary>
        bool CreateUShapedStair(out Rooms addedRooms)
        {
            Polygons polys = new Polygons();
            PointD lastPt = PointD.Origin;
            PointD origYAxis = new PointD(0, -1, 0);
            //empty polys with positioned pts.
            double landingWidth = Values[AutoAddValue.LandingWidth] + _doc.DocPrefs.WallThickness;
            if(_landingLength < _stairWidth * 2)
            {
                _landingLength = _stairWidth * 2;
            }

            AddPolyRotateCW(polys, ref origYAxis, ref lastPt, _stairWidth, _lowerLength);
            origYAxis = origYAxis.RotateXY180();
            lastPt = lastPt + origYAxis * _stairWidth;
            AddPolyRotateCW(polys, ref origYAxis, ref lastPt, landingWidth, _landingLength);
            origYAxis = origYAxis.RotateXY180();
            AddPolyRotateCCW(polys, ref origYAxis, ref lastPt, _stairWidth, _upperLength);
            PointD startPt = PointD.Origin;
            return CreateStairsFromPolys(polys, startPt, out addedRooms);

        }
        /// <summary>
        /// Adds a rectangle from lastPt in three passes. Each pass records the corner, turns a
        /// quarter turn, and steps width, length, then width; the fourth corner is added after the
        /// loop. With width 4 and length 10 the sides drawn are 4, 10, 4, and lastPt and vector
        /// come back at the fourth corner and last direction so the next call can continue from
        /// there.
        /// </summary>
        void AddPolyRotateCW(Polygons polys, ref PointD vector, ref PointD lastPt, double width, double length)
        {
            Polygon newPoly = new Polygon();
            for (int i = 0; i < 3; i++)
            {
                newPoly.AddPoint(lastPt);
                vector = vector.RotateXYMinus90();
                PointD addedPt = vector * (i % 2 == 0 ? width : length);
                lastPt = lastPt + addedPt;
            }
            newPoly.AddPoint(lastPt);
            polys.Add(newPoly);
        }

        /// <summary>
        /// Same as AddPolyRotateCW but with RotateXY90, so the rectangle is drawn turning the other
        /// way from the same start.
        /// </summary>
        void AddPolyRotateCCW(Polygons polys, ref PointD vector, ref PointD lastPt, double width, double length)
        {
            Polygon newPoly = new Polygon();
            for (int i = 0; i < 3; i++)
            {
                newPoly.AddPoint(lastPt);
                vector = vector.RotateXY90();
                PointD addedPt = vector * (i % 2 == 0 ? width : length);
                lastPt = lastPt + addedPt;
            }
            newPoly.AddPoint(lastPt);
            polys.Add(newPoly);
        }

        /// <summary>
        /// Only when there are three or more polygons does the last one's P1-to-P2 X span, made
        /// positive, widen _xOffset; P1.X 10 and P2.X 52 add 42. All polygons are then dropped to
        /// floor elevation and shifted to (_left + _xOffset, _top − _yOffset) before the level
        /// builds stairs from them.
        /// </summary>
        bool CreateStairsFromPolys(Polygons polys , PointD startPt,  out Rooms addedRooms)
        {
            //translate the polys to the upper right corner, with padding fromthe top
            double xDistance = 0f;
            if(polys.Count > 2)
            {
                Polygon lastPoly = polys[polys.Count - 1];
                if(lastPoly.Count > 2)
                {
                    xDistance = lastPoly.P2.X - lastPoly.P1.X;
                    if (xDistance < 0) { xDistance = -xDistance; }
                }
            }
            _xOffset += xDistance;
            PointD translation = new PointD(this._left + this._xOffset, this._top - this._yOffset, 0);
            //translate the current polys under 
            foreach (Polygon poly in polys)
            {
                GeomD geom = poly;
                geom.SetZs(_level.FloorElev);

                geom.Translate(translation);
            }
            // The stair builder receives the document's view of this name; when GetView finds
            // none, a new view from View.CreateView is used instead.
            View intWorkingView = _doc.GetView("--Internal Working View--");
            if (intWorkingView == null)
            {
                intWorkingView = View.CreateView(_doc);
            }
            bool retVal = _level.AddStairsToLevelFromPolys(polys, intWorkingView, startPt, this.Values[AutoAddValue.RiserHeight], true, out addedRooms, this.DispName);
            // After a successful build with AutoPosition set, the new rooms move as a group, are
            // flagged dirty together with their walls, and the level's surfaces are updated to
            // match.
            if(retVal)
            {
                if(AutoPosition)
                {
                    PositionAddedRooms(addedRooms);
                    foreach (Room r in addedRooms)
                    {
                        r.Dirty = true;
                        r.SetWallsDirty();
                    }
                    _level.UpdateSurfaces(true, false);
                }
            }
            return retVal;
        }
        /// <summary>
        /// Length becomes the X extent and Width the Y extent of a rectangle with a corner at the
        /// origin. With Length 30 and Width 20 the points are (0,20), (30,20), (30,0), (0,0).
        /// </summary>
        int CreateRoof()
        {
            RoofType rtype;
            if (this.Shape == AutoAddShape.Hip)
                rtype = RoofType.Hip;
            else
                rtype = RoofType.Gable;


            double width = Values[AutoAddValue.Length];
            double height = Values[AutoAddValue.Width];
            double slope = Values[AutoAddValue.Slope];


            PointD xAxis = new PointD(width, 0, 0);
            PointD yAxis = new PointD(0, height, 0);
            PointD ul = xAxis;
            PointD ur = ul + yAxis;
            
            Polygon poly = new Polygon(ur - xAxis, ur, ul, PointD.Origin);
            return AddRoofHelper(rtype, poly, slope);
            
        }
        /// <summary>
        /// Sets the roof up in order. The footprint at floor elevation becomes a closed loop of
        /// control points, the orientation comes from the footprint's side 0, then the type and a
        /// single ridge slope are set. A hip roof also gets both ends hipped at that same slope.
        /// </summary>
        int AddRoofHelper(RoofType type, Polygon footprint, double slope)
        {
            footprint.SetZs(_level.FloorElev);

            StdRoof2 roof = _level.Manager.CreateTempObject<StdRoof2>(TypeID.StdRoof2);
            roof.InitializeFromUserPrefs(_level.Document,false);
            roof.CreatedByDimDialog = true;

            Roof2FP roof2FP = roof.GetFP();
            
            roof2FP.ClearControlPoints();
            roof2FP.SetControlPoints(footprint);
            roof2FP.IsLoop = true;
            roof2FP.ResetPhysicalSegLists();
            PointD prOrientation = footprint.GetSide(0).GetVectorXY();
            roof.Orientation = prOrientation;
            roof.SetRoofType(type, true, true);
            roof.SetSingleRidge_Slope(slope, false);
            if (type == RoofType.Hip)
            {
                roof.SetHip_Ends(HIP_TYPE.HIP_BOTH, slope, slope);
            }
            roof.ShowLabel = true;
            roof.UpdateLabelPosition();
            roof.SetDirty();

            // An empty display name falls back to Roof. The name is made unique among the level's
            // names, and the code is derived from it while avoiding existing codes.
            string name = this.DispName;
            if (String.IsNullOrEmpty(name))
                name = "Roof";
            Namespace existingNames = new Namespace();
            Namespace existingCodes = new Namespace();
            _level.GetDimensionedNamesAndCodes(existingNames, existingCodes, null);
            existingNames.Uniquify(ref name);
            roof.Name = name;
            roof.Code = Dimensioned.GetValidCodeFromName(_doc.Host, name, existingCodes);         
            // The roof is placed under the level and inserted before any positioning, and roof
            // surfaces are rebuilt after the optional move so they match where the roof ends up.
            roof.MoveUnder(_level);
            _level.InsertGroupingElement(roof);
            _level.UpdateSurfaces(false, false,false,false,true);
            
            if (this.AutoPosition)
                PositionRoof(roof);
            

            Roof2.UpdateRoofSurfaces(_level, false, false, true, false);           

            return roof.GrpID;
        }

        /// <summary>
        /// Takes the bounding cube before any move. When no open position is found, the cube's
        /// upper-left corner (Lo.X, Hi.Y) is carried to (_left + _xOffset, _top − _yOffset), and
        /// _xOffset grows by the cube width plus PLACEMENT_SPACE. With Lo.X 5, Hi.Y 40, _left 0,
        /// _xOffset 10, _top 100 and _yOffset 0, the roof moves by (5, 60).
        /// </summary>
        private  void PositionRoof(StdRoof2 roof)
        {
            BoundingCube roofBoundingCube = roof.GetBoundingCube(null);

            Transform roofTransform = new Transform();

            if(AutoPositionObjects.GetNextOpenPositionTranslationXY(roof, out PointD trans))
            {
                roofTransform.Translate(trans);
            }
            else
            {
                PointD negUpperLeft = new PointD(roofBoundingCube.Lo.X, roofBoundingCube.Hi.Y, 0);
                roofTransform.Translate(-negUpperLeft);
                PointD pt = new PointD(this._left + this._xOffset, this._top - this._yOffset, 0);
                roofTransform.Translate(pt);
                this._xOffset += roofBoundingCube.DeltaX + PLACEMENT_SPACE;
            }
            roof.Transform(roofTransform);
        }
    }
}
