using System;

namespace Sketch.Sys
{
    /// <summary>
    /// The bits LineSeg.IntersectsXY sets in its atEndPoint result: the intersection lies on this
    /// segment's P0 (A0) or P1 (A1), or on the other segment's P0 (B0) or P1 (B1).
    /// </summary>
    [Flags]
    public enum IntAtEndPoints : uint
    {
        A0 = 1,
        A1 = 2,
        B0 = 4,
        B1 = 8
    }
}
