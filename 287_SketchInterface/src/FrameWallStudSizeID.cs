/*
 * Two stud sizes, each with a resource ID; Count equals the number of real sizes and is hidden
 * from property browsers.
 */
using Sketch.CoreEnumerations;
using System.ComponentModel;

namespace Sketch.Interface
{
    public enum FrameWallStudSizeID
    {
        [SketchResID("FWSS_TWO_X_FOUR")]
        FWSS_TWO_X_FOUR = 0,
        [SketchResID("FWSS_TWO_X_SIX")]
        FWSS_TWO_X_SIX = 1,
        [Browsable(false)]
        Count = 2
    }
}
