using Sketch.CoreEnumerations;
using System.ComponentModel;

namespace Sketch.Sys
{
    /// <summary>
    /// MT_UNKNOWN is hidden and stays last, outside the range of real measure kinds.
    /// </summary>
    public enum MEASURE_TYPE
    {
        [UiName("MEASURE_TYPE_UI_NAMES_0")]
        MT_RIDGE,

        [UiName("MEASURE_TYPE_UI_NAMES_1")]
        MT_SLOPE,

        [UiName("MEASURE_TYPE_UI_NAMES_2")]
        MT_SLOPE_LENGTH,

        [UiName("MEASURE_TYPE_UI_NAMES_3")]
        MT_EAVE_HEIGHT,

        [Browsable(false)] MT_UNKNOWN
    }
}
