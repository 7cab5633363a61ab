/*
 * Immutable 2D vector of doubles with length helpers: <3,4> has MagnitudeSquared 25 and Magnitude
 * 5, and ToString gives "<3,4>".
 */
using Sketch.CoreInterface;
using System;

namespace Sketch.Sys
{
    public struct Vec2D
    {
        public readonly double X;
        public readonly double Y;

        public double MagnitudeSquared => X * X + Y * Y;
        public double Magnitude => Math.Sqrt(MagnitudeSquared);

        public Vec2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return $"<{X},{Y}>";
        }
    }
}
