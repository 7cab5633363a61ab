/*
 * Names four polygon kinds: non-overlapping, lower, upper and eave, valued zero to three.
 */
using Sketch.Busi;

namespace Sketch.Busi
{
    public enum POLY_TYPE
    {
        PT_NON_OVERLAP = 0,
        PT_LOWER = 1,
        PT_UPPER = 2,
        PT_EAVE = 3,
    }
}
