/*
 * Holds an on/off flag over a parameter range whose endpoints are kept in ascending order, with
 * closed-range membership and overlap tests.
 */
using Sketch;
using System;
using System.Linq;

namespace Sketch.Sys
{
    public struct TInterval
    {
        public readonly bool On;
        public readonly double Start;
        public readonly double End;

        public TInterval(bool on, double a, double b)
        {
            On = on;
            // Min and Max sort the endpoints, so new TInterval(true, 5, 2) gives Start 2 and End
            // 5.
            Start = Math.Min(a, b);
            End = Math.Max(a, b);

        }

        public bool IsInInterval(double t)
        {
            return ((t >= Start) && (t <= End));

        }
        public bool DoesNotOverlap(TInterval ti)
        {
            // Intervals that only share an endpoint, such as [0,2] and [2,4], count as not
            // overlapping.
            return ((Start <= ti.Start && End <= ti.Start) || (Start >= ti.End && End >= ti.End));
        }
        public override string ToString()
        {
            return Start.ToString() + " " + On.ToString() + " " + End.ToString();
        }
    }
}
