/*
 * Fixed set of room shape names sent as the Room Type parameter by
 * SketchLogger.NewDimensionedRoomCreated. The private constructor limits instances to the
 * properties below, and every property read builds a new object holding the same text, so compare
 * Value rather than references.
 */
namespace Shared.Logging.AnalyticsStrings
{
    public class DimensionedRoomType : IAnalyticsString
    {
        public string Value { get; }

        private DimensionedRoomType(string objectType)
        {
            Value = objectType;
        }

        public static DimensionedRoomType Box => new DimensionedRoomType("Box");

        public static DimensionedRoomType Sloped => new DimensionedRoomType("Sloped");

        public static DimensionedRoomType Peaked => new DimensionedRoomType("Peaked");

        public static DimensionedRoomType Tray => new DimensionedRoomType("Tray");

        public static DimensionedRoomType LShaped => new DimensionedRoomType("L-Shaped");

        public static DimensionedRoomType IntersectingCubes => new DimensionedRoomType("Intersecting Cubes");

        public static DimensionedRoomType Unknown => new DimensionedRoomType("Unknown");
    }
}
