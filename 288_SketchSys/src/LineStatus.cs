/*
 * Result of a line test: valid, invalid, colinear or parallel.
 */
namespace Sketch.Sys
{
    public enum LineStatus
    {
        OK,
        INVALID,
        COLINEAR,
        PARALLEL
    }
}
