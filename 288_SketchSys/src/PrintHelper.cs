using Sketch.CoreEnumerations;

namespace Sketch.Sys
{
    /// <summary>
    /// wrapper class for helper functions in PrintDiagram
    /// </summary>
    public static class PrintHelper
    {
        /// <summary>
        /// Returns a PlotScaleEnum value based on the scale factor.
        /// </summary>
        /// <param name="scaleFactor">scale factor pulled from database corresponding
        /// to materialsMaterialsConfigurations.plot_scale_enum</param>
        public static PlotScaleEnum GetScaleEnum(double scaleFactor)
        {
            // Exact matches only; any other value, including one slightly off from a listed
            // factor, gives ScaleToFit.
            if (scaleFactor == 128.0) { return PlotScaleEnum.Scale128_To_1; }
            if (scaleFactor == 96.0) { return PlotScaleEnum.Scale96_To_1; }
            if (scaleFactor == 64.0) { return PlotScaleEnum.Scale64_To_1; }
            if (scaleFactor == 48.0) { return PlotScaleEnum.Scale48_To_1; }
            if (scaleFactor == 32.0) { return PlotScaleEnum.Scale32_To_1; }
            if (scaleFactor == 24.0) { return PlotScaleEnum.Scale24_To_1; }
            if (scaleFactor == 16.0) { return PlotScaleEnum.Scale16_To_1; }
            if (scaleFactor == 12.0) { return PlotScaleEnum.Scale12_To_1; }
            // From 200 down to 10 the factors are percentages, so 200 means 2:1 and 10 means 1:10.
            if (scaleFactor == 200.0) { return PlotScaleEnum.Scale2_To_1; }
            if (scaleFactor == 100.0) { return PlotScaleEnum.Scale1_To_1; }
            if (scaleFactor == 50.0) { return PlotScaleEnum.Scale1_To_2; }
            if (scaleFactor == 20.0) { return PlotScaleEnum.Scale1_To_5; }
            if (scaleFactor == 10.0) { return PlotScaleEnum.Scale1_To_10; }

            return PlotScaleEnum.ScaleToFit;
        }
    }
}
