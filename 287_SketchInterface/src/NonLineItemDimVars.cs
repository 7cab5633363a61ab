/*
 * Collects the short string codes that name dimension values which are not line items, grouped by
 * what they measure: slope, raw height and overhang, openings, affected areas, tackless strip,
 * containment barrier, arc and perimeter wall. Each is a const, so its value is copied into every
 * assembly that uses it, and a change reaches that assembly only after it is rebuilt.
 */
namespace Sketch.Interface 
{
    public static class NonLineItemDimVars
    {
        public const string SLOPE = "SLP";
        public const string RAWHEIGHT = "RH";
        public const string OVERHANG = "OVR";

        // Opening measurements
        public const string OPENING_HEADER_LEN = "OHL";
        public const string OPENING_FOOTER_LEN = "OFL";
        public const string OPENING_LEGS_LEN = "OLL";
        public const string OPENING_HEIGHT = "WOH"; // OPENING_WALL_HEIGHT

        // Area measurement
        public const string DISTANCE_ABOVE_GROUND = "DAG";
        public const string VERTICAL_AREA_HEIGHT = "VAH";
        public const string VERTICAL_AREA_WIDTH = "VAW";
        /// <summary>
        /// LOAA is the only four-letter code here, so the codes are not fixed-width.
        /// </summary>
        public const string LENGTH_OVERLAPPING_AFFECTED_AREA = "LOAA";
        public const string TOTAL_AFFECTED_AREA = "TAA";
        public const string FLOOR_AFFECTED_AREA = "FAA";
        public const string WALL_AFFECTED_AREA = "WAA";
        public const string CEILING_AFFECTED_AREA = "CAA";
        public const string LINEAR_AFFECTED_AREA = "LAA";


        // Tackless Strip
        public const string TACKLESS_STRIP_LENGTH = "TSL";
        public const string TACKLESS_STRIP_GUARD = "TSG";

        // Containment Barrier
        public const string CONTAINMENT_BARRIER_LENGTH = "CBL";
        public const string CONTAINMENT_BARRIER_HEIGHT = "CBH";

        // Arc
        public const string ARC_RADIUS = "AR";

        // Perimeter wall
        public const string PERIMETER_WALL = "PW";
    }
}
