/*
 * Rounds a double to the nearest int using banker's rounding, and throws OverflowException when
 * the result is out of range.
 */
using System;

namespace Core.Sys
{
    public static class DoubleExtensions
    {
        public static int RoundToInt(this double value)
        {
            return checked((int)Math.Round(value, 0));
        }
    }
}
