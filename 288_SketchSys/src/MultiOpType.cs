/*
 * Kinds of multi-item operation: wall vertex, wall copy, roof copy.
 */
namespace Sketch.Sys
{
    public enum MultiOpType
    {
        WallVertex,
        WallCopy,
        RoofCopy
    }
}
