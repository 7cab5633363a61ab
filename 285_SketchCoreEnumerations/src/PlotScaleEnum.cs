/*
 * Plot scales: imperial values 0 to 7, then metric 9 to 13, then Custom 15, with two marker
 * members between them.
 */
namespace Sketch.CoreEnumerations
  {
    /// <summary>
    /// Plot Scale Enum
    /// </summary>
    public enum PlotScaleEnum
    {
      [SketchResID("THREE_32TH_EQ_1")]
      ThreeThirtySecond = 0,
      [SketchResID("ONE_8TH_EQ_1")]
      OneEight,
      [SketchResID("THREE_16TH_EQ_1")]
      ThreeSixteenth,
      [SketchResID("ONE_4TH_EQ_1")]
      OneQuarter,
      [SketchResID("THREE_8TH_EQ_1")]
      ThreeEight,
      [SketchResID("ONE_HALF_EQ_1")]
      OneHalf,
      [SketchResID("THREE_4TH_EQ_1")]
      ThreeFourth,
      [SketchResID("ONE_EQ_1")]
      One,
      /// <summary>
      /// Marker 8, without a resource id: imperial scales lie below it, metric scales between it
      /// and MetricEnd (14).
      /// </summary>
      ImperialEndMetricStart,

      [SketchResID("SK_PLOT_1_EQ_200")]
      OneEq200,
      [SketchResID("SK_PLOT_1_EQ_100")]
      OneEq100,
      [SketchResID("SK_PLOT_1_EQ_50")]
      OneEq50,
      [SketchResID("SK_PLOT_1_EQ_20")]
      OneEq20,
      [SketchResID("SK_PLOT_1_EQ_10")]
      OneEq10,
      /// <summary>
      /// Closing marker 14, also without a resource id; Custom follows as 15.
      /// </summary>
      MetricEnd,

      [SketchResID("SKETCH_CUSTOM_UPPER")]
      Custom
    }
  }
