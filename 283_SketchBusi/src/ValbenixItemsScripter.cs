/*
 * Declares only the instance state and the constant text vocabulary of a partial scripter class,
 * with no methods; because a partial class compiles to one type, every part of the class shares
 * these private fields and constants. The constants follow a few fixed shapes: dotted variable
 * keys under a "PI." root with a group segment such as Room or Zone, "Params." keys, bare
 * upper-case names with underscores, "TRIGGER_" names, dotted question keys under a
 * "PropertyInsight" root, and the answer and choice strings that pair with them. The fields start
 * at their language defaults (null references, false flags, zero doubles) until some part of the
 * class assigns them. Being private and const, each constant's text is fixed at compile time and
 * visible only inside this class, so a rename stays within this type, while a changed value
 * changes the text that every use compares against.
 */
namespace Sketch.Busi
{
    using System;
    using System.Collections.Generic;
    using Sketch.Busi.Data;
    using Sketch.CoreEnumerations;
    using Sketch.CoreInterface;
    using Sketch.Data.Res;
    using Sketch.Interface;
    using Sketch.Sys;
    using Sketch.Utils;

    /// <summary>
    /// Valbenix Items model: Scripting
    /// </summary>
    public partial class ValbenixItemsScripter : ValbenixItemsScripterBase
    {
        /// <summary>
        /// This field and the two below start null because none of these declarations has an
        /// initializer, so any read has to come after an assignment or allow for null.
        /// </summary>
        private ScripterRuntime _scripterRunTime;
        private ScripterVariableCollection _additionalVars;
        private ScripterOutput _prevOutput;
        /// <summary>
        /// A plain bool that starts false until something sets it.
        /// </summary>
        private bool _defaultObjSelected;
        /// <summary>
        /// Uses the default Dictionary comparer, which is ordinal and case-sensitive, so
        /// "PI.Room.Volume" and "pi.room.volume" would be separate keys. Add throws
        /// ArgumentException on a repeated key, the indexer setter overwrites, and the indexer
        /// getter throws KeyNotFoundException for a missing key where TryGetValue returns false.
        /// The field is null until a dictionary is assigned.
        /// </summary>
        private Dictionary<string, string> _obsoleteVarNameDict;
        private string _savedProfileDefaults;
        /// <summary>
        /// _oldType and _newType are plain strings: C# string == compares their characters
        /// ordinally and treats two nulls as equal, so before either is assigned they compare
        /// equal.
        /// </summary>
        private string _oldType;
        private string _newType;
        /// <summary>
        /// Both flags are declared in one statement and both start false; setting one leaves the
        /// other as it was.
        /// </summary>
        private bool _solarPanelsChanged, _scaffoldingChanged;
        /// <summary>
        /// An ordinary bool, not a System.Threading semaphore: it only records a true/false state,
        /// blocks no thread and carries no locking of its own.
        /// </summary>
        private bool _postChangesSemaphore;
        /// <summary>
        /// Both running amounts start at 0.0 and are doubles, so fractions are kept; summing many
        /// values can pick up binary rounding, e.g. 0.1 + 0.2 gives 0.30000000000000004 rather than
        /// 0.3.
        /// </summary>
        private double _garbageVolumeAdded;
        private double _garbageWeightAdded;
        private string _newSlopeOverride;
        private SktID _exteriorlevID;

        /// <summary>
        /// A public field rather than a property or an event declaration, so any code holding the
        /// object can read, replace or clear it directly; it is null until assigned.
        /// </summary>
        public NotifyUIOfChangeEvent ChangeEvent;

        /// <summary>
        /// Script variables
        /// </summary>
        const string SCRIPT_VAR_MAJOR_TYPE = "PI.MajorType";
        /// <summary>
        /// These answers, like most answers in this class, are upper-case, and C# string equality
        /// is case-sensitive, so text such as "Roof" would not equal SCRIPT_ANS_MAJOR_TYPE_ROOF.
        /// </summary>
        const string SCRIPT_ANS_MAJOR_TYPE_ROOF = "ROOF";
        const string SCRIPT_ANS_MAJOR_TYPE_EXTERIOR = "EXTERIOR";
        const string SCRIPT_ANS_MAJOR_TYPE_GROUND = "GROUND";
        const string SCRIPT_ANS_MAJOR_TYPE_INTERIOR = "INTERIOR";

        /// <summary>
        /// Document-level keys sit under "PI.": the commercial flag has a nested "PI.Document."
        /// segment, while the provider key has no group segment at all.
        /// </summary>
        const string SCRIPT_VAR_DOC_PROVIDER_NAME = "PI.ProviderName";
        const string SCRIPT_VAR_DOC_IS_COMMERCIAL = "PI.Document.IsCommercial";

        const string SCRIPT_VAR_STRUCTURE_HIGHEST_ZONE_CATEGORY = "PI.Structure.HighestZoneCategory";

        /// <summary>
        /// Three keys under the "PI.Group." segment: one total count and two replaced counts.
        /// </summary>
        const string SCRIPT_VAR_BUILDING_NUM_SOLOR_PANELS = "PI.Group.NumSolarPanels";
        const string SCRIPT_VAR_BUILDING_NUM_SOLAR_PANELS_REPLACED = "PI.Group.NumSolarPanelsReplaced";
        const string SCRIPT_VAR_BUILDING_NUM_SOLAR_WH_REPLACED = "PI.Group.NumSolarWHReplaced";

        /// <summary>
        /// Two keys under "PI.Exterior."; the scaffolding question key
        /// SCRIPT_QUEST_EXT_SURF_NUM_SCAFFOLDING_SECTIONS lives under the different root
        /// "PropertyInsightExteriorSurface.", so the two never collide.
        /// </summary>
        const string SCRIPT_VAR_EXT_TOTAL_SCAFFOLDING_SECTIONS = "PI.Exterior.TotalScaffoldingSections";
        const string SCRIPT_VAR_EXT_LARGEST_SCAFFOLDING_SECTIONS = "PI.Exterior.LargestScaffoldingSections";

        /// <summary>
        /// Deprecated and current keys share one "PI.Roof." segment; the DEPRECATED_ marker is only
        /// in the constant names, not in the key text, so at run time a deprecated key looks like
        /// any other key.
        /// </summary>
        const string DEPRECATED_SCRIPT_VAR_ROOF_SLOPE = "PI.Roof.Slope";
        const string SCRIPT_VAR_ROOF_BASE_HEIGHT = "PI.Roof.BaseHeight";
        const string DEPRECATED_SCRIPT_VAR_ROOF_RAW_HEIGHT = "PI.Roof.RawHeight";
        const string DEPRECATED_SCRIPT_VAR_ROOF_SQUARES = "PI.Roof.Squares";

        const string SCRIPT_VAR_CORNICE_ATTACHED = "PI.Cornice.Attached";

        /// <summary>
        /// All seven "PI.Line." keys share that group segment and mix deprecated and current names
        /// in the same way.
        /// </summary>
        const string DEPRECATED_SCRIPT_VAR_LINE_LENGTH = "PI.Line.Length";
        const string SCRIPT_VAR_LINE_LENGTH_NEEDS_DIV = "PI.Line.NeedsDiverter";
        const string DEPRECATED_SCRIPT_VAR_LINE_ABOVE_GROUND = "PI.Line.AboveGround";
        const string SCRIPT_VAR_RIDGE_VENT_SUBTRACT = "PI.Line.RidgeVentSub";
        const string SCRIPT_VAR_RIDGE_ENDS = "PI.Line.RidgeEnds";
        const string SCRIPT_VAR_VALLEY_METAL_INDENTIFIED = "PI.Line.ValleyMetalIdentified";
        const string DEPRECATED_SCRIPT_VAR_LINE_OVERHANG = "PI.Line.Overhang";

        /// <summary>
        /// The opening header, footer and legs lengths use "PI.Opening."; the exterior-surface
        /// group repeats these words as OpeningsHeader, OpeningsFooter and OpeningsLegs under
        /// "PI.ExtSurface.", so only the group segment tells them apart.
        /// </summary>
        const string DEPRECATED_SCRIPT_VAR_OPENING_HEADER_LENGTH = "PI.Opening.HeaderLength";
        const string DEPRECATED_SCRIPT_VAR_OPENING_FOOTER_LENGTH = "PI.Opening.FooterLength";
        const string DEPRECATED_SCRIPT_VAR_OPENING_LEGS_LENGTH = "PI.Opening.LegsLength";

        const string DEPRECATED_SCRIPT_VAR_DOOR_WIDTH = "PI.Door.Width";
        const string DEPRECATED_SCRIPT_VAR_DOOR_HEIGHT = "PI.Door.Height";
        const string DEPRECATED_SCRIPT_VAR_DOOR_AREA = "PI.Door.Area";
        const string DEPRECATED_SCRIPT_VAR_DOOR_PERIMETER = "PI.Door.Perimeter";
        /// <summary>
        /// Five distinct upper-case door type answers; a value outside this set equals none of
        /// them.
        /// </summary>
        const string SCRIPT_VAR_DOOR_TYPE = "PI.Door.Type";
        const string SCRIPT_ANS_DOOR_TYPE_STANDARD = "STANDARD";
        const string SCRIPT_ANS_DOOR_TYPE_BIFOLD = "BIFOLD";
        const string SCRIPT_ANS_DOOR_TYPE_SLIDING = "SLIDING";
        const string SCRIPT_ANS_DOOR_TYPE_DUTCH = "DUTCH";
        const string SCRIPT_ANS_DOOR_TYPE_POCKET = "POCKET";

        /// <summary>
        /// Style answers have no separators, so the half-louver answer is the single word
        /// "HALFLOUVER", not "HALF_LOUVER" or "HALF LOUVER".
        /// </summary>
        const string SCRIPT_VAR_DOOR_STYLE = "PI.Door.Style";
        const string SCRIPT_ANS_DOOR_STYLE_FLAT = "FLAT";
        const string SCRIPT_ANS_DOOR_STYLE_PANEL = "PANEL";
        const string SCRIPT_ANS_DOOR_STYLE_FRENCH = "FRENCH";
        const string SCRIPT_ANS_DOOR_STYLE_LOUVER = "LOUVER";
        const string SCRIPT_ANS_DOOR_STYLE_HALF_LOUVER = "HALFLOUVER";

        const string SCRIPT_VAR_DOOR_DOUBLE = "PI.Door.Double";

        const string DEPRECATED_SCRIPT_VAR_WINDOW_WIDTH = "PI.Window.Width";
        const string DEPRECATED_SCRIPT_VAR_WINDOW_HEIGHT = "PI.Window.Height";
        const string DEPRECATED_SCRIPT_VAR_WINDOW_AREA = "PI.Window.Area";
        const string DEPRECATED_SCRIPT_VAR_WINDOW_PERIMETER = "PI.Window.Perimeter";
        /// <summary>
        /// Seven shape answers, each one upper-case word; "ROUND" is a prefix of "ROUNDARCH", so
        /// only exact equality tells those two apart, while a StartsWith("ROUND") test accepts
        /// both.
        /// </summary>
        const string SCRIPT_VAR_WINDOW_SHAPE = "PI.Window.Shape";
        const string SCRIPT_ANS_WINDOW_SHAPE_RECT = "RECT";
        const string SCRIPT_ANS_WINDOW_SHAPE_FLAT_ARCH = "FLATARCH";
        const string SCRIPT_ANS_WINDOW_SHAPE_ROUND_ARCH = "ROUNDARCH";
        const string SCRIPT_ANS_WINDOW_SHAPE_ROUND = "ROUND";
        const string SCRIPT_ANS_WINDOW_SHAPE_OCTAGON = "OCTAGON";
        const string SCRIPT_ANS_WINDOW_SHAPE_TRAPEZOID = "TRAPEZOID";
        const string SCRIPT_ANS_WINDOW_SHAPE_TRIANGLE = "TRIANGLE";

        /// <summary>
        /// Five type answers, with multi-word types run together, e.g. "SINGLEHUNG" and
        /// "HORIZSLIDING".
        /// </summary>
        const string SCRIPT_VAR_WINDOW_TYPE = "PI.Window.Type";
        const string SCRIPT_ANS_WINDOW_TYPE_FIXED = "FIXED";
        const string SCRIPT_ANS_WINDOW_TYPE_SINGLE_HUNG = "SINGLEHUNG";
        const string SCRIPT_ANS_WINDOW_TYPE_DOUBLE_HUNG = "DOUBLEHUNG";
        const string SCRIPT_ANS_WINDOW_TYPE_HORIZ_SLIDING = "HORIZSLIDING";
        const string SCRIPT_ANS_WINDOW_TYPE_CASEMENT = "CASEMENT";

        /// <summary>
        /// Fence and gate keys share the leaf names Length, Height and Area and differ only in the
        /// group segment, "PI.Fence." versus "PI.Gate.".
        /// </summary>
        const string DEPRECATED_SCRIPT_VAR_FENCE_LENGTH = "PI.Fence.Length";
        const string DEPRECATED_SCRIPT_VAR_FENCE_HEIGHT = "PI.Fence.Height";
        const string DEPRECATED_SCRIPT_VAR_FENCE_AREA = "PI.Fence.Area";

        const string DEPRECATED_SCRIPT_VAR_GATE_LENGTH = "PI.Gate.Length";
        const string DEPRECATED_SCRIPT_VAR_GATE_HEIGHT = "PI.Gate.Height";
        const string DEPRECATED_SCRIPT_VAR_GATE_AREA = "PI.Gate.Area";

        const string SCRIPT_VAR_REFPOINT_GROUND_UNIT = "PI.RefPoint.GroundUnit";

        const string DEPRECATED_SCRIPT_VAR_SECTOR_AREA = "PI.Sector.Area";
        const string SCRIPT_VAR_SECTOR_HOLE = "PI.Sector.Hole";
        const string SCRIPT_VAR_SECTOR_FLOORING_HOLE = "PI.Sector.FlooringHole";

        const string DEPRECATED_SCRIPT_VAR_WALL_VENT_AREA = "PI.WallVent.Area";
        const string DEPRECATED_SCRIPT_VAR_WALL_VENT_HEIGHT = "PI.WallVent.Height";
        const string DEPRECATED_SCRIPT_VAR_WALL_VENT_WIDTH = "PI.WallVent.Width";

        const string DEPRECATED_SCRIPT_VAR_PARAPET_CAP_LEN = "PI.ParapetCap.Length";

        /// <summary>
        /// Of the nine "PI.ExtSurface." keys, only the trim-availability one is not marked
        /// deprecated.
        /// </summary>
        const string DEPRECATED_SCRIPT_VAR_EXT_SURFACE_AREA = "PI.ExtSurface.Area";
        const string SCRIPT_VAR_EXT_SURFACE_TRIM_AVAIL = "PI.ExtSurface.TrimAvail";
        const string DEPRECATED_SCRIPT_VAR_EXT_SURFACE_TRIM_BOTTOM = "PI.ExtSurface.TrimBottom";
        const string DEPRECATED_SCRIPT_VAR_EXT_SURFACE_TRIM_TOP = "PI.ExtSurface.TrimTop";
        const string DEPRECATED_SCRIPT_VAR_EXT_SURFACE_TRIM_CORNER = "PI.ExtSurface.TrimCorner";
        const string DEPRECATED_SCRIPT_VAR_EXT_SURFACE_TRIM_SIDE = "PI.ExtSurface.TrimSide";
        const string DEPRECATED_SCRIPT_VAR_EXT_SURFACE_OPENINGS_HEADER = "PI.ExtSurface.OpeningsHeader";
        const string DEPRECATED_SCRIPT_VAR_EXT_SURFACE_OPENINGS_FOOTER = "PI.ExtSurface.OpeningsFooter";
        const string DEPRECATED_SCRIPT_VAR_EXT_SURFACE_OPENINGS_LEGS = "PI.ExtSurface.OpeningsLegs";

        /// <summary>
        /// Every key from here through the room days keys begins "PI.Room.": deprecated
        /// measurements first, then appliance counts, a door count and equipment counts with
        /// matching days keys.
        /// </summary>
        const string DEPRECATED_SCRIPT_VAR_ROOM_FLOOR_AREA = "PI.Room.FloorArea";
        const string DEPRECATED_SCRIPT_VAR_ROOM_WALL_AREA = "PI.Room.WallArea";
        const string DEPRECATED_SCRIPT_VAR_ROOM_CEILING_AREA = "PI.Room.CeilingArea";
        const string DEPRECATED_SCRIPT_VAR_ROOM_FLOOR_PERIMITER = "PI.Room.FloorPerimeter";
        const string DEPRECATED_SCRIPT_VAR_ROOM_CEILING_PERIMITER = "PI.Room.CeilingPerimeter";
        const string DEPRECATED_SCRIPT_VAR_ROOM_VOLUME = "PI.Room.Volume";
        /// <summary>
        /// Each appliance has one "...Count" key; gas and electric ranges and dryers are kept as
        /// separate keys, so a combined total needs both of each.
        /// </summary>
        const string SCRIPT_VAR_ROOM_REFRIGERATOR_COUNT = "PI.Room.RefrigeratorCount";
        const string SCRIPT_VAR_ROOM_RANGE_GAS_COUNT = "PI.Room.RangeGasCount";
        const string SCRIPT_VAR_ROOM_RANGE_ELECTRIC_COUNT = "PI.Room.RangeElectricCount";
        const string SCRIPT_VAR_ROOM_DISHWASHER_COUNT = "PI.Room.DishwasherCount";
        const string SCRIPT_VAR_ROOM_WASHINGMACHINE_COUNT = "PI.Room.WashingMachineCount";
        const string SCRIPT_VAR_ROOM_DRYER_GAS_COUNT = "PI.Room.DryerGasCount";
        const string SCRIPT_VAR_ROOM_DRYER_ELECTRIC_COUNT = "PI.Room.DryerElectricCount";
        const string SCRIPT_VAR_ROOM_MICROWAVE_COUNT = "PI.Room.MicrowaveCount";
        const string SCRIPT_VAR_ROOM_RANGE_HOOD_COUNT = "PI.Room.RangeHoodCount";
        const string SCRIPT_VAR_ROOM_COOKTOP_COUNT = "PI.Room.CooktopCount";
        const string SCRIPT_VAR_ROOM_BUILT_IN_OVEN_COUNT = "PI.Room.BuiltInOvenCount";
        const string SCRIPT_VAR_ROOM_ICE_MAKER_COUNT = "PI.Room.IceMakerCount";
        const string DEPRECATED_SCRIPT_VAR_ROOM_AFFECTED_AREA = "PI.Room.AffectedArea";
        const string DEPRECATED_SCRIPT_VAR_ROOM_AFFECTED_FLOOR_AREA = "PI.Room.AffectedFloorArea";
        const string DEPRECATED_SCRIPT_VAR_ROOM_AFFECTED_WALL_AREA = "PI.Room.AffectedWallArea";
        const string DEPRECATED_SCRIPT_VAR_ROOM_AFFECTED_CEILING_AREA = "PI.Room.AffectedCeilingArea";
        const string DEPRECATED_SCRIPT_VAR_ROOM_LINEAR_AFFECTED_AREA = "PI.Room.LinearAffectedArea";
        const string DEPRECATED_SCRIPT_VAR_ROOM_TACKLESS_STRIP = "PI.Room.TacklessStrip";
        const string DEPRECATED_SCRIPT_VAR_ROOM_TACKLESS_STRIP_GUARD = "PI.Room.TacklessStripGuard";
        const string DEPRECATED_SCRIPT_VAR_ROOM_CONTAINMENT_BARRIER_LENGTH = "PI.Room.ContainmentBarrierLength";
        /// <summary>
        /// The constant name says containment barrier height, but the key text is
        /// "PI.Room.WaterBarrierHeight", and lookups go by the text.
        /// </summary>
        const string DEPRECATED_SCRIPT_VAR_ROOM_CONTAINMENT_BARRIER_HEIGHT = "PI.Room.WaterBarrierHeight";
        const string SCRIPT_VAR_ROOM_DOOR_COUNT = "PI.Room.DoorCount";
        const string SCRIPT_VAR_ROOM_HIGHEST_EQUIPMENT_DAYS = "PI.Room.HighestEquipDays";
        /// <summary>
        /// Equipment counts and days come in parallel runs: five count keys here, then five days
        /// keys in the same order, e.g. AirMoverCount pairs with AirMoverDays and WallCavityCount
        /// with WallCavityDays.
        /// </summary>
        const string SCRIPT_VAR_ROOM_AIR_MOVER_COUNT = "PI.Room.AirMoverCount";
        const string SCRIPT_VAR_ROOM_MINI_AIR_MOVER_COUNT = "PI.Room.MiniAirMoverCount";
        const string SCRIPT_VAR_ROOM_AXIAL_FAN_COUNT = "PI.Room.AxialFanCount";
        const string SCRIPT_VAR_ROOM_LARGE_AXIAL_FAN_COUNT = "PI.Room.LargeAxialFanCount";
        const string SCRIPT_VAR_ROOM_WALL_CAVITY_COUNT = "PI.Room.WallCavityCount";
        const string SCRIPT_VAR_ROOM_AIR_MOVER_DAYS = "PI.Room.AirMoverDays";
        const string SCRIPT_VAR_ROOM_MINI_AIR_MOVER_DAYS = "PI.Room.MiniAirMoverDays";
        const string SCRIPT_VAR_ROOM_AXIAL_FAN_DAYS = "PI.Room.AxialFanDays";
        const string SCRIPT_VAR_ROOM_LARGE_AXIAL_FAN_DAYS = "PI.Room.LargeAxialFanDays";
        const string SCRIPT_VAR_ROOM_WALL_CAVITY_DAYS = "PI.Room.WallCavityDays";
        /// <summary>
        /// Three air-scrubber sizes, each with a count and a days key; the size word comes before
        /// the stem, as in "LargeAirScrubberCount" and "XLargeAirScrubberCount".
        /// </summary>
        const string SCRIPT_VAR_ROOM_AIR_SCRUBBER_COUNT = "PI.Room.AirScrubberCount";
        const string SCRIPT_VAR_ROOM_AIR_SCRUBBER_LARGE_COUNT = "PI.Room.LargeAirScrubberCount";
        const string SCRIPT_VAR_ROOM_AIR_SCRUBBER_XLARGE_COUNT = "PI.Room.XLargeAirScrubberCount";
        const string SCRIPT_VAR_ROOM_AIR_SCRUBBER_DAYS = "PI.Room.AirScrubberDays";
        const string SCRIPT_VAR_ROOM_AIR_SCRUBBER_LARGE_DAYS = "PI.Room.LargeAirScrubberDays";
        const string SCRIPT_VAR_ROOM_AIR_SCRUBBER_XLARGE_DAYS = "PI.Room.XLargeAirScrubberDays";

        /// <summary>
        /// Thirteen DHM count keys followed by thirteen days keys in the same order; here the size
        /// word comes after the stem ("DHMLargeCount"), the reverse of the air-scrubber keys.
        /// </summary>
        const string SCRIPT_VAR_ROOM_DHM_COUNT = "PI.Room.DHMCount";
        const string SCRIPT_VAR_ROOM_DHM_LARGE_COUNT = "PI.Room.DHMLargeCount";
        const string SCRIPT_VAR_ROOM_DHM_XLARGE_COUNT = "PI.Room.DHMXLargeCount";
        const string SCRIPT_VAR_ROOM_DHM_XXLARGE_COUNT = "PI.Room.DHMXXLargeCount";
        const string SCRIPT_VAR_ROOM_DHMAC_COUNT = "PI.Room.DHMACCount";
        const string SCRIPT_VAR_ROOM_DHMD_SMALL_COUNT = "PI.Room.DHMDSmallCount";
        const string SCRIPT_VAR_ROOM_DHMD_COUNT = "PI.Room.DHMDCount";
        const string SCRIPT_VAR_ROOM_DHMD_LARGE_COUNT = "PI.Room.DHMDLargeCount";
        const string SCRIPT_VAR_ROOM_DHMB_COUNT = "PI.Room.DHMBCount";
        const string SCRIPT_VAR_ROOM_DHMDT2K_COUNT = "PI.Room.DHMDT2KCount";
        const string SCRIPT_VAR_ROOM_DHMDT3K_COUNT = "PI.Room.DHMDT3KCount";
        const string SCRIPT_VAR_ROOM_DHMDT5K_COUNT = "PI.Room.DHMDT5KCount";
        const string SCRIPT_VAR_ROOM_DHMDT9K_COUNT = "PI.Room.DHMDT9KCount";
        /// <summary>
        /// Each days key repeats its count key's stem with "Days" in place of "Count", e.g.
        /// "PI.Room.DHMDT9KCount" and "PI.Room.DHMDT9KDays".
        /// </summary>
        const string SCRIPT_VAR_ROOM_DHM_DAYS = "PI.Room.DHMDays";
        const string SCRIPT_VAR_ROOM_DHM_LARGE_DAYS = "PI.Room.DHMLargeDays";
        const string SCRIPT_VAR_ROOM_DHM_XLARGE_DAYS = "PI.Room.DHMXLargeDays";
        const string SCRIPT_VAR_ROOM_DHM_XXLARGE_DAYS = "PI.Room.DHMXXLargeDays";
        const string SCRIPT_VAR_ROOM_DHMAC_DAYS = "PI.Room.DHMACDays";
        const string SCRIPT_VAR_ROOM_DHMD_SMALL_DAYS = "PI.Room.DHMDSmallDays";
        const string SCRIPT_VAR_ROOM_DHMD_DAYS = "PI.Room.DHMDDays";
        const string SCRIPT_VAR_ROOM_DHMD_LARGE_DAYS = "PI.Room.DHMDLargeDays";
        const string SCRIPT_VAR_ROOM_DHMB_DAYS = "PI.Room.DHMBDays";
        const string SCRIPT_VAR_ROOM_DHMDT2K_DAYS = "PI.Room.DHMDT2KDays";
        const string SCRIPT_VAR_ROOM_DHMDT3K_DAYS = "PI.Room.DHMDT3KDays";
        const string SCRIPT_VAR_ROOM_DHMDT5K_DAYS = "PI.Room.DHMDT5KDays";
        const string SCRIPT_VAR_ROOM_DHMDT9K_DAYS = "PI.Room.DHMDT9KDays";

        /// <summary>
        /// The cabinet, stairs and deck keys are all marked deprecated, each under its own group
        /// segment.
        /// </summary>
        const string DEPRECATED_SCRIPT_VAR_CABINET_LENGTH = "PI.Cabinet.Length";
        const string DEPRECATED_SCRIPT_VAR_CABINET_AFFECTED_LENGTH = "PI.Cabinet.AffectedLength";

        const string DEPRECATED_SCRIPT_VAR_STAIRS_RISER_COUNT = "PI.Stairs.RiserCount";
        const string DEPRECATED_SCRIPT_VAR_STAIRS_TREAD_COUNT = "PI.Stairs.TreadCount";

        const string DEPRECATED_SCRIPT_VAR_DECK_AREA = "PI.Deck.Area";
        const string DEPRECATED_SCRIPT_VAR_DECK_PERIMETER = "PI.Deck.Perimeter";

        const string SCRIPT_VAR_OPENING_ROOM1_IS_GROUP_SIDE = "PI.Opening.Room1IsGroupSide";

        /// <summary>
        /// Every wall-surface key is marked deprecated; its affected-area pair repeats the room's
        /// "AffectedArea" and "LinearAffectedArea" leaves under "PI.WallSurface.".
        /// </summary>
        const string DEPRECATED_SCRIPT_VAR_WALL_SURFACE_AREA = "PI.WallSurface.Area";
        const string DEPRECATED_SCRIPT_VAR_WALL_SURFACE_FLOOR_LENGTH = "PI.WallSurface.FloorLength";
        const string DEPRECATED_SCRIPT_VAR_WALL_SURFACE_CEILING_LENGTH = "PI.WallSurface.CeilingLength";
        const string DEPRECATED_SCRIPT_VAR_WALL_SURFACE_ARC_RADIUS = "PI.WallSurface.ArcRadius";
        const string DEPRECATED_SCRIPT_VAR_WALL_SURFACE_AFFECTED_AREA = "PI.WallSurface.AffectedArea";
        const string DEPRECATED_SCRIPT_VAR_WALL_SURFACE_LINEAR_AFFECTED_AREA = "PI.WallSurface.LinearAffectedArea";

        const string DEPRECATED_SCRIPT_VAR_DECK_RAIL_AREA = "PI.DeckRail.Area";
        const string DEPRECATED_SCRIPT_VAR_DECK_RAIL_LENGTH = "PI.DeckRail.Length";
        const string DEPRECATED_SCRIPT_VAR_DECK_RAIL_HEIGHT = "PI.DeckRail.Height";

        /// <summary>
        /// Waste settings use the deeper path "PI.Settings.Waste."; the valley answers OPEN, CLOSED
        /// and WOVEN are three distinct upper-case words.
        /// </summary>
        const string SCRIPT_VAR_SETTINGS_WASTE_AUTO_WASTE = "PI.Settings.Waste.AutoWaste";
        const string SCRIPT_VAR_SETTINGS_WASTE_INC_EAVE_START = "PI.Settings.Waste.IncludeEaveStarter";
        const string SCRIPT_VAR_SETTINGS_WASTE_INC_RAKE_START = "PI.Settings.Waste.IncludeRakeStarter";
        const string SCRIPT_VAR_SETTINGS_WASTE_INC_RIDGE_CAP = "PI.Settings.Waste.IncludeRidgeCap";
        const string SCRIPT_VAR_SETTINGS_WASTE_VALLEYS = "PI.Settings.Waste.Valleys";
        const string SCRIPT_ANS_SETTINGS_WASTE_VALLEYS_OPEN = "OPEN";
        const string SCRIPT_ANS_SETTINGS_WASTE_VALLEYS_CLOSED = "CLOSED";
        const string SCRIPT_ANS_SETTINGS_WASTE_VALLEYS_WOVEN = "WOVEN";

        /// <summary>
        /// Parameter keys use a "Params." root instead of "PI.", so any test for the "PI." root
        /// leaves them out.
        /// </summary>
        const string SCRIPT_VAR_PARAMS_DEPREC_BY_AGE = "Params.DeprecByAge";
        const string SCRIPT_VAR_PARAMS_DEPREC_RECOVERABLE = "Params.DeprecReoverable";

        /// <summary>
        /// Besides the coverage key there is a "COV_" choice prefix: a name appended to it gives,
        /// for example, "COV_" + "A" = "COV_A", and StartsWith("COV_") picks out every such choice.
        /// </summary>
        const string SCRIPT_VAR_PARAMS_COVERAGES = "Params.Coverages";
        const string SCRIPT_CHOICE_PARAMS_PREFIX = "COV_";

        const string SCRIPT_VAR_PARAMS_UPGRADE_COVERAGES = "Params.UpgradeCoverages";
        const string SCRIPT_VAR_PARAMS_UPGRADE_COVERAGES_EXIST = "Params.UpgradeCoveragesExist";

        /// <summary>
        /// These keys are bare upper-case names with underscores and no dots, unlike the "PI."
        /// keys; the slope override answers are the single letters "L" and "N", so a comparison has
        /// to match exactly those letters.
        /// </summary>
        const string SCRIPT_VAR_SLOPE_OVERRIDE = "SLOPE_OVERRIDE";
        const string SCRIPT_ANS_SLOPE_OVERRIDE_LOW = "L";
        const string SCRIPT_ANS_SLOPE_OVERRIDE_NORMAL = "N";

        const string SCRIPT_VAR_GARBAGE_TOTAL_VOLUME = "GARBAGE_TOTAL_VOL";
        const string SCRIPT_VAR_GARBAGE_TOTAL_WEIGHT = "GARBAGE_TOTAL_WEIGHT";

        /// <summary>
        /// Zone keys mirror the room equipment keys with "PI.Zone." in place of "PI.Room.", e.g.
        /// "PI.Zone.DHMCount" against "PI.Room.DHMCount"; the zone set adds category, class, lower,
        /// upper and linear affected areas and room and nook counts, and has no appliance counts.
        /// </summary>
        const string SCRIPT_VAR_ZONE_CATEGORY = "PI.Zone.Category";
        const string SCRIPT_VAR_ZONE_CLASS = "PI.Zone.Class";
        const string DEPRECATED_SCRIPT_VAR_ZONE_VOLUME = "PI.Zone.Volume";
        const string SCRIPT_VAR_ZONE_AIR_MOVER_COUNT = "PI.Zone.AirMoverCount";
        const string SCRIPT_VAR_ZONE_MINI_AIR_MOVER_COUNT = "PI.Zone.MiniAirMoverCount";
        const string SCRIPT_VAR_ZONE_AXIAL_FAN_COUNT = "PI.Zone.AxialFanCount";
        const string SCRIPT_VAR_ZONE_LARGE_AXIAL_FAN_COUNT = "PI.Zone.LargeAxialFanCount";
        const string SCRIPT_VAR_ZONE_WALL_CAVITY_COUNT = "PI.Zone.WallCavityCount";
        const string SCRIPT_VAR_ZONE_AIR_MOVER_DAYS = "PI.Zone.AirMoverDays";
        const string SCRIPT_VAR_ZONE_MINI_AIR_MOVER_DAYS = "PI.Zone.MiniAirMoverDays";
        const string SCRIPT_VAR_ZONE_AXIAL_FAN_DAYS = "PI.Zone.AxialFanDays";
        const string SCRIPT_VAR_ZONE_LARGE_AXIAL_FAN_DAYS = "PI.Zone.LargeAxialFanDays";
        const string SCRIPT_VAR_ZONE_WALL_CAVITY_DAYS = "PI.Zone.WallCavityDays";
        const string SCRIPT_VAR_ZONE_LINEAR_AFFECTED_AREA = "PI.Zone.LinearAffectedArea";
        const string SCRIPT_VAR_ZONE_LOWER_AFFECTED_AREA = "PI.Zone.LowerAffectedArea";
        const string SCRIPT_VAR_ZONE_UPPER_AFFECTED_AREA = "PI.Zone.UpperAffectedArea";
        const string SCRIPT_VAR_ZONE_ROOM_COUNT = "PI.Zone.RoomCount";
        const string SCRIPT_VAR_ZONE_NOOK_COUNT = "PI.Zone.NookCount";

        /// <summary>
        /// Here the three air-scrubber counts follow the thirteen DHM counts, and their days keys
        /// follow the DHM days, while the room group puts its scrubber keys before its DHM block;
        /// declaration order has no effect at run time.
        /// </summary>
        const string SCRIPT_VAR_ZONE_DHM_COUNT = "PI.Zone.DHMCount";
        const string SCRIPT_VAR_ZONE_DHM_LARGE_COUNT = "PI.Zone.DHMLargeCount";
        const string SCRIPT_VAR_ZONE_DHM_XLARGE_COUNT = "PI.Zone.DHMXLargeCount";
        const string SCRIPT_VAR_ZONE_DHM_XXLARGE_COUNT = "PI.Zone.DHMXXLargeCount";
        const string SCRIPT_VAR_ZONE_DHMAC_COUNT = "PI.Zone.DHMACCount";
        const string SCRIPT_VAR_ZONE_DHMD_SMALL_COUNT = "PI.Zone.DHMDSmallCount";
        const string SCRIPT_VAR_ZONE_DHMD_COUNT = "PI.Zone.DHMDCount";
        const string SCRIPT_VAR_ZONE_DHMD_LARGE_COUNT = "PI.Zone.DHMDLargeCount";
        const string SCRIPT_VAR_ZONE_DHMB_COUNT = "PI.Zone.DHMBCount";
        const string SCRIPT_VAR_ZONE_DHMDT2K_COUNT = "PI.Zone.DHMDT2KCount";
        const string SCRIPT_VAR_ZONE_DHMDT3K_COUNT = "PI.Zone.DHMDT3KCount";
        const string SCRIPT_VAR_ZONE_DHMDT5K_COUNT = "PI.Zone.DHMDT5KCount";
        const string SCRIPT_VAR_ZONE_DHMDT9K_COUNT = "PI.Zone.DHMDT9KCount";
        const string SCRIPT_VAR_ZONE_AIR_SCRUBBER_COUNT = "PI.Zone.AirScrubberCount";
        const string SCRIPT_VAR_ZONE_AIR_SCRUBBER_LARGE_COUNT = "PI.Zone.LargeAirScrubberCount";
        const string SCRIPT_VAR_ZONE_AIR_SCRUBBER_XLARGE_COUNT = "PI.Zone.XLargeAirScrubberCount";
        const string SCRIPT_VAR_ZONE_DHM_DAYS = "PI.Zone.DHMDays";
        const string SCRIPT_VAR_ZONE_DHM_LARGE_DAYS = "PI.Zone.DHMLargeDays";
        const string SCRIPT_VAR_ZONE_DHM_XLARGE_DAYS = "PI.Zone.DHMXLargeDays";
        const string SCRIPT_VAR_ZONE_DHM_XXLARGE_DAYS = "PI.Zone.DHMXXLargeDays";
        const string SCRIPT_VAR_ZONE_DHMAC_DAYS = "PI.Zone.DHMACDays";
        const string SCRIPT_VAR_ZONE_DHMD_SMALL_DAYS = "PI.Zone.DHMDSmallDays";
        const string SCRIPT_VAR_ZONE_DHMD_DAYS = "PI.Zone.DHMDDays";
        const string SCRIPT_VAR_ZONE_DHMD_LARGE_DAYS = "PI.Zone.DHMDLargeDays";
        const string SCRIPT_VAR_ZONE_DHMB_DAYS = "PI.Zone.DHMBDays";
        const string SCRIPT_VAR_ZONE_DHMDT2K_DAYS = "PI.Zone.DHMDT2KDays";
        const string SCRIPT_VAR_ZONE_DHMDT3K_DAYS = "PI.Zone.DHMDT3KDays";
        const string SCRIPT_VAR_ZONE_DHMDT5K_DAYS = "PI.Zone.DHMDT5KDays";
        const string SCRIPT_VAR_ZONE_DHMDT9K_DAYS = "PI.Zone.DHMDT9KDays";
        const string SCRIPT_VAR_ZONE_AIR_SCRUBBER_DAYS = "PI.Zone.AirScrubberDays";
        const string SCRIPT_VAR_ZONE_AIR_SCRUBBER_LARGE_DAYS = "PI.Zone.LargeAirScrubberDays";
        const string SCRIPT_VAR_ZONE_AIR_SCRUBBER_XLARGE_DAYS = "PI.Zone.XLargeAirScrubberDays";

        /// <summary>
        /// Per-item keys: each equipment kind has one Type and one Days key under its own group,
        /// unlike the room and zone keys, which split counts by size.
        /// </summary>
        const string SCRIPT_VAR_AIR_MOVER_TYPE = "PI.AirMover.Type";
        const string SCRIPT_VAR_AIR_MOVER_DAYS = "PI.AirMover.Days";

        const string SCRIPT_VAR_DEHUMIDIFIER_TYPE = "PI.Dehumidifier.Type";
        const string SCRIPT_VAR_DEHUMIDIFIER_DAYS = "PI.Dehumidifier.Days";

        const string SCRIPT_VAR_AIR_SCRUBBER_TYPE = "PI.AirScrubber.Type";
        const string SCRIPT_VAR_AIR_SCRUBBER_DAYS = "PI.AirScrubber.Days";

        /// <summary>
        /// These two keys contain neither a dot nor an underscore; "PIElementType" and "PIMaterial"
        /// begin with "PI" but not with "PI.", so a check for the "PI." root does not match them.
        /// </summary>
        const string SCRIPT_VAR_PIELEMENTTYPE = "PIElementType";
        const string SCRIPT_VAR_PIMATERIAL = "PIMaterial";

        /// <summary>
        /// Script triggers
        /// </summary>
        const string SCRIPT_TRIGGER_TEXTURE_ID = "TRIGGER_TEXTUREID";
        /// <summary>
        /// Every trigger name begins "TRIGGER_"; the texture-id trigger's text is
        /// "TRIGGER_TEXTUREID", while the color trigger is just "TRIGGER_COLOR", without "TEXTURE".
        /// </summary>
        const string SCRIPT_TRIGGER_TEXTURE_COLOR = "TRIGGER_COLOR";
        const string SCRIPT_TRIGGER_SYMBOLID = "TRIGGER_SYMBOLID";

        /// <summary>
        /// The only trigger piece that starts with a dot: appended to a bare segment such as
        /// "ROOFVENT" it gives "ROOFVENT.TRIGGER_CORRECTTYPE", but appended to a portion that
        /// already ends in a dot, such as SCRIPT_SUBST_ROOFVENT_PORTION, it gives
        /// "ROOFVENT..TRIGGER_CORRECTTYPE" with two dots.
        /// </summary>
        const string SCRIPT_TRIGGER_CORRECT_TYPE_POSTFIX = ".TRIGGER_CORRECTTYPE";
        const string SCRIPT_TRIGGER_REMOVEFROMSKETCH = "TRIGGER_REMOVEFROMSKETCH";
        const string SCRIPT_TRIGGER_TREATASSLOPE = "TRIGGER_TREATASSLOPE";
        const string SCRIPT_TRIGGER_IWS = "TRIGGER_IWS";
        const string SCRIPT_TRIGGER_SOLARPANELCHANGED = "TRIGGER_SOLARPANELCHANGED";
        const string SCRIPT_TRIGGER_SCAFFOLDINGCHANGED = "TRIGGER_SCAFFOLDINGCHANGED";
        const string SCRIPT_TRIGGER_WINDOW_TYPE = "TRIGGER_WINDOWTYPE";
        const string SCRIPT_TRIGGER_WINDOW_SHAPE = "TRIGGER_WINDOWSHAPE";
        const string SCRIPT_TRIGGER_DOOR_TYPE = "TRIGGER_DOORTYPE";
        const string SCRIPT_TRIGGER_DOOR_STYLE = "TRIGGER_DOORSTYLE";
        const string SCRIPT_TRIGGER_DOOR_DOUBLE = "TRIGGER_DOORDOUBLE";
        const string SCRIPT_TRIGGER_AREA_HOLE = "TRIGGER_AREAHOLE";
        /// <summary>
        /// The garbage triggers put an underscore before the last word ("TRIGGER_GARBAGE_VOLUME"),
        /// while most others run their words together ("TRIGGER_AUTOWASTE"), so each name has to be
        /// matched as written.
        /// </summary>
        const string SCRIPT_TRIGGER_GARBAGE_VOLUME = "TRIGGER_GARBAGE_VOLUME";
        const string SCRIPT_TRIGGER_GARBAGE_WEIGHT = "TRIGGER_GARBAGE_WEIGHT";
        const string SCRIPT_TRIGGER_AUTO_WASTE = "TRIGGER_AUTOWASTE";
        const string SCRIPT_TRIGGER_ZONE_CATEGORY = "TRIGGER_ZONECATEGORY";
        const string SCRIPT_TRIGGER_ZONE_CLASS = "TRIGGER_ZONECLASS";

        const string SCRIPT_TRIGGER_EQUIPMENT_DAYS = "TRIGGER_EQUIPMENT_DAYS";


        /// <summary>
        /// Script choices
        /// </summary>
        const string SCRIPT_CHOICE_MISIDENTIFIED_TYPE_VENT = "VENT";
        /// <summary>
        /// "VENT" is a prefix of the three "VENT_..." choices, so only exact equality separates the
        /// plain vent from its subtypes; a StartsWith("VENT") test accepts all four.
        /// </summary>
        const string SCRIPT_CHOICE_MISIDENTIFIED_TYPE_VENT_PIPEJACK = "VENT_PIPEJACK";
        const string SCRIPT_CHOICE_MISIDENTIFIED_TYPE_VENT_EXHAUST = "VENT_EXHAUST";
        const string SCRIPT_CHOICE_MISIDENTIFIED_TYPE_VENT_ATTIC = "VENT_ATTIC";
        const string SCRIPT_CHOICE_MISIDENTIFIED_TYPE_SATELLITEDISH = "SATELLITEDISH";
        const string SCRIPT_CHOICE_MISIDENTIFIED_TYPE_REFLECTIVETUBE = "REFLECTIVETUBE";
        const string SCRIPT_CHOICE_MISIDENTIFIED_TYPE_SKYLIGHT = "SKYLIGHT";
        /// <summary>
        /// Same text as SCRIPT_CHOICE_ROOF_PANEL_CATEGORY_SOLARPANEL; the two constants are
        /// independent, so editing one leaves the other unchanged.
        /// </summary>
        const string SCRIPT_CHOICE_MISIDENTIFIED_TYPE_SOLARPANEL = "SOLARPANEL";
        /// <summary>
        /// Upper-case, so "Yes" matches neither answer under case-sensitive comparison.
        /// </summary>
        const string SCRIPT_CHOICE_YES = "YES";
        const string SCRIPT_CHOICE_NO = "NO";
        /// <summary>
        /// These choices are digit strings, not numbers: comparing with the int 1 needs a
        /// conversion such as int.Parse("1"), and as text "1" and "01" are different values.
        /// </summary>
        const string SCRIPT_CHOICE_AREA_NO_HOLE = "0";
        const string SCRIPT_CHOICE_AREA_HOLE = "1";
        const string SCRIPT_CHOICE_AREA_FLOORING_HOLE = "2";


        /// <summary>
        /// Script filters
        /// </summary>
        const string SCRIPT_FILTER_PROP_INSIGHT_PREFIX = "PropertyInsight";
        /// <summary>
        /// "PropertyInsightRoofInspection" begins with "PropertyInsight", as do most question keys
        /// below, such as "PropertyInsightRoofUnderlayment.Action", so a StartsWith test on the
        /// general prefix alone cannot tell the inspection filter apart from them.
        /// </summary>
        const string SCRIPT_FILTER_PROP_INSIGHT_INSPECTION = "PropertyInsightRoofInspection";


        /// <summary>
        /// Script questions
        /// </summary>
        const string SCRIPT_QUEST_ROOF_FACE_NEW_MATERIAL = "RoofFace.NewMaterial";
        /// <summary>
        /// These two answers are mixed case ("Composition", "Shingle"), unlike the upper-case
        /// answers elsewhere, so "COMPOSITION" would not match under case-sensitive comparison.
        /// </summary>
        const string SCRIPT_CHOICE_ROOF_FACE_NEW_MATERIAL_COMPOSITION = "Composition";
        const string SCRIPT_QUEST_ROOF_FACE_METAL_TYPE = "RoofFace.MetalType";
        const string SCRIPT_CHOICE_ROOF_FACE_METAL_TYPE_SHINGLE = "Shingle";

        const string SCRIPT_QUEST_ROOF_PANEL_CATEGORY = "PropertyInsightRoofingPanel.Category";
        const string SCRIPT_CHOICE_ROOF_PANEL_CATEGORY_SOLARPANEL = "SOLARPANEL";
        const string SCRIPT_CHOICE_ROOF_PANEL_CATEGORY_SOLARWH = "SOLARWATERHEATER";

        const string SCRIPT_QUEST_ROOF_PANEL_ACTION = "PropertyInsightRoofingPanel.Action";
        /// <summary>
        /// The panel action, underlayment action, inspection type and face action each have a
        /// separate constant with the text "REPLACE"; because they are independent consts, one can
        /// change without affecting the others.
        /// </summary>
        const string SCRIPT_CHOICE_ROOF_PANEL_ACTION_REPLACE = "REPLACE";

        /// <summary>
        /// "ROOFVENT.CATEGORY" is exactly SCRIPT_SUBST_ROOFVENT_PORTION followed by "CATEGORY", and
        /// "ROOFVENTATTIC.CATEGORY" is SCRIPT_SUBST_ROOFVENT_ATTIC_PORTION followed by the same
        /// word; these keys are upper-case, unlike the mixed-case "PropertyInsight..." question
        /// keys.
        /// </summary>
        const string SCRIPT_QUEST_ROOFVENT_CATEGORY = "ROOFVENT.CATEGORY";
        const string SCRIPT_CHOICE_ROOFVENT_CATEGORY_PIPEJACK = "PIPEJACK";
        const string SCRIPT_CHOICE_ROOFVENT_CATEGORY_EXHAUST = "EXHAUST";

        const string SCRIPT_QUEST_ROOFVENT_ATTIC_CATEGORY = "ROOFVENTATTIC.CATEGORY";

        const string SCRIPT_QUEST_ROOF_UNDERLAY_ACTION = "PropertyInsightRoofUnderlayment.Action";
        const string SCRIPT_CHOICE_ROOF_UNDERLAY_ACTION_REPLACE = "REPLACE";
        /// <summary>
        /// "REPLACE" is a prefix of "REPLACE36", so StartsWith("REPLACE") accepts both underlayment
        /// choices, and only exact equality tells them apart.
        /// </summary>
        const string SCRIPT_CHOICE_ROOF_UNDERLAY_ACTION_REPLACE36 = "REPLACE36";

        // Ice and Water Shield quesitons
        const string SCRIPT_QUEST_ROOF_UNDERLAY_EAVES_EXACT_COV = "PropertyInsightRoofUnderlayment.EavesExactCov";
        const string SCRIPT_QUEST_ROOF_UNDERLAY_ROLLWIDTH1 = "PropertyInsightRoofUnderlayment.RollWidth1";
        const string SCRIPT_QUEST_ROOF_UNDERLAY_ROLLWIDTH2 = "PropertyInsightRoofUnderlayment.RollWidth2";
        const string SCRIPT_QUEST_ROOF_UNDERLAY_ROLLWIDTH_RAKES = "PropertyInsightRoofUnderlayment.RollWidthRakes";
        const string SCRIPT_QUEST_ROOF_UNDERLAY_ROLLWIDTH_FLASHING = "PropertyInsightRoofUnderlayment.RollWidthFlashing";
        const string SCRIPT_QUEST_ROOF_UNDERLAY_ROLLWIDTH_FLASHING_VERT = "PropertyInsightRoofUnderlayment.RollWidthFlashingVert";
        /// <summary>
        /// A choice built from this prefix and a number, e.g. "_" + "36", gives "_36", the same
        /// text as SCRIPT_CHOICE_DOCUMENT_IWS_ROLLWIDTH_36.
        /// </summary>
        const string SCRIPT_CHOICE_ROLLWIDTH_PREFIX = "_";

        /// <summary>
        /// The ice-barrier prefix is also "_", so "_" + "24" gives "_24", equal to
        /// SCRIPT_CHOICE_DOCUMENT_IWS_ICE_BARRIER_DIST_24, and roll-width and barrier choices with
        /// the same number are identical text, e.g. both "_36".
        /// </summary>
        const string SCRIPT_QUEST_ROOF_UNDERLAY_ICE_BARRIER_DIST = "PropertyInsightRoofUnderlayment.IceBarrierDist";
        const string SCRIPT_CHOICE_ICE_BARRIER_DIST_PREFIX = "_";
        const string SCRIPT_QUEST_ROOF_UNDERLAY_RESTRICT_TO_SINGLE_ROLL_ON_EAVES = "PropertyInsightRoofUnderlayment.RestrictToSingleRollOnEaves";
        const string SCRIPT_QUEST_ROOF_UNDERLAY_EAVES = "PropertyInsightRoofUnderlayment.Eaves";
        const string SCRIPT_QUEST_ROOF_UNDERLAY_RAKES = "PropertyInsightRoofUnderlayment.Rakes";
        const string SCRIPT_QUEST_ROOF_UNDERLAY_VALLEYS = "PropertyInsightRoofUnderlayment.Valleys";
        const string SCRIPT_QUEST_ROOF_UNDERLAY_FLASHING = "PropertyInsightRoofUnderlayment.Flashing";

        /// <summary>
        /// Script substitutables
        /// </summary>
        const string SCRIPT_SUBST_ROOF_FACE_PORTION = "ROOFFACE.";
        /// <summary>
        /// Each portion ends in a dot, which keeps the portions apart under StartsWith:
        /// "ROOFVENTPIPEJACK.X" starts with "ROOFVENT" but not with "ROOFVENT.", and
        /// "ROOFFACELOWSLOPE.X" does not start with "ROOFFACE.".
        /// </summary>
        const string SCRIPT_SUBST_ROOF_FACE_LOW_SLOPE_PORTION = "ROOFFACELOWSLOPE.";
        const string SCRIPT_SUBST_ROOF_CORNICE_PORTION = "ROOFCORNICE.";
        const string SCRIPT_SUBST_ROOFVENT_PORTION = "ROOFVENT.";
        const string SCRIPT_SUBST_ROOFVENT_PIPEJACK_PORTION = "ROOFVENTPIPEJACK.";
        const string SCRIPT_SUBST_ROOFVENT_EXHAUST_PORTION = "ROOFVENTEXHAUST.";
        const string SCRIPT_SUBST_ROOFVENT_ATTIC_PORTION = "ROOFVENTATTIC.";

        const string SCRIPT_QUEST_EXT_SURF_NUM_SCAFFOLDING_SECTIONS = "PropertyInsightExteriorSurface.NumScaffoldingSections";

        /// <summary>
        /// Document questions use "PropertyInsightDocument_" plus a section name, here
        /// RoofAutoWaste and further down IceAndWaterShield; the leaves IncludeEaveStarter,
        /// IncludeRakeStarter, IncludeRidgeCap and Valleys are the same as in the
        /// "PI.Settings.Waste." keys, so the two sets differ only in their roots.
        /// </summary>
        const string SCRIPT_QUEST_DOC_AUTO_WASTE = "PropertyInsightDocument_RoofAutoWaste.AutoWaste";
        const string SCRIPT_CHOICE_DOC_AUTO_WASTE_SKETCH = "SKETCH";
        const string SCRIPT_CHOICE_DOC_AUTO_WASTE_ON = "ON";
        const string SCRIPT_CHOICE_DOC_AUTO_WASTE_OFF = "OFF";
        const string SCRIPT_QUEST_DOC_INCLUDE_EAVE_STARTER = "PropertyInsightDocument_RoofAutoWaste.IncludeEaveStarter";
        const string SCRIPT_QUEST_DOC_INCLUDE_RAKE_STARTER = "PropertyInsightDocument_RoofAutoWaste.IncludeRakeStarter";
        const string SCRIPT_QUEST_DOC_INCLUDE_RIDGE_CAP = "PropertyInsightDocument_RoofAutoWaste.IncludeRidgeCap";
        const string SCRIPT_QUEST_DOC_VALLEYS = "PropertyInsightDocument_RoofAutoWaste.Valleys";

        /// <summary>
        /// Typed double, so expressions using it are computed in floating point, e.g. 3 /
        /// SCRIPT_LOW_SLOPE_CUTOFF is 1.5, not the integer result 1.
        /// </summary>
        const double SCRIPT_LOW_SLOPE_CUTOFF = 2;
        /// <summary>
        /// This key has the "ProfileDefaults_Materials." root, so the "PropertyInsight" prefix does
        /// not match it.
        /// </summary>
        const string SCRIPT_QUEST_PROFDEF_LOW_SLOPE_CUTOFF = "ProfileDefaults_Materials.LowSlopeCutOff";
        const string SCRIPT_QUEST_ROOF_UNDERLAY_FULL_ROOF = "PropertyInsightRoofUnderlayment.FullRoof";

        /// <summary>
        /// The document ice-and-water-shield keys repeat the leaves of the per-roof underlayment
        /// keys (FullRoof, Eaves, Rakes, Valleys, RollWidth1, RollWidth2, EavesExactCov,
        /// IceBarrierDist) under a document root.
        /// </summary>
        const string SCRIPT_QUEST_DOCUMENT_IWS_FULL_ROOF = "PropertyInsightDocument_IceAndWaterShield.FullRoof";
        const string SCRIPT_QUEST_DOCUMENT_IWS_EAVES = "PropertyInsightDocument_IceAndWaterShield.Eaves";
        const string SCRIPT_QUEST_DOCUMENT_IWS_RAKES = "PropertyInsightDocument_IceAndWaterShield.Rakes";
        const string SCRIPT_QUEST_DOCUMENT_IWS_VALLEYS = "PropertyInsightDocument_IceAndWaterShield.Valleys";
        const string SCRIPT_QUEST_DOCUMENT_IWS_ROLLWIDTH1 = "PropertyInsightDocument_IceAndWaterShield.RollWidth1";
        const string SCRIPT_QUEST_DOCUMENT_IWS_ROLLWIDTH2 = "PropertyInsightDocument_IceAndWaterShield.RollWidth2";
        const string SCRIPT_QUEST_DOCUMENT_IWS_EAVES_EXACT_COV = "PropertyInsightDocument_IceAndWaterShield.EavesExactCov";
        const string SCRIPT_CHOICE_DOCUMENT_IWS_ROLLWIDTH_36 = "_36";
        const string SCRIPT_CHOICE_DOCUMENT_IWS_ROLLWIDTH_18 = "_18";
        const string SCRIPT_CHOICE_DOCUMENT_IWS_ROLLWIDTH_12 = "_12";
        const string SCRIPT_QUEST_DOCUMENT_IWS_ICE_BARRIER_DIST = "PropertyInsightDocument_IceAndWaterShield.IceBarrierDist";
        const string SCRIPT_CHOICE_DOCUMENT_IWS_ICE_BARRIER_DIST_36 = "_36";
        const string SCRIPT_CHOICE_DOCUMENT_IWS_ICE_BARRIER_DIST_24 = "_24";
        /// <summary>
        /// Appending this postfix joins it straight onto a leaf, with no dot or underscore, e.g.
        /// "PropertyInsightDocument_IceAndWaterShield.Eaves" + "LowSlope" =
        /// "PropertyInsightDocument_IceAndWaterShield.EavesLowSlope".
        /// </summary>
        const string SCRIPT_QUEST_DOCUMENT_IWS_LOW_SLOPE_POSTFIX = "LowSlope";

        /// <summary>
        /// Replacement thresholds
        /// </summary>
        const int CONDITION_NEW = 3;
        /// <summary>
        /// The three values 3, 2 and 0 are distinct, so a switch over them has no clashing case
        /// labels; 1 is not among them.
        /// </summary>
        const int CONDITION_AGE = 2;
        const int CONDITION_PERCENT = 0;

        /// <summary>
        /// Threshold keys are bare upper-case names with underscores, in the same style as
        /// SLOPE_OVERRIDE.
        /// </summary>
        const string SCRIPT_VAR_REP_THRESHOLD_LOW = "REPAIR_THRESH_LOW";
        const string SCRIPT_VAR_REP_THRESHOLD_HIGH = "REPAIR_THRESH_HIGH";

        /// <summary>
        /// Face keys are bare underscore names like the threshold keys; the action answers REPAIR,
        /// REPLACE and UNKNOWN are three distinct upper-case words.
        /// </summary>
        const string SCRIPT_VAR_FACE_MAT_DESC = "FACE_MAT_DESC";
        const string SCRIPT_VAR_FACE_ACTION = "FACE_ACTION";
        const string SCRIPT_CHOICE_FACE_ACTION_REPAIR = "REPAIR";
        const string SCRIPT_CHOICE_FACE_ACTION_REPLACE = "REPLACE";
        const string SCRIPT_CHOICE_FACE_ACTION_UNKNOWN = "UNKNOWN";

        /// <summary>
        /// Every inspection question key is SCRIPT_FILTER_PROP_INSIGHT_INSPECTION followed by a dot
        /// and a leaf, e.g. "PropertyInsightRoofInspection" + ".Type"; the type answers NONE,
        /// REPLACE, EACH and AREA are four distinct words.
        /// </summary>
        const string SCRIPT_QUEST_ROOF_INSP_TYPE = "PropertyInsightRoofInspection.Type";
        const string SCRIPT_CHOICE_ROOF_INSP_TYPE_NONE = "NONE";
        const string SCRIPT_CHOICE_ROOF_INSP_TYPE_REPLACE = "REPLACE";
        const string SCRIPT_CHOICE_ROOF_INSP_TYPE_EACH = "EACH";
        const string SCRIPT_CHOICE_ROOF_INSP_TYPE_AREA = "AREA";
        const string SCRIPT_QUEST_ROOF_INSP_REPL_DAMAGE_ONLY = "PropertyInsightRoofInspection.ReplaceDamageOnly";
        const string SCRIPT_QUEST_ROOF_INSP_COUNT_TYPE = "PropertyInsightRoofInspection.CountType";
        /// <summary>
        /// Two count types, FULLFACE and TESTSQUARE, each a single upper-case word.
        /// </summary>
        const string SCRIPT_CHOICE_ROOF_INSP_HAIL_COUNT_TYPE_FULL_FACE = "FULLFACE";
        const string SCRIPT_CHOICE_ROOF_INSP_HAIL_COUNT_TYPE_TEST_SQUARE = "TESTSQUARE";
        const string SCRIPT_QUEST_ROOF_INSP_DAMGED_SHINGLES = "PropertyInsightRoofInspection.DamagedShingles";
        const string SCRIPT_QUEST_ROOF_INSP_DAMAGED_AREA = "PropertyInsightRoofInspection.DamagedArea";

        /// <summary>
        /// Serialization separator
        /// </summary>
        const string SERIALIZED_DATA_SEP = ":";
        /// <summary>
        /// A list of lists of long, private by default and null until assigned; each inner list is
        /// its own object, so inner lists can differ in length.
        /// </summary>
        List<List<long>> _attentionNeededQuestions;
    }
}
