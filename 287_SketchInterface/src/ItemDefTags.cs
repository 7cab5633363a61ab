/*
 * Holds the string tags and separator characters used in item definitions, the attribute names and
 * their allowed values, and converts door style, door type, window style and opening shape values
 * between these strings and their enum IDs. Each From-tag method is a case-sensitive string switch
 * that falls back to a fixed default for any text it does not list, null included. Each For-tag
 * method goes the other way and uses the same default pairs, so a listed value survives a round
 * trip. Floor type values have no converter here.
 */
namespace Sketch.Interface
{
    // constants for Item Definition tags
    public static class ItemDefTags
    {

        /// <summary>
        /// These are public constants, so C# copies their values into each assembly that uses them
        /// when it compiles; after a change here, those assemblies must be rebuilt to see it.
        /// </summary>
        public const string SKI_ICONID = "SKI";
        public const string SKS_SYMBOLID = "SKS";
        public const string SKL_LOCATIONS = "SKL";
        public const string SKR_REFOBJTYPE = "SKR";

        public const string SKD_DIMS = "SKD";
        public const string SKA_ATTRIBUTES = "SKA";

        public const string DEF_DEFAULT = "DEF";
        public const string NOT = "!";

        /// <summary>
        /// The separators are chars rather than strings, so they can be passed straight to
        /// string.Split or IndexOf.
        /// </summary>
        public const char NAME_VALUE_PAIRS_SEP = ';';
        public const char NAME_VALUE_SEP = ':';
        public const char VALUE_SEP = ',';

        // locations
        public const string ROOM = "RM";
        public const string FENCE = "FN";

        // wall parts
        public const string WALL = "W";
        public const string WALLSURFACE = "WS";
        public const string WALLOPENING = "WO";

        public const string STAIRCASE = "SC";

        // roof parts
        public const string ROOF = "RF";
        public const string ROOFFACE = "RFF";

        // ref objects
        public const string REFPOINT = "RP";
        public const string REFLINE = "RL";
        public const string REFAREA = "RA";

        // roof sub objects
        public const string ROOFWALL = "RFW";

        public const string DECK = "DK";

        public const string REFBLOCK = "RB";

        public const string ROOFLINE = "RFL";

        // dimension categories
        public const string DIM_DEF = "D";
        public const string DIM_MIN = "MIN";
        public const string DIM_MAX = "MAX";
        public const string DIM_FIXED_X = "FIXEDX";
        public const string DIM_FIXED_Y = "FIXEDY";

        // attributes
        public const string ATTR_DOOR_STYLE = "DoorStyle";
        public const string ATTR_DOOR_TYPE = "DoorType";
        public const string ATTR_DOOR_DBL = "DoorDbl";
        public const string ATTR_WINDOW_TYPE = "WindowType";
        public const string ATTR_OPENING_SHAPE = "OpeningShape";
        public const string ATTR_FLOOR_TYPE = "FloorType";

        public const string ATTR_IS_MIL = "IsMil";

        public const string ATTR_CANT_PASTE = "CantPaste";
        public const string ATTR_CANT_ATTACH = "CantAttach";

        // approved attributes
        public const string ATTR_VAL_PANELED = "Paneled";
        public const string ATTR_VAL_FLUSH = "Flush";
        public const string ATTR_VAL_FRENCH = "French";
        public const string ATTR_VAL_LOUVERED = "Louvered";
        public const string ATTR_VAL_HALF_LOUVERED = "HalfLouvered";

        public const string ATTR_VAL_STANDARD = "Standard";
        public const string ATTR_VAL_BIFOLD = "Bifold";
        public const string ATTR_VAL_SLIDING = "Sliding";
        public const string ATTR_VAL_DUTCH = "Dutch";
        public const string ATTR_VAL_POCKET = "Pocket";
        public const string ATTR_VAL_OVERHEAD = "Overhead";
        public const string ATTR_VAL_GATE = "Gate";

        public const string ATTR_VAL_PICTURE = "Picture";
        public const string ATTR_VAL_HUNG = "Hung";
        public const string ATTR_VAL_HORIZ_SLIDING = "HorizSliding";
        public const string ATTR_VAL_CASEMENT = "Casement";

        public const string ATTR_VAL_RECTANGLE = "Rectangle";
        public const string ATTR_VAL_FLAT_ARCH = "FlatArch";
        public const string ATTR_VAL_ROUND_ARCH = "RoundArch";
        public const string ATTR_VAL_ROUND = "Round";
        public const string ATTR_VAL_OCTAGON = "Octagon";
        public const string ATTR_VAL_TRAPEZOID = "Trapezoid";
        public const string ATTR_VAL_TRIANGLE = "Triangle";

        public const string ATTR_VAL_CARPET = "Carpet";
        public const string ATTR_VAL_VINYL = "Vinyl";
        public const string ATTR_VAL_WOOD = "Wood";
        public const string ATTR_VAL_TILE = "Tile";
        public const string ATTR_VAL_MISC = "Misc";
        public const string ATTR_VAL_DEMO = "Demo";

        /// <summary>
        /// Matching is ordinal and case-sensitive, so "round" or "Round " falls through to the
        /// rectangle default, as does null; a C# switch on a null string takes no case and does not
        /// throw.
        /// </summary>
        public static WOPShapeID GetWOPShapeFromTag(string wopShapeTag)
        {
            switch (wopShapeTag)
            {
                case ATTR_VAL_RECTANGLE:
                    return WOPShapeID.SKT_WSH_RECT;
                case ATTR_VAL_FLAT_ARCH:
                    return WOPShapeID.SKT_WSH_FLAT_ARCH;
                case ATTR_VAL_ROUND_ARCH:
                    return WOPShapeID.SKT_WSH_ROUND_ARCH;
                case ATTR_VAL_ROUND:
                    return WOPShapeID.SKT_WSH_ROUND;
                case ATTR_VAL_OCTAGON:
                    return WOPShapeID.SKT_WSH_OCTAGON;
                case ATTR_VAL_TRAPEZOID:
                    return WOPShapeID.SKT_WSH_TRAPEZOID;
                case ATTR_VAL_TRIANGLE:
                    return WOPShapeID.SKT_WSH_TRIANGLE;
            }

            // no match
            return WOPShapeID.SKT_WSH_RECT;
        }

        /// <summary>
        /// Picture maps to the fixed style, which is also the fallback, so an unknown or null tag
        /// yields SKT_WT_FIXED.
        /// </summary>
        public static WindowStyleID GetWindowStyleFromTag(string wopShapeTag)
        {
            switch (wopShapeTag)
            {
                case ATTR_VAL_PICTURE:
                    return WindowStyleID.SKT_WT_FIXED;
                case ATTR_VAL_HUNG:
                    return WindowStyleID.SKT_WT_HUNG;
                case ATTR_VAL_HORIZ_SLIDING:
                    return WindowStyleID.SKT_WT_HORIZ_SLIDING;
                case ATTR_VAL_CASEMENT:
                    return WindowStyleID.SKT_WT_CASEMENT;
            }

            // no match
            return WindowStyleID.SKT_WT_FIXED;
        }

        /// <summary>
        /// Unknown, null or wrongly cased tags give SKT_DT_STANDARD, the same ID that Standard maps
        /// to, so the result cannot tell a missing tag from an explicit one.
        /// </summary>
        public static DoorTypeID GetDoorTypeFromTag(string doorTypeTag)
        {
            switch (doorTypeTag)
            {
                case ATTR_VAL_STANDARD:
                    return DoorTypeID.SKT_DT_STANDARD;
                case ATTR_VAL_BIFOLD:
                    return DoorTypeID.SKT_DT_BIFOLD;
                case ATTR_VAL_SLIDING:
                    return DoorTypeID.SKT_DT_SLIDING;
                case ATTR_VAL_DUTCH:
                    return DoorTypeID.SKT_DT_DUTCH;
                case ATTR_VAL_POCKET:
                    return DoorTypeID.SKT_DT_POCKET;
                case ATTR_VAL_OVERHEAD:
                    return DoorTypeID.SKT_DT_OVERHEAD;
                case ATTR_VAL_GATE:
                    return DoorTypeID.SKT_DT_GATE;
            }

            // no match
            return DoorTypeID.SKT_DT_STANDARD;
        }

        /// <summary>
        /// Flush maps to SKT_DS_FLAT, which is also the fallback for anything not listed; e.g.
        /// "Panel" (not "Paneled") returns SKT_DS_FLAT.
        /// </summary>
        public static DoorStyleID GetDoorStyleFromTag(string doorStyle)
        {
            switch (doorStyle)
            {
                case ATTR_VAL_PANELED:
                    return DoorStyleID.SKT_DS_PANEL;
                case ATTR_VAL_FLUSH:
                    return DoorStyleID.SKT_DS_FLAT;
                case ATTR_VAL_FRENCH:
                    return DoorStyleID.SKT_DS_FRENCH;
                case ATTR_VAL_LOUVERED:
                    return DoorStyleID.SKT_DS_LOUVER;
                case ATTR_VAL_HALF_LOUVERED:
                    return DoorStyleID.SKT_DS_HALF_LOUVER;
            }

            // no match
            return DoorStyleID.SKT_DS_FLAT;
        }

        /// <summary>
        /// This is the reverse of GetWOPShapeFromTag; any enum value not listed, including one cast
        /// from an out-of-range integer, yields Rectangle.
        /// </summary>
        public static string GetTagForWOPShape(WOPShapeID wopShapeTag, bool oldTypesOnly)
        {
            switch (wopShapeTag)
            {
                case WOPShapeID.SKT_WSH_RECT:
                    return ItemDefTags.ATTR_VAL_RECTANGLE;
                case WOPShapeID.SKT_WSH_FLAT_ARCH:
                    return ItemDefTags.ATTR_VAL_FLAT_ARCH;
                case WOPShapeID.SKT_WSH_ROUND_ARCH:
                    return ItemDefTags.ATTR_VAL_ROUND_ARCH;
                case WOPShapeID.SKT_WSH_ROUND:
                    return ItemDefTags.ATTR_VAL_ROUND;
                case WOPShapeID.SKT_WSH_OCTAGON:
                    return ItemDefTags.ATTR_VAL_OCTAGON;
                case WOPShapeID.SKT_WSH_TRAPEZOID:
                    // With oldTypesOnly set, trapezoid and triangle openings are written as
                    // Rectangle, so reading the tag back gives SKT_WSH_RECT rather than the first
                    // shape; e.g. GetTagForWOPShape(SKT_WSH_TRIANGLE, true) returns "Rectangle".
                    return oldTypesOnly ? ItemDefTags.ATTR_VAL_RECTANGLE : ItemDefTags.ATTR_VAL_TRAPEZOID;
                case WOPShapeID.SKT_WSH_TRIANGLE:
                    return oldTypesOnly ? ItemDefTags.ATTR_VAL_RECTANGLE : ItemDefTags.ATTR_VAL_TRIANGLE;
            }

            return ItemDefTags.ATTR_VAL_RECTANGLE;
        }

        /// <summary>
        /// SKT_WT_FIXED is written as Picture, matching GetWindowStyleFromTag, and unlisted values
        /// also default to Picture.
        /// </summary>
        public static string GetTagForWindowStyle(WindowStyleID wopShapeTag)
        {
            switch (wopShapeTag)
            {
                case WindowStyleID.SKT_WT_FIXED:
                    return ItemDefTags.ATTR_VAL_PICTURE;
                case WindowStyleID.SKT_WT_HUNG:
                    return ItemDefTags.ATTR_VAL_HUNG;
                case WindowStyleID.SKT_WT_HORIZ_SLIDING:
                    return ItemDefTags.ATTR_VAL_HORIZ_SLIDING;
                case WindowStyleID.SKT_WT_CASEMENT:
                    return ItemDefTags.ATTR_VAL_CASEMENT;
            }

            return ItemDefTags.ATTR_VAL_PICTURE;
        }

        /// <summary>
        /// This mirrors GetDoorTypeFromTag value for value; unlisted IDs are written as Standard.
        /// </summary>
        public static string GetTagForDoorType(DoorTypeID doorTypeTag)
        {
            switch (doorTypeTag)
            {
                case DoorTypeID.SKT_DT_STANDARD:
                    return ItemDefTags.ATTR_VAL_STANDARD;
                case DoorTypeID.SKT_DT_BIFOLD:
                    return ItemDefTags.ATTR_VAL_BIFOLD;
                case DoorTypeID.SKT_DT_SLIDING:
                    return ItemDefTags.ATTR_VAL_SLIDING;
                case DoorTypeID.SKT_DT_DUTCH:
                    return ItemDefTags.ATTR_VAL_DUTCH;
                case DoorTypeID.SKT_DT_POCKET:
                    return ItemDefTags.ATTR_VAL_POCKET;
                case DoorTypeID.SKT_DT_OVERHEAD:
                    return ItemDefTags.ATTR_VAL_OVERHEAD;
                case DoorTypeID.SKT_DT_GATE:
                    return ItemDefTags.ATTR_VAL_GATE;
            }

            return ItemDefTags.ATTR_VAL_STANDARD;
        }

        /// <summary>
        /// SKT_DS_FLAT is written as Flush, the inverse of GetDoorStyleFromTag, and any unlisted ID
        /// also becomes Flush.
        /// </summary>
        public static string GetTagForDoorStyle(DoorStyleID doorStyle)
        {
            switch (doorStyle)
            {
                case DoorStyleID.SKT_DS_PANEL:
                    return ItemDefTags.ATTR_VAL_PANELED;
                case DoorStyleID.SKT_DS_FLAT:
                    return ItemDefTags.ATTR_VAL_FLUSH;
                case DoorStyleID.SKT_DS_FRENCH:
                    return ItemDefTags.ATTR_VAL_FRENCH;
                case DoorStyleID.SKT_DS_LOUVER:
                    return ItemDefTags.ATTR_VAL_LOUVERED;
                case DoorStyleID.SKT_DS_HALF_LOUVER:
                    return ItemDefTags.ATTR_VAL_HALF_LOUVERED;
            }

            return ItemDefTags.ATTR_VAL_FLUSH;
        }
    }
}
