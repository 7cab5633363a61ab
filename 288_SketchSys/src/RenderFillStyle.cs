/*
 * Fill patterns: NONE is -2 and SOLID -1, so hatch patterns alone run 0 to 6.
 */
namespace Sketch.Sys
{
    public enum RenderFillStyle
    {
        RFS_NONE = -2,
        RFS_SOLID = -1,
        RFS_BDIAGONAL = 0,
        RFS_CROSS = 1,
        RFS_DIAGCROSS = 2,
        RFS_FDIAGONAL = 3,
        RFS_HORIZONTAL = 4,
        RFS_VERTICAL = 5,
        RFS_WEAVE = 6
    }
}
