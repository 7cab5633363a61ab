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

        [Browsable(false)] MT_UNKNOWN,

        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no
        // number moved. StdRoof2 sets and tests them as flags on a roof measurement's id, and no
        // version of their values is in the tree, so they are assigned here as distinct bits above
        // the values of the members before them.
        [Browsable(false)] RAFTER_LENGTH_LEFT_SIDE = 0x100,
        [Browsable(false)] RAFTER_LENGTH_RIGHT_SIDE = 0x200,
        [Browsable(false)] HIP_WIDTH = 0x400,
        [Browsable(false)] RIDGE_TO_RIDGE = 0x800,
        [Browsable(false)] RIDGE_LENGTH = 0x1000,
        [Browsable(false)] RIDGE_HEIGHT = 0x2000,
        [Browsable(false)] RAFTER_LENGTH = 0x4000,
        [Browsable(false)] ROOF_SPAN = 0x8000,
        [Browsable(false)] PARTIAL_HIP = 0x10000,
        [Browsable(false)] HIP_RIDGE_OFFSET = 0x20000,
        [Browsable(false)] LOCAL_LEFT_RAFTER_TOP_MEMBER = 0x40000,
        [Browsable(false)] LOCAL_RIGHT_RAFTER_TOP_MEMBER = 0x80000,
        [Browsable(false)] LOCAL_LEFT_RAFTER_BOTTOM_MEMBER = 0x100000,
        [Browsable(false)] LOCAL_RIGHT_RAFTER_BOTTOM_MEMBER = 0x200000
    }
}
