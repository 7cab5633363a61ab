/*
 * Bit flags stored in a uint; each member is its own single bit, so members combine with bitwise
 * OR.
 */
using System;

namespace Sketch.Interface
{
    [Flags]
    public enum FeatureFlags : uint
    {
        FEATURE_IN_METRIC = 0x00_00_00_01,
        FEATURE_METAL_STUD = 0x00_00_00_02,
        FEATURE_WALL_LINING = 0x00_00_00_04,
        FEATURE_MASONRY_FINISH = 0x00_00_00_08
    }
}
