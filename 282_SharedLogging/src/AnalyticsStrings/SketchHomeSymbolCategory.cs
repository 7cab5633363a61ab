/*
 * Fixed home symbol category names. The type implements ISketchSymbolCategory, so
 * SketchLogger.NewHomeSymbolSelected can pass it to the shared helper, which sends Value as the
 * Symbol Category parameter.
 */
namespace Shared.Logging.AnalyticsStrings
{
    public class SketchHomeSymbolCategory : ISketchSymbolCategory
    {
        public string Value { get; }

        private SketchHomeSymbolCategory(string category)
        {
            Value = category;
        }

        public static SketchHomeSymbolCategory Furniture => new SketchHomeSymbolCategory("Furniture");

        public static SketchHomeSymbolCategory Appliances => new SketchHomeSymbolCategory("Appliances");

        /// <summary>
        /// The road categories also contain "Arrows" with identical text, so only the event name
        /// separates a home arrow from a road arrow.
        /// </summary>
        public static SketchHomeSymbolCategory Arrows => new SketchHomeSymbolCategory("Arrows");

        public static SketchHomeSymbolCategory Electrical => new SketchHomeSymbolCategory("Electrical");

        public static SketchHomeSymbolCategory Plumbing => new SketchHomeSymbolCategory("Plumbing");
        
        public static SketchHomeSymbolCategory Unknown => new SketchHomeSymbolCategory("Unknown");
    }
}
