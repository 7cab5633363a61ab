/*
 * Fixed sketch view names sent as the Changed To View parameter by
 * SketchLogger.ChangedToSketchView. There is no Unknown entry; that method accepts a null view
 * instead and passes null as the value.
 */
namespace Shared.Logging.AnalyticsStrings
{
    public class SketchView : IAnalyticsString
    {
        public string Value { get; }

        private SketchView(string view)
        {
            Value = view;
        }

        public static SketchView TwoD => new SketchView("2D");

        public static SketchView ThreeD => new SketchView("3D");

        public static SketchView Carpet => new SketchView("Carpet");

        public static SketchView Annotations => new SketchView("Annotations");

        public static SketchView Home => new SketchView("Home");

        public static SketchView Roads => new SketchView("Roads");

        public static SketchView Elevation => new SketchView("Elevation");
    }
}
