/*
 * Fixed set of photo annotation tool names. It has no Ellipse entry, unlike SketchAnnotationTool,
 * and as a separate type it cannot be passed to SketchLogger.NewAnnotationToolSelected.
 */
namespace Shared.Logging.AnalyticsStrings
{
    public class PhotoAnnotationTool : IAnalyticsString
    {
        public string Value { get; }

        private PhotoAnnotationTool(string tool)
        {
            Value = tool;
        }

        public static PhotoAnnotationTool FreeForm => new PhotoAnnotationTool("Free Form");

        public static PhotoAnnotationTool Arrow => new PhotoAnnotationTool("Arrow");

        public static PhotoAnnotationTool Text => new PhotoAnnotationTool("Text");

        public static PhotoAnnotationTool Rectangle => new PhotoAnnotationTool("Rectangle");

        public static PhotoAnnotationTool Unknown => new PhotoAnnotationTool("Unknown");
    }
}
