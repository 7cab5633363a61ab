/*
 * Inch rounding steps from whole to sixteenth, plus whole foot.
 */
using System;

namespace Jalterel.Core.Project
{
    public enum InchRoundingEnum
    {
        Whole,

        Half,

        Quarter,

        Eighth,

        Sixteenth,

        Foot
    }
}
