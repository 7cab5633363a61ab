/*
 * Holds two fixed tables of default, minimum and maximum sizes, counts and angles for sketch
 * objects: one for metric and one for the other measuring system. Both tables are built once, when
 * the class is first used, by the private constructor, whose boolean picks which branch fills the
 * readonly fields. Callers fetch a shared table through GetDimDef and read its fields directly,
 * and no code can reassign a field after construction. Fields with inline initializers and the
 * constants hold the same value in both tables, while every other field takes its value from the
 * branch. A few values in a branch are computed from fields assigned earlier in that branch, so
 * assignment order matters.
 */
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    /// <summary>
    /// Because the constructor is private, the two static tables below are the only instances this
    /// class makes, and callers reach them through GetDimDef.
    /// </summary>
    public class DimDefs
    {
        /// <summary>
        /// Initialized inline, so it is 70 in both the metric and the non-metric table, and neither
        /// constructor branch overwrites it.
        /// </summary>
        public readonly double MaxRoofSlopeDegrees = 70;
        /// <summary>
        /// Like most fields from here down, this has no initializer and takes its value from
        /// whichever constructor branch runs, for example 150000 for metric and 150876 otherwise.
        /// </summary>
        public readonly double MaxGridSize;
        public readonly double MinGridSize;
        /// <summary>
        /// Sits inside the symmetric elevation range: 50000 within ±5000000 for metric, and 152400
        /// within ±1524000 otherwise.
        /// </summary>
        public readonly double DefaultFloorElevation;
        public readonly double MinFloorElevation;
        /// <summary>
        /// Never set directly: each branch computes it as the negative of MaxFloorElevation, so the
        /// allowed elevation range is symmetric around zero.
        /// </summary>
        public readonly double MaxFloorElevation;
        public readonly double DefaultElevationInc;

        public readonly double DefaultWallThickness;
        public readonly double MaxWallThickness;
        public readonly double MinWallThickness;
        public readonly double MinDragPastVert;
        public readonly double MinFreeWallLength;
        public readonly double MaxArcHeight;

        public readonly double MaxExtendSurfaceDownDist;
        public readonly double DefaultParitialMissingWallHeight;
        public readonly double DefaultSurfMidHeight;
        public readonly double MinDistOpeningFromWall;
        public readonly double MaxOpeningBase;
        public readonly double DefaultOpeningHeight;
        public readonly double MaxOpeningHeight;

        public readonly double DefaultStandardWidth;
        public readonly double DefaultDoorWidth;
        public readonly double DefaultDoorHeight;
        public readonly double DefaultWindowWidth;
        public readonly double DefaultWindowBase;
        public readonly double DefaultWindowHeight;
        public readonly double OverheadDoorWidth;
        public readonly double OverheadDoorHeight;
        public readonly double DoubleDoorWidth;
        public readonly double MinDefaultDoubleGateWidth;
        public readonly double WopCalcDimVarWidth;
        public readonly double MinWindowGridWidth;
        public readonly double StdWindowGridWidth;
        public readonly double MinWindowGridHeight;
        public readonly double StdWindowGridHeight;
        public readonly double WindowGridBarWidth;

        public readonly double WindowFrameThickness;
        public readonly double WindowFrameWidth;
        public readonly double CasementWindowAngle;

        public readonly double DoorThickness;
        public readonly double DoorPanelFrame;
        public readonly double DoorPanelBorder;
        public readonly double DoorPanelThickness;
        public readonly double MinDoorPanelWidth;
        public readonly double MinDoorPanelHeight;
        public readonly double BifoldPanelFrame;
        public readonly double DoorknobHeight;
        public readonly double DefaultDoorAngle;
        public readonly double MinDoorAngle;
        public readonly double MaxDoorAngle;
        public readonly double DoorGap;
        public readonly double PocketDoorSlide;

        public readonly double OverheadDoorOverlap;
        public readonly double OverheadDoorGap;
        public readonly double OverheadDoorSection;
        public readonly double OverheadDoorCrack;
        public readonly double OverheadPanelFrame;
        public readonly double DutchDoorHeight;

        /// <summary>
        /// In both tables the ceiling, tray and attic width triples order as minimum ≤ default ≤
        /// maximum, for example metric ceiling height 500 ≤ 12000 ≤ 150000 and non-metric attic
        /// width 762 ≤ 6096 ≤ 152400.
        /// </summary>
        public readonly double DefaultCeilingHeight;
        public readonly double MinCeilingHeight;
        public readonly double MaxCeilingHeight;
        public readonly double DefaultTrayHeight;
        public readonly double DefaultTrayDistance;
        public readonly double DefaultTrayRecessDistance;
        public readonly double MinTrayDistance;
        public readonly double MaxTrayDistance;
        public readonly double MinAtticWidth;
        public readonly double MaxAtticWidth;

        /// <summary>
        /// The stair limits also bracket their defaults: metric riser height 500 ≤ 890 ≤ 1250 and
        /// tread width 1100 ≤ 1400 ≤ 2000, against non-metric riser height 508 ≤ 889 ≤ 121920 and
        /// tread width 508 ≤ 1397 ≤ 6096.
        /// </summary>
        public readonly double DefaultRiserHeight;
        public readonly double DefaultStairWidth;
        /// <summary>
        /// The int limits (riser, stringer, ridge, segment, truss ply and fill piece counts) carry
        /// identical values in both tables, unlike most double fields.
        /// </summary>
        public readonly int MinRiserCount;
        public readonly int MaxRiserCount;
        public readonly double MinTotalRise;
        public readonly double MaxTotalRise;
        public readonly double MinRiserHeight;
        public readonly double MaxRiserHeight;
        public readonly double DefaultTreadWidth;
        public readonly double MinTreadWidth;
        public readonly double MaxTreadWidth;
        public readonly double DefaultTreadOverhang;
        public readonly double MaxTreadOverhang;
        public readonly double MinStairWidth;
        public readonly double MaxStairWidth;
        public readonly int MinNumRoughStringers;
        public readonly int MaxNumRoughStringers;

        /// <summary>
        /// Peak and attic distances bracket their defaults: metric 1500 ≤ 10000 ≤ 150000 and 750 ≤
        /// 7500 ≤ 150000, non-metric 1524 ≤ 9144 ≤ 150876 and 762 ≤ 6096 ≤ 150876.
        /// </summary>
        public readonly double DefaultDroppedGableHeight;
        public readonly double DefaultCeilingRise;
        public readonly double DefaultPeakDistance;
        public readonly double DefaultAtticDistance;
        public readonly double MinAtticDistance;
        public readonly double MaxAtticDistance;
        public readonly double DefaultAtticHeight;
        public readonly double DefaultAtticWidth;
        public readonly double MinPeakDistance;
        public readonly double MaxPeakDistance;

        public readonly double GMDefaultSlope1;
        public readonly double GMDefaultSlope2;
        /// <summary>
        /// Assigned only in the non-metric constructor branch, so the metric table leaves it at the
        /// double default of 0.
        /// </summary>
        public readonly double DefaultHipEndSlope;

        public readonly int DefaultRidgeCount;
        public readonly int MaxRidgeCount;
        /// <summary>
        /// Overhang limits differ more than other pairs between tables: metric eave overhang 1500
        /// up to 12000, non-metric 2032 up to 6096. DefaultBarrelEaveOverhang is 0 in both.
        /// </summary>
        public readonly double DefaultEaveHeight;
        public readonly double MaxEaveHeight;
        public readonly double DefaultRidgeHeight;
        public readonly double MaxRidgeHeight;
        public readonly double DefaultEaveOverhang;
        public readonly double DefaultBarrelEaveOverhang;
        public readonly double MaxEaveOverhang;
        public readonly double MaxFasciaThickness;
        public readonly double DefaultRakeOverhang;
        public readonly double MaxRakeOverhang;
        public readonly double DefaultPartialHipWidth;
        public readonly double DefaultDutchGableHeight;
        public readonly double DefaultRoofSlope;
        public readonly double DefaultDormerSlope;
        /// <summary>
        /// As with DefaultHipEndSlope, only the non-metric branch assigns this, so it reads 0 from
        /// the metric table.
        /// </summary>
        public readonly double DefaultHalfHipSlope;
        public readonly double MinRoofSlope;
        public readonly double MaxRoofSlope;
        public readonly double MaxGambrelSlope;
        public readonly double MinRoofWidthHeight;

        public readonly int MinSegmentCount;
        public readonly int MaxSegmentCount;
        /// <summary>
        /// Together with MinSegmentCount and MaxSegmentCount, this gives the range 3 to 32 with a
        /// default of 12 in both tables.
        /// </summary>
        public readonly int defaultSegmentCount;

        /// <summary>
        /// Metric custom spacing runs 1500 ≤ 3000 ≤ 15000 and non-metric runs 1524 ≤ 3048 ≤ 15240.
        /// </summary>
        public readonly double MinCustomSpacing;
        public readonly double MaxCustomSpacing;
        public readonly double DefaultCustomSpacing;
        public readonly int MaxTrussPlies;

        public readonly double MinCropSize;

        public readonly double MaxFloorHeight;

        public readonly double MinRoomSize;
        public readonly double DefaultRoomWidth;
        public readonly double DefaultRoomLength;
        public readonly double DefaultRoomDistToPeak;
        public readonly double DefaultRoomPeakHeight;
        public readonly double DefaultRoomTallWall;
        public readonly double DefaultRoomShortWall;
        public readonly double DefaultRoomDistToAttic;
        public readonly double DefaultRoomAtticHeight;
        public readonly double DefaultRoomAtticWidth;
        public readonly double DefaultRoomOpeningHeight;
        public readonly double DefaultRoomDistToRecess;
        public readonly double DefaultRoomDistToOpening;
        public readonly double MinSlabSpacing;
        public readonly double MaxSlabSpacing;
        public readonly double DefaultJoistHeight;

        public readonly int MinFloorMaxFillPieces;
        public readonly int MaxFloorMaxFillPieces;
        public readonly double MinFloorMinFillCut;
        public readonly double MaxFloorMinFillCut;
        public readonly double MinFloorMinFillCutWidth;
        public readonly double MaxFloorMinFillCutWidth;
        public readonly double MinFloorOvercut;
        public readonly double MaxFloorOvercut;
        public readonly double MinSeamAllowance;
        public readonly double MaxSeamAllowance;

        public readonly double MaxStairOvercut;
        public readonly double MinStairOvercut;

        public readonly double MinSectorLength;
        public readonly double MinDeckSize;

        public readonly double FinishStringerHeight;
        public readonly double DefaultRailingHeight;
        public readonly double DefaultBalusterSpacing;
        public readonly double MinRailingHeight;
        public readonly double MaxRailingHeight;
        public readonly double MaxBalusterSpacing;
        public readonly double MinNewelPostHeight;
        public readonly double MaxNewelPostHeight;

        public readonly double DefaultParapetThickness;
        public readonly double MaxParapetThickness;
        public readonly double DefaultParapetHeight;
        public readonly double MaxParapetHeight;
        public readonly double MaxSurfaceHeight;
        public readonly double MaxBaseHeightOffset;
        public readonly double MinExteriorSurfaceLength;
        public readonly double MinExteriorSurfaceHeight;

        public readonly double StdAngleIncr;
        public readonly double DefaultRefObjBase;
        public readonly double MinRefObjBase;
        public readonly double MaxRefObjBase;
        public readonly double DefaultRefObjHeight;
        public readonly double MinRefObjHeight;
        public readonly double MaxRefObjHeight;

        /// <summary>
        /// The footing, spacer and rebar values from here to MaxRebarSpacerDist are inline
        /// initializers, so the metric table gets exactly the same numbers as the non-metric one,
        /// and the constructor never touches them.
        /// </summary>
        public readonly double DefaultFootingWidth = 2540;
        public readonly double DefaultFootingHeight = 1270;
        public readonly double DefaultSpacerDistance = 1524;
        public readonly int DefaultJBarType = 0;

        public readonly int DefaultRebarRuns = 2;

        public readonly int DefaultRebarSize = 4;

        public readonly int MaxRebarNumber = 99;

        public readonly double MaxFootingHeight = 15240;

        public readonly double MaxFootingWidth = 15240;

        public readonly double MaxSpacerDist = 4572;

        /// <summary>
        /// The spacer bounds bracket DefaultSpacerDistance as 762 ≤ 1524 ≤ 4572. The rebar spacer
        /// range, 381 to 7620, is separate and has no default field here.
        /// </summary>
        public readonly double MinSpacerDist = 762;
        public readonly double MinRebarSpacerDist = 381;
        public readonly double MaxRebarSpacerDist = 7620;
        
        // Installer Waste System defaults
        public readonly double IWSDefaultLowSlopeCoverage;
        public readonly double IWSDefaultSteepSlopeCoverage;
        /// <summary>
        /// Unlike the neighbouring coverage and lap lengths, which differ slightly between
        /// branches, this threshold is 4 in both tables.
        /// </summary>
        public readonly double IWSDefaultSlopeThreshold;
        public readonly double IWSDefaultRakeCoverage;
        public readonly double IWSDefaultValleyCoverage;
        public readonly double IWSDefaultRidgeCoverage;
        public readonly double IWSDefaultFlashingCoverage;
        public readonly double IWSDefaultFlashVerticalCoverage;
        public readonly double IWSDefaultHipCoverage;
        public readonly double IWSDefaultCourseLap;
        public readonly double IWSDefaultEndLap;
        public readonly double IWSDefaultFeltLap;
        /// <summary>
        /// Equals IWSDefaultLowSlopeCoverage in both tables (4570 metric, 4572 otherwise).
        /// </summary>
        public readonly double IWSDefaultRollWidth;

        /// <summary>
        /// As a const, this value is compiled into every assembly that reads it, so a change
        /// reaches callers only after they are rebuilt. The same holds for the two constants below.
        /// </summary>
        public const double FramingCutterEpsilon = 7.9375;
        // The step WallBase.GetWallPC sums an arced wall in; named by Sketch.Busi, its value is
        // the 6 in. (762) step every other GetPointsOnLine caller takes.
        public const double RoofFramingDeltaX = 762.0;
        public const double GutterVisualOffsetFromEdge = 1143;
        
 
        /// <summary>
        /// Static initializers run once, when the type is first touched, so both tables exist
        /// before any GetDimDef call returns and are shared by every caller for the life of the
        /// application domain.
        /// </summary>
        private static DimDefs _metric = new DimDefs( true );
        /// <summary>
        /// Nothing in this class reassigns either static field after initialization, so GetDimDef
        /// hands out the same two objects every time.
        /// </summary>
        private static DimDefs _standard = new DimDefs( false );

        /// <summary>
        /// Returns the shared metric table when isMetric is true and the non-metric table
        /// otherwise. No allocation happens per call, so two callers asking for the same system get
        /// the same object.
        /// </summary>
        public static DimDefs GetDimDef(bool isMetric)
        {
            if (isMetric)
                return _metric;
            return _standard;
        }

        /// <summary>
        /// Field initializers such as MaxRoofSlopeDegrees and the footing values run before this
        /// body, so the branches below fill only the remaining fields. A readonly field that a
        /// branch leaves untouched stays 0.
        /// </summary>
        private DimDefs(bool isMetric)
        {
            // Each branch assigns its own full set, so a new field needs an assignment in both
            // branches, or the branch that lacks one leaves the field at 0.
            if (isMetric)
            {
                // The grid size in this table is bounded between 50 and 150000.
                MaxGridSize = 150000;
                MinGridSize = 50.0;
                DefaultFloorElevation = 50000;
                MaxFloorElevation = 5000000;
                // Reads MaxFloorElevation, so it must stay after the line above. With 5000000 it
                // yields -5000000; moved earlier, it would read 0 and yield -0.
                MinFloorElevation = (-1.0 * MaxFloorElevation);
                DefaultElevationInc = 13500;

                DefaultWallThickness = 500;
                MaxWallThickness = 3000;
                // This zero minimum, like those for tray distance, riser count, stringers,
                // fill-cut width, overcuts, seam allowance and reference base, sets a lower bound
                // of exactly 0 in both tables.
                MinWallThickness = 0;
                MinDragPastVert = 750;
                MinFreeWallLength = 250;
                MaxArcHeight = 300000;

                MaxExtendSurfaceDownDist = 150000;
                DefaultParitialMissingWallHeight = 5000;
                DefaultSurfMidHeight = 4000;
                MinDistOpeningFromWall = 250;
                MaxOpeningBase = 150000;
                // The default opening height, door width and door height (10160, 3810, 10160) are
                // identical to the non-metric branch, while the nearby window defaults use
                // different metric numbers.
                DefaultOpeningHeight = 10160;
                MaxOpeningHeight = 150000;

                DefaultStandardWidth = 12000;
                DefaultDoorWidth = 3810;
                DefaultDoorHeight = 10160;
                DefaultWindowWidth = 7500;
                DefaultWindowBase = 4500;
                DefaultWindowHeight = 6000;
                OverheadDoorWidth = 10500;
                OverheadDoorHeight = 10500;
                DoubleDoorWidth = 6000;
                WopCalcDimVarWidth = 4500;
                // Equals DefaultStandardWidth in both tables: 12000 here and 12192 in the
                // non-metric branch.
                MinDefaultDoubleGateWidth = 12000;
                MinWindowGridWidth = 500;
                StdWindowGridWidth = 1400;
                MinWindowGridHeight = 875;
                StdWindowGridHeight = 1400;
                WindowGridBarWidth = 125;

                WindowFrameThickness = 200;
                WindowFrameWidth = 250;
                CasementWindowAngle = 10;

                DoorThickness = 220;
                DoorPanelFrame = 500;
                DoorPanelBorder = 125;
                DoorPanelThickness = 50;
                MinDoorPanelWidth = 1000;
                MinDoorPanelHeight = 1000;
                BifoldPanelFrame = 375;
                DoorknobHeight = 5000;
                // Angles are not scaled between branches: door angles 5, 20 and 90, the casement
                // angle 10 and StdAngleIncr 22.5 are the same in both tables.
                DefaultDoorAngle = 20;
                MinDoorAngle = 5;
                MaxDoorAngle = 90;
                DoorGap = 50;
                PocketDoorSlide = 1500;

                OverheadDoorOverlap = 375;
                OverheadDoorGap = 125;
                OverheadDoorSection = 2000;
                OverheadDoorCrack = 50;
                OverheadPanelFrame = 250;
                DutchDoorHeight = 5500;

                DefaultCeilingHeight = 12000;
                MinCeilingHeight = 500;
                MaxCeilingHeight = 150000;
                DefaultTrayHeight = 1500;
                DefaultTrayDistance = 1500;
                DefaultTrayRecessDistance = 1500;
                MinTrayDistance = 0;
                MaxTrayDistance = 150000;
                DefaultAtticWidth = 5000;
                MinAtticWidth = 750;
                MaxAtticWidth = 150000;
                DefaultAtticHeight = 5000;

                DefaultRiserHeight = 890;
                DefaultStairWidth = 4570;
                MinRiserCount = 0;
                MaxRiserCount = 99;
                MinTotalRise = 250;
                MaxTotalRise = 250000;
                MinRiserHeight = 500;
                // A fixed limit in this branch. The non-metric branch instead copies
                // MaxCeilingHeight, so there the riser limit moves with the ceiling limit.
                MaxRiserHeight = 1250;
                DefaultTreadWidth = 1400;
                MinTreadWidth = 1100;
                MaxTreadWidth = 2000;
                DefaultTreadOverhang = 125;
                MaxTreadOverhang = 750;
                MinStairWidth = 1500;
                MaxStairWidth = 150000;
                MinNumRoughStringers = 0;
                MaxNumRoughStringers = 10;

                DefaultDroppedGableHeight = 3050;
                DefaultCeilingRise = 6000;
                DefaultPeakDistance = 10000;
                MinPeakDistance = 1500;
                MaxPeakDistance = 150000;
                DefaultAtticDistance = 7500;
                MinAtticDistance = 750;
                MaxAtticDistance = 150000;
                // GMDefaultSlope1 and GMDefaultSlope2 (1016 and 508) are the same numbers in both
                // tables, as is MaxGambrelSlope (24384).
                GMDefaultSlope1 = 1016;
                GMDefaultSlope2 = 508;

                DefaultRidgeCount = 1;
                MaxRidgeCount = 15;
                // The default eave height is 0 in both branches. MaxEaveHeight bounds it from
                // above at 250000 here.
                DefaultEaveHeight = 0;
                MaxEaveHeight = 250000;
                DefaultRidgeHeight = 4000;
                MaxRidgeHeight = 250000;
                DefaultEaveOverhang = 1500;
                DefaultBarrelEaveOverhang = 0;
                MaxEaveOverhang = 12000;
                MaxFasciaThickness = 1524;
                DefaultRakeOverhang = 1500;
                MaxRakeOverhang = 12000;
                DefaultPartialHipWidth = 4500;
                DefaultDutchGableHeight = 3000;
                // DefaultDormerSlope copies this value on the next line, so this assignment must
                // come first or the dormer default would be 0. The non-metric branch sets the two
                // slopes to independent values (508 and 1016).
                DefaultRoofSlope = 879.881810245;
                DefaultDormerSlope = DefaultRoofSlope;
                // The roof slope range here is 1 to 4188 around the default above. The non-metric
                // branch uses 127 to 3810 around 508.
                MinRoofSlope = 1;
                MaxRoofSlope = 4188;
                MaxGambrelSlope = 24384;
                MinRoofWidthHeight = 500;

                MinSegmentCount = 3;
                MaxSegmentCount = 32;
                defaultSegmentCount = 12;
                MinCustomSpacing = 1500;
                MaxCustomSpacing = 15000;
                DefaultCustomSpacing = 3000;
                MaxTrussPlies = 4;
                MinCropSize = 1500;

                MaxFloorHeight = 150000;

                MinRoomSize = 1000;
                DefaultRoomWidth = 20000;
                DefaultRoomLength = 20000;
                DefaultRoomDistToPeak = 9000;
                DefaultRoomPeakHeight = 16500;
                DefaultRoomTallWall = 15000;
                DefaultRoomShortWall = 12000;
                DefaultRoomOpeningHeight = 1500;
                DefaultRoomDistToAttic = 5000;
                DefaultRoomAtticHeight = 5000;
                DefaultRoomAtticWidth = 10000;
                DefaultRoomDistToRecess = 1500;
                DefaultRoomDistToOpening = 1500;
                // Slab spacing (381 to 7620) and the floor fill cut, cut width and overcut limits
                // are the same numbers in both branches, unlike the room defaults just above.
                MinSlabSpacing = 381;
                MaxSlabSpacing = 7620;
                DefaultJoistHeight = 1500;
                MinFloorMaxFillPieces = 1;
                MaxFloorMaxFillPieces = 100;
                MinFloorMinFillCut = 127;
                MaxFloorMinFillCut = 152400;
                MinFloorMinFillCutWidth = 0;
                MaxFloorMinFillCutWidth = 9144;
                MinFloorOvercut = 0;
                MaxFloorOvercut = 1524;
                MinSeamAllowance = 0;
                MaxSeamAllowance = 1500;
                MaxStairOvercut = 1500;
                MinStairOvercut = 0;
                MinSectorLength = 125;
                MinDeckSize = 1500;

                // The finish stringer height is 1500 here but 381 in the non-metric branch.
                FinishStringerHeight = 1500;
                DefaultRailingHeight = 4500;
                DefaultBalusterSpacing = 500;
                // Equal to DefaultRailingHeight, so the metric default sits on the lower bound.
                // The non-metric range is 3048 to 9144 around 4572.
                MinRailingHeight = 4500;
                MaxRailingHeight = 9000;
                MaxBalusterSpacing = 750;
                MinNewelPostHeight = 3750;
                MaxNewelPostHeight = 12000;

                DefaultParapetThickness = 500;
                // Equal to DefaultParapetThickness (500). The non-metric branch allows up to 3048
                // above a default of 508.
                MaxParapetThickness = 500;
                DefaultParapetHeight = 5000;
                MaxParapetHeight = 300000;

                // Both of these height limits are 36000000 here, against 914400 in the non-metric
                // branch.
                MaxBaseHeightOffset = 36000000;
                MaxSurfaceHeight = 36000000;
                MinExteriorSurfaceLength = 254;
                MinExteriorSurfaceHeight = 254;

                StdAngleIncr = 22.5;
                DefaultRefObjBase = 0;
                MinRefObjBase = 0;
                MaxRefObjBase = 1500000;
                DefaultRefObjHeight = 4500;
                // The smallest reference object height is 5 here versus 127 in the non-metric
                // branch. The base may go down to 0 in both.
                MinRefObjHeight = 5.0;
                MaxRefObjHeight = 1500000;

                // These lap and coverage values differ by a few units from the non-metric ones,
                // for example 4570 against 4572 and 2285 against 2286.
                // IWSDefaultFlashVerticalCoverage is the exception: 765 here against 635.
                IWSDefaultLowSlopeCoverage = 4570;
                IWSDefaultSteepSlopeCoverage = 3050;
                IWSDefaultSlopeThreshold = 4;
                IWSDefaultRakeCoverage = 2285;
                IWSDefaultValleyCoverage = 2285;
                IWSDefaultRidgeCoverage = 2285;
                IWSDefaultFlashingCoverage = 2285;
                IWSDefaultFlashVerticalCoverage = 765;
                IWSDefaultHipCoverage = 2285;
                IWSDefaultCourseLap = 445;
                IWSDefaultEndLap = 765;
                IWSDefaultFeltLap = 255;
                IWSDefaultRollWidth = 4570;
            }
            else
            {
                // Most lengths in this branch are whole or fractional multiples of 127, for
                // example 12192 = 96 × 127 and 63.5 = 127 / 2, whereas the metric branch mostly
                // uses round decimal numbers.
                MaxGridSize = 150876;
                MinGridSize = 127;
                DefaultFloorElevation = 152400;
                MaxFloorElevation = 1524000;
                // Computed after MaxFloorElevation, as in the metric branch: 1524000 gives
                // -1524000.
                MinFloorElevation = (-1.0 * MaxFloorElevation);
                DefaultElevationInc = 13716;

                DefaultWallThickness = 508;
                MaxWallThickness = 3048;
                MinWallThickness = 0;
                MinDragPastVert = 762;
                MinFreeWallLength = 254;
                MaxArcHeight = 304800;

                MaxExtendSurfaceDownDist = 152400;
                DefaultParitialMissingWallHeight = 4572;
                DefaultSurfMidHeight = 4064;
                MinDistOpeningFromWall = 254;
                MaxOpeningBase = 150876;
                DefaultOpeningHeight = 10160;
                MaxOpeningHeight = 150876;

                DefaultStandardWidth = 12192;
                DefaultDoorWidth = 3810;
                DefaultDoorHeight = 10160;
                DefaultWindowWidth = 7620;
                DefaultWindowBase = 4572;
                DefaultWindowHeight = 6096;
                OverheadDoorWidth = 10668;
                OverheadDoorHeight = 10668;
                DoubleDoorWidth = 6096;
                WopCalcDimVarWidth = 4572;
                MinDefaultDoubleGateWidth = 12192;
                MinWindowGridWidth = 762;
                StdWindowGridWidth = 1397;
                MinWindowGridHeight = 889;
                StdWindowGridHeight = 1397;
                WindowGridBarWidth = 127;

                WindowFrameThickness = 190.5;
                WindowFrameWidth = 254;
                CasementWindowAngle = 10;

                DoorThickness = 222.25;
                DoorPanelFrame = 508;
                DoorPanelBorder = 127;
                DoorPanelThickness = 63.5;
                MinDoorPanelWidth = 1016;
                MinDoorPanelHeight = 1016;
                BifoldPanelFrame = 381;
                DoorknobHeight = 5080;
                DefaultDoorAngle = 20;
                MinDoorAngle = 5;
                MaxDoorAngle = 90;
                DoorGap = 63.5;
                PocketDoorSlide = 1524;

                OverheadDoorOverlap = 381;
                OverheadDoorGap = 127;
                OverheadDoorSection = 2032;
                OverheadDoorCrack = 63.5;
                OverheadPanelFrame = 254;
                DutchDoorHeight = 5588;

                DefaultCeilingHeight = 12192;
                MinCeilingHeight = 508;
                MaxCeilingHeight = 121920;
                DefaultTrayHeight = 1524;
                DefaultTrayDistance = 1524;
                DefaultTrayRecessDistance = 1524;
                MinTrayDistance = 0;
                MaxTrayDistance = 152400;
                DefaultAtticWidth = 6096;
                MinAtticWidth = 762;
                MaxAtticWidth = 152400;
                DefaultAtticHeight = 4572;

                DefaultRiserHeight = 889;
                DefaultStairWidth = 4572;
                MinRiserCount = 0;
                MaxRiserCount = 99;
                MinTotalRise = 127;
                MaxTotalRise = 150876;
                MinRiserHeight = 508;
                // Copies MaxCeilingHeight, which is assigned earlier in this branch, giving
                // 121920. Moving this line above that assignment would make it 0.
                MaxRiserHeight = MaxCeilingHeight;
                DefaultTreadWidth = 1397;
                MinTreadWidth = 508;
                MaxTreadWidth = 6096;
                DefaultTreadOverhang = 63.5;
                MaxTreadOverhang = 762;
                MinStairWidth = 1524;
                MaxStairWidth = 152400;
                MinNumRoughStringers = 0;
                MaxNumRoughStringers = 10;

                DefaultDroppedGableHeight = 3048;
                DefaultCeilingRise = 6096;
                DefaultPeakDistance = 9144;
                MinPeakDistance = 1524;
                MaxPeakDistance = 150876;
                DefaultAtticDistance = 6096;
                MinAtticDistance = 762;
                MaxAtticDistance = 150876;
                GMDefaultSlope1 = 1016;
                GMDefaultSlope2 = 508;
                DefaultHipEndSlope = 1524;
                DefaultRidgeCount = 1;
                MaxRidgeCount = 15;
                DefaultEaveHeight = 0;
                MaxEaveHeight = 150876;
                DefaultRidgeHeight = 3048;
                MaxRidgeHeight = 150876;
                DefaultEaveOverhang = 2032;
                DefaultBarrelEaveOverhang = 0;
                MaxEaveOverhang = 6096;
                MaxFasciaThickness = 1524;
                DefaultRakeOverhang = 1524;
                MaxRakeOverhang = 6096;
                DefaultPartialHipWidth = 4572;
                DefaultDutchGableHeight = 3048;
                DefaultRoofSlope = 508;
                DefaultDormerSlope = 1016;
                DefaultHalfHipSlope = 1016;
                MinRoofSlope = 127;
                MaxRoofSlope = 3810;
                MaxGambrelSlope = 24384;
                MinRoofWidthHeight = 508;

                MinSegmentCount = 3;
                MaxSegmentCount = 32;
                defaultSegmentCount = 12;
                MinCustomSpacing = 1524;
                MaxCustomSpacing = 15240;
                DefaultCustomSpacing = 3048;
                MaxTrussPlies = 4;
                MinCropSize = 1524;

                MaxFloorHeight = 150876;

                MinRoomSize = 1016;
                DefaultRoomWidth = 18288;
                DefaultRoomLength = 18288;
                DefaultRoomDistToPeak = 18288;
                DefaultRoomPeakHeight = 19812;
                DefaultRoomTallWall = 18288;
                DefaultRoomShortWall = 12192;
                DefaultRoomOpeningHeight = 1524;
                DefaultRoomDistToRecess = 1524;
                DefaultRoomDistToOpening = 1524;
                DefaultRoomDistToAttic = 6096;
                DefaultRoomAtticHeight = 18288;
                DefaultRoomAtticWidth = 6096;
                MinSlabSpacing = 381;
                MaxSlabSpacing = 7620;
                DefaultJoistHeight = 1524;

                MinFloorMaxFillPieces = 1;
                MaxFloorMaxFillPieces = 100;
                MinFloorMinFillCut = 127;
                MaxFloorMinFillCut = 152400;
                MinFloorMinFillCutWidth = 0;
                MaxFloorMinFillCutWidth = 9144;
                MinFloorOvercut = 0;
                MaxFloorOvercut = 1524;
                MinSeamAllowance = 0;
                MaxSeamAllowance = 1524;
                MaxStairOvercut = 1524;
                MinStairOvercut = 0;
                MinSectorLength = 127;
                MinDeckSize = 1524;

                FinishStringerHeight = 381;
                DefaultRailingHeight = 4572;
                DefaultBalusterSpacing = 508;
                MinRailingHeight = 3048;
                MaxRailingHeight = 9144;
                // Equal to DefaultBalusterSpacing (508), so the default is already the largest
                // spacing this table allows. The metric table allows 750 above its default of 500.
                MaxBalusterSpacing = 508;
                MinNewelPostHeight = 3810;
                MaxNewelPostHeight = 12192;

                DefaultParapetThickness = 508;
                MaxParapetThickness = 3048;
                DefaultParapetHeight = 4572;
                MaxParapetHeight = 304800;

                MaxBaseHeightOffset = 914400;
                MaxSurfaceHeight = 914400;
                MinExteriorSurfaceLength = 254;
                MinExteriorSurfaceHeight = 254;

                StdAngleIncr = 22.5;
                DefaultRefObjBase = 0;
                MinRefObjBase = 0;
                MaxRefObjBase = 1524000;
                DefaultRefObjHeight = 4572;
                MinRefObjHeight = 127;
                MaxRefObjHeight = 1524000;

                IWSDefaultLowSlopeCoverage = 4572;
                IWSDefaultSteepSlopeCoverage = 3048;
                IWSDefaultSlopeThreshold = 4;
                IWSDefaultRakeCoverage = 2286;
                IWSDefaultValleyCoverage = 2286;
                IWSDefaultRidgeCoverage = 2286;
                IWSDefaultFlashingCoverage = 2286;
                IWSDefaultFlashVerticalCoverage = 635;
                IWSDefaultHipCoverage = 2286;
                // 444.5 is 3.5 × 127, one of the fractional multiples in this branch.
                IWSDefaultCourseLap = 444.5;
                IWSDefaultEndLap = 762;
                IWSDefaultFeltLap = 254;
                IWSDefaultRollWidth = 4572;
            }

        }
    }
}
