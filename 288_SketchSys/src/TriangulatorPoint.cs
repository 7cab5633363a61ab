using System;

namespace Sketch.Sys
{
    /// <summary>
    /// A point in the XY plane for the triangulator's lines and segments (TriangulatorLine,
    /// TriangulatorLineSegment). Two points within 1e-06 in X and Y are the same point, the
    /// tolerance the line classes use.
    /// </summary>
    public class TriangulatorPoint
    {
        public TriangulatorPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }

        public static bool SamePoints(TriangulatorPoint point1, TriangulatorPoint point2)
        {
            return Math.Abs(point1.X - point2.X) < 1e-06 && Math.Abs(point1.Y - point2.Y) < 1e-06;
        }
    }
}
