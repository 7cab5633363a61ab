/*
 * Records sketch-editor actions as analytics events. Each public method builds a Feature-type
 * AnalyticsEvent, attaches up to two string parameters under the key constants declared at the
 * top, and calls Log; nothing is kept between calls. The paired 2D/3D tool methods and the
 * home/road symbol methods each funnel into a private helper that picks the Feature name from a
 * bool flag. Parameter values come from the Value text of the analytics string types, or from
 * ToString on bools and doubles.
 */
using Shared.Logging.AnalyticsStrings;

namespace Shared.Logging.AnalyticsLogging.FeatureLogging
{
    public static class SketchLogger
    {
        /// <summary>
        /// Parameter keys used by the methods below. ToolName is shared by tool selections and by
        /// symbol selections, where it carries the symbol name, so the event name decides what the
        /// value means.
        /// </summary>
        private const string ChangedToView = "Changed To View";
        private const string RoofType = "Roof Type";
        private const string RoomType = "Room Type";
        private const string StairType = "Stair Type";
        private const string SymbolCategory = "Symbol Category";
        private const string ToolName = "Tool Name";
        private const string Color = "Color";
        private const string RoomCompleted = "Room Completed";
        private const string CameraHeight = "Camera Height";
        private const string Lidar = "Lidar";
        private const string Exterior = "Exterior";

        public static void NewSketchAdded()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.NewSketch).Log();
        }

        /// <summary>
        /// SketchView has no Unknown entry, so a null view is tolerated here.
        /// </summary>
        public static void ChangedToSketchView(SketchView view)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.SketchView);
            // view?.Value passes null as the value instead of throwing. The other methods read
            // .Value directly and throw NullReferenceException on a null argument, after the event
            // is built but before Log.
            analyticsEvent.AddParameter(ChangedToView, view?.Value);
            analyticsEvent.Log();
        }

        public static void NewDimensionedRoofCreated(DimensionedRoofType roofType)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.DimensionedRoofCreated);
            analyticsEvent.AddParameter(RoofType, roofType.Value);
            analyticsEvent.Log();
        }

        public static void NewDimensionedRoomCreated(DimensionedRoomType roomType)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.DimensionedRoomCreated);
            analyticsEvent.AddParameter(RoomType, roomType.Value);
            analyticsEvent.Log();
        }

        public static void NewDimensionedStair(DimensionedStairType stairType)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.DimensionedStairCreated);
            analyticsEvent.AddParameter(StairType, stairType.Value);
            analyticsEvent.Log();
        }

        public static void New2DToolSelected(Sketch2and3DTool tool)
        {
            New2or3DToolSelected(tool, true);
        }

        public static void New3DToolSelected(Sketch2and3DTool tool)
        {
            New2or3DToolSelected(tool, false);
        }

        /// <summary>
        /// With is2D true the helper picks Sketch2DToolSelected, and with false it picks
        /// Sketch3DToolSelected. The tool text goes under Tool Name either way, so only the event
        /// name tells the two apart.
        /// </summary>
        private static void New2or3DToolSelected(Sketch2and3DTool tool, bool is2D)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, is2D ? Feature.Sketch2DToolSelected : Feature.Sketch3DToolSelected);
            analyticsEvent.AddParameter(ToolName, tool.Value);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Logs no parameters; the event name alone records the selection.
        /// </summary>
        public static void CarpetCutsSelected()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.SketchCarpetCutToolSelected).Log();
        }

        public static void InteriorSensingStarted(bool isLidar, bool isExterior)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.SketchInteriorSensing);
            // bool.ToString yields "True" or "False". For example, isLidar true and isExterior
            // false record Lidar=True and Exterior=False.
            analyticsEvent.AddParameter(Lidar, isLidar.ToString());
            analyticsEvent.AddParameter(Exterior, isExterior.ToString());
            analyticsEvent.Log();
        }

        public static void NewAnnotationToolSelected(SketchAnnotationTool tool, SketchAnnotationColor color)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.SketchAnnotationToolSelected);
            analyticsEvent.AddParameter(ToolName, tool.Value);
            analyticsEvent.AddParameter(Color, color.Value);
            analyticsEvent.Log();
        }

        public static void NewHomeSymbolSelected(SketchHomeSymbolCategory category, string symbolName)
        {
            NewHomeorRoadSymbolSelected(category, symbolName, true);
        }

        public static void NewRoadSymbolSelected(SketchRoadSymbolCategory category, string symbolName)
        {
            NewHomeorRoadSymbolSelected(category, symbolName, false);
        }

        /// <summary>
        /// Taking ISketchSymbolCategory lets both category types share this path, while isHome
        /// chooses the event name. symbolName is passed as given, with no check, under the Tool
        /// Name key.
        /// </summary>
        private static void NewHomeorRoadSymbolSelected(ISketchSymbolCategory category, string symbolName, bool isHome)
        {
            var analyticsEvent = 
                new AnalyticsEvent(AnalyticsEventType.Feature, isHome ? Feature.SketchHomeSymbolSelected : Feature.SketchRoadSymbolSelected);
            analyticsEvent.AddParameter(SymbolCategory, category.Value);
            analyticsEvent.AddParameter(ToolName, symbolName);
            analyticsEvent.Log();
        }

        public static void SketchCamFinished(bool roomCompleted)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.SketchCamFinished);
            // Recorded as "True" or "False".
            analyticsEvent.AddParameter(RoomCompleted, roomCompleted.ToString());
            analyticsEvent.Log();
        }

        public static void SketchCamCalibrated(double cameraHeight)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.SketchCamCalibrated);
            // double.ToString() formats with the current culture and adds no unit, so 1.5 may be
            // recorded as "1.5" or "1,5" depending on the device.
            analyticsEvent.AddParameter(CameraHeight, cameraHeight.ToString());
            analyticsEvent.Log();
        }
    }
}
