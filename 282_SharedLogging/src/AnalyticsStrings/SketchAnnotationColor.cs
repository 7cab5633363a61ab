/*
 * Fixed colour names sent as the Color parameter by SketchLogger.NewAnnotationToolSelected, always
 * paired there with a SketchAnnotationTool. Each property read returns a new instance.
 */
namespace Shared.Logging.AnalyticsStrings
{
    public class SketchAnnotationColor : IAnalyticsString
    {
        public string Value { get; }

        /// <summary>
        /// Private, so these six properties are the only way to get a value.
        /// </summary>
        private SketchAnnotationColor(string color)
        {
            Value = color;
        }

        public static SketchAnnotationColor Black => new SketchAnnotationColor("Black");
        
        public static SketchAnnotationColor Blue => new SketchAnnotationColor("Blue");
        
        public static SketchAnnotationColor Green => new SketchAnnotationColor("Green");

        public static SketchAnnotationColor Orange => new SketchAnnotationColor("Orange");

        public static SketchAnnotationColor Red => new SketchAnnotationColor("Red");

        public static SketchAnnotationColor Unknown => new SketchAnnotationColor("Unknown");
    }
}
