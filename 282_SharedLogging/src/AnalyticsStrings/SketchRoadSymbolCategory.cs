/*
 * Fixed road symbol category names passed through SketchLogger.NewRoadSymbolSelected into the
 * shared symbol helper as ISketchSymbolCategory. Their Value becomes the Symbol Category parameter
 * of a SketchRoadSymbolSelected event.
 */
namespace Shared.Logging.AnalyticsStrings
{
    public class SketchRoadSymbolCategory : ISketchSymbolCategory
    {
        public string Value { get; }

        private SketchRoadSymbolCategory(string category)
        {
            Value = category;
        }

        public static SketchRoadSymbolCategory Roads => new SketchRoadSymbolCategory("Roads");

        public static SketchRoadSymbolCategory Signs => new SketchRoadSymbolCategory("Signs");

        public static SketchRoadSymbolCategory Vehicles => new SketchRoadSymbolCategory("Vehicles");

        /// <summary>
        /// Shares the text "Arrows" with SketchHomeSymbolCategory.Arrows.
        /// </summary>
        public static SketchRoadSymbolCategory Arrows => new SketchRoadSymbolCategory("Arrows");

        public static SketchRoadSymbolCategory Plants => new SketchRoadSymbolCategory("Plants");

        public static SketchRoadSymbolCategory Unknown => new SketchRoadSymbolCategory("Unknown");
    }
}
