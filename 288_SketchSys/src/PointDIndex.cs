/*
 * Picks a point coordinate by index: X is 0, Y 1, Z 2.
 */
namespace Sketch.Sys
{
    public enum PointDIndex
    {
        X,
        Y,
        Z
    }
}
