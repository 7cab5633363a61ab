/*
 * Holds process-wide host switches as static, settable properties shared by every caller: one flag
 * for the global product and a set of debug toggles.
 */
namespace Sketch.Interface
{
    public class HostSettings
    {
        public static bool IsGlobalProduct { get; set; } = false;

        #region Debug settings
        /// <summary>
        /// Toggles without an initializer still start false, the bool default, until host code sets
        /// them.
        /// </summary>
        public static bool Debug_AllowRoofImport { get; set; }
        public static bool Debug_AllowSketchRegressionTest { get; set; }
        public static bool Debug_DontCreateRoofWalls { get; set; }
        public static bool Debug_ShowSketchDebugMenu { get; set; }
        public static bool Debug_DontFindRidgeToRidgeMeasurement { get; set; }
        public static bool Debug_RoofImportIgnorePrimitives { get; set; }
        public static bool Debug_ShowAerialRoofResults { get; set; }
        public static bool Debug_ShowValbenixViewerButton { get; set; }
        public static bool Debug_ShowCustomGroupingMode { get; set; } = false;
        #endregion
    }
}
