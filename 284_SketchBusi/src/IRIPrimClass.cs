/*
 * Exposes a prim class enum value and an FPPoly polygon.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
    public interface IRIPrimClass
    {
        PrimClassEnum PrimClass { get; }
        Polygon FPPoly { get; }
    }
}
