/*
 * Fixed set of stair shape names sent as the Stair Type parameter by
 * SketchLogger.NewDimensionedStair. Each property read creates a fresh instance.
 */
namespace Shared.Logging.AnalyticsStrings
{
    public class DimensionedStairType : IAnalyticsString
    {
        public string Value { get; }

        private DimensionedStairType(string stairType)
        {
            Value = stairType;
        }

        public static DimensionedStairType Staircase => new DimensionedStairType("Staircase");

        public static DimensionedStairType LShapedStaircase => new DimensionedStairType("L-Shaped Staircase");

        public static DimensionedStairType Unknown => new DimensionedStairType("Unknown");
    }
}
