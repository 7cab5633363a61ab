/*
 * Dash caps; values skip 1, lining up with RenderLineCap FLAT, ROUND, TRIANGLE.
 */
namespace Sketch.Sys
{
    public enum RenderDashCap
    {
        FLAT = 0,
        ROUND = 2,
        TRIANGLE = 3
    }
}
