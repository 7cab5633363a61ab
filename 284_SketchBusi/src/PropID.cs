/*
 * Gives each property of an object a fixed int identity and, on most members, a Property
 * attribute. The attribute holds a key string, a cast PROP_TYPE and PROP_GROUP_ID, the CLR type of
 * the value, and in some forms bool flags, a string array or a trailing string. Members come in
 * blocks that start with an explicit value. Between those starts are implicit runs, where each
 * member is the previous value plus one, so the next explicit value caps how long each run can be.
 * Key strings repeat across members, sometimes with identical arguments, so the enum value and not
 * the key is what identifies a property. Nothing here executes, and existing members must keep
 * their numbers because a PropID converts to and from its int.
 */
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
namespace Sketch.Busi {
    /// <summary>
    /// With no base type given, PropID is backed by int, so every value here fits, up to 1415 for
    /// the final member. Casting any int to PropID succeeds even when no member has that value, and
    /// ToString then returns the digits. C# also lets two members share a value, so a misplaced
    /// insertion into an implicit run compiles silently and turns two names into aliases.
    /// </summary>
    public enum PropID
    {
        /// <summary>
        /// As the zero member, NONE is what default(PropID), a new array element or an unset PropID
        /// field reads as. It has no Property attribute, so it carries no key, type or group.
        /// </summary>
        NONE = 0,
        /// <summary>
        /// This is the full seven-argument form: key, PROP_TYPE, PROP_GROUP_ID, value type and
        /// three bools. ID, Group and MainGroup pass the same arguments apart from the key.
        /// PROP_GROUP_ID 2 appears only on these three, on Type and on SNAP_RECORD_IDS.
        /// </summary>
        [Property("SKPROPDEF_ID", (PROP_TYPE) 1, (PROP_GROUP_ID) 2, typeof (int), false, true, false)]
        ID = 1,
        [Property("SKPROPDEF_GROUP", (PROP_TYPE) 1, (PROP_GROUP_ID) 2, typeof (int), false, true, false)]
        Group = 2,
        [Property("SKPROPDEF_MAINGROUP", (PROP_TYPE) 1, (PROP_GROUP_ID) 2, typeof (int), false, true, false)]
        MainGroup = 3,
        /// <summary>
        /// Type uses the form with two trailing bools rather than three, and its value type is the
        /// TypeID enum rather than the int of the three entries above it.
        /// </summary>
        [Property("SKPROPDEF_OBJECT_TYPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 2, typeof (TypeID), false, true)]
        Type = 4,
        /// <summary>
        /// Length, Width and Height use the bare four-argument form with no flags; many dimension
        /// entries below follow the same shape with typeof(double).
        /// </summary>
        [Property("LENGTH", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        Length = 5,
        [Property("WIDTH", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        Width = 6,
        [Property("HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        Height = 7,
        /// <summary>
        /// BaseHeightHeader has no attribute, so any attribute lookup on it finds none, while
        /// BaseHeight right after it has one; the two are separate values, 8 and 9.
        /// </summary>
        BaseHeightHeader = 8,
        [Property("SKPROPDEF_BASE_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        BaseHeight = 9,
        /// <summary>
        /// SubGroup sits in PROP_GROUP_ID 3 with three false flags, the same group and flags as
        /// Name, GroupCode and CustomGroupName, though its value type is int where theirs is
        /// string.
        /// </summary>
        [Property("SKPROPDEF_SUBGROUP", (PROP_TYPE) 5, (PROP_GROUP_ID) 3, typeof (int), false, false, false)]
        SubGroup = 10,
        /// <summary>
        /// Values 11 through 17 are spelled out one by one and none carries an attribute; because
        /// each is explicit, removing one leaves the others' numbers unchanged.
        /// </summary>
        BaseHeightInterior = 11,
        BaseHeightExterior = 12,
        BaseHeightInteriorRoom0 = 13,
        BaseHeightInteriorRoom1 = 14,
        BaseHeightInteriorRoom2 = 15,
        BaseHeightInteriorRoom3 = 16,
        BaseHeightInteriorRoom4 = 17,
        /// <summary>
        /// IsGroup is a bool in group 3 keyed SKPROPDEF_GROUP_BY; the key and the member name
        /// differ, so trace uses by the member rather than by the key text.
        /// </summary>
        [Property("SKPROPDEF_GROUP_BY", (PROP_TYPE) 0, (PROP_GROUP_ID) 3, typeof (bool))]
        IsGroup = 18,
        /// <summary>
        /// ExtendExteriorUp (19) has no attribute and is a separate value from ExtendExteriorSurfUp
        /// (113), which has one.
        /// </summary>
        ExtendExteriorUp = 19,
        /// <summary>
        /// RoofCollarTies and RoofFramingCollarTiePos (230) pass identical attribute arguments, so
        /// the attribute alone cannot tell them apart; only the enum value does.
        /// </summary>
        [Property("SKPROPDEF_INCL_COLLAR_TIES", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (CollarTiePosition), true)]
        RoofCollarTies = 20,
        /// <summary>
        /// GroupType, 21, has no attribute.
        /// </summary>
        GroupType = 21,
        [Property("SKPROPDEF_FLOOR_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        FloorHeight = 22,
        [Property("SKPROPDEF_WALL_THICKNESS", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        WallThickness = 23,
        /// <summary>
        /// Values 24 to 35 mostly use PROP_GROUP_ID 5; FloorAbove at 32 is the exception, with
        /// group 4.
        /// </summary>
        [Property("SKPROPDEF_CEILING_TYPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 5, typeof (CeilingTypeID))]
        CeilingType = 24,
        [Property("SKPROPDEF_CEILING_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 5, typeof (double))]
        CeilingHeight = 25,
        [Property("SKPROPDEF_TALL_WALL", (PROP_TYPE) 3, (PROP_GROUP_ID) 5, typeof (double))]
        TallWall = 26,
        [Property("SKPROPDEF_PEAK_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 5, typeof (double))]
        PeakHeight = 27,
        [Property("SKPROPDEF_DIST_TO_PEAK", (PROP_TYPE) 3, (PROP_GROUP_ID) 5, typeof (double))]
        DistanceToPeak = 28,
        [Property("SKPROPDEF_ATTIC_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 5, typeof (double))]
        AtticHeight = 29,
        [Property("SKPROPDEF_ATTIC_WIDTH", (PROP_TYPE) 3, (PROP_GROUP_ID) 5, typeof (double))]
        AtticWidth = 30,
        [Property("SKPROPDEF_DIST_TO_ATTIC", (PROP_TYPE) 3, (PROP_GROUP_ID) 5, typeof (double))]
        DistanceToAttic = 31,
        /// <summary>
        /// FloorAbove shares its key and value type with SURFACE_ABOVE (331), which adds one
        /// trailing false; matching on the key text finds both.
        /// </summary>
        [Property("SKPROPDEF_RELATION_TO_LEVEL", (PROP_TYPE) 5, (PROP_GROUP_ID) 4, typeof (RELATION_TO_LEVEL))]
        FloorAbove = 32,
        [Property("SKPROPDEF_TRAY_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 5, typeof (double))]
        TrayHeight = 33,
        [Property("SKPROPDEF_DIST_TO_OPENING", (PROP_TYPE) 3, (PROP_GROUP_ID) 5, typeof (double))]
        TrayDistance = 34,
        [Property("SKPROPDEF_DIST_TO_RECESS", (PROP_TYPE) 3, (PROP_GROUP_ID) 5, typeof (double))]
        TrayRecessDistance = 35,
        /// <summary>
        /// FloorColor and FloorTextureID pair PROP_TYPE 6 and 7 in group 11. The same 6/7 pairing
        /// recurs for COLOR/TEXTUREID, RoofColor/RoofTexture and SURFACE_COLOR/SURFACE_TEXTURE.
        /// </summary>
        [Property("SKPROPDEF_COLOR_OF_FLOOR", (PROP_TYPE) 6, (PROP_GROUP_ID) 11, typeof (int))]
        FloorColor = 36,
        [Property("SKPROPDEF_FLOOR_TEXTURE", (PROP_TYPE) 7, (PROP_GROUP_ID) 11, typeof (int))]
        FloorTextureID = 37,
        /// <summary>
        /// FloorConstruction is the last explicit value before an implicit run in which each member
        /// takes the previous value plus one. FloorUserLayDirection is therefore 39, and the run
        /// ends at FloorScreed, 66, directly below Name = 67.
        /// </summary>
        [Property("SKPROPDEF_INCL_FLOOR_CONSTR", (PROP_TYPE) 5, (PROP_GROUP_ID) 12, typeof (FloorConstructionID), true
            )]
        FloorConstruction = 38,
        /// <summary>
        /// FloorUserLayDirection is 39, FloorGroupLayDirection 40 and FloorUseScrap 41. These three
        /// bools, like the fill and overcut entries below, sit in group 13 with one true flag.
        /// </summary>
        [Property("SKPROPDEF_USER_LAY_DIRECTION", (PROP_TYPE) 0, (PROP_GROUP_ID) 13, typeof (bool), true)]
        FloorUserLayDirection,
        [Property("SKPROPDEF_GROUP_LAY_DIRECTION", (PROP_TYPE) 0, (PROP_GROUP_ID) 13, typeof (bool), true)]
        FloorGroupLayDirection,
        [Property("SKPROPDEF_USE_SCRAP", (PROP_TYPE) 0, (PROP_GROUP_ID) 13, typeof (bool), true)]
        FloorUseScrap,
        /// <summary>
        /// RoomExtendExternalSurfDown (42) and its Length entry (43) pass exactly the attribute
        /// arguments of ExtendExternalSurfDown (120) and ExtendExternalSurfDownLength (121), so
        /// each pair differs only by enum value.
        /// </summary>
        [Property("SKPROPDEF_EXTEND_EXT_SURF_DOWN", (PROP_TYPE) 0, (PROP_GROUP_ID) 4, typeof (bool))]
        RoomExtendExternalSurfDown,
        [Property("SKPROPDEF_EXTEND_EXT_SURF_DOWN_LENGTH", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        RoomExtendExternalSurfDownLength,
        /// <summary>
        /// FloorUpholsteredStair is 44 and has no attribute, yet it still uses a number in the run;
        /// deleting it would shift every later implicit member down by one, through FloorScreed.
        /// </summary>
        FloorUpholsteredStair,
        [Property("SKPROPDEF_MAX_FILL_PIECES", (PROP_TYPE) 1, (PROP_GROUP_ID) 13, typeof (int), true)]
        FloorMaxFillPieces,
        [Property("SKPROPDEF_FLOOR_MINIMUM_FILL_CUT", (PROP_TYPE) 3, (PROP_GROUP_ID) 13, typeof (double), true)]
        FloorMinimumFillCut,
        [Property("SKPROPDEF_FLOOR_MINIMUM_FILL_CUT_WIDTH", (PROP_TYPE) 3, (PROP_GROUP_ID) 13, typeof (double), true)]
        FloorMinimumFillCutWidth,
        [Property("SKPROPDEF_FLOOR_SEAM_OVERCUT", (PROP_TYPE) 3, (PROP_GROUP_ID) 13, typeof (double), true)]
        FloorSeamOvercut,
        [Property("SKPROPDEF_FLOOR_ROOM_OVERCUT", (PROP_TYPE) 3, (PROP_GROUP_ID) 13, typeof (double), true)]
        FloorRoomOvercut,
        /// <summary>
        /// FloorFramingJoistSpacing (50) has no attribute. The framing members that follow, 51 to
        /// 55, use group 23, the group that EndBoardFraming and the deck planking, joist and beam
        /// entries also use.
        /// </summary>
        FloorFramingJoistSpacing,
        [Property("SKPROPDEF_FLOOR_JOISTS", (PROP_TYPE) 5, (PROP_GROUP_ID) 23, typeof (string), true)]
        FloorFramingJoists,
        [Property("SKPROPDEF_RIM_BOARD", (PROP_TYPE) 5, (PROP_GROUP_ID) 23, typeof (string), true)]
        FloorFramingRimBoard,
        [Property("SKPROPDEF_FLOOR_SHEATHING", (PROP_TYPE) 5, (PROP_GROUP_ID) 23, typeof (string), true)]
        FloorFramingSheathing,
        [Property("SKPROPDEF_FLOOR_BEAMS", (PROP_TYPE) 5, (PROP_GROUP_ID) 23, typeof (string), true)]
        FloorFramingBeams,
        [Property("SKPROPDEF_FLOOR_DO_BEAMS", (PROP_TYPE) 0, (PROP_GROUP_ID) 23, typeof (bool), true)]
        FloorFramingDoBeams,
        /// <summary>
        /// SlabThickness is 56; the slab entries through SlabHorzSpacing (60) use group 24.
        /// </summary>
        [Property("SKPROPDEF_SLAB_THICKNESS", (PROP_TYPE) 3, (PROP_GROUP_ID) 24, typeof (double), true)]
        SlabThickness,
        [Property("SKPROPDEF_REINFORCED", (PROP_TYPE) 0, (PROP_GROUP_ID) 24, typeof (bool), true)]
        SlabIsReinforced,
        /// <summary>
        /// SlabRebarSize (58) shares its key with RebarSize (87, group 19) and
        /// ConcreteWallRebarSize (109, group 26): the keys match but the groups differ.
        /// SlabVertSpacing and SlabHorzSpacing likewise reuse their keys with ConcreteWallRebarVert
        /// and ConcreteWallRebarHorz.
        /// </summary>
        [Property("SKPROPDEF_REBAR_SIZE", (PROP_TYPE) 5, (PROP_GROUP_ID) 24, typeof (string), true)]
        SlabRebarSize,
        [Property("SKPROPDEF_REBAR_VERT_SPACING", (PROP_TYPE) 3, (PROP_GROUP_ID) 24, typeof (double), true)]
        SlabVertSpacing,
        [Property("SKPROPDEF_REBAR_HORZ_SPACING", (PROP_TYPE) 3, (PROP_GROUP_ID) 24, typeof (double), true)]
        SlabHorzSpacing,
        /// <summary>
        /// BeamBlock through FloorScreed, 61 to 66, each take SquareFootMaterialID in group 18 with
        /// one true flag.
        /// </summary>
        [Property("SKPROPDEF_BEAM_BLOCK", (PROP_TYPE) 5, (PROP_GROUP_ID) 18, typeof (SquareFootMaterialID), true)]
        BeamBlock,
        [Property("SKPROPDEF_INSULATION_BOARD", (PROP_TYPE) 5, (PROP_GROUP_ID) 18, typeof (SquareFootMaterialID), true)]
        InsulationBoard,
        [Property("SKPROPDEF_SLAB", (PROP_TYPE) 5, (PROP_GROUP_ID) 18, typeof (SquareFootMaterialID), true)]
        Slab,
        [Property("SKPROPDEF_SLAB_MESH", (PROP_TYPE) 5, (PROP_GROUP_ID) 18, typeof (SquareFootMaterialID), true)]
        SlabReinforcementMesh,
        [Property("SKPROPDEF_SLAB_REINFORCEMENT", (PROP_TYPE) 5, (PROP_GROUP_ID) 18, typeof (SquareFootMaterialID), true
            )]
        SlabReinforcement,
        /// <summary>
        /// FloorScreed closes the run at 66. Adding a member anywhere between FloorConstruction and
        /// here would push FloorScreed to 67, the value of Name, and the two would silently become
        /// aliases. A new member therefore belongs at an unused explicit value or at the end.
        /// </summary>
        [Property("SKPROPDEF_FLOOR_SCREED", (PROP_TYPE) 5, (PROP_GROUP_ID) 18, typeof (SquareFootMaterialID), true)]
        FloorScreed,

        //GENERAL
        [Property("NAME", (PROP_TYPE) 12, (PROP_GROUP_ID) 3, typeof (string), false, false, false)]
        Name = 67,
        /// <summary>
        /// Name and GroupCode reopen explicit numbering at 67 and 68. From here to
        /// OpeningSideHeight (165) every member has an explicit value, so adding or removing one
        /// does not renumber its neighbours.
        /// </summary>
        [Property("GROUP_CODE", (PROP_TYPE) 4, (PROP_GROUP_ID) 3, typeof (string), false, false, false)]
        GroupCode = 68,
        [Property("SHOW_LABEL", (PROP_TYPE) 0, (PROP_GROUP_ID) 3, typeof (bool))]
        ShowLabel = 69,
        /// <summary>
        /// IsHole, AutoStretch and the Remove entries at 73 to 77 are bools in group 9.
        /// IsFlooringHole (72), between them, is the only member with group 10.
        /// </summary>
        [Property("HOLE", (PROP_TYPE) 0, (PROP_GROUP_ID) 9, typeof (bool))]
        IsHole = 70,
        [Property("AUTO_STRETCH", (PROP_TYPE) 0, (PROP_GROUP_ID) 9, typeof (bool))]
        AutoStretch = 71,
        [Property("FLOORING_HOLE", (PROP_TYPE) 0, (PROP_GROUP_ID) 10, typeof (bool))]
        IsFlooringHole = 72,
        [Property("REMOVE_AREA_BEHIND", (PROP_TYPE) 0, (PROP_GROUP_ID) 9, typeof (bool))]
        RemoveAreaBehind = 73,
        [Property("REMOVE_LINEAR_BEHIND", (PROP_TYPE) 0, (PROP_GROUP_ID) 9, typeof (bool))]
        RemoveLinearBehind = 74,
        [Property("REMOVE_LINEAR_BEHIND_CEILING", (PROP_TYPE) 0, (PROP_GROUP_ID) 9, typeof (bool))]
        RemoveLinearBehindCeiling = 75,
        [Property("REMOVE_FLOOR_BEHIND", (PROP_TYPE) 0, (PROP_GROUP_ID) 9, typeof (bool))]
        RemoveFloorBehind = 76,
        [Property("REMOVE_CEILING_ABOVE", (PROP_TYPE) 0, (PROP_GROUP_ID) 9, typeof (bool))]
        RemoveCeilingAbove = 77,
        /// <summary>
        /// SectorSlope (79) uses the SKPROPDEF_SLOPE_RISE_12 key in group 11; SlopeSingle (188)
        /// reuses that key in group 4 and adds a trailing string.
        /// </summary>
        [Property("SKPROPDEF_SLOPE", (PROP_TYPE) 0, (PROP_GROUP_ID) 11, typeof (bool))]
        IsSloped = 78,
        [Property("SKPROPDEF_SLOPE_RISE_12", (PROP_TYPE) 3, (PROP_GROUP_ID) 11, typeof (double))]
        SectorSlope = 79,
        [Property("SKPROPDEF_THICKNESS", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        Thickness = 80,
        [Property("SKPROPDEF_MISSING_END_TO_END", (PROP_TYPE) 0, (PROP_GROUP_ID) 4, typeof (bool))]
        Missing = 81,
        [Property("SKPROPDEF_GOES_TO_CEILING", (PROP_TYPE) 0, (PROP_GROUP_ID) 4, typeof (bool))]
        ToCeiling = 82,
        [Property("SKPROPDEF_BEARING_WALL", (PROP_TYPE) 0, (PROP_GROUP_ID) 3, typeof (bool))]
        Bearing = 83,
        /// <summary>
        /// FootingConstruction (84) names FootingConstructionID, the value type that
        /// DECK_FOOTING_FRAMED (301) also uses under another key. The footing size, rebar and J-bar
        /// entries at 85 to 90 use group 19.
        /// </summary>
        [Property("SKPROPDEF_INCL_FOOTING_CONSTR", (PROP_TYPE) 5, (PROP_GROUP_ID) 12, typeof (FootingConstructionID),
            true)]
        FootingConstruction = 84,
        [Property("SKPROPDEF_FOOTING_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 19, typeof (double), true)]
        FootingHeight = 85,
        [Property("SKPROPDEF_FOOTING_WIDTH", (PROP_TYPE) 3, (PROP_GROUP_ID) 19, typeof (double), true)]
        FootingWidth = 86,
        [Property("SKPROPDEF_REBAR_SIZE", (PROP_TYPE) 5, (PROP_GROUP_ID) 19, typeof (string), true)]
        RebarSize = 87,
        [Property("SKPROPDEF_RUNS_OF_REBAR", (PROP_TYPE) 1, (PROP_GROUP_ID) 19, typeof (int), true)]
        RebarNumber = 88,
        [Property("SKPROPDEF_JBAR_TYPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 19, typeof (string), true)]
        JBarType = 89,
        [Property("SKPROPDEF_JBAR_SPACING", (PROP_TYPE) 3, (PROP_GROUP_ID) 19, typeof (double), true)]
        Spacing = 90,
        /// <summary>
        /// WallConstruction (91) takes WallConstructionID, the same value type that
        /// RAILING_CONSTRUCTION (306) declares.
        /// </summary>
        [Property("SKPROPDEF_INCL_WALL_CONSTR", (PROP_TYPE) 5, (PROP_GROUP_ID) 12, typeof (WallConstructionID), true)]
        WallConstruction = 91,
        /// <summary>
        /// WallFramingCenters (92) carries no attribute, and neither do WallMetalStudCenters (98)
        /// or RoofFramingCenters (223). RoofFramingCustomCenters (238) is the one centers entry
        /// here that has an attribute.
        /// </summary>
        WallFramingCenters = 92,
        [Property("SKPROPDEF_WALL_STUDS", (PROP_TYPE) 5, (PROP_GROUP_ID) 25, typeof (string), true)]
        WallFramingStuds = 93,
        /// <summary>
        /// Lining (94) sits in group 12 with the construction selectors rather than in group 22
        /// with the WallLining entries at 99 to 101.
        /// </summary>
        [Property("SKPROPDEF_WALL_LINING", (PROP_TYPE) 5, (PROP_GROUP_ID) 12, typeof (string), true)]
        Lining = 94,
        [Property("SKPROPDEF_METAL_STUDS", (PROP_TYPE) 5, (PROP_GROUP_ID) 25, typeof (string), true)]
        WallMetalStuds = 95,
        [Property("SKPROPDEF_HEAD_TRACK", (PROP_TYPE) 5, (PROP_GROUP_ID) 25, typeof (string), true)]
        WallMetalHeadTrack = 96,
        [Property("SKPROPDEF_FLOOR_TRACK", (PROP_TYPE) 5, (PROP_GROUP_ID) 25, typeof (string), true)]
        WallMetalFloorTrack = 97,
        WallMetalStudCenters = 98,
        [Property("SKPROPDEF_LINING_LAYERS", (PROP_TYPE) 5, (PROP_GROUP_ID) 22, typeof (LiningLayerID), true)]
        WallLiningLayers = 99,
        [Property("SKPROPDEF_LINING_BOARD", (PROP_TYPE) 5, (PROP_GROUP_ID) 22, typeof (string), true)]
        WallLiningBoard = 100,
        [Property("SKPROPDEF_LINING_FINISH", (PROP_TYPE) 5, (PROP_GROUP_ID) 22, typeof (string), true)]
        WallLiningFinish = 101,
        [Property("SKPROPDEF_MASONRY_FINISH", (PROP_TYPE) 5, (PROP_GROUP_ID) 21, typeof (string), true)]
        WallMasonryFinish = 102,
        [Property("SKPROPDEF_WALL_HEADERS", (PROP_TYPE) 5, (PROP_GROUP_ID) 25, typeof (string), true)]
        WallFramingHeaders = 103,
        /// <summary>
        /// WallFramingTopPlates and WallFramingTrimmers take their own enum types, TopPlateID and
        /// FrameWallTrimmerStyleID, while most other group 25 framing entries take string.
        /// </summary>
        [Property("SKPROPDEF_WALL_TOP_PLATES", (PROP_TYPE) 5, (PROP_GROUP_ID) 25, typeof (TopPlateID), true)]
        WallFramingTopPlates = 104,
        [Property("SKPROPDEF_WALL_TRIMMER_STYLE", (PROP_TYPE) 5, (PROP_GROUP_ID) 25, typeof (FrameWallTrimmerStyleID),
            true)]
        WallFramingTrimmers = 105,
        [Property("SKPROPDEF_WALL_SHEATHING", (PROP_TYPE) 5, (PROP_GROUP_ID) 25, typeof (string), true)]
        WallFramingSheathing = 106,
        /// <summary>
        /// WallArced is a bool in group 3; ArcHeight (108) is the only member with PROP_GROUP_ID 7.
        /// </summary>
        [Property("SKPROPDEF_ARCED_WALL", (PROP_TYPE) 0, (PROP_GROUP_ID) 3, typeof (bool))]
        WallArced = 107,
        [Property("SKPROPDEF_ARC_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 7, typeof (double))]
        ArcHeight = 108,
        /// <summary>
        /// The concrete wall rebar entries, 109 to 111, repeat the slab rebar keys in group 26.
        /// BlockWallSize (112) is the only member with group 27.
        /// </summary>
        [Property("SKPROPDEF_REBAR_SIZE", (PROP_TYPE) 5, (PROP_GROUP_ID) 26, typeof (string), true)]
        ConcreteWallRebarSize = 109,
        [Property("SKPROPDEF_REBAR_VERT_SPACING", (PROP_TYPE) 3, (PROP_GROUP_ID) 26, typeof (double), true)]
        ConcreteWallRebarVert = 110,
        [Property("SKPROPDEF_REBAR_HORZ_SPACING", (PROP_TYPE) 3, (PROP_GROUP_ID) 26, typeof (double), true)]
        ConcreteWallRebarHorz = 111,
        [Property("SKPROPDEF_CMU_BLOCK_SIZE", (PROP_TYPE) 5, (PROP_GROUP_ID) 27, typeof (BlockSizeID), true)]
        BlockWallSize = 112,
        /// <summary>
        /// ExtendExteriorSurfUp and ExtendInteriorSurfUp are bools in group 3, separate from the
        /// attribute-less ExtendExteriorUp at 19.
        /// </summary>
        [Property("SKPROPDEF_EXTEND_EXT_UP", (PROP_TYPE) 0, (PROP_GROUP_ID) 3, typeof (bool))]
        ExtendExteriorSurfUp = 113,
        [Property("SKPROPDEF_EXTEND_INT_UP", (PROP_TYPE) 0, (PROP_GROUP_ID) 3, typeof (bool))]
        ExtendInteriorSurfUp = 114,
        [Property("SKTPROPDEF_WALL_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        WallHeight = 115,
        [Property("SKTPROPDEF_PARTIAL_MISSING_WALL_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        PartialMissingWallHeight = 116,
        /// <summary>
        /// EndBoardFraming (117) uses group 23 with the floor and deck framing entries, while the
        /// foundation sill entries after it use group 25 with the wall framing.
        /// </summary>
        [Property("SKPROPDEF_END_BOARD_FRAMING", (PROP_TYPE) 5, (PROP_GROUP_ID) 23, typeof (DeckEndBoardFraming), true)]
        EndBoardFraming = 117,
        [Property("SKPROPDEF_FOUNDATION_SILL", (PROP_TYPE) 5, (PROP_GROUP_ID) 25, typeof (string), true)]
        FoundationSillPlate = 118,
        [Property("SKPROPDEF_FOUNDATION_SILL_STATE", (PROP_TYPE) 5, (PROP_GROUP_ID) 25, typeof (FoundationSillID),
            true)]
        FoundationSillState = 119,
        [Property("SKPROPDEF_EXTEND_EXT_SURF_DOWN", (PROP_TYPE) 0, (PROP_GROUP_ID) 4, typeof (bool))]
        ExtendExternalSurfDown = 120,
        [Property("SKPROPDEF_EXTEND_EXT_SURF_DOWN_LENGTH", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        ExtendExternalSurfDownLength = 121,
        /// <summary>
        /// HasRoofFace is in group 3. Railing and HandrailHeight (123, 124) are the only members
        /// with group 20.
        /// </summary>
        [Property("SKPROPDEF_HAS_ROOF_FACE", (PROP_TYPE) 0, (PROP_GROUP_ID) 3, typeof (bool))]
        HasRoofFace = 122,
        [Property("SKPROPDEF_RAILING", (PROP_TYPE) 0, (PROP_GROUP_ID) 20, typeof (bool))]
        Railing = 123,
        [Property("SKPROPDEF_HANDRAIL_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 20, typeof (double))]
        HandrailHeight = 124,
        /// <summary>
        /// The cavity entries, 125 to 127, are the only group 17 members; each takes
        /// FRAME_MATERIAL_ID with one true flag.
        /// </summary>
        [Property("SKPROPDEF_WALL_CAV_BLOCK", (PROP_TYPE) 5, (PROP_GROUP_ID) 17, typeof (FRAME_MATERIAL_ID), true)]
        CavityBlock = 125,
        [Property("SKPROPDEF_WALL_CAV_INSUL", (PROP_TYPE) 5, (PROP_GROUP_ID) 17, typeof (FRAME_MATERIAL_ID), true)]
        CavityInsulation = 126,
        [Property("SKPROPDEF_WALL_CAV_FACING", (PROP_TYPE) 5, (PROP_GROUP_ID) 17, typeof (FRAME_MATERIAL_ID), true)]
        CavityBrickFacing = 127,
        /// <summary>
        /// RailingConstruction (128) shares its key with RAILING_CONSTRUCTION (306) but declares
        /// RailFramingConstructionType, where 306 declares WallConstructionID. One key therefore
        /// maps to two value types, depending on the member.
        /// </summary>
        [Property("SKPROPDEF_RAILING_CONSTRUCTION", (PROP_TYPE) 5, (PROP_GROUP_ID) 12, typeof (RailFramingConstructionType
            ), true)]
        RailingConstruction = 128,
        /// <summary>
        /// FrameHandrail through FrameRailVolute, 129 to 136, and the counts and newel height at
        /// 137 to 139, use group 14 with one true flag.
        /// </summary>
        [Property("SKPROPDEF_RAILING_HANDRAIL", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        FrameHandrail = 129,
        [Property("SKPROPDEF_RAILING_BALUSTERS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        FrameBalusters = 130,
        [Property("SKPROPDEF_RAILING_NEWELS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        FrameNewels = 131,
        [Property("SKPROPDEF_RAILING_FALSE_CAP_TREADS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID),
            true)]
        FrameFalseCapTreads = 132,
        [Property("SKPROPDEF_RAILING_FITTINGS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        FrameFittings = 133,
        [Property("SKPROPDEF_RAILING_SHOE", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        FrameRailShoe = 134,
        [Property("SKPROPDEF_RAILING_WALL_CAP", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        FrameWallCap = 135,
        [Property("SKPROPDEF_RAILING_VOLUTE", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        FrameRailVolute = 136,
        [Property("SKPROPDEF_RAILING_NUM_NEWELS", (PROP_TYPE) 1, (PROP_GROUP_ID) 14, typeof (int), true)]
        FramingNumNewels = 137,
        [Property("SKPROPDEF_RAILING_NUM_FITTINGS", (PROP_TYPE) 1, (PROP_GROUP_ID) 14, typeof (int), true)]
        FramingNumFittings = 138,
        [Property("SKPROPDEF_RAILING_NEWEL_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 14, typeof (double), true)]
        FramingNewelHeight = 139,
        /// <summary>
        /// ExteriorHandrail, ExteriorBaluster, ExteriorNewel and ExteriorFitting (140 to 143) pass
        /// arguments identical to FrameHandrail, FrameBalusters, FrameNewels and FrameFittings. The
        /// attribute gives no way to tell each pair apart, so they are distinguished only by enum
        /// value.
        /// </summary>
        [Property("SKPROPDEF_RAILING_HANDRAIL", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        ExteriorHandrail = 140,
        [Property("SKPROPDEF_RAILING_BALUSTERS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        ExteriorBaluster = 141,
        [Property("SKPROPDEF_RAILING_NEWELS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        ExteriorNewel = 142,
        [Property("SKPROPDEF_RAILING_FITTINGS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        ExteriorFitting = 143,
        /// <summary>
        /// RoofWallConstruction (144) has no attribute, unlike the other Construction selectors in
        /// this enum.
        /// </summary>
        RoofWallConstruction = 144,
        /// <summary>
        /// WallFramingPlates is a bool in group 25. RoofWallSheathing (146) passes exactly the
        /// arguments of WallFramingSheathing (106).
        /// </summary>
        [Property("SKPROPDEF_INCL_ROOF_WALL_PLATES", (PROP_TYPE) 0, (PROP_GROUP_ID) 25, typeof (bool), true)]
        WallFramingPlates = 145,
        [Property("SKPROPDEF_WALL_SHEATHING", (PROP_TYPE) 5, (PROP_GROUP_ID) 25, typeof (string), true)]
        RoofWallSheathing = 146,
        /// <summary>
        /// OverhangOffset and IgnoreRoofWall, 147 and 148, are in group 4.
        /// </summary>
        [Property("SKPROPDEF_OVERHANG_OFFSET", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        OverhangOffset = 147,
        [Property("SKPROPDEF_IGNORE_ROOF_WALL", (PROP_TYPE) 0, (PROP_GROUP_ID) 4, typeof (bool))]
        IgnoreRoofWall = 148,
        /// <summary>
        /// OpeningType (149) starts the run of opening entries that ends at 165; the three Deduct
        /// entries at 150 to 152 have no attribute.
        /// </summary>
        [Property("SKPROPDEF_OPENING_TYPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 3, typeof (WOPTypeID))]
        OpeningType = 149,
        DeductOpeningHeader = 150,
        DeductOpening = 151,
        DeductOpeningIfAreaGreaterThan = 152,
        [Property("SKPROPDEF_SHAPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 4, typeof (WOPShapeID))]
        Shape = 153,
        /// <summary>
        /// WindowType, Grid, DoorType, DoorStyle and DoubleDoor use group 8, while DoorAngle,
        /// DoorSwing, OpeningPos and the opening heights return to group 4.
        /// </summary>
        [Property("SKPROPDEF_WINDOW_TYPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 8, typeof (WindowStyleID))]
        WindowType = 154,
        [Property("SKPROPDEF_WINDOW_GRID", (PROP_TYPE) 0, (PROP_GROUP_ID) 8, typeof (bool))]
        Grid = 155,
        [Property("SKPROPDEF_DOOR_TYPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 8, typeof (DoorTypeID))]
        DoorType = 156,
        [Property("SKPROPDEF_DOOR_STYLE", (PROP_TYPE) 5, (PROP_GROUP_ID) 8, typeof (DoorStyleID))]
        DoorStyle = 157,
        [Property("SKPROPDEF_DOUBLE_DOOR", (PROP_TYPE) 0, (PROP_GROUP_ID) 8, typeof (bool))]
        DoubleDoor = 158,
        [Property("SKPROPDEF_DOOR_ANGLE", (PROP_TYPE) 5, (PROP_GROUP_ID) 4, typeof (DoorAngleID))]
        DoorAngle = 159,
        [Property("SKPROPDEF_DOOR_SWING", (PROP_TYPE) 5, (PROP_GROUP_ID) 4, typeof (DoorSwingID))]
        DoorSwing = 160,
        [Property("SKPROPDEF_OPENING_POS", (PROP_TYPE) 5, (PROP_GROUP_ID) 4, typeof (WOPPosID))]
        OpeningPos = 161,
        /// <summary>
        /// The four opening heights, 162 to 165, are doubles with separate keys for side A, side B,
        /// peak and side.
        /// </summary>
        [Property("SKPROPDEF_WINDOW_SIDE_A_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        OpeningAHeight = 162,
        [Property("SKPROPDEF_WINDOW_SIDE_B_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        OpeningBHeight = 163,
        [Property("SKPROPDEF_WINDOW_PEAK_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        OpeningPeakHeight = 164,
        [Property("SKPROPDEF_WINDOW_SIDE_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        OpeningSideHeight = 165,

        //IT MATERIALS
        CODE = 166,
        /// <summary>
        /// Values 166 to 171 and OPTION_1 (175) have no attribute. COLOR, TEXTUREID and
        /// DISPLAYLAYER between them do, each in group 11.
        /// </summary>
        DESCRIPTION = 167,
        ATTACH_TO = 168,
        SKU = 169,
        ALGORITHM_CALC_ONLY = 170,
        ALGORITHM = 171,
        [Property("SKPROPDEF_MATERIAL_COLOR", (PROP_TYPE) 6, (PROP_GROUP_ID) 11, typeof (int))]
        COLOR = 172,
        [Property("SKPROPDEF_MATERIAL_TEXTURE", (PROP_TYPE) 7, (PROP_GROUP_ID) 11, typeof (int))]
        TEXTUREID = 173,
        [Property("SKPROPDEF_DISPLAYLAYER", (PROP_TYPE) 1, (PROP_GROUP_ID) 11, typeof (int))]
        DISPLAYLAYER = 174,
        OPTION_1 = 175,

        #region ROOF PROP IDS

        /// <summary>
        /// RoofType (176) opens the roof region, which runs to CustomRoofButton (240). Inside it
        /// every member is explicit except SlopesAll and the four members from SlopeLower to
        /// SlopeSame.
        /// </summary>
        [Property("SKPROPDEF_ROOF_TYPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 4, typeof (RoofType))]
        RoofType = 176,

        /// <summary>
        /// EaveHeightSingle to EaveHeightHipD, 177 to 183, carry no attribute.
        /// </summary>
        EaveHeightSingle = 177,
        EaveHeightHeader = 178,
        EaveHeightAll = 179,
        EaveHeightLeft = 180,
        EaveHeightRight = 181,
        EaveHeightHipC = 182,
        EaveHeightHipD = 183,

        /// <summary>
        /// EaveOverhang and RakeOverhang, 184 and 185, are doubles in group 4.
        /// </summary>
        [Property("SKPROPDEF_OVERHANG_EAVE", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        EaveOverhang = 184,
        [Property("SKPROPDEF_OVERHANG_RAKE", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        RakeOverhang = 185,

        // ROOF SLOPES
        Measure = 186,
        /// <summary>
        /// Measure (186) and SlopeHeader (187) carry no attribute, nor do Slope, SlopeLeft and
        /// SlopeRight after SlopeSingle.
        /// </summary>
        SlopeHeader = 187,
        /// <summary>
        /// SlopeSingle introduces the form with a trailing string after the value type. Across
        /// every member here that uses it, each trailing string is different, so unlike the key
        /// strings it belongs to one member only.
        /// </summary>
        [Property("SKPROPDEF_SLOPE_RISE_12", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), "singleSlope")]
        SlopeSingle = 188,
        Slope = 189,
        SlopeLeft = 190,
        SlopeRight = 191,
        /// <summary>
        /// SlopesAll has no number, so it takes SlopeRight + 1 = 192, exactly filling the gap
        /// before the explicit SlopeUpper = 193.
        /// </summary>
        SlopesAll,
        [Property("SKPROPDEF_SLOPE_UPPER", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), "upperSlope")]
        SlopeUpper = 193,
        /// <summary>
        /// From SlopeLower the numbering is implicit again: SlopeLower 194, HipEndSlopeC 195,
        /// HipEndSlopeD 196, SlopeSame 197. This meets RafterLength = 198 with no gap, so one more
        /// member in the run would make SlopeSame 198 and an alias of RafterLength.
        /// </summary>
        [Property("SKPROPDEF_SLOPE_LOWER", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), "lowerSlope")]
        SlopeLower,
        HipEndSlopeC,
        HipEndSlopeD,
        SlopeSame,

        // ROOF RAFTER LENGTHS
        [Property("SKPROPDEF_RAFTER_LENGTH", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), "slopeLength")]
        RafterLength = 198,
        /// <summary>
        /// RafterLeft and RafterRight share the key SKPROPDEF_RAFTER_WITH_REFLABEL. They are told
        /// apart by the string array, {"A"} versus {"B"}, and by their trailing strings; they are
        /// the only members here that pass such an array.
        /// </summary>
        [Property("SKPROPDEF_RAFTER_WITH_REFLABEL", new[] {"A"}, (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double),
            "leftRafterLength")]
        RafterLeft = 199,
        [Property("SKPROPDEF_RAFTER_WITH_REFLABEL", new[] {"B"}, (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double),
            "rightRafterLength")]
        RafterRight = 200,
        [Property("SKPROPDEF_RAFTER_LENGTH_UPPER", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double),
            "upperRafterLength")]
        RafterLengthUpper = 201,
        [Property("SKPROPDEF_RAFTER_LENGTH_LOWER", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double),
            "lowerRafterLength")]
        RafterLengthLower = 202,

        // HIP ROOF
        [Property("SKPROPDEF_HIP_ENDS", (PROP_TYPE) 5, (PROP_GROUP_ID) 4, typeof (HIP_TYPE))]
        HipEnds = 203,
        /// <summary>
        /// HalfHip is a bool and HipEnds above it takes HIP_TYPE, both in group 4.
        /// </summary>
        [Property("SKPROPDEF_HALF_HIP", (PROP_TYPE) 0, (PROP_GROUP_ID) 4, typeof (bool))]
        HalfHip = 204,
        /// <summary>
        /// HipWidth and HipLength (214) carry trailing strings; DutchGableHeight and BarrelHeight
        /// use the plain four-argument form.
        /// </summary>
        [Property("SKPROPDEF_HIP_WIDTH", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), "hipWidth")]
        HipWidth = 205,

        [Property("SKPROPDEF_DUTCH_GABLE_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        DutchGableHeight = 206,

        // BARREL ROOF
        [Property("SKPROPDEF_BARREL_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        BarrelHeight = 207,

        // PROP GROUP ESTABLISH RIDGE
        RidgeHeader = 208,
        /// <summary>
        /// RidgeHeader through RidgeLength, 208 to 213, carry no attribute.
        /// </summary>
        PeakHeader = 209,
        RidgeHeight = 210,
        RidgeLeft = 211,
        RidgeRight = 212,
        RidgeLength = 213,

        // HIP ROOF
        [Property("SKPROPDEF_HIP_LENGTH", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), "hipLength")]
        HipLength = 214,

        // TURRET
        [Property("SKPROPDEF_SEGMENT_COUNT", (PROP_TYPE) 1, (PROP_GROUP_ID) 4, typeof (int), "segmentCount")]
        SegmCount = 215,
        /// <summary>
        /// SegmCount, EdgeLength and Radius use the trailing-string form; SegmCount is the only one
        /// of the three whose value type is int.
        /// </summary>
        [Property("SKPROPDEF_TURRET_EDGE", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), "edgeLength")]
        EdgeLength = 216,
        [Property("SKPROPDEF_RADIUS", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), "radius")]
        Radius = 217,
        /// <summary>
        /// PeakHeights (218) reuses the SKPROPDEF_PEAK_HEIGHT key of PeakHeight (27) but sits in
        /// group 4 instead of 5 and adds a trailing string, so one key serves two separate
        /// properties.
        /// </summary>
        [Property("SKPROPDEF_PEAK_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), "peakHeight")]
        PeakHeights = 218,

        /// <summary>
        /// RoofSpan and the upper and lower ridge entries, 219 to 222, are doubles in group 4, each
        /// with its own trailing string.
        /// </summary>
        [Property("SKPROPDEF_ROOF_SPAN", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), "roofSpan")]
        RoofSpan = 219,
        [Property("SKPROPDEF_RIDGE_UPPER_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), "ridgeUpperHeight")]
        UpperRidgeHeight = 220,
        [Property("SKPROPDEF_RIDGE_LOWER_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), "ridgeLowerHeight")
        ]
        LowerRidgeHeight = 221,
        [Property("SKPROPDEF_RIDGE_LOWER_DIST_TO", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double),
            "ridgeLowerDistanceTo")]
        LowerRidgeDistance = 222,
        /// <summary>
        /// RoofFramingCenters (223) carries no attribute; the framing entries 224 to 231 use group
        /// 14 with one true flag.
        /// </summary>
        RoofFramingCenters = 223,
        [Property("SKPROPDEF_COMMON_RAFTERS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        RoofFramingCommonRafter = 224,
        [Property("SKPROPDEF_RIDGE", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        RoofFramingRidgeBeam = 225,
        [Property("SKPROPDEF_RIDGE_COUNT", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (int), true)]
        RoofFramingRidgeBeamCount = 226,
        [Property("SKPROPDEF_HIPVALLEY_RAFTERS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        RoofFramingHipRafter = 227,
        [Property("SKPROPDEF_HIPVALLEY_RAFTERS_COUNT", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (int), true)]
        RoofFramingRafterHipCount = 228,
        [Property("SKPROPDEF_COLLAR_TIES", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        RoofFramingCollarTie = 229,
        [Property("SKPROPDEF_INCL_COLLAR_TIES", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (CollarTiePosition), true)]
        RoofFramingCollarTiePos = 230,
        [Property("SKPROPDEF_ROUGH_FASCIA", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        RoofFramingSubFacia = 231,
        /// <summary>
        /// RoofFramingType and RoofSheathing move to group 12 with the other construction
        /// selectors; RoofFramingType takes RoofConstruction.
        /// </summary>
        [Property("SKPROPDEF_INCL_ROOF_FRAMING", (PROP_TYPE) 5, (PROP_GROUP_ID) 12, typeof (RoofConstruction), true)]
        RoofFramingType = 232,
        [Property("SKPROPDEF_ROOF_SHEATHING", (PROP_TYPE) 5, (PROP_GROUP_ID) 12, typeof (string), true)]
        RoofSheathing = 233,
        [Property("SKPROPDEF_ROOF_COLOR", (PROP_TYPE) 6, (PROP_GROUP_ID) 11, typeof (int))]
        RoofColor = 234,
        [Property("SKPROPDEF_ROOF_TEXTURE", (PROP_TYPE) 7, (PROP_GROUP_ID) 11, typeof (int))]
        RoofTexture = 235,
        /// <summary>
        /// ExtendRoofWalls and RoofWallHeight, 236 and 237, carry no attribute.
        /// </summary>
        ExtendRoofWalls = 236,
        RoofWallHeight = 237,
        /// <summary>
        /// RoofFramingCustomCenters and RoofFramingTrussPlies return to group 14 with one true
        /// flag.
        /// </summary>
        [Property("SKPROPDEF_CUSTOM_ROOF_CENTERS", (PROP_TYPE) 3, (PROP_GROUP_ID) 14, typeof (double), true)]
        RoofFramingCustomCenters = 238,
        [Property("SKPROPDEF_ROOF_TRUSS_PLIES", (PROP_TYPE) 1, (PROP_GROUP_ID) 14, typeof (int), true)]
        RoofFramingTrussPlies = 239,
        [Property("SKPROPDEF_CUSTOM_ROOF_BTN", (PROP_TYPE) 11, (PROP_GROUP_ID) 4, typeof (int))]
        CustomRoofButton = 240,
        #endregion
        /// <summary>
        /// UpperEaveHeight and LOWER_EAVE_HEIGHT (241, 242) sit after the roof region's end and
        /// carry no attribute.
        /// </summary>
        UpperEaveHeight = 241,
        LOWER_EAVE_HEIGHT = 242,
        /// <summary>
        /// RoofLineType (243) shares the SKPROPDEF_LINE_TYPE key with ROOF_LINE_TYPE (320). This
        /// one declares int and two bools; the other declares RoofWireLineType and one bool.
        /// </summary>
        [Property("SKPROPDEF_LINE_TYPE", (PROP_TYPE) 1, (PROP_GROUP_ID) 3, typeof (int), false, true)]
        RoofLineType = 243,

        #region STAIR PROP IDS

        /// <summary>
        /// RISER_COUNT (244) opens the stair region, which runs to STAIR_WRAP_TREAD (277) with
        /// every value explicit. The stair measures mostly use group 6 and the framing materials
        /// use group 14.
        /// </summary>
        [Property("NO_OF_RISERS", (PROP_TYPE) 1, (PROP_GROUP_ID) 6, typeof (int))]
        RISER_COUNT = 244,
        [Property("SKPROPDEF_RISER_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 6, typeof (double))]
        RISER_HEIGHT = 245,
        [Property("SKPROPDEF_TOTAL_RISE", (PROP_TYPE) 3, (PROP_GROUP_ID) 6, typeof (double))]
        TOTAL_RISE = 246,
        [Property("SKPROPDEF_TREAD_DEPTH", (PROP_TYPE) 4, (PROP_GROUP_ID) 6, typeof (string))]
        TREAD_DEPTH = 247,
        [Property("SKPROPDEF_TREAD_OVERHANG", (PROP_TYPE) 3, (PROP_GROUP_ID) 6, typeof (double))]
        TREAD_OVERHANG = 248,
        [Property("SKPROPDEF_CALC_SURFACES_ABOVE", (PROP_TYPE) 0, (PROP_GROUP_ID) 6, typeof (bool))]
        CALC_ABOVE_SURF = 249,
        [Property("SKPROPDEF_ANGLED_TREADS", (PROP_TYPE) 0, (PROP_GROUP_ID) 6, typeof (bool))]
        ANGLED_TREADS = 250,
        /// <summary>
        /// CEILING_HEIGHT_HEADER, HEIGHT_TOP, HEIGHT_BASE and HEIGHT_LEVEL (251 to 254) carry no
        /// attribute.
        /// </summary>
        CEILING_HEIGHT_HEADER = 251,
        HEIGHT_TOP = 252,
        HEIGHT_BASE = 253,
        HEIGHT_LEVEL = 254,
        /// <summary>
        /// STEP_LENGTH uses group 5, unlike the group 6 stair measures around it.
        /// </summary>
        [Property("SKPROPDEF_STEP_LENGTH", (PROP_TYPE) 3, (PROP_GROUP_ID) 5, typeof (double))]
        STEP_LENGTH = 255,
        [Property("SKPROPDEF_TREAD_THICKNESS", (PROP_TYPE) 3, (PROP_GROUP_ID) 6, typeof (double))]
        TREAD_THICKNESS = 256,
        [Property("SKPROPDEF_RAIL_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 6, typeof (double))]
        RAIL_HEIGHT = 257,
        /// <summary>
        /// STAIRCASE_CONSTRUCTION selects a StaircaseFramingConstructionType in group 12; the SFRM_
        /// entries from 259 to 267 follow in group 14 with one true flag.
        /// </summary>
        [Property("SKPROPDEF_INCL_STAIRCASE_FRAMING", (PROP_TYPE) 5, (PROP_GROUP_ID) 12,
            typeof (StaircaseFramingConstructionType), true)]
        STAIRCASE_CONSTRUCTION = 258,
        [Property("SKPROPDEF_STAIRCASE_ROUGH_STRINGERS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (string), true)]
        SFRM_ROUGH_STRINGERS = 259,
        [Property("SKPROPDEF_STAIRCASE_RISERS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (string), true)]
        SFRM_RISERS = 260,
        [Property("SKPROPDEF_STAIRCASE_TREADS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (string), true)]
        SFRM_TREADS = 261,
        [Property("SKPROPDEF_STAIRCASE_FINISHED_TREADS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (string), true)]
        SFRM_FINISHED_TREADS = 262,
        [Property("SKPROPDEF_STAIRCASE_STARTING_STEP", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (string), true)]
        SFRM_STARTING_STEP = 263,
        [Property("SKPROPDEF_STAIRCASE_SKIRT_WALL", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (string), true)]
        SFRM_SKIRT_WALL = 264,
        [Property("SKPROPDEF_STAIRCASE_SKIRT_OPEN", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (string), true)]
        SFRM_SKIRT_OPEN = 265,
        /// <summary>
        /// SFRM_FINISH_STRINGERS is the only SFRM_ material entry that declares FRAME_MATERIAL_ID;
        /// those from 259 to 265 declare string.
        /// </summary>
        [Property("SKPROPDEF_STAIRCASE_FINISH_STRINGERS", (PROP_TYPE) 5, (PROP_GROUP_ID) 14,
            typeof (FRAME_MATERIAL_ID),
            true)]
        SFRM_FINISH_STRINGERS = 266,
        [Property("SKPROPDEF_STAIRCASE_NUM_STRINGERS", (PROP_TYPE) 1, (PROP_GROUP_ID) 14, typeof (int), true)]
        SFRM_NUM_STRINGERS = 267,
        /// <summary>
        /// SHOW_STAIRCASE_REF_WIN and SHOW_STAIRCASE_RAILING_REF_WIN (268, 269) pass identical
        /// arguments, so only their values distinguish them.
        /// </summary>
        [Property("PROPGROUPID_FRAMING", (PROP_TYPE) 10, (PROP_GROUP_ID) 14, typeof (int), true)]
        SHOW_STAIRCASE_REF_WIN = 268,
        [Property("PROPGROUPID_FRAMING", (PROP_TYPE) 10, (PROP_GROUP_ID) 14, typeof (int), true)]
        SHOW_STAIRCASE_RAILING_REF_WIN = 269,
        [Property("SKPROPDEF_STAIRCASE_EXTERIOR", (PROP_TYPE) 0, (PROP_GROUP_ID) 6, typeof (bool), true)]
        EXTERIOR = 270,
        [Property("SKPROPDEF_TREAD_BASE_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 6, typeof (double))]
        TREAD_BASE_HEIGHT = 271,
        /// <summary>
        /// STAIR_OVERCUT and STAIR_WRAP_TREAD are in group 13, with the flooring fill and overcut
        /// entries at 45 to 49.
        /// </summary>
        [Property("SKPROPDEF_STAIR_OVERCUT", (PROP_TYPE) 3, (PROP_GROUP_ID) 13, typeof (double))]
        STAIR_OVERCUT = 272,
        /// <summary>
        /// FLOORING_CUT_METHOD_HEADER, FLOORING_CUT_METHOD and NUMBER_OF_CUTS (273 to 275) carry no
        /// attribute.
        /// </summary>
        FLOORING_CUT_METHOD_HEADER = 273,
        FLOORING_CUT_METHOD = 274,
        NUMBER_OF_CUTS = 275,
        [Property("SKPROPDEF_STAIR_OPEN", (PROP_TYPE) 0, (PROP_GROUP_ID) 6, typeof (bool))]
        STAIR_OPEN = 276,
        [Property("SKPROPDEF_STAIR_WRAP_TREADS", (PROP_TYPE) 0, (PROP_GROUP_ID) 13, typeof (bool))]
        STAIR_WRAP_TREAD = 277,
        #endregion

        /// <summary>
        /// COUNT, EDGES, AREA, VOLUME and QUANTITY are unnumbered and take 278 to 282 after
        /// STAIR_WRAP_TREAD = 277, ending one below SHEATHING = 283. A sixth member here would
        /// collide with SHEATHING.
        /// </summary>
        COUNT,
        EDGES,
        AREA,
        VOLUME,
        QUANTITY,

        //DECK
        [Property("SHEATHING", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (string), true)]
        SHEATHING = 283,
        /// <summary>
        /// The deck entries run from SHEATHING (283) to SC_WALL_TYPE (317), all explicit. Planking,
        /// joist and beam entries use group 23, posts and footings use group 19, and the railing
        /// entries from 307 use group 14.
        /// </summary>
        [Property("SKPROPDEF_DECK_FACING_BOARD", (PROP_TYPE) 5, (PROP_GROUP_ID) 23, typeof (FRAME_MATERIAL_ID), true)]
        FACING_BOARD = 284,
        [Property("SKPROPDEF_DECK_POST_FOOTING", (PROP_TYPE) 5, (PROP_GROUP_ID) 19, typeof (FootingMaterialID), true)]
        POST_FOOTING = 285,
        [Property("SKPROPDEF_DECK_PLANKING", (PROP_TYPE) 5, (PROP_GROUP_ID) 23, typeof (FRAME_MATERIAL_ID), true)]
        PLANKING = 286,
        [Property("SKPROPDEF_DECK_PLANK_ANGLE", (PROP_TYPE) 1, (PROP_GROUP_ID) 23, typeof (int), true)]
        PLANK_ANGLE = 287,
        [Property("SKPROPDEF_DECK_PLANK_SPACING_DIST", (PROP_TYPE) 3, (PROP_GROUP_ID) 23, typeof (double), true)]
        PLANK_SPACING_DIST = 288,
        [Property("SKPROPDEF_DECK_JOISTS", (PROP_TYPE) 5, (PROP_GROUP_ID) 23, typeof (FRAME_MATERIAL_ID), true)]
        JOISTS = 289,
        [Property("SKPROPDEF_DECK_BEAM", (PROP_TYPE) 5, (PROP_GROUP_ID) 23, typeof (FRAME_MATERIAL_ID), true)]
        BEAM = 290,
        /// <summary>
        /// BEAM_FRAMING (291) has no attribute.
        /// </summary>
        BEAM_FRAMING = 291,
        [Property("SKPROPDEF_DECK_LEDGER_BOLT_SPACING", (PROP_TYPE) 3, (PROP_GROUP_ID) 23, typeof (double), true)]
        LEDGER_BOLT_SPACING = 292,
        [Property("SKPROPDEF_DECK_BEAM_SPACING", (PROP_TYPE) 5, (PROP_GROUP_ID) 23, typeof (FramingCenterBeamID), true)]
        BEAM_SPACING = 293,
        [Property("SKPROPDEF_DECK_NUM_BEAM_MEMBERS", (PROP_TYPE) 1, (PROP_GROUP_ID) 23, typeof (int), true)]
        NUM_BEAM_MEMBERS = 294,
        [Property("SKPROPDEF_DECK_POST", (PROP_TYPE) 5, (PROP_GROUP_ID) 19, typeof (FRAME_MATERIAL_ID), true)]
        POST = 295,
        [Property("SKPROPDEF_DECK_POST_DEPTH", (PROP_TYPE) 3, (PROP_GROUP_ID) 19, typeof (double), true)]
        POST_DEPTH = 296,
        [Property("SKPROPDEF_DECK_FOOTING_DEPTH", (PROP_TYPE) 3, (PROP_GROUP_ID) 19, typeof (double), true)]
        FOOTING_DEPTH = 297,
        [Property("SKPROPDEF_DECK_FOOTING_DIAMETER", (PROP_TYPE) 3, (PROP_GROUP_ID) 19, typeof (double), true)]
        FOOTING_DIAMETER = 298,
        [Property("SKPROPDEF_DECK_FOOTING_POST_SPACING", (PROP_TYPE) 3, (PROP_GROUP_ID) 19, typeof (double), true)]
        FOOTING_POST_SPACING = 299,
        /// <summary>
        /// DECK_FRAMED and DECK_FOOTING_FRAMED take FloorConstructionID and FootingConstructionID,
        /// the value types of FloorConstruction (38) and FootingConstruction (84), under their own
        /// keys.
        /// </summary>
        [Property("SKPROPDEF_INCL_DECK_CONSTR", (PROP_TYPE) 5, (PROP_GROUP_ID) 12, typeof (FloorConstructionID), true)]
        DECK_FRAMED = 300,
        [Property("SKPROPDEF_INCL_DECK_FOOTING", (PROP_TYPE) 5, (PROP_GROUP_ID) 12, typeof (FootingConstructionID), true
            )]
        DECK_FOOTING_FRAMED = 301,
        /// <summary>
        /// These three keys use a PROPID_ prefix rather than SKPROPDEF_; their value types are int,
        /// int and bool, all in group 19.
        /// </summary>
        [Property("PROPID_DECK_NUM_FOOTING_POSTS", (PROP_TYPE) 1, (PROP_GROUP_ID) 19, typeof (int), true)]
        DECK_NUM_FOOTING_POSTS = 302,
        [Property("PROPID_DECK_NUM_FOOTINGS", (PROP_TYPE) 1, (PROP_GROUP_ID) 19, typeof (int), true)]
        DECK_NUM_FOOTINGS = 303,
        [Property("PROPID_DECK_USE_FOOTING_COUNT", (PROP_TYPE) 0, (PROP_GROUP_ID) 19, typeof (bool), true)]
        DECK_USE_FOOTING_COUNT = 304,
        /// <summary>
        /// DECK_HOLE_FRAMING (305) has no attribute.
        /// </summary>
        DECK_HOLE_FRAMING = 305,
        [Property("SKPROPDEF_RAILING_CONSTRUCTION", (PROP_TYPE) 5, (PROP_GROUP_ID) 12, typeof (WallConstructionID), true)]
        RAILING_CONSTRUCTION = 306,
        [Property("SKPROPDEF_DECK_RAIL_CAP", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        RAILING_CAP = 307,
        [Property("SKPROPDEF_DECK_RAIL_SHOE", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        RAILING_SHOE = 308,
        [Property("SKPROPDEF_DECK_HAND_RAIL", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        HAND_RAILING_TYPE = 309,
        [Property("SKPROPDEF_DECK_BALUSTER", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        BALUSTER_TYPE = 310,
        /// <summary>
        /// RAILING_ORIENTATION declares a nested type, RailOrientation inside
        /// RailFramingExteriorEnums, as its value type.
        /// </summary>
        [Property("SKPROPDEF_DECK_RAIL_ORIENTATION", (PROP_TYPE) 5, (PROP_GROUP_ID) 14,
            typeof (RailFramingExteriorEnums.RailOrientation), true)]
        RAILING_ORIENTATION = 311,
        [Property("SKPROPDEF_DECK_BALUSTER_SPACING", (PROP_TYPE) 3, (PROP_GROUP_ID) 14, typeof (double), true)]
        BALUSTER_SPACING = 312,
        [Property("SKPROPDEF_DECK_RAIL_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 14, typeof (double), true)]
        RAILING_HEIGHT = 313,
        [Property("SKPROPDEF_DECK_RAIL_SHOE_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 14, typeof (double), true)]
        RAILING_SHOE_HEIGHT = 314,
        [Property("SKPROPDEF_DECK_RAIL_POST_SPACING", (PROP_TYPE) 3, (PROP_GROUP_ID) 14, typeof (double), true)]
        POST_SPACING = 315,
        [Property("SKPROPDEF_DECK_POST_TYPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 14, typeof (FRAME_MATERIAL_ID), true)]
        RAILING_POST_TYPE = 316,
        /// <summary>
        /// SC_WALL_TYPE (317) takes StaircaseWallType in group 4 and is the last deck entry before
        /// the fence members.
        /// </summary>
        [Property("SKPROPDEF_SC_WALL_TYPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 4, typeof (StaircaseWallType))]
        SC_WALL_TYPE = 317,

        // FENCE
        [Property("SKPROPDEF_FENCE_CONSTR", (PROP_TYPE) 5, (PROP_GROUP_ID) 12, typeof (FenceConstructionID), true)]
        FENCE_CONSTRUCTION = 318,
        /// <summary>
        /// FENCE_MATERIAL is the only group 16 member; FENCE_CONSTRUCTION above it follows the
        /// construction-selector shape in group 12.
        /// </summary>
        [Property("SKPROPDEF_FENCE_MATERIAL", (PROP_TYPE) 5, (PROP_GROUP_ID) 16, typeof (FRAME_MATERIAL_ID), true)]
        FENCE_MATERIAL = 319,

        // ROOF LINE
        [Property("SKPROPDEF_LINE_TYPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 3, typeof (RoofWireLineType), false)]
        ROOF_LINE_TYPE = 320,
        /// <summary>
        /// ROOF_LINE_PARENT_FACE declares long as its value type, the only 64-bit type named here,
        /// with three false flags.
        /// </summary>
        [Property("SKPROPDEF_PARENT_FACE", (PROP_TYPE) 5, (PROP_GROUP_ID) 3, typeof (long), false, false, false)]
        ROOF_LINE_PARENT_FACE = 321,
        /// <summary>
        /// WireFaceHeight uses the SKPROPDEF_EAVE_HEIGHT key with a trailing string, while the
        /// EaveHeight members at 177 to 183 carry no attribute at all.
        /// </summary>
        [Property("SKPROPDEF_EAVE_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), "wireFaceHeight")]
        WireFaceHeight = 322,
        [Property("SKPROPDEF_SURFACE_ROOF_TRIM", (PROP_TYPE) 5, (PROP_GROUP_ID) 3, typeof (ExteriorSurfaceTrimRoofs),
            false)]
        SURFACE_ROOF_TRIM = 323,
        [Property("SKPROPDEF_SURFACE_OVERHANG_TRIM", (PROP_TYPE) 0, (PROP_GROUP_ID) 3, typeof (bool), false)]
        SURFACE_OVERHANG_TRIM = 324,
        /// <summary>
        /// The parapet entries, 325 to 327, are the only group 31 members, each with one false
        /// flag.
        /// </summary>
        [Property("SKPROPDEF_SURFACE_PARAPET_TYPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 31, typeof (ParapetTypeID), false)]
        SURFACE_PARAPET_TYPE = 325,
        [Property("SKPROPDEF_SURFACE_PARAPET_THICKNESS", (PROP_TYPE) 3, (PROP_GROUP_ID) 31, typeof (double), false)]
        SURFACE_PARAPET_THICKNESS = 326,
        [Property("SKPROPDEF_SURFACE_PARAPET_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 31, typeof (double), false)]
        SURFACE_PARAPET_HEIGHT = 327,
        /// <summary>
        /// SURFACE_COLOR and SURFACE_TEXTURE are followed by the surface offset, level relation and
        /// height entries at 330 to 332, each in group 4 with one false flag.
        /// </summary>
        [Property("SKPROPDEF_SURFACE_COLOR", (PROP_TYPE) 6, (PROP_GROUP_ID) 11, typeof (int))]
        SURFACE_COLOR = 328,
        [Property("SKPROPDEF_SURFACE_TEXTURE", (PROP_TYPE) 7, (PROP_GROUP_ID) 11, typeof (int))]
        SURFACE_TEXTURE = 329,
        [Property("SKPROPDEF_SURFACE_BASE_HEIGHT_OFFSET", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), false)]
        SURFACE_BASE_HEIGHT_OFFSET = 330,
        [Property("SKPROPDEF_RELATION_TO_LEVEL", (PROP_TYPE) 5, (PROP_GROUP_ID) 4, typeof (RELATION_TO_LEVEL), false)]
        SURFACE_ABOVE = 331,
        [Property("SKPROPDEF_SURFACE_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double), false)]
        SURFACE_HEIGHT = 332,
        /// <summary>
        /// SNAP_RECORD_IDS is a string in group 2 with the same three flags as ID, Group and
        /// MainGroup.
        /// </summary>
        [Property("SKPROPDEF_SNAP_RECORD_IDS", (PROP_TYPE) 4, (PROP_GROUP_ID) 2, typeof (string), false, true, false)]
        SNAP_RECORD_IDS = 333,
        /// <summary>
        /// CustomGroupName is the last explicit value (334) before FasciaThicknes (335) and
        /// SHOW_ABBREVIATED_NAMES (336), which fill the gap up to VARIABLE0 = 337.
        /// </summary>
        [Property("CUSTOM_GROUP_NAME", (PROP_TYPE) 5, (PROP_GROUP_ID) 3, typeof (string), false, false, false)]
        CustomGroupName = 334,
        [Property("SKPROPDEF_FASCIA_THICKNESS", (PROP_TYPE) 3, (PROP_GROUP_ID) 3, typeof (double))]
        FasciaThicknes,
        /// <summary>
        /// SHOW_ABBREVIATED_NAMES is the only group 32 member.
        /// </summary>
        [Property("SHOW_ABBREVIATED_NAMES", (PROP_TYPE) 0, (PROP_GROUP_ID) 32, typeof (bool), false)]
        SHOW_ABBREVIATED_NAMES,
        /// <summary>
        /// VARIABLE0 to VARIABLE40 use the overload that takes only a PROP_GROUP_ID, 30, so they
        /// carry no key, value type or flags. VARIABLE0 is 337, and each following one adds one.
        /// </summary>
        [Property((PROP_GROUP_ID) 30)] VARIABLE0 = 337,
        [Property((PROP_GROUP_ID) 30)] VARIABLE1,
        [Property((PROP_GROUP_ID) 30)] VARIABLE2,
        [Property((PROP_GROUP_ID) 30)] VARIABLE3,
        [Property((PROP_GROUP_ID) 30)] VARIABLE4,
        [Property((PROP_GROUP_ID) 30)] VARIABLE5,
        [Property((PROP_GROUP_ID) 30)] VARIABLE6,
        [Property((PROP_GROUP_ID) 30)] VARIABLE7,
        [Property((PROP_GROUP_ID) 30)] VARIABLE8,
        [Property((PROP_GROUP_ID) 30)] VARIABLE9,
        [Property((PROP_GROUP_ID) 30)] VARIABLE10,
        [Property((PROP_GROUP_ID) 30)] VARIABLE11,
        [Property((PROP_GROUP_ID) 30)] VARIABLE12,
        [Property((PROP_GROUP_ID) 30)] VARIABLE13,
        [Property((PROP_GROUP_ID) 30)] VARIABLE14,
        [Property((PROP_GROUP_ID) 30)] VARIABLE15,
        [Property((PROP_GROUP_ID) 30)] VARIABLE16,
        [Property((PROP_GROUP_ID) 30)] VARIABLE17,
        [Property((PROP_GROUP_ID) 30)] VARIABLE18,
        [Property((PROP_GROUP_ID) 30)] VARIABLE19,
        [Property((PROP_GROUP_ID) 30)] VARIABLE20,
        [Property((PROP_GROUP_ID) 30)] VARIABLE21,
        [Property((PROP_GROUP_ID) 30)] VARIABLE22,
        [Property((PROP_GROUP_ID) 30)] VARIABLE23,
        [Property((PROP_GROUP_ID) 30)] VARIABLE24,
        [Property((PROP_GROUP_ID) 30)] VARIABLE25,
        [Property((PROP_GROUP_ID) 30)] VARIABLE26,
        [Property((PROP_GROUP_ID) 30)] VARIABLE27,
        [Property((PROP_GROUP_ID) 30)] VARIABLE28,
        [Property((PROP_GROUP_ID) 30)] VARIABLE29,
        [Property((PROP_GROUP_ID) 30)] VARIABLE30,
        [Property((PROP_GROUP_ID) 30)] VARIABLE31,
        [Property((PROP_GROUP_ID) 30)] VARIABLE32,
        [Property((PROP_GROUP_ID) 30)] VARIABLE33,
        [Property((PROP_GROUP_ID) 30)] VARIABLE34,
        [Property((PROP_GROUP_ID) 30)] VARIABLE35,
        [Property((PROP_GROUP_ID) 30)] VARIABLE36,
        [Property((PROP_GROUP_ID) 30)] VARIABLE37,
        [Property((PROP_GROUP_ID) 30)] VARIABLE38,
        [Property((PROP_GROUP_ID) 30)] VARIABLE39,
        /// <summary>
        /// VARIABLE40 is pinned at 377, which equals 337 + 40, so the explicit value agrees with
        /// the implicit count. Inserting a VARIABLE between 0 and 40 would give VARIABLE39 the
        /// value 377 and alias it with VARIABLE40. Removing one would leave 376 unnamed.
        /// </summary>
        [Property((PROP_GROUP_ID) 30)] VARIABLE40 = 377,
        /// <summary>
        /// ALL_VARS (378) shares group 30 with the variables but, unlike them, has a full attribute
        /// with a string value type and three flags.
        /// </summary>
        [Property("SKPROPDEF_ALL_VARS", (PROP_TYPE) 8, (PROP_GROUP_ID) 30, typeof (string), false, true, false)]
        ALL_VARS = 378,
        /// <summary>
        /// RenderMaterial through RenderMaterialWireFace, 379 to 392, declare SktMaterialInfo in
        /// group 11 and are the only members here with PROP_TYPE 13.
        /// </summary>
        [Property("SKPROPDEF_RENDER_MATERIAL", (PROP_TYPE) 13, (PROP_GROUP_ID) 11, typeof (SktMaterialInfo))]
        RenderMaterial = 379,
        [Property("SKPROPDEF_RENDER_MATERIAL_CHIMNEY", (PROP_TYPE) 13, (PROP_GROUP_ID) 11, typeof (SktMaterialInfo))]
        RenderMaterialChimney = 380,
        [Property("SKPROPDEF_RENDER_MATERIAL_FACIA", (PROP_TYPE) 13, (PROP_GROUP_ID) 11, typeof (SktMaterialInfo))]
        RenderMaterialFacia = 381,
        [Property("SKPROPDEF_RENDER_MATERIAL_FLOOR", (PROP_TYPE) 13, (PROP_GROUP_ID) 11, typeof (SktMaterialInfo))]
        RenderMaterialFloor = 382,
        [Property("SKPROPDEF_RENDER_MATERIAL_RISER", (PROP_TYPE) 13, (PROP_GROUP_ID) 11, typeof (SktMaterialInfo))]
        RenderMaterialRiser = 383,
        [Property("SKPROPDEF_RENDER_MATERIAL_ROOF", (PROP_TYPE) 13, (PROP_GROUP_ID) 11, typeof (SktMaterialInfo))]
        RenderMaterialRoof = 384,
        [Property("SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY", (PROP_TYPE) 13, (PROP_GROUP_ID) 11,
            typeof (SktMaterialInfo))]
        RenderMaterialSectorChimney = 385,
        [Property("SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY_CAP", (PROP_TYPE) 13, (PROP_GROUP_ID) 11,
            typeof (SktMaterialInfo))]
        RenderMaterialSectorChimneyCap = 386,
        [Property("SKPROPDEF_RENDER_MATERIAL_SOFFIT", (PROP_TYPE) 13, (PROP_GROUP_ID) 11, typeof (SktMaterialInfo))]
        RenderMaterialSoffit = 387,
        [Property("SKPROPDEF_RENDER_MATERIAL_SURFACE", (PROP_TYPE) 13, (PROP_GROUP_ID) 11, typeof (SktMaterialInfo))]
        RenderMaterialSurface = 388,
        [Property("SKPROPDEF_RENDER_MATERIAL_TREAD", (PROP_TYPE) 13, (PROP_GROUP_ID) 11, typeof (SktMaterialInfo))]
        RenderMaterialTread = 389,
        [Property("SKPROPDEF_RENDER_MATERIAL_TRIM_EXTERIOR", (PROP_TYPE) 13, (PROP_GROUP_ID) 11,
            typeof (SktMaterialInfo))]
        RenderMaterialTrimExterior = 390,
        [Property("SKPROPDEF_RENDER_MATERIAL_TRIM_INTERIOR", (PROP_TYPE) 13, (PROP_GROUP_ID) 11,
            typeof (SktMaterialInfo))]
        RenderMaterialTrimInterior = 391,
        [Property("SKPROPDEF_RENDER_MATERIAL_WIRE_FACE", (PROP_TYPE) 13, (PROP_GROUP_ID) 11, typeof (SktMaterialInfo))]
        RenderMaterialWireFace = 392,
        /// <summary>
        /// IsContainmentBarrier and the three equipment entries, 393 to 396, make up group 28.
        /// </summary>
        [Property("SKPROPDEF_IS_CONTAINMENT_BARRIER", (PROP_TYPE) 0, (PROP_GROUP_ID) 28, typeof (bool), false)]
        IsContainmentBarrier = 393,
        [Property("SKPROPDEF_EQUIPMENT_DAYS", (PROP_TYPE) 2, (PROP_GROUP_ID) 28, typeof (double))]
        EquipmentDays = 394,
        [Property("SKPROPDEF_EQUIPMENT_TYPE", (PROP_TYPE) 4, (PROP_GROUP_ID) 28, typeof (string))]
        EquipmentType = 395,
        [Property("SKPROPDEF_EQUIPMENT_NAME", (PROP_TYPE) 5, (PROP_GROUP_ID) 28, typeof (string))]
        EquipmentName = 396,

        // READINGS
        [Property("SKPROPDEF_SECTOR_READING_TYPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 29, typeof (Sector.Readingtype))]
        ReadingType = 397,
        /// <summary>
        /// The reading entries from 397 use group 29 and take types nested in Sector as their value
        /// types, such as Sector.Readingtype and Sector.ReadingSaturation.Location.
        /// </summary>
        [Property("SKPROPDEF_SECTOR_READING_SATURATION_MATERIAL", (PROP_TYPE) 4, (PROP_GROUP_ID) 29, typeof (string))]
        ReadingSaturationMaterial = 398,
        [Property("SKPROPDEF_SECTOR_READING_SATURATION_LOCATION", (PROP_TYPE) 5, (PROP_GROUP_ID) 29,
            typeof (Sector.ReadingSaturation.Location))]
        ReadingSaturationLocation = 399,
        [Property("SKPROPDEF_SECTOR_READING_SATURATION_HEIGHT", (PROP_TYPE) 3, (PROP_GROUP_ID) 29, typeof (double))]
        ReadingSaturationHeight = 400,
        [Property("SKPROPDEF_SECTOR_READING_CLIMATE_TYPE", (PROP_TYPE) 5, (PROP_GROUP_ID) 29,
            typeof (Sector.ReadingClimate.Type))]
        ReadingClimateType = 401,
        /// <summary>
        /// ReadingNote is unnumbered and takes 402, one below the explicit ReadingEntryBegin = 403.
        /// </summary>
        [Property("SKPROPDEF_SECTOR_READING_NOTE", (PROP_TYPE) 4, (PROP_GROUP_ID) 29, typeof (string))]
        ReadingNote,
        /// <summary>
        /// ReadingEntryBegin carries only a group, like the VARIABLE entries.
        /// </summary>
        [Property((PROP_GROUP_ID) 29)] ReadingEntryBegin = 403,
        /// <summary>
        /// ReadingEntryEnd is ReadingEntryBegin + 1000, evaluated at compile time to 1403. No
        /// member names 404 to 1402, so a cast into that range gives a PropID that Enum.IsDefined
        /// rejects and whose ToString is a number.
        /// </summary>
        ReadingEntryEnd = ReadingEntryBegin + 1000,
        /// <summary>
        /// Implicit numbering resumes after ReadingEntryEnd: UnderlayObjectPointCount is 1404,
        /// FaceCount 1405, LineCount 1406, UnderlayPosZ 1407 and UnderlayAboveBelowZ 1408.
        /// </summary>
        [Property("SKPROPDEF_UNDERLAY_OBJECT_POINT_COUNT", (PROP_TYPE) 1, (PROP_GROUP_ID) 4, typeof (int))]
        UnderlayObjectPointCount,
        [Property("SKPROPDEF_UNDERLAY_OBJECT_FACE_COUNT", (PROP_TYPE) 1, (PROP_GROUP_ID) 4, typeof (int))]
        UnderlayObjectFaceCount,
        [Property("SKPROPDEF_UNDERLAY_OBJECT_LINE_COUNT", (PROP_TYPE) 1, (PROP_GROUP_ID) 4, typeof (int))]
        UnderlayObjectLineCount,
        [Property("SKPROPDEF_UNDERLAY_OBJECT_POS_Z", (PROP_TYPE) 3, (PROP_GROUP_ID) 4, typeof (double))]
        UnderlayPosZ,
        [Property("SKPROPDEF_UNDERLAY_OBJECT_RELATION_TO_LEVEL", (PROP_TYPE) 5, (PROP_GROUP_ID) 4,
            typeof (RELATION_TO_LEVEL))]
        UnderlayAboveBelowZ,
        /// <summary>
        /// The explicit 1409 equals what implicit numbering would give after 1408, so it pins
        /// UnderlayRenderingMode without leaving a gap. It declares RELATION_TO_LEVEL in group 11,
        /// the same value type that UnderlayAboveBelowZ declares in group 4.
        /// </summary>
        [Property("SKPROPDEF_UNDERLAY_OBJECT_RENDERING_MODE", (PROP_TYPE) 5, (PROP_GROUP_ID) 11,
            typeof (RELATION_TO_LEVEL))]
        UnderlayRenderingMode = 1409,
        /// <summary>
        /// LAST takes 1410, but the members after it take 1411 to 1415, so LAST is not the highest
        /// value, and a range that stops at LAST leaves those members out.
        /// </summary>
        LAST,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        HipRafterRun,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        EdgeCoincidenceTolerance,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        Line2D,
        // Named by 281 (Shared: the average plate height its PropertyUtils scales), which no version of the enum held; added at the end, no number moved.
        AvgPlateHt,
        // Named by 275 (the Android app's sub-properties dialog: the room label edited as a number), which no version of the enum held; added at the end, no number moved.
        ID_ROOM_LABEL
    }
}
