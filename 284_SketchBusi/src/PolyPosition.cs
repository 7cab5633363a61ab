/*
 * Names four corners in order top-left, top-right, bottom-right, bottom-left, starting at one, so
 * zero matches no member.
 */
using Sketch.Busi;

namespace Sketch.Busi
{
    public enum PolyPosition
    {
        TOP_LEFT = 1,
        TOP_RIGHT = 2,
        BOTTOM_RIGHT = 3,
        BOTTOM_LEFT = 4,
    }
}
