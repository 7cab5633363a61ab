/*
 * Compares with a strict tolerance: 1.0 and 1.05 match at precision 0.1, but not at 0.05.
 */
using System;

namespace EldeRex.AndroidShared.Extensions
{
    public static class DoubleExtensions
    {
        public static bool RelativelyEquals(this double val1, double val2, double precision)
        {
            return Math.Abs(val1 - val2) < precision;
        }
    }
}
