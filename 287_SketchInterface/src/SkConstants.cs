namespace Sketch.Interface
{
    /// <summary>
    /// SkConstants is a collection of shared constants used throughout sketch.
    /// </summary>
    public static class SkConstants
    {
        // There are two sets of attach point strings.  The first set are
        // designed for export to the templates.  They are long and so not
        // necessarily really readable but then they are not intended to
        // be read.  The second set are shortened version that are used in convert.

        public const string AP_PART1_LEVEL = "Level";
        /// <summary>
        /// First part of an attach point string, naming the object kind; joined to a second part
        /// with AP_PART_SEPARATOR.
        /// </summary>
        public const string AP_PART1_ROOM = "Room";
        public const string AP_PART1_WALL = "Wall";
        public const string AP_PART1_WALL_SURFACE = "WallSurface";
        public const string AP_PART1_WALL_OPENING = "WallOpening";
        public const string AP_PART1_STAIRS = "Stairs";
        public const string AP_PART1_ROOF = "Roof";
        public const string AP_PART1_POINT = "Point";
        public const string AP_PART1_AREA = "Area";
        public const string AP_PART1_REFLINE = "RefLine";
        public const string AP_PART1_ROOF_WALL = "RoofWall";
        public const string AP_PART1_DECK = "Deck";
        public const string AP_PART1_FENCE = "Fence";

        /// <summary>
        /// Second part naming the measured aspect. Suffix SY marks square-yard variants, CY cubic
        /// yards; these strings are matched exactly, so changing one breaks existing templates.
        /// </summary>
        public const string AP_PART2_LEVEL = "level";
        public const string AP_PART2_FLOOR = "floor";
        public const string AP_PART2_FLOOR_SY = "floorSY";
        public const string AP_PART2_FLOOR_RMV = "flrRmv";
        public const string AP_PART2_FLOOR_RPL = "flrRpl";
        public const string AP_PART2_FLOOR_RMVBS = "flrRmvBs";
        public const string AP_PART2_FLOOR_RPLBS = "flrRplBs";
        public const string AP_PART2_FLOOR_RMVAS = "flrRmvAs";
        public const string AP_PART2_FLOOR_RPLAS = "flrRplAs";
        public const string AP_PART2_CEILING = "ceiling";
        public const string AP_PART2_WALLS_CEILING = "wallsCeiling";
        public const string AP_PART2_FLOOR_WALLS_CEILING = "floorWallsCeiling";
        public const string AP_PART2_WALLS = "walls";
        public const string AP_PART2_FLOOR_PERIMETER = "floorPerimeter";
        public const string AP_PART2_CEILING_PERIMETER = "ceilingPerimeter";
        public const string AP_PART2_FLOOR_INSULATION = "floorInsulation";
        public const string AP_PART2_CEILING_INSULATION = "ceilingInsulation";
        public const string AP_PART2_INSULATION = "insulation";
        public const string AP_PART2_PERIM_FLOOR = "perimFloor";
        public const string AP_PART2_PERIM_CEILING = "perimCeiling";
        public const string AP_PART2_PERIM = "perim";
        public const string AP_PART2_VAL = "valley";
        public const string AP_PART2_RIDGE = "ridge";
        public const string AP_PART2_BASE = "base";
        public const string AP_PART2_HANDLE = "handle";
        public const string AP_PART2_STAIR_SURFACE = "stairSurface";
        public const string AP_PART2_STAIR_SURFACE_SY = "stairSurfaceSY";
        public const string AP_PART2_TREADS = "treads";
        public const string AP_PART2_RISERS = "risers";
        public const string AP_PART2_FACE = "face";
        public const string AP_PART2_SQUARES = "squares";
        public const string AP_PART2_FACE_SQUARES = "faceSQ";
        public const string AP_PART2_COUNT = "count";
        public const string AP_PART2_LENGTH = "length";
        public const string AP_PART2_VOLUME_CY = "volumeCY";
        public const string AP_PART2_POINT = "point";
        public const string AP_PART2_AREA = "area";
        public const string AP_PART2_AREA_SY = "areaSY";
        public const string AP_PART2_VOLUME = "volume";
        public const string AP_PART2_WALLS_ABOVE = "wallsAbove";
        public const string AP_PART2_WALLS_UNDER = "wallsUnder";
        public const string AP_PART2_VOLUME_ABOVE = "volumeAbove";
        public const string AP_PART2_VOLUME_UNDER = "volumeUnder";

        // compound area attach logic
        public const string AP_PART_CEILING_ABOVE = "ceilingAbove";
        public const string AP_PART_CEILING_UNDER = "ceilingUnder";
        public const string AP_PART_FLOOR_ABOVE = "floorAbove";
        public const string AP_PART_FLOOR_UNDER = "floorUnder";
        public const string AP_PART_FLOOR_UNDER_SY = "floorUnderSY";
        public const string AP_PART_WALL_CEILING_ABOVE = "wallAndCeilingAbove";
        public const string AP_PART_WALL_CEILING_UNDER = "wallAndCeilingUnder";
        public const string AP_PART_WALL_CEILING_FLOOR_ABOVE = "wallAndCeilingAndFloorAbove";
        public const string AP_PART_WALL_CEILING_FLOOR_UNDER = "wallAndCeilingAndFloorUnder";
        public const string AP_PART_PERIMETER_FLOOR_ABOVE = "perimFloorAbove";
        public const string AP_PART_PERIMETER_FLOOR_UNDER = "perimFloorUnder";
        public const string AP_PART_PERIMETER_CEILING_ABOVE = "perimCeilingAbove";
        public const string AP_PART_PERIMETER_CEILING_UNDER = "perimCeilingUnder";
        public const string AP_PART_AREA_ABOVE = "areaAbove";
        /// <summary>
        /// Value is "areaBelow" though the name says UNDER; templates match the string, not the
        /// name.
        /// </summary>
        public const string AP_PART_AREA_UNDER = "areaBelow";

        // For all attach point strings that use dot notation to combine logic this string
        // must be used to combine the identifier parts.
        public const string AP_PART_SEPARATOR = ":";

        // constants for values of sku's per unit the built in ones for Sketch follow the metric system
        // values of multiple units i.e. yds and meters are slightly arbitrary
        public const double SKU_PER_INCH = 127.0;
        /// <summary>
        /// All lengths are stored as integers of this unit: 127 per inch, so a foot is 12 × 127 =
        /// 1524 and a yard 3 × 1524 = 4572. A centimetre is 50, so a metre is 5000.
        /// </summary>
        public const double SKU_PER_FOOT = 1524.0;
        public const double SKU_PER_YARD = 4572.0;
        public const double SKU_PER_CM = 50.0;
        public const double SKU_PER_METER = 5000.0;
        /// <summary>
        /// Square of SKU_PER_FOOT: 1524 × 1524 = 2322576 per square foot.
        /// </summary>
        public const double SKU_PER_SQUARE_FOOT = 2322576.0;

        // constants for values of units per sku.  these are "approximate" for the purpose of UI number
        // highlighting.  do NOT use them for any calculations.  
        public const double INCH_PER_SKU = 1.0 / 127.0;
        public const double FOOT_PER_SKU = 1.0 / 1524.0;
        /// <summary>
        /// 0.3048 m per foot squared.
        /// </summary>
        public const double SQU_METERS_PER_SQU_FOOT = 0.09290304;

        /// <summary>
        /// Bounds for font sizes in points; values outside are expected to be clamped by callers.
        /// </summary>
        public const uint MIN_FONT_POINTS = 6;
        public const uint MAX_FONT_POINTS = 48;

    }  // class SkConstants

}  // namespace Sketch.Interface
