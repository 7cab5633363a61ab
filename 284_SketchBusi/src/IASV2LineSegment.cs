/*
 * Read-only segment given by integer start and end points.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
    public interface IASV2LineSegment
    {
        IntPoint Start { get; }
        IntPoint End { get; }
    }
}
