/*
 * Closed set of roof shape names (Gable, Hip or Unknown) whose Value is attached as the Roof Type
 * parameter when a dimensioned roof is logged.
 */
namespace Shared.Logging.AnalyticsStrings
{
    public class DimensionedRoofType : IAnalyticsString
    {
        public string Value { get; }

        private DimensionedRoofType(string objectType)
        {
            Value = objectType;
        }

        public static DimensionedRoofType Gable => new DimensionedRoofType("Gable");

        public static DimensionedRoofType Hip => new DimensionedRoofType("Hip");

        public static DimensionedRoofType Unknown => new DimensionedRoofType("Unknown");
    }
}
