/*
 * Lists four roof trim choices, valued 0 to 3 by order, each linked to a resource key through
 * SketchResID.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public enum ExteriorSurfaceTrimRoofs
    {
        [SketchResID("NONE")]
        TRIM_NEITHER,
        [SketchResID("ABOVE_LOWERCASE")]
        TRIM_ABOVE,
        [SketchResID("BELOW_LOWERCASE")]
        TRIM_BELOW,
        [SketchResID("BOTH")]
        TRIM_BOTH,
    }
}
