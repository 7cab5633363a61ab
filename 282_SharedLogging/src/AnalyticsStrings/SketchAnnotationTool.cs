/*
 * Fixed annotation tool names sent as the Tool Name parameter by
 * SketchLogger.NewAnnotationToolSelected, together with a SketchAnnotationColor. Each property
 * read builds a new instance.
 */
namespace Shared.Logging.AnalyticsStrings
{
    public class SketchAnnotationTool : IAnalyticsString
    {
        public string Value { get; }

        private SketchAnnotationTool(string tool)
        {
            Value = tool;
        }

        public static SketchAnnotationTool FreeForm => new SketchAnnotationTool("Free Form");

        public static SketchAnnotationTool Arrow => new SketchAnnotationTool("Arrow");

        public static SketchAnnotationTool Text => new SketchAnnotationTool("Text");
        
        public static SketchAnnotationTool Rectangle => new SketchAnnotationTool("Rectangle");

        /// <summary>
        /// Ellipse appears only in this type; PhotoAnnotationTool has no matching entry.
        /// </summary>
        public static SketchAnnotationTool Ellipse => new SketchAnnotationTool("Ellipse");
        
        public static SketchAnnotationTool Unknown => new SketchAnnotationTool("Unknown");
    }
}
