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
            // factor, gives Custom. The imperial factors are inches per inch: 96 is 1/8" = 1'.
            if (scaleFactor == 128.0) { return PlotScaleEnum.ThreeThirtySecond; }
            if (scaleFactor == 96.0) { return PlotScaleEnum.OneEight; }
            if (scaleFactor == 64.0) { return PlotScaleEnum.ThreeSixteenth; }
            if (scaleFactor == 48.0) { return PlotScaleEnum.OneQuarter; }
            if (scaleFactor == 32.0) { return PlotScaleEnum.ThreeEight; }
            if (scaleFactor == 24.0) { return PlotScaleEnum.OneHalf; }
            if (scaleFactor == 16.0) { return PlotScaleEnum.ThreeFourth; }
            if (scaleFactor == 12.0) { return PlotScaleEnum.One; }
            // From 200 down to 10 the factors are metric ratios: 200 is 1:200, 10 is 1:10.
            if (scaleFactor == 200.0) { return PlotScaleEnum.OneEq200; }
            if (scaleFactor == 100.0) { return PlotScaleEnum.OneEq100; }
            if (scaleFactor == 50.0) { return PlotScaleEnum.OneEq50; }
            if (scaleFactor == 20.0) { return PlotScaleEnum.OneEq20; }
            if (scaleFactor == 10.0) { return PlotScaleEnum.OneEq10; }

            return PlotScaleEnum.Custom;
        }
    }
}
