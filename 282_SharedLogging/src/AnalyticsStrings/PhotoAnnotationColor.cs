/*
 * Fixed set of photo annotation colour names exposed through Value. It holds the same texts as
 * SketchAnnotationColor but is a separate type, so neither can be passed where the other is
 * expected.
 */
namespace Shared.Logging.AnalyticsStrings
{
    public class PhotoAnnotationColor : IAnalyticsString
    {
        public string Value { get; }

        private PhotoAnnotationColor(string color)
        {
            Value = color;
        }

        public static PhotoAnnotationColor Black => new PhotoAnnotationColor("Black");

        public static PhotoAnnotationColor Blue => new PhotoAnnotationColor("Blue");

        public static PhotoAnnotationColor Green => new PhotoAnnotationColor("Green");

        public static PhotoAnnotationColor Orange => new PhotoAnnotationColor("Orange");

        public static PhotoAnnotationColor Red => new PhotoAnnotationColor("Red");

        public static PhotoAnnotationColor Unknown => new PhotoAnnotationColor("Unknown");
    }
}
