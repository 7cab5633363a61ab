namespace Sketch.Busi
{
    using Interface;
    using Interface.Extras;
    using Sys;
    using Sketch.Data.Res;
    using CoreEnumerations;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    /// <summary>Is the base class for doors, windows and other openings
    /// such as portals.</summary>
    [System.Serializable]
    public partial class WallOpening : Dimensioned, IHasPolygon, ICanMarkReplace,
        IDumpableObject
    {
        /// <summary>
        /// Distance tolerance, in internal units, for treating points as collinear with a wall
        /// line.
        /// </summary>
        public const double ColinearDistEpsilon = 127d;
        const uint WOF_DEFAULT     = 0x0038; // default flags

        const int FLAT_ARCH_START  = 55; // this is the index for flat arch windows
        const     int DEFAULT_NEW_SHAPE = 0;

        /// <summary>this doesn't hold the z values correct top and bottoms</summary>
        readonly Polygon _centerPoly;
        /// <summary>this value is usually null, but when not, stores
        /// a custom polygon</summary>
        Polygon _customPoly;
        /// <summary>bottom thickness of the wall opening</summary>
        double _baseHeight;
        /// <summary>Apr 25, 2017: this base elevation in SU is used only when
        /// an opening is between levels: different base measurement rules apply.</summary>
        double _baseElevationInSU;
        /// <summary>Contains value for _BOX_LEFT_IN_WALL, _BOX_FRAME, _BOX_TOP_TO_WALL, _BOX_BOTTOM_TO_WALL, _TRIM_FRAME,</summary>
        UInt32 _flags;
        /// <summary>what kind of opening, door window portal</summary>
        WOPTypeID _openingType;
        /// <summary>shape for the window,. two or four sided arch</summary>
        WOPShapeID _shape;
        // Doors
        DOOR_INFO _doorInfo;
        // Windows
        WINDOW_INFO _windowInfo;
        /// <summary>a 24 bit color for the opening: color or texture</summary>
        int _color;
        /// <summary>a map of the 24 bit colors and id numbers</summary>
        int _textureID;
        /// <summary>implements the shape of a window opening owned by an arced wall.</summary>
        Arc? _wallArc;
        /// <summary>The height from the base to the side A of the custom polygon for a wall opening.</summary>
        double _sideAHeight;
        /// <summary>The height from the base to the side B of the custom polygon for a wall opening.</summary>
        double _sideBHeight;
        bool _doubleDoorManuallySet;
        // Replacing related: In order to provide symbol replacement (as shown on the right-click
        // context menu options), the openings are marked for replacement (_markedReplace). However,
        // this causes all openings to be redrawn whenever any are replaced. In order to avoid this
        // unintended action this variable has been created, which is only when an opening is marked
        // by the Mark As option of the context menu only.
        bool _markedReplace;
        bool _userMarkedReplace;
        private SktMaterialInfo _renderMaterialOpening = null;
        private SktMaterialInfo _renderMaterialTrimInterior = null;
        private SktMaterialInfo _renderMaterialTrimExterior = null;
        private bool _isContainmentBarrier = false;

        PointD _lastValidPt0;
        PointD _lastValidPt1;
        int _lastWall;
        double? _heightBeforeGoesToCeiling;
        /// <summary>Dictionary used to hold the Rooms an opening is related to (dependent) to.
        /// Only used when on an exterior surface.</summary>
        private Dictionary<int, Room> _beRelativeToDict;
        private static bool _lastVarDefRequestWasNonLineItem;
        private static bool _lastVarDefWasMetric;

        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Dimensioned.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.WallOpening);
        }
        /// <summary>
        /// Lazily initializes and returns TypeIDs associated with this type of object.
        /// </summary>
        /// <returns></returns>
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            WallOpening.AddToTypeIDs(typeIDs);
            return typeIDs;
        }
        public Polygon GetPolygon()
        {
            return this.GetCenterPoly();
        }
        public WallOpening(ObjectsContainer container, SktID objID)
            : base(container, TypeID.WallOpening, objID, _typeIDs)
        {
            this._flags = WallOpening.WOF_DEFAULT;
            this._openingType = 0;
            this._shape = 0;
            this._lastWall = -1;

            // All four corners start at the origin. Their Z values are kept across later moves.
            _centerPoly = new Polygon(PointD.Origin, PointD.Origin, PointD.Origin, PointD.Origin);
            _customPoly = null;
            _baseHeight = 0;
            _baseElevationInSU = 0;
            _sideAHeight = DimDefs.DefaultWindowHeight * .5;
            _sideBHeight = DimDefs.DefaultWindowHeight;
            OpeningPos = WOPPosID.WOP_POS_STANDARD;
            _doorInfo.type = 0;
            _doorInfo.style = 0;
            _doorInfo.angle = (int)DimDefs.DefaultDoorAngle;
            _windowInfo.type = 0;
            // A texture id of 0 marks _color as a plain 24-bit colour.
            _textureID = 0; // this has to be 0.  it indicates its not a texture and the _color is simply a 24 bit color.
            base.Code = "WO";
            // Name and label defaults are set only for new objects. While reading, the stored
            // values are kept.
            if (!container.IsReading)
            {
                Name = Code;
                ShowLabel = false;
            }
        }

        /// <summary>
        /// Apr 25, 2017: Determines which room(s) are in the same level as when the opening is just above or below
        /// its base elevation. For the mutliple rooms found at a specific level, the rooms are differentiated by
        /// their floor level offsets. Only set in properties when a wall opening is established within an exterior wall.
        /// </summary>
        void BuildBaseElevationDictionary()
        {
            // The dictionary is rebuilt from scratch on every call, so rooms from an earlier wall
            // layout never linger.
            _beRelativeToDict = new Dictionary<int, Room>();

            // With no parent there are no walls to search, so the result stays an empty dictionary
            // rather than null.
            if (this.Parent == null)
                return;

            Dimensioneds collinearWalls = GetAllOverlapingWalls();
            foreach (Dimensioned wl in collinearWalls)
            {   // first find all walls at the base elevation level
                // Only wall bases carry rooms on their two sides; other overlapping objects are
                // skipped.
                if (wl.IsA(TypeID.WallBase))
                {
                    WallBase wall = (WallBase)wl;
                    // Each wall has at most two rooms, one per side, and either may be null.
                    for (int i = 0; i < 2; i++)
                    {
                        Room rm = wall.GetRoom(i);
                        if (rm != null)
                        {
                            Level level = rm.GetLevel();
                            // The room spans from its floor offset up to its ceiling height above
                            // the level floor. The opening's base elevation must fall inside that
                            // span, ends included, for the room to count.
                            double minElev = level.FloorElev + rm.FloorLevelOffset;
                            double maxElev = level.FloorElev + rm.CeilingHeight; // instead of wall.Height
                            if (minElev <= this._baseElevationInSU && maxElev >= this._baseElevationInSU)
                            {   // yes this property is in fact only for openings
                                bool insert = true;
                                // Keys are always added as 0, 1, 2 and so on in order, so looping
                                // up to Count visits every entry.
                                for (int j = 0; j < _beRelativeToDict.Count; j++)
                                {
                                    Room curRm;
                                    _beRelativeToDict.TryGetValue(j, out curRm);
                                    // A missing key means the keys are no longer contiguous. The
                                    // whole set is then dropped and collection starts over from
                                    // this room.
                                    if (curRm == null)
                                    {
                                        _beRelativeToDict.Clear();
                                        break;
                                    }

                                    // Two rooms at the same floor offset would give the same base
                                    // distance, so only the first room found at each offset is
                                    // kept.
                                    if (rm.FloorLevelOffset.EQ(curRm.FloorLevelOffset))
                                    {   // don't add rooms that share the same level offset with rectangular platforms
                                        insert = false;
                                        break;
                                    }
                                }

                                // Using Count as the key keeps the keys contiguous from 0, which
                                // the property lookups rely on.
                                if (insert)
                                    _beRelativeToDict.Add(_beRelativeToDict.Count, rm);
                            }
                        }
                    }
                }
            }

            // A single room adds nothing over the plain base height, so fewer than two rooms
            // leaves the dictionary empty and no per-room properties are produced.
            if (_beRelativeToDict.Count < 2)
                _beRelativeToDict.Clear(); // the first is insignificant
            // At most five rooms are kept, one for each BaseHeightInteriorRoom property. Removing
            // from the highest key down leaves keys 0 to 4 intact.
            if (_beRelativeToDict.Count > 5)
            {
                for (int i = _beRelativeToDict.Count - 1; i >= 5; i--)
                    _beRelativeToDict.Remove(i);
            }
        }

        void GetBaseHeightInteriorRoomProperty(PropID id, Property prop)
        {
            prop.AddOption(true, RC.GetStr("SKPROPDEF_RELATION_ABOVE"));
            prop.AddOption(false, RC.GetStr("SKPROPDEF_RELATION_BELOW"));
            prop.ImageResID = "illus.wop_base.png";

            // The owner is dereferenced without a null check, so this must only run once the
            // opening has an owner.
            Dimensioned owner = GetOwner();
            // Outside an exterior surface the per-room base height does not apply. The property is
            // reset to zero, marked above, with a zero range.
            if (!owner.IsA(TypeID.ExteriorSurface))
            {
                prop.SetRange(0, 0, GetIsMetric() ? 50 : 127);
                prop.Value = new MeasureWithOpt(0, true);
                return;
            }

            // Subtracting 13 from the property id gives the key into the base-elevation
            // dictionary, which runs from 0 to Count-1.
            int beRelativeRmIndex = (int)id - 13;
            if (_beRelativeToDict != null && _beRelativeToDict.Count > beRelativeRmIndex)
            {
                double defElev = 0;
                Room rm;
                _beRelativeToDict.TryGetValue(beRelativeRmIndex, out rm);
                if (rm != null)
                {
                    double roomElev = rm.GetLevel().FloorElev + rm.FloorLevelOffset;
                    ExteriorSurface es = (ExteriorSurface)owner;
                    // A positive difference means the opening sits above the room floor. The
                    // property shows the absolute distance, and its true/false option records
                    // above or below.
                    double baseHeight = BaseElevation - roomElev;
                    // The range limit depends on direction. Above the floor it is the room to the
                    // surface top minus the opening height. Below the floor it is the distance
                    // down to the surface bottom.
                    defElev = baseHeight.GE0() ? es.GetMaxHeight() - Height - roomElev : Math.Abs(es.GetMinHeight() - roomElev);
                    prop.Value = new MeasureWithOpt(Math.Abs(baseHeight), (baseHeight.GE0()));
                    prop.UIName = rm.Name;
                }
                else
                    prop.Value = new MeasureWithOpt(0, true);
                // When the room entry is null the limit stays at zero.
                prop.SetRange(0, defElev, GetIsMetric() ? 50 : 127);
                return;
            }
    
            // Reached when the dictionary is missing or has no entry for this property, so the
            // value falls back to zero, marked above.
            prop.Value = new MeasureWithOpt(0, true);
            prop.SetRange(0, 0, GetIsMetric() ? 50 : 127);
        }

        /// <summary>
        /// Use after the disable/enable properties for rendering types are set for an opening inside an exterior wall
        /// when in plan mode. This addresses updating the distances relative to room base elevations for doors/windows
        /// when the room ceiling height properties are changed. New Jan 16, 2017 and assumes that _beRelativeToDict
        /// representes the current level.
        /// </summary>
        void UpdateDependentInteriorRoomProperties(PropID curRoomPropId, Properties dependentProps)
        {
            // Nothing to refresh unless the dictionary has been built and holds rooms.
            if (dependentProps == null || _beRelativeToDict == null || _beRelativeToDict.Count == 0)
                return;

            // The order must match the dictionary keys: the property at position i is keyed by i.
            PropID[] ids = { PropID.BaseHeightInteriorRoom0, PropID.BaseHeightInteriorRoom1,
                             PropID.BaseHeightInteriorRoom2, PropID.BaseHeightInteriorRoom3, PropID.BaseHeightInteriorRoom4};
            // The dictionary holds at most five rooms, so i never runs past the five ids.
            for (int i = 0; i < _beRelativeToDict.Count; i++)
            {   // we don't want to update the property framework here, not this way
                // The property the user is editing is skipped so its pending value is not
                // overwritten. Only the sibling room distances are recomputed.
                if (ids[i] != curRoomPropId)
                {
                    Property prop = dependentProps.Find(ids[i]);
                    if (prop != null)
                    {
                        int beRelativeRmIndex = (int)ids[i] - 13;
                        Room rm;
                        _beRelativeToDict.TryGetValue(beRelativeRmIndex, out rm);
                        if (rm != null)
                        {
                            Level level = rm.GetLevel();
                            // The same above/below sign rule as the base height property. A
                            // negative height shows as its absolute value with the below option.
                            double height = BaseElevation - level.FloorElev - rm.FloorLevelOffset;
                            prop.AddOption(true, RC.GetStr("SKPROPDEF_RELATION_ABOVE"));
                            prop.AddOption(false, RC.GetStr("SKPROPDEF_RELATION_BELOW"));
                            prop.Value = new MeasureWithOpt(Math.Abs(height), height.GE0());
                            prop.State = PropState.OK;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 2-19-13: Based on current values for the window and door type, assigns the appropriate image/property
        /// to show in the properties and growing data row. This is not used in any drawing functions.
        /// </summary>
        void UpdateTypeImage(Property prop)
        {
            if (OpeningType == WOPTypeID.SKT_WOP_DOOR)
            {
                UpdateDoorImage(prop);
            }
            else if (OpeningType == WOPTypeID.SKT_WOP_WINDOW)
            {
                UpdateWindowImage(prop);
            }
            else
            {
                UpdateMissingImage(prop);
            }
        }

        /// <summary>
        /// 2-19-13: Based on current value for the door type, assigns the appropriate image/property
        /// to show in the properties and growing data row.
        /// </summary>
        void UpdateDoorImage(Property prop)
        {
            // Door types not listed here leave the property image as it was.
            switch (DoorType)
            {
                case DoorTypeID.SKT_DT_STANDARD:
                    // Double doors show no hinge side, so swing direction is only used for single
                    // doors.
                    if (DoubleDoor)
                    {	// double standard
                        // Any angle other than 20 or 45 degrees falls through to the 90 degree
                        // image.
                        if (DoorAngle == DoorAngleID.ANGLE_20)
                            prop.ImageResID = "illus.door_standard_double_1.png"; // 20 degrees
                        else if (DoorAngle == DoorAngleID.ANGLE_45)
                            prop.ImageResID = "illus.door_standard_double_2.png"; // 45 degrees
                        else
                            prop.ImageResID = "illus.door_standard_double_3.png"; // 90 degrees
                    }
                    else
                    {	// single standard
                        // The right-hand images are used when the door rotates clockwise, the
                        // left-hand ones otherwise.
                        if (GetDoorRotatesCW())
                        {
                            if (DoorAngle == DoorAngleID.ANGLE_20)
                                prop.ImageResID = "illus.door_standard_right_1.png";
                            else if (DoorAngle == DoorAngleID.ANGLE_45)
                                prop.ImageResID = "illus.door_standard_right_2.png";
                            else
                                prop.ImageResID = "illus.door_standard_right_3.png";
                        }
                        else
                        {
                            if (DoorAngle == DoorAngleID.ANGLE_20)
                                prop.ImageResID = "illus.door_standard_left_1.png";
                            else if (DoorAngle == DoorAngleID.ANGLE_45)
                                prop.ImageResID = "illus.door_standard_left_2.png";
                            else
                                prop.ImageResID = "illus.door_standard_left_3.png";
                        }
                    }
                    break;
                case DoorTypeID.SKT_DT_BIFOLD:
                    if (DoubleDoor)
                    {	// double bi-fold
                        if (DoorAngle == DoorAngleID.ANGLE_20)
                            prop.ImageResID = "illus.door_bifold_double_1.png"; // 20 degrees
                        else if (DoorAngle == DoorAngleID.ANGLE_45)
                            prop.ImageResID = "illus.door_bifold_double_2.png"; // 45 degrees
                        else
                            prop.ImageResID = "illus.door_bifold_double_3.png"; // 90 degrees
                    }
                    else
                    {	// single bi-fold
                        if (GetDoorRotatesCW())
                        {
                            // Single bi-fold doors at 20 degrees use one image for both swing
                            // directions.
                            if (DoorAngle == DoorAngleID.ANGLE_20)
                                prop.ImageResID = "illus.door_bifold_1.png";
                            else if (DoorAngle == DoorAngleID.ANGLE_45)
                                prop.ImageResID = "illus.door_bifold_right_2.png";
                            else
                                prop.ImageResID = "illus.door_bifold_right_3.png";
                        }
                        else
                        {
                            if (DoorAngle == DoorAngleID.ANGLE_20)
                                prop.ImageResID = "illus.door_bifold_1.png";
                            else if (DoorAngle == DoorAngleID.ANGLE_45)
                                prop.ImageResID = "illus.door_bifold_left_2.png";
                            else
                                prop.ImageResID = "illus.door_bifold_left_3.png";
                        }
                    }
                    break;
                case DoorTypeID.SKT_DT_SLIDING:
                    // Sliding and overhead doors have one image whatever the double-door or angle
                    // settings.
                    prop.ImageResID = "illus.door_sliding.png";
                    break;
                case DoorTypeID.SKT_DT_DUTCH:
                    if (DoubleDoor)
                    {	// double dutch
                        if (DoorAngle == DoorAngleID.ANGLE_20)
                            prop.ImageResID = "illus.door_dutch_double_1.png"; // 20 degrees
                        else if (DoorAngle == DoorAngleID.ANGLE_45)
                            prop.ImageResID = "illus.door_dutch_double_2.png"; // 45 degrees
                        else
                            prop.ImageResID = "illus.door_dutch_double_3.png"; // 90 degrees
                    }
                    else
                    {	// single dutch
                        if (GetDoorRotatesCW())
                        {
                            if (DoorAngle == DoorAngleID.ANGLE_20)
                                prop.ImageResID = "illus.door_dutch_right_1.png";
                            else if (DoorAngle == DoorAngleID.ANGLE_45)
                                prop.ImageResID = "illus.door_dutch_right_2.png";
                            else
                                prop.ImageResID = "illus.door_dutch_right_3.png";
                        }
                        else
                        {
                            if (DoorAngle == DoorAngleID.ANGLE_20)
                                prop.ImageResID = "illus.door_dutch_left_1.png";
                            else if (DoorAngle == DoorAngleID.ANGLE_45)
                                prop.ImageResID = "illus.door_dutch_left_2.png";
                            else
                                prop.ImageResID = "illus.door_dutch_left_3.png";
                        }
                    }
                    break;
                case DoorTypeID.SKT_DT_POCKET:
                    if (DoubleDoor)
                    {   // double pocket
                        prop.ImageResID = "illus.door_pocket_double.png";
                    }
                    else
                    {	// single pocket
                        prop.ImageResID = GetDoorRotatesCW() ? "illus.door_pocket_right.png" : "illus.door_pocket_left.png";
                    }
                    break;
                case DoorTypeID.SKT_DT_OVERHEAD:
                    prop.ImageResID = "illus.door_overhead.png";
                    break;
            }
        }

        /// <summary>
        /// 2-19-13: Based on current values for the window type and shape, assigns the appropriate image/property
        /// to show in the properties and growing data row.
        /// </summary>
        void UpdateWindowImage(Property prop)
        {
            switch (WindowType)
            {
                case WindowStyleID.SKT_WT_FIXED:
                    // Only the generic window style varies its image by shape. The named styles
                    // use one image for every shape.
                    switch (this.Shape)
                    {
                        case WOPShapeID.SKT_WSH_RECT:
                            prop.ImageResID = "illus.window_rect.png";
                            break;
                        case WOPShapeID.SKT_WSH_FLAT_ARCH:
                            prop.ImageResID = "illus.window_flatarch.png";
                            break;
                        case WOPShapeID.SKT_WSH_ROUND_ARCH:
                            prop.ImageResID = "illus.window_roundarch.png";
                            break;
                        case WOPShapeID.SKT_WSH_ROUND:
                            prop.ImageResID = "illus.window_round.png";
                            break;
                        case WOPShapeID.SKT_WSH_OCTAGON:
                            prop.ImageResID = "illus.window_octagon.png";
                            break;
                        case WOPShapeID.SKT_WSH_TRAPEZOID:
                            prop.ImageResID = "illus.window_trap.png";
                            break;
                        case WOPShapeID.SKT_WSH_TRIANGLE:
                            prop.ImageResID = "illus.window_triangle.png";
                            break;
                    }
                    break;
                case WindowStyleID.SKT_WT_HUNG:
                    prop.ImageResID = "illus.window_hung.png";
                    break;
                case WindowStyleID.SKT_WT_HORIZ_SLIDING:
                    prop.ImageResID = "illus.window_horiz_sliding.png";
                    break;
                case WindowStyleID.SKT_WT_CASEMENT:
                    prop.ImageResID = "illus.window_casement.png";
                    break;
            }
        }

        /// <summary>
        /// 2-19-13: Updates the image resource per shape of the opening when no image is available for a specific style.
        /// </summary>
        void UpdateMissingImage(Property prop)
        {
            switch (this.Shape)
            {
                case WOPShapeID.SKT_WSH_RECT:
                    // On an exterior surface a rectangle always uses the plain image. Inside a
                    // wall, an opening that reaches the top of the wall gets its own image.
                    prop.ImageResID = GetOwner().IsA(TypeID.ExteriorSurface)
                        ? "illus.missing_rect.png"
                        : GoesToTopOfWall ? "illus.missing_to_top.png" : "illus.missing_rect.png";
                    break;
                case WOPShapeID.SKT_WSH_FLAT_ARCH:
                    prop.ImageResID = "illus.missing_flatarch.png";
                    break;
                case WOPShapeID.SKT_WSH_ROUND_ARCH:
                    prop.ImageResID = "illus.missing_roundarch.png";
                    break;
                case WOPShapeID.SKT_WSH_ROUND:
                    prop.ImageResID = "illus.missing_round.png";
                    break;
                case WOPShapeID.SKT_WSH_OCTAGON:
                    prop.ImageResID = "illus.missing_octagon.png";
                    break;
                case WOPShapeID.SKT_WSH_TRAPEZOID:
                    prop.ImageResID = "illus.missing_trap.png";
                    break;
                case WOPShapeID.SKT_WSH_TRIANGLE:
                    prop.ImageResID = "illus.missing_triangle.png";
                    break;
            }
        }

        #region Non-override methods

        PointD GetMidPoint()
        {
            Dimensioned owner = this.GetOwner();
            // With no owner there is no wall line, so the origin is returned.
            if (owner == null)
                return PointD.Origin;

            PointD ptA = GetBaseLineEndPoint(0);
            PointD ptB = GetBaseLineEndPoint(1);
            PointD ptResult;

            // On an arced wall the straight chord midpoint would lie off the wall. The centre of
            // the arc piece between the two ends is used instead.
            if (HelperIsArcedWall(owner))
            {
                Arc arc = HelperGetArcInfo(owner);
                Arc arcOpening = arc.GetArcSplitOnPoints(ptA, ptB);
                ptResult = arcOpening.GetCenterPointOnArc();
            }
            else
            {
                ptResult = PointD.GetMidPoint(ptA, ptB);
            }

            return ptResult;
        }
        void UpdatePosition(PointD e0, PointD e1, bool updateAttachmentFlags, bool b, Arc? wallArc)
        {
            // A redraw is requested both before and after the move, so the old and the new
            // footprints are both refreshed.
            ForceRedraw(null);
            // Only X and Y come from the new ends. Each corner keeps its own Z, so the opening's
            // height is kept.
            _centerPoly.P0 = e0.SetZ(_centerPoly.P0.Z);
            _centerPoly.P1 = e1.SetZ(_centerPoly.P1.Z);
            // P2 and P3 repeat the ends in reverse, closing the four-corner outline over the same
            // base line.
            _centerPoly.P2 = e1.SetZ(_centerPoly.P2.Z);
            _centerPoly.P3 = e0.SetZ(_centerPoly.P3.Z);
            UpdateReversedFlag();

            if (updateAttachmentFlags)
                UpdateAttachmentFlags();
            if (wallArc == null)
                _wallArc = null;
            else
                _wallArc = wallArc.Value;
            ForceRedraw(null);
        }

        static bool CheckInsideWall(Dimensioned pWall, int side, Transform trans, Polygon openingPoly)
        {
            Polygons surPolys = HelperGetSurfacePolys(pWall, side);
            Polygon mushOpening = new Polygon(openingPoly);
            // Openings already viewed in elevation are in surface coordinates. Only plan-view
            // openings get the transform before comparison.
            if (!HelperViewedInElevation(pWall))
                mushOpening.Transform(trans);

            int polyCount = surPolys.Count;
            for (int i = 0; i < polyCount; i++)
            {
                Polygon surPoly = surPolys[i];
                // Each surface polygon is transformed in place before the containment test.
                surPoly.Transform(trans);
                // The opening counts as inside when any one surface polygon fully contains it.
                if (surPoly.IsPolyInsidePoly(mushOpening))
                    return true;
            }
            return false;
        }

        bool IsNotOverlappingOtherOpenings()
        {
            Dimensioned owner = GetOwner();
            // An opening with no owner has nothing to collide with and is treated as not
            // overlapping.
            if (owner == null)
                return true;

            Transform trans = new Transform();
            Polygon openingPoly = GetCenterPoly();

            // In plan view the outline is moved into the elevation frame of the viewed surface, so
            // it can be compared with the other openings' outlines.
            if (!HelperViewedInElevation(owner))
            {
                int surface = 0;
                if (owner.IsA(TypeID.WallBase))
                    surface = (owner as WallBase).ViewedSurface;
                HelperGetElevationTransforms(owner, trans, null, surface);
                openingPoly.Transform(trans);
            }

            var boundingCube = openingPoly.GetBoundingCube();
            var openings = HelperGetOpenings(owner);

            // when the wall holds other openings and this one spans the wall end to end from
            // a base height of 0 up to the top of the wall, treat it as overlapping.
            if (openings.Any() && openings.Skip(1).Any() &&
                IsEndAttachedToVertex(owner, 0) &&
                IsEndAttachedToVertex(owner, 1) &&
                this.BaseHeight.EQ0() && GoesToTopOfWall)
            {
                return false;
            }

            // Breaks here when a polygonal interior wall has an opening that has two points coincident with _edge_ points in the
            // ExteriorSurface. 4-30-12: Fixed in AddDimsForInternalXWallWindowsDoors when AddingDimension as an interior dim
            // and creating the new TempDimPair.
            if (DoOtherOpeningsOverlapThisOne(owner, openings, trans, boundingCube))
                    return false;

            // Openings on other walls that share this line are checked too. A count of one means
            // only the owner itself.
            var overLapWalls = this.GetAllOverlapingWalls();
            if (overLapWalls.Count > 1)
            {
                foreach (Dimensioned wall in overLapWalls)
                {
                    if (wall != owner)
                    {
                        var siblingOpenings = HelperGetOpenings(wall);
                        if (DoOtherOpeningsOverlapThisOne(wall, siblingOpenings, trans, boundingCube))
                            return false;
                    }
                }
        }

            return true;
        }

        bool DoOtherOpeningsOverlapThisOne(Dimensioned wall, IEnumerable<WallOpening> openings, Transform trans, in BoundingCube thisBC)
        {
            foreach (WallOpening wop in openings)
            {
                if (wop != this)
                {
                    // Another opening that fills the whole wall, from both end vertices and from
                    // zero base up to the top, overlaps everything.
                    if (wop.IsEndAttachedToVertex(wall, 0) && wop.IsEndAttachedToVertex(wall, 1) &&
                        wop.BaseHeight.EQ0() && wop.GoesToTopOfWall)
                        return true;

                    Polygon polyOp = wop.GetCenterPoly();
                    // The other opening's outline goes through the same transform as this one, so
                    // both boxes are in one frame.
                    if (!HelperViewedInElevation(wop.GetOwner()))
                        polyOp.Transform(trans);
                    BoundingCube cubeOp = polyOp.GetBoundingCube();

                    // when checking for exterior wall overlaps, we need overlaps in planar x and y, not 3d coords
                    if (HelperIsArcedWall(wall))
                    {
                        if (thisBC.Overlaps(cubeOp))
                            return true;
                    }
                    else
                    {
                        if (thisBC.OverlapsXY(cubeOp))
                            return true;
                    }
                }
            }

            return false;
        }

        // this function seems to know what are an opening's default height and width
        bool InternalGetVariable(Dimensioned pWall, string variable, int surface, out double value, bool inSKU, bool includeNonLineItemVariables)
        {
            bool isMetric = GetIsMetric();
            value = 0.0;
            string varUpper = variable;

            // Variable names are matched case-insensitively once any formatting is removed.
            UnformatVarName(ref varUpper);
            varUpper = varUpper.ToUpper();

            if (varUpper.Equals("PC"))
            {
                Polygons pPolys = GetSurfacePolys(pWall, surface);
                value = CalcPerimCeilingInSU(pWall, pPolys, surface);
                // Lengths are worked out in internal units. When inSKU is false they are divided
                // by the linear divisor for the current unit system.
                if (!inSKU)
                    value = value / (isMetric ? 5000d : 1524d);
            }
            else if (varUpper.Equals("PF"))
            {
                Polygons pPolys = GetSurfacePolys(pWall, surface);
                value = CalcPerimFloorInSU(pWall, pPolys, surface);
                if (!inSKU)
                    value = value / (isMetric ? 5000d : 1524d);
            }
            else if (varUpper.Equals("W") || varUpper.Equals("WC") ||
                     varUpper.Equals("SF") || varUpper.Equals("WOSF") ||
                     varUpper.Equals("EWOSF") || varUpper.Equals("WOSFD") ||
                     varUpper.Equals("EWOSFD") || varUpper.Equals("M2"))
            {
                // Only the WOSFD and EWOSFD names pass true for the final argument. The other area
                // names share the same calculation with false.
                value = CalcSurfaceArea(pWall, surface, varUpper.Equals("WOSFD") ||
                                    varUpper.Equals("EWOSFD"));
                if (!inSKU)
                    value = value / (isMetric ? 2.5e+07 : 2.322576e+06);
            }
            else if (varUpper.Equals("P") || varUpper.Equals("WOP") ||
                     varUpper.Equals("EWOP"))
            {
                value = 0;
                bool cornerFound = true;
                Dimensioned owner = GetOwner();
                // For a door inside a wall, the bottom side is left out: width plus two heights
                // gives the top and both legs.
                if (owner == null || owner.IsA(TypeID.WallBase))
                {
                    cornerFound = false; // we haven't done the corner calculation yet
                    var myOpType = this.OpeningType;
                    if (myOpType == WOPTypeID.SKT_WOP_DOOR)
                    {
                        value = Width + (2 * Height);
                    }

                    //  this case is for in wall doors and windows only.
                    else if (myOpType == 0 && this.BaseHeight == 0)
                    {
                        cornerFound = true;
                    }
                    else
                    {
                        Polygon poly = GetShapePoly(); // try using originals, not copies 11/06/08
                        value = poly.GetPerimeterLength();
                    }
                }

                // then find the corner, add those lengths too. only for interior windows greater than flat arch
                if (cornerFound)
                {
                    Polygons pPolys = GetSurfacePolys(pWall, 0);
                    var myOpType = this.OpeningType;
                    PointD pt = PointD.Origin;

                    // For doors and zero-base openings, the Z of the first centre corner marks the
                    // base line. Edges ending at that Z are not counted.
                    if (myOpType == WOPTypeID.SKT_WOP_DOOR ||
                        (myOpType == 0 && this.BaseHeight == 0))
                    {
                        if (!Polygon.NullOrEmpty(_centerPoly))
                            pt = _centerPoly.P0;
                    }

                    foreach (Polygon polygon in pPolys)
                    {
                        if (myOpType == WOPTypeID.SKT_WOP_DOOR ||
                            (myOpType == 0 && this.BaseHeight == 0))
                        {
                            // draw the line from Z of 0 to the base of the window
                            PointD ptMRZ = PointD.Origin;
                            PointD ptLRZ = PointD.Min;

                            if (polygon.Count > 0)
                            {
                                ptMRZ = polygon.P0;
                                ptLRZ = ptMRZ;
                            }

                            foreach (PointD p in polygon)
                            {
                                // An edge is counted unless both of its ends lie on the base Z.
                                // This drops the floor edge along the base.
                                if (!p.Z.EQ(pt.Z) || !ptMRZ.Z.EQ(pt.Z))
                                    value += p.Distance(ptMRZ);
                                ptMRZ = p;
                            }

                            // add the last segment here too if we're on the z plane
                            if (ptLRZ.Z >= 0 && (!ptLRZ.Z.EQ(pt.Z) || !ptMRZ.Z.EQ(pt.Z)))
                                value += ptLRZ.Distance(ptMRZ);
                        }
                        else
                        {
                            value += polygon.GetPerimeterLength();
                        }
                    }
                }

                if (!inSKU)
                    value = value / (isMetric ? 5000d : 1524d);
            }
            else if (varUpper.Equals("LL"))
            {
                value = GetLinearFeetVariable(pWall); // found union
                if (!inSKU)
                    value = value / (isMetric ? 5000d : 1524d);
            }
            else if (varUpper.Equals("LF") || varUpper.Equals("WOLF") ||
                     varUpper.Equals("EWOLF"))
            {
                value = GetLinearFeetVariable(pWall); // found union
                if (!inSKU)
                    value = value / (isMetric ? 5000d : 1524d);
            }
            else if (varUpper.Equals("EA"))
            {
                // Each opening counts as one item.
                value = 1.0;
            }
            else if (includeNonLineItemVariables && varUpper.Equals("OHL"))   // Added 4-10-13
            {
                value = this.GetHeaderLength();
            }
            else if (includeNonLineItemVariables && varUpper.Equals("OFL"))   // Added 4-10-13
            {
                value = this.GetFooterLength();
            }
            else if (includeNonLineItemVariables && varUpper.Equals("OLL"))  // Added 4-10-13
            {
                value = this.GetLegsLength();
            }
            else if (includeNonLineItemVariables && varUpper.Equals("WOH"))
            {
                double conversionFactor = isMetric ? 5000d : 1524d;
                value = this.GetHeightVariable(pWall) / conversionFactor;
            }
            else
            {
                return false;
            }
            return true;
        }

        public double CalcPerimFloorInSU(WallBase wall, bool bUseHighestFloorSide)
        {
            int side = 0;
            double floorZ = 0;
            bool floorFound = false;
            var wallSides = wall.GetWallSurfaces();

            foreach (WallSurface ws in wallSides)
            {
                var poly = ws.GetSurfacePolyNoCopy();
                double minZ = poly.GetMinZ();

                // The first surface always seeds the search. After that, the flag picks the
                // surface with the highest or the lowest floor.
                if (!floorFound ||
                    (bUseHighestFloorSide && minZ > floorZ) ||
                    (!bUseHighestFloorSide && minZ < floorZ))
                {
                    floorFound = true;
                    floorZ = minZ;
                    side = ws.Side;
                }
            }

            Polygons polys = GetSurfacePolys(wall, side);
            return CalcPerimFloorInSU(wall, polys, side);
        }

        public double CalcPerimCeilingInSU(WallBase wall, bool bUseLowestCeilingSide)
        {
            int side = 0;
            bool ceilingFound = false;
            double ceilingZ = 0;
            var wallSides = wall.GetWallSurfaces();

            foreach (WallSurface ws in wallSides)
            {
                var poly = ws.GetSurfacePolyNoCopy();
                double maxZ = poly.GetMaxZ();

                // The first surface always seeds the search. After that, the flag picks the lowest
                // or the highest ceiling.
                if (!ceilingFound ||
                    (bUseLowestCeilingSide && maxZ < ceilingZ) ||
                    (!bUseLowestCeilingSide && maxZ > ceilingZ))
                {
                    ceilingFound = true;
                    ceilingZ = maxZ;
                    side = ws.Side;
                }
            }

            Polygons polys = GetSurfacePolys(wall, side);
            return CalcPerimCeilingInSU(wall, polys, side);
        }

        #endregion // non-override methods

        #region Render optimizations

        public override bool Dirty
        {
            set
            {
                base.Dirty = value;
                // The cached render list is only dropped when the object ends up dirty, so it is
                // rebuilt on the next draw.
                if (Dirty)
                {
                    RenderListClear();
                }
            }
        }

        LineSegs GetOutlineSegs(int side)
        {
            LineSegs outlineSegs = new LineSegs();
            Polygons polys = new Polygons();
            // Arced walls need the shape split into several polygons per side. Straight walls use
            // one polygon built from the centre outline.
            if (HelperIsArcedWall(Parent as Dimensioned))
            {
                GetShapePolys(polys, side);
            }
            else
            {
                Polygon poly = GetShapePoly(_centerPoly);
                polys.Add(poly);
            }
            // No polygons means an empty segment list, so the inspection image draws nothing.
            if (polys.Count == 0)
                return outlineSegs;
            // outline
            foreach (Polygon poly in polys)
            {
                LineSegs segs = poly.GetSides();
                outlineSegs.AddRange(segs);
            }
            return outlineSegs;
        }

        #endregion

        #region IInspectionCache functions

        /// <summary>
        /// Gets cached inspection image for the given "DisplayVars" - caches/recalcs if necessary.
        /// </summary>
        public List<IRenderImageInspectionCache> GetInspectionDrawInfoCache(DisplayParams dp)
        {
            Level level = GetLevel();
            List<IRenderImageInspectionCache> cache = level.GetInspectionDrawCache(ID);
            // A cached entry for this id on the level is returned as is. The outline is only
            // rebuilt when no cache exists.
            if (cache != null)
                return cache;

            // An opening with no parent uses the default id as its parent.
            SktID parentID = Parent?.ID ?? default(SktID);

            LineSegs outlineSegs = GetOutlineSegs(0);            // create it here
            int colorId; double width; int rdrPri; double icolID;
            Level.SetImageInspectionCacheDrawSettings(dp, this, out colorId, out width, out rdrPri, out icolID);
            return Level.BuildImageInspectionCacheAsLines(this.ID, parentID, level, outlineSegs, colorId, width, rdrPri, icolID);
        }
        #endregion IInspectionCache functions
    }
}
